/*
 * Keeps the product basket XML file on disk and adds a calculated system to it. Both basket
 * methods resolve the data folder the same way. They start from an existing file, or from an empty
 * layout of an XML declaration and a PRODUCTBASKET root with Version 1.0, build the document in
 * memory and save it back through a writer that truncates the file. Basket maintenance renumbers
 * ProductIndex when entries lack it or repeat it. Export builds one System element holding a
 * product per component result, adds CBE data from the shared system data, saves, and on success
 * writes the SDF data file from the same document. The port lookup matches a configured connection
 * set against the current connections and maps each port to a portlet/side pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections;
using System.Linq;

using System.Data;
using static SELDALIX.SSP.UserControls.ConnImpact.Utils;


namespace SELDALIX.SSP.Utilities.ProductBasket
{
    public partial class ProductExport
    {
        #region Members


        #endregion

          #region Function
        /// <summary>
        /// Returns a map from port to "Portlet/Side" taken from the first configuration set whose
        /// key matches the current connections. It returns an empty map when nothing matches or
        /// both connection sources are null, and null when any step throws.
        /// </summary>
        private Dictionary<string, string> GetCalcPortInfoWithSide(CalculationResult crResult, Dictionary<string, PortConfiguration[]> dicPortConfigInfoForPS, List<string> sideList)
        {
            try
            {
                PortConfiguration[] portConfigInfoForPS = null;
                List<string> calcConnection = new List<string>();
                List<List<string>> listForCalcConnectionsInOneSet = new List<List<string>>();
                Dictionary<string, string> dicPortInfoForProduct = new Dictionary<string, string>();


                #region Get PortConfiguraion info for CalculationResult (currently, selected)

                if (crResult != null)
                {
                    // The connection names are the keys of the result's HeatExchangerData; for any
                    // other UserData type the as-cast gives null, the loop throws and the method
                    // returns null.
                    foreach (string port in (crResult.UserData as HeatExchangerData).Connections.Keys)
                    {
                        calcConnection.Add(port);
                    }

                }

                #endregion

                // A non-null sideList replaces the connections read from crResult entirely, so
                // crResult only counts when sideList is null.
                if (sideList != null)
                {
                    calcConnection = sideList;
                }

                #region Get separated user configured portConfiguration info
                if (dicPortConfigInfoForPS != null)
                {
                    foreach (string connKey in dicPortConfigInfoForPS.Keys)
                    {
                        int searchConnMatchCount = 0;
                        List<string> tempConnInSetInHERXML = new List<string>();
                        tempConnInSetInHERXML.Add(connKey);
                        // Each key is a group of connection names separated by commas or slashes;
                        // for example "A,B/C,D" splits into four names.
                        string[] tempEachConn = tempConnInSetInHERXML[0].Split(',', '/');

                        foreach (string each in tempEachConn)
                        {
                            // Contains is an exact, case-sensitive lookup, so a name that keeps
                            // spaces around a separator does not match.
                            if (calcConnection.Contains(each))
                            {
                                searchConnMatchCount++; //matched count
                            }
                        }

                        // A set is taken only when exactly 4 or 6 of its names are current
                        // connections. With key "A,B/C,D" and connections A, B, C and D the count
                        // is 4 and the set matches; 3 or 5 do not. Keys are scanned in dictionary
                        // order and the break keeps the first match.
                        if (searchConnMatchCount == 4 || searchConnMatchCount == 6) // found connection information as current connection from HER file loaded
                        {
                            portConfigInfoForPS = dicPortConfigInfoForPS[connKey];
                            foreach (PortConfiguration oneElement in portConfigInfoForPS)
                            {
                                string portPairForPS = string.Format("{0}/{1}", oneElement.Portlet.ToString(),
                                                                      oneElement.Side.ToString());
                                // Add throws on a Port already in the map, which ends in the catch
                                // and a null result; a portlet 3 on side 1 is stored as "3/1".
                                dicPortInfoForProduct.Add(oneElement.Port.ToString(), portPairForPS);

                            }
                            break;
                        }
                    }
                }
                #endregion

                return dicPortInfoForProduct;
            }
            catch (Exception)
            {
                // A failure gives null rather than an empty map, so callers can tell "no match"
                // from "error".
                return null;
            }


        }
          #endregion



        /// <summary>
        /// Common function which are used for maintenance of the Select Product Basket after Export.
        /// </summary>
        internal static void CheckProductIndexAndUpdateProductBasketData()
        {
            // If the folder step below throws, the user sees the init message and execution goes
            // on with Path as it stood at that point.
            string Path = string.Empty;
            string fileName = Properties.Settings.Default.ProductBasketFileName;

            try
            {
                bool folderExists = Directory.Exists(Properties.Settings.Default.SDFDataPath);
                // An empty or missing configured folder falls back to
                // Personal\SELDALIX\SSP\Products. That folder is created if absent and written
                // back to the setting, so later lookups use it directly.
                if (Properties.Settings.Default.SDFDataPath.Equals("") || !folderExists)
                {
                    Path = System.Environment.GetFolderPath(
                                         System.Environment.SpecialFolder.Personal)
                                         + @"\SELDALIX\SSP\Products";
                    Directory.CreateDirectory(Path);
                    Properties.Settings.Default.SDFDataPath = Path;
                }
                else
                {
                    Path = Properties.Settings.Default.SDFDataPath;
                }
            }
            catch
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ProblemInInit", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Problem in init"));
            }

           
            XmlDocument xmlProdDoc;
            XmlTextWriter twProdBask;

            // A missing basket is created as an empty file and an empty document is built in
            // memory. The creating writer is closed at once, so the content reaches disk only
            // through the save at the end.
            if (!File.Exists(Path + @"\" + fileName))
            {
                //Create empty products file.
                twProdBask = new XmlTextWriter(File.Create(Path + @"\" + fileName), null);
                xmlProdDoc = new XmlDocument();

                // Write the <xml> element.
                XmlNode xmlDecNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmlProdDoc.AppendChild(xmlDecNode);

                // Write the <PRODUCTBASKET> element
                XmlElement rootNode = xmlProdDoc.CreateElement("PRODUCTBASKET");
                rootNode.SetAttribute("Version", "1.0");
                xmlProdDoc.AppendChild(rootNode);

                twProdBask.Close();
            }

            else
            {
                try
                {

                    xmlProdDoc = new XmlDocument();
                    xmlProdDoc.Load(Path + @"\" + fileName);

                }
                catch (Exception)
                {

                    // A file that fails to load is treated as unusable: it and the SDF data file
                    // in the same folder are deleted and replaced by the empty layout.
                    xmlProdDoc = new XmlDocument();
                    System.IO.File.Delete(Path + @"\" + fileName);
                    System.IO.File.Delete(Path + @"\" + 
                                          SELDALIX.SSP.Properties.Settings.Default.SDFDataFileName);
                    twProdBask = new XmlTextWriter(File.Create(Path + @"\" + fileName), null);

                    // Write the <xml> element.
                    XmlNode xmlDecNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmlProdDoc.AppendChild(xmlDecNode);

                    // Write the <PRODUCTBASKET> element
                    XmlElement rootNode = xmlProdDoc.CreateElement("PRODUCTBASKET");
                    rootNode.SetAttribute("Version", "1.0");
                    xmlProdDoc.AppendChild(rootNode);

                    twProdBask.Close();

                }
            }

            // FileMode.Create truncates the file, so the final Save replaces its whole content
            // with the in-memory document.
            twProdBask = new XmlTextWriter(File.Open(Path + @"\" + fileName, FileMode.Create,
                          FileAccess.ReadWrite), null);
            XmlElement root = xmlProdDoc.DocumentElement;
            // Only direct Product and System children of the root are checked, in document order.
            XmlNodeList xmlNodes = root.SelectNodes("Product | System");
            string tempPdtIndex = string.Empty;
            // Set on the first node that lacks ProductIndex or repeats an index already seen,
            // which also stops the scan.
            bool repeatingValue = false;
            ArrayList productsList = new ArrayList();

            if (xmlNodes.Count > 0)
            {
                for (int i = 0; i < xmlNodes.Count; i++)
                {
                    XmlNode node = xmlNodes[i];
                    if ((node as XmlElement).HasAttribute("ProductIndex") && !repeatingValue)
                    {
                        tempPdtIndex = node.Attributes["ProductIndex"].Value.ToString();
                        if (!productsList.Contains(tempPdtIndex))
                        {
                            productsList.Add(tempPdtIndex);
                        }
                        else
                        {
                            repeatingValue = true;
                            break;
                        }
                    }
                    else
                    {
                        repeatingValue = true;
                        break;
                    }
                }

                // Any problem renumbers every Product and System node to its position. For indices
                // 0, 1, 1 the repeat at the third node triggers this and they become 0, 1, 2.
                // Indices that are all present and unique but not sequential, such as 0, 5, 2, are
                // left unchanged.
                if (repeatingValue == true)
                {
                    for (int i = 0; i < xmlNodes.Count; i++)
                    {
                        XmlNode node = xmlNodes[i];
                        // Every branch ends with ProductIndex set to i; the checks only decide
                        // between editing the existing attribute and adding a new one.
                        if ((node as XmlElement).HasAttributes == true)
                        {
                            if (node.Attributes["ProductIndex"] != null)
                            {
                                XmlAttribute attrProductIndex = node.Attributes["ProductIndex"];
                                attrProductIndex.Value = i.ToString();
                            }
                            else
                            {
                                (node as XmlElement).SetAttribute("ProductIndex", i.ToString());
                            }
                        }
                        else
                        {
                            (node as XmlElement).SetAttribute("ProductIndex", i.ToString());
                        }
                    }
                }
            }

            //Save the XML.
            xmlProdDoc.Save(twProdBask);
            // The document is saved even when nothing was renumbered, so each call rewrites the
            // file.
            twProdBask.Close();
        }



        /// <summary>
        /// Exports the selected plate heat exchanger to the selectproductbasket
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="appResult">The application result.</param>
        /// <param name="quoteExtraDataList">The quote extra data of each component.</param>
        internal XmlElement ExportToProductBasket(object sender, ApplicationResult appResult, 
                                                  QuoteExtraData[] quoteExtraDataList)
        {
            // Create data elements which might need to be updated from forms.
            DataTable dtBlock = null;
            // The tables and the row array are passed by ref into every product builder call, so
            // whatever one component's call leaves in them is seen by the next.
            DataTable dtPricing = null;
            DataTable m_dtCBEController = null;
            DataRow[] oldDrArray = null;

            try
            {

                string Path = string.Empty;
                string fileName = Properties.Settings.Default.ProductBasketFileName;

                // Same folder fallback as in CheckProductIndexAndUpdateProductBasketData, with the
                // same message on failure.
                try
                {
                    bool folderExists = Directory.Exists(Properties.Settings.Default.SDFDataPath);
                    if (Properties.Settings.Default.SDFDataPath.Equals("") || !folderExists)
                    {
                        Path = System.Environment.GetFolderPath(
                                             System.Environment.SpecialFolder.Personal)
                                             + @"\SELDALIX\SSP\Products";
                        Directory.CreateDirectory(Path);
                        Properties.Settings.Default.SDFDataPath = Path;
                    }
                    else
                    {
                        Path = Properties.Settings.Default.SDFDataPath;
                    }
                }
                catch
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ProblemInInit", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Problem in init"));
                }

                #region Create *.xml

                //if Tag for adding Products Needs to be Appended.
                if (Properties.Settings.Default.AddingProductToBasketSetting ==
                    (AddingProductToPBSetting)Enum.Parse(typeof(AddingProductToPBSetting), "Appending", true))
                {
                    //Check if file don't exist.
                    if (!File.Exists(Path + @"\" + fileName))
                    {
                        //Create empty products file.
                        twProdBask = new XmlTextWriter(File.Create(Path + @"\" + fileName), null);
                        // In appending mode an absent file gets the empty layout and its creating
                        // writer is closed at once. xmlProdDoc, twProdBask and xmlSystem are not
                        // declared in this method, so they are class members that keep their
                        // values between calls.
                        xmlProdDoc = new XmlDocument();

                        // Write the <xml> element.
                        XmlNode xmlDecNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                        xmlProdDoc.AppendChild(xmlDecNode);

                        // Write the <PRODUCTBASKET> element
                        XmlElement rootNode = xmlProdDoc.CreateElement("PRODUCTBASKET");
                        rootNode.SetAttribute("Version", "1.0");
                        xmlProdDoc.AppendChild(rootNode);

                        twProdBask.Close();
                    }
                    else
                    {
                        try
                        {

                            // An existing basket is loaded, so the new System is added after its
                            // current entries. If loading fails, the file and the SDF data file
                            // are removed and export starts from an empty basket.
                            xmlProdDoc = new XmlDocument();
                            //load the XML.
                            xmlProdDoc.Load(Path + @"\" + fileName);

                        }
                        catch (Exception)
                        {

                            xmlProdDoc = new XmlDocument();
                            System.IO.File.Delete(Path + @"\" + fileName);
                            System.IO.File.Delete(Path + @"\" + 
                                                  SELDALIX.SSP.Properties.Settings.Default.SDFDataFileName);
                            twProdBask = new XmlTextWriter(File.Create(Path + @"\" + fileName), null);

                            // Write the <xml> element.
                            XmlNode xmlDecNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                            xmlProdDoc.AppendChild(xmlDecNode);

                            // Write the <PRODUCTBASKET> element
                            XmlElement rootNode = xmlProdDoc.CreateElement("PRODUCTBASKET");
                            rootNode.SetAttribute("Version", "1.0");
                            xmlProdDoc.AppendChild(rootNode);

                            twProdBask.Close();

                        }
                    }
                }
                //if Adding of Products should overwrite the existing ones.
                else if(Properties.Settings.Default.AddingProductToBasketSetting ==
                        (AddingProductToPBSetting)Enum.Parse(typeof(AddingProductToPBSetting), 
                        "NotAppending", true))
                {
                    //Create empty products file.
                    xmlProdDoc = new XmlDocument();
                    // When not appending, the basket and the SDF data file are deleted first, so
                    // the new System becomes the only entry; File.Delete does not throw for a file
                    // that is already absent.
                    System.IO.File.Delete(Path + @"\" + fileName);
                    System.IO.File.Delete(Path + @"\" + 
                                          SELDALIX.SSP.Properties.Settings.Default.SDFDataFileName);
                    twProdBask = new XmlTextWriter(File.Create(Path + @"\" + fileName), null);

                    // Write the <xml> element.
                    XmlNode xmlDecNode = xmlProdDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                    xmlProdDoc.AppendChild(xmlDecNode);

                    // Write the < PRODUCTBASKET > element
                    XmlElement rootNode = xmlProdDoc.CreateElement("PRODUCTBASKET");
                    rootNode.SetAttribute("Version", "1.0");
                    xmlProdDoc.AppendChild(rootNode);

                    twProdBask.Close();
                }

                //Open file stream.
                twProdBask = new XmlTextWriter(File.Open(Path + @"\" + fileName,
                    FileMode.Create, FileAccess.ReadWrite), null);
                // If the setting matched neither value, no branch ran and xmlProdDoc is whatever
                // the member held before this call.
                XmlElement root = xmlProdDoc.DocumentElement;
                XmlNodeList xmlNodes = root.SelectNodes("Product | System");
                int indexVal = 0;
                if (xmlNodes.Count > 0)
                {
                    // The new index is one more than the last Product or System node's
                    // ProductIndex: with a last index of 4 the System gets 5, and with no nodes it
                    // gets 0. A last node without a numeric ProductIndex throws into the outer
                    // catch.
                    indexVal = Convert.ToInt32(xmlNodes[xmlNodes.Count - 1]
                                .Attributes["ProductIndex"].Value) + 1;
                }
                //Create new <System> element.
                xmlSystem = xmlProdDoc.CreateElement("System");
                xmlSystem.SetAttribute("ProductIndex", indexVal.ToString());
                xmlSystem.SetAttribute("Quantity", "1");
                //Write descriptive name to <System> element by createAttribute in system element.
                xmlSystem.SetAttribute("Name", 
                    SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.DisplayName);
                // Name is always written, DisplayName only when the shared system data provides
                // one.
                if (SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.DisplayAppName != null)
                {
                    xmlSystem.SetAttribute("DisplayName", 
                    SELDALIX.SSP.UserControls.Calculation_Basket.SystemData.DisplayAppName);
                }
                #endregion
                // i walks ComponentCalculationResults and quoteExtraDataList in step and is passed
                // to the builders as the component's position.
                int i = 0;

                // first Part - Radiator
                foreach (CalculationResult crQuoteCalculationResult in appResult.ComponentCalculationResults)
                {
                    // An alias containing "/2S" goes to the 2S product builder; every other alias
                    // goes to the radiator builder.
                    if (!crQuoteCalculationResult.HeatExchanger.Alias.Contains("/2S"))
                    {

                        // quoteExtraDataList is read by the same position as
                        // ComponentCalculationResults, so it must be at least as long. Otherwise
                        // the index throws and the outer catch saves the basket without this
                        // system and says so.
                        CreateProductData(sender, quoteExtraDataList[i], ref dtBlock,
                                          ref dtPricing, ref m_dtCBEController,
                                          ref oldDrArray, i, crQuoteCalculationResult);

                    }
                    else // second Part -  2S
                    {
                        CreateProductData2S(sender, quoteExtraDataList[i], ref dtBlock,
                                          ref dtPricing, ref m_dtCBEController,
                                          ref oldDrArray, i, crQuoteCalculationResult);
                    }


                    // Append the <Product> element within the <System> element
                    xmlSystem.AppendChild(xmlProduct);
                    i++;
                }

                bool successfull = false;

                // Create CBE in product basket by old dataRow array way
                #region Create CBE of System in product basket.

                try
                {
                    // Product information
                    int itemno = 0;
                    // itemno, as a string, is the key into SystemData.Products, so those products
                    // must be keyed "0", "1" and so on, in the same order as
                    // ComponentCalculationResults.
                    DataRow[] oldDrArrList = null;

                    foreach (CalculationResult crQuoteCalculationResult in appResult.ComponentCalculationResults)
                    {
                        m_dtCBEController = SELDALIX.SSP.UserControls.Calculation_Basket.SystemData
                                                .Products[itemno.ToString()].ProdSelDataSet.Tables["CBEMeas"];
                        // Only CBEMeas rows whose XPC equals the product's ExXPC are passed on;
                        // the value is placed in single quotes inside a DataTable filter
                        // expression.
                        oldDrArrList = m_dtCBEController.Select("XPC='" + SELDALIX.SSP.UserControls.Calculation_Basket.SystemData
                                                .Products[itemno.ToString()].ExXPC + "'");

                        // The same "/2S" alias test picks the CBE writer, so each component gets
                        // matching product and CBE handling.
                        if (crQuoteCalculationResult.HeatExchanger.Alias.Contains("/2S"))
                        {

                            #region Present 2S Part in Product Basket

                            AppendCBEToPB_2S(crQuoteCalculationResult, ref xmlSystem, itemno, oldDrArrList);

                            #endregion

                        }
                        else
                        {
                            #region Present Radiator in Product Basket
                            AppendCBEToPB_Radiator(crQuoteCalculationResult, ref xmlSystem, itemno, oldDrArrList);
                            #endregion
                        }
                        itemno++;
                    }

                    // The System is attached to the root only after every component's CBE data is
                    // in place, so a failure in this loop leaves the basket without it.
                    root.AppendChild(xmlSystem);
                    successfull = true;

                }
                catch (Exception)
                {
                    // Rethrowing lets the finally block save and close the file first, then passes
                    // control to the outer catch.
                    throw;
                }
                finally
                {
                    // Save the XML.
                    xmlProdDoc.Save(twProdBask);
                    // On success and failure alike the basket is saved, with the new System only
                    // if it was attached, and the writer is released.
                    twProdBask.Close();
                    // The SDF data file is generated only after a successful attach, and from the
                    // document as just saved.
                    if (successfull)
                    {
                        // For export to SDF

                        GenerateSDFDataFile(xmlProdDoc);
                    }

                }
                #endregion
                root.AppendChild(xmlSystem);
            }
            catch (Exception)
            {
                // Save the XML.
                if (twProdBask != null && twProdBask.WriteState != WriteState.Closed)
                {
                    xmlProdDoc.Save(twProdBask);
                    twProdBask.Close();
                }
                // The basket is kept without the system, and the user is told, as for a single product.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.UnableToAddTheProductToTheBasket", Properties.Settings.Default.WorkingLanguage, "Unable to add the product to the basket.\nContact your administrator"), "Product Basket", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // The System element is returned only when it was written into the basket.
            return xmlSystem;

        }

    }
}
