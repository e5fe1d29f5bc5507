/*
 * Builds a three-row board summary table, prints it with its tabs shown as bars, and writes its
 * header and data cells into a new workbook through the Excel helper. A second helper then reads
 * the column names and the same cell range back from the saved file, and the program finishes by
 * printing CRC-32 values of a fixed string and of the table text. Each helper loads the
 * "BoardSummary" settings before any other call, because HeaderRow and DataStartRow place the
 * cells in both passes. The file size is read only after the first helper's using block has ended.
 */
using System;
using System.IO;
using System.Text;
using torneTec.HostCoreServer.DataAccess.ExcelHelper;
using torneTec.HostCoreServer.DataAccess.ImportExportHelper;

// The caller's part for 062: a board summary table laid out from ImportExportLayout.xml, written to a workbook
// through the Excel helper (the Excel stand-in saves it as a SpreadsheetML file), read back, and CRC-32 values.
internal static class Program
{
    private static void Main(string[] args)
    {
        // The host runs in the folder holding ImportExportLayout.xml and ImportExportSettings.xml.
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // GetFullPath resolves a relative argument against the current directory, so it must run
        // after SetCurrentDirectory; with no argument the workbook goes to the temp folder.
        string file = Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "BoardSummary.xls"));

        var table = new TopologyTable(TopologyTableType.BoardSummary);
        table.AddRow(new[] { "1", "Processor", "CPU", "0" });
        table.AddRow(new[] { "3", "Digital IO A", "Digital IO", "32" });
        table.AddRow(new[] { "4", "Analog In", "Analog", "16" });
        Console.WriteLine("Board summary ({0} columns, {1} rows):", table.Columns.Count, table.Rows.Count);
        Console.Write(table.GetAlignedContents().ToString().Replace('\t', '|'));

        using (var excel = new ExcelImportExportHelper())
        {
            excel.LoadImportExportSettings("BoardSummary");
            excel.CreateExcelWorkbook(file);
            int columns = table.Columns.Count;
            foreach (ColumnInfo column in table.Columns.Values)
            {
                // ColumnInfo.Index is shifted by one into the 1-based cell column, so the column
                // with Index 0 lands in cell column 1.
                excel.SetCellValue(new CellInfo(excel.HeaderRow, column.Index + 1), column.DisplayName);
            }
            // All data cells are copied into one rectangular array, rows by columns (3 by 4 here),
            // so they can be written with a single SetValues call.
            var rows = new object[table.Rows.Count, columns];
            for (int r = 0; r < table.Rows.Count; r++)
                for (int c = 0; c < columns; c++)
                    rows[r, c] = table[r][c];
            var first = new CellInfo(excel.DataStartRow, 1);
            // The last data row is DataStartRow + rows - 1; with DataStartRow 2 and three rows,
            // the range would end at row 4, column 4.
            var last = new CellInfo(excel.DataStartRow + table.Rows.Count - 1, columns);
            excel.SetValues(first, last, rows);
            excel.FillColor(new CellInfo(excel.HeaderRow, 1), new CellInfo(excel.HeaderRow, columns), ColorCode.LightGray);
            // The border encloses everything from the header's first cell down to the last data
            // cell.
            excel.DrawBoarderAround(new CellInfo(excel.HeaderRow, 1), last, LineStyle.Continuous, BorderWeight.Thin, ColorCode.Black);
            excel.AlignText(first, last, TextAlingnment.CenterLeft);
            excel.AutoFitCells(AutofitOrder.Columns);
        }
        Console.WriteLine("Workbook saved: {0} ({1} bytes)", file, new FileInfo(file).Length);

        using (var excel = new ExcelImportExportHelper())
        {
            excel.LoadImportExportSettings("BoardSummary");
            Console.WriteLine("Columns read back: {0}", string.Join(", ", excel.GetColumnsFromFile(file)));
            // The same range is read back as was written, and the loops below take the array's
            // bounds from GetLowerBound and GetUpperBound rather than assuming they start at 0.
            object[,] values = excel.GetValues(new CellInfo(excel.DataStartRow, 1), new CellInfo(excel.DataStartRow + table.Rows.Count - 1, table.Columns.Count));
            for (int r = values.GetLowerBound(0); r <= values.GetUpperBound(0); r++)
            {
                var line = new StringBuilder();
                for (int c = values.GetLowerBound(1); c <= values.GetUpperBound(1); c++)
                    line.Append(c == values.GetLowerBound(1) ? "" : " | ").Append(values[r, c]);
                // Subtracting the lower bound turns the array row back into the sheet row, counted
                // from DataStartRow.
                Console.WriteLine("  row {0}: {1}", excel.DataStartRow + r - values.GetLowerBound(0), line);
            }
        }

        Console.WriteLine("CRC-32 of \"123456789\": 0x{0:X8}", CommonHelper.CalculateCRC(Encoding.ASCII.GetBytes("123456789")));
        // The CRC is computed over the UTF-8 bytes of the aligned text with its tabs, not over the
        // bar-separated form that was printed.
        Console.WriteLine("CRC-32 of the table text: 0x{0:X8}", CommonHelper.CalculateCRC(Encoding.UTF8.GetBytes(table.GetAlignedContents().ToString())));
    }
}
