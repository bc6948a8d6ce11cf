namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// Raised after a node was expanded and its child rows were inserted.
    /// </summary>
    public class ExpandedEventArgs : TreeGridNodeEventBase
    {
        public ExpandedEventArgs(TreeGridNode node) : base(node)
        {
        }
    }

    /// <summary>
    /// Raised before a node collapses, while its child rows are still in the grid.
    /// </summary>
    public class CollapsingEventArgs : TreeGridNodeEventBase
    {
        public CollapsingEventArgs(TreeGridNode node) : base(node)
        {
        }
    }

    public delegate void ExpandedEventHandler(object sender, ExpandedEventArgs e);

    public delegate void CollapsingEventHandler(object sender, CollapsingEventArgs e);
}
