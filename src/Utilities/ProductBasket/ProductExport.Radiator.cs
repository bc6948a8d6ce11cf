/*
 * Builds one CBE element that describes a single heat exchanger product and appends it under that
 * product's node in the export document. The data comes from four sources. The product's existing
 * XML node supplies CalculatedData and MiscData. The basket's SystemData entry, looked up by
 * index, supplies article numbers, F/P values, accessories and GWP. The CalculationResult supplies
 * outputs and fluids, and the first CBE info row supplies dimensions and weights. Several values
 * are derived along the way: a LocationID digit code, the channel volumes, the length, and the
 * empty and filled weights. The method first stores the product node in the shared xmlProduct
 * field, and the product node must already hold CalculatedData/ParallelUnits, whose text is read
 * directly.
 */
namespace SELDALIX.SSP.Utilities.ProductBasket
{
    using System;
    using System.Data;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;


    /// <summary>
    /// Class that exports all products in the product basket to a specified xml-file.
    /// </summary>
    public partial class ProductExport
    {



        /// <summary>
        /// Creates a CBE-node fo specified XmlElement
        /// </summary>
        /// <param name="calRes">Calculation results</param>
        /// <param name="xmlSystem">The system node to add to</param>
        /// <param name="iProductIndex">Product index in product basket</param>
        /// <param name="drCBEInfo">CBE info (dimensions, weights, etc.)</param>
        private void AppendCBEToPB_Radiator(CalculationResult calRes, ref XmlElement xmlSystem, int iProductIndex, DataRow[] drCBEInfo)
        {
            // The product node is taken by its position, as the system's products were appended in
            // component order: two components of the same model share one XPC.
            xmlProduct = (XmlElement)xmlSystem.ChildNodes[iProductIndex];
            // Every element is created from the class's export document. The CBE node can then be
            // appended to xmlProduct, which belongs to that same document.
            XmlDocument doc = xmlProdDoc;
            XmlElement nodeCbe = doc.CreateElement("CBE");

            // The channel outputs are looked up under "Channels1" and "Channels2" first. Only a
            // null result falls back to "Channels11" and "Channels21". Both may still be null, and
            // further down a null channel value counts as 0.
            SSPValue ChannelsVal1 = calRes.OutputValues["Channels1"];
            SSPValue ChannelsVal2 = calRes.OutputValues["Channels2"];
            if (ChannelsVal1 == null)
            {
                ChannelsVal1 = calRes.OutputValues["Channels11"];
            }
            if (ChannelsVal2 == null)
            {
                ChannelsVal2 = calRes.OutputValues["Channels21"];
            }
            // SystemData.Products is keyed by the product index as a string, so index 3 is looked
            // up as "3". The same entry supplies the article number, description, denomination,
            // type, F/P values, accessories and GWP.
            AddXMLNode("ArtNo", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].ExBasicArtNo, nodeCbe, doc);

            string strDescription = SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].Description;

