using System;
using System.Drawing;
using System.Windows.Forms;


namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// TreeGridColumn is a grid column whose cells are tree nodes.
    /// </summary>
    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        internal Image _defaultNodeImage;

        public TreeGridColumn()
        {
            // New rows create their cells from this template, so every cell in the column is a
            // TreeGridCell.
            this.CellTemplate = new TreeGridCell();
        }

        public override Object Clone()
        {
            // The base Clone copies only the base column properties, so the node image is copied
            // here. The image object is shared, not duplicated.
            TreeGridColumn col = (TreeGridColumn) base.Clone();
            col._defaultNodeImage = this._defaultNodeImage;
            return col;
        }

        /// <summary>
        /// Gets or sets the default image when you define a TreeGridCell to be a node.
        /// </summary>
        public Image DefaultNodeImage
        {
            get { return _defaultNodeImage; }
            set { _defaultNodeImage = value; }
        }
    }
}
