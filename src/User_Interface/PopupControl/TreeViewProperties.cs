using System.Windows.Forms;

namespace SELDALIX.SSP.User_Interface.PopupControl
{
    /// <summary>
    /// The content of the heat exchanger drop-down: the given tree view, and below it a property
    /// grid describing the selected node (a family's name, or an exchanger's alias, passes and
    /// plates).
    /// </summary>
    public class TreeViewProperties : UserControl
    {
        private readonly TreeView m_TreeView;
        private readonly PropertyGrid m_PropertyGrid;

        public TreeViewProperties(TreeView treeView)
        {
            m_TreeView = treeView;
            m_TreeView.Dock = DockStyle.Fill;
            m_TreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);

            m_PropertyGrid = new PropertyGrid();
            m_PropertyGrid.Dock = DockStyle.Bottom;
            m_PropertyGrid.Height = 100;
            m_PropertyGrid.ToolbarVisible = false;
            m_PropertyGrid.HelpVisible = false;

            Controls.Add(m_TreeView);
            Controls.Add(m_PropertyGrid);
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            HeatExchanger heatExchanger = e.Node.Tag as HeatExchanger;
            if (heatExchanger != null)
            {
                m_PropertyGrid.SelectedObject = HeatExchangerProperty.Instance(heatExchanger.Alias, heatExchanger.MaxPasses, heatExchanger.MaxPlates);
            }
            else
            {
                m_PropertyGrid.SelectedObject = HeatExchangerFamilyProperty.Instance(e.Node.Text);
            }
        }
    }
}
