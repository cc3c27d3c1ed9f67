using Mathematics.BaseClasses;

namespace Mathematics
{
    /// <summary>
    /// A cyclic curve t -> (x(t), y(t)) given by two functions.
    /// </summary>
    public class CyclicCurve : CyclicCurveBase
    {
        private Function mX, mY;

        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="x">x-coordinate as a function of the parameter</param>
        /// <param name="y">y-coordinate as a function of the parameter</param>
        /// <param name="cycleStart">parameter value at which the cycle starts</param>
        /// <param name="cycleEnd">parameter value at which the cycle ends</param>
        public CyclicCurve(Function x, Function y, double cycleStart, double cycleEnd)
            : base(cycleStart, cycleEnd)
        {
            mX = x; mY = y;
        }

        /// <see cref="CurveBase.X"/>
        public override double X(double t)
        {
            return mX.Value(t);
        }

        /// <see cref="CurveBase.Y"/>
        public override double Y(double t)
        {
            return mY.Value(t);
        }

        /// <see cref="CurveBase.Dx"/>
        public override double Dx(double t)
        {
            return mX.Derivative(t);
        }

        /// <see cref="CurveBase.Dy"/>
        public override double Dy(double t)
        {
            return mY.Derivative(t);
        }
    }
}
