/*
 * Draws a hypotrochoid as a WPF shape: N and D set the ratio k, R the scale, M a factor of 2^M on
 * the second term, and P a phase offset. Reading Curve reduces N/D by their GCD, stores k in the
 * read-only K property, and returns x and y functions with their derivatives over a closing range.
 * All six registered properties run a callback that nulls mGeom, and their metadata flags trigger
 * layout and redraw. The static constructor replaces the inherited formula brush and display name
 * for this type.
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
    public class Hypotrochoid : FunctionalClosedShapeBase
    {
        /// <summary>
        /// This is kept above the Register calls because static initializers run in textual order.
        /// Declared later, it would be zero when the metadata is created, and no layout or redraw
        /// flags would apply.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = (FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                                  FrameworkPropertyMetadataOptions.AffectsArrange |
                                                                  FrameworkPropertyMetadataOptions.AffectsRender);
        #region Dependency properties

        /// <summary>
        /// The defaults N=2 and D=3 give k = 2/3 and k - 1 = -1/3 in Curve.
        /// </summary>
        public static DependencyProperty NProperty = DependencyProperty.Register("N", typeof(int), ClassType,
                                                                                 new FrameworkPropertyMetadata(
                                                                                 2,
                                                                                 options,
                                                                                 OnNorDChanged));

        public static DependencyProperty DProperty = DependencyProperty.Register("D", typeof(int), ClassType,
                                                                                 new FrameworkPropertyMetadata(
                                                                                 3,
                                                                                 options,
                                                                                 OnNorDChanged));

        public static DependencyProperty RProperty = DependencyProperty.Register("R", typeof(double),
                                                                                  ClassType,
                                                                                  new FrameworkPropertyMetadata(20.0,
                                                                                  options,
                                                                                  OnPropChanged));

        public static DependencyProperty MProperty = DependencyProperty.Register("M", typeof(double),
                                                                          ClassType,
                                                                          new FrameworkPropertyMetadata(0.0,
                                                                          options,
                                                                          OnPropChanged));

        public static DependencyProperty PProperty = DependencyProperty.Register("P", typeof(double),
                                                                                  ClassType,
                                                                                  new FrameworkPropertyMetadata(0.0,
                                                                                  options,
                                                                                  OnPropChanged));

        /// <summary>
        /// K is registered like the inputs but written only inside Curve through the private
        /// setter; until then it reads the default 20.0.
        /// </summary>
        public static DependencyProperty KProperty = DependencyProperty.Register("K", typeof(double),
                                                                                  ClassType,
                                                                                  new FrameworkPropertyMetadata(20.0,
                                                                                  options,
                                                                                  OnPropChanged));
        #endregion

        private static Type ClassType
        {
            get { return typeof(Hypotrochoid); }
        }

        /// <summary>
        /// Static field initializers have already run here, so the overridden properties exist
        /// before OverrideMetadata is called.
        /// </summary>
        static Hypotrochoid()
        {
            FunctionalClosedShapeBase.FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));

            FunctionalClosedShapeBase.DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Hypotrochoid"));
        }

        private static void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hypotrochoid el = (Hypotrochoid)d;
            el.mGeom = null;
        }

        /// <summary>
        /// Every change to R, M, P or K lands here and sets mGeom to null.
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hypotrochoid el = (Hypotrochoid)d;
            el.mGeom = null;
        }

        /// <summary>
        /// No validation callback is registered, so the setter stores values outside the
        /// attribute's numbers unchanged.
        /// </summary>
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

        [MathParameter("M", -8, 8, false)]
        public double M
        {
            get { return (double)GetValue(MProperty); }
            set { SetValue(MProperty, value); }
        }

        [MathParameter("P", -Math.PI, Math.PI, false)]
        public double P
        {
            get { return (double)GetValue(PProperty); }
            set { SetValue(PProperty, value); }
        }

        /// <summary>
        /// Returns a copy of this shape so that we can run two instances independently
        /// </summary>
        public override FunctionalClosedShapeBase Clone()
        {
            // Copies the five inputs and four Shape settings. K is left out, since the copy
            // recomputes it from N and D.
            Hypotrochoid e = new Hypotrochoid();
            e.N = this.N;
            e.D = this.D;
            e.R = this.R;
            e.M = this.M;
            e.P = this.P;
            e.Stretch = this.Stretch;
            e.Fill = this.Fill;
            e.Stroke = this.Stroke;
            e.StrokeThickness = this.StrokeThickness;
            return e;
        }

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
                // The GCD reduction keeps the shape and shortens the range. For example, N=6, D=9
                // gives gcd 3, r1=2 and r2=3, so t runs to 6π rather than 18π.
                int gcd = NumberTheory.GCD(N, D);
                double r1 = (double)N / gcd;
                double r2 = (double)D / gcd;

                double k = r1 / r2;
                K = k;

                // Each second lambda is the derivative of the first. For x, the derivative of
                // (k-1)·cos(x1+P) + 2^M·cos((k-1)·x1+P) is -(k-1)·(sin(x1+P) +
                // 2^M·sin((k-1)·x1+P)), times R.
                Function x = new Function(x1 => R * ((k - 1) * Math.Cos(x1 + P) +
                                           Math.Pow(2, M) * Math.Cos((k - 1) * x1 + P)),
                                          x1 => -R * ((k - 1) * Math.Sin(x1 + P) +
                                           (k - 1) * Math.Pow(2, M) * Math.Sin((k - 1) * x1 + P)));
                // When N equals D, k-1 is 0, so x stays R·2^M·cos(P) and y stays -R·2^M·sin(P),
                // and the curve is a single point.
                Function y = new Function(x1 => R * (k - 1) * Math.Sin(x1 + P) -
                                           R * Math.Pow(2, M) * Math.Sin((k - 1) * x1 + P),
                                          x1 => R * (k - 1) * Math.Cos(x1 + P) -
                                          R * (k - 1) * Math.Pow(2, M) * Math.Cos((k - 1) * x1 + P));

                // At t = 2π·r2, (k-1)·t equals 2π(r1 - r2), a whole number of turns, so both terms
                // return to their start and the curve closes.
                return new CyclicCurve(x, y, 0, 2 * Math.PI * r2);
            }
        }

        #endregion

        #region Overrides of FunctionalClosedShapeBase

        /// <summary>
        /// The sample count grows with N and D: the defaults 2 and 3 give 113, and 12 and 12 give
        /// 388.
        /// </summary>
        protected override int Segments()
        {
            return 100 + N * N + D * D;
        }

        #endregion
    }
}
