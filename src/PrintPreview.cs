/*
 * Defines a plain, resizable white window titled Print Preview, 792 by 566 client pixels, which
 * sets only its own appearance and adds no child controls.
 */
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    class PrintPreview : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        public PrintPreview()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            // PrintPreview
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Name = "PrintPreview";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Print Preview";
            this.ResumeLayout(false);
        }
    }
}
