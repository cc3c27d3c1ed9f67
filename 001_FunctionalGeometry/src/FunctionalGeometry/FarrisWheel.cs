using System;
using System.Windows;
using System.Windows.Media;

using Mathematics;
using Mathematics.BaseClasses;
using FunctionalGeometry;

namespace FunctionalGeometry {
    /// <summary>
    /// Class FarrisWheel represents a geometry-object that has been defined by a formula
    /// summing up three circular motions of differing frequency, weight and phase.
    /// </summary>
    public class FarrisWheel : FunctionalClosedShapeBase {
        /// <summary>
        /// Any parameter change re-measures, re-arranges and re-renders the shape.
        /// </summary>
        private static FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        public static DependencyProperty W1Property =
            DependencyProperty.Register(
                "W1", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(1.0, options, OnPropChanged)
                );
        public static DependencyProperty F1Property =
            DependencyProperty.Register(
                "F1", typeof(int), typeof(FarrisWheel), new FrameworkPropertyMetadata(1, options, OnPropChanged)
                );
        public static DependencyProperty W2Property =
            DependencyProperty.Register(
                "W2", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(1.0 / 2.0, options, OnPropChanged)
                );
        public static DependencyProperty F2Property =
            DependencyProperty.Register(
                "F2", typeof(int), typeof(FarrisWheel), new FrameworkPropertyMetadata(7, options, OnPropChanged)
                );
        public static DependencyProperty W3Property =
            DependencyProperty.Register(
                "W3", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(1.0 / 3.0, options, OnPropChanged)
                );
        public static DependencyProperty F3Property =
            DependencyProperty.Register(
                "F3", typeof(int), typeof(FarrisWheel), new FrameworkPropertyMetadata(-17, options, OnPropChanged)
                );
        public static DependencyProperty RProperty =
            DependencyProperty.Register(
                "R", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(50.0, options, OnPropChanged)
                );
        public static DependencyProperty PProperty =
            DependencyProperty.Register(
                "P", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(0.0, options, OnPropChanged)
                );
        public static DependencyProperty P1Property =
            DependencyProperty.Register(
                "P1", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(0.0, options, OnPropChanged)
                );
        public static DependencyProperty P2Property =
            DependencyProperty.Register(
                "P2", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(0.0, options, OnPropChanged)
                );
        public static DependencyProperty P3Property =
            DependencyProperty.Register(
                "P3", typeof(double), typeof(FarrisWheel), new FrameworkPropertyMetadata(0.5, options, OnPropChanged)
                );

        private static Type ClassType {
            get => typeof(FarrisWheel);
        }

