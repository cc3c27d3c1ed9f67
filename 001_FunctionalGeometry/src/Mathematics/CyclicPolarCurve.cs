using System;

namespace Mathematics
{
    /// <summary>
    /// A cyclic curve in polar form: radius r(t) at angle t.
    /// </summary>
    public class CyclicPolarCurve : CyclicCurve
    {
        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="r">radius as a function of the angle</param>
        /// <param name="cycleStart">angle at which the cycle starts</param>
        /// <param name="cycleEnd">angle at which the cycle ends</param>
        public CyclicPolarCurve(Function r, double cycleStart, double cycleEnd)
            : base(new Function(t => r.Value(t) * Math.Cos(t), t => r.Derivative(t) * Math.Cos(t) - r.Value(t) * Math.Sin(t)),
                   new Function(t => r.Value(t) * Math.Sin(t), t => r.Derivative(t) * Math.Sin(t) + r.Value(t) * Math.Cos(t)),
                   cycleStart, cycleEnd)
        {
        }
    }
}
