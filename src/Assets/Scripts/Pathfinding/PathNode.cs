/*
 * Keeps one static grid of nodes. GeneratePathNodes rebuilds it with null wherever a square has no
 * script, and GetPathNode looks nodes up with a bounds check. Each node holds its coordinates, a
 * world position, eight neighbor links and the search fields. ResetNodeBools clears G, F, open and
 * closed for every node. DoHeuristic sets F to G plus the Manhattan distance to the target.
 */
using SolroRel.GridSystem;
using UnityEngine;

namespace SolroRel.Pathfinding
{
    /// <summary>
    /// A walkable square of the grid as <see cref="AStar"/> sees it. Its neighbors are kept in the order of AStar's
    /// directions: up, right, down, left, then the diagonals.
    /// </summary>
    public class PathNode
    {
        /// <summary>
        /// Index i here matches neighbors[i] and fromParentDir. A GridPoint's y is used as the z
        /// coordinate.
        /// </summary>
        private static readonly GridPoint[] Directions =
        {
            new GridPoint(0, 1), new GridPoint(1, 0), new GridPoint(0, -1), new GridPoint(-1, 0),
            new GridPoint(1, 1), new GridPoint(1, -1), new GridPoint(-1, -1), new GridPoint(-1, 1)
        };

        /// <summary>
        /// This starts empty, so GetPathNode returns null before any grid is generated.
        /// </summary>
        private static PathNode[,] _nodes = new PathNode[0, 0];

        public int x;
        public int z;
        public PathNode parent;
        /// <summary>
        /// The value -1 means the node has no parent; any other value is an index into Directions.
        /// </summary>
        public int fromParentDir = -1;
        /// <summary>
        /// A neighbor stays null when it lies off the grid or its square has no script.
        /// </summary>
        public PathNode[] neighbors = new PathNode[Directions.Length];

        private Vector3 _worldPos;

        public float G { get; set; }
        public float F { get; set; }
        public bool open { get; set; }
        public bool closed { get; set; }

        public PathNode (int x, int z, Vector3 worldPos)
        {
            this.x = x;
            this.z = z;
            _worldPos = worldPos;
        }

        public static implicit operator bool (PathNode pathNode)
        {
            return pathNode != null;
        }

        /// <summary>
        /// Makes a node for each square that has a square script, and links each node to its walkable neighbors.
        /// </summary>
        public static void GeneratePathNodes (ISquare[,] grid, ISquareScript[,] squareScripts, float squareSize)
        {
            // The size comes from grid, and squareScripts is indexed with the same bounds, so it
            // must be at least as large as grid.
            _nodes = new PathNode[grid.GetLength(0), grid.GetLength(1)];

            for (int x = 0; x < _nodes.GetLength(0); x++)
            {
                for (int z = 0; z < _nodes.GetLength(1); z++)
                {
                    ISquareScript squareScript = squareScripts[x, z];

                    if (squareScript == null)
                        continue;

                    // For example, square (3,2) with squareSize 2 gets the world position (6,0,4).
                    _nodes[x, z] = new PathNode(x, z, new Vector3(x * squareSize, 0, z * squareSize));
                    squareScript.SetPathNode(_nodes[x, z]);
                }
            }

            // Linking runs as a second pass so that every node already exists when its neighbors
            // are looked up.
            foreach (PathNode node in _nodes)
            {
                if (node == null)
                    continue;

                for (int i = 0; i < Directions.Length; i++)
                {
                    // For example, node (0,0) in direction 2, which is (0,-1), looks up (0,-1) and
                    // gets null.
                    node.neighbors[i] = GetPathNode(node.x + Directions[i].x, node.z + Directions[i].y);
                }
            }
        }

        public static PathNode GetPathNode (int x, int z)
        {
            if (x < 0 || z < 0 || x >= _nodes.GetLength(0) || z >= _nodes.GetLength(1))
                return null;

            return _nodes[x, z];
        }

        /// <summary>
        /// This leaves parent and fromParentDir untouched; ResetParent clears them separately.
        /// </summary>
        public static void ResetNodeBools ()
        {
            foreach (PathNode node in _nodes)
            {
                if (node == null)
                    continue;

                node.open = false;
                node.closed = false;
                node.G = 0;
                node.F = 0;
            }
        }

        public Vector3 GetWorldPos ()
        {
            return _worldPos;
        }

        public bool Matches (PathNode other)
        {
            return other != null && other.x == x && other.z == z;
        }

        public float DistanceManhattan (PathNode other)
        {
            // A diagonal step counts as 2. For example, from (1,1) to (4,3) the distance is 3 + 2
            // = 5.
            return Mathf.Abs(other.x - x) + Mathf.Abs(other.z - z);
        }

        public void DoHeuristic (PathNode end)
        {
            // G must already hold the cost to reach this node, because F is derived from it.
            F = G + DistanceManhattan(end);
        }

        public void SetParent (PathNode newParent, int dirFromParent)
        {
            parent = newParent;
            fromParentDir = dirFromParent;
        }

        public void ResetParent ()
        {
            parent = null;
            fromParentDir = -1;
        }
    }
}
