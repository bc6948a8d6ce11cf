using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.FluidEditor;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
using SELDALIX.SSP.UserControls.ConnImpact;
using SELDALIX.SSP.UserControls;
using UDFLibrary;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class ToolsTests : IDisposable
    {
        public ToolsTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        // The message-box closer lives for one test only, so other tests see their own message boxes.
        public void Dispose()
        {
            if (s_MessageCloser != null)
            {
                s_MessageCloser.Dispose();
                s_MessageCloser = null;
            }
        }

        private static string FluidsFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SELDALIX", "SSP", "Fluids"); }
        }

        // A two-phase fluid as the fluid editor's sample table gives it (SI units), made into a user fluid by
        // the fluid library the editor calls.
        private static SSPFluidEditorInterface TwoPhaseFluid(int id, string name)
        {
            DataTable samples = new DataTable();
            foreach (string column in new[] { "Temperature", "BubPressure", "DewPressure", "DensityLiquid", "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor" })
                samples.Columns.Add(column, typeof(double));
            samples.Rows.Add(40, 1000000, 1000000, 1100, 160000, 1500, 1100, 0.07, 0.015, 0.0002, 0.000013);
            samples.Rows.Add(0, 300000, 300000, 1300, 200000, 1300, 900, 0.09, 0.012, 0.0003, 0.000011);
            UDFInfoType info = new UDFInfoType(id, name, "LIQVAP", "", "", "", "", "", "", "", "", false, DateTime.Now, 0, 1, 2, 10, 20, 100, 374, 4000000);
            SSPFluidEditorInterface fluid = new SSPFluidEditorInterface(samples, info);
            fluid.CreateConstants();
            return fluid;
        }

        // Fluid Properties lists, per temperature of the range, the properties the engine gives the fluid at
        // its concentration and pressure, in the default units (density kg/m³, viscosity cP).
        [Fact]
        public void FluidPropertiesListsTheEnginesPropertiesOverTheTemperatureRange()
        {
            using (FluidProperties form = new FluidProperties())
            {
                form.LoadFluid(2, 30, 100000);

                DataTable table = form.PropertiesTable;
                global::SSP.Fluids.Fluid glycol = Database.GetDatabase().FluidDataBase.CreateFluid(2, new global::SSP.Fluids.FluidPropertyType(30, false, 100000));
                Assert.Equal(11, table.Rows.Count);
                Assert.Equal("Temperature [°C]", table.Columns[0].ColumnName);
                Assert.Equal(5, table.Columns.Count);
                Assert.Equal(50.0, (double)table.Rows[5][0]);
                Assert.Equal(glycol.Density(50), (double)table.Rows[5]["Density [kg/m³]"], 6);
                Assert.Equal(glycol.Viscosity(50) * 1000, (double)table.Rows[5]["Dynamic viscosity [cP]"], 6);
                Assert.NotEqual(table.Rows[0]["Density [kg/m³]"], table.Rows[10]["Density [kg/m³]"]);
            }
        }

        // The fluid editor's plot shows the property chosen against temperature. A two-phase fluid without
        // glide has one pressure column in the editor for the library's bubble and dew pressures.
        [Fact]
        public void FluidEditorPlotShowsTheChosenPropertyAgainstTemperature()
        {
            SSPFluidEditorInterface fluid = TwoPhaseFluid(-11, "Plotted");
            string[] items = { "Temperature [°C]", "Pressure [Pa]", "Density [kg/m³]", "Latent heat [J/kg]", "Cp liquid", "Cp vapour", "Lambda liquid", "Lambda vapour", "Mu liquid", "Mu vapour" };
            FluidEditorCtrl.UDFInfo udfInfo = new FluidEditorCtrl.UDFInfo { helpname = "Plotted", category = "LIQVAP", glide = false };

            using (FEGraphForm form = new FEGraphForm(items, fluid.UDFPlotData, udfInfo))
            {
                FluidEditorGraph graph = (FluidEditorGraph)form.Controls[form.Controls.Count - 1];
                ComboBox property = (ComboBox)graph.Controls[1];
                property.SelectedItem = "Latent heat [J/kg]";

                Assert.Equal(3, graph.PlottedItem);
                ZedGraph.IPointList points = graph.PlottedPoints;
                Assert.Equal(2, points.Count);
                Assert.Equal(0.0, points[0].X);
                Assert.Equal(200000.0, points[0].Y);
                Assert.Equal(40.0, points[1].X);
                Assert.Equal(160000.0, points[1].Y);
            }
        }

        // A user fluid saved in the user's fluid folder (the SSP/Fluid element holding the library's data set,
        // as the fluid editor saves it) is listed by the engine and its properties come from its own samples.
        // Deleting one of the file's fluids removes its element from the file.
        [Fact]
        public void UserFluidsAreListedShownAndDeletedFromTheirFile()
        {
            Directory.CreateDirectory(FluidsFolder);
            string file = Path.Combine(FluidsFolder, "ssp-tools-test.xml");
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("SSP"));
            foreach (SSPFluidEditorInterface fluid in new[] { TwoPhaseFluid(-21, "Test fluid A"), TwoPhaseFluid(-22, "Test fluid B") })
            {
                StringWriter xml = new StringWriter();
                fluid.UDFDataSet.WriteXml(xml, XmlWriteMode.WriteSchema);
                XmlElement node = (XmlElement)root.AppendChild(doc.CreateElement("Fluid"));
                node.SetAttribute("name", fluid.UDFDataSet.Tables["Info"].Rows[0][1].ToString());
                node.InnerXml = xml.ToString().Substring(xml.ToString().IndexOf("<UserDefinedFluid", StringComparison.Ordinal));
            }
            doc.Save(file);
            try
            {
                Fluids.LoadFluids();
                Assert.NotNull(Fluids.AllComboFluids.FindFluid("Test fluid A") as ComboUserFluid);
                using (FluidProperties properties = new FluidProperties())
                {
                    properties.LoadFluid(-21, 0, 100000);
                    Assert.Equal(180000.0, (double)properties.PropertiesTable.Rows[2]["Latent heat [kJ/kg]"] * 1000, 6);
                }

                using (DeletefluidfromSSP dialog = new DeletefluidfromSSP())
                {
                    dialog.Show();
                    ListView list = (ListView)dialog.Controls.Find("listviewDeleteFluid", true)[0];
                    MethodInfo delete = typeof(DeletefluidfromSSP).GetMethod("DeleteFluidFromList", BindingFlags.NonPublic | BindingFlags.Instance);
                    ListViewItem a = Find(list, "Test fluid A");
                    Assert.NotNull(Find(list, "Test fluid B"));

                    a.Checked = true;
                    delete.Invoke(dialog, null);

                    Assert.Null(Find(list, "Test fluid A"));
                    Fluids.LoadFluids();
                    Assert.Null(Fluids.AllComboFluids.FindFluid("Test fluid A"));
                    Assert.NotNull(Fluids.AllComboFluids.FindFluid("Test fluid B"));

                }
            }
            finally
            {
                File.Delete(file);
                Fluids.LoadFluids();
            }
        }

        private static ListViewItem Find(ListView list, string text)
        {
            foreach (ListViewItem item in list.Items)
                if (item.Text == text)
                    return item;
            return null;
        }



        private static string FluidsFile
        {
            get { return Path.Combine(FluidsFolder, "Fluids.xml"); }
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Click(object target, string handler, object sender)
        {
            target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { sender, EventArgs.Empty });
        }

        private static readonly List<string> s_Messages = new List<string>();
        private static System.Windows.Forms.Timer s_MessageCloser;

        // The message boxes the tools show are closed as they open; their texts are kept.
        private static List<string> CloseMessageBoxes()
        {
            s_Messages.Clear();
            if (s_MessageCloser == null)
            {
                s_MessageCloser = new System.Windows.Forms.Timer();
                s_MessageCloser.Interval = 100;
                s_MessageCloser.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            s_Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
                            form.Close();
                            break;
                        }
                };
                s_MessageCloser.Start();
            }
            return s_Messages;
        }

        // The pressure-drop tool gives, for the model and the fluid, the pressure drop of each flow of the
        // range the engine's channel correlation gives (side 1, one pass, ten channels, 25 °C).
        [Fact]
        public void PressureDropToolGivesThePressureDropOfEachFlowForTheModel()
        {
            using (Pressuredrop tool = new Pressuredrop())
            {
                tool.Show();
                HeatExchanger model = HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias("B25T");
                tool.SelectedHeatExchangers.Add(model);
                DataTable flows = new DataTable();
                flows.Columns.Add("Flow [kg/s]");
                flows.Columns.Add("Pressure drop [kPa]");
                foreach (string flow in new[] { "0.1", "0.5", "1", "", "", "", "" })
                    flows.Rows.Add(flow, "");
                tool.pdgrid.DataSource = flows;
                tool.pdgrid.m_SelectedGridColumn = 0;

                tool.CalculateRange();

                global::SSP.Fluids.Fluid water = Database.GetDatabase().FluidDataBase.CreateFluid(1, new global::SSP.Fluids.FluidPropertyType(0, false, 0));
                double expected = new SinglePhasePressureDropCalculation().CalculatePressureDrop(model,
                    SinglePhasePressureDropCalculation.CalculatedChannel.Side1, new[] { water, water }, 1, 10, 25, 0.5);
                Assert.Equal(expected / 1000, Convert.ToDouble(tool.pdgrid.dgvRange[1, 1].Value), 2);
                Assert.True(Convert.ToDouble(tool.pdgrid.dgvRange[1, 2].Value) > Convert.ToDouble(tool.pdgrid.dgvRange[1, 1].Value));
                Assert.Equal(string.Empty, tool.pdgrid.dgvRange[1, 3].Value.ToString());
            }
        }

        // Switching the pressure-drop tool to CIP and back leaves the flow box one key-press handler, so a
        // keystroke calculates once; Tab on the last row of its grid stays on that row.
        [Fact]
        public void PressureDropToolBackFromCipHandlesAKeyOnceAndTabStaysOnTheLastRow()
        {
            using (Pressuredrop tool = new Pressuredrop())
            {
                tool.Show();
                Field<RadioButton>(tool, "rbCIP").Checked = true;
                Field<RadioButton>(tool, "rbPressuredrop").Checked = true;

                Assert.Single(Field<Delegate>(Field<TextBoxWithUnit>(tool, "tbuFlow"), "OnInputValueKeyPress").GetInvocationList());

                DataGridView grid = tool.pdgrid.dgvRange;
                grid.CurrentCell = grid[1, grid.RowCount - 1];
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Tab) });
                Assert.Equal(grid.RowCount - 1, grid.CurrentCell.RowIndex);
            }
        }

        // The pressure-drop tool lists the models whose restriction rows name a feature of the licence and a
        // licensed calculation (SetupValidHeatExchangerslists, here its filter for a Single Phase licence):
        // the engine's rows name the feature of the calculation they serve.
        [Fact]
        public void PressureDropToolListsTheModelsOfTheLicensedCalculation()
        {
            DataView rows = new DataView(Database.GetDatabase().Data.Tables["ModelRestrictions"], "(FeatureID = 'SINGLEPHASE' ) AND FeatureID NOT IN "
                + "('ICEXCHANGERS','TWOSTAGEAPPLICATION','SINGLEMIX') AND (CalcMethodID = 'SINGLEPHASE' ) AND FluidID IS Null ", "ModelID DESC", DataViewRowState.CurrentRows);
            Assert.Equal(new[] { 105, 104, 103, 102, 101 }, rows.Cast<DataRowView>().Select(row => (int)row["ModelID"]));
        }

        private static FluidEditorCtrl OpenFluidEditor(Form host, string sffLines)
        {
            FluidEditorCtrl editor = new FluidEditorCtrl();
            host.Controls.Add(editor);
            host.Show();
            string sff = Path.Combine(Path.GetTempPath(), "ssp-tools-test.sff");
            File.WriteAllText(sff, sffLines);
            editor.GetType().GetMethod("LoadSFF", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { sff });
            Field<TextBox>(editor, "tbApprovedBy").Text = "Test";
            return editor;
        }

        // A fluid opened from a sample file (.sff) in the fluid editor and exported becomes a user fluid in
        // the user's Fluids.xml, with the chemical name entered on the form (also in the user information
        // the editor saves), that the engine lists and takes its properties from; its plot opens; the delete
        // dialog removes it again. The fluid boxes drop the saved fluid from their recently used fluids and
        // go on remembering as many fluids as before.
        [Fact]
        public void FluidEditorExportsAFluidTheEngineLoadsAndTheDeleteDialogRemoves()
        {
            File.Delete(FluidsFile);
            List<string> messages = CloseMessageBoxes();
            MyLimitedDistinctQueueOfRecentlyUsedFluid savedRecent = Settings.Default.RecentlyUsedFluids;
            LimitedDistinctQueue<RecentlyUsedFluid> recent = new LimitedDistinctQueue<RecentlyUsedFluid>(10);
            recent.Enqueue(new RecentlyUsedFluid(string.Empty, 1, "Water"));
            recent.Enqueue(new RecentlyUsedFluid(string.Empty, -30, "Test oil"));
            Settings.Default.RecentlyUsedFluids = recent;
            try
            {
                using (Form host = new Form())
                using (FluidTextBox box = new FluidTextBox(new FluidInput(FluidInputTypes.Fluid)))
                {
                    FluidEditorCtrl editor = OpenFluidEditor(host, "\"Test oil\"\n20;50;80\n870;850;830\n30;12;6\n1,9;2,0;2,1\n0,13;0,125;0,12\n\"Handbook\"\n\"None\"\n");
                    Field<TextBox>(editor, "tbChemicalName").Text = "Polyalphaolefin";
                    Field<TextBox>(editor, "tbChemicalForm").Text = "C30H62";

                    Click(editor, "createFluidToolStripButton_Click", Field<ToolStripButton>(editor, "createFluidToolStripButton"));

                    Assert.Contains("Fluid has been created and saved successfully!!!", messages);
                    Assert.Contains("Polyalphaolefin", File.ReadAllText(FluidsFile));
                    DataRow userInfo = ((DataTable)editor.GetType().GetMethod("GetUserInfoDataTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null)).Rows[0];
                    Assert.Equal(new object[] { "Polyalphaolefin", "C30H62" }, new[] { userInfo["Chemical"], userInfo["ChemicalForm"] });

                    recent = Settings.Default.RecentlyUsedFluids;
                    Assert.Equal(new[] { "Water" }, recent.Select(f => f.FluidName));
                    recent.Enqueue(new RecentlyUsedFluid(string.Empty, 2, "Ethylene glycol"));
                    recent.Enqueue(new RecentlyUsedFluid(string.Empty, 3, "Propylene glycol"));
                    Assert.Equal(new[] { "Water", "Ethylene glycol", "Propylene glycol" }, recent.Select(f => f.FluidName));
                    ComboUserFluid listed = Fluids.AllComboFluids.FindFluid("Test oil") as ComboUserFluid;
                    Assert.NotNull(listed);
                    FluidInput input = new FluidInput(FluidInputTypes.Fluid);
                    input.CreateFluid(listed.ID, false, 100000, 0);
                    Assert.Equal(840, input.Fluid.Density(65), 6);
                    Assert.Equal(0.009, input.Fluid.Viscosity(65), 6);

                    Click(editor, "plotToolStripButton_Click", Field<ToolStripButton>(editor, "plotToolStripButton"));
                    FEGraphForm plot = (FEGraphForm)Application.OpenForms["FEGraphForm"];
                    Assert.Equal(3, ((FluidEditorGraph)plot.Controls[0]).PlottedPoints.Count);
                    plot.Close();
                }
                using (DeletefluidfromSSP dialog = new DeletefluidfromSSP())
                {
                    dialog.Show();
                    ListView list = (ListView)dialog.Controls.Find("listviewDeleteFluid", true)[0];
                    foreach (ListViewItem item in list.Items)
                        item.Checked = item.Text == "Test oil";
                    typeof(DeletefluidfromSSP).GetMethod("DeleteFluidFromList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
                }
                Fluids.LoadFluids();
                Assert.Null(Fluids.AllComboFluids.FindFluid("Test oil"));
                Assert.False(File.Exists(FluidsFile));
            }
            finally
            {
                File.Delete(FluidsFile);
                Fluids.LoadFluids();
                Settings.Default.RecentlyUsedFluids = savedRecent;
                Settings.Default.Save();
            }
        }

        // A column with fewer than two samples stops the export with the column's name, and nothing is saved.
        [Fact]
        public void FluidEditorRefusesAColumnWithoutTwoSamples()
        {
            File.Delete(FluidsFile);
            List<string> messages = CloseMessageBoxes();
            using (Form host = new Form())
            {
                FluidEditorCtrl editor = OpenFluidEditor(host, "\"Thin oil\"\n20;50;80\n870;850;830\n30;12;6\n1,9;2,0;2,1\n0,13;0,125;0,12\n\"Handbook\"\n\"None\"\n");
                DataGridView grid = Field<DataGridView>(editor, "gvFluid");
                grid[4, 1].Value = DBNull.Value;
                grid[4, 2].Value = DBNull.Value;

                Click(editor, "createFluidToolStripButton_Click", Field<ToolStripButton>(editor, "createFluidToolStripButton"));

                Assert.Contains(messages, m => m.Contains("Dynamic Viscosity [Ns/m²]") && m.Contains("insufficient sample data"));
                Assert.False(File.Exists(FluidsFile));
            }
        }

        // Multicalc writes the calculation's input workbook, then calculates each of its cases and writes
        // the results of each case to the output workbook; a case the engine cannot size is written as such.
        [Fact]
        public void MulticalcCalculatesTheCasesOfAWorkbookAndWritesTheirResults()
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            XmlNode singlePhase = quickstarts.SelectSingleNode("SSP/Quickstart[@name='Single Phase']");
            SortedList<string, MainForm.QuickStartHelper> list = new SortedList<string, MainForm.QuickStartHelper>();
            list.Add("Single Phase", new MainForm.QuickStartHelper(singlePhase.Attributes["module"].Value, singlePhase.OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
            using (Multicalc multicalc = new Multicalc())
            {
                multicalc.AddQuickstarts(list);
                ExcelXml input = multicalc.CreateInputWorkbook("Single Phase");
                ExcelXmlWorksheet sheet = input.Worksheets["Single Phase Indata"];
                ExcelXmlRow first = sheet.Rows[2];
                int heatLoad = -1;
                foreach (KeyValuePair<int, ExcelXmlCell> cell in sheet.Rows[0].Cells)
                    if ((string)cell.Value.Value == "HeatLoad")
                        heatLoad = cell.Key;
                foreach (double load in new[] { 100.0, 1e9 })
                {
                    ExcelXmlRow row = new ExcelXmlRow();
                    foreach (KeyValuePair<int, ExcelXmlCell> cell in first.Cells)
                        row.Cells.Add(cell.Key, new ExcelXmlCell(cell.Key, cell.Key == heatLoad ? (object)load : cell.Value.Value));
                    sheet.Rows.Add(row);
                }
                input = new ExcelXml(input.Xml);
                ExcelXml output = new ExcelXml();

                int calculated = multicalc.CalculateCases("Single Phase", input, output, false, null);

                Assert.Equal(2, calculated);
                ExcelXmlWorksheet results = new ExcelXml(output.Xml).Worksheets["Single Phase Outdata"];
                Assert.Equal(2 + 3, results.Rows.Count);
                Assert.Equal("HeatLoad", results.Rows[0].Cells[2].Value);
                Assert.Equal(50.0, Convert.ToDouble(results.Rows[2].Cells[2].Value));
                Assert.Equal(100.0, Convert.ToDouble(results.Rows[3].Cells[2].Value));
                Assert.True(Convert.ToDouble(results.Rows[3].Cells[3].Value) > Convert.ToDouble(results.Rows[2].Cells[3].Value));
                Assert.Equal("Case 3: no heat exchanger fulfils the input", results.Rows[4].Cells[1].Value);
            }
        }

        // Connection impact lists the ports of the result's layout; a connection chosen on a port gets the
        // connection's pressure drop and velocity from the engine, and a connection too small for the flow
        // is warned for in the warnings list.
        [Fact]
        public void ConnectionImpactCalculatesAChosenConnectionAndListsItsWarnings()
        {
            ICalculation calc = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType("SELDALIX.SSP.SinglePhase"));
            calc.FluidInputs[0].CreateFluid(1, false, 100000, 0);
            calc.FluidInputs[1].CreateFluid(1, false, 100000, 0);
            calc.InputValues["HeatLoad"].SIValue = 300000;
            calc.InputValues["InTemp1"].SIValue = 80;
            calc.InputValues["OutTemp1"].SIValue = 70;
            calc.InputValues["InTemp2"].SIValue = 20;
            calc.InputValues["OutTemp2"].SIValue = 30;
            ((CalculationMethod)calc).SelectHeatExchangersByFluid(1);
            calc.Calculate();
            CalculationResult result = calc.Results[0];
            License license = new License();
            license.Features.Add("SINGLEPHASE");
            license.Features.Add("CONNECTIONIMPACT");
            Calculation calculation = new Calculation(calc, license, CALCULATIONINTERFACETYPE.ICALCULATION);

            ConnectionImpactWrapper.InstanceConnectionImpactWrapper.ShowConnectionImpact(ConnectionImpactCaller.Default, result, calculation, null);
            ConnectionImpactForm form = ConnectionImpactWrapper.InstanceConnectionImpactWrapper.Form;
            try
            {
                ConnectionImpact impact = (ConnectionImpact)form.Controls[0];
                Assert.Equal(new[] { "F1:", "F4:", "F3:", "F2:" }, impact.Selectors.ConvertAll(s => s.PortName).ToArray());
                SelectorData inlet = impact.Selectors[0];
                DataRowView connection = null;
                foreach (DataRowView row in inlet.Connections)
                    if (row["ArtNo"].ToString() != "0")
                        connection = row;

                impact.SelectConnection(inlet, connection);

                Assert.True(inlet.PressureDrop > 0);
                Assert.True(inlet.Velocity > 3);
                DataGridView warnings = (DataGridView)impact.Warnings.Controls.Find("warningGridView", true)[0];
                Assert.Equal(1, warnings.Rows.Count);
                Assert.Equal("F1", warnings.Rows[0].Cells[1].Value);
                Assert.Contains("velocity", (string)warnings.Rows[0].Cells[2].Value);
            }
            finally
            {
                form.Close();
            }
        }

        private static void Pump(int milliseconds)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
        }

        // The main window (MainWindowTests.StartMainWindow) with a licence for single phase and connection
        // impact, its Single Phase quickstart calculated in a tab.
        private static MainForm CalculatedMainWindow()
        {
            if (Program.WebServiceHealth == null)
            {
                Program.WebServiceHealth = new System.ComponentModel.BackgroundWorker();
                Program.WebServiceHealth.DoWork += Program.WebServiceHealth_DoWork;
            }
            License license = new License();
            license.Features.AddRange(new[] { "SINGLEPHASE", "CONNECTIONIMPACT" });
            CloseMessageBoxes();
            MainForm form = new MainForm(license, new Splash());
            form.Show();
            while (form.Updater.IsBusy)
                Pump(10);
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            Assert.True(form.OpenQuickStartCalculation("SELDALIX.SSP.SinglePhase", quickstarts.SelectSingleNode("SSP/Quickstart[@name='Single Phase']").OuterXml, CALCULATIONINTERFACETYPE.ICALCULATION));
            form.GetActiveCalculation().Calculate();
            Pump(300);
            return form;
        }

        private static void CloseMainWindow(MainForm form)
        {
            foreach (Form tool in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Owner == form).ToList())
                tool.Dispose();
            form.GetActiveCalculation().TabClosing();
            form.Dispose();
            MainForm.ActiveCalculation = null;
            MainForm.m_MainForm = null;
        }

        // The main window's Tools menu and toolbar open their tools, its unit converter converts; Connection
        // Impact (shown for a licence with CONNECTIONIMPACT) opens on the selected result of the calculation tab.
        [Fact]
        public void MainWindowEntriesOpenTheirToolsAndConnectionImpactTheSelectedResult()
        {
            MainForm form = CalculatedMainWindow();
            try
            {
                foreach (KeyValuePair<string, Type> entry in new Dictionary<string, Type> { { "tsmiPressuredrop", typeof(Pressuredrop) }, { "tsbMulticalc", typeof(Multicalc) }, { "tsmiFluidProperties", typeof(FluidProperties) }, { "tsmiFluidEditor", typeof(SELDALIX.SSP.FluidEditor.FluidEditor) } })
                {
                    Field<ToolStripItem>(form, entry.Key).PerformClick();
                    Form tool = Application.OpenForms.Cast<Form>().Single(f => f.GetType() == entry.Value);
                    Assert.True(tool.Visible);
                    tool.Dispose();
                }

                // The unit converter (its start-page entry is hidden): 2 bar is 200 kPa.
                form.UnitConverter();
                Form converter = Application.OpenForms.Cast<Form>().Single(f => f is UnitConverter);
                Field<ComboBox>(converter, "cbUnitGroups").SelectedItem = Units.AllUnitGroups["Pressure"];
                Field<ComboBox>(converter, "cbFromUnit").SelectedIndex = 2;
                Field<ComboBox>(converter, "cbToUnit").SelectedIndex = 1;
                Assert.Equal("bar kPa", Field<ComboBox>(converter, "cbFromUnit").Text + " " + Field<ComboBox>(converter, "cbToUnit").Text);
                Field<TextBox>(converter, "tbInput").Text = "2";
                Assert.Equal("200", Field<Label>(converter, "lblResult").Text);
                converter.Dispose();

                Field<ToolStripItem>(form, "tsbConnectionImpact").PerformClick();

                ConnectionImpactForm impact = ConnectionImpactWrapper.InstanceConnectionImpactWrapper.Form;
                Assert.True(impact.Visible);
                Assert.Same(form, impact.Owner);
                CalculationResult selected = (CalculationResult)form.GetActiveCalculation().GetResult();
                Assert.Equal(selected.HeatExchanger.Alias, Field<Label>(impact.Controls[0], "lblHeader").Text);
                Assert.Equal(4, ((ConnectionImpact)impact.Controls[0]).Selectors.Count);
            }
            finally
            {
                CloseMainWindow(form);
            }
        }

        // Connection impact's Print button prints the calculation (WordML in the temporary folder) with the
        // ports' chosen connections, the inlet connection's pressure drop, and a side total that includes it
        // (so without the note that totals exclude the connections); the result keeps its own total.
        [Fact]
        public void ConnectionImpactPrintoutHoldsThePortsConnectionsAndTheirPressureDrop()
        {
            MainForm form = CalculatedMainWindow();
            try
            {
                CalculationResult result = (CalculationResult)form.GetActiveCalculation().GetResult();
                double total = (double)result.OutputValues["DP1"].SIValue;
                Field<ToolStripItem>(form, "tsbConnectionImpact").PerformClick();
                ConnectionImpact impact = (ConnectionImpact)ConnectionImpactWrapper.InstanceConnectionImpactWrapper.Form.Controls[0];
                SelectorData inlet = impact.Selectors[0];
                DataRowView connection = inlet.Connections.Cast<DataRowView>().Last(r => r["ArtNo"].ToString() != "0");
                impact.SelectConnection(inlet, connection);
                string folder = Path.Combine(Path.GetTempPath(), "TempSSPWordML");
                string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0];

                // The viewer started after the report is written (Word, or the HTML preview's browser) is the host's.
                Record.Exception(() => Field<Button>(impact, "btnPrint").PerformClick());

                XmlDocument report = new XmlDocument();
                report.Load(Directory.GetFiles(folder, "*.xml").Except(before).Single());
                XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
                ns.AddNamespace("w", "http://schemas.microsoft.com/office/word/2003/wordml");
                Func<string, string[]> row = text => report.SelectSingleNode("//w:tr[w:tc[1]/w:p/w:r/w:t='" + text + "']", ns).SelectNodes("w:tc", ns).Cast<XmlNode>().Select(c => c.InnerText.Trim()).ToArray();
                Assert.DoesNotContain("Excluding pressure drop in connections", report.InnerText);
                string[] port = report.SelectNodes("//w:p[w:r/w:t='F1']/w:r/w:t", ns).Cast<XmlNode>().Select(t => t.InnerText).ToArray();
                Assert.Equal("F1", port[0]);
                Assert.Contains("[ArtNo:" + connection["ArtNo"] + ",", port[2]);
                Assert.Equal(inlet.PressureDrop / 1000, double.Parse(row("- inlet connections")[2], CultureInfo.InvariantCulture), 0.006);
                Assert.Equal((total + inlet.PressureDrop) / 1000, double.Parse(row("Total pressure drop")[2], CultureInfo.InvariantCulture), 0.006);
                Assert.Equal(total, (double)result.OutputValues["DP1"].SIValue);
            }
            finally
            {
                CloseMainWindow(form);
            }
        }
    }
}
