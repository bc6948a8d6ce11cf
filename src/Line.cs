/*
 * A separator control that paints an etched horizontal rule across its full width: a dark line at
 * the vertical middle of the client area and a light line one pixel below it. Double buffering
 * avoids flicker when it repaints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace SELDALIX.SSP
{
    public class Line : UserControl
    {
        IContainer components;

        public Line() : base()
        {
            DoubleBuffered = true;
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int mid;
            Rectangle r = ClientRectangle;
            // Midpoint of the client area, offset by its top. A 10-pixel-high control with Top 0
            // gives mid = 5, so the dark line is drawn at y 5 and the light line at y 6.
            mid = (r.Bottom - ClientRectangle.Top) / 2 + ClientRectangle.Top;

            e.Graphics.DrawLine(new Pen(SystemColors.ControlDark), ClientRectangle.Left, mid, ClientRectangle.Right, mid);

            mid++;

            e.Graphics.DrawLine(new Pen(SystemColors.ControlLightLight), ClientRectangle.Left, mid, ClientRectangle.Right, mid);
        }
            
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
       }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Line
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Line";
            this.Size = new System.Drawing.Size(198, 10);
            this.ResumeLayout(false);

        }
    }
}
