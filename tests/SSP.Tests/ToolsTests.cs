using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.FluidEditor;
using UDFLibrary;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class ToolsTests
    {
        public ToolsTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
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
        // Deleting it removes its element from the file, and the file goes with the last fluid in it.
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

                    Find(list, "Test fluid B").Checked = true;
                    delete.Invoke(dialog, null);

                    Assert.False(File.Exists(file));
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
    }
}
