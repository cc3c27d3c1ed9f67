using System;

namespace Mathematics
{
    /// <summary>
    /// A real function of one variable together with its derivative.
    /// </summary>
    public class Function
    {
        private Func<double, double> mValue, mDerivative;

        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="value">the function</param>
        /// <param name="derivative">its derivative</param>
        public Function(Func<double, double> value, Func<double, double> derivative)
        {
            mValue = value; mDerivative = derivative;
        }

        /// <summary>
        /// The value of the function at x
        /// </summary>
        public double Value(double x)
        {
            return mValue(x);
        }

        /// <summary>
        /// The value of the derivative at x
        /// </summary>
        public double Derivative(double x)
        {
            return mDerivative(x);
        }
    }
}
