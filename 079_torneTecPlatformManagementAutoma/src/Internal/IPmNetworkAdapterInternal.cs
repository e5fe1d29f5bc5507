/*
 * Declares one network adapter entry with a read-only description and IP address, plus Select,
 * which acts on this entry. Entries come from IPmNetworkAdapters, and
 * IPmNetworkAdapterSelection.SelectedNetworkAdapter exposes a selected adapter of this type.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmNetworkAdapter", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmNetworkAdapterInternal
    {
        string Description
        {
            [Description("")]
            get;
        }

        /// <summary>
        /// Plain string, and no address format is enforced by the type.
        /// </summary>
        string IPAddress
        {
            [Description("")]
            get;
        }

        [Description("")]
        void Select();
    }
}
