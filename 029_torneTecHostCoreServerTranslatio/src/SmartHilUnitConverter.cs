/*
 * Rescales a working value to a readable unit prefix in the SmartHilTopology domain before the
 * working-value translation formats it. FormatReturnValue converts the value to double, builds a
 * multiplier that shrinks values at or above the unit's step (1024 for Byte, 1000 otherwise) or
 * grows values whose integer part is zero, and rounds the scaled value to two decimals. Only when
 * the base unit plus multiplier appears in the static units table are the new value and prefixed
 * unit written back into the entity, which is changed in place.
 */
using torneTec.HostCoreServer.DataModel;
using System;
using System.Collections.Generic;

namespace torneTec.HostCoreServer.Translation
{
    /// <summary>
    /// Represents a <see cref="TranslatorPlugin"/> that scales <see cref="IWorkingValue"/>s of the topology to a
    /// readable unit before they are translated by <see cref="WorkingValueTranslator"/>.
    /// </summary>
    [TranslatorPlugin(typeof(WorkingReadOnlyValue), Domain = "SmartHilTopology")]
    public class SmartHilUnitConverter : WorkingValueTranslator
    {
        /// <summary>
        /// Lookup key pairing a base unit with the multiplier applied to its value; units maps it
        /// to the prefixed unit name, and Equals compares Factor with exact double equality, so the
        /// computed multiplier must match a table entry exactly.
        /// </summary>
        private struct UnitKey
        {
            public readonly string Unit;
            public readonly double Factor;

            public UnitKey(string unit, double factor)
            {
                Unit = unit;
                Factor = factor;
            }

            public override bool Equals(object obj)
            {
                UnitKey otherKey = (UnitKey)obj;
                return otherKey.Factor == Factor && Unit == otherKey.Unit;
            }

            public override int GetHashCode()
            {
                // The hash uses only Factor, rounded to an int, which keeps it consistent with
                // Equals because equal keys share the same Factor.
                return Convert.ToInt32(Factor);
            }
        }

        #region TranslatorPlugin

        private const string BYTE = "Byte";
        private const string HZ = "Hz";
        private const int SIGNIFICANT_DECIMAL = 2;
        /// <summary>
        /// Equals 1/1024, the inverse of the Byte step of 1024, so one division step turns bytes
        /// into KiB.
        /// </summary>
        private const double byteDivisor = 0.0009765625;

        static SmartHilUnitConverter()
        {
            divisors = new Dictionary<string, double>();
            factors = new Dictionary<string, double>();

            divisors.Add(BYTE, byteDivisor);

            factors.Add(BYTE, 1024);

            units = new Dictionary<UnitKey, string>();
            units.Add(new UnitKey(HZ, 1000), "mHz");
            units.Add(new UnitKey(HZ, 0.001), "kHz");
            units.Add(new UnitKey(HZ, 0.000001), "MHz");
            units.Add(new UnitKey(HZ, 0.000000001), "GHz");
            units.Add(new UnitKey("V", 1000), "mV");
            units.Add(new UnitKey("A", 1000), "mA");
            units.Add(new UnitKey("s", 1000), "ms");
            units.Add(new UnitKey("s", 1000000), "us");
            units.Add(new UnitKey("s", 1000000000), "ns");
            units.Add(new UnitKey(BYTE, 0.001), "kB");
            units.Add(new UnitKey(BYTE, 0.000001), "MB");
            units.Add(new UnitKey(BYTE, 0.000000001), "GB");
            units.Add(new UnitKey(BYTE, byteDivisor), "KiB");
            units.Add(new UnitKey(BYTE, 9.5367431640625E-07), "MiB");
            units.Add(new UnitKey(BYTE, 9.313225746154785E-10), "GiB");
        }

