/*
 * Wraps a DataGridView in a user control for editing a small numeric table of flow against
 * pressure drop, with copy, paste, clear and restore commands on a toolbar and a context menu. The
 * designer wires the grid and menu events to the handlers here. Those handlers either call the
 * private clipboard and clearing helpers or raise the public events so the host can recalculate or
 * restore. m_SelectedGridColumn is shared state: cell and header clicks write it, and the
 * calculate button and cell-leave handler read it to tell whether the third column is active.
 * Input is checked per cell while editing, which sets error text, and again across the whole grid
 * in HasErrorText before the calculate event is raised.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Drawing;
using System.Collections.Generic;
namespace SELDALIX.SSP
{
    public partial class CustomGrid : UserControl
    {
        /// <summary>
        /// Index of the working column, starting at 1. Cell clicks set it to 0, 1 or 2, while
        /// header clicks set it to whatever header index was clicked.
        /// </summary>
        internal int m_SelectedGridColumn = 1;
        internal int SelectedGridColumn
        {
            get
            {
                return m_SelectedGridColumn;
            }
        }

        /// <summary>
        /// Write-only. The bound table needs at least two columns, because Columns[0] and
        /// Columns[1] are indexed right after binding. ClearAllCells assigns dgvRange.DataSource
        /// directly rather than going through this setter, so this tagging does not run on that
        /// path.
        /// </summary>
        public DataTable DataSource
        {
            set
            {
                dgvRange.DataSource = value;
                dgvRange.Columns[0].Tag = "Flow";
                dgvRange.Columns[1].Tag = "Pressure drop";
            }
        }

        public CustomGrid()
        {
            InitializeComponent();
        }

        private void tsbCopy_Click(object sender, EventArgs e)
        {
            CopyClipboard();
        }

        private void tsbPaste_Click(object sender, EventArgs e)
        {
            PasteClipboard();
        }

        //Sets all column mode to NotSortable after Sort is completed.
        private void dgvRange_Sorted(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn col in dgvRange.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Highlights the clicked column and makes it the working column. Any column other than 0
        /// and 1 is treated as column 2 when the grid has one.
        /// </summary>
        private void dgvRange_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The third column's shading is reset first, so a click on column 0 or 1 also unshades
            // it; the later branches only reset the columns they handle.
            if (dgvRange.Columns.Count == 3)
            {
                dgvRange.Columns[2].DefaultCellStyle.BackColor = Color.White;
            }

            if (e.ColumnIndex == 0)
            {
                m_SelectedGridColumn = 0;
                dgvRange.Columns[0].DefaultCellStyle.BackColor = Color.LightGray;
                dgvRange.Columns[1].DefaultCellStyle.BackColor = Color.White;
            }
            else if (e.ColumnIndex == 1)
            {
                m_SelectedGridColumn = 1;
                dgvRange.Columns[1].DefaultCellStyle.BackColor = Color.LightGray;
                dgvRange.Columns[0].DefaultCellStyle.BackColor = Color.White;
            }
            else if (dgvRange.Columns.Count > 2)
            {
                m_SelectedGridColumn = 2;
                dgvRange.Columns[2].DefaultCellStyle.BackColor = Color.LightGray;
                dgvRange.Columns[0].DefaultCellStyle.BackColor = Color.White;
                dgvRange.Columns[1].DefaultCellStyle.BackColor = Color.White;
            }
            // Selection collapses to one cell in the working column, so the highlighted cell
            // always follows m_SelectedGridColumn rather than simply the clicked cell.
            dgvRange.ClearSelection();
            // A header click reports row -1, so row 0 of the working column is selected instead;
            // that path needs the grid to have at least one row.
            if (e.RowIndex != -1)
            {
                dgvRange[m_SelectedGridColumn, e.RowIndex].Selected = true;
            }
            else
            {
                dgvRange[m_SelectedGridColumn, 0].Selected = true;
            }
        }

        /// <summary>
        /// This handler only sets or clears ErrorText and never cancels the edit, so the user can
        /// leave an invalid cell; HasErrorText reads these texts later before the calculate event
        /// is raised.
        /// </summary>
        private void dgvRange_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                string strValue = dgvRange.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString();
                
                // The style allows signs and exponents, but any '-' fails the check, so "-5" and
                // "1e-3" get the error text while "1e3" passes.
                if (!isNumeric(Convert.ToString(strValue), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent) || strValue.Contains("-"))
                {
                    // Empty text fails the parse but has its error cleared, so blank cells are
                    // accepted.
                    if (strValue != String.Empty)
                    {
                        dgvRange.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = FormTranslator.Translate("SELDALIX.SSP.Tooltip.OnlyNumericValuesAreAllowed", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Only numeric values are allowed");
                        
                    }
                    else
                    {
                        dgvRange.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "";
                    }
                }
                else
                {
                    dgvRange.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Pressuredrop", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Pressure Drop"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyClipboard();
        }

        private void tsmicopyAll_Click(object sender, EventArgs e)
        {
            CopyAllClipboard();
        }

        private void tsmipaste_Click(object sender, EventArgs e)
        {
            PasteClipboard();
        }

        /// <summary>
        /// Only forwards to the host; the grid itself is left unchanged here, unlike the clear
        /// button, which also rebuilds the table.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (OnRestoreClick != null)
                OnRestoreClick(sender, e);
        }

        private void tsbCalcRange_Click(object sender, EventArgs e)
        {
            // While the third column is the working column, the button does nothing.
            if (SelectedGridColumn == 2)
            {
                return;
            }

            // The calculate event fires only when no cell is invalid; with more than two columns,
            // the measured event follows it and passes the grid itself as its argument.
            if (!HasErrorText())
            {
                if (OnCalculateRangeClick != null)
                    OnCalculateRangeClick(sender, e);
                if (dgvRange.Columns.Count > 2)
                {
                    if (OnMeasuredPDCellClick != null)
                        OnMeasuredPDCellClick(dgvRange);
                }
            }
        }

        //Delegate for the event that gets called when the reset related to Nominal range occurs.
        public delegate void OnRestoreClickHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised by both the restore button and the clear button; the clear button raises it
        /// before replacing the table.
        /// </summary>
        public event OnRestoreClickHandler OnRestoreClick;

        //Delegate for the event that gets called when the CalcRange event occurs.
        public delegate void OnCalculateRangeClickHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised only from tsbCalcRange_Click, after HasErrorText returns false and while the
        /// third column is not the working column.
        /// </summary>
        public event OnCalculateRangeClickHandler OnCalculateRangeClick;

        //Delegate for the event that gets called when the CIP CHeck event occurs.
        public delegate void OnMeasuredPDCellClickHandler(object sender);

        /// <summary>
        /// Raised from the calculate button with the grid as argument, and from cell leave with the
        /// event sender whenever the third column is the working column.
        /// </summary>
        public event OnMeasuredPDCellClickHandler OnMeasuredPDCellClick;

        private void dgvRange_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Letters, including 'e', and symbols such as '+' are dropped, so exponents cannot be
            // typed here; '-', '.' and ',' count as punctuation and get through, and pasted text
            // is not filtered at all.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void dgvRange_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // Suppressing the key stops the grid's default Tab move, so the cell chosen below
                // is the only move made.
                e.SuppressKeyPress = true;
                int columnIndex = dgvRange.CurrentCell.ColumnIndex;
                int rowIndex = dgvRange.CurrentCell.RowIndex;
                dgvRange.BeginEdit(true);

                // With two columns this tests for column 0. Tab moves down one row in the same
                // column, except that from column 0 past row 7, or on the last row, it moves right
                // to column 1 on the same row.
                if (columnIndex == dgvRange.Columns.Count - 2)
                {
                    // Example with two columns and ten rows: Tab from (0,3) goes to (0,4), from
                    // (0,8) to (1,8), and from (0,9) to (1,9). With three columns this branch
                    // tests column 1 instead, yet its targets are still columns 0 and 1.
                    if (rowIndex < 8 && rowIndex + 1 < dgvRange.RowCount)
                        dgvRange.CurrentCell = dgvRange[0, rowIndex + 1];
                    else
                        dgvRange.CurrentCell = dgvRange[1, rowIndex];
                }
                else if (rowIndex + 1 < dgvRange.RowCount)
                {
                    // Any other column, including column 2 in a three-column grid, moves to column
                    // 1 on the next row; on the last row Tab does nothing, since the key was
                    // already suppressed.
                    dgvRange.CurrentCell = dgvRange[1, rowIndex + 1];
                }
            }
        }

        private void tsbClear_Click(object sender, EventArgs e)
        {
            // The host's restore handler runs first, so any table it binds is then replaced by the
            // blank one built in ClearAllCells.
            if (OnRestoreClick != null)
                OnRestoreClick(sender, e);
            ClearAllCells();
        }

        private void tsmiclear_Click(object sender, EventArgs e)
        {
            // Clears only the selected cells in place, keeping the rows and the binding.
            ClearSelectedCells();
        }

        private void dgvRange_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (m_SelectedGridColumn == 2)
            {
                if (OnMeasuredPDCellClick != null)
                    OnMeasuredPDCellClick(sender);
            }
        }

        private void dgvRange_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            m_SelectedGridColumn = e.ColumnIndex;
        }

        #region "User defined function definitions..."

        private void ClearSelectedCells()
        {
            foreach (DataGridViewCell cell in dgvRange.SelectedCells)
            {
                // Each cell is reset to its own new-row default instead of a fixed value.
                cell.Value = cell.DefaultNewRowValue;
            }
        }

        /// <summary>
        /// Builds a fresh table whose column names are the grid's current header texts, then binds
        /// it in place of the old source.
        /// </summary>
        private void ClearAllCells()
        {
            
            DataTable dataTable = new DataTable();
            DataRow dr = null;
            // flowRowArray is used only for its length, so the blank table always has seven rows.
            const int DEFAULT_FLOWROWS = 7;
            Double[] flowRowArray = new double[DEFAULT_FLOWROWS];

            dataTable.Columns.Add(dgvRange.Columns[0].HeaderText);
            dataTable.Columns.Add(dgvRange.Columns[1].HeaderText);
            // The third column is copied only when the grid has exactly three columns; any columns
            // beyond that are dropped.
            if (dgvRange.Columns.Count == 3)
            {
                dataTable.Columns.Add(dgvRange.Columns[2].HeaderText);
                
            }

            for (int i = 0; i < flowRowArray.Length; i++)
            {
                dr = dataTable.NewRow();
                // Only the first column is set to an empty string; the other columns keep the
                // DataTable default of DBNull.
                dr[dgvRange.Columns[0].HeaderText] = string.Empty;
                dataTable.Rows.Add(dr);
            }

            dgvRange.DataSource = dataTable;
        }

        /// <summary>
        /// Scans every cell row by row and stops at the first invalid one.
        /// </summary>
        private bool HasErrorText()
        {
            bool bErrorString = false;
            foreach (DataGridViewRow Row in dgvRange.Rows)
            {
                foreach (DataGridViewCell Cell in Row.Cells)
                {
                    // A cell counts as invalid when it carries an error text or holds a non-numeric value,
                    // unless its edited value is empty or contains an exponent.
                    if (Cell.ErrorText.Length > 0 || !isNumeric(Convert.ToString(Cell.Value), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                    NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent) || Cell.Value.ToString().Contains("-"))
                    {
                        // Examples: a DBNull value converts to "" and fails the parse, but its
                        // empty edited value skips it; "-1" is an error; "1e-3" contains '-' but
                        // also "e", so it is not counted here even though CellValidating gave it
                        // error text.
                        if (!Cell.EditedFormattedValue.ToString().Equals(String.Empty) && !Cell.EditedFormattedValue.ToString().Contains("e"))
                        {
                            bErrorString = true;
                            break;
                        }
                    }
                    
                }
                if (bErrorString)
                {
                    break;
                }
            }
            return bErrorString;
        }

        private void CopyAllClipboard()
        {
            try
            {
                // The answer sets the grid's ClipboardCopyMode, which stays in place after this
                // call; CopyClipboard resets it on every use.
                DialogResult dr = MessageBox.Show("Do you want to include the header information while copying the data?", "Pressure Drop", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    dgvRange.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                }
                else
                {
                    dgvRange.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                }

                // Selecting all cells replaces the user's current selection, so the whole grid
                // goes onto the clipboard.
                dgvRange.SelectAll();
                DataObject doSelected = dgvRange.GetClipboardContent();
                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(doSelected, true);
            }
            catch
            {
                MessageBox.Show("Error: " + FormTranslator.Translate("SELDALIX.SSP.Message.UnableToCopyDataToClipboard", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Unable to copy data to clipboard."), "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Pastes tab-separated rows, separated by CRLF, starting at the current cell and filling
        /// down and to the right, clipped at the grid's last column and last row.
        /// </summary>
        private void PasteClipboard()
        {
            try
            {
                //Get the characters that has been copied.
                string astrClipboardRowData = Clipboard.GetText();

                //Split the clipboard data into rows.
                string[] aClipboardRowContent = Regex.Split(astrClipboardRowData, "\r\n");

                int rowIndex = dgvRange.CurrentCell.RowIndex;

                var currentColumnIndex = dgvRange.CurrentCell.ColumnIndex;

                DataGridViewCell Cell;

                DataTable dt = (DataTable)dgvRange.DataSource;

                bool NewRowAdd = false;

                if (dgvRange.Rows[rowIndex].IsNewRow)
                {
                    NewRowAdd = true;
                }

                //Iterate through all rows
                foreach (var strRowContent in aClipboardRowContent)
                {

                    // Pasting stops at the first empty line, so a trailing CRLF from a copy ends
                    // it cleanly, and any clipboard rows past the grid's last row are ignored.
                    if (rowIndex >= dgvRange.RowCount || strRowContent.Length <= 0)
                    {
                        break;
                    }
                    // Leading tabs are trimmed, so a row copied with empty leading cells pastes
                    // shifted left into the current column.
                    var rowString = strRowContent.TrimStart(new char[] { '\t' });
                    String[] aClipboardColumnContent = rowString.Split('\t');

                    if (NewRowAdd == true)
                    {
                        try
                        {
                            dt.Rows.Add(aClipboardColumnContent);
                            rowIndex++;
                            continue;
                        }
                        catch
                        {
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.CopiedDataCannotBePasted", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The copied data cannot be pasted.\n\nError in the copied data. Verify the datatype of the data and try again.") + "..", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                            return;
                        }
                    }

                    //Iterate through all cells of the current row.
                    for (int columnIndex = 0; columnIndex < aClipboardColumnContent.GetLength(0); columnIndex++)
                    {
                        //Stop the loop if we are at the boundary of the DataGridView.
                        if (currentColumnIndex + columnIndex >= dgvRange.ColumnCount)
                        {
                            break;
                        }

                        //Paste only if cell is not readonly.
                        Cell = dgvRange[currentColumnIndex + columnIndex, rowIndex];

                        if (!Cell.ReadOnly)
                        {
                            // A null cell ends this row: the whole clipboard row is appended to
                            // the table, from the current column, instead of being written cell by cell.
                            if (Cell.Value == null)
                            {
                                DataRow newRow = dt.NewRow();
                                for (int i = 0; i < aClipboardColumnContent.Length && currentColumnIndex + i < dt.Columns.Count; i++)
                                {
                                    newRow[currentColumnIndex + i] = aClipboardColumnContent[i];
                                }
                                dt.Rows.Add(newRow);
                                break;
                            }

                            // Only changed text is written, converted to the cell's ValueType;
                            // text that will not convert throws FormatException, which the outer
                            // handler catches, and cells already written keep their new values.
                            if (Cell.Value.ToString() != aClipboardColumnContent[columnIndex])
                            {
                                Cell.Value = Convert.ChangeType(aClipboardColumnContent[columnIndex], Cell.ValueType);
                            }
                        }
                    }
                    rowIndex++;
                }

                try
                {
                    // When the grid shows more rows than the table holds plus one, the row at
                    // rowIndex, one past the last pasted row, is removed; any exception there ends
                    // the paste without a message.
                    if (dgvRange.RowCount > dt.Rows.Count + 1)
                        dgvRange.Rows.Remove(dgvRange.Rows[rowIndex]);
                }
                catch (Exception)
                {
                    return;
                }
            }
            catch (FormatException)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FormatDataAreTryingToPasteIsInvalidForTheSomeCells", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The format of the data which you are trying to paste is invalid for some of the cell(s). Please provide valid data and try again.") + "..", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CopyClipboard()
        {
            try
            {
                // The mode is set on every call because CopyAllClipboard may have left the grid
                // including header text.
                dgvRange.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                DataObject doSelected = dgvRange.GetClipboardContent();
                Clipboard.SetDataObject(doSelected);
            }
            catch (Exception)
            {
                MessageBox.Show("Error:Unable to copy the data. Please try again...", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Parsing uses CurrentCulture, so the decimal and group separators accepted follow the
        /// user's regional settings.
        /// </summary>
        public bool isNumeric(string val, NumberStyles NumberStyle)
        {
            try
            {
                Double result;
                return Double.TryParse(val, NumberStyle, CultureInfo.CurrentCulture, out result);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Pressuredrop", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Pressure Drop"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        #endregion
    }
}
