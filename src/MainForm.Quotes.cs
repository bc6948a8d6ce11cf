/*
 * Turns a product held in the product basket into a printed quote. BrowseProducts_StartQuote reads
 * the basket rows for a product index and collects accessory article numbers from the AddArtNo1 to
 * AddArtNo10 columns. It looks up each accessory's denomination in the Accessories table and
 * passes both to CreatQuoteFromProduct, first showing a product selector when a single-row product
 * has the ArtNo "null". When the quote dialog raises its create event, QuoteCreationStart picks
 * the two-stage, short or normal layout. CreateNormalVersionQuote builds a PrintOut layout from
 * Printouts.xml, writes extra CBE values into the basket XML and hands everything to
 * PrintPreviewWML.QuoteReport.
 */
namespace SELDALIX.SSP {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Web;
    using System.Windows.Forms;
    using System.Xml;
    using SELDALIX.SSP.Utilities;
    using ZedGraph;

    internal partial class MainForm : Form {

        /// <summary>
        /// Starts a quote for the basket product with this index; sender and e are not read. With
        /// more than one matching row, the first row's accessories fill the first pair of arrays
        /// and the second row's fill the second pair. With a single row, only the first pair is
        /// filled and null is passed for the second pair.
        /// </summary>
        private void BrowseProducts_StartQuote(object sender, EventArgs e, int ProductIndex) {
			// Stored in the shared field so that every denomination lookup below reads the current
			// Accessories table.
			dtAccessoriesDetails = Database.GetDatabase().Products.Tables["Accessories"];
            String ConnectionSizeString = string.Empty;
            List<string> SelAccessory_ArtNoList = new List<string>();
            List<string> SelAccessory_DenumList = new List<string>();
            List<string> SelAccessory_ArtNoList2 = new List<string>();
            List<string> SelAccessory_DenumList2 = new List<string>();
            // The filter compares ProductIndex as text, so index 7 gives the filter
            // ProductIndex='7'; the number of rows returned decides which branch runs below.
            DataRow[] dr = Utilities.ProductBasket.ProductBasketDataBase.SDFData.Select("ProductIndex='" + ProductIndex + "'");
            if (dr.Length > 1) {
                xmlProductToQuote = (XmlElement)Utilities.ProductBasket.ProductBasketDataBase.GetProduct(ProductIndex);
                // Each row has ten accessory columns, AddArtNo1 to AddArtNo10, and one holding the
                // text "null" counts as empty. Only the part before the first '/' is kept, so
                // "1234/5" yields "1234"; a first part equal to "null" is skipped as well.
                for (int i = 1; i <= 10; i++) {
                    if (!dr[0]["AddArtNo" + i].Equals("null")) {
                        string[] accMainNo = dr[0]["AddArtNo" + i].ToString().Split(new Char[] { '/' });
                        ConnectionSizeString = accMainNo[0];
                        if (!ConnectionSizeString.Equals("null")) {
                            SelAccessory_ArtNoList.Add(ConnectionSizeString);
                        }
                    }
                    // Same extraction as above, but from the second row into the second list, so
                    // the two rows' accessories never mix.
                    if (!dr[1]["AddArtNo" + i].Equals("null")) {
                        string[] accMainNo = dr[1]["AddArtNo" + i].ToString().Split(new Char[] { '/' });
                        ConnectionSizeString = accMainNo[0];
                        if (!ConnectionSizeString.Equals("null")) {
                            SelAccessory_ArtNoList2.Add(ConnectionSizeString);
                        }
                    }
                }

                // Each article number is looked up by ArtNo and the Denomination of the first
                // match is appended. The ArtNo and Denum lists therefore stay parallel, with entry
                // n of one belonging to entry n of the other.
                foreach (string ArtNo in SelAccessory_ArtNoList) {
                    DataRow[] DrArray = dtAccessoriesDetails.Select("ArtNo='" + ArtNo + "'");
                    SelAccessory_DenumList.Add(DrArray[0]["Denomination"].ToString());
                }
                foreach (string ArtNo in SelAccessory_ArtNoList2) {
                    DataRow[] DrArray1 = dtAccessoriesDetails.Select("ArtNo='" + ArtNo + "'");
                    SelAccessory_DenumList2.Add(DrArray1[0]["Denomination"].ToString());
                }
                // Both pairs of parallel arrays go to the quote together with the basket element
                // for this product index.
                this.CreatQuoteFromProduct(xmlProductToQuote, SelAccessory_ArtNoList.ToArray(), SelAccessory_DenumList.ToArray(), SelAccessory_ArtNoList2.ToArray(), SelAccessory_DenumList2.ToArray());
            }
            else {
                // Single-row product: only the first row's accessory columns are read, using the
                // same "null" and '/' rules as above.
                for (int i = 1; i <= 10; i++) {
                    if (!dr[0]["AddArtNo" + i].Equals("null")) {
                        string[] accMainNo = dr[0]["AddArtNo" + i].ToString().Split(new Char[] { '/' });
                        ConnectionSizeString = accMainNo[0];
                        if (!ConnectionSizeString.Equals("null")) {
                            SelAccessory_ArtNoList.Add(ConnectionSizeString);
                        }
                    }
                }
                foreach (string ArtNo in SelAccessory_ArtNoList) {
                    DataRow[] DrArray = dtAccessoriesDetails.Select("ArtNo='" + ArtNo + "'");
                    SelAccessory_DenumList.Add(DrArray[0]["Denomination"].ToString());
                }
                // The Type column is a '*'-separated string that is handed to SetXPCToProductData
                // if the selector has to be shown.
                string ProductType = dr[0]["Type"].ToString();
                string SelAccessory_ArtNo = string.Empty;
                SelAccessory_ArtNo = dr[0]["ArtNo"].ToString();
                // An ArtNo of "null" means the row has no chosen article yet, so the product
                // selector is shown first. The quote is created only when that dialog returns OK;
                // on any other result the method ends without a quote.
                if (SelAccessory_ArtNo.Equals("null")) {
                    {
                        UserControls.ProductSelector.ProductSelect ProductSelect = new UserControls.ProductSelector.ProductSelect();
                        string[] strXPC = ProductType.Split(new Char[] { '*' });
                        // This runs before LoadData, so the product data already holds the split
                        // Type parts when the selector loads the row.
                        SetXPCToProductData(null, strXPC);
                        ProductSelect.LoadData(ProductIndex);
                        ProductSelect.RowInSDFData = ProductIndex;
                        ProductSelect.StartPosition = FormStartPosition.CenterScreen;
                        if (ProductSelect.ShowDialog(this) == DialogResult.OK) {
                            // The basket element is fetched only after the dialog closes, so it
                            // reflects the basket as it stands once the selection is made.
                            xmlProductToQuote = (XmlElement)Utilities.ProductBasket.ProductBasketDataBase.GetProduct(ProductIndex);
                            this.CreatQuoteFromProduct(xmlProductToQuote, SelAccessory_ArtNoList.ToArray(), SelAccessory_DenumList.ToArray(), null, null);
                        }
                    }
                }
                else {
                    // A row that already has an ArtNo goes straight to the quote, with null for
                    // the second accessory pair.
                    xmlProductToQuote = (XmlElement)Utilities.ProductBasket.ProductBasketDataBase.GetProduct(ProductIndex);
                    this.CreatQuoteFromProduct(xmlProductToQuote, SelAccessory_ArtNoList.ToArray(), SelAccessory_DenumList.ToArray(), null, null);
                }
            }
        }


