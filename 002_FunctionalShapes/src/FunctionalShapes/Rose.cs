/*
 * Defines a closed WPF rose shape in polar form, with radius A·sin(ω·t) and ω the reduced ratio
 * N/D. Changing A, N or D runs a callback that nulls mGeom. The Curve getter rebuilds the radius
 * function and its derivative from the current values and passes them to CyclicPolarCurve over an
 * interval long enough to close the petals. Clone copies parameters and appearance, and Segments
 * fixes the sample count.
 */
using System;
using System.Windows.Media;
using System.Windows;
using Mathematics;
using Mathematics.BaseClasses;
using System.Windows.Controls;

namespace FunctionalShapes
{
	public sealed class Rose : FunctionalClosedShapeBase
	{
        #region Declaration

        private static readonly FrameworkPropertyMetadataOptions options = 
            FrameworkPropertyMetadataOptions.AffectsMeasure | 
            FrameworkPropertyMetadataOptions.AffectsArrange | 
            FrameworkPropertyMetadataOptions.AffectsRender;

		#region Dependency Properties

		/// <summary>
		/// A is the amplitude, the largest radius a petal reaches, and defaults to 50.
		/// </summary>
		public static DependencyProperty AProperty = 
			   DependencyProperty.Register("A", typeof(double), ClassType,
					   new FrameworkPropertyMetadata(50.0,
					   options,
					   OnPropChanged
				  ));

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

		#endregion Dependency Properties

		/// <summary>
		/// This is a property, so the static initializers above can call it before any field in
		/// this class is set.
		/// </summary>
		private static Type ClassType { get { return typeof(Rose); } }

		#endregion Declarations

        #region Constructors

 		static Rose()
		{
			FormulaBrushProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

			DisplayNameProperty.OverrideMetadata(ClassType,
				new FrameworkPropertyMetadata("Rose"));
		}

        #endregion Constructors

        #region Events
		/// <summary>
		/// Both callbacks null mGeom on the changed instance.
		/// </summary>
		static private void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Rose c = (Rose)d;
			c.mGeom = null;
		}

		static private void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Rose c = (Rose)d;
			c.mGeom = null;
		}
        #endregion Events

        #region Properties

		[MathParameter("A", 0, 100, false)]
		public double A { get { return (double)GetValue(AProperty); } set { SetValue(AProperty, value); } }

		[MathParameter("N", 1, 20, true)]
		public int N { get { return (int)GetValue(NProperty); } set { SetValue(NProperty, value); } }

		[MathParameter("D", 1, 20, true)]
		public int D { get { return (int)GetValue(DProperty); } set { SetValue(DProperty, value); } }

		public override FunctionalClosedShapeBase Clone()
		{
			return new Rose
			{
				A = this.A,
				N = this.N,
				D = this.D,
				Stretch = Stretch,
				Fill = Fill,
				Stroke = Stroke,
				StrokeThickness = StrokeThickness,
				SegmentAdjustment = SegmentAdjustment
			};
		}

        #endregion Properties

        #region Protected

        protected override CyclicCurveBase Curve
        {
            get
            {
				// Reducing by the GCD gives the smallest d for which the interval closes, so 4/6
				// behaves like 2/3.
				int g = NumberTheory.GCD(N, D);
				double n = (double)N / g;
				double d = (double)D / g;
				double omega = n / d;

				// The second lambda is the derivative of A·sin(ω·t) with respect to t.
				Function f1 = new Function((t) => A*Math.Sin(omega * t), (t) => omega* A * Math.Cos(omega*t));
				// At t = 2πd, ω·t equals 2πn, a whole number of turns. The defaults N = 2 and D =
				// 3 give ω = 2/3 and the interval 0 to 6π, while N = 4 and D = 1 need only 0 to
				// 2π.
				return new CyclicPolarCurve(f1, 0, 2*d*Math.PI);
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
