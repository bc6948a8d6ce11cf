using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Filters;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class CalculationScreenTests
    {
        public CalculationScreenTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>The quickstart elements of the shipped Default Quickstarts.xml.</summary>
        private static List<XmlNode> DefaultQuickstarts()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            return doc.SelectSingleNode("SSP").ChildNodes.Cast<XmlNode>().Where(n => n is XmlElement).ToList();
        }

        /// <summary>A calculation started as the main window starts one: the engine type of the quickstart's module, loaded from its XML.</summary>
        private static object Start(XmlNode quickstart)
        {
            object calculation = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickstart.Attributes["module"].Value));
            if (calculation is ICalculation)
                QuickStart.Load(quickstart.OuterXml, (ICalculation)calculation);
            else
                QuickStart.Load(quickstart.OuterXml, (IApplication)calculation);
            return calculation;
        }

        private static ICalculation StartCalculation(string name)
        {
            return (ICalculation)Start(DefaultQuickstarts().First(n => n.Attributes["name"].Value == name));
        }

        // Every default quickstart opens (its module is an engine calculation, its values load)
        // and calculates to at least one result.
        [Fact]
        public void EveryDefaultQuickstartLoadsAndCalculates()
        {
            List<string> failed = new List<string>();
            foreach (XmlNode quickstart in DefaultQuickstarts())
            {
                object calculation = Start(quickstart);
                int results;
                if (calculation is ICalculation)
                {
                    ((ICalculation)calculation).Calculate();
                    results = ((ICalculation)calculation).Results.Count;
                }
                else
                {
                    ((IApplication)calculation).Calculate();
                    results = ((IApplication)calculation).Results.Count;
                }
                if (results == 0)
                    failed.Add(quickstart.Attributes["name"].Value);
            }
            Assert.Empty(failed);
        }

        // An application quickstart gives system results, each with its component results.
        [Fact]
        public void TwoStageQuickstartGivesSystemResultsWithComponentRows()
        {
            IApplication application = (IApplication)Start(DefaultQuickstarts().First(n => n.Attributes["name"].Value == "Two Stage"));
            application.Calculate();

            Assert.NotEmpty(application.Results);
            Assert.All(application.Results, r => Assert.Equal(2, r.ComponentCalculationResults.Count));
        }

        // An application quickstart loaded again into the same application gives each component
        // the saved models, not those added to the ones it holds; an input the component does not
        // have (saved by another setup) is skipped and the others still load.
        [Fact]
        public void ApplicationQuickstartLoadedAgainGivesEachComponentItsSavedModelsAndKnownInputs()
        {
            string twoStage = DefaultQuickstarts().First(n => n.Attributes["name"].Value == "Two Stage").OuterXml
                .Replace("<Inputs name=\"HeatLoad\">20000</Inputs>", "<Inputs name=\"Fouling\" UnitSet=\"%\">5</Inputs><Inputs name=\"HeatLoad\">20000</Inputs>");
            IApplication application = new TwoStageApplication();

            QuickStart.Load(twoStage, application);
            QuickStart.Load(twoStage, application);

            ApplicationBPHEComponent component = (ApplicationBPHEComponent)application.ApplicationComponents["Radiator"];
            Assert.Equal(new[] { 101, 102, 103 }, component.HeatExchangers.Cast<HeatExchanger>().Select(h => h.ModelID));
            Assert.Equal(20000, component.Inputs["HeatLoad"].SIValue);
            Assert.Equal(new[] { 105 }, ((ApplicationBPHEComponent)application.ApplicationComponents["Two-Stage"]).HeatExchangers.Cast<HeatExchanger>().Select(h => h.ModelID));
        }

        // The pressure filter keeps only the models that are made for the chosen pressure
        // class (of the three single-phase models only B25T has a high-pressure execution).
        [Fact]
        public void PressureFilterDropsModelsWithoutThePressureClass()
        {
            ICalculation unfiltered = StartCalculation("Single Phase");
            unfiltered.Calculate();
            ICalculation filtered = StartCalculation("Single Phase");
            PressureFilter filter = new PressureFilter();
            filter.ExecuteSelection(new FilterSelectionItem("H", "High Pressure", true));
            filtered.Filters.Add(filter);
            filtered.Calculate();

            Assert.Contains(unfiltered.Results, r => r.HeatExchanger.Alias != "B25T");
            Assert.NotEmpty(filtered.Results);
            Assert.All(filtered.Results, r => Assert.Equal("B25T", r.HeatExchanger.Alias));
        }
        // A column added in the column selection and saved is stored in the user settings as
        // this calculation's result columns, which the result grid then reads.
        [Fact]
        public void ColumnSelectionStoresTheChosenResultColumns()
        {
            ICalculation calculation = StartCalculation("Single Phase");
            var permitted = new List<KeyValuePair<string, CalculationOutputInfo>>
            {
                new KeyValuePair<string, CalculationOutputInfo>("SinglePhase",
                    new CalculationOutputInfo("Single Phase", "SELDALIX.SSP.SinglePhase", calculation.EmptyResult, calculation.FluidInputs))
            };
            ColumnsSelection selection = new ColumnsSelection(new License(), "UserColumns", permitted);
            try
            {
                selection.Show();
                ListBox available = (ListBox)selection.Controls.Find("lstBxAvailableValues", true)[0];
                available.SelectedItem = available.Items.Cast<ColumnDataObj>().First(c => c.Key == "LMTD");
                ((Button)selection.Controls.Find("btnAdd", true)[0]).PerformClick();
                ((Button)selection.Controls.Find("btnSave", true)[0]).PerformClick();

                string[] columns = SettingsTools.GetCalculationColumnsFromSettings(calculation);
                Assert.Contains("LMTD", columns);
                Assert.Contains("HeatTransferArea", columns);
            }
            finally
            {
                selection.Close();
                SettingsTools.RemoveCalculationTypeIfExist(calculation);
                Properties.Settings.Default.Save();
            }
        }
        private static Form Host(Control control)
        {
            // Not shown: a shown form stays Mono's active form after it is closed, and later
            // message boxes of other tests would take the disposed form as their owner.
            Form form = new Form();
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.CreateControl();
            return form;
        }

        private static string[] Column(DataGridView grid, string name)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[name].Value).ToArray();
        }

        // The calculation tab of a single phase calculation calculates from its inputs and
        // lists one row per result; the first result is the selected product.
        [Fact]
        public void SinglePhaseTabListsResultsOfItsInputs()
        {
            ICalculation calculation = StartCalculation("Single Phase");
            Calculation tab = new Calculation(calculation, new License(), CALCULATIONINTERFACETYPE.ICALCULATION);
            Form form = Host(tab);
            try
            {
                tab.Calculate();
                DataGridView grid = (DataGridView)tab.Controls.Find("dgvResults", true)[0];
                Assert.True(tab.HasResults());
                Assert.Equal(calculation.Results.Count, grid.Rows.Count);
                Assert.All(Column(grid, "HeatLoad"), v => Assert.Equal("50.0", v));
                Assert.Same(calculation.Results[0], Calculation_Basket.ProductData.ProdSelCalcResult);

                calculation.InputValues["HeatLoad"].SIValue = 80000;
                tab.Calculate();
                Assert.All(Column(grid, "HeatLoad"), v => Assert.Equal("80.0", v));
                // Calculated twice, the tab still listens once to its result list.
                Calculation_Result result = All(tab).OfType<Calculation_Result>().First();
                Assert.Single(((Delegate)Field(result, "OnProductSelector")).GetInvocationList());
                Assert.Single(((Delegate)Field(result, "ClearResultData")).GetInvocationList());
            }
            finally
            {
                // As the tab strip closes a tab: the tab leaves the settings' events.
                tab.TabClosing();
                form.Dispose();
            }
        }

        // The error path: an input out of its range gets the calculation's message and the
        // Calculate button is disabled until the input is corrected.
        [Fact]
        public void OutOfRangeInputDisablesCalculate()
        {
            ICalculation calculation = StartCalculation("Single Phase");
            Calculation_Input input = new Calculation_Input();
            Form form = Host(input);
            try
            {
                input.Calculation = calculation;
                Button calculate = (Button)input.Controls.Find("btnCalculate", true)[0];
                TextBoxWithUnitDynamic overdesign = (TextBoxWithUnitDynamic)input.Controls.Find("Inputs_OS", true)[0];
                MethodInfo leave = typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True(calculate.Enabled);

                overdesign.TextValue = "500";
                leave.Invoke(overdesign, new object[] { new System.ComponentModel.CancelEventArgs() });
                Assert.NotEqual(string.Empty, calculation.InputValues["OS"].ExtraValidationMessage);
                Assert.False(calculate.Enabled);

                overdesign.TextValue = "10";
                leave.Invoke(overdesign, new object[] { new System.ComponentModel.CancelEventArgs() });
                Assert.True(calculate.Enabled);
            }
            finally
            {
                form.Dispose();
            }
        }

        // Up and Down on a whole-number input whose text is no number leave the text as it is.
        [Fact]
        public void UpAndDownOnPlatesTextThatIsNoNumberLeaveTheText()
        {
            Calculation_Input input = new Calculation_Input();
            Form form = Host(input);
            try
            {
                input.Calculation = StartCalculation("Single Phase");
                TextBoxWithUnitDynamic plates = (TextBoxWithUnitDynamic)input.Controls.Find("Inputs_Plates", true)[0];
                Control text = (Control)Field(plates, "tbValue");
                plates.TextValue = "5-";
                Raise(text, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Raise(text, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Assert.Equal("5-", text.Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        // An application tab calculated twice still listens once to its result grid's
        // product and system selection.
        [Fact]
        public void ApplicationTabCalculatedTwiceListensOnceToItsResultSelection()
        {
            MainForm form = StartMainWindow("TWOSTAGEAPPLICATION");
            try
            {
                ApplicationCalculation tab = StartFromStartPage<ApplicationCalculation>(form, "Two Stage");
                tab.Calculate();
                tab.Calculate();
                ApplicationCalculation_Result result = All(tab).OfType<ApplicationCalculation_Result>().First();
                Assert.Single(((Delegate)Field(result, "OnProductSelect")).GetInvocationList());
                Assert.Single(((Delegate)Field(result, "OnSystemSelect")).GetInvocationList());
            }
            finally
            {
                CloseMainWindow(form);
            }
        }
        /// <summary>
        /// Runs action while a timer answers the windows it opens modally: each new message box or
        /// modal form goes once to answer, and is closed when answer does not take it.
        /// </summary>
        internal static void Answering(Action action, Func<Form, bool> answer = null)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Visible && (form.Modal || form.GetType().Name == "MessageBoxForm") && seen.Add(form) && (answer == null || !answer(form)))
                        form.Close();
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
        }

        /// <summary>Answers a message box with Yes (the other windows are left to Answering).</summary>
        private static bool ClickYes(Form form)
        {
            return Click(form, "Yes");
        }

        /// <summary>Answers a message box with No (the other windows are left to Answering).</summary>
        private static bool ClickNo(Form form)
        {
            return Click(form, "No");
        }

        private static bool Click(Form form, string text)
        {
            Button button = All(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", string.Empty) == text);
            if (button != null)
                button.PerformClick();
            return button != null;
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a control's event as its input does (OnClick, OnMouseClick...).</summary>
        private static void Raise(object control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 20000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        /// <summary>Clicks the start page's label of the quickstart, as the user starts it.</summary>
        internal static T StartFromStartPage<T>(MainForm form, string quickstart) where T : CalculationBase
        {
            Control label = All(form.MdiChildren.First(c => c.Name == "start"))
                .First(c => c is AntiAliasingLabel.AntiAliasingLabel && c.Text == quickstart);
            Raise(label, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Application.DoEvents();
            return (T)form.ActiveMdiChild.Controls[0];
        }

        /// <summary>The main window with a licence of the features, made in the test.</summary>
        internal static MainForm StartMainWindow(params string[] features)
        {
            // The health check worker Program.Main makes before the main window (its timer runs it).
            if (Program.WebServiceHealth == null)
            {
                Program.WebServiceHealth = new System.ComponentModel.BackgroundWorker();
                Program.WebServiceHealth.DoWork += Program.WebServiceHealth_DoWork;
            }
            License license = new License();
            foreach (string feature in features)
                license.Features.Add(feature);
            MainForm form = null;
            Answering(() =>
            {
                form = new MainForm(license);
                form.Show();
                Pump(() => !form.Updater.IsBusy);
            });
            return form;
        }

        internal static void CloseMainWindow(MainForm form)
        {
            foreach (Form child in form.MdiChildren)
            {
                if (child.Controls.Count > 0 && child.Controls[0] is CalculationBase)
                {
                    ((CalculationBase)child.Controls[0]).TabClosing();
                    ((CalculationBase)child.Controls[0]).FilterDropDown.FilterDropDown.Dispose();
                }
            }
            form.Dispose();
            // The window's statics go back to no window, as before the test.
            MainForm.ActiveCalculation = null;
            MainForm.m_MainForm = null;
        }

        private static double QuickstartHeatLoad(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return double.Parse(doc.SelectSingleNode("SSP/Quickstart[@module='SELDALIX.SSP.SinglePhase']/InputValue[@name='HeatLoad']").InnerText, CultureInfo.InvariantCulture);
        }

        // The start page's quickstart opens its calculation tab; the inputs set as
        // default are what the quickstart starts with from then on, until that default is reset.
        [Fact]
        public void StartPageQuickstartOpensItsTabAndItsInputsCanBeMadeTheDefault()
        {
            string userFile = Path.Combine(Application.LocalUserAppDataPath, "User Quickstarts.xml");
            File.Delete(userFile);
            MainForm form = StartMainWindow("SINGLEPHASE");
            try
            {
                Calculation tab = StartFromStartPage<Calculation>(form, "Single Phase");
                Assert.Equal(50000, tab.CalculationData.InputValues["HeatLoad"].SIValue);

                tab.CalculationData.InputValues["HeatLoad"].SIValue = 70000;
                FieldInfo setAsDefault = typeof(MainForm).GetField("setAsDefaultToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo resetDefault = typeof(MainForm).GetField("reToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance);
                Answering(() => ((ToolStripMenuItem)setAsDefault.GetValue(form)).PerformClick());
                Assert.Equal(70000, QuickstartHeatLoad(userFile));

                form.AddStartTab();
                Assert.Equal(70000, StartFromStartPage<Calculation>(form, "Single Phase").CalculationData.InputValues["HeatLoad"].SIValue);

                Answering(() => ((ToolStripMenuItem)resetDefault.GetValue(form)).PerformClick());
                Assert.Equal(50000, QuickstartHeatLoad(userFile));
            }
            finally
            {
                CloseMainWindow(form);
                File.Delete(userFile);
            }
        }

        /// <summary>
        /// Opens the fluid box's tree as its button does (after a click in the text, as the box
        /// wants before its tree opens again) and double-clicks the fluid; the dialog that then
        /// asks about the fluid gets value typed into its box textBox, and Ok. Returns that dialog.
        /// </summary>
        private static Form PickFluid(FluidTextBox box, string fluid, string textBox, string value)
        {
            Raise(Field(box, "tbFluid"), "OnClick", EventArgs.Empty);
            Raise(Field(box, "btnFluidTexBox"), "OnClick", EventArgs.Empty);
            TreeView tree = ((Control)Field(box, "m_popUpTreeView")).Controls.OfType<TreeView>().First();
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == fluid);
            Form dialog = null;
            Answering(() => Raise(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0)), form =>
            {
                dialog = form;
                form.Controls.Find(textBox, true)[0].Text = value;
                ((Button)form.Controls.Find("btnOk", true)[0]).PerformClick();
                return true;
            });
            // What was shown is disposed here: left to the finalizers, Mono's would touch X
            // resources already gone at the end of the run.
            ((Control)Field(box, "m_popUp")).Dispose();
            dialog.Dispose();
            return dialog;
        }

        // A fluid picked in a Single Phase calculation's own fluid boxes is asked what it
        // needs: a brine its concentration, a refrigerant its phase and pressure, steam its pressure
        // (the dialogs show bar, the fluid gets Pa), which shows beside the box and gives the steam
        // side its density in the calculation (about 1.5 kg/m³ at 3 bar and 165 °C).
        [Fact]
        public void FluidPickedInTheFluidBoxGetsWhatItsDialogAsks()
        {
            ICalculation calculation = StartCalculation("Single Phase");
            Calculation_Input input = new Calculation_Input();
            Form form = Host(input);
            try
            {
                input.Calculation = calculation;
                FluidTextBox side1 = (FluidTextBox)input.Controls.Find("Fluid1Textbox", true)[0], side2 = (FluidTextBox)input.Controls.Find("Fluid2Textbox", true)[0];
                Assert.IsType<SetPhase>(PickFluid(side2, "R134a", "tbPressure", "5"));
                Assert.True(calculation.FluidInputs[1].Fluid.IsGAS);
                Assert.Equal(500000, calculation.FluidInputs[1].Fluid.Pressure);
                Assert.IsType<SetConcentration>(PickFluid(side2, "Ethylene glycol", "tbConcentration", "30"));
                Assert.Equal(30, calculation.FluidInputs[1].Fluid.Concentration);
                Assert.IsType<SetPressure>(PickFluid(side1, "Steam", "tbPressure", "3"));
                Assert.Equal("3.00 bar", ((Control)Field(side1, "tbExtraInfo")).Text);

                calculation.InputValues["InTemp1"].SIValue = 180;
                calculation.InputValues["OutTemp1"].SIValue = 150;
                calculation.Calculate();
                Assert.NotEmpty(calculation.Results);
                Assert.All(calculation.Results, r => Assert.InRange(r.OutputValues["Density1"].SIValue.Value, 1.4, 1.6));

                // A pressure that is no number gives the fluid the dialog's lowest pressure.
                Assert.Equal(((SetPhase)PickFluid(side2, "R134a", "tbPressure", "1..5")).Min, calculation.FluidInputs[1].Fluid.Pressure);
                PickFluid(side1, "Ethylene glycol", "tbConcentration", "30");
                Assert.Equal(((SetPressure)PickFluid(side1, "Steam", "tbPressure", "3..")).Min, calculation.FluidInputs[0].Fluid.Pressure);
            }
            finally
            {
                form.Dispose();
            }
        }

        // The model checked in the exchanger box's model tree is the only one the
        // calculation then sizes.
        [Fact]
        public void ModelCheckedInTheExchangerTreeIsTheOneCalculated()
        {
            ICalculation calculation = StartCalculation("Single Phase");
            Calculation tab = new Calculation(calculation, new License(), CALCULATIONINTERFACETYPE.ICALCULATION);
            Form form = Host(tab);
            try
            {
                Control box = tab.Controls.Find("Inputs_Heatexchanger", true)[0];
                // A click on the drop-down button drawn at the box's right edge opens the tree.
                Cursor.Position = box.PointToScreen(new System.Drawing.Point(box.Width - 8, box.Height / 2));
                Raise(box, "OnClick", EventArgs.Empty);
                ToolStripDropDown popup = (ToolStripDropDown)Field(box, "m_TreeViewPopupWindow");
                TreeNode family = All(popup).OfType<TreeView>().First().Nodes.Cast<TreeNode>().First(n => n.Text == "B-series");
                family.Checked = false;
                family.Nodes.Cast<TreeNode>().First(n => n.Text == "B56H").Checked = true;
                popup.Close();
                popup.Dispose();
                Assert.Equal("B56H", box.Text);

                tab.Calculate();
                Assert.Equal(new[] { "B56H" }, Models(tab));
            }
            finally
            {
                tab.TabClosing();
                form.Dispose();
            }
        }

        /// <summary>The models of the tab's results.</summary>
        private static string[] Models(Calculation tab)
        {
            return tab.CalculationData.Results.Select(r => r.HeatExchanger.Alias).Distinct().OrderBy(a => a).ToArray();
        }

        // A pressure class chosen in the main window's filter drop-down and saved
        // as default for all calculations goes into Filter.xml, leaves the tab's results to the
        // models of that class and filters the next tab of the calculation as well; Tools > Reset
        // Filter > This Calculation takes the calculation's entry out, All Calculations deletes the file.
        [Fact]
        public void FilterChosenInTheFilterDropDownIsSavedAppliedAndReset()
        {
            string filterFile = Path.Combine(Application.LocalUserAppDataPath, "Filter.xml");
            File.Delete(filterFile);
            MainForm form = StartMainWindow("SINGLEPHASE", "TWOSTAGEAPPLICATION");
            try
            {
                Calculation tab = StartFromStartPage<Calculation>(form, "Single Phase");
                tab.Calculate();
                Assert.Equal(new[] { "B10T", "B25T", "B56H" }, Models(tab));

                ToolStripSplitButton filterButton = (ToolStripSplitButton)Field(form, "toolStripSplitButtonCustomFilters");
                filterButton.ShowDropDown();
                ComboBox pressure = All(tab.FilterDropDown).OfType<ComboBox>().First(c => c.Tag is PressureFilter);
                pressure.SelectedItem = pressure.Items.Cast<FilterSelectionItem>().First(i => i.Name == "H");
                Answering(() => ((Button)tab.FilterDropDown.Controls.Find("SaveButton", true)[0]).PerformClick(), ClickYes);

                XmlDocument saved = new XmlDocument();
                saved.Load(filterFile);
                Assert.Equal("H", saved.SelectSingleNode("SSP/Filter[@calculationName='Single Phase']/Pressure/@name").Value);
                Assert.NotNull(saved.SelectSingleNode("SSP/Filter[@calculationName='Two Stage Application']"));
                Assert.Equal(new[] { "B25T" }, Models(tab));
                // The button itself turns the chosen filter off and on again.
                filterButton.PerformButtonClick();
                Assert.Equal(new[] { "B10T", "B25T", "B56H" }, Models(tab));
                filterButton.PerformButtonClick();
                Assert.Equal(new[] { "B25T" }, Models(tab));

                form.AddStartTab();
                Calculation next = StartFromStartPage<Calculation>(form, "Single Phase");
                next.Calculate();
                Assert.Equal(new[] { "B25T" }, Models(next));

                Answering(() => ((ToolStripItem)Field(form, "tslpResetThisCalculation")).PerformClick());
                saved.Load(filterFile);
                Assert.Null(saved.SelectSingleNode("SSP/Filter[@calculationName='Single Phase']"));
                Assert.NotNull(saved.SelectSingleNode("SSP/Filter[@calculationName='Two Stage Application']"));

                Answering(() => ((ToolStripItem)Field(form, "tslpFilterSettingAllCalculations")).PerformClick(), ClickYes);
                Assert.False(File.Exists(filterFile));
            }
            finally
            {
                CloseMainWindow(form);
                File.Delete(filterFile);
                Properties.Settings.Default.MainForm_FilterSettings_Pressure = string.Empty;
                Properties.Settings.Default.Save();
            }
        }

        // A filter saved for this calculation only in a District Energy tab (which has no
        // intercooler filter box) goes into Filter.xml with its intercooler filter off.
        [Fact]
        public void FilterSavedForADistrictEnergyTabIsWrittenToTheFilterFile()
        {
            string filterFile = Path.Combine(Application.LocalUserAppDataPath, "Filter.xml");
            File.Delete(filterFile);
            MainForm form = StartMainWindow("DISTRICTENERGYAPPLICATION");
            try
            {
                ApplicationCalculation tab = StartFromStartPage<ApplicationCalculation>(form, "District Energy");
                ((ToolStripSplitButton)Field(form, "toolStripSplitButtonCustomFilters")).ShowDropDown();
                ComboBox pressure = All(tab.FilterDropDown).OfType<ComboBox>().First(c => c.Tag is PressureFilter);
                pressure.SelectedItem = pressure.Items.Cast<FilterSelectionItem>().First(i => i.Name == "H");
                Answering(() => ((Button)tab.FilterDropDown.Controls.Find("SaveButton", true)[0]).PerformClick(), ClickNo);

                XmlDocument saved = new XmlDocument();
                saved.Load(filterFile);
                XmlNode filter = saved.SelectSingleNode("SSP/Filter[@calculationName='" + tab.CalculationName + "']");
                Assert.Equal("H", filter.SelectSingleNode("Pressure/@name").Value);
                Assert.Equal("False", filter.SelectSingleNode("ICFilter/@value").Value);
            }
            finally
            {
                CloseMainWindow(form);
                File.Delete(filterFile);
                Properties.Settings.Default.MainForm_FilterSettings_Pressure = string.Empty;
                Properties.Settings.Default.Save();
            }
        }

        private static string[] VisibleColumns(DataGridView grid)
        {
            return grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name).ToArray();
        }

        // "Columns" of the application result grid's header menu opens the column
        // selection; the column added there shows in the grid until "Restore default".
        [Fact]
        public void ColumnAddedFromTheResultGridMenuShowsUntilRestored()
        {
            MainForm form = StartMainWindow("TWOSTAGEAPPLICATION");
            ApplicationCalculation tab = null;
            Form shown = null;
            try
            {
                tab = StartFromStartPage<ApplicationCalculation>(form, "Two Stage");
                tab.Calculate();
                ApplicationCalculation_Result result = All(tab).OfType<ApplicationCalculation_Result>().First();
                DataGridView grid = (DataGridView)result.Controls.Find("treeGridViewResults", true)[0];
                Assert.DoesNotContain("LMTD", VisibleColumns(grid));
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                object selected = grid.Rows[0].Cells["ID"].Value;

                Answering(() => ((ToolStripItem)Field(result, "columnsToolStripMenuItem")).PerformClick(), selection =>
                {
                    ListBox available = (ListBox)selection.Controls.Find("lstBxAvailableValues", true)[0];
                    available.SelectedItem = available.Items.Cast<ColumnDataObj>().First(c => c.Key == "LMTD");
                    ((Button)selection.Controls.Find("btnAdd", true)[0]).PerformClick();
                    ((Button)selection.Controls.Find("btnSaveAndClose", true)[0]).PerformClick();
                    shown = selection;
                    return true;
                });
                // A form shown with ShowDialog is its caller's to dispose; the menu item leaves it.
                shown.Dispose();
                Assert.Contains("LMTD", VisibleColumns(grid));
                // The row selected before the dialog is selected again in the rebuilt grid.
                Assert.Equal(selected, Assert.Single(grid.SelectedRows.Cast<DataGridViewRow>()).Cells["ID"].Value);

                ((ToolStripItem)Field(result, "restoreColumnsToolStripMenuItem")).PerformClick();
                Assert.DoesNotContain("LMTD", VisibleColumns(grid));
            }
            finally
            {
                if (tab != null)
                    SettingsTools.RemoveCalculationTypeIfExist(tab.CalculationData);
                Properties.Settings.Default.Save();
                CloseMainWindow(form);
            }
        }

        // In a Two Stage tab each input stands in the row of its label and under the label of
        // its side (side 1 in the table's column 1, side 2 in column 3); the exchanger box has a row
        // and label of its own.
        [Fact]
        public void TwoStageInputsStandUnderTheirLabelsAndSides()
        {
            IApplication application = (IApplication)Start(DefaultQuickstarts().First(n => n.Attributes["name"].Value == "Two Stage"));
            ApplicationCalculation tab = new ApplicationCalculation(application, new License(), CALCULATIONINTERFACETYPE.IAPPLICATION);
            Form form = Host(tab);
            try
            {
                Func<string, TableLayoutPanelCellPosition> cell = name =>
                {
                    Control control = tab.Controls.Find("Radiator_" + name, true)[0];
                    return ((TableLayoutPanel)control.Parent).GetPositionFromControl(control);
                };
                int row = cell("InTemp1_Lbl").Row;
                Assert.Equal(new TableLayoutPanelCellPosition(1, 0), cell("Side1_Lbl"));
                Assert.Equal(new TableLayoutPanelCellPosition(3, 0), cell("Side2_Lbl"));
                Assert.Equal(new TableLayoutPanelCellPosition(1, row), cell("InTemp1"));
                Assert.Equal(new TableLayoutPanelCellPosition(3, row), cell("InTemp2"));
                Assert.Equal(cell("Heatexchanger_Lbl").Row, cell("Heatexchanger").Row);
            }
            finally
            {
                tab.TabClosing();
                form.Dispose();
            }
        }

        // Each District Energy result row shows the system's heat load (its standard load's), as
        // the other applications' rows show theirs.
        [Fact]
        public void DistrictEnergyResultRowsShowTheirHeatLoad()
        {
            MainForm form = StartMainWindow("DISTRICTENERGYAPPLICATION");
            try
            {
                ApplicationCalculation tab = StartFromStartPage<ApplicationCalculation>(form, "District Energy");
                tab.Calculate();
                DataGridView grid = (DataGridView)tab.Controls.Find("treeGridViewResults", true)[0];
                IApplication application = (IApplication)tab.CalculationData;

                Assert.Equal(application.Results.Cast<ApplicationResult>().Select(r => r.ComponentCalculationResults[0].OutputValues["HeatLoad"].FormattedValue),
                    grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["HeatLoad"].FormattedValue));
            }
            finally
            {
                CloseMainWindow(form);
            }
        }

        // Beside a Two Stage tab, the tab strip's "+" opens a start page whose District
        // Energy opens without an error (its input pane was laid out 100 px high while its calculation
        // was set, below its button panel) and with its Calculate button in view.
        [Fact]
        public void NewTabBesideATwoStageTabOpensAnApplicationWithoutError()
        {
            MainForm form = StartMainWindow("TWOSTAGEAPPLICATION", "DISTRICTENERGYAPPLICATION");
            List<Exception> errors = new List<Exception>();
            ThreadExceptionEventHandler error = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += error;
            try
            {
                StartFromStartPage<ApplicationCalculation>(form, "Two Stage");
                ((MDITabStrip)Field(form, "mdiTabStrip1")).Items["newbutton"].PerformClick();
                ApplicationCalculation tab = StartFromStartPage<ApplicationCalculation>(form, "District Energy");

                Assert.Empty(errors);
                Control calculate = tab.Controls.Find("btnCalculate", true)[0];
                Assert.True(tab.calculation_Input_21.ClientRectangle.Contains(tab.calculation_Input_21.RectangleToClient(calculate.RectangleToScreen(calculate.ClientRectangle))));
            }
            finally
            {
                Application.ThreadException -= error;
                CloseMainWindow(form);
            }
        }
    }
}
