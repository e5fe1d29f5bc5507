/*
 * Gives the display names of the tree-view data sets as strings looked up by key in the assembly's
 * embedded Resources resource, through one resource manager that every property shares.
 */
namespace torneTec.ConfigurationDesk.HCSAccess.DataModelAccess
{
    using System.Resources;

    /// <summary>The names of the tree-view data sets, read from Resources.resx.</summary>
    internal static class Resources
    {
        /// <summary>
        /// Built once when the class is first used; if the base name does not match the embedded
        /// resource's qualified name, every lookup throws MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager s_ResourceManager =
            new ResourceManager("torneTec.ConfigurationDesk.HCSAccess.DataModelAccess.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Each property looks its text up again on every read, for the current UI culture; a key
        /// missing from the resources gives null.
        /// </summary>
        internal static string TreeViewDataDevice { get { return s_ResourceManager.GetString("TreeViewDataDevice"); } }
        internal static string TreeViewDataDeviceFunction { get { return s_ResourceManager.GetString("TreeViewDataDeviceFunction"); } }
        internal static string TreeViewDataFunctionDevice { get { return s_ResourceManager.GetString("TreeViewDataFunctionDevice"); } }
        internal static string TreeViewDataFunctionHW { get { return s_ResourceManager.GetString("TreeViewDataFunctionHW"); } }
        internal static string TreeViewDataFunctionModel { get { return s_ResourceManager.GetString("TreeViewDataFunctionModel"); } }
        internal static string TreeViewDataHW { get { return s_ResourceManager.GetString("TreeViewDataHW"); } }
        internal static string TreeViewDataModel { get { return s_ResourceManager.GetString("TreeViewDataModel"); } }
        internal static string TreeViewDataModelFunction { get { return s_ResourceManager.GetString("TreeViewDataModelFunction"); } }
    }
}
