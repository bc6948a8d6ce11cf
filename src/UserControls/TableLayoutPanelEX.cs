using System;
namespace SELDALIX.SSP.UserControls
{
    public class TableLayoutPanelEX : System.Windows.Forms.TableLayoutPanel
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The three styles must be set together. OptimizedDoubleBuffer only takes effect with
        /// UserPaint and AllPaintingInWmPaint.
        /// </summary>
        public TableLayoutPanelEX()
        {
            InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | // Control will paint itself rather than the OS doing so
                            System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | // Ignores windows message to paint the background - reduces flicker
                            System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, // Double buffer the control, primarily assists with form resizing

            true);
        }

        /// <summary>
        /// Registers with the container so the designer's container disposes this panel. A null
        /// container throws before any setup runs.
        /// </summary>
        public TableLayoutPanelEX(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | // Control will paint itself rather than the OS doing so
                            System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | // Ignores windows message to paint the background - reduces flicker
                            System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, // Double buffer the control, primarily assists with form resizing

            true);
        }

        /// <summary>
        /// Adapted for style border these is no added value to overriding the painting of this control.
        /// For a good article on how to extend controls to paint differently refrerence: 
        /// http://www.codeproject.com/KB/miscctrl/ExtendingControls.aspx
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {

            // Draw control before overlay onto it

            base.OnPaint(pe);

        }



        /// <summary>
        /// Disposes the components container created in InitializeComponent, but only on an
        /// explicit Dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }



        /// <summary>
        /// Always creates the container, so components is not null after either constructor.
        /// </summary>
        private void InitializeComponent()
        {

            components = new System.ComponentModel.Container();

        }



    }
}
