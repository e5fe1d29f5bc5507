/*
 * LIN bus settings reached from IPmLINMonitoringPlatform.LINSettings. The protocol version and
 * baud rate can be read and written directly. Checksum handling is exposed as a per-frame list.
 */
namespace torneTec.PlatformManagement.Automation
{
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.PlatformManagement.Automation.Internal;

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINSettings
    {
        [MethodOrigin(typeof(IPmLINSettingsInternal))]
        LINProtocolVersion ProtocolVersion
        {
            [Description("")]
            get;
            set;
        }

        [MethodOrigin(typeof(IPmLINSettingsInternal))]
        int BaudRate
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// This property is read-only. Clients change checksum types through the ChecksumType
        /// setter on each entry of the returned list, not by assigning a new list.
        /// </summary>
        [MethodOrigin(typeof(IPmLINSettingsInternal))]
        IPmLINChecksumConfiguration ChecksumCalculation
        {
            [Description("")]
            get;
        }

    }
}
