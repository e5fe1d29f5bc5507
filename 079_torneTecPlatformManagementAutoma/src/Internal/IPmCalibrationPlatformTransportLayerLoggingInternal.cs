/*
 * Configures transport layer logging with the same four members as protocol logging, but with
 * transport layer enum types for the last two.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCalibrationPlatformTransportLayerLogging", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCalibrationPlatformTransportLayerLoggingInternal
    {
        string LogFilesDirectoryName { [Description("")] get; set; }
        int MaximumFileSize { [Description("")] get; set; }
        TransportLayerConfigurationLogging Configuration { [Description("")] get; set; }
        TransportLayerCommunicationLogging Communication { [Description("")] get; set; }
    }
}
