/*
 * Builds quote printouts for a product basket element in two layouts, a normal one and a short
 * one. Both methods load Printouts.xml from the database folder, find the first Printout template
 * whose Module attribute matches a name derived from the basket's CalculationMethod, and fill a
 * PrintOut with that template's columns, value groups and values plus a heat exchanger sketch.
 * When the basket carries a non-empty CBE article number, both methods append extra rows numbered
 * 2000 + i2 and write connection data into the basket's MiscData element. The finished PrintOut,
 * the basket and the caller's article data then go to PrintPreviewWML.QuoteReport. The short
 * layout first trims pressure texts and removes port size rows from the basket itself.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.ComponentModel;
using System.Collections.Generic;
using System.Deployment.Application;
using System.Security.Principal;
using System.Web.Services.Protocols;

using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.UserControls;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using ZedGraph;

using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.Configuration;


namespace SELDALIX.SSP
{
    internal partial class MainForm:Form
    {
        #region Private Functions

        /// <summary>
        /// Normal quote: the template name is the CalculationMethod with the module prefix, except
        /// for single-phase District Energy baskets, which get their own template; CBE baskets also
        /// get GWP100 written into MiscData.
        /// </summary>
        private void CreateNormalVersionQuoteOld(XmlElement xmlProductBasketData ,QuoteContent cont,string[] strArticleNo,string[] strDenomination)
        {
            XmlDocument doc = new XmlDocument();
            XmlNodeList nodeList;
            PrintOut printOut = new PrintOut();
            string strTemplateName = string.Empty;
            XmlDocument xmlProduct = new XmlDocument();

            XmlNodeList xmlElements = xmlProduct.GetElementsByTagName(Product.THIS);
            string strCalMethod = string.Empty;           

            // Cross-flow is kept unless the calculated flow text is exactly one of the two strings
            // tested below; the result only decides diagonal mounting for the connection layout.
            FlowType printFlowType = FlowType.CrossFlow;
            // A basket without CalculationMethod, DisplayName or CalculatedData/FlowType throws in
            // these first reads, outside the try, so the exception reaches the caller.
            strCalMethod = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
            // Printouts.xml keys templates by full module name, so "SinglePhase" becomes
            // "SELDALIX.SSP.SinglePhase".
            strCalMethod = string.Format("SELDALIX.SSP.{0}", strCalMethod);
            string strDisplayName = xmlProductBasketData.Attributes["DisplayName"].Value.ToString();
            string flowType = xmlProductBasketData.SelectSingleNode("CalculatedData/FlowType").InnerText;

            if (flowType == "Counter-Current")
            {
                printFlowType = FlowType.CounterCurrent;
            }
            else if (flowType == "Co-Current")
            {
                printFlowType = FlowType.CoCurrent;
            }
            if (xmlProductBasketData != null)
            {
                // DisplayName is preferred over CalculationMethod; the chosen text builds the
                // template switch key and is also the last argument to QuoteReport.
                string strProductBasketData = xmlProductBasketData.HasAttribute("DisplayName") ? xmlProductBasketData.Attributes["DisplayName"].Value : xmlProductBasketData.Attributes["CalculationMethod"].Value;
                // The database path is joined to the file name with no separator, so it has to end
                // with one for the file to be found.
                doc.Load(string.Format("{0}Printouts.xml", Database.GetDatabase().DatabasePath));
                nodeList = doc.GetElementsByTagName(Printout.THIS);
                // The key pairs the full module name with the display text, for example
                // "SELDALIX.SSP.SinglePhase|District Energy Application".
                string addModuleName = string.Format("{0}|{1}", strCalMethod, strProductBasketData);
                string primeModuleName = string.Empty;
                bool matched = false;
                // One combination is redirected to the District Energy template; every other key
                // falls back to the plain module name.
                switch (addModuleName)
                {
                    case "SELDALIX.SSP.SinglePhase|District Energy Application":
                        primeModuleName = "SELDALIX.SSP.SinglePhaseDE";
                        break;
                    default:
                        primeModuleName = strCalMethod;
                        break;

                }

                doc.SelectSingleNode("Printouts/" + Printout.THIS + "[@" + Printout.MODULE + "='" + primeModuleName + "']");
             
                // The first Printout element whose Module matches is used; the break after
                // building it ends the search, so later duplicates are ignored.
                for (int i = 0; i < nodeList.Count; i++)
                {
                    // An exception while reading an element's Module attribute moves the loop on
                    // to the next Printout element. An exception while building the matching
                    // template is reported and no preview is shown.
                    try
                    { 
                    // The template is chosen by comparing with primeModuleName. Elements that lack
                    // the Module attribute throw here and are skipped by the catch.
                    if(nodeList[i] is XmlElement && nodeList[i].Attributes[Printout.MODULE].Value.Equals(primeModuleName))
                    {
                        // Set before the template is read, so any failure from here on goes down
                        // the catch's reporting path instead of moving on to the next element.
                        matched = true;

                        #region Columns
                        // Columns and value groups must exist before the values, because each
                        // value looks up its column and group by name. GetElementsByTagName
                        // searches all descendants of the Printout element, not only its direct
                        // children.
                        XmlNodeList nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(Column.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            // Index is read with int.Parse; a missing or non-numeric index throws
                            // and, since the template already matched, ends with a message box.
                            printOut.Columns.Add(new Column(nlList[len].Attributes[Column.NAME].Value, int.Parse(nlList[len].Attributes[Column.INDEX].Value), nlList[len].InnerText, printOut));
                        }
                        #endregion

                        #region ValueGroups
                        nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(ValueGroup.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            printOut.ValueGroups.Add(new ValueGroup(nlList[len].Attributes[ValueGroup.NAME].Value, int.Parse(nlList[len].Attributes[ValueGroup.INDEX].Value), nlList[len].InnerText, printOut));
                        }
                        #endregion

                        #region Values
                        nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(PrintOutValue.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            // MergeValues is optional; a missing or unparsable value leaves it
                            // false.
                            bool mergeValues = false;
                            if (nlList[len].Attributes[PrintOutValue.MERGEVALUES] != null)
                            {
                                if (!Boolean.TryParse(nlList[len].Attributes[PrintOutValue.MERGEVALUES].Value, out mergeValues))
                                    mergeValues = false;
                            }

                            // ValueName2 and Format are optional and default to empty. The
                            // alignment text is parsed ignoring case, so "left" and "Left" both
                            // work. Column and ValueGroup must name entries added above.
                            printOut.PrintOutValues.Add(new PrintOutValue(
                                        nlList[len].Attributes[PrintOutValue.NAME].Value,
                                        int.Parse(nlList[len].Attributes[PrintOutValue.INDEX].Value),
                                        nlList[len].InnerText,
                                        nlList[len].Attributes[PrintOutValue.VALUENAME].Value,
                                        nlList[len].Attributes[PrintOutValue.VALUENAME2] != null ? nlList[len].Attributes[PrintOutValue.VALUENAME2].Value : string.Empty,
                                        nlList[len].Attributes[PrintOutValue.FORMAT] != null ? nlList[len].Attributes[PrintOutValue.FORMAT].Value : string.Empty,
                                        false,
                                        (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), nlList[len].Attributes[PrintOutValue.HORIZONTALALIGNMENT].Value, true),
                                        printOut.Columns[nlList[len].Attributes[PrintOutValue.COLUMN].Value],
                                        printOut.ValueGroups[nlList[len].Attributes[PrintOutValue.VALUEGROUP].Value],
                                        mergeValues,
                                        printOut));
                        }
                        #endregion

                        // The sketch is taken from General/HeatExchanger and attached to the
                        // dimensions value group, with the exchanger alias as its first argument.
                        XmlElement heatExchanger = xmlProductBasketData[Product.GENERAL][Product.HEAT_EXCHANGER];
                        string sketchName = heatExchanger.GetAttribute("Sketch");
                        string Alias = heatExchanger.GetAttribute(Product.HEAT_EXCHANGER_ALIAS);
                        printOut.PrintOutImages.Add(new PrintoutImage(Alias, 320,
                            sketchName, "HeatExchangerData", HorizontalAlignment.Left, PrintoutImage.ImagePosition.Horizontal, printOut.ValueGroups[ValueGroup.DIMENSIONS]));
                        #region If CBE Data

                        // i2 numbers the rows added from here on as 2000 + i2; it is shared by the
                        // dimensional rows, the material row and the CBE rows that follow.
                        int i2 = 0;
                        XmlElement dimensionalData = xmlProductBasketData[Product.DIMENSIONALDATA];

                        // CBE rows are added only when CBE/ArtNo exists and has text.
                        if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            // Each port size label is rewritten in the basket's own
                            // DimensionalData, for example the translated "PortSize" text followed
                            // by " F1/P1", so the loop below picks up the new text.
                            dimensionalData["PortSizeF1P1"].Attributes["Text"].Value = String.Format("{0} F1/P1", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize"));
                            dimensionalData["PortSizeF2P2"].Attributes["Text"].Value = String.Format("{0} F2/P2", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize"));
                            dimensionalData["PortSizeF3P3"].Attributes["Text"].Value = String.Format("{0} F3/P3", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize"));
                            dimensionalData["PortSizeF4P4"].Attributes["Text"].Value = String.Format("{0} F4/P4", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", SettingsTools.DefaultPrintoutLanguage, "PortSize"));

                            // Every child of DimensionalData not already named in the template
                            // becomes a row in the General column. Its label comes from the node's
                            // Text attribute and its group from its ValueGroup attribute.
                            XmlNodeList xmlNodeList = dimensionalData.ChildNodes;
                            foreach (XmlNode node in xmlNodeList)
                            {
                                // Text and comment nodes have no attributes and add no row, but i2
                                // still advances for them, so indexes follow child position:
                                // children [A, comment, B] give A 2000 and B 2002.
                                if (node.Attributes != null)
                                {
                                    // A name that the template already defines is not added a
                                    // second time; its index slot is still used up.
                                    int index = printOut.PrintOutValues.GetIndexOf(node.Name);
                                    if (index == -1)
                                        printOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + i2, node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, printOut));
                                }
                                i2++;
                            }
                        }
                        // The material row depends on the static Calculation_Basket.ProductData,
                        // not on the basket XML passed in.
                        if (!string.IsNullOrEmpty(Calculation_Basket.ProductData.SelMaterial))
                        {
                            // Here the label uses PrintoutTranslate and the row goes into the
                            // Totals group; the short layout uses Translate and PhysicalProperties
                            // instead.
                            printOut.PrintOutValues.Add(new PrintOutValue("Material", 2000 + i2, 
                                FormTranslator.PrintoutTranslate("PlateMaterial", SettingsTools.DefaultPrintoutLanguage, "Plate material"), "Material", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], false, printOut));
                            i2++;
                        }
                        #endregion;

                        #region If CBE Data
                        // Second CBE block: pressure and temperature rows, connection rows and the
                        // connection layout.
                        if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            printOut.PrintOutValues.Add(new PrintOutValue("MaxOpPressure", 2000 + i2,
                                FormTranslator.PrintoutTranslate("MaxOperatingPressure", SettingsTools.DefaultPrintoutLanguage, "Max operating pressure"), "MaxOpPressure", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], false, printOut));
                            i2++;

                            printOut.PrintOutValues.Add(new PrintOutValue("TestPressure", 2000 + i2,
                                FormTranslator.PrintoutTranslate("TestPressure", SettingsTools.DefaultPrintoutLanguage, "Test pressure"), "TestPressure", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], false, printOut));
                            i2++;

                            // No i2++ follows this row; the increment before the next added row
                            // keeps indexes distinct.
                            printOut.PrintOutValues.Add(new PrintOutValue("MaxWorkTemp", 2000 + i2,
                                FormTranslator.PrintoutTranslate("MaxWorkingTemperature", SettingsTools.DefaultPrintoutLanguage, "Max working temperature"), "MaxWorkTemp", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], false, printOut));

                            // New MiscData elements are created through the basket's owner
                            // document, so they land in the caller's basket XML.
                            XmlDocument m_doc = xmlProductBasketData.OwnerDocument;

                            XmlElement m_miscData = xmlProductBasketData["MiscData"];
                            // Each pair from the CBE node becomes one ConnectionData element, with
                            // the pair's Value and Key as the second and third arguments.
                            List<KeyValuePair<string, string>> connList = GetAvailableConnections(xmlProductBasketData.SelectSingleNode("CBE"));
                            // With several connections only the first row has the translated
                            // label; the rest get an empty label, and all are merged. Three
                            // connections give ConnectionData, ConnectionData1 and ConnectionData2
                            // on consecutive indexes.
                            if (connList.Count > 1)
                            {

                                AddElementToExistingProductBasketXML("ConnectionData", connList[0].Value, connList[0].Key, m_miscData, m_doc);
                                i2++;
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + i2, FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"), "ConnectionData", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], true, printOut));

                                for (int x = 1; x < connList.Count; x++)
                                {
                                    AddElementToExistingProductBasketXML("ConnectionData" + x.ToString(), connList[x].Value, connList[x].Key, m_miscData, m_doc);
                                    i2++;
                                    printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData" + x.ToString(), 2000 + i2, "", "ConnectionData" + x.ToString(), string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], true, printOut));
                                }
                            }
                            else if (connList.Count == 1)
                            {
                                AddElementToExistingProductBasketXML("ConnectionData", connList[0].Value, connList[0].Key, m_miscData, m_doc);
                                i2++;
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + i2, FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"), "ConnectionData", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["Totals"], true, printOut));
                            }

                            #region get connection layout into prodBasket xml
                            // The XPC attribute is split on '*' and passed to the layout method as
                            // is.
                            string[] xpc = xmlProductBasketData.Attributes["XPC"].Value.ToString().Split(new char[] { '*' });
                            // Only counter-current flow is treated as diagonal mounting;
                            // co-current and cross-flow are not.
                            bool diagonalMounting = printFlowType == FlowType.CounterCurrent ? true : false;
                            string connType = xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                            // A CrossFlow text that does not parse counts as false. A missing
                            // CrossFlow attribute throws instead.
                            bool isCrossFlow = bool.TryParse(xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["CrossFlow"].Value.ToString(), out isCrossFlow) == true ? isCrossFlow : false;
                            // Convert.ToBoolean accepts only "true" or "false", ignoring case;
                            // other text throws a FormatException, which is reported through the
                            // catch.
                            bool is180Turn = Convert.ToBoolean(xmlProductBasketData.Attributes["PortSwitch"].Value);
                            string connSurface = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
                            // GWP100 is required under CBE; reading it from a basket that lacks
                            // the node throws.
                            string gwp100 = xmlProductBasketData.SelectSingleNode("CBE/GWP100").InnerText;

                            // The layout method gets the raw CalculationMethod, without the module
                            // prefix used for the template lookup.
                            string[] connectionLayout = ConnectionLayoutsNew(xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString(), xpc, diagonalMounting, isCrossFlow, is180Turn);
                            if (connectionLayout != null && connectionLayout.Length > 0)
                            {
                                // This layout uses elements 1 and 2 of the returned array, stored
                                // as ConnectionPlacement and ConnectionPlacement2 with the
                                // translated "in/out" text as third argument.
                                AddElementToExistingProductBasketXML("ConnectionPlacement", connectionLayout[1], FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), m_miscData, m_doc);
                                AddElementToExistingProductBasketXML("ConnectionPlacement2", connectionLayout[2], FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), m_miscData, m_doc);
                                i2++;
                                // Both placement rows share one index and sit in the Side1 and
                                // Side2 columns, so they form a single row with one value per
                                // side.
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement", 2000 + i2, FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"), "ConnectionPlacement", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side1"], printOut.ValueGroups["Totals"], false, printOut));
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement2", 2000 + i2, FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"), "ConnectionPlacement2", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side2"], printOut.ValueGroups["Totals"], false, printOut));
                            }
                            // GWP100 is written into MiscData with the default mass unit's name as
                            // third argument; no row is added for it here.
                            AddElementToExistingProductBasketXML("GWP100", gwp100, Units.AllUnitGroups["Mass"].DefaultUnit.Name, m_miscData, m_doc);
                            i2++;
                            #endregion;
                        }
                        #endregion;

                        // Leaving the loop here skips the remaining Printout elements.
                        break;
                    }
                    }
                    catch (Exception ex)
                    {
                        if (matched)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                }

                // Also reached when no template matched; the preview is then built from an empty
                // PrintOut. Language must be set before QuoteReport reads the PrintOut.
                PrintPreview pp = new PrintPreview();
                PrintPreviewWML printWML = new PrintPreviewWML(pp);
                printOut.Language = SettingsTools.DefaultPrintoutLanguage;
                // A fresh QuoteExtraData is passed each time, and the two null arguments are left
                // unset for this call.
                printWML.QuoteReport(xmlProductBasketData, printOut, new QuoteExtraData(), cont,strArticleNo,strDenomination,null,null,strProductBasketData);
            }
        }
        /// <summary>
        /// Short quote: the template is the module name plus "_Short". Pressure texts are shortened
        /// and the port size and NND rows are removed from the basket before the template is read.
        /// Optional fluid and hold-up rows depend on the QuoteShortVersion setting.
        /// </summary>
        private void CreateShortVersionQuote(XmlElement xmlProductBasketData,QuoteContent cont, string[] strArticleNo, string[] strDenomination)
        {
            // Same display-name choice as in the normal layout; it is passed to QuoteReport.
            string strProductBasketData = xmlProductBasketData.HasAttribute("DisplayName") ? xmlProductBasketData.Attributes["DisplayName"].Value : xmlProductBasketData.Attributes["CalculationMethod"].Value;
            // These edits change the caller's basket in place and run before the try, so missing
            // MiscData children throw to the caller. A maximum pressure of "25/30" keeps "25".
            string[] mopStr = xmlProductBasketData["MiscData"]["MaxOpPressure"].InnerText.Split(new char[] { '/' });
            // The test pressure keeps the text before the first space, so "32 bar" becomes "32".
            // The trimmed values feed the combined pressure row below.
            string[] testPStr = xmlProductBasketData["MiscData"]["TestPressure"].InnerText.Split(new char[] { ' ' });
            if (mopStr.Length > 0)
            {
                xmlProductBasketData["MiscData"]["MaxOpPressure"].InnerText = mopStr[0];
            }
            if (testPStr.Length > 0)
            {
                xmlProductBasketData["MiscData"]["TestPressure"].InnerText = testPStr[0];
            }
            // Removing these eight DimensionalData children keeps them out of the dimensional rows
            // added below. The removal stays in the basket after the quote is built.
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF1P1"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF2P2"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF3P3"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF4P4"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF1P1"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF2P2"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF3P3"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF4P4"]);
            XmlDocument doc = new XmlDocument();
            XmlNodeList nodeList;
            PrintOut printOut = new PrintOut();
            string strTemplateName = string.Empty;
            XmlDocument xmlProduct = new XmlDocument();

            XmlNodeList xmlElements = xmlProduct.GetElementsByTagName(Product.THIS);
            string strCalMethod = string.Empty;

            FlowType printFlowType = FlowType.CrossFlow;
            strCalMethod = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
            // Short templates are looked up by module name plus "_Short", for example
            // "SinglePhase" becomes "SELDALIX.SSP.SinglePhase_Short".
            strCalMethod = string.Format("SELDALIX.SSP.{0}{1}", strCalMethod, "_Short");
            // Flow type only decides diagonal mounting for the connection layout, as in the normal
            // layout.
            string flowType = xmlProductBasketData.SelectSingleNode("CalculatedData/FlowType").InnerText;

            if (flowType == "Counter-Current")
            {
                printFlowType = FlowType.CounterCurrent;
            }
            else if (flowType == "Co-Current")
            {
                printFlowType = FlowType.CoCurrent;
            }


            if (xmlProductBasketData != null)
            {
                // The database path has to end with a separator, because the file name is appended
                // directly.
                doc.Load(string.Format("{0}Printouts.xml", Database.GetDatabase().DatabasePath));
                nodeList = doc.GetElementsByTagName(Printout.THIS);
                bool matched = false;
                for (int i = 0; i < nodeList.Count; i++)
                {
                    try
                    { 
                    // Unlike the normal layout there is no District Energy mapping; the Module
                    // attribute must equal the "_Short" name exactly.
                    if(nodeList[i] is XmlElement && nodeList[i].Attributes[Printout.MODULE].Value.Equals(strCalMethod))
                    {
                        // From here on an exception is reported and the preview is skipped.
                        matched = true;

                        #region Columns
                        XmlNodeList nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(Column.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            printOut.Columns.Add(new Column(nlList[len].Attributes[Column.NAME].Value, int.Parse(nlList[len].Attributes[Column.INDEX].Value), nlList[len].InnerText, printOut));
                        }
                        #endregion

                        #region ValueGroups
                        nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(ValueGroup.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            printOut.ValueGroups.Add(new ValueGroup(nlList[len].Attributes[ValueGroup.NAME].Value, int.Parse(nlList[len].Attributes[ValueGroup.INDEX].Value), nlList[len].InnerText, printOut));
                        }
                        #endregion

                        // With the setting on, two fluid rows are added before the template
                        // values, both with index 5, in Side1 and Side2, so they share one row in
                        // DutyRequirements. Only Fluid1 has a label.
                        if (SELDALIX.SSP.Properties.Settings.Default.QuoteShortVersion)
                        {
                            printOut.PrintOutValues.Add(new PrintOutValue("Fluid1", 5,
                                FormTranslator.Translate("Fluids", SettingsTools.DefaultPrintoutLanguage, "Fluids"), "Fluid1", string.Empty, string.Empty, true, HorizontalAlignment.Left, printOut.Columns["Side1"], printOut.ValueGroups["DutyRequirements"], false, printOut));

                            printOut.PrintOutValues.Add(new PrintOutValue("Fluid2",5, "", "Fluid2", string.Empty, string.Empty, true, HorizontalAlignment.Left, printOut.Columns["Side2"], printOut.ValueGroups["DutyRequirements"], false, printOut));
                        }

                        #region Values
                        // Template values are added after the fluid rows without a name check.
                        nlList = ((XmlElement)nodeList[i]).GetElementsByTagName(PrintOutValue.THIS);
                        for (int len = 0; len < nlList.Count; len++)
                        {
                            bool mergeValues = false;
                            if (nlList[len].Attributes[PrintOutValue.MERGEVALUES] != null)
                            {
                                if (!Boolean.TryParse(nlList[len].Attributes[PrintOutValue.MERGEVALUES].Value, out mergeValues))
                                    mergeValues = false;
                            }

                            printOut.PrintOutValues.Add(new PrintOutValue(
                                        nlList[len].Attributes[PrintOutValue.NAME].Value,
                                        int.Parse(nlList[len].Attributes[PrintOutValue.INDEX].Value),
                                        nlList[len].InnerText,
                                        nlList[len].Attributes[PrintOutValue.VALUENAME].Value,
                                        nlList[len].Attributes[PrintOutValue.VALUENAME2] != null ? nlList[len].Attributes[PrintOutValue.VALUENAME2].Value : string.Empty,
                                        nlList[len].Attributes[PrintOutValue.FORMAT] != null ? nlList[len].Attributes[PrintOutValue.FORMAT].Value : string.Empty,
                                        false,
                                        (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), nlList[len].Attributes[PrintOutValue.HORIZONTALALIGNMENT].Value, true),
                                        printOut.Columns[nlList[len].Attributes[PrintOutValue.COLUMN].Value],
                                        printOut.ValueGroups[nlList[len].Attributes[PrintOutValue.VALUEGROUP].Value],
                                        mergeValues,
                                        printOut));
                        }
                        #endregion

                        // The sketch is attached to the dimensions group exactly as in the normal
                        // layout.
                        XmlElement heatExchanger = xmlProductBasketData[Product.GENERAL][Product.HEAT_EXCHANGER];
                        string sketchName = heatExchanger.GetAttribute("Sketch");
                        string Alias = heatExchanger.GetAttribute(Product.HEAT_EXCHANGER_ALIAS);
                        printOut.PrintOutImages.Add(new PrintoutImage(Alias, 320,
                            sketchName, "HeatExchangerData", HorizontalAlignment.Left, PrintoutImage.ImagePosition.Horizontal, printOut.ValueGroups[ValueGroup.DIMENSIONS]));
                        #region If CBE Data
                        // Extra rows are numbered 2000 + i2, as in the normal layout.
                        int i2 = 0;
                        XmlElement dimensionalData = xmlProductBasketData[Product.DIMENSIONALDATA];

                        if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            // Both hold-up labels get the same translated text; the Side2 row
                            // shares its index with the Side1 row, so the pair prints as one line.
                            if (SELDALIX.SSP.Properties.Settings.Default.QuoteShortVersion)
                            {
                                dimensionalData["Holdupvolumeinnercircuit"].Attributes["Text"].InnerText = FormTranslator.Translate("HoldUpVolume", SettingsTools.DefaultPrintoutLanguage, "Hold-up volume in circuit");
                                dimensionalData["Holdupvolumeoutercircuit"].Attributes["Text"].InnerText = FormTranslator.Translate("HoldUpVolume", SettingsTools.DefaultPrintoutLanguage, "Hold-up volume in circuit");
                            }
                            XmlNodeList xmlNodeList = dimensionalData.ChildNodes;
                            foreach (XmlNode node in xmlNodeList)
                            {
                                // Here i2 advances only for nodes that carry attributes. Text and
                                // comment nodes use no slot.
                                if (node.Attributes != null)
                                {
                                    // Nodes already defined by the template add no row but still
                                    // use up an index slot.
                                    int index = printOut.PrintOutValues.GetIndexOf(node.Name);
                                    if (index == -1)
                                    {
                                        if (SELDALIX.SSP.Properties.Settings.Default.QuoteShortVersion)
                                        {
                                            // The continue skips i2++, so the outer circuit row
                                            // that directly follows gets the same index. If the
                                            // inner node is at i2 = 3, both rows get 2003, in
                                            // Side1 and Side2.
                                            if (node.Name.Equals("Holdupvolumeinnercircuit"))
                                            {
                                                printOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + i2, node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side1"], printOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, printOut));
                                                continue;
                                            }
                                            else if (node.Name.Equals("Holdupvolumeoutercircuit"))
                                            {
                                                printOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + i2, node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side2"], printOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, printOut));
                                            }
                                            else
                                            {
                                                // Other dimensional rows stay in the General column
                                                // whether or not the setting is on.
                                                printOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + i2, node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, printOut));
                                            }
                                        }
                                        else
                                            printOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + i2, node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, printOut));
                                    }
                                    // Runs for every node with attributes except the inner hold-up
                                    // node.
                                    i2++;
                                }
                            }
                        }
                        // Material row here goes into PhysicalProperties and uses Translate rather
                        // than PrintoutTranslate.
                        if (!string.IsNullOrEmpty(Calculation_Basket.ProductData.SelMaterial))
                        {
                            printOut.PrintOutValues.Add(new PrintOutValue("Material", 2000 + i2, FormTranslator.Translate("PlateMaterial", SettingsTools.DefaultPrintoutLanguage, "Plate material"), "Material", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], false, printOut));
                            i2++;
                        }

                        #endregion;


                        #region If CBE Data
                        if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null && !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            // One row shows both pressures. The label joins the two translated
                            // texts with "//". The value names MaxOpPressure and TestPressure fill
                            // the "{0}/{1}" format, so trimmed values 25 and 32 read 25/32.
                            printOut.PrintOutValues.Add(new PrintOutValue("MaxOpPressure", 2000 + i2, FormTranslator.Translate("MaxOperatingPressure", SettingsTools.DefaultPrintoutLanguage, "Max operating pressure") + "//" + FormTranslator.Translate("TestPressure", SettingsTools.DefaultPrintoutLanguage, "Test pressure"), "MaxOpPressure", "TestPressure", "{0}/{1}", false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], false, printOut));
                            i2++;

                            // Minimum and maximum working temperature share one row through the
                            // same format. No i2++ follows; the next increment comes before the
                            // connection rows.
                            printOut.PrintOutValues.Add(new PrintOutValue("MinMaxWorkTemp", 2000 + i2, FormTranslator.Translate("MinMaxOperatingTemp", SettingsTools.DefaultPrintoutLanguage, "Min/Max working temperature"), "MinWorkTemp", "MaxWorkTemp", "{0}/{1}", false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], false, printOut));

                            // MiscData elements are created through the basket's owner document,
                            // as in the normal layout.
                            XmlDocument m_doc = xmlProductBasketData.OwnerDocument;

                            XmlElement m_miscData = xmlProductBasketData["MiscData"];
                            List<KeyValuePair<string, string>> connList = GetAvailableConnections(xmlProductBasketData.SelectSingleNode("CBE"));
                            // Connection rows follow the normal layout's pattern, but go into the
                            // PhysicalProperties group.
                            if (connList.Count > 1)
                            {

                                AddElementToExistingProductBasketXML("ConnectionData", connList[0].Value, connList[0].Key, m_miscData, m_doc);
                                i2++;
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + i2, FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"), "ConnectionData", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], true, printOut));

                                // Continuation rows have an empty label and are numbered
                                // ConnectionData1, ConnectionData2 and so on.
                                for (int x = 1; x < connList.Count; x++)
                                {
                                    AddElementToExistingProductBasketXML("ConnectionData" + x.ToString(), connList[x].Value, connList[x].Key, m_miscData, m_doc);
                                    i2++;
                                    printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData" + x.ToString(), 2000 + i2, "", "ConnectionData" + x.ToString(), string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], true, printOut));
                                }
                            }
                            else if (connList.Count == 1)
                            {
                                AddElementToExistingProductBasketXML("ConnectionData", connList[0].Value, connList[0].Key, m_miscData, m_doc);
                                i2++;
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + i2, FormTranslator.Translate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"), "ConnectionData", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["General"], printOut.ValueGroups["PhysicalProperties"], true, printOut));
                            }

                            #region get connection layout into prodBasket xml
                            // XPC is split on '*' and passed to the layout method unchanged.
                            string[] xpc = xmlProductBasketData.Attributes["XPC"].Value.ToString().Split(new char[] { '*' });
                            bool diagonalMounting = printFlowType == FlowType.CounterCurrent ? true : false;
                            string connType = xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                            // A CrossFlow text that does not parse counts as false; a missing
                            // attribute throws.
                            bool isCrossFlow = bool.TryParse(xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["CrossFlow"].Value.ToString(), out isCrossFlow) == true ? isCrossFlow : false;
                            // Convert.ToBoolean throws on text other than "true" or "false", which
                            // ends in the catch's message box.
                            bool is180Turn = Convert.ToBoolean(xmlProductBasketData.Attributes["PortSwitch"].Value);
                            string connSurface = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();


                            // This layout method also receives the connection list, and its result
                            // is read from elements 0 and 1, not 1 and 2. The short layout writes
                            // no GWP100 value.
                            string[] connectionLayout = ConnectionLayouts(xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString(), xpc, diagonalMounting, isCrossFlow, is180Turn, connList);
                            if (connectionLayout != null && connectionLayout.Length > 0)
                            {
                                AddElementToExistingProductBasketXML("ConnectionPlacement", connectionLayout[0], FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), m_miscData, m_doc);
                                AddElementToExistingProductBasketXML("ConnectionPlacement2", connectionLayout[1], FormTranslator.Translate("InOut", SettingsTools.DefaultPrintoutLanguage, "in/out"), m_miscData, m_doc);
                                i2++;
                                // The two placement rows share an index and are split over Side1
                                // and Side2, so both sides print on one line.
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement", 2000 + i2, FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"), "ConnectionPlacement", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side1"], printOut.ValueGroups["PhysicalProperties"], false, printOut));
                                printOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement2", 2000 + i2, FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection locations"), "ConnectionPlacement2", string.Empty, string.Empty, false, HorizontalAlignment.Left, printOut.Columns["Side2"], printOut.ValueGroups["PhysicalProperties"], false, printOut));
                            }

                            #endregion
                        }
                        #endregion
                        // The first matching template ends the search.
                        break;
                    }
                    }
                    catch (Exception ex)
                    {
                        // Before a match, an exception such as a missing Module attribute is
                        // ignored and the loop moves on. After a match, the message is shown and
                        // the method returns without a preview.
                        if (matched)
                        {
                            MessageBox.Show(ex.Message);
                            return;
                        }
                    }
                }

                // Reached with an empty PrintOut when no "_Short" template matched. Language is
                // set before the report is built.
                PrintPreview pp = new PrintPreview();
                PrintPreviewWML printWML = new PrintPreviewWML(pp);
                printOut.Language = SettingsTools.DefaultPrintoutLanguage;
                printWML.QuoteReport(xmlProductBasketData, printOut, new QuoteExtraData(), cont, strArticleNo, strDenomination, null, null, strProductBasketData);
            }
        }
        #endregion
    }
}
