/*
 * Tests the board summary table, the Excel workbook helper and the CRC routine of the data access
 * layer. The TopologyTable tests load their column layout from an ImportExportLayout.xml found
 * through the current working folder and, in the last test, the TORNETEC_ROOT variable. So each
 * test sets that folder first, and those that move it elsewhere restore it in a finally block. The
 * workbook tests create a fresh .xls file under the temp folder and address cells by 1-based row
 * and column. One test reads the saved file back with a second helper.
 */
using System;
using System.IO;
using System.Text;
using torneTec.HostCoreServer.DataAccess.ExcelHelper;
using torneTec.HostCoreServer.DataAccess.ImportExportHelper;
using Xunit;

namespace Security.Tests
{
    public class Part062Tests
    {
        // The layout and settings files lie in the test's output folder, the working folder of the run.
        private static readonly string OutputDir = Path.GetDirectoryName(typeof(TopologyTable).Assembly.Location);

        [Fact]
        public void BoardSummaryTableIsLaidOutFromTheLayoutFile()
        {
            Directory.SetCurrentDirectory(OutputDir);
            var table = new TopologyTable(TopologyTableType.BoardSummary);

            Assert.Equal(4, table.Columns.Count);
            Assert.Equal(3, table.GetColumnIndex("channelcount"));
            // A row is accepted only with one value per column, so three values for four columns
            // return false and the row is not added.
            Assert.False(table.AddRow(new[] { "3", "Board A", "Digital IO" }));
            Assert.True(table.AddRow(new[] { "3", "Board A", "Digital IO", "32" }));

            // widths: longest of prefix + " " + value + suffix and the header, plus 5; the last column is not padded
            string[] lines = table.GetAlignedContents().ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The header line ends without a trailing tab, unlike the data row below, whose last
            // cell gets the column's suffix and a closing tab.
            Assert.Equal("Slot".PadRight(12) + "\t" + "Board".PadRight(13) + "\t" + "Board type".PadRight(16) + "\tChannels", lines[0]);
            Assert.Equal("Slot 3".PadRight(12) + "\t" + "Board A".PadRight(13) + "\t" + "Digital IO".PadRight(16) + "\t32 ch\t", lines[1]);
            // Trim strips the display decoration and returns the raw value; the column is named
            // here in a different letter case than at GetColumnIndex, and both forms resolve.
            Assert.Equal("32", table.Trim("32 ch", "ChannelCount"));
        }

