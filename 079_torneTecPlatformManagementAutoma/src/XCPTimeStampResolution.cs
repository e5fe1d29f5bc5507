using System.Runtime.InteropServices;
using System.ComponentModel;
using torneTec.Common.PropertyGrid;

namespace torneTec.PlatformManagement.Automation
{
    #region XCPTimeStampResolution

    /// <summary>
    /// The resolution of the timestamp expressed as a multiple of the SI unit seconds.
    /// </summary>
    [ComVisible(true)]
    [Description("Enumeration for XCP timestap resolution")]
    public enum XCPTimeStampResolution
    {
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-9 s<br></br>
        /// <b>Datatype Description: </b> Integer 0
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_1_NS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_1NS = 0,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-8 s<br></br>
        /// <b>Datatype Description: </b> Integer 1
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_10_NS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_10NS = 1,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-7 s<br></br>
        /// <b>Datatype Description: </b> Integer 2
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_100_NS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_100NS = 2,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-6 s<br></br>
        /// <b>Datatype Description: </b> Integer 3
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_1_US", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_1US = 3,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-5 s<br></br>
        /// <b>Datatype Description: </b> Integer 4
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_10_US", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_10US = 4,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-4 s<br></br>
        /// <b>Datatype Description: </b> Integer 5
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_100_US", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_100US = 5,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-3 s<br></br>
        /// <b>Datatype Description: </b> Integer 6
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_1_MS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_1MS = 6,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-2 s<br></br>
        /// <b>Datatype Description: </b> Integer 7
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_10_MS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_10MS = 7,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-1 s<br></br>
        /// <b>Datatype Description: </b> Integer 8
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_100_MS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_100MS = 8,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E0 s<br></br>
        /// <b>Datatype Description: </b> Integer 9
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_1_S", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_1S = 9,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-12 s<br></br>
        /// <b>Datatype Description: </b> Integer 10
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_1_PS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_1PS = 10,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-11 s<br></br>
        /// <b>Datatype Description: </b> Integer 11
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_10_PS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_10PS = 11,
        /// <summary>
        /// <b>Description: </b> Timestamp resolution is 10E-10 s<br></br>
        /// <b>Datatype Description: </b> Integer 12
        /// </summary>
        [LocalizableEnumDescription("IDS_ENUM_XCP_TIMESTAMP_RESOLUTION_UNIT_100_PS", "torneTec.PlatformManagement.Automation.BaseTypes.Resources.EnumResources", "torneTec.InterfaceDefinitions.PlatformManagement.Automation")]
        UNIT_100PS = 12
    }
    #endregion
}
