using System.Windows.Forms;

namespace SELDALIX.SSP.User_Interface.PopupControl
{
    /// <summary>
    /// The content of the heat exchanger drop-down: the given tree view, filling it.
    /// </summary>
    public class TreeViewProperties : UserControl
    {
        public TreeViewProperties(TreeView treeView)
        {
            treeView.Dock = DockStyle.Fill;
            Controls.Add(treeView);
        }
    }
}
