using System;
using torneTec.HostCoreServer.FeatureClientWrapper.Constants;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// This class represents an address in the HOST-CORE model inventory. All address segments
    /// can be combined to produce an address, see class <see cref="InventoryAddress"/>.
    /// </summary>
    public class InventoryAddressSegment : IEquatable<InventoryAddressSegment>
    {
        private UInt32 index;
        private InventoryCategory category;

        private string stringRepresentation;

        /// <summary>
        /// Default constructor using the values InventorySection.DUMMY and the index #1
        /// </summary>
        public InventoryAddressSegment()
        {
            // InventorySection.DUMMY is used with index 1 as the placeholder segment.
            category = InventorySection.DUMMY;
            index = 1;
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="addressSegment">Source object.</param>
        public InventoryAddressSegment(InventoryAddressSegment addressSegment)
        {
            // The category is shared with the source, not copied.
            this.category = addressSegment.category;
            this.index = (UInt32)addressSegment.Index;
            // The cached string is copied rather than rebuilt, so it matches the source even if
            // the category's name has changed since.
            this.stringRepresentation = addressSegment.stringRepresentation;
        }

        /// <summary>
        /// Constructor using an inventory category with an indexer value of 1.
        /// </summary>
        /// <param name="category">The source category.</param>
        public InventoryAddressSegment(InventoryCategory category)
        {
            this.category = category;
            this.index = 1;
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Default constructor using category and an indexer value.
        /// </summary>
        /// <param name="category">The inventory category to use.</param>
        /// <param name="index">The value, used to index the inventory category.</param>
        /// <remarks>Every category is an index key in HOST-CORE, thus an inventory category can be used as 
        /// an array, having an array element for all its instances in that category.</remarks>
        public InventoryAddressSegment(InventoryCategory category, UInt32 index)
        {
            this.category = category;
            this.index = index;
            stringRepresentation = CreateCurrentStringRepresentation();
        }

        /// <summary>
        /// Gets or sets the inventory category of this instance.
        /// </summary>
        public InventoryCategory Category
        {
            get
            {
                return this.category;
            }
            set
            {
                this.category = value;
                stringRepresentation = CreateCurrentStringRepresentation();
            }
        }

        /// <summary>
        /// Gets or sets the index value of this address segment.
        /// </summary>
        public UInt32 Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                stringRepresentation = CreateCurrentStringRepresentation();
            }
        }

        /// <summary>
        /// Gets the string representation.
        /// <example>
        /// This example shows the string representation (see code below):
        /// <code>
        /// "ActualTask[1]"
        /// </code>
        /// </example>
        /// </summary>
        /// <returns>Retrieves the string representation of the class instance.</returns>
        public override string ToString()
        {
            return stringRepresentation;
        }

        /// <summary>
        /// Enables a class-to-instance cast. So we need an instance wherever we have the pure category.
        /// </summary>
        /// <param name="container">The inventory category to "cast/translate".</param>
        /// <returns>An instance of InventoryAddressSegment, represented by the container.</returns>
        public static implicit operator InventoryAddressSegment(InventoryCategory container)
        {
            return new InventoryAddressSegment(container);
        }

        /// <summary>
        /// Class to support native HOST-CORE feature code.
        /// </summary>
        /// <remarks>
        /// This implicit cast operator allows to convert a plain string to an HOST-CORE inventory address
        /// segment object if a reference of an address segment object is expected.
        /// For example parameters will allow a plain string typed parameter to be passed to a method that
        /// expects an instance of an address segment typed object. It is intended for easy migration of the
        /// native HOST-CORE code.
        /// </remarks>
        public static implicit operator InventoryAddressSegment(string addressSegment)
        {
            // "Name[3]" splits into "Name" and "3"; with no brackets the whole text is the name
            // and the index defaults to 1.
            string[] parts = addressSegment.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            string categoryName = (parts != null && parts.Length >= 1) ? parts[0] : InventorySection.DUMMY.ToString();
            // The index part must parse as a UInt32, or this throws FormatException or
            // OverflowException.
            UInt32 indexer = (parts != null && parts.Length >= 2) ? UInt32.Parse(parts[1]) : 1;
            // Building a category by name looks up its id through the inventory category manager.
            return new InventoryAddressSegment(new InventoryCategory(categoryName), indexer);
        }

        /// <summary>
        /// Allows to compose two segments of an address into an address.
        /// <example>
        /// e.g. InventorySection.BaseapplicationList[1]/InventorySection.ApplicationInfo
        /// </example>
        /// </summary>
        /// <param name="left">The "left hand side" category.</param>
        /// <param name="right">The "right hand side" category.</param>
        /// <returns>The composed addresses of both categoires, seperated by a slash.</returns>
        public static InventoryAddress operator / (InventoryAddressSegment left, InventoryAddressSegment right)
        {
            return (InventoryAddress)left / (InventoryAddress)right;
        }

        /// <summary>
        /// Indicates whether the current value object is equal to another value object of the same type.
        /// </summary>
        public bool Equals(InventoryAddressSegment other)
        {
            // Equality uses the cached string only, so segments with the same name and index are
            // equal even if their category ids differ.
            return this.stringRepresentation.Equals(other.stringRepresentation);
        }

        /// <summary>
        /// Checks if both instances are equal.
        /// </summary>
        /// <param name="obj">The other object to be compared.</param>
        /// <returns>True if the objects are the same, false otherwies.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            InventoryAddressSegment other = obj as InventoryAddressSegment;
            if (other == null)
            {
                return false;
            }
            return this.Equals(other);
        }

        /// <summary>
        /// Generates a hash code using this objects inventory category and its indexer value.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses the cached string, so it matches for segments that Equals calls equal.
            return this.stringRepresentation.GetHashCode();
        }

        private string CreateCurrentStringRepresentation()
        {
            return category.ToString() + "[" + this.Index.ToString() + "]";
        }
    }
}
