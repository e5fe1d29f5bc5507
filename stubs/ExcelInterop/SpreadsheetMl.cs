// Stand-in for Excel's workbook files: the Excel stand-in saves and opens workbooks as SpreadsheetML 2003
// (XML Spreadsheet) files holding the sheets, the cell values and the merged areas.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    internal static class SpreadsheetMl
    {
        private static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fff";

        internal static void Write(Workbook workbook, string path)
        {
            var root = new XElement(Ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", Ss));
            foreach (Worksheet sheet in workbook.Sheets.list)
            {
                var table = new XElement(Ss + "Table");
                // Only values and merged areas are saved; alignment, fill, borders, column widths
                // and row heights are lost, though Excel's XML Spreadsheet keeps them in Styles
                // and Column elements.
                foreach (var row in sheet.cells.Where(c => c.Value.Value != null || sheet.merges.Any(m => m[0] == c.Key.Row && m[1] == c.Key.Column))
                                               .GroupBy(c => c.Key.Row).OrderBy(g => g.Key))
                {
                    var rowElement = new XElement(Ss + "Row", new XAttribute(Ss + "Index", row.Key));
                    foreach (var cell in row.OrderBy(c => c.Key.Column))
                    {
                        var cellElement = new XElement(Ss + "Cell", new XAttribute(Ss + "Index", cell.Key.Column));
                        int[] merge = sheet.merges.Find(m => m[0] == cell.Key.Row && m[1] == cell.Key.Column);
                        if (merge != null && merge[3] > merge[1]) cellElement.Add(new XAttribute(Ss + "MergeAcross", merge[3] - merge[1]));
                        if (merge != null && merge[2] > merge[0]) cellElement.Add(new XAttribute(Ss + "MergeDown", merge[2] - merge[0]));
                        object value = cell.Value.Value;
                        if (value != null)
                        {
                            string type = value is double ? "Number" : value is bool ? "Boolean" : value is DateTime ? "DateTime" : "String";
                            string text = value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : value is bool b ? (b ? "1" : "0")
                                : value is DateTime t ? t.ToString(DateFormat, CultureInfo.InvariantCulture) : value.ToString();
                            cellElement.Add(new XElement(Ss + "Data", new XAttribute(Ss + "Type", type), text));
                        }
                        rowElement.Add(cellElement);
                    }
                    table.Add(rowElement);
                }
                root.Add(new XElement(Ss + "Worksheet", new XAttribute(Ss + "Name", sheet.Name), table));
            }
            new XDocument(new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""), root).Save(path);
        }

        internal static void Read(Workbook workbook, string path)
        {
            XElement root = XDocument.Load(path).Root;
            if (root == null || root.Name != Ss + "Workbook")
            {
                throw new System.Runtime.InteropServices.COMException(string.Format("The file format or file extension of '{0}' is not valid.", path), unchecked((int)0x800A03EC));
            }
            foreach (XElement sheetElement in root.Elements(Ss + "Worksheet"))
            {
                Worksheet sheet = workbook.AddSheet((string)sheetElement.Attribute(Ss + "Name"));
                int row = 0;
                foreach (XElement rowElement in sheetElement.Elements(Ss + "Table").Elements(Ss + "Row"))
                {
                    row = (int?)rowElement.Attribute(Ss + "Index") ?? row + 1;
                    int column = 0;
                    foreach (XElement cellElement in rowElement.Elements(Ss + "Cell"))
                    {
                        column = (int?)cellElement.Attribute(Ss + "Index") ?? column + 1;
                        Cell cell = sheet.GetOrAdd(row, column);
                        XElement data = cellElement.Element(Ss + "Data");
                        if (data != null)
                        {
                            string type = (string)data.Attribute(Ss + "Type");
                            // An ss:Formula attribute is not read, so a formula cell keeps only
                            // its stored Data, without being recalculated as in Excel.
                            cell.Value = type == "Number" ? double.Parse(data.Value, CultureInfo.InvariantCulture)
                                : type == "Boolean" ? data.Value == "1"
                                : type == "DateTime" ? DateTime.ParseExact(data.Value, DateFormat, CultureInfo.InvariantCulture)
                                : (object)data.Value;
                        }
                        int across = (int?)cellElement.Attribute(Ss + "MergeAcross") ?? 0, down = (int?)cellElement.Attribute(Ss + "MergeDown") ?? 0;
                        if (across > 0 || down > 0) sheet.merges.Add(new[] { row, column, row + down, column + across });
                        column += across;
                    }
                }
            }
        }
    }
}
