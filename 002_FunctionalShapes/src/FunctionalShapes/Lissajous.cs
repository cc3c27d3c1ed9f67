using System;
using System.Windows;
using Mathematics;
using Mathematics.BaseClasses;

namespace FunctionalShapes
{
    /// <summary>
    /// A family of complex closed curves resembling bodies in harmonic vibration along perpendicular axes
    /// </summary>
    public sealed class Lissajous : FunctionalClosedShapeBase
    {
        // property metadata used when respawning geometry is needed
        private static FrameworkPropertyMetadataOptions options =
            FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        /// <summary>
        /// Dependency property of amplitude in x-direction
        /// </summary>
        public static DependencyProperty AProperty =
            DependencyProperty.Register("A", typeof(double), ClassType,
            new FrameworkPropertyMetadata(100.0, options, OnAorBChanged));

        /// <summary>
        /// Dependency property of amplitude in y-direction
        /// </summary>
        public static DependencyProperty BProperty =
            DependencyProperty.Register("B", typeof(double), ClassType,
            new FrameworkPropertyMetadata(100.0, options, OnAorBChanged));

        /// <summary>
        /// Dependency property of phase delta between two axes
        /// </summary>
        public static DependencyProperty DeltaProperty =
            DependencyProperty.Register("Delta", typeof(double), ClassType,
            new FrameworkPropertyMetadata(Math.PI / 2, options, OnPropChanged));

        /// <summary>
        /// Dependency property of Alpha
        /// </summary>
        public static DependencyProperty AlphaProperty =
            DependencyProperty.Register("Alpha", typeof(int), ClassType,
            new FrameworkPropertyMetadata(3, options, OnPropChanged));

        /// <summary>
        /// Dependency property of Beta
        /// </summary>
        public static DependencyProperty BetaProperty =
            DependencyProperty.Register("Beta", typeof(int), ClassType,
            new FrameworkPropertyMetadata(2, options, OnPropChanged));

        /// <summary>
        /// The number of line approximations to use for the shape. Do not depend on algebraic parameters
        /// </summary>
        /// <returns>The number of segment approximations</returns>
        protected override int Segments()
        {
            // This gives 100 spans regardless of Alpha and Beta, so with Alpha = 20 one span
            // covers a fifth of an x oscillation. AjustingBezierBuilder splits further wherever a
            // builder is not IsStable.
            return 100;
        }

        /// <summary>
        /// This is a property rather than a field, so the static initializers above can use it
        /// regardless of declaration order.
        /// </summary>
        private static Type ClassType
        {
            get { return typeof(Lissajous); }
        }

        static Lissajous()
        {
            // The brush is loaded once per class here, not once per instance.
            FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));
            DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Lissajous"));
        }

        /// <summary>
        /// Algebraic number property of A
        /// </summary>
        [MathParameter("A", 0d, 200d, true)]
        public double A
        {
            get { return (double)GetValue(AProperty); }
            set { SetValue(AProperty, value); }
        }

        /// <summary>
        /// Route to be called whenever A or B changes. 
        /// It ensures the shape updates on GUI after it is changed.
        /// </summary>
        private static void OnAorBChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var liss = (Lissajous)d;
            liss.mGeom = null;
        }

        /// <summary>
        /// Algebraic number property of B
        /// </summary>
        [MathParameter("B", 0d, 200d, true)]
        public double B
        {
            get { return (double)GetValue(BProperty); }
            set { SetValue(BProperty, value); }
        }

        /// <summary>
        /// Algebraic number property of Delta
        /// </summary>
        [MathParameter("δ", -Math.PI, Math.PI, false)]
        public double Delta
        {
            get { return (double)GetValue(DeltaProperty); }
            set { SetValue(DeltaProperty, value); }
        }

        /// <summary>
        /// Route to be called whenever a (shape-changing) property changes. 
        /// It ensures the shape updates on GUI after it is changed.
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var liss = (Lissajous)d;
            liss.mGeom = null;
        }

        /// <summary>
        /// Algebraic integer property of Alpha
        /// </summary>
        [MathParameter("α", 1d, 20d, true)]
        public int Alpha
        {
            get { return (int)GetValue(AlphaProperty); }
            set { SetValue(AlphaProperty, value); }
        }

        /// <summary>
        /// Algebraic integer property of Beta
        /// </summary>
        [MathParameter("β", 1d, 20d, true)]
        public int Beta
        {
            get { return (int)GetValue(BetaProperty); }
            set { SetValue(BetaProperty, value); }
        }

        /// <summary>
        /// Create a clone of this object to be REALLY used on GUI
        /// </summary>
        /// <returns>A clone</returns>
        public override FunctionalClosedShapeBase Clone()
        {
            // FormulaBrush and DisplayName are not copied; the clone takes the class defaults.
            return new Lissajous() { A = A, Alpha = Alpha, B = B, Beta = Beta, Delta = Delta, Stretch = Stretch, Fill = Fill, Stroke = Stroke, StrokeThickness = StrokeThickness, SegmentAdjustment = SegmentAdjustment };
        }

        /// <summary>
        /// Curve of this shape in the central coordinate system. 
        /// To be transformed to the GUI coordinate system and made noncyclic.
        /// </summary>
        protected override CyclicCurveBase Curve
        {
            get
            {
                // Reducing by the gcd makes the figure trace exactly once over 0 to 2π. Alpha = 4,
                // Beta = 2 gives p = 2, q = 1, the same figure as 2:1 without drawing it twice.
                var gcd = NumberTheory.GCD(Alpha, Beta);
                double p = (double)Alpha / gcd;
                double q = (double)Beta / gcd;
                // Delta shifts only x. In each pair the second function is the derivative of the
                // first.
                var xFunction = new Mathematics.Function(x => A * Math.Sin(p * x + Delta), x => A * p * Math.Cos(p * x + Delta));
                var yFunction = new Mathematics.Function(x => B * Math.Sin(q * x), x => B * q * Math.Cos(q * x));
                // With p and q whole numbers, both coordinates repeat after 2π.
                return new CyclicCurve(xFunction, yFunction, 0, 2 * Math.PI);
            }
        }
    }
}
