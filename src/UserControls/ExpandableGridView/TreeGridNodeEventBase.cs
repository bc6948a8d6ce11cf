/*
 * Carries the tree grid node an event concerns. The node is set at construction and exposed
 * read-only.
 */
namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    public class TreeGridNodeEventBase
    {
        private TreeGridNode _node;
        
        public TreeGridNodeEventBase(TreeGridNode node)
        {
            _node = node;
        }

        public TreeGridNode Node
        {
            get { return _node; }
        }
    }
}
