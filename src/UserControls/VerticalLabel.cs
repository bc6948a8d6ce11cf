/*
 * A Windows Forms control that fills its background with BackColor and paints its text in
 * ForeColor and Font, rotated to read from bottom to top. Setting Text or TextAlign repaints the
 * control, and so does a resize, because the drawing origin and the alignment offsets depend on
 * the control's height. Only the Left, Center or Right part of TextAlign moves the text, so the
 * Top, Middle and Bottom variants of each place it alike.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace SELDALIX.SSP.UserControls
{
    public class VerticalLabel : Control
    {
        private string labelText;
        private ContentAlignment labelTextAlign;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public VerticalLabel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.Size = new System.Drawing.Size(24, 100);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            float width, height, left, top;
            Color BackGroundColor = this.BackColor;
            Pen HairlinePen = new Pen(BackGroundColor, 0.0f);
            SolidBrush Backgroundbrush = new SolidBrush(BackGroundColor);
            SolidBrush LabelBrush = new SolidBrush(this.ForeColor);

            base.OnPaint(e);

            width = this.Size.Width;
            height = this.Size.Height;

            e.Graphics.DrawRectangle(HairlinePen, 0.0f, 0.0f, width, height);
            e.Graphics.FillRectangle(Backgroundbrush, 0.0f, 0.0f, width, height);
            // Moving the origin to the bottom-left corner and rotating by 270 degrees makes the x
            // axis point up the control and the y axis point right. Text drawn at y 0 therefore
            // runs upward along the left edge.
            left = 0;
            top = height;
            e.Graphics.TranslateTransform(left, top);
            e.Graphics.RotateTransform(270.0f);


            // Work out temp TextAlign
            var HorizontalPosition = 0.0f;
            // HorizontalPosition is measured along the rotated x axis, upward from the bottom
            // edge, and stays 0 for left alignments so the text starts at the bottom. For example,
            // a height of 100 and a measured text width of 40 give 30 when centred and 60 when
            // right-aligned, which ends the text at the top edge.
            if (this.labelTextAlign == ContentAlignment.BottomCenter || this.labelTextAlign == ContentAlignment.MiddleCenter || this.labelTextAlign == ContentAlignment.TopCenter)
            {
                SizeF TestSize = e.Graphics.MeasureString(this.labelText, this.Font);
                HorizontalPosition = (this.Size.Height - TestSize.Width) / 2;
            }

            if (this.labelTextAlign == ContentAlignment.BottomRight || this.labelTextAlign == ContentAlignment.MiddleRight || this.labelTextAlign == ContentAlignment.TopRight)
            {
                SizeF TestSize = e.Graphics.MeasureString(this.labelText, this.Font);
                HorizontalPosition = this.Size.Height - TestSize.Width;
            }

            e.Graphics.DrawString(this.labelText, this.Font, LabelBrush, HorizontalPosition, 0);
        }

        protected override void OnResize(EventArgs e)
        {
            // The rotation origin is the control's height, so a resize must trigger a full
            // repaint.
            Invalidate();
            base.OnResize(e);
        }


        [Category("Verticallabel"), Description("Text is displayed vertiaclly in container")] 
        public override string Text
        {
            get { return this.labelText; }
            // The value is kept in labelText rather than in the base Control text, and Invalidate
            // repaints the control with it.
            set { this.labelText = value; this.Invalidate(); }
        }

        [Category("Verticallabel"), Description("Text Alignment")]
        public ContentAlignment TextAlign
        {
            get
            {
                return labelTextAlign;
            }
            set
            {
                labelTextAlign = value;
                Invalidate();
            }
        }


    }
}
