using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.UserControls;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    /// <summary>
    /// The main window and the start as the program runs them: the
    /// program's MainForm with a licence the test makes, the stand-in web services on the address
    /// the program's settings name (127.0.0.1:8765).
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private const int ServicePort = 8765;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "ssp-mainwindow-" + Guid.NewGuid().ToString("N"));
        private readonly List<Form> m_Forms = new List<Form>();

        public MainWindowTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(m_Folder);
            Program.WebServiceHealthOk = false;
            // The health check worker Program.Main makes before the main window (its timer runs it).
            if (Program.WebServiceHealth == null)
            {
                Program.WebServiceHealth = new System.ComponentModel.BackgroundWorker();
                Program.WebServiceHealth.DoWork += Program.WebServiceHealth_DoWork;
            }
        }

        public void Dispose()
        {
            foreach (Form form in m_Forms)
                form.Dispose();
            Program.WebServiceHealthOk = false;
            Directory.Delete(m_Folder, true);
        }

        /// <summary>Runs the message loop until done() or the time is up.</summary>
        private static void Pump(Func<bool> done, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action while a timer answers the windows it opens modally: message boxes are closed
        /// (their captions are returned), any other new form goes to answer.
        /// </summary>
        private static List<string> Answering(Action action, Action<Form> answer = null)
        {
            List<string> captions = new List<string>();
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> answered = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (before.Contains(form) || answered.Contains(form) || !form.Visible)
                        continue;
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        answered.Add(form);
                        captions.Add(form.Text);
                        form.Close();
                    }
                    else if (answer != null && form.Modal)
                    {
                        answered.Add(form);
                        answer(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return captions;
        }

        /// <summary>The main window as Program.Main opens it after the licence check, shown and loaded.</summary>
        private MainForm StartMainWindow(License license, out List<string> messages, Action<Form> answer = null)
        {
            Splash splash = new Splash();
            splash.Show();
            MainForm form = null;
            messages = Answering(() =>
            {
                form = new MainForm(license, splash);
                m_Forms.Add(form);
                form.Show();
                // The background update check the window starts on loading ends (offline or not).
                Pump(() => !form.Updater.IsBusy);
                Pump(() => false, 1000);
            }, answer);
            Assert.True(splash.IsDisposed);
            return form;
        }

        /// <summary>A calculation file as the program saves it, of the default Single Phase quickstart with other inlet temperatures.</summary>
        private string SavedSinglePhase(string name)
        {
            XmlDocument defaults = new XmlDocument();
            defaults.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            XmlElement quickstart = (XmlElement)defaults.SelectSingleNode("/SSP/Quickstart[@name='Single Phase']");
            quickstart.SelectSingleNode("InputValue[@name='InTemp1']").InnerText = "75";
            quickstart.SelectSingleNode("InputValue[@name='InTemp2']").InnerText = "15";
            ICalculation calculation = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType("SELDALIX.SSP.SinglePhase"));
            QuickStart.Load(quickstart.OuterXml, calculation);
            string path = Path.Combine(m_Folder, name + ".ssp");
            Assert.True(QuickStart.Save(calculation, path, "Saved"));
            return path;
        }

        private static License LicenceWith(params string[] features)
        {
            License license = new License();
            license.Features.AddRange(features);
            return license;
        }

        private static HttpListener StartServices(string dataFolder)
        {
            return WebServices.Program.Start(ServicePort, dataFolder, Path.Combine(dataFolder, "WebServices.log"));
        }

        /// <summary>A private field of the main window (its menu items, tab strip).</summary>
        private static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Calls a protected or private method as Windows Forms does (mouse, keys, timers).</summary>
        private static object Call(object target, Type type, string method, params object[] arguments)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);
        }

        // With the demo licence of a new user the main window opens with its start page,
        // says DEMO in its caption and offers no calculation.
        [Fact]
        public void StartReachesTheMainWindowInDemoModeWithNoLicensedCalculation()
        {
            List<string> messages;
            MainForm form = StartMainWindow(new License(), out messages);

            Assert.True(form.Visible);
            Assert.EndsWith("[DEMO]", form.Text);
            Assert.Equal(0, MainForm.CalculationClasses.Count);
            Assert.Single(form.MdiChildren);
            Assert.Equal("start", form.MdiChildren[0].Name);
            Assert.IsType<StartPage>(form.MdiChildren[0].Controls[0]);
            // Offline (no licence server) the update check says it could not connect.
            Assert.Contains("SSP G7 - Update Check", messages);
        }

        // A saved calculation opens in its own tab with its inputs, and saving it
        // again writes the same inputs.
        [Fact]
        public void SavedCalculationOpensAndSavesBackTheSameInputs()
        {
            string saved = SavedSinglePhase("pump");
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith("SINGLEPHASE"), out messages);

            Answering(() => form.OpenCalculation(saved));

            Calculation tab = Assert.IsType<Calculation>(form.GetActiveCalculation());
            Assert.EndsWith("pump", form.ActiveMdiChild.Text);
            Assert.Equal(75, tab.CalculationData.InputValues["InTemp1"].Value.Value, 6);

            string again = Path.Combine(m_Folder, "again.ssp");
            Assert.True(QuickStart.Save(tab.CalculationData, again, "Saved"));
            XmlDocument first = new XmlDocument();
            first.Load(saved);
            XmlDocument second = new XmlDocument();
            second.Load(again);
            Assert.Equal(first.SelectSingleNode("/SSP/Quickstart").OuterXml, second.SelectSingleNode("/SSP/Quickstart").OuterXml);
        }

        // Choosing US in the status bar's units shows the open calculation's inputs in US units.
        [Fact]
        public void UnitSystemChangeConvertsTheOpenCalculation()
        {
            string saved = SavedSinglePhase("units");
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith("SINGLEPHASE"), out messages);
            Answering(() => form.OpenCalculation(saved));
            SSPValue inTemp = ((Calculation)form.GetActiveCalculation()).CalculationData.InputValues["InTemp1"];
            ToolStripDropDownButton units = Field<ToolStripDropDownButton>(form, "MeasureSystem");
            try
            {
                units.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "US").PerformClick();
                Pump(() => false, 500);

                Assert.Equal("Units : US", units.Text);
                Assert.Same(inTemp.Unit.UnitGroup.USDefault, inTemp.Unit);
                Assert.Equal(75 * 9 / 5.0 + 32, inTemp.Value.Value, 6);
            }
            finally
            {
                SettingsTools.DefaultMeasuringSystem = MeasuringSystem.Metric;
                Properties.Settings.Default.Save();
            }
        }

        // Check for updates asks the update service for the data file's hash, fetches the file
        // when it differs and reloads it; then it tells the user.
        [Fact]
        public void CheckForUpdatesFetchesTheDataFileFromTheServiceAndReloadsIt()
        {
            string local = Database.GetDatabase().DatabasePath + "ps.bin";
            byte[] original = File.ReadAllBytes(local);
            DataSet data = new DataSet();
            data.ReadXml(local, XmlReadMode.ReadSchema);
            DataRow row = data.Tables["PrintoutTranslations"].NewRow();
            row["Key"] = "SELDALIX.SSP.Test.Updated";
            row["en"] = "from the update service";
            data.Tables["PrintoutTranslations"].Rows.Add(row);
            data.WriteXml(Path.Combine(m_Folder, "ps.bin"), XmlWriteMode.WriteSchema);

            List<string> messages;
            MainForm form = StartMainWindow(new License(), out messages);
            HttpListener services = StartServices(m_Folder);
            try
            {
                Program.WebServiceHealth_DoWork(null, null);
                Assert.True(Program.WebServiceHealthOk);

                messages = Answering(() =>
                {
                    form.CheckForUpdates();
                    Pump(() => !form.Updater.IsBusy);
                    Pump(() => false, 1000);
                });

                Assert.Equal(File.ReadAllBytes(Path.Combine(m_Folder, "ps.bin")), File.ReadAllBytes(local));
                Assert.Equal("from the update service", FormTranslator.Translate("SELDALIX.SSP.Test.Updated", "en", null));
                Assert.Contains("SSP G7 - Update Check", messages);
            }
            finally
            {
                services.Stop();
                File.WriteAllBytes(local, original);
                Database.GetDatabase().ForceLoadDatabases();
            }
        }

        // After the update check a licence with ten days left gets the expiry reminder; the
        // postponement chosen there is stored as the day the reminder may come back.
        [Fact]
        public void LicenceAboutToExpireIsRemindedAndThePostponementStored()
        {
            License license = LicenceWith("SINGLEPHASE");
            license.Signature = true;
            license.ExpieryDate = DateTime.Now.Date.AddDays(10);
            Properties.Settings.Default.NoOfDaysAferNotification = string.Empty;
            Properties.Settings.Default.PostponeDate = string.Empty;
            string reminder = null;
            try
            {
                List<string> messages;
                StartMainWindow(license, out messages, dialog =>
                {
                    reminder = dialog.Controls.OfType<Label>().Single().Text;
                    Button postpone = dialog.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b != dialog.AcceptButton);
                    dialog.BeginInvoke((Action)postpone.PerformClick);
                });

                Assert.Contains("expire in 10 day(s)", reminder);
                DateTime postponed = DateTime.ParseExact(Properties.Settings.Default.PostponeDate, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                Assert.Equal(DateTime.Now.Date.AddDays(1), postponed.Date);
            }
            finally
            {
                Properties.Settings.Default.NoOfDaysAferNotification = string.Empty;
                Properties.Settings.Default.PostponeDate = string.Empty;
                Properties.Settings.Default.Save();
            }
        }

        // License and Registration asks the licence server for this machine's licence (the
        // stand-in refuses), shows the registration form; the licence stays a demo licence.
        [Fact]
        public void LicenceRequestIsRefusedAndTheProgramStaysInDemoMode()
        {
            string file = Path.Combine(Application.LocalUserAppDataPath, "License.xml");
            string backup = File.Exists(file) ? File.ReadAllText(file) : null;
            File.Delete(file);
            HttpListener services = StartServices(m_Folder);
            try
            {
                Program.WebServiceHealth_DoWork(null, null);
                License license = new License();
                bool registrationShown = false;
                ApplyResult result = ApplyResult.None;
                List<string> messages = Answering(
                    () => result = Program.Apply(license, Program.Origin.LicensAndRegToolBar),
                    form =>
                    {
                        registrationShown = form is LicensingForm;
                        TextBox email = form.Controls.OfType<TableLayoutPanel>().SelectMany(p => p.Controls.OfType<TextBox>()).ElementAt(2);
                        email.Text = "user@example.com";
                        form.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).First(b => b.DialogResult == DialogResult.OK).PerformClick();
                    });

                Assert.True(registrationShown);
                Assert.DoesNotContain("License information", messages);
                Assert.Equal(ApplyResult.Attention, result);
                Assert.True(license.IsDemo);
                Assert.Equal(string.Empty, license.Id);
                Assert.Equal("user@example.com", License.CurrentLicense().Email);
            }
            finally
            {
                services.Stop();
                File.Delete(file);
                if (backup != null)
                    File.WriteAllText(file, backup);
            }
        }

        // Error path: a file that is not a calculation opens no tab and says it is invalid.
        [Fact]
        public void OpeningAFileThatIsNotACalculationSaysItIsInvalid()
        {
            string path = Path.Combine(m_Folder, "fluids.ssp");
            File.WriteAllText(path, "<?xml version=\"1.0\"?><SSP><Fluid name=\"Water\" /></SSP>");
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith("SINGLEPHASE"), out messages);

            messages = Answering(() => form.OpenCalculation(path));

            Assert.Equal(new[] { "Calculation File" }, messages);
            Assert.Single(form.MdiChildren);
            Assert.Equal("start", form.MdiChildren[0].Name);
        }

        // The tab's right-click Copy opens a second tab of the same calculation with the
        // inputs and the calculation type the first tab has now.
        [Fact]
        public void TabCopyOpensASecondTabWithTheSameInputs()
        {
            string saved = SavedSinglePhase("copy");
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith("SINGLEPHASE"), out messages);
            MDITabStrip strip = Field<MDITabStrip>(form, "mdiTabStrip1");
            // The start page's tab offers no Copy.
            Call(strip.SelectedTab, typeof(ToolStripItem), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Assert.Null(strip.ContextMenuStrip);
            Answering(() => form.OpenCalculation(saved));
            Calculation original = (Calculation)form.GetActiveCalculation();
            original.CalculationData.InputValues["InTemp1"].Value = 80;
            ((RadioButton)original.Controls.Find("radBtnRating", true)[0]).Checked = true;

            Answering(() =>
            {
                Call(strip.SelectedTab, typeof(ToolStripItem), "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                strip.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Copy").PerformClick();
                Pump(() => false, 500);
            });

            Assert.Equal(2, form.MdiChildren.Length);
            Calculation copy = Assert.IsType<Calculation>(form.GetActiveCalculation());
            Assert.NotSame(original.CalculationData, copy.CalculationData);
            Assert.Equal(80, copy.CalculationData.InputValues["InTemp1"].Value.Value, 6);
            Assert.Equal(15, copy.CalculationData.InputValues["InTemp2"].Value.Value, 6);
            Assert.True(((RadioButton)copy.Controls.Find("radBtnRating", true)[0]).Checked);
        }

        // When the main window closes it saves the user settings (here the remembered
        // calculation folder), so the next start has them.
        [Fact]
        public void ClosingTheMainWindowSavesTheUserSettings()
        {
            string saved = Properties.Settings.Default.CalculationSave_Path;
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith(), out messages);
            try
            {
                Properties.Settings.Default.CalculationSave_Path = m_Folder;

                form.Close();
                Properties.Settings.Default.Reload();

                Assert.Equal(m_Folder, Properties.Settings.Default.CalculationSave_Path);
            }
            finally
            {
                Properties.Settings.Default.CalculationSave_Path = saved;
                Properties.Settings.Default.Save();
            }
        }

        // A click on another tab makes it the active calculation and the toolbar follows it
        // (the product selector only for a tab with results); closing a tab unhooks its calculation.
        [Fact]
        public void SwitchingAndClosingTabsMoveTheToolbarAndUnhookTheClosedTab()
        {
            string saved = SavedSinglePhase("tabs");
            List<string> messages;
            MainForm form = StartMainWindow(LicenceWith("SINGLEPHASE"), out messages);
            Answering(() => form.OpenCalculation(saved));
            Calculation first = (Calculation)form.GetActiveCalculation();
            Answering(() => form.OpenCalculation(saved));
            Calculation second = (Calculation)form.GetActiveCalculation();
            Answering(() => second.Calculate());
            Pump(() => false, 500);
            ToolStripItem productSelector = Field<ToolStripItem>(form, "tsbProductSelector");
            MDITabStrip strip = Field<MDITabStrip>(form, "mdiTabStrip1");
            Assert.True(productSelector.Enabled);

            MDITabStripButton firstTab = strip.Items.OfType<MDITabStripButton>().Single(t => t.GetMdiChild() == first.Parent);
            Call(firstTab, typeof(ToolStripItem), "OnClick", EventArgs.Empty);
            Pump(() => false, 500);
            Assert.Same(first, MainForm.ActiveCalculation);
            Assert.Same(firstTab, strip.SelectedTab);
            Assert.False(productSelector.Enabled);

            // The close glyph at the selected tab's right edge.
            Call(firstTab, typeof(ToolStripItem), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, firstTab.ContentRectangle.Right - 12, firstTab.ContentRectangle.Top + 8, 0));
            Pump(() => false, 500);
            Assert.Single(form.MdiChildren);
            Assert.Null(first.CalculationData);
            Assert.Same(second, form.GetActiveCalculation());
            Assert.True(productSelector.Enabled);

            // With the last tab closed the calculation's buttons go off.
            MDITabStripButton secondTab = strip.SelectedTab;
            Call(secondTab, typeof(ToolStripItem), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, secondTab.ContentRectangle.Right - 12, secondTab.ContentRectangle.Top + 8, 0));
            Pump(() => false, 500);
            Assert.Empty(form.MdiChildren);
            Assert.False(productSelector.Enabled);
            Assert.False(Field<Control>(form, "pexToolsMain").Visible);
        }

        // A printout language chosen in Tools > Options reaches the settings and the
        // status bar through SettingsTools.
        [Fact]
        public void OptionsDialogSetsThePrintoutLanguage()
        {
            List<string> messages;
            MainForm form = StartMainWindow(new License(), out messages);
            try
            {
                Answering(() => Field<ToolStripItem>(form, "tsmiOptions").PerformClick(), dialog =>
                {
                    ComboBox language = dialog.Controls.OfType<User_Interface.SettingsForm>().Single().Controls[0].Controls.OfType<ComboBox>().ElementAt(1);
                    language.SelectedItem = language.Items.Cast<object>().Single(l => l.ToString() == "Deutsch");
                    dialog.BeginInvoke((Action)(() => ((Button)dialog.AcceptButton).PerformClick()));
                });

                Assert.Equal("de", SettingsTools.DefaultPrintoutLanguage);
                Assert.Equal("Printout Language : Deutsch", Field<ToolStripItem>(form, "PrintOutLang").Text);
            }
            finally
            {
                SettingsTools.DefaultPrintoutLanguage = "en";
                Properties.Settings.Default.Save();
            }
        }

        // Help > About names the program's and the engine's versions; F1 with no
        // help file beside the program (and no browser for the online help) reports the error.
        [Fact]
        public void AboutShowsTheVersionsAndHelpWithoutAHelpFileReportsTheError()
        {
            List<string> messages;
            MainForm form = StartMainWindow(new License(), out messages);
            List<Form> dialogs = new List<Form>();
            List<string> texts = new List<string>();
            Action<Form> read = dialog =>
            {
                dialogs.Add(dialog);
                texts.Add(string.Join("\n", dialog.Controls.Cast<Control>().Select(c => c.Text)));
                dialog.Close();
            };

            Answering(() => Field<ToolStripItem>(form, "tsmiAboutSSP").PerformClick(), read);
            Message message = new Message();
            object handled = null;
            Answering(() => handled = Call(form, typeof(MainForm), "ProcessCmdKey", message, Keys.F1), read);

            Assert.IsType<About>(dialogs[0]);
            Assert.Contains("Version " + Application.ProductVersion, texts[0]);
            Assert.Contains("Engine " + Assembly.Load("SSP.Engine").GetName().Version, texts[0]);
            Assert.True((bool)handled);
            Assert.IsType<ErrorHandling.ErrorReporting>(dialogs[1]);
            Assert.Contains("System.ComponentModel.Win32Exception", texts[1]);
            Assert.Contains("ShowHelp", texts[1]);
        }

        // With the licence service up the indicator says connected and the feedback
        // mail opens; the service takes the mail into its log and the composer thanks and closes. With the
        // service gone the mail is not sent and the composer stays; with the service down the indicator
        // says so and the feedback mail is off.
        [Fact]
        public void ConnectionIndicatorFollowsTheServiceAndTheFeedbackMailIsSent()
        {
            List<string> messages;
            MainForm form = StartMainWindow(new License(), out messages);
            ToolStripItem indicator = Field<ToolStripItem>(form, "tslblNetworkImage");
            ToolStripItem mail = Field<ToolStripItem>(form, "toolStripDropDownFeedBackMail");
            const string Connected = "Connection established with SELDALIX server";
            const string Failed = "Unable to established connection with SELDALIX server";
            // The health timer's tick, until the indicator says what is wanted.
            Action<string> health = state => Pump(() =>
            {
                Call(form, typeof(MainForm), "timerWebServiceHealth_Tick", null, EventArgs.Empty);
                return indicator.ToolTipText == state;
            });
            // Give Feedback, filled in and sent: whether Send closes the composer as sent.
            Func<bool> send = () =>
            {
                bool sent = false;
                messages = Answering(() => mail.PerformClick(), dialog => dialog.BeginInvoke((Action)(() =>
                {
                    Assert.IsType<Utilities.SendMail.MailComposer>(dialog);
                    TextBox[] boxes = dialog.Controls.OfType<TableLayoutPanel>().Single().Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "user@example.org";
                    boxes[1].Text = "Plates";
                    boxes[2].Text = "More models, please.";
                    dialog.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "Send").PerformClick();
                    sent = dialog.DialogResult == DialogResult.OK;
                    dialog.Close();
                })));
                Assert.Equal(new[] { "Give Feedback" }, messages);
                return sent;
            };
            HttpListener services = StartServices(m_Folder);
            try
            {
                health(Connected);
                Assert.Equal(Connected, indicator.ToolTipText);
                Assert.True(mail.Enabled);
                Assert.True(send());
                string log = File.ReadAllText(Path.Combine(m_Folder, "WebServices.log"));
                Assert.Contains("Mail from user@example.org (licence " + License.CurrentLicense().Id + "): Plates", log);
                Assert.Contains("More models, please.", log);
            }
            finally
            {
                services.Stop();
            }
            Assert.False(send());

            health(Failed);
            Assert.Equal(Failed, indicator.ToolTipText);
            Assert.False(mail.Enabled);
        }
    }
}
