/*
 * A named worksheet that holds its rows in a list, in the order they were added, and lets callers
 * read a row by its position.
 */
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    internal class ExcelXmlWorksheet
    {
        #region Private Members

        /// <summary>
        /// The list position is the row's index; a row's own cell map keeps its column indices
        /// separately.
        /// </summary>
        private List<ExcelXmlRow> m_Rows
          = new List<ExcelXmlRow>();

        /// <summary>
        /// Starts empty rather than null, so an unnamed sheet still has a usable Name.
        /// </summary>
        private string m_Name = string.Empty;

        #endregion

        #region Constructors

        public ExcelXmlWorksheet()
        {}

        /// <summary>
        /// Sets the name through the property, so it goes through the same setter as later changes.
        /// </summary>
        public ExcelXmlWorksheet(string name)
        {
            Name = name;
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        /// <summary>
        /// Assigning replaces the whole list, and earlier references to the old list no longer
        /// reflect the sheet.
        /// </summary>
        public List<ExcelXmlRow> Rows
        {
            get
            {
                return m_Rows;
            }
            set
            {
                m_Rows = value;
            }
        }
        #endregion

        #region Indexors
        /// <summary>
        /// Read-only, and a position outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public ExcelXmlRow this[int index]
        {
            get
            {
                return Rows[index];
            }
        }

        #endregion
    }
}
