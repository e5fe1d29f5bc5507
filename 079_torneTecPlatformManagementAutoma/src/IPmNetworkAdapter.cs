/*
 * Represents one network adapter to COM scripts with read-only Description and IPAddress strings
 * and a Select call.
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
    /// Interface providing scripting access to a network adapter
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPmNetworkAdapter
    {
        [Description(""), MethodOrigin(typeof(IPmNetworkAdapterInternal))]
        void Select();

        [MethodOrigin(typeof(IPmNetworkAdapterInternal))]
        string Description
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// The address is a plain string, not a parsed address type, so scripts compare or show it
        /// as text.
        /// </summary>
        [MethodOrigin(typeof(IPmNetworkAdapterInternal))]
        string IPAddress
        {
            [Description("")]
            get;
        }
    }
}
