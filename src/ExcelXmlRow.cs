/*
 * A row held as a sparse map from column index to cell, so only the columns that hold a cell take
 * up entries; the indexer and MaxIndex both read that one map.
 */
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    internal class ExcelXmlRow
    {
        /// <summary>
        /// Keys are column indices; gaps between keys are columns that have no cell.
        /// </summary>
        private Dictionary<int, ExcelXmlCell> m_Cells
            = new Dictionary<int, ExcelXmlCell>();

        #region Public Properties

        public Dictionary<int, ExcelXmlCell> Cells
        {
            get { return m_Cells; }
            set { m_Cells = value; }
        }

        /// <summary>
        /// Reading a column with no entry throws KeyNotFoundException, while assigning adds the
        /// entry or replaces the existing one.
        /// </summary>
        public ExcelXmlCell this[int index]
        {
            get
            {
                return Cells[index];
            }
            set
            {
                Cells[index] = value;
            }
        }

        /// <summary>
        /// Scans every key and starts from 0, so an empty row gives 0 and keys {3, 7} give 7.
        /// </summary>
        public int MaxIndex
        {
            get
            {
                int max = 0;
                foreach(int index in m_Cells.Keys)
                {
                    if(index > max)
                        max = index;
                }
                return max;
            }
        }

        #endregion
    }
}
