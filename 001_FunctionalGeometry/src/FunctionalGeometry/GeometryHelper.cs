/*
 * Provides static plane-geometry helpers on WPF points and slopes: the angle between two lines,
 * distance, slope, and a point stepped along a direction.
 */
using System;
using System.Windows;


namespace FunctionalGeometry
{
    internal static class GeometryHelper
    {

        /// <summary>
        /// Returns the acute angle in radians via |atan((m1-m2)/(1+m1·m2))|. Slopes 1 and -1 divide
        /// by zero to +∞, giving π/2. An infinite slope marks a vertical line, and two infinite
        /// slopes give 0.
        /// </summary>
        public static double AngleBetweenLines(double slope1, double slope2)
        {
            double angle = 0;

            if (Double.IsInfinity(slope1) || Double.IsInfinity(slope2))
            {
                if (Double.IsInfinity(slope1))
                {
                    angle = Math.PI / 2 - Math.Abs(Math.Atan(slope2));
                }
                if (Double.IsInfinity(slope2))
                {
                    angle = Math.PI / 2 - Math.Abs(Math.Atan(slope1));
                }
            }
            else
            {
                double m1 = Math.Max(slope2, slope1);
                double m2 = Math.Min(slope2, slope1);

                angle = Math.Abs(Math.Atan((m1 - m2) / (1 + m1 * m2)));
            }
            return angle;
        }

        public static double Distance(Point p1, Point p2)
        {
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
        }

        public static double Slope(Point start, Point end)
        {
            return (end.Y - start.Y) / (end.X - start.X);
        }

        /// <summary>
        /// Normalizes (dx, dy) and scales it by distance: dx=3, dy=4 and distance 10 move the point
        /// by (6, 8).
        /// </summary>
        public static Point AtDistanceFromPointOnLine(Point p, double dx, double dy, double distance)
        {
            double length = Math.Sqrt(dx * dx + dy * dy);
            double idy = dy * distance / length;
            double idx = dx * distance / length;
            return new Point(p.X + idx, p.Y + idy);
        }
    }
}
