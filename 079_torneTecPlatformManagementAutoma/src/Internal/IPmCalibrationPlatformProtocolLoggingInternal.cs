/*
 * Configures protocol layer logging: a directory for log files, a maximum file size and separate
 * enum settings for configuration and communication logging.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCalibrationPlatformProtocolLogging", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCalibrationPlatformProtocolLoggingInternal
    {
        string LogFilesDirectoryName { [Description("")] get; set; }
        /// <summary>
        /// MaximumFileSize is a plain int, and no unit is stated here.
        /// </summary>
        int MaximumFileSize { [Description("")] get; set; }
        ProtocolConfigurationLogging Configuration { [Description("")] get; set; }
        ProtocolCommunicationLogging Communication { [Description("")] get; set; }
    }
}
