using Mathematics;
using Mathematics.BaseClasses;

namespace FunctionalShapes
{
    /// <summary>
    /// A curve that is \phi(c(t)) for a curve c and functions \phi_x, \phi_y
    /// </summary>
    class TransformedCurve : CurveBase
    {
        private CurveBase mC;
        private Function mXTrans, mYTrans;

        /// <summary>
        /// Simple constructor
        /// </summary>
        /// <param name="c">original curce</param>
        /// <param name="xTrans">transformation on x-coordinate</param>
        /// <param name="yTrans">transformation on y-coordinate</param>
        public TransformedCurve(CurveBase c, Function xTrans, Function yTrans)
        {
            mC = c; mXTrans = xTrans; mYTrans = yTrans;
        }

        /// <summary>
        /// The original curve
        /// </summary>
        public CurveBase OriginalCurve
        { get { return mC; } }

        /// <see cref="Mathematics.BaseClasses.CurveBase.X"/>
        public override double X(double t)
        {
            return mXTrans.Value(mC.X(t));
        }

        /// <see cref="Mathematics.BaseClasses.CurveBase.Y"/>
        public override double Y(double t)
        {
            return mYTrans.Value(mC.Y(t));
        }

        /// <see cref="Mathematics.BaseClasses.CurveBase.Dy"/>
        public override double Dy(double t)
        {
            return mYTrans.Derivative(mC.Y(t)) * mC.Dy(t);
        }

        /// <see cref="Mathematics.BaseClasses.CurveBase.Dx"/>
        public override double Dx(double t)
        {
            return mXTrans.Derivative(mC.X(t)) * mC.Dx(t);
        }
    }
}