            // Quantity defaults to one unit. Only a parsed ParallelUnits value above 1 replaces
            // it.
            int numUnits = 1;
            int parsedUnits;
            // The parsed parallel unit count feeds both the description prefix and Quantity. If
            // parsing fails, numUnits stays 1.
            if (int.TryParse(xmlProduct.SelectSingleNode("CalculatedData/ParallelUnits").InnerText, System.Globalization.NumberStyles.Number, null, out parsedUnits))
            {
                if (parsedUnits > 1)
                {
                    numUnits = parsedUnits;
                    // For example, ParallelUnits "3" turns the description "X" into "3x X" and
                    // sets Quantity to 3. A value of 0 or 1 leaves the description untouched and
                    // Quantity at 1.
                    strDescription = string.Format("{0}x {1}", numUnits.ToString(), strDescription);
                }
            }
            AddXMLNode("ArtDesc", strDescription, nodeCbe, doc);
            AddXMLNode("Get_Description", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].ExDenom, nodeCbe, doc);
            AddXMLNode("Type", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].ExXPC, nodeCbe, doc);
            AddXMLNode("Quantity", numUnits.ToString(), nodeCbe, doc);

            // Plates1 prefers the calculated plate count text on the product node. When that node
            // is missing or empty, it uses the first entry of the basket product's ExNoOfPlates
            // instead.
            if (xmlProduct.SelectSingleNode("CalculatedData/Plates") != null && xmlProduct.SelectSingleNode("CalculatedData/Plates").InnerText != string.Empty)
            {
                AddXMLNode("Plates1", xmlProduct.SelectSingleNode("CalculatedData/Plates").InnerText, nodeCbe, doc);
            }
            else if (SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()] != null)
            {
                AddXMLNode("Plates1", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].ExNoOfPlates[0].ToString(), nodeCbe, doc);
            }

            // The element names F1..F6 and P1..P6 are 1-based, while FValue and PValue are read at
            // i - 1. Each array therefore needs at least six entries.
            for (int i = 1; i <= 6; i++)
            {
                AddXMLNode("F" + i, SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FValue[i - 1], nodeCbe, doc);
            }
            for (int i = 1; i <= 6; i++)
            {
                AddXMLNode("P" + i, SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PValue[i - 1], nodeCbe, doc);
            }
            // The six F and six P descriptions are read from fixed indices 0 to 5, in the same
            // order as the values above.
            AddXMLNode("F1Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[0], nodeCbe, doc);
            AddXMLNode("F2Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[1], nodeCbe, doc);
            AddXMLNode("F3Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[2], nodeCbe, doc);
            AddXMLNode("F4Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[3], nodeCbe, doc);
            AddXMLNode("F5Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[4], nodeCbe, doc);
            AddXMLNode("F6Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].FDesc[5], nodeCbe, doc);
            AddXMLNode("P1Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[0], nodeCbe, doc);
            AddXMLNode("P2Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[1], nodeCbe, doc);
            AddXMLNode("P3Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[2], nodeCbe, doc);
            AddXMLNode("P4Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[3], nodeCbe, doc);
            AddXMLNode("P5Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[4], nodeCbe, doc);
            AddXMLNode("P6Desc", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].PDesc[5], nodeCbe, doc);
            DataTable dtAccessories = SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].ExAccessories;
            string strAccNo = string.Empty;
            // Exactly ten accessory slots, AddArtNo1 to AddArtNo10, are written, and each holds
            // "ArtNo/Drawing/Side" with every part trimmed. For example, with two accessory rows,
            // slots 1 and 2 are filled and slots 3 to 10 hold the literal "null". A null table
            // gives "null" in all ten slots. Rows past the tenth are not exported.
            for (int i = 1; i < 11; i++)
            {
                if (dtAccessories != null)
                {
                    if (i > dtAccessories.Rows.Count)
                    {
                        strAccNo = "null";
                    }
                    else
                    {
                        string itemNo = dtAccessories.Rows[i - 1]["ArtNo"].ToString().Trim();
                        string drawing = dtAccessories.Rows[i - 1]["Drawing"].ToString().Trim();
                        string side = dtAccessories.Rows[i - 1]["Side"].ToString().Trim();
                        strAccNo = string.Format("{0}/{1}/{2}", itemNo, drawing, side);
                    }
                }                
                else
                {
                    strAccNo = "null";
                }
                AddXMLNode("AddArtNo" + i, strAccNo, nodeCbe, doc);
            }
            // The second argument is empty for most entries. DP1, DP2 and HeatTransferArea pass
            // PressureDrop1, PressureDrop2 and Area instead.
            AddValueAndUnit("HeatLoad", "", calRes, nodeCbe, doc);
            AddValueAndUnit("InTemp1", "", calRes, nodeCbe, doc);
            AddValueAndUnit("InTemp2", "", calRes, nodeCbe, doc);
            AddValueAndUnit("OutTemp1", "", calRes, nodeCbe, doc);
            AddValueAndUnit("OutTemp2", "", calRes, nodeCbe, doc);
            AddValueAndUnit("Flow1", "", calRes, nodeCbe, doc);
            AddValueAndUnit("Flow2", "", calRes, nodeCbe, doc);
            AddValueAndUnit("DP1", "PressureDrop1", calRes, nodeCbe, doc);
            AddValueAndUnit("DP2", "PressureDrop2", calRes, nodeCbe, doc);
            AddValueAndUnit("EvapTemp", "", calRes, nodeCbe, doc);
            AddValueAndUnit("CondTemp", "", calRes, nodeCbe, doc);
            AddValueAndUnit("HeatTransferArea", "Area", calRes, nodeCbe, doc);
            AddValueAndUnit("OS", "", calRes, nodeCbe, doc);
            AddValueAndUnit("LMTD", "", calRes, nodeCbe, doc);

            // OHTC is written as "required/clean" from the two formatted outputs, for example
            // "4500/5200". Its Unit attribute comes from the required value only. When the
            // required output is absent, an empty OHTC with Unit "null" is still written, so the
            // element is always present.
            if (calRes.OutputValues["OHTC_required"] != null)
            {
                XmlElement elem1 = AddXMLNode("OHTC", string.Format("{0}/{1}", calRes.OutputValues["OHTC_required"].FormattedValue, calRes.OutputValues["OHTC_clean"].FormattedValue), nodeCbe, doc);
                AddXMLAttribute(elem1, "Unit", calRes.OutputValues["OHTC_required"].Unit.Name, nodeCbe);
            }
            else
            {
                XmlElement elem1 = AddXMLNode("OHTC", "", nodeCbe, doc);
                AddXMLAttribute(elem1, "Unit", "null", nodeCbe);
            }

            // Fluids[0] and Fluids[1] map to the suffixes 1 and 2. A null fluid leaves out its
            // Fluid, FluidConc, FluidGas and FluidPress elements altogether.
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    AddXMLNode("Fluid" + (i + 1), calRes.Fluids[i].Fluid.HelpName, nodeCbe, doc);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    // The concentration is rounded to two decimals, so 12.3456 becomes 12.35. A
                    // value that rounds to 0, such as 0.004, is written as "null".
                    // Convert.ToString uses the current culture, so the decimal separator follows
                    // the machine settings.
                    double concentration = System.Math.Round(calRes.Fluids[i].Fluid.Concentration, 2);
                    XmlElement elem3;

                    if (concentration != 0)
                    {
                        elem3 = AddXMLNode("FluidConc" + (i + 1), System.Convert.ToString(concentration), nodeCbe, doc);
                    }
                    else
                    {                        
                        elem3 = AddXMLNode("FluidConc" + (i + 1), "null", nodeCbe, doc);
                    }
                    AddXMLAttribute(elem3, "Unit", "%", nodeCbe);
                }                
            }
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    // A bool's ToString gives "True" or "False", and that text is exported as is.
                    AddXMLNode("FluidGas" + (i + 1), calRes.Fluids[i].Fluid.IsGAS.ToString(), nodeCbe, doc);
                }
            }

            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    // The fluid pressure divided by 1000 is wrapped as a Pressure value. Its unit
                    // is then switched to bar and Value is read back. The exported number is
                    // whatever Value reports after that unit change, rounded to two decimals, and
                    // it is labelled "bar".
                    double pressureBarg = calRes.Fluids[i].Fluid.Pressure / 1000;
                    SSPValue tmpSSPValue = MakeSSPValue("FluidPress" + (i + 1), pressureBarg.ToString(), "Pressure");
                    tmpSSPValue.Unit = Units.AllUnitGroups["Pressure"].GetSortedUnits()["bar"];
                    pressureBarg = Convert.ToDouble(tmpSSPValue.Value);
                    XmlElement elem2 = AddXMLNode("FluidPress" + (i + 1), System.Convert.ToString(System.Math.Round(pressureBarg, 2)), nodeCbe, doc);
                    AddXMLAttribute(elem2, "Unit", "bar", nodeCbe);
                }
            }
            // These channel counts are copied as text from MiscData/Channels11 and
            // MiscData/Channels21 on the product node, not from the calculation outputs. A missing
            // node gives an empty element.
            AddXMLNode("NumOfChannels1", (xmlProduct.SelectSingleNode("MiscData/Channels11") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels11").InnerText), nodeCbe, doc);
            AddXMLNode("NumOfChannels2", (xmlProduct.SelectSingleNode("MiscData/Channels21") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels21").InnerText), nodeCbe, doc);
            // calcType stays 0 when CalculationMethod is an empty string. In that case no CalcType
            // element is written, but the 0 still starts the LocationID. Single-phase methods map
            // to 0, condenser methods to 1, evaporator methods to 2 and Cascade to 6. Any other
            // name maps to 99.
            int calcType = 0;
            if (!calRes.CalculationMethod.Equals(""))
            {
                switch (calRes.CalculationMethod)
                {
                    case "SinglePhase":
                    case "SinglePhase TrueDual":
                        calcType = 0;
                        break;
                    case "Condenser":
                    case "Condenser TrueDual":
                        calcType = 1;
                        break;
                    case "Evaporator":
                    case "Evaporator TrueDual":
                        calcType = 2;
                        break;
                    case "Cascade":
                        calcType = 6;
                        break;
                    case "SinglePhaseDual":
                        calcType = 0;
                        break;
                    case "CondenserDual":
                        calcType = 1;
                        break;
                    case "EvaporatorDual":
                        calcType = 2;
                        break;
                    default:
                        calcType = 99;
                        break;
                }
                XmlElement calcTypeNode;
                // The sentinel 99 yields an empty CalcType, but LocationID below still begins with
                // "99" for an unknown method.
                if (calcType < 99)
                {
                    calcTypeNode = AddXMLNode("CalcType", calcType.ToString(), nodeCbe, doc);
                }
                else
                {
                    calcTypeNode = AddXMLNode("CalcType", "", nodeCbe, doc);
                }
                AddXMLAttribute(calcTypeNode, "Unit", "", nodeCbe);
            }
            // PlateMaterial is written only when the product node has MiscData/Material. Unlike
            // most other fields, it is left out entirely rather than written empty.
            if (xmlProduct.SelectSingleNode("MiscData/Material") != null)
            {
                AddXMLNode("PlateMaterial", xmlProduct.SelectSingleNode("MiscData/Material").InnerText, nodeCbe, doc);
            }
            // LocationID is a digit string: calcType, then a pass digit, a flow-direction digit, a
            // cross-connection digit and a dual digit. For example, a condenser (1) with 3 passes
            // (odd, 1), counter-current (0), not cross-connected (0) and not dual (0) gives
            // "11000".
            string LocID = calcType.ToString();
            // The Passes output must exist, since its Value is converted without a null check.
            // passes is also reused for the filled-weight volumes below.
            int passes = System.Convert.ToInt16(calRes.OutputValues["Passes"].Value);
            if (passes <= 1)
            {
                LocID += "0";
            }
            else if ((passes % 2) == 0)
            {
                LocID += "2"; // Even passes
            }
            else
            {
                LocID += "1";// Odd passes
            }
            // Counter-current flow adds 0 and any other flow adds 1.
            if (calRes.CounterCurrent)
            {
                LocID += "0";
            }
            else
            {
                LocID += "1";
            }
            // The cross-connection digit comes from the heat exchanger's alias and model ID
            // through the shared CrossConnected helper.
            if (SELDALIX.SSP.Utilities.HelpFunctions.CrossConnected.GetCrossFlowStatus(calRes.HeatExchanger.Alias, calRes.HeatExchanger.ModelID))
            {
                LocID += "1";
            }
            else
            {
                LocID += "0";
            }
            if (calRes.HeatExchanger.CBE.Dual)
            {
                LocID += "1";
            }
            else
            {
                LocID += "0";
            }
            AddXMLNode("LocationID", LocID, nodeCbe, doc);

            // These hold the SI value of the channel outputs found above, or 0 when neither key
            // was present. They scale the per-channel volumes for Vol1, Vol2 and the filled
            // weight.
            double ChannelMassFlow1 = 0;
            double ChannelMassFlow2 = 0;
            if (ChannelsVal1 != null)
            {
                ChannelMassFlow1 = ChannelsVal1.SIValue.Value;
            }
            if (ChannelsVal2 != null)
            {
                ChannelMassFlow2 = ChannelsVal2.SIValue.Value;
            }

            XmlElement elementVol1;
            // Vol1 is ChannelVolume times the side 1 channel value. For example, 0.05 and 20
            // channels give "1", labelled dm³. A missing row or an empty cell gives an empty Vol1,
            // but the Unit attribute is still set. double.Parse uses the current culture.
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(""))
            {
                elementVol1 = AddXMLNode("Vol1", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * ChannelMassFlow1), nodeCbe, doc);
            }
            else
            {
                elementVol1 = AddXMLNode("Vol1", "", nodeCbe, doc);
            }
            AddXMLAttribute(elementVol1, "Unit", "dm³", nodeCbe);


            XmlElement elementVol2;
            // Vol2 uses ChannelVolume2 when that cell has text and otherwise falls back to
            // ChannelVolume. The result is multiplied by the side 2 channel value.
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString().Equals(""))
            {
                elementVol2 = AddXMLNode("Vol2", System.Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString()) * ChannelMassFlow2), nodeCbe, doc);
            }
            else if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(""))
            {
                elementVol2 = AddXMLNode("Vol2", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * ChannelMassFlow2), nodeCbe, doc);
            }
            else
            {
                elementVol2 = AddXMLNode("Vol2", "", nodeCbe, doc);
            }
            AddXMLAttribute(elementVol2, "Unit", "dm³", nodeCbe);

            XmlElement elementMaxWorkPress;
            // MaxWorkPress, TestPress and MaxWorkTemp copy the MiscData text as is. A missing or
            // empty node gives an empty element, and each one still gets its fixed Unit attribute.
            if (xmlProduct.SelectSingleNode("MiscData/MaxOpPressure") == null || xmlProduct.SelectSingleNode("MiscData/MaxOpPressure").InnerText == string.Empty)
            {
                elementMaxWorkPress = AddXMLNode("MaxWorkPress", "", nodeCbe, doc);
            }
            else
            {
                elementMaxWorkPress = AddXMLNode("MaxWorkPress", xmlProduct.SelectSingleNode("MiscData/MaxOpPressure").InnerText, nodeCbe, doc);
            }
            AddXMLAttribute(elementMaxWorkPress, "Unit", "bar", nodeCbe);
            XmlElement elementTestPress;
            if (xmlProduct.SelectSingleNode("MiscData/TestPressure") == null || xmlProduct.SelectSingleNode("MiscData/TestPressure").InnerText == string.Empty)
            {
                elementTestPress = AddXMLNode("TestPress", "", nodeCbe, doc);
            }
            else
            {
                elementTestPress = AddXMLNode("TestPress", xmlProduct.SelectSingleNode("MiscData/TestPressure").InnerText, nodeCbe, doc);
            }
            AddXMLAttribute(elementTestPress, "Unit", "bar", nodeCbe);


            XmlElement elementMaxWorkTemp;
            if (xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp") == null || xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp").InnerText == string.Empty)
            {
                elementMaxWorkTemp = AddXMLNode("MaxWorkTemp", "", nodeCbe, doc);
            }
            else
            {
                elementMaxWorkTemp = AddXMLNode("MaxWorkTemp", xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp").InnerText, nodeCbe, doc);
            }
            AddXMLAttribute(elementMaxWorkTemp, "Unit", "°C", nodeCbe);


            XmlElement elementHeight;
            // Height and Width are copied as raw cell text without parsing, so their format
            // follows the data row.
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Height"].Ordinal).ToString().Equals(""))
            {
                elementHeight = AddXMLNode("Height", drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Height"].Ordinal).ToString(), nodeCbe, doc);
            }
            else
            {
                elementHeight = AddXMLNode("Height", "", nodeCbe, doc);
            }
            AddXMLAttribute(elementHeight, "Unit", "mm", nodeCbe);

            XmlElement elementWidth;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString().Equals(""))
            {
                elementWidth = AddXMLNode("Width", drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString(), nodeCbe, doc);
            }
            else
            {
                elementWidth = AddXMLNode("Width", "", nodeCbe, doc);
            }
            AddXMLAttribute(elementWidth, "Unit", "mm", nodeCbe);

            // The row values that feed Length are PP_Start, PP_Plate and OffsetDepth. Any empty
            // cell counts as 0.
            double PP_Start = 0;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Start"].Ordinal).ToString().Equals(""))
            {
                PP_Start = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Start"].Ordinal));
            }
            double PP_Plate = 0;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Plate"].Ordinal).ToString().Equals(""))
            {
                PP_Plate = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Plate"].Ordinal));
            }
            // Plates comes from the calculation output and is 0 when absent. It scales both the
            // length and both weights.
            int Plates = 0;
            if (calRes.OutputValues["Plates"] != null)
            {
                Plates = Convert.ToInt16(calRes.OutputValues["Plates"].Value);
            }
            double OffsetDepth = 0;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["OffsetDepth"].Ordinal).ToString().Equals(""))
            {
                OffsetDepth = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["OffsetDepth"].Ordinal));
            }

            // Length is PP_Start + PP_Plate * Plates + OffsetDepth, rounded to two decimals. For
            // example, 10 + 2.3 * 20 + 5 gives 61. It is written only when the Width cell has
            // text, and otherwise it is "0".
            XmlElement elementLen;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString().Equals(""))
            {
                elementLen = AddXMLNode("Length", System.Convert.ToString(System.Math.Round((PP_Start + (PP_Plate * Plates) + OffsetDepth), 2)), nodeCbe, doc);
            }
            else
            {
                elementLen = AddXMLNode("Length", "0", nodeCbe, doc);
            }
            AddXMLAttribute(elementLen, "Unit", "mm", nodeCbe);

            double Weight_Start = 0;
            // The weights are read by column name. An empty cell holds DBNull, and the weight then
            // stays 0.
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].IsNull("Weight_Start"))
            {
                Weight_Start = Convert.ToDouble(drCBEInfo[0]["Weight_Start"]);
            }
            double Weight_Plate = 0;
            if (drCBEInfo != null && drCBEInfo.Length > 0 && !drCBEInfo[0].IsNull("Weight_Plate"))
            {
                Weight_Plate = Convert.ToDouble(drCBEInfo[0]["Weight_Plate"]);
            }

            // WeightEmpty is Weight_Start + Weight_Plate * Plates, rounded to two decimals. For
            // example, 1.5 + 0.1 * 20 gives 3.5 kg.
            XmlElement elementWE = AddXMLNode("WeightEmpty", System.Convert.ToString(Math.Round((Weight_Start + (Weight_Plate * Plates)), 2)), nodeCbe, doc);
            AddXMLAttribute(elementWE, "Unit", "kg", nodeCbe);

            // Calculation of Product weight
            double refTemp1 = 0;
            double refTemp2 = 0;
            // The SI reference temperatures choose where each fluid's density is evaluated, and a
            // missing output counts as 0. A null fluid gets density 0 and adds nothing to the
            // filled weight.
            if (calRes.OutputValues["RefTemp1"] != null)
            {
                refTemp1 = Convert.ToDouble(calRes.OutputValues["RefTemp1"].SIValue);
            }
            if (calRes.OutputValues["RefTemp2"] != null)
            {
                refTemp2 = Convert.ToDouble(calRes.OutputValues["RefTemp2"].SIValue);
            }
            double density1 = calRes.Fluids[0] != null ? Convert.ToDouble(calRes.Fluids[0].Fluid.Density(refTemp1)) : 0;
            double density2 = calRes.Fluids[1] != null ? Convert.ToDouble(calRes.Fluids[1].Fluid.Density(refTemp2)) : 0;
            string chVolume1 = "";
            string chVolume2 = "";
            // Indexing the row by name returns DBNull for an empty cell, and its ToString is an
            // empty string. The empty checks below therefore catch both missing rows and empty
            // cells.
            if (drCBEInfo != null && drCBEInfo.Length > 0)
            {
                chVolume1 = drCBEInfo[0]["ChannelVolume"].ToString();
                chVolume2 = drCBEInfo[0]["ChannelVolume2"].ToString();
            }
            // An empty ChannelVolume2 falls back to ChannelVolume, which matches the Vol2 rule
            // above.
            if (chVolume2.Equals(""))
            {
                chVolume2 = chVolume1;
            }
            // Convert.ToInt16 rounds each channel value to the nearest integer, with ties going to
            // the even number. A value outside the Int16 range throws OverflowException.
            int vol1 = Convert.ToInt16(ChannelMassFlow1);
            int vol2 = Convert.ToInt16(ChannelMassFlow2);
            double val1 = 0;
            double val2 = 0;
            if (!chVolume1.Equals(""))
            {
                // Each per-channel volume is scaled by 0.001 before it is multiplied by the
                // channels and passes.
                val1 = Convert.ToDouble(chVolume1) * 0.001;
            }
            if (!chVolume2.Equals(""))
            {
                val2 = Convert.ToDouble(chVolume2) * 0.001;
            }

            // The total fluid volume per side is channels * passes * scaled volume. For example,
            // 20 channels, 2 passes and a ChannelVolume of 0.05 give 20 * 2 * 0.00005 = 0.002.
            double totalVol1 = vol1 * passes * val1;
            double totalVol2 = vol2 * passes * val2;
            // WeightFull adds two separately rounded parts: the empty weight and the fluid mass,
            // density times volume. For example, an empty weight of 3.5 plus density 1000 times
            // 0.002 gives 5.5 kg.
            XmlElement elementWF = AddXMLNode("WeightFull", System.Convert.ToString(Math.Round((Weight_Start + Weight_Plate * Plates), 2) +
                                                              Math.Round(((density1 * totalVol1) + (density2 * totalVol2)), 2)), nodeCbe, doc);
            AddXMLAttribute(elementWF, "Unit", "kg", nodeCbe);
            // Global Warming Potential
            AddXMLNode("GWP100", SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.Products[iProductIndex.ToString()].GWP100Value.ToString(), nodeCbe, doc);
            // The CBE node is attached only after every child is built. An exception earlier in
            // the method therefore leaves xmlProduct without a CBE node.
            xmlProduct.AppendChild(nodeCbe);
        }
    }
}