        [Fact]
        public void ATableOfOneColumnIsLaidOutWithComputedWidths()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Part062-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "ImportExportLayout.xml"),
                "<Layouts><HWTLayout><BoardSummaryTable displayColumnHeader=\"true\" propertySetterGetter=\"torneTec.HostCoreServer.DataAccess.ImportExportHelper.DataContractHelper, 062_torneTecHostCoreServerDataAccess\"><Columns>" +
                "<Column name=\"Slot\" displayName=\"Slot\" prefix=\"Slot \" index=\"0\"><DataContract type=\"Board\" propertyName=\"Slot\" propertyType=\"System.Int32\" /></Column>" +
                "</Columns></BoardSummaryTable></HWTLayout></Layouts>");
            try
            {
                // TopologyTable looks for ImportExportLayout.xml in the working folder, so this
                // makes it load the one-column file just written, whose prefix turns 3 into Slot
                // 3.
                Directory.SetCurrentDirectory(folder);
                var table = new TopologyTable(TopologyTableType.BoardSummary);
                Assert.True(table.AddRow(new[] { "3" }));

                // the only column is the last, so it is not padded
                Assert.Equal("Slot" + Environment.NewLine + "Slot 3\t" + Environment.NewLine, table.GetAlignedContents().ToString());
            }
            finally
            {
                // Restoring the output folder lets later tests find the real layout and settings
                // files.
                Directory.SetCurrentDirectory(OutputDir);
            }
        }

        [Fact]
        public void CellsWrittenToAWorkbookAreReadBackFromItsFile()
        {
            Directory.SetCurrentDirectory(OutputDir);
            string file = Path.Combine(Path.GetTempPath(), "Part062-" + Guid.NewGuid().ToString("N") + ".xls");
            using (var helper = new ExcelImportExportHelper())
            {
                // Loading the BoardSummary settings supplies DataStartRow; the reads at row 2 in
                // the second block expect it to be 2.
                helper.LoadImportExportSettings("BoardSummary");
                helper.CreateExcelWorkbook(file);
                helper.SetCellValue(new CellInfo(1, 1), "Slot");
                helper.SetCellValue(new CellInfo(1, 2), "Board type");
                // SetValues fills the block between the two corners inclusive, here two rows by
                // two columns, with one array row per sheet row.
                helper.SetValues(new CellInfo(helper.DataStartRow, 1), new CellInfo(helper.DataStartRow + 1, 2),
                                 new object[,] { { 3, "Digital IO" }, { 4, "Analog" } });
            }   // closing the workbook saves it

            using (var helper = new ExcelImportExportHelper())
            {
                helper.LoadImportExportSettings("BoardSummary");
                // Headers come back with their spaces removed, so Board type is reported as
                // Boardtype.
                Assert.Equal(new[] { "Slot", "Boardtype" }, helper.GetColumnsFromFile(file));
                // The int written earlier is read back as the double 3.0.
                Assert.Equal(3.0, helper.GetCellValue(new CellInfo(2, 1)));
                object[,] values = helper.GetValues(new CellInfo(2, 1), new CellInfo(3, 2));
                // The array's lower bounds are taken from the array rather than assumed to be
                // zero, so this picks its second row and second column.
                Assert.Equal("Analog", values[values.GetLowerBound(0) + 1, values.GetLowerBound(1) + 1]);
            }
        }

        [Fact]
        public void ClearingASheetThatIsNotThereLeavesTheWorkbooksSheetAlone()
        {
            Directory.SetCurrentDirectory(OutputDir);
            string file = Path.Combine(Path.GetTempPath(), "Part062-" + Guid.NewGuid().ToString("N") + ".xls");
            using (var helper = new ExcelImportExportHelper())
            {
                helper.LoadImportExportSettings("BoardSummary");
                helper.CreateExcelWorkbook(file);
                helper.SetCellValue(new CellInfo(helper.DataStartRow, 1), "Slot 3");

                // Clearing a sheet the workbook does not contain must fail, and the check after it
                // shows the existing sheet's data was not cleared instead.
                Assert.ThrowsAny<Exception>(() => helper.ClearSheet("Summary", false));
                Assert.Equal("Slot 3", helper.GetCellValue(new CellInfo(helper.DataStartRow, 1)));
            }
        }

        [Fact]
        public void AHelperKeepsItsWorkbookWhenAnotherHelperIsDisposed()
        {
            string file = Path.Combine(Path.GetTempPath(), "Part062-" + Guid.NewGuid().ToString("N") + ".xls");
            using (var helper = new ExcelImportExportHelper())
            {
                helper.CreateExcelWorkbook(file);
                // A second helper that is created and disposed at once must not close the workbook
                // the first one still uses.
                new ExcelImportExportHelper().Dispose();

                helper.SetCellValue(new CellInfo(1, 1), "Slot");
                Assert.Equal("Slot", helper.GetCellValue(new CellInfo(1, 1)));
            }
        }

        [Fact]
        public void CalculateCrcGivesTheCrc32OfTheBytes()
        {
            // CBF43926 is the standard CRC-32 check value for the nine ASCII digits 1 to 9.
            Assert.Equal(0xCBF43926u, CommonHelper.CalculateCRC(Encoding.ASCII.GetBytes("123456789")));
            byte[] text = Encoding.ASCII.GetBytes("Board summary of rack 1, slot 3");
            Assert.Equal(BitwiseCrc32(text), CommonHelper.CalculateCRC(text));
        }

        [Fact]
        public void MissingLayoutFileAndColumnsPastTheSheetAreRefused()
        {
            string empty = Path.Combine(Path.GetTempPath(), "Part062-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            string root = Environment.GetEnvironmentVariable("TORNETEC_ROOT");
            try
            {
                Directory.SetCurrentDirectory(empty);
                Environment.SetEnvironmentVariable("TORNETEC_ROOT", empty);
                // With neither the working folder nor TORNETEC_ROOT holding a layout file,
                // construction fails with an I/O exception.
                Assert.ThrowsAny<IOException>(() => new TopologyTable(TopologyTableType.BoardSummary));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TORNETEC_ROOT", root);
                Directory.SetCurrentDirectory(OutputDir);
            }

            using (var helper = new ExcelImportExportHelper())
            {
                helper.CreateExcelWorkbook(Path.Combine(empty, "columns.xls"));
                // Column 257 is one past the 256-column limit named in the message, so the write
                // is refused with a plain Exception.
                var ex = Assert.Throws<Exception>(() => helper.SetCellValue(new CellInfo(1, 257), "x"));
                Assert.Equal("The column is out of range: Excel sheets hold at most 256 columns.", ex.Message);
            }
        }

        // CRC-32 (reflected polynomial 0xEDB88320, initial and final value 0xFFFFFFFF), bit by bit without a table.
        private static uint BitwiseCrc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                // Each byte enters the low eight bits; the eight steps then shift it out, adding
                // the polynomial whenever the bit shifted out is 1.
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
