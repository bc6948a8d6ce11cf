using System.IO;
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
    }
}
