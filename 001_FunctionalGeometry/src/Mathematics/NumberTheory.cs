using System;

namespace Mathematics
{
    /// <summary>
    /// Functions on integers.
    /// </summary>
    public static class NumberTheory
    {
        /// <summary>
        /// The greatest common divisor of a and b, by Euclid's algorithm
        /// </summary>
        public static int GCD(int a, int b)
        {
            while (b != 0)
            {
                int r = a % b;
                a = b;
                b = r;
            }
            return Math.Abs(a);
        }
    }
}
