/*
 * Carries a lower and an upper time-axis bound with a flag saying whether they are valid, and
 * formats them for display.
 */
using System.Globalization;

namespace torneTec.SignalStream
{
    public struct TimeAxisBounds
    {
        public TimeAxisBounds(bool validBounds, double lower, double upper)
        {
            HasValidBounds = validBounds;
            LowerBound = lower;
            UpperBound = upper;
        }

        /// <summary>
        /// Supports tuple-style deconstruction, e.g. var (ok, lower, upper) = bounds;
        /// </summary>
        public void Deconstruct(out bool validBounds, out double lowerBound, out double upperBound)
        {
            validBounds = HasValidBounds;
            lowerBound = LowerBound;
            upperBound = UpperBound;
        }

        public bool HasValidBounds;
        public double LowerBound;
        public double UpperBound;

        /// <inheritdoc/>
        public override string ToString()
        {
            if (!HasValidBounds)
                return "Invalid bounds";

            // Invariant culture keeps '.' as the decimal separator, e.g. (0.5, 2).
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", LowerBound, UpperBound);
        }
    }
}
