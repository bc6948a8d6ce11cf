/*
 * Draws toolstrips in the system style, then fills each strip with a vertical gray gradient and
 * draws a light top border. The button, split-button, drop-down and menu-item background hooks
 * keep the default drawing. When their item is selected, they invalidate the strip so it is
 * painted again.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SELDALIX.SSP.Renderers{

    public class GradientRenderer : ToolStripSystemRenderer{
        public GradientRenderer(){}
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e){
            base.OnRenderToolStripBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Painted after the base call, so it covers the system background, running from 220
            // gray at the top to 190 at the bottom of AffectedBounds.
            using (Brush b = new LinearGradientBrush(e.AffectedBounds, Color.FromArgb(220,220,220),
                                                       Color.FromArgb(190,190,190), LinearGradientMode.Vertical)){
                e.Graphics.FillRectangle(b, e.AffectedBounds);
            }
        }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e){
            base.OnRenderToolStripBorder(e);
            // A single line along the top edge, from X to Right at Y, in the gradient's top
            // colour, replacing any border the base drew along that edge.
            e.Graphics.DrawLine(new Pen(Color.FromArgb(220,220,220)),new Point(e.AffectedBounds.X,e.AffectedBounds.Y),
                                new Point(e.AffectedBounds.Right, e.AffectedBounds.Y));
        }
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e){
            base.OnRenderButtonBackground(e);                       
            if(e.Item.Selected){
                // Passing true also invalidates the strip's child controls, unlike the menu-item
                // hook, which invalidates only the strip.
                e.ToolStrip.Invalidate(true);
            }
        }
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e){
            base.OnRenderSplitButtonBackground(e);
            if(e.Item.Selected){
                e.ToolStrip.Invalidate(true);
            }
        }
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e){
            base.OnRenderMenuItemBackground(e);
            if(e.Item.Selected){
                e.ToolStrip.Invalidate();
            }
        }
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e){
            base.OnRenderDropDownButtonBackground(e);
            if(e.Item.Selected){
                e.ToolStrip.Invalidate(true);
            }
        }        
    }
}
