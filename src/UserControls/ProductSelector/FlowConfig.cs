using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ProductSelector
{
    /// <summary>
    /// How a PortDetail lays out its port image, fluid text and article value.
    /// </summary>
    public enum PortInfoStyle
    {
        style1,
        style2
    }

    /// <summary>
    /// One side (front or back) of the heat exchanger in the product selector: a port box in each
    /// corner (left/right, top/bottom) and two in the middle for dual units (up/down). The boxes keep
    /// the names PortFlowInfoConfiguration looks them up by.
    /// </summary>
    public class FlowConfig : UserControl
    {
        internal PortDetail portDetailLT;
        internal PortDetail portDetailRT;
        internal PortDetail portDetailLB;
        internal PortDetail portDetailRB;
        internal PortDetail portDetailMU;
        internal PortDetail portDetailMD;

        public FlowConfig()
        {
            this.SuspendLayout();
            this.portDetailLT = NewPort("portDetailLT", new Point(0, 0));
            this.portDetailRT = NewPort("portDetailRT", new Point(116, 0));
            this.portDetailMU = NewPort("portDetailMU", new Point(58, 68));
            this.portDetailMD = NewPort("portDetailMD", new Point(58, 130));
            this.portDetailLB = NewPort("portDetailLB", new Point(0, 198));
            this.portDetailRB = NewPort("portDetailRB", new Point(116, 198));
            // The middle ports are for dual units only; PortFlowInfoConfiguration shows them.
            this.portDetailMU.Visible = false;
            this.portDetailMD.Visible = false;
            this.Name = "FlowConfig";
            this.Size = new Size(189, 260);
            this.ResumeLayout(false);
        }

        private PortDetail NewPort(string name, Point location)
        {
            PortDetail port = new PortDetail();
            port.Name = name;
            port.Location = location;
            port.PortDisplayStyle = PortInfoStyle.style1;
            this.Controls.Add(port);
            return port;
        }

        /// <summary>
        /// The plate outline between the ports.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(Pens.Gray, 20, 20, this.Width - 41, this.Height - 41);
        }
    }
}
