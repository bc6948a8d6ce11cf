/*
 * Builds, for each component calculation of a system, a "CBE" XML element of product data and
 * appends it under the matching Product element of the export document. Each calculation result is
 * paired with a product in SystemData.Products by position, using its index as a string key. That
 * product's XPC code selects both its rows in the CBEMeas measurement table and its Product
 * element inside xmlSystem. Values come from the product object, from the calculation result's
 * output values and fluids, and from nodes already written under the Product element's
 * CalculatedData and MiscData. The method writes through the shared xmlProduct field and the
 * xmlProdDoc document, so the Product elements must already exist in that document when it runs.
 */
#region Using directives

using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data;
using static SELDALIX.SSP.UserControls.Calculation_Basket;

using System.IO.Compression;
using SELDALIX.SSP.Utilities.HelpFunctions;

#endregion

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {

        /// <summary>
        /// Appends SDF information to the file being written in the Save function.
        /// </summary>
        private void AppendSDFInfoForSystem(ApplicationResult appRes, XmlElement xmlSystem)
        {
            DataTable tblMeasurments = null;
            // countProd advances once per calculation result, so the n-th result in
            // ComponentCalculationResults is matched to the product stored under key "n", for
            // example "0" for the first.
            int countProd = 0;
            DataRow[] foundRows;
            foreach (CalculationResult calcRes in appRes.ComponentCalculationResults)
            {
                tblMeasurments = SystemData.Products[countProd.ToString()].ProdSelDataSet.Tables["CBEMeas"];
                foundRows = null;
                // Only the first matching row is read further down, and every read checks
                // foundRows.Length first. An empty selection therefore leaves the size and volume
                // fields empty and the lengths and weights at zero.
                foundRows = tblMeasurments.Select("XPC='" + SystemData.Products[countProd.ToString()].ExXPC + "'");
                // xmlProduct is a field, not a local, and must resolve to a Product element whose
                // XPC attribute equals the product's code, because every later SelectSingleNode
                // call runs on it without a null check. XPath paths that start with "/Product" are
                // resolved from the root of the owning document, not relative to this element.
                xmlProduct = (XmlElement)xmlSystem.SelectSingleNode("Product[@XPC='" + SystemData.Products[countProd.ToString()].ExXPC + "']");

                // The CBE element is created by xmlProdDoc and later appended to xmlProduct.
                // XmlNode.AppendChild accepts only nodes from the same document, so xmlProduct
                // must belong to xmlProdDoc.
                XmlDocument xmlDoc = this.xmlProdDoc;
                XmlElement curProdElem = xmlDoc.CreateElement("CBE");

                // Channel counts are looked up under Channels1 and Channels2 first, and under
                // Channels11 and Channels21 when the first lookup yields null. The results feed
                // Vol1, Vol2 and WeightFull below.
                SSPValue channels11 = calcRes.OutputValues["Channels1"];
                SSPValue channels21 = calcRes.OutputValues["Channels2"];
                if (channels11 == null)
                {
                    channels11 = calcRes.OutputValues["Channels11"];
                }
                if (channels21 == null)
                {
                    channels21 = calcRes.OutputValues["Channels21"];
                }
                #region SDF

                this.AddXMLNode("ArtNo", SystemData.Products[countProd.ToString()].ExBasicArtNo, curProdElem, xmlDoc);

                string description = SystemData.Products[countProd.ToString()].Description;
                int parallelUnits = 1;
                // With ParallelUnits text "3" and description "ABC", ArtDesc becomes "3x ABC" and
                // Quantity becomes "3", while a value of 1 leaves the description unchanged. If
                // the text does not parse, TryParse sets parallelUnits to 0, so Quantity is
                // written as "0". Parsing uses the current culture because the provider is null.
                if (Int32.TryParse(xmlProduct.SelectSingleNode("/Product/CalculatedData/ParallelUnits").InnerText, System.Globalization.NumberStyles.Number, null, out parallelUnits) && parallelUnits > 1)
                    description = String.Format("{0}x {1}", parallelUnits.ToString(), description);
                this.AddXMLNode("ArtDesc", description, curProdElem, xmlDoc);

                this.AddXMLNode("Get_Description", SystemData.Products[countProd.ToString()].ExDenom, curProdElem, xmlDoc);
                this.AddXMLNode("Type", SystemData.Products[countProd.ToString()].ExXPC, curProdElem, xmlDoc);

                this.AddXMLNode("Quantity", parallelUnits.ToString(), curProdElem, xmlDoc);

                // Plates1 prefers the non-empty CalculatedData/Plates text already written for the
                // product. Only when that text is missing or empty does it fall back to the first
                // entry of the product's ExNoOfPlates.
                if (xmlProduct.SelectSingleNode("/Product/CalculatedData/Plates") != null && !xmlProduct.SelectSingleNode("/Product/CalculatedData/Plates").InnerText.Equals(String.Empty))
                {
                    this.AddXMLNode("Plates1", xmlProduct.SelectSingleNode("/Product/CalculatedData/Plates").InnerText, curProdElem, xmlDoc);
                }
                else if (SystemData.Products[countProd.ToString()] != null)
                {
                    this.AddXMLNode("Plates1", SystemData.Products[countProd.ToString()].ExNoOfPlates[0].ToString(), curProdElem, xmlDoc);
                }

                // F1 to F6 and P1 to P6 take entries 0 to 5 of the product's FValue and PValue, so
                // both arrays need at least six items.
                for (int i = 1; i <= 6; i++)
                {
                    this.AddXMLNode("F" + i, SystemData.Products[countProd.ToString()].FValue[i - 1], curProdElem, xmlDoc);
                }

                for (int i = 1; i <= 6; i++)
                {
                    this.AddXMLNode("P" + i, SystemData.Products[countProd.ToString()].PValue[i - 1], curProdElem, xmlDoc);
                }

                // The descriptions follow the values in a fixed order, F1Desc to F6Desc and then
                // P1Desc to P6Desc, taken from entries 0 to 5 of FDesc and PDesc.
                this.AddXMLNode("F1Desc", SystemData.Products[countProd.ToString()].FDesc[0], curProdElem, xmlDoc);
                this.AddXMLNode("F2Desc", SystemData.Products[countProd.ToString()].FDesc[1], curProdElem, xmlDoc);
                this.AddXMLNode("F3Desc", SystemData.Products[countProd.ToString()].FDesc[2], curProdElem, xmlDoc);
                this.AddXMLNode("F4Desc", SystemData.Products[countProd.ToString()].FDesc[3], curProdElem, xmlDoc);
                this.AddXMLNode("F5Desc", SystemData.Products[countProd.ToString()].FDesc[4], curProdElem, xmlDoc);
                this.AddXMLNode("F6Desc", SystemData.Products[countProd.ToString()].FDesc[5], curProdElem, xmlDoc);
                this.AddXMLNode("P1Desc", SystemData.Products[countProd.ToString()].PDesc[0], curProdElem, xmlDoc);
                this.AddXMLNode("P2Desc", SystemData.Products[countProd.ToString()].PDesc[1], curProdElem, xmlDoc);
                this.AddXMLNode("P3Desc", SystemData.Products[countProd.ToString()].PDesc[2], curProdElem, xmlDoc);
                this.AddXMLNode("P4Desc", SystemData.Products[countProd.ToString()].PDesc[3], curProdElem, xmlDoc);
                this.AddXMLNode("P5Desc", SystemData.Products[countProd.ToString()].PDesc[4], curProdElem, xmlDoc);
                this.AddXMLNode("P6Desc", SystemData.Products[countProd.ToString()].PDesc[5], curProdElem, xmlDoc);

                DataTable tblAccessories = SystemData.Products[countProd.ToString()].ExAccessories;
                string artDesc = string.Empty;

                // Always writes ten elements, AddArtNo1 to AddArtNo10. Each holds
                // "ArtNo/Drawing/Side" from the matching accessory row, with each part trimmed.
                // Slots past the last row get the literal text "null", and so do all ten when
                // there is no accessory table. With three accessory rows, AddArtNo1 to AddArtNo3
                // carry data and AddArtNo4 to AddArtNo10 are "null".
                for (int i = 1; i < 11; i++)
                {
                    if (tblAccessories != null)
                    {
                        if (i > tblAccessories.Rows.Count)
                        {
                            artDesc = "null";
                        }
                        else
                        {
                            string accArtNo = tblAccessories.Rows[i - 1]["ArtNo"].ToString().Trim();
                            string accDrawingNo = tblAccessories.Rows[i - 1]["Drawing"].ToString().Trim();
                            string accDrawingSide = tblAccessories.Rows[i - 1]["Side"].ToString().Trim();
                            artDesc = String.Format("{0}/{1}/{2}", accArtNo, accDrawingNo, accDrawingSide);
                        }
                    }
                    else
                    {
                        artDesc = "null";
                    }
                    this.AddXMLNode("AddArtNo" + i, artDesc, curProdElem, xmlDoc);

                }

                // These fourteen entries are written through AddValueAndUnit in a fixed order.
                // Most pass an empty second argument, while DP1, DP2 and HeatTransferArea pass
                // PressureDrop1, PressureDrop2 and Area.
                this.AddValueAndUnit("HeatLoad", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("InTemp1", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("InTemp2", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("OutTemp1", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("OutTemp2", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("Flow1", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("Flow2", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("DP1", "PressureDrop1", curProdElem, xmlDoc);
                this.AddValueAndUnit("DP2", "PressureDrop2", curProdElem, xmlDoc);
                this.AddValueAndUnit("EvapTemp", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("CondTemp", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("HeatTransferArea", "Area", curProdElem, xmlDoc);
                this.AddValueAndUnit("OS", "", curProdElem, xmlDoc);
                this.AddValueAndUnit("LMTD", "", curProdElem, xmlDoc);

                // OHTC holds "required/clean", for example "2500/3100", and its unit is taken from
                // the required value. OHTC_clean is read whenever OHTC_required exists. Without
                // OHTC_required the element is empty and its Unit attribute is the text "null".
                if (calcRes.OutputValues["OHTC_required"] != null)
                {
                    XmlElement tempELement = this.AddXMLNode("OHTC", string.Format("{0}/{1}", calcRes.OutputValues["OHTC_required"].FormattedValue, calcRes.OutputValues["OHTC_clean"].FormattedValue), curProdElem, xmlDoc);

                    this.AddXMLAttribute(tempELement, "Unit", calcRes.OutputValues["OHTC_required"].Unit.Name, curProdElem);
                }
                else
                {
                    XmlElement tempELement = this.AddXMLNode("OHTC", "", curProdElem, xmlDoc);
                    this.AddXMLAttribute(tempELement, "Unit", "null", curProdElem);
                }

                // Fluid data is written in four separate passes so that the elements come out
                // grouped by kind rather than per fluid: Fluid1, Fluid2, then FluidConc1,
                // FluidConc2, and so on. A null fluid slot omits its elements.
                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        this.AddXMLNode("Fluid" + (i + 1), calcRes.Fluids[i].Fluid.HelpName, curProdElem, xmlDoc);
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        // The concentration is rounded to two decimals before the zero test, so a
                        // value such as 0.004 also counts as zero and is written as the text
                        // "null".
                        double conc = Math.Round(calcRes.Fluids[i].Fluid.Concentration, 2);
                        XmlElement xmlTemp;
                        if (conc != 0)
                        {
                            xmlTemp = this.AddXMLNode("FluidConc" + (i + 1), Convert.ToString(conc), curProdElem, xmlDoc);
                        }
                        else
                        {
                            xmlTemp = this.AddXMLNode("FluidConc" + (i + 1), "null", curProdElem, xmlDoc);
                        }
                        this.AddXMLAttribute(xmlTemp, "Unit", "%", curProdElem);
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        this.AddXMLNode("FluidGas" + (i + 1), calcRes.Fluids[i].Fluid.IsGAS.ToString(), curProdElem, xmlDoc);
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        // The pressure is divided by 1000 and wrapped as an SSPValue of the
                        // Pressure group. It is then switched to the bar unit, read back from
                        // Value, rounded to two decimals and written with a bar unit attribute.
                        double pressure = calcRes.Fluids[i].Fluid.Pressure / 1000;
                        SSPValue pressureValue = MakeSSPValue("FluidPress" + (i + 1), pressure.ToString(), "Pressure");
                        pressureValue.Unit = Units.AllUnitGroups["Pressure"].GetSortedUnits()["bar"];
                        pressure = Convert.ToDouble(pressureValue.Value);
                        XmlElement xmlTemp = this.AddXMLNode("FluidPress" + (i + 1), Convert.ToString(Math.Round(pressure, 2)), curProdElem, xmlDoc);
                        this.AddXMLAttribute(xmlTemp, "Unit", "bar", curProdElem);
                    }
                }

                // These channel counts come from MiscData/Channels11 and Channels21 in the Product
                // XML, not from the calculation outputs read above. A missing node gives an empty
                // element.
                this.AddXMLNode("NumOfChannels1", xmlProduct.SelectSingleNode("/Product/MiscData/Channels11") == null ? string.Empty : xmlProduct.SelectSingleNode("/Product/MiscData/Channels11").InnerText, curProdElem, xmlDoc);
                this.AddXMLNode("NumOfChannels2", xmlProduct.SelectSingleNode("/Product/MiscData/Channels21") == null ? string.Empty : xmlProduct.SelectSingleNode("/Product/MiscData/Channels21").InnerText, curProdElem, xmlDoc);

                // SDFCalcType stays 0 when CalculationMethod is empty. In that case no CalcType
                // element is written, but LocationID below still starts with 0.
                int SDFCalcType = 0;
                if (!calcRes.CalculationMethod.Equals(""))
                {
                    // Single-phase methods map to 0, condenser methods to 1 and evaporator methods
                    // to 2, in their plain, TrueDual and Dual forms, and Cascade maps to 6. Any
                    // other text gives 99, which writes CalcType as an empty element.
                    switch (calcRes.CalculationMethod)
                    {
                        case "SinglePhase":
                        case "SinglePhase TrueDual":
                            SDFCalcType = 0;
                            break;
                        case "Condenser":
                        case "Condenser TrueDual":
                            SDFCalcType = 1;
                            break;
                        case "Evaporator":
                        case "Evaporator TrueDual":
                            SDFCalcType = 2;
                            break;
                        case "Cascade":
                            SDFCalcType = 6;
                            break;
                        case "SinglePhaseDual":
                            SDFCalcType = 0;
                            break;
                        case "CondenserDual":
                            SDFCalcType = 1;
                            break;
                        case "EvaporatorDual":
                            SDFCalcType = 2;
                            break;
                        default:
                            SDFCalcType = 99;
                            break;
                    }
                    XmlElement tempELement;
                    if (SDFCalcType < 99)
                    {
                        tempELement = this.AddXMLNode("CalcType", SDFCalcType.ToString(), curProdElem, xmlDoc);
                    }
                    else
                    {
                        tempELement = this.AddXMLNode("CalcType", "", curProdElem, xmlDoc);
                    }
                    this.AddXMLAttribute(tempELement, "Unit", "", curProdElem);
                }

                if (xmlProduct.SelectSingleNode("/Product/MiscData/Material") != null)
                {
                    this.AddXMLNode("PlateMaterial", xmlProduct.SelectSingleNode("/Product/MiscData/Material").InnerText, curProdElem, xmlDoc);
                }

                // LocationID is a digit string: the calc type, then one digit each for passes,
                // flow direction (0 counter-current, 1 co-current), cross connection (1 if
                // cross-connected) and dual build (1 if Dual). The passes digit is 0 for one pass
                // or fewer, 2 for an even count and 1 for an odd count above one. A condenser with
                // 3 passes, counter-current, not cross-connected and not dual gives "11000", and
                // an unmapped method makes it start with "99".
                string locationID = SDFCalcType.ToString();
                // Passes is read without a null check, so every calculation result must carry that
                // output. The same value is used again as a multiplier for the filled volume in
                // WeightFull.
                int temPasses = System.Convert.ToInt16(calcRes.OutputValues["Passes"].Value);
                if (temPasses <= 1)
                {
                    locationID = locationID + "0";
                }
                else
                {
                    if ((temPasses % 2) == 0)//even number
                    {
                        locationID = locationID + "2";
                    }
                    else//odd
                    {
                        locationID = locationID + "1";
                    }
                }

                // add information if basket calc is counter- or co-current
                if (calcRes.CounterCurrent)
                {
                    locationID = locationID + "0";
                }
                else
                {
                    locationID = locationID + "1";
                }

                if (CrossConnected.GetCrossFlowStatus(calcRes.HeatExchanger.Alias, calcRes.HeatExchanger.ModelID))
                {
                    locationID = locationID + "1";
                }
                else
                {
                    locationID = locationID + "0";
                }

                if (calcRes.HeatExchanger.CBE.Dual)
                {
                    locationID = locationID + "1";
                }
                else
                {
                    locationID = locationID + "0";
                }

                this.AddXMLNode("LocationID", locationID, curProdElem, xmlDoc);

                // flow1 and flow2 hold the SI values of the channel outputs and stay 0 when those
                // outputs are missing. They multiply the per-channel volume for Vol1 and Vol2.
                double flow1 = 0;
                double flow2 = 0;
                if (channels11 != null)
                {
                    flow1 = (double)channels11.SIValue.Value;
                }

                if (channels21 != null)
                {
                    flow2 = (double)channels21.SIValue.Value;
                }

                XmlElement vol1;
                // Vol1 is ChannelVolume times flow1, so ChannelVolume 0.05 with flow1 20 gives
                // "1". double.Parse and Convert.ToString both use the current culture, so the
                // decimal separator follows the machine's settings.
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(""))
                {
                    vol1 = this.AddXMLNode("Vol1", Convert.ToString(double.Parse(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * flow1), curProdElem, xmlDoc);
                }
                else
                {
                    vol1 = this.AddXMLNode("Vol1", "", curProdElem, xmlDoc);
                }
                this.AddXMLAttribute(vol1, "Unit", "dm³", curProdElem);

                XmlElement vol2;
                // Vol2 uses ChannelVolume2 when it is filled. When it is empty, Vol2 falls back to
                // ChannelVolume, the same column Vol1 uses.
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume2"].Ordinal).ToString().Equals(""))
                {
                    vol2 = this.AddXMLNode("Vol2", Convert.ToString(double.Parse(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume2"].Ordinal).ToString()) * flow2), curProdElem, xmlDoc);
                }
                else if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(""))
                {
                    vol2 = this.AddXMLNode("Vol2", Convert.ToString(double.Parse(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * flow2), curProdElem, xmlDoc);
                }
                else
                {
                    vol2 = this.AddXMLNode("Vol2", "", curProdElem, xmlDoc);
                }
                this.AddXMLAttribute(vol2, "Unit", "dm³", curProdElem);

                // MaxWorkPress, TestPress and MaxWorkTemp copy the MiscData text unchanged, or
                // write an empty element when the node is missing or empty. The unit attribute is
                // added in both cases.
                if (xmlProduct.SelectSingleNode("/Product/MiscData/MaxOpPressure") == null || xmlProduct.SelectSingleNode("/Product/MiscData/MaxOpPressure").InnerText == string.Empty)
                {
                    XmlElement workP = this.AddXMLNode("MaxWorkPress", "", curProdElem, xmlDoc);
                    this.AddXMLAttribute(workP, "Unit", "bar", curProdElem);
                }
                else
                {
                    XmlElement workP = this.AddXMLNode("MaxWorkPress", xmlProduct.SelectSingleNode("/Product/MiscData/MaxOpPressure").InnerText, curProdElem, xmlDoc);
                    this.AddXMLAttribute(workP, "Unit", "bar", curProdElem);
                }

                if (xmlProduct.SelectSingleNode("/Product/MiscData/TestPressure") == null || xmlProduct.SelectSingleNode("/Product/MiscData/TestPressure").InnerText == string.Empty)
                {
                    XmlElement testP = this.AddXMLNode("TestPress", "", curProdElem, xmlDoc);
                    this.AddXMLAttribute(testP, "Unit", "bar", curProdElem);
                }
                else
                {
                    XmlElement testP = this.AddXMLNode("TestPress", xmlProduct.SelectSingleNode("/Product/MiscData/TestPressure").InnerText, curProdElem, xmlDoc);
                    this.AddXMLAttribute(testP, "Unit", "bar", curProdElem);
                }

                if (xmlProduct.SelectSingleNode("/Product/MiscData/MaxWorkTemp") == null || xmlProduct.SelectSingleNode("/Product/MiscData/MaxWorkTemp").InnerText == string.Empty)
                {
                    XmlElement workTemp = this.AddXMLNode("MaxWorkTemp", "", curProdElem, xmlDoc);
                    this.AddXMLAttribute(workTemp, "Unit", "°C", curProdElem);
                }
                else
                {
                    XmlElement workTemp = this.AddXMLNode("MaxWorkTemp", xmlProduct.SelectSingleNode("/Product/MiscData/MaxWorkTemp").InnerText, curProdElem, xmlDoc);
                    this.AddXMLAttribute(workTemp, "Unit", "°C", curProdElem);
                }

                XmlElement CurProdHeight;
                // Height and Width are copied unchanged from the first measurement row with an mm
                // unit, or are left empty.
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["Height"].Ordinal).ToString().Equals(""))
                {
                    CurProdHeight = this.AddXMLNode("Height", foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["Height"].Ordinal).ToString(), curProdElem, xmlDoc);
                }
                else
                {
                    CurProdHeight = this.AddXMLNode("Height", "", curProdElem, xmlDoc);
                }
                this.AddXMLAttribute(CurProdHeight, "Unit", "mm", curProdElem);

                XmlElement CurProdWidth;
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["Width"].Ordinal).ToString().Equals(""))
                {
                    CurProdWidth = this.AddXMLNode("Width", foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["Width"].Ordinal).ToString(), curProdElem, xmlDoc);
                }
                else
                {
                    CurProdWidth = this.AddXMLNode("Width", "", curProdElem, xmlDoc);
                }
                this.AddXMLAttribute(CurProdWidth, "Unit", "mm", curProdElem);

                // EndPlates, PlateThickness and Sum come from PP_Start, PP_Plate and OffsetDepth.
                // Each stays 0 when its column is empty or no row matched.
                double EndPlates = 0;
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["PP_Start"].Ordinal).ToString().Equals(""))
                {
                    EndPlates = System.Convert.ToDouble(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["PP_Start"].Ordinal));
                }

                double PlateThickness = 0;
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["PP_Plate"].Ordinal).ToString().Equals(""))
                {
                    PlateThickness = System.Convert.ToDouble(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["PP_Plate"].Ordinal));
                }

                // NoOfPlates uses the calculated Plates output, which need not equal the Plates1
                // text written above. It is 0 when the output is missing, and it feeds both Length
                // and the weights.
                int NoOfPlates = 0;
                if (calcRes.OutputValues["Plates"] != null)
                {
                    NoOfPlates = System.Convert.ToInt16(calcRes.OutputValues["Plates"].Value);
                }

                double Sum = 0;
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["OffsetDepth"].Ordinal).ToString().Equals(""))
                {
                    Sum = System.Convert.ToDouble(foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["OffsetDepth"].Ordinal));
                }

                XmlElement NewElementLength;
                // Length is computed only when the row has a Width value; otherwise "0" is
                // written. It is PP_Start + PP_Plate × plates + OffsetDepth, rounded to two
                // decimals, so 10 + 2.3 × 40 + 5 gives 107.
                if (foundRows.Length > 0 && !foundRows[0].ItemArray.GetValue(foundRows[0].Table.Columns["Width"].Ordinal).ToString().Equals(""))
                {
                    NewElementLength = this.AddXMLNode("Length", Convert.ToString(Math.Round((EndPlates + (PlateThickness * NoOfPlates) + Sum), 2)), curProdElem, xmlDoc);
                }
                else
                {
                    NewElementLength = this.AddXMLNode("Length", "0", curProdElem, xmlDoc);
                }
                this.AddXMLAttribute(NewElementLength, "Unit", "mm", curProdElem);

                double EndPlatesWeight = 0;
                // The weight columns are tested for null and DBNull instead of being compared with
                // an empty string. Each weight defaults to 0 when no value is found.
                if (foundRows.Length > 0 && foundRows[0]["Weight_Start"] != null && foundRows[0]["Weight_Start"] != DBNull.Value)
                {
                    EndPlatesWeight = System.Convert.ToDouble(foundRows[0]["Weight_Start"]);
                }
                double PlateThicknessWeight = 0;
                if (foundRows.Length > 0 && foundRows[0]["Weight_Plate"] != null && foundRows[0]["Weight_Plate"] != DBNull.Value)
                {
                    PlateThicknessWeight = System.Convert.ToDouble(foundRows[0]["Weight_Plate"]);
                }

                // WeightEmpty is Weight_Start + Weight_Plate × plates, rounded to two decimals,
                // for example 5 + 0.3 × 40 = 17.
                XmlElement weightEmpty = this.AddXMLNode("WeightEmpty", Convert.ToString(Math.Round((EndPlatesWeight + (PlateThicknessWeight * NoOfPlates)), 2)), curProdElem, xmlDoc);
                this.AddXMLAttribute(weightEmpty, "Unit", "kg", curProdElem);

                //begin set weight full and GWP100
                double ref1 = 0;
                double ref2 = 0;
                // RefTemp1 and RefTemp2 default to 0 when missing and are passed to each fluid's
                // Density.
                if (calcRes.OutputValues["RefTemp1"] != null)
                {
                    ref1 = Convert.ToDouble(calcRes.OutputValues["RefTemp1"].SIValue);
                }
                if (calcRes.OutputValues["RefTemp2"] != null)
                {
                    ref2 = Convert.ToDouble(calcRes.OutputValues["RefTemp2"].SIValue);
                }
                // Both fluid slots are read here, so this step needs Fluids[0] and Fluids[1] to be
                // set, whereas the loops above tolerate a null slot.
                double gasRef1 = Convert.ToDouble(calcRes.Fluids[0].Fluid.Density(ref1));
                double gasRef2 = Convert.ToDouble(calcRes.Fluids[1].Fluid.Density(ref2));
                string NewElemVol1 = "";
                string NewElemVol2 = "";
                if (foundRows.Length > 0)
                {
                    NewElemVol1 = foundRows[0]["ChannelVolume"].ToString();
                    NewElemVol2 = foundRows[0]["ChannelVolume2"].ToString();
                }
                // channels11 and channels21 are read directly, so for each side either Channels1
                // or Channels11 (and Channels2 or Channels21) must exist at this point.
                int DChannels = System.Convert.ToInt16(channels11.SIValue);
                int DChannels2 = System.Convert.ToInt16(channels21.SIValue);

                double VolPerChannel1 = 0;
                double VolPerChannel2 = 0;

                // ChannelVolume values are scaled by 0.001 to give the per-channel volume. Side 2
                // falls back to ChannelVolume when ChannelVolume2 is empty, as Vol2 does.
                if (!NewElemVol1.Equals(""))
                {
                    VolPerChannel1 = System.Convert.ToDouble(NewElemVol1) * 0.001;
                }
                if (!NewElemVol2.Equals(""))
                {
                    VolPerChannel2 = System.Convert.ToDouble(NewElemVol2) * 0.001;
                }
                else if (!NewElemVol1.Equals(""))
                {
                    VolPerChannel2 = System.Convert.ToDouble(NewElemVol1) * 0.001;
                }

                // The filled volume per side is channels × passes × per-channel volume. For
                // example, 20 channels, 1 pass and ChannelVolume 0.05 give 20 × 1 × 0.00005 =
                // 0.001.
                double ChVol = DChannels * temPasses * VolPerChannel1;
                double ChVol2 = DChannels2 * temPasses * VolPerChannel2;

                // WeightFull adds the rounded empty weight to the rounded fluid mass, where the
                // mass is density times filled volume summed over both sides. With density 1000 on
                // side 1 and the numbers above, side 1 adds 1000 × 0.001 = 1 to an empty weight of
                // 17.
                XmlElement weightfull = this.AddXMLNode("WeightFull", Convert.ToString(Math.Round((EndPlatesWeight + (PlateThicknessWeight * NoOfPlates)), 2) + Math.Round((gasRef1 * ChVol + gasRef2 * ChVol2), 2)), curProdElem, xmlDoc);
                this.AddXMLAttribute(weightfull, "Unit", "kg", curProdElem);
                //end set weight full and GWP100

                this.AddXMLNode("GWP100", SystemData.Products[countProd.ToString()].GWP100Value.ToString(), curProdElem, xmlDoc);

                #endregion
                // The complete CBE element is appended as the last child of the matched Product
                // element only after all its children are built. countProd then moves to the
                // product key for the next calculation result.
                xmlProduct.AppendChild(curProdElem);
                countProd++;
            }
        }

    }
}
