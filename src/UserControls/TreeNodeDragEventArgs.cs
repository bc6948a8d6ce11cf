using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    public delegate void TreeNodeDragDelegate(object sender, TreeNodeDragEventArgs e);
    public delegate void TreeNodeDragOverDelegate(object sender, TreeNodeDragOverEventArgs e);
    public delegate void TreeNodeDropDelegate(object sender, TreeNodeDropEventArgs e);

    /// <summary>
    /// A node is about to be dragged; setting Abort cancels the drag.
    /// </summary>
    public class TreeNodeDragEventArgs : EventArgs
    {
        private readonly TreeNode m_DragNode;
        private bool m_Abort;

        public TreeNodeDragEventArgs(TreeNode dragNode)
        {
            m_DragNode = dragNode;
        }

        public TreeNode DragNode
        {
            get { return m_DragNode; }
        }

        public bool Abort
        {
            get { return m_Abort; }
            set { m_Abort = value; }
        }
    }

    /// <summary>
    /// A dragged node is over a target node with the given effect; setting Abort refuses the drop
    /// there.
    /// </summary>
    public class TreeNodeDragOverEventArgs : TreeNodeDragEventArgs
    {
        private readonly TreeNode m_TargetNode;
        private readonly DragDropEffects m_Effect;

        public TreeNodeDragOverEventArgs(TreeNode dragNode, TreeNode targetNode, DragDropEffects effect) : base(dragNode)
        {
            m_TargetNode = targetNode;
            m_Effect = effect;
        }

        public TreeNode TargetNode
        {
            get { return m_TargetNode; }
        }

        public DragDropEffects Effect
        {
            get { return m_Effect; }
        }
    }

    /// <summary>
    /// A dragged node was dropped on a target node (null when the drop missed every node).
    /// </summary>
    public class TreeNodeDropEventArgs : EventArgs
    {
        private readonly TreeNode m_DragNode;
        private readonly TreeNode m_TargetNode;
        private readonly DragDropEffects m_Effect;

        public TreeNodeDropEventArgs(TreeNode dragNode, TreeNode targetNode, DragDropEffects effect)
        {
            m_DragNode = dragNode;
            m_TargetNode = targetNode;
            m_Effect = effect;
        }

        public TreeNode DragNode
        {
            get { return m_DragNode; }
        }

        public TreeNode TargetNode
        {
            get { return m_TargetNode; }
        }

        public DragDropEffects Effect
        {
            get { return m_Effect; }
        }
    }
}
