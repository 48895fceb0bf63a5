/*
 * Tests whether two segments between grid points intersect. doLinesIntersect accepts segments that
 * share an endpoint and rejects segments whose bounding boxes don't overlap. Otherwise each
 * segment must touch or straddle the infinite line through the other. The side tests read the sign
 * of a 2D cross product.
 */
namespace SolroRel.LineOfSightSystem {
    using UnityEngine;

    public class Geometry {
        /// <summary>
        /// The z part of a×b. It is positive when b turns counterclockwise from a, negative when
        /// clockwise, and zero when parallel. For example, (1,0)×(0,1) = 1.
        /// </summary>
        public static double crossProduct(GridPoint a, GridPoint b) {
            return a.x * b.y - b.x * a.y;
        }

        /// <summary>
        /// Returns [min corner, max corner]. For example, (3,1) and (0,4) give (0,1) and (3,4).
        /// </summary>
        public static GridPoint[] getBoundingBox(GridPoint pointA, GridPoint pointB) {
            GridPoint[] boundingBox = new GridPoint[2];
            boundingBox[0] = new GridPoint(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            boundingBox[1] = new GridPoint(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));

            return boundingBox;
        }

        /// <summary>
        /// Expects [min, max] pairs from getBoundingBox. The comparisons are inclusive, so boxes
        /// that only touch at an edge count as overlapping.
        /// </summary>
        public static bool doBoundingBoxesIntersect(GridPoint[] box1, GridPoint[] box2) {
            return (box1[0].x <= box2[1].x && box1[1].x >= box2[0].x && box1[0].y <= box2[1].y && box1[1].y >= box2[0].y);
        }

        /// <summary>
        /// Tests the infinite line through A and B, so a collinear point beyond either end still
        /// counts. The cross product is cast to int before it is compared with EPSILON.
        /// </summary>
        public static bool isPointOnLine(GridPoint linePointA, GridPoint linePointB, GridPoint pointToTest) {
            GridPoint lineVectorA = new GridPoint(linePointB.x - linePointA.x, linePointB.y - linePointA.y);
            GridPoint lineVectorB = new GridPoint(pointToTest.x - linePointA.x, pointToTest.y - linePointA.y);

            double cross = crossProduct(lineVectorA, lineVectorB);

            return Mathf.Abs((int)cross) < EPSILON;
        }

        /// <summary>
        /// A negative cross product puts the point clockwise of A→B. A point on the line returns
        /// false.
        /// </summary>
        public static bool isPointRightOfLine(GridPoint linePointA, GridPoint linePointB, GridPoint pointToTest) {
            GridPoint lineVectorA = new GridPoint(linePointB.x - linePointA.x, linePointB.y - linePointA.y);
            GridPoint lineVectorB = new GridPoint(pointToTest.x - linePointA.x, pointToTest.y - linePointA.y);
            return crossProduct(lineVectorA, lineVectorB) < 0;
        }

        public static bool lineSegmentTouchesOrCrossesLine(GridPoint line1PointA, GridPoint line1PointB, GridPoint line2PointA, GridPoint line2PointB) {
            return isPointOnLine(line1PointA, line1PointB, line2PointA) || isPointOnLine(line1PointA, line1PointB, line2PointB) || (isPointRightOfLine(line1PointA, line1PointB, line2PointA) ^ isPointRightOfLine(line1PointA, line1PointB, line2PointB));
        }

        public static bool doLinesIntersect(GridPoint line1PointA, GridPoint line1PointB, GridPoint line2PointA, GridPoint line2PointB) {
            // We check to see if lines share a common point, in which case there is definately an intersection.
            if (line1PointA == line2PointA || line1PointA == line2PointB) {
                return true;
            }

            if (line1PointB == line2PointA || line1PointB == line2PointB) {
                return true;
            }

            // We check to see if the bounding boxes of the lines touch or cross.
            GridPoint[] line1BoundingBox = getBoundingBox(line1PointA, line1PointB);
            GridPoint[] line2BoundingBox = getBoundingBox(line2PointA, line2PointB);

            // All three tests must pass. For (0,0)-(2,2) against (0,2)-(2,0), the boxes overlap
            // and the cross products are +4 and -4, so each segment straddles the other.
            return doBoundingBoxesIntersect(line1BoundingBox, line2BoundingBox) && lineSegmentTouchesOrCrossesLine(line1PointA, line1PointB, line2PointA, line2PointB) && lineSegmentTouchesOrCrossesLine(line2PointA, line2PointB, line1PointA, line1PointB);
        }

        /// <summary>
        /// Tolerance for isPointOnLine.
        /// </summary>
        public static readonly double EPSILON = 0.000001;
    }
}
