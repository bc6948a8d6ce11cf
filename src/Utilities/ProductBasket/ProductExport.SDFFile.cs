/*
 * Refreshes product entries in a product-basket XML document from the current product selection,
 * and exports the basket as an SDF data file. UpdateSDFInfoForProduct reads the shared selection
 * state in Calculation_Basket.ProductData and rewrites a product element's DimensionalData, CBE,
 * MiscData and ArtAccMapping children. GenerateSDFDataFile picks the output folder from settings
 * and stops if the existing file is locked. Otherwise it hands off to CreateSDFDataFile, which
 * writes a fixed header and then deep copies of each basket entry's CBE data.
 * GenerateSDFDataFileOld runs the same export without the lock check and without MiscAccessories
 * entries. The two CheckIfProductExists overloads compare a new product node with existing basket
 * nodes by attributes and child element text, and they do not compare the text of Quantity and
 * Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Resources;


namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        #region Global Variables


        #endregion

        #region Private Methods

        /// <summary>
        /// Refreshes one basket product from the current selection held in
        /// Calculation_Basket.ProductData. It updates dimensions, weights, ratings, plate material,
        /// warehouse, denomination, connections and accessories. Any exception is passed on to the
        /// caller; a failure partway leaves the earlier edits in place and the later ones undone.
        /// </summary>
        private void UpdateSDFInfoForProduct(XmlElement xmlProduct)
        {
            try
            {
                // The product must have a DimensionalData child; every step below dereferences it.
                XmlElement xmlDimData = (XmlElement)xmlProduct.SelectSingleNode("DimensionalData");
                Dictionary<string, string> dimDict = new Dictionary<string, string>();
                // The dictionary is keyed by names such as Weight, WeightEmpty, WeightFilled and
                // single letters A to V. Reading a key that is not present throws
                // KeyNotFoundException. So every element written below needs its key, except H,
                // which has a fallback.
                dimDict = Utils.GetUpdatedDimensionValues(UserControls.Calculation_Basket.ProductData.ExBasicArtNo, UserControls.Calculation_Basket.ProductData.ExXPC);

                // Single-phase calculations store separate empty and filled weights. Every other
                // calculation stores one total weight under the key "Weight".
                if (Utils.CalculationName == "SinglePhaseDual" || Utils.CalculationName == "SinglePhase")
                {
                    // GetElementsByTagName searches all descendants, but the write selects a
                    // direct child with that name. The element is therefore expected to be a
                    // direct child of DimensionalData.
                    if (xmlDimData.GetElementsByTagName("Totalweightempty").Count > 0)
                    { 
                        xmlDimData.SelectSingleNode("Totalweightempty").InnerText = dimDict["WeightEmpty"];
                    }
                    if (xmlDimData.GetElementsByTagName("Totalweightfilled").Count > 0)
                    { 
                        xmlDimData.SelectSingleNode("Totalweightfilled").InnerText = dimDict["WeightFilled"];
                    
                    }
                }
                else
                {
                    if (xmlDimData.GetElementsByTagName("Totalweight").Count > 0)
                    { 
                        xmlDimData.SelectSingleNode("Totalweight").InnerText = dimDict["Weight"];
                    }
                    
                }

                // A letter dimension is overwritten only when the template already contains that
                // element. Missing elements are not created here, unlike PlateMaterial further
                // down.
                if (xmlDimData.GetElementsByTagName("A").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("A").InnerText = dimDict["A"];
                }

                if (xmlDimData.GetElementsByTagName("B").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("B").InnerText = dimDict["B"];
                }

                if (xmlDimData.GetElementsByTagName("E").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("E").InnerText = dimDict["E"];
                }

                if (xmlDimData.GetElementsByTagName("F").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("F").InnerText = dimDict["F"];
                }

                if (xmlDimData.GetElementsByTagName("G").Count > 0)
                {
                    xmlDimData.SelectSingleNode("G").InnerText = dimDict["G"];
                }

                if (xmlDimData.GetElementsByTagName("H").Count > 0)
                { 
                    // H is the only dimension that tolerates a missing key. If the dictionary has
                    // no "H", the element is cleared to an empty string instead of throwing.
                    xmlDimData.SelectSingleNode("H").InnerText = dimDict.ContainsKey("H") ? dimDict["H"]: string.Empty;
                }

                if (xmlDimData.GetElementsByTagName("I").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("I").InnerText = dimDict["I"];
                }

                if (xmlDimData.GetElementsByTagName("J").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("J").InnerText = dimDict["J"];
                }

                if (xmlDimData.GetElementsByTagName("K").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("K").InnerText = dimDict["K"];
                }

                if (xmlDimData.GetElementsByTagName("L").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("L").InnerText = dimDict["L"];
                }

                if (xmlDimData.GetElementsByTagName("M").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("M").InnerText = dimDict["M"];
                }

                if (xmlDimData.GetElementsByTagName("N").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("N").InnerText = dimDict["N"];
                }

                if (xmlDimData.GetElementsByTagName("O").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("O").InnerText = dimDict["O"];
                }

                if (xmlDimData.GetElementsByTagName("P").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("P").InnerText = dimDict["P"];
                }

                if (xmlDimData.GetElementsByTagName("Q").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("Q").InnerText = dimDict["Q"];
                }

                if (xmlDimData.GetElementsByTagName("R").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("R").InnerText = dimDict["R"];
                }

                if (xmlDimData.GetElementsByTagName("S").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("S").InnerText = dimDict["S"];
                }

                if (xmlDimData.GetElementsByTagName("T").Count > 0)
                { 
                    xmlDimData.SelectSingleNode("T").InnerText = dimDict["T"];
                }

                if (xmlDimData.GetElementsByTagName("U").Count > 0)
                {
                    xmlDimData.SelectSingleNode("U").InnerText = dimDict["U"];
                }
                if (xmlDimData.GetElementsByTagName("V").Count > 0)
                {
                    xmlDimData.SelectSingleNode("V").InnerText = dimDict["V"];
                }


                // Finds the CBEMeas rows whose XPC column equals the selected XPC code. Only the
                // first matching row is used for the pressure and temperature texts.
                DataTable measurements = UserControls.Calculation_Basket.ProductData.ProdSelDataSet.Tables["CBEMeas"];
                DataRow[] meas;
                meas = measurements.Select("XPC='" + UserControls.Calculation_Basket.ProductData.ExXPC + "'");
                // CBE holds the technical data that CreateSDFDataFile copies into the export.
                // ArtNo, ArtDesc, Get_Description and Type must exist as direct children.
                XmlElement xmlTechData = (XmlElement)xmlProduct.SelectSingleNode("CBE");
                xmlTechData.SelectSingleNode("ArtNo").InnerText = UserControls.Calculation_Basket.ProductData.ExBasicArtNo;

                // ArtDesc is empty unless the display name matches the one literal checked here.
                // In that case it is "A" followed by the description, so description "B12" gives
                // "AB12".
                string AA_AB_Description = string.Empty;
                if (UserControls.Calculation_Basket.ProductData.DisplayName.Equals("AHRI"))
                {
                    AA_AB_Description = string.Format("A{0}", UserControls.Calculation_Basket.ProductData.Description);
                }

                xmlTechData.SelectSingleNode("ArtDesc").InnerText = AA_AB_Description;
                xmlTechData.SelectSingleNode("Get_Description").InnerText = UserControls.Calculation_Basket.ProductData.ExDenom;
                xmlTechData.SelectSingleNode("Type").InnerText = UserControls.Calculation_Basket.ProductData.ExXPC;

                // These weights are guarded by the dictionary key rather than by the element. Once
                // a key is present, the matching CBE element must exist. The WeightFilled key is
                // written to the element named WeightFull.
                if (dimDict.ContainsKey("WeightEmpty")) 
                {  
                    xmlTechData.SelectSingleNode("WeightEmpty").InnerText = dimDict["WeightEmpty"];
                }

                if (dimDict.ContainsKey("WeightFilled"))
                {
                    xmlTechData.SelectSingleNode("WeightFull").InnerText = dimDict["WeightFilled"];
                }

                // When no measurement row matches, MaxWorkPress, TestPress and MaxWorkTemp keep
                // whatever text they had before.
                if (meas.Length > 0)
                {
                    // Six pressure values are collected in channel order, with two alternatives
                    // for each of channels 1 to 3. CreateStringToShow combines them into the
                    // single displayed text.
                    string maxWorkPress = CreateStringToShow(new string[]
                                        {
                                            meas[0]["CH1PressAlt1"].ToString(),
                                            meas[0]["CH1PressAlt2"].ToString(),
                                            meas[0]["CH2PressAlt1"].ToString(),
                                            meas[0]["CH2PressAlt2"].ToString(),
                                            meas[0]["CH3PressAlt1"].ToString(),
                                            meas[0]["CH3PressAlt2"].ToString()
                                        }
                                    );
                    
                    // MaxWorkPress is optional and written only when present. TestPress and
                    // MaxWorkTemp, below, must exist.
                    if (xmlTechData.GetElementsByTagName("MaxWorkPress").Count != 0)
                    {
                        xmlTechData.SelectSingleNode("MaxWorkPress").InnerText = maxWorkPress;
                    }
                    // Each channel has one test pressure, so the second-alternative slot of each
                    // channel gets an empty string. This keeps the same six-slot layout that
                    // CreateStringToShow receives for pressure and temperature.
                    xmlTechData.SelectSingleNode("TestPress").InnerText = CreateStringToShow(new string[]
                                        {
                                            meas[0]["TestPressure1"].ToString(),
                                            "",
                                            meas[0]["TestPressure2"].ToString(),
                                            "",
                                            meas[0]["TestPressure3"].ToString(),
                                            ""
                                        }
                                        );
                    xmlTechData.SelectSingleNode("MaxWorkTemp").InnerText = CreateStringToShow(new string[]
                                        {
                                            meas[0]["CH1TempAlt1"].ToString(),
                                            meas[0]["CH1TempAlt2"].ToString(),
                                            meas[0]["CH2TempAlt1"].ToString(),
                                            meas[0]["CH2TempAlt2"].ToString(),
                                            meas[0]["CH3TempAlt1"].ToString(),
                                            meas[0]["CH3TempAlt2"].ToString()

                                        }
                                        );
                }
                // xpcmat stays null when ExXPC is null, and then the plate material block below is
                // skipped.
                DataRow[] xpcmat = null;
                DataTable xpcMaterials = UserControls.Calculation_Basket.ProductData.ProdSelDataSet.Tables["XPCmaterial"];
                if (UserControls.Calculation_Basket.ProductData.ExXPC != null)
                {
                    // The XPC code is split on '*', and its fourth field (index 3) is looked up as
                    // Material in the XPCmaterial table. For example, "a*b*c*SS*e" looks up "SS".
                    // A code with fewer than four fields makes the index throw.
                    string[] xpcCell = UserControls.Calculation_Basket.ProductData.ExXPC.Split('*');
                    xpcmat = xpcMaterials.Select("Material='" + xpcCell[3] + "'");
                }
                if (xpcmat != null && xpcmat.Length > 0)
                {
                    // The existing PlateMaterial element is updated, or a new one is appended.
                    // Either way, the element exists afterwards whenever a material row matched.
                    if (xmlTechData.GetElementsByTagName("PlateMaterial").Count != 0)
                    {
                        xmlTechData.SelectSingleNode("PlateMaterial").InnerText = xpcmat[0]["Plate"].ToString();
                    }
                    else
                    {
                        AddPBXMLElement("PlateMaterial", xpcmat[0]["Plate"].ToString(), xmlTechData);
                    }
                }

                // MiscData must exist. Warehouse and Art_Denomination are touched only if already
                // present, while Connection elements are always rebuilt.
                XmlElement xmlMiscData = (XmlElement)xmlProduct.SelectSingleNode("MiscData");

                if (xmlMiscData.GetElementsByTagName("Warehouse").Count != 0)
                {
                    xmlMiscData.SelectSingleNode("Warehouse").InnerText = Calculation_Articles.SelectedWarehouse;
                }

                // Art_Denomination is rebuilt from its own current text. The text is split on '-'
                // and ' ', empty pieces are dropped, and the first three remaining tokens are
                // joined as "t0-t1-t2 " followed by ExDenom. For example, "X-Y-Z OLD" becomes
                // "X-Y-Z " plus ExDenom.
                if (xmlMiscData.GetElementsByTagName("Art_Denomination").Count != 0)
                {
                    // The buffer has ten slots and must hold the parsed tokens plus the two values
                    // appended below. More than eight non-empty tokens would run past the end.
                    string[] data = new string[10];
                    int i = 0;
                    string artDenom = xmlMiscData.SelectSingleNode("Art_Denomination").InnerXml;
                    foreach (string s in artDenom.Split(new Char[] { '-', ' ' }))
                    {
                        if (!s.Equals(string.Empty))
                        {
                            data[i] = s;
                            i++;
                        }
                    }

                    string art_denom = string.Empty;
                    string artType = UserControls.Calculation_Basket.ProductData.SelType;
                    string artSize = UserControls.Calculation_Basket.ProductData.SelSize;
                    string artConn = UserControls.Calculation_Basket.ProductData.SelSubType;
                    string artPasses = UserControls.Calculation_Basket.ProductData.Passes;
                    string artMtrl = UserControls.Calculation_Basket.ProductData.SelMaterial;
                    string artPress = UserControls.Calculation_Basket.ProductData.SelPressure;
                    string artGasket = UserControls.Calculation_Basket.ProductData.ExDenom;

                    // Material and pressure go straight after the parsed tokens. Only slots 0 to 2
                    // are formatted, so they appear only when fewer than three tokens were parsed.
                    // For example, a single token X gives "X-material-pressure gasket".
                    data[i] = artMtrl;
                    data[i + 1] = artPress;

                    art_denom = string.Format("{0}-{1}-{2} {3}", data[0],
                                                                 data[1],
                                                                 data[2],
                                                                 artGasket);

                    xmlMiscData.SelectSingleNode("Art_Denomination").InnerText = art_denom;

                }

                #region Connection

                // Lists the names of connection ports that have a value, numbered from 1. For
                // example, FValue {"a", "", "b", ...} adds F1 and F3, and P ports follow in the
                // same way.
                List<string> calcPortInfo = new List<string>();

                for (int i = 0; i < UserControls.Calculation_Basket.ProductData.FValue.Length; i++)
                {
                    // String != compares values, so only an empty string skips a port. A null
                    // entry is counted as filled.
                    if (UserControls.Calculation_Basket.ProductData.FValue[i] != string.Empty)
                    {
                        calcPortInfo.Add(string.Format("F{0}", (i+1)));
                    }
                }

                for (int i = 0; i < UserControls.Calculation_Basket.ProductData.PValue.Length; i++)
                {
                    if (UserControls.Calculation_Basket.ProductData.PValue[i] != string.Empty)
                    {
                        calcPortInfo.Add(string.Format("P{0}", (i + 1)));
                    }
                }

                // A shared static map of port configurations, keyed per product, owned by the
                // product selector. GetCalcPortInfoWithSide combines it with the port names listed
                // above.
                Dictionary<string, UserControls.ConnImpact.Utils.PortConfiguration[]> portInfo = UserControls.ProductSelector.PortFlowInfoConfiguration.dicPortConfigInfoForPS;

                Dictionary<string, string> calcPortSide = new Dictionary<string, string>();
                // Each returned value is a "flow/side" string keyed by port name; the loop below
                // splits it on '/'.
                calcPortSide = GetCalcPortInfoWithSide(null, portInfo, calcPortInfo);

                // Old Connection elements are removed before new ones are added, so repeated
                // updates of the same product do not pile up duplicate connections.
                if (xmlMiscData.GetElementsByTagName("Connection").Count != 0)
                {
                    XmlNodeList xnConnNodes = xmlMiscData.SelectNodes("Connection");
                    foreach (XmlNode xndel in xnConnNodes)
                    {
                        xndel.ParentNode.RemoveChild(xndel);
                    }
                }
                if (calcPortSide != null && calcPortSide != null)
                {
                    // Each port produces one Connection element whose text is the port name. Flow
                    // takes the part before '/' and Side the part after it, so "In/Front" gives
                    // Flow="In" and Side="Front". A value without '/' makes index 1 throw.
                    foreach (string portKey in calcPortSide.Keys)
                    {
                        XmlElement xmlConnection = AddPBXMLElement(string.Format("Connection"), portKey, xmlMiscData);
                        xmlConnection.SetAttribute("Side", calcPortSide[portKey].Split('/')[1].ToString());
                        xmlConnection.SetAttribute("Flow", calcPortSide[portKey].Split('/')[0].ToString());
                    }
                }               

                
                // Always writes six F and six P values. FValue and PValue need at least six
                // entries, and CBE must contain F1 to F6 and P1 to P6.
                for (int i = 1; i <= 6; i++)
                {
                    xmlTechData.SelectSingleNode(string.Format("F{0}", i.ToString())).InnerText = UserControls.Calculation_Basket.ProductData.FValue[i-1];

                }
                for (int i = 1; i <= 6; i++)
                {
                    xmlTechData.SelectSingleNode(string.Format("P{0}", i.ToString())).InnerText = UserControls.Calculation_Basket.ProductData.PValue[i-1];

                }
                #endregion

                // Port descriptions follow the same fixed six-slot layout: FDesc and PDesc need
                // six entries, and CBE needs F1Desc to P6Desc.
                for (int i = 0; i < 6; i++)
                {
                    xmlTechData.SelectSingleNode(string.Format("F{0}Desc", (i + 1).ToString())).InnerText = UserControls.Calculation_Basket.ProductData.FDesc[i]; 

                }
                for (int i = 0; i < 6; i++)
                {
                    xmlTechData.SelectSingleNode(string.Format("P{0}Desc", (i + 1).ToString())).InnerText = UserControls.Calculation_Basket.ProductData.PDesc[i];

                }

                // ArtAccMapping is created empty when absent, or emptied when present. RemoveAll
                // drops its children and attributes, so only the mappings added in the loop below
                // remain.
                XmlElement xmlAccMapping = (XmlElement)xmlProduct.SelectSingleNode("ArtAccMapping");
                if (xmlAccMapping == null)
                {
                    xmlAccMapping = AddPBXMLElement("ArtAccMapping", "", xmlProduct); 
                }
                else 
                {
                    xmlAccMapping.RemoveAll(); 
                }

                DataTable accessories = UserControls.Calculation_Basket.ProductData.ExAccessories;
                string acc = string.Empty;
                // Fills ten accessory slots, numbered 1 to 10, where slot i reads row i-1. Slots
                // past the row count, or every slot when there is no table, get the literal text
                // "null". With three rows, AddArtNo1 to AddArtNo3 get data and AddArtNo4 to
                // AddArtNo10 get "null".
                for (int i = 1; i < 11; i++)
                {
                    // accNo is reset on each pass. Slots filled with "null" therefore never add a
                    // mapping entry.
                    string accNo = string.Empty;
                    if (accessories != null)
                    {
                        if (i > accessories.Rows.Count)
                        {
                            acc = "null";
                        }
                        else
                        {
                            string accArtNo = accessories.Rows[i - 1]["ArtNo"].ToString().Trim();
                            string accDrawing = accessories.Rows[i - 1]["Drawing"].ToString().Trim();
                            string accSide = accessories.Rows[i - 1]["Side"].ToString().Trim();
                            accNo = accessories.Rows[i - 1]["DefaultSelected"].ToString().Trim();
                            // The slot text joins article number, drawing and side with '/', for
                            // example "123/D1/Left".
                            acc = string.Format("{0}/{1}/{2}", accArtNo, accDrawing, accSide);
                        }
                    }
                    else
                    {
                        acc = "null";
                    }
                    
                    xmlTechData.SelectSingleNode(string.Format("AddArtNo{0}", i.ToString())).InnerText = acc;
                     // A mapping entry named AddAccessoriesNo plus the slot number is added only
                     // when DefaultSelected has text. Its Default attribute carries that text.
                     if (accNo != string.Empty)
                     {
                         XmlElement xmlAccAttrib = AddXMLNode(string.Format("{0}{1}", "AddAccessoriesNo", i), acc, xmlAccMapping, xmlProduct.OwnerDocument);
                         AddXMLAttribute(xmlAccAttrib, "Default", accNo, xmlAccMapping);
                     }

                }



            }
            catch (Exception)
            {
                // The exception is rethrown unchanged with its stack trace. The caller sees the
                // failure, and edits made before it stay in the document.
                throw;
            }
        }

        /// <summary>
        /// Writes the SDF file from a basket document without checking whether the file is locked.
        /// An existing file is deleted first. Only System and Product entries are accepted directly
        /// under PRODUCTBASKET. Any other entry, MiscAccessories included, throws
        /// NotImplementedException before Save is reached.
        /// </summary>
        internal static void GenerateSDFDataFileOld(XmlDocument xmlProdDoc)
        {
            XmlTextWriter xmlWrite;
            XmlDocument xmlDoc;
            XmlNodeList xmlNodeList = null;
            XmlNode xmlNode = null;
            XmlElement importElement = null;

            string SDFDataPath_Value = string.Empty;
            string stSDFFile_Location = string.Empty;
            string stSDFDataFileName = Properties.Settings.Default.SDFDataFileName;
            try
            {
                // Directory.Exists returns false for an empty or invalid path rather than
                // throwing. That lets the condition below fall back to the default folder.
                bool exists = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);

                // An empty or missing configured folder falls back to SELDALIX\SSP\Products under
                // the user's Personal folder.
                if (Properties.Settings.Default.SDFDataPath.Equals("") || !exists)
                {
                    SDFDataPath_Value = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Products";
                }
                else
                {
                    SDFDataPath_Value = Properties.Settings.Default.SDFDataPath;
                }
            }
            catch
            {
                // After this message, execution continues with an empty folder value. The file
                // location then becomes "\" followed by the file name.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ProblemInInit", Properties.Settings.Default.WorkingLanguage, "Problem in init"));
            }
            stSDFFile_Location = string.Format("{0}\\{1}", SDFDataPath_Value, stSDFDataFileName);
            if (System.IO.File.Exists(stSDFFile_Location))
            {
                System.IO.File.Delete(stSDFFile_Location);
            }
            // A null encoding makes XmlTextWriter write UTF-8. File.Create creates a new file,
            // because any previous one was just deleted.
            xmlWrite = new XmlTextWriter(System.IO.File.Create(stSDFFile_Location), null);
            xmlDoc = new XmlDocument();
            // Adds an XML declaration with no encoding or standalone values before the XMLSDF
            // root.
            XmlNode xmlHeaderNodes = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            xmlDoc.AppendChild(xmlHeaderNodes);
            // Create the root element
            XmlElement rootNode = xmlDoc.CreateElement("XMLSDF");
            xmlDoc.AppendChild(rootNode);

            XmlElement xmlCustomerNode = xmlDoc.CreateElement("Customer");
            // The header always carries CustomerID "Test" and CBEVersion "1.0.0", whatever the
            // basket contains.
            AddXMLNode("CustomerID", "Test", xmlCustomerNode, xmlDoc);
            rootNode.AppendChild(xmlCustomerNode);

            XmlElement xmlSSPNode = xmlDoc.CreateElement("SSP");
            AddXMLNode("CBEVersion", "1.0.0", xmlSSPNode, xmlDoc);
            rootNode.AppendChild(xmlSSPNode);


            // The basket document must have a PRODUCTBASKET root. Its direct children are handled
            // in document order.
            XmlNode xmlBasketProd = xmlProdDoc.SelectSingleNode("PRODUCTBASKET");
            foreach (XmlNode xnProduct in xmlBasketProd.ChildNodes)
            {
                switch (xnProduct.Name)
                {
                    case "System":
                        xmlNodeList = xnProduct.SelectNodes("Product");
                        XmlElement xmlCBEgroup = xmlDoc.CreateElement("CBEGroup");
                        // Each System entry needs a Name attribute, which becomes the Name of its
                        // CBEGroup. The CBE elements of its nested Product children are copied
                        // into that group.
                        xmlCBEgroup.SetAttribute("Name", xnProduct.Attributes["Name"].Value.ToString());
                        rootNode.AppendChild(xmlCBEgroup);
                        foreach (XmlNode xmlSysProduct in xmlNodeList)
                        {
                            xmlNode = xmlSysProduct.SelectSingleNode("CBE");
                            // ImportNode with deep set to true copies the CBE subtree into the
                            // export document. Nodes cannot be appended to a document other than
                            // the one that owns them.
                            importElement = (XmlElement)xmlDoc.ImportNode(xmlNode, true);
                            xmlCBEgroup.AppendChild(importElement);
                        }
                        break;
                    case "Product":
                        xmlNode = xnProduct.SelectSingleNode("CBE");
                        importElement = (XmlElement)xmlDoc.ImportNode(xmlNode, true);
                        rootNode.AppendChild(importElement);
                        break;
                    default:
                        throw new NotImplementedException(FormTranslator.Translate("SELDALIX.SSP.Message.NotImplementedSDFFileCannotBeCreatedForTheResult", Properties.Settings.Default.WorkingLanguage, "Not Implemented: SDF file cannot be created for the result"));
                }
            }
            xmlDoc.Save(xmlWrite);
            xmlWrite.Close();
        }

        /// <summary>
        /// Decides whether the SDF file may be written. If an existing file is locked by another
        /// process, the user is told and nothing is written. Otherwise the old file is deleted and
        /// CreateSDFDataFile builds the new one.
        /// </summary>
        internal static void GenerateSDFDataFile(XmlDocument xmlProdDoc)
        {
            string SDFDataPath_Value = string.Empty;
            string stSDFFile_Location = string.Empty;
            string stSDFDataFileName = Properties.Settings.Default.SDFDataFileName;
            try
            {
                bool exists = System.IO.Directory.Exists(Properties.Settings.Default.SDFDataPath);

                // An empty or missing configured folder falls back to SELDALIX\SSP\Products under
                // the user's Personal folder.
                if (Properties.Settings.Default.SDFDataPath.Equals("") || !exists)
                {
                    SDFDataPath_Value = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Products";
                }
                else
                {
                    SDFDataPath_Value = Properties.Settings.Default.SDFDataPath;
                }
            }
            catch
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ProblemInInit", Properties.Settings.Default.WorkingLanguage, "Problem in init"));
            }
            stSDFFile_Location = string.Format("{0}\\{1}", SDFDataPath_Value, stSDFDataFileName);
            if (System.IO.File.Exists(stSDFFile_Location))
            {
                // Utils.IsFileLocked guards the delete, so a file held open elsewhere is never
                // removed or truncated.
                if (!Utils.IsFileLocked(stSDFFile_Location))
                {
                    if (System.IO.File.Exists(stSDFFile_Location))
                    {
                        System.IO.File.Delete(stSDFFile_Location);
                    }
                    CreateSDFDataFile(xmlProdDoc, stSDFFile_Location);
                    return;
                }
                else
                {
                    // Stops here after the message, leaving the existing locked file untouched.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToCreateTheSDFDataFileAsTheFileUsedBySomeOtherProcess", Properties.Settings.Default.WorkingLanguage, "Unable to create the SDFData file as the file is used by some other process. \n\nClose the SDF file and try again later."), "SDF Data", MessageBoxButtons.OK);
                    return;
                }
            }
            else
            {
                CreateSDFDataFile(xmlProdDoc, stSDFFile_Location); 
            }      
            
        }

        /// <summary>
        /// Builds the export document and writes it to SDFFilePath. The using block disposes the
        /// writer and its file stream even if Save throws. Errors while copying basket entries are
        /// caught, a message is shown, and the partly built document is still saved.
        /// </summary>
        static private void CreateSDFDataFile(XmlDocument xmlProdDoc, string SDFFilePath)
        {
            // File.Create creates the file, or empties it if it exists, before any content is
            // built.
            using (XmlTextWriter xmlWrite = new XmlTextWriter(File.Create(SDFFilePath), null))
            {
                
                XmlDocument xmlDoc;
                XmlNodeList xmlNodeList = null;
                XmlNode xmlNode = null;
               
                
                xmlDoc = new XmlDocument();

                //create the header tag

                XmlNode xmlHeaderNodes = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmlDoc.AppendChild(xmlHeaderNodes);

                //create root element
                XmlElement rootNode = xmlDoc.CreateElement("XMLSDF");
                xmlDoc.AppendChild(rootNode);
                
                //Create user/customer details

                XmlElement xmlCustomerNode = xmlDoc.CreateElement("Customer");
                AddXMLNode("CustomerID", "Test", xmlCustomerNode, xmlDoc);
                rootNode.AppendChild(xmlCustomerNode);

                XmlElement xmlSSPNode = xmlDoc.CreateElement("SSP");
                AddXMLNode("CBEVersion", "1.0.0", xmlSSPNode, xmlDoc);
                rootNode.AppendChild(xmlSSPNode);

                // Supports System, Product and MiscAccessories entries under PRODUCTBASKET. Any
                // other name throws, and that exception is caught by the handler below.
                XmlNode xmlBasketProd = xmlProdDoc.SelectSingleNode("PRODUCTBASKET");
                try
                {

                    foreach (XmlNode xnProduct in xmlBasketProd.ChildNodes)
                    {
                        switch (xnProduct.Name)
                        {

                            case "System":
                                xmlNodeList = xnProduct.SelectNodes("Product");
                                XmlElement xmlCBEgroup = xmlDoc.CreateElement("CBEGroup");
                                // A System entry without a Name attribute throws here. Whatever
                                // was appended before that point is still saved.
                                xmlCBEgroup.SetAttribute("Name", xnProduct.Attributes["Name"].Value.ToString());
                                rootNode.AppendChild(xmlCBEgroup);
                                foreach (XmlNode xmlSysProduct in xmlNodeList)
                                {
                                    xmlNode = xmlSysProduct.SelectSingleNode("CBE");
                                    XmlElement importElement = (XmlElement)xmlDoc.ImportNode(xmlNode, true);
                                    xmlCBEgroup.AppendChild(importElement);
                                }
                                break;
                            case "Product":
                                xmlNode = xnProduct.SelectSingleNode("CBE");
                                XmlElement xmlProdElement = (XmlElement)xmlDoc.ImportNode(xmlNode, true);
                                rootNode.AppendChild(xmlProdElement);
                                break;
                            case "MiscAccessories":
                                // Each Accessories child of a MiscAccessories entry is copied
                                // whole, directly under the root. Unlike products, it is not
                                // reduced to a CBE element.
                                xmlNodeList = xnProduct.SelectNodes("Accessories");
                                foreach (XmlNode accItems in xmlNodeList)
                                {
                                    xmlNode = accItems;
                                    XmlElement xmlMiscAcc = (XmlElement)xmlDoc.ImportNode(xmlNode, true);
                                    rootNode.AppendChild(xmlMiscAcc);
                                }
                                break;
                            
                            default:
                                throw new NotImplementedException(FormTranslator.Translate("SELDALIX.SSP.Message.NotImplementedSDFFileCannotBeCreatedForTheResult", Properties.Settings.Default.WorkingLanguage, "Not Implemented: SDF file cannot be created for the result"));
                        }
                    }
                }
                catch (Exception)
                {
                    // After this message, control falls through to Save. The file then holds the
                    // header and every entry copied before the failure.
                    MessageBox.Show("Unable to create the SDFData file. \nContact your administrator.", "SDF Data", MessageBoxButtons.OK);
                }
                // Save writes through the same writer that File.Create opened. Close flushes it
                // before the using block disposes it.
                xmlDoc.Save(xmlWrite);
                xmlWrite.Close();
            }
            
        }

        #region Duplicate Checking

        /// <summary>
        /// Returns the first existing basket node that matches the new product on its own
        /// attributes, the attributes of its direct children, and the attributes and text of its
        /// grandchildren. The text of Quantity and Count is not compared. Returns null when there
        /// is no match or the new product is null.
        /// </summary>
        private XmlNode CheckIfProductExists(XmlNode xmlNewProduct, XmlNodeList xmlExistingProductList)
        {
            if (xmlNewProduct != null)
            {
                // i counts nodes from 1, which matches XPath's 1-based positions. It is inserted
                // as a position predicate after "Product" in the paths built below.
                int i = 0;
                foreach (XmlNode xmlExProd in xmlExistingProductList)
                {
                    i++;

                    if (IsAttributesSame(xmlNewProduct, xmlExProd))
                    {
                        bool isMatch = true;
                        XmlNode xmlInnerProd = null;
                        // Walks the direct children of the new product. A child that has
                        // attributes is compared with the existing product's child of the same
                        // name.
                        foreach (XmlNode xmlNewProdElement in xmlNewProduct)
                        {
                            if (xmlNewProdElement.Attributes.Count > 0)
                            {
                                xmlInnerProd = xmlExProd.SelectSingleNode(xmlNewProdElement.Name);
                                if (!IsAttributesSame(xmlNewProdElement, xmlInnerProd))
                                {
                                    // There is no break here, so the remaining children are still
                                    // visited, but nothing later sets isMatch back to true.
                                    isMatch = false;
                                }
                            }

                            if (xmlNewProdElement.HasChildNodes)
                            {
                                foreach (XmlNode xmlNewProdElementIndvl in xmlNewProdElement.ChildNodes)
                                {
                                    if (!xmlNewProdElementIndvl.Name.Equals("#text"))
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        // GetXPath builds the path that locates, under the
                                        // existing product, the element matching this grandchild
                                        // of the new product.
                                        sb = GetXPath(xmlExProd, xmlNewProdElementIndvl, sb);
                                        // Inserts a position after the first "Product" in the
                                        // path. With i = 2, "Product/CBE/ArtNo" becomes
                                        // "Product[2]/CBE/ArtNo".
                                        if (sb.ToString().Contains("Product"))
                                        {
                                            int index = sb.ToString().IndexOf("Product");
                                            index += "Product".Length;
                                            sb.Insert(index, string.Format("[{0}]", i.ToString()));
                                        }
                                        if (sb.Length > 0)
                                        {
                                            string path = sb.ToString();
                                            xmlInnerProd = xmlExProd.SelectSingleNode(path);
                                            if (!IsAttributesSame(xmlNewProdElementIndvl, xmlInnerProd))
                                            {
                                                isMatch = false;
                                                break;
                                            }
                                            // Quantity and Count may differ without breaking a
                                            // match. For element nodes Value is null on both
                                            // sides, so the decision rests on the InnerText
                                            // comparison that follows.
                                            if (xmlNewProdElementIndvl.Name != "Quantity" && xmlNewProdElementIndvl.Name != "Count")
                                            {
                                                if (xmlInnerProd == null || xmlNewProdElementIndvl.Value != xmlInnerProd.Value)
                                                {
                                                    isMatch = false;
                                                    break;
                                                }
                                                else if (xmlInnerProd == null || xmlNewProdElementIndvl.InnerText != xmlInnerProd.InnerText)
                                                {
                                                    isMatch = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Returns as soon as one existing node matches, so a later duplicate is
                        // never reported.
                        if (isMatch)
                        {
                            return xmlExProd;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same comparison as the overload above, but the list entry at the 0-based position
        /// skipProductIndex is skipped, so an entry can be compared against the rest of the basket.
        /// System entries are searched through their nested Product children.
        /// </summary>
        private XmlNode CheckIfProductExists(XmlNode xmlNewProduct, XmlNodeList xmlExistingProductList, int skipProductIndex)
        {
            if (xmlNewProduct != null)
            {
                int i = -1;
                // isMatch is set to true again before each candidate. A false left over from an
                // earlier candidate does not carry into the next one.
                bool isMatch = true;
                XmlNode xmlInnerProd = null;
                foreach (XmlNode xmlExProd in xmlExistingProductList)
                {
                    i++;
                    // i starts at -1 and is raised before this test, so it equals the entry's
                    // 0-based list position.
                    if (i != skipProductIndex)
                    {
                        if (xmlExProd.Name == "System")
                        {
                            // For a System entry, each nested Product is a candidate. j counts
                            // those nested products and is the number inserted into the XPath
                            // below.
                            XmlNodeList xmlNewExistProdList = xmlExProd.SelectNodes("Product");
                            int j = -1;
                            foreach (XmlNode xmlNewExProd in xmlNewExistProdList)
                            {
                                j++;
                                if (IsAttributesSame(xmlNewProduct, xmlNewExProd))
                                {
                                    isMatch = true;
                                    foreach (XmlNode xmlNewProdElement in xmlNewProduct)
                                    {
                                        if (xmlNewProdElement.Attributes.Count > 0)
                                        {
                                            xmlInnerProd = xmlNewExProd.SelectSingleNode(xmlNewProdElement.Name);
                                            if (!IsAttributesSame(xmlNewProdElement, xmlInnerProd))
                                            {
                                                isMatch = false;
                                            }
                                        }

                                        if (xmlNewProdElement.HasChildNodes)
                                        {
                                            foreach (XmlNode xmlNewProdElementIndvl in xmlNewProdElement.ChildNodes)
                                            {
                                                if (!xmlNewProdElementIndvl.Name.Equals("#text"))
                                                {
                                                    StringBuilder sb = new StringBuilder();
                                                    sb = GetXPath(xmlNewExProd, xmlNewProdElementIndvl, sb);
                                                    if (sb.ToString().Contains("Product"))
                                                    {
                                                        int index = sb.ToString().IndexOf("Product");
                                                        index += "Product".Length;
                                                        // The nested product's counter j becomes the
                                                        // position predicate after "Product" in the path.
                                                        sb.Insert(index, string.Format("[{0}]", j.ToString()));
                                                    }
                                                    if (sb.Length > 0)
                                                    {
                                                        string path = sb.ToString();
                                                        xmlInnerProd = xmlNewExProd.SelectSingleNode(path);
                                                        if (!IsAttributesSame(xmlNewProdElementIndvl, xmlInnerProd))
                                                        {
                                                            isMatch = false;
                                                            break;
                                                        }
                                                        // Quantity and Count text is not compared here
                                                        // either. Value is null for element nodes, so
                                                        // InnerText decides the match.
                                                        if (xmlNewProdElementIndvl.Name != "Quantity" && xmlNewProdElementIndvl.Name != "Count")
                                                        {
                                                            if (xmlNewProdElementIndvl.Value != xmlInnerProd.Value)
                                                            {
                                                                isMatch = false;
                                                                break;
                                                            }
                                                            else if (xmlNewProdElementIndvl.InnerText != xmlInnerProd.InnerText)
                                                            {
                                                                isMatch = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (isMatch)
                                    {
                                        // A match on a nested product returns the enclosing System
                                        // node, not the nested Product itself.
                                        return xmlExProd;
                                    }
                                }
                            }
                        }
                        else if (IsAttributesSame(xmlNewProduct, xmlExProd))
                        {
                            isMatch = true;
                            foreach (XmlNode xmlNewProdElement in xmlNewProduct)
                            {
                                if (xmlNewProdElement.Attributes.Count > 0)
                                {
                                    xmlInnerProd = xmlExProd.SelectSingleNode(xmlNewProdElement.Name);
                                    if (!IsAttributesSame(xmlNewProdElement, xmlInnerProd))
                                    {
                                        isMatch = false;
                                    }
                                }

                                if (xmlNewProdElement.HasChildNodes)
                                {
                                    foreach (XmlNode xmlNewProdElementIndvl in xmlNewProdElement.ChildNodes)
                                    {
                                        if (!xmlNewProdElementIndvl.Name.Equals("#text"))
                                        {
                                            StringBuilder sb = new StringBuilder();
                                            sb = GetXPath(xmlExProd, xmlNewProdElementIndvl, sb);
                                            if (sb.ToString().Contains("Product"))
                                            {
                                                int index = sb.ToString().IndexOf("Product");
                                                index += "Product".Length;
                                                sb.Insert(index, string.Format("[{0}]", i.ToString()));
                                            }
                                            if (sb.Length > 0)
                                            {
                                                string path = sb.ToString();
                                                xmlInnerProd = xmlExProd.SelectSingleNode(path);
                                                if (!IsAttributesSame(xmlNewProdElementIndvl, xmlInnerProd))
                                                {
                                                    isMatch = false;
                                                    break;
                                                }
                                                if (xmlNewProdElementIndvl.Name != "Quantity" && xmlNewProdElementIndvl.Name != "Count")
                                                {
                                                    if (xmlNewProdElementIndvl.Value != xmlInnerProd.Value)
                                                    {
                                                        isMatch = false;
                                                        break;
                                                    }
                                                    else if (xmlNewProdElementIndvl.InnerText != xmlInnerProd.InnerText)
                                                    {
                                                        isMatch = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            if (isMatch)
                            {
                                // Returns the first matching entry after the skipped one is
                                // excluded, or null from below when nothing matches.
                                return xmlExProd;
                            }
                        }
                    }
                }
            }
            return null;
        }



        #endregion
        #endregion
    }
}
