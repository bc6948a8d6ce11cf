using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// The content of the fluid text box's drop-down: a tree view named "treeView" filling it.
    /// </summary>
    public class PopupTreeView : UserControl
    {
        public PopupTreeView()
        {
            TreeView treeView = new TreeView();
            treeView.Name = "treeView";
            treeView.Dock = DockStyle.Fill;
            treeView.BorderStyle = BorderStyle.None;
            treeView.HideSelection = false;
            Controls.Add(treeView);
        }
    }
}
