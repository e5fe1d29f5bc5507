using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// XCP on USB platform
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonUSBPlatform", ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(false)]
    [BaseInterfaces(new string[] { "IPmBasePlatform" 
                                 , "IPmVariableDescriptionSupportingPlatform" 
                                 , "IPmCalibrationPlatform" 
                                 , "IPmMeasurementPlatform" 
                                 , "IPmMemorySegmentSupportingPlatform" 
                                 , "IPmImageSupportingPlatform" 
                                 , "IPmHotPlugPlatform" 
                                 , "IPmXCPMethodsInternal" 
                                 , "IPmXCPECUInformationInternal" 
    })]
    public interface IPmXCPonUSBPlatformInternal
    {
        /// <summary>
        /// Selection of the USB device to be used for the XCP on USB communication.
        /// </summary>
        IPmXCPonUSBDeviceSelection ECUSelection { [Description("")] get; }
        
        /// <summary>
        /// XCP on USB settings
        /// </summary>
        IPmXCPonUSBSettings XCPonUSBSettings { [Description("")] get; }
        
        /// <summary>
        /// XCP settings
        /// </summary>
        IPmXCPSettings XCPSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonUSB transport layer related settings
        /// </summary>
        IPmXCPonUSBTransportLayerSettings XCPonUSBTransportLayerSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonUSB general settings
        /// </summary>
        IPmXCPonUSBGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
