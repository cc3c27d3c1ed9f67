using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ShapesExample
{
    /// <summary>
    /// Shows the seven shapes of each part at their default parameters.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Creates the window with the shapes of FunctionalGeometry and of FunctionalShapes
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Show(GeometryPanel, new Shape[]
            {
                new FunctionalGeometry.Epicycloid(), new FunctionalGeometry.Epitrochoid(),
                new FunctionalGeometry.Hypocycloid(), new FunctionalGeometry.Hypotrochoid(),
                new FunctionalGeometry.Rose(), new FunctionalGeometry.Lissajous(), new FunctionalGeometry.FarrisWheel()
            });
            Show(ShapesPanel, new Shape[]
            {
                new FunctionalShapes.Epicycloid(), new FunctionalShapes.Epitrochoid(),
                new FunctionalShapes.Hypocycloid(), new FunctionalShapes.Hypotrochoid(),
                new FunctionalShapes.Rose(), new FunctionalShapes.Lissajous(), new FunctionalShapes.FarrisWheel()
            });
        }

        /// <summary>
        /// Adds each shape to the panel, drawn with a stroke, under its display name, above a rectangle
        /// filled with its formula brush and the display names of its math parameters
        /// </summary>
        /// <param name="panel">panel to add the shapes to</param>
        /// <param name="shapes">shapes of one part; both parts' shapes have DisplayName and FormulaBrush</param>
        private static void Show(Panel panel, Shape[] shapes)
        {
            foreach (Shape shape in shapes)
            {
                shape.Stroke = Brushes.Black;
                shape.Width = shape.Height = 150;

                var name = new TextBlock { FontWeight = FontWeights.Bold };
                name.SetBinding(TextBlock.TextProperty, new Binding("DisplayName") { Source = shape });

                var formula = new Rectangle { Width = 150, Height = 40 };
                formula.SetBinding(Shape.FillProperty, new Binding("FormulaBrush") { Source = shape });

                var parameters = new TextBlock { Text = string.Join(", ", ParameterNames(shape)) };

                panel.Children.Add(new StackPanel { Margin = new Thickness(8), Children = { name, shape, formula, parameters } });
            }
        }

        /// <summary>
        /// The display names of the properties that the shape marks with [MathParameter]
        /// </summary>
        /// <param name="shape">a shape of either part</param>
        private static IEnumerable<string> ParameterNames(Shape shape)
        {
            foreach (PropertyInfo property in shape.GetType().GetProperties())
            {
                foreach (object attribute in property.GetCustomAttributes(true))
                {
                    if (attribute is FunctionalGeometry.MathParameterAttribute g) yield return g.DisplayName;
                    if (attribute is FunctionalShapes.MathParameterAttribute s) yield return s.DisplayName;
                }
            }
        }
    }
}
