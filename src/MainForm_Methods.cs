/*
 * Part of MainForm that builds connection data for products and keeps the toolbar in step with the
 * MDI tabs. ConnectionLayouts asks the engine for candidate port layouts and narrows them to ports
 * the product offers. The two GetAvailableConnections overloads turn a product's F1–F6 and P1–P6
 * fields into port/description pairs that can serve as that list of offered ports. Product basket
 * XML is edited through AddPBXMLElement. The tab-strip handlers rebind filterDropDown to the
 * calculation on the active tab and clear it when the start page or no tab is active.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Utilities;
#endregion

namespace SELDALIX.SSP
{
    /// <summary>
    /// Class main form
    /// </summary>
    internal partial class MainForm : Form
    {
       /// <summary>
       /// Function to return all possible connection layouts
       /// </summary>
       /// <param name="CalcType"></param>
       /// <param name="XPC"></param>
       /// <param name="countercurrent"></param>
       /// <param name="crossconnected"></param>
       /// <param name="portswitch"></param>
       /// <param name="lstAvailablePortConfigurations"></param>
       /// <returns>Connection layout as array of strings, i.e CalcMain_LayoutCBPC_DisplayValue</returns>         
        public string[] ConnectionLayouts(string CalcType, string[] XPC, bool countercurrent, bool crossconnected,
            bool portswitch,System.Collections.Generic.List<KeyValuePair<string, string>> lstAvailablePortConfigurations)
        {
            string[] connectionlayout = null;
            // XPC must hold at least six entries: index 5 is the plate category and index 1 the
            // code tested for a leading "D". A shorter array throws here, before the try, so the
            // exception reaches the caller instead of the message box.
            string sPlateCategory = XPC[5];
            string sXPC = XPC[1];
            string sMiddlePlateType = string.Empty;
            System.Collections.Generic.List<string> lstPortConfigurations = new System.Collections.Generic.List<string>();

            try
            {
                // A code starting with "D" wins over the plate category. For example, XPC[1] =
                // "D12" gives "TrueDual" even when XPC[5] is "D"; otherwise a category of "D"
                // gives "BacktoBack".
                if (sXPC.StartsWith("D"))
                {
                    sMiddlePlateType = "TrueDual";
                }
                else if (sPlateCategory == "D")
                {
                    sMiddlePlateType = "BacktoBack";
                }

                // Only calculation types containing "Dual" are renamed, so "CalcDual" becomes
                // "CalcTrueDual" or "CalcBacktoBack". Types without "Dual", or products with
                // neither plate kind, pass through unchanged.
                if (!(sMiddlePlateType == string.Empty) && CalcType.Contains("Dual"))
                    CalcType = CalcType.Replace("Dual", sMiddlePlateType);
                connectionlayout = global::SSP.Engine.ConnectionCalculations.ConnectionLayouts(CalcType, sPlateCategory,
                      countercurrent, crossconnected, portswitch);

                // Only the keys (port names such as "F1" or "F1/F3") are matched; the descriptions
                // in the pairs are ignored.
                foreach (KeyValuePair<string, string> item in lstAvailablePortConfigurations)
                {
                    lstPortConfigurations.Add(item.Key);
                }

                if (connectionlayout != null && lstPortConfigurations != null)
                for (int i = 0; i < connectionlayout.Length; i++)
                {
                    int cFlag = 0;
                    // Ports are separated by ',' within a side and by '/' between sides, so
                    // "F1,F2/F3,F4" yields four tokens. A token counts once for each time it
                    // appears in the layout.
                    string[] sPortConfig = connectionlayout[i].Split(new char[] { ',', '/' });
                    //checking if all the prefix connection Port Configurations are available in BHE Browser Connections Tab

                    foreach (string item in sPortConfig)
                    {
                        if (lstPortConfigurations.Contains(item))
                        {
                            cFlag++;
                        }

                    }
                    // Only layouts with exactly four or six matched tokens qualify; a layout with
                    // five matches, or with some ports missing, leaves the array as it was.
                    if (cFlag == 4 || cFlag==6)
                    {
                        // This replaces the whole result array with the sides of the qualifying
                        // layout (split on '/'; each keeps its ','-separated ports). The loop bound
                        // then follows the new, shorter array. If the new array is longer than the
                        // index, later entries are the parts just produced.
                        connectionlayout = connectionlayout[i].Split('/');
                    }

                }
            }
            catch
            {
                // Any failure inside the try, such as an engine exception or a null CalcType,
                // returns null after informing the user with a translated message.
                connectionlayout = null;
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorUnableToGetConnectionInformation",
                    Properties.Settings.Default.WorkingLanguage,
                    "Error: Unable to get connection information, due to which Connection data will not be available "),
                    FormTranslator.Translate("SELDALIX.SSP.Header.Text.ConnectionLayoutError",
                    Properties.Settings.Default.WorkingLanguage,
                    "Connection Layout Error"));
            }

            return connectionlayout;
        }

        /// <summary>
        /// Gets available connection("F1" , "Extra") combination from given Data Row of Application Product Table
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns>Returns connection layouts in key , value pair</returns>
        private System.Collections.Generic.List<KeyValuePair<string, string>> GetAvailableConnections(DataRow dataRow)
        {

            // Heights come from the product database's Connections table, looked up by article
            // number.
            DataTable dtConnectionTable = Database.GetDatabase().Products.Tables["Connections"];
            System.Collections.Generic.List<string[]> lstConnections = new System.Collections.Generic.List<string[]>();
            System.Collections.Generic.List<KeyValuePair<string, string>> lstMainConnections = new System.Collections.Generic.List<KeyValuePair<string, string>>();

            // Indices 1–6 read the F1–F6 columns and 7–12 read P1–P6. Each port with a non-empty
            // description is kept as {port name, description, article number}. The DataRow must
            // contain all 24 columns, or the indexer throws.
            for (int i = 1; i < 13; i++)
            {
                if (i <= 6)
                {
                    if (!string.IsNullOrEmpty(dataRow["F" + i + "Desc"].ToString()))
                    {
                        lstConnections.Add(new string[] { "F" + i, dataRow["F" + i + "Desc"].ToString(), dataRow["F" + i].ToString() });

                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(dataRow["P" + (i - 6) + "Desc"].ToString()))
                    {
                        lstConnections.Add(new string[] { "P" + (i - 6), dataRow["P" + (i - 6) + "Desc"].ToString(), dataRow["P" + (i - 6)].ToString() });
                    }

                }
            }

            // Each pass of the outer loop builds one group and removes its members from the list,
            // so the list shrinks every pass and the loop ends.
            while(lstConnections.Count>0)
            {

                string desc = "",arr = "", ArtNo = "";
                int j = 0;
                bool isinitilized =true;
                while (j < lstConnections.Count)
                {
                    // The first remaining entry seeds the group. It is removed at j = 0, so j
                    // still points at the next candidate.
                    if (isinitilized)
                    {
                        arr = lstConnections[j][0];
                        desc = lstConnections[j][1];
                        ArtNo = lstConnections[j][2];
                        isinitilized = false;
                        lstConnections.RemoveAt(j);
                        
                    }
                    else if (desc.Contains(lstConnections[j][1]))
                    {
                        // A later entry joins the group when its description is a substring of the
                        // seed's description. For example, F1 "DN25" and P2 "DN25" give the key
                        // "F1/P2" with description "DN25".
                        arr = arr + "/" + lstConnections[j][0];
                        lstConnections.RemoveAt(j);
                    }
                    else
                    {
                        j++;
                    }
                    // After each step either j grows by one or the list loses one entry, so j
                    // reaches Count exactly once the scan is done. This check, not the loop
                    // condition, closes the group.
                    if (j == lstConnections.Count)
                    {
                        // A group is recorded only if its seed's article number is not the text
                        // "null", the same literal that AddPBXMLElement writes for empty values.
                        // The seed's entries are removed either way, so a dropped group's ports do
                        // not reappear.
                        if(ArtNo != "null")
                        { 
                            // Single quotes are doubled so the article number can sit inside the
                            // quoted DataTable.Select filter. When no row matches, the description
                            // is used without a height suffix.
                            DataRow[] row = dtConnectionTable.Select("ArtNo ='" + ArtNo.Replace("'", "''") + "' ");
                            string height = row.Length > 0 ? " (" +row[0]["Height"].ToString() + ")" : "";
                            lstMainConnections.Add(new KeyValuePair<string, string>(arr, desc + height));
                        }
                        break;
                    }

                }

            }

            return lstMainConnections;
        }


        /// <summary>
        /// Gets available connection("F1" , "Extra") combination from given XMLNode of Application Product Table
        /// </summary>
        /// <param name="xmlCBEData"></param>
        /// <returns>Returns connection layouts in Key Vlaue Pair</returns>
        private System.Collections.Generic.List<KeyValuePair<string, string>> GetAvailableConnections(XmlNode xmlCBEData)
        {

            DataTable dtConnectionTable = Database.GetDatabase().Products.Tables["Connections"];
            System.Collections.Generic.List<string[]> lstConnections = new System.Collections.Generic.List<string[]>();
            System.Collections.Generic.List<string> lstArtNo = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<KeyValuePair<string, string>> lstMainConnections = new System.Collections.Generic.List<KeyValuePair<string, string>>();
            // Same port fields as the DataRow overload, read from child nodes. A missing or empty
            // description node skips the port, but if the description exists the matching F or P
            // node must exist too.
            for (int i = 1; i < 13; i++)
            {
                if (i <= 6)
                {
                    if (xmlCBEData.SelectSingleNode("F" + i + "Desc") != null &&
                        !string.IsNullOrEmpty(xmlCBEData.SelectSingleNode("F" + i + "Desc").InnerText))
                    {
                        lstConnections.Add(new string[] { "F" + i, xmlCBEData.SelectSingleNode("F" + i + "Desc").InnerText, xmlCBEData.SelectSingleNode("F" + i).InnerText });

                    }
                }
                else
                {
                    if (xmlCBEData.SelectSingleNode("P" + (i - 6) + "Desc") != null &&
                        !string.IsNullOrEmpty(xmlCBEData.SelectSingleNode("P" + (i - 6) + "Desc").InnerText))
                    {
                        lstConnections.Add(new string[] { "P" + (i - 6), xmlCBEData.SelectSingleNode("P" + (i - 6) + "Desc").InnerText, xmlCBEData.SelectSingleNode("P" + (i - 6)).InnerText });
                    }

                }
            }
            // Unlike the DataRow overload, ports are not grouped. listArtNo holds article numbers
            // and lstArtNo the matching port names at the same positions, so i1 pairs them.
            System.Collections.Generic.List<string> listArtNo = new System.Collections.Generic.List<string>();
            foreach (string[] connlistItem in lstConnections)
            {
                if (connlistItem[2] != "null")
                {
                    listArtNo.Add(connlistItem[2]);
                    lstArtNo.Add(connlistItem[0]);
                }
            }

            int i1 = 0;
            string conncatenatedDesc = string.Empty;
            foreach (string artNo in listArtNo)
            {
                if (artNo != "null")
                {
                    // The value becomes "Denomination(Height)" with no space before the bracket,
                    // whereas the DataRow overload appends " (Height)" to the description.
                    DataRow[] data = dtConnectionTable.Select("ArtNo ='" + artNo.Replace("'", "''") + "' ");
                    // As in the DataRow overload, a port whose article is absent from the
                    // Connections table keeps its own description, without a height.
                    conncatenatedDesc = data.Length > 0 ? data[0]["Denomination"].ToString() + "(" + data[0]["Height"].ToString() + ")" : lstConnections.Find(c => c[0] == lstArtNo[i1])[1];
                    lstMainConnections.Add(new KeyValuePair<string, string>(lstArtNo[i1], conncatenatedDesc));
                }
                i1++;
            }
            listArtNo.Clear();
            return lstMainConnections;
        }

        /// <summary>
        /// Adds New Elements To Existing Entries In the Product Basket XML
        /// </summary>
        /// <param name="ElementName"></param>
        /// <param name="Value"></param>
        /// <param name="Unit"></param>
        /// <param name="rootElement"></param>
        /// <param name="xmlDocument"></param>
        private void AddElementToExistingProductBasketXML(string ElementName, string Value, string Unit, XmlElement rootElement, XmlDocument xmlDocument)
        {

            // The indexer returns only the first child with that name, so if several exist just
            // one is removed.
            if (rootElement[ElementName] != null)
            {
                rootElement.RemoveChild(rootElement[ElementName]);
            }
            // The replacement is prepended, so it becomes the root's first child rather than
            // taking the old element's position.
            XmlElement element = AddPBXMLElement(ElementName, Value, rootElement, xmlDocument);
            element.SetAttribute("Unit", Unit);
        }

        /// <summary>
        /// Function to add an XmlElement
        /// </summary>
        /// <param name="Elementname"></param>
        /// <param name="Value"></param>
        /// <param name="xmlRoot"></param>
        /// <param name="xmlProdDoc"></param>
        /// <returns></returns>
        private XmlElement AddPBXMLElement(string Elementname, string Value, XmlElement xmlRoot, XmlDocument xmlProdDoc)
        {

            XmlElement newElem = xmlProdDoc.CreateElement(Elementname);
            // Null or empty values are stored as the literal text "null", so a readable node
            // always exists.
            if (Value == null || Value.Equals(""))
                Value = @"null";
            newElem.InnerText = Value;
            xmlRoot.PrependChild(newElem);
            return newElem;
        }

        /// <summary>
        /// REmoves Illegal Characters such as "/"," " , "-" , ","
        /// </summary>
        /// <param name="p"></param>
        /// <returns>returns string corresponding to entricve illegal charcters</returns>
        private string RemoveIllegalChars(string p)
        {
            // For example, "DN 25/F-1,2" becomes "DN25F12". Characters are removed, never
            // replaced.
            string[] strArr = { @"/", @" ", @"-", @"," };
            foreach (string data in strArr)
            {
                p = p.Replace(data, "");
            }
            return p;
        }

        /// <summary>
        /// Starts the product browser
        /// </summary>
        public void ProductBrowserStart()
        {
            // Basket data is checked and updated before the SDF data is read, so the dialog and
            // the backup see the updated state.
            Utilities.ProductBasket.ProductExport.CheckProductIndexAndUpdateProductBasketData();
            Utilities.ProductBasket.ProductBasketDataBase.ReadPBSdfData();
            if (Utilities.ProductBasket.ProductBasketDataBase.SDFData != null)
            {
                // The copy is taken before the dialog opens. It is skipped when no SDF data was
                // read, leaving any earlier backup in place.
                Utilities.ProductBasket.ProductBasketDataBase.BackupSDFDataBrowser = Utilities.ProductBasket.ProductBasketDataBase.SDFData.Copy();
            }

            // The dialog is modal; quotes started in it come back through
            // BrowseProducts_StartQuote while it is open.
            Dialogs.Products products = new Dialogs.Products();
            products.StartQuote += new Dialogs.Products.StartQuoteHandler(BrowseProducts_StartQuote);
            products.Email = this.License.Email;
            products.StartPosition = FormStartPosition.CenterParent;
            products.ShowDialog();

        }

        /// <summary>
        /// Shows About screen
        /// </summary>
        public void About()
        {
            About a = new About();
            a.ShowDialog(this);
        }

        private void mdiTabStrip1_OnTabSelected(object sender, EventArgs e)
        {
            CalculationBase calc = GetActiveCalculation();

            // ActiveCalculation is updated even when calc is null, such as when the start page is
            // selected. filterDropDown then keeps its previous value.
            ActiveCalculation = calc;

            if (this.toolStripSplitButtonCustomFilters.IsDropDownOpen)
                this.toolStripSplitButtonCustomFilters.CloseDropDown();

            // The split button is given the selected calculation's own filter drop-down, size and
            // state, so filtering always acts on the tab in front.
            if (calc != null)
            {
                this.filterDropDown = calc.FilterDropDown;
                     this.filterDropDown.UpdateToolStripSplitButtonCustom(this.toolStripSplitButtonCustomFilters);
                     this.toolStripSplitButtonCustomFilters.DropDown = this.filterDropDown.FilterDropDown;
                     this.toolStripSplitButtonCustomFilters.SizeDropDown = this.filterDropDown.Size;

                 
                     // The District Energy Application gets its own list of printout languages;
                     // every other calculation uses the general list.
                     if (calc.CalculationName.Equals("District Energy Application"))
                     {
                            AddLanguagesToPrintOutSplitButtonForDE();
                     }
                     else
                     {
                            AddLanguagesToPrintOutSplitButton();
                     }
            }
        }


        private void mdiTabStrip1_OnTabClosing(object sender, EventArgs e)
        {
            CalculationBase calc = GetActiveCalculation();
            if (calc != null)
            {
                // The four handlers are detached before TabClosing, so the closing calculation no
                // longer calls into this form and the form's handlers are not left attached to it.
                calc.ActivateButtons -= new CalculationBase.ActivateButtonsHandler(thisCalc_ActivateButtons);
                calc.StartProductSelectorEvent -= new CalculationBase.StartProductSelectorHandler(tsbProductSelector_Click);
                calc.CreateQuoteEvent -= new CalculationBase.CreateQuoteHandler(MainForm_CreateQuoteEvent);
                calc.AddToBasketEvent -= new CalculationBase.AddToBasketHandler(MainForm_AddToBasketEvent);
                calc.TabClosing();
            }
        }

        private void mdiTabStrip1_OnTabClosed_1(object sender, EventArgs e)
        {
            // With no tabs left, the quote, product selector and connection impact buttons are
            // disabled and the tool panel hidden, since nothing can use them.
            if (MdiChildren.Length == 0)
            {
                this.tsbTheQuote.Enabled = false;
                this.tsbProductSelector.Enabled = false;
                this.tsbConnectionImpact.Enabled = false;
                this.pexToolsMain.Visible = false;
                if (this.toolStripSplitButtonCustomFilters.IsDropDownOpen)
                    this.toolStripSplitButtonCustomFilters.CloseDropDown();
                this.filterDropDown = null;
            }
            if (MdiChildren.Length > 0)
            {
                Form activeMdiChild = ActiveMdiChild;
                // The start page has no calculation, so the filter is unbound rather than left
                // pointing at the closed tab's drop-down.
                if (activeMdiChild.Name.Equals("start"))
                {
                    if (this.toolStripSplitButtonCustomFilters.IsDropDownOpen)
                        this.toolStripSplitButtonCustomFilters.CloseDropDown();
                    this.filterDropDown = null;
                    return;
                }
                CalculationBase calc = GetActiveCalculation();
                if (calc != null)
                {
                    if (this.toolStripSplitButtonCustomFilters.IsDropDownOpen)
                        this.toolStripSplitButtonCustomFilters.CloseDropDown();
                    this.filterDropDown = calc.FilterDropDown;
                    this.filterDropDown.UpdateToolStripSplitButtonCustom(this.toolStripSplitButtonCustomFilters);
                    this.toolStripSplitButtonCustomFilters.DropDown = this.filterDropDown.FilterDropDown;
                    this.toolStripSplitButtonCustomFilters.SizeDropDown = this.filterDropDown.Size;

                }
            }
        }

        private void mdiTabStrip1_AddNewTab(object sender, EventArgs e)
        {
            Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
            if (this.toolStripSplitButtonCustomFilters.IsDropDownOpen)
                this.toolStripSplitButtonCustomFilters.CloseDropDown();
            // The new tab opens on the start page, which has no filter, so the previous
            // calculation's drop-down is released first.
            this.filterDropDown = null;
            pexToolsMain.Visible = true;
            AddStartTab();
        }

        /// <summary>
        /// Gets the Main Form instance
        /// </summary>
        /// <returns></returns>
        internal static MainForm GetMainForm()
        {
            // Returns the static m_MainForm field; as a reference-type static it is null until
            // something assigns it.
            return m_MainForm;
        }
    }
}
