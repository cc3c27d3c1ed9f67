/*
 * Unit tests for the integer GCD and the curve classes: a plain cyclic curve passes values and
 * derivatives through, a polar curve turns a radius function into coordinates, and slope divides
 * the two derivatives.
 */
using System;
using Xunit;

namespace Mathematics.Tests
{
    public class NumberTheoryTests
    {
        /// <summary>
        /// The last case expects a positive divisor even though one input is negative.
        /// </summary>
        [Theory]
        [InlineData(12, 18, 6)]
        [InlineData(7, 0, 7)]
        [InlineData(4, -6, 2)]
        public void GCDIsTheGreatestCommonDivisor(int a, int b, int gcd)
        {
            Assert.Equal(gcd, NumberTheory.GCD(a, b));
        }
    }

    public class CurveTests
    {
        private const double H = 1e-6;

        [Fact]
        public void CyclicCurveTakesPointsFromValuesAndTangentsFromDerivatives()
        {
            // At t = 2 this gives x = 6, y = 5, x' = 3 and y' = 4.
            var c = new CyclicCurve(new Function(t => 3 * t, t => 3), new Function(t => t * t + 1, t => 2 * t), 1, 4);

            Assert.Equal((1.0, 4.0), (c.CycleStart, c.CycleEnd));
            Assert.Equal((6.0, 5.0), (c.X(2), c.Y(2)));
            Assert.Equal((3.0, 4.0), (c.Dx(2), c.Dy(2)));
        }

        [Fact]
        public void RoseIsRadiusAtAngleWithProductRuleDerivativesAndClosesOverItsCycle()
        {
            // r = A sin(N t / D) for A = 50, N/D = 2/3 reduced by the GCD, over 2 D pi, as Rose builds it
            int gcd = NumberTheory.GCD(4, 6);
            // GCD(4, 6) = 2, so n = 2, d = 3 and omega = 2/3, and the curve closes after 2 d pi =
            // 6 pi.
            double n = 4 / gcd, d = 6 / gcd, omega = n / d;
            var r = new Function(t => 50 * Math.Sin(omega * t), t => omega * 50 * Math.Cos(omega * t));
            var c = new CyclicPolarCurve(r, 0, 2 * d * Math.PI);
            double t0 = 1.0;

            Assert.Equal(r.Value(t0) * Math.Cos(t0), c.X(t0), 10);
            Assert.Equal(r.Value(t0) * Math.Sin(t0), c.Y(t0), 10);
            // Central differences with step H check the product-rule derivatives to five places.
            Assert.Equal((c.X(t0 + H) - c.X(t0 - H)) / (2 * H), c.Dx(t0), 5);
            Assert.Equal((c.Y(t0 + H) - c.Y(t0 - H)) / (2 * H), c.Dy(t0), 5);
            Assert.Equal(c.X(c.CycleStart), c.X(c.CycleEnd), 10);
            Assert.Equal(c.Y(c.CycleStart), c.Y(c.CycleEnd), 10);
        }

        [Fact]
        public void SlopeIsDyOverDxAndInfiniteAtAVerticalTangent()
        {
            var circle = new CyclicCurve(new Function(Math.Cos, t => -Math.Sin(t)), new Function(Math.Sin, Math.Cos), 0, 2 * Math.PI);

            Assert.Equal(-1.0, circle.Slope(Math.PI / 4), 10);
            // At t = 0, Dx is zero and Dy is 1, so the quotient is infinite.
            Assert.True(double.IsInfinity(circle.Slope(0)));
        }
    }
}
