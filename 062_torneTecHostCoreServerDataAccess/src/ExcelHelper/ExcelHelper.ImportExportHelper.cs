/*
 * Drives one hidden Excel instance through COM interop to read header names from spreadsheets and
 * to write, format and clear cells for import and export. All instances share one static
 * Excel.Application, which the static constructor starts and refCount tracks: each constructor
 * adds one, each Dispose removes one, and only when the count drops below one are the workbooks
 * closed and Excel quit. Every public call runs inside RunInEnUs, so values cross the COM boundary
 * under en-US culture. Cell and range calls act on Excel's active sheet, so a workbook must be
 * loaded or created and the right sheet activated first. LoadImportExportSettings should run
 * before ClearSheet or GetColumnsFromFile, because it sets the header row, start column letter and
 * separator those calls use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using torneTec.HostCoreServer.DataAccess.ImportExportHelper;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using System.Linq;

namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{   
    /// <summary>
    /// Instances are lightweight handles onto the shared static Excel application; the per-instance
    /// fields hold only the layout read from the settings file.
    /// </summary>
    public class ExcelImportExportHelper : IDisposable
    {
        #region Member Variables

        /// <summary>
        /// Read from the settings file but not used for addressing here; cell addresses use
        /// dataStartColumnCh instead.
        /// </summary>
        private int dataStartColumn;
        /// <summary>
        /// Derived in SetSubColumnSpereator as headerRow + subColumnRows + 1, so it points at the
        /// first row below the header block.
        /// </summary>
        private int dataStartRow;
        /// <summary>
        /// Column letter such as "A" where header reading and sheet clearing begin; it stays empty
        /// until LoadImportExportSettings sets it, defaulting to "A" there.
        /// </summary>
        private string dataStartColumnCh = string.Empty;
        private int headerRow = 1;
        /// <summary>
        /// Shared by every instance and by the static helpers; it is null only before GetExcelApp
        /// succeeds or after the last Dispose has quit Excel.
        /// </summary>
        private static Excel.Application excelApp = null;
        /// <summary>
        /// Number of live instances using excelApp; the constructor increments it and
        /// DisposeExtracted decrements it, clamping it at zero.
        /// </summary>
        private static int refCount = 0;
        private int subColumnRows;
        /// <summary>
        /// Joins a parent header to its sub-column names in FindSubColumns; it defaults to "." when
        /// the settings leave it blank.
        /// </summary>
        private string subColumnSpereator = string.Empty;

        #endregion Member Variables

        #region Properties

        public int DataStartColumn
        {
            get => dataStartColumn;
            set => dataStartColumn = value;
        }

        /// <summary>
        /// Settable, but LoadImportExportSettings overwrites it with the value derived from the
        /// header layout.
        /// </summary>
        public int DataStartRow
        {
            get => dataStartRow;
            set => dataStartRow = value;
        }

        /// <summary>
        /// Stays 1 until LoadImportExportSettings reads headerRow from the settings.
        /// </summary>
        public int HeaderRow => headerRow;

        public int SubColumnRows => subColumnRows;

        public string SubColumnSpereator => subColumnSpereator;

        #endregion Properties

        #region Methods
        /// <summary>
        /// Starts or attaches Excel when the type is first used, so a machine without Excel fails
        /// here, before any instance exists.
        /// </summary>
        static ExcelImportExportHelper()
        {
            GetExcelApp();
        }

        /// <summary>
        /// Registers this instance in refCount and recreates Excel if an earlier last Dispose has
        /// already quit it.
        /// </summary>
        public ExcelImportExportHelper()
        {
            RunInEnUs(() => { ExcelImportExportHelperExtracted(); });
        }

        /// <summary>
        /// Ranges are built from the active sheet; any alignment value outside the nine listed
        /// cases leaves the range unchanged.
        /// </summary>
        public void AlignText(CellInfo startCell, CellInfo endCell, TextAlingnment alignment)
        {
            RunInEnUs(() =>
            {
                var range = GetRange(startCell, endCell);
                switch (alignment)                                             // align
                {
                    case TextAlingnment.TopLeft:
                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        range.VerticalAlignment = XlVAlign.xlVAlignTop;
                        break;

                    case TextAlingnment.TopCenter:
                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        range.VerticalAlignment = XlVAlign.xlVAlignTop;
                        break;

                    case TextAlingnment.TopRight:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        range.VerticalAlignment = XlVAlign.xlVAlignTop;
                        break;

                    case TextAlingnment.CenterLeft:
                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        break;

                    case TextAlingnment.Center:
                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        break;

                    case TextAlingnment.CenterRight:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        range.VerticalAlignment = XlVAlign.xlVAlignCenter;
                        break;

                    case TextAlingnment.BottomLeft:
                        range.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                        range.VerticalAlignment = XlVAlign.xlVAlignBottom;
                        break;

                    case TextAlingnment.BottomCenter:
                        range.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                        range.VerticalAlignment = XlVAlign.xlVAlignBottom;
                        break;

                    case TextAlingnment.BottomRight:
                        range.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        range.VerticalAlignment = XlVAlign.xlVAlignBottom;
                        break;
                }
            });
        }

        /// <summary>
        /// Autofits every column or every row of the whole active sheet, not just the used range.
        /// </summary>
        public void AutoFitCells(AutofitOrder order)
        {
            RunInEnUs(() =>
            {
                if (order == AutofitOrder.Columns)
                {
                    ((Excel.Worksheet)excelApp.ActiveSheet).Cells.Columns.AutoFit();
                }
                else
                {
                    ((Excel.Worksheet)excelApp.ActiveSheet).Cells.Rows.AutoFit();
                }
            });
        }

        /// <summary>
        /// Clears contents and formats from the data start row and column down to the sheet's last
        /// row and column, keeping the header rows above.
        /// </summary>
        public void ClearSheet(string sheetName, bool setActiveSheet)
        {
            RunInEnUs(() =>
            {
                ClearSheetExtracted(sheetName, setActiveSheet);
            });
        }

        /// <summary>
        /// With no destination, Range.Copy puts the range on the clipboard, so it pairs with a
        /// later PasteSpecial call.
        /// </summary>
        public void Copy(CellInfo startCell, CellInfo endCell)
        {
            RunInEnUs(() =>
            {
                Excel.Range range = GetRange(startCell, endCell);
                range.Copy(Type.Missing);
            });
        }

        /// <summary>
        /// Adds a blank workbook and saves it at once, so the new workbook becomes active for later
        /// cell calls.
        /// </summary>
        public void CreateExcelWorkbook(string workbookName)
        {
            RunInEnUs(() =>
            {
                CreateExcelWorkbookExtracted(workbookName);
            });
        }

        public void CreateFileFromTemplate(string templateFileName, string saveAsFileName)
        {
            RunInEnUs(() =>
            {
                CreateFileFromTemplateExtracted(templateFileName, saveAsFileName);
            });
        }

        /// <summary>
        /// Removes this instance from the shared count; Excel is quit only when the last instance
        /// is disposed.
        /// </summary>
        public void Dispose()
        {
            RunInEnUs(() =>
            {
               DisposeExtracted();
            });
        }

        /// <summary>
        /// The colour code is cast to KnownColor and converted with ColorTranslator.ToWin32, which
        /// yields the 0x00BBGGRR integer Excel expects, so Red (255,0,0) becomes 255.
        /// </summary>
        public void DrawBoarderAround(CellInfo startCell, CellInfo endCell, LineStyle lineStyle,
                                      BorderWeight wieght, ColorCode colour)
        {
            RunInEnUs(() =>
            {
                var range = GetRange(startCell, endCell);
                range.Borders.Color = System.Drawing.ColorTranslator.ToWin32(
                                                    System.Drawing.Color.FromKnownColor((KnownColor)colour));                //borders
                range.Borders.LineStyle = (XlLineStyle)lineStyle;
                range.Borders.Weight = (XlBorderWeight)wieght;
            });
        }

        /// <summary>
        /// Unlike DrawBoarderAround, this styles only the one border picked by borderIndex, cast
        /// straight to Excel's XlBordersIndex.
        /// </summary>
        public void DrawBoarder(CellInfo startCell, CellInfo endCell, BordersIndex borderIndex,
                                LineStyle lineStyle, BorderWeight wieght, ColorCode colour)
        {
            RunInEnUs(() =>
            {
                var range = GetRange(startCell, endCell);
                var borders = range.Borders[(XlBordersIndex)borderIndex];
                borders.Color = System.Drawing.ColorTranslator.ToWin32(
                                                    System.Drawing.Color.FromKnownColor((KnownColor)colour));                //borders
                borders.LineStyle = (XlLineStyle)lineStyle;
                borders.Weight = (XlBorderWeight)wieght;
            });
        }

        /// <summary>
        /// Uses the same KnownColor to Win32 colour conversion as the border methods.
        /// </summary>
        public void FillColor(CellInfo startCell, CellInfo endCell, ColorCode colorCode)
        {
            RunInEnUs(() =>
            {
                GetRange(startCell, endCell).Interior.Color = System.Drawing.ColorTranslator.ToWin32(
                                                    System.Drawing.Color.FromKnownColor((KnownColor)colorCode));
            });
        }

        /// <summary>
        /// The value comes back under en-US culture, for example a number as a double rather than a
        /// culture-formatted string.
        /// </summary>
        public object GetCellValue(CellInfo cellInfo)
        {
            return RunInEnUs(() =>
            {
                Excel.Range cell = GetCell(cellInfo.RowIndex, cellInfo.ColumnIndex);
                return (cell != null) ? cell.Value : null;
            });
        }

        /// <summary>
        /// Opens the file read-only if it is not already open and returns the flattened header
        /// names, with sub-columns prefixed by their parent header.
        /// </summary>
        public string[] GetColumnsFromFile(string fileName)
        {
            return RunInEnUs(() =>
            {
                return GetColumnsFromFileExtracted(fileName);
            });
        }

        /// <summary>
        /// For a multi-cell range Excel returns a 1-based two-dimensional array; a single-cell
        /// range returns a scalar, which the as cast turns into null.
        /// </summary>
        public object[,] GetValues(CellInfo startCell, CellInfo endCell)
        {
            return RunInEnUs(() =>
            {
                return GetRange(startCell, endCell).Value as object[,];
            });
        }

        /// <summary>
        /// Only checks that the Excel.Application ProgID is registered; it does not start Excel.
        /// </summary>
        public static bool IsExcelInstalled()
        {
            var officeType = ExcelInterop.ComRuntime.GetTypeFromProgID("Excel.Application");
            if (officeType == null)                                // return false,if excel not installed
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// When the file is already open it is only activated, so the reading flag then has no
        /// effect.
        /// </summary>
        public void LoadExcelFile(string fileName, bool reading)
        {
            RunInEnUs(() =>
            {
                LoadExcelFileExtracted(fileName, reading);
            });
        }

        /// <summary>
        /// Loads the layout of the Configuration element whose id equals configId from
        /// ImportExportSettings.xml.
        /// </summary>
        public void LoadImportExportSettings(string configId)
        {
            RunInEnUs(() =>
            {
                SetSubColumnSpereator(configId);
            });
        }

        /// <summary>
        /// Merge(false) merges the whole block into one cell instead of merging each row
        /// separately.
        /// </summary>
        public void MergeCells(CellInfo startCell, CellInfo endCell)
        {
            RunInEnUs(() =>
            {
                var range = GetRange(startCell, endCell);
                range.Merge(false);
            });
        }

        /// <summary>
        /// Pastes what Copy put on the clipboard, so Copy must run first; the enum values are cast
        /// directly to Excel's paste types.
        /// </summary>
        public void PasteSpecial(CellInfo startCell, CellInfo endCell, PasteType pasteType, PasteSpecialOperation pasteOperation)
        {
            RunInEnUs(() =>
            {
                var range = GetRange(startCell, endCell);
                range.PasteSpecial((XlPasteType)pasteType, (XlPasteSpecialOperation)pasteOperation,
                                                                Type.Missing, Type.Missing);
            });
        }

        /// <summary>
        /// GetWorkSheet already activates a matching sheet; an unknown name returns null, so the
        /// Activate call here throws.
        /// </summary>
        public void SetActiveSheet(string sheetName)
        {
            RunInEnUs(() =>
            {
                GetWorkSheet(sheetName).Activate();
            });
        }

        public void SetCellValue(CellInfo cellInfo, object value)
        {
            RunInEnUs(() =>
            {
                GetCell(cellInfo.RowIndex, cellInfo.ColumnIndex).Value = value;
            });
        }

        /// <summary>
        /// The array should match the range's size, one element per cell, row by row.
        /// </summary>
        public void SetValues(CellInfo startCell, CellInfo endCell, object[,] rows)
        {
            RunInEnUs(() =>
            {
                GetRange(startCell, endCell).Value = rows;
            });
        }
        #endregion Methods

        #region Helpers

        /// <summary>
        /// GetWorkSheet activates a matching sheet on its own, so the sheet ends up active even
        /// when setActiveSheet is false.
        /// </summary>
        private void ClearSheetExtracted(string sheetName, bool setActiveSheet)
        {
            var sheet = GetWorkSheet(sheetName);

            if (setActiveSheet)
            {
                sheet.Activate();
            }

            // With dataStartColumnCh "A" and dataStartRow 3, the first corner is "A3".
            string cell1Reference = dataStartColumnCh + dataStartRow.ToString();
            // The row is cleared from the data start column to the sheet's last column.
            // The last column's cell is taken from the sheet, so any column count is supported.
            object cell2Reference = sheet.Cells[dataStartRow, sheet.Columns.Count];
            var dataStartRowRange = sheet.Range[cell1Reference, cell2Reference];
            dataStartRowRange.ClearContents();
            dataStartRowRange.ClearFormats();
            // clear contents and formats 
            cell1Reference = dataStartColumnCh +sheet.Rows.Count.ToString();
            cell2Reference = sheet.Cells[sheet.Rows.Count, sheet.Columns.Count];
            var lastRowRange = sheet.Range[cell1Reference,cell2Reference];
            // Application.Range with two ranges returns the rectangle enclosing both, so the data
            // rows and every row below are cleared together.
            var cells = excelApp.Range[dataStartRowRange, lastRowRange] as Excel.Range;
            cells.ClearContents();

            cells.ClearFormats();
        }

        /// <summary>
        /// xlNoChange keeps the access mode; the workbook stays open and active after saving.
        /// </summary>
        private static void CreateExcelWorkbookExtracted(string workbookName)
        {
            var workbook = excelApp.Workbooks.Add();
            workbook.SaveAs(workbookName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            XlSaveAsAccessMode.xlNoChange,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Opens the template read-only, or just activates it if it is open, then saves the active
        /// workbook under the new name, so later edits go to the copy.
        /// </summary>
        private void CreateFileFromTemplateExtracted(string templateFileName, string saveAsFileName)
        {
            LoadExcelFile(templateFileName, true);
            var workbook = excelApp.ActiveWorkbook;
            workbook.SaveAs(saveAsFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                            XlSaveAsAccessMode.xlNoChange,
                            Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Runs inside RunInEnUs through Dispose; refCount decides whether this call only removes
        /// the caller or also shuts Excel down.
        /// </summary>
        private static void DisposeExtracted()
        {
            refCount--;

            Excel.Workbooks workbooks = null;
            Excel.Workbook workbook = null;

            if (excelApp != null)
            {
                // Workbooks are fetched only when this was the last user, so earlier disposals
                // leave open workbooks untouched.
                workbooks = (refCount < 1) ? excelApp.Workbooks : null;
                if (workbooks != null)
                {
                    int count = workbooks.Count;
                    // Index 1 is read on every pass because closing a workbook shifts the rest
                    // down; count is taken before the loop for that reason.
                    for (int i = 1; i <= count; i++)
                    {
                        workbook = workbooks[1];
                        if (workbook != null)
                        {
                            // The first argument is SaveChanges, so writable workbooks are saved
                            // on close and read-only ones are not.
                            workbook.Close(!workbook.ReadOnly, Type.Missing, Type.Missing);
                            ExcelInterop.ComRuntime.ReleaseComObject(workbook);
                            workbook = null;
                        }
                    }
                    ExcelInterop.ComRuntime.ReleaseComObject(workbooks);
                    workbooks = null;
                }
                if (refCount < 1)
                {
                    // After quitting, the COM reference is released and the collection and
                    // finalizer wait let the runtime free the remaining wrappers.
                    excelApp.Quit();
                    ExcelInterop.ComRuntime.ReleaseComObject(excelApp);
                    excelApp = null;
                    //Garbage collection for all the objects that
                    //are marked for disposal.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    refCount = 0;
                }
            }
            if (refCount < 1)
            {
                refCount = 0;
            }
        }

        /// <summary>
        /// Clamps a negative count back to zero before counting this instance.
        /// </summary>
        private static void ExcelImportExportHelperExtracted()
        {
            if (refCount < 1)
            {
                refCount = 0;
            }
            refCount++;
            if (excelApp == null)
            {
                GetExcelApp();
            }
        }
            
        /// <summary>
        /// Recursively names the columns under a horizontally merged header cell by reading the row
        /// just below its merge area, one cell per merged column.
        /// </summary>
        private string[] FindSubColumns(Excel.Range parentColumn, string parentColumnId)
        {
             Excel.Range childColumn = null;
            List<string> list = new List<string>();
            try
            {
                for (int columnIndex = 1; columnIndex <= parentColumn.MergeArea.Columns.Count; columnIndex++)
                {
                    // Row MergeArea.Rows.Count + 1 is relative to the merge area, so for a parent
                    // on row 1 spanning one row this reads row 2.
                    childColumn = parentColumn.MergeArea.Cells[parentColumn.MergeArea.Rows.Count + 1, columnIndex] as Excel.Range;
                    string text = string.Empty;
                    if (childColumn.Text != null)
                    {
                        text = childColumn.Text.ToString().Replace(" ", "");
                    }

                    if (text == string.Empty)
                    {
                        // A blank sub-header gets a name made from the current tick count, so
                        // blank cells still yield distinct names.
                        text = "Name" + DateTime.Now.Ticks.ToString();
                    }

                    // For a parent "Pos", separator "." and sub-header "X", the name is "Pos.X".
                    text = parentColumnId + subColumnSpereator + text;

                    // A child that is itself merged across columns is expanded recursively;
                    // skipping subColumns.Length - 1 columns plus the loop step moves past every
                    // column it covered.
                    if (((bool)childColumn.MergeCells) && (childColumn.MergeArea.Cells.Columns.Count > 1))
                    {
                        var subColumns = this.FindSubColumns(childColumn, text);
                        list.AddRange(subColumns);
                        columnIndex += subColumns.Length - 1;
                    }
                    else
                    {
                        list.Add(text);
                    }
                }
            }
            finally
            {
                // Only the last child range visited is released here.
                if (childColumn != null)
                {
                    ExcelInterop.ComRuntime.ReleaseComObject(childColumn);
                    childColumn = null;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Cells are taken from the application, which means the active sheet of the active
        /// workbook.
        /// </summary>
        private Excel.Range GetCell(int row, int column)
        {
            if (excelApp == null)
            {
                throw new Exception(CustomResourceManager.Instance.GetString("ERROR_EXCEL_NOT_INITIALISED"));
            }

            // Columns above 256 are rejected before Excel is asked for the cell.
            if (column > 256) // 256 is MAXIMUM NUMBER OF COLUMNS in excel
            {
                throw new Exception(CustomResourceManager.Instance.GetString("ERROR_EXCEL_ACCESSING_INVALID_COLUMN"));
            }

            return excelApp.Cells[row, column] as Excel.Range;
        }

        /// <summary>
        /// Converts a 1-based column number to its letter form, valid up to 256, the same limit
        /// GetCell enforces.
        /// </summary>
        private string GetColumnReferenceInExcel(int columnIndex)
        {
            if (columnIndex > 256)
            {
                throw new Exception(string.Format(CustomResourceManager.Instance.GetString("ERROR_UNSUPPORTED_DATA_FORMAT"), columnIndex));
            }

            string columnReference = string.Empty;
            // 64 is one below 'A', so adding a number from 1 to 26 gives a letter from A to Z.
            int startingPointForAlphabetInASCII = 64;
            const int endingPointForAlphabetInASCII = 26;

            if (columnIndex <= endingPointForAlphabetInASCII)
            {
                columnReference = Convert.ToChar(columnIndex + startingPointForAlphabetInASCII).ToString();
            }
            else if (columnIndex > endingPointForAlphabetInASCII)
            {
                // The remainder gives the last letter; a remainder of 0 means the last letter is Z
                // and the first letter comes from one less than the quotient.
                int modulusValue = columnIndex % endingPointForAlphabetInASCII;
                int divisionValue = 0;
                if (modulusValue == 0)
                {
                    columnReference = Convert.ToChar(endingPointForAlphabetInASCII + startingPointForAlphabetInASCII).ToString() + columnReference;
                }
                else
                {
                    columnReference = Convert.ToChar(modulusValue + startingPointForAlphabetInASCII).ToString() + columnReference;
                }
                // Traced: 27 gives remainder 1 and quotient 1, so "AA"; 52 gives remainder 0 and
                // quotient 2, so "AZ"; 256 gives remainder 22 and quotient 9, so "IV".
                divisionValue = columnIndex / endingPointForAlphabetInASCII;
                if (modulusValue == 0)
                {
                    columnReference = Convert.ToChar(divisionValue - 1 + startingPointForAlphabetInASCII).ToString() + columnReference;
                }
                else
                {
                    columnReference = Convert.ToChar(divisionValue + startingPointForAlphabetInASCII).ToString() + columnReference;
                }
            }
            return columnReference;
        }

        /// <summary>
        /// Walks right along the header row from the start column until a cell with no value,
        /// collecting header texts with spaces removed.
        /// </summary>
        private string[] GetColumnsFromFileExtracted(string fileName)
        {
            string column = string.Empty;
            string cellReference = string.Empty;
            List<string> list = new List<string>();
            string[] strArray = null;
            Excel.Range cell = null;
            int columnIndex = 1;
            try
            {
                LoadExcelFile(fileName, true);
                // Relies on dataStartColumnCh and headerRow having been set by
                // LoadImportExportSettings.
                cellReference = this.dataStartColumnCh + this.headerRow.ToString();
                cell = excelApp.Range[cellReference, Type.Missing];
                columnIndex = cell.Column;
                while (cell.Value != null)
                {
                    column = cell.Text.ToString().Trim();
                    column = column.Replace(" ", "");
                    // A header merged across several columns is replaced by its sub-column names,
                    // and the index jumps past the merged columns.
                    if (((bool)cell.MergeCells) && (cell.MergeArea.Cells.Columns.Count > 1))
                    {
                        var subColumns = FindSubColumns(cell, column);
                        list.AddRange(subColumns);
                        columnIndex += subColumns.Length - 1;
                    }
                    else
                    {
                        list.Add(column);
                    }
                    columnIndex++;
                    // The cursor starts at the column of dataStartColumnCh, where the first header
                    // cell is read.
                    cellReference = GetColumnReferenceInExcel(columnIndex) + this.headerRow.ToString();
                    cell = excelApp.Range[cellReference, Type.Missing];
                }
                strArray = list.ToArray();
            }
            finally
            {
                // Only the last cell range visited is released; the earlier ones are left to the
                // final garbage collection in Dispose.
                if (cell != null)
                {
                    ExcelInterop.ComRuntime.ReleaseComObject(cell);
                    cell = null;
                }
            }
            return strArray;
        }

        /// <summary>
        /// Creates Excel only once; later calls return at once while excelApp is set.
        /// </summary>
        private static void GetExcelApp()
        {
            if (excelApp != null)
            {
                return;
            }
            Type officeType = ExcelInterop.ComRuntime.GetTypeFromProgID("Excel.Application");
            if (officeType == null)
            {
                throw new Exception(CustomResourceManager.Instance.GetString("ERROR_EXCEL_NOT_INSTALLED"));
            }
            excelApp = Activator.CreateInstance(officeType) as Excel.Application;
            if (excelApp == null)
            {
                throw new Exception(CustomResourceManager.Instance.GetString("ERROR_EXCEL_INITIALISATION"));
            }
            RunInEnUs(() =>
            {
                // Alerts are off so prompts such as overwrite confirmations do not block the
                // hidden instance.
                excelApp.DisplayAlerts = false;
                excelApp.Visible = false;
            });        
        }

        /// <summary>
        /// Returns the rectangle whose opposite corners are the two given cells.
        /// </summary>
        private Excel.Range GetRange(Excel.Range startCellRange, Excel.Range endCellRange)
        {
            return excelApp.Range[startCellRange, endCellRange];
        }

        private Excel.Range GetRange(CellInfo startCell, CellInfo endCell)
        {
            Excel.Range sCell = GetCell(startCell.RowIndex, startCell.ColumnIndex);
            Excel.Range eCell = GetCell(endCell.RowIndex, endCell.ColumnIndex);
            return GetRange(sCell, eCell);
        }
        /// <summary>
        /// Names are compared case-insensitively and the first match is activated before it is
        /// returned.
        /// </summary>
        private Excel.Worksheet GetWorkSheet(string sheetName)
        {
            Excel.Worksheet sh = null;

            int count = excelApp.Sheets.Count;
            for (int i = 1; i <= count; i++)
            {
                // When no name matches, null is returned.
                sh = (Excel.Worksheet)excelApp.Sheets[i];

                if (string.Compare(sheetName, sh.Name, true) == 0)
                {
                    sh.Activate();
                    break;
                }
                sh = null;
            }
            return sh;
        }
        /// <summary>
        /// The open is skipped when SwitchToFile finds the file already open; otherwise the
        /// workbook opens with ReadOnly set from reading and Editable passed as true.
        /// </summary>
        private void LoadExcelFileExtracted(string fileName, bool reading)
        {
            Excel.Workbooks workbooks = null;
            if (SwitchToFile(fileName))
            {
                return;
            }
            try
            {
                workbooks = excelApp.Workbooks;
                workbooks.Open(fileName, Type.Missing, reading, Type.Missing, Type.Missing, Type.Missing,
                                            Type.Missing, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing);
            }
            finally
            {
                if (workbooks != null)
                {
                    ExcelInterop.ComRuntime.ReleaseComObject(workbooks);
                    workbooks = null;
                }
            }
        }

        /// <summary>
        /// The previous culture is restored in finally, so it comes back even when the action
        /// throws, and nested calls restore correctly.
        /// </summary>
        private static void RunInEnUs(Action action)
        {
            // Excel uses culture in VBA representation for all values read.
            // But, we need the values in C# representation irrespective of
            // the default client culture setting.
            // So, making culture to EnUsCulture and performing the action here
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                action();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
        /// <summary>
        /// Same culture switch as the void overload, but it returns the function's result.
        /// </summary>
        private static T RunInEnUs<T>(Func<T> func)
        {
            // Excel uses culture in VBA representation for all values read.
            // But, we need the values in C# representation irrespective of
            // the default client culture setting.
            // So, making culture to EnUsCulture and performing the action here
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                return func();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Fills headerRow, dataStartColumn, subColumnRows, dataStartRow, dataStartColumnCh and
        /// subColumnSpereator from one Configuration element.
        /// </summary>
        private void SetSubColumnSpereator(string configId)
        {
            XmlDocument document = new XmlDocument();

            string filePath = Directory.GetCurrentDirectory(); 
            // The settings file is looked for first in the working directory and then under the
            // TORNETEC_ROOT install tree.
            string settingsFile = filePath + Path.DirectorySeparatorChar.ToString() + "ImportExportSettings.xml";

            if (!File.Exists(settingsFile))
            {
                settingsFile = Environment.GetEnvironmentVariable("TORNETEC_ROOT") + "\\ConfigurationDesk\\bin" + "\\ImportExportSettings.xml";
            }

            document.Load(settingsFile);

            // configId is placed directly into the XPath; when no Configuration node matches, the
            // first SelectSingleNode returns null and the chained call throws a
            // NullReferenceException.
            XmlNode headerSettingNode = document.SelectSingleNode("Settings/Configuration[@id='" + configId + "']").SelectSingleNode("HeaderSettings");

            headerRow = CommonHelper.GetAttribute<int>(headerSettingNode.Attributes, "headerRow");
            dataStartColumn = CommonHelper.GetAttribute<int>(headerSettingNode.Attributes, "dataStartColumn");
            subColumnRows = CommonHelper.GetAttribute<int>(headerSettingNode.Attributes, "subColumnSpan");
            // With headerRow 1 and subColumnSpan 1, data starts on row 3, just below the header
            // and its one sub-column row.
            dataStartRow = headerRow + subColumnRows + 1;
            string str = CommonHelper.GetAttribute<string>(headerSettingNode.Attributes, "dataStartColumnCh");
            if ((str == null) || (str == string.Empty))
            {
                str = "A";
            }
            dataStartColumnCh = str;
            str = CommonHelper.GetAttribute<string>(headerSettingNode.Attributes, "subColumnSpereator");
            if ((str == null) || (str == string.Empty))
            {
                str = ".";
            }
            subColumnSpereator = str;
        }

        /// <summary>
        /// Matches FullName case-insensitively, so fileName must be the full path for a match; a
        /// match is activated and counts as loaded.
        /// </summary>
        private bool SwitchToFile(string fileName)
        {
            Excel.Workbooks workbooks = null;
            Excel.Workbook workbook = null;

            bool isFound = false;
            if ((excelApp.ActiveWorkbook != null) && (string.Compare(excelApp.ActiveWorkbook.FullName, fileName, true) == 0))
            {
                return true;
            }

            workbooks = excelApp.Workbooks;

            for (int i = 1; i <= workbooks.Count; i++)
            {
                workbook = workbooks[i];
                if ((workbook != null) && (string.Compare(workbook.FullName, fileName, true) == 0))
                {
                    workbook.Activate();
                    isFound = true;
                    break;
                }
            }

            return isFound;
        }
        #endregion Helpers

        /// <summary>
        /// Nested inside the class, these delegates hide System.Action and System.Func, so the
        /// RunInEnUs overloads take these parameterless types.
        /// </summary>
        private delegate void Action();

        private delegate T Func<T>();
    }
}
