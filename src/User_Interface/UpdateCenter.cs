using System;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>Whether an installed update waits for a restart of SSP.</summary>
    public enum SSPUpdateStatus
    {
        Ok,
        UpdatesWaiting
    }

    public delegate void UpdateDelegate();

    /// <summary>
    /// The pop-up of the status bar telling whether SSP is up to date; while an update waits for a
    /// restart its button raises DoUpdate.
    /// </summary>
    public class UpdateCenter : UserControl
    {
        private readonly Label lblStatus = new Label { AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(8) };
        private readonly Button btnUpdate = new Button { AutoSize = true, Dock = DockStyle.Bottom };
        private SSPUpdateStatus m_UpdateStatus;

        public event UpdateDelegate DoUpdate;

        public UpdateCenter()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btnUpdate.Text = FormTranslator.Translate("SELDALIX.SSP.UpdateCenter.btnUpdate.Text", Properties.Settings.Default.WorkingLanguage, "Restart to update");
            btnUpdate.Click += delegate
            {
                if (DoUpdate != null)
                    DoUpdate();
            };
            Controls.Add(lblStatus);
            Controls.Add(btnUpdate);
            UpdateStatus = SSPUpdateStatus.Ok;
        }

        public SSPUpdateStatus UpdateStatus
        {
            get { return m_UpdateStatus; }
            set
            {
                m_UpdateStatus = value;
                lblStatus.Text = value == SSPUpdateStatus.UpdatesWaiting
                    ? FormTranslator.Translate("SELDALIX.SSP.UpdateCenter.UpdatesWaiting", Properties.Settings.Default.WorkingLanguage, "An update has been installed.")
                    : FormTranslator.Translate("SELDALIX.SSP.UpdateCenter.Ok", Properties.Settings.Default.WorkingLanguage, "Your SSP is up to date!");
                btnUpdate.Visible = value == SSPUpdateStatus.UpdatesWaiting;
            }
        }
    }
}
