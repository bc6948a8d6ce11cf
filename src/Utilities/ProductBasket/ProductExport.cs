using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        private static ProductExport m_ProductExport;

        private XmlTextWriter twProdBask;

        private XmlDocument xmlProdDoc;

        private XmlElement xmlProduct;

        private XmlElement xmlSystem;

        /// <summary>The basket's shared data, read under the names the ProductExport pieces use.</summary>
        private static ProductData ProductData { get { return UserControls.Calculation_Basket.ProductData; } }
        private static SystemData SystemData { get { return UserControls.Calculation_Basket.SystemData; } }

        /// <summary>
        /// Private so GetInstance is the only way to obtain an exporter.
        /// </summary>
        private ProductExport()
        {

        }

        public static ProductExport GetInstance()
        {
            if( m_ProductExport != null )
            {
                return m_ProductExport;
            }

            // Lazily created on first call; the check is not synchronized, so concurrent first
            // calls from different threads may each construct an instance.
            m_ProductExport = new ProductExport();

            return m_ProductExport;
        }

        /// <summary>
        /// Writes the article the product selector chose (ProductData) into a basket entry made
        /// before one was chosen, as ExportToProductBasket writes a new entry of that article: row (the
        /// entry's row of the basket data, whose columns become its CBE when the basket data are
        /// written) gets the plate material and the ratings of the article's CBEMeas row, and the
        /// entry's product element (of a system, its product at position) the product code (XPC) and,
        /// in MiscData where the quote reads them, the plate material and ratings.
        /// </summary>
        internal void CompleteProductInBasket(DataRow row, int productIndex, int position)
        {
            DataRow[] materials = ProductData.ProdSelDataSet.Tables["XPCmaterial"].Select("Material='" + ProductData.ExXPC.Split('*')[3] + "'");
            DataRow[] meas = ProductData.ProdSelDataSet.Tables["CBEMeas"].Select("XPC='" + ProductData.ExXPC + "'");
            string[] values = new string[] { materials.Length > 0 ? materials[0]["Plate"].ToString() : string.Empty, string.Empty, string.Empty, string.Empty };
            if (meas.Length > 0)
            {
                DataRow m = meas[0];
                values[1] = CreateStringToShow(m["CH1PressAlt1"].ToString(), m["CH1PressAlt2"].ToString(), m["CH2PressAlt1"].ToString(), m["CH2PressAlt2"].ToString(), m["CH3PressAlt1"].ToString(), m["CH3PressAlt2"].ToString());
                values[2] = CreateStringToShow(m["TestPressure1"].ToString(), "", m["TestPressure2"].ToString(), "", m["TestPressure3"].ToString(), "");
                values[3] = CreateStringToShow(m["CH1TempAlt1"].ToString(), m["CH1TempAlt2"].ToString(), m["CH2TempAlt1"].ToString(), m["CH2TempAlt2"].ToString(), m["CH3TempAlt1"].ToString(), m["CH3TempAlt2"].ToString());
            }
            string[] columns = { "PlateMaterial", "MaxWorkPress", "TestPress", "MaxWorkTemp" };
            string[] miscNames = { "Material", "MaxOpPressure", "TestPressure", "MaxWorkTemp" };
            string[] units = { null, "bar", "bar", "ºC" };

            XmlElement product = (XmlElement)ProductBasketDataBase.GetProduct(productIndex);
            if (product.Name == "System")
                product = (XmlElement)product.SelectNodes("Product")[position];
            product.SetAttribute("XPC", ProductData.ExXPC);
            XmlElement miscData = product["MiscData"];
            for (int i = 0; i < columns.Length; i++)
            {
                row[columns[i]] = values[i];
                if (miscData[miscNames[i]] != null)
                    miscData.RemoveChild(miscData[miscNames[i]]);
                XmlElement element = AddPBXMLElement(miscNames[i], values[i], miscData);
                if (units[i] != null)
                    element.SetAttribute("Unit", units[i]);
            }
            string folder = Properties.Settings.Default.SDFDataPath;
            if (folder.Equals("") || !Directory.Exists(folder))
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Products";
            product.OwnerDocument.Save(folder + "\\" + Properties.Settings.Default.ProductBasketFileName);
            ProductBasketDataBase.WriteSDFData();
        }

        /// <summary>
        /// Appends an element with the given text to parent (the basket document's elements).
        /// </summary>
        private XmlElement AddPBXMLElement(string name, string value, XmlElement parent)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// Appends an element of doc with the given text to parent.
        /// </summary>
        private static XmlElement AddXMLNode(string name, string value, XmlElement parent, XmlDocument doc)
        {
            XmlElement element = doc.CreateElement(name);
            element.InnerText = value;
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// The same, for the pieces that call it through this.
        /// </summary>
        private XmlElement AddXMLNode(string name, string value, XmlNode parent, XmlDocument doc)
        {
            return AddXMLNode(name, value, (XmlElement)parent, doc);
        }

        /// <summary>
        /// Sets an attribute on element, which stays (or becomes) parent's last child.
        /// </summary>
        private void AddXMLAttribute(XmlElement element, string name, string value, XmlElement parent)
        {
            element.SetAttribute(name, value);
            parent.AppendChild(element);
        }

        /// <summary>
        /// Appends the output value valueName of the product selector's result as an element
        /// (named columnName, or valueName when that is empty) with its unit in the Unit attribute.
        /// A value the result lacks is written empty.
        /// </summary>
        private void AddValueAndUnit(string valueName, string columnName, XmlElement parent, XmlDocument doc)
        {
            AddValueAndUnit(valueName, columnName, ProductData.ProdSelCalcResult, parent, doc);
        }

        /// <summary>
        /// The same, from the given result (a component of a system).
        /// </summary>
        private void AddValueAndUnit(string valueName, string columnName, CalculationResult result, XmlElement parent, XmlDocument doc)
        {
            SSPValue value = result.OutputValues[valueName];
            XmlElement element = AddXMLNode(columnName.Length > 0 ? columnName : valueName, value != null ? value.FormattedValue : string.Empty, parent, doc);
            AddXMLAttribute(element, "Unit", value != null && value.Unit != null ? value.Unit.Name : string.Empty, parent);
        }

        /// <summary>
        /// An SSPValue named name holding value (text) in the metric default unit of the unit group.
        /// </summary>
        private SSPValue MakeSSPValue(string name, string value, string unitGroup)
        {
            SSPValue sspValue = new SSPValue();
            sspValue.Name = name;
            sspValue.Unit = Units.AllUnitGroups[unitGroup].MetricDefault;
            sspValue.Value = Convert.ToDouble(value);
            return sspValue;
        }

        /// <summary>
        /// Joins the ratings of up to three channels, two alternatives each (alt1, alt2, alt1, ...),
        /// into one text: a channel's alternatives with "/", differing channels with " - ",
        /// e.g. "16/25" or "30 - 45". Empty entries are left out.
        /// </summary>
        private static string CreateStringToShow(params string[] values)
        {
            List<string> channels = new List<string>();
            for (int i = 0; i + 1 < values.Length; i += 2)
            {
                string channel = values[i + 1].Length == 0 ? values[i] : (values[i].Length == 0 ? values[i + 1] : values[i] + "/" + values[i + 1]);
                if (channel.Length > 0 && !channels.Contains(channel))
                    channels.Add(channel);
            }
            return string.Join(" - ", channels.ToArray());
        }

        /// <summary>
        /// Strips "/", " ", "-" and "," so the text can be an element name: "PortSize F1/P1" gives "PortSizeF1P1".
        /// </summary>
        private static string RemoveIllegalChars(string p)
        {
            foreach (string illegal in new string[] { "/", " ", "-", "," })
                p = p.Replace(illegal, "");
            return p;
        }

        /// <summary>
        /// Puts in front of sb the path of node (an element of a new product) from its Product down,
        /// under the root of existingProduct's document: "/PRODUCTBASKET/Product/General/HeatExchanger".
        /// The caller inserts the existing product's position after "Product".
        /// </summary>
        private StringBuilder GetXPath(XmlNode existingProduct, XmlNode node, StringBuilder sb)
        {
            for (XmlNode element = node; element is XmlElement; element = element.ParentNode)
            {
                sb.Insert(0, "/" + element.Name);
                if (element.Name == "Product")
                    break;
            }
            sb.Insert(0, "/" + existingProduct.OwnerDocument.DocumentElement.Name);
            return sb;
        }

        /// <summary>
        /// True when other exists and both nodes carry the same attributes with the same values.
        /// ProductIndex, Count and Quantity are not compared: they tell entries apart, not products.
        /// </summary>
        private bool IsAttributesSame(XmlNode node, XmlNode other)
        {
            if (other == null)
                return false;
            List<string> ignored = new List<string>(new string[] { "ProductIndex", "Count", "Quantity" });
            foreach (XmlNode[] pair in new XmlNode[][] { new XmlNode[] { node, other }, new XmlNode[] { other, node } })
            {
                if (pair[0].Attributes == null)
                    continue;
                foreach (XmlAttribute attribute in pair[0].Attributes)
                {
                    if (ignored.Contains(attribute.Name))
                        continue;
                    XmlAttribute match = pair[1].Attributes == null ? null : pair[1].Attributes[attribute.Name];
                    if (match == null || match.Value != attribute.Value)
                        return false;
                }
            }
            return true;
        }
    }

}
