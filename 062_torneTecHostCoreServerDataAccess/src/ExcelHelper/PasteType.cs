namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// Enum for the values for the paste type
    /// </summary>
    public enum PasteType
    {
        /// <summary>
        /// Paste the values <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteValues = -4163,

        /// <summary>
        /// Copy comments of the cell <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteComments = -4144,

        /// <summary>
        /// Copy formula of the cell <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteFormulas = -4123,

        /// <summary>
        /// Copy the formatting (cell content format) to other cell <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteFormats = -4122,

        /// <summary>
        /// Copy all attributes of the cell <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteAll = -4104,

        /// <summary>
        /// Copy all attributes of the cell, but without any border <para/>
        /// (see <see href="https://learn.microsoft.com/en-us/dotnet/api/microsoft.office.interop.excel.range.pastespecial#microsoft-office-interop-excel-range-pastespecial(microsoft-office-interop-excel-xlpastetype-microsoft-office-interop-excel-xlpastespecialoperation-system-object-system-object-system-object)">Paste method in .NET</see> and <see href="https://learn.microsoft.com/en-us/office/vba/api/excel.xlpastespecialoperation">VBA</see>)
        /// </summary>
        PasteAllExceptBorders = 7
    }
}
