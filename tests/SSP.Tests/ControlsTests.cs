using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using PopupControl;
using SELDALIX.SSP.DataGridViewWithCategorys;
using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.UserControls.ESEERPartLoad;
using SELDALIX.SSP.UserControls.ExpandableGridView;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    /// <summary>
    /// Tests of the grid and input controls, each hosted on a form that is shown before it is
    /// driven.
    /// </summary>
    public class ControlsTests
    {
        // The result table ApplicationCalculation_Result hands to its tree grid: a system row (ParentID = its
        // own ID) followed by its component rows, the tree in the "BPHE" column, the results in "Tag".
        private static DataTable ResultTable()
        {
            DataTable table = new DataTable();
            DataColumn info = table.Columns.Add("cInformation", typeof(object));
            info.ExtendedProperties.Add("ColumnType", "ImageColumn");
            // The "ColumnType" extended property picks the grid column kind. "TreeColumn" makes
            // LoadDataTable build BPHE as a TreeGridColumn.
            table.Columns.Add("BPHE", typeof(string)).ExtendedProperties.Add("ColumnType", "TreeColumn");
            table.Columns.Add("ID", typeof(short)).Unique = true;
            table.Columns.Add("PF", typeof(double));
            table.Columns.Add("ParentID", typeof(short));
            table.Columns.Add("PFRating", typeof(double)).ExtendedProperties.Add("ColumnType", "ProgressColumn");
            // Tag gets no grid column; its value becomes the node's Tag (asserted below).
            table.Columns.Add("Tag", typeof(object));
            // System A has ID 0 and ParentID 0, so it is its own parent. A1 and A2 point at it.
            // System B (ID 3) owns B1 the same way.
            table.Rows.Add(null, "System A", 0, 7.0, 0, 7.0, "system A");
            table.Rows.Add(null, "A1", 1, 4.0, 0, 4.0, "component A1");
            table.Rows.Add(null, "A2", 2, 3.0, 0, 3.0, "component A2");
            table.Rows.Add(null, "System B", 3, 5.0, 3, 5.0, "system B");
            table.Rows.Add(null, "B1", 4, 5.0, 3, 5.0, "component B1");
            return table;
        }

        [Fact]
        public void TreeGridExpandsASystemRowIntoItsComponentRowsAndCollapsesThem()
        {
            using (Form form = new Form())
            {
                TreeGridView grid = new TreeGridView();
                // Without the new-row placeholder, Rows.Count counts only the nodes.
                grid.AllowUserToAddRows = false;
                form.Controls.Add(grid);
                int expanded = 0, collapsing = 0, rowsWhenCollapsing = 0;
                grid.NodeExpanded += (s, e) => expanded++;
                grid.NodeCollapsing += (s, e) => { collapsing++; rowsWhenCollapsing = grid.Rows.Count; };
                form.Show();

                grid.LoadDataTable(ResultTable());

                // Only the two systems are rows; components stay hidden until expanded.
                Assert.Equal(2, grid.Rows.Count);
                Assert.False(grid.Columns.Contains("Tag"));
                Assert.IsType<TreeGridColumn>(grid.Columns["BPHE"]);
                TreeGridNode systemA = grid.GetNodeForRow(0);
                Assert.Equal(1, systemA.Level);
                Assert.Equal("system A", systemA.Tag);
                Assert.Equal(2, systemA.Nodes.Count);

                grid.ExpandNode(systemA);

                // Expanding adds A's two components to the two system rows: 2 + 2 = 4.
                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal(1, expanded);
                // Row order is System A, A1, A2, System B, so row 2 is A2.
                TreeGridNode a2 = grid.Rows[2] as TreeGridNode;
                Assert.Same(systemA.Nodes[1], a2);
                Assert.Equal(2, a2.Level);
                Assert.Same(systemA, a2.Parent);
                Assert.Equal("A2", grid["BPHE", 2].Value);
                Assert.Equal("System B", grid["BPHE", 3].Value);

                grid.CollapseNode(systemA);

                Assert.Equal(1, collapsing);
                // NodeCollapsing fires before the component rows go, so all 4 are still present.
                Assert.Equal(4, rowsWhenCollapsing);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("System B", grid["BPHE", 1].Value);

                // Expanding again puts the same component rows back.
                grid.ExpandNode(systemA);
                // The node objects are kept while collapsed and reinserted, not rebuilt.
                Assert.Same(a2, grid.Rows[2]);
            }
        }

        // Sorting (as ApplicationCalculation_Result's SortColumn does, with OrderValue set by the caller)
        // orders systems and, under each system, its components; components never leave their system.
        [Fact]
        public void TreeGridSortKeepsComponentsUnderTheirSystem()
        {
            using (Form form = new Form())
            {
                TreeGridView grid = new TreeGridView();
                grid.AllowUserToAddRows = false;
                grid.ColumnSort = false;
                form.Controls.Add(grid);
                form.Show();
                grid.LoadDataTable(ResultTable());
                grid.ExpandNode(grid.GetNodeForRow(0));
                // Programmatic sort mode lets SortColumn set the header's sort glyph.
                grid.Columns["PF"].SortMode = DataGridViewColumnSortMode.Programmatic;
                int sorted = 0;
                grid.Sorted += (s, e) => sorted++;

                foreach (DataGridViewRow row in grid.Rows)
                {
                    // The visible rows take their PF as OrderValue: System A 7, A1 4, A2 3, System
                    // B 5.
                    grid.GetNodeForRow(row).OrderValue = row.Cells["PF"].Value;
                }
                grid.GetNodeForRow(3).OrderValue = 5.0; // System B, collapsed: B1 keeps no OrderValue

                // Ascending compares the systems (B 5 before A 7), then A's components (A2 3
                // before A1 4). B stays collapsed.
                grid.SortColumn(grid.Columns["PF"].Index);

                Assert.Equal(1, sorted);
                Assert.Equal(new[] { "System B", "System A", "A2", "A1" }, Texts(grid));
                Assert.Equal(SortOrder.Ascending, grid.Columns["PF"].HeaderCell.SortGlyphDirection);

                // A second sort on the same column reverses the order: A 7, A1 4, A2 3, B 5.
                grid.SortColumn(grid.Columns["PF"].Index);

                Assert.Equal(new[] { "System A", "A1", "A2", "System B" }, Texts(grid));
                Assert.Equal(SortOrder.Descending, grid.Columns["PF"].HeaderCell.SortGlyphDirection);
            }
        }

        /// <summary>
        /// Invoking OnKeyDown runs the control's key handling as a real key press would. Reflection
        /// dispatches virtually, so a control's override runs.
        /// </summary>
        private static void PressKey(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        // Typing the start of a model name into the heat exchanger box pops up the list of models that
        // start with it (then those containing it); Down writes the first into the box, which selects that
        // model for the calculation; Return closes the list.
        [Fact]
        public void ExchangerTextBoxPopsUpMatchingModelsWhileTypingAndTakesTheChosenOne()
        {
            HeatExchangerCollection valid = new HeatExchangerCollection();
            foreach (HeatExchanger model in HeatExchangers.AllHeatExchangers)
            {
                valid.Add(model);
            }
            // Starts empty; the box puts the model it takes into this collection.
            HeatExchangerCollection chosen = new HeatExchangerCollection();
            using (Form form = new Form())
            {
                ExchangerTextBox box = new ExchangerTextBox(chosen, valid);
                form.Controls.Add(box);
                form.Show();
                TextBox text = (TextBox)box.Controls["tbExchanger"];
                string typed = valid[0].Alias.Substring(0, 2);

                PressKey(text, Keys.A);
                // SelectedText inserts at the caret, as typing does, and raises TextChanged.
                text.SelectedText = typed;

                Popup popup = (Popup)typeof(ExchangerTextBox).GetField("m_AutoCompletePopupWindow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                Assert.True(popup.Visible);
                ListBox list = (ListBox)((ToolStripControlHost)popup.Items[0]).Control;
                Assert.Contains(valid[0].Alias, list.Items.Cast<string>());
                // Matching ignores case: both sides are upper-cased before comparing.
                Assert.All(list.Items.Cast<string>(), name => Assert.Contains(typed.ToUpperInvariant(), name.ToUpperInvariant()));

                PressKey(text, Keys.Down);

                string first = (string)list.Items[0];
                Assert.Equal(first, text.Text);
                Assert.Single(chosen);
                Assert.Equal(first, chosen[0].Alias);

                PressKey(text, Keys.Return);
                Assert.False(popup.Visible);
            }
        }

        /// <summary>
        /// A single left click 5 pixels into the cell at the given column and row.
        /// </summary>
        private static void ClickCell(DataGridView grid, int column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        // The accessories grid as Calculation_Accessories fills it: category headings, article rows filed under
        // their type, the product's preset articles checked (a configured one, true, fixed and shown in Snow).
        // A click on a heading shows or hides its rows; a click on an article row's check box shows what the
        // OnAccEval handler decided.
        [Fact]
        public void AccessoryGridFilesRowsUnderCategoriesAndChecksWhatTheHandlerAllows()
        {
            using (Form form = new Form())
            {
                DataGridViewWithCategory grid = new DataGridViewWithCategory();
                grid.AllowUserToAddRows = false;
                grid.Columns.Add(new DGVCheckboxColumn { Name = "Checkbox" });
                grid.Columns.Add("AccAvlArtNo", "Art");
                grid.Columns.Add("AccAvlType", "Type");
                form.Controls.Add(grid);
                form.Show();
                CategoryCollection categories = new CategoryCollection();
                categories.Add(new Categorys("CO", "Connections", form.Font, 0, false));
                categories.Add(new Categorys("WB", "Welding bolts", form.Font, 0, false));
                grid.AddCategorysToDGV(categories);
                grid.AddRowToCategory(new[] { "", "101", "WB" }, "WB");
                grid.AddRowToCategory(new[] { "", "201", "CO" }, "CO");
                grid.AddRowToCategory(new[] { "", "202", "CO" }, "CO");
                // "XX" names no category, so this row is never added (five rows below, not six).
                grid.AddRowToCategory(new[] { "", "999", "XX" }, "XX");

                // Headings carry their category key in Tag and article rows carry none. Rows
                // follow category order, not the order they were added in.
                Assert.Equal(new[] { "CO", null, null, "WB", null }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag as string).ToArray());
                Assert.Equal("202", grid["AccAvlArtNo", 2].Value);
                // Categories start collapsed, so their article rows are hidden.
                Assert.False(grid.Rows[1].Visible);

                // Clicking CO's heading shows its rows; WB's row stays hidden.
                ClickCell(grid, 1, 0);
                Assert.True(grid.Rows[1].Visible && grid.Rows[2].Visible);
                Assert.False(grid.Rows[4].Visible);

                grid.SelectedList = new ArrayList();
                // Both listed articles are selected. "101" is true and also preset, so it is fixed
                // and drawn in Snow.
                grid.DrawDGV(new Dictionary<string, bool> { { "201", false }, { "101", true } }, true, new ArrayList { "101" });
                Assert.Equal(new[] { "201", "101" }, grid.SelectedList.Cast<string>().ToArray());
                Assert.True(grid.PreSelectedList["101"]);
                Assert.Equal(Color.Snow, grid.Rows[4].DefaultCellStyle.BackColor);
                Assert.NotEqual(Color.Snow, grid.Rows[1].DefaultCellStyle.BackColor);
                Assert.Equal(true, grid["Checkbox", 1].Value);

                // The handler's EvaluatedCheckBox decides the new check state; here only row 2 may
                // be checked.
                grid.OnAccEval += (sender, e) => grid.EvaluatedCheckBox = e.RowIndex == 2;
                ClickCell(grid, 0, 2);
                // Row 1 was checked; the handler refuses it, so it ends unchecked.
                ClickCell(grid, 0, 1);
                Assert.Equal(true, grid["Checkbox", 2].Value);
                Assert.Equal(false, grid["Checkbox", 1].Value);
            }
        }

        // User Defined weightings typed into the part-load boxes that add up to 1 (0.7, 0.1, 0.1, 0.1; in
        // binary just under 1) are valid.
        [Fact]
        public void PartLoadRatingTakesUserDefinedWeightingsThatAddUpToOne()
        {
            using (Form form = new Form())
            {
                PartLoadRating rating = new PartLoadRating();
                // The control raises these events as weightings change; the host's handlers do
                // nothing here.
                rating.onUseLoadWeightConditionCheckboxChecked += sender => { };
                rating.onWeightingValueChanged += sender => { };
                rating.onLoadWeightTypeChanged += sender => { };
                form.Controls.Add(rating);
                form.Show();
                // User-defined weightings apply only with the weighted condition enabled.
                rating.LoadWeightedConditionEnabled = true;
                rating.rdbtnWeightingUserDefined.Checked = true;

                string[] weightings = { "0.7", "0.1", "0.1", "0.1" };
                for (int i = 0; i < weightings.Length; i++)
                {
                    // The four weighting boxes are private fields named tbUnitWeighting1 to 4.
                    TextBoxWithUnit box = (TextBoxWithUnit)typeof(PartLoadRating).GetField("tbUnitWeighting" + (i + 1), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rating);
                    box.Controls["tbValue"].Focus();
                    box.TextValue = weightings[i];
                }

                // In doubles, 0.7 + 0.1 = 0.7999999999999999, then 0.8999999999999999, then
                // 0.9999999999999999.
                Assert.Equal(0.9999999999999999, rating.SumWeightValue);
                // The sum is not exactly 1, so the validity check must allow for rounding.
                Assert.True(rating.IsInputValid);
            }
        }

        /// <summary>
        /// The BPHE texts of the visible rows, top to bottom.
        /// </summary>
        private static string[] Texts(TreeGridView grid)
        {
            string[] texts = new string[grid.Rows.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = (string)grid["BPHE", i].Value;
            }
            return texts;
        }
    }
}
