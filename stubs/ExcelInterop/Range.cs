// Stand-in for the Excel interop classes Range, Borders, Border and Interior: cell values and formats
// (alignment, fill colour, border lines, merged areas) of the in-memory sheets of the Excel stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    internal enum RangeKind { Cells, Columns, Rows }

    internal class BorderLine
    {
        internal object Color, LineStyle, Weight;
    }

    internal class Cell
    {
        internal object Value;
        internal object HorizontalAlignment, VerticalAlignment, InteriorColor;
        internal Dictionary<XlBordersIndex, BorderLine> Borders = new Dictionary<XlBordersIndex, BorderLine>();

        internal Cell Clone()
        {
            var copy = (Cell)MemberwiseClone();
            copy.Borders = Borders.ToDictionary(b => b.Key, b => new BorderLine { Color = b.Value.Color, LineStyle = b.Value.LineStyle, Weight = b.Value.Weight });
            return copy;
        }
    }

    /// <summary>The Range[Cell1, Cell2] property of Application and Worksheet: "A1", "A1:C3" or Range objects.</summary>
    public class RangeAccess
    {
        private readonly Worksheet sheet;

        internal RangeAccess(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                Range a = ToRange(Cell1);
                if (!Application.Given(Cell2)) return a;
                Range b = ToRange(Cell2);
                return new Range(a.sheet, Math.Min(a.row1, b.row1), Math.Min(a.col1, b.col1),
                    Math.Max(a.row2, b.row2), Math.Max(a.col2, b.col2), RangeKind.Cells);
            }
        }

        private Range ToRange(object cell)
        {
            if (cell is Range range) return range;
            string[] parts = cell.ToString().Replace("$", "").Split(':');
            int[] first = Parse(parts[0]), last = Parse(parts[parts.Length - 1]);
            return new Range(sheet, first[0], first[1], last[0], last[1], RangeKind.Cells);
        }

        private static int[] Parse(string reference)
        {
            // Only single A1-style references are read: a defined name or a list such as "A1,C3",
            // both of which Excel accepts, throws here.
            Match m = Regex.Match(reference.Trim().ToUpperInvariant(), "^([A-Z]{1,3})([0-9]+)$");
            if (!m.Success)
            {
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            }
            int column = m.Groups[1].Value.Aggregate(0, (n, ch) => n * 26 + (ch - 'A' + 1));
            return new[] { int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), column };
        }
    }

    public class Range
    {
        internal readonly Worksheet sheet;
        internal readonly int row1, col1, row2, col2;
        private readonly RangeKind kind;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2, RangeKind kind)
        {
            if (row1 < 1 || col1 < 1 || row2 > Worksheet.MaxRows || col2 > Worksheet.MaxColumns)
            {
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            }
            this.sheet = sheet;
            this.row1 = row1; this.col1 = col1; this.row2 = row2; this.col2 = col2;
            this.kind = kind;
        }

        public Worksheet Worksheet => sheet;
        public int Row => row1;
        public int Column => col1;
        public int Count => kind == RangeKind.Columns ? col2 - col1 + 1 : kind == RangeKind.Rows ? row2 - row1 + 1 : (row2 - row1 + 1) * (col2 - col1 + 1);
        public Range Cells => new Range(sheet, row1, col1, row2, col2, RangeKind.Cells);
        public Range Columns => new Range(sheet, row1, col1, row2, col2, RangeKind.Columns);
        public Range Rows => new Range(sheet, row1, col1, row2, col2, RangeKind.Rows);

        /// <summary>The cell at a 1-based row and column counted from the range's top-left cell.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = row1 + Convert.ToInt32(RowIndex) - 1, column = col1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, row, column, row, column, RangeKind.Cells);
            }
        }

        /// <summary>One cell's value, or a 1-based object[,] for several; numbers are kept as double.</summary>
        public object Value
        {
            get
            {
                if (row1 == row2 && col1 == col2) return sheet.Find(row1, col1)?.Value;
                var values = (object[,])Array.CreateInstance(typeof(object), new[] { row2 - row1 + 1, col2 - col1 + 1 }, new[] { 1, 1 });
                foreach (var cell in CellsIn()) values[cell.Key.Row - row1 + 1, cell.Key.Column - col1 + 1] = cell.Value.Value;
                return values;
            }
            set
            {
                if (value is object[,] rows)
                {
                    // An array smaller than the range leaves the remaining cells unchanged here;
                    // Excel fills them with #N/A.
                    int r0 = rows.GetLowerBound(0), c0 = rows.GetLowerBound(1);
                    for (int r = 0; r < Math.Min(rows.GetLength(0), row2 - row1 + 1); r++)
                        for (int c = 0; c < Math.Min(rows.GetLength(1), col2 - col1 + 1); c++)
                            sheet.GetOrAdd(row1 + r, col1 + c).Value = Normalize(rows[r0 + r, c0 + c]);
                    return;
                }
                ForEachCell(cell => cell.Value = Normalize(value));
            }
        }

        /// <summary>The shown text of the top-left cell.</summary>
        public object Text => Show(sheet.Find(row1, col1)?.Value);

        public object HorizontalAlignment
        {
            // A cell never set gives null here, where Excel reports 1 (xlHAlignGeneral).
            get => sheet.Find(row1, col1)?.HorizontalAlignment;
            set => ForEachCell(cell => cell.HorizontalAlignment = value);
        }

        public object VerticalAlignment
        {
            get => sheet.Find(row1, col1)?.VerticalAlignment;
            set => ForEachCell(cell => cell.VerticalAlignment = value);
        }

        public Borders Borders => new Borders(this);
        public Interior Interior => new Interior(this);

        /// <summary>True where the range lies inside one merged area.</summary>
        public object MergeCells
        {
            get
            {
                // A range only partly inside a merged area gives false here; Excel returns null
                // for such a mixed range.
                int[] m = sheet.MergeAreaOf(row1, col1);
                return m != null && row2 <= m[2] && col2 <= m[3];
            }
        }

        public Range MergeArea
        {
            get
            {
                int[] m = sheet.MergeAreaOf(row1, col1);
                return m == null ? new Range(sheet, row1, col1, row1, col1, RangeKind.Cells) : new Range(sheet, m[0], m[1], m[2], m[3], RangeKind.Cells);
            }
        }

        /// <summary>Merges the range (each row alone if Across); only the top-left value stays.</summary>
        public void Merge(object Across)
        {
            bool across = Application.Given(Across) && Convert.ToBoolean(Across);
            for (int r = row1; r <= (across ? row2 : row1); r++)
            {
                int[] area = { r, col1, across ? r : row2, col2 };
                if (area[0] == area[2] && area[1] == area[3]) continue;
                sheet.merges.RemoveAll(m => m[0] <= area[2] && m[2] >= area[0] && m[1] <= area[3] && m[3] >= area[1]);
                // Values other than the top-left one are dropped without a word; Excel first warns
                // about the loss unless DisplayAlerts is false.
                foreach (var cell in CellsIn(area[0], area[1], area[2], area[3]))
                    if (cell.Key != (area[0], area[1])) cell.Value.Value = null;
                sheet.GetOrAdd(area[0], area[1]);
                sheet.merges.Add(area);
            }
        }

        /// <summary>To the destination range, or without one to the clipboard of the application.</summary>
        public object Copy(object Destination = null)
        {
            var copy = new Cell[row2 - row1 + 1, col2 - col1 + 1];
            foreach (var cell in CellsIn()) copy[cell.Key.Row - row1, cell.Key.Column - col1] = cell.Value.Clone();
            // The clipboard is replaced even when a Destination is given; Excel then copies
            // straight to the destination and leaves the clipboard as it was.
            sheet.Parent.application.clipboard = copy;
            if (Destination is Range target) target.PasteSpecial(XlPasteType.xlPasteAll);
            return true;
        }

        public object PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            Cell[,] copy = sheet.Parent.application.clipboard;
            if (copy == null)
            {
                throw new COMException("PasteSpecial method of Range class failed", unchecked((int)0x800A03EC));
            }
            // SkipBlanks and Transpose are ignored and xlPasteComments pastes nothing here; Excel
            // honours them.
            bool values = Paste == XlPasteType.xlPasteValues || Paste == XlPasteType.xlPasteFormulas || Paste == XlPasteType.xlPasteAll || Paste == XlPasteType.xlPasteAllExceptBorders;
            bool formats = Paste == XlPasteType.xlPasteFormats || Paste == XlPasteType.xlPasteAll || Paste == XlPasteType.xlPasteAllExceptBorders;
            for (int r = 0; r < copy.GetLength(0); r++)
                for (int c = 0; c < copy.GetLength(1); c++)
                {
                    Cell source = copy[r, c] ?? new Cell(), target = sheet.GetOrAdd(row1 + r, col1 + c);
                    if (values) target.Value = Operate(target.Value, source.Value, Operation);
                    if (formats)
                    {
                        Cell format = source.Clone();
                        target.HorizontalAlignment = format.HorizontalAlignment;
                        target.VerticalAlignment = format.VerticalAlignment;
                        target.InteriorColor = format.InteriorColor;
                        if (Paste != XlPasteType.xlPasteAllExceptBorders) target.Borders = format.Borders;
                    }
                }
            return true;
        }

        public object ClearContents()
        {
            foreach (var cell in CellsIn().ToList()) cell.Value.Value = null;
            return true;
        }

        /// <summary>Clears alignment, fill and borders, and unmerges the merged areas inside the range.</summary>
        public object ClearFormats()
        {
            foreach (var cell in CellsIn().ToList())
            {
                cell.Value.HorizontalAlignment = cell.Value.VerticalAlignment = cell.Value.InteriorColor = null;
                cell.Value.Borders.Clear();
            }
            sheet.merges.RemoveAll(m => m[0] >= row1 && m[2] <= row2 && m[1] >= col1 && m[3] <= col2);
            return true;
        }

        /// <summary>Column widths (characters) fit the longest shown text; row heights (points) its lines.</summary>
        public object AutoFit()
        {
            // Sizes are estimated, not measured with the cell's font as in Excel: 15 points per
            // line and one character more than the text, so "Total" gives a width of at least 6; a
            // plain cell range, which Excel rejects, is fitted as columns.
            foreach (var cell in CellsIn().ToList())
            {
                string text = Show(cell.Value.Value);
                if (kind == RangeKind.Rows)
                {
                    double height = 15.0 * (text.Split('\n').Length);
                    sheet.rowHeights.TryGetValue(cell.Key.Row, out double h);
                    sheet.rowHeights[cell.Key.Row] = Math.Max(h, height);
                }
                else
                {
                    sheet.columnWidths.TryGetValue(cell.Key.Column, out int w);
                    sheet.columnWidths[cell.Key.Column] = Math.Max(w, text.Length + 1);
                }
            }
            return true;
        }

        internal IEnumerable<KeyValuePair<(int Row, int Column), Cell>> CellsIn()
        {
            return CellsIn(row1, col1, row2, col2);
        }

        private IEnumerable<KeyValuePair<(int Row, int Column), Cell>> CellsIn(int r1, int c1, int r2, int c2)
        {
            return sheet.cells.Where(c => c.Key.Row >= r1 && c.Key.Row <= r2 && c.Key.Column >= c1 && c.Key.Column <= c2);
        }

        internal void ForEachCell(Action<Cell> action)
        {
            for (int r = row1; r <= row2; r++)
                for (int c = col1; c <= col2; c++)
                    action(sheet.GetOrAdd(r, c));
        }

        /// <summary>
        /// A string starting with = stays plain text here; Excel would store it as a formula and
        /// Value would give its result.
        /// </summary>
        internal static object Normalize(object value)
        {
            if (value is char) return value.ToString();
            if (value is IConvertible convertible && convertible.GetTypeCode() >= TypeCode.SByte && convertible.GetTypeCode() <= TypeCode.Decimal)
                return convertible.ToDouble(CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>
        /// Excel's Text follows the cell's number format and column width; here it depends only on
        /// the value's type and the current culture.
        /// </summary>
        internal static string Show(object value)
        {
            if (value == null) return string.Empty;
            if (value is bool b) return b ? "TRUE" : "FALSE";
            if (value is DateTime d) return d.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static object Operate(object target, object source, XlPasteSpecialOperation operation)
        {
            if (operation == XlPasteSpecialOperation.xlPasteSpecialOperationNone) return source;
            if ((target != null && !(target is double)) || (source != null && !(source is double))) return target;
            double a = target == null ? 0 : (double)target, b = source == null ? 0 : (double)source;
            switch (operation)
            {
                case XlPasteSpecialOperation.xlPasteSpecialOperationAdd: return a + b;
                case XlPasteSpecialOperation.xlPasteSpecialOperationSubtract: return a - b;
                case XlPasteSpecialOperation.xlPasteSpecialOperationMultiply: return a * b;
                // Dividing by an empty or zero cell gives infinity or NaN here, where Excel shows
                // #DIV/0!.
                default: return a / b;
            }
        }
    }

    /// <summary>All borders of a range: a value set here goes to each edge of every cell.</summary>
    public class Borders
    {
        private static readonly XlBordersIndex[] Edges = { XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight };
        private readonly Range range;

        internal Borders(Range range)
        {
            this.range = range;
        }

        public Border this[XlBordersIndex Index] => new Border(range, Index);

        public object Color { get => this[XlBordersIndex.xlEdgeLeft].Color; set => Set(line => line.Color = value); }
        public object LineStyle { get => this[XlBordersIndex.xlEdgeLeft].LineStyle; set => Set(line => line.LineStyle = value); }
        public object Weight { get => this[XlBordersIndex.xlEdgeLeft].Weight; set => Set(line => line.Weight = value); }

        private void Set(Action<BorderLine> set)
        {
            range.ForEachCell(cell =>
            {
                foreach (XlBordersIndex edge in Edges)
                {
                    if (!cell.Borders.TryGetValue(edge, out BorderLine line)) cell.Borders[edge] = line = new BorderLine();
                    set(line);
                }
            });
        }
    }

    /// <summary>One border of a range: an outer edge, the inner lines or the diagonals of its cells.</summary>
    public class Border
    {
        private readonly Range range;
        private readonly XlBordersIndex index;

        internal Border(Range range, XlBordersIndex index)
        {
            this.range = range;
            this.index = index;
        }

        public object Color { get => First()?.Color; set => Set(line => line.Color = value); }
        public object LineStyle { get => First()?.LineStyle; set => Set(line => line.LineStyle = value); }
        public object Weight { get => First()?.Weight; set => Set(line => line.Weight = value); }

        private BorderLine First()
        {
            foreach (var (row, column, edge) in Lines())
            {
                Cell cell = range.sheet.Find(row, column);
                return cell != null && cell.Borders.TryGetValue(edge, out BorderLine line) ? line : null;
            }
            return null;
        }

        private void Set(Action<BorderLine> set)
        {
            foreach (var (row, column, edge) in Lines())
            {
                Cell cell = range.sheet.GetOrAdd(row, column);
                if (!cell.Borders.TryGetValue(edge, out BorderLine line)) cell.Borders[edge] = line = new BorderLine();
                set(line);
            }
        }

        private IEnumerable<(int, int, XlBordersIndex)> Lines()
        {
            for (int r = range.row1; r <= range.row2; r++)
                for (int c = range.col1; c <= range.col2; c++)
                {
                    switch (index)
                    {
                        case XlBordersIndex.xlEdgeLeft: if (c == range.col1) yield return (r, c, index); break;
                        case XlBordersIndex.xlEdgeRight: if (c == range.col2) yield return (r, c, index); break;
                        case XlBordersIndex.xlEdgeTop: if (r == range.row1) yield return (r, c, index); break;
                        case XlBordersIndex.xlEdgeBottom: if (r == range.row2) yield return (r, c, index); break;
                        case XlBordersIndex.xlInsideVertical: if (c < range.col2) yield return (r, c, XlBordersIndex.xlEdgeRight); break;
                        case XlBordersIndex.xlInsideHorizontal: if (r < range.row2) yield return (r, c, XlBordersIndex.xlEdgeBottom); break;
                        default: yield return (r, c, index); break;
                    }
                }
        }
    }

    /// <summary>The fill of a range.</summary>
    public class Interior
    {
        private readonly Range range;

        internal Interior(Range range)
        {
            this.range = range;
        }

        public object Color
        {
            // An unfilled cell gives null here; Excel returns 16777215, white, for a cell with no
            // fill.
            get => range.sheet.Find(range.row1, range.col1)?.InteriorColor;
            set => range.ForEachCell(cell => cell.InteriorColor = value);
        }
    }
}
