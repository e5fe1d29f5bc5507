using System;
using System.Runtime.InteropServices;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// Provides functionality to match between topologies like model topology and physical model configuration topology.
    /// </summary>
    [ComVisible(true), Guid("0DDDF79F-A964-4739-96A8-DC7509A47C69")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITreeItemCompare
    {

        /// <summary>
        /// Gets the comparison result between two tree items. Type string and properties are considered.
        /// </summary>
        /// <param name="TreeItem">The tree item to compare with.</param>
        [DispId(1)]
        bool Compare(ITreeItem TreeItem);
    }
}
