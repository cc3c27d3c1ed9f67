using System;

namespace FunctionalShapes
{
    /// <summary>
    /// Attribute with which to mark the public properties of a parameterizable curve to display on dynamically constructed GUI
    /// </summary>
    public class MathParameterAttribute : Attribute
    {
        /// <summary>
        /// System.Windows.Controls.Slider.Maximum value
        /// </summary>
        public double MaxValue { get; private set; }

        /// <summary>
        /// System.Windows.Controls.Slider.Minimum value
        /// </summary>
        public double MinValue { get; private set; }

        /// <summary>
        /// Name to be displayed on the GUI
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// Boolean value to determine whether the value is integral
        /// </summary>
        public bool IsInteger { get; private set; }

        /// <summary>
        /// To determine whether display it on slider (when false) or just show the name (when true)
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Constructor for non read-only properties
        /// </summary>
        /// <param name="displayName">Name to be displayed on gui</param>
        /// <param name="minValue">System.Windows.Controls.Slider.Minimum value</param>
        /// <param name="maxValue">System.Windows.Controls.Slider.Maximum value</param>
        /// <param name="isInteger">Boolean value to determine whether the shown value is integral</param>
        public MathParameterAttribute(string displayName, double minValue, double maxValue, bool isInteger)
        {
            DisplayName = displayName;
            MinValue = minValue;
            MaxValue = maxValue;
            IsInteger = isInteger;
            IsReadOnly = false;
        }

        /// <summary>
        /// Constructor for read-only properties
        /// </summary>
        /// <param name="displayName">Name to be displayed on gui</param>
        public MathParameterAttribute(string displayName)
        {
            DisplayName = displayName;
            IsReadOnly = true;
        }
    }
}
