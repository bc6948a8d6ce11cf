using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Xsl;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class PrintoutTests
    {
        // Job 18 without Word: the report GenericWML writes (a header table, body text, a bordered table with
        // a picture) becomes Preview.html through XSLT.xslt, the stylesheet the program ships beside SSP.exe,
        // loaded as PrintPreviewWML.CreatePreview loads it.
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
            wml.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 1, 2, new string[] { "50", "50" }, false);
            wml.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, "SSP G7", "Arial", 13, Color.Black, "right", true, false, false);
            wml.AddBodyText("DUTY REQUIREMENTS", "Arial", 12, "left");
            XmlNode table = wml.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 2, new string[] { "40", "60" }, true);
            wml.InsertTextIntoTable(table, 0, 0, false, "Heat load", "Arial", 9.5, Color.Black, "left", false, false, false);
            wml.InsertTextIntoTable(table, 0, 1, false, "418.6 kW", "Arial", 9.5, Color.Black, "left", false, false, false);
            wml.InsertImageIntoTable(new Bitmap(4, 3), "Sketch", table, 1, 0, "left", 0, 0, 4, 3);
            wml.myDocument.Save(wml.xmlTxtWriter);
            wml.xmlTxtWriter.Close();

            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XSLT.xslt"), new XsltSettings(false, true), null);
            string html = Path.Combine(folder, "Preview.html");
            xslt.Transform(wml.WMLFileName, html);

            string page = File.ReadAllText(html);
            Assert.Matches(@"<td[^>]*>\s*<p[^>]*><b>SSP G7</b></p>", page);
            Assert.Matches(@"<body[^>]*>(\s*<p[^>]*>.</p>)?\s*<table[^>]*>(.|\n)*</table>\s*<p[^>]*>DUTY REQUIREMENTS</p>\s*<table[^>]*border", page);
            Assert.Matches(@"<tr>\s*<td[^>]*>\s*<p[^>]*>Heat load</p>\s*</td>\s*<td[^>]*>\s*<p[^>]*>418.6 kW</p>\s*</td>\s*</tr>", page);
            Match picture = Regex.Match(page, "<img src=\"data:image/png;base64,([^\"]+)\"");
            using (Image sketch = Image.FromStream(new MemoryStream(Convert.FromBase64String(picture.Groups[1].Value))))
                Assert.Equal(new Size(4, 3), sketch.Size);
        }
    }
}
