namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for the paste special operation
    /// </summary>
    public enum PasteSpecialOperation
    {
        /// <summary>
        /// No operation applied
        /// </summary>
        PasteSpecialOperationNone = -4142,

        /// <summary>
        /// Operation add values
        /// </summary>
        PasteSpecialOperationAdd = 2,

        /// <summary>
        /// Operation subtract values
        /// </summary>
        PasteSpecialOperationSubtract = 3,

        /// <summary>
        /// Operation multiply values
        /// </summary>
        PasteSpecialOperationMultiply = 4,

        /// <summary>
        /// Operation divide values
        /// </summary>
        PasteSpecialOperationDivide = 5
    }
}
