/*
 * Declares LIN bus settings under the public name IPmLINSettings. Protocol version and baud rate
 * are read-write values, while checksum calculation is a nested object that can be read but not
 * replaced.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclarationAttribute("torneTec.PlatformManagement.Automation", "IPmLINSettings", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmLINSettingsInternal
    {
        LINProtocolVersion ProtocolVersion
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Plain int with no range enforced by this declaration.
        /// </summary>
        int BaudRate
        {
            [Description("")]
            get;
            set;
        }

        /// <summary>
        /// Has no setter, so checksum options are reached through the returned
        /// IPmLINChecksumConfiguration object.
        /// </summary>
        IPmLINChecksumConfiguration ChecksumCalculation
        {
            [Description("")]
            get;
        }
    }
}
