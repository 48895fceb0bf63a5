/*
 * Finds grid paths for the AI solvers through one scene instance that Awake publishes in the
 * static astar field, so an AStar must be awake before a solver calls FindPath. The GridPoint
 * overload converts coordinates to PathNodes, runs the best-first search in ConnectStartToEnd,
 * then follows parent links from the end back to the start and reverses them. Search state lives
 * in the open and closed lists and in fields on the shared PathNode objects, so each search clears
 * the lists first and two searches must not overlap. A jump point search (ConnectStartToEndJPS,
 * IdentifySuccessors, FindNeighbors, Jump) uses the same lists and node flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolroRel.Pathfinding
{
    //--------------------------------------------------------------------------
    public class AStar : MonoBehaviour 
    {
        //****************************************
        Allegiance walkingUnitFaction;

        /// <summary>
        /// Incremented on every Jump call and never reset by FindPath, so it accumulates across
        /// searches.
        /// </summary>
        int jumps;

        //****************************************
        [Header("Lists")]
        List<PathNode> open = new List<PathNode>();
        /// <summary>
        /// Holds the expanded nodes; FindPath reads it after the search to decide whether the end
        /// was reached.
        /// </summary>
        public List<PathNode> closed = new List<PathNode>();
        public List<PathNode> checkedNodes = new List<PathNode>();

        /// <summary>
        /// The eight unit steps, orthogonal at indices 0 to 3 and diagonal at 4 to 7. The main
        /// search uses a neighbor's index in PathNode.neighbors as an index here, so neighbor
        /// arrays must follow this order.
        /// </summary>
        GridPoint[] dirs =
        {

     new GridPoint(0, 1),  // up
     new GridPoint(1, 0),  // right
     new GridPoint(0, -1), // down
     new GridPoint(-1, 0),  // left
     new GridPoint(1, 1),  // up & right
     new GridPoint(1, -1),  // right & down
     new GridPoint(-1, -1),  // down & left
     new GridPoint(-1, 1),  // left & up

 };

        //****************************************
        public static AStar astar = null;

        //--------------------------------------------------------------------------
        void Awake()
        {
            // Publishes this instance as the shared pathfinder; a later Awake on another instance
            // replaces it, and OnDestroy clears it.
            astar = this;
        }
        //--------------------------------------------------------------------------
        public List<GridPoint> FindPath(GridPoint start, GridPoint end, Allegiance walkingUnitFaction)
        {
            // The GridPoint y becomes the PathNode z coordinate, and the returned points map z
            // back into y.
            PathNode startNode = PathNode.GetPathNode(start.x, start.y);
            PathNode endNode = PathNode.GetPathNode(end.x, end.y);

            List<PathNode> path = FindPath(startNode, endNode, walkingUnitFaction);

            List<GridPoint> simplePath = new List<GridPoint>();
            for (int i = 0; i < path.Count; i++)
            {
                simplePath.Add(new GridPoint(path[i].x, path[i].z));
            }

            return simplePath;
        }
        //--------------------------------------------------------------------------
        public List<PathNode> FindPath(PathNode start, PathNode end, Allegiance walkingUnitFaction)
        {
            // The lists are instance fields shared by both overloads and the jump helpers, so they
            // are emptied before every search.
            open.Clear();
            closed.Clear();
            checkedNodes.Clear();
            PathNode.ResetNodeBools();

            this.walkingUnitFaction = walkingUnitFaction;

            // A null parent on the start is what stops the backward walk below.
            start.ResetParent();
            end.ResetParent();

            // Caps the search at 1000 expansions. When the cap or an empty open list stops it
            // first, the end is never added to closed and an empty path is returned.
            ConnectStartToEnd(start, end, 1000);

            List<PathNode> path = new List<PathNode>();

            // An empty result means no path was found, so callers must handle a Count of 0.
            if (!closed.Exists(n => n.Matches(end)))
            {
                return path;
            }

            //We're starting at the end node. In order to work 
            //(The end might not have a parent)
            for (PathNode n = end; n != null; n = n.parent)
            {
                // Collects nodes in end-to-start order by following parent links.
                path.Add(n);
            }

            // These guards make sure both endpoints appear even if the parent chain did not
            // include them.
            if (!NodeInList(path, end))
            {
                path.Insert(0, end);
            }

            if (!NodeInList(path, start))
            {
                path.Add(start);
            }
            // Reversal turns the end-to-start list into start-to-end order, with the start first.
            path.Reverse();

            return path;
        }
        //--------------------------------------------------------------------------
        void ConnectStartToEnd(PathNode start, PathNode end, int maxIterations)
        {
            open.Add(start);

            int iterations = 0;

            bool endFound = false;
            // Stops when the end is expanded, when the open list empties because nothing more is
            // reachable, or after maxIterations expansions.
            while (!endFound && open.Count > 0 && iterations < maxIterations)
            {
                iterations++;
                //Step 1
                //Look at the list and find the node with the lowest F cost.
                float lowest = float.PositiveInfinity;
                int chosenIndex = -1;

                // A linear scan for the lowest F; the strict comparison keeps the earliest index
                // on ties, so insertion order breaks ties.
                for (int i = 0; i < open.Count; i++)
                {
                    PathNode node = open[i];
                    if (node.F < lowest)
                    {
                        lowest = node.F;
                        chosenIndex = i;
                    }
                }

                PathNode chosenNode = open[chosenIndex];
                //Move chosenPathNode from open to closed.
                open.RemoveAt(chosenIndex);
                closed.Add(chosenNode);

                //Step 2
                if (chosenNode.Matches(end))
                {
                    endFound = true;
                    break;
                }

                //Step 3
                for (int i = 0; i < chosenNode.neighbors.Length; i++)
                {
                    PathNode neighbor = chosenNode.neighbors[i];

                    // Skips empty slots in the neighbor array.
                    if (!neighbor)
                    {
                        continue;
                    }

                    //Get the G cost with the addition of the cost from the previous node
                    float cost = chosenNode.G + chosenNode.DistanceManhattan(neighbor);

                    // Rejects a diagonal step when either orthogonal cell beside the corner has no
                    // node, which prevents corner cutting.
                    if (!DiagonalMovementAllowed(chosenNode, i))
                    {
                        continue;
                    }

                    // The end node skips the allegiance walkability test, so a path can finish on
                    // a square the unit could not otherwise pass through.
                    if (!neighbor.Matches(end) && !Zones.GridZoneController.WalkableForAllegiance(chosenNode, neighbor, walkingUnitFaction))
                    {
                        continue;
                    }

                    // Turning adds 0.5. If the chosen node was entered moving right (index 1) and
                    // this step goes up (index 0), cost becomes chosenNode.G plus the step
                    // distance plus 0.5, which favours straighter paths.
                    cost += DirectionChangePenalty(chosenNode.fromParentDir, i);

                    bool inOpen = NodeInList(open, neighbor);
                    bool inClosed = NodeInList(closed, neighbor);

                    // An open node reached more cheaply is re-parented and gets its heuristic
                    // recomputed against the end.
                    if (inOpen && cost < neighbor.G)
                    {
                        neighbor.G = cost;
                        neighbor.SetParent(chosenNode, i);
                        neighbor.DoHeuristic(end);
                    }
                    else if (inClosed && cost < neighbor.G)
                    {
                        // Closed nodes are never reopened, even when a cheaper route reaches them.
                        continue;
                    }
                    else
                    {
                        // A node seen for the first time gets its G, parent and heuristic, and
                        // joins the open list.
                        if (!inOpen && !inClosed)
                        {
                            //Recalculate the costs
                            neighbor.G = cost;

                            open.Add(neighbor);

                            neighbor.SetParent(chosenNode, i);

                            neighbor.DoHeuristic(end);
                        }
                        else if (neighbor.G <= cost)
                        {
                            continue;
                        }


                    }

                }

            }


        }

        /// <summary>
        /// Uses the same lowest-F selection as ConnectStartToEnd but with no iteration cap. It also
        /// sets each node's open and closed flags, which IdentifySuccessors reads instead of
        /// scanning the lists.
        /// </summary>
        void ConnectStartToEndJPS(PathNode start, PathNode end)
        {
            open.Add(start);

            bool endFound = false;
            while (!endFound && open.Count > 0)
            {
                //Step 1
                //Look at the list and find the node with the lowest F cost.
                float lowest = float.PositiveInfinity;
                int chosenIndex = -1;

                for (int i = 0; i < open.Count; i++)
                {
                    PathNode node = open[i];
                    if (node.F < lowest)
                    {
                        lowest = node.F;
                        chosenIndex = i;
                    }
                }

                PathNode chosenNode = open[chosenIndex];
                //Move chosenPathNode from open to closed.
                open.RemoveAt(chosenIndex);
                closed.Add(chosenNode);
                chosenNode.open = false;
                chosenNode.closed = true;

                //Step 2
                if (chosenNode.Matches(end))
                {
                    endFound = true;
                    break;
                }

                IdentifySuccessors(chosenNode, start, end);
            }
        }

        void IdentifySuccessors(PathNode current, PathNode start, PathNode end)
        {
            List<PathNode> neighbors = FindNeighbors(current, start, end);

            PathNode parentNode = current;
            //Look at all the neighbors that FindNeighbors returns and do JPS
            for (int i = 0; i < neighbors.Count; i++)
            {
                PathNode neighbor = neighbors[i];

                if (!neighbor)
                {
                    continue;
                }

                int neighborX = neighbor.x;
                int neighborZ = neighbor.z;

                // Jumps from the current node toward this neighbor; a null result means that
                // direction has no jump point.
                PathNode jumpPoint = Jump(neighborX, neighborZ, parentNode.x, parentNode.z, start, end);
                if (jumpPoint != null)
                {
                    if (jumpPoint.closed)
                    {
                        continue;
                    }

                    // The new G is the current G plus the distance to the adjacent neighbor, and F
                    // adds the Manhattan distance from the jump point to the end.
                    float neighborCost = current.G + current.DistanceManhattan(neighbor);

                    bool jumpPointInOpen = jumpPoint.open;

                    if (!jumpPointInOpen || neighborCost < jumpPoint.G)
                    {
                        jumpPoint.G = neighborCost;
                        jumpPoint.F = jumpPoint.G + jumpPoint.DistanceManhattan(end);
                        jumpPoint.SetParent(parentNode, i);

                        if (!jumpPointInOpen)
                        {
                            open.Add(jumpPoint);
                            jumpPoint.open = true;
                        }
                        else
                        {
                            open.Remove(jumpPoint);
                            // Moving an improved node to the front makes it win ties in the
                            // lowest-F scan, which keeps the earliest index.
                            open.Insert(0, jumpPoint);
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Returns every slot of current.neighbors when current has no parent. Otherwise it returns
        /// the natural and forced neighbors for the direction current was entered from.
        /// </summary>
        List<PathNode> FindNeighbors(PathNode current, PathNode start, PathNode end)
        {
            List<PathNode> validNeighbors = new List<PathNode>();

            //Pruned neighbors
            if (current.parent != null) //Parent exists, prune neighbors
            {
                int nParentX = current.parent.x;
                int nParentZ = current.parent.z;

                int x = current.x;
                int z = current.z;

                // Normalises each axis to -1, 0 or 1. With x 5 and parent x 2, 3 / max(3, 1) gives
                // 1; an equal x gives 0 / 1 = 0.
                int dX = (x - nParentX) / Mathf.Max(Mathf.Abs(x - nParentX), 1);
                int dZ = (z - nParentZ) / Mathf.Max(Mathf.Abs(z - nParentZ), 1);

                //If the dx and dz are not 0, motion is diagonal
                if (dX != 0 && dZ != 0)
                {
                    // Diagonal travel keeps the vertical and horizontal continuations, and keeps
                    // the diagonal one only when at least one of those two sides exists.
                    if (Walkable(x, z + dZ))
                    {
                        validNeighbors.Add(PathNode.GetPathNode(x, z + dZ));
                    }

                    if (Walkable(x + dX, z))
                    {
                        validNeighbors.Add(PathNode.GetPathNode(x + dX, z));
                    }

                    if (Walkable(x, z + dZ) || Walkable(x + dX, z))
                    {
                        validNeighbors.Add(PathNode.GetPathNode(x + dX, z + dZ));
                    }

                    // A missing cell behind on one axis forces the diagonal that wraps around it:
                    // moving (+1,+1) with no node at (x-1,z) adds (x-1,z+1).
                    if (!Walkable(x - dX, z) && Walkable(x, z + dZ))
                    {
                        validNeighbors.Add(PathNode.GetPathNode(x - dX, z + dZ));
                    }

                    if (!Walkable(x, z - dZ) && Walkable(x + dX, z))
                    {
                        validNeighbors.Add(PathNode.GetPathNode(x + dX, z - dZ));
                    }
                }
                else
                {
                    // Straight travel keeps the next cell ahead and, for each side cell that has
                    // no node, the forced diagonal past it.
                    if (dX == 0) //Up/down movement
                    {
                        if (Walkable(x, z + dZ))
                        {
                            validNeighbors.Add(PathNode.GetPathNode(x, z + dZ));

                            if (!Walkable(x + 1, z))
                            {
                                validNeighbors.Add(PathNode.GetPathNode(x + 1, z + dZ));
                            }

                            if (!Walkable(x - 1, z))
                            {
                                validNeighbors.Add(PathNode.GetPathNode(x - 1, z + dZ));
                            }
                        }
                    }
                    else //Left/right movement
                    {
                        if (Walkable(x + dX, z))
                        {
                            validNeighbors.Add(PathNode.GetPathNode(x + dX, z));

                            if (!Walkable(x, z + 1))
                            {
                                validNeighbors.Add(PathNode.GetPathNode(x + dX, z + 1));
                            }

                            if (!Walkable(x, z - 1))
                            {
                                validNeighbors.Add(PathNode.GetPathNode(x + dX, z - 1));
                            }
                        }
                    }
                }
            }
            else //(Parent not found)
            {
                // Without a parent, as for a start node after ResetParent, every slot is returned
                // unpruned, including empty ones that IdentifySuccessors skips.
                List<PathNode> neighbors = new List<PathNode>();

                for (int i = 0; i < current.neighbors.Length; i++)
                {
                    neighbors.Add(current.neighbors[i]);
                }

                return neighbors;
            }

            return validNeighbors;
        }

        //JUMP FUNCTION
        PathNode Jump(int x, int y, int pX, int pY, PathNode start, PathNode end)
        {
            jumps++;

            // The direction of travel from the parent cell; the y parameters carry z coordinates.
            int dX = x - pX;
            int dZ = y - pY;

            PathNode currentNode = PathNode.GetPathNode(x, y);

            // Stepping onto a cell with no node ends this direction with no jump point.
            if (!Walkable(x, y))
            {
                return null;
            }

            if (currentNode == end)
            {
                return currentNode;
            }

            //Diagonals
            if ((dX != 0 && dZ != 0))
            {
                // A forced neighbor, meaning a cell that exists diagonally ahead while its side
                // cell is missing, makes the current cell a jump point.
                if ((Walkable(x - dX, y + dZ) && !Walkable(x - dX, y)) || (Walkable(x + dX, y - dZ) && !Walkable(x, y - dZ)))
                {
                    return currentNode;
                }
            }
            //Horizontal / Vertical
            else if (dX != 0)
            {
                if ((Walkable(x + dX, y + 1) && !Walkable(x, y + 1)) || (Walkable(x + dX, y - 1) && !Walkable(x, y - 1)))
                {
                    return currentNode;
                }
            }
            else
            {
                if ((Walkable(x + 1, y + dZ) && !Walkable(x + 1, y)) || (Walkable(x - 1, y + dZ) && !Walkable(x - 1, y)))
                {
                    return currentNode;
                }
            }

            if ((dX != 0 && dZ != 0))
            {
                // Diagonal moves probe both straight components first; if either finds a jump
                // point, this cell becomes one so the search can turn here.
                PathNode jumpX = Jump(x + dX, y, x, y, start, end);
                PathNode jumpY = Jump(x, y + dZ, x, y, start, end);

                if (jumpX != null || jumpY != null)
                {
                    return currentNode;
                }
            }

            // Continues one step in the same direction by recursion. For straight moves one term
            // reduces to the current cell, which already passed Walkable, so the jump continues
            // until it leaves the nodes or finds a jump point, and recursion depth grows with
            // distance.
            if (Walkable(x + dX, y) || Walkable(x, y + dZ))
            {
                return Jump(x + dX, y + dZ, x, y, start, end);
            }


            return null;
        }

        /// <summary>
        /// Checks only that a node exists at the cell; occupancy and allegiance are left to
        /// GridZoneController.WalkableForAllegiance in the main search.
        /// </summary>
        bool Walkable(int x, int y)
        {
            PathNode node = PathNode.GetPathNode(x, y);

            if (node == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Orthogonal directions always pass, while each diagonal needs both orthogonal cells it
        /// passes between to exist. For example, stepping (1,-1) from (4,4) requires nodes at (4,3)
        /// and (5,4).
        /// </summary>
        bool DiagonalMovementAllowed(PathNode node, int dirIndex)
        {
            int ox = node.x;
            int oy = node.z;

            int dx = dirs[dirIndex].x;
            int dy = dirs[dirIndex].y;

            if (dx == 1 && dy == 1)
            {

                if (!Walkable(ox, oy + 1))
                {
                    return false;
                }
                if (!Walkable(ox + 1, oy))
                {
                    return false;
                }
            }
            if (dx == 1 && dy == -1)
            {

                if (!Walkable(ox, oy - 1))
                {
                    return false;
                }
                if (!Walkable(ox + 1, oy))
                {
                    return false;
                }
            }
            if (dx == -1 && dy == -1)
            {

                if (!Walkable(ox, oy - 1))
                {
                    return false;
                }
                if (!Walkable(ox - 1, oy))
                {
                    return false;
                }
            }
            if (dx == -1 && dy == 1)
            {

                if (!Walkable(ox, oy + 1))
                {
                    return false;
                }
                if (!Walkable(ox - 1, oy))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns zero when continuing in the direction the node was entered from, and a flat 0.5
        /// for any turn regardless of its sharpness.
        /// </summary>
        float DirectionChangePenalty(int fromParentDir, int currentDir)
        {
            if (fromParentDir == currentDir)
            {
                return 0;
            }

            return 0.5f;
        }

        bool NodeIsAlive(PathNode node)
        {
            if (node == null)
            {
                return false;
            }

            return true;
        }

        bool NodeIsAlive(int x, int y)
        {
            PathNode node = PathNode.GetPathNode(x, y);

            if (node == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses List.Contains, a linear scan, so each check costs time proportional to the length
        /// of the open or closed list.
        /// </summary>
        bool NodeInList(List<PathNode> list, PathNode node)
        {
            if (list.Contains(node))
            {
                return true;
            }

            return false;
        }

        int IndexOfNode(List<PathNode> list, PathNode node)
        {
            return list.IndexOf(node);
        }

        /// <summary>
        /// Uses the same lowest-F scan as the search loops, with the earliest index winning ties;
        /// open must be non-empty, since otherwise index stays -1.
        /// </summary>
        PathNode GetNodeWithLowestF()
        {
            float lowest = float.PositiveInfinity;
            int index = -1;

            for (int i = 0; i < open.Count; i++)
            {
                PathNode node = open[i];
                if (node.F < lowest)
                {
                    lowest = node.F;
                    index = i;
                }
            }

            return open[index];
        }

        /// <summary>
        /// Maps a unit step back to its index in dirs using GridPoint equality, and returns -1 for
        /// any step that is not one of the eight, such as (0,0) or (2,0).
        /// </summary>
        public int GetDirIndex(GridPoint dir)
        {
            for (int i = 0; i < dirs.Length; i++)
            {
                if (dir == dirs[i])
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Clears the static reference so solvers do not reach a destroyed instance.
        /// </summary>
        void OnDestroy()
        {
            astar = null;
        }
    }
}
