using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region PlatformType

    /// <summary>
    /// Possible values of <see cref="ISCRoutingData.PlatformType"/>.
    /// </summary>
    /// <remarks>
    /// <b id="Calibration">Calibration: </b>Logging of configuration changes. <see cref="ProtocolConfigurationLogging"/> and <see cref="TransportLayerConfigurationLogging"/> are available.
    /// <br></br>
    /// <b id="Logging">Logging: </b>Logging of communication. <see cref="ProtocolCommunicationLogging"/> and <see cref="TransportLayerCommunicationLogging"/> are available.
    /// <br></br>  
    /// <b id="NoFeatures">No Features: </b>The platform type provides no further features such as logging.
    /// </remarks>
    [ComVisible(true)]
    [Description("Enumeration for platform type")]
    public enum PlatformType
    {
        /// <summary>
        /// <b><a href="#MABX">CAN output in MABX format.</a></b>
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_MABX", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        MABX,
        /// <summary>
        /// <b><a href="#NoFeatures">CAN output in DATA format.</a></b>
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_CAN_DATA_OUTPUT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CANDataOutput,
        /// <summary>
        /// <b><a href="#Logging">Generic measurement equipment.</a></b> Logging via Desktop 6.2 or higher. 
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_GME", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        GME,
        /// <summary>
        /// <b><a href="#NoFeatures">DS1005.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS1005", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS1005,
        /// <summary>
        /// <b><a href="#Logging">XCP on CAN.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_XCP_ON_CAN", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        XCPonCAN,
        /// <summary>
        /// <b><a href="#Logging">XCP on USB.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_XCP_ON_USB", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        XCPonUSB,
        /// <summary>
        /// <b><a href="#NoFeatures">CCP.</a></b> No further features are supported.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_CCP", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CCP,
        /// <summary>
        /// <b><a href="#Logging">GSI.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_GSI", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        GSI,
        /// <summary>
        /// <b><a href="#NoFeatures">RapidPro.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_RAPID_PRO", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        RapidPro,
        /// <summary>
        /// <b><a href="#NoFeatures">RapidPro I/O</a></b>
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_RAPID_PRO_IO", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        RapidProIO,
        /// <summary>
        /// <b><a href="#Logging">CAN Monitoring.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_CAN_MONITORING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CANMonitoring,
        /// <summary>
        /// <b><a href="#Logging">Ipetronik SIM.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_IPETRONIK_SIM", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        IpetronikSIM,
        /// <summary>
        /// <b><a href="#Logging">IMC CANSAS.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_IMC_CANSAS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        IMCCansas,
        /// <summary>
        /// <b><a href="#Logging">CSM Scan-Mess.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_CSM_SCAN_MESS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CSMScanMess,
        /// <summary>
        /// <b><a href="#NoFeatures">Diagnostic.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DIAGNOSTIC", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        Diagnostic,
        /// <summary>
        /// <b><a href="#NoFeatures">DS1103.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS1103", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS1103,
        /// <summary>
        /// <b><a href="#NoFeatures">DS1104.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS1104", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS1104,
        /// <summary>
        /// <b><a href="#NoFeatures">DS1006.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS1006", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS1006,
        /// <summary>
        /// <b><a href="#NoFeatures">Multi-Processor.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_MULTI_PROCESSOR", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        MultiProcessor,
        /// <summary>
        /// <b><a href="#Logging">LIN Monitoring.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_LIN_MONITORING", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        LINMonitoring,
        /// <summary>
        /// <b><a href="#Logging">XCP on Ethernet.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_XCP_ON_ETHERNET", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        XCPonEthernet,
        /// <summary>
        /// <b><a href="#Logging">XCP on FlexRay.</a></b> Logging via Desktop 6.2 or higher.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_XCP_ON_FLEXRAY", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        XCPonFlexRay,
        /// <summary>
        /// <b><a href="#NoFeatures">DS2510.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS2510", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS2510,
        /// <summary>
        /// <b><a href="#NoFeatures">DS6001.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS6001", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS6001,
        /// <summary>
        /// <b><a href="#NoFeatures">DS1005-based Prototype.</a></b> No further features are supported by default. In case of an additionally installed board support package, the corresponding documentation gives more information about the available features.
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_PLATFORM_TYPE_DS1005Prototype", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        DS1005Prototype
    }
    #endregion
}
