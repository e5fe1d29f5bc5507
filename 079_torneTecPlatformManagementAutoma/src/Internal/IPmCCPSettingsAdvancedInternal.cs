/*
 * Holds advanced CCP settings: timeout and page concept objects, the service byte order, four
 * switches and protocol layer logging.
 */
using torneTec.Common.Types.InterfaceGenerator;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace torneTec.PlatformManagement.Automation.Internal
{
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmCCPSettingsAdvanced", ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPmCCPSettingsAdvancedInternal
    {
        /// <summary>
        /// Timeouts, page concept and logging are read-only references, so callers change them
        /// through the setters on the returned objects.
        /// </summary>
        IPmCCPTimeoutSettings TimeoutSettings { [Description("")] get; }
        IPmCCPPageConcept PageConcept { [Description("")] get; }
        ByteOrder ServiceByteOrder { [Description("")] get; set; }
        bool ReadCCPSettingsFromECU { [Description("")] get; set; }
        bool CyclicStatusDetection { [Description("")] get; set; }
        bool OverloadIndication { [Description("")] get; set; }
        bool SplitArrayIntoBaseTypes { [Description("")] get; set; }
        IPmCalibrationPlatformProtocolLogging ProtocolLayerLogging { [Description("")] get; }
    }
}
