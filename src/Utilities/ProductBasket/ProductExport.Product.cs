/*
 * Turns one finished heat-exchanger calculation into a Product element of an XML product basket
 * and writes the whole basket back to disk. The method first collects channel counts, reference
 * temperatures and fluid densities from the calculation result and the ProductData catalogue
 * tables. If any of that fails it shows a message box and returns null before the basket file is
 * touched. Otherwise it loads, recreates or clears the basket file according to the appending
 * setting, builds the product's child sections, appends the product to the root, saves the
 * document and then generates the companion data file. The document, the writer and the product
 * element live in class fields shared with the other helpers called here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.IO.Compression;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities.HelpFunctions;
using static SELDALIX.SSP.UserControls.ConnImpact.Utils;
using PortFlowInfoConfiguration = SELDALIX.SSP.UserControls.ProductSelector.PortFlowInfoConfiguration;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    /// <summary>
    /// This class is designed to export the selected product
    /// to product basket
    /// </summary>
    public partial class ProductExport
    {
        /// <summary>
        /// This function export the selected product from SSP to
        /// product basket with all its properties, driven by input and / or atlernative
        /// ( Product basket export activator )
        /// </summary>
        /// <returns>XMLELement</returns>
        internal XmlElement ExportToProductBasket(object sender, CalculationResult crResult, QuoteExtraData QuoteData, string calcName)
        {
            // The static port configuration of the product selector is turned into a map from
            // connection key to a string that is later split on '/', with the flow in the first
            // part and the side in the second.
            Dictionary<string, PortConfiguration[]> dicPortConfigInfo = PortFlowInfoConfiguration.dicPortConfigInfoForPS;
            Dictionary<string, string> dicPortConfigInfoWithSide = new Dictionary<string, string>();
            dicPortConfigInfoWithSide = GetCalcPortInfoWithSide(crResult, dicPortConfigInfo, null);

            // These tables and row arrays are declared outside the try block so the XML-building
            // section can reuse them; XPCmaterialRows is reused for two different lookups, first
            // the base article number and then the material.
            DataTable dtXPCmaterial = null;
            DataTable dtRawData = null;
            DataTable dtXpcmeas = null;
            DataRow[] XPCmaterialRows = null;
            DataRow[] CalculationRowsXPC = null;
            DataRow[] CalculationRows = null;

            // UserData is cast to HeatExchangerData. The warehouse, or "Unspecified" when it is
            // null, is copied into two static holders that are set together; the MiscData
            // Warehouse node later reads one of them.
            if (crResult.UserData != null)
            {
                Calculation_Articles.SelectedWarehouse = ((HeatExchangerData)crResult.UserData).Warehouse != null ? ((HeatExchangerData)crResult.UserData).Warehouse.ToString() : "Unspecified";
                ProductData.SelWarehouse = ((HeatExchangerData)crResult.UserData).Warehouse != null ? ((HeatExchangerData)crResult.UserData).Warehouse.ToString() : "Unspecified";
            }

            // These hold ch1 and ch2 as whole numbers and are written as the Channels1 and
            // Channels2 nodes; densities and reference temperatures stay 0 unless the try block
            // below sets them.
            int channelVolume11 = 0;
            int channelVolume21 = 0;
            double Density1 = 0, Density2 = 0, refTemp1 = 0, refTemp2 = 0;

            // ch3 and ch4 stay null unless the exchanger has a second channel type, and that null
            // state later picks the plain or the combined channel text.
            SSPValue ch1 = null;// Channels for fluid 1
            SSPValue ch2 = null; // Channels for fluid 2
            SSPValue ch3 = null;// Second channel type for fluid 1
            SSPValue ch4 = null; // Second channel type for fluid 2

            // Set by the first catch so the method returns before any file work, and set again by
            // the outer catch.
            bool exceptionoccured = false;



            string ChannelVolume = string.Empty;
            string ChannelVolume2 = string.Empty;

            try
            {
                // Two-step lookup: the row for ExBasicArtNo gives a base article number in its
                // second column, and that number then selects the CBEMeas measurement rows.
                dtRawData = ProductData.ProdSelDataSet.Tables["BaseArticleNumbers_c"];
                XPCmaterialRows = dtRawData.Select("BaseArtNo='" + ProductData.ExBasicArtNo + "'");

                dtXpcmeas = ProductData.ProdSelDataSet.Tables["CBEMeas"];
                string BaseArticleNumber = "";
                // When no base-article row matches, CalculationRowsXPC stays null and the channel
                // volume strings stay empty.
                if (XPCmaterialRows.Length > 0)
                {
                    BaseArticleNumber = XPCmaterialRows[0].ItemArray.GetValue(1).ToString();
                    CalculationRowsXPC = dtXpcmeas.Select("XPC='" + BaseArticleNumber + "'");
                }

                // These material rows are chosen by the selected material name; they are replaced
                // later by a lookup on the material field of the XPC code when ExXPC is set.
                dtXPCmaterial = ProductData.ProdSelDataSet.Tables["XPCmaterial"];
                string materialName = ProductData.SelMaterial;
                XPCmaterialRows = dtXPCmaterial.Select("Material='" + materialName + "'");

                // The null checks below show that a missing output name yields null here, so the
                // assisted-channel names Channels11 and Channels21 are tried as fallbacks.
                ch1 = crResult.OutputValues["Channels1"];
                ch2 = crResult.OutputValues["Channels2"];

                if( CalculationRowsXPC!=null && CalculationRowsXPC.Length>0)                
                {
                    ChannelVolume = CalculationRowsXPC[0]["ChannelVolume"].ToString();
                    ChannelVolume2 = CalculationRowsXPC[0]["ChannelVolume2"].ToString();
                }

                if (ch1 == null)//Assisted channels are included in SSPResult
                {
                    ch1 = crResult.OutputValues["Channels11"];
                }
                if (ch2 == null)//Assisted channels are included in SSPResult
                {
                    ch2 = crResult.OutputValues["Channels21"];
                }
                if (ChannelVolume2.Equals(""))
                {
                    ChannelVolume2 = ChannelVolume;
                }

                // A non-null Channels[1] or Channels[3] marks a second channel type; its counts
                // are read so that both channel types can later be written in one text.
                if ((crResult.HeatExchanger.Channels[1] !=null || (crResult.HeatExchanger.Channels[3] !=null)))
                {
                    ch3 = crResult.OutputValues["Channels12"];
                    ch4 = crResult.OutputValues["Channels22"];
                }


                // A missing reference temperature leaves 0, so the density below is then evaluated
                // at 0.
                if (crResult.OutputValues["RefTemp1"] != null)
                    refTemp1 = Convert.ToDouble(crResult.OutputValues["RefTemp1"].SIValue);
                if (crResult.OutputValues["RefTemp2"] != null)
                    refTemp2 = Convert.ToDouble(crResult.OutputValues["RefTemp2"].SIValue);
                // Fluids[0] and Fluids[1] must both exist; with fewer fluids the index throws, and
                // the catch below reports invalid input.
                Density1 = Convert.ToDouble(crResult.Fluids[0].Fluid.Density(refTemp1));
                Density2 = Convert.ToDouble(crResult.Fluids[1].Fluid.Density(refTemp2));

                // If ch1 or ch2 is still null after the fallback, or the value is outside the
                // Int16 range, this throws and the export stops with the input-error message.
                channelVolume11 = Convert.ToInt16(ch1.SIValue);
                channelVolume21 = Convert.ToInt16(ch2.SIValue);
            }
            catch (Exception )
            {
                // Any failure in the lookups above is treated as missing or invalid calculation
                // input; the translated text falls back to the given English message.
                MessageBox.Show(FormTranslator.Translate(@"SELDALIX.SSP.Message.UnableToExportProductDataToBasketErrorInCalculationInput", Settings.Default.WorkingLanguage, "Unable to export the product data to the basket due to error in the calculation input.\nOne or more calculation input values are missing/invalid.\n\nPlease enter missing/invalid inputs and try again..."), @"Product Basket", MessageBoxButtons.OK, MessageBoxIcon.Error);
                exceptionoccured = true;

            }

            // Returning here leaves the basket file as it was, because no file has been opened
            // yet.
            if (exceptionoccured)
                return null;

            string sPath = String.Empty;
            //Save the XML to a user set Path: SDFDataPath
            string pbName = Settings.Default.ProductBasketFileName;
            try
            {
                // The output folder is the configured SDFDataPath when it is non-empty and exists;
                // otherwise a Products folder under the user's Documents folder is created and
                // stored back in the setting, so later exports use it.
                if (!Settings.Default.SDFDataPath.Equals("") && Directory.Exists(Settings.Default.SDFDataPath))
                {
                    sPath = Settings.Default.SDFDataPath;
                }
                else
                {
                    sPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Products";
                    Directory.CreateDirectory(sPath);
                    Settings.Default.SDFDataPath = sPath;
                }

            }
            catch
            {
                // A failure here is only reported, and execution continues with whatever sPath
                // holds.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ProblemInInit", Settings.Default.WorkingLanguage, "Problem in init"));
            };
            try
            {
                // Enum.Parse with ignoreCase true turns the name "Appending" into the enum member,
                // so this branch keeps the existing basket and adds to it.
                if (Settings.Default.AddingProductToBasketSetting == (AddingProductToPBSetting)Enum.Parse(typeof(AddingProductToPBSetting), "Appending", true))
                {
                    // With no basket file yet, an empty file is created and an in-memory document
                    // gets an XML declaration and a PRODUCTBASKET root with Version 1.0.
                    if (!File.Exists(sPath + "\\" + pbName))
                    {
                        twProdBask = new XmlTextWriter(File.Create(sPath + "\\" + pbName), null);

                        xmlProdDoc = new XmlDocument();
                        XmlNode docNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                        xmlProdDoc.AppendChild(docNode);

                        XmlElement root = xmlProdDoc.CreateElement("PRODUCTBASKET");
                        root.SetAttribute("Version", "1.0");
                        xmlProdDoc.AppendChild(root);

                        // The writer is closed without writing anything; the file gets its content
                        // only when the whole document is saved at the end.
                        twProdBask.Close();

                    }
                    else
                    {

                        try
                        {
                            xmlProdDoc = new XmlDocument();
                            // An existing basket is loaded so the new product is added after the
                            // earlier ones.
                            xmlProdDoc.Load(sPath + "\\" + pbName);
                        }
                        catch (Exception )
                        {
                            // When the existing file cannot be loaded, the basket file and the SDF
                            // data file are both deleted and a new empty basket document is
                            // started, so earlier products in that file are dropped.
                            xmlProdDoc = new XmlDocument();
                            File.Delete(sPath + "\\" + pbName);
                            File.Delete(sPath + "\\" + Settings.Default.SDFDataFileName);

                            twProdBask = new XmlTextWriter(File.Create(sPath + "\\" + pbName), null);

                            XmlNode docNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                            xmlProdDoc.AppendChild(docNode);

                            XmlElement root = xmlProdDoc.CreateElement("PRODUCTBASKET");
                            root.SetAttribute("Version", "1.0");
                            xmlProdDoc.AppendChild(root);

                            twProdBask.Close();

                        }
                    }
                }
                else if (Settings.Default.AddingProductToBasketSetting == (AddingProductToPBSetting)Enum.Parse(typeof(AddingProductToPBSetting),
                    "NotAppending", true))
                {
                    // When not appending, every export starts a new basket: the old basket and SDF
                    // data file are deleted (File.Delete does nothing for a missing file) and an
                    // empty root is built. If the setting matches neither name, xmlProdDoc keeps
                    // whatever the field already held.
                    xmlProdDoc = new XmlDocument();
                    File.Delete(sPath + "\\" + pbName);
                    File.Delete(sPath + "\\" + Settings.Default.SDFDataFileName);

                    twProdBask = new XmlTextWriter(File.Create(sPath + "\\" + pbName), null);

                    XmlNode docNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmlProdDoc.AppendChild(docNode);

                    XmlElement root = xmlProdDoc.CreateElement("PRODUCTBASKET");
                    root.SetAttribute("Version", "1.0");
                    xmlProdDoc.AppendChild(root);

                    twProdBask.Close();
                }

                // The new ProductIndex is the index of the last Product or System node in document
                // order plus one, or 0 for an empty basket; for nodes with indexes 0, 1 and 4 the
                // new product gets 5.
                XmlElement myroot = xmlProdDoc.DocumentElement;
                XmlNodeList nodeList = myroot.SelectNodes("Product | System");
                int count = 0;

                if (nodeList.Count > 0)
                    count = Convert.ToInt32(nodeList[nodeList.Count - 1].Attributes["ProductIndex"].Value) + 1;

                // A new product element is created here but is only attached to the root after the
                // SDF info and the duplicate check succeed.
                xmlProduct = xmlProdDoc.CreateElement("Product");
                xmlProduct.SetAttribute("ProductIndex", count.ToString());
                xmlProduct.SetAttribute("BPHE", ProductData.HEDisplayName);
                xmlProduct.SetAttribute("MeasuringSystem", SettingsTools.DefaultMeasuringSystem.ToString());
                xmlProduct.SetAttribute("CalculationMethod", crResult.CalculationMethod);
                xmlProduct.SetAttribute("DisplayName", Utils.GetCalculationDisplayName(calcName));

                // When MainForm is the sender, XPC is written only if ExXPC is set; for any other
                // sender it is written directly.
                if (sender is MainForm)
                {
                    if (ProductData.ExXPC != null)
                    {
                        string[] arr = ProductData.ExXPC.Split('*');
                        string s = string.Format("{0}*{1}*{2}*{3}*{4}*", arr[0], arr[1], arr[2], arr[4], arr[5]);
                        xmlProduct.SetAttribute("XPC", ProductData.ExXPC);
                    }
                }
                else
                    xmlProduct.SetAttribute("XPC", ProductData.ExXPC);

                // PortSwitch, CalculationType and WarningText come straight from the calculation
                // result, and Count starts at 1 for a new entry.
                xmlProduct.SetAttribute("PortSwitch", crResult.PortSwitched.ToString());
                xmlProduct.SetAttribute("CalculationType", crResult.CalculationType.Text);
                xmlProduct.SetAttribute("WarningText", crResult.WarningText);
                xmlProduct.SetAttribute("Count", "1");

                //create the inner elements for each element
                
                XmlElement generalNode = AddPBXMLElement("General", "", xmlProduct);

                // The General section describes the exchanger: alias, channel names, size, sketch,
                // cross-flow status and maximum plate count.
                XmlElement heNode = AddPBXMLElement("HeatExchanger", "", generalNode);
                heNode.SetAttribute("Alias", crResult.HeatExchanger.Alias);

                // With a second channel type, the names come from Channels[0] and Channels[1];
                // otherwise they come from Channels[0] and Channels[2]. A missing channel or name
                // gives a null attribute value.
                if ((crResult.HeatExchanger.Channels[1] !=null ||crResult.HeatExchanger.Channels[3] !=null))
                {
                    heNode.SetAttribute("ChannelName1", crResult.HeatExchanger.Channels[0] != null ? crResult.HeatExchanger.Channels[0].ChannelName != null ? crResult.HeatExchanger.Channels[0].ChannelName.ToString() : null : null);
                    heNode.SetAttribute("ChannelName2", crResult.HeatExchanger.Channels[1] != null ? crResult.HeatExchanger.Channels[1].ChannelName != null ? crResult.HeatExchanger.Channels[1].ChannelName.ToString() : null : null);
                }
                else
                {
                    heNode.SetAttribute("ChannelName1", crResult.HeatExchanger.Channels[0] != null ? crResult.HeatExchanger.Channels[0].ChannelName != null ? crResult.HeatExchanger.Channels[0].ChannelName.ToString() : null : null);
                    heNode.SetAttribute("ChannelName2", crResult.HeatExchanger.Channels[2] != null ? crResult.HeatExchanger.Channels[2].ChannelName != null ? crResult.HeatExchanger.Channels[2].ChannelName.ToString() : null : null);
                }

                // UserData is cast here without a null check; Height and Width become empty
                // strings when null.
                heNode.SetAttribute("Height", (((HeatExchangerData)crResult.UserData)).Height == null ? string.Empty : ((HeatExchangerData)crResult.UserData).Height.ToString());

                heNode.SetAttribute("Width", (((HeatExchangerData)crResult.UserData)).Width == null ? string.Empty : ((HeatExchangerData)crResult.UserData).Width.ToString());

                // The sketch is stored by its Tag, and it is empty when there is no sketch or no
                // tag.
                if (((HeatExchangerData)crResult.UserData).CBESketch != null)
                {
                    heNode.SetAttribute("Sketch", ((HeatExchangerData)crResult.UserData).CBESketch.Tag != null ? ((HeatExchangerData)crResult.UserData).CBESketch.Tag.ToString() : string.Empty);
                }
                else
                {
                    heNode.SetAttribute("Sketch", string.Empty);
                }

                // Cross-flow status is looked up from the exchanger alias and model id.
                heNode.SetAttribute("CrossFlow", CrossConnected.GetCrossFlowStatus(crResult.HeatExchanger.Alias, crResult.HeatExchanger.ModelID).ToString());

                heNode.SetAttribute("MaxPlates", crResult.HeatExchanger.MaxPlates.ToString());

                // One Fluid element is written per fluid input, with the fluid's name as element
                // text and its properties as attributes.
                XmlElement fluidsNode = AddPBXMLElement("Fluids", "", generalNode);
                fluidsNode.SetAttribute("NumberOfFluids", crResult.Fluids.Count.ToString());

                foreach (FluidInput fl in crResult.Fluids)
                {
                    XmlElement fluidNode = AddPBXMLElement("Fluid", fl.Name, fluidsNode);
                    fluidNode.SetAttribute("Category", fl.Fluid.Category.ToString());
                    fluidNode.SetAttribute("Concentration", fl.Fluid.Concentration.ToString());
                    fluidNode.SetAttribute("InputType", fl.InputType.ToString());
                    fluidNode.SetAttribute("IsGas", fl.Fluid.IsGAS.ToString());
                    fluidNode.SetAttribute("Pressure", fl.Fluid.Pressure.ToString());
                    fluidNode.SetAttribute("FluidID", fl.Fluid.FluidID.ToString());
                    fluidNode.SetAttribute("HelpName", fl.Fluid.HelpName);
                }


                // Each calculation input becomes an element named after the value, with the
                // formatted value as text; inputs with a unit also get the SI unit of their unit
                // group, the SI value and the display unit name.
                XmlElement inputDataNode = AddPBXMLElement("InputData", "", xmlProduct);

                foreach (SSPValue val in ProductData.CalculationInputs)
                {
                    XmlElement v = AddPBXMLElement(val.Name, val.FormattedValue, inputDataNode);
                    if (val.Unit != null)
                    {
                        if (val.Unit.UnitGroup.SIUnit != null)
                        {
                            v.SetAttribute("SIUnit", val.Unit.UnitGroup.SIUnit.Name);
                        }
                        else
                        {
                            v.SetAttribute("SIUnit", string.Empty);
                        }
                        v.SetAttribute("SIValue", (val.SIValue == null) ? string.Empty : val.SIValue.Value.ToString());
                        v.SetAttribute("Unit", val.Unit.Name);
                    }
                    else
                    {
                        v.SetAttribute("SIUnit", "");
                        // Inputs without a unit keep their formatted text as SIValue; for example,
                        // a unitless input shown as "3" gets SIValue "3".
                        if (val.FormattedValue != String.Empty)
                            v.SetAttribute("SIValue", val.FormattedValue.ToString());
                        else
                            v.SetAttribute("SIValue", "");
                        v.SetAttribute("Unit", "");
                    }
                }


                // Calculated outputs use the same layout as the inputs, except that unitless
                // outputs get an empty SIValue.
                XmlElement calcNode = AddPBXMLElement("CalculatedData", "", xmlProduct);
                foreach (SSPValue val in crResult.OutputValues)
                {

                    XmlElement v = AddPBXMLElement(val.Name, val.FormattedValue, calcNode);
                    if (val.Unit != null)
                    {
                        if (val.Unit.UnitGroup.SIUnit != null)
                        {
                            v.SetAttribute("SIUnit", val.Unit.UnitGroup.SIUnit.Name);
                        }
                        else
                        {
                            v.SetAttribute("SIUnit", string.Empty);
                        }
                        v.SetAttribute("SIValue", (val.SIValue == null) ? string.Empty : val.SIValue.Value.ToString());
                        v.SetAttribute("Unit", val.Unit.Name);
                    }
                    else
                    {
                        v.SetAttribute("SIUnit", "");
                        v.SetAttribute("SIValue", "");
                        v.SetAttribute("Unit", "");
                    }
                }

                // FlowType is added after all output values, as text chosen from the
                // CounterCurrent flag.
                if (crResult.CounterCurrent)
                {
                    AddPBXMLElement("FlowType", "Counter-Current", calcNode);
                }
                else
                {
                    AddPBXMLElement("FlowType", "Co-Current", calcNode);
                }

                // Each quote row needs at least seven entries: the first, cleaned of illegal
                // characters, names the element; the third and sixth joined by a space form the
                // text; the fifth, second and seventh become Unit, Text and ValueGroup.
                XmlElement dimensionalNode = AddPBXMLElement("DimensionalData", "", xmlProduct);
                if (QuoteData != null)
                {
                    List<string[]> l = QuoteData.GetList;
                    foreach (string[] sa in l)
                    {
                        XmlElement quoteNode = AddPBXMLElement(RemoveIllegalChars(sa[0]), sa[2] + " " + sa[5], dimensionalNode);
                        quoteNode.SetAttribute("Unit", sa[4]);
                        quoteNode.SetAttribute("Text", sa[1]);
                        quoteNode.SetAttribute("ValueGroup", sa[6]);
                    }
                }


                XmlElement miscDataNode = AddPBXMLElement("MiscData", "", xmlProduct);

                //Warehouse
                if (ProductData.SelWarehouse != null)
                {
                    // The condition checks ProductData.SelWarehouse, but the value written comes
                    // from Calculation_Articles.SelectedWarehouse; both were set together at the
                    // start from the same UserData.
                    AddPBXMLElement("Warehouse", Calculation_Articles.SelectedWarehouse, miscDataNode);
                }
                else
                {
                    AddPBXMLElement("Warehouse", "Unspecified", miscDataNode);
                }

                // The fourth '*'-separated field of the XPC code is used as the material key; for
                // example "A*B*C*M*E*F" selects Material='M'. Without ExXPC, the rows from the
                // selected material name remain.
                if (ProductData.ExXPC != null)
                {
                    string[] arr = ProductData.ExXPC.Split('*');
                    XPCmaterialRows = dtXPCmaterial.Select("Material='" + arr[3] + "'");
                }

                if (XPCmaterialRows != null && XPCmaterialRows.Length != 0)
                {
                    // The Plate column of the first matching material row is written as the plate
                    // material.
                    AddPBXMLElement("Material", XPCmaterialRows[0]["Plate"].ToString(), miscDataNode);
                }

                // Rated data is looked up by the full XPC code here, unlike the base-article
                // lookup used earlier for channel volumes.
                CalculationRows = dtXpcmeas.Select("XPC='" + ProductData.ExXPC + "'");

                if (CalculationRows.Length != 0)
                {
                    // Max pressure and max temperature each combine two alternatives for each of
                    // three channels through CreateStringToShow; test pressure passes empty second
                    // alternatives. The unit attributes are fixed text.
                    XmlElement maxPressure = AddPBXMLElement("MaxOpPressure", CreateStringToShow(CalculationRows[0]["CH1PressAlt1"].ToString(), CalculationRows[0]["CH1PressAlt2"].ToString(),CalculationRows[0]["CH2PressAlt1"].ToString(),CalculationRows[0]["CH2PressAlt2"].ToString(), CalculationRows[0]["CH3PressAlt1"].ToString(), CalculationRows[0]["CH3PressAlt2"].ToString()) , miscDataNode);
                    maxPressure.SetAttribute("Unit", "bar");

                    XmlElement testPressureNode = AddPBXMLElement("TestPressure", CreateStringToShow(CalculationRows[0]["TestPressure1"].ToString(), "", CalculationRows[0]["TestPressure2"].ToString(), "", CalculationRows[0]["TestPressure3"].ToString(), ""), miscDataNode);
                    testPressureNode.SetAttribute("Unit", "bar");

                    XmlElement maxTempNode = AddPBXMLElement("MaxWorkTemp", CreateStringToShow(CalculationRows[0]["CH1TempAlt1"].ToString(), CalculationRows[0]["CH1TempAlt2"].ToString(), CalculationRows[0]["CH2TempAlt1"].ToString(), CalculationRows[0]["CH2TempAlt2"].ToString(), CalculationRows[0]["CH3TempAlt1"].ToString(), CalculationRows[0]["CH3TempAlt2"].ToString()), miscDataNode);
                    maxTempNode.SetAttribute("Unit", "ºC");

                    XmlElement minTempNode = AddPBXMLElement("MinWorkTemp", CalculationRows[0]["MinTemp"].ToString(), miscDataNode);
                    minTempNode.SetAttribute("Unit", "ºC");

                    AddPBXMLElement("CrossFlow", CalculationRows[0]["CrossFlow"].ToString(), miscDataNode);

                    // Reference temperatures, channel counts and densities are written only when a
                    // CBEMeas row matched the XPC code.
                    AddPBXMLElement("RefTemp1", refTemp1.ToString(), miscDataNode);
                    AddPBXMLElement("RefTemp2", refTemp2.ToString(), miscDataNode);
                    AddPBXMLElement("Channels1", channelVolume11.ToString(), miscDataNode);
                    AddPBXMLElement("Channels2", channelVolume21.ToString(), miscDataNode);

                    // Without a second channel type, the formatted counts are written as they are;
                    // otherwise count, channel name, '+', second count and second name are joined.
                    // For example, counts "20" and "5" with names "A" and "B" give "20A+5B".
                    if (ch3 == null || ch4 == null)
                    { 
                        AddPBXMLElement("Channels11", ch1.FormattedValue, miscDataNode);
                        AddPBXMLElement("Channels21", ch2.FormattedValue, miscDataNode);
                    }
                    else
                    { 
                        AddPBXMLElement("Channels11", String.Format("{0}{1}+{2}{3}", ch1.FormattedValue,crResult.HeatExchanger.Channels[0].ChannelName, ch3.FormattedValue,crResult.HeatExchanger.Channels[1] != null ? crResult.HeatExchanger.Channels[1].ChannelName : null), miscDataNode);
                        AddPBXMLElement("Channels21", String.Format("{0}{1}+{2}{3}", ch2.FormattedValue,crResult.HeatExchanger.Channels[0].ChannelName, ch4.FormattedValue,crResult.HeatExchanger.Channels[1] != null ? crResult.HeatExchanger.Channels[1].ChannelName : null), miscDataNode);
                    }
                    AddPBXMLElement("Density1", Density1.ToString(), miscDataNode);
                    AddPBXMLElement("Density2", Density2.ToString(), miscDataNode);

                }

                // Port diameters are read from Channels[0] and Channels[2] without null checks, so
                // those two channels must exist.
                AddPBXMLElement("Channel0PortDiameterUp", crResult.HeatExchanger.Channels[0].PortDiameterUp.ToString(), miscDataNode);
                AddPBXMLElement("PortSwitched", crResult.PortSwitched.ToString(), miscDataNode);
                AddPBXMLElement("CounterCurrent", crResult.CounterCurrent.ToString(), miscDataNode);
                AddPBXMLElement("Channel0PortDiameterDown", crResult.HeatExchanger.Channels[0].PortDiameterDown.ToString(), miscDataNode);
                AddPBXMLElement("Channel2PortDiameterUp", crResult.HeatExchanger.Channels[2].PortDiameterUp.ToString(), miscDataNode);
                AddPBXMLElement("Channel2PortDiameterDown", crResult.HeatExchanger.Channels[2].PortDiameterDown.ToString(), miscDataNode);
                // The ring id and inner diameter are written only when the CBE has a VRing.
                if (crResult.HeatExchanger.CBE.VRing != null)
                {
                    AddPBXMLElement("VRingID", crResult.HeatExchanger.CBE.VRing.VRingID.ToString(), miscDataNode);
                    AddPBXMLElement("DiameterIN", crResult.HeatExchanger.CBE.VRing.DiameterIN.ToString(), miscDataNode);
                }

                string denomination = string.Empty;
                // The denomination is built from the selected type, size, subtype, plate count and
                // passes of ProductData.ProdSelCalcResult, not crResult; for example "X10",
                // subtype "Y", 30 plates and 1 pass give "X10Yx30/1P".
                string sizeType = string.Format("{0}{1}", ProductData.SelType, ProductData.SelSize);
                string plt = ProductData.ProdSelCalcResult.OutputValues["Plates"].Value.ToString();
                string pass = string.Format("{0}P", ProductData.ProdSelCalcResult.OutputValues["Passes"].Value.ToString());
                string subtype = ProductData.SelSubType.ToString();
                string material = ProductData.SelMaterial;
                string pressure = ProductData.SelPressure;

                string exDenom = ProductData.ExDenom;

                // With ExDenom set, material and pressure are always added, even when empty
                // (giving "X10Yx30/1P-- E" for empty values and ExDenom "E"). Otherwise
                // "-material-pressure" is added only when both are non-empty.
                if (exDenom != null)
                {
                    denomination = string.Format("{0}{1}x{2}/{3}-{4}-{5} {6}", sizeType, subtype, plt, pass, material, pressure, exDenom);
                }
                else if (!material.Equals(string.Empty) && !pressure.Equals(string.Empty))
                {
                    denomination = string.Format("{0}{1}x{2}/{3}-{4}-{5}", sizeType, subtype, plt, pass, material, pressure);
                }
                else
                {
                    denomination = string.Format("{0}{1}x{2}/{3}", sizeType, subtype, plt, pass);
                }

                AddPBXMLElement("Art_Denomination", denomination, miscDataNode);

                // For each connection key, a Connection node carries the key as text; a value
                // "F/S" gives Flow "F" and Side "S".
                if (dicPortConfigInfoWithSide != null)
                {
                    foreach (string key in dicPortConfigInfoWithSide.Keys)
                    {
                        XmlElement de = AddPBXMLElement("Connection", key, miscDataNode);
                        de.SetAttribute("Side", dicPortConfigInfoWithSide[key].Split('/')[1].ToString());
                        de.SetAttribute("Flow", dicPortConfigInfoWithSide[key].Split('/')[0].ToString());
                    }
                }
                
                // The note is fixed English text and is not translated.
                string note = string.Format("{0}\r\n{1}\r\n{2}",
                    "*Excluding pressure drop in connections.",
                    "*Dimensions depends on the selected product.",
                    "*Weight depends on the selected product.");


                AddPBXMLElement("Note", note, miscDataNode);


                //addWarning nodes
                StringBuilder sb = new StringBuilder();
                // All warning messages are joined, each followed by CRLF; the Warning node is
                // empty when there are none or when ProdSelCalcResult is null.
                if (ProductData.ProdSelCalcResult != null)
                {
                    for (int i = 0; i < ProductData.ProdSelCalcResult.Warnings.Count; i++)
                    {
                        sb.Append(ProductData.ProdSelCalcResult.Warnings[i].WarningMessage + "\r\n");
                    }
                }

                AddPBXMLElement("Warning", sb.ToString(), miscDataNode);

                // Nodes for DED


                if (ProductData.SystemOutputValues != null && ProductData.DisplayName.Equals("District Energy Application"))
                {
                    // This LMTD block is written only for the District Energy Application display
                    // name; it holds one standard load and three part loads, each with its value,
                    // unit and MinRe value, so all twelve looked-up entries must exist.
                    XmlElement DED = AddPBXMLElement("LMTD", "", miscDataNode);

                    XmlElement LoadData = AddPBXMLElement("StandardLoad", "", DED);
                    LoadData.SetAttribute("LMTDStandard", ProductData.SystemOutputValues["LMTDStandard"].FormattedValue);
                    LoadData.SetAttribute("Unit", ProductData.SystemOutputValues["LMTDStandard"].Unit.Name);
                    LoadData.SetAttribute("MinReStandard", ProductData.SystemOutputValues["MinReStandard"].FormattedValue);

                    XmlElement LoadData1 = AddPBXMLElement("PartLoad1", "", DED);
                    LoadData1.SetAttribute("LMTDPartLoad1", ProductData.SystemOutputValues["LMTDPartLoad1"].FormattedValue);
                    LoadData1.SetAttribute("Unit", ProductData.SystemOutputValues["LMTDPartLoad1"].Unit.Name);
                    LoadData1.SetAttribute("MinRePartLoad1", ProductData.SystemOutputValues["MinRePartLoad1"].FormattedValue);

                    XmlElement LoadData2 = AddPBXMLElement("PartLoad2", "", DED);
                    LoadData2.SetAttribute("LMTDPartLoad2", ProductData.SystemOutputValues["LMTDPartLoad2"].FormattedValue);
                    LoadData2.SetAttribute("Unit", ProductData.SystemOutputValues["LMTDPartLoad2"].Unit.Name);
                    LoadData2.SetAttribute("MinRePartLoad2", ProductData.SystemOutputValues["MinRePartLoad2"].FormattedValue);

                    XmlElement LoadData3 = AddPBXMLElement("PartLoad3", "", DED);
                    LoadData3.SetAttribute("LMTDPartLoad3", ProductData.SystemOutputValues["LMTDPartLoad3"].FormattedValue);
                    LoadData3.SetAttribute("Unit", ProductData.SystemOutputValues["LMTDPartLoad3"].Unit.Name);
                    LoadData3.SetAttribute("MinRePartLoad3", ProductData.SystemOutputValues["MinRePartLoad3"].FormattedValue);
                }

                // Add accessories to output





                DataTable acc = ProductData.ExAccessories;

                // ArtAccMapping always gets exactly ten AddAccessoriesNo entries; with three
                // accessory rows, entries 1 to 3 hold "artno/drawing/side" and 4 to 10 hold
                // "null". Rows after the tenth are ignored.
                string acvalue = string.Empty;
                XmlElement dataElement = AddPBXMLElement("ArtAccMapping", "", xmlProduct);
                for (int i = 1; i < 11; i++)
                {
                    string optDefault = string.Empty;
                    if (acc != null)
                    {
                        if (i > acc.Rows.Count)
                            acvalue = "null";
                        else
                        {
                            string artno = acc.Rows[i - 1]["ArtNo"].ToString().Trim();
                            string drawing = acc.Rows[i - 1]["Drawing"].ToString().Trim();
                            string side = acc.Rows[i - 1]["Side"].ToString().Trim();
                            acvalue = string.Format("{0}/{1}/{2}", artno, drawing, side);

                            // Default is "artno/DefaultSelected" for existing rows, and it stays
                            // empty for "null" entries.
                            optDefault = string.Format("{0}/{1}", artno, acc.Rows[i - 1]["DefaultSelected"].ToString());
                        }
                    }
                    else acvalue = "null";

                    // These nodes are created through AddXMLNode with the basket document passed
                    // in, unlike the other sections.
                    XmlElement n2 = AddXMLNode("AddAccessoriesNo" + i, acvalue, dataElement, xmlProdDoc);
                    n2.SetAttribute("Default", optDefault);

                }

                // The existing Product and System nodes are collected here and passed to
                // CheckIfProductExists before the new product is appended.
                XmlNodeList myNodeList = xmlProdDoc.SelectNodes("PRODUCTBASKET/Product | PRODUCTBASKET/System");

                //open the XML file for writing
                twProdBask = new XmlTextWriter(File.Open(sPath + "\\" + pbName, FileMode.Create, FileAccess.ReadWrite), null);

                // The file was reopened with FileMode.Create just above, so it is truncated; the
                // finally block always saves the whole document back. This flag only controls
                // whether the SDF data file is regenerated.
                bool succesfulSaved = false;
                try
                {
                    // The SDF info is taken from the rows matched by the full XPC code, which may
                    // be empty.
                    AppendSDFInfoForProduct(xmlProduct, CalculationRows);

                    

                    // If either call throws, the exception is swallowed here, the product is not
                    // appended, and the method still returns xmlProduct below.
                    CheckIfProductExists(xmlProduct, myNodeList);
                    myroot.AppendChild(xmlProduct);

                    succesfulSaved = true;

                }
                catch (Exception)
                {
                    

                }
                finally
                {
                    // Saving the entire document rewrites every earlier product as well as the new
                    // one.
                    xmlProdDoc.Save(twProdBask);
                    twProdBask.Close();

                    if (succesfulSaved)
                    {
                        // The SDF data file is generated from the full basket document only after
                        // the product was appended.
                        GenerateSDFDataFile(xmlProdDoc);
                    }
                }


            }
            catch (Exception)
            {
                // Any failure in file setup or XML building ends here with a generic message and a
                // null result.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToAddTheProductToTheBasket", Settings.Default.WorkingLanguage, "Unable to add the product to the basket.\nContact your administrator"), "Product Basket", MessageBoxButtons.OK, MessageBoxIcon.Error);
                exceptionoccured = true;
                return null;
            }
            // A non-null return is the product element that was just built.
            if (!exceptionoccured)
                return xmlProduct;
            else
                return null;

        }
    }
}
