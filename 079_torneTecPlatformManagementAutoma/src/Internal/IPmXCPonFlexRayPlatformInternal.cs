using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// XCP on FlexRay platform
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonFlexRayPlatform", ComInterfaceType.InterfaceIsIDispatch)]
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
    public interface IPmXCPonFlexRayPlatformInternal
    {
        /// <summary>
        /// Selection of the FlexRay interface to be used for the XCP on FlexRay communication
        /// </summary>
        IPmFlexRayInterfaceSelection InterfaceSelection { [Description("")] get; }
        
        /// <summary>
        /// FlexRay connection settings
        /// </summary>
        IPmFlexRaySettings FlexRaySettings { [Description("")] get; }
        
        /// <summary>
        /// XCP on FlexRay settings
        /// </summary>
        IPmXCPonFlexRaySettings XCPonFlexRaySettings { [Description("")] get; }
        
        /// <summary>
        /// XCP settings
        /// </summary>
        IPmXCPSettings XCPSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonFlexRay transport layer related settings
        /// </summary>
        IPmXCPonFlexRayTransportLayerSettings XCPonFlexRayTransportLayerSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonFlexRay general settings
        /// </summary>
        IPmXCPonFlexRayGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
