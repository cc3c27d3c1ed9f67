using Mathematics;
using Mathematics.BaseClasses;
using System;
using System.Windows;

namespace FunctionalShapes
{
    /// <summary>
    /// Farris wheel with many arrays of wheels around the central circle
    /// </summary>
    public sealed class FarrisWheel : FunctionalClosedShapeBase
    {
        // property metadata used when respawning geometry is needed
        private static FrameworkPropertyMetadataOptions options =
            FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        /// <summary>
        /// Dependency property of amplitude of first array
        /// </summary>
        public static DependencyProperty W1Property =
            DependencyProperty.Register("W1", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(1.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of rotation frequency of first array
        /// </summary>
        public static DependencyProperty F1Property =
            DependencyProperty.Register("F1", typeof(int), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(1, options, OnPropChanged));

        /// <summary>
        /// Dependency property of amplitude of second array
        /// </summary>
        public static DependencyProperty W2Property =
            DependencyProperty.Register("W2", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(0.5, options, OnPropChanged));

        /// <summary>
        /// Dependency property of rotation frequency of second array
        /// </summary>
        public static DependencyProperty F2Property =
            DependencyProperty.Register("F2", typeof(int), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(7, options, OnPropChanged));

        /// <summary>
        /// Dependency property of amplitude of third array
        /// </summary>
        public static DependencyProperty W3Property =
            DependencyProperty.Register("W3", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(1.0/3, options, OnPropChanged));

        /// <summary>
        /// Dependency property of rotation frequency of third array
        /// </summary>
        public static DependencyProperty F3Property =
            DependencyProperty.Register("F3", typeof(int), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(-17, options, OnPropChanged));

        /// <summary>
        /// Dependency property of radius of big circle
        /// </summary>
        public static DependencyProperty RProperty =
            DependencyProperty.Register("R", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(50.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of initial phase parameter
        /// </summary>
        public static DependencyProperty PProperty =
            DependencyProperty.Register("P", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(0.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of initial phase parameter of the first array
        /// </summary>
        public static DependencyProperty P1Property =
            DependencyProperty.Register("P1", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(0.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of initial phase parameter of the second array
        /// </summary>
        public static DependencyProperty P2Property =
            DependencyProperty.Register("P2", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(0.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of initial phase parameter of the third array
        /// </summary>
        public static DependencyProperty P3Property =
            DependencyProperty.Register("P3", typeof(double), typeof(FarrisWheel),
            new FrameworkPropertyMetadata(1.0/2, options, OnPropChanged));

        /// <summary>
        /// This is a property rather than a field, so the static initializers above can use it
        /// regardless of declaration order.
        /// </summary>
        private static Type ClassType
        {
            get { return typeof(FarrisWheel); }
        }

        static FarrisWheel()
        {
            // Loads FormulaBrushes/FarrisWheel.xaml with key FarrisWheelFormulaBrush, so the class
            // name and the resource must match.
            FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));
            DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Farris Wheel"));
        }

        /// <summary>
        /// The number of line approximations to use for the shape. 
        /// The number depends on algebraic integer parameters
        /// </summary>
        /// <returns>The number of segment approximations</returns>
        protected override int Segments()
        {
            // Squared frequencies give faster-turning terms more segments, whatever their sign.
            // The defaults 1, 7 and -17 give 100 + 1 + 49 + 289 = 439.
            return 100 + F1*F1 + F2*F2 + F3*F3;
        }

        /// <summary>
        /// Route to be called whenever a (shape-changing) property changes. 
        /// It ensures the shape updates on GUI after it is changed.
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var fw = (FarrisWheel)d;
            fw.mGeom = null;
        }

        /// <summary>
        /// Algebraic number property of W1
        /// </summary>
        [MathParameter("W1", -1, 1d, false)]
        public double W1
        {
            get { return (double)GetValue(W1Property); }
            set { SetValue(W1Property, value); }
        }

        /// <summary>
        /// Algebraic integer property of F1
        /// </summary>
        [MathParameter("F1", -30, 30d, true)]
        public int F1
        {
            get { return (int)GetValue(F1Property); }
            set { SetValue(F1Property, value); }
        }

        /// <summary>
        /// Algebraic number property of W2
        /// </summary>
        [MathParameter("W2", -1, 1d, false)]
        public double W2
        {
            get { return (double)GetValue(W2Property); }
            set { SetValue(W2Property, value); }
        }

        /// <summary>
        /// Algebraic integer property of F2
        /// </summary>
        [MathParameter("F2", -30, 30d, true)]
        public int F2
        {
            get { return (int)GetValue(F2Property); }
            set { SetValue(F2Property, value); }
        }

        /// <summary>
        /// Algebraic number property of W3
        /// </summary>
        [MathParameter("W3", -1, 1d, false)]
        public double W3
        {
            get { return (double)GetValue(W3Property); }
            set { SetValue(W3Property, value); }
        }

        /// <summary>
        /// Algebraic integer property of F3
        /// </summary>
        [MathParameter("F3", -30, 30d, true)]
        public int F3
        {
            get { return (int)GetValue(F3Property); }
            set { SetValue(F3Property, value); }
        }

        /// <summary>
        /// Algebraic number property of R
        /// </summary>
        [MathParameter("R", 0, 200, false)]
        public double R
        {
            get { return (double)GetValue(RProperty); }
            set { SetValue(RProperty, value); }
        }

        /// <summary>
        /// Algebraic number property of P
        /// </summary>
        [MathParameter("P", -1, 1d, false)]
        public double P
        {
            get { return (double)GetValue(PProperty); }
            set { SetValue(PProperty, value); }
        }

        /// <summary>
        /// Algebraic number property of P1
        /// </summary>
        [MathParameter("P1", -1, 1d, false)]
        public double P1
        {
            get { return (double)GetValue(P1Property); }
            set { SetValue(P1Property, value); }
        }

        /// <summary>
        /// Algebraic number property of P2
        /// </summary>
        [MathParameter("P2", -1, 1d, false)]
        public double P2
        {
            get { return (double)GetValue(P2Property); }
            set { SetValue(P2Property, value); }
        }

        /// <summary>
        /// Algebraic number property of P3
        /// </summary>
        [MathParameter("P3", -1, 1d, false)]
        public double P3
        {
            get { return (double)GetValue(P3Property); }
            set { SetValue(P3Property, value); }
        }

        /// <summary>
        /// Create a clone of this object to be REALLY used on GUI
        /// </summary>
        /// <returns>A clone</returns>
        public override FunctionalClosedShapeBase Clone()
        {
            // FormulaBrush and DisplayName are not copied; the clone takes the defaults set in the
            // static constructor.
            return new FarrisWheel() { W1 = W1, W2 = W2, W3 = W3, F1 = F1, F2 = F2, F3 = F3,
                R = R, P = P, P1 = P1, P2 = P2, P3 = P3,
                Stretch = Stretch, Fill = Fill, Stroke = Stroke, StrokeThickness = StrokeThickness, SegmentAdjustment = SegmentAdjustment
            };
        }

        /// <summary>
        /// Curve of this shape in the central coordinate system. 
        /// To be transformed to the GUI coordinate system and made noncyclic.
        /// </summary>
        protected override CyclicCurveBase Curve
        {
            get
            {
                // Dividing by the sum of absolute weights keeps the distance from the centre at
                // most R, because the three rotating terms can add up to no more than that sum.
                // The defaults 1 + 0.5 + 1/3 = 11/6 give a scale of 50·6/11 ≈ 27.3.
                var weightSum = Math.Abs(W1) + Math.Abs(W2) + Math.Abs(W3);
                // When all weights are zero the scale is 0, which collapses the shape to the
                // centre instead of dividing by zero.
                var scaleFactor = weightSum == 0 ? 0 : R / weightSum;
                // Each phase is in units of π, so P + P3 = 0.5 starts the third term a quarter
                // turn ahead. The second function is the derivative of the first.
                var xFunction = new Mathematics.Function(x =>
                        scaleFactor * (W1 * Math.Cos(F1 * x + (P + P1) * Math.PI)
                            + W2 * Math.Cos(F2 * x + (P + P2) * Math.PI)
                            + W3 * Math.Cos(F3 * x + (P + P3) * Math.PI)),
                    x => scaleFactor * (-F1 * W1 * Math.Sin(F1 * x + (P + P1) * Math.PI)
                                        - F2 * W2 * Math.Sin(F2 * x + (P + P2) * Math.PI)
                                        - F3 * W3 * Math.Sin(F3 * x + (P + P3) * Math.PI))
                );

                // Together with xFunction this traces a sum of three circles. Term i turns F_i
                // times per cycle with radius scaleFactor·|W_i|, and a negative F_i turns the
                // other way.
                var yFunction = new Mathematics.Function(x =>
                        scaleFactor * (W1 * Math.Sin(F1 * x + (P + P1) * Math.PI)
                            + W2 * Math.Sin(F2 * x + (P + P2) * Math.PI)
                            + W3 * Math.Sin(F3 * x + (P + P3) * Math.PI)),
                    x => scaleFactor * (F1 * W1 * Math.Cos(F1 * x + (P + P1) * Math.PI)
                                        + F2 * W2 * Math.Cos(F2 * x + (P + P2) * Math.PI)
                                        + F3 * W3 * Math.Cos(F3 * x + (P + P3) * Math.PI))
                );

                // All frequencies are integers, so every term is back at its start after 2π and
                // one cycle is enough.
                return new CyclicCurve(xFunction, yFunction, 0, 2 * Math.PI);
            }
        }
    }
}
