using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// A grid row that is also a tree node. The TreeGridView's hidden root is level 0, so its
    /// nodes are level 1 and their children level 2. A node's row is in the grid only while every
    /// node above it is expanded.
    /// </summary>
    public class TreeGridNode : DataGridViewRow
    {
        private readonly TreeGridNodeCollection _nodes;
        internal TreeGridNode _parent;
        internal bool _isExpanded;
        private object _orderValue;

        public TreeGridNode()
        {
            _nodes = new TreeGridNodeCollection(this);
        }

        public TreeGridNodeCollection Nodes
        {
            get { return _nodes; }
        }

        public TreeGridNode Parent
        {
            get { return _parent; }
        }

        public int Level
        {
            get
            {
                int level = 0;
                for (TreeGridNode node = _parent; node != null; node = node._parent)
                {
                    level++;
                }
                return level;
            }
        }

        internal bool IsExpanded
        {
            get { return _isExpanded; }
        }

        /// <summary>
        /// The value this node is ordered by when the view sorts its nodes.
        /// </summary>
        public object OrderValue
        {
            get { return _orderValue; }
            set { _orderValue = value; }
        }
    }

    /// <summary>
    /// The child nodes of one TreeGridNode.
    /// </summary>
    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridNode _owner;
        private List<TreeGridNode> _list = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridNode owner)
        {
            _owner = owner;
        }

        public TreeGridNode this[int index]
        {
            get { return _list[index]; }
        }

        public int Count
        {
            get { return _list.Count; }
        }

        internal void Add(TreeGridNode node)
        {
            node._parent = _owner;
            _list.Add(node);
        }

        internal void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Stable sort of these nodes and, recursively, of all nodes below them.
        /// </summary>
        internal void Sort(Comparison<TreeGridNode> comparison)
        {
            _list = _list.OrderBy(n => n, Comparer<TreeGridNode>.Create(comparison)).ToList();
            foreach (TreeGridNode node in _list)
            {
                node.Nodes.Sort(comparison);
            }
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