        protected override object FormatReturnValue(object translatedData, object entity, TranslatableProperty property, string domain, ITranslationContext tc)
        {
            IWorkingValue workingValue = (IWorkingValue)entity;
            if (!string.IsNullOrEmpty(workingValue.Unit))
            {
                try
                {
                    string unit = workingValue.Unit;
                    object value = workingValue.Value;
                    double factor = 1;
                    double doubleValue = Convert.ToDouble(value);
                    if (doubleValue != double.NaN)
                    {
                        // Both steps start from the original value, so at most one changes the
                        // multiplier: the first only for values at or above the step, the second
                        // only for values whose integer part is zero.
                        factor = GetScaleFactorToHigherUnit(unit, factor, doubleValue);

                        factor = GetScaleFatorToSmallerUnit(unit, factor, doubleValue);

                        value = ScaletAndRoundValue(factor, doubleValue);
                    }
                    // Runs even when no scaling happened; a multiplier of 1 has no units entry, so
                    // the entity is then left unchanged.
                    SetScaledValueAndUnit(workingValue, value, factor);
                }
                // If casting goes wrong, it's assumed that the double value is something like 'deactivated', silently ignore.
                catch (Exception)
                {
                }
            }

            // The base translation runs after the entity has been updated, so it sees the scaled
            // value and new unit.
            return base.FormatReturnValue(translatedData, entity, property, domain, tc);
        }

        private static object ScaletAndRoundValue(double factor, double doubleValue)
        {
            // Example: 1536 Byte scaled by 1/1024 gives 1.5; 0.123456 s scaled by 1000 gives
            // 123.46.
            return Math.Round(doubleValue * factor, SIGNIFICANT_DECIMAL);
        }

        private double GetScaleFactorToHigherUnit(string unit, double factor, double doubleValue)
        {
            double tmpDoubleValue = doubleValue;
            // Units missing from the tables fall back to divisor 0.001 and step 1000, so only Byte
            // uses binary steps.
            double divisor = GetDivisor(unit);
            double factorToCheck = GetFactor(unit);

            // Example: 2048 Byte meets step 1024 once, giving multiplier 1/1024 and 2, which is
            // below the step; 3000000 Hz needs two steps, giving 0.001 squared.
            while (tmpDoubleValue >= factorToCheck)
            {
                factor = factor * divisor;
                tmpDoubleValue = tmpDoubleValue * divisor;
            }

            return factor;
        }

        private double GetScaleFatorToSmallerUnit(string unit, double factor, double doubleValue)
        {
            double tmpDoubleValue = doubleValue;
            double factorToCheck = GetFactor(unit);

            // Example: 0.5 Hz has integer part 0, so the multiplier becomes 1000 and 500 ends the
            // loop, which maps to mHz; an exact zero leaves the multiplier at 1.
            while (Math.Truncate(tmpDoubleValue) == 0)
            {
                if (tmpDoubleValue == 0)
                {
                    break;
                }

                factor = factor * factorToCheck;
                tmpDoubleValue = tmpDoubleValue * factorToCheck;
            }

            return factor;
        }

        private static void SetScaledValueAndUnit(IWorkingValue workingValue, object value, double factor)
        {
            string newUnit;
            // Example: Byte with 1/1024 becomes KiB and Hz with 1000 becomes mHz, while V scaled
            // by 0.001 has no entry and keeps its unit and value.
            if (units.TryGetValue(new UnitKey(workingValue.Unit, factor), out newUnit))
            {
                ((IWorkingValueInternal)workingValue).SetValue(Convert.ChangeType(value, value.GetType()));
                workingValue.Unit = newUnit;
            }
        }

        private static Dictionary<string, double> divisors;
        private static Dictionary<string, double> factors;

        private static Dictionary<UnitKey, string> units;

        private double GetFactor(string unit)
        {
            double factor;
            if (!factors.TryGetValue(unit, out factor))
            {
                factor = 1000;
            }

            return factor;
        }

        private double GetDivisor(string unit)
        {
            double factor;
            if (!divisors.TryGetValue(unit, out factor))
            {
                factor = 0.001;
            }

            return factor;
        }

        #endregion
    }
}
