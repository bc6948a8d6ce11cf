using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>The About box: the program's and the engine's versions.</summary>
    public class About : Form
    {
        public About()
        {
            Text = FormTranslator.Translate("SELDALIX.SSP.About", Properties.Settings.Default.WorkingLanguage, "About") + " SSP G7";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Label lblText = new Label
            {
                AutoSize = true,
                Dock = DockStyle.Top,
                Padding = new Padding(12),
                Text = string.Format("SSP G7\r\n\r\nVersion {0}\r\nEngine {1}",
                    Application.ProductVersion,
                    Assembly.Load("SSP.Engine").GetName().Version)
            };
            PictureBox picture = new PictureBox
            {
                Image = Properties.Resources.SSP_background,
                SizeMode = PictureBoxSizeMode.Zoom,
                Size = new Size(320, 160),
                Dock = DockStyle.Top
            };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true, Dock = DockStyle.Bottom };
            Controls.Add(lblText);
            Controls.Add(picture);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }
}
