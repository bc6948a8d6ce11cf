/*
 * Paints a panel's background as a linear gradient inside the client area minus padding, over the
 * normal BackColor. The colour, mode and flag fields are read only in OnPaintBackground. Each
 * property setter except CleanVerticalGradient invalidates the panel so the change shows at once.
 * In vertical mode without CleanVerticalGradient, the area is split into an upper quarter and a
 * lower three-quarter band, each with its own colour pair. Every other case fills the whole area
 * with the upper pair.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;


namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Holds the category name under which the PanelEx properties are grouped in the designer's
    /// property grid.
    /// </summary>
    internal class PanelExGlobals
    {

        public const string ExtendedCategory  = "Extended";
    }

    /// <summary>
    /// Panel that paints a gradient background.
    /// </summary>
    public class PanelEx : Panel
    {
        private LinearGradientMode _gradientMode = LinearGradientMode.Vertical;
        private Color _upperGradientStartColor = ColorTranslator.FromHtml("#FBFBFB");
        private Color _upperGradientEndColor = ColorTranslator.FromHtml("#F3F4F4");
        private Color _lowerGradientStartColor = ColorTranslator.FromHtml("#EBEBEC");
        private Color _lowerGradientEndColor = ColorTranslator.FromHtml("#F8F8F8"); 
        private bool _cleanVerticalGradient = false;

        [Browsable(true), DefaultValue("Vertical"), Category(PanelExGlobals.ExtendedCategory)]
        public LinearGradientMode GradientMode
        {
            get { return _gradientMode; }
            set { _gradientMode = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue("#FBFBFB"), Category(PanelExGlobals.ExtendedCategory)]
        public Color UpperGradientStartColor
        {
            get { return _upperGradientStartColor; }
            set { _upperGradientStartColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue("#F3F4F4"), Category(PanelExGlobals.ExtendedCategory)]
        public Color UpperGradientEndColor
        {
            get { return _upperGradientEndColor; }
            set { _upperGradientEndColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue("#EBEBEC"), Category(PanelExGlobals.ExtendedCategory)]
        public Color LowerGradientStartColor
        {
            get { return _lowerGradientStartColor; }
            set { _lowerGradientStartColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue("#F8F8F8"), Category(PanelExGlobals.ExtendedCategory)]
        public Color LowerGradientEndColor
        {
            get { return _lowerGradientEndColor; }
            set { _lowerGradientEndColor = value; Invalidate(); }
        }

        [Browsable(true), DefaultValue("false"), Category(PanelExGlobals.ExtendedCategory)]
        public bool CleanVerticalGradient
        {
            get { return _cleanVerticalGradient; }
            // Unlike the other setters this one does not call Invalidate, so a new value appears
            // only at the next repaint.
            set { _cleanVerticalGradient = value; }
        }

        /// <summary>
        /// Construct a new PanelEx
        /// </summary>
        public PanelEx()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // ResizeRedraw repaints the whole panel on resize, so the gradient is stretched to the
            // new size instead of only newly exposed strips being painted.
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The base call fills with BackColor first, which is all that remains visible when the
            // gradient step below is skipped.
            base.OnPaintBackground(e);

            // figure out the stuff we want to draw
            int x = this.ClientRectangle.X + this.Padding.Left;
            int y = this.ClientRectangle.Y + this.Padding.Top;
            int w = this.ClientRectangle.Width - this.Padding.Horizontal;
            int h = this.ClientRectangle.Height - this.Padding.Vertical;
            // Integer division makes the upper band a quarter of the height, rounded down: h = 100
            // gives 25 and 75, h = 3 gives 0 and 3.
            int upperHeight = h / 4;
            int lowerHeight = h - upperHeight;
            Rectangle rc = new Rectangle(new Point(x, y), new Size(w, h));
            Rectangle upperRc = new Rectangle(new Point(x, y), new Size(w, upperHeight));
            // The check below needs a positive width and upperRc height, so h of at least 4.
            // Smaller or negative sizes, such as padding larger than the panel, skip every
            // gradient mode, which also keeps LinearGradientBrush from being given an empty
            // rectangle.
            Rectangle lowerRc = new Rectangle(new Point(x, y + upperHeight), new Size(w, lowerHeight));

            // draw the bg
            if ((upperRc.Width > 0) && (upperRc.Height > 0))
            {
                // Two-band look: the lower band starts exactly at y + upperHeight, so the bands
                // meet without overlap.
                if ((_gradientMode == LinearGradientMode.Vertical) && (!_cleanVerticalGradient))
                {
                    using (Brush upperBrush = new LinearGradientBrush(upperRc, _upperGradientStartColor, _upperGradientEndColor, _gradientMode))
                        e.Graphics.FillRectangle(upperBrush, upperRc);

                    using (Brush lowerBrush = new LinearGradientBrush(lowerRc, _lowerGradientStartColor, _lowerGradientEndColor, _gradientMode))
                        e.Graphics.FillRectangle(lowerBrush, lowerRc);

                    return;
                }

                // A single vertical gradient over the full area using only the upper colours; the
                // lower pair is ignored.
                if ((_gradientMode == LinearGradientMode.Vertical) && (_cleanVerticalGradient))
                {
                    using (Brush mainBrush = new LinearGradientBrush(rc, _upperGradientStartColor, _upperGradientEndColor, _gradientMode))
                        e.Graphics.FillRectangle(mainBrush, rc);

                    return;
                }

                // Horizontal and diagonal modes reach here and also use only the upper colour
                // pair, whatever CleanVerticalGradient is set to.
                using (Brush mainBrush = new LinearGradientBrush(rc, _upperGradientStartColor, _upperGradientEndColor, _gradientMode))
                    e.Graphics.FillRectangle(mainBrush, rc);
            }
        }

    }
}
