using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SELDALIX.SSP.UserControls;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class ExcelExportTests
    {
        // The Excel export adds a worksheet per calculation, a header row and a row per result, writes the
        // workbook's Xml to the chosen file and, on the next export, reads that file back to append to it.
        [Fact]
        public void WorkbookWrittenToFileReadsBackWithItsCells()
        {
            var book = new ExcelXml();
            var sheet = new ExcelXmlWorksheet("Single phase");
            book.Worksheets.Add(sheet.Name, sheet);
            var header = new ExcelXmlRow();
            header.Cells.Add(1, new ExcelXmlCell(1, "Heat load"));
            header.Cells.Add(3, new ExcelXmlCell(3, "Plates"));
            sheet.Rows.Add(header);
            var result = new ExcelXmlRow();
            result.Cells.Add(1, new ExcelXmlCell(1, 123.5));
            result.Cells.Add(3, new ExcelXmlCell(3, 40));
            sheet.Rows.Add(result);

            string file = Path.Combine(Path.GetTempPath(), "ssp-export-test.xml");
            File.WriteAllText(file, book.Xml);
            var back = new ExcelXml(File.ReadAllText(file));

            var read = back.Worksheets["Single phase"];
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("Heat load", read[0][1].Value);
            Assert.Equal("Plates", read[0][3].Value);
            Assert.False(read[0].Cells.ContainsKey(2));
            Assert.Equal(123.5, System.Convert.ToDouble(read[1][1].Value));
            Assert.Equal(40.0, System.Convert.ToDouble(read[1][3].Value));
        }

        // The plate-pack column (PPMeas) holds the depth of the result's model at its plate count, one
        // number: a B56H with 41 plates is 11 + 2.4 * 41 = 109.4 mm, which shows as 109.
        [Fact]
        public void ExportWritesThePlatePackDepthOfTheResultsPlateCount()
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            ICalculation calculation = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType("SELDALIX.SSP.SinglePhase"));
            QuickStart.Load(quickstarts.SelectSingleNode("SSP/Quickstart[@name='Single Phase']").OuterXml, calculation);
            calculation.HeatExchangers.Clear();
            calculation.HeatExchangers.Add(HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias("B56H"));
            calculation.Calculate();
            calculation.Results[0].OutputValues["Plates"].SIValue = 41;
            ExcelXml book = new ExcelXml();

            new ExcelXmlMethods { ColumnsToExport = new[] { "PPMeas" } }.ExportOutputToExcelXml(calculation, ref book, 0, false);

            Assert.Equal(109.0, book.Worksheets["Single Phase Outdata"].Rows[2][1].Value);
        }

        // Exporting all results of a District Energy tab writes each system's component results and leaves
        // each its own outputs: the third, at half load, keeps its own heat load.
        [Fact]
        public void DistrictEnergyExportKeepsTheOutputsOfEachComponent()
        {
            string savedPath = Properties.Settings.Default.ExcelExport_Path;
            string file = Path.Combine(Path.GetTempPath(), "ssp-export-de-test.xml");
            File.Delete(file);
            MainForm form = CalculationScreenTests.StartMainWindow("DISTRICTENERGYAPPLICATION");
            try
            {
                ApplicationCalculation tab = CalculationScreenTests.StartFromStartPage<ApplicationCalculation>(form, "District Energy");
                tab.Calculate();
                List<CalculationResult> third = ((IApplication)tab.CalculationData).Results.Cast<ApplicationResult>().Select(r => r.ComponentCalculationResults[2]).ToList();
                double?[] heatLoads = third.Select(r => r.OutputValues["HeatLoad"].SIValue).ToArray();

                tab.SaveExcelFile(file, true);

                Assert.Equal(heatLoads, third.Select(r => r.OutputValues["HeatLoad"].SIValue));
            }
            finally
            {
                Properties.Settings.Default.ExcelExport_Path = savedPath;
                Properties.Settings.Default.Save();
                File.Delete(file);
                CalculationScreenTests.CloseMainWindow(form);
            }
        }
    }
}
