/*
 * Hosts one heat-exchanger calculation as a user control: an input panel on the left, a result
 * table on the right, and below it a warning strip and three web-browser tabs showing HTML
 * technical, dimensional and totals data. Assigning the calculation wires the input control, whose
 * OnResult event passes results to the result control. Picking a result row raises
 * OnProductSelector, which fills the shared Calculation_Basket.ProductData, lists that row's
 * warnings and rebuilds the HTML tabs. The constructor matches stored filter selections against
 * filters found by reflection and adds the matches to the calculation. Unit changes, printouts,
 * Excel export and clearing all work on the same m_Calculation and result control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.DataGridViewInput;
using System.ComponentModel;
using SELDALIX.SSP.Utilities;
using System.Drawing;

namespace SELDALIX.SSP.UserControls
{
    internal partial class Calculation : CalculationBase
    {
        /// <summary>
        /// Backing field for CalculationData. Most members dereference it without a null check, so
        /// they need a calculation to be set; TabClosing sets it back to null.
        /// </summary>
        ICalculation m_Calculation = null;
        
        /// <summary>
        /// Order matters here. InitializeComponent must create the child controls before tabs are
        /// hidden and before CalculationData configures calculation_Input_21. CalculationData must
        /// also be set before CreateFilters, because GetFilterFromCollection reads
        /// m_Calculation.Filters to reuse existing filter instances.
        /// </summary>
        public Calculation(ICalculation calculation, License Lic, CALCULATIONINTERFACETYPE type)
            : base(Lic, type)
        {
            m_Calculation = calculation;
            InitializeComponent();
            // The negation binds before the comparison, so a tab is removed only when its display
            // setting is false.
            if (!(bool)Properties.Settings.Default["DisplayResult_Dimensional"] == true)
            {
                SetTabPageVisibility(flatTabControl1, tabPage2, false);
            }
            if (!(bool)Properties.Settings.Default["DisplayResult_Totals"] == true)
            {
                SetTabPageVisibility(flatTabControl1, tabPage3, false);
            }

            // The setter loads the printouts, hands the calculation to the input control and sizes
            // the input panel.
            CalculationData = calculation;

            m_HTMLContent = new HTMLContent(DimValues, this.PrintOut);

            calculation_Input_21.OnInputUnitChange += new Calculation_Input.OnInputUnitChangeHandler(calculation_Input_21_OnInputUnitChange);
            this.dgvWarnings.MouseLeave += new EventHandler(dgvWarnings_MouseLeave);
            CreateFilters();
            
            m_filterDropDown = new FilterDropDownControl(this);
            m_filterDropDown.SetupUI();

            // Restores stored filter selections. For every stored (filter, selection) pair and
            // every discovered (filter, category name) pair, each selection item of the discovered
            // filter is compared with the stored one.
            if (m_filterDropDown.m_UiCalc.FilterActive == true && m_filterDropDown.m_UiCalc.FilterSettings.Count > 0)
            {
                foreach (KeyValuePair<IFilter, Filters.FilterSelectionItem> keyValuePairStored in m_filterDropDown.m_UiCalc.FilterSettings)
                {
                    foreach (KeyValuePair<IFilter, string> keyValuePairRaw in m_filterDropDown.m_UiCalc.Filters)
                    {
                        List<Filters.FilterSelectionItem> FilterSelectionItemsRaw = keyValuePairRaw.Key.SelectionItems;

                        for (int i = 0; i < FilterSelectionItemsRaw.Count; i++)
                        {
                            // Only the Warehouse, Material and Pressure categories are matched;
                            // filters under any other category name are not restored.
                            switch (keyValuePairRaw.Value)
                            {
                                case "Warehouse":
                                    // A filter is added when it has the stored filter's type and
                                    // one of its selection items has the stored selection's name.
                                    if (FilterSelectionItemsRaw[i].Name == keyValuePairStored.Value.Name
                                    && keyValuePairStored.Key.GetType() == keyValuePairRaw.Key.GetType())
                                    {
                                        CalculationData.Filters.Add(keyValuePairRaw.Key);
                                    }
                                    break;
                                case "Material":
                                    if (FilterSelectionItemsRaw[i].Name == keyValuePairStored.Value.Name
                                        && keyValuePairStored.Key.GetType() == keyValuePairRaw.Key.GetType())
                                    {
                                        CalculationData.Filters.Add(keyValuePairRaw.Key);
                                    }
                                    break;
                                case "Pressure":
                                    if (FilterSelectionItemsRaw[i].Name == keyValuePairStored.Value.Name
                                        && keyValuePairStored.Key.GetType() == keyValuePairRaw.Key.GetType())
                                    {
                                        CalculationData.Filters.Add(keyValuePairRaw.Key);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private void dgvWarnings_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Hides a tab by removing its page from TabPages and shows it by adding the page back. The
        /// Contains checks make repeated calls harmless. A page that is added back goes to the end
        /// of the collection, so the tab order can change.
        /// </summary>
        private void SetTabPageVisibility(TabControl tabControl, TabPage tabPage, bool IsVisible)
        {
            if (IsVisible == true)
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

        #region Public
        public ICalculation CalculationData
        {
            get
            {
                return m_Calculation;
            }

            // A non-null value must be a CalculationMethod, because it is cast and asked for its
            // printout module name. The input panel's width is bounded between the input control's
            // MinSize width and twice that. For example, a MinSize width of 362 gives a range of
            // 362–724, with the panel and the vertical splitter placed at 362. A null value only
            // clears the field and changes no control.
            set
            {
                if (value != null)
                {
                    m_Calculation = value;
                    CalculationMethod calculationMethod = m_Calculation as CalculationMethod;
                    LoadPrintouts(calculationMethod.GetPrintoutModuleName());
                    calculation_Input_21.Calculation = value;
                    pInputs.MinimumSize = new System.Drawing.Size(calculation_Input_21.MinSize.Width, 50);
                    pInputs.MaximumSize = new System.Drawing.Size(calculation_Input_21.MinSize.Width * 2, 9999);
                    pInputs.Width = calculation_Input_21.MinSize.Width;
                    sVertical.Left = calculation_Input_21.MinSize.Width;
                    calculation_Input_21.OnResult += new Calculation_Input.OnResultEventHandler(calculation_Input_21_OnResult);
                }
                else
                {
                    m_Calculation = null;
                }
            }
        }

        /// <summary>
        /// Copies this control's calculation settings into another calculation, so m_Calculation
        /// must be set. The target must already hold at least as many FluidInputs and InputValues
        /// entries as the source, because both lists are indexed up to the source's count. The heat
        /// exchanger list, by contrast, replaces the target's list entirely.
        /// </summary>
        public void CopyInputData(ICalculation calculation)
        {
            // Copy automatic performance flag:
            calculation.AutoPerformance = m_Calculation.AutoPerformance;
            
            // Copy co-current flag:
            calculation.CoCurrent = m_Calculation.CoCurrent;
            
            // Copy calculation type:
            calculation.CalculationType = m_Calculation.CalculationType;

            // Copy fluid types:
            for (int i = 0; i < m_Calculation.FluidInputs.Count; i++)
            {
                calculation.FluidInputs[i].Fluid = m_Calculation.FluidInputs[i].Copy().Fluid;
            }
            
            // Copy heat exchanger types:
            calculation.HeatExchangers.Clear();
            for (int i = 0; i < m_Calculation.HeatExchangers.Count; i++ )
            {
                calculation.HeatExchangers.Add(m_Calculation.HeatExchangers[i]);
            }

            // Copy input values:
            for (int i = 0; i < m_Calculation.InputValues.Count; i++)
            {
                // Pairs where either side is null are skipped. The SI value is copied so the
                // quantity itself carries over, and the unit is assigned only when it differs.
                if (m_Calculation.InputValues[i] != null && calculation.InputValues[i] != null)
                {
                    calculation.InputValues[i].SIValue = m_Calculation.InputValues[i].SIValue;
                    if (m_Calculation.InputValues[i].Unit != calculation.InputValues[i].Unit)
                    {
                        calculation.InputValues[i].Unit = m_Calculation.InputValues[i].Unit;
                    }
                }
            }

        }

        /// <summary>
        /// Pushes the three HTML strings into their three browsers, in tab order.
        /// </summary>
        private void SetDataForWebContent(string techData, string dimData, string extraData)
        {
            SetTechData(techData);
            SetDimhData(dimData);
            SetExtraData(extraData);
        }

        /// <summary>
        /// Writes an HTML string into the technical-data browser. A browser with no document is
        /// first pointed at about:blank. The page is written only when a document exists and the
        /// control is not disposed: OpenNew(true) clears it first, then DocumentText sets the
        /// content.
        /// </summary>
        private void SetTechData(string page)
        {
            if (wbTechdata.IsDisposed == false && wbTechdata.Document == null)
            {
                wbTechdata.Navigate("about:blank");
            }
            if (wbTechdata.IsDisposed == false && wbTechdata.Document != null)
            {
                wbTechdata.Document.OpenNew(true);
                wbTechdata.DocumentText = page;
            }
        }

        /// <summary>
        /// Same steps as SetTechData, for the dimensional-data browser.
        /// </summary>
        private void SetDimhData(string page)
        {
            if (wbDimdata.IsDisposed == false && wbDimdata.Document == null)
            {
                wbDimdata.Navigate("about:blank");
            }
            if (wbDimdata.IsDisposed == false && wbDimdata.Document != null)
            {
                wbDimdata.Document.OpenNew(true);
                wbDimdata.DocumentText = page;
            }
        }

        /// <summary>
        /// Same steps as SetTechData, for the totals browser.
        /// </summary>
        private void SetExtraData(string page)
        {
            if (wbExtradata.IsDisposed == false && wbExtradata.Document == null)
            {
                wbExtradata.Navigate("about:blank");
            }
            if (wbExtradata.IsDisposed == false && wbExtradata.Document != null)
            {
                wbExtradata.Document.OpenNew(true);
                wbExtradata.DocumentText = page;
            }
        }

        /// <summary>
        /// Clears the content stored in m_HTMLContent and blanks all three browsers, so later
        /// writes start from about:blank.
        /// </summary>
        private void ClearHTMLData()
        {
            m_HTMLContent.ClearContentInWebBrowser();

            wbTechdata.Navigate("about:blank");
            wbDimdata.Navigate("about:blank");
            wbExtradata.Navigate("about:blank");
        }

        /// <summary>
        /// Runs the base cleanup first, then clears the calculation through the setter's null
        /// branch.
        /// </summary>
        public override void TabClosing()
        {
            base.TabClosing();
            CalculationData = null;
        }
        /// <summary>
        /// Does nothing when there are no results. Otherwise the selected row is reloaded first,
        /// then its index is passed to PrintWML together with the calculation.
        /// </summary>
        public override void CreatePrintout(bool totalFooter)
        {
            if (calculation_Result1.HasResults() == true)
            {
                calculation_Result1.ReloadSelectedRow();
                PrintWML.CreatePrintout(totalFooter, m_Calculation, this ,calculation_Result1.GetSelectedRowIndex());
			}
        }
        /// <summary>
        /// Same as the overload above, with PrintType passed through.
        /// </summary>
        public override void CreatePrintout(bool totalFooter,string PrintType)
        {
            if (calculation_Result1.HasResults() == true)
            {
                calculation_Result1.ReloadSelectedRow();
                PrintWML.CreatePrintout(totalFooter, PrintType, m_Calculation, this, calculation_Result1.GetSelectedRowIndex());
            }
        }
        public override void UpdateWarningsandProgress()
        {
            calculation_Result1.UpdateWarningsAndProgressbar();
        }

        /// <summary>
        /// Adds results to the workbook at strFileName. An existing file is read first; otherwise a
        /// new workbook is started and the stored old headers and units are reset.
        /// GetSelectedRowIndex(true) and AllResults decide what is exported, and the result control
        /// marks what was exported. Any exception inside the try shows the no-result message and
        /// returns before settings are saved or the file is written. The success path saves
        /// settings, then overwrites the file with m_ExcelXml.Xml.
        /// </summary>
        public override void SaveExcelFile(string strFileName,bool AllResults)
        {
            try
            {
                if (File.Exists(strFileName))
                {
                    // IsFileUsedbyAnotherProcess returns false when the file cannot be read, so
                    // this branch handles an unreadable file. It returns from inside the try, so
                    // nothing is saved or written.
                    if (!IsFileUsedbyAnotherProcess(strFileName))
                    {
                        MessageBox.Show("Unable to export to excel as the file is used by another process.\n Please close the file and try again !", "Spreadsheet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    m_ExcelXml = new ExcelXml(File.ReadAllText(strFileName));
                }
                else
                {
                    m_ExcelXml = new ExcelXml();
                    Properties.Settings.Default.OldExcelHeaders = new Utilities.MyListDictionary();
                    Properties.Settings.Default.OldExcelUnits = new Utilities.MyListDictionary();
                }
				SettingsTools.ExcelPathFull = strFileName;

                if (m_ExcelXmlMethods == null)
                    m_ExcelXmlMethods = new ExcelXmlMethods();

                // The export columns come from settings keyed by the calculation's runtime class
                // name.
                m_ExcelXmlMethods.ColumnsToExport = SettingsTools.GetExcelColumnsFromSettings(m_Calculation.GetType().Name);
                m_ExcelXmlMethods.ExportOutputToExcelXml(m_Calculation, ref m_ExcelXml, calculation_Result1.GetSelectedRowIndex(true), AllResults);
                calculation_Result1.SetExportMarking(AllResults);
            }
            catch
            {
                MessageBox.Show("No result has been choosen !","Spreadsheet");
                return;
            }

            Properties.Settings.Default.Save();
            if (m_ExcelXml!=null)
                File.WriteAllText(strFileName, m_ExcelXml.Xml);
        }

        /// <summary>
        /// Returns true when the whole file can be read and false when reading throws an
        /// IOException. Any other exception propagates to the caller.
        /// </summary>
        public bool IsFileUsedbyAnotherProcess(string fileName)
        {
            try
            {
                File.ReadAllText(fileName);
            }
            catch (IOException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the modal dialog for Excel column selection, preselecting this calculation's name
        /// when a calculation is set.
        /// </summary>
        public override void ExportColumnSettings(List<KeyValuePair<string, CalculationOutputInfo>> permittedCalculations)
        {
            ColumnsSelection col_select = new ColumnsSelection(this.License, "ExcelColumns", permittedCalculations);
            
            if (m_Calculation != null)
                col_select.SelectedCalculationType = this.CalculationData.Name;

            col_select.ShowDialog();
        }

        public override bool CalculationInterfaceIsNull()
        {
            if (m_Calculation == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override bool HasResults()
        {
            return calculation_Result1.HasResults();
        }
        #endregion
        #region Protected

        /// <summary>
        /// Resets all result state: the count, the table, the browsers, the warning strip, the
        /// calculated flag and the tool buttons. It is also reached from the result control's
        /// ClearResultData event, by way of calculation_Input_21_OnResult.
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

        /// <summary>
        /// Only starts the input control's calculation. Results arrive later through its OnResult
        /// event, which calculation_Input_21_OnResult handles.
        /// </summary>
        public override void Calculate()
        {
            calculation_Input_21.Calculate();
        }

        protected override object GetSelectedResult()
        {
            return calculation_Result1.SelectedRowData.Value;
        }

        /// <summary>
        /// Switches every input value, and every output value of each result, to the default unit
        /// of the current measuring system. It also writes that unit into the unit group's
        /// DefaultUnit, which changes the default for the whole group. Values without a unit are
        /// left as they are, and so are measuring systems other than Metric and US.
        /// </summary>
        protected override void ChangeUnit()
        {
            #region convert unit
            if (m_Calculation != null)
            {
                foreach (var item in m_Calculation.Results)
                {
                    foreach (SSPValue value in item.OutputValues)
                    {
                        if (value != null && value.Unit != null)
                        {
                            switch (SettingsTools.DefaultMeasuringSystem)
                            {
                                case MeasuringSystem.Metric:
                                    value.Unit = value.Unit.UnitGroup.MetricDefault;
                                    value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.MetricDefault;
                                    break;
                                case MeasuringSystem.US:

                                    value.Unit = value.Unit.UnitGroup.USDefault;
                                    value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.USDefault;
                                    break;
                            }
                        }
                    }
                }
                foreach (SSPValue value in m_Calculation.InputValues)
                {
                    if (value != null && value.Unit != null)
                    {
                        switch (SettingsTools.DefaultMeasuringSystem)
                        {
                            case MeasuringSystem.Metric:
                                value.Unit = value.Unit.UnitGroup.MetricDefault;
                                value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.MetricDefault;
                                break;
                            case MeasuringSystem.US:
                                value.Unit = value.Unit.UnitGroup.USDefault;
                                value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.USDefault;
                                break;
                        }
                    }
                }
            } 
            #endregion

            // After the units change, the result control is refreshed. The HTML strings are
            // rebuilt only when technical data already exists, and they are stored in the fields
            // without being pushed to the browsers here.
            calculation_Result1.UnitChanged();

            if (m_HTMLContent.GetListTechDataCount() != 0)
            {
                m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
            }
        }

        /// <summary>
        /// Rebuilds the tab content in the new language, then copies the regenerated quote extra
        /// data into the basket.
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

        /// <summary>
        /// Fills m_FilterList once, only while it is empty. A type is added, under its attribute
        /// name, when it is in the executing assembly, implements an interface named IFilter and
        /// carries a FilterDescriptionAttribute whose Name isn't Factory. An instance of the same
        /// full type name already in m_Calculation.Filters is reused; otherwise a new one is
        /// created with the parameterless constructor.
        /// </summary>
        private void CreateFilters()
        {
            if (m_FilterList.Count == 0)
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
                System.Type[] types = asm.GetTypes();
                for (int i = 0; i < types.Length; i++)
                {
                    if (ImplementsInterface(types[i], "IFilter") == true)
                    {
                        object[] attributes = types[i].GetCustomAttributes(typeof(FilterDescriptionAttribute), false);
                        if (attributes.Length > 0 && ((FilterDescriptionAttribute)attributes[0]).Name != "Factory")
                        {

                            IFilter filter = GetFilterFromCollection(types[i].FullName);
                            if (filter == null)
                            {
                                filter = ((IFilter)Activator.CreateInstance(System.Type.GetType(types[i].FullName)));
                            }
                            if (filter != null)
                            {
                                m_FilterList.Add(filter, ((FilterDescriptionAttribute)attributes[0]).Name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear search by full type name. Returns null when no filter of that type is in the
        /// calculation.
        /// </summary>
        private IFilter GetFilterFromCollection(string typeName)
        {
            for (int i = 0; i < m_Calculation.Filters.Count; i++)
            {
                if (m_Calculation.Filters[i].GetType().ToString() == typeName)
                {
                    return m_Calculation.Filters[i];
                }
            }
                return null;
        }

        /// <summary>
        /// Compares only the interface's simple Name, so an interface named IFilter in any
        /// namespace counts.
        /// </summary>
        private bool ImplementsInterface(System.Type type, string interf)
        {
            foreach (System.Type item in type.GetInterfaces())
            {
                if (item.Name == interf)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// With existing results the whole result table is rebuilt; without any, only the header
        /// unit text of the changed value is updated. The HTML tabs are rebuilt and shown only when
        /// technical data already exists.
        /// </summary>
        private void calculation_Input_21_OnInputUnitChange(object sender, EventArgs e, SSPValue ChangedValue)
        {
            if (m_Calculation.Results.Count != 0)
                calculation_Result1.CreateResult(false);
            else
                calculation_Result1.UpdateResultGVHeaderTextUnit(ChangedValue);
            if (m_HTMLContent.GetListTechDataCount()!=0)
            {
                m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
                SetDataForWebContent(techData, dimData, extraData);
            }
            calculation_Result1.RecalculateResultWindow();
        }

        /// <summary>
        /// Removing each handler before adding it keeps exactly one subscription, however many
        /// results arrive. ClearResult true clears everything. False hands the license and
        /// calculation to the result control, records the result count, and marks the calculation
        /// as calculated only when there is at least one result.
        /// </summary>
        private void calculation_Input_21_OnResult(object sender, EventArgs e, bool ClearResult)
        {
            calculation_Result1.ParallelClear();
            calculation_Result1.OnProductSelector -= new Calculation_Result.OnProductSelectorHandler(calculation_Result1_OnProductSelector);
            calculation_Result1.OnProductSelector += new Calculation_Result.OnProductSelectorHandler(calculation_Result1_OnProductSelector);
            calculation_Result1.ClearResultData -= new EventHandler(calculation_Result1_ClearResultData);
            calculation_Result1.ClearResultData += new EventHandler(calculation_Result1_ClearResultData);
            if (ClearResult == false)
            {
                calculation_Result1.License = this.License;
                calculation_Result1.Calculation = this.m_Calculation;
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
        /// Runs when a result row is picked. It fills the shared Calculation_Basket.ProductData
        /// with the product dataset, the picked result, a product code and a quantity. The result's
        /// UserData must be a HeatExchangerData.
        /// </summary>
        private void calculation_Result1_OnProductSelector(object sender, EventArgs e, CalculationResult Thisresult)
        {
            Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
            Calculation_Basket.ProductData.ProdSelCalcResult = Thisresult;
            HeatExchangerData selected_product = (HeatExchangerData)Calculation_Basket.ProductData.ProdSelCalcResult.UserData;
            if (selected_product.Xpc == null)
            {
                // Without an Xpc, the code is seven parts joined by *, with nulls written as empty
                // strings. For example, class A, size 10 and all other parts null give A**10****.
                // The six separators are always present, so this branch never yields an empty
                // code.
                string extracted_product_code = string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}",
                        ((HeatExchangerData)Thisresult.UserData).XpcClass != null ? ((HeatExchangerData)Thisresult.UserData).XpcClass : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcType != null ? ((HeatExchangerData)Thisresult.UserData).XpcType : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcSize != null ? ((HeatExchangerData)Thisresult.UserData).XpcSize : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcMaterial != null ? ((HeatExchangerData)Thisresult.UserData).XpcMaterial : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcSubtype != null ? ((HeatExchangerData)Thisresult.UserData).XpcSubtype : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcExecution != null ? ((HeatExchangerData)Thisresult.UserData).XpcExecution : string.Empty,
                        ((HeatExchangerData)Thisresult.UserData).XpcPressure != null ? ((HeatExchangerData)Thisresult.UserData).XpcPressure : string.Empty);
                Calculation_Basket.ProductData.ExXPC = extracted_product_code;
            }
            else
            {
                Calculation_Basket.ProductData.ExXPC = Utils.SetXPCOnProductSelected(m_Calculation.Filters, selected_product);
            }

            // The tool buttons are enabled only for a non-empty product code.
            if (string.IsNullOrEmpty(Calculation_Basket.ProductData.ExXPC))
            {
                SetToolButtonState(false);
            }
            else
            {
                SetToolButtonState(true);
            }

            // The quantity is the ParallelUnits output converted to a 16-bit integer, or 1 when
            // that output has no value.
            if (Thisresult.OutputValues["ParallelUnits"].Value.HasValue)
            {
                Calculation_Basket.ProductData.ExQuantity = Convert.ToInt16(Thisresult.OutputValues["ParallelUnits"].Value);
            }
            else
            {
                Calculation_Basket.ProductData.ExQuantity = 1;
            }

            //Show warnings
            dgvWarnings.Rows.Clear();
            // Rows follow the order of Thisresult.Warnings, and dgvWarnings_CellClick relies on
            // that order to map a row back to its warning. GENERAL warnings get the warning icon
            // and every other type gets the info icon. The single-warning branch adds the same row
            // the loop would.
            if (Thisresult.Warnings.Count != 0)
            {
                pWarnings.Visible = true;
                if (Thisresult.Warnings.Count > 1)
                {
                    foreach (global::SSP.CBEEngine.GENERAL.Warning item in Thisresult.Warnings)
                    {
                        if (item.WarningType == global::SSP.CBEEngine.GENERAL.CoreWarningType.GENERAL)
                        {
                            dgvWarnings.Rows.Add(Properties.Resources.warning_16x16, item.WarningMessage);
                        }
                        else
                        {
                            dgvWarnings.Rows.Add(Properties.Resources.Info_16x16, item.WarningMessage);
                        }
                    }
                }
                else
                {
                    if (Thisresult.Warnings[0].WarningType == global::SSP.CBEEngine.GENERAL.CoreWarningType.GENERAL)
                    {
                        dgvWarnings.Rows.Add(Properties.Resources.warning_16x16, Thisresult.Warnings[0].WarningMessage);
                    }
                    else
                    {
                        dgvWarnings.Rows.Add(Properties.Resources.Info_16x16, Thisresult.Warnings[0].WarningMessage);
                    }
                }
                // The strip is 24 pixels per row for up to three rows: 1 → 24, 2 → 48, 3 → 72.
                // Four or more warnings stay at 72 and scroll vertically.
                if (Thisresult.Warnings.Count < 4)
                {
                    pWarnings.Height = Thisresult.Warnings.Count * 24;
                }
                else
                {
                    pWarnings.Height = 72;
                }
            }
            else
            {
                pWarnings.Visible = false;
                dgvWarnings.Rows.Clear();
            }

            m_HTMLContent.CreateHTMLContentForWebBrowser(m_Calculation, ref techData, ref dimData, ref extraData);
            SetDataForWebContent(techData, dimData, extraData);
            this.Invalidate();
            // The backup is taken last, after every ProductData field above has been set.
            Calculation_Basket.ProductDataBackup = Utils.DeepCopy<ProductData>(Calculation_Basket.ProductData);

        }

        /// <summary>
        /// Sends the result control's clear request down the OnResult path with ClearResult true,
        /// which ends in ClearResults.
        /// </summary>
        private void calculation_Result1_ClearResultData(object sender, EventArgs e)
        {
             calculation_Input_21_OnResult(sender, e, true);
        }

        /// <summary>
        /// ExtraDataForQuote is refreshed before OnCreateQuote is raised. Both basket events are
        /// raised again with this control as the sender.
        /// </summary>
        private void calculation_Result1_OnQuoteCreate(object sender, EventArgs e, CalculationResult result)
        {
            Calculation_Basket.ProductData.ExtraDataForQuote = m_HTMLContent.ExtraDataQuote;
            OnCreateQuote(this, e, result);
        }

        private void calculation_Result1_OnAddToBasket(object sender, EventArgs e, CalculationResult result)
        {
            OnAddToBasket(this, e, result);
        }

        private void dgvWarnings_MouseHover(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// The clicked row's index is used as an index into the Warnings of the result selected in
        /// the result table. This relies on the rows having been built, in order, from that same
        /// result. The lookup key is the warning code with @ appended.
        /// </summary>
        private void dgvWarnings_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int gvindex = dgvWarnings.CurrentRow.Index;
            string keyTolook = m_Calculation.Results[calculation_Result1.GetSelectedRowIndex()].Warnings[gvindex].WarningCode + "@";

            clsHelpDocSupporter clhelp = new clsHelpDocSupporter();
            clhelp.ReadWarningXML(keyTolook);
        }

        #endregion

    }
}
