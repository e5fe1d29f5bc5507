using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Generated as IPmFlexRaySettings for a FlexRay platform's bus configuration.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmFlexRaySettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmFlexRaySettingsInternal
    {
        /// <summary>
        /// Writable alongside the external file path, so the configuration can be chosen either
        /// way.
        /// </summary>
        FlexRayControllerConfiguration ControllerConfiguration
        {
            [Description("")]
            get;
            set;
        } // end of Property ControllerConfiguration

        /// <summary>
        /// Read-only because the path is derived from the A2L reference rather than set by the
        /// caller.
        /// </summary>
        string FibexFileReferencedByA2LFullPath
        {
            [Description("")]
            get;
        } // end of ReadOnly Property FibexFileReferencedByA2LFullPath

        /// <summary>
        /// A settable path to an external configuration file.
        /// </summary>
        string ExternalConfigurationFileFullPath
        {
            [Description("")]
            get;
            set;
        } // end of Property ExternalConfigurationFileFullPath

        IPmFlexRayCommunicationControllerSettings CommunicationControllerSettings
        {
            [Description("")]
            get;
        } // end of ReadOnly Property CommunicationControllerSettings

        /// <summary>
        /// Read-only access to the XCP-on-FlexRay key slot usage.
        /// </summary>
        IPmXCPonFlexRayKeySlotUsage KeySlot
        {
            [Description("")]
            get;
        } // end of ReadOnly Property KeySlot

    } // end of interface IPmFlexRaySettingsInternal
}
