using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// The cell of a TreeGridColumn: its text is indented by the node's level, and a node with
    /// children shows a +/- box that expands or collapses it when clicked.
    /// </summary>
    public class TreeGridCell : DataGridViewTextBoxCell
    {
        private const int IndentWidth = 16;
        private const int GlyphSize = 9;

        private int GlyphLeft(TreeGridNode node)
        {
            return (node.Level - 1) * IndentWidth + 4;
        }

        private Image NodeImage
        {
            get
            {
                TreeGridColumn column = OwningColumn as TreeGridColumn;
                return column != null ? column.DefaultNodeImage : null;
            }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            TreeGridNode node = OwningRow as TreeGridNode;
            if (node == null)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            Image image = NodeImage;
            int textLeft = GlyphLeft(node) + GlyphSize + 4 + (image != null ? image.Width + 2 : 0);
            Padding padding = cellStyle.Padding;
            cellStyle.Padding = new Padding(padding.Left + textLeft, padding.Top, padding.Right, padding.Bottom);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            cellStyle.Padding = padding;

            Rectangle glyph = new Rectangle(cellBounds.X + GlyphLeft(node), cellBounds.Y + (cellBounds.Height - GlyphSize) / 2, GlyphSize - 1, GlyphSize - 1);
            if (node.Nodes.Count > 0)
            {
                graphics.FillRectangle(SystemBrushes.Window, glyph);
                graphics.DrawRectangle(SystemPens.ControlDark, glyph);
                int middleY = glyph.Y + glyph.Height / 2;
                int middleX = glyph.X + glyph.Width / 2;
                graphics.DrawLine(SystemPens.ControlText, glyph.X + 2, middleY, glyph.Right - 2, middleY);
                if (!node.IsExpanded)
                {
                    graphics.DrawLine(SystemPens.ControlText, middleX, glyph.Y + 2, middleX, glyph.Bottom - 2);
                }
            }
            if (image != null)
            {
                graphics.DrawImage(image, glyph.Right + 4, cellBounds.Y + (cellBounds.Height - image.Height) / 2);
            }
        }

        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            TreeGridNode node = OwningRow as TreeGridNode;
            TreeGridView view = DataGridView as TreeGridView;
            if (node != null && view != null && node.Nodes.Count > 0 &&
                e.X >= GlyphLeft(node) - 2 && e.X <= GlyphLeft(node) + GlyphSize + 2)
            {
                if (node.IsExpanded)
                {
                    view.CollapseNode(node);
                }
                else
                {
                    view.ExpandNode(node);
                }
            }
            base.OnMouseDown(e);
        }
    }
}
