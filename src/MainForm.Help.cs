#region Using
using System;
using System.IO;
using System.Windows.Forms;
using SSP.Engine;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.ProductBasket;
using SELDALIX.SSP.Dialogs;
#endregion


namespace SELDALIX.SSP
{
    /// <summary>
    /// Class main form
    /// </summary>
    internal partial class MainForm : Form
    {

        /// <summary>
        /// Show Help File
        /// </summary>
        private void ShowHelp()
        {
            // The file is expected next to the executable.
            String HelpFilePath = Application.StartupPath + "\\SSPG7HelpDoc.chm";
            bool isFileExistsOrEmpty = false;
            try
            {
                if (File.Exists(HelpFilePath))
                {
                    FileInfo info = new FileInfo(HelpFilePath);
                    // A zero-length file is treated like a missing file and falls back to
                    // online help.
                    if (info.Length > 0)
                    {
                        Help.ShowHelp(null, HelpFilePath);
                    }
                    else
                    {
                        isFileExistsOrEmpty = true;
                    }
                }
                else
                {
                    isFileExistsOrEmpty = true;
                }

                if (isFileExistsOrEmpty)
                {
                    //Try to open the help online
                    System.Diagnostics.Process.Start(Settings.Default.OnlinePDFHelp);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged. F1 and the Help menu never show an error to the user.
                ErrHandler.LogError(ex);
            }

        }

        /// <summary>
        /// Downloads the help file when it is not present
        /// </summary>
        private void DownloadHelpFile()
        {
            String DownloadUrl = Settings.Default.DownloadHelp;
            String HelpFilePath = Application.StartupPath + "\\SSPG7HelpDoc.chm";
            String VerificationUrl = "https://stage.example/ClickOnce/SSPForVerification/sspg7helpdoc.chm";
            if (!File.Exists(HelpFilePath))
            {
                // Outside a network deployment the configured URL is used as is. For a deployment
                // published under the verification location, the verification copy is downloaded
                // instead.
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    System.Deployment.Application.ApplicationDeployment deployment = System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
                    if (deployment.UpdatedApplicationFullName.StartsWith("http://stage.example/ClickOnce/SSPForVerification/"))
                    {
                        DownloadUrl = VerificationUrl;
                    }
                    else
                    {
                        DownloadUrl = Settings.Default.DownloadHelp;
                    }
                }
                System.Net.WebClient client = new System.Net.WebClient();
                client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
                // The download runs asynchronously into a temporary path and is moved to the
                // final path only once it has completed.
                client.DownloadFileAsync(new Uri(DownloadUrl), HelpFilePath + ".part", HelpFilePath);
            }
        }

        /// <summary>
        /// Logs an error when the help file download failed
        /// </summary>
        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A failed download is only logged. The next help request then falls back to
                // online help.
                ErrHandler.LogError(e.Error);
            }
            else if (!e.Cancelled)
            {
                try
                {
                    File.Move((String)e.UserState + ".part", (String)e.UserState);
                }
                catch (Exception ex)
                {
                    ErrHandler.LogError(ex);
                }
            }
        }


        /// <summary>
        /// Shows the help file when F1 is pressed
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                ShowHelp();
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }


    }

}
