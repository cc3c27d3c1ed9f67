/*
 * Defines a closed WPF shape that traces a curve rolling outside a circle. The curve is set by an
 * integer ratio N/D, a scale R, a pen exponent M and a phase P. Each property change runs a
 * callback that nulls mGeom. The Curve getter rebuilds the parametric functions from the current
 * values, reducing N/D first so the parameter interval ends where the curve closes. Segments fixes
 * the sample count, and Clone copies parameters and appearance into a new instance.
 */
using System;
using System.Windows.Media;
using System.Windows;
using Mathematics;
using Mathematics.BaseClasses;
using System.Windows.Controls;

namespace FunctionalShapes
{
	public sealed class Epitrochoid : FunctionalClosedShapeBase
	{
		#region Declarations

		private static readonly FrameworkPropertyMetadataOptions options = 
						 FrameworkPropertyMetadataOptions.AffectsMeasure |
						 FrameworkPropertyMetadataOptions.AffectsArrange |
						 FrameworkPropertyMetadataOptions.AffectsRender;
						 
		/// <summary>
		/// N and D are integers whose reduced ratio sets k in Curve; R, M and P are doubles. All of
		/// them use options, so any change invalidates measure, arrange and render.
		/// </summary>
		public static DependencyProperty NProperty = 
			   DependencyProperty.Register("N", typeof(int), ClassType,
					   new FrameworkPropertyMetadata(2,
					   options,
					   OnNorDChanged
				  ));

		public static DependencyProperty DProperty = 
			   DependencyProperty.Register("D", typeof(int), ClassType,
					   new FrameworkPropertyMetadata(3,
					   options,
					   OnNorDChanged
				  ));

		public static DependencyProperty RProperty = 
			   DependencyProperty.Register("R", typeof(double), ClassType,
					   new FrameworkPropertyMetadata(20.0,
					   options,
					   OnPropChanged
				  ));

		public static DependencyProperty MProperty =
			   DependencyProperty.Register("M", typeof(double), ClassType,
					   new FrameworkPropertyMetadata(0.0,
					   options,
					   OnPropChanged
				  ));

		public static DependencyProperty PProperty =
			   DependencyProperty.Register("P", typeof(double), typeof (Epitrochoid),
					   new FrameworkPropertyMetadata(0.0,
					   options,
					   OnPropChanged
				  ));

		/// <summary>
		/// This is a property rather than a field, so the static DependencyProperty initializers
		/// above can call it whatever the field initialization order.
		/// </summary>
		private static Type ClassType { get { return typeof(Epitrochoid); } }

		#endregion Declarations

		#region Constructors

		static Epitrochoid()
		{
			FormulaBrushProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

			DisplayNameProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata("Epitrochoid"));
		}

		#endregion Constructors

		#region Events

		/// <summary>
		/// Both callbacks do the same thing: cast the sender and null its mGeom.
		/// </summary>
		static private void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Epitrochoid c = (Epitrochoid)d;
			c.mGeom = null;
		}

		static private void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Epitrochoid c = (Epitrochoid)d;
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

		[MathParameter("M", -8, 8, false)]
		public double M { get { return (double)GetValue(MProperty); } set { SetValue(MProperty, value); } }

		[MathParameter("P", -Math.PI, Math.PI, false)]
		public double P { get { return (double)GetValue(PProperty); } set { SetValue(PProperty, value); } }

		public override FunctionalClosedShapeBase Clone()
		{
			return new Epitrochoid
			{
				N = this.N,
				D = this.D,
				R = this.R,
				M = this.M,
				P = this.P,
				Stretch = Stretch,
				Fill = Fill,
				Stroke = Stroke,
				StrokeThickness = StrokeThickness,
				SegmentAdjustment = SegmentAdjustment
			};
		}
		#endregion Properties

		#region Protected
		protected override Mathematics.BaseClasses.CyclicCurveBase Curve
		{
			get
			{
				// Reducing by the GCD makes equivalent ratios such as 4/6 and 2/3 give the same k
				// and the same interval end, 2πd.
				int g = NumberTheory.GCD(N, D);
				double n = (double)N / g;
				double d = (double)D / g;
				double k = n / d;


				// The second lambda is the derivative of the first. 2^M scales the inner term: M =
				// 0 gives a factor of 1, M = 1 gives 2 and M = -1 gives 0.5.
				Function fx = new Function(
							  (x) => R * ((k + 1) * Math.Cos(x + P) - Math.Pow(2, M) * Math.Cos((k + 1) * x + P)),
							  (x) => -R * ((k + 1) * Math.Sin(x + P) - (k + 1) * Math.Pow(2, M) * Math.Sin((k + 1) * x + P))
							);

				Function fy = new Function(
							  (x) => R * (k + 1) * Math.Sin(x + P) - R * Math.Pow(2, M) * Math.Sin((k + 1) * x + P),
							  (x) => R * (k + 1) * Math.Cos(x + P) - R * (k + 1) * Math.Pow(2, M) * Math.Cos((k + 1) * x + P)
							);

				// At t = 2πd both angles, t and (k+1)t, have turned a whole number of times, so
				// the curve returns to its start. With the defaults N = 2 and D = 3, k is 2/3, the
				// interval is 0 to 6π, and (k+1)·6π = 10π.
				return new CyclicCurve(fx, fy, 0, 2 * Math.PI * d);
			}
		}

		protected override int Segments()
		{
			// The count stays at 100 whatever N and D are.
			return 100;
		}

		#endregion Protected

	}
}
