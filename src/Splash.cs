using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// The window shown while the program starts; it says DEMO while the licence is a demo licence.
    /// </summary>
    public class Splash : Form
    {
        private readonly Label lblDemo = new Label();

        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(480, 300);
            BackgroundImage = Properties.Resources.SSP_background;
            BackgroundImageLayout = ImageLayout.Stretch;

            lblDemo.Text = "DEMO";
            lblDemo.Font = new Font(Font.FontFamily, 24F, FontStyle.Bold);
            lblDemo.ForeColor = Color.Red;
            // The transparent back lets the stretched background image show around the text.
            lblDemo.BackColor = Color.Transparent;
            lblDemo.AutoSize = true;
            lblDemo.Location = new Point(16, 16);
            // The label stays hidden until IsDemo is set to true.
            lblDemo.Visible = false;
            Controls.Add(lblDemo);
        }

        private bool m_IsDemo;

        public bool IsDemo
        {
            get { return m_IsDemo; }
            set
            {
                m_IsDemo = value;
                // The label's visibility follows the flag, and this setter is the only place that
                // changes it.
                lblDemo.Visible = value;
            }
        }
    }
}
