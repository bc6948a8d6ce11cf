using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.Utilities
{
    /// <summary>
    /// The Utils members the main window calls: closing the open filter drop-down and fluid list
    /// when the user clicks elsewhere, the models a saved basket product may use, and the reminder
    /// when SSP could not check for updates for a long time.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>Days without an update check (from the date the server last gave) before the user is told.</summary>
        private const int UpdateCheckReminderDays = 30;

        public static event FilterdropdownCloseHandler OnFilterdropdownClose;

        public static event FluidAutoCloseHandler OnFluidAutoClose;

        public static void CloseFilterDropDownIfOpened(object sender, EventArgs e)
        {
            if (OnFilterdropdownClose != null)
                OnFilterdropdownClose(sender, e);
        }

        public static void CloseFluidAutoIfOpened(object sender, EventArgs e)
        {
            if (OnFluidAutoClose != null)
                OnFluidAutoClose(sender, e);
        }

        /// <summary>The models of the licence's calculations (the pressure-drop tool's list).</summary>
        public static HeatExchangerCollection SetupValidHeatExchangerslists()
        {
            return UserControls.Pressuredrop.SetupValidHeatExchangerslists();
        }

        /// <summary>
        /// Tells the user when the last date the update server gave (VersionCheckNotifyDate) is more
        /// than UpdateCheckReminderDays days ago.
        /// </summary>
        public static void CheckForUpdatesNotificationToUser()
        {
            DateTime lastCheck;
            if (DateTime.TryParse(Properties.Settings.Default.VersionCheckNotifyDate, out lastCheck)
                && (DateTime.Now - lastCheck).Days > UpdateCheckReminderDays)
            {
                MessageBox.Show(string.Format(FormTranslator.Translate("SELDALIX.SSP.Message.NoUpdateCheckSince", Properties.Settings.Default.WorkingLanguage,
                    "SSP has not been able to check for updates since {0:d}.\nPlease connect to the internet and use Help > Check for updates."), lastCheck),
                    "SSP G7 - Update Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