        /// <summary>
        /// Handles the quote dialog's create event. The sender is cast to QuoteDialog, so this
        /// handler only works when wired to that dialog. The handler forwards the dialog's product
        /// XML and both pairs of accessory arrays unchanged.
        /// </summary>
        private void newQuote_OnQuoteCreate(object sender, SELDALIX.SSP.Dialogs.QuoteContent cont) {
            QuoteCreationStart(((Dialogs.QuoteDialog)sender).xmlCurrentProductData, cont, ((Dialogs.QuoteDialog)sender).Ariclenumber, ((Dialogs.QuoteDialog)sender).Denomination, ((Dialogs.QuoteDialog)sender).AricleNo2S, ((Dialogs.QuoteDialog)sender).Denomination2S);
        }

        /// <summary>
        /// Chooses the layout by checking three cases in order. An element named "System" gets the
        /// two-stage quote. Otherwise the short quote is used when the QuoteShortVersion setting is
        /// on and CalculationMethod is "SinglePhase"; because of the &amp;&amp; the attribute is
        /// read only when the setting is on. Every other product gets the normal quote. The second
        /// accessory pair reaches only the two-stage path.
        /// </summary>
        private void QuoteCreationStart(XmlElement xmlProductBasketData, Dialogs.QuoteContent cont, string[] strArticleNo, string[] strDenomination, string[] strArticleNo2S, string[] strDenomination2S) {
            if (xmlProductBasketData.Name.Equals("System"))
            {
                CreateTwoStageNormalVersionQuote(xmlProductBasketData, cont, strArticleNo, strDenomination, strArticleNo2S, strDenomination2S);
            }
            else if (SELDALIX.SSP.Properties.Settings.Default.QuoteShortVersion && xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString().Equals("SinglePhase")) {
                CreateShortVersionQuote(xmlProductBasketData, cont, strArticleNo, strDenomination);
            }
            else {
                CreateNormalVersionQuote(xmlProductBasketData, cont, strArticleNo, strDenomination);
            }
        }

