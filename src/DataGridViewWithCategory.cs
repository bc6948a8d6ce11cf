using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.DataGridViewWithCategorys
{
    /// <summary>
    /// A category of rows in a DataGridViewWithCategory: Name is the key rows are filed under,
    /// Text the heading shown in Font, RowCount the rows it holds, Expanded whether they show.
    /// </summary>
    public class Categorys
    {
        private readonly string m_Name;
        private readonly string m_Text;
        private readonly Font m_Font;
        private int m_RowCount;
        private bool m_Expanded;

        public Categorys(string name, string text, Font font, int rowCount, bool expanded)
        {
            m_Name = name;
            m_Text = text;
            m_Font = font;
            m_RowCount = rowCount;
            m_Expanded = expanded;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public string Text
        {
            get { return m_Text; }
        }

        public Font Font
        {
            get { return m_Font; }
        }

        public int RowCount
        {
            get { return m_RowCount; }
            internal set { m_RowCount = value; }
        }

        public bool Expanded
        {
            get { return m_Expanded; }
            internal set { m_Expanded = value; }
        }
    }

    public class CategoryCollection : Collection<Categorys>
    {
    }

    /// <summary>
    /// The check box column of a DataGridViewWithCategory. Its cells are set by the grid, not by
    /// clicks, so the owner can refuse a check.
    /// </summary>
    public class DGVCheckboxColumn : DataGridViewCheckBoxColumn
    {
    }

    /// <summary>
    /// A grid of rows grouped under category heading rows. A heading row's Tag is its category's
    /// Name; clicking it shows or hides the category's rows. A click on any other row raises
    /// OnAccEval; afterwards the clicked row's check box shows EvaluatedCheckBox, which holds the
    /// box's state while the handler runs and may be changed by it. SelectedList holds the
    /// checked article numbers, PreSelectedList the preset ones (true: fixed, its row cannot be
    /// changed and is shown in Snow).
    /// </summary>
    public class DataGridViewWithCategory : DataGridView
    {
        public delegate void OnAccEvalHandler(object sender, DataGridViewCellMouseEventArgs e);
        public event OnAccEvalHandler OnAccEval;

        private ArrayList m_SelectedList = new ArrayList();
        private Dictionary<string, bool> m_PreSelectedList = new Dictionary<string, bool>();
        private bool m_EvaluatedCheckBox;
        private CategoryCollection m_Categories = new CategoryCollection();

        public ArrayList SelectedList
        {
            get { return m_SelectedList; }
            set { m_SelectedList = value; }
        }

        public Dictionary<string, bool> PreSelectedList
        {
            get { return m_PreSelectedList; }
        }

        public bool EvaluatedCheckBox
        {
            get { return m_EvaluatedCheckBox; }
            set { m_EvaluatedCheckBox = value; }
        }

        private Categorys CategoryOfRow(int rowIndex)
        {
            string name = Rows[rowIndex].Tag as string;
            if (name == null)
            {
                return null;
            }
            foreach (Categorys category in m_Categories)
            {
                if (category.Name == name)
                {
                    return category;
                }
            }
            return null;
        }

        private int CheckboxColumnIndex
        {
            get
            {
                foreach (DataGridViewColumn column in Columns)
                {
                    if (column is DGVCheckboxColumn)
                    {
                        return column.Index;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Replaces the rows by one heading row per category, in the collection's order. Every row
        /// gets a style of its own: under Mono a new row shares RowTemplate's style, so a heading's
        /// font or a fixed row's Snow would go to every row, and stay for the next article's rows.
        /// </summary>
        public void AddCategorysToDGV(CategoryCollection categories)
        {
            m_Categories = categories;
            Rows.Clear();
            foreach (Categorys category in categories)
            {
                int index = Rows.Add();
                Rows[index].Tag = category.Name;
                Rows[index].DefaultCellStyle = new DataGridViewCellStyle(RowTemplate.DefaultCellStyle) { Font = category.Font };
                category.RowCount = 0;
            }
        }

        /// <summary>
        /// Adds a row with the given cell values at the end of the named category. Rows of a
        /// category the grid does not hold are not added.
        /// </summary>
        public void AddRowToCategory(string[] values, string categoryName)
        {
            int heading = -1;
            Categorys category = null;
            for (int i = 0; i < Rows.Count; i++)
            {
                Categorys rowCategory = CategoryOfRow(i);
                if (rowCategory != null && rowCategory.Name == categoryName)
                {
                    heading = i;
                    category = rowCategory;
                    break;
                }
            }
            if (category == null)
            {
                return;
            }
            int index = heading + category.RowCount + 1;
            Rows.Insert(index, values);
            Rows[index].DefaultCellStyle = new DataGridViewCellStyle(RowTemplate.DefaultCellStyle);
            if (CheckboxColumnIndex >= 0)
            {
                Rows[index].Cells[CheckboxColumnIndex].Value = false;
            }
            Rows[index].Visible = category.Expanded;
            category.RowCount++;
        }

        /// <summary>
        /// Checks the rows whose article number (column 1) is among the preset options or the
        /// welding bolts set by the configuration (setWB), and fills SelectedList and
        /// PreSelectedList from them. Fixed options (true, or in setWB), and every welding bolt
        /// (type "WB") row when a welding bolt is set (weldingBoltSet), are shown in Snow: their
        /// check cannot change.
        /// </summary>
        public void DrawDGV(Dictionary<string, bool> presetOptions, bool weldingBoltSet, ArrayList setWB)
        {
            m_PreSelectedList = new Dictionary<string, bool>();
            int checkbox = CheckboxColumnIndex;
            foreach (DataGridViewRow row in Rows)
            {
                if (row.Tag != null)
                {
                    continue;
                }
                string articleNo = Convert.ToString(row.Cells[1].Value);
                bool isWB = Columns.Contains("AccAvlType") && Convert.ToString(row.Cells["AccAvlType"].Value) == "WB";
                bool fixedOption = false;
                if ((presetOptions.ContainsKey(articleNo) || setWB.Contains(articleNo)) && !m_PreSelectedList.ContainsKey(articleNo))
                {
                    fixedOption = setWB.Contains(articleNo) || presetOptions[articleNo];
                    m_PreSelectedList.Add(articleNo, fixedOption);
                    if (!m_SelectedList.Contains(articleNo))
                    {
                        m_SelectedList.Add(articleNo);
                    }
                    if (checkbox >= 0)
                    {
                        row.Cells[checkbox].Value = true;
                        row.Cells[checkbox].Tag = true;
                    }
                }
                if (fixedOption || (weldingBoltSet && isWB))
                {
                    row.DefaultCellStyle.BackColor = Color.Snow;
                }
            }
            Invalidate();
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.RowIndex < 0 || e.Button != MouseButtons.Left)
            {
                return;
            }
            Categorys category = CategoryOfRow(e.RowIndex);
            if (category != null)
            {
                category.Expanded = !category.Expanded;
                for (int i = e.RowIndex + 1; i <= e.RowIndex + category.RowCount && i < Rows.Count; i++)
                {
                    Rows[i].Visible = category.Expanded;
                }
                InvalidateRow(e.RowIndex);
                return;
            }

            int checkbox = CheckboxColumnIndex;
            if (checkbox >= 0)
            {
                m_EvaluatedCheckBox = Convert.ToBoolean(Rows[e.RowIndex].Cells[checkbox].Value);
            }
            if (OnAccEval != null)
            {
                OnAccEval(this, e);
            }
            if (checkbox >= 0 && e.RowIndex < Rows.Count)
            {
                Rows[e.RowIndex].Cells[checkbox].Value = m_EvaluatedCheckBox;
            }
        }

        /// <summary>
        /// A heading row is painted as one band: a +/- box and the category's text.
        /// </summary>
        protected override void OnRowPrePaint(DataGridViewRowPrePaintEventArgs e)
        {
            Categorys category = e.RowIndex >= 0 && e.RowIndex < Rows.Count ? CategoryOfRow(e.RowIndex) : null;
            if (category == null)
            {
                base.OnRowPrePaint(e);
                return;
            }
            Rectangle band = new Rectangle(e.RowBounds.X, e.RowBounds.Y, Math.Max(e.RowBounds.Width, ClientSize.Width), e.RowBounds.Height);
            e.Graphics.FillRectangle(SystemBrushes.Control, band);
            Rectangle glyph = new Rectangle(band.X + 4, band.Y + (band.Height - 9) / 2, 8, 8);
            e.Graphics.FillRectangle(SystemBrushes.Window, glyph);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, glyph);
            e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 2, glyph.Y + 4, glyph.Right - 2, glyph.Y + 4);
            if (!category.Expanded)
            {
                e.Graphics.DrawLine(SystemPens.ControlText, glyph.X + 4, glyph.Y + 2, glyph.X + 4, glyph.Bottom - 2);
            }
            TextRenderer.DrawText(e.Graphics, category.Text, category.Font ?? Font,
                new Rectangle(glyph.Right + 6, band.Y, band.Width - glyph.Right - 6, band.Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            e.Handled = true;
        }
    }
}
