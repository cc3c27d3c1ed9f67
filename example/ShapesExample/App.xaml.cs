using System.Windows;

namespace ShapesExample
{
    /// <summary>
    /// The example application: it opens the main window.
    /// </summary>
    public partial class App : Application
    {
    }
}
