/*
 * Command handling for the main MDI window. It draws the close image on tab-strip buttons and
 * renames or deletes quickstarts across the XML files in the user's calculations folder. It runs a
 * background update check covering the fluid database, the license and a network-deployed
 * application update, and it opens and saves calculation files, refreshes toolbar state and
 * prints. The update flow runs in this order: CheckForUpdates stores a callback and starts the
 * Updater worker. Updater_DoWork runs off the UI thread and sends UI work back through
 * BeginInvoke. Updater_RunWorkerCompleted then shows the restart dialog or restarts the regular
 * timer, and invokes the stored callback once. Opened calculation windows keep a Tag of object[] {
 * int, QuickStartHelper }, and each opening path keeps the existing first element.
 */
#region using

using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Net;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Deployment.Application;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Collections;

using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.SSPWebServices_Updating;
using SELDALIX.SSP.SSPWebServices_Licensing;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
#endregion

namespace SELDALIX.SSP
{
    internal partial class MainForm : Form
    {
        #region Private Implementation
        /// <summary>
        /// Runs when a child window moves, and compares its bounds with the MDI client area. Each
        /// edge that is past the right or bottom of the client area, or at a negative left or top,
        /// triggers UpdateMDINonClientArea, so one move can trigger it up to four times. Example:
        /// with a client width of 800, a child at X 700 and width 200 reaches 900 &gt; 800, so the
        /// first check fires.
        /// </summary>
        private void childfrm_Move(object sender, EventArgs e)
        {
            Form child = (Form) sender;
            if (child.Location.X + child.Width > this.mdiClient.ClientRectangle.Width)
            {
                UpdateMDINonClientArea();
            }
            if (child.Location.Y + child.Height > this.mdiClient.ClientRectangle.Height)
            {
                UpdateMDINonClientArea();
            }
            if (child.Location.X < 0)
            {
                UpdateMDINonClientArea();
            }
            if (child.Location.Y < 0)
            {
                UpdateMDINonClientArea();
            }
        }

        /// <summary>
        /// bHover is one flag shared by all tab buttons, not a per-button value. Invalidate forces
        /// a repaint so that tsb_Paint picks up the hover close image.
        /// </summary>
        private void tsb_MouseEnter(object sender, EventArgs e)
        {
            bHover = true;
            ((ToolStripButton)sender).Invalidate();
        }

        /// <summary>
        /// Clears the shared hover flag and repaints the button so tsb_Paint goes back to the
        /// default close image.
        /// </summary>
        private void tsb_MouseLeave(object sender, EventArgs e)
        {
            bHover = false;
            ((ToolStripButton)sender).Invalidate();
        }

        /// <summary>
        /// Only the checked (active) tab gets a close image. The image is right-aligned to the clip
        /// rectangle at the top edge: with a clip width of 120 and an image width of 16, it is
        /// drawn at x = 104.
        /// </summary>
        private void tsb_Paint(object sender, PaintEventArgs e)
        {
            MDITabStripButton tsb = (MDITabStripButton)sender;
            if (tsb.Checked)
            {
                Image x;
                if (bHover)
                {
                    x = global::SELDALIX.SSP.Properties.Resources.TabCloseHover;
                }
                else
                {
                    x = global::SELDALIX.SSP.Properties.Resources.TabCloseDefaultX;
                }
                e.Graphics.DrawImage(x, new Point(e.ClipRectangle.Width - x.Width, 0));
            }
        }

        private void butitmSettings_Click(object sender, EventArgs e)
        {
        }

        private void butitmNewQuick_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the licensing window modeless and owned by this form, passing the current License
        /// object.
        /// </summary>
        private void butitmAbout_Click(object sender, EventArgs e)
        {
            LicensingForm licensingForm = new LicensingForm(License);
            licensingForm.Show(this);
        }

        /// <summary>
        /// The clicked toolbar button's Tag must hold a QuickStartHelper, otherwise the cast
        /// throws. Its class, XML and type are forwarded unchanged.
        /// </summary>
        private void quickSelectButton_Click(object sender, EventArgs e)
        {
            QuickStartHelper data = (QuickStartHelper)((ToolStripButton)sender).Tag;
            this.CreateQuickStartCalculation(data.Class, data.XML, data.Type);
        }

        /// <summary>
        /// Same as the toolbar handler, but the QuickStartHelper comes from a menu item's Tag.
        /// </summary>
        private void quickSelectButton2_Click(object sender, EventArgs e)
        {
            QuickStartHelper data = (QuickStartHelper)((ToolStripMenuItem)sender).Tag;
            this.CreateQuickStartCalculation(data.Class, data.XML, data.Type);
        }

        /// <summary>
        /// Here the sender is the QuickStartHelper itself, not a control, so the cast throws for
        /// any other sender type. A null sender skips everything.
        /// </summary>
        private void QuickSelectFromStartPage_Click(object sender, EventArgs e)
        {
            QuickStartHelper data = (QuickStartHelper)sender;
            if (data != null)
            {
                if (CreateQuickStartCalculation(data.Class, data.XML, data.Type))
                {
                    // After a successful creation the new calculation is taken to be the active
                    // MDI child. Its Tag gets the helper, and the first Tag element is kept when a
                    // Tag already exists.
                    Form newForm = this.ActiveMdiChild;
                    if (newForm.Tag == null)
                    {
                        newForm.Tag = new object[] { 0, data };
                    }
                    else
                    {
                        newForm.Tag = new object[] { (int)((object[])newForm.Tag)[0], data };
                    }
                }
            }
        }


