/*
 * Gives COM scripts the host PC's network adapter choice: the available adapters as a collection,
 * the selected adapter, and whether and on which local port to bind. SelectedNetworkAdapter has no
 * setter; the selecting member on offer is Select on an individual adapter.
 */
using torneTec.Common.Metadata;
using System.ComponentModel;
using System.Runtime.InteropServices;

using torneTec.Common.Metadata;
using torneTec.Common.Types.InterfaceGenerator;

using torneTec.PlatformManagement.Automation.Internal;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Interface providing scripting access to the network adapter selection and configuration options of a host PC platform
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmNetworkAdapterSelection
    {
        [MethodOrigin(typeof(IPmNetworkAdapterSelectionInternal))]
        IPmNetworkAdapters AvailableNetworkAdapters
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmNetworkAdapterSelectionInternal))]
        IPmNetworkAdapter SelectedNetworkAdapter
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmNetworkAdapterSelectionInternal))]
        bool BindToLocalPort
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// LocalPort pairs with BindToLocalPort. Its int type sets no limit on the value that can
        /// be assigned.
        /// </summary>
        [MethodOrigin(typeof(IPmNetworkAdapterSelectionInternal))]
        int LocalPort
        {
            [Description("")]
            get;
            set;
        }
    }
}
