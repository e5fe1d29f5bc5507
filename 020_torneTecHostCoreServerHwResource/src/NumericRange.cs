namespace torneTec.HostCoreServer.HwResourceManagement
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Describes a range of numeric values which is available
    /// to the system.
    /// </summary>
    public class NumericRange : MarshalByRefObject
    {
        /// <summary>
        /// Minimum allowed value
        /// </summary>
        private double minValue;

        /// <summary>
        /// Maximum allowed value
        /// </summary>
        private double maxValue;

        /// <summary>
        /// This value defines the steps for valid values
        /// between min and max.
        /// </summary>
        private double resolution;

        /// <summary>
        /// Initializes a new instance of the NumericRange class.
        /// </summary>
        /// <param name="minValue">Minimum value</param>
        /// <param name="maxValue">Maximum value</param>
        /// <param name="resolution">Resolution of the range values</param>
        public NumericRange(double minValue, double maxValue, double resolution)
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.Resolution = resolution;
        }

        /// <summary>
        /// Initializes a new instance of the NumericRange class with a default resolution of zero.
        /// </summary>
        /// <param name="minValue">Minimum value</param>
        /// <param name="maxValue">Maximum value</param>
        public NumericRange(double minValue, double maxValue) : this(minValue, maxValue, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the NumericRange class. Min and max values
        /// will be set to double.MinValue and double.MaxValue, the resolution is zero.
        /// </summary>
        public NumericRange()
            : this(double.MinValue, double.MaxValue)
        {
        }

        /// <summary>
        /// Gets or sets the lowest possible value.
        /// </summary>
        public double MinValue
        {
            [DebuggerStepThrough]
            get
            {
                return this.minValue;
            }

            [DebuggerStepThrough]
            set
            {
                this.minValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the highest possible value.
        /// </summary>
        public double MaxValue
        {
            [DebuggerStepThrough]
            get
            {
                return this.maxValue;
            }

            [DebuggerStepThrough]
            set
            {
                this.maxValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the step size of valid values within the range.
        /// So, if your range is 0.0 to 1.0 with a resolution of 0.1, any
        /// value compatible with a double is valid, but only (0.1, 0.2, 0.3, ...)
        /// are in the valid range. IEEERemainder (Math Class) is used for calculation 
        /// because of variation with using modulo.
        /// </summary>
        public double Resolution
        {
            [DebuggerStepThrough]
            get
            {
                return this.resolution;
            }

            [DebuggerStepThrough]
            set
            {
                this.resolution = value;
            }
        }

        /// <summary>
        /// Checks, whether desiredValue is inside the range.
        /// </summary>
        /// <see cref="NumericRange"/>
        /// <param name="desiredValue">A number</param>
        /// <returns>True, if the value is within the range.</returns>
        public bool Check(double desiredValue)
        {
            // Bounds are inclusive: a value equal to MinValue or MaxValue passes.
            if (desiredValue < this.MinValue)
            {
                return false;
            }

            if (desiredValue > this.MaxValue)
            {
                return false;
            }

            // A resolution of zero means any value inside the bounds is accepted.
            if (this.Resolution == 0)
            {
                return true;
            }

            // The remainder is measured from zero, not from MinValue, and lies in [-Resolution/2,
            // Resolution/2]. Remainders of either sign fail: with resolution 0.5, 1.2 gives 0.2 and
            // 1.3 gives -0.2, so both fail. A small relative tolerance absorbs floating rounding error.
            double tolerance = Math.Max(Math.Abs(desiredValue), Math.Abs(this.Resolution)) * 1e-9;
            if (Math.Abs(Math.IEEERemainder(desiredValue, this.Resolution)) > tolerance)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks, whether desiredValue is inside the range.
        /// Overloaded method of <see cref="Check(Double)"/>
        /// </summary>
        /// <see cref="NumericRange"/>
        /// <param name="desiredValue"> A desiredValue which is not <see cref="IConvertible"/> returns false</param>
        /// <returns>True, if the value is within the range.</returns>
        public bool Check(object desiredValue)
        {
            // Null and non-convertible values, such as another Multivalue or a NumericRange, are
            // rejected rather than thrown on.
            if (!(desiredValue is IConvertible))
            {
                return false;
            }

            // A string that cannot be parsed as a number throws FormatException here instead of
            // returning false.
            return this.Check(Convert.ToDouble(desiredValue, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// String representation of the instance.
        /// </summary>
        /// <returns>minValue -> maxValue / resolution</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} -> {1} / {2}", this.minValue, this.maxValue, this.Resolution);
        }
    }
}
