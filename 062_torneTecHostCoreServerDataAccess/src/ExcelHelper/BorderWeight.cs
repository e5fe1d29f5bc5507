namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for the border weight
    /// </summary>
    public enum BorderWeight
    {
        /// <summary>
        /// Value for medium border
        /// </summary>
        Medium = -4138,

        /// <summary>
        /// Value for hairline border
        /// </summary>
        Hairline = 1,

        /// <summary>
        /// Value for thin border
        /// </summary>
        Thin = 2,

        /// <summary>
        /// Value for thick border
        /// </summary>
        Thick = 4
    }
}
