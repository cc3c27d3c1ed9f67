using Mathematics;
using Mathematics.BaseClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FunctionalShapes
{
    /// <summary>
    /// Abstract class representing shapes that are defined with the help of a parametric curve
    /// </summary>
    public abstract class FunctionalClosedShapeBase : Shape
    {
        /// <summary>
        /// Dependency property of brush used to fill the shape with as a formula
        /// </summary>
        public static DependencyProperty FormulaBrushProperty =
            DependencyProperty.Register("FormulaBrush", typeof(Brush), ClassType, new PropertyMetadata(null));

        /// <summary>
        /// Dependency property of the name to be displayed on the gui
        /// </summary>
        public static DependencyProperty DisplayNameProperty =
            DependencyProperty.Register("DisplayName", typeof(string), ClassType, new PropertyMetadata(""));

        // property metadata used when respawning geometry is needed
        private static FrameworkPropertyMetadataOptions options =
            FrameworkPropertyMetadataOptions.AffectsMeasure
            | FrameworkPropertyMetadataOptions.AffectsArrange
            | FrameworkPropertyMetadataOptions.AffectsRender;

        /// <summary>
        /// Dependency property of ajusting more or less segments during geometry construction
        /// </summary>
        public static DependencyProperty SegmentAdjustmentProperty =
            DependencyProperty.Register("SegmentAdjustment", typeof(double), ClassType,
            new FrameworkPropertyMetadata(0.0, options, OnPropChanged));

        /// <summary>
        /// Number of segments the cycle of the curve is split into, before SegmentAdjustment scales it.
        /// </summary>
        /// <returns>Number of segment approximations</returns>
        protected abstract int Segments();

        /// <summary>
        /// Property of the geometry of this shape.
        /// To be cached and recreated only when line-change-affecting properties change 
        /// </summary>
        protected Geometry mGeom;

        private Mathematics.Function mXTransform;

        private static Mathematics.Function mYTransform;

        /// <summary>
        /// Curve of this shape in the central coordinate system. 
        /// To be transformed to the GUI coordinate system and made noncyclic
        /// </summary>
        protected abstract CyclicCurveBase Curve { get; }

        /// <summary>
        /// Create a clone of this object to be REALLY used on GUI
        /// </summary>
        /// <returns>A clone</returns>
        public abstract FunctionalClosedShapeBase Clone();

        /// <summary>
        /// Brush of the formula. To be filled with the formula itself
        /// </summary>
        public Brush FormulaBrush
        {
            get { return (Brush)GetValue(FormulaBrushProperty); }
            set { SetValue(FormulaBrushProperty, value); }
        }

        /// <summary>
        /// Name to be displayed on the GUI
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// Adjustment of the segments to be used during constructing the geometry of this shape
        /// </summary>
        public double SegmentAdjustment
        {
            get { return (double)GetValue(SegmentAdjustmentProperty); }
            set { SetValue(SegmentAdjustmentProperty, value); }
        }

        /// <summary>
        /// Route to be called whenever a (shape-changing) property changes.
        /// It ensures the shape updates on GUI after it
        /// </summary>
        private static void OnPropChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Clearing mGeom only marks the cache as stale. The AffectsMeasure, AffectsArrange and
            // AffectsRender flags trigger the layout pass that calls DefiningGeometry and rebuilds
            // it.
            var shape = (FunctionalClosedShapeBase)d;
            shape.mGeom = null;
        }

        /// <summary>
        /// This is a property, so FormulaBrushProperty can use it even though that field is
        /// declared earlier.
        /// </summary>
        private static Type ClassType
        {
            get { return typeof(FunctionalClosedShapeBase); }
        }

        static FunctionalClosedShapeBase()
        {
            // With Uniform stretch the geometry is scaled to fit the element, so the curve's own
            // coordinate scale does not fix the drawn size.
            StretchProperty.OverrideMetadata(typeof(FunctionalClosedShapeBase),
            new FrameworkPropertyMetadata(Stretch.Uniform));
        }

        /// <summary>
        /// Perform a cache look by checking the state of the Geometry and perform necessary actions
        /// </summary>
        private void EnsureGeometry()
        {
            // The geometry is rebuilt only after a callback clears mGeom. The centring offsets
            // keep the ActualWidth and ActualHeight from the time of the build.
            if (mGeom == null)
            {
                // for ease of use, centralize the shape on the gui
                mXTransform = new Mathematics.Function(x => x + ActualWidth / 2, x => 1);
                mYTransform = new Mathematics.Function(y => y + ActualHeight / 2, y => 1);

                // start and end of the cyclic parameter
                var cs = Curve.CycleStart;
                var ce = Curve.CycleEnd;

                // the transformed parametric curve
                var tc = new TransformedCurve(Curve, mXTransform, mYTransform);

                // create a path figure
                var pathFigure = new PathFigure();
                pathFigure.StartPoint = new Point(tc.X(cs), tc.Y(cs));
                // The figure is left open; the last segment ends at the curve's value at CycleEnd,
                // which meets the start point when the curve closes over its cycle.
                pathFigure.IsClosed = false;

                // we need some increments of parameter values to pass to the Bezier builders
                var parVals = new Stack<double>();
                // Each step of SegmentAdjustment doubles or halves the count: 100 with 1 gives
                // 200, with -1 gives 50, and with 0.5 gives ceil(141.4) = 142. Ceiling keeps the
                // count at least 1 while the product stays above 0.
                var num = (int)Math.Ceiling(Segments() * Math.Pow(2, SegmentAdjustment));
                // push the values so they can be popped in the right order
                for (var i = num; i >= 0; --i) parVals.Push(i * (ce - cs) / num + cs);

                for (var i = 0; i < num; i++)
                {
                    var start = parVals.Pop();
                    // Peek leaves end on the stack as the next start, so adjoining segments share
                    // exact endpoints; num + 1 values serve num spans.
                    var end = parVals.Peek();
                    var bezierBuilder = new AjustingBezierBuilder(tc, start, end);
                    bezierBuilder.AddTo(pathFigure);
                }

                mGeom = new PathGeometry {Figures = {pathFigure}};
            }
        }

        /// <summary>
        /// Property of transforming the geometry with the help of adjusted by parameter curves
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get
            {
                EnsureGeometry();
                return mGeom;
            }
        }

        /// <summary>
        /// Load formula brush on class type
        /// </summary>
        /// <param name="t">type of shape class of which the brush is create</param>
        /// <returns>A brush with the formula as its brush</returns>
        protected static Brush CreateFormulaBrush(Type t)
        {
            // For example, Lissajous resolves to FormulaBrushes/Lissajous.xaml in the
            // FunctionalShapes assembly, with key LissajousFormulaBrush.
            return CreateFormulaBrush("FunctionalShapes;component/FormulaBrushes/" + t.Name + ".xaml",
                t.Name + "FormulaBrush");
        }

        /// <summary>
        /// Load formula brush from a resource dictionary on hard disk
        /// </summary>
        /// <param name="path">The path to the resource dictionary</param>
        /// <param name="key">The key that addresses the brush</param>
        /// <returns>A brush with the formula as its brush</returns>
        protected static Brush CreateFormulaBrush(string path, string key)
        {
            // A new dictionary is loaded on every call. The shown shape classes each call this
            // once, from their static constructors.
            var rd = new ResourceDictionary()
            {
                Source = new Uri(path, UriKind.Relative)
            };
            return (Brush)rd[key];
        }
    }
}
