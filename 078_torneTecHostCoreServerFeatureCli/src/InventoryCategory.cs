using System;
using torneTec.HostCoreServer.FeatureClientWrapper.Constants;

namespace torneTec.HostCoreServer.FeatureClientWrapper
{
    /// <summary>
    /// This class encapsulates an inventory category. An inventory category is a single string and 
    /// its id number and can be indexed.
    /// Example:
    /// <BaseApplication[2], Id=4294967253, which means this inventory category is the base application #2,
    /// indexed ba a number (int).
    /// </summary>
    public class InventoryCategory
    {
        private UInt32 categoryId;
        private string categoryTypeName;

        private static class IdManager
        {
            /// <summary>
            /// The manager is created by name the first time IdManager is used; the null checks
            /// below handle a failed creation.
            /// </summary>
            static IInventoryCategoryManager manager = AssemblyLoader.CreateObject<IInventoryCategoryManager>(HcsClass.InventoryCategoryManager);

            public static UInt32 GetId(string categoryTypeName)
            {
                if (manager != null)
                {
                    return manager.GetCategoryId(categoryTypeName);
                }
                // Without a manager every name maps to id 0.
                return 0;                
            }

            public static string GetName(UInt32 id)
            {
                if (manager != null)
                {
                    return manager.GetCategoryTypeName(id);
                }
                // Without a manager the name falls back to the decimal id.
                return id.ToString();
            }
        }

        /// <summary>
        /// Default constructor creating an instance by its name.
        /// </summary>
        /// <param name="categoryTypeName">The unique name.</param>
        public InventoryCategory(string categoryTypeName)
        {
            this.categoryTypeName = categoryTypeName;
            this.categoryId = IdManager.GetId(categoryTypeName);
        }

        /// <summary>
        /// Creates an instance by its id as an unsigned integer.
        /// </summary>
        /// <param name="categoryId">The id of the category.</param>
        public InventoryCategory(UInt32 categoryId)
        {
            this.categoryId = categoryId;
            this.categoryTypeName = IdManager.GetName(categoryId);
        }

        /// <summary>
        /// Constructor which creates an instance from both the name and the id.
        /// </summary>
        /// <param name="categoryTypeName">The name of the category.</param>
        /// <param name="categoryId">The id of the category.</param>
        public InventoryCategory(string categoryTypeName, UInt32 categoryId)
        {
            this.categoryTypeName = categoryTypeName;
            this.categoryId = categoryId;
        }

        /// <summary>
        /// Translates this category to an address segment indexed with the supplied index value.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>An address segment of this category, indexed with the index value.</returns>
        public InventoryAddressSegment this[int index]
        {
            get
            {
                // A negative index is cast unchecked; for example -1 becomes 4294967295.
                return new InventoryAddressSegment(this, (UInt32)index);
            }
        }

        /// <summary>
        /// Gets the string name of the category.
        /// </summary>
        public string CategoryTypeName
        {
            get
            {
                return this.categoryTypeName;
            }
        }

        /// <summary>
        /// Gets the id of the category.
        /// </summary>
        public UInt32 CategoryId
        {
            get
            {
                return this.categoryId;
            }
        }

        /// <summary>
        /// Compose two inventory categories, i.e. left/right to one address.
        /// <example>
        /// e.g. InventorySection.BaseapplicationList["Foobar"]
        /// </example>
        /// </summary>
        /// <param name="left">The "left hand side" category.</param>
        /// <param name="right">The "right hand side" category.</param>
        /// <returns>The composed addresses of both categoires, seperated by a slash.</returns>
        public static InventoryAddress operator / (InventoryCategory left, InventoryCategory right)
        {
            // Each category becomes a segment with index 1, so the result reads like "A[1]/B[1]".
            return (InventoryAddressSegment)left / (InventoryAddressSegment)right;
        }

        /// <summary>
        /// Generates a hash code out of categoryId and categoryTypeName.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            return this.categoryId.GetHashCode() ^ this.categoryTypeName.GetHashCode();
        }

        /// <summary>
        /// Compares two inventory categories whether they are the same, i.e. they have the same value in categoryId and categortTypeName
        /// </summary>
        /// <param name="obj">The "right" object, to compare.</param>
        /// <returns>True if this category is the same as the other object, false otherwise.</returns>
        public override bool Equals(object obj)
        {
            InventoryCategory other = obj as InventoryCategory;

            // A null category type name in this instance throws here.
            return (other != null) && other.categoryId.Equals(this.categoryId) && other.categoryTypeName.Equals(this.categoryTypeName);
        }
        
        /// <summary>
        /// Converts the category to a humman readable string, e.g. "ActualTask" for InventorySection.ActualTask.
        /// </summary>
        /// <returns>The name of the category.</returns>
        public override string ToString()
        {
            return this.categoryTypeName;
        }
    }
}
