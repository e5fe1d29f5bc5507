using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// CAN settings related to the XCP on CAN protocol.
    /// This interface provides properties to configure CAN-specific settings required for XCP communication over a CAN bus.
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonCANSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPonCANSettingsInternal
    {
        /// <summary>
        /// The master identifier of the XCP on CAN protocol
        /// </summary>
        IPmCANIdentifier MasterIdentifier { [Description("")] get; }

        /// <summary>
        /// The slave identifier of the XCP on CAN protocol
        /// </summary>
        IPmCANIdentifier SlaveIdentifier { [Description("")] get; }

        /// <summary>
        /// If the parameter is TRUE each command packet for the DAQ memory allocation sets a new CAN identifier for DAQ lists within the associated range.
        /// </summary>
        bool SetDAQIdentifier { [Description("")] get; set; }

        /// <summary>
        /// If the parameter is TRUE, the maximum DLC (Data Length Code) for all CAN packets is determined by the XCP on CAN protocol.
        /// </summary>
        bool MAX_DLC_REQUIRED { [Description("")] get; set; }
    }
}
