using System;
using System.ComponentModel;
using System.Windows;

namespace FunctionalGeometry {
    /// <summary>
    /// Serves as Attribute-class in order to mark mathematical values of concrete geometric
    /// objects that can be edited via the function editor.
    /// </summary>
    public class MathParameterAttribute : Attribute {
        private string displayName;
        private double minValue, maxValue;
        private bool isInteger, isReadOnly;
        /// <summary>
        /// Name of member that appears in the function editor.
        /// </summary>
        public string DisplayName {
            get => displayName;
            private set => displayName = value;
        }
        /// <summary>
        /// Lowest value that can be injected into the editor member by the user.
        /// </summary>
        public double MinValue {
            get => minValue;
            private set => minValue = value;
        }
        /// <summary>
        /// Highest value that can be injected into the editor member by the user.
        /// </summary>
        public double MaxValue {
            get => maxValue;
            private set => maxValue = value;
        }
        /// <summary>
        /// Can be used to decide wether the function editor member shall round the value to an
        /// integer or not when the user performs a finishing value injection.
        /// </summary>
        public bool IsInteger {
            get => isInteger;
            private set => isInteger = value;
        }

        /// <summary>
        /// Can be used to decide wether the mathParameter shall be freely edited by the
        /// function editor (value false) or not (value true).
        /// </summary>
        public bool IsReadOnly {
            get => isReadOnly;
            set => isReadOnly = value;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="isInteger"></param>
        public MathParameterAttribute(string displayName, double minValue, double maxValue, bool isInteger) {
            DisplayName = displayName;
            MinValue = minValue;
            MaxValue = maxValue;
            IsInteger = isInteger;
            IsReadOnly = false;
        }
        public MathParameterAttribute(string displayName) {
            DisplayName = displayName;
            IsReadOnly = true;
        }
    }
}
