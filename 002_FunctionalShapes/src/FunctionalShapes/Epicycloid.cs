using Mathematics;
using Mathematics.BaseClasses;
using System;
using System.Windows;

namespace FunctionalShapes
{
    /// <summary>
    /// A plane curve produced by tracing the path of a chosen point of a circle as it rolls along a fixed larger circle.
    /// </summary>
    public sealed class Epicycloid : FunctionalClosedShapeBase
    {
        // property metadata used when respawning geometry is needed
        private static FrameworkPropertyMetadataOptions options =
            FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        private double p, q, k;

        /// <summary>
        /// Dependency property of rotations parameter of small circle.
        /// Small circle with radius 1 will rotate n times during a full round of parameter t
        /// </summary>
        public static DependencyProperty NProperty =
            DependencyProperty.Register("N", typeof(int), ClassType,
            new FrameworkPropertyMetadata(2, options, OnNorDChanged));

        /// <summary>
        /// Dependency property of rotations parameter of big circle.
        /// Big circle with radius R will rotate d times during a full round of parameter t
        /// </summary>
        public static DependencyProperty DProperty =
            DependencyProperty.Register("D", typeof(int), typeof(Epicycloid),
            new FrameworkPropertyMetadata(3, options, OnNorDChanged));

        /// <summary>
        /// Dependency property of radius of big circle. Radius of small circle is 1
        /// </summary>
        public static DependencyProperty RProperty =
            DependencyProperty.Register("R", typeof(double), typeof(Epicycloid),
            new FrameworkPropertyMetadata(20.0, options, OnPropChanged));

        /// <summary>
        /// Dependency property of ratio N/D.
        /// </summary>
        public static DependencyProperty KProperty =
            DependencyProperty.Register("K", typeof(double), ClassType,
            new FrameworkPropertyMetadata(20.0, options, OnPropChanged));

        /// <summary>
        /// This is a property rather than a field, so the static initializers above can use it in
        /// any order. options is a field, so it must stay declared above the properties that read
        /// it.
        /// </summary>
        private static Type ClassType
        {
            get { return typeof(Epicycloid); }
        }

        static Epicycloid()
        {
            // Loads FormulaBrushes/Epicycloid.xaml with key EpicycloidFormulaBrush, so renaming
            // the class means renaming that resource too.
            FormulaBrushProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata(CreateFormulaBrush(ClassType)));
            DisplayNameProperty.OverrideMetadata(ClassType,
                new FrameworkPropertyMetadata("Epicycloid"));
        }

        /// <summary>
        /// Algebraic integer property of N.
        /// </summary>
        [MathParameter("N", 1d, 12d, true)]
        public int N
        {
            get { return (int)GetValue(NProperty); }
            set { SetValue(NProperty, value); }
        }

        /// <summary>
        /// Route to be called whenever N or D changes. 
        /// It ensures the shape updates on GUI after it is changed.
        /// </summary>
        private static void OnNorDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var epi = (Epicycloid)d;
            epi.mGeom = null;
        }

        /// <summary>
        /// Algebraic integer property of D.
        /// </summary>
        [MathParameter("D", 1d, 12d, true)]
        public int D
        {
            get { return (int)GetValue(DProperty); }
            set { SetValue(DProperty, value); }
        }

        /// <summary>
        /// Algebraic number property of R.
        /// </summary>
        [MathParameter("R", 0, 100d, false)]
        public double R
        {
            get { return (double)GetValue(RProperty); }
            set { SetValue(RProperty, value); }
        }

        /// <summary>
        /// Algebraic number property of K.
        /// </summary>
        [MathParameter("K")]
        public double K
        {
            get { return (double)GetValue(KProperty); }
            private set { SetValue(KProperty, value); }
        }

        /// <summary>
        /// Route to be called whenever a (shape-changing) property changes. 
        /// It ensures the shape updates on GUI after it is changed.
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var epi = (Epicycloid)d;
            epi.mGeom = null;
        }

        /// <summary>
        /// Curve of this shape in the central coordinate system. 
        /// To be transformed to the GUI coordinate system and made noncyclic.
        /// </summary>
        protected override CyclicCurveBase Curve
        {
            get
            {
                // Reducing by the gcd sets the cycle length: N = 2, D = 4 gives p = 1, q = 2, k =
                // 0.5 and a cycle of 4π.
                var gcd = NumberTheory.GCD(N, D);
                p = (double)N / gcd;
                q = (double)D / gcd;
                k = p / q;

                // K is kept in step with N and D here. Its change callback clears mGeom, which
                // does no harm, because EnsureGeometry reads Curve only while mGeom is null and
                // assigns it afterwards.
                K = p / q;
                // The lambdas read the fields k and R when they are evaluated, not when they are
                // built. In each pair the second function is the derivative of the first.
                var xFunction = new Mathematics.Function(
                    x => R * ((k + 1) * Math.Cos(x) - Math.Cos((k + 1) * x)),
                    x => -R * ((k + 1) * Math.Sin(x) - (k + 1) * Math.Sin((k + 1) * x))
                );

                var yFunction = new Mathematics.Function(
                    x => R * (k + 1) * Math.Sin(x) - R * Math.Sin((k + 1) * x),
                    x => R * (k + 1) * Math.Cos(x) - R * (k + 1) * Math.Cos((k + 1) * x)
                );

                // With k = p/q, (k + 1)·2πq = 2π(p + q), so both cosine terms first return to
                // their start together at 2πq.
                return new CyclicCurve(xFunction, yFunction, 0, 2 * Math.PI * q);
            }
        }

        /// <summary>
        /// Create a clone of this object to be REALLY used on GUI
        /// </summary>
        /// <returns>A clone</returns>
        public override FunctionalClosedShapeBase Clone()
        {
            // K is left out because it is recomputed from N and D whenever Curve is read.
            return new Epicycloid() { N = N, D = D, R = R, Stretch = Stretch, Fill = Fill,
                Stroke = Stroke, StrokeThickness = StrokeThickness, SegmentAdjustment = SegmentAdjustment };
        }

        /// <summary>
        /// The number of line approximations to use for single (out of 2q) part of the shape
        /// Do not depend on algebraic parameters.
        /// </summary>
        /// <returns>The number of segment approximations</returns>
        protected override int Segments()
        {
            // These 100 spans cover the whole 2πq cycle, so a larger q gives longer spans. For q =
            // 12 each span is about 0.75 rad before AjustingBezierBuilder splits it further.
            return 100;
        }
    }
}
