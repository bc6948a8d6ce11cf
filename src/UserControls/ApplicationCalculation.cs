/*
 * Hosts one application calculation as a tab: an input panel on the left, a result grid on the top
 * right, and a warning strip over three browser tabs holding technical, dimensional and extra HTML
 * pages. The input panel's OnResult binds the grid to the calculation or clears it, and
 * OnInputUnitChange rebuilds the grid and the pages in the new units. Selecting a product row or a
 * system row in the grid fills Calculation_Basket, lists warnings, and regenerates the pages
 * through m_HTMLContent into the techData, dimData and extraData fields shared with
 * CalculationBase. Printout, Excel export and unit change all work from the row currently selected
 * in the grid.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web.UI;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Utilities;
using Resource = SELDALIX.SSP.Properties.Resources;
using Settings = SELDALIX.SSP.Properties.Settings;
using SELDALIX.SSP.DataGridViewInput;
using SELDALIX.SSP.UserControls.FlatTabControl;

namespace SELDALIX.SSP.UserControls
{
    internal class ApplicationCalculation : CalculationBase
    {
        #region " field "

        /// <summary>
        /// Backing field for CalculationData; it must be set before InitializeComponent, which
        /// passes it to the result control's constructor.
        /// </summary>
        internal IApplication m_Calculation;

        #endregion

        #region " Constructor/Destructor "

        /// <summary>
        /// Passed to HTMLContent and the result control in the constructor, and to every Excel
        /// export call.
        /// </summary>
        public ApplicationHelpMethods m_ApplicationHelper = new ApplicationHelpMethods();

        public ApplicationCalculation(IApplication calculation, License Lic, CALCULATIONINTERFACETYPE type)
            : base(Lic, type)
        {
            // Assigned ahead of InitializeComponent so the ApplicationCalculation_Result built
            // there receives this calculation rather than null.
            m_Calculation = calculation;
            InitializeComponent();
          
            // Going through the setter loads the printouts, binds the input panel and subscribes
            // to its OnResult event.
            CalculationData = calculation;
             
            m_HTMLContent = new HTMLContent(DimValues, PrintOut, m_ApplicationHelper);
            calculation_Input_21.OnInputUnitChange += new ApplicationCalculation_Input.OnInputUnitChangeHandler(calculation_Input_21_OnInputUnitChange);

            // Fills m_FilterList before the filter dropdown is constructed with this control.
            CreateFilters();
            m_filterDropDown = new FilterDropDownControl(this);
            m_filterDropDown.SetupUI();
            calculation_Result1.ApplicationHelper = this.m_ApplicationHelper;
            
            // Only the Technical Data tab shows at start; SetDataForWebContent adds the other two
            // once it has non-empty pages for them.
            flatTabControl1.TabPages.Remove(tabPage2);
            flatTabControl1.TabPages.Remove(tabPage3);
        }

        #endregion

        #region " properties "

        public IApplication CalculationData
        {
            get { return m_Calculation; }
            set
            {
                // A null value is ignored, so m_Calculation keeps its previous calculation.
                if (value != null)
                {
                    m_Calculation = value;
                    // The full runtime type name of the calculation selects which printouts are
                    // loaded.
                    string s = m_Calculation.GetType().ToString();                    
                    LoadPrintouts(s);
                    calculation_Input_21.Calculation = value;
                    // The input area is sized to the input panel's minimum height plus a 100 pixel
                    // margin.
                    pInputs.Height = calculation_Input_21.MinSize.Height + 100;
                    calculation_Input_21.OnResult += new ApplicationCalculation_Input.OnResultEventHandler(calculation_Input_21_OnResult);
                }
            }
        }

        public ApplicationHelpMethods ApplicationHelper
        {
            get { return m_ApplicationHelper; }
            set { m_ApplicationHelper = value; }

        }

        #endregion

        #region " Public methods "

        public void CopyInputData(IApplication calculation)
        {
            m_Calculation.CopyInputData(calculation);
        }

        #endregion

        #region " private "

        /// <summary>
        /// Shows or hides the Dimensional and Totals tabs from their page text and the user's
        /// display settings; an empty string hides its tab, while an empty tech page leaves the
        /// first tab's current content in place.
        /// </summary>
        private void SetDataForWebContent(string techData, string dimData, string extraData)
        {
            if (!string.IsNullOrEmpty(techData))
            {
                SetTechData(techData);                
            }
            if (!string.IsNullOrEmpty(dimData) && (bool)Settings.Default["DisplayResult_Dimensional"])
            {
                // Removing and then re-adding moves the tab to the end; doing the same for
                // tabPage3 next keeps the order Technical, Dimensional, Totals. For example, with
                // Technical and Totals showing, dimensional data gives Technical, Totals,
                // Dimensional, and re-adding Totals then gives Technical, Dimensional, Totals.
                RemoveDimTab(flatTabControl1, tabPage2);
                SetTabPageVisibility(flatTabControl1, tabPage2, true);
                SetDimhData(dimData);
            }
            else
                SetTabPageVisibility(flatTabControl1, tabPage2, false);
            
            if (!string.IsNullOrEmpty(extraData) && (bool)Settings.Default["DisplayResult_Totals"])
            {
                RemoveTotalTab(flatTabControl1, tabPage3);
                SetTabPageVisibility(flatTabControl1, tabPage3, true);
                SetExtraData(extraData);
            }
            else
                SetTabPageVisibility(flatTabControl1, tabPage3, false);
        }        
        private void RemoveTotalTab(FlatTabControl.FlatTabControl flatTabControl1, TabPage tabPage3)
        {            
            if (flatTabControl1.TabPages.Contains(tabPage3))
            {
                flatTabControl1.TabPages.Remove(tabPage3);
            }
        }        
        private void RemoveDimTab(FlatTabControl.FlatTabControl flatTabControl1, TabPage tabPage2)
        {           
            if (flatTabControl1.TabPages.Contains(tabPage2))
            {
                flatTabControl1.TabPages.Remove(tabPage2);
            }

        }
        /// <summary>
        /// Add and Remove are guarded by Contains, so calling this twice with the same flag leaves
        /// the collection unchanged.
        /// </summary>
        private void SetTabPageVisibility(TabControl tabControl, TabPage tabPage, bool IsVisible) 
        {
            if (IsVisible)
            {
                if (!tabControl.TabPages.Contains(tabPage))
                {
                    tabControl.TabPages.Add(tabPage);
                }
            }
            else
            {
                if (tabControl.TabPages.Contains(tabPage))
                {
                    tabControl.TabPages.Remove(tabPage);
                }
            }
            
        }
        private void SetTechData(string page)
        {
            // A browser that has never loaded a page has no Document, so it is pointed at a blank
            // page first.
            if (!wbTechdata.IsDisposed && wbTechdata.Document == null)
            {
                wbTechdata.Navigate("about:blank");
            }
            // This is checked again rather than using else, so the page is written in the same
            // call once a Document exists; when it is still null, nothing is written on this call.
            if (!wbTechdata.IsDisposed && wbTechdata.Document != null)
            {
                wbTechdata.Document.OpenNew(true);
                wbTechdata.DocumentText = page;
            }
        }
        private void SetDimhData(string page)
        {
            if (!wbDimdata.IsDisposed && wbDimdata.Document == null)
            {
                wbDimdata.Navigate("about:blank");
            }
            if (!wbDimdata.IsDisposed && wbDimdata.Document != null)
            {
                wbDimdata.Document.OpenNew(true);
                wbDimdata.DocumentText = page;
            }
        }
        private void SetExtraData(string page)
        {
            if (!wbExtradata.IsDisposed && wbExtradata.Document == null)
            {
                wbExtradata.Navigate("about:blank");
            }
            if (!wbExtradata.IsDisposed && wbExtradata.Document != null)
            {
                wbExtradata.Document.OpenNew(true);
                wbExtradata.DocumentText = page;
            }
        }
        /// <summary>
        /// Resets the HTML content and blanks all three browsers without changing which tabs are
        /// shown.
        /// </summary>
        private void ClearHTMLData()
        {
            m_HTMLContent.ClearContentInWebBrowser();
            wbTechdata.Navigate("about:blank");
            wbDimdata.Navigate("about:blank");
            wbExtradata.Navigate("about:blank");
             
        }

        #endregion

        public override void TabClosing()
        {
            base.TabClosing();  
          
            CalculationData = null;
        }
        public override void CreatePrintout(bool totalFooter)
        {
            // Both checks must pass; ReloadSelectedRow runs only when results exist, and
            // SelectedRowData is read only after it returns true.
            if (calculation_Result1.HasResults() && calculation_Result1.ReloadSelectedRow())
            {
                PrintWML.CreatePrintout(totalFooter, m_Calculation, (CalculationBase)this, calculation_Result1.SelectedRowData.Value);
            }
        }
        public override void CreatePrintout(bool totalFooter, string PrintType)
        {
            // This overload also requires the application result to be a recommended calculation;
            // otherwise it shows a message instead of printing.
            if (calculation_Result1.HasResults() && calculation_Result1.ReloadSelectedRow())
            {
                bool isRecommendedCalculation = calculation_Result1.appResult.isRecommendedCalculation;
                if (isRecommendedCalculation)
                    PrintWML.CreatePrintout(totalFooter, PrintType, m_Calculation, (CalculationBase)this, calculation_Result1.SelectedRowData.Value);
                else
                    MessageBox.Show("Printout can not be generated as it is not recommended to design according to weighted load condition.", "Printout", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        public override void UpdateWarningsandProgress()
        {
            calculation_Result1.UpdateWarningsAndProgressbar();
        }
        /// <summary>
        /// Exports the selected results as Excel XML to strFileName, writing into the existing
        /// workbook when the file already exists. Any exception inside the try shows the no-result
        /// message and returns before settings are saved or the file is written.
        /// </summary>
        public override void SaveExcelFile(string strFileName, bool AllResults)
        {
            try
            {
                if (File.Exists(strFileName))
                {
                    // A false return here means the file could not be read, and the export stops
                    // before anything is changed.
                    bool CanUseFile = IsFileUsedbyAnotherProcess(strFileName);
                    if (!CanUseFile)
                    {
                        MessageBox.Show("Unable to export to excel as the file is used by another process.\nPlease close the file and try again !", "Spreadsheet",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The existing XML is loaded so the export writes into the current workbook,
                    // and the whole file is rewritten at the end.
                    string existingxmlontents = File.ReadAllText(strFileName);
                    m_ExcelXml = new ExcelXml(existingxmlontents);

                }
                else
                {
                    m_ExcelXml = new ExcelXml();
                }
                // The chosen path is stored before the export; Settings.Default.Save further down
                // persists the settings.
                SettingsTools.ExcelPathFull = strFileName;

                //xml manupulations              
                if (m_ExcelXmlMethods == null)
                {
                    m_ExcelXmlMethods = new ExcelXmlMethods();
                }

                // The columns written are those saved in the settings for this calculation's
                // runtime type name.
                m_ExcelXmlMethods.ColumnsToExport = SettingsTools.GetExcelColumnsFromSettings(m_Calculation.GetType().Name);
                object SelectedResult = GetSelectedResult();
                ApplicationResult appResult = null;
                // The calculation name picks the export path; only the District Energy case has a
                // separate single-row export.
                switch (m_Calculation.Name)
                {

                    case "District Energy Application":
                        if (SelectedResult is ApplicationResult)
                        {
                            appResult = SelectedResult as ApplicationResult;
                        }
                        else
                        {
                            // For District Energy with a non-system row and AllResults false, the
                            // DE export writes the row directly and appResult stays null, so the
                            // general export and the export marking below are skipped.
                            if (AllResults)
                                appResult = calculation_Result1.GetSelectedRowsParent();
                            else
                            {
                                m_ExcelXmlMethods.ExportOutputToExcelXmlForDE(m_Calculation, ref m_ExcelXml, SelectedResult, AllResults, m_ApplicationHelper);
                            }
                        }
                        break;
                    default:
                        if (SelectedResult is ApplicationResult)
                        {
                            appResult = SelectedResult as ApplicationResult;
                        }
                        else
                        {
                            // A component row selects its parent system result, so the whole
                            // system is exported.
                            appResult = calculation_Result1.GetSelectedRowsParent();
                        }
                        break;
                }
                // There is no results to export
                //Note : apprestult.Count==0 is not checked
                if(appResult != null)
                {
                    m_ExcelXmlMethods.ExportOutputToExcelXml(m_Calculation, ref m_ExcelXml, appResult, AllResults, m_ApplicationHelper);

                    //find the selected rows in the grid while writing the xml

                    calculation_Result1.SetExportMarking(AllResults);
                }
               
             }
                catch
                {
                    MessageBox.Show("No result has been choosen !", "Spreadsheet");
                    return;
                }

                // Settings are saved whether or not a result was exported, and the XML is written
                // back to the file.
                Settings.Default.Save();
                if (m_ExcelXml != null)
                {
                    File.WriteAllText(strFileName, m_ExcelXml.Xml);
                }
                

        }
        /// <summary>
        /// Returns true when the whole file can be read and false when the read throws an
        /// IOException; any other exception propagates to the caller.
        /// </summary>
        public bool IsFileUsedbyAnotherProcess(string fileName)
        {
            try
            {
                string existingxmlontents = File.ReadAllText(fileName);

            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        

        
        public override void ExportColumnSettings(List<KeyValuePair<string, CalculationOutputInfo>> permittedCalculations)
        {
            // Opens the column chooser for Excel export, preselecting the current calculation's
            // name when one is set.
            ColumnsSelection oCS = new ColumnsSelection(License, "ExcelColumns", permittedCalculations);

            if (m_Calculation != null)
                oCS.SelectedCalculationType = CalculationData.Name;

            oCS.ShowDialog();
        }
        public override bool CalculationInterfaceIsNull()
        {
            return (m_Calculation == null);
        }
        public override bool HasResults()
        {
            return (calculation_Result1.HasResults());
        }
        /// <summary>
        /// Puts the control back to its uncalculated state: result count zero, empty grid, blank
        /// browsers, hidden warnings and tool buttons off.
        /// </summary>
        public override void ClearResults()
        {
            mResultCount = 0;
            calculation_Result1.ClearResultTable();
            ClearHTMLData();            
            pWarnings.Visible = false;
            m_CalculationCalculated = false;
            SetToolButtonState(false);
        }
        public override void Calculate()
        {
            this.calculation_Input_21.Calculate();
        }
        /// <summary>
        /// Returns the selected row's data, which is either an ApplicationResult for a system row
        /// or a CalculationResult for a component row.
        /// </summary>
        protected override object GetSelectedResult()
        {

            return calculation_Result1.SelectedRowData.Value;
        }
        protected override void ChangeUnit()
        {
            // Converts every output value of each system result and of each of its component
            // results, so the grid and pages show the new unit.
            foreach (ApplicationResult appRes in (m_Calculation as IApplicationOutput).Results)
            {

                foreach (SSPValue sspValue in appRes.OutputValues)
                {
                    Utils.SetUnitTo(sspValue);
                }

                foreach (CalculationResult calcRes in appRes.ComponentCalculationResults)
                {
                    foreach (SSPValue sspValue in calcRes.OutputValues)
                    {                    
                        Utils.SetUnitTo(sspValue);
                    }
                }
            }

            // Pages are rebuilt only when tech data was generated before; a component selection
            // rebuilds all three pages, while a system selection rebuilds only the tech page and
            // passes empty strings, which hides the Dimensional and Totals tabs.
            if (m_HTMLContent.GetListTechDataCount() != 0)
            {
                if (GetSelectedResult() is CalculationResult)
                {
                    m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
                    this.SetDataForWebContent(techData, dimData, extraData);
                }
                else if (GetSelectedResult() is ApplicationResult)
                {
                    m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData);
                    this.SetDataForWebContent(techData, string.Empty, string.Empty);                    
                }
            }
        }
        /// <summary>
        /// The quote extra data is copied into the basket only after the tabs are refilled.
        /// </summary>
        protected override void ChangePrintoutLanguage()
        {  
            FillTabWithData();
            Calculation_Basket.ProductData.ExtraDataForQuote = m_HTMLContent.ExtraDataQuote;
            
        }
        public override FilterCollection GetCalculationInterfaceFilters()
        {
            return m_Calculation.Filters;
        }
        public override bool GetCalculationInterfaceICFilter()
        {
            return false;
        }
        /// <summary>
        /// Built once: runs only while m_FilterList is empty. It scans every type in the executing
        /// assembly for an interface named IFilter with a FilterDescriptionAttribute whose name is
        /// not "Factory". An instance already held in the calculation's Filters is reused;
        /// otherwise a new one is created with the parameterless constructor.
        /// </summary>
        private void CreateFilters()
        {
            if (m_FilterList.Count == 0)
            {
                Assembly asm = Assembly.GetExecutingAssembly();
                Type[] ts = asm.GetTypes();

                for (int i = 0; i < ts.Length; i++)
                {
                    if (ImplementsInterface(ts[i], "IFilter"))
                    {
                        object[] atts = ts[i].GetCustomAttributes(typeof(FilterDescriptionAttribute), false);

                        if (atts.Length > 0 && ((FilterDescriptionAttribute)atts[0]).Name != "Factory")
                        {
                            IFilter filter = GetFilterFromCollection(ts[i].FullName);
                            if (filter == null)
                                filter = (IFilter)Activator.CreateInstance(Type.GetType(ts[i].FullName)); ;

                            if (filter != null)
                                m_FilterList.Add(filter, ((FilterDescriptionAttribute)atts[0]).Name);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Linear search comparing each filter's full type name; returns null when none matches.
        /// </summary>
        private IFilter GetFilterFromCollection(string typeName)
        {
            for (int i = 0; i < m_Calculation.Filters.Count; i++)
            {
                if (m_Calculation.Filters[i].GetType().ToString() == typeName)
                    return m_Calculation.Filters[i];
            }
            return null;
        }
        /// <summary>
        /// Matches by the interface's simple name only, so an interface named IFilter from any
        /// namespace counts.
        /// </summary>
        private bool ImplementsInterface(Type type, string interf)
        {
            Type[] allinterfs = type.GetInterfaces();

            foreach (Type t in allinterfs)
            {
                if (t.Name == interf)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs only when the calculation has a Results collection. With results the grid is
        /// rebuilt in the new unit; with an empty collection only the column header units change.
        /// Pages are then regenerated the same way ChangeUnit does it, and the result window is
        /// recalculated last.
        /// </summary>
        private void calculation_Input_21_OnInputUnitChange(object sender, EventArgs e, SSPValue ChangedValue)
        {
            if (m_Calculation.Results != null)
            {
                if (m_Calculation.Results.Count != 0)
                { 
                    calculation_Result1.CreateResult();
                }
                else
                {
                    calculation_Result1.UpdateResultGVHeaderTextUnit(ChangedValue);
                }
                
                if (this.m_HTMLContent.GetListTechDataCount() != 0)
                {
                    if (GetSelectedResult() is CalculationResult)
                    {
                        m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
                        this.SetDataForWebContent(techData, dimData, extraData);
                    }
                    else if (GetSelectedResult() is ApplicationResult)
                    {
                        m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData);
                        this.SetDataForWebContent(techData, string.Empty, string.Empty);
                    }

                }
                 calculation_Result1.RecalculateResultWindow();

            }

        }        
        /// <summary>
        /// ClearResult true means the inputs invalidated the results. Otherwise the grid is bound
        /// to the calculation, and the calculated flag follows whether any results exist. This
        /// handler keeps a single subscription to OnProductSelect and OnSystemSelect.
        /// </summary>
        private void calculation_Input_21_OnResult(object sender, EventArgs e, bool ClearResult)
        {
            calculation_Result1.OnProductSelect -= new ApplicationCalculation_Result.OnProductSelectHandler(this.calculation_Result1_OnProductSelect);
            calculation_Result1.OnProductSelect += new ApplicationCalculation_Result.OnProductSelectHandler(this.calculation_Result1_OnProductSelect);
            calculation_Result1.OnSystemSelect -= new ApplicationCalculation_Result.OnSystemSelectHandler(this.calculation_Result1_OnSystemSelect);
            calculation_Result1.OnSystemSelect += new ApplicationCalculation_Result.OnSystemSelectHandler(this.calculation_Result1_OnSystemSelect);
            
            if (ClearResult == false)
            {
                calculation_Result1.License = License;
                calculation_Result1.Calculation = m_Calculation;
                // The result count and the calculated flag follow the calculation's results; zero
                // results leave the flag false.
                mResultCount = m_Calculation.Results.Count;
                if (m_Calculation.Results.Count > 0)
                {
                    m_CalculationCalculated = true;
                }
                else
                {
                    m_CalculationCalculated = false;
                }
            }
            else
            {
                ClearResults();
            }
        }                
        /// <summary>
        /// Handles a component row selection: it fills the basket's product data, sets the tool
        /// buttons, lists warnings and rebuilds all three pages, then stores a deep copy of the
        /// finished product data as the backup.
        /// </summary>
        private void calculation_Result1_OnProductSelect(object sender, EventArgs e, CalculationResult thisresult)
        {            
            Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
            Calculation_Basket.ProductData.ProdSelCalcResult = thisresult;

            HeatExchangerData heatExchangerData = (HeatExchangerData)Calculation_Basket.ProductData.ProdSelCalcResult.UserData;
            string ppdDataFormat;

            // With no Xpc, the code is built from seven fields joined by '*', with nulls as empty.
            // For example, class "A" and the rest null give "A******". Since that string always
            // contains six '*', the tool buttons are disabled only when Xpc is set to an empty
            // string.
            if (heatExchangerData.Xpc == null)
            {
                ppdDataFormat = String.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}",
                       (((HeatExchangerData)thisresult.UserData).XpcClass != null) ? ((HeatExchangerData)thisresult.UserData).XpcClass : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcType != null) ? ((HeatExchangerData)thisresult.UserData).XpcType : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcSize != null) ? ((HeatExchangerData)thisresult.UserData).XpcSize : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcMaterial != null) ? ((HeatExchangerData)thisresult.UserData).XpcMaterial : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcSubtype != null) ? ((HeatExchangerData)thisresult.UserData).XpcSubtype : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcExecution != null) ? ((HeatExchangerData)thisresult.UserData).XpcExecution : string.Empty,
                       (((HeatExchangerData)thisresult.UserData).XpcPressure != null) ? ((HeatExchangerData)thisresult.UserData).XpcPressure : string.Empty);

                Calculation_Basket.ProductData.ExXPC = ppdDataFormat;
            }
            else
            {
                Calculation_Basket.ProductData.ExXPC = heatExchangerData.Xpc;
            }

            if (string.IsNullOrEmpty(Calculation_Basket.ProductData.ExXPC))
            {
                SetToolButtonState(false);
            }
            else
            {
                SetToolButtonState(true);
            }

            // The quantity is the ParallelUnits output value, or 1 when that value is null.
            if (thisresult.OutputValues["ParallelUnits"].Value != null)
            {
                Calculation_Basket.ProductData.ExQuantity = Convert.ToInt16(thisresult.OutputValues["ParallelUnits"].Value);
            }
            else
            {
                Calculation_Basket.ProductData.ExQuantity = 1;
            }
            bool portswitched = false;
            // Port switching is checked only for exchangers that are not two-stage.
            if (!Utils.IsTwoStage(thisresult.HeatExchanger))
                if (Utils.IsPortswitched(thisresult))
                    portswitched = true;

            dgvWarnings.Rows.Clear();
                // The panel shows only for warnings or a restricted exchanger; a port switch alone
                // adds no row and leaves the panel hidden.
                if (thisresult.Warnings.Count != 0 || thisresult.RestrictedHeatExchanger == true)
                { 
                    pWarnings.Visible = true;
                    
                    if (thisresult.Warnings.Count !=0)
                        {
                        // Both branches add the same rows: the warning icon for Warning types and
                        // the info icon for all other types.
                        if (thisresult.Warnings.Count > 1)
                         {
                            foreach (global::SSP.CBEEngine.GENERAL.Warning w in thisresult.Warnings)
                            {
                                if (w.WarningType == global::SSP.CBEEngine.GENERAL.CoreWarningType.Warning)
                                    dgvWarnings.Rows.Add(new object[] { Resource.mini_warning, w.WarningMessage });
                                else
                                    dgvWarnings.Rows.Add(new object[] { Resource.mini_info, w.WarningMessage });

                            }

                        }
                        else
                        {
                            if (thisresult.Warnings[0].WarningType == global::SSP.CBEEngine.GENERAL.CoreWarningType.Warning)
                                dgvWarnings.Rows.Add(new object[] { Resource.mini_warning, thisresult.Warnings[0].WarningMessage });
                            else
                                dgvWarnings.Rows.Add(new object[] { Resource.mini_info, thisresult.Warnings[0].WarningMessage });

                        }
                        
                        }
                    if(thisresult.RestrictedHeatExchanger == true)
                        {
                        dgvWarnings.Rows.Add(new object[] { Resource.stop,
                        FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.ToolTip.Restricted", Settings.Default.WorkingLanguage, "This result is only available to users with Superuser or R&D license.") });

                        }

                    if(portswitched)
                    {
                        dgvWarnings.Rows.Add(new object[] { Resource.CBERotation, FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.ToolTip.Switch", Settings.Default.WorkingLanguage, "Ports have been switched for increased performance") });
                    }

                    // Each row takes 24 pixels. For example, 2 warnings plus a restricted row give
                    // 72. With four or more warnings and neither extra row the height is fixed at
                    // 72, three rows, with the vertical scrollbar for the rest; with extra rows
                    // there is no cap, so 5 warnings plus a port switch give 144.
                    if (thisresult.Warnings.Count < 4 || thisresult.RestrictedHeatExchanger ==true || portswitched)
                    {
                        pWarnings.Height = thisresult.Warnings.Count * 24;

                        if (thisresult.RestrictedHeatExchanger == true)
                            pWarnings.Height += 1*24;

                        if (portswitched)
                            pWarnings.Height += 1*24;
                    }
                    else
                        pWarnings.Height = 72;
                }
                else
                {
                    pWarnings.Visible = false;
                    dgvWarnings.Rows.Clear();
                }

            
            m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
            // Restores the third tab's title, since a system selection may have renamed it to
            // "Weighted Load".
            SetTheTabName("Totals");            
            SetDataForWebContent(techData, dimData, extraData);
            MainForm.m_MainForm.AddLanguagesToPrintOutSplitButton();
            this.Invalidate();
           
            // The backup is taken last, so it holds the product data exactly as this handler left
            // it.
            Calculation_Basket.ProductDataBackup = Utils.DeepCopy<ProductData>(Calculation_Basket.ProductData);
        }
        private void SetTheTabName(string sTabName)
        {
            this.tabPage3.Text = sTabName;
        }
        /// <summary>
        /// Handles a system row selection. Component results are matched to basket products by
        /// position, keyed "0", "1" and so on. Each product gets its dimensional data and a fresh
        /// copy of the quote rows, seven columns per row, read right after SetDimensionalData for
        /// that component. Only the tech page is shown, plus the weighted load page for District
        /// Energy.
        /// </summary>
        private void calculation_Result1_OnSystemSelect(object sender, EventArgs e, ApplicationResult appResult)
        {
            int i = 0;
            foreach(CalculationResult res in appResult.ComponentCalculationResults)
            {
                m_HTMLContent.SetDimensionalData(res,Calculation_Basket.SystemData.Products[i.ToString()].DimensionalDataForSelectedResult);
                List<string[]> data = new List<string[]>(m_HTMLContent.ExtraDataQuote.GetList);
                Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote = new QuoteExtraData();
                for (int j = 0; j < data.Count; j++)
                {
                    Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote.AddRow(data[j][0], data[j][1], data[j][2], data[j][3], data[j][4], data[j][5], data[j][6]);
                }
                i++;
            }

            // The panel is made visible even with no application-level warnings, and its height is
            // not recalculated here.
            pWarnings.Visible = true;

            dgvWarnings.Rows.Clear();
            if (appResult.ApplicationLevelWarnings.Count != 0)
            {
                foreach (global::SSP.CBEEngine.GENERAL.Warning w in appResult.ApplicationLevelWarnings)
                {
                    if (w.WarningType == global::SSP.CBEEngine.GENERAL.CoreWarningType.Warning)
                        dgvWarnings.Rows.Add(new object[] { Resource.mini_warning,w.WarningMessage });
                    else
                        dgvWarnings.Rows.Add(new object[] { Resource.mini_info,w.WarningMessage });

                }
            }

            m_HTMLContent.ClearContentInWebBrowser();
            this.Invalidate();
            m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData);

            #region " DE specific "

            if (m_Calculation.Name.Equals("District Energy Application"))
            {                                   
                // For District Energy the third tab shows the weighted load page built by this
                // overload, and the Dimensional tab stays hidden.
                m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref extraData, string.Empty);
                SetTheTabName("Weighted Load");
                MainForm.m_MainForm.AddLanguagesToPrintOutSplitButtonForDE();
                 this.SetDataForWebContent(techData, string.Empty, extraData);
            }
            else
            {
                this.SetDataForWebContent(techData, string.Empty, string.Empty);
            }

            #endregion
            SetToolButtonState(true);
        }

        private void calculation_Result1_OnQuoteCreate(object sender, EventArgs e, CalculationResult result)
        {
            // Bubble up.
            OnCreateQuote(this, e, result);
        }

        private void calculation_Result1_OnAddToBasket(object sender, EventArgs e, CalculationResult result)
        {
            // Bubble up.
            OnAddToBasket(this, e, result);
        }

        private void calculation_Result1_OnAddSystemToBasket(object sender, EventArgs e, ApplicationResult result)
        {
            // Bubble up.
            OnAddToBasket(this, e, result);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the inputs are docked left, and on the right the result grid sits
        /// above the warning strip and the bottom-aligned tab control. All three tab pages are
        /// added here; the constructor then removes the Dimensional and Totals pages.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationCalculation));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelCalculationWrapper = new System.Windows.Forms.Panel();
            this.pRightPanel = new System.Windows.Forms.Panel();
            this.pResultContainer = new System.Windows.Forms.Panel();
            this.pBottom = new System.Windows.Forms.Panel();
            this.pTechData = new System.Windows.Forms.Panel();
            this.pWarnings = new System.Windows.Forms.Panel();
            this.pTop = new System.Windows.Forms.Panel();
            this.pCalcRes = new System.Windows.Forms.Panel();
            this.pResult = new System.Windows.Forms.Panel();
            this.pInputs = new System.Windows.Forms.Panel();
            this.panelInputsContainer = new System.Windows.Forms.Panel();
            this.tslResults = new System.Windows.Forms.ToolStripLabel();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.flatTabControl1 = new SELDALIX.SSP.UserControls.FlatTabControl.FlatTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.wbTechdata = new System.Windows.Forms.WebBrowser();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.wbDimdata = new System.Windows.Forms.WebBrowser();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.wbExtradata = new System.Windows.Forms.WebBrowser();
            this.dgvWarnings = new SELDALIX.SSP.DataGridViewInput.DataGridViewInputs();
            this.cPic = new System.Windows.Forms.DataGridViewImageColumn();
            this.cWarningText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sHorizontal = new SELDALIX.SSP.UserControls.SplitterEx();
            this.calculation_Result1 = new SELDALIX.SSP.UserControls.ApplicationCalculation_Result(this.m_Calculation);
            this.sVertical = new SELDALIX.SSP.UserControls.SplitterEx();
            this.calculation_Input_21 = new SELDALIX.SSP.UserControls.ApplicationCalculation_Input();
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            this.panelCalculationWrapper.SuspendLayout();
            this.pRightPanel.SuspendLayout();
            this.pResultContainer.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.pTechData.SuspendLayout();
            this.pWarnings.SuspendLayout();
            this.pTop.SuspendLayout();
            this.pCalcRes.SuspendLayout();
            this.pResult.SuspendLayout();
            this.pInputs.SuspendLayout();
            this.panelInputsContainer.SuspendLayout();
            this.flatTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelCalculationWrapper
            // 
            this.panelCalculationWrapper.BackColor = System.Drawing.Color.White;
            this.panelCalculationWrapper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelCalculationWrapper.Controls.Add(this.pRightPanel);
            this.panelCalculationWrapper.Controls.Add(this.sVertical);
            this.panelCalculationWrapper.Controls.Add(this.pInputs);
            this.panelCalculationWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCalculationWrapper.Location = new System.Drawing.Point(0, 0);
            this.panelCalculationWrapper.Name = "panelCalculationWrapper";
            this.panelCalculationWrapper.Size = new System.Drawing.Size(1040, 688);
            this.panelCalculationWrapper.TabIndex = 13;
            // 
            // pRightPanel
            // 
            this.pRightPanel.Controls.Add(this.pResultContainer);
            this.pRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pRightPanel.Location = new System.Drawing.Point(363, 0);
            this.pRightPanel.Name = "pRightPanel";
            this.pRightPanel.Size = new System.Drawing.Size(677, 688);
            this.pRightPanel.TabIndex = 16;
            // 
            // pResultContainer
            // 
            this.pResultContainer.BackColor = System.Drawing.Color.White;
            this.pResultContainer.Controls.Add(this.pBottom);
            this.pResultContainer.Controls.Add(this.sHorizontal);
            this.pResultContainer.Controls.Add(this.pTop);
            this.pResultContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pResultContainer.Location = new System.Drawing.Point(0, 0);
            this.pResultContainer.Name = "pResultContainer";
            this.pResultContainer.Size = new System.Drawing.Size(677, 688);
            this.pResultContainer.TabIndex = 15;
            // 
            // pBottom
            // 
            this.pBottom.BackColor = System.Drawing.Color.White;
            this.pBottom.Controls.Add(this.pTechData);
            this.pBottom.Controls.Add(this.pWarnings);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBottom.Location = new System.Drawing.Point(0, 173);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(677, 515);
            this.pBottom.TabIndex = 16;
            // 
            // pTechData
            // 
            this.pTechData.BackColor = System.Drawing.Color.White;
            this.pTechData.Controls.Add(this.flatTabControl1);
            this.pTechData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTechData.Location = new System.Drawing.Point(0, 25);
            this.pTechData.Name = "pTechData";
            this.pTechData.Size = new System.Drawing.Size(677, 490);
            this.pTechData.TabIndex = 13;
            // 
            // pWarnings
            // 
            this.pWarnings.BackColor = System.Drawing.Color.Silver;
            this.pWarnings.Controls.Add(this.dgvWarnings);
            this.pWarnings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pWarnings.Location = new System.Drawing.Point(0, 0);
            this.pWarnings.Name = "pWarnings";
            this.pWarnings.Size = new System.Drawing.Size(677, 25);
            this.pWarnings.TabIndex = 11;
            this.pWarnings.Visible = false;
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.Silver;
            this.pTop.Controls.Add(this.pCalcRes);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(677, 172);
            this.pTop.TabIndex = 15;
            // 
            // pCalcRes
            // 
            this.pCalcRes.BackColor = System.Drawing.Color.Transparent;
            this.pCalcRes.Controls.Add(this.pResult);
            this.pCalcRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pCalcRes.Location = new System.Drawing.Point(0, 0);
            this.pCalcRes.Name = "pCalcRes";
            this.pCalcRes.Size = new System.Drawing.Size(677, 172);
            this.pCalcRes.TabIndex = 12;
            // 
            // pResult
            // 
            this.pResult.Controls.Add(this.calculation_Result1);
            this.pResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pResult.Location = new System.Drawing.Point(0, 0);
            this.pResult.Name = "pResult";
            this.pResult.Size = new System.Drawing.Size(677, 172);
            this.pResult.TabIndex = 13;
            // 
            // pInputs
            // 
            this.pInputs.Controls.Add(this.panelInputsContainer);
            this.pInputs.Dock = System.Windows.Forms.DockStyle.Left;
            this.pInputs.Location = new System.Drawing.Point(0, 0);
            this.pInputs.Name = "pInputs";
            this.pInputs.Size = new System.Drawing.Size(362, 688);
            this.pInputs.TabIndex = 11;
            // 
            // panelInputsContainer
            // 
            this.panelInputsContainer.BackColor = System.Drawing.Color.Silver;
            this.panelInputsContainer.Controls.Add(this.calculation_Input_21);
            this.panelInputsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInputsContainer.Location = new System.Drawing.Point(0, 0);
            this.panelInputsContainer.Name = "panelInputsContainer";
            this.panelInputsContainer.Size = new System.Drawing.Size(362, 688);
            this.panelInputsContainer.TabIndex = 9;
            // 
            // tslResults
            // 
            this.tslResults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslResults.ForeColor = System.Drawing.Color.DimGray;
            this.tslResults.Name = "tslResults";
            this.tslResults.Size = new System.Drawing.Size(49, 21);
            this.tslResults.Text = "Results";
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // flatTabControl1
            // 
            this.flatTabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.flatTabControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.flatTabControl1.Controls.Add(this.tabPage1);
            this.flatTabControl1.Controls.Add(this.tabPage2);
            this.flatTabControl1.Controls.Add(this.tabPage3);
            this.flatTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flatTabControl1.Location = new System.Drawing.Point(0, 0);
            this.flatTabControl1.myBackColor = System.Drawing.Color.White;
            this.flatTabControl1.Name = "flatTabControl1";
            this.flatTabControl1.SelectedIndex = 0;
            this.flatTabControl1.Size = new System.Drawing.Size(677, 490);
            this.flatTabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.wbTechdata);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(677, 467);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Technical Data";
            // 
            // wbTechdata
            // 
            this.wbTechdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbTechdata.IsWebBrowserContextMenuEnabled = false;
            this.wbTechdata.Location = new System.Drawing.Point(0, 0);
            this.wbTechdata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbTechdata.Name = "wbTechdata";
            this.wbTechdata.ScriptErrorsSuppressed = true;
            this.wbTechdata.Size = new System.Drawing.Size(677, 467);
            this.wbTechdata.TabIndex = 0;
            this.wbTechdata.WebBrowserShortcutsEnabled = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.wbDimdata);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(677, 467);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Dimensional Data";
            // 
            // wbDimdata
            // 
            this.wbDimdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbDimdata.IsWebBrowserContextMenuEnabled = false;
            this.wbDimdata.Location = new System.Drawing.Point(0, 0);
            this.wbDimdata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbDimdata.Name = "wbDimdata";
            this.wbDimdata.ScriptErrorsSuppressed = true;
            this.wbDimdata.Size = new System.Drawing.Size(200, 77);
            this.wbDimdata.TabIndex = 1;
            this.wbDimdata.WebBrowserShortcutsEnabled = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.wbExtradata);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(677, 467);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Totals";
            // 
            // wbExtradata
            // 
            this.wbExtradata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbExtradata.IsWebBrowserContextMenuEnabled = false;
            this.wbExtradata.Location = new System.Drawing.Point(0, 0);
            this.wbExtradata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbExtradata.Name = "wbExtradata";
            this.wbExtradata.ScriptErrorsSuppressed = true;
            this.wbExtradata.Size = new System.Drawing.Size(200, 77);
            this.wbExtradata.TabIndex = 1;
            this.wbExtradata.WebBrowserShortcutsEnabled = false;
            // 
            // dgvWarnings
            // 
            this.dgvWarnings.AllowUserToAddRows = false;
            this.dgvWarnings.AllowUserToDeleteRows = false;
            this.dgvWarnings.AllowUserToResizeColumns = false;
            this.dgvWarnings.AllowUserToResizeRows = false;
            this.dgvWarnings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvWarnings.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvWarnings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvWarnings.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvWarnings.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWarnings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvWarnings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWarnings.ColumnHeadersVisible = false;
            this.dgvWarnings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cPic,
            this.cWarningText});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWarnings.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWarnings.GridColor = System.Drawing.Color.WhiteSmoke;
            this.dgvWarnings.Location = new System.Drawing.Point(0, 0);
            this.dgvWarnings.MultiSelect = false;
            this.dgvWarnings.Name = "dgvWarnings";
            this.dgvWarnings.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWarnings.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvWarnings.RowHeadersVisible = false;
            this.dgvWarnings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvWarnings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWarnings.ShowCellErrors = false;
            this.dgvWarnings.ShowEditingIcon = false;
            this.dgvWarnings.ShowRowErrors = false;
            this.dgvWarnings.Size = new System.Drawing.Size(677, 25);
            this.dgvWarnings.TabIndex = 26;
            // 
            // cPic
            // 
            this.cPic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cPic.HeaderText = "";
            this.cPic.Name = "cPic";
            this.cPic.ReadOnly = true;
            this.cPic.Width = 20;
            // 
            // cWarningText
            // 
            this.cWarningText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cWarningText.HeaderText = "";
            this.cWarningText.Name = "cWarningText";
            this.cWarningText.ReadOnly = true;
            // 
            // sHorizontal
            // 
            this.sHorizontal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(186)))), ((int)(((byte)(192)))));
            this.sHorizontal.Dock = System.Windows.Forms.DockStyle.Top;
            this.sHorizontal.Location = new System.Drawing.Point(0, 172);
            this.sHorizontal.Name = "sHorizontal";
            this.sHorizontal.Size = new System.Drawing.Size(677, 1);
            this.sHorizontal.TabIndex = 17;
            this.sHorizontal.TabStop = false;
            // 
            // calculation_Result1
            // 
            this.calculation_Result1.BackColor = System.Drawing.Color.Transparent;
            this.calculation_Result1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.calculation_Result1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.calculation_Result1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calculation_Result1.Location = new System.Drawing.Point(0, 0);
            this.calculation_Result1.Margin = new System.Windows.Forms.Padding(0);
            this.calculation_Result1.Name = "calculation_Result1";
            this.calculation_Result1.Size = new System.Drawing.Size(677, 172);
            this.calculation_Result1.TabIndex = 3;
            this.calculation_Result1.Tag = "";
            this.calculation_Result1.OnQuoteCreate += new SELDALIX.SSP.UserControls.ApplicationCalculation_Result.OnQuoteCreateHandler(this.calculation_Result1_OnQuoteCreate);
            this.calculation_Result1.OnAddToBasket += new SELDALIX.SSP.UserControls.ApplicationCalculation_Result.OnAddToBasketHandler(this.calculation_Result1_OnAddToBasket);
            this.calculation_Result1.OnAddSystemToBasket += new SELDALIX.SSP.UserControls.ApplicationCalculation_Result.OnAddSystemToBasketHandler(this.calculation_Result1_OnAddSystemToBasket);
            // 
            // sVertical
            // 
            this.sVertical.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(186)))), ((int)(((byte)(192)))));
            this.sVertical.Location = new System.Drawing.Point(362, 0);
            this.sVertical.Name = "sVertical";
            this.sVertical.Size = new System.Drawing.Size(1, 688);
            this.sVertical.TabIndex = 14;
            this.sVertical.TabStop = false;
            this.sVertical.Enabled = false;
            // 
            // calculation_Input_21
            // 
            this.calculation_Input_21.AutoSize = true;
            this.calculation_Input_21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.calculation_Input_21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calculation_Input_21.Location = new System.Drawing.Point(0, 0);
            this.calculation_Input_21.MinSize = new System.Drawing.Size(0, 0);
            this.calculation_Input_21.Name = "calculation_Input_21";
            this.calculation_Input_21.Padding = new System.Windows.Forms.Padding(1);
            this.calculation_Input_21.Size = new System.Drawing.Size(362, 688);
            this.calculation_Input_21.TabIndex = 7;
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.UserControls.ApplicationCalculation";
            // 
            // ApplicationCalculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelCalculationWrapper);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ApplicationCalculation";
            this.Size = new System.Drawing.Size(1040, 688);
            this.panelCalculationWrapper.ResumeLayout(false);
            this.pRightPanel.ResumeLayout(false);
            this.pResultContainer.ResumeLayout(false);
            this.pBottom.ResumeLayout(false);
            this.pTechData.ResumeLayout(false);
            this.pWarnings.ResumeLayout(false);
            this.pTop.ResumeLayout(false);
            this.pCalcRes.ResumeLayout(false);
            this.pResult.ResumeLayout(false);
            this.pInputs.ResumeLayout(false);
            this.panelInputsContainer.ResumeLayout(false);
            this.panelInputsContainer.PerformLayout();
            this.flatTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);

        }

        #region " fields "

        /// <summary>
        /// Input panel; its OnResult and OnInputUnitChange events drive result binding and unit
        /// updates.
        /// </summary>
        internal ApplicationCalculation_Input calculation_Input_21;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelCalculationWrapper;
        private System.Windows.Forms.Panel panelInputsContainer;
        /// <summary>
        /// Result grid; raises the product, system, quote and basket events handled above, and
        /// supplies the selected row.
        /// </summary>
        internal ApplicationCalculation_Result calculation_Result1;
        private SELDALIX.SSP.FormTranslator formTranslator1;
        /// <summary>
        /// Warning strip above the tabs; its height is set to 24 pixels per listed row.
        /// </summary>
        private System.Windows.Forms.Panel pWarnings;
        private System.Windows.Forms.Panel pResult;
        private SplitterEx sVertical;
        private System.Windows.Forms.Panel pTechData;
        private System.Windows.Forms.Panel pCalcRes;
        private System.Windows.Forms.Panel pInputs;
        private System.Windows.Forms.Panel pRightPanel;
        /// <summary>
        /// Shows the technical data page; it is on tabPage1, which is never removed.
        /// </summary>
        private System.Windows.Forms.WebBrowser wbTechdata;
        private System.Windows.Forms.ToolStripLabel tslResults;
        private System.Windows.Forms.Panel pResultContainer;
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Panel pBottom;
        private SplitterEx sHorizontal;
        private DataGridViewInputs dgvWarnings;
        private System.Windows.Forms.DataGridViewImageColumn cPic;
        private System.Windows.Forms.DataGridViewTextBoxColumn cWarningText;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;  
        
        #endregion
 
        /// <summary>
        /// Hosts the three browser tabs; tabPage2 and tabPage3 are added and removed at runtime by
        /// SetDataForWebContent.
        /// </summary>
        private FlatTabControl.FlatTabControl flatTabControl1;
        /// <summary>
        /// Dimensional tab; shown only for a non-empty dimensional page with
        /// DisplayResult_Dimensional enabled.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Third tab; its title switches between "Totals" for a product selection and "Weighted
        /// Load" for a District Energy system selection.
        /// </summary>
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.WebBrowser wbDimdata;
        /// <summary>
        /// Shows the totals or weighted load page on tabPage3.
        /// </summary>
        private System.Windows.Forms.WebBrowser wbExtradata;
    }
}
