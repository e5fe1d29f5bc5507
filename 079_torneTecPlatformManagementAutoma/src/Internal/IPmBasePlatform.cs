/*
 * Declares the common platform contract: read-only name, display name, connection state,
 * capabilities and type, plus Connect and Disconnect calls.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Hidden from COM and declared IUnknown-based; other declarations here list it by name as a
    /// base.
    /// </summary>
    [ComVisible(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("IPmBasePlatform Interface")]
    public interface IPmBasePlatform
    {
        string Name { [Description("")] get; }
        string DisplayName { [Description("")] get; }
        ConnectionState ConnectionState { [Description("")] get; }
        Capabilities Capabilities { [Description("")] get; }
        PlatformType Type { [Description("")] get; }
        [Description("")]
        void Connect();
        [Description("")]
        void Disconnect();
    }
}
