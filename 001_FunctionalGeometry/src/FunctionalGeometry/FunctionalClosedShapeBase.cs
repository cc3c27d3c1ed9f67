using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;

using Mathematics;
using Mathematics.BaseClasses;

using FunctionalGeometry.Properties;

namespace FunctionalGeometry {
    /// <summary>
    /// This class represents an abstract base class for all shapes that are implemented through the usage
    /// of some mathematical function and that are expected to display a closed shape.
    /// </summary>
    public abstract class FunctionalClosedShapeBase :Shape {

        /// <summary>
        /// This DependencyProperty serves the purpose to pass colors accompanied by a certain shade for coloring 
        /// the formulae displayed within a ListView or the like.
        /// </summary>
        public static DependencyProperty FormulaBrushProperty
            = DependencyProperty.Register(
                "FormulaBrush", typeof(Brush), ClassType,
                new PropertyMetadata(null)
            );
        /// <summary>
        /// Retrieves the set color or sets another color as FormulaColor.
        /// </summary>
        public Brush FormulaBrush {
            get => (Brush)GetValue(FormulaBrushProperty);
            set => SetValue(FormulaBrushProperty, value);
        }
        /// <summary>
        /// This DependencyProperty serves the purpose to hold the display name of the geometric shape.
        /// </summary>
        public static DependencyProperty DisplayNameProperty
            = DependencyProperty.Register(
                "DisplayName", typeof(string), ClassType,
                new PropertyMetadata("")
            );
        /// <summary>
        /// Retrieves the set display name or sets another one.
        /// </summary>
        public string DisplayName {
            get => (string)GetValue(DisplayNameProperty);
            set => SetValue(DisplayNameProperty, value);
        }
        /// <summary>
        /// This property represents the entire geometric shape as created before having been charged to the
        /// Shape-object.
        /// </summary>
        /// <remarks>
        /// It caches the geometry built from Curve; the property callbacks of the derived classes set it to null,
        /// so it is built anew at the next render.
        /// </remarks>
        protected Geometry mGeom = null;
        private Function mXTransform;
        private static Function mYTransform;
        /// <summary>
        /// The field is looked up once per type and then used for every instance.
        /// </summary>
        private static FieldInfo s_renderedGeometry;
        /// <summary>
        /// Single() throws unless Shape has exactly one field with that name, so a mismatch fails
        /// type initialization of every derived shape.
        /// </summary>
        static FunctionalClosedShapeBase() {
            /*
             * Shapes of this kind stretch uniformly by default.
             */
            Shape.StretchProperty.OverrideMetadata(typeof(FunctionalClosedShapeBase), new FrameworkPropertyMetadata(Stretch.Uniform));

            /*
             * The type Shape doesn't expose it's internal field "_renderedGeometry" of type Geometry.
             * Therefore we need to retrieve it via a Reflection request.
             */
            s_renderedGeometry = typeof(Shape).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.Name == "_renderedGeometry").Single();
        }

        private static Type ClassType {
            get => typeof(FunctionalClosedShapeBase);
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FunctionalClosedShapeBase() {
        }
        /// <summary>
        /// Defining how many segments the shape shall be composed of.
        /// </summary>
        /// <returns></returns>
        protected abstract int Segments();
        /// <summary>
        /// The approach to transform the geometric shape's based mathematical function:
        /// Examine its types within its derived classes, especially the one of the concrete 
        /// functional closed shape and therefore construct the most fitting bijective transformation.
        /// </summary>
        protected abstract CyclicCurveBase Curve { get; }
        /// <summary>
        /// Creates a copy of this shape with the same parameters and appearance.
        /// </summary>
        public abstract FunctionalClosedShapeBase Clone();
        /// <summary>
        /// This builds only while mGeom is null. Each curve point is translated by half the actual
        /// size, so the curve's origin lands at the centre of the element.
        /// </summary>
        private void EnsureGeometry() {
            if (mGeom == null) {
                mXTransform = new Function(x => x + this.ActualWidth / 2, x => 1);
                mYTransform = new Function(y => y + this.ActualHeight / 2, y => 1);

                double a = Curve.CycleStart, b = Curve.CycleEnd;

                TransformedCurve tc = new TransformedCurve(Curve, mXTransform, mYTransform);

                PathFigure pf = new PathFigure();
                pf.StartPoint = new Point(tc.X(a), tc.Y(a));
                // The last segment ends at the point for b, which for a full cycle is the start
                // point again, so the outline meets itself.
                pf.IsClosed = false;

                // Boundaries are pushed from the top down so that popping yields them in ascending
                // order. For example, 4 segments over [0, 2π] give 0, π/2, π, 3π/2 and 2π.
                Stack<double> points = new Stack<double>();

                for (int i = Segments(); i >= 0; i--) {
                    points.Push((i * (b - a) / Segments()) + a);
                }

                for (int i = 0; i < Segments(); i++) {
                    double m = points.Pop();
                    // Peek leaves the end of this interval on the stack, where it becomes the
                    // start of the next one. The loop therefore needs Segments() + 1 boundaries.
                    double n = points.Peek();
                    AjustingBezierBuilder abb = new AjustingBezierBuilder(tc, m, n);
                    abb.AddTo(pf);
                }

                mGeom = new PathGeometry();
                ((PathGeometry)mGeom).Figures.Add(pf);

                // The built geometry is also written into Shape's private rendered-geometry field,
                // found through reflection in the static constructor.
                s_renderedGeometry.SetValue(this, mGeom);
            }
        }

        /// <summary>
        /// Need to define as an abstraction of base class Shape.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// The Shape-object misses explicit pixel-wise size information. So we have to request a certain geometric shape
        /// object before the actual rendering occurs and we need to cache it, since we can only assume it to be stable as
        /// long as the actual size of the Shape-object doesn't change. This is the size, the former yielded shape has been rendered onto.
        /// </remarks>
        protected override Geometry DefiningGeometry {
            get {
                EnsureGeometry();
                return mGeom;
            }
        }

        /// <summary>
        /// Creates a resource containing a FormulaBrush with the following key: Typ.Name + "FormulaBrush".
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        protected static Brush CreateFormulaBrush(Type t) {
            // The dictionary file and key both follow the class name. For FarrisWheel this means
            // FormulaBrushes/FarrisWheel.xaml with the key "FarrisWheelFormulaBrush".
            string path = "FunctionalGeometry;component/FormulaBrushes/" + t.Name + ".xaml";
            return CreateFormulaBrush(path, t.Name + "FormulaBrush");
        }

        protected static Brush CreateFormulaBrush(string path, string key) {
            ResourceDictionary brushes = new ResourceDictionary() { 
                Source = new Uri(path, UriKind.Relative)
            };
            return (Brush)brushes[key];
        }
    }
}
