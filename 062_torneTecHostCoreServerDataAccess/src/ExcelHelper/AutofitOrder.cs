namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for autofit the width or height
    /// </summary>
    public enum AutofitOrder
    {
        /// <summary>
        /// Value for autofit the column width
        /// </summary>
        Column = 0,

        /// <summary>
        /// Value for autofit the row height
        /// </summary>
        Row = 1,
        /// <summary>
        /// Name under which the helper asks for the column width
        /// </summary>
        Columns = Column
    }
}
