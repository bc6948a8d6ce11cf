using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.FluidEditor;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.ConnImpact;
using SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    // The tools as the main window opens them: pressure drop, fluid editor, multicalc, connection impact.
    public class ToolsJoinTests
    {
        public ToolsJoinTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        private static string FluidsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SELDALIX", "SSP", "Fluids", "Fluids.xml"); }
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
        // the user's Fluids.xml that the engine lists and takes its properties from; its plot opens; the
        // delete dialog removes it again.
        [Fact]
        public void FluidEditorExportsAFluidTheEngineLoadsAndTheDeleteDialogRemoves()
        {
            File.Delete(FluidsFile);
            List<string> messages = CloseMessageBoxes();
            try
            {
                using (Form host = new Form())
                {
                    FluidEditorCtrl editor = OpenFluidEditor(host, "\"Test oil\"\n20;50;80\n870;850;830\n30;12;6\n1,9;2,0;2,1\n0,13;0,125;0,12\n\"Handbook\"\n\"None\"\n");

                    Click(editor, "createFluidToolStripButton_Click", Field<ToolStripButton>(editor, "createFluidToolStripButton"));

                    Assert.Contains("Fluid has been created and saved successfully!!!", messages);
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
    }
}
