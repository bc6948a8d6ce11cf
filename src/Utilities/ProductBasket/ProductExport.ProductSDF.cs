/*
 * Builds a CBE element for one product in xmlProdDoc and appends it to the given product element.
 * Values come from three places: the current basket product data and its calculation result, nodes
 * already in the product XML, and the first row of drCBEInfo, which gives sizes, channel volumes
 * and per-plate weights. Children are added through AddXMLNode, AddValueAndUnit and
 * AddXMLAttribute in a fixed order: identity and description, quantity and plates, fouling and
 * pressure-drop values, ten accessory slots, simulation values, fluids, calculation type, location
 * code, volumes, pressures, sizes and weights. One try block wraps the body and its catch discards
 * any exception, so a failure at any step leaves the product without a CBE element, since
 * appending is the last step.
 */
using SELDALIX.SSP.Utilities.HelpFunctions;
using SELDALIX.SSP.Utilities.ProductBasket;
using System;
using System.Data;
using System.Xml;


using System.Windows.Forms;


namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        #region variables

        #endregion

        #region private methods

        /// <summary>
        /// Append SDF info for a product
        /// </summary>
        /// <param name="xmlProduct"></param>
        private void AppendSDFInfoForProduct(System.Xml.XmlElement xmlProduct, System.Data.DataRow[] drCBEInfo)
        {
            try
            {
                // Every element is created by this document, and sdf is finally appended to
                // xmlProduct, so xmlProduct must belong to the same XmlDocument; otherwise
                // AppendChild throws and the empty catch drops the whole element.
                XmlDocument doc = this.xmlProdDoc;

                XmlElement sdf = doc.CreateElement("CBE");

                // When ProductData is null, calcRes is null, and the first OutputValues lookup
                // below throws, which ends the method through the catch.
                CalculationResult calcRes = UserControls.Calculation_Basket.ProductData != null ? UserControls.Calculation_Basket.ProductData.ProdSelCalcResult : null;

                // Read if condenser or evaporator, take number of channels NOC1 or NOC2
                SSPValue ssp_chann1 = calcRes.OutputValues["Channels1"];
                SSPValue ssp_chann2 = calcRes.OutputValues["Channels2"];

                if (ssp_chann1 == null)
                {
                    ssp_chann1 = calcRes.OutputValues["Channels11"];
                }

                if (ssp_chann2 == null)
                {
                    ssp_chann2 = calcRes.OutputValues["Channels21"];
                }

                // ProductData is dereferenced here without a check, so from this point a null
                // product data aborts the method through the catch.
                AddXMLNode("ArtNo", UserControls.Calculation_Basket.ProductData.ExBasicArtNo, sdf, doc);
                string desc = UserControls.Calculation_Basket.ProductData.Description;

                #region parallel units for configuring more than one PHEs in one calculation
                int par_count = 1;

                // The count may be stored as decimal text, such as "2.00"; it parses when its
                // decimals are zero. Text that does not parse leaves par_count at 0. That gives no
                // "x" prefix and a Quantity of 1.
                if (xmlProduct.SelectSingleNode("/CalculatedData/ParallelUnits").InnerText.Equals("1.00"))
                {
                    // This rewrites the text of the source node itself, so xmlProduct keeps "1"
                    // after the call. The parse below would yield 1 for "1.00" either way. A
                    // missing ParallelUnits node throws here and ends the method.
                    xmlProduct.SelectSingleNode("/CalculatedData/ParallelUnits").InnerText = "1";
                }

                if (Int32.TryParse(xmlProduct.SelectSingleNode("/CalculatedData/ParallelUnits").InnerText, System.Globalization.NumberStyles.Number, null, out par_count))
                    if (par_count > 1)
                    {
                        desc = par_count.ToString() + "x " + desc;
                    }
                #endregion

                #region A prefix for AHRI
                // Runs after the parallel prefix, so for two units the description "X" becomes "2x
                // X" and then "A2x X".
                if (UserControls.Calculation_Basket.ProductData.DisplayName.Equals("AHRI"))
                {
                    desc = string.Format("A{0}", desc);
                }
                #endregion

                AddXMLNode("ArtDesc", desc, sdf, doc);
                AddXMLNode("Get_Description", UserControls.Calculation_Basket.ProductData.ExDenom, sdf, doc);
                AddXMLNode("Type", UserControls.Calculation_Basket.ProductData.ExXPC, sdf, doc);

                if (par_count.ToString() != "0")
                {
                    AddXMLNode("Quantity", par_count.ToString(), sdf, doc);
                }
                else
                {
                    AddXMLNode("Quantity", "1", sdf, doc);
                }

                // A leading "/" makes the XPath start at the root of the document that owns
                // xmlProduct, not at xmlProduct. When the node is missing or empty, the first
                // entry of ExNoOfPlates is used instead.
                if (xmlProduct.SelectSingleNode("/CalculatedData/Plates") != null && xmlProduct.SelectSingleNode("/CalculatedData/Plates").InnerText != string.Empty)
                {
                    AddXMLNode("Plates1", xmlProduct.SelectSingleNode("/CalculatedData/Plates").InnerText, sdf, doc);
                }
                else
                    if (UserControls.Calculation_Basket.ProductData != null)
                {
                    AddXMLNode("Plates1", UserControls.Calculation_Basket.ProductData.ExNoOfPlates[0].ToString(), sdf, doc);
                }

                // Fouling factor
                for (int i = 1; i <= 6; i++)
                {
                    // Writes F1 to F6 from indexes 0 to 5, so FValue, PValue, FDesc and PDesc each
                    // need at least six entries; a shorter array throws and the catch drops the
                    // element.
                    AddXMLNode("F" + i, UserControls.Calculation_Basket.ProductData.FValue[i - 1], sdf, doc);
                }

                // Pressure drop
                for (int i = 1; i <= 6; i++)
                {
                    AddXMLNode("P" + i, UserControls.Calculation_Basket.ProductData.PValue[i - 1], sdf, doc);
                }

                // Fouling factor, description          
                AddXMLNode("F1Desc", UserControls.Calculation_Basket.ProductData.FDesc[0], sdf, doc);
                AddXMLNode("F2Desc", UserControls.Calculation_Basket.ProductData.FDesc[1], sdf, doc);
                AddXMLNode("F3Desc", UserControls.Calculation_Basket.ProductData.FDesc[2], sdf, doc);
                AddXMLNode("F4Desc", UserControls.Calculation_Basket.ProductData.FDesc[3], sdf, doc);
                AddXMLNode("F5Desc", UserControls.Calculation_Basket.ProductData.FDesc[4], sdf, doc);
                AddXMLNode("F6Desc", UserControls.Calculation_Basket.ProductData.FDesc[5], sdf, doc);

                // Pressure drop, description
                AddXMLNode("P1Desc", UserControls.Calculation_Basket.ProductData.PDesc[0], sdf, doc);
                AddXMLNode("P2Desc", UserControls.Calculation_Basket.ProductData.PDesc[1], sdf, doc);
                AddXMLNode("P3Desc", UserControls.Calculation_Basket.ProductData.PDesc[2], sdf, doc);
                AddXMLNode("P4Desc", UserControls.Calculation_Basket.ProductData.PDesc[3], sdf, doc);
                AddXMLNode("P5Desc", UserControls.Calculation_Basket.ProductData.PDesc[4], sdf, doc);
                AddXMLNode("P6Desc", UserControls.Calculation_Basket.ProductData.PDesc[5], sdf, doc);

                // Accessories

                DataTable dtAcc = UserControls.Calculation_Basket.ProductData.ExAccessories;   // Table with accessories
                string strAcc = string.Empty;
                // Always writes exactly ten slots, AddArtNo1 to AddArtNo10. Rows past the tenth
                // are ignored. A slot without a row, or every slot when the table is null, gets
                // the literal text "null".
                for (int x = 1; x < 11; x++)
                {
                    string artNo;
                    string drawing;
                    string side;

                    if (dtAcc != null)      // if accessories exist
                    {
                        if (x > dtAcc.Rows.Count)   // if there are rows in accessories,  but still want to fill in empty values
                        {
                            strAcc = "null";
                        }
                        else
                        {
                            artNo = dtAcc.Rows[x - 1]["ArtNo"].ToString().Trim();
                            drawing = dtAcc.Rows[x - 1]["Drawing"].ToString().Trim();
                            side = dtAcc.Rows[x - 1]["Side"].ToString().Trim();
                            // Each part is trimmed, so a row with ArtNo " 123 ", Drawing "A" and
                            // Side "L" gives "123/A/L".
                            strAcc = artNo + "/" + drawing + "/" + side;
                            string y = dtAcc.Rows[x - 1]["DefaultSelected"].ToString();
                        }
                    }
                    else        // If no accessories exist - fill in all default selected accessories with "null"
                    {
                        strAcc = "null";
                    }

                    AddXMLNode("AddArtNo" + x, strAcc, sdf, doc);
                }

                // Add extra Simulation values
                AddValueAndUnit("HeatLoad", "", sdf, doc);
                AddValueAndUnit("InTemp1", "", sdf, doc);
                AddValueAndUnit("InTemp2", "", sdf, doc);

                AddValueAndUnit("OutTemp1", "", sdf, doc);
                AddValueAndUnit("OutTemp2", "", sdf, doc);

                AddValueAndUnit("Flow1", "", sdf, doc);
                AddValueAndUnit("Flow2", "", sdf, doc);
                AddValueAndUnit(StringConstants.DP1, "PressureDrop1", sdf, doc);
                AddValueAndUnit(StringConstants.DP2, "PressureDrop2", sdf, doc);

                AddValueAndUnit("EvapTemp", "", sdf, doc);
                AddValueAndUnit("CondTemp", "", sdf, doc);

                AddValueAndUnit("HeatTransferArea", "Area", sdf, doc);

                AddValueAndUnit(StringConstants.OS, "", sdf, doc);
                AddValueAndUnit(StringConstants.LMTD, "", sdf, doc);


                if (calcRes.OutputValues["OHTC_required"] != null)
                {
                    // The element holds required and clean values joined by a slash, for example
                    // "3500/4200", with the unit taken from the required value. This assumes
                    // OHTC_clean is present whenever OHTC_required is.
                    XmlElement ohtcreq = AddXMLNode(StringConstants.OHTC, calcRes.OutputValues["OHTC_required"].FormattedValue + "/" + calcRes.OutputValues["OHTC_clean"].FormattedValue, sdf, doc);
                    AddXMLAttribute(ohtcreq, "Unit", calcRes.OutputValues["OHTC_required"].Unit.Name, sdf);
                }
                else
                {
                    // Without a required value the element is still written, empty, with the text
                    // "null" as its unit, so the element is present in both cases.
                    XmlElement ohtc = AddXMLNode(StringConstants.OHTC, "", sdf, doc);
                    AddXMLAttribute(ohtc, "Unit", "null", sdf);
                }


                // Fluid info
                for (int i = 0; i < 2; i++)
                {
                    // Only indexes 0 and 1 are read. A null fluid writes no FluidN, FluidConcN,
                    // FluidGasN or FluidPressN node for that side, so those nodes can be missing,
                    // unlike most others.
                    if (calcRes.Fluids[i] != null)
                    {
                        AddXMLNode("Fluid" + (i + 1), calcRes.Fluids[i].Fluid.HelpName, sdf, doc);
                    }
                }

                // Fluid concentration
                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        double x = Math.Round(calcRes.Fluids[i].Fluid.Concentration, 2);
                        XmlElement element;

                        // The test is on the rounded value, so a concentration of 0.004 rounds to
                        // 0 and is written as "null", while 12.345 becomes "12.35" with a "%"
                        // unit.
                        if (x != 0)
                        {
                            element = AddXMLNode("FluidConc" + (i + 1), Convert.ToString(x), sdf, doc);
                        }
                        else
                        {
                            element = AddXMLNode("FluidConc" + (i + 1), "null", sdf, doc);
                        }

                        AddXMLAttribute(element, StringConstants.Unit, "%", sdf);
                    }
                }

                // Fluid is gas (true/false)
                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        AddXMLNode("FluidGas" + (i + 1), calcRes.Fluids[i].Fluid.IsGAS.ToString(), sdf, doc);
                    }
                }

                // Fluid pressure in bar (Pressure in Pa)
                for (int i = 0; i < 2; i++)
                {
                    if (calcRes.Fluids[i] != null)
                    {
                        // The raw pressure is divided by 1000, wrapped as a "Pressure" value,
                        // switched to the bar unit and read back through Value. The figure written
                        // therefore depends on how that value converts when its Unit is set. It is
                        // then rounded to two decimals.
                        double p = calcRes.Fluids[i].Fluid.Pressure / 1000;
                        SSPValue pre = MakeSSPValue("FluidPress" + (i + 1), p.ToString(), "Pressure");
                        pre.Unit = Units.AllUnitGroups["Pressure"].GetSortedUnits()["bar"];
                        p = Convert.ToDouble(pre.Value);

                        XmlElement element = AddXMLNode("FluidPress" + (i + 1), Convert.ToString(Math.Round(p, 2)), sdf, doc);
                        AddXMLAttribute(element, StringConstants.Unit, "bar", sdf);
                    }
                }

                // Numbers of channels in each side
                AddXMLNode("NumOfChannels1", xmlProduct.SelectSingleNode("/MiscData/Channels11") == null ? string.Empty : xmlProduct.SelectSingleNode("/MiscData/Channels11").InnerText, sdf, doc);
                AddXMLNode("NumOfChannels2", xmlProduct.SelectSingleNode("/MiscData/Channels21") == null ? string.Empty : xmlProduct.SelectSingleNode("/MiscData/Channels21").InnerText, sdf, doc);

                // Calculation type
                int calctype = 0;
                // With an empty calculation method, no CalcType node is written and calctype stays
                // 0. That 0 still starts the LocationID below.
                if (!calcRes.CalculationMethod.Equals(string.Empty))    // Changed to fit new calc. types
                {
                    switch (calcRes.CalculationMethod)
                    {
                        case StringConstants.SinglePhase:
                        // Two spellings map to the same code: the TrueDual variants join with a
                        // space, the Dual ones below join with no space. Single phase is 0,
                        // condenser 1, evaporator 2, cascade 6.
                        case StringConstants.SinglePhase + " " + StringConstants.TrueDual:
                            calctype = 0;
                            break;
                        case StringConstants.Condenser:
                        case StringConstants.Condenser + " " + StringConstants.TrueDual:
                            calctype = 1;
                            break;
                        case StringConstants.Evaporator:
                        case StringConstants.Evaporator + " " + StringConstants.TrueDual:
                            calctype = 2;
                            break;
                        case StringConstants.Cascade:
                            calctype = 6;
                            break;
                        case StringConstants.SinglePhase + StringConstants.Dual:
                            calctype = 0;
                            break;
                        case StringConstants.Condenser + StringConstants.Dual:
                            calctype = 1;
                            break;
                        case StringConstants.Evaporator + StringConstants.Dual:
                            calctype = 2;
                            break;
                        // An unmatched method gives 99. CalcType is then written empty, and
                        // LocationID starts with "99" instead of one digit.
                        default:
                            calctype = 99;
                            break;
                    }

                    // Set-up String
                    XmlElement element;
                    if (calctype < 99)
                    {
                        element = AddXMLNode("CalcType", calctype.ToString(), sdf, doc);
                    }
                    else
                    {
                        element = AddXMLNode("CalcType", string.Empty, sdf, doc);
                    }

                    // Attribute
                    AddXMLAttribute(element, "Unit", "", sdf);
                }

                // Material
                if (xmlProduct.SelectSingleNode("/MiscData/Material") != null)
                {
                    AddXMLNode("PlateMaterial", xmlProduct.SelectSingleNode("/MiscData/Material").InnerText, sdf, doc);
                }

                // LocationID
                string locationid = calctype.ToString();
                // Passes must be present in the output values or this throws. Zero and one pass
                // both count as parallel. Otherwise the parity picks the digit, so 4 passes give
                // "2" and 3 passes give "1".
                int pass = Convert.ToInt16(calcRes.OutputValues[StringConstants.Passes].Value);
                if (pass <= 1)
                {
                    locationid = locationid + "0";      // Parallel
                }
                else
                {
                    if (pass % 2 == 0)
                    {
                        locationid = locationid + "2";  // Even
                    }
                    else
                    {
                        locationid = locationid + "1";  // Uneven
                    }
                }

                // CounterCurrent gives digit "0" and co-current "1". The order of the appended
                // digits is the order of the code.
                if (calcRes.CounterCurrent)
                {
                    locationid = locationid + "0";  // Counter-current
                }
                else
                {
                    locationid = locationid + "1";  // Co-current
                }

                // CrossFlow
                if (CrossConnected.GetCrossFlowStatus(calcRes.HeatExchanger.Alias, calcRes.HeatExchanger.ModelID))
                {
                    // The cross-flow digit comes from the heat exchanger's alias and model ID. The
                    // dual digit after it comes from the CBE Dual flag.
                    locationid = locationid + "1";
                }
                else
                {
                    locationid = locationid + "0";
                }

                // Dual
                if (calcRes.HeatExchanger.CBE.Dual)
                {
                    locationid = locationid + "1";
                }
                else
                {
                    locationid = locationid + "0";
                }

                // The code is calctype, then the pass, flow, cross and dual digits. For example a
                // condenser (1) with 2 passes (2), counter-current (0), no cross flow (0) and dual
                // (1) gives "12001".
                AddXMLNode("LocationID", locationid, sdf, doc);

                // Volume
                double chann1 = 0;
                double chann2 = 0;
                // A side with no channel value keeps 0 channels, so its Vol and its share of the
                // fluid mass both become 0.
                if (ssp_chann1 != null)
                {
                    chann1 = Convert.ToDouble(ssp_chann1.SIValue.Value);
                }
                if (ssp_chann2 != null)
                {
                    chann2 = Convert.ToDouble(ssp_chann2.SIValue.Value);
                }

                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(string.Empty))
                {
                    // Vol1 is the per-channel volume from the row times the channel count, with no
                    // pass factor. For example "0.05" and 20 channels give "1". An empty value,
                    // including DBNull, whose text is empty, writes an empty Vol1.
                    XmlElement ele = AddXMLNode("Vol1", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * chann1), sdf, doc);
                    AddXMLAttribute(ele, "Unit", "dm³", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode("Vol1", string.Empty, sdf, doc);
                    AddXMLAttribute(element, "Unit", "dm³", sdf);
                }

                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString().Equals(string.Empty))
                {
                    XmlElement ele = AddXMLNode("Vol2", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString()) * chann2), sdf, doc);
                    AddXMLAttribute(ele, "Unit", "dm³", sdf);
                }
                else if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals(string.Empty))
                {
                    XmlElement ele = AddXMLNode("Vol2", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * chann2), sdf, doc);
                    AddXMLAttribute(ele, "Unit", "dm³", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode("Vol2", string.Empty, sdf, doc);
                    AddXMLAttribute(element, "Unit", "dm³", sdf);
                }

                // Work pressure            

                if ((xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxOpPressure) == null) || (xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxOpPressure).InnerText == string.Empty))
                {
                    // A missing or empty source node still writes the element, empty, with its
                    // unit attribute. Present text is copied as is, with no conversion. The test
                    // pressure and working temperature blocks follow the same rule.
                    XmlElement element = AddXMLNode(StringConstants.MaxWorkPress, string.Empty, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "bar", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode(StringConstants.MaxWorkPress, xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxOpPressure).InnerText, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "bar", sdf);
                }

                // Test pressure
                if ((xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.TestPressure) == null) || (xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.TestPressure).InnerText == string.Empty))
                {
                    XmlElement element = AddXMLNode(StringConstants.TestPress, string.Empty, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "bar", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode(StringConstants.TestPress, xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.TestPressure).InnerText, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "bar", sdf);
                }

                // Work temperature
                if ((xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxWorkTemp) == null) || (xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxWorkTemp).InnerText == string.Empty))
                {
                    XmlElement element = AddXMLNode(StringConstants.MaxWorkTemp, string.Empty, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "°C", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode(StringConstants.MaxWorkTemp, xmlProduct.SelectSingleNode("/" + StringConstants.MiscData + "/" + StringConstants.MaxWorkTemp).InnerText, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "°C", sdf);
                }


                // Height
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.Height].Ordinal).ToString().Equals(string.Empty))
                {
                    // Height and Width are copied as text from the first row, in mm, and are empty
                    // when the column value is empty.
                    XmlElement element = AddXMLNode(StringConstants.Height, drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.Height].Ordinal).ToString(), sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "mm", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode(StringConstants.Height, string.Empty, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "mm", sdf);

                }

                // Width
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.Width].Ordinal).ToString().Equals(string.Empty))
                {
                    XmlElement element = AddXMLNode(StringConstants.Width, drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.Width].Ordinal).ToString(), sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "mm", sdf);
                }
                else
                {
                    XmlElement element = AddXMLNode(StringConstants.Width, string.Empty, sdf, doc);
                    AddXMLAttribute(element, StringConstants.Unit, "mm", sdf);
                }

                double start_height = 0;

                // Start height, plate pitch, plate count and depth offset default to 0 when
                // missing. A missing column, however, throws on Columns[...].Ordinal.
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.PP_Start].Ordinal).ToString().Equals(string.Empty))
                {
                    start_height = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.PP_Start].Ordinal));
                }
                double plate_height = 0;

                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.PP_Plate].Ordinal).ToString().Equals(string.Empty))
                {
                    plate_height = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.PP_Plate].Ordinal));
                }

                int numberofplates = 0;
                // The plate count comes from the calculation result, not from the Plates1 node
                // written above. Both Length and the weights use it.
                if (calcRes.OutputValues["Plates"] != null)
                {
                    numberofplates = Convert.ToInt16(calcRes.OutputValues["Plates"].Value);
                }
                double depth_offset = 0;
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.OffsetDepth].Ordinal).ToString().Equals(string.Empty))
                {
                    depth_offset = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.OffsetDepth].Ordinal));
                }

                // Length 
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && !drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns[StringConstants.Width].Ordinal).ToString().Equals(string.Empty))
                {
                    // This branch depends only on Width being non-empty. For example start 20,
                    // plate 2.4 with 30 plates and offset 5 give 20 + 72 + 5 = 97 mm. Otherwise
                    // Length is "0".
                    XmlElement ele = AddXMLNode("Length", Convert.ToString(Math.Round(start_height + plate_height * numberofplates + depth_offset, 2)), sdf, doc);
                    AddXMLAttribute(ele, "Unit", "mm", sdf);
                }
                else
                {
                    XmlElement ele = AddXMLNode("Length", "0", sdf, doc);
                    AddXMLAttribute(ele, "Unit", "mm", sdf);
                }

                // Weight dry
                double start_weight = 0;
                // These reads check for both null and DBNull, and a missing value counts as 0. For
                // example a start weight of 1.2 and plate weight 0.15 with 30 plates give
                // WeightEmpty 1.2 + 4.5 = 5.7 kg.
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && drCBEInfo[0][StringConstants.Weight_Start] != null && drCBEInfo[0][StringConstants.Weight_Start] != DBNull.Value)
                {
                    start_weight = Convert.ToDouble(drCBEInfo[0][StringConstants.Weight_Start]);
                }
                double plate_weight = 0;
                if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && drCBEInfo[0][StringConstants.Weight_Plate] != null && drCBEInfo[0][StringConstants.Weight_Plate] != DBNull.Value)
                {
                    plate_weight = Convert.ToDouble(drCBEInfo[0][StringConstants.Weight_Plate]);
                }
                XmlElement element1 = AddXMLNode("WeightEmpty", Convert.ToString(Math.Round(start_weight + (plate_weight * numberofplates), 2)), sdf, doc);
                AddXMLAttribute(element1, "Unit", "kg", sdf);

                // Weight full
                // Weight full is calculated using weight empty and the medium-density and channel-volume
                // ((Weight of Plates * Number of Plates) + (Medium Density 2 * Channel Volume 2)) + (((Medium Density 1 * Channel Volume 1)

                double temp1 = 0;
                double temp2 = 0;

                // The reference temperatures default to 0 when absent. Each fluid's density is
                // taken at its side's temperature, and a null fluid gives density 0.
                if (calcRes.OutputValues["RefTemp1"] != null)
                {
                    temp1 = Convert.ToDouble(calcRes.OutputValues["RefTemp1"].SIValue);
                }
                if (calcRes.OutputValues["RefTemp2"] != null)
                {
                    temp2 = Convert.ToDouble(calcRes.OutputValues["RefTemp2"].SIValue);
                }

                double density1 = calcRes.Fluids[0] != null ? Convert.ToDouble(calcRes.Fluids[0].Fluid.Density(temp1)) : 0;
                double density2 = calcRes.Fluids[1] != null ? Convert.ToDouble(calcRes.Fluids[1].Fluid.Density(temp2)) : 0;

                string channelvol1 = "";
                string channelvol2 = "";

                if ((drCBEInfo != null) && (drCBEInfo.Length > 0))
                {
                    channelvol1 = drCBEInfo[0]["ChannelVolume"].ToString();
                    channelvol2 = drCBEInfo[0]["ChannelVolume2"].ToString();
                }
                // The side-2 volume falls back to the side-1 text before conversion, as in Vol2.
                if (channelvol2.Equals(string.Empty))
                {
                    channelvol2 = channelvol1;
                }

                // The channel counts used for the mass are converted with ToInt16 directly from
                // SIValue, separately from chann1 and chann2 above.
                int Nvol1 = ssp_chann1 != null ? Convert.ToInt16(ssp_chann1.SIValue) : 0;
                int Nvol2 = ssp_chann2 != null ? Convert.ToInt16(ssp_chann2.SIValue) : 0;
                double Dvol1 = 0;
                double Dvol2 = 0;
                // The channel volumes in the product row are in dm³. The factor 0.001 turns them
                // into m³ to match the density-based mass. An empty volume leaves it at 0,
                // so that side adds no fluid mass.
                if (!channelvol1.Equals(string.Empty))    // convert dm3 to m3
                {
                    Dvol1 = Convert.ToDouble(channelvol1) * 0.001;
                }
                if (!channelvol2.Equals(string.Empty))
                {
                    Dvol2 = Convert.ToDouble(channelvol2) * 0.001;
                }
                // Unlike Vol1 and Vol2, the chamber volume multiplies by the pass count. For
                // example 20 channels, 1 pass and 0.05 dm³ give 0.001 m³, which is 1 kg at density
                // 1000.
                double Chamb1_vol = Nvol1 * pass * Dvol1;
                double Chamb2_vol = Nvol2 * pass * Dvol2;

                // Empty weight and fluid mass are each rounded to two decimals, then added. For
                // example 5.7 + (1.0 + 1.05) gives 7.75 kg.
                XmlElement ele1 = AddXMLNode("WeightFull", Convert.ToString(Math.Round(start_weight + (plate_weight * numberofplates), 2) + Math.Round(((density1 * Chamb1_vol) + (density2 * Chamb2_vol)), 2)), sdf, doc);
                AddXMLAttribute(ele1, "Unit", "kg", sdf);
                AddXMLNode(StringConstants.GWP100, UserControls.Calculation_Basket.ProductData.GWP100Value.ToString(), sdf, doc);
                // Appending happens only after every child is built, so an exception at any
                // earlier step leaves xmlProduct without a CBE element.
                xmlProduct.AppendChild(sdf);
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }
}
