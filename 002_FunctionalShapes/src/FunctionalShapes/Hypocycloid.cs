/*
 * Defines a closed WPF shape that traces a curve rolling inside a circle, set by an integer ratio
 * N/D and a scale R. Each property change nulls mGeom. The Curve getter reduces N/D, publishes the
 * ratio through the read-only K property and builds the parametric functions over an interval that
 * closes the curve. Segments grows with N and D.
 */
using System;
using System.Windows.Media;
using System.Windows;
using Mathematics;
using Mathematics.BaseClasses;
using System.Windows.Controls;

namespace FunctionalShapes
{
	public sealed class Hypocycloid : FunctionalClosedShapeBase
	{
		#region Declarations

		private static readonly FrameworkPropertyMetadataOptions options =
						 FrameworkPropertyMetadataOptions.AffectsMeasure |
						 FrameworkPropertyMetadataOptions.AffectsArrange |
						 FrameworkPropertyMetadataOptions.AffectsRender;

		public static DependencyProperty NProperty =
			   DependencyProperty.Register("N", typeof(int), ClassType,
					   new FrameworkPropertyMetadata(1,
					   options,
					   OnNorDChanged
				  ));

		public static DependencyProperty DProperty =
			   DependencyProperty.Register("D", typeof(int), ClassType,
					   new FrameworkPropertyMetadata(4,
					   options,
					   OnNorDChanged
				  ));

		public static DependencyProperty RProperty =
			   DependencyProperty.Register("R", typeof(double), ClassType,
					   new FrameworkPropertyMetadata(20.0,
					   options,
					   OnPropChanged
				  ));


        /// <summary>
        /// K is an output: its setter is private and Curve writes n/d into it. The 20.0 default
        /// holds until Curve is first read.
        /// </summary>
        public static DependencyProperty KProperty = DependencyProperty.Register("K", typeof(double), ClassType, new FrameworkPropertyMetadata(20.0, options, OnPropChanged));

		private static Type ClassType { get { return typeof(Hypocycloid); } }

		#endregion Declarations

		#region Constructors

		static Hypocycloid()
		{
			FormulaBrushProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

			DisplayNameProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata("Hypocycloid"));
		}

		#endregion Constructors

		#region Events

		static private void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Hypocycloid c = (Hypocycloid)d;
			c.mGeom = null;
		}

		static private void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Hypocycloid c = (Hypocycloid)d;
			c.mGeom = null;
		}


		#endregion Events

		#region Properties

		[MathParameter("N", 1, 12, true)]
		public int N { get { return (int)GetValue(NProperty); } set { SetValue(NProperty, value); } }

		[MathParameter("D", 1, 12, true)]
		public int D { get { return (int)GetValue(DProperty); } set { SetValue(DProperty, value); } }

		[MathParameter("R", 0, 100, false)]
		public double R { get { return (double)GetValue(RProperty); } set { SetValue(RProperty, value); } }


		public override FunctionalClosedShapeBase Clone()
		{
			// K is not copied, because the clone's Curve recomputes it from N and D.
			return new Hypocycloid
			{
				N = this.N,
				D = this.D,
				R = this.R,

				Stretch = Stretch,
				Fill = Fill,
				Stroke = Stroke,
				StrokeThickness = StrokeThickness,
				SegmentAdjustment = SegmentAdjustment
			};
		}
		[MathParameter("K")]
		public double K { get { return (double)GetValue(KProperty); } private set { SetValue(KProperty, value); } }
		#endregion Properties

		#region Protected
		protected override Mathematics.BaseClasses.CyclicCurveBase Curve
		{
			get
			{
				// Reducing by the GCD lets equal ratios such as 2/8 and 1/4 share one interval.
				int g = NumberTheory.GCD(N, D);
				double n = (double)N / g;
				double d = (double)D / g;
				// Writing K goes through SetValue, so when the ratio differs from the stored K,
				// OnPropChanged also runs and nulls mGeom during this getter.
				K = n / d;
				double k = n / d - 1;


				// The second lambda of each Function is the derivative of the first.
				Function fx = new Function(
							  (x) => R * k * Math.Cos(x) + R * Math.Cos(k * x),
							  (x) => -R * k * Math.Sin(x) - k * R * Math.Sin(k * x)
							);

				Function fy = new Function(
							  (x) => R * k * Math.Sin(x) - R * Math.Sin(k * x),
							  (x) => R * k * Math.Cos(x) - R * k * Math.Cos(k * x)
							);

				// The defaults N = 1 and D = 4 give k = -3/4 and the interval 0 to 8π. There k·8π
				// = -6π, a whole number of turns, so the curve closes.
				return new CyclicCurve(fx, fy, 0, 2 * Math.PI * d);
			}
		}

		protected override int Segments()
		{
			// This uses the unreduced N and D, so the defaults 1 and 4 give 217.
			return 200 + N*N + D*D;
		}
		#endregion Protected
	}
}
