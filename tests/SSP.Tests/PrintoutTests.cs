using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.ESEERPartLoad;
using SELDALIX.SSP.UserControls.ExpandableGridView;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class PrintoutTests
    {
        private const string WordML = "http://schemas.microsoft.com/office/word/2003/wordml";
        private static readonly string ReportFolder = Path.Combine(Path.GetTempPath(), "TempSSPWordML");

        public PrintoutTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>The calculation tab as the main window builds it from the Single Phase default quickstart.</summary>
        private static Calculation SinglePhaseScreen(out ICalculation calculation)
        {
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            XmlNode quickstart = quickstarts.SelectSingleNode("SSP/Quickstart[@name='Single Phase']");
            calculation = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(quickstart.Attributes["module"].Value));
            QuickStart.Load(quickstart.OuterXml, calculation);
            return new Calculation(calculation, new License(), CALCULATIONINTERFACETYPE.ICALCULATION);
        }

        private static string[] ReportFiles()
        {
            return Directory.Exists(ReportFolder) ? Directory.GetFiles(ReportFolder, "*.xml") : new string[0];
        }

        /// <summary>The rows (their cells' texts) of the one report that print writes.</summary>
        private static string[][] PrintedRows(Action print)
        {
            string[] before = ReportFiles();
            Record.Exception(print);
            XmlDocument report = new XmlDocument();
            report.Load(Assert.Single(ReportFiles().Except(before)));
            XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
            ns.AddNamespace("w", WordML);
            return report.SelectNodes("//w:tr", ns).Cast<XmlNode>()
                .Select(r => r.SelectNodes("w:tc", ns).Cast<XmlNode>().Select(c => c.InnerText.Trim()).ToArray()).ToArray();
        }

        // The printout of the selected result (All) is a WordML report in the temporary folder whose
        // pressure-drop row holds the result's calculated values, each under its side, with the unit, and
        // which keeps the last group, the dimensions, to its last row. (The preview step after it needs
        // XSLT.xslt beside the program, Application.StartupPath, which is the test runner's folder here, and a
        // browser: that part is the host's, the stylesheet is tested below.)
        [Fact]
        public void PrintoutOfAResultHoldsItsCalculatedValuesAndDimensions()
        {
            ICalculation calculation;
            Calculation screen = SinglePhaseScreen(out calculation);
            screen.Calculate();
            CalculationResult result = (CalculationResult)screen.GetResult();
            string[] before = ReportFiles();

            Record.Exception(() => screen.CreatePrintout(false, "All"));

            string file = Assert.Single(ReportFiles().Except(before));
            XmlDocument report = new XmlDocument();
            report.Load(file);
            XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
            ns.AddNamespace("w", WordML);
            XmlNode row = report.SelectSingleNode("//w:tr[w:tc[1]/w:p/w:r/w:t='Total pressure drop']", ns);
            string[] cells = row.SelectNodes("w:tc", ns).Cast<XmlNode>().Select(c => c.InnerText.Trim()).ToArray();
            SSPValue dp1 = result.OutputValues["DP1"], dp2 = result.OutputValues["DP2"];
            Assert.Equal(new[] { "Total pressure drop", dp1.Unit.Name, dp1.FormattedValue, "", dp2.FormattedValue }, cells);
            string[] depth = Calculation_Basket.ProductData.ExtraDataForQuote.GetRow("F");
            Assert.Contains(report.SelectNodes("//w:t", ns).Cast<XmlNode>(), t => t.InnerText == depth[2] + " " + depth[5]);
            AssertValidWordML(report);
        }

        /// <summary>Paragraph styles stand first in the paragraph properties, a paragraph has one alignment, text colours are hex RGB and the section's properties close it.</summary>
        private static void AssertValidWordML(XmlDocument report)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
            ns.AddNamespace("w", WordML);
            Assert.Empty(report.SelectNodes("//w:p/w:pStyle", ns));
            Assert.NotEmpty(report.SelectNodes("//w:pPr/w:pStyle", ns));
            Assert.Empty(report.SelectNodes("//w:pPr[w:pStyle/preceding-sibling::*]", ns));
            Assert.All(report.SelectNodes("//w:color/@w:val", ns).Cast<XmlNode>(), c => Assert.Matches("^[0-9a-f]{6}$", c.Value));
            Assert.Null(report.SelectSingleNode("//w:sectPr", ns).NextSibling);
            Assert.Empty(report.SelectNodes("//w:pPr[count(w:jc) > 1]", ns));
        }

        // The Printout button prints in the printout language chosen in the status bar, also on a
        // tab opened before the choice.
        [Fact]
        public void PrintoutButtonPrintsInTheStatusBarsPrintoutLanguage()
        {
            string saved = SettingsTools.DefaultPrintoutLanguage;
            MainForm form = CalculationScreenTests.StartMainWindow("SINGLEPHASE");
            try
            {
                CalculationScreenTests.StartFromStartPage<Calculation>(form, "Single Phase").Calculate();
                ((ToolStripDropDownButton)CalculationScreenTests.Field(form, "PrintOutLang"))
                    .DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Svenska").PerformClick();

                string[][] rows = PrintedRows(((ToolStripSplitButton)CalculationScreenTests.Field(form, "toolStripSplitButtonPrints")).PerformButtonClick);

                Assert.Contains(rows, r => r.Contains("Sida 1"));
            }
            finally
            {
                SettingsTools.DefaultPrintoutLanguage = saved;
                Properties.Settings.Default.Save();
                CalculationScreenTests.CloseMainWindow(form);
            }
        }

        // The plain Printout button with no result: the printout checks for results and writes no report.
        [Fact]
        public void PrintoutWithoutResultWritesNoReport()
        {
            ICalculation calculation;
            Calculation screen = SinglePhaseScreen(out calculation);
            string[] before = ReportFiles();

            PrintWML.CreatePrintout(false, calculation, screen, -1);

            Assert.Empty(ReportFiles().Except(before));
        }

        // Two Stage: printed from a Two Stage tab opened after a Single Phase tab, the Printout
        // button writes the system's document to its end with no error box (none for the overall heat
        // transfer coefficient row); the unit's TOTALS hold its total weight and DIMENSIONS stand over A to F.
        [Fact]
        public void TwoStagePrintoutFromASecondTabWritesItsDocumentToTheEnd()
        {
            MainForm form = CalculationScreenTests.StartMainWindow("SINGLEPHASE", "TWOSTAGEAPPLICATION");
            List<string> boxes = new List<string>();
            try
            {
                CalculationScreenTests.StartFromStartPage<Calculation>(form, "Single Phase").Calculate();
                form.AddStartTab();
                CalculationScreenTests.StartFromStartPage<ApplicationCalculation>(form, "Two Stage").Calculate();
                ToolStripSplitButton print = (ToolStripSplitButton)CalculationScreenTests.Field(form, "toolStripSplitButtonPrints");
                string[] before = ReportFiles();

                CalculationScreenTests.Answering(() => Record.Exception(() => print.PerformButtonClick()), box => { boxes.Add(box.Text); return false; });

                XmlDocument report = new XmlDocument();
                report.Load(Assert.Single(ReportFiles().Except(before)));
                XmlNamespaceManager ns = new XmlNamespaceManager(report.NameTable);
                ns.AddNamespace("w", WordML);
                List<string> texts = report.SelectNodes("//w:t[not(ancestor::w:sectPr)]", ns).Cast<XmlNode>().Select(t => t.InnerText).ToList();
                Assert.Empty(boxes);
                Assert.Equal("Total weight", texts[texts.LastIndexOf("TOTALS") + 1]);
                int dimensions = texts.LastIndexOf("DIMENSIONS");
                Assert.Equal("A", texts[dimensions + 1]);
                Assert.Equal(new[] { "A", "B", "C", "D", "F" }, texts.Skip(dimensions + 1).Where(t => t.Length == 1));
            }
            finally
            {
                CalculationScreenTests.CloseMainWindow(form);
            }
        }

        // Printout > English > All prints a Two Stage result (unweighted, so recommended) with no box;
        // so it does on its tab after a system of another tab (District Energy) was selected, with
        // the dimensions of both its units; English > Technical prints that District Energy system's
        // technical data.
        [Fact]
        public void LanguageAllPrintsATwoStageResult()
        {
            MainForm form = CalculationScreenTests.StartMainWindow("TWOSTAGEAPPLICATION", "DISTRICTENERGYAPPLICATION");
            List<string> boxes = new List<string>();
            try
            {
                CalculationScreenTests.StartFromStartPage<ApplicationCalculation>(form, "Two Stage").Calculate();
                ChildForm twoStage = (ChildForm)form.ActiveMdiChild;
                ToolStripSplitButton print = (ToolStripSplitButton)CalculationScreenTests.Field(form, "toolStripSplitButtonPrints");
                ToolStripMenuItem english = print.DropDownItems.Cast<ToolStripMenuItem>().First(item => (string)item.Tag == "en");

                PrintedRows(() => CalculationScreenTests.Answering(english.DropDownItems.Cast<ToolStripItem>().First(item => item.Text == "All").PerformClick,
                    box => { boxes.Add(box.Text); return false; }));

                Assert.Empty(boxes);

                form.AddStartTab();
                CalculationScreenTests.StartFromStartPage<ApplicationCalculation>(form, "District Energy").Calculate();
                string[][] rows = PrintedRows(() => CalculationScreenTests.Answering(() => twoStage.CreatePrintout("en", "All"), box => { boxes.Add(box.Text); return false; }));

                Assert.Empty(boxes);
                Assert.Equal(2, rows.Count(r => r[0] == "DIMENSIONS"));

                ChildForm districtEnergy = (ChildForm)form.ActiveMdiChild;
                rows = PrintedRows(() => CalculationScreenTests.Answering(() => districtEnergy.CreatePrintout("en", "Technical"), box => { boxes.Add(box.Text); return false; }));

                Assert.Empty(boxes);
                Assert.Contains(rows, r => r[0] == "Heat load");
            }
            finally
            {
                CalculationScreenTests.CloseMainWindow(form);
            }
        }

        // Exporting all results writes a workbook sheet with the header and unit rows and a row per
        // result; exporting the selected result to the same file appends its row to that sheet.
        [Fact]
        public void ExcelExportWritesARowPerResultAndAppendsTheNextExport()
        {
            string savedPath = Properties.Settings.Default.ExcelExport_Path;
            string file = Path.Combine(Path.GetTempPath(), "ssp-printout-export.xml");
            File.Delete(file);
            try
            {
                ICalculation calculation;
                Calculation screen = SinglePhaseScreen(out calculation);
                screen.Calculate();
                CalculationResult selected = (CalculationResult)screen.GetResult();

                screen.SaveExcelFile(file, true);
                ExcelXmlWorksheet sheet = new ExcelXml(File.ReadAllText(file)).Worksheets["Single Phase Outdata"];
                Assert.Equal(2 + calculation.Results.Count, sheet.Rows.Count);

                screen.SaveExcelFile(file, false);
                sheet = new ExcelXml(File.ReadAllText(file)).Worksheets["Single Phase Outdata"];
                Assert.Equal(2 + calculation.Results.Count + 1, sheet.Rows.Count);
                ExcelXmlRow header = sheet.Rows[0], appended = sheet.Rows[sheet.Rows.Count - 1];
                int plates = header.Cells.First(c => (string)c.Value.Value == "Plates").Key;
                Assert.Equal(selected.OutputValues["Plates"].Value.Value, Convert.ToDouble(appended[plates].Value));
            }
            finally
            {
                Properties.Settings.Default.ExcelExport_Path = savedPath;
                Properties.Settings.Default.Save();
            }
        }

        // In the All printout each heading stands over its own rows: TOTALS over the weights and
        // DIMENSIONS over A-F.
        [Fact]
        public void AllPrintoutHasItsHeadingsOverTheirRows()
        {
            ICalculation calculation;
            Calculation screen = SinglePhaseScreen(out calculation);
            screen.Calculate();

            string[][] rows = PrintedRows(() => screen.CreatePrintout(false, "All"));

            Func<string, string> heading = text => rows.Take(Array.FindIndex(rows, r => r.Contains(text))).Last(r => r[0] == "TOTALS" || r[0] == "DIMENSIONS")[0];
            Assert.Equal("TOTALS", heading("Total weight empty"));
            Assert.Equal("DIMENSIONS", heading("A"));
        }

        // With Units : US the dimensions print in inches, converted once from the metric ones,
        // and the filled weight is the empty weight plus the fluids' hold-up mass, as in metric, in lb (it
        // took the density in lb/ft³ as kg/m³, so it printed the empty weight).
        [Fact]
        public void UsPrintoutShowsTheDimensionsAndWeightsConvertedOnce()
        {
            ICalculation calculation;
            Calculation screen = SinglePhaseScreen(out calculation);
            screen.Calculate();
            Func<string[][]> print = () => PrintedRows(() => screen.CreatePrintout(false, "All"));
            Func<string[][], string[]> dimensionA = rows => rows.Select(r => r.SkipWhile(c => c != "A").Skip(1).ToArray()).First(c => c.Length > 0);
            Func<string[][], double[]> weights = rows => new[] { "Total weight empty", "Total weight filled" }
                .Select(name => double.Parse(rows.First(r => r[0] == name)[3].Split(' ')[0])).ToArray();
            string[][] metric = print();
            try
            {
                SettingsTools.DefaultMeasuringSystem = MeasuringSystem.US;
                string[][] us = print();

                Assert.Equal(new[] { "mm", "in" }, new[] { dimensionA(metric)[0], dimensionA(us)[0] });
                Assert.Equal(double.Parse(dimensionA(metric)[1].Split(' ')[0]) / 25.4, double.Parse(dimensionA(us)[1].Split(' ')[0]), 1);
                Assert.True(weights(metric)[1] > weights(metric)[0]);
                Assert.Equal((weights(metric)[1] - weights(metric)[0]) * 2.20462, weights(us)[1] - weights(us)[0], 0.35);
            }
            finally
            {
                SettingsTools.DefaultMeasuringSystem = MeasuringSystem.Metric;
                Properties.Settings.Default.Save();
            }
        }

        // District Energy: with a weighted load condition (ESEER) ticked, the printout of a system's
        // component ends its disclaimer with the system's LMTD at each load, each with its unit, and its
        // Reynolds numbers in load order.
        [Fact]
        public void WeightedDistrictEnergyComponentPrintoutGivesEachLoadsLmtdAndReynoldsNumber()
        {
            MainForm form = CalculationScreenTests.StartMainWindow("DISTRICTENERGYAPPLICATION");
            try
            {
                ApplicationCalculation tab = CalculationScreenTests.StartFromStartPage<ApplicationCalculation>(form, "District Energy");
                ((PartLoadRating)tab.Controls.Find("PartLoadRating", true)[0]).LoadWeightedConditionEnabled = true;
                tab.Calculate();
                TreeGridView grid = (TreeGridView)tab.Controls.Find("treeGridViewResults", true)[0];
                grid.ExpandNode(grid.GetNodeForRow(0));
                grid.CurrentCell = grid.Rows[1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                ToolStripSplitButton print = (ToolStripSplitButton)CalculationScreenTests.Field(form, "toolStripSplitButtonPrints");
                SSPValueCollection system = ((IApplicationOutput)tab.CalculationData).Results[0].OutputValues;
                Func<string, string> lmtd = key => system[key].FormattedValue + system[key].Unit.Name;

                string[] before = ReportFiles();

                CalculationScreenTests.Answering(print.PerformButtonClick);

                XmlDocument report = new XmlDocument();
                report.Load(Assert.Single(ReportFiles().Except(before)));
                string disclaimer = report.GetElementsByTagName("p", WordML).Cast<XmlNode>().Single(p => p.InnerText.Contains("Reynolds numbers")).InnerText;
                Assert.Contains(string.Format("(LMTD performance 100%: {0}, 75% {1}, 50%: {2}, 25%: {3}). Reynolds numbers: 100%: {4}, 75%: {5}, 50%: {6}, 25%: {7}.",
                    lmtd("LMTDStandard"), lmtd("LMTDPartLoad1"), lmtd("LMTDPartLoad2"), lmtd("LMTDPartLoad3"), system["MinReStandard"].FormattedValue,
                    system["MinRePartLoad1"].FormattedValue, system["MinRePartLoad2"].FormattedValue, system["MinRePartLoad3"].FormattedValue), disclaimer);
            }
            finally
            {
                ApplicationCalculation_Input.bIsWeightedLoadCondition = false;
                CalculationScreenTests.CloseMainWindow(form);
            }
        }

        // Without Word: the report GenericWML writes (a header table with a logo sized to its grid and a
        // row added to it, body text, a bordered table with a picture placed while the culture writes
        // decimal commas) becomes Preview.html through XSLT.xslt, the stylesheet the program ships beside
        // SSP.exe, loaded as PrintPreviewWML.CreatePreview loads it; each picture shows at its own size.
        [Fact]
        public void PreviewStylesheetShowsTheTextTablesAndPicturesOfTheReport()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ssp-printout-test");
            Directory.CreateDirectory(folder);
            GenericWML wml = new GenericWML();
            wml.WMLFileName = Path.Combine(folder, "Report.xml");
            wml.NoOfRows = 1;
            wml.NoOfColumns = 2;
            wml.DefaultWmlLayout();
            List<string> boxes = new List<string>();
            CalculationScreenTests.Answering(() =>
            {
                GenericWML.TableLayoutProperties header = wml.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 1, 2, new string[] { "50", "50" }, false);
                wml.InsertImageIntoTable(new Bitmap(400, 100), "Logo", GenericWML.LayoutLocation.Header, 0, 0, "left", 0, 0, 0, 0);
                wml.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, "SSP G7", "Arial", 13, Color.Black, "right", true, false, false);
                wml.AddRowToExistingTable(header.Table);
                wml.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Header, 1, 0, false, "www.example.com", "http://www.example.com/", "Arial", 7, Color.Blue, "left", false, false, false);
                wml.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 1, 1, false, "Version 7", "Arial", 9.5, Color.Black, "right", false, false, false);
                wml.AddBodyText("DUTY REQUIREMENTS", "Arial", 12, "left");
                XmlNode table = wml.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 2, new string[] { "40", "60" }, true);
                wml.InsertTextIntoTable(table, 0, 0, false, "Heat load", "Arial", 9.5, Color.Black, "left", false, false, false);
                wml.InsertTextIntoTable(table, 0, 1, false, "418.6 kW", "Arial", 9.5, Color.Black, "left", false, false, false);
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    wml.InsertImageIntoTable(new Bitmap(4, 3), "Sketch", table, 1, 0, "left", 0, 0, 4, 3);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                wml.InsertTextIntoTable(table, 1, 1, true, "Sketch of the plate", "Arial", 9.5, Color.Black, "left", false, false, false);
            }, box => { boxes.Add(box.Text); return false; });
            Assert.Empty(boxes);
            AssertValidWordML(wml.myDocument);
            wml.myDocument.Save(wml.xmlTxtWriter);
            wml.xmlTxtWriter.Close();

            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XSLT.xslt"), new XsltSettings(false, true), null);
            string html = Path.Combine(folder, "Preview.html");
            xslt.Transform(wml.WMLFileName, html);

            string page = File.ReadAllText(html);
            Assert.Matches(@"<td[^>]*>\s*<p[^>]*><b>SSP G7</b></p>", page);
            Assert.Matches(@"<body[^>]*>(\s*<p[^>]*>.</p>)?\s*<table[^>]*>(.|\n)*</table>\s*<p[^>]*>DUTY REQUIREMENTS</p>\s*<table[^>]*border", page);
            Assert.Matches(@"<tr>\s*<td[^>]*>\s*<p[^>]*>www.example.com</p>\s*</td>\s*<td[^>]*>\s*<p[^>]*>Version 7</p>\s*</td>\s*</tr>", page);
            Assert.Matches(@"<tr>\s*<td[^>]*>\s*<p[^>]*>Heat load</p>\s*</td>\s*<td[^>]*>\s*<p[^>]*>418.6 kW</p>\s*</td>\s*</tr>", page);
            MatchCollection pictures = Regex.Matches(page, "<img src=\"data:image/png;base64,([^\"]+)\" style=\"[^\"]*width:([^;]*)pt;height:([^;]*)pt");
            Assert.Equal(2, pictures.Count);
            foreach (Match picture in pictures)
                using (Image image = Image.FromStream(new MemoryStream(Convert.FromBase64String(picture.Groups[1].Value))))
                    Assert.Equal(new[] { (image.Width * 0.75).ToString(CultureInfo.InvariantCulture), (image.Height * 0.75).ToString(CultureInfo.InvariantCulture) },
                        new[] { picture.Groups[2].Value, picture.Groups[3].Value });
            using (Image sketch = Image.FromStream(new MemoryStream(Convert.FromBase64String(pictures[1].Groups[1].Value))))
                Assert.Equal(new Size(4, 3), sketch.Size);
        }
    }
}