        /// <summary>
        /// Normal version of quote.
        /// </summary>
        private void CreateNormalVersionQuote(XmlElement xmlProductBasketData, Dialogs.QuoteContent cont, string[] strArticleNo, string[] strDenomination) {
            // doc holds Printouts.xml. po collects the columns, value groups, values and image
            // that describe the printed layout, and it is filled completely before being passed to
            // QuoteReport.
            XmlDocument doc = new XmlDocument();
            PrintOut po = new PrintOut();
            string strCalcMethod = string.Empty;
            // CrossFlow stays as the default whenever the FlowType text is neither
            // "Counter-Current" nor "Co-Current".
            FlowType flowT = FlowType.CrossFlow;
            // The module name is "SELDALIX.SSP." plus CalculationMethod, e.g.
            // "SELDALIX.SSP.Condenser". It picks the Printout node in Printouts.xml.
            strCalcMethod = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
            strCalcMethod = string.Format("SELDALIX.SSP.{0}", strCalcMethod);
            // The flow type comes from the CalculatedData/FlowType text of the basket element and
            // later feeds the counter-current flag for connection layouts.
            String flowTypeText = xmlProductBasketData.SelectSingleNode("CalculatedData/FlowType").InnerText;
            if (flowTypeText == "Counter-Current") {
                flowT = FlowType.CounterCurrent;
            }
            else if (flowTypeText == "Co-Current") {
                flowT = FlowType.CoCurrent;
            }
            if (xmlProductBasketData != null) {
                // The DisplayName attribute is used when present, and the CalculationMethod value
                // is used otherwise.
                string displayName = xmlProductBasketData.HasAttribute("DisplayName") ? xmlProductBasketData.Attributes["DisplayName"].Value : xmlProductBasketData.Attributes["CalculationMethod"].Value;
                doc.Load(Database.GetDatabase().DatabasePath + "Printouts.xml");
                // The module and display name are joined with '|'. For example,
                // "SELDALIX.SSP.SinglePhase|District Energy Application" switches to the module
                // SELDALIX.SSP.SinglePhaseDE, so that product type reads its own Printout node.
                // Every other pair keeps the module name built above.
                string doscType = string.Format("{0}|{1}", strCalcMethod, displayName);
                switch (doscType) {
                    case "SELDALIX.SSP.SinglePhase|District Energy Application":
                        strCalcMethod = "SELDALIX.SSP.SinglePhaseDE";
                        break;
                    default:
                        strCalcMethod = strCalcMethod;
                        break;
                }
                try {
                    // Selects the Printout node whose module attribute equals strCalcMethod. Any
                    // exception thrown while reading the layout or the basket data inside this try
                    // block is shown in a message box, and the method then returns without a
                    // report.
                    XmlNode printOutNode = doc.SelectSingleNode("Printouts/Printout[@module='" + strCalcMethod + "']");
                    XmlNodeList nodes = ((XmlElement)printOutNode).GetElementsByTagName("Column");
                    for (int i = 0; i < nodes.Count; i++) {
                        // Each Column is built from its name, its integer index attribute, its
                        // inner text and the owning po. A non-numeric index makes int.Parse throw,
                        // which the catch below reports.
                        po.Columns.Add(new Column(nodes[i].Attributes["name"].Value, int.Parse(nodes[i].Attributes["index"].Value), nodes[i].InnerText, po));
                    }
                    // Columns and value groups must be loaded before the values, because each
                    // Value looks up its column and valueGroup by name in these collections.
                    nodes = ((XmlElement)printOutNode).GetElementsByTagName("ValueGroup");
                    for (int i = 0; i < nodes.Count; i++) {
                        po.ValueGroups.Add(new ValueGroup(nodes[i].Attributes["name"].Value, int.Parse(nodes[i].Attributes["index"].Value), nodes[i].InnerText, po));
                    }
                    nodes = ((XmlElement)printOutNode).GetElementsByTagName("Value");
                    for (int i = 0; i < nodes.Count; i++) {
                        bool mergeValues = false;
                        // mergeValues ends up true only when the attribute is present and parses
                        // as true. A missing or unparsable attribute leaves it false.
                        if (nodes[i].Attributes["mergeValues"] != null && !Boolean.TryParse(nodes[i].Attributes["mergeValues"].Value, out mergeValues))
                            mergeValues = false;

                        // valueName2 and format are optional and default to empty strings.
                        // horizontalAlignment is parsed into the enum ignoring case. column and
                        // valueGroup must name entries that were loaded above.
                        po.PrintOutValues.Add(new PrintOutValue(nodes[i].Attributes["name"].Value,
                            int.Parse(nodes[i].Attributes["index"].Value),
                            nodes[i].InnerText,
                            nodes[i].Attributes["valueName"].Value,
                            nodes[i].Attributes["valueName2"] != null ? nodes[i].Attributes["valueName2"].Value : string.Empty,
                            nodes[i].Attributes["format"] != null ? nodes[i].Attributes["format"].Value : string.Empty,
                            false,
                            (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), nodes[i].Attributes["horizontalAlignment"].Value, true),
                            po.Columns[nodes[i].Attributes["column"].Value],
                            po.ValueGroups[nodes[i].Attributes["valueGroup"].Value],
                            mergeValues,
                            po));
                    }
                    // The sketch and alias come from the General/HeatExchanger attributes. The
                    // image is placed under the text of the Dimensions value group.
                    XmlElement HeatExchanger = xmlProductBasketData["General"]["HeatExchanger"];
                    string sketch = HeatExchanger.GetAttribute("Sketch");
                    string name = HeatExchanger.GetAttribute("Alias");
                    po.PrintOutImages.Add(new PrintoutImage(name, 320, sketch, "HeatExchangerData", HorizontalAlignment.Left, PrintoutImage.ImagePosition.UnderText, po.ValueGroups["Dimensions"]));
                    // Implementating Selection Details.
                    int j = 0;
                    // j counts the added values so that each one gets the index 2000 + j. For
                    // example, after three DimensionalData children j is 3, and the Material row
                    // then gets index 2003.
                    XmlElement selection = xmlProductBasketData["DimensionalData"];
                    // Checking for CBE LT Application
                    if ((xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !String.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))) {
                        // These lines overwrite the Text attributes of the four PortSize elements
                        // in the basket XML. Each new Text is the translated port-size label
                        // followed by the port pair, for example "F1/P1".
                        selection["PortSizeF1P1"].Attributes["Text"].Value = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize") + " F1/P1";
                        selection["PortSizeF2P2"].Attributes["Text"].Value = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize") + " F2/P2";
                        selection["PortSizeF3P3"].Attributes["Text"].Value = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize") + " F3/P3";
                        selection["PortSizeF4P4"].Attributes["Text"].Value = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize") + " F4/P4";

                        XmlNodeList nl = selection.ChildNodes;
                        // j is advanced for every child node, including one without attributes, so
                        // that each child keeps a fixed offset.
                        foreach (XmlNode elem in nl) {
                            if (elem.Attributes != null) {
                                // A child whose name already matches a value from Printouts.xml
                                // keeps that definition. Any other child is appended in the
                                // General column, in the value group named by its ValueGroup
                                // attribute, with its Text as the label.
                                int indexOfElem = po.PrintOutValues.GetIndexOf(elem.Name);
                                if (indexOfElem == -1) {
                                    po.PrintOutValues.Add(new PrintOutValue(elem.Name,
                                        2000 + j,
                                        elem.Attributes["Text"].Value,
                                        elem.Name,
                                        String.Empty,
                                        string.Empty,
                                        false,
                                        HorizontalAlignment.Left,
                                        po.Columns["General"],
                                        po.ValueGroups[elem.Attributes["ValueGroup"].Value],
                                        false,
                                        po));
                                }
                            }
                            ++j;
                        }
                    }
                    // The Material row is added whenever a plate material is selected, whether or
                    // not the product is CBE, and it goes to the Totals group.
                    if (!string.IsNullOrEmpty(UserControls.Calculation_Basket.ProductData.SelMaterial)) {
                        {
                            po.PrintOutValues.Add(new PrintOutValue("Material",
                                                                    2000 + j,
                                                                    FormTranslator.PrintoutTranslate("PlateMaterial", SettingsTools.DefaultPrintoutLanguage, "Plate material"),
                                                                    "Material",
                                                                    String.Empty,
                                                                    string.Empty,
                                                                    false,
                                                                    HorizontalAlignment.Left,
                                                                    po.Columns["General"],
                                                                    po.ValueGroups["Totals"],
                                                                    false,
                                                                    po));
                            j++;
                        }
                    }

                    // Adds three fixed rows to Totals: maximum operating pressure, test pressure
                    // and maximum working temperature. Their value names must match data the
                    // report can resolve.
                    if ((xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !String.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))) {
                        po.PrintOutValues.Add(new PrintOutValue("MaxOpPressure",
                            2000 + j,
                            FormTranslator.PrintoutTranslate("MaxOperatingPressure", SettingsTools.DefaultPrintoutLanguage, "Max operating pressure"),
                            "MaxOpPressure",
                            String.Empty,
                            string.Empty,
                            false,
                            HorizontalAlignment.Left,
                            po.Columns["General"],
                            po.ValueGroups["Totals"],
                            false,
                            po));
                        j++;
                        po.PrintOutValues.Add(new PrintOutValue("TestPressure",
                            2000 + j,
                            FormTranslator.PrintoutTranslate("TestPressure", SettingsTools.DefaultPrintoutLanguage, "Test pressure"),
                            "TestPressure",
                            String.Empty,
                            string.Empty,
                            false,
                            HorizontalAlignment.Left,
                            po.Columns["General"],
                            po.ValueGroups["Totals"],
                            false,
                            po));
                        j++;
                        po.PrintOutValues.Add(new PrintOutValue("MaxWorkTemp",
                            2000 + j,
                            FormTranslator.PrintoutTranslate("MaxWorkingTemperature", SettingsTools.DefaultPrintoutLanguage, "Max working temperature"),
                            "MaxWorkTemp",
                            String.Empty,
                            string.Empty,
                            false,
                            HorizontalAlignment.Left,
                            po.Columns["General"],
                            po.ValueGroups["Totals"],
                            false,
                            po));

                        // New elements are written under MiscData of the basket document that owns
                        // this product. Each one carries the same name as the valueName of the
                        // printout value added beside it.
                        XmlDocument pbXml = xmlProductBasketData.OwnerDocument;
                        XmlElement miscDataelem = xmlProductBasketData["MiscData"];
                        // If there are several connections, the first becomes ConnectionData with
                        // the translated height label. The rest become ConnectionData1,
                        // ConnectionData2 and so on with an empty label. All of these merge
                        // values. For example, three connections give three rows with consecutive
                        // indexes. With no connections, nothing is added.
                        List<KeyValuePair<string, string>> connections = GetAvailableConnections(xmlProductBasketData.SelectSingleNode("CBE"));
                        if (connections.Count > 1) {
                            AddElementToExistingProductBasketXML("ConnectionData", connections[0].Value, connections[0].Key, miscDataelem, pbXml);
                            j++;
                            // From here on j is increased before each add, so the first connection
                            // row never reuses the index of the MaxWorkTemp row.
                            po.PrintOutValues.Add(new PrintOutValue("ConnectionData",
                                2000 + j,
                                FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                "ConnectionData",
                                String.Empty,
                                string.Empty,
                                false,
                                HorizontalAlignment.Left,
                                po.Columns["General"],
                                po.ValueGroups["Totals"],
                                true,
                                po));
                            for (int i = 1; i < connections.Count; i++) {
                                AddElementToExistingProductBasketXML("ConnectionData" + i.ToString(), connections[i].Value, connections[i].Key, miscDataelem, pbXml);
                                j++;
                                po.PrintOutValues.Add(new PrintOutValue("ConnectionData" + i.ToString(),
                                    2000 + j,
                                    "",
                                    "ConnectionData" + i.ToString(),
                                    String.Empty,
                                    string.Empty,
                                    false,
                                    HorizontalAlignment.Left,
                                    po.Columns["General"],
                                    po.ValueGroups["Totals"],
                                    true,
                                    po));
                            }
                        }
                        else {
                            // Exactly one connection gives a single ConnectionData row with the
                            // translated label.
                            if (connections.Count == 1) {
                                AddElementToExistingProductBasketXML("ConnectionData", connections[0].Value, connections[0].Key, miscDataelem, pbXml);
                                j++;
                                po.PrintOutValues.Add(new PrintOutValue("ConnectionData",
                                    2000 + j,
                                    FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                    "ConnectionData",
                                    String.Empty,
                                    string.Empty,
                                    false,
                                    HorizontalAlignment.Left,
                                    po.Columns["General"],
                                    po.ValueGroups["Totals"],
                                    true,
                                    po));
                            }
                        }

                        // Gathers the inputs for the connection layout: the '*'-separated XPC
                        // parts, a counter-current flag, the CrossFlow attribute and the
                        // PortSwitch attribute. An unparsable CrossFlow value gives false. A
                        // non-boolean PortSwitch value makes Convert.ToBoolean throw, which the
                        // catch reports.
                        string[] calcDetails = xmlProductBasketData.Attributes["XPC"].Value.ToString().Split(new Char[] { '*' });
                        bool counterCurrent = (flowT.Equals(FlowType.CounterCurrent) ? true : false);
                        string connectionAlias = xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                        bool quoteCF = (bool.TryParse(xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["CrossFlow"].Value.ToString(), out quoteCF).Equals(true) ? quoteCF : false);
                        bool portSwitch = Convert.ToBoolean(xmlProductBasketData.Attributes["PortSwitch"].Value);
                        String calculationMethod = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
                        // The CBE/GWP100 text is read here and stored under MiscData after the
                        // placement step.
                        String GWP100_DataCurrentValue = xmlProductBasketData.SelectSingleNode("CBE/GWP100").InnerText;
                        string[] connectionPlacements = ConnectionLayouts(xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString(), calcDetails, counterCurrent, quoteCF, portSwitch, connections);
                        // A null or empty placement result skips both placement rows.
                        if (connectionPlacements != null && connectionPlacements.Length > 0) {
                            int count = connectionPlacements.Length;
                            // With three placements, the first two are joined with a comma into
                            // ConnectionPlacement and the third goes to ConnectionPlacement2. Any
                            // other count uses only the first two entries, one for each element.
                            if (count == 3) {
                                AddElementToExistingProductBasketXML("ConnectionPlacement", connectionPlacements[0]
                                    + "," + connectionPlacements[1], FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), miscDataelem, pbXml);
                                AddElementToExistingProductBasketXML("ConnectionPlacement2", connectionPlacements[2],
                                    FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), miscDataelem, pbXml);
                            }
                            else {
                                AddElementToExistingProductBasketXML("ConnectionPlacement", connectionPlacements[0]
                                    , FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), miscDataelem, pbXml);
                                AddElementToExistingProductBasketXML("ConnectionPlacement2", connectionPlacements[1]
                                    , FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), miscDataelem, pbXml);
                            }
                            j++;
                            // Both placement rows share the index 2000 + j and the same label.
                            // They are kept apart by their columns, Side1 and Side2.
                            po.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement",
                                    2000 + j,
                                    FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                    "ConnectionPlacement",
                                    String.Empty,
                                    string.Empty,
                                    false,
                                    HorizontalAlignment.Left,
                                    po.Columns["Side1"],
                                    po.ValueGroups["Totals"],
                                    false,
                                    po));
                            po.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement2",
                                    2000 + j,
                                    FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                    "ConnectionPlacement2",
                                    String.Empty,
                                    string.Empty,
                                    false,
                                    HorizontalAlignment.Left,
                                    po.Columns["Side2"],
                                    po.ValueGroups["Totals"],
                                    false,
                                    po));
                        }
                        // GWP100 is stored with the name of the Mass group's default unit, and j
                        // is advanced afterwards.
                        AddElementToExistingProductBasketXML("GWP100", GWP100_DataCurrentValue, Units.AllUnitGroups["Mass"].DefaultUnit.Name, miscDataelem, pbXml);
                        j++;
                    }
                }
                catch (Exception ex) {
                    MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Here report is used only to check whether the printout language is bilingual and
                // to combine the two strings.
                ReportWML report = new ReportWML();
                {
                    // Known display names are mapped to translation keys for the printout
                    // language, and unknown names are printed unchanged. Only "Single Phase" also
                    // adds the secondary language when the printout is bilingual.
                    switch (displayName) {
                        case "Single Phase":
                            displayName = FormTranslator.PrintoutTranslate("SinglePhase", SettingsTools.DefaultPrintoutLanguage, displayName);
                            if (report.IsBilingual(SettingsTools.DefaultPrintoutLanguage)) {
                                displayName = report.GetCombinedString(displayName, FormTranslator.PrintoutTranslate("SinglePhase", SettingsTools.SecondaryPrintoutLanguage, ""));
                            }
                            break;
                        case "Condenser":
                            displayName = FormTranslator.PrintoutTranslate("Condenser", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Evaporator":
                            displayName = FormTranslator.PrintoutTranslate("Evaporator", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Single Phase Dual":
                            displayName = FormTranslator.PrintoutTranslate("SinglePhaseDual", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Condenser Dual":
                            displayName = FormTranslator.PrintoutTranslate("CondenserDual", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Evaporator Dual":
                            displayName = FormTranslator.PrintoutTranslate("EvaporatorDual", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Cascade":
                            displayName = FormTranslator.PrintoutTranslate("Cascade", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Two Stacks":
                            displayName = FormTranslator.PrintoutTranslate("TwoStacks", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Condenser Heat Pump":
                            displayName = FormTranslator.PrintoutTranslate("CondenserHeatPump", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Evaporator Heat Pump":
                            displayName = FormTranslator.PrintoutTranslate("EvaporatorHeatPump", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Two Stage":
                            displayName = FormTranslator.PrintoutTranslate("Two Stage", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                        case "Air Dryer":
                            displayName = FormTranslator.PrintoutTranslate("Air Dryer", SettingsTools.DefaultPrintoutLanguage, displayName);
                            break;
                    case "District Energy Application":
                        displayName = FormTranslator.PrintoutTranslate("DistrictEnergy", SettingsTools.DefaultPrintoutLanguage, displayName);
                        break;
                    default:
                            break;
                    }

                    PrintPreview pp = new PrintPreview();
                    PrintPreviewWML ppwml = new PrintPreviewWML(pp);
                    // The language is set on po before the report is built. The normal quote
                    // passes null for the second accessory pair, together with the translated
                    // display name.
                    po.Language = SettingsTools.DefaultPrintoutLanguage;
                    ppwml.QuoteReport(xmlProductBasketData, po,new QuoteExtraData(), cont, strArticleNo, strDenomination, null, null, displayName);
                }
            }
        }
    }
}
