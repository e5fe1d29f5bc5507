namespace torneTec.HostCoreServer.FeatureClientWrapper.Constants
{
    /// <summary>
    /// Representation of a category ID to a category type name (for example: sensor or master) and the functionality behind it.
    /// </summary>
    public interface IInventoryCategoryManager
    {
        /// <summary>
        /// It returns a category ID based on a category type name.
        /// </summary>
        /// <param name="categoryTypeName">It returns a category ID based on a category type name.</param>
        /// <returns></returns>
        uint GetCategoryId(string categoryTypeName);

        /// <summary>
        /// It returns a category type name based on a category ID.
        /// </summary>
        /// <param name="categoryId">Category type identifier.</param>
        /// <returns></returns>
        string GetCategoryTypeName(uint categoryId);
    }
}
