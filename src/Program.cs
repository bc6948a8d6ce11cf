/*
 * Starts the desktop application and settles its license before the main window opens. Main logs,
 * refreshes user settings, probes the licensing web service once on the calling thread, shows a
 * splash, runs first-run setup for network-deployed installs, then loops over license checks, the
 * licensing dialog and server refreshes until a stable state is reached. Static state ties these
 * steps together: WebServiceHealthOk gates every web-service call and ConnectionExists, and
 * RegistrationExist is set by GetLicenseFromServer and read by both Apply and Main. Apply returns
 * an ApplyResult that Main's loop turns into messages or another pass. License data lives in
 * License.xml under the per-user local app data path, which ReadLicenseBackup and
 * SaveLicenseBackup read and rewrite.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Printing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Deployment.Application;
using System.Web;
using Microsoft.Win32;
using System.Resources;

using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.SSPWebServices_Licensing;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP
{
    public static class Program
    {
        /// <summary>
        /// Starts false, so until WebServiceHealth_DoWork records a healthy reply every web-service
        /// branch is skipped and ConnectionExists reports no connection.
        /// </summary>
        private static bool m_WebServiceHealthOk = false;
        /// <summary>
        /// Stays true until Main has run the health probe, so any code running in a process where
        /// Main has not reached that point sees DesignMode as true.
        /// </summary>
        private static bool m_DesignMode = true;
        /// <summary>
        /// Tells Apply who called it: LicensAndRegToolBar always shows the licensing dialog and
        /// downloads the updated license itself, while Startup shows it with OK/Ignore handling
        /// only when the stored e-mail is empty and the server has no registration.
        /// </summary>
        public enum Origin
        {
            Startup,
            LicensAndRegToolBar
        }

        /// <summary>
        /// Raised only from FirstRun, with a null sender, and only when a handler is attached.
        /// </summary>
        public static event EventHandler RunUpdate;
        /// <summary>
        /// Set only by GetLicenseFromServer: true when the server knew this machine's footprint.
        /// Apply returns Ok at once when it is true, and Main skips its registration messages.
        /// </summary>
        private static bool RegistrationExist = false;

        /// <summary>
        /// Built by CreateWebServiceHealthThread with DoWork bound to WebServiceHealth_DoWork; Main
        /// calls that handler directly instead of starting the worker.
        /// </summary>
        public static BackgroundWorker WebServiceHealth;
        /// <summary>
        /// Single-threaded apartment is required for Windows Forms, dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                DebugLogging.LogWrite("########## SSPG7 Started ############");

                // Manage certificate and signing information
                Utilities.CodeSigningCertificate.CodeSigningClass.ManageCertificate(Application.StartupPath);

                // Runs before UpgradeSettings; the settings are saved only if an entry was
                // actually missing.
                AddUserSettingsValueForcefully("CalcResult_StartHeaderText", new[] { "Stock" });

                UpgradeSettings();

                CreateWebServiceHealthThread();

                // Calling the handler directly makes the probe synchronous, so WebServiceHealthOk
                // is known before first-run and license code reads it; null arguments are fine
                // because the handler uses neither.
                if (!(WebServiceHealth.IsBusy))
                {
                    WebServiceHealth_DoWork(null, null);
                }

                // From here on DesignMode reports false.
                m_DesignMode = false;

                //set up the application for windows7;
                Application.EnableVisualStyles(); // Wants the app to use the controls (Buttons and so on) of the computers current theme
                Application.SetCompatibleTextRenderingDefault(false); // Effact on text rendering - when false it uses GDI => false; when true it migth use GDI+ => true

                // Installed before the splash and any form, so errors raised during startup are
                // covered too.
                ErrHandler.ActivateGlobalErrorHandling();

                Splash splash = new Splash();
                splash.Show();

                // The message loop is not running yet, so DoEvents is what lets the splash paint.
                Application.DoEvents(); // Splash can now be seen - continue...

                //Checking for first run.
                if (ApplicationDeployment.IsNetworkDeployed)
                {
                    ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;
                    if (ad.IsFirstRun)
                    {
                        FirstRun();
                    }

                    // Update Webservice date
                    if (WebServiceHealthOk) // Database is OFFLINE we should not use web-services
                    {
                        using (Licensing webServiceGetDate = new Licensing())
                        {
                            // Stores the server's date as text in the setting; it is written only
                            // when the health probe succeeded.
                            Properties.Settings.Default.VersionCheckNotifyDate = webServiceGetDate.GetDate().ToString();
                        }
                    }
                }

                LicenseStatus licStatus;

                // Ignores seldalix employees and R&D.
                License license = License.CurrentLicense();
                // Licenses holding any of these three internal packages are bound to the expected
                // domain: outside it, an existing License.xml is deleted and the application
                // restarted so the next launch asks for a license again.
                if ((license.Packages.Contains("SELDALIX Internal") || license.Packages.Contains("Superuser") || license.Packages.Contains("R&D")))
                {
                    // Checking if user is outside SELDALIX_DOM
                    if (Environment.UserDomainName != null && !Environment.UserDomainName.Contains("SELDALIX_DOM") && System.IO.File.Exists(String.Format("{0}\\License.xml", Application.LocalUserAppDataPath)))
                    {
                        // Delete Licens.xml to trigger new license application
                        try { System.IO.File.Delete(Application.LocalUserAppDataPath + "\\License.xml"); }
                        catch { }

                        // Restart application
                        Application.Restart();
                        Application.Exit();
                    }
                }

                // Lets the splash show whether the license is a demo before the license loop runs.
                splash.IsDemo = license.IsDemo;

                Application.DoEvents();

                // Old version folders are merged in before the default document folders are
                // created.
                UpgradeOldVersions();
                SetupDefaultDirectories();

                // Kept across loop passes, so the demo messages below react to the result of the
                // last Apply call.
                ApplyResult applyResult = ApplyResult.None;
                // When true, the next pass calls Apply even if the license is valid, and the loop
                // does not exit.
                bool licensingFormShown = false;

                // Each pass checks the license, may call Apply, refreshes from the server and
                // shows demo messages. Example: a demo user with an unverified e-mail answers Yes,
                // licensingFormShown becomes true, the next pass calls Apply, an Ok result then
                // reaches the Ok case, which resets the flag, and the loop ends.
                while (true)
                {
                    // try to get updates from the web server
                    bool licenseUpdated = false;
                    try
                    {
                        license.CheckFootprints = true;
                        // CheckFootprints is set first so the check compares against this
                        // machine's footprint.
                        licStatus = license.CheckLicense();
                        license.ActiveStatus = licStatus;
                        Application.DoEvents();
                        // Apply runs only for expired or demo-expired licenses, or when the user
                        // asked to review the application on a previous pass.
                        if (licStatus == LicenseStatus.Expired || licStatus == LicenseStatus.DemoExpired || licensingFormShown)
                        {
                            applyResult = Apply(license, Origin.Startup);
                            if (applyResult == ApplyResult.None ||
                                applyResult == ApplyResult.Cancel)
                            {
                                // A cancelled or empty Apply ends Main without opening the main
                                // form, unless the user opened the dialog from a demo prompt, in
                                // which case the loop carries on.
                                if (!licensingFormShown)
                                {
                                    return;
                                }
                            }
                        }


                        // The server refresh runs for demo licenses or any status other than
                        // Invalid, and only when the license has an id.
                        if (license.IsDemo || licStatus != LicenseStatus.Invalid)
                        {
                            if (license.Id.Length > 0)
                            {
                                using (Licensing webServiceUpdateLicense = new Licensing())
                                {
                                    // Bypasses the proxy for local addresses and uses the
                                    // logged-on user's credentials; assigning
                                    // WebRequest.DefaultWebProxy makes it the process-wide default
                                    // for later requests too.
                                    var proxy = new WebProxy();
                                    proxy.BypassProxyOnLocal = true;
                                    proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                                    WebRequest.DefaultWebProxy = proxy;
                                    webServiceUpdateLicense.Proxy = proxy;
                                    webServiceUpdateLicense.Credentials = CredentialCache.DefaultNetworkCredentials;

                                    var result = string.Empty;
                                    if (WebServiceHealthOk)
                                    {
                                        result = webServiceUpdateLicense.CheckLicense(license.Id);
                                        // Only LicenseEmpty changes anything here: the id is
                                        // cleared and saved, and licenseUpdated skips the exit
                                        // check below, so the whole pass repeats with the emptied
                                        // license.
                                        switch (license.Download(result))
                                        {
                                            case LicenseDownloadResult.CheckOk:
                                            case LicenseDownloadResult.RegistrationCanceled:
                                                break;
                                            case LicenseDownloadResult.LicenseEmpty:
                                                license.Id = string.Empty;
                                                license.Save();
                                                licenseUpdated = true;
                                                break;
                                            case LicenseDownloadResult.LicenseUpdated:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any failure in the check or refresh falls through to the plain re-check
                        // below.
                        licenseUpdated = false;
                    }

                    if (!licenseUpdated)
                    {
                        license.CheckFootprints = true;
                        // Re-checked after a possible download so the status and IsDemo reflect
                        // the refreshed license.
                        licStatus = license.CheckLicense();
                        license.ActiveStatus = licStatus;
                        Application.DoEvents();
                        // Messages are shown only for demo licenses; other licenses go straight to
                        // the exit check.
                        if (license.IsDemo)
                        {
                            switch (applyResult)
                            {
                                case ApplyResult.Ok:
                                    // Shown only for a fresh registration; ConnectionExists also
                                    // needs a healthy service, so an unhealthy service picks the
                                    // offline wording.
                                    if (!licensingFormShown && !RegistrationExist)
                                    {
                                        if (ConnectionExists())
                                        {
                                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.ThankyouForRegisteringLicenseLicenseIsPendingEmailVerification", Properties.Settings.Default.WorkingLanguage, "Thank you for registering.\r\n\r\nThe license is pending e-mail verification.\r\n\r\nPlease check your mail for any SSP verification e-mail.\r\nAfter your verification the license request will be sent to your local sales representative for approval."),
                                                "License pending verification",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.ThankyouForRegisteringLicenseServerIsUnavailable", Properties.Settings.Default.WorkingLanguage, "Thank you for registering.\r\n\r\nLicense server is unavailable at the moment.\r\n\r\nPlease send your license file to your local sales representative.\r\nAfter verification the license will be sent to your registered email."),
                                                "License",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);
                                        }
                                    }
                                    licensingFormShown = false;
                                    break;
                                case ApplyResult.None:
                                    // Answering Yes sets the flag, so the next pass reopens Apply
                                    // for the user to check the details they submitted.
                                    if (license.EmailNotVerified && !licensingFormShown)
                                    {
                                        if (MessageBox.Show("SSP G7 is in DEMO mode.\r\n\r\nAn e-mail has been sent to you asking you to verify your e-mail,\r\nBy doing so your license request will be sent to your local sales representative for approval.\r\n\r\nYou have not yet verified your e-mail.\r\nDo you want to check the information you sent to SELDALIX?", @"SSP G7 is in DEMO mode", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                        {
                                            licensingFormShown = true;
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show("SSP G7 is in DEMO mode.\r\n\r\nYour license application is being reviewed by SELDALIX. When your application is processed, SSP G7 will automatically download your license.", @"SSP G7 is in DEMO mode");
                                    }
                                    break;
                                case ApplyResult.Attention:
                                    // Wait for user.
                                    if (!licensingFormShown)
                                    {
                                        // Only shown when the user did not come from a demo
                                        // prompt; the flag is then reset so the loop can exit.
                                        MessageBox.Show("SSP G7 is in DEMO mode.\r\n\r\nSSP will work in DEMO mode until you have recieved a license from SELDALIX.", @"SSP G7 is in DEMO mode");
                                    }
                                    licensingFormShown = false;
                                    break;
                                case ApplyResult.NoConnection:
                                    // Shown on every NoConnection result, whether or not the
                                    // dialog was opened from a prompt.
                                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToContactToLicenseServer", Properties.Settings.Default.WorkingLanguage, "Unable to contact the license server. Please connect to the internet and try again."));
                                    licensingFormShown = false;
                                    break;
                                case ApplyResult.Cancel:
                                    licensingFormShown = false;
                                    break;
                                default:
                                    break;
                            }
                        }

                        // This exit sits inside the !licenseUpdated block, so an emptied license
                        // always forces another pass.
                        if (!licensingFormShown)
                        {
                            break;
                        }
                    }
                }

                splash.IsDemo = license.IsDemo;

                Application.DoEvents();

                // Set before the main form is built so it starts in the configured units.
                Units.DefaultMeasuringSystem = SettingsTools.DefaultMeasuringSystem;

                string sFilePath = string.Empty;
                // Click-once activation data carries a file path when the application is started
                // by opening a file; the first entry is taken as that path.
                if (AppDomain.CurrentDomain.SetupInformation.ActivationArguments != null && AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData != null)
                {
                    sFilePath = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData[0];
                    MainForm.IsCmdLineFileTriggered = true;
                }
                else
                {
                    MainForm.IsCmdLineFileTriggered = false;
                }

                // Run blocks until the main form closes; the constructor with a path opens that
                // file at startup.
                Application.Run(sFilePath.Length > 0 ? new MainForm(sFilePath, license, splash) : new MainForm(license, splash));
            }
            catch (System.Exception ex)
            {
                // Any exception that reaches here shows a translated message plus the exception
                // text, and Main then returns.
                MessageBox.Show(String.Format(FormTranslator.Translate("SELDALIX.SSP.Message.AnErrorHasOccuredSaveAndRestart", Properties.Settings.Default.WorkingLanguage, @"An error has occured! Please save and restart SSP!") + "\r\n{0}", ex.Message));
            }

        }

        #region Default value setup

        /// <summary>
        /// Handles only the CalcResult_StartHeaderText name; any other name does nothing. Each
        /// missing value is added and the settings are saved once at the end. Example: Value
        /// {"Stock","Stock"} with "Stock" absent adds it once, since the second Contains sees the
        /// first add, and saves once.
        /// </summary>
        private static void AddUserSettingsValueForcefully(string SettingsName, string[] Value)
        {
            bool isSaveSettingsLocal = false;

            switch (SettingsName)
            {
                case "CalcResult_StartHeaderText":
                    foreach (var s in Value)
                    {
                        if (!Properties.Settings.Default.CalcResult_StartHeaderText.Contains(s))
                        {
                            Properties.Settings.Default.CalcResult_StartHeaderText.Add(s);
                            isSaveSettingsLocal = true;
                        }
                    }
                    break;

                default:
                    break;
            }

            if (isSaveSettingsLocal)
            {
                Properties.Settings.Default.Save();
            }
        }

        private static void UpgradeSettings()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version version = assembly.GetName().Version;
            string sProductVersion = version.ToString();

            if (Properties.Settings.Default.ApplicationVersion != version.ToString())
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.ApplicationVersion = sProductVersion;
            }
        }
        #endregion

        #region WebService Health

        /// <summary>
        /// The worker only gets a DoWork handler; no progress or completion handlers are attached.
        /// </summary>
        private static void CreateWebServiceHealthThread()
        {
            WebServiceHealth = new BackgroundWorker();
            WebServiceHealth.WorkerReportsProgress = false;
            WebServiceHealth.DoWork += new DoWorkEventHandler(WebServiceHealth_DoWork);
        }

        public static bool WebServiceHealthOk
        {
            get { return m_WebServiceHealthOk; }
            set { m_WebServiceHealthOk = value; }
        }

        /// <summary>
        /// Builds the licensing client with the same proxy setup as the other calls, then records
        /// whether the health call answered true; any exception from that call records false.
        /// </summary>
        public static void WebServiceHealth_DoWork(object sender, DoWorkEventArgs e)
        {
            using (Licensing webServiceLicenseStatus = new Licensing())
            {
                var proxy = new WebProxy();
                proxy.BypassProxyOnLocal = true;
                proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                WebRequest.DefaultWebProxy = proxy;
                webServiceLicenseStatus.Proxy = proxy;
                webServiceLicenseStatus.Credentials = CredentialCache.DefaultNetworkCredentials;

                try
                {
                    WebServiceHealthOk = webServiceLicenseStatus.GetWebServiceHealth();
                }
                catch
                {
                    WebServiceHealthOk = false;
                }
            }
        }

        #region RunUpdate

        /// <summary>
        /// Read by other code to tell whether Main's startup has run; see m_DesignMode.
        /// </summary>
        internal static bool DesignMode
        {
            get
            {
                return m_DesignMode;
            }
        }

        #endregion

        #endregion


        #region First run methods

        /// <summary>
        /// Creates the base document folder and its three subfolders under the user's Documents
        /// folder. Called from Main and from FirstRun; any failure is swallowed so startup goes on
        /// without the folders.
        /// </summary>
        private static void SetupDefaultDirectories()
        {
            //setup directories
            try
            {
                if (!Directory.Exists(String.Format("{0}\\SELDALIX\\SSP", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(String.Format("{0}\\SELDALIX\\SSP", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
                if (!Directory.Exists(String.Format("{0}\\SELDALIX\\SSP\\Calculations", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(String.Format("{0}\\SELDALIX\\SSP\\Calculations", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
                if (!Directory.Exists(String.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(String.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
                if (!Directory.Exists(String.Format("{0}\\SELDALIX\\SSP\\Products", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(String.Format("{0}\\SELDALIX\\SSP\\Products", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs only on the first launch of a network-deployed version, in this order: shortcut,
        /// uninstall icon, viewer check, update event, folders, then quick-start copy.
        /// </summary>
        private static void FirstRun()
        {
            //check for shortcut.
            CheckForShortcut();
            //Set icon in add/remove programs
            SetUninstallIcon();
            //checks for word/wordview
            CheckForWord();
            if (RunUpdate != null)
            {
                RunUpdate(null, new EventArgs());
            }
            //setup directories
            SetupDefaultDirectories();
            //copy DefaultQuickstarts to user local folder
            File.Copy(String.Format("{0}\\Default Quickstarts.xml", Application.StartupPath), String.Format("{0}\\Quickstarts.xml", Application.LocalUserAppDataPath), true);
        }

        /// <summary>
        /// Yes recreates the shortcut without asking, NotSet asks once and stores the answer, and
        /// No does nothing; settings are saved only in the NotSet case.
        /// </summary>
        private static void CheckForShortcut()
        {
            try
            {
                switch (Properties.Settings.Default.AddDesktopShortcut)
                {
                    case AddDesktopShortcutSettings.Yes:
                        SetShortcut();
                        break;
                    case AddDesktopShortcutSettings.NotSet:
                        if (MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.DoYouWantToAddADesktopShortcut", Properties.Settings.Default.WorkingLanguage, "Do you want to add a desktop shortcut to SSP?"), FormTranslator.Translate("SELDALIX.SSP.AddShortcutDesktop", Properties.Settings.Default.WorkingLanguage, "Add desktop shortcut?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            SetShortcut();
                            Properties.Settings.Default.AddDesktopShortcut = AddDesktopShortcutSettings.Yes;
                        }
                        else
                        {
                            Properties.Settings.Default.AddDesktopShortcut = AddDesktopShortcutSettings.No;
                        }
                        Properties.Settings.Default.Save();
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Copies the click-once .appref-ms entry from the Start menu folder named after the
        /// assembly company to the desktop under the assembly description, e.g.
        /// Programs\Company\Product.appref-ms to Desktop\Product.appref-ms. Needs both attributes
        /// non-empty and the Start menu file present; any failure is swallowed.
        /// </summary>
        private static void SetShortcut()
        {
            try
            {
                Assembly thisAssembly = Assembly.GetExecutingAssembly();

                string company = String.Empty;
                string description = String.Empty;

                if (System.Attribute.IsDefined(thisAssembly, typeof(AssemblyCompanyAttribute)))
                {
                    AssemblyCompanyAttribute ascompany = (AssemblyCompanyAttribute)System.Attribute.GetCustomAttribute(thisAssembly, typeof(AssemblyCompanyAttribute));
                    company = ascompany.Company;
                }
                if (System.Attribute.IsDefined(thisAssembly, typeof(AssemblyDescriptionAttribute)))
                {
                    AssemblyDescriptionAttribute asdescription = (AssemblyDescriptionAttribute)System.Attribute.GetCustomAttribute(thisAssembly, typeof(AssemblyDescriptionAttribute));
                    description = asdescription.Description;
                }
                if (company != String.Empty && description != String.Empty)
                {
                    string desktopShortCutPath = String.Empty;
                    desktopShortCutPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + description + ".appref-ms";
                    string startMenuShortCutPath = String.Empty;
                    startMenuShortCutPath = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\" + company + "\\" + description + ".appref-ms";

                    if (System.IO.File.Exists(startMenuShortCutPath))
                    {
                        System.IO.File.Copy(startMenuShortCutPath, desktopShortCutPath, true);
                    }
                }
            }
            catch
            {
            }
        }

        private static void CheckForWord()
        {
            // Asks only when the setting is still false and both version probes report less than
            // their minimums; this method does not set the setting itself.
            if (!Properties.Settings.Default.WordChecked && PrintPreviewWML.GetWordVersion() < PrintPreviewWML.MIN_WORD_VERSION && PrintPreviewWML.GetWordViewVersion() < PrintPreviewWML.MIN_WORDVIEW_VERSION)
            {
                if (MessageBox.Show("SSP can use Word 2007 to create better printouts.\r\n\r\nDo you want to download the free Word Viewer 2007 from Microsoft to be able to use this feature of SSP?", FormTranslator.Translate("SELDALIX.SSP.Message.DownloadWordViewer", Properties.Settings.Default.WorkingLanguage, "Download Word Viewer?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process downloadWordViewer = new Process { EnableRaisingEvents = false, StartInfo = { FileName = "http://www.microsoft.com/downloads/details.aspx?FamilyID=3657ce88-7cfa-457a-9aec-f4f827f20cac" } };
                    // Starting a process with a web address opens it in the default browser.
                    downloadWordViewer.Start();
                }
            }
        }

        /// <summary>
        /// Scans the current user's uninstall entries and points DisplayIcon of the first whose
        /// DisplayName matches exactly at the icon in the startup folder. A missing key or any
        /// registry error is swallowed.
        /// </summary>
        private static void SetUninstallIcon()
        {
            try
            {
                RegistryKey uninstall = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall");
                string[] uninstallStrings = uninstall.GetSubKeyNames();
                for (int x = 0; x < uninstallStrings.Length; x++)
                {
                    RegistryKey subkey = uninstall.OpenSubKey(uninstallStrings[x], true);
                    object name = subkey.GetValue("DisplayName");
                    if (name != null && (string)name == "SSP G7")
                    {
                        subkey.SetValue("DisplayIcon", Application.StartupPath + "\\SSP.ico");
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method checks for old local path and migrates the old files to the new local path.
        /// </summary>
        private static void UpgradeOldVersions()
        {
            // Migrate production files into the new path.
            try
            {
                string localpath = Application.LocalUserAppDataPath.Substring(0, Application.LocalUserAppDataPath.LastIndexOf(@"\"));
                string[] dir = Directory.GetDirectories(localpath);
                for (int a = 0; a < dir.Length; a++)
                {
                    // Every sibling other than the current folder is merged in and then deleted;
                    // the non-recursive Delete throws if anything is left, and the catch then ends
                    // the whole migration.
                    if (dir[a] != Application.LocalUserAppDataPath)
                    {
                        MoveDirectory(dir[a], Application.LocalUserAppDataPath);
                        Directory.Delete(dir[a]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Recursively merges source into destination, subfolders first and files after, deleting
        /// each source subfolder once it has been merged.
        /// </summary>
        private static void MoveDirectory(string source, string destination)
        {
            if (!Directory.Exists(destination))
            {
                Directory.CreateDirectory(destination);
            }

            // Check directories for files and directories
            string[] dir = Directory.GetDirectories(source);
            int a;
            for (a = 0; a < dir.Length; a++)
            {
                // Substring from the last backslash keeps the backslash, so destination + "\Name"
                // forms the child path.
                MoveDirectory(dir[a], destination + dir[a].Substring(dir[a].LastIndexOf(@"\")));
                Directory.Delete(dir[a]);
            }

            string[] files = Directory.GetFiles(source);
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    // Overwrite is false: a file already in the destination is kept, the exception
                    // skips the Delete, and the source file stays behind. Example: Fluids\a.xml
                    // present in both leaves the source copy, so the parent's later
                    // Directory.Delete throws.
                    File.Copy(files[i], destination + files[i].Substring(files[i].LastIndexOf(@"\")), false);
                    File.Delete(files[i]);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Lets the user save a copy of License.xml, read and written through ASCII encoding after
        /// a round-trip through XmlDocument, then opens the registration page in the browser when a
        /// connection exists. Any failure shows a translated error box.
        /// </summary>
        private static void ExportLicenseToFile()
        {
            try
            {
                string path = String.Format("{0}\\License.xml", Application.LocalUserAppDataPath);
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "XML file (*.xml)|*.xml";
                sfd.RestoreDirectory = true;
                sfd.DefaultExt = "xml";
                sfd.AddExtension = true;
                sfd.FileName = "License";
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    XmlDocument xMsg = new XmlDocument();
                    xMsg.XmlResolver = null;
                    Byte[] bytes = System.IO.File.ReadAllBytes(path);
                    ASCIIEncoding enc = new ASCIIEncoding();
                    // ASCII decoding turns any non-ASCII byte into '?', so the exported text only
                    // keeps ASCII characters.
                    string str = enc.GetString(bytes);
                    xMsg.LoadXml(str);

                    bytes = enc.GetBytes(xMsg.InnerXml);

                    FileStream fs = new System.IO.FileStream(sfd.FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    fs.Write(bytes, 0, bytes.Length);
                    fs.Close();

                    if (ConnectionExists())
                    {
                        Process ep = new Process();
                        ep.StartInfo.FileName = "http://webservices.vendor.example/sspregistration/";
                        ep.Start();
                    }
                }
                sfd.Dispose();
            }
            catch
            { MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.LicenseFileCouldNotNeExported", Properties.Settings.Default.WorkingLanguage, "License file could not be exported, please contact SELDALIX for assistance !"), FormTranslator.Translate("SELDALIX.SSP.Text.ExportLicenseFile", Properties.Settings.Default.WorkingLanguage, "Export license file"), MessageBoxButtons.OK); }
        }

        /// <summary>
        /// Succeeds only when a TCP connection to port 80 on the vendor host opens and the earlier
        /// health probe succeeded; a failed connect returns false.
        /// </summary>
        public static bool ConnectionExists()
        {
            try
            {
                TcpClient W3 = new TcpClient("www.vendor.example", 80);
                W3.Close();
                return WebServiceHealthOk;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region License

        /// <summary>
        /// Decides how to obtain or restore a license and reports the outcome. An empty e-mail
        /// first tries the server; otherwise the dialog is shown, and the license is submitted
        /// online or restored from the backup offline. Ok, Attention, Cancel and NoConnection tell
        /// Main which message to show.
        /// </summary>
        public static ApplyResult Apply(License license, Enum CmdOrigin)
        {
            bool LicenseIsResetByUser = false;
            // Read before anything can rewrite License.xml, so the earlier contents can be written
            // back on the offline and failure paths.
            string licBackup = ReadLicenseBackup();

            // An empty stored e-mail counts as a reset; a server registration found for this
            // footprint returns Ok without any dialog.
            if (LicenseIsReset(license))
            {
                GetLicenseFromServer(license);
                if (RegistrationExist == true)
                {
                    return ApplyResult.Ok;
                }
                else
                {
                    LicenseIsResetByUser = true;
                }

            }

            LicensingForm lForm = new LicensingForm(license);

            // The interactive path runs when called from the toolbar or after a reset the server
            // could not resolve; otherwise the silent path below runs.
            if (CmdOrigin.Equals(Origin.LicensAndRegToolBar) || (LicenseIsResetByUser == true))
            {
                DialogResult dialogResult = lForm.ShowDialog();

                switch (dialogResult)
                {
                    case DialogResult.OK:
                        try
                        {
                            if (ConnectionExists())
                            {
                                using (Licensing webServiceLicenseStatus = new Licensing())
                                {
                                    var proxy = new WebProxy();
                                    proxy.BypassProxyOnLocal = true;
                                    proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                                    WebRequest.DefaultWebProxy = proxy;
                                    // The XML is taken before the id and expiry are cleared below,
                                    // so the server receives the details as the user entered them.
                                    string xml = license.Xml;

                                    webServiceLicenseStatus.Proxy = proxy;
                                    webServiceLicenseStatus.Credentials = CredentialCache.DefaultNetworkCredentials;
                                    string responce = webServiceLicenseStatus.GetLicenseDetailsFromFootprint(license.EncryptedFootprint);

                                    // The id and expiry are cleared and saved before the server
                                    // reply is handled, so a failure afterwards leaves a license
                                    // without an id.
                                    license.Id = string.Empty;
                                    license.ExpieryDate = DateTime.MinValue;
                                    license.Save();

                                    if (responce.Length > 0)
                                    {
                                        XmlDocument responceDoc = new XmlDocument();
                                        responceDoc.XmlResolver = null;
                                        responceDoc.LoadXml(responce);
                                        // An existing registration supplies the id from
                                        // SSPLicense/Id; from the toolbar the updated license is
                                        // downloaded at once and Ok returned.
                                        if (responceDoc.SelectSingleNode("SSPLicense/Id") != null)
                                        {
                                            license.Id = HttpUtility.HtmlDecode(responceDoc.SelectSingleNode("SSPLicense/Id").InnerText);
                                        }
                                        string updatedLicense = webServiceLicenseStatus.UpdateLicenseDetails(xml, responce);
                                        if (CmdOrigin.Equals(Origin.LicensAndRegToolBar))
                                        {
                                            string downdloadedLicense = webServiceLicenseStatus.CheckLicense(updatedLicense);
                                            license.Download(downdloadedLicense);
                                            return ApplyResult.Ok;
                                        }
                                    }
                                    else
                                    {
                                        // Without an existing registration a new application is
                                        // sent and the returned string becomes the id.
                                        license.Id = webServiceLicenseStatus.ApplyForLicense2(xml);
                                    }
                                    license.Signature = false;
                                    license.Save();
                                }

                                // Ids of 32 or more characters count as issued; anything shorter,
                                // such as an empty reply, is reported as NoConnection.
                                if (license.Id.Length >= 32)
                                {
                                    return ApplyResult.Ok;
                                }
                                else
                                {
                                    return ApplyResult.NoConnection;
                                }
                            }
                            else
                            {
                                // Offline with no backup, the entered details are saved and the
                                // user is told to wait; with a backup, the file is restored and
                                // the license reloaded from it.
                                if (String.IsNullOrEmpty(licBackup))
                                {
                                    license.Save();

                                    return ApplyResult.Attention;
                                }
                                else
                                {
                                    SaveLicenseBackup(licBackup);
                                    license.GetUserLicense();

                                    return ApplyResult.Ok;
                                }
                            }
                        }
                        catch
                        {
                            // On any failure the backup is written back, the user is offered a
                            // file export, and the license is reloaded, so the caller still gets
                            // Ok.
                            SaveLicenseBackup(licBackup);

                            ExportLicenseToFile();

                            license.GetUserLicense();

                            return ApplyResult.Ok;
                        }

                    // Ignore keeps the demo state; every other dialog result, such as Cancel or
                    // closing the window, counts as Cancel.
                    case DialogResult.Ignore:
                        return ApplyResult.Attention;

                    default:
                        return ApplyResult.Cancel;
                }
            }
            else
            {
                // On this path the dialog's result is not used: without a backup the dialog is
                // shown and the entries saved and written to file; with one, it is restored
                // without showing the dialog.
                if (string.IsNullOrEmpty(licBackup))
                {
                    lForm.ShowDialog();
                    license.Save();
                    lForm.SaveLicenseToFile();

                    return ApplyResult.Attention;
                }
                else
                {
                    SaveLicenseBackup(licBackup);
                    license.GetUserLicense();

                    return ApplyResult.Ok;
                }
            }
        }

        /// <summary>
        /// Returns the XML of License.xml, or an empty string on any failure such as a missing file
        /// or bad XML; callers treat empty as no backup.
        /// </summary>
        public static string ReadLicenseBackup()
        {
            try
            {
                string path = String.Format("{0}\\License.xml", Application.LocalUserAppDataPath);

                XmlDocument licenseBackupFile = new XmlDocument();
                licenseBackupFile.XmlResolver = null;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        licenseBackupFile.Load(sr);
                    }
                }

                return licenseBackupFile.InnerXml;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses and rewrites License.xml; there is no catch, so invalid XML or a write failure
        /// throws to the caller.
        /// </summary>
        public static void SaveLicenseBackup(string sLicenseBackupString)
        {
            string path = String.Format("{0}\\License.xml", Application.LocalUserAppDataPath);

            XmlDocument licenseBackupFile = new XmlDocument();
            licenseBackupFile.XmlResolver = null;
            licenseBackupFile.LoadXml(sLicenseBackupString);
            licenseBackupFile.Save(path);
        }

        /// <summary>
        /// Only an empty or null e-mail counts as reset.
        /// </summary>
        private static bool LicenseIsReset(License license)
        {
            if (String.IsNullOrEmpty(license.Email)) return true;
            return false;
        }

        /// <summary>
        /// Queries the server with this machine's current footprint and loads any returned license,
        /// tells the user, and sets RegistrationExist; an empty reply sets it false. When the
        /// service is unhealthy or a call throws, RegistrationExist keeps its previous value.
        /// </summary>
        private static void GetLicenseFromServer(License license)
        {
            try
            {
                if (WebServiceHealthOk) // Database is OFFLINE we should not use web-services
                {
                    using (Licensing webServiceLicenseStatus = new Licensing())
                    {
                        var proxy = new WebProxy();
                        proxy.BypassProxyOnLocal = true;
                        proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                        WebRequest.DefaultWebProxy = proxy;
                        webServiceLicenseStatus.Proxy = proxy;
                        webServiceLicenseStatus.Credentials = CredentialCache.DefaultNetworkCredentials;

                        // The footprint is refreshed first because EncryptedFootprint is what
                        // identifies this machine to the server.
                        license.Footprint = license.CurrentFootprint;
                        string responce = webServiceLicenseStatus.GetLicenseDetailsFromFootprint(license.EncryptedFootprint);
                        if (responce.Length > 0)
                        {
                            license.GetUserLicense(responce);

                            System.Windows.Forms.MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.YourExistingLicenseRetrievedFromSELDALIX", Properties.Settings.Default.WorkingLanguage, "Your existing license have been retrieved from SELDALIX !"), "License information", MessageBoxButtons.OK);
                            RegistrationExist = true;
                        }
                        else
                        {
                            RegistrationExist = false;
                        }
                        // The signature flag is cleared and the license saved whether or not the
                        // server returned anything.
                        license.Signature = false;
                        license.Save();
                    }
                }
            }
            catch
            { }
        }


        #endregion
    }
}
