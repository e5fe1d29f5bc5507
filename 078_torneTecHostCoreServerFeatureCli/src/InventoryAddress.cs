using System;
using System.Collections.Generic;
using System.Text;
using torneTec.HostCoreServer.FeatureClientWrapper.Constants;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// Class to encapuslate an torneTec model inventory address.
    /// </summary>
    public class InventoryAddress : ICollection<InventoryAddressSegment>, IEquatable<InventoryAddress>
    {
        /// <summary>
        /// stringRepresentation caches the joined path; every method that changes path must rebuild
        /// it, because equality, hashing and prefix tests read only the cache.
        /// </summary>
        private List<InventoryAddressSegment> path;

        private string stringRepresentation;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public InventoryAddress()
        {
            path = new List<InventoryAddressSegment>();
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="address">Address to initialize this address from.</param>
        public InventoryAddress(InventoryAddress address)
        {
            path = new List<InventoryAddressSegment>();
            foreach (InventoryAddressSegment segment in address)
            {
                // Segments are copied so later changes to the source address's segments do not
                // reach this one.
                this.path.Add(new InventoryAddressSegment(segment));
            }
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Constructor initializing an address.
        /// </summary>
        /// <param name="address">Addres to initialize this address from.</param>
        /// <param name="addressSegment">Final addres segment.</param>
        public InventoryAddress(InventoryAddress address, InventoryAddressSegment addressSegment)
        {
            path = new List<InventoryAddressSegment>();
            foreach (InventoryAddressSegment segment in address)
            {
                this.path.Add(new InventoryAddressSegment(segment));
            }
            path.Add(new InventoryAddressSegment(addressSegment));
            // The cache is rebuilt from the full path, so an empty source address adds no slash.
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Constructor composing two addresses to one single address.
        /// </summary>
        /// <param name="address1">First address.</param>
        /// <param name="address2">Second address.</param>
        public InventoryAddress(InventoryAddress address1, InventoryAddress address2)
        {
            path = new List<InventoryAddressSegment>();
            foreach (InventoryAddressSegment segment in address1)
            {
                this.path.Add(new InventoryAddressSegment(segment));
            }

            foreach (InventoryAddressSegment segment in address2)
            {
                this.path.Add(new InventoryAddressSegment(segment));
            }

            // The cache is rebuilt from the full path, so an empty operand adds no slash.
            this.stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Creates an address from an enumeration of address segments.
        /// </summary>
        /// <param name="segments">Source segments.</param>
        public InventoryAddress(IEnumerable<InventoryAddressSegment> segments)
        {
            path = new List<InventoryAddressSegment>();
            foreach (InventoryAddressSegment segment in segments)
            {
                this.path.Add(new InventoryAddressSegment(segment));
            }
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the current leaf segment.
        /// </summary>
        public InventoryAddressSegment CurrentLeaf
        {
            get
            {
                // This throws ArgumentOutOfRangeException when the address is empty.
                return path[path.Count - 1];
            }
            set
            {
                // The setter stores the given segment by reference, unlike the constructors, which
                // copy.
                path[path.Count - 1] = value;
                stringRepresentation = CreateCurrentStringRepresentation();
            }
        }

        /// <summary>
        /// Gets or sets the root address segment.
        /// </summary>
        public InventoryAddressSegment Root
        {
            get
            {
                if (path.Count > 0)
                {
                    return path[0];
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (path.Count == 0)
                {
                    path.Add(value);
                }
                else
                {
                    path[0] = value;
                }
                stringRepresentation = CreateCurrentStringRepresentation();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Checks whether this address starts with another address.
        /// </summary>
        /// <param name="other">Other address to be compared.</param>
        /// <returns>True if this address starts with the other one.</returns>
        public bool StartsWith(InventoryAddress other)
        {
            // Segments are compared one by one by their string form, so only whole segments match.
            if (other.path.Count > path.Count)
            {
                return false;
            }
            for (int i = 0; i < other.path.Count; i++)
            {
                if (!path[i].ToString().Equals(other.path[i].ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether this address ends with another address.
        /// </summary>
        /// <param name="other">Other address to be compared.</param>
        /// <returns>True if this address ends with the other one.</returns>
        public bool EndsWith(InventoryAddress other)
        {
            // Segments are compared one by one from the end, so only whole segments match.
            int offset = path.Count - other.path.Count;
            if (offset < 0)
            {
                return false;
            }
            for (int i = 0; i < other.path.Count; i++)
            {
                if (!path[offset + i].ToString().Equals(other.path[i].ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Allows to compose two addresses into one.
        /// </summary>
        /// <param name="left">Address at the "left side".</param>
        /// <param name="right">Address at the "right side".</param>
        /// <returns>The two supplied addresses composed into one address.</returns>
        public static InventoryAddress operator / (InventoryAddress left, InventoryAddress right)
        {
            return new InventoryAddress(left,right);
        }

        /// <summary>
        /// Class to support native HOST-CORE feature code.
        /// </summary>
        /// <remarks>
        /// This implicit cast operator allows to convert a plain string to an HOST-CORE address object if a
        /// reference of an address object is expected.
        /// For example parameters will allow a plain string typed parameter to be passed to a method that
        /// expects an instance of an address typed object. It is intended for easy migration of the native
        /// HOST-CORE code.
        /// </remarks>
        public static implicit operator InventoryAddress(string addressPath)
        {
            InventoryAddress result = new InventoryAddress();
            // Empty pieces are dropped, so leading, trailing or doubled slashes add no segments.
            string[] parts = addressPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in parts)
            {
                // Each piece is parsed by the segment's string conversion, which throws on a
                // non-numeric index.
                result.Add((InventoryAddressSegment)item.Trim());
            }
            return result;
        }

        /// <summary>
        /// Class to support native HOST-CORE feature code.
        /// </summary>
        /// <remarks>
        /// This implicit cast operator allows to convert an address segment to an HOST-CORE address object if a
        /// reference of an address object is expected.
        /// For example parameters will allow an address segment typed parameter to be passed to a method that
        /// expects an instance of an address typed object. It is intended for easy migration of the native
        /// HOST-CORE code.
        /// </remarks>
        public static implicit operator InventoryAddress(InventoryAddressSegment addressSegment)
        {
            // This sets the cache directly from the single segment's string.
            return new InventoryAddress() { path = { addressSegment }, stringRepresentation = addressSegment.ToString() };
        }

        /// <summary>
        /// Converts this address into its string representation.
        /// </summary>
        /// <returns>The string representation of this address.</returns>
        public override string ToString()
        {
            return stringRepresentation;
        }

        private InventoryAddressSegment FindSegment(string stringValue)
        {
            foreach (InventoryAddressSegment segment in path)
            {
                // Segments match by their string form, so the first equal-looking segment is the
                // one found.
                if (segment.ToString().Equals(stringValue))
                {
                    return segment;
                }
            }
            return null;
        }

        #endregion Methods 

        #region ICollection<InventoryAddressSegment> Members

        /// <summary>
        /// Adds a new instance of <see cref="InventoryAddressSegment"/> at the current leaf.
        /// </summary>
        /// <param name="item">Address segment to be added at the current leaf.</param>
        public void Add(InventoryAddressSegment item)
        {
            path.Add(item);
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Clears all address segments.
        /// </summary>
        public void Clear()
        {
            path.Clear();
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Checks whether a certain address segment is in the current address.
        /// </summary>
        /// <param name="item">Address segment to look for.</param>
        /// <returns>True if the address segment is in the current address.</returns>
        public bool Contains(InventoryAddressSegment item)
        {
            // This compares strings, not references.
            InventoryAddressSegment test = FindSegment(item.ToString());
            return (test != null);
        }

        /// <summary>
        /// Copies all address segments in the struct to an array starting with a an index in the array.
        /// </summary>
        /// <param name="array">Destination array.</param>
        /// <param name="arrayIndex">Index in the array.</param>
        public void CopyTo(InventoryAddressSegment[] array, int arrayIndex)
        {
            path.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the number of contained entries.
        /// </summary>
        public int Count
        {
            get { return path.Count; }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes a certain address segment from the address.
        /// </summary>
        /// <param name="item">The address segment to be removed.</param>
        /// <returns>True on success, false otherwise.</returns>
        public bool Remove(InventoryAddressSegment item)
        {
            // A missing segment passes null to List.Remove, which returns false without changing
            // anything.
            bool result = path.Remove(FindSegment(item.ToString()));
            if (result)
            {
                stringRepresentation = CreateCurrentStringRepresentation();
            }
            return result;
        }

        #endregion

        #region IEnumerable<InventoryAddressSegment> Members

        /// <summary>
        /// Retrieves an enummerator from the current attribute value.
        /// </summary>
        /// <returns>An enummerator.</returns>
        public IEnumerator<InventoryAddressSegment> GetEnumerator()
        {
            return path.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return path.GetEnumerator();
        }

        #endregion Implements IEnnumerable

        #region Implements IEquatable<InventoryAddress>

        /// <summary>
        /// Indicates whether the current value object is equal to another value object of the same type.
        /// </summary>
        public bool Equals(InventoryAddress other)
        {
            // The count check is a fast path; equality is decided by the cached string.
            if( this.path.Count != other.path.Count)
            {
                return false;
            }
            return this.stringRepresentation.Equals(other.stringRepresentation);
        }

        /// <summary>
        /// Compares this object with an other one of the same type.
        /// </summary>
        /// <param name="obj">Other object to be compared.</param>
        /// <returns>True if the objects are the same.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            InventoryAddress other = obj as InventoryAddress;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }

        /// <summary>
        /// Retrives the hash code for the string representation of this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return this.stringRepresentation.GetHashCode();
        }


        #endregion

        #region Private Members

       /// <summary>
       /// This joins segments with slashes and has no leading or trailing slash; an empty path
       /// gives an empty string.
       /// </summary>
       private string CreateCurrentStringRepresentation()
        {
            StringBuilder sb = new StringBuilder(String.Empty);
            int count = path.Count - 1;
            if (count > -1)
            {
                for (int i = 0; i < count; i++)
                {
                    sb.Append(path[i].ToString());
                    sb.Append("/");
                }
                sb.Append(path[count].ToString());
            }
            return sb.ToString();
        }

        #endregion 

    }
}
