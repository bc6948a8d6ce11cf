using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.UserControls;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class EngineCalcTests
    {
        public EngineCalcTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        // A quickstart as MainForm.Quickstarts hands it to QuickStart.Load: water on both sides of model 102.
        private static string Quickstart(string calculationType, string inputs)
        {
            string fluid = "<Fluid index=\"{0}\"><Id>1</Id><Name>Water</Name><Gas>False</Gas><Pressure>0</Pressure><Concentration>0</Concentration></Fluid>";
            return "<SSP><Quickstart name=\"Water\" origin=\"Single Phase\" module=\"SELDALIX.SSP.SinglePhase\">" +
                "<CalculationType>" + calculationType + "</CalculationType>" + string.Format(fluid, 0) + string.Format(fluid, 1) +
                "<HeatExchangers><HeatExchanger>102</HeatExchanger></HeatExchangers>" + inputs + "</Quickstart></SSP>";
        }

        private static SinglePhase LoadSinglePhase(string calculationType, string inputs)
        {
            SinglePhase calculation = new SinglePhase();
            QuickStart.Load(Quickstart(calculationType, inputs), calculation);
            return calculation;
        }

        private const string DesignInputs = "<InputValue name=\"InTemp1\">80</InputValue><InputValue name=\"OutTemp1\">60</InputValue>" +
            "<InputValue name=\"Flow1\">0.5</InputValue><InputValue name=\"InTemp2\">20</InputValue><InputValue name=\"OutTemp2\">50</InputValue>";

        // A quickstart loaded into a Single Phase calculation is calculated from its inputs: the
        // duty is m·cp·ΔT of side 1, side 2's flow balances it, and the plates give the area Q/(U·LMTD)
        // with the overdesign the area leaves.
        [Fact]
        public void SinglePhaseDesignFromQuickstartBalancesTheDuty()
        {
            SinglePhase calculation = LoadSinglePhase("Design", DesignInputs);

            calculation.Calculate();

            CalculationResult result = Assert.Single(calculation.Results);
            double cp1 = calculation.FluidInputs[0].Fluid.SpecificHeat(70), cp2 = calculation.FluidInputs[1].Fluid.SpecificHeat(35);
            double q = 0.5 * cp1 * 20;
            Assert.Equal(q, result.OutputValues["HeatLoad"].SIValue.Value, 6);
            Assert.Equal(q / (cp2 * 30), result.OutputValues["Flow2"].SIValue.Value, 6);
            double lmtd = (30 - 40) / Math.Log(30.0 / 40.0);
            Assert.Equal(lmtd, result.OutputValues["LMTD"].SIValue.Value, 6);
            HeatExchanger he = result.HeatExchanger;
            double plates = result.OutputValues["Plates"].SIValue.Value;
            Assert.Equal(Math.Ceiling(q / (he.UValue * lmtd * he.PlateArea)) + 2, plates);
            Assert.Equal((he.UValue * (plates - 2) * he.PlateArea * lmtd / q - 1) * 100, result.OutputValues["OS"].SIValue.Value, 6);
            Assert.Equal("SinglePhase", result.CalculationMethod);
        }

        // The Single Phase printout layout (Printouts.xml, module of the calculation) lists rows that
        // name the calculation's result values, so the printout of a result shows its numbers.
        [Fact]
        public void SinglePhasePrintoutListsTheValuesOfAResult()
        {
            SinglePhase calculation = LoadSinglePhase("Design", DesignInputs);
            calculation.Calculate();
            CalculationResult result = calculation.Results[0];

            PrintOutCollection printOuts = new PrintOutCollection();
            XmlDocument document = new XmlDocument();
            document.Load(Database.GetDatabase().DatabasePath + "Printouts.xml");
            XmlElement layout = (XmlElement)document.SelectSingleNode(string.Format("Printouts/{0}[@{1}='{2}']",
                Printout.THIS, Printout.MODULE, calculation.GetPrintoutModuleName()));
            PrintOut printOut = new PrintOut();
            foreach (XmlElement c in layout.GetElementsByTagName(Column.THIS))
                printOut.Columns.Add(new Column(c.GetAttribute(Column.NAME), int.Parse(c.GetAttribute(Column.INDEX)), c.InnerText, printOut));
            foreach (XmlElement g in layout.GetElementsByTagName(ValueGroup.THIS))
                printOut.ValueGroups.Add(new ValueGroup(g.GetAttribute(ValueGroup.NAME), int.Parse(g.GetAttribute(ValueGroup.INDEX)), g.InnerText, printOut));
            foreach (XmlElement v in layout.GetElementsByTagName(PrintOutValue.THIS))
                printOut.PrintOutValues.Add(new PrintOutValue(v.GetAttribute(PrintOutValue.NAME), int.Parse(v.GetAttribute(PrintOutValue.INDEX)), v.InnerText,
                    v.GetAttribute(PrintOutValue.VALUENAME), v.GetAttribute(PrintOutValue.VALUENAME2), v.GetAttribute(PrintOutValue.FORMAT), false,
                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), v.GetAttribute(PrintOutValue.HORIZONTALALIGNMENT), true),
                    printOut.Columns[v.GetAttribute(PrintOutValue.COLUMN)], printOut.ValueGroups[v.GetAttribute(PrintOutValue.VALUEGROUP)], false, printOut));
            printOuts.Add(printOut);

            foreach (PrintOutValue value in printOuts[0].PrintOutValues)
            {
                Assert.NotNull(value.Column);
                Assert.NotNull(value.Group);
                if (value.Group.Name != ValueGroup.DIMENSIONS)
                    Assert.NotNull(result.OutputValues[value.ValueName]);
            }
            PrintOutValue heatLoad = printOuts[0].PrintOutValues["HeatLoad"];
            Assert.Equal("DutyRequirements", heatLoad.Group.Name);
            Assert.Equal(result.OutputValues["HeatLoad"].SIValue, result.OutputValues[heatLoad.ValueName].SIValue);
            Assert.NotNull(calculation.InputValues[printOuts[0].PrintOutValues["OutTemp2"].Name]);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // The pressure-drop tool offers a choice of side only for a model whose two sides have channels of
        // different types; a symmetric model (both sides of the same type) is calculated on side 1.
        [Fact]
        public void PressureDropToolOffersNoSideChoiceForASymmetricModel()
        {
            using (Pressuredrop tool = new Pressuredrop())
            {
                tool.Show();
                tool.SelectedHeatExchangers.Add(HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias("B25T"));

                Assert.Equal(SinglePhasePressureDropCalculation.CalculatedChannel.Side1, tool.CalculatedChannel);
                tool.GetType().GetMethod("checkinputsforheatExchanger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(tool, new object[] { Field<ExchangerTextBox>(tool, "tbExchanger") });

                Assert.False(Field<ComboBox>(tool, "cmbAsyChannels").Visible);
            }
        }

        // The printout of a Single Phase result with the total footer: the number of channels is followed by
        // the channel type's letter, the total pressure drop (row 110) is marked with the footnote that the
        // note under the report explains; without the footer (connection impact) the mark goes.
        [Fact]
        public void PrintoutMarksTheTotalPressureDropWithTheFootnoteOfTheTotalFooter()
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            XmlNode quickstart = quickstarts.SelectSingleNode("SSP/Quickstart[@name='Single Phase']");
            ICalculation calculation = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickstart.Attributes["module"].Value));
            QuickStart.Load(quickstart.OuterXml, calculation);
            Calculation screen = new Calculation(calculation, new License(), CALCULATIONINTERFACETYPE.ICALCULATION);
            screen.Calculate();
            CalculationResult result = (CalculationResult)screen.GetResult();

            Func<bool, string[]> texts = footer =>
            {
                Record.Exception(() => screen.CreatePrintout(footer, "All"));
                // The report the printout wrote: the last of the files the program lists for deletion.
                System.Collections.ArrayList written = (System.Collections.ArrayList)typeof(PrintPreviewWML)
                    .GetField("wmlFileArrayList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                XmlDocument report = new XmlDocument();
                report.Load((string)written[written.Count - 1]);
                XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
                ns.AddNamespace("w", "http://schemas.microsoft.com/office/word/2003/wordml");
                return report.SelectNodes("//w:t", ns).Cast<XmlNode>().Select(t => t.InnerText).ToArray();
            };

            string[] withFooter = texts(true);
            Assert.Contains("Total pressure drop*", withFooter);
            Assert.Contains("*Excluding pressure drop in connections.", withFooter);
            Assert.Contains(result.OutputValues["Channels11"].FormattedValue + "H", withFooter);
            string[] withoutFooter = texts(false);
            Assert.Contains("Total pressure drop", withoutFooter);
            Assert.DoesNotContain("*Excluding pressure drop in connections.", withoutFooter);
        }

        // Air Dryer: the program sets the air dryer's fluids itself (air, R134a, air in fluids 1-3);
        // its evaporator evaporates the refrigerant and cools the air, by m·cp·ΔT of the air from the
        // precooled temperature to the dew point.
        [Fact]
        public void AirDryerEvaporatorCoolsTheAirWithTheRefrigerantTheProgramSets()
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            IApplication application = new AirDryerApplication();
            QuickStart.Load(quickstarts.SelectSingleNode("SSP/QuickstartApp[@name='Air Dryer']").OuterXml, application);

            application.Calculate();

            CalculationResult evaporator = application.Results[0].ComponentCalculationResults[0];
            Assert.Equal(new[] { 323, 335 }, evaporator.Fluids.Cast<FluidInput>().Select(f => f.Fluid.FluidID));
            double cp = application.FluidInputs[1].Fluid.SpecificHeat((20 + 3) / 2.0);
            Assert.Equal(0.1 * cp * (20 - 3), evaporator.OutputValues["HeatLoad"].SIValue.Value, 6);
        }

        // District Energy rated on a two-stack model: the substation's exchanger may be a two-stack
        // model; the input screen then takes its plates from the stacks' channels (Plates off, channel boxes
        // on) and the result splits each side's channels over the two stacks.
        [Fact]
        public void DistrictEnergyRatesATwoStackModelFromTheChannelsOfItsStacks()
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            XmlElement quickstart = (XmlElement)quickstarts.SelectSingleNode("SSP/QuickstartApp[@name='District Energy']");
            quickstart["CalculationType"].InnerText = "Rating";
            XmlElement component = quickstart["BpheComponent"];
            component["HeatExchangers"].InnerXml = "<HeatExchanger>106</HeatExchanger>";
            foreach (string chan in new[] { "Chan11", "Chan12", "Chan21", "Chan22" })
                component.InnerXml += "<Inputs name=\"" + chan + "\">10</Inputs>";
            IApplication application = new DistrictEnergyApplication();
            QuickStart.Load(quickstart.OuterXml, application);
            Form host = new Form { Size = new System.Drawing.Size(1200, 900) };
            ApplicationCalculation screen = new ApplicationCalculation(application, new License(), CALCULATIONINTERFACETYPE.IAPPLICATION) { Dock = DockStyle.Fill };
            host.Controls.Add(screen);
            host.Show();
            ApplicationCalculation_Input input = screen.calculation_Input_21;

            input.GetType().GetMethod("ValidateInputs", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(input, null);

            Func<string, Control> control = name => (Control)input.GetType().GetMethod("GetControlFromGroupByName", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(input, new object[] { "StandardLoad", name });
            Assert.False(control("Plates").Enabled);
            Assert.True(control("Chan11").Enabled);
            application.Calculate();
            CalculationResult result = application.Results[0].ComponentCalculationResults[0];
            Assert.Equal("B25TM", result.HeatExchanger.Alias);
            Assert.Equal(41, result.OutputValues["Plates"].SIValue);
            Assert.Equal(result.OutputValues["Channels1"].SIValue, result.OutputValues["Channels11"].SIValue + result.OutputValues["Channels12"].SIValue);
            Assert.True(result.OutputValues["Channels12"].SIValue > 0);
            // The result grid listens to unit changes for as long as the program runs; this one goes with the test.
            MethodInfo onUnitChange = typeof(ApplicationCalculation_Result).GetMethod("SettingsTools_OnUnitChange", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 2; i++)
                SettingsTools.OnUnitChange -= (SettingsTools.OnUnitChangeHandler)Delegate.CreateDelegate(typeof(SettingsTools.OnUnitChangeHandler), screen.calculation_Result1, onUnitChange);
            screen.TabClosing();
            host.Dispose();
        }
    }
}