        /// <summary>
        /// Scans every file in the calculations folder under the user's Documents folder, not only
        /// .xml files. It skips files whose GetPackageName result is Fluids or Quickstarts. In each
        /// remaining file it removes the first Quickstart element whose name attribute matches
        /// exactly, then refreshes the quickstart list.
        /// </summary>
        private void StartP_OnDeleteQuickstart(object sender, EventArgs e, string sCalcToDelete)
        {
            // Delete it in all xml files also!
            String[] files = Directory.GetFiles(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Calculations\\");
            foreach (string sFile in files)
            {
                // Excluding fluids xml...
                if (!GetPackageName(sFile).Equals("Fluids"))
                {
                    // Skip Quickstarts:
                    if (!GetPackageName(sFile).Equals("Quickstarts"))
                    {
                        // A null XmlResolver stops the loader from resolving external DTDs or
                        // entities referenced by the file.
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        // The using block closes the stream before doc.Save writes to the same
                        // path further down. Each Quickstart element is expected to have a name
                        // attribute, since a missing one throws on .Value.
                        using (FileStream stream = new FileStream(sFile, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.ReadWrite))
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            doc.Load(sr);
                        }

                        // RemoveChild is called on the SSP root, so the matched Quickstart must be
                        // a direct child of that root element.
                        XmlNode nSSP = doc.SelectSingleNode("SSP");
                        XmlNodeList quickstarts = doc.GetElementsByTagName("Quickstart");
                        foreach (XmlNode node in quickstarts)
                        {
                            if (node.Attributes["name"].Value.Equals(sCalcToDelete))
                            {
                                // Delete it!
                                nSSP.RemoveChild(node);
                                doc.Save(sFile);
                                // Stopping after the first match also avoids changing the live
                                // XmlNodeList while it is being enumerated. Only one matching
                                // entry per file is removed.
                                break;
                            }
                        }
                    }
                }
            }

            // Update list of quickstarts!
            this.UpdateQuickstarts();

            return;
        }

