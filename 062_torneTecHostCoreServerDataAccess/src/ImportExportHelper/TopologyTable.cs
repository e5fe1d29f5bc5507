using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Diagnostics;
using System.Reflection;

namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    /// <summary>
    /// This class represents the table data. This class is main class holding the table's information like
    /// rows, columns. This class build the table layout by reading the layout from the configuration file.
    /// </summary>
    public class TopologyTable
    {
        #region Variable Declaration

        /// <summary>
        /// List of rows
        /// </summary>
        protected List<string[]> rows;

        /// <summary>
        /// Collection of columns in this table
        /// </summary>
        protected Dictionary<string, ColumnInfo> columns = new Dictionary<string, ColumnInfo>();

        /// <summary>
        /// Defines a table type
        /// </summary>
        private TopologyTableType tableType;

        /// <summary>
        /// cell value seperator, useful only if column value expects mutiple values
        /// </summary>
        private string cellValueSeperator = string.Empty;

        /// <summary>
        /// Display column header as a row in the table or not
        /// </summary>
        private bool displayColumnHeader = true;
        
        #endregion

        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="tableType"></param>
        public TopologyTable(TopologyTableType tableType)
        {
            // The table type must be set before BuildColumns, which uses it to pick the layout
            // node.
            this.tableType = tableType;
            this.rows = new List<string[]>();
            this.BuildColumns();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cell value seperator
        /// </summary>
        public string CellValueSeperator
        {
            get { return cellValueSeperator; }
            set { this.cellValueSeperator = value; }
        }

        /// <summary>
        /// Rows
        /// </summary>
        public List<string[]> Rows
        {
            get { return this.rows; }
        }

        /// <summary>
        /// Column collection
        /// </summary>
        public Dictionary<string, ColumnInfo> Columns
        {
            get
            {
                return this.columns;
            }
        }

        /// <summary>
        /// Whether to display column header or not
        /// </summary>
        public bool DisplayColumnHeader
        {
            get
            {
                return this.displayColumnHeader;
            }
        }

        #endregion
  
        #region Methods

        #region Table layout building

        /// <summary>
        /// Builds the table layout by reading the layout defintion from the configuration file
        /// 
        /// </summary>
        private void BuildColumns()
	    {
            this.LoadTableLayout();
        }

        /// <summary>
        /// Loads table layout defintion from the configuration file and build the layout
        /// </summary>
        private void LoadTableLayout()
        {
            try
            {
                string currentDir = Directory.GetCurrentDirectory();
                // The working directory is tried first; the environment-variable path is used only
                // when no layout file exists there.
                string filePath = currentDir + Path.DirectorySeparatorChar.ToString() + "ImportExportLayout.xml";
                if (!File.Exists(filePath))
                {
                    // If the variable is unset the path begins with the backslash, and doc.Load
                    // then fails.
                    filePath = Environment.GetEnvironmentVariable("TORNETEC_ROOT") +
                               @"\ConfigurationDesk\bin\ImportExportLayout.xml";
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);
                XmlNode layoutNode = doc.SelectSingleNode("Layouts");
                XmlNode node = null;
                switch (this.tableType)
                {
                    case TopologyTableType.BoardSummary:
                        node = layoutNode.SelectSingleNode("HWTLayout/BoardSummaryTable");
                        break;

                    case TopologyTableType.IORouting:
                        node = layoutNode.SelectSingleNode("HWTLayout/IORoutingTable");
                        break;

                    case TopologyTableType.SingleUnitWiringInfo:
                        node = layoutNode.SelectSingleNode("WiringInfoLayout/SingleUnitWiringInfo");
                        break;

                    case TopologyTableType.RackSystemWiringInfo:
                        node = layoutNode.SelectSingleNode("WiringInfoLayout/RackSystemWiringInfo");
                        break;

                    case TopologyTableType.DeviceTopology:
                        node = layoutNode.SelectSingleNode("DeviceTopologyLayout");
                        break;

                    case TopologyTableType.ModelTopology:
                        node = layoutNode.SelectSingleNode("ModelTopologyLayout");
                        break;
                    case TopologyTableType.HardwareResourceTable:
                        node = layoutNode.SelectSingleNode("HardwareResourceTableLayout");
                        break;
                    case TopologyTableType.ExternalWiring:
                        node = layoutNode.SelectSingleNode("ExternalWiringTableLayout");
                        break;
                    // Unlisted table types leave the table with no columns, so AddRow always
                    // returns false for them.
                    default:
                        return;
                }

                // A missing attribute yields false here, overriding the field's initial value of
                // true.
                this.displayColumnHeader = CommonHelper.GetAttribute<bool>(node.Attributes, "displayColumnHeader");
                this.cellValueSeperator = CommonHelper.GetAttribute<string>(node.Attributes, "cellValueSeperator");
                if (this.cellValueSeperator == null)
                    this.cellValueSeperator = string.Empty;

                // Build columns
                XmlNodeList columnNodes = node.SelectNodes("Columns/Column");
                int index = 0;
                // determine DataContractHelper library
                Type helperType = Type.GetType(CommonHelper.GetAttribute<string>(node.Attributes, "propertySetterGetter"));

                foreach (XmlNode colNode in columnNodes)
                {
                    string id = CommonHelper.GetAttribute<string>(colNode.Attributes, "name");
                    if (id == null) id = string.Empty;

                    string displayName = CommonHelper.GetAttribute<string>(colNode.Attributes, "displayName");
                    if (displayName == null) displayName = string.Empty;

                    string prefix = CommonHelper.GetAttribute<string>(colNode.Attributes, "prefix");
                    if (prefix == null) prefix = string.Empty;

                    string suffix = CommonHelper.GetAttribute<string>(colNode.Attributes, "suffix");
                    if (suffix == null) suffix = string.Empty;

                    bool visible = CommonHelper.GetAttribute<bool>(colNode.Attributes, "visible");

                    string colIndex = CommonHelper.GetAttribute<string>(colNode.Attributes, "index");
                    if (colIndex == null) colIndex = string.Empty;
                    // A missing index attribute becomes an empty string, which Convert.ToInt32
                    // rejects with a FormatException.
                    index = Convert.ToInt32(colIndex);

                    // DataContract attributes
                    XmlNode contractNode = colNode.SelectSingleNode("DataContract");
                    string type = CommonHelper.GetAttribute<string>(contractNode.Attributes, "type");
                    if (type == null) type = string.Empty;

                    string propertyName = CommonHelper.GetAttribute<string>(contractNode.Attributes, "propertyName");
                    if (propertyName == null) propertyName = string.Empty;

                    string propertyType = CommonHelper.GetAttribute<string>(contractNode.Attributes, "propertyType");
                    if (propertyType == null) propertyType = string.Empty;

                    // default setter and getter
                    MethodInfo getter = helperType.GetMethod("Default_GetterFunction", BindingFlags.Static | BindingFlags.NonPublic);
                    MethodInfo setter = helperType.GetMethod("Default_SetterFunction", BindingFlags.Static | BindingFlags.NonPublic);

                    // Overriden property setter/getter
                    string propertyGetter = CommonHelper.GetAttribute<string>(contractNode.Attributes, "propertyGetter");
                    string propertySetter = CommonHelper.GetAttribute<string>(contractNode.Attributes, "propertySetter");
                    if (propertyGetter != null && propertyGetter != string.Empty)
                    {
                        getter = helperType.GetMethod(propertyGetter, BindingFlags.Static | BindingFlags.NonPublic);
                    }
                    if (propertySetter != null && propertySetter != string.Empty)
                    {
                        setter = helperType.GetMethod(propertySetter, BindingFlags.Static | BindingFlags.NonPublic);
                    }

                    string av = CommonHelper.GetAttribute<string>(contractNode.Attributes, "allowedValues");
                    if (av == null) av = string.Empty;

                    DataContract dc = new DataContract(type, propertyName, propertyType, av, getter, setter);

                    ColumnInfo info = new ColumnInfo(id, displayName, prefix, suffix, index, visible, dc, this);
                    // Column names must be unique; a duplicate name throws ArgumentException, and
                    // all missing names share the empty-string key.
                    this.columns.Add(id, info);
                }
            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the exception's stack trace to this method.
                throw ex;
            }
        }
        #endregion

        #region Add Rows

        /// <summary>
        /// Adds a row to the give square column count
        /// </summary>
        /// <param name="values">Values for this row</param>
        /// <returns> success or failure</returns>
        public bool AddRow(string[] values)
        {
            // A row must have exactly one value per configured column; otherwise nothing is stored
            // and false is returned.
            if (values == null ||
                this.columns == null || 
                this.columns.Count == 0 ||
                values.Length != this.columns.Count)
            {
                return false;
            }
            if (this.rows != null)
            {
                this.rows.Add(values);                
            }            
            return true;
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Gets a specified row
        /// </summary>
        /// <param name="rowNum">row index</param>
        /// <returns>String array for the specified row</returns>
        public string[] this[int rowNum]
        {
            get
            {
                // Throws rather than returning null for an index outside 0 to Count - 1.
                if (rowNum < 0 || rowNum >= this.rows.Count)
                {
                    throw new IndexOutOfRangeException("Row index is out of limits");
                }
                return this.rows[rowNum];
            }
        }

        #endregion

        #region Get aligned contents

        /// <summary>
        /// Gets StringBuilder object containing table layout and values with default column widths
        /// </summary>
        /// <returns>String builder</returns>
        public StringBuilder GetAlignedContents()
        {
            return this.GetAlignedContents(null);
        }
        
        /// <summary>
        /// Returns content which contains table layout and values with aligned for each column
        /// </summary>
        /// <param name="columnWidths">Column widths, if not given appropriate column widths are calculated</param>
        /// <returns>String buffer containing the table layout aligned appropriately</returns>
        public StringBuilder GetAlignedContents(int[] columnWidths)
        {
            StringBuilder content = new StringBuilder();

            if (this.rows == null ||
                this.columns == null ||
                this.columns.Count == 0)
            {
                return content;
            }

            if (columnWidths == null)
            {
                // Computed widths cover every column but the last, matching the loops below, which
                // never pad the last column.
                columnWidths = this.GetAppropriateColumnWidthForAll();
            }

            string results = string.Empty;
            int i = 0;
            int count = 0;
            // Append column header if display is set to true
            if (this.displayColumnHeader)
            {
                // Columns are visited in dictionary order, which is assumed to follow the
                // configured index order.
                foreach (ColumnInfo info in this.columns.Values)
                {
                    results += info.DisplayName;
                    if (i < this.columns.Values.Count - 1)
                    {
                        count += columnWidths[i];
                        // The header pads against a running total, e.g. widths 10 and 12 pad to
                        // 10, then to 22 plus the earlier tab.
                        results = results.PadRight(count);
                        results += '\t';
                        ++count;
                    }
                    ++i;
                }
                content.AppendLine(results);
            }

            // Loop through row by row
            foreach (string[] rowValues in this.rows)
            {
                i = 0;
                foreach (ColumnInfo info in this.columns.Values)
                {
                    // Row values are read by position, not by each column's Index property.
                    results = rowValues[i];
                    if (results == null) results = string.Empty;

                    // Prefix, suffix and separator are added only to non-empty cells, so empty
                    // cells stay blank apart from padding.
                    if (results != string.Empty)
                    {
                        results = info.Prefix + results + info.Suffix;
                        if (i < (this.columns.Count - 1))
                            results += this.cellValueSeperator;
                    }
                    // Align the column width
                    if (i < this.columns.Count-1)
                        results = results.PadRight(columnWidths[i]);
                    
                    content.Append(results);
                    content.Append('\t');
                    ++i;
                
                }// End of inner for loop for each row values
                
                content.AppendLine(string.Empty);

            }// end of outer for loop for each row loop
            // The full table text is also written to trace listeners.
            Trace.WriteLine(content.ToString());
            return content;
        }

        #endregion

        #region Column indexer

        /// <summary>
        /// Gets the column index for the given column id
        /// </summary>
        /// <param name="columnId">Column id</param>
        /// <returns>Column index</returns>
        public int GetColumnIndex(string columnId)
        {
            foreach (ColumnInfo info in this.columns.Values)
            {
                if (string.Compare(info.ColumnId, columnId, true) == 0)
                {
                    return info.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Gets the column info for the given index
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>Column Info or null</returns>
        public ColumnInfo GetColumnAt(int index)
        {
            // Returns null for out-of-range indices; Count itself passes this check and then falls
            // to the scan, which returns null unless a column has that index.
            if (index > this.columns.Count || index < 0)
            {
                return null;
            }
            foreach (ColumnInfo info in this.columns.Values)
            {
                if (info.Index == index)
                {
                    return info;
                }
            }
            return null;
        }
        #endregion
        
        #region Private functionality

        /// <summary>
        /// Calculates appropriate column width for a given column
        /// </summary>
        /// <param name="columnInfo">Column info</param>
        /// <returns>Width for the column</returns>
        public int GetAppropriateColumnWidth(ColumnInfo columnInfo)
        {
            if (this.rows == null)
            {
                return 0;
            }
            string[] collection = null;
            if (this.displayColumnHeader)
            {
                // One extra slot holds the header text so the width also fits the column title.
                collection = new string[this.rows.Count + 1];
            }
            else
            {
                collection = new string[this.rows.Count];
            }
            int i = 0;
            foreach (string[] rowCollection in this.rows)
            {
                // The space after the prefix makes each measured value one character wider than
                // the text actually printed.
                collection[i] = columnInfo.Prefix + " " + rowCollection[columnInfo.Index] + columnInfo.Suffix;                
                ++i;
            }
            if (this.displayColumnHeader)
            {
                collection[collection.Length - 1] = columnInfo.DisplayName;
            }
            if (collection.Length != 0)
            return CommonHelper.FindLongest(collection).Length + 5;
            
            return 0;
        }

        /// <summary>
        /// Get appropriate column widths
        /// </summary>
        /// <returns>integer array indicating prefer column width</returns>
        public int[] GetAppropriateColumnWidthForAll()
        {
            if (this.columns == null)
            {
                // Without columns a single zero width is returned.
                return new int[1];
            }
            // One width per column except the last; a table with no columns would need a negative
            // length here and throw.
            int[] preferWidth = new int[this.columns.Count - 1];
            int i = 0;
            foreach (ColumnInfo col in this.columns.Values)
            {
                // Stops before the last column, whose output is never padded.
                if (i == this.columns.Count-1) break; // exclude the last column
                preferWidth[i] = this.GetAppropriateColumnWidth(col);
                ++i;
            }
            return preferWidth;
        }

        /// <summary>
        /// Trims the prefix or suffix from the given cell value for the specified column
        /// </summary>
        /// <param name="cellValue">Cell value</param>
        /// <param name="columnId">Column Id</param>
        /// <returns>Trimmed string</returns>
        public string Trim(string cellValue, string columnId)
        {
            if (cellValue == null || cellValue == string.Empty)
            {
                return string.Empty;
            }
            // The column id must exist, or the dictionary lookup throws KeyNotFoundException.
            ColumnInfo columnInfo = this.columns[columnId];
            // Prefix and suffix are removed by length alone, without checking their text; a value
            // shorter than them throws.
            cellValue = cellValue.Remove(0, columnInfo.Prefix.Length);
            if (columnInfo.Suffix.Length != 0)
            {
                cellValue = cellValue.Remove(cellValue.Length - columnInfo.Suffix.Length);
            }
            return cellValue.Trim();
        }
 
        #endregion

        #endregion
  
    }
}
