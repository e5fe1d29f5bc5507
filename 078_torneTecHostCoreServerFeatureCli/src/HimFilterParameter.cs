using System;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Represents a HIM filter parameter.
    /// </summary>
    /// <typeparam name="T">Type of filter value.</typeparam>
    public class HimFilterParameter<T> : IHimFilterParameter, IEquatable<IHimFilterParameter>, IComparable<IHimFilterParameter>, ICloneable
        where T : System.IComparable
    {
        private T filterValue;
        private string filterCriteria;

        /// <summary>
        /// Constructor for initializing this object with a filter value and its criteria.
        /// </summary>
        /// <param name="filterCriteria">The filter criteria</param>
        /// <param name="filterValue">The filter value</param>
        /// <exception cref="System.ArgumentException">Raised when the filter value and its criteria do not fit together.</exception>
        public HimFilterParameter(string filterCriteria, T filterValue)
        {
            // CheckFilterParameter always returns true, so this constructor never throws.
            if (this.CheckFilterParameter(filterCriteria, filterValue))
            {
                this.filterCriteria = filterCriteria;
                this.filterValue = filterValue;
            }
            else
            {
                throw new ArgumentException("The filter value and its criteria do not fit.");
            }
            
        }

        /// <summary>
        /// Gets the filter value.
        /// </summary>
        public object FilterValue
        {
            get
            {
                return this.filterValue;
            }
        }

        /// <summary>
        /// Gets the filter criteria.
        /// </summary>
        public string FilterCriteria
        {
            get
            {
                return this.filterCriteria;
            }
        }

        /// <summary>
        /// Enums are turned into their underlying integer so that an enum value and a plain number
        /// of the same width compare by value.
        /// </summary>
        private static System.IComparable TransformValue(object value)
        {
            System.IComparable rval = value as System.IComparable;
            // Any other value that is not IComparable yields null, which CompareTo then
            // dereferences.
            System.Enum           enumValue = value as System.Enum;
            if (enumValue != null)
            {
                switch (enumValue.GetTypeCode())
                {
                    case TypeCode.SByte: // enumValue was int8_t
                        {
                            rval = Convert.ToSByte(enumValue);
                            break;
                        }
                    case TypeCode.Byte: // enumValue was uint8_t
                        {
                            rval = Convert.ToByte(enumValue);
                            break;
                        }
                    case TypeCode.Char: // enumValue was char
                        {
                            rval = Convert.ToChar(enumValue);
                            break;
                        }
                    case TypeCode.Int16: // enumValue was int16_t
                        {
                            rval = Convert.ToInt16(enumValue);
                            break;
                        }
                    case TypeCode.UInt16: // enumValue was uint16_t
                        {
                            rval = Convert.ToUInt16(enumValue);
                            break;
                        }
                    case TypeCode.Int32: // enumValue was int32_t
                        {
                            rval = Convert.ToInt32(enumValue);
                            break;
                        }
                    case TypeCode.UInt32: // enumValue was uint32_t
                        {
                            rval = Convert.ToUInt32(enumValue);
                            break;
                        }
                    case TypeCode.UInt64: // enumValue was uint64_t
                        {
                            rval = Convert.ToUInt64(enumValue);
                            break;
                        }
                    case TypeCode.Int64: // enumValue was int64_t
                        {
                            rval = Convert.ToInt64(enumValue);
                            break;
                        }
                    // Enums with other underlying type codes stay as the enum object itself.
                    default:
                        {
                            break;
                        }
                }
            }
            return rval;
        }

        private bool CheckFilterParameter(string filterCriteria, object filterValue)
        {
            return true;
        }

        /// <summary>
        /// Checks whether this object is equal to the supplied one.
        /// </summary>
        /// <param name="other">Other object to be compared.</param>
        /// <returns>True if both objects are the same, false otherwise.</returns>
        public bool Equals(IHimFilterParameter other)
        {
            try
            {
                return (this.CompareTo(other) == 0);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether this object is equal to the supplied one.
        /// </summary>
        /// <param name="obj">Other object to be compared.</param>
        /// <returns>True if both objects are the same, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            IHimFilterParameter other = obj as IHimFilterParameter;
            if (other == null)
            {
                return false;
            }
            try
            {
                return this.CompareTo(other) == 0;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            // A null filter value or criteria throws here.
            return this.filterValue.GetHashCode() ^ this.filterCriteria.GetHashCode();
        }

        /// <summary>
        /// Compares this instance to a supplied object. 
        /// </summary>
        /// <param name="other">Other object to be compared.</param>
        /// <returns>Negative value if this object is lesser than the other one.
        /// Zero if both objects are equal.
        /// Positive value if this object is greater than the other one.</returns>
        public int CompareTo(IHimFilterParameter other)
        {
            // Criteria is compared first; values are compared only when the criteria strings are
            // equal.
            int filterCriteriaDifference = this.filterCriteria.CompareTo(other.FilterCriteria);
            if (filterCriteriaDifference == 0)
            {
                // The converted values must have the same runtime type; for example an Int32
                // compared with a UInt32 throws ArgumentException.
                return TransformValue(filterValue).CompareTo(TransformValue(other.FilterValue));
            }
            else
            {
                return filterCriteriaDifference;
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // A reference-type filter value is shared with the clone, not deep-copied.
            return new HimFilterParameter<T>(this.filterCriteria, this.filterValue);
        }
    }
}
