// Stands in for the outside library "DataGridViewAutoFilter" (column headers with a drop-down list
// of the column's values that filters the bound data), which no package registry serves. Written
// from its callers in src/FluidEditor (FluidEditorCtrl.EventHandlers, .FluidFiles, .LoadUserInfo, .UnitConversion): only the members they use.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DataGridViewAutoFilter
{
    /// <summary>
    /// A text box column whose header is a DataGridViewAutoFilterColumnHeaderCell.
    /// </summary>
    public class DataGridViewAutoFilterTextBoxColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewAutoFilterTextBoxColumn()
        {
            HeaderCell = new DataGridViewAutoFilterColumnHeaderCell();
        }
    }

    /// <summary>
    /// A column header with a drop-down button. The drop-down lists "(All)" and the distinct
    /// values of the column among the rows the other columns' filters leave; choosing a value
    /// keeps only the rows holding it, "(All)" drops this column's filter. The filters of all
    /// columns are joined with AND on the grid's bound DataView (through its BindingSource when
    /// there is one). One list serves every header, so only one is open at a time.
    /// </summary>
    public class DataGridViewAutoFilterColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        private const int ButtonWidth = 16;
        private const string AllText = "(All)";

        private static ListBox s_DropDownList;
        private static DataGridViewAutoFilterColumnHeaderCell s_DropDownOwner;
        private static readonly List<object> s_DropDownValues = new List<object>();

        private string m_Filter = string.Empty;

        public DataGridViewAutoFilterColumnHeaderCell()
        {
        }

        /// <summary>
        /// Takes over the text, tooltip, menu, tag and style of the header cell it replaces.
        /// </summary>
        public DataGridViewAutoFilterColumnHeaderCell(DataGridViewColumnHeaderCell oldHeaderCell)
        {
            ContextMenuStrip = oldHeaderCell.ContextMenuStrip;
            ErrorText = oldHeaderCell.ErrorText;
            Tag = oldHeaderCell.Tag;
            ToolTipText = oldHeaderCell.ToolTipText;
            Value = oldHeaderCell.Value;
            ValueType = oldHeaderCell.ValueType;
            if (oldHeaderCell.HasStyle)
            {
                Style = oldHeaderCell.Style;
            }
        }

        private Rectangle ButtonBounds(Rectangle cellBounds)
        {
            return new Rectangle(cellBounds.Right - ButtonWidth - 2, cellBounds.Y + (cellBounds.Height - ButtonWidth) / 2, ButtonWidth, ButtonWidth);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            Padding padding = cellStyle.Padding;
            cellStyle.Padding = new Padding(padding.Left, padding.Top, padding.Right + ButtonWidth + 2, padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            cellStyle.Padding = padding;
            ControlPaint.DrawComboButton(graphics, ButtonBounds(cellBounds), m_Filter.Length > 0 ? ButtonState.Checked : ButtonState.Normal);
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (OwningColumn != null && e.X >= OwningColumn.Width - ButtonWidth - 4)
            {
                ShowDropDownList();
                return;
            }
            base.OnMouseDown(e);
        }

        private static DataView BoundView(DataGridView grid)
        {
            object source = grid.DataSource;
            BindingSource bindingSource = source as BindingSource;
            if (bindingSource != null)
            {
                source = bindingSource.List;
            }
            DataTable table = source as DataTable;
            return table != null ? table.DefaultView : source as DataView;
        }

        private string ColumnExpression
        {
            get { return "[" + OwningColumn.DataPropertyName.Replace("]", "\\]") + "]"; }
        }

        /// <summary>
        /// The filters of all auto-filter headers of the grid but except, joined with AND.
        /// </summary>
        private static string CombinedFilter(DataGridView grid, DataGridViewAutoFilterColumnHeaderCell except)
        {
            List<string> parts = new List<string>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                DataGridViewAutoFilterColumnHeaderCell cell = column.HeaderCell as DataGridViewAutoFilterColumnHeaderCell;
                if (cell != null && cell != except && cell.m_Filter.Length > 0)
                {
                    parts.Add("(" + cell.m_Filter + ")");
                }
            }
            return string.Join(" AND ", parts.ToArray());
        }

        private string FilterFor(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return ColumnExpression + " IS NULL";
            }
            string literal;
            if (value is string)
            {
                literal = "'" + ((string)value).Replace("'", "''") + "'";
            }
            else if (value is double)
            {
                literal = ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            else if (value is float)
            {
                literal = ((float)value).ToString("R", CultureInfo.InvariantCulture);
            }
            else if (value is DateTime)
            {
                literal = "#" + ((DateTime)value).ToString("o", CultureInfo.InvariantCulture) + "#";
            }
            else
            {
                literal = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return ColumnExpression + " = " + literal;
        }

        /// <summary>
        /// Opens the value list under this header. Nothing opens while the grid is not bound to a
        /// DataView, a DataTable or a BindingSource over one.
        /// </summary>
        public void ShowDropDownList()
        {
            DataGridView grid = DataGridView;
            if (grid == null || OwningColumn == null || string.IsNullOrEmpty(OwningColumn.DataPropertyName))
            {
                return;
            }
            DataView view = BoundView(grid);
            if (view == null || !view.Table.Columns.Contains(OwningColumn.DataPropertyName))
            {
                return;
            }

            if (s_DropDownList == null)
            {
                s_DropDownList = new ListBox();
                s_DropDownList.IntegralHeight = false;
                s_DropDownList.Click += new EventHandler(DropDownList_Click);
                s_DropDownList.KeyDown += new KeyEventHandler(DropDownList_KeyDown);
                s_DropDownList.LostFocus += new EventHandler(DropDownList_LostFocus);
            }

            DataView others = new DataView(view.Table, CombinedFilter(grid, this), ColumnExpression + " ASC", DataViewRowState.CurrentRows);
            DataTable distinct = others.ToTable(true, OwningColumn.DataPropertyName);

            s_DropDownOwner = this;
            s_DropDownValues.Clear();
            s_DropDownList.Items.Clear();
            s_DropDownList.Items.Add(AllText);
            s_DropDownValues.Add(null);
            foreach (DataRow row in distinct.Rows)
            {
                s_DropDownList.Items.Add(Convert.ToString(row[0], CultureInfo.CurrentCulture));
                s_DropDownValues.Add(row[0]);
            }

            Rectangle header = grid.GetCellDisplayRectangle(ColumnIndex, -1, false);
            int height = Math.Min(s_DropDownList.ItemHeight * s_DropDownList.Items.Count + 4, Math.Max(grid.ClientSize.Height - header.Bottom, s_DropDownList.ItemHeight + 4));
            s_DropDownList.Bounds = new Rectangle(header.Left, header.Bottom, Math.Max(header.Width, 100), height);
            if (s_DropDownList.Parent != grid)
            {
                grid.Controls.Add(s_DropDownList);
            }
            s_DropDownList.Visible = true;
            s_DropDownList.BringToFront();
            s_DropDownList.Focus();
        }

        /// <summary>
        /// Hides the shared drop-down list, whichever header opened it.
        /// </summary>
        public void DrodownlistInvisible()
        {
            if (s_DropDownList != null)
            {
                s_DropDownList.Visible = false;
            }
        }

        /// <summary>
        /// Applies the list's choice: index 0 is "(All)", the others are values.
        /// </summary>
        private void ApplyChoice(int index)
        {
            DataGridView grid = DataGridView;
            m_Filter = index > 0 ? FilterFor(s_DropDownValues[index]) : string.Empty;
            string filter = CombinedFilter(grid, null);
            BindingSource bindingSource = grid.DataSource as BindingSource;
            if (bindingSource != null)
            {
                bindingSource.Filter = filter;
            }
            else
            {
                BoundView(grid).RowFilter = filter;
            }
            grid.InvalidateCell(this);
        }

        private static void CloseList(bool apply)
        {
            DataGridViewAutoFilterColumnHeaderCell owner = s_DropDownOwner;
            int index = s_DropDownList.SelectedIndex;
            s_DropDownOwner = null;
            s_DropDownList.Visible = false;
            if (apply && owner != null && index >= 0 && owner.DataGridView != null)
            {
                owner.DataGridView.Focus();
                owner.ApplyChoice(index);
            }
        }

        private static void DropDownList_Click(object sender, EventArgs e)
        {
            CloseList(true);
        }

        private static void DropDownList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CloseList(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                CloseList(false);
                e.Handled = true;
            }
        }

        private static void DropDownList_LostFocus(object sender, EventArgs e)
        {
            if (s_DropDownOwner != null)
            {
                CloseList(false);
            }
        }
    }
}
