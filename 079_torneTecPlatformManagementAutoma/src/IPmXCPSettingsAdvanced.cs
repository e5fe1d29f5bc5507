/*
 * Publishes the advanced XCP settings to COM scripting clients through IDispatch, so members are
 * resolved by name at call time and renaming one breaks scripts that use it. The interface mixes
 * plain values that a client can read and write, such as ServiceByteOrder and the boolean
 * switches, with read-only properties that return nested settings objects for time stamps,
 * logging, optional commands, timeouts and communication modes. Every member is attributed with
 * IPmXCPSettingsAdvancedInternal as its origin.
 */
using torneTec.Common.Types.InterfaceGenerator;
using torneTec.PlatformManagement.Automation.Internal;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmXCPSettingsAdvanced
    {
        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        ByteOrder ServiceByteOrder
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// XCPDriverVersion has no setter, so clients can only read the version string.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        string XCPDriverVersion
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        bool ReadXCPSettingsFromECU
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        bool CyclicStatusDetection
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// TimeStampSettings returns an object rather than a value, so a script changes time stamp
        /// options through that object's own read-write members.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        IPmXCPTimeStampSettings TimeStampSettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        bool PID_OFF
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        bool SplitArrayIntoBaseTypes
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// MAX_DTO and MAX_CTO are plain int values, and this interface states no range for them,
        /// so any limit on accepted values comes from the implementing class.
        /// </summary>
        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        int MAX_DTO
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        int MAX_CTO
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        IPmCalibrationPlatformProtocolLogging ProtocolLayerLogging
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        IPmXCPOptionalCommands OptionalCommands
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        IPmXCPTimeoutSettings TimeoutSettings
        {
            [Description("")]
            get;
        }

        [MethodOrigin(typeof(IPmXCPSettingsAdvancedInternal))]
        IPmXCPCommunicationModes CommunicationModes
        {
            [Description("")]
            get;
        }
    }
}
