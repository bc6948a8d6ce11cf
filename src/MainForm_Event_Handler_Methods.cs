#region Using
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.UserControls;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.ProductBasket;
#endregion

namespace SELDALIX.SSP
{
    /// <summary>
    /// Class main form
    /// </summary>
    internal partial class MainForm : Form
    {
        #region ToolStrip Events

        /// <summary> 
        /// Method that handles the fluid editor when a fluid editor button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiFluidEditor_Click(object sender, EventArgs e)
        {
            FluidEditor();
        }

        /// <summary> 
        /// Method that handles the fluid properties window when a fluid properties button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiFluidProperties_Click(object sender, EventArgs e)
        {
            FluidProperties();
        }

        /// <summary> 
        /// Method that handles the MultiCalc window when a MultiCalc button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiMultiCalc_Click(object sender, EventArgs e)
        {
           MultiCalc();
        }

        /// <summary> 
        /// Method that handles the unit converter window when a unit converter button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiUnitConverter_Click(object sender, EventArgs e)
        {
            UnitConverter();
        }

        /// <summary> 
        /// Method that handles the settings for SSP when the settigns button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiSettings_Click(object sender, EventArgs e)
        {
             SettingsArea();
        }

        /// <summary> 
        /// Method that handles checking for new updates when the check for update button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiCheckforUpdates_Click(object sender, EventArgs e)
        {
            // The health check runs synchronously on the UI thread, and only when its background
            // worker is not already running.
            if (!Program.WebServiceHealth.IsBusy)
            {
                Program.WebServiceHealth_DoWork(null, null);
            }
            CheckForUpdates();
        }

        /// <summary>
        /// Method that handles the help function when the main file button is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary> 
        /// Method that handles clicking on about button on the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsmiAboutSSP_Click(object sender, EventArgs e)
        {
            About();
        }

        #endregion

        #region LowerToolstrip Events
        /// <summary> 
        /// Method that calls the load calculation method when the load workspace button
        /// is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void OpenCalculation_Click(object sender, EventArgs e)
        {
            OpenCalculation();
        }

        /// <summary> 
        /// Method that calls the save calculation method when the save workspace button
        /// is clicked in the main form toolstrip.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the EventArgs</param>
        private void tsbSaveQuickstart_Click(object sender, EventArgs e)
        {
            SaveCalculation();
        }

        /// <summary>
        /// Print button handling
        /// </summary>
        private void toolStripSplitButtonPrint_ButtonClick(object sender, EventArgs e)
        {
            // Plain printing resets the connection-impact caller and print type so that settings
            // from an earlier special print do not carry over.
            ConnectionImpactWrapper.m_ConnectionImpactCaller = ConnectionImpactCaller.Default;
            m_MainForm.sPrintType = string.Empty;
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            PrintCalculation(false);
        }

        /// <summary>
        /// Export table button handling
        /// </summary>
        private void toolStripSplitButtonTable_ButtonClick(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            ExportSelectedResult();
        }

        /// <summary>
        /// Export to Excel Button event handler for selected results
        /// </summary>
        private void exportSelectedResult_Click(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            ExportSelectedResult();
        }

        /// <summary>
        /// Export to Excel Button event handler for all results
        /// </summary>
        private void exportAllResults_Click(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            ExportAllResults();
        }

        /// <summary>
        /// Columns settings button handling
        /// </summary>
        private void columnSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            CalculationBase activeCalculation = GetActiveCalculation();
            if (activeCalculation != null)
            {
                activeCalculation.ExportColumnSettings(m_PermittedCalculation);
            }
            else
            {
                ColumnsSelection columnsSelection = new ColumnsSelection(License,
                    "ExcelColumns", m_PermittedCalculation);
                columnsSelection.ShowDialog();
            }
        }

