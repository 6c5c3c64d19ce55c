/*
 * Holds a 3D point and a link to one neighbouring node, and derives slope and an aspect angle in
 * degrees from the offset to that neighbour; both return 0 when no neighbour is set.
 */
using System;

namespace LiDARAspect
{
    public class Node
    {
        public double X;
        public double Y;
        public double Z;
        public Node DownNode;
        public bool Visited;

        public double Aspect()
        {
            if (DownNode == null)
                return 0;
            return GetAspect(DownNode);
        }

        public double Slope()
        {
            if (DownNode == null)
                return 0;
            return GetSlope(DownNode);
        }

        public double GetSlope(Node DownNode)
        {
            double a = (X - DownNode.X);
            double b = (Y - DownNode.Y);
            double length = Math.Sqrt(a * a + b * b);

            // This is rise over horizontal distance, positive when this node is higher; identical
            // X and Y make length 0.
            return (Z - DownNode.Z) / length;
        }

        public double GetAspect(Node DownNode)
        {
            double a = X - DownNode.X;
            double b = Y - DownNode.Y;

            double flat_distance = Math.Sqrt(a * a + b * b);

            // The four branches never overlap, and each adds a 90-degree base, so results run from
            // 0 to under 360. For example, a = -1 and b = -1 give 45, and a = b = 0 leaves 0.
            double aspect = 0;

            // a <= 0, b < 0
            if (a <= 0 && b < 0)
                aspect = Math.Asin(Math.Abs(a) / flat_distance) * 180 / Math.PI;

            // a < 0, b >= 0
            if (a < 0 && b >= 0)
                aspect = 90 + Math.Asin(Math.Abs(b) / flat_distance) * 180 / Math.PI;

            // a >= 0, b > 0
            if (a >= 0 && b > 0)
                aspect = 180 + Math.Asin(Math.Abs(a) / flat_distance) * 180 / Math.PI;

            // a > 0, b <= 0
            if (a > 0 && b <= 0)
                aspect = 270 + Math.Asin(Math.Abs(b) / flat_distance) * 180 / Math.PI;

            return aspect;
        }
    }
}
