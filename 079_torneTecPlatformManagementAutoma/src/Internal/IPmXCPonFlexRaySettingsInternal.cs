using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// Settings specific to the XCP on FlexRay protocol.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRaySettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonFlexRaySettingsInternal
    {
        /// <summary>
        /// The currently selected cluster identifier for XCP communication over FlexRay.
        /// </summary>
        string SelectedClusterIdentifier { [Description("")] get; }

        /// <summary>
        /// The currently selected FlexRay master controller node for XCP communication.
        /// </summary>
        string SelectedMasterControllerNode { [Description("")] get; }

        /// <summary>
        /// The initial CMD (Command) buffer configuration used in the XCP on FlexRay communication.
        /// </summary>
        IPmXCPonFlexRayInitialCMDBuffer InitialCMDBuffer { [Description("")] get; }

        /// <summary>
        /// The initial RES_ERR (Response/Error) buffer configuration used for XCP on FlexRay communication.
        /// </summary>
        IPmXCPonFlexRayInitialRES_ERRBuffer InitialRES_ERRBuffer { [Description("")] get; }

        /// <summary>
        /// Specifies the timeout for sending XCP Commands.
        /// </summary>
        int T1_FLX { [Description("")] get; set; }

        /// <summary>
        /// Additional Offset for the FlexRay buffers
        /// </summary>
        int NAX { [Description("")] get; set; }

        /// <summary>
        /// Specifies the mode of the header in FlexRay communication for XCP packets.
        /// </summary>
        FlexRayHeaderType HeaderType { [Description("")] get; set; }

        /// <summary>
        /// Alignment of the packet in the FlexRay data area
        /// </summary>
        FlexRayPacketAlignment PacketAlignment { [Description("")] get; set; }

        /// <summary>
        /// A collection that holds all conigured pool buffers bfor the XCP on FlexRay communication.
        /// (pool buffers are used for microcontroller to microcontroller communication)
        /// </summary>
        IPmXCPonFlexRayPoolBuffers PoolBuffers { [Description("")] get; }
    }
}
