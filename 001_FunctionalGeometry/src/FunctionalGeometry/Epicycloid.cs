using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;

using Mathematics;
using Mathematics.BaseClasses;


namespace FunctionalGeometry {
    /// <summary>
    /// Class Epicycloid represents a according shape.
    /// </summary>
    public class Epicycloid : FunctionalClosedShapeBase {
        /// <summary>
        /// Used as a bitmask allowing the bundling of metadata regarding dependency properties.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        /// <summary>
        /// DependencyProperty representing the defining parameter N of the formula.
        /// </summary>
        public static DependencyProperty NProperty =
            DependencyProperty.Register("N", typeof(int), ClassType, new FrameworkPropertyMetadata(2, options, OnNorDChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter D of the formula.
        /// </summary>
        public static DependencyProperty DProperty =
            DependencyProperty.Register("D", typeof(int), typeof(Epicycloid), new FrameworkPropertyMetadata(3, options, OnNorDChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter R of the formula.
        /// </summary>
        public static DependencyProperty RProperty
            = DependencyProperty.Register("R", typeof(double), typeof(Epicycloid), new FrameworkPropertyMetadata(20.0, options, OnPropChanged));

        /// <summary>
        /// These are rewritten by every read of Curve, and the lambdas built there capture k
        /// through this instance.
        /// </summary>
        private double p, q, k;

        private static Type ClassType {
            get => typeof(Epicycloid);
        }

        static Epicycloid() {
            FormulaBrushProperty.OverrideMetadata(
                ClassType, new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType))
            );
            DisplayNameProperty.OverrideMetadata (
                ClassType, new FrameworkPropertyMetadata("Epicycloid")
            );
        }

        [MathParameter("N", 1.0, 12.0, true)]
        public int N {
            get => (int)GetValue(NProperty);
            set => SetValue(NProperty, value);
        }

        /// <summary>
        /// Clearing the cache makes the next DefiningGeometry read rebuild the path. The
        /// AffectsRender option makes sure that read happens.
        /// </summary>
        private static void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Epicycloid ec = (Epicycloid)d;
            ec.mGeom = null;
        }

        [MathParameter("D", 1.0, 12.0, true)]
        public int D {
            get => (int)GetValue(DProperty);
            set => SetValue(DProperty, value);
        }

        [MathParameter("R", 0, 100.0, false)]
        public double R {
            get => (double)GetValue(RProperty);
            set => SetValue(RProperty, value);
        }

        /// <summary>
        /// Creates a copy of this epicycloid with the same parameters and appearance.
        /// </summary>
        public override FunctionalClosedShapeBase Clone() {
            return new Epicycloid() {
                N = this.N,
                D = this.D,
                R = this.R,
                Stretch = this.Stretch,
                Fill = this.Fill,
                Stroke = this.Stroke,
                StrokeThickness = this.StrokeThickness
            };
        }

        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Epicycloid ec = (Epicycloid)d;
            ec.mGeom = null;
        }

        /// <summary>
        /// This method provides the transformation for all points of a cyclic bezier-curve for 
        /// an epicycloid.
        /// </summary>
        /// <returns></returns>
        protected override CyclicCurveBase Curve {
            get {
                // Reducing N/D to lowest terms keeps the cycle as short as possible. For example,
                // N = 4 and D = 6 give p = 2, q = 3 and k = 2/3.
                int gcd = NumberTheory.GCD(N, D);

                p = (double)N / gcd;
                q = (double)D / gcd;
                k = p / q;

                // The second lambda is the derivative of the first and must be kept in step with
                // it when the formula changes.
                Function fX = new Function(
                    x => this.R * ((k + 1) * Math.Cos(x) - Math.Cos((k+1)*x)),
                    x => -this.R * ((k + 1) * Math.Sin(x) - (k + 1) * Math.Sin((k + 1) * x))
                );

                Function fY = new Function(
                    x => this.R * ((k + 1) * Math.Sin(x) - Math.Sin((k + 1) * x)),
                    x => this.R * ((k + 1) * Math.Cos(x) - (k + 1) * Math.Cos((k + 1) * x))
                );

                // With k = p/q in lowest terms, the curve returns to its start only after q full
                // turns, hence the cycle end of 2πq.
                return new CyclicCurve(fX, fY, 0, 2.0 * Math.PI * q);
            }
        }

        /// <summary>
        /// The count is fixed regardless of q, so each segment spans 2πq/100 of the parameter.
        /// </summary>
        protected override int Segments() {
            return 100;
        }
    }
}
