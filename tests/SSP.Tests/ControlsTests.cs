using System;
using System.Data;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls.ExpandableGridView;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class ControlsTests
    {
        // The result table ApplicationCalculation_Result hands to its tree grid: a system row (ParentID = its
        // own ID) followed by its component rows, the tree in the "BPHE" column, the results in "Tag".
        private static DataTable ResultTable()
        {
            DataTable table = new DataTable();
            DataColumn info = table.Columns.Add("cInformation", typeof(object));
            info.ExtendedProperties.Add("ColumnType", "ImageColumn");
            table.Columns.Add("BPHE", typeof(string)).ExtendedProperties.Add("ColumnType", "TreeColumn");
            table.Columns.Add("ID", typeof(short)).Unique = true;
            table.Columns.Add("PF", typeof(double));
            table.Columns.Add("ParentID", typeof(short));
            table.Columns.Add("PFRating", typeof(double)).ExtendedProperties.Add("ColumnType", "ProgressColumn");
            table.Columns.Add("Tag", typeof(object));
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
                grid.AllowUserToAddRows = false;
                form.Controls.Add(grid);
                int expanded = 0, collapsing = 0, rowsWhenCollapsing = 0;
                grid.NodeExpanded += (s, e) => expanded++;
                grid.NodeCollapsing += (s, e) => { collapsing++; rowsWhenCollapsing = grid.Rows.Count; };
                form.Show();

                grid.LoadDataTable(ResultTable());

                Assert.Equal(2, grid.Rows.Count);
                Assert.False(grid.Columns.Contains("Tag"));
                Assert.IsType<TreeGridColumn>(grid.Columns["BPHE"]);
                TreeGridNode systemA = grid.GetNodeForRow(0);
                Assert.Equal(1, systemA.Level);
                Assert.Equal("system A", systemA.Tag);
                Assert.Equal(2, systemA.Nodes.Count);

                grid.ExpandNode(systemA);

                Assert.Equal(4, grid.Rows.Count);
                Assert.Equal(1, expanded);
                TreeGridNode a2 = grid.Rows[2] as TreeGridNode;
                Assert.Same(systemA.Nodes[1], a2);
                Assert.Equal(2, a2.Level);
                Assert.Same(systemA, a2.Parent);
                Assert.Equal("A2", grid["BPHE", 2].Value);
                Assert.Equal("System B", grid["BPHE", 3].Value);

                grid.CollapseNode(systemA);

                Assert.Equal(1, collapsing);
                Assert.Equal(4, rowsWhenCollapsing);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("System B", grid["BPHE", 1].Value);

                // Expanding again puts the same component rows back.
                grid.ExpandNode(systemA);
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
                grid.Columns["PF"].SortMode = DataGridViewColumnSortMode.Programmatic;
                int sorted = 0;
                grid.Sorted += (s, e) => sorted++;

                foreach (DataGridViewRow row in grid.Rows)
                {
                    grid.GetNodeForRow(row).OrderValue = row.Cells["PF"].Value;
                }
                grid.GetNodeForRow(3).OrderValue = 5.0; // System B, collapsed: B1 keeps no OrderValue

                grid.SortColumn(grid.Columns["PF"].Index);

                Assert.Equal(1, sorted);
                Assert.Equal(new[] { "System B", "System A", "A2", "A1" }, Texts(grid));
                Assert.Equal(SortOrder.Ascending, grid.Columns["PF"].HeaderCell.SortGlyphDirection);

                grid.SortColumn(grid.Columns["PF"].Index);

                Assert.Equal(new[] { "System A", "A1", "A2", "System B" }, Texts(grid));
                Assert.Equal(SortOrder.Descending, grid.Columns["PF"].HeaderCell.SortGlyphDirection);
            }
        }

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
