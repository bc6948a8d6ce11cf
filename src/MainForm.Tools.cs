/*
 * Extends MainForm with its tool actions. Some open windows for fluids, settings and
 * multi-calculation. Others add or remove named XML objects in a package file under the user's
 * Documents folder, switch the MDI children between a tabbed layout and a cascade layout, and run
 * the update checks through timers, a popup and a restart prompt. It also finds the installed
 * Excel version in the registry to open the exported table. The product and quote paths fill the
 * static filter fields on Calculation_Basket.ProductData before they open the product selector or
 * the product browser, so those dialogs read what these methods wrote.
 */
using System;
using System.Windows.Forms;
using Settings = SELDALIX.SSP.User_Interface;

namespace SELDALIX.SSP
{
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Each call creates and shows a new modeless FluidProperties window, so two calls give two
        /// windows.
        /// </summary>
        public void FluidProperties()
        {
            FluidProperties f = new FluidProperties();
            f.Show();
        }

        /// <summary>
        /// Saves the user settings when the main form closes, so values changed during the session
        /// are kept for the next start.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Save();
        }

        public void FluidEditor()
        {
            FluidEditor.FluidEditor FlEdt = new FluidEditor.FluidEditor();
            FlEdt.Show();
        }

        /// <summary>
        /// Merges the single root element of the xml fragment into the package file's SSP root. An
        /// object is a duplicate when it has the same element name and name attribute. On a clash
        /// the user picks Yes to replace the old node, No to save under a numbered name, or Cancel
        /// to leave the file unchanged. The file is written only after a node has been appended.
        /// </summary>
        private void AddXmlToMySSPPackage(string package, string xml)
        {
            System.Xml.XmlDocument xMain = new System.Xml.XmlDocument();
            // Resolves to the package's XML file inside SELDALIX\SSP\Calculations in the user's
            // Documents folder; FileMode.Open below throws if that file does not exist.
            string path = string.Format("{0}\\{1}.xml", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Calculations\\", package);
            // The stream is closed again before Save below writes to the same path;
            // FileShare.ReadWrite lets the read succeed while another handle has the file open.
            using (System.IO.FileStream logFileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
            using (System.IO.StreamReader logFile = new System.IO.StreamReader(logFileStream))
            {
                xMain.Load(logFile);
            }

            System.Xml.XmlDocument x = new System.Xml.XmlDocument();
            x.LoadXml(xml);

            // The name attribute is required on the fragment's root; the loop below may change
            // this local name, and it is written back onto the imported node.
            string name = x.ChildNodes[0].Attributes["name"].Value;
            // Becomes true after the user answers No once, so later clashes are renamed without
            // asking again.
            bool overWriteAttemped = false;
            System.Xml.XmlNode xNode = null;
            // Repeats until no node with the current name exists, or until Yes removes the clash;
            // each No or rename round checks the new name again.
            do
            {
                // Check if xml object already exist in Main
                xNode = xMain.SelectSingleNode(string.Format("/SSP/{0}[@name={1}]", x.ChildNodes[0].Name, XPathLiteral(name)));
                if (xNode != null)
                {
                    // User already attempted to overwrite, then don´t ask, just rename it
                    if (overWriteAttemped)
                    {
                        // The last underscore is the one added by the No branch, so the number
                        // after it can be incremented: "Pump_1" clashes and becomes "Pump_2", then
                        // "Pump_3", and so on.
                        int index = name.LastIndexOf('_');
                        name = string.Format("{0}_{1}", name.Substring(0, index), int.Parse(name.Substring(index + 1)) + 1);
                    }
                    else
                    {
                        // Ask if user wants to overwrite an existing
                        DialogResult eResult = MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.AlreadyWithTheSameTypeAndNameInTheDestinationFolder", Properties.Settings.Default.WorkingLanguage, "There is already an object with the same type and name in the destination folder.\r\nDo you want to overwrite it?"), "Overwrite object?", MessageBoxButtons.YesNoCancel);
                        // A clash is normally a direct child of the SSP root, because the XPath
                        // above only looks there.
                        switch (eResult)
                        {
                            case DialogResult.Yes: // Overwrite
                                {
                                    // The old node is removed and the loop ends; the replacement
                                    // is appended at the end of SSP rather than in the old
                                    // position.
                                    xMain.SelectSingleNode("SSP").RemoveChild(xNode);
                                    xNode = null;
                                }
                                break;
                            case DialogResult.No: // Save as
                                {
                                    // First rename: "Pump" becomes "Pump_1"; the next round checks
                                    // this name and, on a further clash, increments it without
                                    // asking.
                                    name = string.Format("{0}_1", name);
                                    overWriteAttemped = true;
                                }
                                break;
                            // Returns before anything is saved, so the package file keeps its
                            // earlier content.
                            case DialogResult.Cancel:// Do nothing
                                return;
                        }
                    }
                }
            }
            while (xNode != null);
            // ImportNode makes a deep copy owned by xMain, because a node from the fragment
            // document cannot be appended to another document directly.
            System.Xml.XmlNode xNewNode = xMain.ImportNode(x.ChildNodes[0], true);
            xNewNode.Attributes["name"].Value = name;
            xMain.SelectSingleNode("SSP").AppendChild(xNewNode);

            // Save Main
            xMain.Save(path);
        }

        /// <summary>
        /// Returns the value as an XPath string literal, quoted so that apostrophes and quotes are kept.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            // XPath 1.0 string literals cannot escape quotes. A value without apostrophes goes
            // into single quotes, and a value without double quotes goes into double quotes.
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // A value holding both kinds is split at each apostrophe and rejoined with concat.
            // O'Neil "x" becomes concat('O',"'",'Neil "x"').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Reads the package file from the same location as AddXmlToMySSPPackage and looks for an
        /// object with the fragment's element name and name attribute. It removes the first match
        /// from SSP and saves. When no match exists, the file is not written.
        /// </summary>
        private void RemoveXmlFromMySSPPackage(string package, string xml)
        {
            System.Xml.XmlDocument xMain = new System.Xml.XmlDocument();
            string path = string.Format("{0}\\{1}.xml", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Calculations\\", package);
            using (System.IO.FileStream logFileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
            using (System.IO.StreamReader logFile = new System.IO.StreamReader(logFileStream))
            {
                xMain.Load(logFile);
            }

            System.Xml.XmlDocument x = new System.Xml.XmlDocument();
            x.LoadXml(xml);

            System.Xml.XmlNode xNode = xMain.SelectSingleNode(string.Format("/SSP/{0}[@name={1}]", x.ChildNodes[0].Name, XPathLiteral(x.ChildNodes[0].Attributes["name"].Value)));
            if (xNode != null)
            {
                xMain.SelectSingleNode("SSP").RemoveChild(xNode);
                // Save Main
                xMain.Save(path);
            }
        }

        /// <summary>
        /// Shows the options dialog modally with this form as owner, so the main form waits until
        /// it is closed.
        /// </summary>
        public void SettingsArea()
        {
            Settings.OptionsMain pForm = new Settings.OptionsMain();
            pForm.ShowDialog(this);
        }

        /// <summary>
        /// Compares only the short type name, so a form type with the same name in another
        /// namespace also counts as open.
        /// </summary>
        public bool IsFormOpen(Type formType)
        {
            foreach (Form OpenForm in Application.OpenForms)
                if (OpenForm.GetType().Name == formType.Name)
                    return true;
            return false;
        }

        /// <summary>
        /// The quick starts are handed over before Show, so the modeless dialog has them when it
        /// first appears.
        /// </summary>
        public void MultiCalc()
        {
            Multicalc multidlg = new Multicalc();
            multidlg.AddQuickstarts(m_QuickStarts);
            multidlg.Show();

        }

        #region Explorer
        private void tsbExplorer_Click(object sender, EventArgs e)
        {

        }

        private void popupExplorer_OnFreeze(object sender, EventArgs e, bool Freeze)
        {

        }

        private void popupExplorer_OnPinning(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The pinned explorer reports new choices, and the quick start list is rebuilt from them.
        /// </summary>
        private void pinnedExplorer_OnNewChoices(object sender, EventArgs e)
        {
            UpdateQuickstarts();

        }

        private void pinnedExplorer_OnPinning(object sender, EventArgs e)
        {

        }

        private void thisExplorer_OnTabAdded(object sender, EventArgs e, TabPage NewPage, string CalcName)
        {

        }
        #endregion

        /// <summary>
        /// Unlike tsbNewTab_Click, this path first lets CloseFluidAutoIfOpened act on the event
        /// before the start tab is added.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            AddStartTab();
        }

        private void tsbNewTab_Click(object sender, EventArgs e)
        {
            AddStartTab();
        }

        /// <summary>
        /// Requires the active child's first control to be a CalculationBase, because the direct
        /// cast throws otherwise; false is the same flag ExportSelectedResult passes.
        /// </summary>
        private void tsbExport_Click(object sender, EventArgs e)
        {
            if (this.MdiChildren.Length > 0)
            {
                Form child = this.ActiveMdiChild;
                UserControls.CalculationBase ui = ((UserControls.CalculationBase)child.Controls[0]);
                ui.ExportChoosenResult(false);
            }
        }

        /// <summary>
        /// Each click builds a new UpdateCenter. Its status comes from m_UpdatesWaiting, and
        /// uc_DoUpdate is subscribed to it. The popup is kept in m_UpdatePopup so that uc_DoUpdate
        /// can close it later.
        /// </summary>
        private void statusLableCommunication_Click(object sender, EventArgs e)
        {
            UpdateCenter uc = new UpdateCenter();
            if (m_UpdatesWaiting)
            {
                uc.UpdateStatus = SSPUpdateStatus.UpdatesWaiting;
            }
            else
            {
                uc.UpdateStatus = SSPUpdateStatus.Ok;
            }

            uc.DoUpdate += new UpdateDelegate(uc_DoUpdate);
            m_UpdatePopup = new PopupControl.Popup(uc);
            // Anchors the popup at the status strip's right and top edges and opens it upward and
            // to the left.
            m_UpdatePopup.Show(statusStrip1, new System.Drawing.Point(statusStrip1.Right, statusStrip1.Top), ToolStripDropDownDirection.AboveLeft);
        }

        /// <summary>
        /// Runs when the update popup asks for the update. It stops the pending alert timer so the
        /// restart prompt cannot appear twice, then closes the popup. The restart form opens only
        /// when updates are waiting and no alert form is open yet.
        /// </summary>
        void uc_DoUpdate()
        {
            timerUpdateAlert.Stop();
            m_UpdatePopup.Close();
            if (m_UpdatesWaiting && m_UpdateAlert == null)
            {
                m_UpdateAlert = new UpdateRestartForm();
                m_UpdateAlert.FormClosed += new FormClosedEventHandler(m_UpdateAlert_FormClosed);
                m_UpdateAlert.Show(this);
            }
        }

        /// <summary>
        /// Timer path to the same restart prompt; the timer is stopped first, so each start gives
        /// at most one tick here.
        /// </summary>
        void timerUpdateAlert_Tick(object sender, EventArgs e)
        {
            timerUpdateAlert.Stop();
            // The m_UpdateAlert null check keeps a second restart form from opening while one is
            // already shown.
            if (m_UpdatesWaiting && m_UpdateAlert == null)
            {
                m_UpdateAlert = new UpdateRestartForm();
                m_UpdateAlert.FormClosed += new FormClosedEventHandler(m_UpdateAlert_FormClosed);
                m_UpdateAlert.Show(this);
            }
        }

        /// <summary>
        /// The timer is stopped on every tick, so a new check waits until the timer is started
        /// again elsewhere. The IsBusy check avoids starting the worker while a check is still
        /// running.
        /// </summary>
        void timerRegularUpdates_Tick(object sender, EventArgs e)
        {
            timerRegularUpdates.Stop();
            if (!Updater.IsBusy)
            {
                Updater.RunWorkerAsync();
            }
        }

        public bool IsTDI
        {
            get { return TDI; }
        }

        /// <summary>
        /// Switches the MDI children into tabbed mode inside a FormFreezer scope. Each child
        /// becomes borderless without a control box, is placed over the whole MDI client area and
        /// is docked to fill it. The tab strip is shown and the top DWM margin is set to 25. TDI
        /// and the child count are updated even when the flag is false.
        /// </summary>
        internal void TDI_Tabs_Click(bool tsmiTabsChecked)
        {
            using (new FormFreezer(this, true))
            {
                if (tsmiTabsChecked)
                {
                    mdiTabStrip1.Visible = true;
                    setDwmMargins(25, 0, 0, 0);
                    // With no active child, the per-child reshaping is skipped, but the mode flags
                    // below are still set.
                    if (ActiveMdiChild != null)
                    {
                        Form activeForm = this.ActiveMdiChild;

                        for (int n = 0; n < MdiChildren.Length; n++)
                        {
                            // Hides the content of every child except the active one before it is
                            // resized.
                            if (MdiChildren[n] != activeForm)
                            {
                                MdiChildren[n].Controls[0].Visible = false;
                            }
                            MdiChildren[n].DockChanged += new EventHandler(MainForm_DockChanged);
                            MdiChildren[n].StartPosition = FormStartPosition.Manual;
                            MdiChildren[n].FormBorderStyle = FormBorderStyle.None;
                            MdiChildren[n].ControlBox = false;
                            MdiChildren[n].Location = new System.Drawing.Point(mdiClient.ClientRectangle.X, mdiClient.ClientRectangle.Y);
                            MdiChildren[n].Size = new System.Drawing.Size(mdiClient.ClientRectangle.Width, mdiClient.ClientRectangle.Height);
                            MdiChildren[n].Dock = DockStyle.Fill;
                            if (MdiChildren[n] != activeForm)
                            {
                                // Activating each other child in turn applies the new layout to
                                // it; its content is hidden again so that only the active tab's
                                // controls show.
                                MdiChildren[n].Activate();
                                MdiChildren[n].Controls[0].Visible = false;
                            }
                        }
                        // The active form is shown and activated last, so it ends up in front
                        // after the loop has activated the others.
                        activeForm.Visible = true;
                        activeForm.Activate();
                    }
                }
                TDI = true;
                siNumberOfChildren = MdiChildren.Length;
            }
        }
        /// <summary>
        /// Raised when a child's Dock changes. It refreshes warnings and progress on the
        /// calculation in the selected tab, and does nothing when that tab has no child, no
        /// controls, or no CalculationBase first control.
        /// </summary>
        private void MainForm_DockChanged(object sender, EventArgs e)
        {
            Form activeTab = mdiTabStrip1.SelectedTab.GetMdiChild();
            if (activeTab != null)
                if (activeTab.Controls.Count > 0)
                {
                    UserControls.CalculationBase cBase = activeTab.Controls[0] as UserControls.CalculationBase;
                    if (cBase != null)
                        cBase.UpdateWarningsandProgress();
                }
        }

        /// <summary>
        /// Reverses the tabbed mode. The DWM margins are cleared and the tab strip is hidden. Every
        /// child is undocked and made sizable with a control box, and its content is shown.
        /// LayoutMdi then cascades the children, even when the flag is false or no child is active.
        /// </summary>
        internal void MDI_Cascade_Click(bool tsmiCascadeChecked)
        {
            using (new FormFreezer(this, true))
            {
                if (tsmiCascadeChecked)
                {
                    setDwmMargins(0, 0, 0, 0);
                    mdiTabStrip1.Visible = false;
                    if (ActiveMdiChild != null)
                    {
                        Form activeForm = this.ActiveMdiChild;
                        // The active child is set to Normal first, because a maximized child would
                        // not take part in the cascade.
                        ActiveMdiChild.WindowState = FormWindowState.Normal;

                        for (int n = 0; n < MdiChildren.Length; n++)
                        {
                            MdiChildren[n].DockChanged += new EventHandler(MainForm_DockChanged);
                            MdiChildren[n].Dock = DockStyle.None;
                            MdiChildren[n].StartPosition = FormStartPosition.WindowsDefaultLocation;
                            MdiChildren[n].FormBorderStyle = FormBorderStyle.Sizable;
                            MdiChildren[n].ControlBox = true;
                            MdiChildren[n].Controls[0].Visible = true;
                            // Activating each child applies the restored border and docking before
                            // the cascade.
                            MdiChildren[n].Activate();
                        }
                        // Reactivate to make sure all right tools are showing. used to give problem
                        activeForm.Visible = false;
                        activeForm.Visible = true;
                        activeForm.Activate();
                    }
                }
                LayoutMdi(MdiLayout.Cascade);
                TDI = false;
                siNumberOfChildren = MdiChildren.Length;
            }
        }

        private void MDI_TileHorizontally_Click(object sender, EventArgs e)
        {
        }

        private void MDI_TileVertically_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Manual check: unlike the timer tick, it sets m_ShowUpdateFeedback first, and it stops
        /// the regular timer so a timed check does not start on top of this one.
        /// </summary>
        public void CheckForUpdates()
        {
            m_ShowUpdateFeedback = true;
            timerRegularUpdates.Stop();
            if (!Updater.IsBusy)
            {
                Updater.RunWorkerAsync();
            }
        }

        private void tssbcOpen_ButtonClick(object sender, EventArgs e)
        {
        }

        private void tslBasketIndicator_Click(object sender, EventArgs e)
        {

        }

        private void allProducts_OnChangeInProducts(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Exports from the active MDI child's calculation. When there is no active child, or its
        /// first control is not a CalculationBase, nothing happens and no message is shown.
        /// AllResults is passed through unchanged.
        /// </summary>
        private void ExportSelectedResultToExcel(bool AllResults)
        {
            Form ActiveForm = ActiveMdiChild;
            if (ActiveForm != null)
            {
                UserControls.CalculationBase cBase = ActiveForm.Controls[0] as UserControls.CalculationBase;
                if (cBase != null)
                {
                    // Export to XL
                    cBase.ExportChoosenResult(AllResults);
                }
            }
        }

        /// <summary>
        /// A version of 0 means GetExcelVersion found no Excel registration, so the user is asked
        /// to install Excel. Below 11, EXCEL.EXE is started with the quoted export path as its
        /// argument. From 11 upward the file is opened through its shell association. In both
        /// branches a missing export file gives a message instead.
        /// </summary>
        public void StartExcelWithTableFile()
        {
            int version = GetExcelVersion();
            if (version == 0)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.InstallExcelInOrderToViewThisFile", Properties.Settings.Default.WorkingLanguage, "Please install Excel in order to view this file !"));
                return;
            }

            if (version < 11)
            {
                if (System.IO.File.Exists(Properties.Settings.Default.ExcelExport_Path))
                {
                    System.Diagnostics.Process.Start("EXCEL.EXE", string.Format("\"{0}\"", Properties.Settings.Default.ExcelExport_Path));
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.YouHaveNotExportedAnyResultsToTheTable", Properties.Settings.Default.WorkingLanguage, "You have not exported any results to the table!"));
                }
            }
            else
            {
                if (System.IO.File.Exists(Properties.Settings.Default.ExcelExport_Path))
                    System.Diagnostics.Process.Start(string.Format("\"{0}\"", Properties.Settings.Default.ExcelExport_Path));
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.YouHaveNotExportedAnyResultsToTheTable", Properties.Settings.Default.WorkingLanguage, "You have not exported any results to the table!"));
                }
            }
        }

        /// <summary>
        /// Reads the default value of HKEY_CLASSES_ROOT\Excel.Application\CurVer. It returns 0 when
        /// either key is missing or the text after the last dot is not a number, since TryParse
        /// leaves the output at 0.
        /// </summary>
        public static int GetExcelVersion()
        {
            int VersionNumber = 0;
            // Get the classes root from the registry.

            Microsoft.Win32.RegistryKey Excel = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Excel.Application");
            if (Excel != null)
            {
                //Open the CurVer key associated with excel, then read its default value to get the 
                //most recent version of excel installed on the machine
                Microsoft.Win32.RegistryKey ExcelCurVer = Excel.OpenSubKey("CurVer");
                if (ExcelCurVer != null)
                {
                    string Curver = (string)ExcelCurVer.GetValue(null);
                    //Its string value is something like Excel.Application.11, 
                    //so you parse the last character of the string by taking a substring of everything after the last occurence of .

                    int.TryParse(Curver.Substring(Curver.LastIndexOf('.') + 1), out VersionNumber);
                    // Registry keys are closed only on the paths where they were opened.
                    ExcelCurVer.Close();
                }
                Excel.Close();
            }
            return VersionNumber;
        }

        /// <summary>
        /// Exports only the chosen result of the active calculation.
        /// </summary>
        public void ExportSelectedResult()
        {
            ExportSelectedResultToExcel(false);
        }

        /// <summary>
        /// Same path as ExportSelectedResult, but passes true so all results are exported.
        /// </summary>
        public void ExportAllResults()
        {
            ExportSelectedResultToExcel(true);
        }


        private void tsbClosePinned_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes the filter and fluid drop-downs before the quote flow opens its dialogs.
        /// </summary>
        private void MainForm_CreateQuoteEvent(object sender, EventArgs e, CalculationResult res)
        {
            Utilities.Utils.CloseFilterDropDownIfOpened(sender, e);
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            this.CreateQuote(res);
        }

        /// <summary>
        /// A quote is possible only when the heat exchanger data has an Xpc and the exchanger alias
        /// does not contain PRELIMINARY in any letter case. Otherwise a message explains that no
        /// matching article numbers were found. UserData must be HeatExchangerData, or the cast
        /// throws.
        /// </summary>
        public void CreateQuote(CalculationResult crResult)
        {
            HeatExchangerData heData = (HeatExchangerData)crResult.UserData;
            if (heData.Xpc != null && !crResult.HeatExchanger.Alias.ToString().ToUpper().Contains("PRELIMINARY"))
            {
                AddProductArticleToBasket(crResult, true);
                return;
            }
            MessageBox.Show(FormTranslator.Translate
                ("SELDALIX.SSP.Message.QuotationCannotBeGenereatedAsNoMAtchingArticleNumbersFound",
                Properties.Settings.Default.WorkingLanguage, "Quotation can not be generated as no matching article numbers found."),
                "Quote", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Add product article to basket
        /// </summary>
        /// <param name="crResult">Calculation Result Param</param>
        /// <param name="Quote">Param if it is a quote</param>
        private void AddProductArticleToBasket(CalculationResult crResult, bool Quote)
        {
            // Any exception in this flow is caught and dropped, so a failed step ends the method
            // without a message.
            try
            {
                // The plate count comes from the Plates output value; Convert.ToInt32 rounds a
                // fractional value to the nearest integer.
                UserControls.Calculation_Basket.ProductData.ExNoOfPlates[0] = Convert.ToInt32(crResult.OutputValues["Plates"].Value);
                // The product's DisplayName decides whether the active calculation is read as an
                // ApplicationCalculation or as a plain Calculation when the input values are
                // copied.
                if (UserControls.Calculation_Basket.ProductData.DisplayName.Equals("District Energy Application"))
                {
                    UserControls.Calculation_Basket.ProductData.CalculationInputs = ((IApplicationInput)((UserControls.ApplicationCalculation)ActiveCalculation).CalculationData).InputValues;
                }
                else
                {
                    UserControls.Calculation_Basket.ProductData.CalculationInputs = ((ICalculationInput)((UserControls.Calculation)ActiveCalculation).CalculationData).InputValues;
                }
                newProdSel = new UserControls.ProductSelector.ProductSelect();
                HeatExchangerData heData = (HeatExchangerData)crResult.UserData;
                // Filters are set only when the Xpc holds a '*' separator. Otherwise ProductData
                // keeps whatever filter values an earlier call left in it.
                if (heData.Xpc != null && heData.Xpc.Contains("*"))
                {
                    string[] searchXPC = heData.Xpc.ToString().Split('*');
                    //for getting win values of search xpc for class
                    SetXPCToProductData(crResult, searchXPC);
                }
                newProdSel.LoadData(crResult);
                // The selector is shown only when LoadData found at least one product; zero
                // results give the no-match message instead.
                if (newProdSel.AvailableResults > 0)
                {
                    newProdSel.StartPosition = FormStartPosition.CenterScreen;
                    if (newProdSel.ShowDialog(this) == DialogResult.OK)
                    {
                        // Settings are saved only after the user confirms the selector with OK.
                        Properties.Settings.Default.Save();
                        if (Quote)
                        {
                            UserControls.Calculation_Basket newCalBasket = new UserControls.Calculation_Basket();
                            newCalBasket.SelectCalculatedResult();
                            // The selected row of the new basket gives the ProductIndex (its Tag's
                            // first element) of the product the quote starts from.
                            int index = Convert.ToInt32(((string[])newCalBasket.tvgvProducts.CurrentRow.Tag)[0]);
                            // Starts the quote through the same handler that the product browser's
                            // StartQuote event uses, passing null for sender and event arguments.
                            BrowseProducts_StartQuote(null, null, index);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate
                    ("SELDALIX.SSP.Message.QuotationCannotBeGenereatedAsNoMAtchingArticleNumbersFound",
                    Properties.Settings.Default.WorkingLanguage, "Quotation can not be generated as no matching article numbers found."),
                    "Quote", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Splits the Xpc parts into the static ProductData filters. With more than one part, parts
        /// 0, 1, 2, 4 and 5 become class, type, size, subtype and execution, so at least six parts
        /// are needed. "A*B*C*D*E*F" gives A, B, C, E and F. Part 3 is not read. Material,
        /// pressure, factory and warehouse come from the HeatExchangerData instead.
        /// </summary>
        private static void SetXPCToProductData(CalculationResult crResult, string[] searchXPC)
        {
            //attributes xpc
            if (searchXPC.Length > 1)
            {
                UserControls.Calculation_Basket.ProductData.SelClass = searchXPC[0];
                UserControls.Calculation_Basket.ProductData.SelType = searchXPC[1];
                UserControls.Calculation_Basket.ProductData.SelSize = searchXPC[2];
                UserControls.Calculation_Basket.ProductData.SelMaterial = crResult != null ? ((HeatExchangerData)crResult.UserData).XpcMaterial : null;
                UserControls.Calculation_Basket.ProductData.SelSubType = searchXPC[4];
                UserControls.Calculation_Basket.ProductData.SelExecution = searchXPC[5];
                UserControls.Calculation_Basket.ProductData.SelPressure = crResult != null ? ((HeatExchangerData)crResult.UserData).XpcPressure : null;
                UserControls.Calculation_Basket.ProductData.SelFactory = crResult != null ? ((HeatExchangerData)crResult.UserData).Factory : null;
                UserControls.Calculation_Basket.ProductData.SelWarehouse = crResult != null ? ((HeatExchangerData)crResult.UserData).Warehouse : "Unspecified";

                // A missing warehouse, or one equal to the Standard warehouse name, is stored as
                // "Unspecified".
                if (UserControls.Calculation_Basket.ProductData.SelWarehouse == null ||
                    UserControls.Calculation_Basket.ProductData.SelWarehouse == Filters.Warehouses.Standard.ToString())
                    UserControls.Calculation_Basket.ProductData.SelWarehouse = "Unspecified";
            }
            else
            {
                // A single part, meaning an Xpc without '*', leaves every filter at "All" and the
                // warehouse at "Unspecified".
                UserControls.Calculation_Basket.ProductData.SelClass = "All";
                UserControls.Calculation_Basket.ProductData.SelType = "All";
                UserControls.Calculation_Basket.ProductData.SelSize = "All";
                UserControls.Calculation_Basket.ProductData.SelMaterial = "All";
                UserControls.Calculation_Basket.ProductData.SelSubType = "All";
                UserControls.Calculation_Basket.ProductData.SelExecution = "All";
                UserControls.Calculation_Basket.ProductData.SelPressure = "All";
                UserControls.Calculation_Basket.ProductData.SelFactory = "All";
                UserControls.Calculation_Basket.ProductData.SelWarehouse = "Unspecified";
            }
        }

        /// <summary>
        /// Opens the quote dialog modally, only when at least one MDI child exists;
        /// newQuote_OnQuoteCreate receives the created quote.
        /// </summary>
        public void CreatQuoteFromProduct(string UniqueID, int RowInAllSDFData)
        {
            if (MdiChildren.Length > 0)
            {
                Dialogs.QuoteDialog newQuote = new Dialogs.QuoteDialog();
                newQuote.StartPosition = FormStartPosition.CenterParent;
                newQuote.OnQuoteCreate += new Dialogs.QuoteDialog.OnQuoteCreateHandler(newQuote_OnQuoteCreate);
                newQuote.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the other overload, but the dialog is given the added product element and its
        /// article numbers and denominations.
        /// </summary>
        public void CreatQuoteFromProduct(System.Xml.XmlElement CurrentlyAddedProduct, string[] strArticleNo, string[] strDenomination, string[] strArticleNo2S, string[] strDenomination2S)
        {
            if (MdiChildren.Length > 0)
            {
                Dialogs.QuoteDialog newQuote = new Dialogs.QuoteDialog(CurrentlyAddedProduct, strArticleNo, strDenomination, strArticleNo2S, strDenomination2S);
                newQuote.StartPosition = FormStartPosition.CenterParent;
                newQuote.OnQuoteCreate += new Dialogs.QuoteDialog.OnQuoteCreateHandler(newQuote_OnQuoteCreate);
                newQuote.ShowDialog(this);
            }
        }

        /// <summary>
        /// Checks in turn that the alias is not PRELIMINARY, the Xpc is present, the plate count is
        /// within MaxPlates and the Xpc is not empty. Only then does it set the filters, store the
        /// result for the selector and show it. Each failed check shows one message and returns.
        /// </summary>
        internal void LoadProductSelector(CalculationResult crResult, bool Quote)
        {
            HeatExchangerData heData = (HeatExchangerData)crResult.UserData;
            if (!crResult.HeatExchanger.Alias.ToString().ToUpper().Contains("PRELIMINARY"))
            {

                if (heData.Xpc != null)
                {
                    UserControls.Calculation_Basket.ProductData.ExNoOfPlates[0] = Convert.ToInt32(crResult.OutputValues["Plates"].Value);
                    // A plate count above the exchanger's limit is refused; 120 plates against
                    // MaxPlates 100 shows the maximum message ending in 100.
                    if (UserControls.Calculation_Basket.ProductData.ExNoOfPlates[0] <= crResult.HeatExchanger.MaxPlates)
                    {
                        UserControls.ProductSelector.ProductSelect newProductSel = new UserControls.ProductSelector.ProductSelect();
                        string[] searchXPC = null;
                        if (!heData.Xpc.ToString().Equals(string.Empty))
                        {
                            searchXPC = heData.Xpc.ToString().Split('*');
                        }
                        else
                        { //add a message box that no matching article numbers
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.NoMatchingArticleNumbersFound", Properties.Settings.Default.WorkingLanguage,
                                "No matching article numbers found."), "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        //for getting win values of search xpc for class
                        SetXPCToProductData(crResult, searchXPC);
                        // Stores the result in the shared ProductData so other parts can reach the
                        // result the selector was opened for.
                        UserControls.Calculation_Basket.ProductData.ProdSelCalcResult = crResult;
                        newProductSel.LoadData(crResult);
                        if (newProductSel.AvailableResults > 0)
                        {
                            newProductSel.StartPosition = FormStartPosition.CenterScreen;
                            // Settings are saved only on OK and only while Multicalc reports no
                            // background work.
                            if (newProductSel.ShowDialog(this) == DialogResult.OK && !Multicalc.IsBkgrndBusy)
                            {
                                Properties.Settings.Default.Save();
                            }
                        }
                        else
                        { //add a message box that no matching article numbers
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.NoMatchingArticleNumbersFound", Properties.Settings.Default.WorkingLanguage,
                                "No matching article numbers found."), "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.AllowedMaximumNumberOfPlatesForThisBPHE", Properties.Settings.Default.WorkingLanguage,
                            "Allowed maximum number of plates for this BPHE is") + " " + crResult.HeatExchanger.MaxPlates, "Product selection");
                        return;
                    }
                }
                else
                {
                    //add a message box that no matching article numbers
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.NoMatchingArticleNumbersFound", Properties.Settings.Default.WorkingLanguage,
                        "No matching article numbers found."), "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                //add a message box that no matching article numbers
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.NoMatchingArticleNumbersFound", Properties.Settings.Default.WorkingLanguage,
                    "No matching article numbers found."), "Product Selector", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        /// <summary>
        /// Dispatches on the runtime type name. An ApplicationResult goes to the system overload.
        /// Any other result is treated as a CalculationResult, and the sender's type name decides
        /// which calculation class supplies the calculation name.
        /// </summary>
        private void MainForm_AddToBasketEvent(object sender, EventArgs e, object res)
        {
            switch (res.GetType().Name)
            {
                case "ApplicationResult":
                    AddToBasket((ApplicationResult)res);
                    break;
                default:
                    if (sender.GetType().Name.Equals("ApplicationCalculation"))
                        AddToBasket(this, (CalculationResult)res, ((UserControls.ApplicationCalculation)sender).CalculationData.Name);
                    else
                        AddToBasket(this, (CalculationResult)res, ((UserControls.Calculation)sender).CalculationData.Name);
                    break;
            }
        }

        /// <summary>
        /// Adds a system result to the product basket and then opens the product browser modally. A
        /// first product whose description contains /2S blocks the flow with a message. With an
        /// empty product list, nothing is exported, but the browser still opens.
        /// </summary>
        internal void AddToBasket(ApplicationResult result)
        {
            Utilities.ProductBasket.ProductExport productExport = Utilities.ProductBasket.ProductExport.GetInstance();
            // Products["0"] is read only when the product list is not empty.
            if (UserControls.Calculation_Basket.SystemData.Products.Count == 0 || !UserControls.Calculation_Basket.SystemData.Products["0"].Description.Contains("/2S"))
            {
                // Export reads the products keyed "0" and "1", so both must exist whenever the
                // list is not empty.
                if (UserControls.Calculation_Basket.SystemData.Products.Count > 0)
                {
                    // Builds the dimension list from the first component result and the basic
                    // article number before the export uses it.
                    Utilities.Utils.CreateMaxMinDimensionList(result.ComponentCalculationResults[0], UserControls.Calculation_Basket.ProductData.ExBasicArtNo);
                    productExport.ExportToProductBasket(this, result, new QuoteExtraData[]
                    {
                        UserControls.Calculation_Basket.SystemData.Products["0"].ExtraDataForQuote,
                        UserControls.Calculation_Basket.SystemData.Products["1"].ExtraDataForQuote
                    });
                }
                // A new browser is created for each add; StartQuote is wired to the same handler
                // that AddProductArticleToBasket calls directly.
                SELDALIX.SSP.Dialogs.Products BrowseProductsDialog = new SELDALIX.SSP.Dialogs.Products();
                BrowseProductsDialog.StartQuote += new Dialogs.Products.StartQuoteHandler(BrowseProducts_StartQuote);
                BrowseProductsDialog.Email = this.License.Email;
                BrowseProductsDialog.SelectQuotedResult();
                BrowseProductsDialog.StartPosition = FormStartPosition.CenterParent;
                BrowseProductsDialog.ShowDialog();
            }
            else
            {
                MessageBox.Show("Two Stage product cannot be added to the Product Browser as it contains a two stage model on the radiator side.\nPlease change the radiator BPHE and try again!", "Product Browser", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Exports a single calculation result using the quote extra data of the calculation in the
        /// selected tab. It then opens the product browser modally with the quoted result selected.
        /// The selected tab's child must have a CalculationBase as its first control, or the cast
        /// throws.
        /// </summary>
        internal void AddToBasket(object sender, CalculationResult result, string calcName)
        {
            Utilities.ProductBasket.ProductExport productExport = Utilities.ProductBasket.ProductExport.GetInstance();
            productExport.ExportToProductBasket(sender, result, ((UserControls.CalculationBase)mdiTabStrip1.SelectedTab.GetMdiChild().Controls[0]).ExtraDataQuote, calcName);
            SELDALIX.SSP.Dialogs.Products BrowseProductsDialog = new SELDALIX.SSP.Dialogs.Products();
            BrowseProductsDialog.StartQuote += new Dialogs.Products.StartQuoteHandler(BrowseProducts_StartQuote);
            BrowseProductsDialog.Email = this.License.Email;
            BrowseProductsDialog.SelectQuotedResult();
            BrowseProductsDialog.StartPosition = FormStartPosition.CenterParent;
            BrowseProductsDialog.ShowDialog();
        }
    }
}
