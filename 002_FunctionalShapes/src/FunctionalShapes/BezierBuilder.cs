/*
 * Approximates the stretch of a parametric curve between parameters a and b with one WPF path
 * segment. If the chord is shorter than one unit it uses a straight LineSegment; otherwise it uses
 * a cubic BezierSegment whose control points lie on the end tangents. GeometryHelper supplies the
 * chord length, the slopes, the angle between them and the step along a direction vector.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Mathematics.BaseClasses;

namespace FunctionalShapes
{
	internal class BezierBuilder
	{
		private PathSegment mBs;
		public bool IsStable { get; private set; }
		public double PointDistance { get; private set; }
		public Point FinalPoint { get; private set; }
		public double A { get; private set; }
		public double B { get; private set; }

        public BezierBuilder(CurveBase c, double a, double b)
        {
            A = a;
            B = b;
			Point start = new Point(c.X(a), c.Y(a));
			FinalPoint = new Point(c.X(b), c.Y(b));
			double lineLength = GeometryHelper.Distance(start, FinalPoint);
			if (lineLength < tolerance)
			{
				mBs = new LineSegment(FinalPoint, true);
				IsStable = true;
				return;
			}
			double l1_slope = c.Slope(a);
			double l2_slope = c.Slope(b);
			double line_slope = GeometryHelper.Slope(start, FinalPoint);
			double angle1 = GeometryHelper.AngleBetweenLines(line_slope, l1_slope);
			double angle2 = GeometryHelper.AngleBetweenLines(line_slope, l2_slope);
			// Each control point goes along its tangent far enough that its projection on the
			// chord is one third of the chord, since dist = l / cos(angle). For a 30 unit chord, l
			// is 10: a tangent parallel to the chord gives 10, and one at 60 degrees gives 20.
			double l = lineLength / 3;
			double dist1 = l / Math.Sin(Math.PI / 2 - angle1);
			double dist2 = l / Math.Sin(Math.PI / 2 - angle2);
			Point p1 = GeometryHelper.AtDistanceFromPointOnLine(start, c.Dx(a), c.Dy(a), dist1);
			Point p2 = GeometryHelper.AtDistanceFromPointOnLine(FinalPoint, -c.Dx(b), -c.Dy(b), dist2);
			mBs = new BezierSegment(p1, p2, FinalPoint, true);
			// An offset reaches the chord length once the cosine of its angle falls to one third
			// or below.
			IsStable = (lineLength > dist1 && lineLength > dist2);
			PointDistance = GeometryHelper.Distance(start, FinalPoint);

		}
		private static double tolerance = 1;
		public PathSegment Segment { get { return mBs; } }

	}

	internal static class GeometryHelper
	{
		public static double AngleBetweenLines(double slope1, double slope2)
		{

			double angle = 0.0;


			// A vertical line arrives as an infinite slope of either sign. Its angle to the other
			// line is π/2 minus that line's angle, so two vertical lines give 0.
			if (double.IsInfinity(slope1) || double.IsInfinity(slope2))
			{
				if (double.IsInfinity(slope1))
				{

					angle = Math.PI / 2 - Math.Abs(Math.Atan(slope2));
				}

				if (double.IsInfinity(slope2))
				{

					angle = Math.PI / 2 - Math.Abs(Math.Atan(slope1));
				}
			}
			else
			{
				double bigger = Math.Max(slope2, slope1);
				double smaller = Math.Min(slope2, slope1);
				// The absolute value keeps the result between 0 and π/2. For perpendicular slopes
				// the denominator is 0, and atan of the infinite quotient yields π/2.
				angle = Math.Abs(Math.Atan((bigger - smaller) / (1 + bigger * smaller)));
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

		public static Point AtDistanceFromPointOnLine(Point p, double dx, double dy, double distance)
		{

			// Dividing by the norm makes distance a true length along (dx, dy); a zero vector
			// yields NaN coordinates.
			double norm = Math.Sqrt(dx * dx + dy * dy);

			double yDistance = dy * distance / norm;
			double xDistance = dx * distance / norm;
			return new Point(p.X + xDistance, p.Y + yDistance);
		}
	}
}
