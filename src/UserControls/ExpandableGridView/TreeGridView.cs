using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// A DataGridView whose rows are TreeGridNodes. Only the rows of expanded branches are in
    /// Rows: expanding a node inserts its children's rows below it, collapsing removes them.
    /// </summary>
    public class TreeGridView : DataGridView
    {
        private readonly TreeGridNode _root = new TreeGridNode();
        private bool _columnSort = true;
        private ImageList _imageList;

        public event ExpandedEventHandler NodeExpanded;
        public event CollapsingEventHandler NodeCollapsing;

        public TreeGridView()
        {
            _root._isExpanded = true;
        }

        internal TreeGridNodeCollection Nodes
        {
            get { return _root.Nodes; }
        }

        /// <summary>
        /// When true, sorting orders the nodes by the sorted column's cell values. When false, the
        /// nodes keep the OrderValue the caller gave them.
        /// </summary>
        [DefaultValue(true)]
        public bool ColumnSort
        {
            get { return _columnSort; }
            set { _columnSort = value; }
        }

        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        public TreeGridNode GetNodeForRow(int index)
        {
            return Rows[index] as TreeGridNode;
        }

        public TreeGridNode GetNodeForRow(DataGridViewRow row)
        {
            return row as TreeGridNode;
        }

        /// <summary>
        /// Adds a column per table column and a node per table row. The column marked with the
        /// extended property ColumnType "TreeColumn" shows the tree, "ImageColumn" images and
        /// "ProgressColumn" bars. A row whose ParentID names another row's ID becomes that row's
        /// child; a row whose ParentID is its own ID (or empty) is a top-level node. The column
        /// "Tag" is not shown: its value becomes the node's Tag. Nodes start collapsed.
        /// </summary>
        public void LoadDataTable(DataTable table)
        {
            Rows.Clear();
            _root.Nodes.Clear();

            foreach (DataColumn dataColumn in table.Columns)
            {
                if (dataColumn.ColumnName == "Tag")
                {
                    continue;
                }
                DataGridViewColumn column;
                switch (dataColumn.ExtendedProperties["ColumnType"] as string)
                {
                    case "TreeColumn":
                        column = new TreeGridColumn();
                        break;
                    case "ImageColumn":
                        column = new DataGridViewImageColumn();
                        column.DefaultCellStyle.NullValue = null;
                        break;
                    case "ProgressColumn":
                        column = new DataGridViewColumn(new DataGridViewProgressCell());
                        break;
                    default:
                        column = new DataGridViewTextBoxColumn();
                        break;
                }
                column.Name = dataColumn.ColumnName;
                column.HeaderText = dataColumn.Caption;
                if (!(column is DataGridViewImageColumn))
                {
                    column.ValueType = dataColumn.DataType;
                }
                Columns.Add(column);
            }

            bool hasIds = table.Columns.Contains("ID") && table.Columns.Contains("ParentID");
            Dictionary<object, TreeGridNode> nodesById = new Dictionary<object, TreeGridNode>();
            foreach (DataRow dataRow in table.Rows)
            {
                TreeGridNode node = new TreeGridNode();
                node.CreateCells(this);
                foreach (DataGridViewColumn column in Columns)
                {
                    // An empty image cell holds null: Mono's image cell can't format DBNull.
                    node.Cells[column.Index].Value = column is DataGridViewImageColumn && dataRow[column.Name] == DBNull.Value ? null : dataRow[column.Name];
                }
                if (table.Columns.Contains("Tag") && dataRow["Tag"] != DBNull.Value)
                {
                    node.Tag = dataRow["Tag"];
                }

                TreeGridNode parent = _root;
                if (hasIds)
                {
                    object id = dataRow["ID"];
                    object parentId = dataRow["ParentID"];
                    TreeGridNode found;
                    if (!parentId.Equals(id) && nodesById.TryGetValue(parentId, out found))
                    {
                        parent = found;
                    }
                    nodesById[id] = node;
                }
                parent.Nodes.Add(node);
            }

            int index = 0;
            foreach (TreeGridNode node in _root.Nodes)
            {
                index = InsertNodeRows(node, index);
            }
        }

        /// <summary>
        /// Inserts the rows of node's children (and of their expanded descendants) below it.
        /// </summary>
        internal void ExpandNode(TreeGridNode node)
        {
            if (node._isExpanded || node.Nodes.Count == 0)
            {
                return;
            }
            node._isExpanded = true;
            int index = node.Index + 1;
            foreach (TreeGridNode child in node.Nodes)
            {
                index = InsertNodeRows(child, index);
            }
            if (NodeExpanded != null)
            {
                NodeExpanded(this, new ExpandedEventArgs(node));
            }
        }

        /// <summary>
        /// Removes the rows of node's descendants. NodeCollapsing is raised while they are still
        /// shown.
        /// </summary>
        internal void CollapseNode(TreeGridNode node)
        {
            if (!node._isExpanded)
            {
                return;
            }
            if (NodeCollapsing != null)
            {
                NodeCollapsing(this, new CollapsingEventArgs(node));
            }
            foreach (TreeGridNode child in node.Nodes)
            {
                RemoveNodeRows(child);
            }
            node._isExpanded = false;
        }

        private int InsertNodeRows(TreeGridNode node, int index)
        {
            Rows.Insert(index++, node);
            if (node._isExpanded)
            {
                foreach (TreeGridNode child in node.Nodes)
                {
                    index = InsertNodeRows(child, index);
                }
            }
            return index;
        }

        private void RemoveNodeRows(TreeGridNode node)
        {
            if (node._isExpanded)
            {
                foreach (TreeGridNode child in node.Nodes)
                {
                    RemoveNodeRows(child);
                }
            }
            Rows.Remove(node);
        }

        /// <summary>
        /// Sorts the nodes of every level by OrderValue (taken from the column's cells when
        /// ColumnSort is true), ascending, or descending when the column was last sorted
        /// ascending. Children stay under their parents. Raises Sorted.
        /// </summary>
        public void SortColumn(int columnIndex)
        {
            DataGridViewColumn sortColumn = Columns[columnIndex];
            bool descending = sortColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending;
            if (_columnSort)
            {
                SetOrderValues(_root.Nodes, columnIndex);
            }
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.HeaderCell.SortGlyphDirection != SortOrder.None)
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            if (sortColumn.SortMode != DataGridViewColumnSortMode.NotSortable)
            {
                sortColumn.HeaderCell.SortGlyphDirection = descending ? SortOrder.Descending : SortOrder.Ascending;
            }

            _root.Nodes.Sort((a, b) => descending ? CompareOrderValues(b.OrderValue, a.OrderValue) : CompareOrderValues(a.OrderValue, b.OrderValue));

            Rows.Clear();
            int index = 0;
            foreach (TreeGridNode node in _root.Nodes)
            {
                index = InsertNodeRows(node, index);
            }
            OnSorted(EventArgs.Empty);
        }

        private static void SetOrderValues(TreeGridNodeCollection nodes, int columnIndex)
        {
            foreach (TreeGridNode node in nodes)
            {
                node.OrderValue = node.Cells[columnIndex].Value;
                SetOrderValues(node.Nodes, columnIndex);
            }
        }

        /// <summary>
        /// Empty values first; numbers by value; anything else by its text.
        /// </summary>
        private static int CompareOrderValues(object a, object b)
        {
            bool aEmpty = a == null || a == DBNull.Value;
            bool bEmpty = b == null || b == DBNull.Value;
            if (aEmpty || bEmpty)
            {
                return aEmpty == bEmpty ? 0 : (aEmpty ? -1 : 1);
            }
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }

        private static bool IsNumber(object value)
        {
            TypeCode code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        /// <summary>
        /// A left click on a programmatically sorted column's header sorts the nodes, after the
        /// ColumnHeaderMouseClick handlers have had their chance to set OrderValue.
        /// </summary>
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (e.Button == MouseButtons.Left && e.ColumnIndex >= 0 &&
                Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                SortColumn(e.ColumnIndex);
            }
        }
    }
}
