using System;
using System.Windows;
using System.Windows.Media;

using Mathematics;
using Mathematics.BaseClasses;
using FunctionalGeometry;

namespace FunctionalGeometry {
    /// <summary>
    /// Class Lissajous represents a geometry-object that has been defined by a formula
    /// for approximating the typical Lissajoux-curve
    /// </summary>
    public class Lissajous : FunctionalClosedShapeBase {
        /// <summary>
        /// Any parameter change re-measures, re-arranges and re-renders the figure.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        /// <summary>
        /// The count is fixed, since the reduced frequencies keep the cycle at 2π however large
        /// Alpha and Beta are.
        /// </summary>
        protected override int Segments() { return 100; }
        /// <summary>
        /// Class type.
        /// </summary>
        private static Type ClassType {
            get => typeof(Lissajous);
        }
        /// <summary>
        /// Static constructor setting the formula brush and the display name for this class.
        /// </summary>
        static Lissajous() {
            FormulaBrushProperty.OverrideMetadata(
                ClassType, new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType))
            );
            DisplayNameProperty.OverrideMetadata(
                ClassType, new FrameworkPropertyMetadata("Lissajous")
            );
        }
        /// <summary>
        /// DependencyProperty representing the defining parameter A of the formula.
        /// </summary>
        public static DependencyProperty AProperty =
            DependencyProperty.Register("A", typeof(double), ClassType, new FrameworkPropertyMetadata(100.0, options, OnAorBChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter B of the formula.
        /// </summary>
        public static DependencyProperty BProperty =
            DependencyProperty.Register("B", typeof(double), ClassType, new FrameworkPropertyMetadata(100.0, options, OnAorBChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter delta of the formula.
        /// </summary>
        public static DependencyProperty DeltaProperty
            = DependencyProperty.Register("Delta", typeof(double), ClassType, new FrameworkPropertyMetadata(Math.PI / 2.0, options, OnPropChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter alpha of the formula.
        /// </summary>
        public static DependencyProperty AlphaProperty
            = DependencyProperty.Register("Alpha", typeof(int), ClassType, new FrameworkPropertyMetadata(3, options, OnPropChanged));
        /// <summary>
        /// DependencyProperty representing the defining parameter beta of the formula.
        /// </summary>
        public static DependencyProperty BetaProperty
            = DependencyProperty.Register("Beta", typeof(int), ClassType, new FrameworkPropertyMetadata(2, options, OnPropChanged));

        /// <summary>
        /// DependencyProperty representing the defining parameter A of the formula.
        /// </summary>
        [MathParameter("A", 0.0, 200.0, true)]
        public double A {
            get => (double)GetValue(AProperty);
            set => SetValue(AProperty, value);
        }

        /// <summary>
        /// This does the same as OnPropChanged: it drops the cached geometry so the next render
        /// rebuilds it.
        /// </summary>
        private static void OnAorBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Lissajous ec = (Lissajous)d;
            ec.mGeom = null;
        }

        /// <summary>
        /// DependencyProperty representing the defining parameter B of the formula.
        /// </summary>
        [MathParameter("B", 0.0, 200.0, true)]
        public double B {
            get => (double)GetValue(BProperty);
            set => SetValue(BProperty, value);
        }
        /// <summary>
        /// DependencyProperty representing the defining parameter delta of the formula.
        /// </summary>
        [MathParameter("δ", -Math.PI, Math.PI, false)]
        public double Delta {
            get => (double)GetValue(DeltaProperty);
            set => SetValue(DeltaProperty, value);
        }

        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            Lissajous l = (Lissajous)d;
            l.mGeom = null;
        }

        /// <summary>
        /// DependencyProperty representing the defining parameter alpha of the formula.
        /// </summary>
        [MathParameter("α", 1.0, 20.0, true)]
        public int Alpha {
            get => (int)GetValue(AlphaProperty);
            set => SetValue(AlphaProperty, value);
        }
        /// <summary>
        /// DependencyProperty representing the defining parameter beta of the formula.
        /// </summary>
        [MathParameter("β", 1.0, 20.0, true)]
        public int Beta {
            get => (int)GetValue(BetaProperty);
            set => SetValue(BetaProperty, value);
        }

        /// <summary>
        /// Creates a copy of this Lissajous figure with the same parameters and appearance.
        /// </summary>
        public override FunctionalClosedShapeBase Clone() {
            return new Lissajous() {
                A = this.A,
                Alpha = this.Alpha,
                B = this.B,
                Beta = this.Beta,
                Delta = this.Delta,
                Stretch = this.Stretch,
                Fill = this.Fill,
                Stroke = this.Stroke,
                StrokeThickness = this.StrokeThickness
            };
        }

        /// <summary>
        /// This method provides the transformation for all points of a Lissajous-curve.
        /// </summary>
        /// <returns></returns>
        protected override CyclicCurveBase Curve {
            get {
                // Dividing by the gcd makes the trace run exactly once. Alpha = 6 and Beta = 4
                // reduce to p = 3 and q = 2, the same figure as the defaults. Unreduced, their
                // period would be π, and 0 to 2π would trace the curve twice.
                int gcd = NumberTheory.GCD(Alpha, Beta);
                double p = (double)Alpha / gcd, q = (double)Beta / gcd;
                // Delta shifts only the x component. In both functions the second lambda is the
                // derivative of the first.
                Function fX = new Function(
                    x => this.A * Math.Sin(p * x + this.Delta),
                    x => this.A * p * Math.Cos(p * x + this.Delta)
                );

                Function fY = new Function(
                    x => this.B * Math.Sin(q * x),
                    x => this.B * q * Math.Cos(q * x)
                );
                // With integer p and q in lowest terms, 2π is exactly one period of the combined
                // curve.
                return new CyclicCurve(fX, fY, 0, 2.0 * Math.PI);

            }
        }
    }
}
