/*
 * Draws a hypocycloid as a WPF shape from the dependency properties N, D and R. Reading Curve
 * reduces N/D by their GCD, writes the ratio into the read-only K property, and builds parametric
 * x and y functions with their derivatives over a range that closes the curve. Each parameter
 * change runs a callback that nulls mGeom, and the metadata flags request new measure, arrange and
 * render passes. The static constructor overrides the inherited formula brush and display name.
 */
#region using

using System;
using System.Windows;

using Mathematics;
using Mathematics.BaseClasses;

#endregion

namespace FunctionalGeometry
{
    public class Hypocycloid : FunctionalClosedShapeBase
    {
        /// <summary>
        /// This must stay above the Register calls, because static initializers run in textual
        /// order. Declared later, it would still hold no flags when the metadata is built.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = (FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                  FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                  FrameworkPropertyMetadataOptions.AffectsRender);
        #region Dependency properties

        /// <summary>
        /// The defaults N=1 and D=4 give k = 0.25 and m = -0.75 in Curve.
        /// </summary>
        public static DependencyProperty NProperty = DependencyProperty.Register("N", typeof(int), ClassType,
                                                                                 new FrameworkPropertyMetadata(
                                                                                 1,
                                                                                 options,
                                                                                 OnNorDChanged));

        public static DependencyProperty DProperty = DependencyProperty.Register("D", typeof(int), ClassType,
                                                                                 new FrameworkPropertyMetadata(
                                                                                 4,
                                                                                 options,
                                                                                 OnNorDChanged));

        public static DependencyProperty RProperty = DependencyProperty.Register("R", typeof(double),
                                                                                  ClassType,
                                                                                  new FrameworkPropertyMetadata(20.0,
                                                                                  options,
                                                                                  OnPropChanged));

        /// <summary>
        /// K has no public setter. It starts at the default 20.0 and only takes the reduced ratio
        /// once Curve has been read.
        /// </summary>
        public static DependencyProperty KProperty = DependencyProperty.Register("K", typeof(double),
                                                                                  ClassType,
                                                                                  new FrameworkPropertyMetadata(20.0,
                                                                                  options,
                                                                                  OnPropChanged));
        #endregion

        private static Type ClassType
        {
            get { return typeof(Hypocycloid); }
        }

        static Hypocycloid()
        {
            FunctionalClosedShapeBase.FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

            FunctionalClosedShapeBase.DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Hypocycloid"));
        }

        /// <summary>
        /// Has the same body as OnPropChanged. The cast succeeds because these callbacks are only
        /// attached to properties registered on this type.
        /// </summary>
        private static void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hypocycloid el = (Hypocycloid)d;
            el.mGeom = null;
        }

        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hypocycloid el = (Hypocycloid)d;
            el.mGeom = null;
        }

        [MathParameter("N", 1, 12, true)]
        public int N
        {
            get { return (int)GetValue(NProperty); }
            set { SetValue(NProperty, value); }
        }

        [MathParameter("D", 1, 12, true)]
        public int D
        {
            get { return (int)GetValue(DProperty); }
            set { SetValue(DProperty, value); }
        }

        [MathParameter("R", 0, 100, false)]
        public double R
        {
            get { return (double)GetValue(RProperty); }
            set { SetValue(RProperty, value); }
        }

        #region Overrides of FunctionalClosedShapeBase
        /// <summary>
        /// Returns a copy of this shape so that we can run two instances independently
        /// </summary>
        public override FunctionalClosedShapeBase Clone()
        {
            // K is not copied, because the copy derives it again when its own Curve is read.
            Hypocycloid e = new Hypocycloid();
            e.N = this.N;
            e.D = this.D;
            e.R = this.R;
            e.Stretch = this.Stretch;
            e.Fill = this.Fill;
            e.Stroke = this.Stroke;
            e.StrokeThickness = this.StrokeThickness;
            return e;
        }

        #endregion

        [MathParameter("K")]
        public double K
        {
            get { return (double)GetValue(KProperty); }
            private set { SetValue(KProperty, value); }
        }

        #region Overrides of FunctionalClosedShapeBase

        protected override CyclicCurveBase Curve
        {
            get
            {
                // When N equals D, r1=r2=1 and m=0, so x is always R and y always 0, and the curve
                // collapses to the point (R, 0).
                int gcd = NumberTheory.GCD(N, D);
                double r1 = (double)N / gcd;
                double r2 = (double)D / gcd;

                K = r1 / r2;

                double m = r1 / r2 - 1.0;

                // The second lambda of each Function is the derivative of the first. For x, the
                // derivative of R·m·cos(x1) + R·cos(m·x1) is -R·m·sin(x1) - m·R·sin(m·x1).
                Function x = new Function(x1 => R * m * Math.Cos(x1) +
                                           R * Math.Cos(m * x1),
                                          x1 => -R * m * Math.Sin(x1) -
                                          m * R * Math.Sin(m * x1));
                Function y = new Function(x1 => R * m * Math.Sin(x1) -
                                           R * Math.Sin(m * x1),
                                          x1 => R * m * Math.Cos(x1) -
                                          R * m * Math.Cos(m * x1));

                // Because m·t at t = 2π·r2 equals 2π(r1 - r2), both angles end on whole turns and
                // the curve closes. The defaults give the range 0 to 8π.
                return new CyclicCurve(x, y, 0, 2 * Math.PI * r2);
            }
        }

        #endregion

        #region Overrides of FunctionalClosedShapeBase

        /// <summary>
        /// Uses more segments for larger N and D: the defaults 1 and 4 give 217, and 12 and 12 give
        /// 488.
        /// </summary>
        protected override int Segments()
        {
            return 200 + N * N + D * D;
        }

        #endregion
    }
}
