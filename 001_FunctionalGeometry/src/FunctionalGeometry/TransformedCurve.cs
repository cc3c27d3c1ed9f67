/*
 * Wraps another curve and maps each coordinate through its own function, so X(t) is xTrans of the
 * inner X(t), and the derivatives follow from the chain rule.
 */
using Mathematics;
using Mathematics.BaseClasses;

namespace FunctionalGeometry {
    /// <summary>
    /// Class to transform one curve type into another one.
    /// </summary>
    internal class TransformedCurve :CurveBase {
        private CurveBase mC;
        private Function mXTrans, mYTrans;
        public TransformedCurve(CurveBase c, Function xTrans, Function yTrans) {
            mC = c;
            mXTrans = xTrans;
            mYTrans = yTrans;
        }

        public CurveBase OriginalCurve {
            get => mC;
        }
        public override double X(double t) {
            return mXTrans.Value(mC.X(t));
        }
        public override double Y(double t) {
            return mYTrans.Value(mC.Y(t));
        }
        public override double Dy(double t) {
            // Chain rule: yTrans'(y(t)) times y'(t); for example, with yTrans(v) = v*v, y(t) = 3
            // and y'(t) = 2, the result is 6 * 2 = 12.
            return mYTrans.Derivative(mC.Y(t)) * mC.Dy(t);
        }
        public override double Dx(double t) {
            return mXTrans.Derivative(mC.X(t)) * mC.Dx(t);
        }
    }
}
