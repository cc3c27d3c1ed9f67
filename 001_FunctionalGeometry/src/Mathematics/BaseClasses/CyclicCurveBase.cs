namespace Mathematics.BaseClasses
{
    /// <summary>
    /// A curve that closes after one cycle of its parameter.
    /// </summary>
    public abstract class CyclicCurveBase : CurveBase
    {
        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="cycleStart">parameter value at which the cycle starts</param>
        /// <param name="cycleEnd">parameter value at which the cycle ends</param>
        protected CyclicCurveBase(double cycleStart, double cycleEnd)
        {
            CycleStart = cycleStart; CycleEnd = cycleEnd;
        }

        /// <summary>
        /// Parameter value at which one closed cycle starts
        /// </summary>
        public double CycleStart { get; private set; }

        /// <summary>
        /// Parameter value at which one closed cycle ends
        /// </summary>
        public double CycleEnd { get; private set; }
    }
}
