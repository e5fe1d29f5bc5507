/*
 * Declares a read-only pairing of a LIN channel with its offline configuration. The attribute ties
 * it to the public name IPmLINSelectedChannel and the InterfaceIsIDispatch COM type.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmLINSelectedChannel", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINSelectedChannelInternal
    {
        /// <summary>
        /// Has no setter, so callers can read the configuration object but cannot replace it
        /// through this interface.
        /// </summary>
        IPmLINOfflineConfiguration OfflineConfiguration
        {
            [Description("")]
            get;
        }

        IPmLINChannel Channel
        {
            [Description("")]
            get;
        }
    }
}