        /// <summary>
        /// Works like the delete handler, but it rewrites the name attribute of the first matching
        /// Quickstart in each scanned file and then refreshes the quickstart list with the new
        /// name.
        /// </summary>
        private void StartP_OnRenameQuickstart(object sender, EventArgs e, string sCalcToRename, string sNewName)
        {
            // Rename it in all xml files also!
            String[] files = Directory.GetFiles(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Calculations\\");
            foreach (string sFile in files)
            {
                // Excluding fluids xml...
                if (!GetPackageName(sFile).Equals("Fluids"))
                {
                    // Skip Quickstarts:
                    if (!GetPackageName(sFile).Equals("Quickstarts"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        // The file is read into memory and its stream closed before the same path
                        // is saved below.
                        using (FileStream stream = new FileStream(sFile, FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.ReadWrite))
                        using (StreamReader sr = new StreamReader(stream))
                        {
                            doc.Load(sr);
                        }

                        XmlNode nSSP = doc.SelectSingleNode("SSP");
                        XmlNodeList quickstarts = doc.GetElementsByTagName("Quickstart");
                        foreach (XmlNode node in quickstarts)
                        {
                            if (node.Attributes["name"].Value.Equals(sCalcToRename))
                            {
                                // Rewrite it!
                                node.Attributes["name"].Value = sNewName;
                                doc.Save(sFile);
                                // Only the first matching entry per file is renamed, and the file
                                // is saved at once.
                                break;
                            }
                        }
                    }
                }
            }

            // Update list of quickstarts w/ changed name!
            this.UpdateQuickstarts();

            return;
        }

        /// <summary>
        /// The callback is stored before the busy check. A call made while a check is already
        /// running replaces any earlier callback, and the running check invokes the new one when it
        /// completes. Clearing m_ShowUpdateFeedback suppresses the "up to date" message for this
        /// run. Stopping the regular timer keeps it from starting a second run. RunWorkerCompleted
        /// restarts the timer.
        /// </summary>
        internal void CheckForUpdates(RunWorkerCompletedEventHandler updateCompletedEvent)
        {
            m_CheckForUpdatesEventHandler = updateCompletedEvent;

            if (!Updater.IsBusy)
            {
                m_ShowUpdateFeedback = false;
                timerRegularUpdates.Stop();
                if (!Updater.IsBusy)
                {

                    Updater.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Runs on the background worker thread. Result stays false unless a newer deployed version
        /// is found and an update has been attempted. Any exception restarts the regular update
        /// timer and leaves Result false.
        /// </summary>
        private void Updater_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = false;

            try
            {
                // All network work is gated on the web service health flag. The quickstart copy at
                // the end runs whether or not the flag is set.
                if (Program.WebServiceHealthOk)
                {
                    using (Updating updateService = new Updating())
                    {
                        
                        // The proxy uses the logged-on user's default network credentials and
                        // skips the proxy for local addresses. Assigning it to
                        // WebRequest.DefaultWebProxy changes the proxy for every later WebRequest
                        // in the process, not only this service.
                        WebProxy p = new WebProxy();
                        p.BypassProxyOnLocal = true;
                        p.Credentials = CredentialCache.DefaultNetworkCredentials;

                        WebRequest.DefaultWebProxy = p;
                        updateService.Proxy = p;
                        updateService.Credentials = CredentialCache.DefaultNetworkCredentials;
                        
                        // Fluids requires an update !
                        string md5 = updateService.GetFileHash("ps.bin");
                        Database.GetDatabase().UpdateDatabases(updateService.Url, p, md5);

                    }

                    using (Licensing licServ = new Licensing())
                    {

                        WebProxy w = new WebProxy();
                        w.BypassProxyOnLocal = true;
                        w.Credentials = CredentialCache.DefaultNetworkCredentials;

                        WebRequest.DefaultWebProxy = w;
                        licServ.Proxy = w;
                        licServ.Credentials = CredentialCache.DefaultNetworkCredentials;

                        // The license service is asked for details matching the local encrypted
                        // footprint. A non-empty reply is XML whose SSPLicense/Id value is checked
                        // with the service, and the result is handed to License.Download. An empty
                        // or null reply calls Download with an empty string instead. A reply
                        // without that node makes idNode null and throws into the outer catch.
                        string encryptedFootprint = licServ.GetLicenseDetailsFromFootprint(License.EncryptedFootprint);
                        if (!string.IsNullOrEmpty(encryptedFootprint))
                        {
                            XmlDocument xDoc = new XmlDocument();
                            xDoc.XmlResolver = null;
                            xDoc.LoadXml(encryptedFootprint);
                            XmlNode idNode = xDoc.SelectSingleNode("SSPLicense/Id");
                            encryptedFootprint = licServ.CheckLicense(idNode.InnerText);
                            License.Download(encryptedFootprint);
                            
                        }
                        else
                        {
                            License.Download("");
                        }
                    }
                    //Delegate functions to run after the background worker completes

                    this.BeginInvoke(new UpdaterInvoker(UpdateLicense));


                    // Sends the version taken from the window title to the license record. It is
                    // called again below on the first run of a network deployment.
                    UpdateLicenseVersionInDB();
                    DebugLogging.LogWrite(" Application deployment version and the License details in DB updated ... set the e.result =true");
                    DebugLogging.LogWrite("ApplicationDeployment.IsNetworkDeployed Checked...");


                    // The update steps below only apply when the application was installed through
                    // ClickOnce network deployment.
                    if (ApplicationDeployment.IsNetworkDeployed)
                        
                    {
                        DebugLogging.LogWrite("ApplicationDeployment.IsNetworkDeployed is True");

                        if (ApplicationDeployment.CurrentDeployment.IsFirstRun)
                        {
                            UpdateLicenseVersionInDB();
                        }

                        // Registers a persisted trust entry that grants an unrestricted permission
                        // set to the identity of the updated deployment, added to the user's
                        // application trust store before the update check.
                        ApplicationIdentity ai = new ApplicationIdentity(ApplicationDeployment.CurrentDeployment.UpdatedApplicationFullName);
                        PermissionSet onlyItPermissionSet = new PermissionSet(PermissionState.Unrestricted);

                        ApplicationTrust trust = new ApplicationTrust(ai);
                        trust.DefaultGrantSet = new PolicyStatement(onlyItPermissionSet);
                        trust.IsApplicationTrustedToRun = true;
                        trust.Persist = true;

                        ApplicationSecurityManager.UserApplicationTrusts.Add(trust);
                        DebugLogging.LogWrite("CheckForDetailedUpdate is called for checking the UpdateCheckInfo ");

                        // CheckForDetailedUpdate queries the deployment server. The result is
                        // logged, and a null result is logged as well.
                        UpdateCheckInfo uci = ApplicationDeployment.CurrentDeployment.CheckForDetailedUpdate();
                        DebugLogging.LogWrite("Fetching the UpdateCheckInfo is Completed!!");
                        if (uci != null)
                        {
                            DebugLogging.LogWrite("UpdateCheckInfo is checked to see if InstalledVersion< CurrentlyDeployedVersion ... ");
                            DebugLogging.LogWrite("uci.UpdateAvailable" + uci.UpdateAvailable.ToString());
                            DebugLogging.LogWrite("uci.AvailableVersion=" + uci.AvailableVersion.ToString());
                            DebugLogging.LogWrite("CurrentDeploymentVersion=" + ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString());
                        }
                        else
                        {
                            DebugLogging.LogWrite("UpdateCheckInfo is NULL :( ");
                        }
                        if (uci != null && uci.UpdateAvailable)
                        {
                            int iCompareResult = uci.AvailableVersion.CompareTo(ApplicationDeployment.CurrentDeployment.CurrentVersion);
                            DebugLogging.LogWrite("icompareResult =" + iCompareResult.ToString());
                            if (iCompareResult > 0)
                            {
                                
                                DebugLogging.LogWrite(" InstalledVersion< CurrentlyDeployedVersion, so now update the version ... ");
                                try
                                {
                                    // Failures of Update() are logged and swallowed, and Result is
                                    // still set to true afterwards, so the restart prompt appears
                                    // even when Update returns false or throws.
                                    bool bCurrDeploymentUpdated = ApplicationDeployment.CurrentDeployment.Update();
                                    DebugLogging.LogWrite("bCurrDeploymentUpdated : " + bCurrDeploymentUpdated.ToString());
                                }
                                catch (Exception ex)
                                {
                                    DebugLogging.LogWrite(" CurrentDeployment.Update() Exception : " + ex.Message + "Stack trace:" + ex.StackTrace + "Source : " + ex.Source);
                                }
                                e.Result = true;
                            }
                        }
                    }
                    // Runs once the license and deployment steps have finished.
                    // SetUpdaterDefaultImage is marshalled to the UI thread like UpdateLicense.
                    DownloadHelpFile();
                    this.BeginInvoke(new UpdaterDelegate(SetUpdaterDefaultImage));
                }
                // Overwrites the user's Quickstarts.xml in local app data with the Default
                // Quickstarts.xml shipped in the startup folder (overwrite = true). Any user
                // changes to that copy are replaced on every run that gets this far.
                File.Copy(String.Format("{0}\\Default Quickstarts.xml", Application.StartupPath),
                    String.Format("{0}\\Quickstarts.xml", Application.LocalUserAppDataPath), true);

            }
            catch
            {
                timerRegularUpdates.Start();
            }
        }

        /// <summary>
        /// Reads the license XML for this license Id, adds or refreshes its Version element via
        /// GetUpdatedXML, and writes it back. It does nothing when the web service health flag is
        /// false. The version source is this form's Text, so the title must contain a '-' for
        /// GetUpdatedXML to find a version part.
        /// </summary>
        private void UpdateLicenseVersionInDB()
        {
            if (Program.WebServiceHealthOk)
            {
                using (Licensing licServ = new Licensing())
                {
                    string version = this.Text;
                    string currentLicenceXML = licServ.GetXmlDetails(this.License.Id);
                    string updatedXML = GetUpdatedXML(currentLicenceXML, version);
                    licServ.UpdateLicenseXml(this.License.Id, updatedXML);
                }
            }
        }

        private void SetUpdaterDefaultImage()
        {

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                if (ApplicationDeployment.CurrentDeployment.TimeOfLastUpdateCheck.AddDays(7) < DateTime.Now)
                {
                    return;
                }
            }

        }

        private void SetUpdateStatusText(string status)
        {
        }

        /// <summary>
        /// Checks for the existence on a interface on a type
        /// </summary>
        private bool ImplementsInterface(Type type, string interf)
        {
            foreach (Type i in type.GetInterfaces())
            {
                if (i.Name == interf)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Raised on the UI thread after DoWork. A true result shows the modal restart dialog, but
        /// only when no dialog is already open. Any other result restarts the regular timer and may
        /// show feedback. In both cases the stored callback runs once and is then cleared.
        /// </summary>
        private void Updater_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DebugLogging.LogWrite("Reached...Updater_RunWorkerCompleted method");
            DebugLogging.LogWrite("e.Result=" + e.Result.ToString() );
            // The null check comes first, so the cast to bool only runs when a result is present.
            // Checking m_UpdateAlert stops a second restart dialog from stacking on an open one.
            if (e.Result != null && (bool)e.Result && m_UpdateAlert == null)
            {
                m_UpdatesWaiting = true;
                SetUpdaterDefaultImage();
                m_UpdateAlert = new UpdateRestartForm();
                // The close handler is attached before ShowDialog, because ShowDialog blocks until
                // the dialog closes.
                m_UpdateAlert.FormClosed += new FormClosedEventHandler(m_UpdateAlert_FormClosed);
                m_UpdateAlert.ShowDialog(this);
            }
            else
            {
                timerRegularUpdates.Start();
                // The network failure message is shown whenever the health flag is false, even
                // when no feedback was requested. The "up to date" message needs
                // m_ShowUpdateFeedback, which CheckForUpdates clears.
                if (Program.WebServiceHealthOk)
                {
                    if (m_ShowUpdateFeedback)
                    {
                        // Show MessageBox informing of that the program is up-to-date.
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.SSPG7UpdateCheck", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Your SSP is up to date!"), FormTranslator.Translate("SELDALIX.SSP.Message.SSPG7UpdateCheckTitle", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "SSP G7 - Update Check"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // Show MessageBox informing of that the health check has failed...
                    MessageBox.Show(string.Format(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToConnectToNetwrok", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Unable to connect to network !\n\nThis could be due to the following reasons") + ",\n-{0}\n-{1}",
                                                                                                                                                         "No internet connection detected.",                
                                                                                                                                                         FormTranslator.Translate("SELDALIX.SSP.Message.UnableToCommunicateWithTheSELDALIXServer", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Unable to communicate with the SELDALIX server") + "."), "SSP G7 - Update Check", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Cleared right after invocation, so each stored callback runs for exactly one
            // completed check.
            if (m_CheckForUpdatesEventHandler != null)
            {
                m_CheckForUpdatesEventHandler.Invoke(sender, e);
                m_CheckForUpdatesEventHandler = null;
            }

            // Feedback is reset after every completion, so only the run that set the flag shows
            // the up-to-date message.
            m_ShowUpdateFeedback = false;

            // Passed to END of Updater_RunWorkerCompleted event...
            if (!m_License.IsDemo)
            {
                CheckExpiryLicenseNotification(); // Check To see if License is Expired. If not then check to see if it is near Expiry.
            }

            Utils.CheckForUpdatesNotificationToUser();
        }

        /// <summary>
        /// Finds the Version element under the root, or creates a new one. The second '-'-separated
        /// segment of the version string becomes its "public" attribute, or its "test" attribute
        /// when the string contains "Test". Example: "Calc-7.1" gives public="7.1", and
        /// "A-7.1-beta" also gives "7.1". A string without '-' throws IndexOutOfRangeException.
        /// </summary>
        private string GetUpdatedXML(string CurrentLicenceXML, string sVersion)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(CurrentLicenceXML);
            XmlNode SSPLicense = doc.DocumentElement;
            XmlElement vrnNode = (XmlElement)SSPLicense.SelectSingleNode("Version");
            if (vrnNode == null)
            {
                vrnNode = doc.CreateElement("Version");
            }
            if (!sVersion.Contains("Test"))
            {
                vrnNode.SetAttribute("public", sVersion.Split('-')[1]);
            }
            else
            {
                vrnNode.SetAttribute("test", sVersion.Split('-')[1]);
            }
            
            // Appending a node that is already in the tree moves it, so an existing Version
            // element ends up as the last child of the root. A new one is simply added there.
            SSPLicense.AppendChild(vrnNode);
            doc.AppendChild(SSPLicense);

            // The returned InnerXml is the whole document serialized as one string, which is sent
            // back as the updated license XML.
            return doc.InnerXml;
        }

        /// <summary>
        /// Only a close by the user acts on the chosen option. Restart relaunches the application
        /// and exits this instance. The postpone options rearm timerUpdateAlert in milliseconds:
        /// 600 * 1000 = 600,000 (10 min), 3,600,000 (1 h) and 14,400,000 (4 h). Any other result or
        /// close reason does nothing besides clearing the dialog reference.
        /// </summary>
        private void m_UpdateAlert_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                switch (((UpdateRestartForm)sender).Result)
                {
                    case UpdateRestartResults.Restart:
                        {
                            Application.Restart();
                            Application.Exit();
                            break;
                        }
                    case UpdateRestartResults.Postpone10min:
                        {
                            timerUpdateAlert.Interval = 600 * 1000;
                            timerUpdateAlert.Start();
                            break;
                        }
                    case UpdateRestartResults.Postpone1h:
                        {
                            timerUpdateAlert.Interval = 3600 * 1000;
                            timerUpdateAlert.Start();
                            break;
                        }
                    case UpdateRestartResults.Postpone4h:
                        {
                            timerUpdateAlert.Interval = 4 * 3600 * 1000;
                            timerUpdateAlert.Start();
                            break;
                        }
                }
            }
            // Clearing the reference lets a later completed update check show the restart dialog
            // again.
            m_UpdateAlert = null;
        }

        /// <summary>
        /// Returns true when any Quickstart node's name attribute equals the given name, using an
        /// exact, case-sensitive comparison. Each node must have a name attribute, or .Value
        /// throws.
        /// </summary>
        private bool FindQuickstart(XmlNodeList xlistQuickstarts, string name)
        {
            foreach (XmlNode n in xlistQuickstarts)
            {
                if (n.Attributes["name"].Value == name)
                {
                    // Already exists..
                    // Do not create a new one - abort!
                    return true;
                }
            }

            return false;
        }
        #endregion Private Implementation


        #region Internal Implementation

        /// <summary>
        /// Lets the user pick a .xml or .ssp file and decides what to open from its root content.
        /// /SSP/Quickstart opens as a calculation and /SSP/QuickstartApp opens as an application.
        /// Anything else shows an invalid-file message. All exceptions, including a missing module
        /// attribute, are swallowed with no message.
        /// </summary>
        internal void OpenCalculation()
        {
            try
            {
                // Set initial path
                string sPath2Check = Path.GetDirectoryName(SettingsTools.CalculationSavePathFull);

                // Open dialog and select calculation
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "SSP|*.xml;*.ssp";
                openFileDialog.DefaultExt = "ssp";
                openFileDialog.AddExtension = true;
                openFileDialog.Title = "Open Calculation";
                openFileDialog.InitialDirectory = sPath2Check; // Gets the last path
                openFileDialog.CheckPathExists = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    // FileShare.ReadWrite lets a file that another process has open for writing
                    // still be read.
                    using (FileStream stream = new FileStream(openFileDialog.FileName.Trim(), FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                    using(StreamReader sr = new StreamReader(stream))
                    {
                        doc.Load(sr);
                    }

                    if (doc.SelectSingleNode("/SSP/Quickstart") != null)
                    {
                        // The module attribute names the class to create, and the whole document's
                        // OuterXml is passed as the calculation data.
                        QuickStartHelper data = new QuickStartHelper(doc.SelectSingleNode("/SSP/Quickstart").Attributes["module"].Value, doc.OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION);

                        if (data != null)
                        {
                            if (OpenQuickStartCalculation(data.Class, data.XML, data.Type))
                            {
                                Form newForm = this.ActiveMdiChild;
                                // The window title is the file name after the last backslash, cut
                                // at its first dot. Example: "C:\calc\pump.v2.ssp" gives "pump". A
                                // name with no dot makes IndexOf return -1, and Remove then throws
                                // into the silent catch.
                                string[] fileFull = openFileDialog.FileName.Split('\\');
                                string file = fileFull[fileFull.Length - 1];
                                newForm.Text = file.Remove(file.IndexOf("."));

                                // Keeps the Tag layout object[] { int, QuickStartHelper },
                                // preserving any existing first element.
                                if (newForm.Tag == null)
                                {
                                    newForm.Tag = new object[] { 0, data };
                                }
                                else
                                {
                                    newForm.Tag = new object[] { (int)((object[])newForm.Tag)[0], data };
                                }
                            }
                        }
                    }
                    else
                    {
                        if (doc.SelectSingleNode("/SSP/QuickstartApp") != null)
                        {
                            // Application files are opened with the IAPPLICATION interface type,
                            // but otherwise follow the same steps as calculation files.
                            QuickStartHelper data = new QuickStartHelper(doc.SelectSingleNode("/SSP/QuickstartApp").Attributes["module"].Value, doc.OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION);

                            if (data != null)
                            {
                                if (OpenQuickStartCalculation(data.Class, data.XML, data.Type))
                                {
                                    Form newForm = this.ActiveMdiChild;
                                    string[] fileFull = openFileDialog.FileName.Split('\\');
                                    string file = fileFull[fileFull.Length - 1];
                                    newForm.Text = file.Remove(file.IndexOf("."));

                                    if (newForm.Tag == null)
                                    {
                                        newForm.Tag = new object[] { 0, data };
                                    }
                                    else
                                    {
                                        newForm.Tag = new object[] { (int)((object[])newForm.Tag)[0], data };
                                    }

                                }
                            }
                        }
                        else
                        {
                            // The loaded file is invalid.
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TheLoadedFileIsInvalidLoadValidCalculationFile", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The loaded file is invalid.\nLoad a valid calculation file and try again."), "Calculation File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            doc = null;
                            return;
                        }
                    }

                    doc = null;
                }
                openFileDialog.Dispose();
                openFileDialog = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens a calculation from a path given on the command line, with the same root-node
        /// dispatch, title rule and Tag layout as the dialog-based overload. Errors are swallowed
        /// silently.
        /// </summary>
        internal void OpenCalculation(string CmdLineArgFilePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                using (FileStream stream = new FileStream(CmdLineArgFilePath.Trim(), FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(stream))
                {
                    doc.Load(sr);
                }

                if (doc.SelectSingleNode("/SSP/Quickstart") != null)
                {
                    // The module attribute under /SSP/Quickstart selects the calculation class. A
                    // missing attribute throws into the catch below.
                    QuickStartHelper data = new QuickStartHelper(doc.SelectSingleNode("/SSP/Quickstart").Attributes["module"].Value, doc.OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION);

                    if (data != null)
                    {
                        if (OpenQuickStartCalculation(data.Class, data.XML, data.Type))
                        {
                            Form newForm = this.ActiveMdiChild;
                            // Title example: "D:\jobs\site.ssp" gives "site". Only the segment
                            // after the last backslash is used.
                            string[] fileFull = CmdLineArgFilePath.Split('\\');
                            string file = fileFull[fileFull.Length - 1];
                            newForm.Text = file.Remove(file.IndexOf("."));

                            if (newForm.Tag == null)
                            {
                                newForm.Tag = new object[] { 0, data };
                            }
                            else
                            {
                                newForm.Tag = new object[] { (int)((object[])newForm.Tag)[0], data };
                            }
                        }
                    }
                }
                else
                {
                    if (doc.SelectSingleNode("/SSP/QuickstartApp") != null)
                    {
                        // QuickstartApp roots open as IAPPLICATION calculations, using the same
                        // module attribute lookup.
                        QuickStartHelper data = new QuickStartHelper(doc.SelectSingleNode("/SSP/QuickstartApp").Attributes["module"].Value, doc.OuterXml, CALCULATIONINTERFACETYPE.IAPPLICATION);

                        if (data != null)
                        {
                            if (OpenQuickStartCalculation(data.Class, data.XML, data.Type))
                            {
                                Form newForm = this.ActiveMdiChild;
                                string[] fileFull = CmdLineArgFilePath.Split('\\');
                                string file = fileFull[fileFull.Length - 1];
                                newForm.Text = file.Remove(file.IndexOf("."));

                                if (newForm.Tag == null)
                                {
                                    newForm.Tag = new object[] { 0, data };
                                }
                                else
                                {
                                    newForm.Tag = new object[] { (int)((object[])newForm.Tag)[0], data };
                                }

                            }
                        }
                    }
                    else
                    {
                        // The loaded file is invalid.
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.TheLoadedFileIsInvalidLoadValidCalculationFile", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The loaded file is invalid.\nLoad a valid calculation file and try again."), "Calculation File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        doc = null;
                        return;
                    }
                }

                doc = null;
                CmdLineArgFilePath = string.Empty;
            }
            catch (Exception)
            {
                CmdLineArgFilePath = string.Empty;
            }
        }

        /// <summary>
        /// Returns the first control of the active MDI child as a CalculationBase, or null when
        /// that control is another type. With no active child, or a child without controls, it
        /// throws instead of returning null.
        /// </summary>
        internal CalculationBase GetActiveCalculation()
        {
            Form frm = this.ActiveMdiChild;
            CalculationBase selectedCalculation = ActiveMdiChild.Controls[0] as CalculationBase;
            return selectedCalculation;
        }

        /// <summary>
        /// Removes only the first control of the active child. It requires an active child with at
        /// least one control.
        /// </summary>
        internal void RemoveActiveCalculation()
        {
            Form frm = this.ActiveMdiChild;
            frm.Controls.RemoveAt(0);
        }

        /// <summary>
        /// Shows a save dialog named after the active window's title and saves through
        /// QuickStart.Save according to the calculation's interface type. Any exception, such as
        /// one from invalid characters in the name, is swallowed.
        /// </summary>
        internal void SaveCalculation()
        {
            try
            {
                CalculationBase selectedCalculation = GetActiveCalculation();

                if (selectedCalculation != null)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.ValidateNames = true;
                    saveFileDialog.Filter = "SSP|*.ssp";
                    saveFileDialog.DefaultExt = "ssp";
                    saveFileDialog.AddExtension = true;
                    saveFileDialog.Title = "Save Calculation";
                    saveFileDialog.CheckPathExists = true;
                    saveFileDialog.FileName = this.ActiveMdiChild.Text;

                    // Path to be saved
                    if ((Settings.Default.CalculationSave_Path != String.Empty) && (SettingsTools.IsValidPath(Settings.Default.CalculationSave_Path)))
                    {
                        saveFileDialog.FileName = this.ActiveMdiChild.Text;
                        saveFileDialog.InitialDirectory = Path.GetDirectoryName(Settings.Default.CalculationSave_Path);
                    }
                    else
                    {
                        saveFileDialog.FileName = this.ActiveMdiChild.Text;
                        saveFileDialog.InitialDirectory = Settings.Default.CalculationSave_Path;
                    }

                    // Nothing is written when the dialog is cancelled or the calculation has no
                    // interface object.
                    if (saveFileDialog.ShowDialog() == DialogResult.OK && !selectedCalculation.CalculationInterfaceIsNull())
                    {
                        if (selectedCalculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
                        {
                            Calculation calculation = selectedCalculation as Calculation;
                            if (!QuickStart.Save(calculation.CalculationData, saveFileDialog.FileName.Trim(), calculation.CalculationData.Name.Trim()))
                            {
                                MessageBox.Show("Save failed!");
                            }
                            else
                            {
                                 // The title becomes the saved file name without its extension.
                                 // "C:\calc\pump.v2.ssp" gives "pump.v2.ssp"; everything from the
                                 // first dot, ".v2.ssp", is then replaced with nothing, giving
                                 // "pump".
                                 string sFinalFileName=saveFileDialog.FileName.Remove(0, saveFileDialog.FileName.LastIndexOf("\\")+1);
                                 this.ActiveMdiChild.Text = sFinalFileName.Replace(sFinalFileName.Substring(sFinalFileName.IndexOf(".")),"");
                                // Only calculation saves store their folder, with a trailing
                                // backslash, as the path the next OpenCalculation dialog starts
                                // in. Application saves leave it unchanged.
                                SettingsTools.CalculationSavePathFull = Path.GetDirectoryName(saveFileDialog.FileName) + "\\"; 
                            }

                        }
                        else
                        {
                            if (selectedCalculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
                            {
                                ApplicationCalculation applicationCalculation = selectedCalculation as ApplicationCalculation;
                                // Application calculations go through the same QuickStart.Save
                                // call, using their own CalculationData and name.
                                if (!QuickStart.Save(applicationCalculation.CalculationData, saveFileDialog.FileName.Trim(), applicationCalculation.CalculationData.Name.Trim()))
                                {
                                    MessageBox.Show("Save failed!");
                                }
                                else
                                {

                                    string sFinalFileName = saveFileDialog.FileName.Remove(0, saveFileDialog.FileName.LastIndexOf("\\")+1);
                                    this.ActiveMdiChild.Text = sFinalFileName.Replace(sFinalFileName.Substring(sFinalFileName.IndexOf(".")), "");

                                }
                            }
                        }
                    }

                    saveFileDialog.Dispose();
                    saveFileDialog = null;
                }
            }
            catch (Exception)
            {
                // May contain invalid characters...
            }
        }

        /// <summary>
        /// Updates the toolbar for the active child, and does nothing when no child windows are
        /// open. A CalculationBase enables the filter and reset items and enables result-dependent
        /// buttons only when ResultCount &gt; 0. Any other first control resets these items to
        /// disabled. Visibility is decided afterwards.
        /// </summary>
        internal void ReloadMainToolBar()
        {
            if (MdiChildren.Length > 0)
            {
                if (ActiveMdiChild.Controls != null && ActiveMdiChild.Controls[0] is CalculationBase)
                {

                    CalculationBase calcBase = ActiveMdiChild.Controls[0] as CalculationBase;
                    if (calcBase.FilterActive)
                    {
                        //set the filter enabled state:
                        this.toolStripSplitButtonCustomFilters.SetToggleState(true);
                    }
                    else
                    {
                        //set the disabled state:
                        this.toolStripSplitButtonCustomFilters.SetToggleState(false);
                    }

                    if (calcBase.ResultCount > 0)
                    {
                        this.tsbProductSelector.Enabled = true;
                        this.tsbTheQuote.Enabled = true;
                        // Connection impact is enabled only when results exist and
                        // ActivateConnectionImpact returns true.
                        this.tsbConnectionImpact.Enabled = (this.ActivateConnectionImpact()) ? true : false;
                        
                    }
                    else
                    {
                        this.tsbProductSelector.Enabled = false;
                        this.tsbTheQuote.Enabled = false;
                        this.tsbConnectionImpact.Enabled = false;
                    }

                    this.toolStripSplitButtonCustomFilters.Enabled = true;
                    this.setAsDefaultToolStripMenuItem.Enabled = true;
                    this.reToolStripMenuItem.Enabled = true;
                    this.tslpResetThisCalculation.Enabled = true;


                }
                else
                {
                    //set the default state of toolstrip buttons
                    this.toolStripButtonFilters.Checked = false;
                    this.toolStripButtonFilters.Image = SELDALIX.SSP.Properties.Resources.Filter16x16;
                    this.tsbProductSelector.Enabled = false;
                    this.tsbTheQuote.Enabled = false;
                    this.tsbConnectionImpact.Enabled = false;
                    this.toolStripSplitButtonCustomFilters.Enabled = false;
                    this.setAsDefaultToolStripMenuItem.Enabled =false;
                    this.reToolStripMenuItem.Enabled = false;
                    this.tslpResetThisCalculation.Enabled = false;
                }

                // GetActiveCalculation returns null for a non-CalculationBase control, and null is
                // not an ApplicationCalculation, so such windows take the else branch and show
                // both buttons.
                if(GetActiveCalculation() is ApplicationCalculation)
                {
                    // Among application calculations, only the one named exactly "District Energy
                    // Application" keeps the product selector and quote buttons visible.
                    if (GetActiveCalculation().CalculationName.Equals("District Energy Application"))
                    {
                        this.tsbProductSelector.Visible = true;
                        this.tsbTheQuote.Visible = true;
                    }
                    else
                    {
                        this.tsbProductSelector.Visible = false;
                        this.tsbTheQuote.Visible = false;
                    }
                        // For every application calculation, this overrides the custom-filter
                        // enable set earlier in the method.
                        this.toolStripSplitButtonCustomFilters.Enabled = false;
                        
                    
                }
                else
                {
                    this.tsbProductSelector.Visible = true;
                    this.tsbTheQuote.Visible = true;
                }
            }
        }

        /// <summary>
        /// Each call opens a new, modeless unit converter window with no owner.
        /// </summary>
        public void UnitConverter()
        {
            UnitConverter frmUnitConvert = new UnitConverter();
            frmUnitConvert.Show();
        }

        #endregion Internal Implementation

        #region EventHandlers

        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void classicMenuToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void linksToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion EventHandlers


        #region Print Calculation

        /// <summary>
        /// A connection impact call prints through ConnectionImpactWrapper. Otherwise the active
        /// child of the MainForm that hosts ActiveCalculation's first control is printed through
        /// ICanPrint, provided ActiveCalculation exists and has controls. TotalFooter is set to
        /// true after printing.
        /// </summary>
        public void PrintCalculation(bool isConnectionImpactPrintCall)
        {
            
            if (isConnectionImpactPrintCall)
            {
                ConnectionImpactWrapper.CreatePrintout();

            }
            else
            {
                if (ActiveCalculation != null)
                {
                    if (ActiveCalculation.Controls.Count > 0)
                    {
                        //Add footer for total result-info:
                        ChildForm childform = ((MainForm)ActiveCalculation.Controls[0].TopLevelControl).ActiveMdiChild as ChildForm;

                        //Create PrintOut using GDI+
                        ICanPrint calc = ((MainForm)(ActiveCalculation.Controls[0].TopLevelControl)).ActiveMdiChild as ICanPrint;

                        if (isConnectionImpactPrintCall)
                        {
                            childform.TotalFooter = false;

                        }
                        if (calc != null)
                        {
                            calc.CreatePrintout();
                        }

                        childform.TotalFooter = true;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the active child when any child window is open. For connection impact printouts
        /// the total footer is turned off first. After CreatePrintout the footer is set back to
        /// true, so the next printout includes it by default.
        /// </summary>
        public void PrintCalculation(bool isConnectionImpactPrintCall, string CalcType)
        {
            if (MdiChildren.Length > 0)
            {
                //Add footer for total result-info:
                ChildForm childform = ActiveMdiChild as ChildForm;

                //Create PrintOut using GDI+
                ICanPrint calc = ActiveMdiChild as ICanPrint;

                if (isConnectionImpactPrintCall)
                {
                    childform.TotalFooter = false;

                }
                if (calc != null)
                {
                    calc.CreatePrintout();
                }

                childform.TotalFooter = true;
            }
        }
        #endregion
    }
}
