/*
 * Builds one "Product" XML element describing a two-stage heat exchanger selection, stored in the
 * shared xmlProduct field and created from the shared xmlProdDoc, so xmlProdDoc must exist before
 * the call. Input comes from two places: the product at key iIndex in SystemData.Products, with
 * its selection data set, and the CalculationResult passed in. Sections are added in a fixed
 * order: General (heat exchanger and fluids), InputData, CalculatedData, DimensionalData from the
 * quote extra data, MiscData, and, when a CBEMeas row matches, ArtAccMapping. The looked-up tables
 * and base-article rows are handed back to the caller through the ref parameters.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Data.SqlClient;
using System.Xml.Xsl;
using static SELDALIX.SSP.UserControls.ConnImpact.Utils;
using SELDALIX.SSP.UserControls;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using SELDALIX.SSP.UserControls.ProductSelector;
using System.Net.NetworkInformation;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        /// <summary>
        /// Overwrites all four ref parameters from the product's data set, so their incoming values
        /// are ignored. The caller receives the BaseArticleNumbers_c, CBEMeas and XPCmaterial
        /// tables and the matching base-article rows. iIndex is turned into the string key for
        /// SystemData.Products at each use, and sender only changes how the XPC attribute is
        /// written.
        /// </summary>
        private void CreateProductData2S(object sender, QuoteExtraData quoteExtraData, ref DataTable tblXPCmaterial, ref DataTable tblProdTable, ref DataTable tblCBEDataTable,
                                                                                            ref DataRow[] drProd, int iIndex, CalculationResult calres)
        {
            // The port configuration dictionary is read from a static member and is not copied
            // here; it is only passed on to the port lookup.
            Dictionary<string, PortConfiguration[]> portFlowInfo = PortFlowInfoConfiguration.dicPortConfigInfoForPS;
            Dictionary<string, string> calcPortInfo = new Dictionary<string, string>();

            // The empty dictionary created above is replaced by this result at once. Each value is
            // later split at '/' into flow and side, so values are expected to look like
            // "flow/side".
            calcPortInfo = GetCalcPortInfoWithSide(SystemData.Products[iIndex.ToString()].ProdSelCalcResult, portFlowInfo, null);

            tblProdTable = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["BaseArticleNumbers_c"];
            // The filter is a DataTable.Select expression built by string concatenation, matching
            // rows whose BaseArtNo equals the product's ExBasicArtNo.
            drProd = tblProdTable.Select("BaseArtNo='" + SystemData.Products[iIndex.ToString()].ExBasicArtNo + "'");

            tblCBEDataTable = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["CBEMeas"];
            string CBEXPC = "";
            DataRow[] drCBE = null;
            // Only when a base-article row matches is its second column (index 1) used as the XPC
            // key into CBEMeas; otherwise drCBE stays null and the channel volumes stay empty.
            if (drProd.Length != 0)
            {
                CBEXPC = drProd[0].ItemArray.GetValue(1).ToString();
                drCBE = tblCBEDataTable.Select("XPC='" + CBEXPC + "'");
            }
            tblXPCmaterial = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["XPCmaterial"];
            string szMaterial = SystemData.Products[iIndex.ToString()].SelMaterial;
            // Material rows keyed by the selected material; this result is replaced further down
            // whenever ExXPC is present.
            DataRow[] drMaterial = tblXPCmaterial.Select("Material='" + szMaterial + "'");

            // calculated Result
            SSPValue WC1Post = calres.OutputValues["Channels11_AfterStage"];
            // Each indexer result is used later without a null check: .SIValue for the integer
            // channel counts and .FormattedValue in MiscData.
            SSPValue WC1Pre = calres.OutputValues["Channels11_PreStage"];
            SSPValue WC2Post = calres.OutputValues["Channels21_AfterStage"];
            SSPValue WC2Pre = calres.OutputValues["Channels21_PreStage"];
            string channelVolume1 = "";
            string channelVolume2 = "";
            if (drCBE != null)
            {
                if (drCBE.Length > 0)
                {
                    channelVolume1 = drCBE[0]["ChannelVolume"].ToString();
                    channelVolume2 = drCBE[0]["ChannelVolume2"].ToString();
                }
            }
            // When CBEMeas has no second volume, side 2 uses the side-1 volume, so "40" and ""
            // give 40 for both.
            if (channelVolume2.Equals(""))
                channelVolume2 = channelVolume1;

            // Each reference temperature defaults to 0 when its output value is missing. That 0 is
            // then used for the density lookups and written to MiscData.
            double Temp1Post = 0;
            double Temp2Post = 0;

            double Temp1Pre = 0;
            double Temp2Pre = 0;
            // for Post-Stage
            if (calres.OutputValues["RefTemp1_AfterStage"] != null)
                Temp1Post = Convert.ToDouble(calres.OutputValues["RefTemp1_AfterStage"].SIValue);
            if (calres.OutputValues["RefTemp2_AfterStage"] != null)
                Temp2Post = Convert.ToDouble(calres.OutputValues["RefTemp2_AfterStage"].SIValue);

            // for Pre-Stage
            if (calres.OutputValues["RefTemp1_PreStage"] != null)
                Temp1Pre = Convert.ToDouble(calres.OutputValues["RefTemp1_PreStage"].SIValue);
            if (calres.OutputValues["RefTemp2_PreStage"] != null)
                Temp2Pre = Convert.ToDouble(calres.OutputValues["RefTemp2_PreStage"].SIValue);

            // Fluid 0 gives the side-1 densities and fluid 1 the side-2 densities, each at its
            // after-stage and pre-stage temperature. At least two fluids are therefore required.
            double dHE11Density = Convert.ToDouble(calres.Fluids[0].Fluid.Density(Temp1Post));
            double dHE21Density = Convert.ToDouble(calres.Fluids[1].Fluid.Density(Temp2Post));
            double dHE12Density = Convert.ToDouble(calres.Fluids[0].Fluid.Density(Temp1Pre));
            double dHE22Density = Convert.ToDouble(calres.Fluids[1].Fluid.Density(Temp2Pre));

            // For a numeric SIValue, Convert.ToInt16 rounds to the nearest integer with halves
            // going to even, so 12.5 gives 12 and 13.5 gives 14. A value outside the Int16 range
            // throws OverflowException.
            int iPostWC1 = Convert.ToInt16(WC1Post.SIValue);
            int iPostWC2 = Convert.ToInt16(WC2Post.SIValue);
            int iPreWC1 = Convert.ToInt16(WC1Pre.SIValue);
            int iPreWC2 = Convert.ToInt16(WC2Pre.SIValue);
            // Replaces any element left in xmlProduct by an earlier call; the shared field is what
            // holds this method's result.
            xmlProduct = xmlProdDoc.CreateElement("Product");
            xmlProduct.SetAttribute("BPHE", SystemData.Products[iIndex.ToString()].HEDisplayName);
            xmlProduct.SetAttribute("MeasuringSystem", SettingsTools.DefaultMeasuringSystem.ToString());
            xmlProduct.SetAttribute("CalculationMethod", calres.CalculationMethod);

            // Kept in its own variable so the material lookup further down splits the same ExXPC
            // string that is written to the XPC attribute here.
            string originalXpc = SystemData.Products[iIndex.ToString()].ExXPC;

            // On MainForm a form of ExXPC with its fourth '*' field blanked is built, e.g.
            // "A*B*C*D*E*F" gives "A*B*C**E*F*", but the stored ExXPC is kept and written as it is,
            // as the single-product export does: the material and CBEMeas lookups below and the
            // system's CBE entries read it. The split needs at least six fields or an
            // IndexOutOfRangeException is thrown.
            if (sender is MainForm)
            {
                if (SystemData.Products[iIndex.ToString()].ExXPC != null)
                {
                    string[] splitArtNo = SystemData.Products[iIndex.ToString()].ExXPC.Split('*');
                    string sArtNo = string.Format("{0}*{1}*{2}**{3}*{4}*", splitArtNo[0], splitArtNo[1], splitArtNo[2], splitArtNo[4], splitArtNo[5]);
                    xmlProduct.SetAttribute("XPC", SystemData.Products[iIndex.ToString()].ExXPC);
                }
            }
            else
            {
                // Outside MainForm the attribute is set even when ExXPC is null, whereas the
                // MainForm branch above skips it in that case.
                xmlProduct.SetAttribute("XPC", SystemData.Products[iIndex.ToString()].ExXPC);
            }

            // DisplayName and Count are fixed text for every two-stage product written by this
            // method.
            xmlProduct.SetAttribute("DisplayName", "Single Phase");
            xmlProduct.SetAttribute("AutoPerformance", calres.HeatExchanger.AutoPerformance.Value.ToString());
            xmlProduct.SetAttribute("IncludeFlowRadiator", calres.HeatExchanger.IncludeFlowRadiator.Value.ToString());
            xmlProduct.SetAttribute("PortSwitch", calres.PortSwitched.ToString());

            xmlProduct.SetAttribute("CalculationType", calres.CalculationType.Text);
            xmlProduct.SetAttribute("WarningText", calres.WarningText);
            xmlProduct.SetAttribute("Count", "1");

            // General Section

            XmlElement xmlGen = AddPBXMLElement("General", "", xmlProduct);
            XmlElement xmlHE = AddPBXMLElement("HeatExchanger", "", xmlGen);
            xmlHE.SetAttribute("Alias", calres.HeatExchanger.Alias);
            xmlHE.SetAttribute("ChannelName1", calres.HeatExchanger.Channels[0].ChannelName);
            // Side 2's channel name is read from index 2, so the heat exchanger needs at least
            // three channels. The attribute name "Channelname2" is the name written to the output.
            xmlHE.SetAttribute("Channelname2", calres.HeatExchanger.Channels[2].ChannelName);
            // UserData is cast to HeatExchangerData for each attribute; any other type throws
            // InvalidCastException. A null Height or Width becomes an empty attribute, not a
            // missing one.
            xmlHE.SetAttribute("Height", ((HeatExchangerData )calres.UserData).Height == null ?  string.Empty : ((HeatExchangerData)calres.UserData).Height.ToString());
            xmlHE.SetAttribute("Width", ((HeatExchangerData)calres.UserData).Width == null ? string.Empty : ((HeatExchangerData)calres.UserData).Width.ToString());
            if (((HeatExchangerData)calres.UserData).CBESketch != null)
                xmlHE.SetAttribute("Sketch", ((HeatExchangerData)calres.UserData).CBESketch.Tag != null ? ((HeatExchangerData)calres.UserData).CBESketch.Tag.ToString() : string.Empty);
            else
                xmlHE.SetAttribute("Sketch", string.Empty);
            // The flag passed in is true only when CBE.Information2 is exactly "CrossFlow", since
            // string.Equals compares case-sensitively.
            xmlHE.SetAttribute("CrossFlow", Convert.ToString(SELDALIX.SSP.Utilities.HelpFunctions.CrossConnected.GetCrossFlowStatus(calres.HeatExchanger.Alias, calres.HeatExchanger.ModelID, calres.HeatExchanger.CBE.Information2.Equals("CrossFlow"))));
            xmlHE.SetAttribute("MaxPlates", calres.HeatExchanger.MaxPlates.ToString());

            XmlElement xmlFluids = AddPBXMLElement("Fluids", "", xmlGen);
            xmlFluids.SetAttribute("NumberOfFluids", calres.Fluids.Count.ToString());

            foreach (SELDALIX.SSP.FluidInput objFluid in calres.Fluids)
            {
                // One Fluid element is added per fluid, with the fluid's Name as its text, and
                // NumberOfFluids above records how many there are.
                XmlElement xmlFluid = AddPBXMLElement("Fluid", objFluid.Name, xmlFluids);
                xmlFluid.SetAttribute("Category", objFluid.Fluid.Category.ToString());

                xmlFluid.SetAttribute("Concentration", objFluid.Fluid.Concentration.ToString());
                xmlFluid.SetAttribute("InputType", objFluid.InputType.ToString());
                xmlFluid.SetAttribute("IsGas", objFluid.Fluid.IsGAS.ToString());
                xmlFluid.SetAttribute("Pressure", objFluid.Fluid.Pressure.ToString());
                xmlFluid.SetAttribute("FluidID", objFluid.Fluid.FluidID.ToString());
                xmlFluid.SetAttribute("HelpName", objFluid.Fluid.HelpName);
            }


            // Input Data
            XmlElement xmlInput = AddPBXMLElement("InputData", "", xmlProduct);
            foreach (SSPValue objin in SystemData.Products[iIndex.ToString()].CalculationInputs)
            {
                XmlElement XmlNode = AddPBXMLElement(objin.Name, objin.FormattedValue, xmlInput);

                // With a unit, the SI unit name and SI value are written. Without one, SIValue
                // carries the formatted text and both unit attributes are empty.
                if (objin.Unit != null)
                {
                    if (objin.Unit.UnitGroup.SIUnit != null)
                        XmlNode.SetAttribute("SIUnit", objin.Unit.UnitGroup.SIUnit.Name);
                    else XmlNode.SetAttribute("SIUnit", string.Empty);
                    XmlNode.SetAttribute("SIValue", objin.SIValue == null ? string.Empty : objin.SIValue.Value.ToString());
                    XmlNode.SetAttribute("Unit", objin.Unit.Name);
                }
                else
                {
                    XmlNode.SetAttribute("SIUnit", "");
                    if (objin.FormattedValue != null)
                        XmlNode.SetAttribute("SIValue", objin.FormattedValue.ToString());
                    else
                        XmlNode.SetAttribute("SIValue", "");
                    XmlNode.SetAttribute("Unit", "");
                }

            }

            //Calculated Data

            XmlElement xmlCalculatedData = AddPBXMLElement("CalculatedData", "", xmlProduct);

            // Names already written are tracked so that only the first output value with a given
            // name is exported. A name is recorded only after its element has been written
            // successfully.
            List<string> names = new List<string>();

            foreach (SSPValue obj in calres.OutputValues)
            {
                if (!names.Contains(obj.Name))
                {
                    // Any failure while writing an output value is passed on to the system
                    // export, which keeps the basket without the system and says so.
                    try
                    {
                        XmlElement XMLnode = AddPBXMLElement(obj.Name, obj.FormattedValue, xmlCalculatedData);

                        if (obj.Unit != null)
                        {
                            XMLnode.SetAttribute("Unit", obj.Unit.Name);
                        }
                        else
                        {
                            XMLnode.SetAttribute("Unit", "");
                        }

                        if (obj.Unit != null && obj.Unit.UnitGroup.SIUnit != null)
                            XMLnode.SetAttribute("SIUnit", obj.Unit.UnitGroup.SIUnit.Name);
                        else
                            XMLnode.SetAttribute("SIUnit", "");

                        // SIValue is filled only when a formatted value exists, so an output
                        // without display text gets an empty SIValue even if it has one.
                        if (obj.FormattedValue != null)
                            XMLnode.SetAttribute("SIValue", obj.SIValue.ToString());
                        else
                            XMLnode.SetAttribute("SIValue", "");

                        names.Add(obj.Name);
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                }
            }
            // Always added after the output values, so the last element of CalculatedData is
            // FlowType.
            AddPBXMLElement("FlowType", calres.CounterCurrent ? "Counter-Current" : "Co-Current", xmlCalculatedData);

            //Quote Extra Data

            XmlElement xmlDimensionalData = AddPBXMLElement("DimensionalData", "", xmlProduct);
            // Each row must hold at least seven strings. Index 0, cleaned by RemoveIllegalChars,
            // is the element name, and indexes 2 and 5 joined by a space form the text. Index 4
            // goes to Unit, 1 to Text and 6 to ValueGroup.
            List<string[]> iValues = quoteExtraData.GetList;
            foreach (string[] strDimensions in iValues)
            {

                XmlElement xmlNode = AddPBXMLElement(RemoveIllegalChars(strDimensions[0]), strDimensions[2] + " " + strDimensions[5], xmlDimensionalData);
                xmlNode.SetAttribute("Unit", strDimensions[4]);
                xmlNode.SetAttribute("Text", strDimensions[1]);
                xmlNode.SetAttribute("ValueGroup", strDimensions[6]);
            }

            // general : Misc Data

            XmlElement xmlMiscData = AddPBXMLElement("MiscData", "", xmlProduct);

            // A product with no warehouse selected gets the text "Unspecified".
            if (SystemData.Products[iIndex.ToString()].SelWarehouse != null)
                AddPBXMLElement("Warehouse", SystemData.Products[iIndex.ToString()].SelWarehouse.ToString(), xmlMiscData);
            else AddPBXMLElement("Warehouse", "Unspecified", xmlMiscData);

            if (originalXpc != null)
            {
                // The split needs at least four fields or XPCArt[3] throws
                // IndexOutOfRangeException; "A*B*C*D*E*F" gives the key "D".
                string[] XPCArt = originalXpc.Split('*');
                // When ExXPC is present, its fourth '*' field replaces the selected material as
                // the lookup key.
                drMaterial = tblXPCmaterial.Select("Material='" + XPCArt[3] + "'");

            }

            // The Material element, taken from the Plate column of the first match, is left out
            // when no material row matches.
            if (drMaterial != null)
                if (drMaterial.Length != 0)
                    AddPBXMLElement("Material", drMaterial[0]["Plate"].ToString(), xmlMiscData);

            // This lookup uses ExXPC directly, not the base-article XPC used at the top of the
            // method. Everything from here through ArtAccMapping is written only when it finds a
            // row.
            drCBE = tblCBEDataTable.Select("XPC='" + SystemData.Products[iIndex.ToString()].ExXPC + "'");
            if (drCBE.Length != 0)
            {
                // CreateStringToShow receives two alternatives for each of three channels. The
                // test pressure below passes an empty second alternative for each channel, and the
                // units are fixed text, not taken from the settings.
                XmlElement xmlMaxOpPressure = AddPBXMLElement("MaxOpPressure", CreateStringToShow(drCBE[0]["CH1PressAlt1"].ToString(), drCBE[0]["CH1PressAlt2"].ToString(),
                                                                                       drCBE[0]["CH2PressAlt1"].ToString(), drCBE[0]["CH2PressAlt2"].ToString(),
                                                                                       drCBE[0]["CH3PressAlt1"].ToString(), drCBE[0]["CH3PressAlt2"].ToString()), xmlMiscData);
                xmlMaxOpPressure.SetAttribute("Unit", "bar");

                XmlElement xmlTestPressure = AddPBXMLElement("TestPressure", CreateStringToShow(drCBE[0]["TestPressure1"].ToString(), "",
                                                                                     drCBE[0]["TestPressure2"].ToString(), "",
                                                                                     drCBE[0]["TestPressure3"].ToString(), ""), xmlMiscData);
                xmlTestPressure.SetAttribute("Unit", "bar");

                XmlElement xmlMaxWorkTemp = AddPBXMLElement("MaxWorkTemp", CreateStringToShow(drCBE[0]["CH1TempAlt1"].ToString(), drCBE[0]["CH1TempAlt2"].ToString(),
                                                                                     drCBE[0]["CH2TempAlt1"].ToString(), drCBE[0]["CH2TempAlt2"].ToString(),
                                                                                     drCBE[0]["CH3TempAlt1"].ToString(), drCBE[0]["CH3TempAlt2"].ToString()), xmlMiscData);
                xmlMaxWorkTemp.SetAttribute("Unit", "ºC");

                AddPBXMLElement("CrossFlow", drCBE[0]["CrossFlow"].ToString(), xmlMiscData);

                // These are the temperatures after their zero defaults. The Channels1/2 elements
                // hold the Int16-rounded counts, while the Channels11/21 elements below hold the
                // formatted values.
                AddPBXMLElement("RefTemp1_AfterStage", Temp1Post.ToString(), xmlMiscData);
                AddPBXMLElement("RefTemp2_AfterStage", Temp2Post.ToString(), xmlMiscData);

                AddPBXMLElement("RefTemp1_PreStage", Temp1Pre.ToString(), xmlMiscData);
                AddPBXMLElement("RefTemp2_PreStage", Temp2Pre.ToString(), xmlMiscData);

                AddPBXMLElement("Channels1_AfterStage", iPostWC1.ToString(), xmlMiscData);
                AddPBXMLElement("Channels2_AfterStage", iPostWC2.ToString(), xmlMiscData);

                AddPBXMLElement("Channels1_PreStage", iPreWC1.ToString(), xmlMiscData);
                AddPBXMLElement("Channels2_PreStage", iPreWC2.ToString(), xmlMiscData);

                AddPBXMLElement("Channels11_AfterStage", WC1Post.FormattedValue, xmlMiscData);
                AddPBXMLElement("Channels21_AfterStage", WC2Post.FormattedValue, xmlMiscData);

                AddPBXMLElement("Channels11_PreStage", WC1Pre.FormattedValue, xmlMiscData);
                AddPBXMLElement("Channels21_PreStage", WC2Pre.FormattedValue, xmlMiscData);

                // Density
                AddPBXMLElement("Density1_AfterStage", dHE11Density.ToString(), xmlMiscData);
                AddPBXMLElement("Density2_AfterStage", dHE21Density.ToString(), xmlMiscData);
                AddPBXMLElement("Density1_PreStage", dHE12Density.ToString(), xmlMiscData);
                AddPBXMLElement("Density2_PreStage", dHE22Density.ToString(), xmlMiscData);

                if (calcPortInfo != null)
                {
                    foreach (string key in calcPortInfo.Keys)
                    {
                        // Each port key becomes a Connection element. Its value is split at '/',
                        // for example "F/S" gives Flow "F" and Side "S"; a value without '/'
                        // throws IndexOutOfRangeException.
                        XmlElement xmlPortInfo = AddPBXMLElement(String.Format("Connection"), key, xmlMiscData);
                        xmlPortInfo.SetAttribute("Side", calcPortInfo[key].Split('/')[1].ToString());
                        xmlPortInfo.SetAttribute("Flow", calcPortInfo[key].Split('/')[0].ToString());
                    }
                }

                StringBuilder strBuilder = new StringBuilder();
                // Warnings come from ProductData.ProdSelCalcResult, not from calres. Each message
                // ends in CRLF, and with no warnings the element is empty.
                for (int i = 0; i < ProductData.ProdSelCalcResult.Warnings.Count; i++)
                {
                    strBuilder.Append(ProductData.ProdSelCalcResult.Warnings[i].WarningMessage + "\r\n");
                }

                AddPBXMLElement("Warning", strBuilder.ToString(), xmlMiscData);

                // Accessories Mapping

                XmlElement xmlAccMapping = AddPBXMLElement("ArtAccMapping", "", xmlProduct);

                DataTable tblAccessoryTable = ProductData.ExAccessories;
                string iAddArticles = string.Empty;
                // Exactly ten elements, AddAccessoriesNo1 to AddAccessoriesNo10, are written.
                // Element i holds row i-1 as "ArtNo/Drawing/Side" with DefaultSelected in Default.
                // With three rows, numbers 4 to 10 get "null" and an empty Default. Rows past the
                // tenth are not written, and a null table gives "null" for all ten.
                for (int i = 1; i < 11; i++)
                {
                    string isDefaultselected = string.Empty;
                    if (tblAccessoryTable != null)
                    {
                        if (i > tblAccessoryTable.Rows.Count)
                            iAddArticles = "null";
                        else
                        {
                            string SzArtNo = tblAccessoryTable.Rows[i - 1]["ArtNo"].ToString().Trim();
                            string SzAccDrawing = tblAccessoryTable.Rows[i - 1]["Drawing"].ToString().Trim();
                            string SzSide = tblAccessoryTable.Rows[i - 1]["Side"].ToString().Trim();
                            iAddArticles = string.Format("{0}/{1}/{2}", SzArtNo, SzAccDrawing, SzSide);
                            isDefaultselected = tblAccessoryTable.Rows[i - 1]["DefaultSelected"].ToString();
                        }
                    }
                    else
                        iAddArticles = "null";

                    // These nodes are made with AddXMLNode and the document passed in explicitly,
                    // not with AddPBXMLElement.
                    XmlElement accesAdd = AddXMLNode("AddAccessoriesNo" + i, iAddArticles, xmlAccMapping, xmlProdDoc);
                    accesAdd.SetAttribute("Default", isDefaultselected);
                }
            }

            string sArtNrDen = string.Empty;
            // Type and size are joined with no separator, so SelType "X" and SelSize "10" give
            // "X10".
            string sType = string.Format("{0}{1}", SystemData.Products[iIndex.ToString()].SelType, SystemData.Products[iIndex.ToString()].SelSize);
            string sSubType = SystemData.Products[iIndex.ToString()].SelSubType;
            string ichannel1plates = SystemData.Products[iIndex.ToString()].ExNoOfPlates[0].ToString();
            string ichannel2plates = SystemData.Products[iIndex.ToString()].ExNoOfPlates[1].ToString();
            string iPasses = SystemData.Products[iIndex.ToString()].Passes;
            string iMaterial = SystemData.Products[iIndex.ToString()].SelMaterial;
            string iPressure = SystemData.Products[iIndex.ToString()].SelPressure;
            string iDenominator = ProductData.ExDenom;
            // Three forms are possible. With type "X10", subtype "H", passes "1", material "M",
            // pressure "P" and denominator "D", the result is "X10H/1-M-P D". Without a
            // denominator it is "X10H/1-M-P", and if material or pressure is empty it is "X10H/1".
            if (iDenominator != null)
                sArtNrDen = string.Format("{0}{1}/{2}-{3}-{4} {5}", sType, sSubType, iPasses, iMaterial, iPressure, iDenominator);
            else if ((!(iMaterial.Equals(string.Empty))) && (!(iPressure.Equals(string.Empty))))
                sArtNrDen = string.Format("{0}{1}/{2}-{3}-{4}", sType, sSubType, iPasses, iMaterial, iPressure);
            else sArtNrDen = string.Format("{0}{1}/{2}", sType, sSubType, iPasses);

            // Art_Denomination and Note are written even when no CBEMeas row matched, so MiscData
            // always ends with these two elements.
            AddPBXMLElement("Art_Denomination", sArtNrDen, xmlMiscData);

            // The three fixed note lines are joined with CRLF.
            string szNote = string.Format("{0}\r\n{1}\r\n{2}", "*Excluding pressure drop in connections.",
                                                 "*Dimensions depends on the selected product.", "*Weight depends on the selected product.");
            AddPBXMLElement("Note", szNote, xmlMiscData);
        }

    }
}
