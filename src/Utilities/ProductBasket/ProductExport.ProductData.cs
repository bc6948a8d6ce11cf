/*
 * Builds one product's XML element for the product basket export from a calculation result and
 * from the product stored in SystemData.Products under the key iIndex.ToString().
 * CreateProductData first gathers lookups from the product's selection dataset (base article rows,
 * CBEMeas rows, material rows) and a few output values. It then creates xmlProduct from xmlProdDoc
 * and fills it with General, InputData, CalculatedData, DimensionalData and MiscData sections,
 * plus ArtAccMapping when a CBEMeas row matches. The four ref parameters are overwritten, so the
 * caller gets back what was looked up. xmlProduct is state held outside the method, and the method
 * never appends it to the document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Data;
using SELDALIX.SSP.UserControls.ProductSelector;
using static SELDALIX.SSP.UserControls.Calculation_Basket;
using SELDALIX.SSP.Utilities.HelpFunctions;
using static SELDALIX.SSP.UserControls.ConnImpact.Utils;


namespace SELDALIX.SSP.Utilities.ProductBasket
{
	public partial class ProductExport
	{
		#region Instance fields
		#endregion

	/// <summary>
		/// is used for calculationresults for each product
		/// </summary>      
		private void CreateProductData(object sender, QuoteExtraData quoteExtraData, ref  DataTable tblXPCmaterial, ref  DataTable tblProdTable, ref  DataTable tblCBEDataTable, ref  DataRow[] drProd, int iIndex, CalculationResult calres)
		{
            try
            {
                // Everything below runs inside one catch that passes every exception on, so any
                // failure (missing table, short XPC string, null output value) stops the export and
                // reaches the system export, which keeps the basket without the system and says so.
                Dictionary<string, PortConfiguration[]> dicPortConfigInfo = PortFlowInfoConfiguration.dicPortConfigInfoForPS;                
                Dictionary<string, string> dicPortConfigInfoWithSide = new Dictionary<string, string>();
                
                // The result maps each connection key to a "flow/side" string, which the
                // Connection elements in MiscData later split on '/'.
                dicPortConfigInfoWithSide = GetCalcPortInfoWithSide(SystemData.Products[iIndex.ToString()].ProdSelCalcResult, dicPortConfigInfo, null);

                // tblProdTable and drProd are ref parameters, so whatever the caller passed in is
                // replaced and the caller receives this table and its matching rows.
                tblProdTable = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["BaseArticleNumbers_c"];
                drProd = tblProdTable.Select("BaseArtNo='" + SystemData.Products[iIndex.ToString()].ExBasicArtNo + "'");

                tblCBEDataTable = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["CBEMeas"];
                string XPC = "";
                DataRow[] drCBEData = null;

                if (drProd.Length > 0)
                {
                    // The XPC is taken from the second column (index 1) of the first matching base
                    // article row. With no match, XPC stays empty and drCBEData stays null, which
                    // skips the channel volume read below.
                    XPC = drProd[0].ItemArray.GetValue(1).ToString();
                    drCBEData = tblCBEDataTable.Select("XPC='" + XPC + "'");
                }
                // drXPC found here by the selected material is only a first choice; when the
                // product has an XPC, the MiscData section looks it up again.
                tblXPCmaterial = SystemData.Products[iIndex.ToString()].ProdSelDataSet.Tables["XPCmaterial"];
                string selMaterial = SystemData.Products[iIndex.ToString()].SelMaterial;
                DataRow[] drXPC = tblXPCmaterial.Select("Material='" + selMaterial + "'");

                SSPValue ch1 = calres.OutputValues["Channels1"];
                SSPValue ch2 = calres.OutputValues["Channels2"];

                string chVol1 = "";
                string chVol2 = "";

                // The first CBEMeas row for the XPC supplies both channel volumes.
                if (drCBEData != null && drCBEData.Length > 0)
                {
                    chVol1 = drCBEData[0]["ChannelVolume"].ToString();
                    chVol2 = drCBEData[0]["ChannelVolume2"].ToString();
                }

                
                // When "Channels1" gives no value, "Channels11" is used instead, and the same
                // holds for channel 2. If both are missing, ch1 or ch2 stays null and the
                // conversion further down throws.
                if (ch1 == null)
                {
                    ch1 = calres.OutputValues["Channels11"];
                }
                if (ch2 == null)
                {
                    ch2 = calres.OutputValues["Channels21"];
                }
                // An empty second volume copies the first, so a one-volume row yields the same
                // value for both channels.
                if(chVol2.Equals(""))
                {
                    chVol2 = chVol1;
                }

                double RefTemp1 = 0;
                double RefTemp2 = 0;

                if (calres.OutputValues["RefTemp1"] != null)
                    RefTemp1 = Convert.ToDouble(calres.OutputValues["RefTemp1"].SIValue);

                if (calres.OutputValues["RefTemp2"] != null)
                    RefTemp2 = Convert.ToDouble(calres.OutputValues["RefTemp2"].SIValue);

                // Each density is evaluated at its own fluid's reference temperature, so
                // calres.Fluids must hold at least two entries.
                double Density1 = Convert.ToDouble(calres.Fluids[0].Fluid.Density(RefTemp1));
                double Density2 = Convert.ToDouble(calres.Fluids[1].Fluid.Density(RefTemp2));

                // Convert.ToInt16 rounds half to even, so an SIValue of 24.5 gives 24 and 25.5
                // gives 26. A value above 32767 throws an OverflowException.
                int noCH1 = Convert.ToInt16(ch1.SIValue);
                int noCH2 = Convert.ToInt16(ch2.SIValue);

                //Create the product
                xmlProduct = xmlProdDoc.CreateElement("Product");

                // HEDisplayName, the default measuring system and the calculation method are
                // attributes on the product element itself.
                xmlProduct.SetAttribute("BPHE", SystemData.Products[iIndex.ToString()].HEDisplayName);
                xmlProduct.SetAttribute("MeasuringSystem", SettingsTools.DefaultMeasuringSystem.ToString());
                xmlProduct.SetAttribute("CalculationMethod", calres.CalculationMethod); 

                string originalXpc = SystemData.Products[iIndex.ToString()].ExXPC;

                // Exports started from MainForm build a form of the XPC with field 3 emptied and
                // only fields 0-2 and 4-5 kept, e.g. "a*b*c*d*e*f" gives "a*b*c**e*f*", but keep
                // the stored XPC and write it as it is, as the single-product export does: the
                // material and CBEMeas lookups below and the system's CBE entries read it. This
                // needs at least six '*'-separated fields.
                if (sender is MainForm) 
                {
                    // From MainForm with no stored XPC, the XPC attribute is not written at all,
                    // while the other branch always sets it.
                    if (SystemData.Products[iIndex.ToString()].ExXPC != null)
                    {
                        string[] arrXpc = SystemData.Products[iIndex.ToString()].ExXPC.Split('*');
                        string modifiedXpc = string.Format("{0}*{1}*{2}**{3}*{4}*", arrXpc[0], arrXpc[1], arrXpc[2], arrXpc[4], arrXpc[5]);
                        xmlProduct.SetAttribute("XPC", SystemData.Products[iIndex.ToString()].ExXPC);
                    }
                }
                else
                {
                    xmlProduct.SetAttribute("XPC", SystemData.Products[iIndex.ToString()].ExXPC);
                }
                
                // Every product written here is labelled "Single Phase" and gets a Count of "1",
                // whatever its calculation.
                xmlProduct.SetAttribute("DisplayName", "Single Phase");
                xmlProduct.SetAttribute("PortSwitch", calres.PortSwitched.ToString());
                xmlProduct.SetAttribute("CalculationType", calres.CalculationType.Text);
                xmlProduct.SetAttribute("WarningText", calres.WarningText);

                #region General Data
                xmlProduct.SetAttribute("Count", "1");

                // AddPBXMLElement is used throughout with (name, text, parent) and returns the new
                // child, which the code then decorates with attributes.
                XmlElement xmlGeneral = AddPBXMLElement("General", "",xmlProduct);

                //HeatExchanger Data
                XmlElement xmlHeatExchanger = AddPBXMLElement("HeatExchanger", "", xmlGeneral);
                xmlHeatExchanger.SetAttribute("Alias", calres.HeatExchanger.Alias);
                // Channel names come from indexes 0 and 2, so the heat exchanger must expose at
                // least three channels. The second attribute is spelled "Channelname2", and
                // readers must match that exact case.
                xmlHeatExchanger.SetAttribute("ChannelName1", calres.HeatExchanger.Channels[0].ChannelName);
                xmlHeatExchanger.SetAttribute("Channelname2", calres.HeatExchanger.Channels[2].ChannelName);
                // A missing height or width is written as an empty attribute rather than omitted.
                xmlHeatExchanger.SetAttribute("Height", ((HeatExchangerData)calres.UserData).Height.HasValue ? ((HeatExchangerData)calres.UserData).Height.ToString() : string.Empty);
                xmlHeatExchanger.SetAttribute("Width", ((HeatExchangerData)calres.UserData).Width.HasValue ? ((HeatExchangerData)calres.UserData).Width.ToString() : string.Empty);
                if (((HeatExchangerData)calres.UserData).CBESketch != null)
                {
                    // The sketch attribute carries the Tag of the CBE sketch, or empty when either
                    // the sketch or its Tag is null.
                    xmlHeatExchanger.SetAttribute("Sketch", ((HeatExchangerData)calres.UserData).CBESketch.Tag != null ? ((HeatExchangerData)calres.UserData).CBESketch.Tag.ToString() : string.Empty);
                }
                else
                {
                    xmlHeatExchanger.SetAttribute("Sketch", string.Empty);
                }
                // The third argument is true only when Information2 is exactly "CrossFlow". That
                // comparison is case-sensitive and needs Information2 to be non-null.
                xmlHeatExchanger.SetAttribute("CrossFlow", Convert.ToString(CrossConnected.GetCrossFlowStatus(calres.HeatExchanger.Alias,
                                                                             calres.HeatExchanger.ModelID, calres.HeatExchanger.CBE.Information2.Equals("CrossFlow"))));
                
                xmlHeatExchanger.SetAttribute("MaxPlates", calres.HeatExchanger.MaxPlates.ToString());                                
  
                XmlElement xmlFluids = AddPBXMLElement("Fluids", "", xmlGeneral);
                xmlFluids.SetAttribute("NumberOfFluids", calres.Fluids.Count.ToString());
                // Fluids
                foreach (FluidInput fi in calres.Fluids)
                {
                    // Each fluid becomes a Fluid element whose text is the fluid's name, under a
                    // Fluids element that records the count.
                    XmlElement xmlFluid = AddPBXMLElement("Fluid", fi.Name, xmlFluids);
                    xmlFluid.SetAttribute("Category", fi.Fluid.Category.ToString());
                    xmlFluid.SetAttribute("Concentration", fi.Fluid.Concentration.ToString());
                    xmlFluid.SetAttribute("InputType", fi.InputType.ToString());
                    xmlFluid.SetAttribute("IsGas", fi.Fluid.IsGAS.ToString());
                    xmlFluid.SetAttribute("Pressure", fi.Fluid.Pressure.ToString());
                    xmlFluid.SetAttribute("FluidID", fi.Fluid.FluidID.ToString());
                    xmlFluid.SetAttribute("HelpName", fi.Fluid.HelpName);
                }
                
                #endregion

                #region Input Data
                XmlElement xmlInput = AddPBXMLElement("InputData", "", xmlProduct);
                foreach (SSPValue sspI in SystemData.Products[iIndex.ToString()].CalculationInputs)
                {

                    // Each calculation input becomes a child named after the input, with its
                    // formatted value as text.
                    XmlElement xmlInputValue = AddPBXMLElement(sspI.Name, sspI.FormattedValue, xmlInput);
                    if (sspI.Unit != null)
                    {
                        if (sspI.Unit.UnitGroup.SIUnit != null)
                        {
                            xmlInputValue.SetAttribute("SIUnit", sspI.Unit.UnitGroup.SIUnit.Name);
                        }
                        else
                        {
                            xmlInputValue.SetAttribute("SIUnit", string.Empty);
                        }
                        xmlInputValue.SetAttribute("SIValue", sspI.SIValue.HasValue ? sspI.SIValue.Value.ToString() : string.Empty);
                        xmlInputValue.SetAttribute("Unit", sspI.Unit.Name);
                    }
                    else
                    {
                        // For a value with no unit, the formatted text is also written as SIValue,
                        // so SIValue may hold a display string rather than a number.
                        xmlInputValue.SetAttribute("SIUnit", "");

                        if (sspI.FormattedValue != null)
                        {
                            xmlInputValue.SetAttribute("SIValue", sspI.FormattedValue.ToString());
                        }
                        else
                        {
                            xmlInputValue.SetAttribute("SIValue", "");
                        }

                        xmlInputValue.SetAttribute("Unit", "");
                    }
                }
                // A model without an automatic-performance setting (an Air Dryer's) writes it empty.
                xmlProduct.SetAttribute("AutoPerformance", calres.HeatExchanger.AutoPerformance.ToString());
                #endregion

                #region Calculation Results
                XmlElement xmlCalculatedData;
                // A failure while writing outputs is passed on like any other.
                try
                {
                    xmlCalculatedData = AddPBXMLElement("CalculatedData", "", xmlProduct);

                    foreach (SSPValue sspV in calres.OutputValues)
                    {
                        // Output elements are named after each output value, in the order
                        // calres.OutputValues yields them.
                        XmlNode newNode = AddPBXMLElement(sspV.Name, sspV.FormattedValue, xmlCalculatedData);
                        if (sspV.Unit != null)
                        {
                            ((XmlElement)newNode).SetAttribute("Unit", sspV.Unit.Name);
                            ((XmlElement)newNode).SetAttribute("SIUnit", sspV.Unit.UnitGroup.SIUnit.Name);
                        }
                        else
                        {
                            ((XmlElement)newNode).SetAttribute("Unit", "");
                            ((XmlElement)newNode).SetAttribute("SIUnit", "");
                        }
                        // A missing SIValue still ends up as an empty attribute, because ToString
                        // on an empty nullable returns an empty string.
                        if (sspV.SIValue.ToString() != null)
                        {
                            ((XmlElement)newNode).SetAttribute("SIValue", sspV.SIValue.ToString());
                        }
                        else
                        {
                            ((XmlElement)newNode).SetAttribute("SIValue", "");
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                // FlowType is added after all outputs, so it is the last child of CalculatedData.
                if (calres.CounterCurrent)
                {
                    AddPBXMLElement("FlowType", "Counter-Current", xmlCalculatedData);
                }
                else
                {
                    AddPBXMLElement("FlowType", "Co-Current", xmlCalculatedData);
                }
                #endregion

                #region Dimensional Data
                XmlElement xmlDimensionalData;
                xmlDimensionalData = AddPBXMLElement("DimensionalData", "",xmlProduct);

                // Each entry from quoteExtraData must have at least seven strings (indexes 0 to
                // 6). Index 0, cleaned by RemoveIllegalChars, becomes the element name.
                List<string[]> outputList = quoteExtraData.GetList;
                foreach (string[] str in outputList)
                {
                    // The element text is str[2] and str[5] joined by a space, so "120" with an
                    // empty str[5] gives "120 " with a trailing space.
                    XmlNode addedNode = AddPBXMLElement(RemoveIllegalChars(str[0]), str[2] + " " + str[5], xmlDimensionalData);
                    ((XmlElement)addedNode).SetAttribute("Unit", str[4]);
                    ((XmlElement)addedNode).SetAttribute("Text", str[1]);
                    ((XmlElement)addedNode).SetAttribute("ValueGroup", str[6]);
                }

                #endregion

                #region MiscData
                XmlElement xmlMiscData;
                xmlMiscData = AddPBXMLElement("MiscData", "",xmlProduct);
                // A null warehouse is written as "Unspecified", so the Warehouse element is always
                // present.
                if (SystemData.Products[iIndex.ToString()].SelWarehouse != null)
                {
                    AddPBXMLElement("Warehouse", SystemData.Products[iIndex.ToString()].SelWarehouse, xmlMiscData);
                }
                else
                {
                    AddPBXMLElement("Warehouse", "Unspecified", xmlMiscData);
                }

                // When an XPC is set, its fourth field replaces the selected material for the
                // material lookup.
                if (originalXpc != null)
                {
                    // The fourth field (index 3) needs at least four '*'-separated parts. For
                    // example, "a*b*c*d*e*f" looks up Material='d'.
                    string[] arrXpc = originalXpc.Split('*');
                    drXPC = tblXPCmaterial.Select("Material='" + arrXpc[3] + "'");
                }

                if (drXPC != null && drXPC.Length != 0)
                {
                    // Material holds the "Plate" column of the first matching row. When no row
                    // matches, no Material element is written.
                    AddPBXMLElement("Material", drXPC[0]["Plate"].ToString(), xmlMiscData);
                }

                // This note text is added again at the end of the method, so MiscData carries two
                // Note elements with the same text.
                string xpcNote = string.Format("{0}\r\n{1}\r\n{2}", "*Excluding pressure drop in connections.",
                                                  "*Dimensions depends on the selected product.", "*Weight depends on the selected product.");
                AddPBXMLElement("Note", xpcNote, xmlMiscData);

                // Max. Operating Pressure s. 50
                drCBEData = tblCBEDataTable.Select("XPC='" + SystemData.Products[iIndex.ToString()].ExXPC + "'");

                if (drCBEData.Length != 0)
                {
                    // CreateStringToShow receives six strings, two alternatives for each of three
                    // channels, in the order CH1, CH2, CH3.
                    XmlElement maxOpPress = AddPBXMLElement("MaxOpPressure", CreateStringToShow(new string[] { drCBEData[0]["CH1PressAlt1"].ToString(), drCBEData[0]["CH1PressAlt2"].ToString(), drCBEData[0]["CH2PressAlt1"].ToString(), drCBEData[0]["CH2PressAlt2"].ToString(), drCBEData[0]["CH3PressAlt1"].ToString(), drCBEData[0]["CH3PressAlt2"].ToString() }), xmlMiscData);
                    maxOpPress.SetAttribute("Unit", "bar");

                    // Test pressure has one value per channel, so empty strings fill the
                    // second-alternative slots to keep the six-slot layout.
                    XmlElement testPress = AddPBXMLElement("TestPressure", CreateStringToShow(new string[] { drCBEData[0]["TestPressure1"].ToString(), "", drCBEData[0]["TestPressure2"].ToString(), "", drCBEData[0]["TestPressure3"].ToString(), "" }), xmlMiscData);
                    testPress.SetAttribute("Unit", "bar");

                    XmlElement maxWorkTemp = AddPBXMLElement("MaxWorkTemp", CreateStringToShow(new string[] { drCBEData[0]["CH1TempAlt1"].ToString(), drCBEData[0]["CH1TempAlt2"].ToString(), drCBEData[0]["CH2TempAlt1"].ToString(), drCBEData[0]["CH2TempAlt2"].ToString(), drCBEData[0]["CH3TempAlt1"].ToString(), drCBEData[0]["CH3TempAlt2"].ToString() }), xmlMiscData);
                    maxWorkTemp.SetAttribute("Unit", "ºC");

                    AddPBXMLElement("CrossFlow", drCBEData[0]["CrossFlow"].ToString(), xmlMiscData);

                    // These elements repeat values computed near the top. Channels1 and Channels2
                    // hold the rounded integers, while Channels11 and Channels21 hold the
                    // formatted text of whichever output was found.
                    AddPBXMLElement("RefTemp1", RefTemp1.ToString(), xmlMiscData);
                    AddPBXMLElement("RefTemp2", RefTemp2.ToString(), xmlMiscData);
                    AddPBXMLElement("Channels1", noCH1.ToString(), xmlMiscData);
                    AddPBXMLElement("Channels2", noCH2.ToString(), xmlMiscData);
                    AddPBXMLElement("Channels11", ch1.FormattedValue, xmlMiscData);
                    AddPBXMLElement("Channels21", ch2.FormattedValue, xmlMiscData);
                    AddPBXMLElement("Density1", Density1.ToString(), xmlMiscData);
                    AddPBXMLElement("Density2", Density2.ToString(), xmlMiscData);
                   
                    if (dicPortConfigInfoWithSide != null)
                    {
                        foreach (string key in dicPortConfigInfoWithSide.Keys)
                        {
                            // Every key produces an element named "Connection", with the key as
                            // text. A value without a '/' makes Split(...)[1] throw.
                            XmlElement xmlPortconfig = AddPBXMLElement(string.Format("Connection"), key, xmlMiscData);
                            xmlPortconfig.SetAttribute("Side", dicPortConfigInfoWithSide[key].Split('/')[1].ToString());
                            xmlPortconfig.SetAttribute("Flow", dicPortConfigInfoWithSide[key].Split('/')[0].ToString());
                        }
                    }

                    StringBuilder sb = new StringBuilder();

                    // Warnings come from ProductData.ProdSelCalcResult, not from calres or the
                    // indexed product. Each message is followed by "\r\n", so with no warnings the
                    // element is empty.
                    for (int i = 0; i < ProductData.ProdSelCalcResult.Warnings.Count; i++)
                    {
                        sb.Append(ProductData.ProdSelCalcResult.Warnings[i].WarningMessage + "\r\n");
                    }

                    AddPBXMLElement("Warning", sb.ToString(), xmlMiscData);


                    // ArtAccMapping is a child of the product element, not of MiscData, and it
                    // exists only when a CBEMeas row matched.
                    XmlElement xmlAddArtAccMap = AddPBXMLElement("ArtAccMapping", "", xmlProduct);

                    DataTable dataTable = SystemData.Products[iIndex.ToString()].ExAccessories;
                    string strNewNode = string.Empty;
                    // Exactly ten slots, AddAccessoriesNo1 to AddAccessoriesNo10, are always
                    // written. For example, with three accessory rows, slots 1 to 3 hold
                    // "artNo/drawing/side" and slots 4 to 10 hold "null", and rows beyond the
                    // tenth are ignored.
                    for (int i = 1; i < 11; i++)
                    {
                        string defaultValue = string.Empty;

                        if (dataTable != null)
                        {
                            if (i > dataTable.Rows.Count)
                            {
                                // An empty slot keeps defaultValue empty, so its Default attribute
                                // is an empty string.
                                strNewNode = "null";
                            }
                            else
                            {
                                string artNo = dataTable.Rows[i - 1]["ArtNo"].ToString().Trim();
                                string drawingNo = dataTable.Rows[i - 1]["Drawing"].ToString().Trim();
                                string accSide = dataTable.Rows[i - 1]["Side"].ToString().Trim();
                                strNewNode = string.Format("{0}/{1}/{2}", artNo, drawingNo, accSide);
                                defaultValue = dataTable.Rows[i - 1]["DefaultSelected"].ToString();
                            }
                        }
                        else
                        {
                            strNewNode = "null";
                        }

                        // Accessory nodes go through AddXMLNode with xmlProdDoc passed explicitly,
                        // unlike the other elements.
                        XmlElement xmlAcc = AddXMLNode("AddAccessoriesNo" + i, strNewNode, xmlAddArtAccMap, xmlProdDoc);
                        xmlAcc.SetAttribute("Default", defaultValue);
                    }
                }

                string strArtDenomination = string.Empty;

                string strPlateNo = string.Empty;

                // A null plate count gives an empty strPlateNo, because ToString on an empty
                // nullable returns an empty string.
                double? pn = SystemData.Products[iIndex.ToString()].ProdSelCalcResult.OutputValues["Plates"].Value;

                strPlateNo = pn.ToString();

                // The product code is the type immediately followed by the size, for example "X"
                // and "10" give "X10".
                string Product = string.Format("{0}{1}", SystemData.Products[iIndex.ToString()].SelType, SystemData.Products[iIndex.ToString()].SelSize);

                string DerivativeString = SystemData.Products[iIndex.ToString()].SelSubType;


                string PlateNo = strPlateNo;


                string Passes = SystemData.Products[iIndex.ToString()].Passes;


                string Material = SystemData.Products[iIndex.ToString()].SelMaterial;


                string Pressure = SystemData.Products[iIndex.ToString()].SelPressure;


                string Denom = SystemData.Products[iIndex.ToString()].ExDenom;

                // For example, with Product "X10", subtype "H", 20 plates, passes "1", material
                // "M" and pressure "P", this gives "X10Hx20/1-M-P", followed by " D" when Denom is
                // "D".
                if (Denom != null)
                {
                    strArtDenomination = string.Format("{0}{1}x{2}/{3}-{4}-{5} {6}", Product, DerivativeString, PlateNo, Passes, Material, Pressure, Denom);
                }
                else if (!Material.Equals(string.Empty) && !Pressure.Equals(string.Empty))
                {
                    strArtDenomination = string.Format("{0}{1}x{2}/{3}-{4}-{5}", Product, DerivativeString, PlateNo, Passes, Material, Pressure);
                }
                else
                {
                    strArtDenomination = string.Format("{0}{1}x{2}/{3}", Product, DerivativeString, PlateNo, Passes);
                }

                // The article denomination is written even when no CBEMeas row matched.
                AddPBXMLElement("Art_Denomination", strArtDenomination, xmlMiscData);
                string pressureNote = string.Format("{0}\r\n{1}\r\n{2}", "*Excluding pressure drop in connections.",
                    "*Dimensions depends on the selected product.", "*Weight depends on the selected product.");
                AddPBXMLElement("Note", pressureNote, xmlMiscData);
                #endregion
            }
            catch(Exception)
            {
                // Rethrowing keeps the original stack trace, so the caller sees where the export
                // failed.
                throw;
            }
		}
    }
}
