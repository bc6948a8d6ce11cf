using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>What the user chose in the restart prompt after an update was installed.</summary>
    public enum UpdateRestartResults
    {
        None,
        Restart,
        Postpone10min,
        Postpone1h,
        Postpone4h
    }

    /// <summary>
    /// The prompt shown when an update has been installed: restart SSP now, or be reminded in 10
    /// minutes, 1 hour or 4 hours. Each button closes the form with its choice in Result.
    /// </summary>
    public class UpdateRestartForm : Form
    {
        public UpdateRestartResults Result { get; private set; }

        public UpdateRestartForm()
        {
            Text = T("Text", "SSP G7 - Update");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Label lblMessage = new Label
            {
                Text = T("Message", "An update of SSP has been installed.\r\nRestart SSP to use it."),
                AutoSize = true,
                Dock = DockStyle.Top,
                Padding = new Padding(12)
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(8) };
            buttons.Controls.Add(ResultButton(T("Restart", "Restart now"), UpdateRestartResults.Restart));
            buttons.Controls.Add(ResultButton(T("Postpone10min", "In 10 minutes"), UpdateRestartResults.Postpone10min));
            buttons.Controls.Add(ResultButton(T("Postpone1h", "In 1 hour"), UpdateRestartResults.Postpone1h));
            buttons.Controls.Add(ResultButton(T("Postpone4h", "In 4 hours"), UpdateRestartResults.Postpone4h));

            Controls.Add(lblMessage);
            Controls.Add(buttons);
        }

        private Button ResultButton(string text, UpdateRestartResults result)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate
            {
                Result = result;
                Close();
            };
            return button;
        }

        private static string T(string name, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.UpdateRestartForm." + name, Properties.Settings.Default.WorkingLanguage, defaultText);
        }
    }
}
