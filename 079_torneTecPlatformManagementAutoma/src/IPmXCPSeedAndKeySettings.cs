namespace torneTec.PlatformManagement.Automation
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using torneTec.Common.Types.InterfaceGenerator;
    using torneTec.PlatformManagement.Automation.Internal;

    /// <summary>
    /// This interface provides access to settings  related to the seed and key algorithmus.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IPmXCPSeedAndKeySettings
    {
        /// <summary>
        /// This property specifies the path to the DLL file which is used for seed and key generation.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSeedAndKeySettingsInternal))]
        string SeedAndKeyDLLFullPath { [Description("")] get; set; }

    }
}
