using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.Utilities.Notify
{
    /// <summary>
    /// The balloon tip shown in the notification area when the main window has loaded: whether SSP
    /// reaches the SELDALIX server (licence, updates, feedback) or works offline.
    /// </summary>
    public static class Notification
    {
        private const int TimeoutMs = 5000;

        public static void ShowBalloonTip(Form form)
        {
            NotifyIcon icon = new NotifyIcon();
            icon.Icon = form.Icon;
            icon.Text = "SSP G7";
            icon.BalloonTipTitle = form.Text;
            icon.BalloonTipIcon = ToolTipIcon.Info;
            icon.BalloonTipText = Program.WebServiceHealthOk
                ? FormTranslator.Translate("SELDALIX.SSP.Message.ConnectionEstablishedWithSELDALIXServer", Properties.Settings.Default.WorkingLanguage, "Connection established with SELDALIX server")
                : FormTranslator.Translate("SELDALIX.SSP.Message.UnableToEstablishedConnectionWithTheSELDALIXServer", Properties.Settings.Default.WorkingLanguage, "Unable to established connection with SELDALIX server");
            icon.Visible = true;
            icon.ShowBalloonTip(TimeoutMs);

            // The icon is only there for the tip: it goes when the tip's time is up or the form goes.
            Timer timer = new Timer { Interval = TimeoutMs };
            EventHandler remove = delegate
            {
                timer.Dispose();
                icon.Dispose();
            };
            timer.Tick += remove;
            form.Disposed += remove;
            timer.Start();
        }
    }
}
