/*
 * Declares advanced XCP options, reached through IPmXCPSettings.Advanced. Byte order, the two size
 * limits and several switches are read-write, and the driver version is read-only. Time stamps,
 * optional commands, timeouts and communication modes are get-only sub-objects that are edited
 * through their own properties. Protocol layer logging reuses
 * IPmCalibrationPlatformProtocolLogging rather than an XCP-specific type.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmXCPSettingsAdvanced", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSettingsAdvancedInternal
    {
        ByteOrder ServiceByteOrder
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Get-only, so the version is reported by the implementation and cannot be set here.
        /// </summary>
        string XCPDriverVersion
        {
            [Description("")]
            get;
        }

        bool ReadXCPSettingsFromECU
        {
            [Description("")]
            get;
            set;
        }

        bool CyclicStatusDetection
        {
            [Description("")]
            get;
            set;
        }

        IPmXCPTimeStampSettings TimeStampSettings
        {
            [Description("")]
            get;
        }

        bool PID_OFF
        {
            [Description("")]
            get;
            set;
        }

        bool SplitArrayIntoBaseTypes
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// MAX_DTO and MAX_CTO are plain ints with no bounds in this declaration.
        /// </summary>
        int MAX_DTO
        {
            [Description("")]
            get;
            set;
        }

        int MAX_CTO
        {
            [Description("")]
            get;
            set;
        }

        IPmCalibrationPlatformProtocolLogging ProtocolLayerLogging
        {
            [Description("")]
            get;
        }

        IPmXCPOptionalCommands OptionalCommands
        {
            [Description("")]
            get;
        }

        IPmXCPTimeoutSettings TimeoutSettings
        {
            [Description("")]
            get;
        }

        IPmXCPCommunicationModes CommunicationModes
        {
            [Description("")]
            get;
        }
    }
}
