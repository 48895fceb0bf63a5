/*
 * Holds one sight check between two grid points, with whether it was blocked and the world
 * positions to draw the segment at.
 */
namespace SolroRel.DebugTools {
    using LineOfSightSystem;

    using UnityEngine;

    public class SightDebugLine {
        public GridPoint pointA = new GridPoint();
        public GridPoint pointB = new GridPoint();
        public bool blocked;
        public Vector3 posA = new Vector3();
        public Vector3 posB = new Vector3();

        public SightDebugLine(GridPoint pointA, GridPoint pointB, bool blocked) {
            this.pointA = pointA;
            this.pointB = pointB;
            this.blocked = blocked;

            // A grid step is half a world unit: grid x 4 gives 4/2 - 1 + 0.5 = 1.5. The height of
            // 0.05 keeps the line just above the floor.
            this.posA = new Vector3((pointA.x / 2f) - 1 + 0.5f, 0.05f, (pointA.y / 2f) - 1 + 0.5f);
            this.posB = new Vector3((pointB.x / 2f) - 1 + 0.5f, 0.05f, (pointB.y / 2f) - 1 + 0.5f);
        }
    }
}
