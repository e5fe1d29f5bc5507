using System;

namespace torneTec.HostCoreServer.DataAccess.ExcelHelper
{
    /// <summary>
    /// This type holds the cell specific information. It holds cell's location on the sheet and value at the location
    /// </summary>
    public struct CellInfo
    {
        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="row">row number</param>
        /// <param name="column">column number</param>
        public CellInfo(int row, int column)
        {
            // Row and column are stored as given; no range check is made, so zero or negative
            // indices are accepted.
            rowIndex = row;
            columnIndex = column; 
        }

        #endregion        

        #region Variable declaration

        /// <summary>
        /// raw number of the cell on the excel sheet
        /// </summary>
        private int rowIndex;

        /// <summary>
        /// column number of the cell on the excel sheet
        /// </summary>
        private int columnIndex;

        #endregion
        
        #region Properties

        /// <summary>
        /// Row number of the cell
        /// </summary>
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
            }
        }

        /// <summary>
        /// column of the cell
        /// </summary>
        public int ColumnIndex
        {
            get { return columnIndex; }
            set
            {
                columnIndex = value;
            }
        }

        /// <summary>
        /// Just to normalize if there are any empty cells
        /// </summary>
        public static CellInfo Empty
        {
            get
            {
                // The default struct has both indices zero, so Empty compares equal to any
                // CellInfo created with row 0 and column 0.
                return new CellInfo();
            }
        }
            
        #endregion

        #region Overridden functions

        /// <summary>
        /// Overridable, string representation for the row Index and column index
        /// </summary>
        /// <returns></returns>
        override public string ToString()
        {
            // The label reads "RowIndx" as written; anything parsing this text must match that
            // spelling.
            return string.Format("RowIndx: {0}, ColumnIndex: {1}", rowIndex, columnIndex);
        }

        #endregion
    }
}
