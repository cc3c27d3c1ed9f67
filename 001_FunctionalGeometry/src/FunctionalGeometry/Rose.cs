/*
 * Draws a rose curve as a WPF shape from an amplitude A and an integer ratio N/D. Reading Curve
 * reduces N/D by their GCD and returns a polar curve r = A·sin(ωt), with its derivative, over a
 * range that closes it. Every property change runs a callback that nulls mGeom, and the metadata
 * flags trigger layout and redraw. The static constructor replaces the inherited formula brush and
 * display name.
 */
#region using
using System;
using System.Windows;
using System.Windows.Media;
using Mathematics;
using Mathematics.BaseClasses;
using FunctionalGeometry.Properties;
#endregion

namespace FunctionalGeometry
{
    public class Rose : FunctionalClosedShapeBase
    {
        /// <summary>
        /// This is kept above the Register calls because static initializers run in textual order.
        /// Declared later, it would be zero when the metadata is created.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = (FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                  FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                  FrameworkPropertyMetadataOptions.AffectsRender);

        /// <summary>
        /// The default A=50 is the largest radius reached, since |sin| never exceeds 1.
        /// </summary>
        public static DependencyProperty AProperty = DependencyProperty.Register("A", typeof(double),
                                                                     typeof(Rose),
                                                                     new FrameworkPropertyMetadata(50.0,
                                                                     options,
                                                                     OnPropChanged));

        /// <summary>
        /// The defaults N=2 and D=3 give ω = 2/3 in Curve.
        /// </summary>
        public static DependencyProperty NProperty = DependencyProperty.Register("N", typeof(int), typeof(Rose),
                                                                                 new FrameworkPropertyMetadata(
                                                                                 2,
                                                                                 options,
                                                                                 OnNorDChanged));

        public static DependencyProperty DProperty = DependencyProperty.Register("D", typeof(int), typeof(Rose),
                                                                                 new FrameworkPropertyMetadata(
                                                                                 3,
                                                                                 options,
                                                                                 OnNorDChanged));




        private static Type ClassType
        {
            get { return typeof(Rose); }
        }

        [MathParameter("A", 0, 100, false)]
        public double A
        {
            get { return (double)GetValue(AProperty); }
            set { SetValue(AProperty, value); }
        }

        /// <summary>
        /// Unlike the other curves here, the attribute gives 20 rather than 12; the setter itself
        /// does no check.
        /// </summary>
        [MathParameter("N", 1, 20, true)]
        public int N
        {
            get { return (int)GetValue(NProperty); }
            set { SetValue(NProperty, value); }
        }

        private static void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Rose el = (Rose)d;
            el.mGeom = null;
        }

        [MathParameter("D", 1, 20, true)]
        public int D
        {
            get { return (int)GetValue(DProperty); }
            set { SetValue(DProperty, value); }
        }
        /// <summary>
        /// Returns a copy of this shape so that we can run two instances independently
        /// </summary>
        public override FunctionalClosedShapeBase Clone()
        {
            // Copies A, N, D and four Shape settings; other properties of the copy keep their
            // defaults.
            Rose e = new Rose();
            e.A = this.A;
            e.N = this.N;
            e.D = this.D;

            e.Stretch = this.Stretch;
            e.Fill = this.Fill;
            e.Stroke = this.Stroke;
            e.StrokeThickness = this.StrokeThickness;

            return e;
        }
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Rose el = (Rose)d;
            el.mGeom = null;
        }


        /// <summary>
        /// This constructor is empty; all setup is in the static constructor and the property
        /// defaults.
        /// </summary>
        public Rose()
        {

        }

        static Rose()
        {
            FunctionalClosedShapeBase.FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

            FunctionalClosedShapeBase.DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Rose"));
        }


        #region Overrides of FunctionalClosedShapeBase

        protected override CyclicCurveBase Curve
        {
            get
            {
                // For example, N=4, D=6 gives gcd 2, r1=2, r2=3 and ω=2/3. This is the same curve
                // as the defaults, over 0 to 6π instead of 12π.
                int gcd = NumberTheory.GCD(N, D);
                double r1 = (double)N / gcd;
                double r2 = (double)D / gcd;

                double omega = r1 / r2;

                // The second lambda is dr/dt of the first: ω·A·cos(ωt).
                Function p = new Function(t => A * Math.Sin(omega * t),
                                          t => omega * A * Math.Cos(omega * t));

                // At t = 2π·r2, ω·t equals 2π·r1, a whole number of turns, so sin(ωt) returns to
                // its start and the curve closes.
                return new CyclicPolarCurve(p, 0, 2 * r2 * Math.PI);
            }
        }

        #endregion

        #region Overrides of FunctionalClosedShapeBase

        /// <summary>
        /// Fixed at 100 samples regardless of N and D.
        /// </summary>
        protected override int Segments()
        {
            return 100;
        }

        #endregion
    }
}
