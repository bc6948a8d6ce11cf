using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.User_Interface.ExpireyNotification
{
    /// <summary>
    /// The reminder that the licence is about to expire or has expired. While days are left the
    /// user may postpone the reminder by a number of days.
    /// </summary>
    public class ExpireyNotification : Form
    {
        private static readonly int[] PostponeDays = { 1, 3, 7 };
        private readonly ComboBox cbPostpone = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        private string m_Postpone;

        private ExpireyNotification(string message, int daysToExpire)
        {
            Text = T("Text", "SSP G7 - License");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            Label lblMessage = new Label { Text = message, AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(12) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(8) };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            buttons.Controls.Add(btnOk);
            AcceptButton = btnOk;

            foreach (int days in PostponeDays)
            {
                if (days < daysToExpire)
                    cbPostpone.Items.Add(string.Format("{0} day(s)", days));
            }
            if (cbPostpone.Items.Count > 0)
            {
                cbPostpone.SelectedIndex = 0;
                Button btnPostpone = new Button { Text = T("Postpone", "Remind me in"), AutoSize = true };
                btnPostpone.Click += delegate
                {
                    m_Postpone = (string)cbPostpone.SelectedItem;
                    DialogResult = DialogResult.OK;
                };
                buttons.Controls.Add(btnPostpone);
                buttons.Controls.Add(cbPostpone);
            }

            Controls.Add(lblMessage);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Shows the message and notes the day it was shown (the reminder then waits some days).
        /// Returns the chosen postponement, as "N day(s)", or null when the user did not postpone.
        /// </summary>
        public static string ShowMessage(string message, int daysToExpire)
        {
            Properties.Settings.Default.NoOfDaysAferNotification = DateTime.Now.ToString();
            using (ExpireyNotification form = new ExpireyNotification(message, daysToExpire))
            {
                form.ShowDialog();
                return form.m_Postpone;
            }
        }

        private static string T(string name, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.ExpireyNotification." + name, Properties.Settings.Default.WorkingLanguage, defaultText);
        }
    }
}
