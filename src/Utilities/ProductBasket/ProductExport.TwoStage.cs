/*
 * Builds one CBE XML element for a two-stage product and appends it to that product's node. Each
 * value is written once for the after stage and once for the pre stage. Data comes from four
 * places: the calculation result calRes, the product's SystemData entry, the Product node already
 * in xmlSystem, and the first row of drCBEInfo. The method first looks up the Product node and
 * stores it in the xmlProduct field, which every later CalculatedData and MiscData lookup reads.
 * It then emits identification, descriptions, accessories, computed values, fluid data, a
 * LocationID code, volumes, dimensions and weights. The element is attached only as the last step.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.Services;
using System.Xml;
using System.Windows.Forms;
using SELDALIX.SSP.Utilities.HelpFunctions;
using static SELDALIX.SSP.UserControls.Calculation_Basket;

namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {

        /// <summary>
        /// iProductIndex is turned into a string and used as the key into SystemData.Products.
        /// drCBEInfo may be null or empty; only its first row is ever read, and each value taken
        /// from it falls back to an empty or zero value when there is no row.
        /// </summary>
        private void AppendCBEToPB_2S(CalculationResult calRes, ref XmlElement xmlSystem, int iProductIndex, DataRow[] drCBEInfo)
        {
            // The Product node is found by its XPC attribute, which must equal the product's
            // ExXPC. The result goes into the xmlProduct field, and later lookups dereference it
            // without a null check, so a matching node must already exist in xmlSystem.
            xmlProduct = (XmlElement)xmlSystem.SelectSingleNode("Product[@XPC='" + SystemData.Products[iProductIndex.ToString()].ExXPC + "']");

            // AppendChild at the end needs newCBE and xmlProduct to share an owner document, so
            // xmlProdDoc must be the document that holds xmlSystem.
            XmlDocument xmlDoc = xmlProdDoc;
            XmlElement newCBE = xmlDoc.CreateElement("CBE");

            // Pickup output vallues
            SSPValue valChannels1_AfterStage = calRes.OutputValues["Channels1_AfterStage"];
            // Each channel value is looked up under its plain name first. If that gives null, the
            // same name with a 1 added is tried, for example Channels11_AfterStage. If both are
            // null the value stays null, and later blocks count it as zero channels.
            SSPValue valChannels2_AfterStage = calRes.OutputValues["Channels2_AfterStage"];
            SSPValue valChannels1_PreStage = calRes.OutputValues["Channels1_PreStage"];
            SSPValue valChannels2_PreStage = calRes.OutputValues["Channels2_PreStage"];

            if (valChannels1_AfterStage == null)
            {
                valChannels1_AfterStage = calRes.OutputValues["Channels11_AfterStage"];
            }

            if (valChannels2_AfterStage == null)
            {
                valChannels2_AfterStage = calRes.OutputValues["Channels21_AfterStage"];
            }

            if (valChannels1_PreStage == null)
            {
                valChannels1_PreStage = calRes.OutputValues["Channels11_PreStage"];
            }

            if (valChannels2_PreStage == null)
            {
                valChannels2_PreStage = calRes.OutputValues["Channels21_PreStage"];
            }

            string strChannelVolume = "";
            string strChannelVolume2 = "";

            // Only the first row's ChannelVolume and ChannelVolume2 cells are read, as strings.
            // With a null or empty array both strings stay empty.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0))
            {
                strChannelVolume = drCBEInfo[0]["ChannelVolume"].ToString();
                strChannelVolume2 = drCBEInfo[0]["ChannelVolume2"].ToString();
            }

            // An empty ChannelVolume2 takes the first-side volume, so both sides use one volume
            // figure when only ChannelVolume is filled.
            if (strChannelVolume2.Equals(""))
            {
                strChannelVolume2 = strChannelVolume;
            }



            // Heat Exchanger info
            AddXMLNode("ArtNo", SystemData.Products[iProductIndex.ToString()].ExBasicArtNo, newCBE, xmlDoc);
            string artDesc = SystemData.Products[iProductIndex.ToString()].Description;
            int iParallelUnits = 1;
            // iParsedUnits only receives the TryParse result. Values of 1 or less, or text that
            // does not parse, leave iParallelUnits at 1.
            int iParsedUnits;
            // This XPath searches from xmlProduct. The quantity stays 1 unless the text parses as
            // an integer greater than 1. For example, 3 parallel units turns "X" into "3x X".
            if (int.TryParse(xmlProduct.SelectSingleNode("CalculatedData/ParallelUnits").InnerText, System.Globalization.NumberStyles.Number, null, out iParsedUnits) && (iParsedUnits > 1))
            {
                iParallelUnits = iParsedUnits;
                artDesc = string.Format("{0}x {1}", iParallelUnits.ToString(), artDesc);
            }
            AddXMLNode("ArtDesc", artDesc, newCBE, xmlDoc);
            AddXMLNode("Get_Description", SystemData.Products[iProductIndex.ToString()].ExDenom, newCBE, xmlDoc);
            AddXMLNode("Type", SystemData.Products[iProductIndex.ToString()].ExXPC, newCBE, xmlDoc);
            // Quantity is written from the same iParallelUnits as the description prefix, so the
            // two always agree.
            AddXMLNode("Quantity", iParallelUnits.ToString(), newCBE, xmlDoc);
            if (xmlProduct.SelectSingleNode("CalculatedData/Plates_AfterStage") != null
                && xmlProduct.SelectSingleNode("CalculatedData/Plates_AfterStage").InnerText != string.Empty)
            {
                // The plate count is taken from CalculatedData when that node has text. Otherwise
                // it comes from the first ExNoOfPlates entry, and the pre-stage fallback below
                // reads that same entry. If there is neither text nor a product entry, no Plates1
                // node is written.
                AddXMLNode("Plates1_AfterStage", xmlProduct.SelectSingleNode("CalculatedData/Plates_AfterStage").InnerText, newCBE, xmlDoc);
			}
            else if (SystemData.Products[iProductIndex.ToString()] != null)
            {
                AddXMLNode("Plates1_AfterStage", SystemData.Products[iProductIndex.ToString()].ExNoOfPlates[0].ToString(), newCBE, xmlDoc);
			}
            if (xmlProduct.SelectSingleNode("CalculatedData/Plates_PreStage") != null
                && xmlProduct.SelectSingleNode("CalculatedData/Plates_PreStage").InnerText != string.Empty)
            {
                AddXMLNode("Plates1_PreStage", xmlProduct.SelectSingleNode("CalculatedData/Plates_PreStage").InnerText, newCBE, xmlDoc);
			}
            else if (SystemData.Products[iProductIndex.ToString()] != null)
            {
                AddXMLNode("Plates1_PreStage", SystemData.Products[iProductIndex.ToString()].ExNoOfPlates[0].ToString(), newCBE, xmlDoc);
            }
            // F1 to F6 and P1 to P6 map to zero-based indexes 0 to 5, so FValue and PValue need at
            // least six entries each.
            for (int iCount = 1; iCount <= 6; iCount++)
            {
                AddXMLNode("F" + iCount, SystemData.Products[iProductIndex.ToString()].FValue[iCount - 1], newCBE, xmlDoc);
            }
            for (int iCount = 1; iCount <= 6; iCount++)
            {
                AddXMLNode("P" + iCount, SystemData.Products[iProductIndex.ToString()].PValue[iCount - 1], newCBE, xmlDoc);
            }
            // The twelve description nodes follow the same mapping: FDesc and PDesc index 0
            // becomes F1Desc and P1Desc, and index 5 becomes F6Desc and P6Desc.
            AddXMLNode("F1Desc", SystemData.Products[iProductIndex.ToString()].FDesc[0], newCBE, xmlDoc);
            AddXMLNode("F2Desc", SystemData.Products[iProductIndex.ToString()].FDesc[1], newCBE, xmlDoc);
            AddXMLNode("F3Desc", SystemData.Products[iProductIndex.ToString()].FDesc[2], newCBE, xmlDoc);
            AddXMLNode("F4Desc", SystemData.Products[iProductIndex.ToString()].FDesc[3], newCBE, xmlDoc);
            AddXMLNode("F5Desc", SystemData.Products[iProductIndex.ToString()].FDesc[4], newCBE, xmlDoc);
            AddXMLNode("F6Desc", SystemData.Products[iProductIndex.ToString()].FDesc[5], newCBE, xmlDoc);
            AddXMLNode("P1Desc", SystemData.Products[iProductIndex.ToString()].PDesc[0], newCBE, xmlDoc);
            AddXMLNode("P2Desc", SystemData.Products[iProductIndex.ToString()].PDesc[1], newCBE, xmlDoc);
            AddXMLNode("P3Desc", SystemData.Products[iProductIndex.ToString()].PDesc[2], newCBE, xmlDoc);
            AddXMLNode("P4Desc", SystemData.Products[iProductIndex.ToString()].PDesc[3], newCBE, xmlDoc);
            AddXMLNode("P5Desc", SystemData.Products[iProductIndex.ToString()].PDesc[4], newCBE, xmlDoc);
            AddXMLNode("P6Desc", SystemData.Products[iProductIndex.ToString()].PDesc[5], newCBE, xmlDoc);

            // Exactly ten nodes, AddArtNo1 to AddArtNo10, are always written. Accessory rows
            // beyond the tenth are ignored, and slots with no row, or all slots when the table is
            // null, get the literal text "null". For example, a table with three rows fills
            // AddArtNo1 to AddArtNo3 with ArtNo/Drawing/Side and AddArtNo4 to AddArtNo10 with
            // "null".
            DataTable dt = SystemData.Products[iProductIndex.ToString()].ExAccessories;
            string addArtNo = string.Empty;
            for (int iCount = 1; iCount < 11; iCount++)
            {
                if (dt != null)
                {
                    if (iCount > dt.Rows.Count)
                    {
                        addArtNo = "null";
                    }
                    else
                    {
                        // Art.No/drawing/front or back
                        string artNbr = dt.Rows[iCount - 1]["ArtNo"].ToString().Trim();
                        string drawing = dt.Rows[iCount - 1]["Drawing"].ToString().Trim();
                        string side = dt.Rows[iCount - 1]["Side"].ToString().Trim();
                        // Each part is trimmed before the parts are joined with slashes. A row
                        // with ArtNo "123 " and an empty Side gives "123/<drawing>/".
                        addArtNo = string.Format("{0}/{1}/{2}", artNbr, drawing, side);
                    }
                }
                else
                {
                    addArtNo = "null";
                }
                AddXMLNode("AddArtNo" + iCount, addArtNo, newCBE, xmlDoc);
            }
            // Eighteen value-and-unit nodes are added here. Only the four pressure drops and
            // HeatTransferArea get a second name, such as PressureDrop1_AfterStage or Area. All
            // other calls pass an empty string.
            AddValueAndUnit("HeatLoad", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("InTemp1", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("InTemp2", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("OutTemp1", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("OutTemp2", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("Flow1", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("Flow2", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("DP1_AfterStage", "PressureDrop1_AfterStage", calRes, newCBE, xmlDoc);
            AddValueAndUnit("DP2_AfterStage", "PressureDrop2_AfterStage", calRes, newCBE, xmlDoc);
            AddValueAndUnit("DP1_PreStage", "PressureDrop1_PreStage", calRes, newCBE, xmlDoc);
            AddValueAndUnit("DP2_PreStage", "PressureDrop2_PreStage", calRes, newCBE, xmlDoc);
            AddValueAndUnit("EvapTemp", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("CondTemp", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("HeatTransferArea", "Area", calRes, newCBE, xmlDoc);
            AddValueAndUnit("OS_AfterStage", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("OS_PreStage", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("LMTD_AfterStage", "", calRes, newCBE, xmlDoc);
            AddValueAndUnit("LMTD_PreStage", "", calRes, newCBE, xmlDoc);
            // temp is reused for each node that needs a Unit attribute added after it is created.
            XmlElement temp;
            // The OHTC node holds the required and clean formatted values joined by a slash, for
            // example "3500/4200". The unit is taken from the required value. Only the required
            // value is checked for null before both are read.
            if (calRes.OutputValues["OHTC_required_AfterStage"] != null)
            {
                temp = AddXMLNode("OHTC_AfterStage", string.Format("{0}/{1}", calRes.OutputValues["OHTC_required_AfterStage"].FormattedValue, calRes.OutputValues["OHTC_clean_AfterStage"].FormattedValue), newCBE, xmlDoc);
                AddXMLAttribute(temp, "Unit", calRes.OutputValues["OHTC_required_AfterStage"].Unit.Name, newCBE);
            }
            else
            {
                // When there is no required OHTC value, the node is written empty and its Unit
                // attribute is the literal text "null".
                temp = AddXMLNode("OHTC_AfterStage", "", newCBE, xmlDoc);
                AddXMLAttribute(temp, "Unit", "null", newCBE);
            }
            if (calRes.OutputValues["OHTC_required_PreStage"] != null)
            {
                temp = AddXMLNode("OHTC_PreStage", string.Format("{0}/{1}", calRes.OutputValues["OHTC_required_PreStage"].FormattedValue, calRes.OutputValues["OHTC_clean_PreStage"].FormattedValue), newCBE, xmlDoc);
                AddXMLAttribute(temp, "Unit", calRes.OutputValues["OHTC_required_PreStage"].Unit.Name, newCBE);
            }
            else
            {
                temp = AddXMLNode("OHTC_PreStage", "", newCBE, xmlDoc);
                AddXMLAttribute(temp, "Unit", "null", newCBE);
            }
            // Fluid slots 0 and 1 become Fluid1 and Fluid2. A null slot writes none of the Fluid,
            // FluidConc, FluidGas or FluidPress nodes for that side.
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    AddXMLNode("Fluid" + (i + 1), calRes.Fluids[i].Fluid.HelpName, newCBE, xmlDoc);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    // The concentration is rounded to two decimals before the zero test. For
                    // example, 30.456 is written as "30.46", while 0.004 rounds to 0 and is
                    // written as "null". Either way the Unit attribute is "%".
                    double d = Math.Round(calRes.Fluids[i].Fluid.Concentration, 2);
                    if (d != 0)
                    {
                        temp = AddXMLNode("FluidConc" + (i + 1), Convert.ToString(d), newCBE, xmlDoc);
                    }
                    else
                    {
                        temp = AddXMLNode("FluidConc" + (i + 1), "null", newCBE, xmlDoc);
                    }
                    AddXMLAttribute(temp, "Unit", "%", newCBE);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    AddXMLNode("FluidGas" + (i + 1), calRes.Fluids[i].Fluid.IsGAS.ToString(), newCBE, xmlDoc);
                }
            }
            for (int i = 0; i < 2; i++)
            {
                if (calRes.Fluids[i] != null)
                {
                    // The stored pressure is divided by 1000 and wrapped as a Pressure SSPValue.
                    // Its unit is set to bar, and its Value is read back and rounded to two
                    // decimals. For example, a stored 250000 enters the wrapper as 250. The
                    // attribute is always "bar".
                    double d = calRes.Fluids[i].Fluid.Pressure / 1000;
                    SSPValue SSPValueTemp;

                    SSPValueTemp = MakeSSPValue("FluidPress" + (i + 1), d.ToString(), "Pressure");
                    SSPValueTemp.Unit = Units.AllUnitGroups["Pressure"].GetSortedUnits()["bar"];
                    d = Convert.ToDouble(SSPValueTemp.Value);
                    temp = AddXMLNode("FluidPress" + (i + 1), Convert.ToString(Math.Round(d, 2)), newCBE, xmlDoc);
                    AddXMLAttribute(temp, "Unit", "bar", newCBE);
                }
            }
            // The channel-count nodes copy text from the product node's MiscData, always under the
            // 11 and 21 names. A missing node gives an empty element. These nodes are written
            // independently of the calRes channel values used for volume and weight.
            AddXMLNode("NumOfChannels1_AfterStage", xmlProduct.SelectSingleNode("MiscData/Channels11_AfterStage") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels11_AfterStage").InnerText, newCBE, xmlDoc);
            AddXMLNode("NumOfChannels2_AfterStage", xmlProduct.SelectSingleNode("MiscData/Channels21_AfterStage") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels21_AfterStage").InnerText, newCBE, xmlDoc);
            AddXMLNode("NumOfChannels1_PreStage", xmlProduct.SelectSingleNode("MiscData/Channels11_PreStage") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels11_PreStage").InnerText, newCBE, xmlDoc);
            AddXMLNode("NumOfChannels2_PreStage", xmlProduct.SelectSingleNode("MiscData/Channels21_PreStage") == null ? string.Empty : xmlProduct.SelectSingleNode("MiscData/Channels21_PreStage").InnerText, newCBE, xmlDoc);

            // Init variables
            int icalcType = 0;

            // CalcType
            // 0 Single phase
            // 1 Condenser
            // 2 Evaporator
            // 6 Cascade
            if (!calRes.CalculationMethod.Equals(""))
            {
                // Each plain, TrueDual and Dual variant maps to the same code: 0, 1, 2, or 6 for
                // Cascade. Any other text maps to 99, and CalcType is then written empty. When
                // CalculationMethod is empty, no CalcType node is written at all, and icalcType
                // stays 0 for the LocationID below.
                switch (calRes.CalculationMethod)
                {
                    case "SinglePhase":
                    case "SinglePhase TrueDual":
                        icalcType = 0;
                        break;
                    case "Condenser":
                    case "Condenser TrueDual":
                        icalcType = 1;
                        break;
                    case "Evaporator":
                    case "Evaporator TrueDual":
                        icalcType = 2;
                        break;
                    case "Cascade":
                        icalcType = 6;
                        break;
                    case "SinglePhaseDual":
                        icalcType = 0;
                        break;
                    case "CondenserDual":
                        icalcType = 1;
                        break;
                    case "EvaporatorDual":
                        icalcType = 2;
                        break;
                    default:
                        icalcType = 99;
                        break;
                }
                if (icalcType < 99)
                {
                    temp = AddXMLNode("CalcType", icalcType.ToString(), newCBE, xmlDoc);
                }
                else
                {
                    temp = AddXMLNode("CalcType", "", newCBE, xmlDoc);
                }
                AddXMLAttribute(temp, "Unit", "", newCBE);
            }

            // Plate Materials

            if (xmlProduct.SelectSingleNode("MiscData/Material") != null)
            {
                // PlateMaterial is written only when the MiscData node exists. No empty
                // placeholder is written otherwise.
                AddXMLNode("PlateMaterial", xmlProduct.SelectSingleNode("MiscData/Material").InnerText, newCBE, xmlDoc);
            }

            // LocationID
            string locationID = icalcType.ToString();
            // LocationID is a string of five characters: the calc type code, then a digit for
            // passes, flow direction, cross connection and dual build. The passes digit is 0 for
            // one pass or fewer, 2 for an even count and 1 for an odd count. For example, a
            // counter-current Condenser with 3 passes, no cross connection and no dual build gives
            // "11000". Passes must exist in OutputValues, and no_of_passes is also used in the
            // full-weight figures.
            int no_of_passes = Convert.ToInt16(calRes.OutputValues["Passes"].Value);
            if (no_of_passes <= 1)
            {
                locationID = locationID + "0";
            }
            else
            {
                if (no_of_passes % 2 == 0)
                {
                    locationID = locationID + "2";
                }
                else
                {
                    locationID = locationID + "1";
                }
            }

            // Counter-current flow adds 0 and any other flow adds 1. This is the reverse of the
            // cross-connection and dual digits, where true adds 1.
            if (calRes.CounterCurrent)
            {
                locationID = locationID + "0";
            }
            else
            {
                locationID = locationID + "1";
            }

            if (CrossConnected.GetCrossFlowStatus(calRes.HeatExchanger.Alias, calRes.HeatExchanger.ModelID))
            {
                locationID = locationID + "1";
            }
            else
            {
                locationID = locationID + "0";
            }

            if (calRes.HeatExchanger.CBE.Dual)
            {
                locationID = locationID + "1";
            }
            else
            {
                locationID = locationID + "0";
            }

            AddXMLNode("LocationID", locationID, newCBE, xmlDoc);

            // Volume info
            double dblChannelVol1_AfterStage = 0;
            double dblChannelVol2_AfterStage = 0;
            double dblChannelVol1_PreStage = 0;
            double dblChannelVol2_PreStage = 0;

            // Channel counts taken from calRes are turned into doubles here. A null value leaves
            // 0, so that side's volume becomes 0 whenever a ChannelVolume is present.
            if (valChannels1_AfterStage != null)
            {
                dblChannelVol1_AfterStage = (double)valChannels1_AfterStage.SIValue;
            }

            if (valChannels2_AfterStage != null)
            {
                dblChannelVol2_AfterStage = (double)valChannels2_AfterStage.SIValue;
            }

            if (valChannels1_PreStage != null)
            {
                dblChannelVol1_PreStage = (double)valChannels1_PreStage.SIValue;
            }

            if (valChannels2_PreStage != null)
            {
                dblChannelVol2_PreStage = (double)valChannels2_PreStage.SIValue;
            }

            // Vol1_AfterStage is ChannelVolume times the channel count, with no passes factor. For
            // example, "0.05" and 20 channels give "1". The cell is read by column ordinal, so the
            // table must have a ChannelVolume column. The Unit attribute dm³ is added even when
            // the value is empty.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol1_AfterStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * dblChannelVol1_AfterStage), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Vol1_AfterStage", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "dm³", newCBE);

            // The second side prefers ChannelVolume2 and falls back to ChannelVolume. It is empty
            // only when both cells are empty or there is no row.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol2_AfterStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString()) * dblChannelVol2_AfterStage), newCBE, xmlDoc);
            }
            else if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol2_AfterStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * dblChannelVol2_AfterStage), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Vol2_AfterStage", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "dm³", newCBE);

            // The pre-stage volumes repeat the after-stage rules, multiplied by the pre-stage
            // channel counts.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol1_PreStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * dblChannelVol1_PreStage), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Vol1_PreStage", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "dm³", newCBE);

            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol2_PreStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume2"].Ordinal).ToString()) * dblChannelVol2_PreStage), newCBE, xmlDoc);
            }
            else if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Vol2_PreStage", Convert.ToString(double.Parse(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["ChannelVolume"].Ordinal).ToString()) * dblChannelVol2_PreStage), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Vol2_PreStage", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "dm³", newCBE);

            // Working pressure
            if ((xmlProduct.SelectSingleNode("MiscData/MaxOpPressure") == null) || (xmlProduct.SelectSingleNode("MiscData/MaxOpPressure").InnerText == string.Empty))
            {
                // The pressure and temperature limits are copied as text from MiscData without
                // conversion. A missing or empty node gives an empty value, but the fixed Unit
                // attribute is still added.
                temp = AddXMLNode("MaxWorkPress", "", newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("MaxWorkPress", xmlProduct.SelectSingleNode("MiscData/MaxOpPressure").InnerText, newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "bar", newCBE);

            // Test pressure
            if ((xmlProduct.SelectSingleNode("MiscData/TestPressure") == null) || (xmlProduct.SelectSingleNode("MiscData/TestPressure").InnerText == string.Empty))
            {
                temp = AddXMLNode("TestPress", "", newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("TestPress", xmlProduct.SelectSingleNode("MiscData/TestPressure").InnerText, newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "bar", newCBE);


            // Max work Temperature
            if ((xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp") == null) || (xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp").InnerText == string.Empty))
            {
                temp = AddXMLNode("MaxWorkTemp", "", newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("MaxWorkTemp", xmlProduct.SelectSingleNode("MiscData/MaxWorkTemp").InnerText, newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "°C", newCBE);

            // Height

            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Height"].Ordinal).ToString().Equals("")))
            {
                // Height and Width are copied as text from the first row. They are empty when the
                // cell is empty or there is no row, and their unit is always mm.
                temp = AddXMLNode("Height", drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Height"].Ordinal).ToString(), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Height", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "mm", newCBE);

            // Width
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Width", drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString(), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Width", "", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "mm", newCBE);

            // Length
            double dblPP_Start = 0;
            // Empty PP_Start, PP_Plate and OffsetDepth cells leave 0, so a missing part reduces
            // the length rather than blanking it.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Start"].Ordinal).ToString().Equals("")))
            {
                dblPP_Start = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Start"].Ordinal));
            }

            double dblPP_Plate = 0;
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Plate"].Ordinal).ToString().Equals("")))
            {
                dblPP_Plate = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["PP_Plate"].Ordinal));
            }

            int iPlates_AfterStage = 0;
            int iPlates_PreStage = 0;
            if (calRes.OutputValues["Plates_AfterStage"] != null)
            {
                // Plate counts for length and weight come from calRes, not from the Plates1 nodes
                // written earlier from XML. Convert.ToInt16 limits them to the Int16 range.
                iPlates_AfterStage = Convert.ToInt16(calRes.OutputValues["Plates_AfterStage"].Value);
            }
            if (calRes.OutputValues["Plates_PreStage"] != null)
            {
                iPlates_PreStage = Convert.ToInt16(calRes.OutputValues["Plates_PreStage"].Value);
            }

            double dblOffsetDepth = 0;
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["OffsetDepth"].Ordinal).ToString().Equals("")))
            {
                dblOffsetDepth = Convert.ToDouble(drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["OffsetDepth"].Ordinal));
            }

            // Length is PP_Start plus PP_Plate times the plate count plus OffsetDepth, rounded to
            // two decimals. For example, 10 + 2.3×24 + 5 gives 70.2. The formula is applied only
            // when the Width cell is filled; otherwise the length is "0".
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Length_AfterStage", Convert.ToString(Math.Round(dblPP_Start + (dblPP_Plate * iPlates_AfterStage) + dblOffsetDepth, 2)), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Length_AfterStage", "0", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "mm", newCBE);

            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (!drCBEInfo[0].ItemArray.GetValue(drCBEInfo[0].Table.Columns["Width"].Ordinal).ToString().Equals("")))
            {
                temp = AddXMLNode("Length_PreStage", Convert.ToString(Math.Round(dblPP_Start + (dblPP_Plate * iPlates_PreStage) + dblOffsetDepth, 2)), newCBE, xmlDoc);
            }
            else
            {
                temp = AddXMLNode("Length_PreStage", "0", newCBE, xmlDoc);
            }
            AddXMLAttribute(temp, "Unit", "mm", newCBE);

            // Weight empty to the valid number of plates
            double dblWeight_Start = 0;
            // The empty weight is Weight_Start plus Weight_Plate times the stage's plate count.
            // For example, 1.2 + 0.05×24 gives 2.4 kg.
            double dblWeight_Plate = 0;
            // The DataRow indexer returns DBNull for empty cells, which leave the weight at 0.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (drCBEInfo[0]["Weight_Start"] != DBNull.Value))
            {
                dblWeight_Start = Convert.ToDouble(drCBEInfo[0]["Weight_Start"]);
            }
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0) && (drCBEInfo[0]["Weight_Plate"] != DBNull.Value))
            {
                dblWeight_Plate = Convert.ToDouble(drCBEInfo[0]["Weight_Plate"]);
            }

            temp = AddXMLNode("WeightEmpty_AfterStage", Convert.ToString(Math.Round(dblWeight_Start + (dblWeight_Plate * iPlates_AfterStage), 2)), newCBE, xmlDoc);
            AddXMLAttribute(temp, "Unit", "kg", newCBE);
            temp = AddXMLNode("WeightEmpty_PreStage", Convert.ToString(Math.Round(dblWeight_Start + (dblWeight_Plate * iPlates_PreStage), 2)), newCBE, xmlDoc);
            AddXMLAttribute(temp, "Unit", "kg", newCBE);

            // Weight full
            double dblRefTemp1_AfterStage = 0;
            double dblRefTemp2_AfterStage = 0;
            double dblRefTemp1_PreStage = 0;
            double dblRefTemp2_PreStage = 0;
            // Each reference temperature is passed to the fluid's Density call. When the output is
            // missing, the density is evaluated at 0.
            if (calRes.OutputValues["RefTemp1_AfterStage"] != null)
            {
                dblRefTemp1_AfterStage = Convert.ToDouble(calRes.OutputValues["RefTemp1_AfterStage"].SIValue);
            }
            if (calRes.OutputValues["RefTemp2_AfterStage"] != null)
            {
                dblRefTemp2_AfterStage = Convert.ToDouble(calRes.OutputValues["RefTemp2_AfterStage"].SIValue);
            }
            if (calRes.OutputValues["RefTemp1_PreStage"] != null)
            {
                dblRefTemp1_PreStage = Convert.ToDouble(calRes.OutputValues["RefTemp1_PreStage"].SIValue);
            }
            if (calRes.OutputValues["RefTemp2_PreStage"] != null)
            {
                dblRefTemp2_PreStage = Convert.ToDouble(calRes.OutputValues["RefTemp2_PreStage"].SIValue);
            }

            // An empty fluid slot gives a density of 0.
            double dblDensity1_AfterStage = calRes.Fluids[0] != null ? Convert.ToDouble(calRes.Fluids[0].Fluid.Density(dblRefTemp1_AfterStage)) : 0;
            double dblDensity2_AfterStage = calRes.Fluids[1] != null ? Convert.ToDouble(calRes.Fluids[1].Fluid.Density(dblRefTemp2_AfterStage)) : 0;
            double dblDensity1_PreStage = calRes.Fluids[0] != null ? Convert.ToDouble(calRes.Fluids[0].Fluid.Density(dblRefTemp1_PreStage)) : 0;
            double dblDensity2_PreStage = calRes.Fluids[1] != null ? Convert.ToDouble(calRes.Fluids[1].Fluid.Density(dblRefTemp2_PreStage)) : 0;

            // The volume strings are re-read here. An empty ChannelVolume2 again falls back to
            // the first-side volume for the full weight.
            if ((drCBEInfo != null) && (drCBEInfo.Length > 0))
            {
                strChannelVolume = drCBEInfo[0]["ChannelVolume"].ToString();
                strChannelVolume2 = drCBEInfo[0]["ChannelVolume2"].ToString();
            }
            if (strChannelVolume2.Equals(""))
            {
                strChannelVolume2 = strChannelVolume;
            }

            // A missing channel value counts as 0 channels, as in the volume block above.
            int c1_AfterStage = valChannels1_AfterStage != null ? Convert.ToInt16(valChannels1_AfterStage.SIValue) : 0;
            int c2_AfterStage = valChannels2_AfterStage != null ? Convert.ToInt16(valChannels2_AfterStage.SIValue) : 0;
            double dblChannelVol1_AfterStage_temp = 0;
            double dblChannelVol2_AfterStage_temp = 0;
            if (!strChannelVolume.Equals(""))
            {
                // The channel volume is scaled by 0.001 before it is multiplied by channels and
                // passes, which the dm³ volume nodes above do not do.
                dblChannelVol1_AfterStage_temp = Convert.ToDouble(strChannelVolume) * 0.001;
            }
            if (!strChannelVolume2.Equals(""))
            {
                dblChannelVol2_AfterStage_temp = Convert.ToDouble(strChannelVolume2) * 0.001;
            }

            // Each side's fluid volume is channels × passes × scaled channel volume. For example,
            // 20 channels, 2 passes and "0.05" give 0.002, and at density 1000 that side adds 2.
            // The empty weight and the fluid mass are rounded separately, and their sum is not
            // rounded again. With the 2.4 kg example this writes 4.4.
            double dblHeat1_AfterStage = c1_AfterStage * no_of_passes * dblChannelVol1_AfterStage_temp;
            double dblHeat2_AfterStage = c2_AfterStage * no_of_passes * dblChannelVol2_AfterStage_temp;
            temp = AddXMLNode("WeightFull_AfterStage", Convert.ToString(Math.Round((dblWeight_Start + (dblWeight_Plate * iPlates_AfterStage)), 2) + Math.Round((dblDensity1_AfterStage * dblHeat1_AfterStage) + (dblDensity2_AfterStage * dblHeat2_AfterStage), 2)), newCBE, xmlDoc);
            AddXMLAttribute(temp, "Unit", "kg", newCBE);

            int c1_PreStage = valChannels1_PreStage != null ? Convert.ToInt16(valChannels1_PreStage.SIValue) : 0;
            int c2_PreStage = valChannels2_PreStage != null ? Convert.ToInt16(valChannels2_PreStage.SIValue) : 0;
            double dblChannelVol1_PreStage_temp = 0;
            double dblChannelVol2_PreStage_temp = 0;
            if (!strChannelVolume.Equals(""))
            {
                dblChannelVol1_PreStage_temp = Convert.ToDouble(strChannelVolume) * 0.001;
            }
            if (!strChannelVolume2.Equals(""))
            {
                dblChannelVol2_PreStage_temp = Convert.ToDouble(strChannelVolume2) * 0.001;
            }
            // The pre-stage full weight uses the same pass count as the after stage, because
            // no_of_passes comes from the single Passes output.
            double dblHeat1_PreStage = c1_PreStage * no_of_passes * dblChannelVol1_PreStage_temp;
            double dblHeat2_PreStage = c2_PreStage * no_of_passes * dblChannelVol2_PreStage_temp;

            // This node name is spelled WeightFull_Prestage with a lowercase s, unlike the other
            // pre-stage nodes. Readers of the XML must match it exactly.
            temp = AddXMLNode("WeightFull_Prestage", Convert.ToString(Math.Round((dblWeight_Start + (dblWeight_Plate * iPlates_PreStage)), 2) + Math.Round((dblDensity1_PreStage * dblHeat1_PreStage) + (dblDensity2_PreStage * dblHeat2_PreStage), 2)), newCBE, xmlDoc);
            AddXMLAttribute(temp, "Unit", "kg", newCBE);

            // GWP100
            AddXMLNode("GWP100", SystemData.Products[iProductIndex.ToString()].GWP100Value.ToString(), newCBE, xmlDoc);

            // newCBE is attached only after every node is built. If any earlier step throws, the
            // product node receives no CBE element.
            xmlProduct.AppendChild(newCBE);
        }
    }
}
