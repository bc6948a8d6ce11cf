/*
 * Rebuilds a calculation result from an entry in the product basket XML file and also holds
 * several main-form menu, toolbar and timer handlers. GetCalcResultFromProductBasket reads the
 * entry chosen in Calculation_Basket.ProductData through GetProduct. It creates an engine
 * calculation object by type name, fills its fluids through CreateFluid and resolves a heat
 * exchanger through CreateHeatExchanger. It then copies the stored output values and the XPC code
 * parts into a CalculationResult that is also kept in MainForm.calcResult. UpdateUserQuickStartApp
 * replaces one QuickstartApp entry in a settings XML file with one built from the current
 * application input. The remaining handlers forward UI events to other MainForm members.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;

using SELDALIX.SSP;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.ProductBasket;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Forms;
using System.Xml.XPath;


namespace SELDALIX.SSP
{
    internal partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds a result only when the stored unit type is BPHEType.Single. For any other unit
        /// type calcResult stays null, so both the return value and MainForm.calcResult become
        /// null. Any exception inside the try also returns null, but in that case the static field
        /// keeps its earlier value.
        /// </summary>
        internal static CalculationResult GetCalcResultFromProductBasket()
        {
            CalculationResult calcResult = null;
            try
            {

                System.Xml.XmlNode xmlProduct = null;
                // The stored index must fit in a 16-bit integer, or Convert.ToInt16 throws and the
                // method returns null. GetProduct runs before the unit-type check, so the basket
                // file is read and rewritten even when no result is built.
                xmlProduct = GetProduct(Convert.ToInt16(UserControls.Calculation_Basket.ProductData.ProductIndex), UserControls.Calculation_Basket.ProductData.HEDisplayName);

                // GetOutputValues returns null for a missing path. A missing CalculatedData node
                // then fails in the foreach below, and the method returns null.
                XmlNode xmlOutputValues = GetOutputValues("CalculatedData", xmlProduct);
                XmlNode xmlProductMiscData = GetOutputValues("MiscData", xmlProduct);

                //Acquires the fluid details, HEX details and BPHE name
                XmlNode xmlFluids = GetOutputValues("General/HeatExchanger", xmlProduct);
                // The node read from General/Fluids is the one later passed to CreateFluid. The
                // node from General/HeatExchanger only supplies the Alias attribute for the heat
                // exchanger lookup.
                XmlNode xmlHeatExchangerDetails = GetOutputValues("General/Fluids", xmlProduct);
                // Type.GetType returns null for a name the SSP.Engine assembly does not define.
                // Activator.CreateInstance then throws, and the catch turns that into a null
                // result.
                string strAssemlyFunction = String.Format("SELDALIX.SSP.{0}", UserControls.Calculation_Basket.ProductData.CalculationMethod);

                //Created the appropriate calculation object depending on the BPHE unit type
                //Creates calculation result object, adds heat exchanger , Output values
                if (UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.Single)
                {
                    ICalculation calc = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(strAssemlyFunction));
                    // Must run before the fluid inputs are read below, because CreateFluid sets up
                    // calc.FluidInputs in the order of the XML child nodes.
                    CreateFluid(xmlHeatExchangerDetails, calc);
                    calcResult = new CalculationResult();
                    // Only the first two fluid inputs of the engine object are added to the
                    // result.
                    calcResult.Fluids.Add(calc.FluidInputs[0]);
                    calcResult.Fluids.Add(calc.FluidInputs[1]);
                    calcResult.CalculationMethod = UserControls.Calculation_Basket.ProductData.CalculationMethod;
                    calcResult.CalculationType = calc.CalculationTypes[UserControls.Calculation_Basket.ProductData.CalculationType];
                    // GetCalResultValueFromProductBasket returns an empty string for a missing
                    // node, and Convert.ToBoolean throws on an empty string. A basket entry
                    // without PortSwitched or CounterCurrent in MiscData therefore yields a null
                    // result.
                    calcResult.PortSwitched = Convert.ToBoolean(GetCalResultValueFromProductBasket("PortSwitched", xmlProductMiscData));
                    calcResult.CounterCurrent = Convert.ToBoolean(GetCalResultValueFromProductBasket("CounterCurrent", xmlProductMiscData));
                    // A HeatExchanger node without an Alias attribute throws here, and the method
                    // returns null.
                    HeatExchanger he = CreateHeatExchanger(xmlProductMiscData, calc,xmlFluids.Attributes["Alias"].Value);
                    if (he != null)
                    {
                        calcResult.HeatExchanger = he;
                    }
                    // Output values are matched by position: the i-th child of CalculatedData
                    // fills the i-th entry of calc.EmptyResult. With 5 XML children and 3 template
                    // entries, indices 0 to 2 are added and the loop breaks at index 3.
                    int OutputValueIndex = 0;
                    foreach (XmlNode outputValue in xmlOutputValues)
                    {
                        if (calc.EmptyResult.Count <= OutputValueIndex)
                        {
                            break;
                        }
                        calcResult.OutputValues.Add(calc.EmptyResult[OutputValueIndex]);
                        // Empty text keeps the template value. Any other text is parsed with the
                        // current culture, and a non-numeric string throws and makes the whole
                        // result null.
                        if (outputValue.InnerText != string.Empty)
                        {
                            // The same stored number is written to both SIValue and Value.
                            calcResult.OutputValues[OutputValueIndex].SIValue = Convert.ToDouble(outputValue.InnerText);
                            calcResult.OutputValues[OutputValueIndex].Value = Convert.ToDouble(outputValue.InnerText);
                        }
                        OutputValueIndex++;
                    }

                    //Add XpcClass,.......to heatexchanger ,if loaded from basket                   
                    if (he != null && calcResult!=null)
                    {
                        // The XPC attribute is split on '*' and must yield at least seven parts.
                        // With fewer parts, the index access throws and the method returns null.
                        string bPHEXPC = xmlProduct.Attributes["XPC"].Value;
                        string[] xpcNos = bPHEXPC.Split('*');
                        if (xpcNos != null)
                        {
                            calcResult.HeatExchanger.XpcClass = xpcNos[0];
                            calcResult.HeatExchanger.XpcType = xpcNos[1];
                            calcResult.HeatExchanger.XpcSize = xpcNos[2];
                            calcResult.HeatExchanger.XpcMaterial = xpcNos[3];
                            calcResult.HeatExchanger.XpcSubtype = xpcNos[4];
                            calcResult.HeatExchanger.XpcExecution = xpcNos[5];
                            calcResult.HeatExchanger.XpcPressure = xpcNos[6];
                        }

                        // Builds the user data object from the XPC parts just set. Empty or null
                        // parts are not copied, but XpcExecution is copied as it is.
                        object userdatanew = null;
                        userdatanew = new HeatExchangerData();
                        if (calcResult.HeatExchanger.XpcClass != null && calcResult.HeatExchanger.XpcClass.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcClass = calcResult.HeatExchanger.XpcClass;
                        }
                        if (calcResult.HeatExchanger.XpcType != null && calcResult.HeatExchanger.XpcType.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcType = calcResult.HeatExchanger.XpcType;
                        }
                        if (calcResult.HeatExchanger.XpcSize != null && calcResult.HeatExchanger.XpcSize.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcSize = calcResult.HeatExchanger.XpcSize;
                        }
                        if (calcResult.HeatExchanger.XpcMaterial != null && calcResult.HeatExchanger.XpcMaterial.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcMaterial = calcResult.HeatExchanger.XpcMaterial;
                        }
                        if (calcResult.HeatExchanger.XpcSubtype != null && calcResult.HeatExchanger.XpcSubtype.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcSubtype = calcResult.HeatExchanger.XpcSubtype;
                        }
                        if (calcResult.HeatExchanger.XpcPressure != null && calcResult.HeatExchanger.XpcPressure.Length > 0)
                        {
                            ((HeatExchangerData)userdatanew).XpcPressure = calcResult.HeatExchanger.XpcPressure;
                        }
                        // The Passes output is converted from double? to int?, which truncates
                        // toward zero (2.9 becomes 2). A null SIValue stays null.
                        if (calcResult.OutputValues != null)
                        {
                            ((HeatExchangerData)userdatanew).Passes = ((Int32?)(double?)calcResult.OutputValues["Passes"].SIValue);
                        }
                        ((HeatExchangerData)userdatanew).XpcExecution = calcResult.HeatExchanger.XpcExecution;
                        ((HeatExchangerData)userdatanew).Warehouse = calcResult.UserData != null ? ((HeatExchangerData)calcResult.UserData).Warehouse : null;
                        ((HeatExchangerData)userdatanew).Factory = calcResult.UserData != null ? ((HeatExchangerData)calcResult.UserData).Factory : null;

                        ((HeatExchangerData)userdatanew).CalculationResult = calcResult;
                        // The HeatExchangerData and the result now reference each other:
                        // CalculationResult points back to calcResult and UserData points to the
                        // new object.
                        calcResult.UserData = userdatanew;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure above, such as a missing attribute, bad number text or an unknown
                // type name, ends here. The caller only sees null.
                return null;
            }
            // Publishes the rebuilt result in the static field so other MainForm code can use it
            // after a basket load.
            MainForm.calcResult = calcResult;
            return calcResult;
        }

        /// <summary>
        /// Walks the child nodes of xmlFluids in order, and the i-th child configures
        /// calc.FluidInputs[i]. Every child must carry Category and FluidID attributes. CONC passes
        /// Concentration as the fourth argument. LIQ and LIQ2 create a plain fluid. LIQVAP and VAP
        /// choose between a plain fluid and a gas fluid, where the third argument is Concentration
        /// scaled by 100000 (for example "2.5" becomes 250000). The choice depends on the input's
        /// InputType and, for LIQVAP, on IsGas.
        /// </summary>
        private static void CreateFluid(System.Xml.XmlNode xmlFluids, ICalculation calc)
        {
            int xmlFluidInputIndex = 0;
            foreach (System.Xml.XmlNode xmlFluidInput in xmlFluids)
            {
                string category = xmlFluidInput.Attributes["Category"].Value;
                switch (category)
                {
                    case "CONC":
                        calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value));
                        break;
                    case "LIQ":
                    case "LIQ2":
                        calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                        break;
                    case "LIQVAP":
                        // For LIQVAP with a VapourQuality input, the stored IsGas flag decides the
                        // form. For any other input type, only Twophase gets the gas form.
                        if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.VapourQuality)
                        {
                            if (Convert.ToBoolean(xmlFluidInput.Attributes["IsGas"].Value))
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                            }
                            else
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                            }
                        }
                        else
                        {
                            if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.Twophase)
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                            }
                            else
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                            }
                        }
                        break;
                    // VAP gets the gas form for both VapourQuality and Twophase inputs, and the
                    // plain form otherwise.
                    case "VAP":
                        if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.VapourQuality || calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.Twophase)
                        {
                            calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                        }
                        else
                        {
                            calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                        }
                        break;
                    default:
                        break;
                }
                // The index advances even for an unknown category, so later XML children stay
                // aligned with their fluid input positions.
                xmlFluidInputIndex++;
            }
        }

        /// <summary>
        /// Same category rules as the ICalculation overload, applied to the fluid inputs of an
        /// IApplication.
        /// </summary>
        private static void CreateFluid(System.Xml.XmlNode xmlFluids, IApplication calc)
        {
            int xmlFluidInputIndex = 0;
            foreach (System.Xml.XmlNode xmlFluidInput in xmlFluids)
            {
                string category = xmlFluidInput.Attributes["Category"].Value;
                switch (category)
                {
                    case "CONC":
                        calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value));
                        break;
                    case "LIQ":
                    case "LIQ2":
                        calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                        break;
                    case "LIQVAP":
                        if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.VapourQuality)
                        {
                            if (Convert.ToBoolean(xmlFluidInput.Attributes["IsGas"].Value))
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                            }
                            else
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                            }
                        }
                        else
                        {
                            if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.Twophase)
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                            }
                            else
                            {
                                calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                            }
                        }
                        break;
                    case "VAP":
                        if (calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.VapourQuality || calc.FluidInputs[xmlFluidInputIndex].InputType == FluidInputTypes.Twophase)
                        {
                            calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), true, Convert.ToDouble(xmlFluidInput.Attributes["Concentration"].Value) * 100000, 0);
                        }
                        else
                        {
                            calc.FluidInputs[xmlFluidInputIndex].CreateFluid(Convert.ToInt32(xmlFluidInput.Attributes["FluidID"].Value), false, 0, 0);
                        }
                        break;
                    default:
                        break;
                }
                xmlFluidInputIndex++;
            }
        }

        /// <summary>
        /// Looks up the heat exchanger by alias in the engine's valid list first and falls back to
        /// the list built by Utils.SetupValidHeatExchangerslists. It then overwrites the V-ring and
        /// the port diameters of channels 0 and 2 with values from MiscData. Returns null when
        /// neither list knows the alias.
        /// </summary>
        private static HeatExchanger CreateHeatExchanger(System.Xml.XmlNode xml, ICalculation calc, string strAlias)
        {
            HeatExchanger heatExchanger = new HeatExchanger();
            heatExchanger = calc.ValidHeatExchangers.GetHeatExchangerByAlias(strAlias);
            if (heatExchanger == null)
            {
                // This lookup runs outside the try, so an exception from it reaches the caller's
                // catch.
                heatExchanger = SELDALIX.SSP.Utilities.Utils.SetupValidHeatExchangerslists().GetHeatExchangerByAlias(strAlias);
            }
            try
            {
                if (heatExchanger != null)
                {
                    // The V-ring values are applied only when the heat exchanger has a V-ring.
                    // VRingID must fit in a 16-bit integer.
                    if (heatExchanger.CBE.VRing != null)
                    {
                        heatExchanger.CBE.VRing.VRingID = (int)(Convert.ToInt16(GetCalResultValueFromProductBasket("VRingID", xml)));
                        heatExchanger.CBE.VRing.DiameterIN = Convert.ToDouble(GetCalResultValueFromProductBasket("DiameterIN", xml));
                    }

                    heatExchanger.Channels[0].PortDiameterUp = Convert.ToDouble(GetCalResultValueFromProductBasket("Channel0PortDiameterUp", xml));
                    heatExchanger.Channels[2].PortDiameterUp = Convert.ToDouble(GetCalResultValueFromProductBasket("Channel2PortDiameterUp", xml));
                    heatExchanger.Channels[0].PortDiameterDown = Convert.ToDouble(GetCalResultValueFromProductBasket("Channel0PortDiameterDown", xml));
                    heatExchanger.Channels[2].PortDiameterDown = Convert.ToDouble(GetCalResultValueFromProductBasket("Channel2PortDiameterDown", xml));
                }
            }
            catch (Exception ex)
            {

            }
            return heatExchanger;
        }

        /// <summary>
        /// Takes ValidHeatExchangers from the "Radiator" or the "Two-Stage" component of a
        /// TwoStageApplication, depending on the stored unit type. The iapp argument must be a
        /// TwoStageApplication. The unit type must be Radiator or TwoStage, because otherwise
        /// hecollection is still null when the lookup runs.
        /// </summary>
        private static HeatExchanger CreateHeatExchanger(System.Xml.XmlNode xml, IApplication iapp, string strAlias)
        {
            HeatExchanger heatExchanger = new HeatExchanger();
            HeatExchangerCollection hecollection=null;

            if (UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.Radiator)
            {
                hecollection = ((ApplicationBPHEComponent)((TwoStageApplication)iapp).ApplicationComponents["Radiator"]).ValidHeatExchangers;
            }
            else if (UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
            {
                hecollection = ((ApplicationBPHEComponent)((TwoStageApplication)iapp).ApplicationComponents["Two-Stage"]).ValidHeatExchangers;
            }
            heatExchanger = hecollection.GetHeatExchangerByAlias(strAlias);
            return heatExchanger;
        }

        /// <summary>
        /// Finds the basket file and creates it, or rebuilds it when empty, with a PRODUCTBASKET
        /// root at Version 1.0. It then selects the entry with the given index according to the
        /// stored unit type and writes the document back to the file. BPHEname is used only for
        /// unit types other than Single and TwoStage.
        /// </summary>
        internal static System.Xml.XmlNode GetProduct(int ProductIndex, string BPHEname)
        {
            System.Xml.XmlTextWriter xwriter = null;
            System.Xml.XmlDocument xmlDoc = null;
            string dirXmlPath = string.Empty;
            string fullfilePath = string.Empty;
            string XmlFileName = Properties.Settings.Default.ProductBasketFileName;
            // The existence check is evaluated before the empty-setting test below, and both lead
            // to the same fallback.
            bool isDirExists = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);

            // An empty SDFDataPath setting, or one that points to a folder that does not exist,
            // falls back to SELDALIX\SSP\Products under the user's Personal folder.
            if (Properties.Settings.Default.SDFDataPath.Equals("") || !isDirExists)
            {
                // The fallback folder must already exist, or File.Create below throws
                // DirectoryNotFoundException.
                dirXmlPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Products";

            }
            else
            {
                dirXmlPath = Properties.Settings.Default.SDFDataPath;
            }
            
            fullfilePath = dirXmlPath + "\\" + XmlFileName;
            if (!File.Exists(fullfilePath))
            {
                // Create XML Text writer
                xwriter = new System.Xml.XmlTextWriter(System.IO.File.Create(fullfilePath), null);

                //Create XML Document
                xmlDoc = new System.Xml.XmlDocument();

                System.Xml.XmlNode rootNode;
                //Adds <?xml version="1.0" encoding="UTF-8"?>
                rootNode = xmlDoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                xmlDoc.AppendChild(rootNode);

                System.Xml.XmlElement rootElement = xmlDoc.CreateElement("PRODUCTBASKET");
                rootElement.SetAttribute("Version", "1.0");
                xmlDoc.AppendChild(rootElement);

                // Closing the writer leaves the new file empty. The document built in memory
                // reaches disk only at the save at the end of the method.
                xwriter.Close();
            }
            else
            {
                try
                {
                    xmlDoc = new System.Xml.XmlDocument();
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched while loading.
                    xmlDoc.XmlResolver = null;
                    // FileShare.ReadWrite lets the file open even while other handles have it open
                    // for reading or writing.
                    using (FileStream fs = new FileStream(fullfilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        using (StreamReader stream = new StreamReader(fs))
                        {
                            xmlDoc.Load(stream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception message is compared with the translated "Root element is
                    // missing." text. An empty or truncated file is rebuilt only when the runtime
                    // message matches that text in the working language. Other load errors are
                    // rethrown, so the file is left untouched.
                    if (ex.Message.Equals(FormTranslator.Translate("SELDALIX.SSP.Text.RootElementISMissing", Properties.Settings.Default.WorkingLanguage, "Root element is missing.")))
                    {
                        // Deleting and re-creating leaves a zero-length file until the final save
                        // writes the fresh root.
                        File.Delete(fullfilePath);
                        xwriter = new System.Xml.XmlTextWriter(System.IO.File.Create(fullfilePath), null);

                        //Create XML Document
                        xmlDoc = new System.Xml.XmlDocument();

                        System.Xml.XmlNode rootNode;
                        //Adds <?xml version="1.0" encoding="UTF-8"?>
                        rootNode = xmlDoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                        xmlDoc.AppendChild(rootNode);

                        System.Xml.XmlElement rootElement = xmlDoc.CreateElement("PRODUCTBASKET");
                        rootElement.SetAttribute("Version", "1.0");
                        xmlDoc.AppendChild(rootElement);

                        xwriter.Close();
                    }
                    else
                        throw;
                }
            }

            System.Xml.XmlNode xmlMainNode = xmlDoc.DocumentElement;

            System.Xml.XmlNode xmlProductBasket = null;

            // Each query inserts the index as a quoted literal, so ProductIndex 3 becomes
            // [@ProductIndex='3']. The union matches either a Product or a System element, and
            // SelectSingleNode takes the first match in document order. For Single, a missing
            // entry returns null.
            if (UserControls.Calculation_Basket.ProductData.BPHEUnitType==BPHEType.Single)
            {
                xmlProductBasket = xmlDoc.SelectSingleNode("PRODUCTBASKET/Product[@ProductIndex='" + ProductIndex + "'] | PRODUCTBASKET/System[@ProductIndex='" + ProductIndex + "']");
            }
            else if (UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
            {
                System.Xml.XmlNode tsProductNode = xmlDoc.SelectSingleNode("PRODUCTBASKET/Product[@ProductIndex='" + ProductIndex + "'] | PRODUCTBASKET/System[@ProductIndex='" + ProductIndex + "']");
                // For TwoStage, the entry must exist and its last child node is returned.
                System.Xml.XmlNode tsMainNode = tsProductNode.LastChild;
                xmlProductBasket = tsMainNode;
            }
            else
            {
                System.Xml.XmlNode systemNode = xmlDoc.SelectSingleNode("PRODUCTBASKET/Product[@ProductIndex='" + ProductIndex + "'] | PRODUCTBASKET/System[@ProductIndex='" + ProductIndex + "']");
                // For other unit types, the Product inside the entry whose BPHE attribute equals
                // BPHEname is returned, searched directly or under a nested System.
                xmlProductBasket = systemNode.SelectSingleNode("Product[@BPHE='" + BPHEname + "'] | System/Product[@BPHE='" + BPHEname + "']");
            }

            // FileMode.Create truncates the file, so it is opened only after the lookup above, which
            // throws when no node has the index. The save below writes the document back unchanged.
            xwriter = new System.Xml.XmlTextWriter(System.IO.File.Open(fullfilePath, FileMode.Create, FileAccess.ReadWrite), null);
            // The whole in-memory document is written, which includes the root created above when
            // the file was new or rebuilt.
            xmlDoc.Save(xwriter);
            xwriter.Close();
            
            // The returned node still belongs to the in-memory document, so later edits to it are
            // not written to the file.
            return xmlProductBasket;
        }

        /// <summary>
        /// For an element, returns its InnerText, which joins the text of all descendants. For an
        /// attribute or other node, returns its Value. When nothing matches, the null dereference
        /// is swallowed and an empty string is returned, which the callers' Convert calls then
        /// reject.
        /// </summary>
        internal static string  GetCalResultValueFromProductBasket(string XpathQuery, XmlNode xmlProduct)
        {
            string value = string.Empty;
            try
            {
                if (xmlProduct.SelectSingleNode(XpathQuery) is XmlElement)
                {
                    value = xmlProduct.SelectSingleNode(XpathQuery).InnerText;
                }
                else
                {
                    value = xmlProduct.SelectSingleNode(XpathQuery).Value;
                }
            }
            catch (Exception)
            {
                
            }
            return value;
        }

        /// <summary>
        /// The path is relative to the given node, and the result is null when nothing matches.
        /// </summary>
        internal static XmlNode GetOutputValues(string XpathQuery, XmlNode node)
        {
            XmlNode xmlOutPutValues = node.SelectSingleNode(XpathQuery);
            return xmlOutPutValues;
        }

        /// <summary>
        /// The active calculation must be a Calculation user control, or the as cast yields null
        /// and the call below throws.
        /// </summary>
        private void connectionImpactWindow_CallCalcResultRowSelectedEvent(object calculationresultObj)
        {
            SELDALIX.SSP.UserControls.Calculation CalculationUserControl = GetActiveCalculation() as SELDALIX.SSP.UserControls.Calculation;
            CalculationUserControl.calculation_Result1.ReloadSelectedRow();
        }

        /// <summary>
        /// Re-applies the current license and marks the request as coming from the license and
        /// registration toolbar item.
        /// </summary>
        private void tsmiLicRegistration_Click(object sender, EventArgs e)
        {
            Program.Apply(License.CurrentLicense(), Program.Origin.LicensAndRegToolBar);
        }

        /// <summary>
        /// Each worker is started only when it is not busy, so a tick never starts a second run
        /// while one is in progress.
        /// </summary>
        private void timerWebServiceHealth_Tick(object sender, EventArgs e)
        {
            if (!Program.WebServiceHealth.IsBusy)
            {
                Program.WebServiceHealth.RunWorkerAsync();
            }
            if (!NetworkStatusCheck.IsBusy)
            {
                NetworkStatusCheck.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Enum.IsDefined is case-sensitive, so only item texts that exactly match a member name
        /// are accepted, even though Parse ignores case. The choice is saved to user settings right
        /// away and shown as the button text.
        /// </summary>
        private void AddProductOption_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (Enum.IsDefined(typeof(AddingProductToPBSetting), e.ClickedItem.Text))
            {
                AddingProductToPBSetting newSetting = (AddingProductToPBSetting)Enum.Parse(typeof(AddingProductToPBSetting), e.ClickedItem.Text, true);
                Properties.Settings.Default.AddingProductToBasketSetting = newSetting;
                Properties.Settings.Default.Save();
                AddProductOption.Text = e.ClickedItem.Text;
            }
        }

        /// <summary>
        /// Asks for confirmation first. On Yes, the SDF table is cleared before the product basket
        /// data.
        /// </summary>
        private void ClearBasket_DoubleClick(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.SDFFileDataWillBeDeletedPermanently",Properties.Settings.Default.WorkingLanguage,"The SDF file data will be deleted permanently.\n Do you want to continue")+"?", "Clear SDF File", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (res == System.Windows.Forms.DialogResult.Yes)
            {
                ProductBasketDataBase.ClearSDFTable();
                ProductBasketDataBase.ClearProductBasketData();
            }
        }

        private void tsmiPressuredrop_Click(object sender, EventArgs e)
        {
            Pressuredrop();
        }

        /// <summary>
        /// Each call opens a new, non-modal pressure drop window.
        /// </summary>
        private void Pressuredrop()
        {
            SELDALIX.SSP.UserControls.Pressuredrop pressuredrop = new SELDALIX.SSP.UserControls.Pressuredrop();
            pressuredrop.Show();
        }

        private void tsmiOptions_Click(object sender, EventArgs e)
        {
            SettingsArea();
        }

        private void tsmiNew_Click(object sender, EventArgs e)
        {
            AddStartTab();
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            OpenCalculation();
        }

        private void tsmiSave_Click(object sender, EventArgs e)
        {
            SaveCalculation();
        }

        private void tsmiClose_Click(object sender, EventArgs e)
        {
            // Application.Exit closes every open form of the application.
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Opens the user column dialog for the active calculation's type. With no active
        /// calculation, it opens the dialog for "Single Phase".
        /// </summary>
        private void tsmiResultPreviewColumns_Click(object sender, EventArgs e)
        {
            SELDALIX.SSP.UserControls.CalculationBase calculation = GetActiveCalculation();

            ColumnsSelection columnSelection = new ColumnsSelection(m_License, "UserColumns", m_PermittedCalculation);

            if (calculation != null)
            {
                columnSelection.SelectedCalculationType = calculation.CalculationName;
                columnSelection.ShowDialog();
            }
            else
            {
                columnSelection.SelectedCalculationType = "Single Phase";
                columnSelection.ShowDialog();
            }
        }

        /// <summary>
        /// An active calculation exports its own column settings. Without one, the generic dialog
        /// opens for the Excel column set.
        /// </summary>
        private void tsmiExcelExportColumns_Click(object sender, EventArgs e)
        {
            SELDALIX.SSP.UserControls.CalculationBase calculation = GetActiveCalculation();
            if (calculation != null)
            {
                calculation.ExportColumnSettings(m_PermittedCalculation);
            }
            else
            {
                ColumnsSelection columnSelection = new ColumnsSelection(this.License, "ExcelColumns", m_PermittedCalculation);
                columnSelection.ShowDialog();
            }
        }

        private void tsbMulticalc_Click(object sender, EventArgs e)
        {
            MultiCalc();
        }

        /// <summary>
        /// Loads the quick-start file and removes the first QuickstartApp whose module attribute
        /// equals applicationValue.ToString(), so that entry must exist. It then builds a
        /// replacement from the application's calculation type, fluids, SI input values and BPHE
        /// components, appends it as the last child of the root and saves the same file.
        /// </summary>
        public void UpdateUserQuickStartApp(IApplication applicationValue, string calculationName, string fileName, UserControls.CalculationBase calculation)
        {
            // en-US formatting makes SI numbers use '.' as the decimal separator on every machine,
            // so 1234.5 is never written as "1234,5".
            System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-US");
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);

            
            string root = "SSP";

            XmlNode xmlrootElement = doc.SelectSingleNode(root);

            // create the query
            string xpathXpression = string.Format("SSP/QuickstartApp[@module='{0}']", applicationValue.ToString());
            // call SelectNodes
            XmlNodeList qsAppNodes = doc.SelectNodes(xpathXpression);

            //now remove the quickstart node
            //root->QuickstartApp
            XmlNode appNode = qsAppNodes[0];
            // Selects the same SSP root node as xmlrootElement above. The removed entry must be
            // its direct child.
            XmlNode root1 = doc.SelectSingleNode(root);
            root1.RemoveChild(appNode);

            // The replacement is built in a separate document and copied in later with ImportNode,
            // because nodes from one XmlDocument cannot be appended to another.
            XmlDocument newDoc = new XmlDocument();
            
            XmlElement applicationElement = newDoc.CreateElement("QuickstartApp");
            applicationElement.SetAttribute("name", applicationValue.Name);
            applicationElement.SetAttribute("origin", calculation.Name);
            applicationElement.SetAttribute("module", applicationValue.ToString());

            XmlNode appCalculationType = newDoc.CreateElement("CalculationType");
            appCalculationType.InnerText = ((IApplicationInput)applicationValue).CalculationType.Text;
            applicationElement.AppendChild(appCalculationType);

            // Only inputs with a fluid are written. The index attribute keeps the original
            // position, so if inputs 0 and 2 have fluids, the output holds index "0" and "2".
            for (int iApp = 0; iApp < ((IApplicationInput)applicationValue).FluidInputs.Count; iApp++)
            {
                if (((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid != null)
                {
                    XmlElement appFluid = newDoc.CreateElement("Fluid");
                    appFluid.Attributes.Append(newDoc.CreateAttribute("index")).Value = iApp.ToString();

                    if (((IApplicationInput)applicationValue).FluidInputs[iApp].FluidDataSet != null)
                    {
                        // The fluid data set is serialized with its schema into memory, read back
                        // as UTF-8 text and set as InnerXml. Setting InnerXml replaces every child
                        // node, so it has to happen before Id, Name and the other children are
                        // appended.
                        MemoryStream tempStream = new MemoryStream();
                        ((IApplicationInput)applicationValue).FluidInputs[iApp].FluidDataSet.WriteXml(tempStream, System.Data.XmlWriteMode.WriteSchema);
                        tempStream.Seek(0, System.IO.SeekOrigin.Begin);
                        byte[] xmlData = new byte[tempStream.Length];
                        tempStream.Read(xmlData, 0, (int)tempStream.Length);

                        appFluid.InnerXml = Encoding.UTF8.GetString(xmlData);
                    }

                    // Sets the index attribute again with the value already appended above.
                    appFluid.SetAttribute("index", iApp.ToString());

                    XmlNode appFluidID = newDoc.CreateElement("Id");
                    appFluidID.InnerText = ((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid.FluidID.ToString();
                    appFluid.AppendChild(appFluidID);

                    XmlNode appFluidName = newDoc.CreateElement("Name");
                    appFluidName.InnerText = ((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid.HelpName;
                    appFluid.AppendChild(appFluidName);

                    XmlNode appFluidGas = newDoc.CreateElement("Gas");
                    appFluidGas.InnerText = ((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid.IsGAS.ToString();
                    appFluid.AppendChild(appFluidGas);

                    XmlNode appFluidPressure = newDoc.CreateElement("Pressure");
                    // Pressure and Concentration use the current culture's ToString, while the SI
                    // values below use en-US.
                    appFluidPressure.InnerText = ((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid.Pressure.ToString();
                    appFluid.AppendChild(appFluidPressure);

                    XmlNode appFluidConcentration = newDoc.CreateElement("Concentration");
                    appFluidConcentration.InnerText = ((IApplicationInput)applicationValue).FluidInputs[iApp].Fluid.Concentration.ToString();
                    appFluid.AppendChild(appFluidConcentration);


                    applicationElement.AppendChild(appFluid);
                }

            }

            // Only inputs with an SI value are written. A Unit adds a UnitSet attribute, and
            // appending the same element again just keeps it as the last child rather than
            // duplicating it.
            for (int iApp = 0; iApp < ((IApplicationInput)applicationValue).InputValues.Count; iApp++)
            {
                if (((IApplicationInput)applicationValue).InputValues[iApp].SIValue != null)
                {
                    XmlElement appInputValues = newDoc.CreateElement("InputValue");
                    appInputValues.Attributes.Append(newDoc.CreateAttribute("name")).Value = ((IApplicationInput)applicationValue).InputValues[iApp].Name;
                    appInputValues.InnerText = ((double)((IApplicationInput)applicationValue).InputValues[iApp].SIValue).ToString(culInfo);
                    applicationElement.AppendChild(appInputValues);

                    if (((IApplicationInput)applicationValue).InputValues[iApp].Unit != null)
                    {
                        appInputValues.Attributes.Append(newDoc.CreateAttribute("UnitSet")).Value = ((IApplicationInput)applicationValue).InputValues[iApp].Unit.Name;
                        applicationElement.AppendChild(appInputValues);
                    }
                }
            }

            // Only BPHE components are written. Each one lists its heat exchanger model IDs and
            // then every input except "Heatexchanger".
            foreach (KeyValuePair<string, ApplicationComponent> componentItem in (((IApplicationInput)applicationValue).ApplicationComponents))
            {
                if (componentItem.Value is ApplicationBPHEComponent)
                {
                    ApplicationBPHEComponent component = (componentItem.Value as ApplicationBPHEComponent);
                    XmlElement bpheComponent = newDoc.CreateElement("BpheComponent");
                    bpheComponent.Attributes.Append(newDoc.CreateAttribute("name")).Value = component.ComponentName;
                    XmlElement heatExchangers = newDoc.CreateElement("HeatExchangers");
                    for (int iBpheCom = 0; iBpheCom < component.HeatExchangers.Count; iBpheCom++)
                    {
                        heatExchangers.AppendChild(AddHENodeApp(newDoc, component.HeatExchangers[iBpheCom].ModelID.ToString()));
                    }
                    bpheComponent.AppendChild(heatExchangers);

                    for (int iBDpheCom = 0; iBDpheCom < component.Inputs.Count; iBDpheCom++)
                    {
                        if (component.Inputs[iBDpheCom].Name != "Heatexchanger")
                        {
                            XmlElement componentIP;
                            // An input without an SI value still gets an Inputs element, so every
                            // non-heat-exchanger input name appears in the file.
                            if (component.Inputs[iBDpheCom].SIValue != null)
                            {
                                componentIP = newDoc.CreateElement("Inputs");
                                componentIP.Attributes.Append(newDoc.CreateAttribute("name")).Value = component.Inputs[iBDpheCom].Name;
                                componentIP.InnerText = ((double)component.Inputs[iBDpheCom].SIValue.Value).ToString(culInfo);
                                bpheComponent.AppendChild(componentIP);
                        
                            }
                            else
                            {
                                componentIP = newDoc.CreateElement("Inputs");
                                componentIP.Attributes.Append(newDoc.CreateAttribute("name")).Value = component.Inputs[iBDpheCom].Name;
                                componentIP.InnerText = component.Inputs[iBDpheCom].SIValue.ToString();
                                bpheComponent.AppendChild(componentIP);
                            }
                            if (component.Inputs[iBDpheCom].Unit != null)
                            {
                                componentIP.Attributes.Append(newDoc.CreateAttribute("UnitSet")).Value = component.Inputs[iBDpheCom].Unit.Name;
                                bpheComponent.AppendChild(componentIP);
                            }

                        }
                    }
                    applicationElement.AppendChild(bpheComponent);
                }
            }

            // Deep-copies the new entry into the loaded document. Because it is appended, the
            // replaced module ends up as the last QuickstartApp under the root.
            doc.DocumentElement.AppendChild(doc.ImportNode(applicationElement, true));  

            // Overwrites the file that was loaded at the start.
            doc.Save(fileName);
        }

        /// <summary>
        /// Wraps a heat exchanger's ModelID text in a HeatExchanger element of the given document.
        /// </summary>
        private static XmlNode AddHENode(XmlDocument doc, HeatExchanger he)
        {
            XmlNode code = doc.CreateElement("HeatExchanger");
            code.InnerText = he.ModelID.ToString();
            return code;
        }

        /// <summary>
        /// Same element as AddHENode, but it takes the model ID text directly.
        /// </summary>
        private static XmlNode AddHENodeApp(XmlDocument doc, string he)
        {
            XmlNode code = doc.CreateElement("HeatExchanger");
            code.InnerText = he;
            return code;
        }


    }
}
