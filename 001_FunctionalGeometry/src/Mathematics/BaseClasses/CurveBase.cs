namespace Mathematics.BaseClasses
{
    /// <summary>
    /// A parametric plane curve t -> (X(t), Y(t)) with its derivatives.
    /// </summary>
    public abstract class CurveBase
    {
        /// <summary>
        /// The x-coordinate of the curve at parameter t
        /// </summary>
        public abstract double X(double t);

        /// <summary>
        /// The y-coordinate of the curve at parameter t
        /// </summary>
        public abstract double Y(double t);

        /// <summary>
        /// The derivative of the x-coordinate at parameter t
        /// </summary>
        public abstract double Dx(double t);

        /// <summary>
        /// The derivative of the y-coordinate at parameter t
        /// </summary>
        public abstract double Dy(double t);

        /// <summary>
        /// The slope of the tangent at parameter t; infinite where the tangent is vertical
        /// </summary>
        public double Slope(double t)
        {
            return Dy(t) / Dx(t);
        }
    }
}
