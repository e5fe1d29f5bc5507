using System;

namespace torneTec.HostCoreServer.DataAccess.ImportExportHelper
{
    /// <summary>
    /// Encapsulates the column layout details
    /// </summary>
    public class ColumnInfo
    {
        #region Construction
        
        /// <summary>
        /// Initializes an instance of this type.
        /// </summary>
        /// <param name="columnId">Column identifier</param>
        /// <param name="displayName">Display name for this column</param>
        /// <param name="prefix">Prefix any</param>
        /// <param name="suffix">Suffix any</param>
        /// <param name="index">Index of the column in the table</param>
        /// <param name="visible">is visible column</param>
        /// <param name="dc">Data contract info, expected to be object returned by the type defined by <see cref="DataContract"/> </param>
        public ColumnInfo(string columnId, string displayName, string prefix, string suffix, int index, bool visible, 
            DataContract dc, TopologyTable parent)
        {
            // The arguments are stored without validation, so a null id, name, prefix or suffix
            // would make later string operations throw.
            this.columnId = columnId;
            this.displayName = displayName;
            this.prefix = prefix;
            this.suffix = suffix;
            // This is the position used by GetColumnAt and GetColumnIndex; it is read from the
            // layout file and need not match dictionary order.
            this.index = index;
            this.visible = visible;
            this.dataContract = dc;
            // Keeps a back-reference so a column can reach its owning table.
            this.parent = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Column identification name
        /// </summary>
        public string ColumnId
        {
            get { return columnId; }
        }

        /// <summary>
        /// Display name for this column
        /// </summary>
        public string DisplayName
        {
            get { return this.displayName; }
        }

        /// <summary>
        /// Suffix for the column
        /// </summary>
        public string Suffix
        {
            get { return this.suffix; }
        }

        /// <summary>
        /// Prefix for the column
        /// </summary>
        public string Prefix
        {
            get { return this.prefix; }
        }
        
        /// <summary>
        /// Index of the column in the table
        /// </summary>
        public int Index
        {
            get { return this.index; }
            set
            {
                // Changing the index after loading affects lookups and width calculation, but not
                // the positional reading of row values in GetAlignedContents.
                this.index = value;
            }
        }

        /// <summary>
        /// Is visible?
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
        }

        /// <summary>
        /// Holds data contract for this column. Used for serializing and deserializing
        /// </summary>
        public DataContract DataContract
        {
            get { return this.dataContract; }
        }

        /// <summary>
        /// Parent object
        /// </summary>
        public TopologyTable ParentTable
        {
            get { return this.parent; }
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Returns a string representation of this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("At index({0}), {1}",this.index, this.columnId);
        }
        #endregion

        #region Private variables, functions ---------------------------

        /// <summary>
        /// Column Id, typically used to internal processing and refer column type
        /// </summary>
        private string columnId = string.Empty;

        /// <summary>
        /// Display name for this column, this is used to display in the table.
        /// </summary>
        private string displayName = string.Empty;

        /// <summary>
        /// Suffix
        /// </summary>
        private string suffix = string.Empty;

        /// <summary>
        /// Prefix
        /// </summary>
        private string prefix = string.Empty;

        /// <summary>
        /// Column index of the column
        /// </summary>
        private int index;

        /// <summary>
        /// Flag to represent whether to be visible or not
        /// </summary>
        private bool visible = true;

        /// <summary>
        /// Data Contract
        /// </summary>
        private DataContract dataContract;

        /// <summary>
        /// Parent object
        /// </summary>
        private TopologyTable parent;

        #endregion
    }
    // end of class ColumnInfo
}
