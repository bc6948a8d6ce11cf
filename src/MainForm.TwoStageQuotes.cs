/*
 * Builds quote printouts for two-stage and radiator products and hands them to QuoteReport on a
 * PrintPreviewWML. The normal version walks every Product in the basket. For each one it fills a
 * PrintOut from a layout in Printouts.xml chosen by the product's alias, adds rows from the
 * product's dimensional, pressure and connection data, and passes the whole list to QuoteReport.
 * The short version does the same for a single product element: it first trims and removes some of
 * that element's data, and it uses ConnectionLayoutsNew to turn the connection layout into Side1
 * and Side2 texts. Both methods change the XML passed in, rewriting or removing some of its nodes
 * and passing MiscData with the owner document to AddElementToExistingProductBasketXML. Added rows
 * are numbered from 2000 upward by a running counter, so they keep the order in which they are
 * added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using SSP.Engine;
using SELDALIX.SSP.Dialogs;
using static SELDALIX.SSP.Language;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls;
using static SELDALIX.SSP.UserControls.Calculation;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using ZedGraph;

namespace SELDALIX.SSP
{
    internal partial class MainForm : Form
    {
        /// <summary>
        /// Makes one PrintOut per Product child of the basket element and shows them together in
        /// one quote report; strArticleNo2S and strDenomination2S go to QuoteReport untouched,
        /// beside the first pair of arrays. An error inside a product's try block shows a message
        /// and returns without a preview. Errors before that block, such as a missing
        /// CalculationMethod attribute or FlowType node, leave the method as exceptions.
        /// </summary>
        private void CreateTwoStageNormalVersionQuote(XmlElement xmlProductBasketData, QuoteContent cont,
            string[] strArticleNo, string[] strDenomination,
            string[] strArticleNo2S, string[] strDenomination2S)
        {
            // The quote name comes from the basket's Name attribute and is empty when that
            // attribute is absent; it is the last argument given to QuoteReport.
            var strQuoteName = xmlProductBasketData.HasAttribute("Name") ? xmlProductBasketData.Attributes["Name"].Value : string.Empty;

            var xmlDoc = new XmlDocument();
            PrintOut prnOut = null;
            // prnOutRep collects each product's PrintOut in PrintoutList, in basket order, and it
            // is the object the report receives; prnOut only holds the printout of the product
            // being filled.
            var prnOutRep = new PrintOut();
            var xmlBasket = new XmlDocument();
            // Only direct Product children are taken, in document order; that order is also the
            // position used for the Calculation_Basket lookup further down.
            var xmlProductBasket = xmlProductBasketData.SelectNodes("Product");
            var moduleNameSpace = string.Empty;
            var flow = FlowType.CrossFlow;

            if (xmlProductBasketData != null)
            {
                // The layout file is read again on each call. DatabasePath is joined to the file
                // name with no separator, so it must already end with one.
                xmlDoc.Load(string.Format("{0}Printouts.xml", Database.GetDatabase().DatabasePath));
                xmlDoc.GetElementsByTagName("Printout");

                int i = 0;
                foreach (XmlNode prodDataNode in xmlProductBasket)
                {
                    prnOut = new PrintOut();

                    // Both CalculationMethod and CalculationType must be present on every Product.
                    // This line runs outside the try, so a missing attribute ends the method with
                    // an exception rather than a message box.
                    moduleNameSpace = string.Format("{0}-{1}", prodDataNode.Attributes["CalculationMethod"].Value.ToString(), prodDataNode.Attributes["CalculationType"].Value.ToString());

                    // The layout is picked from the Alias on the product's first child's first
                    // child. An alias containing "/2S" selects the TwoStage layout and any other
                    // alias selects the Radiator layout; for example "X/2S" gives module
                    // "SELDALIX.SSP.TwoStage".
                    if (prodDataNode.ChildNodes[0].ChildNodes[0].Attributes["Alias"].Value.Contains("/2S"))
                    {
                        moduleNameSpace = "TwoStage";
                    }
                    else
                    {
                        moduleNameSpace = "Radiator";
                    }
                    moduleNameSpace = string.Format("SELDALIX.SSP.{0}", moduleNameSpace);

                    // The flow text must exist at CalculatedData/FlowType. "Counter-Current" and
                    // "Co-Current" are matched exactly, case included, and any other text leaves
                    // flow as it stands, which starts as CrossFlow. Only CounterCurrent matters
                    // later, when it becomes the countercurrent flag for ConnectionLayouts.
                    string _flow = prodDataNode.SelectSingleNode("CalculatedData/FlowType").InnerText;
                    if (_flow == "Counter-Current")
                    {
                        flow = FlowType.CounterCurrent;
                    }
                    else if (_flow == "Co-Current")
                    {
                        flow = FlowType.CoCurrent;
                    }

                    // Picks the layout whose module attribute matches. If none matches, el is null
                    // and the next SelectNodes call throws. The catch shows the error and no quote
                    // is made.
                    var el = xmlDoc.SelectSingleNode("Printouts/Printout[@module='" + moduleNameSpace + "']");

                    // The finally below runs on every path out of this block, including the return
                    // in the catch. A product that failed partway is therefore still added to the
                    // list, partly filled, before the method leaves.
                    try
                    {
                        prnOut.Name = moduleNameSpace;

                        // Columns and value groups are loaded before the values, because each
                        // layout Value names its column and group and looks them up in the
                        // collections filled here. Each Column and ValueGroup needs name and index
                        // attributes, and index is parsed as an int.
                        var nodes = el.SelectNodes("Column");
                        for (int j = 0; j < nodes.Count; j++)
                        {
                            prnOut.Columns.Add(new Column(nodes[j].Attributes["name"].Value, int.Parse(nodes[j].Attributes["index"].Value),
                                nodes[j].InnerText, prnOut));
                        }

                        nodes = el.SelectNodes("ValueGroup");
                        for (int j = 0; j < nodes.Count; j++)
                        {
                            prnOut.ValueGroups.Add(new ValueGroup(nodes[j].Attributes["name"].Value, int.Parse(nodes[j].Attributes["index"].Value),
                                nodes[j].InnerText, prnOut));
                        }

                        nodes = el.SelectNodes("Value");
                        for (int j = 0; j < nodes.Count; j++)
                        {
                            // mergeValues is optional. When it is absent, and when its text is not
                            // a boolean, merge is false; only "true" or "false" in any case is
                            // taken at face value.
                            bool merge = false;
                            if (nodes[j].Attributes["mergeValues"] != null &&
                                !bool.TryParse(nodes[j].Attributes["mergeValues"].Value, out merge))
                                merge = false;
                            // Each layout Value needs the attributes name, index, valueName,
                            // horizontalAlignment, column and valueGroup; valueName2 and format
                            // default to empty. The alignment name is parsed ignoring case, so
                            // "left" and "Left" both give HorizontalAlignment.Left.
                            prnOut.PrintOutValues.Add(new PrintOutValue(nodes[j].Attributes["name"].Value,
                                    int.Parse(nodes[j].Attributes["index"].Value),
                                    nodes[j].InnerText, nodes[j].Attributes["valueName"].Value,
                                    nodes[j].Attributes["valueName2"] != null ? nodes[j].Attributes["valueName2"].Value : string.Empty,
                                    nodes[j].Attributes["format"] != null ? nodes[j].Attributes["format"].Value : string.Empty, false,
                                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment),
                                        nodes[j].Attributes["horizontalAlignment"].Value, true),
                                    prnOut.Columns[nodes[j].Attributes["column"].Value],
                                    prnOut.ValueGroups[nodes[j].Attributes["valueGroup"].Value], merge, prnOut));
                        }

                        // The heat exchanger sketch is attached as an image in the Dimensions
                        // value group, with the Sketch attribute passed as url and the Alias as
                        // the text. GetAttribute gives an empty string when either attribute is
                        // absent.
                        var heatExchanger = (XmlElement)prodDataNode.SelectSingleNode("General/HeatExchanger");
                        string url = heatExchanger.GetAttribute("Sketch");
                        string vText = heatExchanger.GetAttribute("Alias");
                        prnOut.PrintOutImages.Add(new PrintoutImage(vText, 320, url, "HeatExchangerData", HorizontalAlignment.Left,
                            PrintoutImage.ImagePosition.Right, prnOut.ValueGroups["Dimensions"]));

                        // rowOrder numbers every row this method adds after the layout rows, and
                        // each of those rows gets index 2000 plus the counter. With three
                        // dimension children the last gets 2002, and a following Material row gets
                        // 2003.
                        int rowOrder = 0;
                        var dimensionalData = (XmlElement)prodDataNode.SelectSingleNode("DimensionalData");
                        // Dimension rows, pressure and temperature rows, and connection rows are
                        // added only when the product has a non-empty CBE/ArtNo. Without it the
                        // printout holds just the layout, the sketch and possibly the Material
                        // row.
                        if (prodDataNode.SelectSingleNode("CBE/ArtNo") != null &&
                            !string.IsNullOrEmpty(prodDataNode.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            // The four port-size labels are written into the Text attributes of
                            // the basket's own DimensionalData, so the rows built from them below,
                            // and any later reader, see the translated PortSize text followed by
                            // its port pair, such as " F3/P3". All four elements must exist and
                            // carry a Text attribute.
                            dimensionalData["PortSizeF1P1"].Attributes["Text"].Value = FormTranslator.Translate(
                                                                                            "SELDALIX.SSP.Calculation_Dimensions.Portsize",
                                                                                            SettingsTools.
                                                                                                DefaultPrintoutLanguage,
                                                                                            "PortSize")
                                                                                        + " F1/P1";
                            dimensionalData["PortSizeF2P2"].Attributes["Text"].Value = FormTranslator.Translate(
                                                                                            "SELDALIX.SSP.Calculation_Dimensions.Portsize",
                                                                                            SettingsTools.
                                                                                                DefaultPrintoutLanguage,
                                                                                            "PortSize")
                                                                                        + " F2/P2";
                            dimensionalData["PortSizeF3P3"].Attributes["Text"].Value = FormTranslator.Translate(
                                                                                            "SELDALIX.SSP.Calculation_Dimensions.Portsize",
                                                                                            SettingsTools.
                                                                                                DefaultPrintoutLanguage,
                                                                                            "PortSize")
                                                                                        + " F3/P3";
                            dimensionalData["PortSizeF4P4"].Attributes["Text"].Value = FormTranslator.Translate(
                                                                                            "SELDALIX.SSP.Calculation_Dimensions.Portsize",
                                                                                            SettingsTools.
                                                                                                DefaultPrintoutLanguage,
                                                                                            "PortSize")
                                                                                        + " F4/P4";

                            // Each element child of DimensionalData that the layout does not
                            // already list by name becomes a row in the General column, labelled
                            // with its Text attribute and read by its own element name. Children
                            // whose Attributes is null, such as text or comment nodes, are
                            // skipped.
                            var childnodes = dimensionalData.ChildNodes;
                            foreach (XmlNode node in childnodes)
                            {
                                if (node.Attributes != null)
                                {
                                    // A result of -1 is taken to mean the name is not yet a row,
                                    // so a child that the layout already shows is not added a
                                    // second time.
                                    var index = prnOut.PrintOutValues.GetIndexOf(node.Name);

                                    if (index == -1)
                                    {
                                        // Every element child must carry a ValueGroup attribute;
                                        // without one this line throws and no quote is made.
                                        if (moduleNameSpace.Equals("SELDALIX.SSP.TwoStage") &&
                                            node.Attributes["ValueGroup"].Value.Equals("PhysicalProperties") &&
                                            prnOut.ValueGroups[node.Attributes["ValueGroup"].Value] == null)
                                        {
                                            prnOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + rowOrder,
                                                node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty,
                                                false,
                                                HorizontalAlignment.Left, prnOut.Columns["General"],
                                                prnOut.ValueGroups["PlateHeatExchanger"], false, prnOut));
                                        }
                                        else
                                        {
                                            prnOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + rowOrder,
                                                node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty,
                                                false,
                                                HorizontalAlignment.Left, prnOut.Columns["General"],
                                                prnOut.ValueGroups[node.Attributes["ValueGroup"].Value], false, prnOut));
                                        }
                                    }
                                }
                                // The counter moves for every child, including those skipped
                                // above, so indexes can have gaps. If the first child is already
                                // in the layout, the second child still gets 2001.
                                rowOrder++;
                            }
                        }
                        // The material row is added whenever the product at this position has a
                        // selected material, whether or not CBE/ArtNo is set, and it goes in the
                        // Totals group.
                        if (!string.IsNullOrEmpty(Calculation_Basket.SystemData.Products[(i).ToString()].SelMaterial))
                        {
                            prnOut.PrintOutValues.Add(new PrintOutValue("Material", 2000 + rowOrder,
                                FormTranslator.Translate("PlateMaterial", SettingsTools.DefaultPrintoutLanguage,
                                    "Plate material"), "Material", string.Empty, string.Empty, false,
                                HorizontalAlignment.Left, prnOut.Columns["General"], prnOut.ValueGroups["Totals"],
                                false, prnOut));
                            rowOrder++;
                        }

                        if (prodDataNode.SelectSingleNode("CBE/ArtNo") != null &&
                            !string.IsNullOrEmpty(prodDataNode.SelectSingleNode("CBE/ArtNo").InnerText))
                        {
                            // Max operating pressure, test pressure and max working temperature
                            // are three separate rows in the Totals group. Each reads the value of
                            // the same name, and each takes the next index.
                            prnOut.PrintOutValues.Add(new PrintOutValue("MaxOpPressure", 2000 + rowOrder,
                                FormTranslator.Translate("MaxOperatingPressure",
                                    SettingsTools.DefaultPrintoutLanguage, "Max operating pressure"), "MaxOpPressure",
                                string.Empty, string.Empty, false,
                                HorizontalAlignment.Left,
                                prnOut.Columns["General"], prnOut.ValueGroups["Totals"], false, prnOut));
                            rowOrder++;

                            prnOut.PrintOutValues.Add(new PrintOutValue("TestPressure", 2000 + rowOrder,
                                FormTranslator.Translate("TestPressure", SettingsTools.DefaultPrintoutLanguage,
                                    "Test pressure"), "TestPressure", string.Empty, string.Empty,
                                false, HorizontalAlignment.Left,
                                prnOut.Columns["General"], prnOut.ValueGroups["Totals"], false, prnOut));
                            rowOrder++;

                            // The counter is not advanced after this row. Each connection or
                            // placement row below advances it before adding itself instead, so no
                            // two of these rows end up with the same index.
                            prnOut.PrintOutValues.Add(new PrintOutValue("MaxWorkTemp", 2000 + rowOrder,
                                FormTranslator.Translate("MaxWorkingTemperature",
                                    SettingsTools.DefaultPrintoutLanguage, "Max working temperature"), "MaxWorkTemp",
                                string.Empty, string.Empty, false,
                                HorizontalAlignment.Left,
                                prnOut.Columns["General"], prnOut.ValueGroups["Totals"], false, prnOut));

                            // miscData is the node to which connection and placement values are
                            // passed through AddElementToExistingProductBasketXML, together with
                            // the basket's owner document.
                            var miscData = (XmlElement)prodDataNode.SelectSingleNode("MiscData");
                            List<KeyValuePair<string, string>> conections =
                                this.GetAvailableConnections(prodDataNode.SelectSingleNode("CBE"));
                            // With several connections, the first becomes ConnectionData with the
                            // translated "Connection data (height)" label. Each further connection
                            // becomes ConnectionData1, ConnectionData2 and so on with an empty
                            // label, so only the first line carries a caption. Three connections
                            // give ConnectionData, ConnectionData1 and ConnectionData2 on three
                            // consecutive indexes, and an empty list adds no connection rows.
                            if (conections.Count > 1)
                            {
                                this.AddElementToExistingProductBasketXML("ConnectionData", conections[0].Value,
                                    conections[0].Key,
                                    miscData, xmlProductBasketData.OwnerDocument);
                                rowOrder++;
                                // The merge argument is true on every connection row, whereas the
                                // pressure and temperature rows pass false.
                                prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + rowOrder,
                                    FormTranslator.Translate("ConnectionDataHeight",
                                        SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                    "ConnectionData", string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                    prnOut.Columns["General"], prnOut.ValueGroups["Totals"], true, prnOut));

                                for (int j = 1; j < conections.Count; j++)
                                {
                                    this.AddElementToExistingProductBasketXML("ConnectionData" + j.ToString(),
                                        conections[j].Value, conections[j].Key,
                                        miscData, xmlProductBasketData.OwnerDocument);
                                    rowOrder++;
                                    prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData" + j.ToString(),
                                        2000 + rowOrder,
                                        "",
                                        "ConnectionData" + j.ToString(), string.Empty, string.Empty, false,
                                        HorizontalAlignment.Left,
                                        prnOut.Columns["General"], prnOut.ValueGroups["Totals"], true, prnOut));
                                }
                            }
                            else if (conections.Count == 1)
                            {
                                // A single connection gets the same captioned ConnectionData row
                                // as the first of several.
                                this.AddElementToExistingProductBasketXML("ConnectionData", conections[0].Value,
                                    conections[0].Key,
                                    miscData, xmlProductBasketData.OwnerDocument);
                                rowOrder++;
                                prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + rowOrder,
                                    FormTranslator.Translate("ConnectionDataHeight",
                                        SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                    "ConnectionData",
                                    string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                    prnOut.Columns["General"], prnOut.ValueGroups["Totals"], true, prnOut));
                            }

                            // XPC is the product's XPC attribute split on '*'. The whole array
                            // goes to ConnectionLayouts together with the list of connections
                            // found above.
                            string[] XPC = prodDataNode.Attributes["XPC"].Value.ToString().Split('*');

                            bool countercurrent = flow == FlowType.CounterCurrent;

                            prodDataNode.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                            // A CrossFlow attribute whose text is not "true" or "false" counts as
                            // false; the attribute itself must exist.
                            bool crossconnected = bool.TryParse(
                                prodDataNode.SelectSingleNode("General/HeatExchanger").Attributes["CrossFlow"].Value
                                    .ToString(), out crossconnected).Equals(true)
                                ? crossconnected
                                : false;
                            // Convert.ToBoolean throws on text other than true/false. The catch
                            // then shows the error and no quote is made.
                            bool portswitch = Convert.ToBoolean(prodDataNode.Attributes["PortSwitch"].Value);
                            prodDataNode.Attributes["CalculationMethod"].Value.ToString();
                            // ConnectionLayouts gets the product's calculation method unchanged.
                            // Its result is read as two strings, entry 0 for ConnectionPlacement
                            // and entry 1 for ConnectionPlacement2, so a non-empty result needs at
                            // least two entries or the index throws into the catch.
                            string[] connectionLayout = this.ConnectionLayouts(
                                prodDataNode.Attributes["CalculationMethod"].Value.ToString(),
                                XPC, countercurrent, crossconnected, portswitch, conections);
                            if (connectionLayout != null && connectionLayout.Length > 0)
                            {
                                // Both placements are passed with the translated "in/out" text as
                                // their key argument, in the order ConnectionPlacement and then
                                // ConnectionPlacement2.
                                this.AddElementToExistingProductBasketXML("ConnectionPlacement",
                                    connectionLayout[0], FormTranslator.Translate("InOut",
                                        SettingsTools
                                            .DefaultPrintoutLanguage, "in/out"), miscData,
                                    xmlProductBasketData.OwnerDocument);
                                this.AddElementToExistingProductBasketXML("ConnectionPlacement2",
                                    connectionLayout[1], FormTranslator.Translate("InOut",
                                        SettingsTools
                                            .DefaultPrintoutLanguage, "in/out"), miscData,
                                    xmlProductBasketData.OwnerDocument);
                                rowOrder++;
                                // Both placement rows take the same index, so they share one line,
                                // the first in the Side1 column and the second in Side2. The
                                // counter advances only once, for the pair.
                                prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement", 2000 + rowOrder,
                                    FormTranslator.Translate("ConnectionLocation",
                                        SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                    "ConnectionPlacement",
                                    string.Empty, string.Empty, false, HorizontalAlignment.Left, prnOut.Columns["Side1"],
                                    prnOut.ValueGroups["Totals"], false, prnOut));
                                prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement2", 2000 + rowOrder,
                                    FormTranslator.Translate("ConnectionLocation",
                                        SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                    "ConnectionPlacement2",
                                    string.Empty, string.Empty, false, HorizontalAlignment.Left, prnOut.Columns["Side2"],
                                    prnOut.ValueGroups["Totals"], false, prnOut));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The error text goes to the user and the method ends. Products after this
                        // one are not processed and no preview is opened.
                        MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    finally
                    {
                        // i and the printout list advance even when filling fails, so i keeps
                        // matching the product's position. Calculation_Basket.SystemData.Products is looked up by
                        // that position as a string ("0", "1", ...).
                        i++;
                        prnOutRep.PrintoutList.Add(prnOut);
                    }
                }

                // The preview form is handed to PrintPreviewWML, and QuoteReport is then called on
                // that object with prnOutRep, which holds every product's printout, and with the
                // quote name read at the start.
                var prevForm = new PrintPreview();

                //Print Preview HTML
                var ppHTML = new PrintPreviewWML(prevForm);

                // prnOut here is the printout of the last product in the basket.
                prnOut.Language = SettingsTools.DefaultPrintoutLanguage;
                ppHTML.QuoteReport(xmlProductBasketData, prnOutRep, new QuoteExtraData(), cont, strArticleNo,
                    strDenomination, strArticleNo2S, strDenomination2S, strQuoteName);
            }
        }

        /// <summary>
        /// Builds a short quote for a single product element. It trims and removes some of the
        /// element's data in place, fills one PrintOut from the first matching "_Short" layout in
        /// Printouts.xml, and shows it with QuoteReport. Errors while filling the layout are
        /// dropped, so the report can show a partly filled printout.
        /// </summary>
        private void CreateTwoStageShortVersionQuote(XmlElement xmlProductBasketData, QuoteContent cont, string[] strArticleNo, string[] strDenomination)
        {
            // Only the text before the first '/' of MaxOpPressure and before the first space of
            // TestPressure is kept, and it is written back into MiscData; for example "25/30"
            // becomes "25" and "39 bar" becomes "39". These trimmed values feed the combined
            // pressure row below.
            var vExHeatData = xmlProductBasketData["MiscData"]["MaxOpPressure"].InnerText.Split('/');
            var vHeatTestData = xmlProductBasketData["MiscData"]["TestPressure"].InnerText.Split(' ');

            if (vExHeatData.Length > 0)
            {
                xmlProductBasketData["MiscData"]["MaxOpPressure"].InnerText = vExHeatData[0];
            }

            if (vHeatTestData.Length > 0)
            {
                xmlProductBasketData["MiscData"]["TestPressure"].InnerText = vHeatTestData[0];
            }

            // The four port-size and four NND elements are taken out of the basket's
            // DimensionalData, and with them gone the dimension loop below makes no rows for them.
            // The code expects all eight to be present, and these changes run before any check of
            // the element and outside any try.
            xmlProductBasketData["DimensionalData"]
                .RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF1P1"]);
            xmlProductBasketData["DimensionalData"]
                .RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF2P2"]);
            xmlProductBasketData["DimensionalData"]
                .RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF3P3"]);
            xmlProductBasketData["DimensionalData"]
                .RemoveChild(xmlProductBasketData["DimensionalData"]["PortSizeF4P4"]);

            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF1P1"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF2P2"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF3P3"]);
            xmlProductBasketData["DimensionalData"].RemoveChild(xmlProductBasketData["DimensionalData"]["NNDF4P4"]);

            var xmlDoc = new XmlDocument();
            var prnOut = new PrintOut();
            var xmlBasket = new XmlDocument();

            var moduleNameSpace = string.Empty;
            var flow = FlowType.CrossFlow;
            // The module name depends only on CalculationMethod, not on the product's alias as in
            // the normal version.
            moduleNameSpace = xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
            // The short layout is looked up as the calculation method plus "_Short". For example,
            // "Dual" becomes "SELDALIX.SSP.Dual_Short".
            moduleNameSpace = string.Format("SELDALIX.SSP.{0}{1}", moduleNameSpace,
                "_Short");

            // Same flow mapping as in the normal version; only CounterCurrent changes the flag
            // sent to ConnectionLayoutsNew.
            string _flow = xmlProductBasketData.SelectSingleNode("CalculatedData/FlowType").InnerText;
            if (_flow == "Counter-Current")
            {
                flow = FlowType.CounterCurrent;
            }
            else if (_flow == "Co-Current")
            {
                flow = FlowType.CoCurrent;
            }

            if (xmlProductBasketData != null)
            {
                xmlDoc.Load(string.Format("{0}Printouts.xml", Database.GetDatabase().DatabasePath));
                // GetElementsByTagName finds Printout elements at any depth. The same call below
                // finds Column, ValueGroup and Value elements anywhere under the matching
                // printout, not only among its direct children.
                var xmlNodes = xmlDoc.GetElementsByTagName("Printout");

                for (int i = 0; i < xmlNodes.Count; i++)
                {
                    // Any exception, including one from a Printout without a module attribute, is
                    // swallowed by the empty catch below, and the loop moves on to the next
                    // Printout. A layout that failed halfway leaves its columns, groups and rows
                    // in prnOut, and a later Printout with the same module would add to them.
                    try
                    {
                        if (xmlNodes[i] is XmlElement && xmlNodes[i].Attributes["module"].Value.Equals(moduleNameSpace))
                        {
                            XmlNodeList nodes = ((XmlElement)xmlNodes[i]).GetElementsByTagName("Column");
                            for (int j = 0; j < nodes.Count; j++)
                            {
                                prnOut.Columns.Add(new Column(nodes[j].Attributes["name"].Value,
                                    int.Parse(nodes[j].Attributes["index"].Value),
                                    nodes[j].InnerText, prnOut));
                            }

                            nodes = ((XmlElement)xmlNodes[i]).GetElementsByTagName("ValueGroup");
                            for (int j = 0; j < nodes.Count; j++)
                            {
                                prnOut.ValueGroups.Add(new ValueGroup(nodes[j].Attributes["name"].Value,
                                    int.Parse(nodes[j].Attributes["index"].Value),
                                    nodes[j].InnerText, prnOut));
                            }

                            // With QuoteShortVersion on, the Fluid1 and Fluid2 rows go in first,
                            // both at index 5 in DutyRequirements, one in the Side1 column and one
                            // in Side2, so the two fluids share a line. Only Fluid1 carries the
                            // translated "Fluids" label. Both rows need the Side1 and Side2
                            // columns and the DutyRequirements group loaded just above.
                            if (Settings.Default.QuoteShortVersion)
                            {
                                prnOut.PrintOutValues.Add(new PrintOutValue("Fluid1", 5,
                                    FormTranslator.Translate("Fluids", SettingsTools.DefaultPrintoutLanguage,
                                        "Fluids"), "Fluid1", string.Empty, string.Empty, true, HorizontalAlignment.Left,
                                    prnOut.Columns["Side1"], prnOut.ValueGroups["DutyRequirements"], false, prnOut));
                                prnOut.PrintOutValues.Add(new PrintOutValue("Fluid2", 5, "", "Fluid2", string.Empty,
                                    string.Empty, true, HorizontalAlignment.Left,
                                    prnOut.Columns["Side2"], prnOut.ValueGroups["DutyRequirements"], false, prnOut));
                            }

                            nodes = ((XmlElement)xmlNodes[i]).GetElementsByTagName("Value");
                            for (int j = 0; j < nodes.Count; j++)
                            {
                                bool merge = false;
                                if (nodes[j].Attributes["mergeValues"] != null &&
                                    !bool.TryParse(nodes[j].Attributes["mergeValues"].Value, out merge))
                                    merge = false;
                                prnOut.PrintOutValues.Add(new PrintOutValue(nodes[j].Attributes["name"].Value,
                                    int.Parse(nodes[j].Attributes["index"].Value),
                                    nodes[j].InnerText, nodes[j].Attributes["valueName"].Value,
                                    nodes[j].Attributes["valueName2"] != null
                                        ? nodes[j].Attributes["valueName2"].Value
                                        : string.Empty,
                                    nodes[j].Attributes["format"] != null ? nodes[j].Attributes["format"].Value : string.Empty,
                                    false,
                                    (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment),
                                        nodes[j].Attributes["horizontalAlignment"].Value, true),
                                        prnOut.Columns[nodes[j].Attributes["column"].Value],
                                    prnOut.ValueGroups[nodes[j].Attributes["valueGroup"].Value], merge, prnOut));
                            }

                            
                            // General and HeatExchanger are taken here by element name rather than
                            // by XPath; the sketch image is otherwise built as in the normal
                            // version.
                            var heatExchanger = (XmlElement)xmlProductBasketData["General"]["HeatExchanger"];
                            string url = heatExchanger.GetAttribute("Sketch");
                            string vText = heatExchanger.GetAttribute("Alias");
                            prnOut.PrintOutImages.Add(new PrintoutImage(vText, 320, url, "HeatExchangerData", HorizontalAlignment.Left,
                                PrintoutImage.ImagePosition.Right, prnOut.ValueGroups["Dimensions"]));

                            // rowOrder counts from 0 for this single printout, so the added rows
                            // start at index 2000.
                            int rowOrder = 0;
                            var dimensionalData = (XmlElement)xmlProductBasketData["DimensionalData"];

                            // As in the normal version, dimension, pressure and connection rows
                            // depend on a non-empty CBE/ArtNo.
                            if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null &&
                                !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                            {
                                if (Settings.Default.QuoteShortVersion)
                                {
                                    // Both hold-up volume labels are set to the same translated
                                    // text. When QuoteShortVersion is on, both elements must exist
                                    // and carry a Text attribute.
                                    dimensionalData["Holdupvolumeinnercircuit"].Attributes["Text"].InnerText =
                                        FormTranslator.Translate("HoldUpVolume", SettingsTools.DefaultPrintoutLanguage,
                                            "Hold-up volume in circuit");
                                    dimensionalData["Holdupvolumeoutercircuit"].Attributes["Text"].InnerText =
                                        FormTranslator.Translate("HoldUpVolume", SettingsTools.DefaultPrintoutLanguage,
                                            "Hold-up volume in circuit");
                                }
                                var childnodes = dimensionalData.ChildNodes;
                                foreach (XmlNode node in childnodes)
                                {
                                    if (node.Attributes != null)
                                    {
                                        var index = prnOut.PrintOutValues.GetIndexOf(node.Name);
                                        if (index == -1)
                                        {
                                            if (Settings.Default.QuoteShortVersion)
                                            {
                                                // The inner-circuit row goes in Side1, and the
                                                // continue skips the counter step, so the next
                                                // element child gets the same index. When that child
                                                // is the outer circuit, the two rows share a line in
                                                // Side1 and Side2. For example, with rowOrder at 3
                                                // both rows get 2003, and the outer row then moves
                                                // the counter to 4.
                                                if (node.Name.Equals("Holdupvolumeinnercircuit"))
                                                {
                                                    prnOut.PrintOutValues.Add(new PrintOutValue(node.Name,
                                                        2000 + rowOrder,
                                                        node.Attributes["Text"].Value, node.Name, string.Empty,
                                                        string.Empty,
                                                        false,
                                                        HorizontalAlignment.Left, prnOut.Columns["Side1"],
                                                        prnOut.ValueGroups[node.Attributes["ValueGroup"].Value], false,
                                                        prnOut));
                                                    continue;
                                                }
                                                else if (node.Name.Equals("Holdupvolumeoutercircuit"))
                                                {
                                                    prnOut.PrintOutValues.Add(new PrintOutValue(node.Name,
                                                        2000 + rowOrder,
                                                        node.Attributes["Text"].Value, node.Name, string.Empty,
                                                        string.Empty,
                                                        false,
                                                        HorizontalAlignment.Left, prnOut.Columns["Side2"],
                                                        prnOut.ValueGroups[node.Attributes["ValueGroup"].Value], false,
                                                        prnOut));
                                                }
                                                else
                                                {
                                                    prnOut.PrintOutValues.Add(new PrintOutValue(node.Name,
                                                        2000 + rowOrder,
                                                        node.Attributes["Text"].Value, node.Name, string.Empty,
                                                        string.Empty,
                                                        false,
                                                        HorizontalAlignment.Left, prnOut.Columns["General"],
                                                        prnOut.ValueGroups[node.Attributes["ValueGroup"].Value], false,
                                                        prnOut));
                                                }

                                            }
                                            else
                                            {
                                                prnOut.PrintOutValues.Add(new PrintOutValue(node.Name, 2000 + rowOrder,
                                                    node.Attributes["Text"].Value, node.Name, string.Empty, string.Empty,
                                                    false,
                                                    HorizontalAlignment.Left, prnOut.Columns["General"],
                                                    prnOut.ValueGroups[node.Attributes["ValueGroup"].Value], false,
                                                    prnOut));
                                            }
                                        }
                                        // Here the counter moves only for element children, but it
                                        // still moves for children that the layout already lists.
                                        rowOrder++;
                                    }
                                }
                            }

                            // The material comes from Calculation_Basket.ProductData rather than
                            // from a position in SystemData.Products, and the row goes to
                            // PhysicalProperties.
                            if (!string.IsNullOrEmpty(Calculation_Basket.ProductData.SelMaterial))
                            {
                                prnOut.PrintOutValues.Add(new PrintOutValue("Material", 2000 + rowOrder,
                                    FormTranslator.Translate("PlateMaterial", SettingsTools.DefaultPrintoutLanguage,
                                        "Plate material"), "Material", string.Empty, string.Empty, false,
                                    HorizontalAlignment.Left, prnOut.Columns["General"],
                                    prnOut.ValueGroups["PhysicalProperties"], false, prnOut));
                                rowOrder++;
                            }
                            if (xmlProductBasketData.SelectSingleNode("CBE/ArtNo") != null &&
                                !string.IsNullOrEmpty(xmlProductBasketData.SelectSingleNode("CBE/ArtNo").InnerText))
                            {
                                // Max operating pressure and test pressure share one row, with
                                // valueName MaxOpPressure, valueName2 TestPressure and the format
                                // "{0}/{1}", which places the two trimmed values in two slots
                                // joined by a slash. The label is the two translated texts joined
                                // by "//".
                                prnOut.PrintOutValues.Add(new PrintOutValue("MaxOpPressure", 2000 + rowOrder, FormTranslator.Translate("MaxOperatingPressure", SettingsTools.DefaultPrintoutLanguage, "Max operating pressure") + "//" + FormTranslator.Translate("TestPressure", SettingsTools.DefaultPrintoutLanguage, "Test pressure"),
                                    "MaxOpPressure", "TestPressure", "{0}/{1}", false, HorizontalAlignment.Left,
                                    prnOut.Columns["General"], prnOut.ValueGroups["PhysicalProperties"], false,
                                    prnOut));
                                rowOrder++;

                                // Min and max working temperature share a row in the same way. The
                                // counter is not advanced after it; each connection row below
                                // advances it first, so indexes stay distinct.
                                prnOut.PrintOutValues.Add(new PrintOutValue("MinMaxWorkTemp", 2000 + rowOrder,
                                    FormTranslator.Translate("MinMaxOperatingTemp",
                                        SettingsTools.DefaultPrintoutLanguage, "Min/Max working temperature"),
                                    "MinWorkTemp", "MaxWorkTemp", "{0}/{1}", false, HorizontalAlignment.Left,
                                    prnOut.Columns["General"], prnOut.ValueGroups["PhysicalProperties"], false,
                                    prnOut));
                                
                                // The connection rows follow the same pattern as in the normal
                                // version but go in PhysicalProperties instead of Totals.
                                var miscData = (XmlElement)xmlProductBasketData["MiscData"];
                                List<KeyValuePair<string, string>> conections =
                                    this.GetAvailableConnections(xmlProductBasketData.SelectSingleNode("CBE"));
                                if (conections.Count > 1)
                                {
                                    this.AddElementToExistingProductBasketXML("ConnectionData", conections[0].Value,
                                        conections[0].Key,
                                        miscData, xmlProductBasketData.OwnerDocument);
                                    rowOrder++;
                                    prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + rowOrder,
                                        FormTranslator.Translate("ConnectionDataHeight",
                                            SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                        "ConnectionData",
                                        string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                        prnOut.Columns["General"], prnOut.ValueGroups["PhysicalProperties"], true, prnOut));
                                    for (int j = 1; j < conections.Count; j++)
                                    {
                                        this.AddElementToExistingProductBasketXML("ConnectionData" + j.ToString(),
                                            conections[j].Value, conections[j].Key,
                                            miscData, xmlProductBasketData.OwnerDocument);
                                        rowOrder++;
                                        prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData" + j.ToString(),
                                            2000 + rowOrder,
                                            "",
                                            "ConnectionData" + j.ToString(), string.Empty, string.Empty, false,
                                            HorizontalAlignment.Left,
                                            prnOut.Columns["General"], prnOut.ValueGroups["PhysicalProperties"], true,
                                            prnOut));
                                    }
                                }
                                else if (conections.Count == 1)
                                {
                                    this.AddElementToExistingProductBasketXML("ConnectionData", conections[0].Value,
                                        conections[0].Key,
                                        miscData, xmlProductBasketData.OwnerDocument);
                                    rowOrder++;
                                    prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionData", 2000 + rowOrder,
                                        FormTranslator.Translate("ConnectionDataHeight",
                                            SettingsTools.DefaultPrintoutLanguage, "Connection data (height)"),
                                        "ConnectionData",
                                        string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                        prnOut.Columns["General"], prnOut.ValueGroups["PhysicalProperties"], true, prnOut));
                                }
                                
                                // XPC needs at least six '*'-separated parts, because
                                // ConnectionLayoutsNew reads parts 1 and 5. With fewer parts the
                                // exception is swallowed by the empty catch, and the printout has
                                // no placement rows.
                                string[] XPC = xmlProductBasketData.Attributes["XPC"].Value.ToString().Split('*');
                                bool countercurrent = flow == FlowType.CounterCurrent;
                                xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                                bool crossconnected = bool.TryParse(
                                    xmlProductBasketData.SelectSingleNode("General/HeatExchanger").Attributes["CrossFlow"].Value.
                                        ToString(), out crossconnected).Equals(true)
                                    ? crossconnected : false;
                                // PortSwitch must read "true" or "false" in any case. Other text
                                // throws, and the empty catch then ends the filling of this
                                // layout.
                                bool portswitch = Convert.ToBoolean(xmlProductBasketData.Attributes["PortSwitch"].Value);
                                xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString();
                                
                                // The connections list is not passed here; instead,
                                // ConnectionLayoutsNew adjusts the calculation method from XPC.
                                string[] connectionLayout = this.ConnectionLayoutsNew(
                                    xmlProductBasketData.Attributes["CalculationMethod"].Value.ToString(),
                                    XPC, countercurrent, crossconnected, portswitch);
                                // Entries 1 and 2 hold the Side1 and Side2 texts built by
                                // ConnectionLayoutsNew. Any non-empty layout comes back as a fresh
                                // three-entry array, so this test fails only on null; the entries
                                // can still be null when the layout had neither two nor three '/'
                                // parts.
                                if (connectionLayout != null && connectionLayout.Length > 0)
                                {
                                    this.AddElementToExistingProductBasketXML("ConnectionPlacement",
                                         connectionLayout[1], FormTranslator.Translate("InOut",
                                            SettingsTools
                                                .DefaultPrintoutLanguage, "in/out"), miscData,
                                        xmlProductBasketData.OwnerDocument);
                                    this.AddElementToExistingProductBasketXML("ConnectionPlacement2",
                                        connectionLayout[2], FormTranslator.Translate("InOut",
                                            SettingsTools
                                                .DefaultPrintoutLanguage, "in/out"), miscData,
                                        xmlProductBasketData.OwnerDocument);
                                    rowOrder++;
                                    // Both placement rows share one index, in the Side1 and Side2
                                    // columns, as in the normal version.
                                    prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement", 2000 + rowOrder,
                                        FormTranslator.Translate("ConnectionLocation",
                                            SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                        "ConnectionPlacement",
                                        string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                        prnOut.Columns["Side1"],
                                        prnOut.ValueGroups["PhysicalProperties"], false, prnOut));
                                    prnOut.PrintOutValues.Add(new PrintOutValue("ConnectionPlacement2", 2000 + rowOrder,
                                        FormTranslator.Translate("ConnectionLocation",
                                            SettingsTools.DefaultPrintoutLanguage, "Connection locations"),
                                        "ConnectionPlacement2",
                                        string.Empty, string.Empty, false, HorizontalAlignment.Left,
                                        prnOut.Columns["Side2"],
                                        prnOut.ValueGroups["PhysicalProperties"], false, prnOut));
                                }
                                
                            }
                            // Only the first Printout whose module matches is used; the break ends
                            // the search once that layout has been filled without error.
                            break;
                        }
                    }
                    catch
                    {
                    }
                }

                // The preview is built even when no layout matched or the filling failed, and
                // QuoteReport then gets whatever prnOut holds.
                var prevForm = new PrintPreview();

                //Print Preview HTML
                var ppHTML = new PrintPreviewWML(prevForm);
                prnOut.Language = SettingsTools.DefaultPrintoutLanguage;
                // No second-stage article arrays are passed. The title is DisplayName when that
                // attribute is present, otherwise CalculationMethod.
                ppHTML.QuoteReport(xmlProductBasketData, prnOut, new QuoteExtraData(), cont, strArticleNo, strDenomination, null, null,
                    xmlProductBasketData.HasAttribute("DisplayName") ? xmlProductBasketData.Attributes["DisplayName"].Value : xmlProductBasketData.Attributes["CalculationMethod"].Value);
            }
        }

        /// <summary>
        /// Turns the product's XPC parts and flow flags into a three-entry layout: a side caption,
        /// then the Side1 and Side2 connection texts. XPC[1] and XPC[5] are read before the try, so
        /// an XPC with fewer than six parts throws to the caller instead of showing the message
        /// below.
        /// </summary>
        public string[] ConnectionLayoutsNew(string CalcType, string[] XPC, bool countercurrent, bool crossconnected,
            bool portswitch)
        {
            string[] connectionLayout = null;
            string idents = XPC[5];
            string side1 = XPC[1];
            string updatedCalc = string.Empty;
            try
            {
                // A side-1 code starting with "D" renames every "Dual" in the method to
                // "TrueDual"; otherwise an XPC[5] of exactly "D" renames it to "BacktoBack". For
                // example, CalcType "Dual" with XPC[1] "DA" becomes "TrueDual", and with XPC[1]
                // "A" and XPC[5] "D" it becomes "BacktoBack". Nothing changes when CalcType has no
                // "Dual" or neither test holds.
                if (side1.StartsWith("D"))
                {
                    updatedCalc = "TrueDual";
                }
                else if (idents == "D")
                {
                    updatedCalc = "BacktoBack";
                }
                if (updatedCalc != string.Empty && CalcType.Contains("Dual"))
                {
                    CalcType = CalcType.Replace("Dual", updatedCalc);
                }
                // XPC[5] is passed as idents together with the possibly renamed method, and only
                // the first string of the result is used below.
                connectionLayout =
                    ConnectionCalculations.ConnectionLayouts(CalcType, idents, countercurrent, crossconnected, portswitch);
                //Here we are parsing the connection layout and rearranging it acc. to the requirement
                if (connectionLayout != null && connectionLayout.Length > 0)
                {
                    // The first layout string is split on '/' into side parts, and commas inside
                    // each part become slashes. With two parts, "A,B/C,D" gives "Side1", "A/B" and
                    // "C/D". With three parts, "A,B/C/D,E" gives "Side 1a/1b", "A/B,C" and "D/E",
                    // the first two parts joined by a comma. Any other count leaves all three
                    // entries null.
                    var startSplit = connectionLayout[0].Split('/');
                    // The array from ConnectionCalculations is replaced here, so a non-empty
                    // result always comes back with exactly three entries.
                    connectionLayout = new string[3];
                    if (startSplit.Length == 2)
                    {
                        connectionLayout[0] = "Side1";
                        connectionLayout[1] = startSplit[0].Replace(',', '/');
                        connectionLayout[2] = startSplit[1].Replace(',', '/');
                    }
                    else if (startSplit.Length == 3)
                    {
                        connectionLayout[0] = "Side 1a/1b";
                        connectionLayout[1] = string.Format("{0},{1}", startSplit[0].Replace(',', '/'),
                            startSplit[1].Replace(',', '/'));
                        connectionLayout[2] = startSplit[2].Replace(',', '/');
                    }
                }
            }
            catch
            {
                // Any exception in the renaming, the call or the parsing gives null and a message
                // box in the working language, not the printout language. The short quote tests
                // for null and then adds no placement rows.
                connectionLayout = null;
                MessageBox.Show(
                    FormTranslator.Translate("SELDALIX.SSP.Text.ErrorUnableToGetConnectionInformation",
                        Settings.Default.WorkingLanguage,
                        "Error: Unable to get connection information, due to which Connection data will not be available "),
                    FormTranslator.Translate("SELDALIX.SSP.Header.Text.ConnectionLayoutError",
                        Settings.Default.WorkingLanguage, "Connection Layout Error"));
            }
            return connectionLayout;
        }
    }
}
