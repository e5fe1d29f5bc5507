using System.ComponentModel;
using System.Runtime.InteropServices;
using torneTec.Common.Types.InterfaceGenerator;
using CmnDSGlobalTypes;

namespace torneTec.PlatformManagement.Automation.Internal
{
    /// <summary>
    /// XCP on Ethernet platform
    /// </summary>
    [Description("")]
    [InterfaceDeclaration("torneTec.PlatformManagement.Automation", "IPmXCPonEthernetPlatform", ComInterfaceType.InterfaceIsIDispatch)]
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
    public interface IPmXCPonEthernetPlatformInternal
    {
        /// <summary>
        /// Selection of the network adapter to be used for the XCP on Ethernet communication
        /// </summary>
        IPmNetworkAdapterSelection NetworkAdapterSelection { [Description("")] get; }
        
        /// <summary>
        /// Ethernet connection settings
        /// </summary>
        IPmEthernetSettings EthernetSettings { [Description("")] get; }
        
        /// <summary>
        /// XCP on Ethernet settings
        /// </summary>
        IPmXCPonEthernetSettings XCPonEthernetSettings { [Description("")] get; }
        
        /// <summary>
        /// XCP settings
        /// </summary>
        IPmXCPSettings XCPSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonEthernet transport layer related settings
        /// </summary>
        IPmXCPonEthernetTransportLayerSettings XCPonEthernetTransportLayerSettings { [Description("")] get; }
        
        /// <summary>
        /// XCPonEthernet general settings
        /// </summary>
        IPmXCPonEthernetGeneralSettings GeneralSettings { [Description("")] get; }
    }
}
