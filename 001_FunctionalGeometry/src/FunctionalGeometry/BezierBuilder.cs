/*
 * Approximates the stretch of a parametric curve between parameters a and b with a single WPF path
 * segment. If the endpoints are closer than the tolerance, it uses a straight line; otherwise it
 * builds a cubic Bezier whose control points lie along the curve's tangents at each end. All
 * results are computed once in the constructor and read through get-only properties.
 */
#region using
using System;
using System.Windows;

#endregion

namespace FunctionalGeometry
{
    internal class BezierBuilder
    {
        private System.Windows.Media.PathSegment mBs;

        /// <summary>
        /// Calculates a Bezier curve that spans between the curve points at a and b
        /// </summary>
        public BezierBuilder(Mathematics.BaseClasses.CurveBase c, double a, double b)
        {
            A = a;
            B = b;
            Point p = new Point(c.X(a), c.Y(a));
            FinalPoint = new Point(c.X(b), c.Y(b));

            double distance = GeometryHelper.Distance(p, FinalPoint);
            // Tolerance is 1.0 in the curve's coordinate units; on this branch PointDistance stays
            // 0.
            if (distance < tolerance)
            {
                //very small  line segment so we just use a line
                //to avoid numerical problems
                mBs = new System.Windows.Media.LineSegment(FinalPoint, true);
                IsStable = true;
            }
            else
            {
                double sa = c.Slope(a); double sb = c.Slope(b);
                double slope = GeometryHelper.Slope(p, FinalPoint);
                double angleIn = GeometryHelper.AngleBetweenLines(slope, sa);
                double angleOut = GeometryHelper.AngleBetweenLines(slope, sb);
                double d = distance / 3.0;

                // Dividing by sin(π/2 − angle), which is cos(angle), lengthens the handle as the
                // tangent turns from the chord, e.g. d = 10 and angle π/3 gives l1 = 20.
                double l1 = d / Math.Sin(Math.PI / 2 - angleIn);
                double l2 = d / Math.Sin(Math.PI / 2 - angleOut);

                Point p1 = GeometryHelper.AtDistanceFromPointOnLine(p, c.Dx(a), c.Dy(a), l1);

                // The tangent at b is negated so the second control point lies behind the end
                // point.
                Point p2 = GeometryHelper.AtDistanceFromPointOnLine(FinalPoint, -c.Dx(b), -c.Dy(b), l2);

                mBs = new System.Windows.Media.BezierSegment(p1, p2, FinalPoint, true);
                // The segment counts as stable only when both handles are shorter than the chord.
                IsStable = (distance > l1 && distance > l2);
                PointDistance = GeometryHelper.Distance(p, FinalPoint);
            }

        }

        public System.Windows.Media.PathSegment Segment { get { return mBs; } }

        private static double tolerance = 1.0;

        public bool IsStable { get; private set; }

        public double PointDistance { get; private set; }

        public Point FinalPoint { get; private set; }

        public double A { get; private set; }

        public double B { get; private set; }
    }
}