        static FarrisWheel() {
            FormulaBrushProperty.OverrideMetadata(
                ClassType, new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType))
            );
            DisplayNameProperty.OverrideMetadata(
                ClassType, new FrameworkPropertyMetadata("Farris Wheel")
            );
        }

        /// <summary>
        /// The count grows with the square of each frequency, since higher frequencies wind faster.
        /// The defaults 1, 7 and -17 give 100 + 1 + 49 + 289 = 439.
        /// </summary>
        protected override int Segments() {
            return 100 + F1 * F1 + F2 * F2 + F3 * F3;
        }

        /// <summary>
        /// Dropping the cached geometry forces a rebuild from the new parameters at the next
        /// render.
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            FarrisWheel fw = (FarrisWheel)d;
            fw.mGeom = null;
        }

        /// <summary>
        /// Weight of the first circular term of the formula.
        /// </summary>
        [MathParameter("W1", -1.0, 1.0, false)]
        public double W1 {
            get => (double)GetValue(W1Property);
            set => SetValue(W1Property, value);
        }
        /// <summary>
        /// Frequency of the first circular term of the formula.
        /// </summary>
        [MathParameter("F1", -30.0, 30.0, true)]
        public int F1 {
            get => (int)GetValue(F1Property);
            set => SetValue(F1Property, value);
        }

        /// <summary>
        /// Weight of the second circular term of the formula.
        /// </summary>
        [MathParameter("W2", -1.0, 1.0, false)]
        public double W2 {
            get => (double)GetValue(W2Property);
            set => SetValue(W2Property, value);
        }
        /// <summary>
        /// Frequency of the second circular term of the formula.
        /// </summary>
        [MathParameter("F2", -30.0, 30.0, true)]
        public int F2 {
            get => (int)GetValue(F2Property);
            set => SetValue(F2Property, value);
        }
        /// <summary>
        /// Weight of the third circular term of the formula.
        /// </summary>
        [MathParameter("W3", -1.0, 1.0, false)]
        public double W3 {
            get => (double)GetValue(W3Property);
            set => SetValue(W3Property, value);
        }       /// <summary>
                /// Frequency of the third circular term of the formula.
                /// </summary>
        [MathParameter("F3", -30.0, 30.0, true)]
        public int F3 {
            get => (int)GetValue(F3Property);
            set => SetValue(F3Property, value);
        }

        /// <summary>
        /// Radius the whole shape is scaled to.
        /// </summary>
        [MathParameter("R", 0.0, 200.0, false)]
        public double R {
            get => (double)GetValue(RProperty);
            set => SetValue(RProperty, value);
        }

        /// <summary>
        /// Phase shift, in multiples of π, common to all three terms.
        /// </summary>
        [MathParameter("P", -1.0, 1.0, false)]
        public double P {
            get => (double)GetValue(PProperty);
            set => SetValue(PProperty, value);
        }

        /// <summary>
        /// Phase shift, in multiples of π, of the first term.
        /// </summary>
        [MathParameter("P1", -1.0, 1.0, false)]
        public double P1 {
            get => (double)GetValue(P1Property);
            set => SetValue(P1Property, value);
        }

        /// <summary>
        /// Phase shift, in multiples of π, of the second term.
        /// </summary>
        [MathParameter("P2", -1.0, 1.0, false)]
        public double P2 {
            get => (double)GetValue(P2Property);
            set => SetValue(P2Property, value);
        }

        /// <summary>
        /// Phase shift, in multiples of π, of the third term.
        /// </summary>
        [MathParameter("P3", -1.0, 1.0, false)]
        public double P3 {
            get => (double)GetValue(P3Property);
            set => SetValue(P3Property, value);
        }   

        /// <summary>
        /// This method provides the transformation for all points of a cyclic bezier-curve, that
        /// defines the Farris wheel.
        /// </summary>
        /// <returns></returns>
        protected override CyclicCurveBase Curve {
            get {
                // Dividing R by the sum of absolute weights bounds the distance from the centre by
                // R, because the three terms can add up to at most that sum. The defaults 1, 1/2
                // and 1/3 sum to 11/6, so with R = 50 the factor is about 27.27. If all weights
                // are zero, the factor is 0 and the curve collapses to the origin rather than
                // dividing by zero.
                double sum = Math.Abs(W1) + Math.Abs(W2) + Math.Abs(W3);
                double scaleFactor = sum == 0 ? 0 : R / sum;

                // Each term's phase is (P + Pn)·π, so the default P3 = 0.5 shifts the third term
                // by π/2. The second lambda is the derivative of the first, term by term.
                Function fX = new Function(
                    x => scaleFactor * (W1 * Math.Cos(F1 * x + (P + P1) * Math.PI) + W2 * Math.Cos(F2 * x + (P + P2) * Math.PI) + W3 * Math.Cos(F3 * x + (P + P3) * Math.PI)),
                    x => scaleFactor * (-F1 * W1 * Math.Sin(F1 * x + (P + P1) * Math.PI) - F2 * W2 * Math.Sin(F2 * x + (P + P2) * Math.PI) - F3 * W3 * Math.Sin(F3 * x + (P + P3) * Math.PI))
                );

                Function fY = new Function(
                    x => scaleFactor * (W1 * Math.Sin(F1 * x + (P + P1)* Math.PI) + W2 * Math.Sin(F2 * x + (P + P2) * Math.PI) + W3 * Math.Sin(F3 * x + (P + P3) * Math.PI)),
                    x => scaleFactor * (F1 * W1 * Math.Cos(F1 * x + (P + P1) * Math.PI) + F2 * W2 * Math.Cos(F2 * x + (P + P2) * Math.PI) + F3 * W3 * Math.Cos(F3 * x + (P + P3) * Math.PI))
                );
                // Integer frequencies make every term 2π-periodic, so one cycle from 0 to 2π
                // closes the curve.
                return new CyclicCurve(fX, fY, 0, 2.0 * Math.PI);
            }
        }

        /// <summary>
        /// Creates a copy of this Farris wheel with the same parameters and appearance.
        /// </summary>
        public override FunctionalClosedShapeBase Clone() {
            // FormulaBrush and DisplayName are not copied, because they come from per-class
            // metadata defaults.
            return new FarrisWheel() {
                W1 = this.W1,
                W2 = this.W2,
                W3 = this.W3,
                F1 = this.F1,
                F2 = this.F2,
                F3 = this.F3,
                R = this.R,
                P = this.P,
                P1 = this.P1,
                P2 = this.P2,
                P3 = this.P3,
                Stretch = this.Stretch,
                Fill = this.Fill,
                Stroke = this.Stroke,
                StrokeThickness = this.StrokeThickness
            };
        }

    }
}
