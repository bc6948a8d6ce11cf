/*
 * Starts up and runs the main window. OnLoad turns the top 25 client pixels into glass when
 * desktop composition is on, and OnPaintBackground paints black behind those margins before
 * filling the rest with BackColor. MainForm_Load writes the default quickstarts, sets up the MDI
 * tab strip and settings events, and builds the per-language printout menu. It then opens either a
 * start tab or the file given on the command line, and starts the database preload thread and the
 * updater. Printout menu items carry a {culture, kind} string array in Tag, which
 * PrintItemOnSelection_Click reads. A worker that only sleeps drives the network-status icon,
 * refreshing it when its run completes.
 */
namespace SELDALIX.SSP {
    using SELDALIX.SSP;
    using SELDALIX.SSP.ErrorHandling;
    using SELDALIX.SSP.UserControls;
    using SELDALIX.SSP.Utilities;
    using SELDALIX.SSP.Utilities.Notify;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    partial class MainForm : Form {
        #region Construction

        /// <summary>
        /// Fires when MainForm has loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e) {
            // Glass is used only on Windows NT version 6 or later with composition on.
            // setDwmMargins and OnPaintBackground repeat this same check, so the Margins field
            // only affects painting when it passes.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6 && DWM.DwmIsCompositionEnabled()) {
                Margins = new DWM.MARGINS();
                // Only the top 25 pixels of the client area join the glass frame, giving the tab
                // strip a glass band; the other sides stay at zero.
                Margins.Top = 25;
                Margins.Left = 0;
                Margins.Right = 0;
                Margins.Bottom = 0;
                DWM.DwmExtendFrameIntoClientArea(this.Handle, ref Margins);
                DWM.WTA_OPTIONS options = new DWM.WTA_OPTIONS();
                // Mask selects which non-client flag to change and Flags gives its new value, so
                // setting both to WTNCA_NODRAWICON hides the window icon.
                options.Flags = DWM.WTNCA_NODRAWICON;
                options.Mask = DWM.WTNCA_NODRAWICON;
                DWM.SetWindowThemeAttribute(this.Handle,
                    DWM.WindowThemeAttributeType.WTA_NONCLIENT,
                    ref options,
                    (uint) Marshal.SizeOf(typeof(DWM.WTA_OPTIONS)));
                // Black is drawn as glass inside the extended frame area, so the tab strip
                // background blends with the glass band.
                mdiTabStrip1.BackColor = Color.Black;
            }
            // The base call raises the Load event, so Load handlers run only after the frame has
            // been extended.
            base.OnLoad(e);
        }

        /// <summary>
        /// Replaces the Margins field, so later background paints use the new insets; with no
        /// composition the field is left untouched.
        /// </summary>
        private void setDwmMargins(int top, int left, int right, int bottom) {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6 && DWM.DwmIsCompositionEnabled()) {
                Margins = new DWM.MARGINS();
                Margins.Top = top;
                Margins.Left = left;
                Margins.Right = right;
                Margins.Bottom = bottom;
                DWM.DwmExtendFrameIntoClientArea(this.Handle, ref Margins);
            }

        }

        protected override void OnPaintBackground (PaintEventArgs e) {
            base.OnPaintBackground(e);

            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6 && DWM.DwmIsCompositionEnabled()) {
                // Clearing to black makes the margin strips show as glass, then the inner
                // rectangle is filled with BackColor. Example: an 800x600 client with top margin
                // 25 fills the rectangle (0, 25, 800, 575).
                e.Graphics.Clear(Color.Black);

                Rectangle r = new Rectangle(
                        Margins.Left,
                        Margins.Top,
                        ClientRectangle.Width - Margins.Left - Margins.Right,
                        ClientRectangle.Height - Margins.Top - Margins.Bottom);

                System.Drawing.Brush b = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(b, r);
            }
        }

        private void MainForm_Load(object sender, EventArgs e) {

            // Layout stays suspended while tab strip handlers and menus are wired up, so the form
            // lays out once at ResumeLayout.
            SuspendLayout();

            //Write Quickstarts
            WriteDefaultQuickstarts();

            MDIInit();
            mdiTabStrip1.OnCopy += new MDITabStrip.OnCopyHandler(mdiTabStrip1_OnCopy);
            // These static settings events keep the form in step with unit and basket-option
            // changes made elsewhere.
            SettingsTools.OnUnitChange += SettingsTools_OnUnitChange;
            SettingsTools.OnAddingProductToBasketSetting += SettingsTools_OnAddingProductToBasketSetting;
            AddLanguagesToPrintOutSplitButton();

            ResumeLayout();
            // Pending messages are pumped so the form finishes drawing before a start tab or a
            // file is opened.
            Application.DoEvents();

            // A command-line file replaces the start tab, and the flag is cleared so the path is
            // used only once.
            if (!IsCmdLineFileTriggered) {
               AddStartTab();
            } else {
                OpenCalculation(sCmdLineFilePath);
                IsCmdLineFileTriggered = false;
            }

            //Preload database

            Thread PreloadDbThread = new Thread(PreloadDb);
            // The database load runs off the UI thread; a new Thread is a foreground thread by
            // default, so the process stays alive until the load ends.
            PreloadDbThread.Start();
            // RunWorkerAsync throws if the worker is already running, so it is started only when
            // idle.
            if (!Updater.IsBusy)
            {
                Updater.RunWorkerAsync();
            }
            Notification.ShowBalloonTip(this);
        }

        void SettingsTools_OnAddingProductToBasketSetting(object sender, EventArgs e)
        {
            // Shows the current add-to-basket setting as the text of the quick option control.
            AddProductOption.Text = SettingsTools.AddingProductToBasketSetting.ToString();
        }

        /// <summary>
        /// Rebuilds the printout split-button menu with one submenu per key in
        /// PrintoutTranslations. Each submenu has All, Technical Data, Dimensional Data and Totals
        /// items, tagged with the culture and the kinds "All", "Technical", "Dimensions" and
        /// "Totals". PrintItemOnSelection_Click passes these to CreatePrintout.
        /// </summary>
        internal void AddLanguagesToPrintOutSplitButton()
        {
            // When the form has been loaded fetch flags to the drop down buttons in the split-button.
            toolStripSplitButtonPrints.DropDownItems.Clear();

            foreach (string culture in Database.GetDatabase().PrintoutTranslations.Keys)
            {
                try {
                    // An unknown culture name makes the constructor throw, and the empty catch
                    // below skips that language without stopping the loop.
                    CultureInfo ci = new CultureInfo(culture);

                    if (ci != null) {
                        // The language's own name is title-cased for display, e.g. "deutsch"
                        // becomes "Deutsch".
                        ToolStripMenuItem tsmi = new ToolStripMenuItem( ci.TextInfo.ToTitleCase(ci.NativeName));
                        ToolStripItem tsiAll = tsmi.DropDownItems.Add("All");
                        tsiAll.Tag = new string[] { culture, "All" };
                        tsmi.DropDownItems.Add(tsiAll);
                        tsiAll.Click += tsm_All_Click;
                        ToolStripItem tsiTech = tsmi.DropDownItems.Add("Technical Data");
                        tsiTech.Tag = new string[] { culture, "Technical" };
                        tsmi.DropDownItems.Add(tsiTech);
                        tsiTech.Click += tsm_TechData_Click;
                        ToolStripItem tsiDim = tsmi.DropDownItems.Add("Dimensional Data");
                        tsiDim.Tag = new string[] { culture, "Dimensions" };
                        tsmi.DropDownItems.Add(tsiDim);
                        tsiDim.Click +=tsm_DimData_Click;

                        
                        ToolStripItem tsiTotals = tsmi.DropDownItems.Add("Totals");
                        tsiTotals.Tag = new string[] { culture, "Totals" };
                        tsmi.DropDownItems.Add(tsiTotals);
                        tsiTotals.Click +=tsm_Totals_Click;

                        tsmi.DropDownItems.AddRange(new ToolStripItem[] {  tsiAll, tsiTech, tsiDim , tsiTotals});
                        tsmi.ToolTipText = string.Format("English Name: {0}",ci.EnglishName);
                        toolStripSplitButtonPrints.DropDownItems.Add(tsmi);

                        // A culture-specific font from PrintoutFonts is applied, keeping the
                        // current size, only when the menu is not already using Segoe UI.
                        if (tsmi.Font.Name != "Segoe UI")
                        {
                            if (Database.GetDatabase().PrintoutFonts.ContainsKey(culture))
                            {
                                tsmi.Font = new Font(Database.GetDatabase().PrintoutFonts[culture], tsmi.Font.Size); 
                            }
                        }


                        // The flag is an embedded resource named after the culture, e.g. "de-DE"
                        // looks for SELDALIX.SSP.Resources.de-DE.png; a missing resource returns
                        // null and the item gets no image.
                        Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                          string.Format("SELDALIX.SSP.Resources.{0}.png", culture));
                        if (s != null) {
                            tsmi.Image = Image.FromStream(s);
                        }

                        tsmi.Tag = culture;
                    }
                }
                catch
                {
                    //continue
                }
            }
        }

        /// <summary>
        /// Same build as AddLanguagesToPrintOutSplitButton, but each language offers only Technical
        /// Data and Weighted Load, with "Weighted Load" as the printout kind.
        /// </summary>
        internal void AddLanguagesToPrintOutSplitButtonForDE()
        {
            // When the form has been loaded fetch flags to the drop down buttons in the split-button.
            toolStripSplitButtonPrints.DropDownItems.Clear();

            foreach (string culture in Database.GetDatabase().PrintoutTranslations.Keys)
            {
                try {
                    CultureInfo ci = new CultureInfo(culture);

                    if (ci != null) {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem( ci.TextInfo.ToTitleCase(ci.NativeName));

                        ToolStripItem tsiTech = tsmi.DropDownItems.Add("Technical Data");
                        tsiTech.Tag = new string[] { culture, "Technical" };
                        tsmi.DropDownItems.Add(tsiTech);
                        tsiTech.Click +=tsm_TechData_Click;
                        ToolStripItem tsiDim = tsmi.DropDownItems.Add("Weighted Load");
                        tsiDim.Tag = new string[] { culture,"Weighted Load" };
                        tsmi.DropDownItems.Add(tsiDim);
                        tsiDim.Click +=tsm_WeightedLoad_Click;
                        
                        tsmi.DropDownItems.AddRange(new ToolStripItem[] { tsiTech, tsiDim });
                        tsmi.ToolTipText = string.Format("English Name: {0}",ci.EnglishName);
                        toolStripSplitButtonPrints.DropDownItems.Add(tsmi);

                        if (tsmi.Font.Name != "Segoe UI")
                        {
                            if (Database.GetDatabase().PrintoutFonts.ContainsKey(culture))
                            {
                                tsmi.Font = new Font(Database.GetDatabase().PrintoutFonts[culture], tsmi.Font.Size);
                            }
                        }


                        Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                          string.Format("SELDALIX.SSP.Resources.{0}.png", culture));
                        if (s != null) {
                            tsmi.Image = Image.FromStream(s);
                        }

                        tsmi.Tag = culture;

                    }
                }
                catch
                {
                    //continue
                }
            }
        }

        /// <summary>
        /// Each printout menu handler forwards to PrintItemOnSelection_Click, which tells them
        /// apart by the clicked item's Tag.
        /// </summary>
        private void tsm_Totals_Click(object sender, EventArgs e)
        {
            PrintItemOnSelection_Click(sender, e);
        }

        private void tsm_DimData_Click(object sender, EventArgs e)
        {
            PrintItemOnSelection_Click(sender, e);
        }

        private void tsm_TechData_Click(object sender, EventArgs e)
        {
            PrintItemOnSelection_Click(sender, e);
        }

        private void tsm_All_Click(object sender, EventArgs e)
        {
            PrintItemOnSelection_Click(sender, e);
        }

        private void tsm_WeightedLoad_Click(object sender, EventArgs e)
        {
            PrintItemOnSelection_Click(sender, e);
        }

        void AllSettings_onAddingProductToPBSettingChange(object sender, EventArgs e)
        {
            FillQuickSettings();
        }

        /// <summary>
        /// Builds the start tab inside a FormFreezer: a StartPage docked at the top of a new
        /// ChildForm whose quickstart events are routed to this form. The child's size fills the
        /// MDI client in tabbed mode, matches the active child otherwise, or is half the client
        /// area when there are no children.
        /// </summary>
        public void AddStartTab() {
            using (new FormFreezer(this, true)) {
                StartP = new UserControls.StartPage();
                StartP.Name = "StartP";
                StartP.OnCopyQuickstart += new UserControls.StartPage.OnCopyQuickstartHandler(StartP_OnCopyQuickstart);
                StartP.OnStartQuickstart += new UserControls.StartPage.OnStartQuickstartHandler(QuickSelectFromStartPage_Click);
                StartP.OnRenameQuickstart += new UserControls.StartPage.OnRenameQuickstartHandler(StartP_OnRenameQuickstart);
                StartP.OnDeleteQuickstart += new UserControls.StartPage.OnDeleteQuickstartHandler(StartP_OnDeleteQuickstart);
                StartP.Dock = DockStyle.Top;

                Form childfrm = new ChildForm(this) {
                    BackColor = Color.White,
                    AutoScroll = true,
                    BackgroundImage = Properties.Resources.SSP_background,
                    BackgroundImageLayout = ImageLayout.Zoom,
                    Tag = new object[] { MdiChildren.Length, null }
                };
                childfrm.Controls.Add(StartP);
                childfrm.Text = FormTranslator.Translate(
                    "SELDALIX.SSP.Multicalc.newToolStripButton.Text", 
                    Properties.Settings.Default.WorkingLanguage, 
                    "&New") + "   ";
                childfrm.Name = "start";

                if (this.TDI) {
                    childfrm.Size = new Size(mdiClient.ClientRectangle.Width, mdiClient.ClientRectangle.Height);
                } else if (this.MdiChildren.Length > 0) {
                    childfrm.Size = new Size(this.ActiveMdiChild.Width, this.ActiveMdiChild.Height);
                } else {
                     childfrm.Size = new Size(mdiClient.ClientRectangle.Width / 2, mdiClient.ClientRectangle.Height / 2);
                }

                // Setting MdiParent adds the form to MdiChildren, so the count saved below already
                // includes the new tab.
                childfrm.MdiParent = this;

                childfrm.Move += new EventHandler(childfrm_Move);
                childfrm.Activated += new EventHandler(childfrm_Activated);

                siNumberOfChildren = MdiChildren.Length;

                UpdateQuickstarts();
                AddLanguagesToPrintOutSplitButton();
                childfrm.Show();

                // After Show the tab strip holds an item for the new child, and the item second
                // from the end is named "start".
                if (mdiTabStrip1.Items[mdiTabStrip1.Items.Count - 2] != null)
                {
                    mdiTabStrip1.Items[mdiTabStrip1.Items.Count - 2].Name = "start";
                }
                ReloadMainToolBar();
            }
        }

        /// <summary>
        /// Scans every file in the local app-data folder except the Fluids and Quickstarts packages
        /// and loads each one as XML. In the first file holding a Quickstart element whose name
        /// attribute matches, it deep-clones that element, renames it "Copy of &lt;name&gt;",
        /// appends it under the SSP root and saves the file. When no match is found nothing is
        /// written, but the quickstart list is still refreshed.
        /// </summary>
        void StartP_OnCopyQuickstart(object sender, EventArgs e, string QuickStartToCopy)
        {
            string quickstartname = QuickStartToCopy;
            string[] quickstartpaths = Directory.GetFiles(Application.LocalUserAppDataPath);
            XmlDocument doc;
            bool quickstartFound = false;

            for (int i = quickstartpaths.GetLowerBound(0); i <= quickstartpaths.GetUpperBound(0); i++)
            {
                string packagename = GetPackageName(quickstartpaths[i]);
                if (!packagename.Equals("Fluids") && !packagename.Equals("Quickstarts"))
                {
                    doc = new XmlDocument();
                    // With a null resolver, no external resources referenced by the file are
                    // fetched while it loads.
                    doc.XmlResolver = null;
                    // The read stream is closed before doc.Save writes back to the same path.
                    using (FileStream quickstartfile = new FileStream(quickstartpaths[i], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader reader = new StreamReader(quickstartfile))
                        {
                            doc.Load(reader);
                        }
                    }
                    // Successfully opened a package with quickstarts, now find and copy a quickstart
                    XmlNode root = doc.SelectSingleNode("SSP");
                    {
                        XmlNodeList nodelist = doc.GetElementsByTagName("Quickstart");
                        foreach (XmlNode node in nodelist)
                        {
                            if (node.Attributes["name"].Value.Equals(quickstartname))
                            {
                                XmlNode clone = node.CloneNode(true);
                                clone.Attributes["name"].Value = "Copy of " + quickstartname;
                                // The copy goes at the end of the root element, not beside the
                                // original.
                                root.AppendChild(clone);
                                doc.Save(quickstartpaths[i]);
                                quickstartFound = true;
                                break;
                            }
                        }
                        if (quickstartFound)
                            break;
                    }
                }
            }
            UpdateQuickstarts();
        }

        /// <summary>
        /// Activating a child resets the main toolbar colours and reloads its buttons.
        /// </summary>
        void childfrm_Activated(object sender, EventArgs e) {
            DrawMainToolStripBackground(sender);
        }


        void DrawMainToolStripBackground(object sender)
        {
            tsexMain.BottomBorderColor1 = Color.FromArgb(224, 224, 224);
            tsexMain.BottomBorderColor2 = Color.FromArgb(223, 223, 223);
            pexToolsMain.BackColor = Color.FromArgb(124, 145, 145);
            tsexMain.BackColor = Color.Transparent;

            ReloadMainToolBar();
        }

        /// <summary>
        /// Runs on the preload thread started in MainForm_Load.
        /// </summary>
        static void PreloadDb() {
            Database.GetDatabase().ForceLoadDatabases();
        }

        private void tsbcProductBrowser_DropDownOpening(object sender, EventArgs e) {

        }

        private void AllSettings_OnWorkingLanguageChange(object sender, EventArgs e) {

            FillQuickSettings();
            UpdateQuickstarts();
        }

        /// <summary>
        /// Upper-cases the first character and lower-cases the rest, e.g. "hELLO" becomes "Hello";
        /// str must have at least one character.
        /// </summary>
        private String ProperCase(String str) {

            return String.Format("{0}{1}", str.Substring(0, 1).ToUpperInvariant(),
                str.Substring(1).ToLowerInvariant());
        }

        /// <summary> User clicked to create printout </summary>
        /// <param name="sender">The printout Quick-Menu item that was clicked</param>
        /// <param name="e">Arguments</param>
        public void PrintItemOnSelection_Click(object sender, EventArgs e) {
            // Does nothing when no child window is open. Otherwise the clicked item's Tag gives
            // the culture in slot 0 and the printout kind in slot 1. The kind is stored on
            // m_MainForm even when the active child is not a ChildForm and no printout is made.
            if (this.MdiChildren.Length > 0) {
                siNumberOfChildren = this.MdiChildren.Length;

                ChildForm activeForm = this.ActiveMdiChild as ChildForm;

                string sCultureString = ((string[])((ToolStripItem)sender).Tag)[0];
                string sPrintItem = ((string[])((ToolStripItem)sender).Tag)[1];
                
                m_MainForm.sPrintType = sPrintItem;

                if (activeForm != null)
                    activeForm.CreatePrintout(sCultureString,sPrintItem);
            }
        }

        /// <summary>
        /// Copies the calculation on the selected tab, choosing a branch by the type of the tab's
        /// first control. It creates a new instance of the same engine type from SSP.Engine by full
        /// type name, loads the tab's quickstart XML into it and copies the input data. It then
        /// opens it in a new calculation form and wires the four toolbar events on the new active
        /// calculation.
        /// </summary>
        private void mdiTabStrip1_OnCopy(object sender, EventArgs e)
        {
            try
            {
                
                SuspendLayout();
                if (mdiTabStrip1.SelectedTab.GetMdiChild().Controls[0] is SELDALIX.SSP.UserControls.Calculation)
                {
                    SELDALIX.SSP.UserControls.Calculation thisCalc = mdiTabStrip1.SelectedTab.GetMdiChild().Controls[0] as SELDALIX.SSP.UserControls.Calculation;
                    if (thisCalc != null)
                    {
                        QuickStartHelper helper = (QuickStartHelper)((object[])ActiveMdiChild.Tag)[1];
                        // CreateInstance needs a public parameterless constructor; if the type is
                        // not an ICalculation, the cast gives null and nothing is copied.
                        ICalculation OriginalCalc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(((object)thisCalc.CalculationData).GetType().FullName)) as ICalculation;
                        if (OriginalCalc != null)
                        {
                            string xml = ((SSPHelperClass)((object[])ActiveMdiChild.Tag)[1]).XML;
                            QuickStart.Load(xml, OriginalCalc);
                            // Here the existing control copies its inputs into the new instance,
                            // while the ApplicationCalculation branch has the new instance copy
                            // from the old data.
                            thisCalc.CopyInputData(OriginalCalc);
                            CreateCalculationForm(OriginalCalc);
                            GetActiveCalculation().ActivateButtons += thisCalc_ActivateButtons;
                            GetActiveCalculation().StartProductSelectorEvent += tsbProductSelector_Click;
                            GetActiveCalculation().CreateQuoteEvent += MainForm_CreateQuoteEvent;
                            GetActiveCalculation().AddToBasketEvent += MainForm_AddToBasketEvent;
                            ((object[])ActiveMdiChild.Tag)[1] = helper;
                        }
                    }
                }
                else if (mdiTabStrip1.SelectedTab.GetMdiChild().Controls[0] is ApplicationCalculation)
                {
                    ApplicationCalculation thisCalc = mdiTabStrip1.SelectedTab.GetMdiChild().Controls[0] as ApplicationCalculation;
                    if (thisCalc != null)
                    {
                        QuickStartHelper helper = (QuickStartHelper)((object[])ActiveMdiChild.Tag)[1];
                        // Same reflection step as the Calculation branch, but the new instance
                        // must implement IApplication.
                        IApplication OriginalCalc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(((object)thisCalc.CalculationData).GetType().FullName)) as IApplication;
                        if (OriginalCalc != null)
                        {
                            string xml = ((SSPHelperClass)((object[])ActiveMdiChild.Tag)[1]).XML;
                            QuickStart.Load(xml, OriginalCalc);
                            ((IApplicationInput)OriginalCalc).CopyInputData(thisCalc.CalculationData);
                            CreateCalculationForm(OriginalCalc);
                            GetActiveCalculation().ActivateButtons += thisCalc_ActivateButtons;
                            GetActiveCalculation().StartProductSelectorEvent += tsbProductSelector_Click;
                            GetActiveCalculation().CreateQuoteEvent += MainForm_CreateQuoteEvent;
                            GetActiveCalculation().AddToBasketEvent += MainForm_AddToBasketEvent;
                            ((object[])ActiveMdiChild.Tag)[1] = helper;
                        }
                    }
                }
                this.ResumeLayout();
            }
            catch (QuickstartLoadException ex)
            {
                SELDALIX.SSP.ErrorHandling.ErrHandler.LogErrorWithCustomMsg(ex.Message + " " + FormTranslator.Translate("SELDALIX.SSP.Message.UnableToCopyCalculation",
                                                 Properties.Settings.Default.WorkingLanguage,
                                                 "unable to copy calculation. An error report has been sent to SELDALIX."), ex);
            }
            finally { this.ResumeLayout(); }
        }
        #endregion

        #region Network Status

        /// <summary>
        /// Each constructor runs the parameterless constructor first, then stores the license.
        /// </summary>
        public MainForm(License license) : this() {
            License = license;
        }


        public MainForm(License license, Splash splash) : this() {
            License = license;
            // The splash screen closes once the main form has been built.
            splash.Close();
        }

        public MainForm(string sCmdLineFilePath,License license, Splash splash)
            : this()
        {
            // The saved path is what MainForm_Load opens when IsCmdLineFileTriggered is set.
            this.sCmdLineFilePath = sCmdLineFilePath;
            License = license;
            splash.Close();
        }

        /// <summary>
        /// Runs when the status worker finishes and updates the icon only when the state has
        /// changed since the last check. Any exception is swallowed, so a failed check leaves the
        /// old state shown.
        /// </summary>
        private void NetworkStatusCheck_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e) {

            try {
                if (GetCurrentNetworkStatus() != m_UsersNetworkStatus) {
                    m_UsersNetworkStatus = GetCurrentNetworkStatus();
                    UpdateNetworkStatusProperty();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Maps the stored state to icon colour and tooltip. The feedback mail drop-down is enabled
        /// only while the service check passes. The default branch covers NoConnection and any
        /// other value, and uses the untranslated tooltip "Disconnected".
        /// </summary>
        private void UpdateNetworkStatusProperty() {
            switch (m_UsersNetworkStatus) {
                case UserNetworkState.SELDALIXConnectionFailed:
                    toolStripDropDownFeedBackMail.Enabled = false;
                    tslblNetworkImage.Image = Properties.Resources.ConStat_Red;
                    tslblNetworkImage.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Message.UnableToEstablishedConnectionWithTheSELDALIXServer", Properties.Settings.Default.WorkingLanguage,
                            "Unable to established connection with SELDALIX server");
                    break;
                case UserNetworkState.SELDALIXConnectionPassed:
                    toolStripDropDownFeedBackMail.Enabled = true;
                    tslblNetworkImage.Image = Properties.Resources.ConStat_Green;
                    tslblNetworkImage.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Message.ConnectionEstablishedWithSELDALIXServer", Properties.Settings.Default.WorkingLanguage,
                           "Connection established with SELDALIX server");
                    break;
                case UserNetworkState.NoConnection:
                default:
                    toolStripDropDownFeedBackMail.Enabled = false;
                    tslblNetworkImage.Image = Properties.Resources.ConStat_Grey;
                   tslblNetworkImage.ToolTipText = "Disconnected";
                    break;
            }

            tslblNetworkImage.Enabled = true;

        }
        
        /// <summary>
        /// No network gives NoConnection at once; with a network, the result depends on the shared
        /// web-service health flag in Program.
        /// </summary>
        private UserNetworkState GetCurrentNetworkStatus() {
            bool bIsNetworkConnected = NetworkInterface.GetIsNetworkAvailable();

            if (bIsNetworkConnected) {
                if (Program.WebServiceHealthOk) {
                    return UserNetworkState.SELDALIXConnectionPassed;
                }
                else {

                    return UserNetworkState.SELDALIXConnectionFailed;
                }
            }
            else {
                return UserNetworkState.NoConnection;
            }
        }

        private void NetworkStatusCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            // The worker only waits, so its completion handler runs about two seconds after each
            // RunWorkerAsync.
            Thread.Sleep(2000);
        }
        #endregion
    }
}
