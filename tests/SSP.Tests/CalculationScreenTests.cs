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

        // Job 4: every default quickstart opens (its module is an engine calculation, its values load)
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

        // Job 11: an application quickstart gives system results, each with its component results.
        [Fact]
        public void TwoStageQuickstartGivesSystemResultsWithComponentRows()
        {
            IApplication application = (IApplication)Start(DefaultQuickstarts().First(n => n.Attributes["name"].Value == "Two Stage"));
            application.Calculate();

            Assert.NotEmpty(application.Results);
            Assert.All(application.Results, r => Assert.Equal(2, r.ComponentCalculationResults.Count));
        }

        // Job 14: the pressure filter keeps only the models that are made for the chosen pressure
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
        // Job 17: a column added in the column selection and saved is stored in the user settings as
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

        // Job 10: the calculation tab of a single phase calculation calculates from its inputs and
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
            }
            finally
            {
                // As the tab strip closes a tab: the tab leaves the settings' events.
                tab.TabClosing();
                form.Dispose();
            }
        }

        // Job 10, the error path: an input out of its range gets the calculation's message and the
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
        /// <summary>Runs action while a timer closes the message boxes it shows.</summary>
        private static void Answering(Action action)
        {
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!before.Contains(form) && form.Visible && form.GetType().Name == "MessageBoxForm")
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
        private static Calculation StartFromStartPage(MainForm form, string quickstart)
        {
            Control label = All(form.MdiChildren.First(c => c.Name == "start"))
                .First(c => c is AntiAliasingLabel.AntiAliasingLabel && c.Text == quickstart);
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(label, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            Application.DoEvents();
            return (Calculation)form.ActiveMdiChild.Controls[0];
        }

        private static double QuickstartHeatLoad(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return double.Parse(doc.SelectSingleNode("SSP/Quickstart[@module='SELDALIX.SSP.SinglePhase']/InputValue[@name='HeatLoad']").InnerText, CultureInfo.InvariantCulture);
        }

        // Jobs 3, 4 and 16: the start page's quickstart opens its calculation tab; the inputs set as
        // default are what the quickstart starts with from then on, until that default is reset.
        [Fact]
        public void StartPageQuickstartOpensItsTabAndItsInputsCanBeMadeTheDefault()
        {
            string userFile = Path.Combine(Application.LocalUserAppDataPath, "User Quickstarts.xml");
            File.Delete(userFile);
            License license = new License();
            license.Features.Add("SINGLEPHASE");
            MainForm form = null;
            Answering(() =>
            {
                form = new MainForm(license);
                form.Show();
                Pump(() => !form.Updater.IsBusy);
            });
            try
            {
                Calculation tab = StartFromStartPage(form, "Single Phase");
                Assert.Equal(50000, tab.CalculationData.InputValues["HeatLoad"].SIValue);

                tab.CalculationData.InputValues["HeatLoad"].SIValue = 70000;
                FieldInfo setAsDefault = typeof(MainForm).GetField("setAsDefaultToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo resetDefault = typeof(MainForm).GetField("reToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance);
                Answering(() => ((ToolStripMenuItem)setAsDefault.GetValue(form)).PerformClick());
                Assert.Equal(70000, QuickstartHeatLoad(userFile));

                form.AddStartTab();
                Assert.Equal(70000, StartFromStartPage(form, "Single Phase").CalculationData.InputValues["HeatLoad"].SIValue);

                Answering(() => ((ToolStripMenuItem)resetDefault.GetValue(form)).PerformClick());
                Assert.Equal(50000, QuickstartHeatLoad(userFile));
            }
            finally
            {
                foreach (Form child in form.MdiChildren)
                {
                    if (child.Controls.Count > 0 && child.Controls[0] is CalculationBase)
                        ((CalculationBase)child.Controls[0]).TabClosing();
                }
                form.Dispose();
                // The window's statics go back to no window, as before the test.
                MainForm.ActiveCalculation = null;
                MainForm.m_MainForm = null;
                File.Delete(userFile);
            }
        }
    }
}
