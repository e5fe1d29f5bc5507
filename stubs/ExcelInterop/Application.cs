// Stand-in for the Excel host program (ProgID "Excel.Application") and its interop classes Application,
// Workbooks, Workbook, Sheets, Worksheet: workbooks kept in memory, saved to and opened from SpreadsheetML 2003 files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    [ProgId("Excel.Application")]
    public class Application
    {
        internal Workbook activeWorkbook;
        internal Cell[,] clipboard;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>
        /// Only stored; nothing here shows a prompt, so SaveAs overwrites silently either way,
        /// whereas Excel asks before overwriting while this is true.
        /// </summary>
        public bool DisplayAlerts { get; set; } = true;
        /// <summary>
        /// Only stores the flag; in Excel it shows or hides the application window.
        /// </summary>
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; }
        public Workbook ActiveWorkbook => activeWorkbook;
        public object ActiveSheet => activeWorkbook?.ActiveSheet;
        public Sheets Sheets => ActiveWorksheet().Parent.Sheets;
        public Range Cells => ActiveWorksheet().Cells;
        public RangeAccess Range => new RangeAccess(ActiveWorksheet());
        public LanguageSettings LanguageSettings { get; } = new LanguageSettings();

        /// <summary>The stand-in holds no VBA: no open workbook carries the macro.</summary>
        public object Run(object Macro, params object[] args)
        {
            throw new COMException(string.Format("Cannot run the macro '{0}'. The macro may not be available in this workbook or all macros may be disabled.", Macro), unchecked((int)0x800A03EC));
        }

        /// <summary>Closes every workbook without saving.</summary>
        public void Quit()
        {
            while (Workbooks.Count > 0)
            {
                Workbooks[1].Close(false);
            }
            clipboard = null;
        }

        internal Worksheet ActiveWorksheet()
        {
            if (activeWorkbook == null)
            {
                throw new COMException("No workbook is open.", unchecked((int)0x800A03EC));
            }
            return activeWorkbook.activeSheet;
        }

        internal static bool Given(object o)
        {
            return o != null && o != Type.Missing;
        }
    }

    public class Workbooks
    {
        private readonly Application application;
        internal readonly List<Workbook> list = new List<Workbook>();
        private int created;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        public int Count => list.Count;

        /// <summary>By 1-based position or by workbook name.</summary>
        public Workbook this[object Index]
        {
            get
            {
                Workbook found = Index is string name ? list.Find(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= list.Count ? list[Convert.ToInt32(Index) - 1] : null;
                if (found == null)
                {
                    throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
                }
                return found;
            }
        }

        /// <summary>A new workbook of one empty sheet, named BookN until it is saved.</summary>
        public Workbook Add(object Template = null)
        {
            // Template is ignored and the workbook always starts with one sheet; Excel bases it on
            // the given template or sheet type.
            var workbook = new Workbook(application, "Book" + (++created));
            workbook.AddSheet("Sheet1");
            return Register(workbook);
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null,
            object Password = null, object WriteResPassword = null, object IgnoreReadOnlyRecommended = null,
            object Origin = null, object Delimiter = null, object Editable = null, object Notify = null,
            object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            // Only Filename and ReadOnly are used; Excel also applies Password, UpdateLinks,
            // Format and the other arguments.
            string path = Path.GetFullPath(Filename);
            if (!File.Exists(path))
            {
                throw new COMException(string.Format("'{0}' could not be found. Check the spelling of the file name, and verify that the file location is correct.", Filename), unchecked((int)0x800A03EC));
            }
            var workbook = new Workbook(application, Path.GetFileName(path));
            SpreadsheetMl.Read(workbook, path);
            workbook.FullName = path;
            workbook.ReadOnly = Application.Given(ReadOnly) && Convert.ToBoolean(ReadOnly);
            return Register(workbook);
        }

        private Workbook Register(Workbook workbook)
        {
            list.Add(workbook);
            workbook.Activate();
            return workbook;
        }
    }

    public class Workbook
    {
        internal readonly Application application;
        internal Worksheet activeSheet;

        internal Workbook(Application application, string name)
        {
            this.application = application;
            Name = name;
            FullName = name;
            Sheets = new Sheets();
        }

        public string Name { get; private set; }
        public string FullName { get; internal set; }
        public bool ReadOnly { get; internal set; }
        public Sheets Sheets { get; }
        public Sheets Worksheets => Sheets;
        public object ActiveSheet => activeSheet;

        public void Activate()
        {
            application.activeWorkbook = this;
        }

        public void SaveAs(object Filename, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null,
            object Local = null)
        {
            // The file is always SpreadsheetML 2003, whatever FileFormat or the extension says,
            // and the other arguments are ignored; Excel writes the format named.
            string path = Path.GetFullPath(Filename.ToString());
            SpreadsheetMl.Write(this, path);
            FullName = path;
            Name = Path.GetFileName(path);
            ReadOnly = false;
        }

        /// <summary>Saves to its file; a workbook never saved goes into the current folder under its name.</summary>
        public void Save()
        {
            if (ReadOnly)
            {
                throw new COMException(string.Format("'{0}' is read-only.", Name), unchecked((int)0x800A03EC));
            }
            SaveAs(FullName);
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            // An omitted SaveChanges closes without saving here; Excel asks whether to save a
            // changed workbook while DisplayAlerts is true.
            if (Application.Given(SaveChanges) && Convert.ToBoolean(SaveChanges))
            {
                if (Application.Given(Filename)) SaveAs(Filename); else Save();
            }
            application.Workbooks.list.Remove(this);
            if (application.activeWorkbook == this)
            {
                int count = application.Workbooks.list.Count;
                application.activeWorkbook = count > 0 ? application.Workbooks.list[count - 1] : null;
            }
        }

        internal Worksheet AddSheet(string name)
        {
            var sheet = new Worksheet(this, name);
            Sheets.list.Add(sheet);
            if (activeSheet == null) activeSheet = sheet;
            return sheet;
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> list = new List<Worksheet>();

        public int Count => list.Count;

        /// <summary>By 1-based position or by sheet name.</summary>
        public object this[object Index]
        {
            get
            {
                Worksheet found = Index is string name ? list.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= list.Count ? list[Convert.ToInt32(Index) - 1] : null;
                if (found == null)
                {
                    throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
                }
                return found;
            }
        }
    }

    /// <summary>A sheet of Excel 97-2003 size; only the cells written are kept.</summary>
    public class Worksheet
    {
        internal const int MaxRows = 65536, MaxColumns = 256;
        internal readonly Dictionary<(int Row, int Column), Cell> cells = new Dictionary<(int Row, int Column), Cell>();
        internal readonly List<int[]> merges = new List<int[]>();
        internal readonly Dictionary<int, int> columnWidths = new Dictionary<int, int>();
        internal readonly Dictionary<int, double> rowHeights = new Dictionary<int, double>();

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        /// <summary>
        /// Any name is accepted, even one used by another sheet or longer than 31 characters, both
        /// of which Excel rejects.
        /// </summary>
        public string Name { get; set; }
        public Workbook Parent { get; }
        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Cells);
        public Range Columns => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Columns);
        public Range Rows => new Range(this, 1, 1, MaxRows, MaxColumns, RangeKind.Rows);
        public RangeAccess Range => new RangeAccess(this);

        public void Activate()
        {
            Parent.activeSheet = this;
            Parent.Activate();
        }

        internal Cell Find(int row, int column)
        {
            cells.TryGetValue((row, column), out Cell cell);
            return cell;
        }

        internal Cell GetOrAdd(int row, int column)
        {
            if (!cells.TryGetValue((row, column), out Cell cell))
            {
                cells[(row, column)] = cell = new Cell();
            }
            return cell;
        }

        internal int[] MergeAreaOf(int row, int column)
        {
            return merges.Find(m => row >= m[0] && row <= m[2] && column >= m[1] && column <= m[3]);
        }
    }
}
