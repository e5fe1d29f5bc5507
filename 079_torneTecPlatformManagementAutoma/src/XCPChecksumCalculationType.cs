using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;


namespace torneTec.PlatformManagement.Automation
{
    #region XCPChecksumCalculationType

    /// <summary>
    /// The checksum type.
    /// </summary>
    /// <remarks>
    /// According to the XCP standard the following values for checksum type are available:<br></br>
    /// ADD8, ADD16, ADD32, ADD64, CRC16 and CRC16CITT. 
    /// <br></br><br></br>
    /// In addition the user can specify his own checksum code in a dll and supply the address of ine checksum 
    /// calculator.<br></br>
    /// The checksum type is controlled by yout using the Properties dialog of your XCP protocol layer.
    /// </remarks>
    [ComVisible(true)]
    [Description("Enumeration for XCP checksum type")]
    public enum XCPChecksumCalculationType
    {
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD8<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_11", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_11 = 1,
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD16<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_12", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_12 = 2,
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD32<br></br>
        /// <b>Datatype Description: </b> Integer 3
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_14", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_14 = 3,
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD22<br></br>
        /// <b>Datatype Description: </b> Integer 4
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_22", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_22 = 4,
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD24<br></br>
        /// <b>Datatype Description: </b> Integer 5
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_24", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_24 = 5,
        /// <summary>
        /// <b>Description: </b> Checksum type is ADD44<br></br>
        /// <b>Datatype Description: </b> Integer 6
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ADD_44", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ADD_44 = 6,
        /// <summary>
        /// <b>Description: </b> Checksum type is CRC16<br></br>
        /// <b>Datatype Description: </b> Integer 7
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_CRC_16", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_16 = 7,
        /// <summary>
        /// <b>Description: </b> Checksum type is CRC16CITT<br></br>
        /// <b>Datatype Description: </b> Integer 8
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_CRC_16_CITT", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_16_CITT = 8,
        /// <summary>
        /// <b>Description: </b> Checksum type is CRC32<br></br>
        /// <b>Datatype Description: </b> Integer 9
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_CRC_32", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        CRC_32 = 9,
        /// <summary>
        /// <b>Description: </b> Checksum type is USER_DEFINED<br></br>
        /// <b>Datatype Description: </b> Integer 10
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_USER_DEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UserDefined = 10,
        /// <summary>
        /// <b>Description: </b> Checksum type is ECU_DEFINED<br></br>
        /// <b>Datatype Description: </b> Integer 11
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_CHECKSUM_TYPE_ECU_DEFINED", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        ECUdefined = 11
    }
    #endregion
}
