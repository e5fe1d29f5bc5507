namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    /// <summary>
    /// Enum for the different types of topology tables
    /// </summary>
    public enum TopologyTableType
    {
        /// <summary>
        /// Type for Table_IORouting
        /// </summary>
        IORouting,

        /// <summary>
        /// Type for Table_BoardSummary
        /// </summary>
        BoardSummary,

        /// <summary>
        /// Type for Table_SingleUnitWiringInfo
        /// </summary>
        SingleUnitWiringInfo,

        /// <summary>
        /// Type for Table_RackSystemWiringInfo
        /// </summary>
        RackSystemWiringInfo,

        /// <summary>
        /// Type for Table_DeviceTopology
        /// </summary>
        DeviceTopology,

        /// <summary>
        /// Type for Table_ModelTopology
        /// </summary>
        ModelTopology,

        /// <summary>
        /// Type for Table_HardwareResourceTable
        /// </summary>
        HardwareResourceTable,

        /// <summary>
        /// Type for Table_ExternalWiring
        /// </summary>
        ExternalWiring,

        /// <summary>
        /// No type for a topology table
        /// </summary>
        None
    }
}
