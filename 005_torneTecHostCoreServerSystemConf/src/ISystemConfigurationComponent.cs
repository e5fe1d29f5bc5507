using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using torneTec.HostCoreServer.DataStoring;

namespace torneTec.HostCoreServer.SystemConfiguration
{
    /// <summary>
    /// The component states, which are implemented.
    /// </summary>
    public enum ItemState
    {
        /// <summary> Default - resides there since the beginning. This information can be used, e.g., to determine whether an item has been deleted, by testing if any transient subitem still remains. </summary>
        Persistent = 0,

        /// <summary> Item is transient. </summary>
        Transient = 1,

        // The name the configuration desk's property layer (022) reads.
        StdResolveError = 2,

        // The name the legacy tree objects (075) give the default state.
        None = Persistent
    }

    /// <summary>
    /// Describes an interface for system configuration components.
    /// </summary>
    [ComVisible(true), Guid("3FEB3934-0D13-4d86-A706-EFC71A1E6E69")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISystemConfigurationComponent
    {
        /// <summary>
        /// Gets the name of the component.
        /// </summary>
        string Name
        {
            // Name is the only member without a DispId.
            get;
        }

        /// <summary>
        /// Gets the base items of the component, which are the hardwareblock or topology elements depending on the component.
        /// </summary>
        [DispId(1)]
        IList TreeRoots
        {
            // TreeRoots is a non-generic IList whose items are hardware blocks or topology
            // elements, depending on the component.
            get;
        }

        /// <summary>
        /// Gets the compatibility states between the componet and the passed hw/model trees.
        /// </summary>
        /// <param name="treeRoots">Tree items of any device class derived from ITreeItem including the sub items</param>
        /// <returns>Compatibility state</returns>
        /// <remarks>
        /// Changes of IModProperty fields do matter in case they regard the def file (some/all - currently for DS1103PORST it should have no influence)
        /// </remarks>
        [DispId(2)]
        bool CheckCompatibility(System.Collections.IList treeRoots, IComparisonManager manager);
    }
}
