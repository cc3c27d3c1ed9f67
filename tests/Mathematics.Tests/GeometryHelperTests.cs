/*
 * Checks, to ten decimal places, the angle GeometryHelper.AngleBetweenLines returns for slope
 * pairs in which at least one line is vertical.
 */
using System;
using FunctionalGeometry;
using Xunit;

namespace Mathematics.Tests
{
    public class GeometryHelperTests
    {
        /// <summary>
        /// Either argument may be the infinite slope, and two infinite slopes of opposite sign are
        /// expected to give zero.
        /// </summary>
        [Theory]
        [InlineData(double.PositiveInfinity, -1.0, Math.PI / 4)]
        [InlineData(-1.0, double.PositiveInfinity, Math.PI / 4)]
        [InlineData(double.NegativeInfinity, double.PositiveInfinity, 0.0)]
        public void AngleToAVerticalLineIsAcuteWhateverTheOtherSlopesSign(double slope1, double slope2, double angle)
        {
            Assert.Equal(angle, GeometryHelper.AngleBetweenLines(slope1, slope2), 10);
        }
    }
}
