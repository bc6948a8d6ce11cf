/*
 * Converts between an in-memory workbook and Excel 2003 SpreadsheetML text. The workbook is a
 * dictionary of named worksheets whose rows hold cells keyed by 1-based column number. Reading the
 * Xml property builds a fresh XmlDocument from the current worksheets and returns it as indented
 * text. Assigning the property clears the worksheets and rebuilds them from the parsed document,
 * and sparse rows are carried both ways through the ss:Index attribute. ExisitngColumnNames parses
 * its own XML argument and leaves the stored worksheets untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data.Common;
using System.Xml;
using System.Globalization;

namespace SELDALIX.SSP
{
    class ExcelXml
    {
        /// <summary>
        /// Keyed by worksheet name. SetXml fills it with Dictionary.Add, so a duplicate sheet name
        /// in loaded XML throws, and GetXml writes sheets in the dictionary's enumeration order.
        /// </summary>
        private Dictionary<string, ExcelXmlWorksheet> m_Worksheets = new Dictionary<string, ExcelXmlWorksheet>();

        public ExcelXml()
        {
        }

        public ExcelXml(string xml)
        {
            Xml = xml;
        }

        /// <summary>
        /// Returns the live dictionary itself, so sheets added or removed through it are what the
        /// next read of Xml serializes.
        /// </summary>
        public Dictionary<string, ExcelXmlWorksheet> Worksheets
        {
            get { return m_Worksheets; }
        }

        public bool Load(string filename)
        {
            return false;
        }

        public bool Save(string filename)
        {
            return false;
        }

        public string Xml
        {
            get
            {
                return GetXml();
            }
            set
            {
                SetXml(value);
            }
        }

        private string GetXml()
        {
            XmlDocument dom = new XmlDocument();

            dom.AppendChild(dom.CreateProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""));

            string name = "urn:schemas-microsoft-com:office:spreadsheet";
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(dom.NameTable);
            nsmgr.AddNamespace(string.Empty, name);
            nsmgr.AddNamespace("ss", name);

            XmlNode workbook = dom.AppendChild(dom.CreateElement("Workbook", name));

            foreach (ExcelXmlWorksheet ws in m_Worksheets.Values)
            {
                XmlNode worksheet = workbook.AppendChild(dom.CreateElement("Worksheet", name));
                worksheet.Attributes.Append(dom.CreateAttribute("ss:Name", name)).Value = ws.Name;

                XmlNode table = worksheet.AppendChild(dom.CreateElement("Table", name));

                foreach (ExcelXmlRow r in ws.Rows)
                {
                    XmlNode row = table.AppendChild(dom.CreateElement("Row", name));

                    bool containsGap = false;
                    int maxColumn = r.MaxIndex;

                    // Columns are walked from 1 through r.MaxIndex, and Cells keys outside that
                    // range are never written. containsGap marks that a column was skipped, so the
                    // next written cell must state its position. For example, keys 1 and 4 with
                    // MaxIndex 4 give a plain Cell, then columns 2 and 3 set the flag, and the
                    // next Cell carries ss:Index="4". A row whose first key is 3 gets ss:Index="3"
                    // on its first cell.
                    for (int columnIndex = 1; columnIndex <= maxColumn; columnIndex++)
                    {
                        if (r.Cells.ContainsKey(columnIndex))
                        {
                            XmlNode cell = row.AppendChild(dom.CreateElement("Cell", name));

                            if (containsGap)
                            {
                                cell.Attributes.Append(dom.CreateAttribute("ss:Index", name)).Value = columnIndex.ToString();
                                containsGap = false;
                            }

                            XmlNode data = cell.AppendChild(dom.CreateElement("Data", name));
                            // Only boxed double, float and int values are typed Number, while
                            // long, decimal, strings and null are written as String.
                            if (IsNumber(r.Cells[columnIndex].Value))
                            {
                                data.Attributes.Append(dom.CreateAttribute("ss:Type", name)).Value = "Number";
                            }
                            else
                            {
                                data.Attributes.Append(dom.CreateAttribute("ss:Type", name)).Value = "String";
                            }

                            // Invariant formatting writes 1.5 as "1.5" whatever the current
                            // culture, which matches the invariant parse in SetXml; a null value
                            // yields empty text.
                            data.InnerText = string.Format(CultureInfo.InvariantCulture, "{0}", r.Cells[columnIndex].Value);
                        }
                        else
                        {
                            containsGap = true;
                        }
                    }
                }
            }

            // The document is saved through an indented XmlTextWriter, which uses UTF-8 when the
            // encoding is null, into memory and then read back as a string. Flushing and rewinding
            // to the start are both needed, or ReadToEnd would return truncated or empty text.
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlTextWriter tw = new XmlTextWriter(ms, null))
                {
                    tw.Formatting = Formatting.Indented;

                    dom.Save(tw);
                    tw.Flush();

                    ms.Seek(0, SeekOrigin.Begin);
                    using (StreamReader r = new StreamReader(ms))
                    {
                        return r.ReadToEnd();
                    }
                }
            }
        }

        private void SetXml(string xml)
        {
            // Clearing first means sheets from an earlier value never survive, and if LoadXml
            // throws, the workbook is left empty.
            m_Worksheets.Clear();
            XmlDocument dom = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities that the
            // text references.
            dom.XmlResolver = null;
            dom.LoadXml(xml);

            string name = "urn:schemas-microsoft-com:office:spreadsheet";
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(dom.NameTable);
            nsmgr.AddNamespace(string.Empty, name);
            nsmgr.AddNamespace("ss", name);
            XmlNodeList worksheets = dom.SelectNodes("/ss:Workbook/ss:Worksheet", nsmgr);
            foreach (XmlNode worksheet in worksheets)
            {
                // The attribute is looked up by the literal qualified name ss:Name, so a sheet
                // without it, or written with another prefix, is skipped entirely.
                XmlAttribute nameAttribute = worksheet.Attributes["ss:Name"];
                if (nameAttribute != null)
                {
                    ExcelXmlWorksheet ws = new ExcelXmlWorksheet(nameAttribute.Value);
                    m_Worksheets.Add(nameAttribute.Value, ws);
                    XmlNodeList rows = worksheet.SelectNodes("ss:Table/ss:Row", nsmgr);
                    foreach (XmlNode row in rows)
                    {
                        ExcelXmlRow r = new ExcelXmlRow();
                        ws.Rows.Add(r);
                        int currentColumnndex = 1;

                        XmlNodeList cells = row.SelectNodes("ss:Cell", nsmgr);
                        foreach (XmlNode cell in cells)
                        {
                            XmlNode data = cell.SelectSingleNode("ss:Data", nsmgr);
                            if (data != null)
                            {
                                XmlAttribute typeAttribute = data.Attributes["ss:Type"];
                                object objectValue;
                                double d;
                                // A value becomes a double only if ss:Type is Number and the text
                                // parses with the invariant culture. Otherwise, including Number
                                // text that does not parse, the raw text is kept as a string.
                                if (typeAttribute != null && typeAttribute.Value == "Number" && double.TryParse(data.InnerText, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                                {
                                    objectValue = d;
                                }
                                else
                                {
                                    objectValue = data.InnerText;
                                }

                                XmlAttribute indexAttribute = cell.Attributes["ss:Index"];
                                int cellIndex;
                                // ss:Index moves the current column, and the cells after it
                                // continue from there. For example, cells A, then B with
                                // ss:Index="5", then C land in columns 1, 5 and 6. An index that
                                // does not parse is ignored.
                                if (indexAttribute != null && int.TryParse(indexAttribute.InnerText, out cellIndex))
                                {
                                    currentColumnndex = cellIndex;
                                }

                                // Cells.Add throws if an ss:Index points back to a column already
                                // filled in this row.
                                r.Cells.Add(currentColumnndex, new ExcelXmlCell(currentColumnndex, objectValue));
                                currentColumnndex++;
                            }
                            else
                            {
                                // A cell without Data stores nothing but still takes up one
                                // column.
                                currentColumnndex++;
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Returns the cell texts of the first row of the worksheet named CalculationName plus "
        /// Outdata" (for example "Pump" gives "Pump Outdata"), in cell order. Names are compared
        /// exactly and case-sensitively. A matching sheet with no rows is passed over. With no
        /// match the result is an empty array, and a header row with no Data cells gives a single
        /// empty string.
        /// </summary>
        internal string[] ExisitngColumnNames(string xml, string CalculationName)
        {
            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;
            dom.LoadXml(xml);
            string name = "urn:schemas-microsoft-com:office:spreadsheet";
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(dom.NameTable);
            nsmgr.AddNamespace(string.Empty, name);
            nsmgr.AddNamespace("ss", name);
            XmlNodeList worksheets = dom.SelectNodes("/ss:Workbook/ss:Worksheet", nsmgr);
            string CalculationNameOutdata = string.Format("{0} Outdata", CalculationName);

            StringBuilder ColumnNamesBuffer = null;

            foreach (XmlNode worksheet in worksheets)
            {
                if (worksheet.Attributes["ss:Name"].Value.ToString().Equals(CalculationNameOutdata))
                {
                    XmlNodeList rows = worksheet.SelectNodes("ss:Table/ss:Row", nsmgr);
                    //xmlnode has header names available
                    if (rows.Count > 0)
                    {
                        XmlNode row = rows[0];
                        XmlNodeList cells = row.SelectNodes("ss:Cell", nsmgr);
                        ColumnNamesBuffer = new StringBuilder();
                        foreach (XmlNode cell in cells)
                        {
                            XmlNode data = cell.SelectSingleNode("ss:Data", nsmgr);
                            if (data != null)
                            {
                                if (ColumnNamesBuffer.Length == 0)
                                {
                                    ColumnNamesBuffer.Append(cell.SelectSingleNode("ss:Data", nsmgr).InnerText);
                                }
                                else
                                {
                                    ColumnNamesBuffer.Append("," + cell.SelectSingleNode("ss:Data", nsmgr).InnerText);
                                }
                            }
                        }
                        string[] Columns = ColumnNamesBuffer.ToString().Split(',');
                        return Columns;
                    }
                }
            }
            return new string[0];
        }

        private bool IsNumber(object p)
        {
            return (p is double || p is double? || p is float || p is float? || p is int);
        }
    }

    /// <summary>
    /// Holds one cell's value and 1-based column number; SetXml sets Index to the same number it
    /// uses as the cell's key in the row's Cells.
    /// </summary>
    internal class ExcelXmlCell
    {
        private object m_Value;
        private int m_Index = 0;

        public ExcelXmlCell()
        {
        }

        public ExcelXmlCell(int index, object value)
        {
            Index = index;
            Value = value;
        }

        public int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
