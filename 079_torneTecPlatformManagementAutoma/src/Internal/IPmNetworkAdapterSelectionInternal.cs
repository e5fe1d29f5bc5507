/*
 * Declares network adapter selection with optional local port binding. The adapter list and the
 * selected adapter are get-only, while BindToLocalPort and LocalPort are read-write.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmNetworkAdapterSelection", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmNetworkAdapterSelectionInternal
    {
        IPmNetworkAdapters AvailableNetworkAdapters
        {
            [Description("")]
            get;
        }

        IPmNetworkAdapter SelectedNetworkAdapter
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// The declaration does not link this flag to LocalPort, so a port value can be set while
        /// this flag is false.
        /// </summary>
        bool BindToLocalPort
        {
            [Description("")]
            get;
            set;
        }

        int LocalPort
        {
            [Description("")]
            get;
            set;
        }
    }
}