        /// <summary>
        /// Filter button clicked
        /// </summary>
        private void toolStripButtonFilter_Click(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        /// <summary>
        /// Called when the filter changes
        /// </summary>
        private void thisCalc_FilterCheck(object sender, EventArgs e, bool bChecked)
        {
        }

        /// <summary>
        /// Event called when the filter going to be toggled
        /// </summary>
        private void toolStripSplitButtonCustomFilter_ToggledChanged(object sender, EventArgs e)
        {
            // Every exception in filter toggling is swallowed, so a failed filter leaves the UI as
            // it is without telling the user.
            try
			{
				Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
				if (MdiChildren.Length > 0)
				{
					Form child = ActiveMdiChild;
					// If the start page is open, just return.
					if (child.Name.Equals("start"))
					{
						return;
					}

					CalculationBase calc = GetActiveCalculation();
					if (toolStripSplitButtonCustomFilters.Toggled)
					{
						// When the filter cannot be applied, the button's toggle is undone so it
						// matches calc.FilterActive.
						if (!filterDropDown.ApplyFilter(calc.GetCalculationInterfaceFilters()))
						{
							toolStripSplitButtonCustomFilters.ResetToggle();
							calc.FilterActive = false;
						}
						else
						{
							calc.FilterActive = true;
						}
					}
					else
					{
						filterDropDown.RemoveFilter(calc.GetCalculationInterfaceFilters());
						calc.FilterActive = false;
					}
					// Results are recalculated only when some already existed. Otherwise they are
					// just cleared.
					if (calc.HasResults())
					{
						calc.ClearResults();
						calc.Calculate();
					}
					else
					{
						calc.ClearResults();
					}
				}
			}
			catch (Exception)
			{
			}
        }

        /// <summary>
        /// Event called when the dropdown menu is closed by the user
        /// </summary>
        private void toolStripSplitButtonCustomFilter_DropDownClosed(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            if (MdiChildren.Length > 0)
            {
                Form child = ActiveMdiChild;
                // If the start page is open, just return.
                if (child.Name.Equals("start"))
                {
                    return;
                }
                CalculationBase calc = GetActiveCalculation();
                // Re-filtering happens only when the filter is on and the drop-down reports a
                // change, which avoids a recalculation when the drop-down is closed without edits.
                if (toolStripSplitButtonCustomFilters.Toggled &&
                    filterDropDown.SomethingChanged)
                {
                    if (!filterDropDown.ApplyFilter(calc.GetCalculationInterfaceFilters()))
                    {
                        toolStripSplitButtonCustomFilters.ResetToggle();
                        calc.FilterActive = false;
                    }
                    else
                    {
                        calc.FilterActive = true;
                    }
                    if (calc.HasResults())
                    {
                        calc.ClearResults();
                        calc.Calculate();
                    }
                    else
                    {
                        calc.ClearResults();
                    }
                }
            }
        }

        /// <summary>
        /// Browses the available products
        /// </summary>
        private void tsbProductBrowser_Click(object sender, EventArgs e)
        {
            // The browser shares data with Multicalc, so it is refused while Multicalc is working
            // in the background.
            if (!Multicalc.IsBkgrndBusy)
            {
                ProductBrowserStart();
            }
            else
            {
                MessageBox.Show("Product browser is being used by Multicalc. Please wait for some time and try again !!", "Product Browser",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Start the Product Selector
        /// </summary>
        private void tsbProductSelector_Click(object sender, EventArgs e)
        {

            // The product type is reset to false on every start and set to true only for "Two
            // Stacks" windows.
            Calculation_Basket.ProductData.ProductType = false;
            Utilities.Utils.CloseFilterDropDownIfOpened(sender, e);
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            CalculationBase calc = default(CalculationBase);
            Form x = ActiveMdiChild;
            if (x.Name.Equals("start"))
            {
                return;
            }
            // The first control of a non-start child is assumed to be a CalculationBase. Any other
            // control causes an invalid cast here.
            calc = (CalculationBase)(x.Controls[0]);
            Calculation_Basket.ProductData.DisplayName = calc.CalculationName;

            if (calc is ApplicationCalculation)
            {
                Calculation_Basket.ProductData.SystemOutputValues = ((ApplicationCalculation)calc).calculation_Result1.appResult.OutputValues;
                if (((ApplicationCalculation)calc).calculation_Result1.crResult != null)
                {
                    Calculation_Basket.ProductData.CalculationType = ((ApplicationCalculation)calc).calculation_Result1.crResult.CalculationType.Text.ToString();
                }

                Calculation_Basket.ProductData.CalculationInputs = ((IApplicationInput)((ApplicationCalculation)GetActiveCalculation()).CalculationData).InputValues;
            }
            else
            {
                Calculation_Basket.ProductData.CalculationType = ((Calculation)calc).calculation_Result1.crResult.CalculationType.Text.ToString();
                Calculation_Basket.ProductData.CalculationInputs = ((ICalculationInput)((Calculation)GetActiveCalculation()).CalculationData).InputValues;
            }
            if (x.Text.Contains("Two Stacks"))
                Calculation_Basket.ProductData.ProductType = true;
            switch (calc.CalculationName)
            {
                // These two application types do not open the selector from here.
                case "Air Dryer Application":
                case "Two Stage Application":
                    break;
                default:
                    if (calc.GetResult() is CalculationResult)
                    {
                        LoadProductSelector(calc.GetResult() as CalculationResult,false);
                    }
                    break;
            }

        }

        /// <summary>
        /// Start the Quote
        /// </summary>
        private void tsbQuote_Click(object sender, EventArgs e)
        {
            CalculationBase calc = default(CalculationBase);
            Form x = ActiveMdiChild;
            if (x.Name.Equals("start"))
            {
                return;
            }
            calc = (CalculationBase)(x.Controls[0]);

            String strCalcName = calc.CalculationName;
            // ProductType is only ever set to true here, never reset, so a value set earlier stays
            // in effect.
            if (strCalcName.Contains("SingleMix"))
                Calculation_Basket.ProductData.ProductType = true;

            if (calc.GetResult() is CalculationResult)
            {
                CreateQuote(calc.GetResult() as CalculationResult);
            }
        }

        /// <summary>
        /// Start the Connection Impact
        /// </summary>
        private void tsbConnectionImpact_Click(object sender, EventArgs e)
        {
            ConnectionImpactWrapper connection = ConnectionImpactWrapper.InstanceConnectionImpactWrapper;
            // The connection-impact dialog is opened only when a handler of onConnectionImpactLoadClicked has been assigned.
            if (onConnectionImpactLoadClicked != null)
            {

                CalculationBase calc = GetActiveCalculation();
                onConnectionImpactLoadClicked(ConnectionImpactCaller.Default, calc.GetResult() as CalculationResult, calc, this);
            }
                
            
        }

        #endregion

        #region Getting packaged Feature Values and Converting Calc. results to Product Selector Compatible Format
        /// <summary>
        /// Converts Data Retrieved from Application Product Basket and assigns it for
        /// Product Selector Configurations...Will be useful for upgradation in Two Stage Calculations
        /// and Air Dryer
        /// </summary>
        /// <returns></returns>
        internal static ApplicationResult GetCalcResultFromProductBaskets()
        {
            ApplicationResult appResult = null;

            IApplication app;
            CalculationResult crResult = null;

            XmlNode compNode = null;
            compNode = GetProduct(Convert.ToInt16( Calculation_Basket.ProductData.ProductIndex),Calculation_Basket.ProductData.HEDisplayName);
            XmlNode resultsNode = GetOutputValues(@"CalculatedData", compNode);
            XmlNode miscDataNode = GetOutputValues(@"MiscData", compNode);
            XmlNode heatExchangerNode = GetOutputValues(@"General/HeatExchanger", compNode);
            XmlNode fluidsNode = GetOutputValues(@"General/Fluids", compNode);

            // The engine's TwoStageApplication type is loaded by name through reflection. If it is
            // missing, GetType returns null and creation fails.
            app = (IApplication)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType("SELDALIX.SSP.TwoStageApplication"));
            ApplicationBPHEComponent appComp = null;
            // Only Radiator and Two-Stage units set appComp. Any other unit type leaves it null,
            // which fails when its description is read below.
            if (Calculation_Basket.ProductData.BPHEUnitType == BPHEType.Radiator)
            {
                appComp = (ApplicationBPHEComponent)app.ApplicationComponents["Radiator"];
            }
            else if (Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
            {
                appComp = (ApplicationBPHEComponent)app.ApplicationComponents["Two-Stage"];
            }
            appResult = new ApplicationResult();
            CreateFluid(fluidsNode, app);
            appResult.Fluids.Add(app.FluidInputs[0]);
            appResult.Fluids.Add(app.FluidInputs[1]);
            HeatExchanger hexNode = CreateHeatExchanger(miscDataNode,app,heatExchangerNode.Attributes["Alias"].Value);
            appResult.HeatExchanger = hexNode;
            appResult.Description = appComp.calcmethodforheatexchangers;
            int cnt = 0;
            // Result nodes are matched to EmptyResult by position. FlowType skips without
            // advancing cnt, and a name mismatch skips the value but still advances cnt.
            foreach (XmlNode child in resultsNode)
            {
                if (child.Name == "FlowType")
                {
                    if (child.InnerText == "Counter-Current")
                    {
                        appComp.CounterCurrent = true;
                    }
                    else
                    {
                        appComp.CounterCurrent = false;
                    }
                    continue;
                }
                if ((child.Name==appComp.EmptyResult[cnt].Name))
                {
                    appResult.OutputValues.Add(appComp.EmptyResult[cnt]);
                    // An empty stored value keeps the default from EmptyResult.
                    if (child.InnerText != string.Empty)
                    {
                        appComp.EmptyResult[cnt].Value = Convert.ToDouble(child.InnerText);
                        // The entry just added is the last one, which is no longer at cnt once a
                        // node was skipped.
                        appResult.OutputValues[appResult.OutputValues.Count - 1].SIValue = Convert.ToDouble(child.InnerText);
                        appResult.OutputValues[appResult.OutputValues.Count - 1].Value = Convert.ToDouble(child.InnerText);
                    }
                }
                cnt++;
            }
            if (hexNode != null)
            {
                crResult = new CalculationResult();
                if (crResult != null)
                {
                    crResult.OutputValues = appResult.OutputValues;
                    crResult.HeatExchanger = hexNode;
                    crResult.CalculationMethod = Calculation_Basket.ProductData.CalculationMethod;
                    ////Data formatting..Use this format when writing to db
                    String strXpcData = compNode.Attributes["XPC"].Value;
                    // XPC is stored with '*' as separator and must have at least seven parts (0 to
                    // 6). Split never returns null.
                    string[] XPC = strXpcData.Split('*');
                    if (XPC != null)
                    {
                        crResult.HeatExchanger.XpcClass = XPC[0];
                        crResult.HeatExchanger.XpcType = XPC[1];
                        crResult.HeatExchanger.XpcSize = XPC[2];
                        crResult.HeatExchanger.XpcMaterial = XPC[3];
                        crResult.HeatExchanger.XpcSubtype = XPC[4];
                        crResult.HeatExchanger.XpcExecution = XPC[5];
                        crResult.HeatExchanger.XpcPressure = XPC[6];
                    }

                    
                    {
                        HeatExchangerData xpcData = new HeatExchangerData();
                        if ((crResult.HeatExchanger.XpcClass != null) && (crResult.HeatExchanger.XpcClass.Length> 0))
                        {
                            xpcData.XpcClass = crResult.HeatExchanger.XpcClass;
                        }
                        if ((crResult.HeatExchanger.XpcType != null) && (crResult.HeatExchanger.XpcType.Length> 0))
                        {
                            xpcData.XpcType = crResult.HeatExchanger.XpcType;
                        }
                        if ((crResult.HeatExchanger.XpcSize != null) && (crResult.HeatExchanger.XpcSize.Length> 0))
                        {
                            xpcData.XpcSize = crResult.HeatExchanger.XpcSize;
                        }
                        if ((crResult.HeatExchanger.XpcMaterial != null) && (crResult.HeatExchanger.XpcMaterial.Length> 0))
                        {
                            xpcData.XpcMaterial = crResult.HeatExchanger.XpcMaterial;
                        }
                        if ((crResult.HeatExchanger.XpcSubtype != null) && (crResult.HeatExchanger.XpcSubtype.Length > 0))
                        {
                            xpcData.XpcSubtype = crResult.HeatExchanger.XpcSubtype;
                        }

                        if ((crResult.HeatExchanger.XpcPressure != null) && (crResult.HeatExchanger.XpcPressure.Length > 0))
                        {
                            xpcData.XpcPressure = crResult.HeatExchanger.XpcPressure;
                        }
                        if (crResult.OutputValues !=null)
                        {
                            // The Passes output must exist, or the indexer fails. The SI value is
                            // truncated to an integer.
                            xpcData.Passes = (int?)crResult.OutputValues["Passes"].SIValue;
                        }
                        xpcData.XpcExecution = crResult.HeatExchanger.XpcExecution;
                        // UserData was never set on the new result, so warehouse and factory are
                        // always null here.
                        xpcData.Warehouse = crResult.UserData != null ? ((HeatExchangerData)crResult.UserData).Warehouse : null;
                        xpcData.Factory = crResult.UserData != null ? ((HeatExchangerData)crResult.UserData).Factory : null;
                        xpcData.CalculationResult = crResult;
                        crResult.UserData = xpcData;
                    }
                }
                calcResult = crResult;
            }
            // When the heat exchanger is null, crResult stays null and a null entry is still
            // added.
            appResult.ComponentCalculationResults.Add(crResult);
            return appResult;
        }
        #endregion
    }
}
