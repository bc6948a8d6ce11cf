/*
 * Builds a quotation printout by calling the Generic layout helper in a fixed order: a header
 * table with logo, header text and version, then a footer table with footer lines, date and page
 * number. The body follows: date, title, model and, unless the short-version setting is on,
 * customer fields, article number, accessories, connection data and fluids. After that come the
 * value-group tables built from TblData, then note, price and service fields, and disclaimer. The
 * partial class's fields (Heading, TblData, ValGroup, FlSide, GenInfo, CBEImageInfo) supply the
 * data, and IsBilingual with GetCombinedString switch captions between one and two printout
 * languages. Any exception stops the layout where it occurs and is shown in a message box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Xml;

using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Dialogs;

namespace SELDALIX.SSP
{
    /// <summary>
    /// The class <see cref="ReportWML"/> is used to generate the printout of the report,
    /// for the purpose of Printout, Preview and creating quotations.
    /// </summary>
    public partial class ReportWML
    {
        #region Create PrintoutDocument
        /// <summary>
        /// Create a Printout Document.
        /// </summary>
        internal void CreatePrintoutDocument(QuoteContent content, string ArtNo, string[] acc, string[] AccDenomination, string displayName, ProductData productData)
        {
            // The whole layout runs in one try block. An exception from a null text field, a
            // missing logo file, a non-numeric plate count or a too-short array ends the build at
            // that point. It then reaches the message box in the catch, and whatever was already
            // added to the document stays in place.
            try
            {
                // Regex.Split on "\n" gives one element per line, and a single empty element for
                // an empty string. Text with Windows line breaks keeps a trailing "\r" on each
                // piece. All three strings must be non-null, because Regex.Split throws on null.
                // The address is split here even when it is later skipped as empty.
                string[] SplittedHeaderText = System.Text.RegularExpressions.Regex.Split(content.HeaderText, "\n");
                string[] SplittedFooterText = System.Text.RegularExpressions.Regex.Split(content.FooterText, "\n");
                string[] SplitCustomerAddress = System.Text.RegularExpressions.Regex.Split(content.CustomerAddress, "\n");

                #region Insert Table into Document

                // The header is a 2 x 2 table with two 50% columns: cell (0,0) holds the logo,
                // cell (0,1) the header text lines, and cell (1,1) the version line.
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 2, 2, new string[] { "50", "50" }, false, false, 0);
                #endregion

                #region Header

                // Both sizes come from the built-in logo resource scaled to 35%. They are passed
                // below for whichever image is chosen, so a user-selected logo gets the same size
                // values as the built-in one.
                double LogoSize = Resources.SELDALIXLogo_Red.Height * 0.35;
                double LogoWidth = Resources.SELDALIXLogo_Red.Width * 0.35;
                // Insert image into table
                Image UserLogo;
                // A null or empty address falls back to the built-in logo. The literal "<None>"
                // suppresses the logo, and any other value is loaded as a file path.
                if (content.UserLogoAdress != null && !content.UserLogoAdress.Equals(""))
                {
                    if (content.UserLogoAdress.Equals("<None>"))
                    {
                        UserLogo = null; // Do not print logo
                    }
                    else
                    {
                        // Image.FromFile throws if the file is missing or is not an image, which
                        // ends the whole printout through the catch at the end.
                        UserLogo = Image.FromFile(content.UserLogoAdress); // Use design or user selected header logo
                    }
                }
                else
                {
                    UserLogo = Resources.SELDALIXLogo_Red;
                }

                // With "<None>" selected the logo cell stays empty; the header text and version
                // are still written.
                if (UserLogo != null)
                {
                    Generic.InsertImageIntoTable(UserLogo, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header, 0, 0, System.Windows.Forms.HorizontalAlignment.Left.ToString(),
                    0, 0, LogoWidth, LogoSize);
                }

                for (int i = 0; i < SplittedHeaderText.Length; i++)
                {
                    if (i == 0)
                    {
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, SplittedHeaderText[i], "Arial", 7, Color.Black, "right", true, false, false);
                    }
                    else
                    {
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, SplittedHeaderText[i], "Arial", 7, Color.Black, "right", true, false, false);
                    }
                }

                // Get SSP version.
                string sspVersion = Utils.GetCurrentSSPVersion();

                // Insert SSP version text at first row under header text.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 1, 1, true, $"SSP G7 - {sspVersion}", "Arial", 9.5, Color.Black, "right", false, false, false);
                #endregion

                #region Footer
                // The footer is a single-row table with columns of 70%, 15% and 15%. Column 0
                // holds the footer text, column 1 the date label and date, and column 2 the page
                // label and page number field.
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new string[] { "70", "15", "15" }, false, true, 0);

                for (int i = 0; i < SplittedFooterText.Length; i++)
                {
                    if (i == 0)
                    {
                        // A footer line that starts with "http" becomes a blue hyperlink whose
                        // shown text and target are both the line itself; other lines are plain
                        // black text. The test is case-sensitive, so a line starting with "HTTP"
                        // stays plain text.
                        if (SplittedFooterText[i].StartsWith("http"))
                        {
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, SplittedFooterText[i], SplittedFooterText[i], "Arial", 7, Color.Blue,
                                "left", true, false, false);
                        }
                        else
                        {
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, SplittedFooterText[i], "Arial", 7, Color.Black, "left", true, false, false);
                        }
                    }
                    else
                    {
                        if (SplittedFooterText[i].StartsWith("http"))
                        {
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, SplittedFooterText[i], SplittedFooterText[i], "Arial", 7, Color.Blue,
                                "left", true, false, false);
                        }
                        else
                        {
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, SplittedFooterText[i], "Arial", 7, Color.Black, "left", true, false, false);
                        }
                    }
                }

                // The "u" format gives the universal sortable pattern "yyyy-MM-dd HH:mm:ssZ"
                // without converting the local time. Keeping the first 10 characters leaves only
                // the "yyyy-MM-dd" part. This one string is used both in the footer and in the
                // body date line.
                DateTime t = DateTime.Now;
                string strDateLine = string.Format("{0:u}", t);
                strDateLine = strDateLine.Substring(0, 10);

                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, GenInfo.sDate, "Arial", 7, Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, strDateLine, "Arial", 7, Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, GenInfo.sPage, "Arial", 7, Color.Black, "left", true, false, false);
                // The page cell gets a page number field rather than a fixed number, added as the
                // second line under the page label.
                Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true, "Arial", 7, Color.Black, "left", true, false, false);
                #endregion

                #region Date
                string strDateEntry = FormTranslator.PrintoutTranslate("Date", SettingsTools.DefaultPrintoutLanguage, "Date");
                // In bilingual mode the caption is rebuilt from the default and secondary printout
                // languages through GetCombinedString. Otherwise only the default-language text
                // from the line above is used. The same two-way choice recurs for the quotation,
                // article number, connection and flow type captions.
                if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                {
                    strDateEntry = GetCombinedString(FormTranslator.PrintoutTranslate("Date", SettingsTools.DefaultPrintoutLanguage, "Date"),
                        FormTranslator.PrintoutTranslate("Date", SettingsTools.SecondaryPrintoutLanguage, "Date"));
                }
                // The date paragraph reads "<caption> : yyyy-MM-dd", right-aligned, and reuses the
                // footer's date string.
                Generic.AddBodyText(string.Format("{0} : {1}", strDateEntry, strDateLine), "Arial", 9.5, "right", string.Empty, true, false, false);
                #endregion

                #region Quotation
                string strQuotation = FormTranslator.PrintoutTranslate("QUOTATION", SettingsTools.DefaultPrintoutLanguage, "QUOTATION");
                if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                {
                    strQuotation = GetCombinedString(FormTranslator.PrintoutTranslate("QUOTATION", SettingsTools.DefaultPrintoutLanguage, "QUOTATION"),
                        FormTranslator.PrintoutTranslate("QUOTATION", SettingsTools.SecondaryPrintoutLanguage, "QUOTATION"));
                }
                // The title line is the display name, a dash, then the quotation caption, for
                // example "<displayName> - <quotation caption>", at 12 points.
                Generic.AddBodyText(string.Format("{0} - {1}", displayName, strQuotation), "Arial", 12, "left", string.Empty, true, false, false);
                #endregion

                #region Heat Exchanger Model
                // The model line uses Heading.sHeatExchangerLabel as caption, then the name from
                // GetHeatExchangerName followed by Heading.sCBEExtraDescription in parentheses, as
                // in "Label : Name (Extra)". A null extra description formats as empty
                // parentheses.
                string strHeatExchangerLabel = GetHeatExchangerName(Heading, true);
                strHeatExchangerLabel = string.Format("{0} ({1})", strHeatExchangerLabel, Heading.sCBEExtraDescription);

                Generic.AddBodyText(string.Format("{0} : {1}", Heading.sHeatExchangerLabel, strHeatExchangerLabel), "Arial", 9.5, "left", string.Empty, true, false, false);
                // An empty 12-point paragraph gives vertical space before the next block; the same
                // spacer call recurs below.
                Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                #endregion

                #region Customer data

                // When the QuoteShortVersion setting is on, everything from customer data through
                // fluids and flow type is skipped, and the printout goes straight to the
                // value-group tables.
                if (!Properties.Settings.Default.QuoteShortVersion)
                {
                    XmlNode NormalCustomer = null;
                    // Each customer field gets its own one-row table with a 15% caption column and
                    // a 60% value column, and only when the field is non-empty, so an unset field
                    // leaves no row at all. The same variable is reused for each of these tables.
                    if (!String.IsNullOrEmpty(content.Customer))
                    {
                        NormalCustomer = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 2, new string[] { "15", "60" }, false, true, 0);
                        string strCustomer = FormTranslator.PrintoutTranslate("CustomerData", SettingsTools.DefaultPrintoutLanguage, "CustomerData");
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 0, false, string.Format("{0}", strCustomer), "Arial", 9.5, Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 1, false, string.Format(": {0}", content.Customer), "Arial", 9.5, Color.Black, "left", false, false, false);
                    }

                    if (!String.IsNullOrEmpty(content.CustomerAddress))
                    {
                        NormalCustomer = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 2, new string[] { "15", "60" }, false, true, 0);
                        // The address caption is the fixed text "Address" in every language, while
                        // the other captions here go through FormTranslator.
                        string strCustomerAddress = "Address";
                        // The first address line goes next to the caption with a ": " prefix.
                        // Every later line is added under it in the value column, indented by two
                        // spaces.
                        for (int i = 0; i < SplitCustomerAddress.Length; i++)
                        {
                            if (i == 0)
                            {
                                Generic.InsertTextIntoTable(NormalCustomer, 0, 0, false, string.Format("{0}", strCustomerAddress), "Arial", 9.5, Color.Black, "left", true, false, false);
                                Generic.InsertTextIntoTable(NormalCustomer, 0, 1, false, string.Format(": {0}", SplitCustomerAddress[i]), "Arial", 9.5, Color.Black, "left", false, false, false);
                            }
                            else
                            {
                                Generic.InsertTextIntoTable(NormalCustomer, 0, 1, true, "  " + SplitCustomerAddress[i], "Arial", 9.5, Color.Black, "left", false, false, false);
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(content.Reference))
                    {
                        NormalCustomer = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 2, new string[] { "15", "60" }, false, true, 0);
                        string strReference = FormTranslator.PrintoutTranslate("Reference", SettingsTools.DefaultPrintoutLanguage, "Reference");
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 0, false, string.Format("{0}", strReference), "Arial", 9.5, Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 1, false, string.Format(": {0}", content.Reference), "Arial", 9.5, Color.Black, "left", false, false, false);
                    }

                    if (!String.IsNullOrEmpty(content.OurRef))
                    {
                        NormalCustomer = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 2, new string[] { "15", "60" }, false, true, 0);
                        string strOurref = FormTranslator.PrintoutTranslate("Our Ref", SettingsTools.DefaultPrintoutLanguage, "Our Ref");
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 0, false, string.Format("{0}", strOurref), "Arial", 9.5, Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(NormalCustomer, 0, 1, false, string.Format(": {0}", content.OurRef), "Arial", 9.5, Color.Black, "left", false, false, false);
                    }

                    Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                    #endregion

                    #region Article Number and Accessories
                    //Add Article numbers
                    if (!String.IsNullOrEmpty(ArtNo) && !ArtNo.Equals("null"))
                    {
                        // For this display name the article number is rebuilt. Characters at
                        // positions 1 to 5 are kept and prefixed with "AB" or "AE" depending on
                        // productData.SelType; position 0 and anything after position 5 are
                        // dropped. For example "X12345Y" becomes "AB12345" when SelType is "B".
                        // ArtNo needs at least six characters here, and any other SelType leaves
                        // it unchanged.
                        if (displayName.Equals("AHRI"))
                        {
                            List<string> ArtNoSplit = new List<string>();
                            // Each character becomes a one-character string so positions can be
                            // picked by index in the switch below.
                            foreach (char s in ArtNo)
                            {
                                ArtNoSplit.Add(s.ToString());
                            }

                            switch (productData.SelType)
                            {
                                case "B":
                                    ArtNo = string.Format("AB{0}{1}{2}{3}{4}", ArtNoSplit[1], ArtNoSplit[2], ArtNoSplit[3], ArtNoSplit[4], ArtNoSplit[5]);
                                    break;

                                case "E":
                                    ArtNo = string.Format("AE{0}{1}{2}{3}{4}", ArtNoSplit[1], ArtNoSplit[2], ArtNoSplit[3], ArtNoSplit[4], ArtNoSplit[5]);
                                    break;
                            }
                        }

                        string ArtNoString = string.Empty;
                        if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                        {
                            ArtNoString = GetCombinedString(FormTranslator.PrintoutTranslate("ArtNo", SettingsTools.DefaultPrintoutLanguage, "Art No"),
                                FormTranslator.PrintoutTranslate("ArtNo", SettingsTools.SecondaryPrintoutLanguage, "Art No"));
                        }
                        else
                        {
                            ArtNoString = FormTranslator.PrintoutTranslate("ArtNo", SettingsTools.DefaultPrintoutLanguage, "Art No");
                        }

                        // The printed number is ArtNo followed by Heading.sPlates as an integer
                        // padded to three digits: "24" gives "...024" and "124" gives "...124".
                        // Int32.Parse throws if sPlates is null or not numeric, ending the build
                        // through the catch.
                        Generic.AddBodyText(string.Format("{0} : {1}{2}", ArtNoString, ArtNo, string.Format("{0:000}", Int32.Parse(Heading.sPlates))), "Arial", 9.5, "left", string.Empty, true, false, false);
                    }

                    //Add accessories
                    if (acc.Length > 0 && AccDenomination.Length > 0)
                    {
                        // Both arrays must be non-empty for the accessory table to print. The loop
                        // walks acc and reads AccDenomination at the same index, so
                        // AccDenomination needs at least as many entries as acc. All entries are
                        // stacked in row 0 under the two caption cells, each as a following line.
                        XmlNode AccInfo = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 2, 2, new string[] { "10", "85" }, false, false, 0);
                        Generic.InsertTextIntoTable(AccInfo, 0, 0, false, string.Format("{0}", "Acc. No."), "Arial", 9.5, Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(AccInfo, 0, 1, false, string.Format("{0}", "Denomination"), "Arial", 9.5, Color.Black, "left", true, false, false);

                        for (int i = 0; i < acc.Length; i++)
                        {
                            Generic.InsertTextIntoTable(AccInfo, 0, 0, true, acc[i], "Arial", 9.5, Color.Black, "left", false, false, false);
                            Generic.InsertTextIntoTable(AccInfo, 0, 1, true, AccDenomination[i], "Arial", 9.5, Color.Black, "left", false, false, false);
                        }
                    }
                    #endregion

                    #region Connection Data
                    // The connection table has two rows and three columns (23%, 7%, 70%). Row 0
                    // holds connection data and row 1 connection locations. Column 0 is the
                    // caption, column 1 the connection name or side, and column 2 the value.
                    XmlNode ConnectionData = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 2, 3, new string[] { "23", "7", "70" }, false, false, 0);

                    // tmpCount tracks the value-group index of the last accepted connection row.
                    // It starts at 0, so rows of group 0 pass the group test. After each accepted
                    // row, any later row from the same group passes too.
                    int tmpCount = 0;
                    if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                    {
                        string ConnectionString = GetCombinedString(FormTranslator.PrintoutTranslate("ConnectionDataTop", SettingsTools.DefaultPrintoutLanguage, "Connection Data"),
                            FormTranslator.PrintoutTranslate("ConnectionDataTop", SettingsTools.SecondaryPrintoutLanguage, "Connection Data"));
                        Generic.InsertTextIntoTable(ConnectionData, 0, 0, true, string.Format("{0}", ConnectionString), "Arial", 9.5, Color.Black, "left", true, false, false);
                    }
                    else
                    {
                        Generic.InsertTextIntoTable(ConnectionData, 0, 0, true, string.Format("{0}", FormTranslator.PrintoutTranslate("ConnectionDataTop", SettingsTools.DefaultPrintoutLanguage, "Connection Data")), "Arial", 9.5, Color.Black, "left", true, false, false);
                    }

                    for (int i = 0; i < this.TblData.Length; i++)
                    {
                        if (TblData[i].sUnits != null)
                        {
                            var ConnectionDatTranslation = FormTranslator.PrintoutTranslate("ConnectionData", SettingsTools.DefaultPrintoutLanguage, "ConnectionData");
                            // A row with units qualifies if its heading contains the translated
                            // connection-data text, belongs to the group held in tmpCount, or
                            // equals the translated connection-height heading. The next check then
                            // drops connection-location rows, which the second loop prints, and
                            // the "Carbon Footprint" row, which this table does not print.
                            if (TblData[i].sHeadCol.Contains(ConnectionDatTranslation) || TblData[i].iValGroupIndex == tmpCount || TblData[i].sHeadCol.Equals(FormTranslator.PrintoutTranslate("ConnectionDataHeight", SettingsTools.DefaultPrintoutLanguage, "Connection Data")))
                            {
                                var connectionLocTranslation = FormTranslator.PrintoutTranslate("ConnectionLocations", SettingsTools.DefaultPrintoutLanguage, "ConnectionLocations");
                                if (!TblData[i].sHeadCol.Contains(connectionLocTranslation) && !TblData[i].sHeadCol.Equals("Carbon Footprint") && !TblData[i].sHeadCol.Equals(FormTranslator.PrintoutTranslate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection Locations")))
                                {
                                    tmpCount = TblData[i].iValGroupIndex;

                                    // The first unit entry is read as a comma-separated list of
                                    // connection names, and it is printed only when its first name
                                    // contains "F" or "P". Each name is written as "<name> -" in
                                    // column 1, with the row's second calculated value in column
                                    // 2. So "F1,F3" gives two lines that both show sCalColVal[1].
                                    string[] splitInfo = TblData[i].sUnits[0].Split(',');
                                    if (splitInfo[0].ToString().Contains("F") || splitInfo[0].ToString().Contains("P"))
                                    {
                                        for (int j = 0; j < splitInfo.Length; j++)
                                        {
                                            Generic.InsertTextIntoTable(ConnectionData, 0, 1, true, string.Format("{0} -", splitInfo[j]), "Arial", 9.5, Color.Black, "left", false, false, false);
                                            Generic.InsertTextIntoTable(ConnectionData, 0, 2, true, TblData[i].sCalColVal[1], "Arial", 9.5, Color.Black, "left", false, false, false);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The locations caption goes into row 1, column 0, with the same bilingual
                    // handling as the data caption above.
                    if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                    {
                        string strConnection = GetCombinedString(FormTranslator.PrintoutTranslate("ConnectionLocations", SettingsTools.DefaultPrintoutLanguage, "Connection Locations"),
                            FormTranslator.PrintoutTranslate("ConnectionLocations", SettingsTools.SecondaryPrintoutLanguage, "Connection Locations"));
                        Generic.InsertTextIntoTable(ConnectionData, 1, 0, true, string.Format("{0}", strConnection), "Arial", 9.5, Color.Black, "left", true, false, false);
                    }
                    else
                    {
                        Generic.InsertTextIntoTable(ConnectionData, 1, 0, true, string.Format("{0}", FormTranslator.PrintoutTranslate("ConnectionLocations", SettingsTools.DefaultPrintoutLanguage, "Connection Locations")), "Arial", 9.5, Color.Black, "left", true, false, false);
                    }

                    // Side is shared across all location rows and never reset, so the first
                    // non-null value printed is labelled Side 1 and every later one Side 2. For
                    // example, values "A" and "B" give "Side 1: A (in / out)" and "Side 2: B (in /
                    // out)", with the in and out words translated.
                    int Side = 1;
                    for (int i = 0; i < this.TblData.Length; i++)
                    {
                        if (TblData[i].sUnits != null)
                        {
                            // Location rows are matched by the literal heading "Connection
                            // locations" or its translation. Only rows whose first unit contains
                            // "/" are printed.
                            if (TblData[i].sHeadCol.Equals("Connection locations") || TblData[i].sHeadCol.Equals(FormTranslator.Translate("ConnectionLocation", SettingsTools.DefaultPrintoutLanguage, "Connection Locations")))
                            {
                                if (TblData[i].sUnits[0].Contains("/")) // Side 1 and Side 2
                                {
                                    tmpCount = TblData[i].iValGroupIndex;
                                    for (int j = 0; j < TblData[i].sCalColVal.Length; j++)
                                    {
                                        if (TblData[i].sCalColVal[j] != null)
                                        {
                                            if (Side == 1)
                                            {
                                                Generic.InsertTextIntoTable(ConnectionData, 1, 1, true, string.Format("{0}:", FormTranslator.PrintoutTranslate("Side1", SettingsTools.DefaultPrintoutLanguage, "Side 1")), "Arial", 9.5, Color.Black, "left", false, false, false);
                                            }
                                            else
                                            {
                                                Generic.InsertTextIntoTable(ConnectionData, 1, 1, true, string.Format("{0}:", FormTranslator.PrintoutTranslate("Side2", SettingsTools.DefaultPrintoutLanguage, "Side 2")), "Arial", 9.5, Color.Black, "left", false, false, false);
                                            }

                                            Generic.InsertTextIntoTable(ConnectionData, 1, 2, true, string.Format("{0} (" + FormTranslator.PrintoutTranslate("In", SettingsTools.DefaultPrintoutLanguage, "in") + " / " + FormTranslator.PrintoutTranslate("Out", SettingsTools.DefaultPrintoutLanguage, "out") + ")", TblData[i].sCalColVal[j]), "Arial", 9.5, Color.Black, "left", false, false, false);

                                            Side++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                    #region Fluids

                    // Fluid lines are tab-aligned. tabspaceCount ends as the length of the longest
                    // fluid label. Labels of that length, or longer than 75% of it, pass 1 as the
                    // second count argument of AddBodyTextWithTab, and shorter labels pass 2. With
                    // a longest label of 20 characters, a 16-character label gets 1 and a
                    // 12-character label gets 2.
                    if (this.FlSide != null)
                    {
                        int tabspaceCount = 0;
                        for (int i = 0; i < this.FlSide.Length; i++)
                        {
                            if (this.FlSide[i].sText.Length > tabspaceCount)
                            {
                                tabspaceCount = this.FlSide[i].sText.Length;
                            }
                        }

                        for (int i = 0; i < this.FlSide.Length; i++)
                        {

                            // Each fluid line is the label, a space, a colon and the fluid name,
                            // passed as separate parts for the tabbed layout.
                            string[] content1 = { this.FlSide[i].sText, " ", ":", this.FlSide[i].sFluid };
                            if (this.FlSide[i].sText.Length == tabspaceCount)
                            {
                                Generic.AddBodyTextWithTab(content1, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                            }
                            else if (this.FlSide[i].sText.Length > tabspaceCount * .75)
                            {
                                Generic.AddBodyTextWithTab(content1, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                            }
                            else
                            {
                                Generic.AddBodyTextWithTab(content1, 3, 2, "Arial", 9.5, "left", string.Empty, true, false, false);
                            }
                        }
                    }
                    Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);

                    // The flow type line is printed only when Heading.sFlowType is non-empty. It
                    // uses the same tabbed call as the fluid lines, with four spaces in place of
                    // the single space.
                    if (this.Heading.sFlowType != null && this.Heading.sFlowType != string.Empty)
                    {
                        string FlowTypeString = string.Empty;
                        if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                        {
                            FlowTypeString = GetCombinedString(FormTranslator.PrintoutTranslate("FlowType", SettingsTools.DefaultPrintoutLanguage, "FlowType"),
                                FormTranslator.PrintoutTranslate("FlowType", SettingsTools.SecondaryPrintoutLanguage, "FlowType"));
                        }
                        else
                        {
                            FlowTypeString = FormTranslator.PrintoutTranslate("FlowType", SettingsTools.DefaultPrintoutLanguage, "FlowType");
                        }

                        string[] content2 = { FlowTypeString, "    ", ":", this.Heading.sFlowType };
                        Generic.AddBodyTextWithTab(content2, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                    }
                    Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                    #endregion
                }

                // RemoveInvalidValueGroup runs before ValGroup.Count is read, so the outer table
                // is sized from the groups left after it. This call and everything below run in
                // both the full and the short version.
                RemoveInvalidValueGroup();
                #region 7.3.0 Create Responsive Image
                // Add table to document.
                XmlNode tableToDocument = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, ValGroup.Count + (ValGroup.Count - 1), 1, new string[] { "100" }, false, true, -0.2);

                // Create table for print out data and insert into table, which is added into the document.
                bool isValuableDataExist = false;
                // The outer table has one column and 2 * ValGroup.Count - 1 rows. Each group's
                // nested table goes at an even row, with an odd row left between groups. So 3
                // groups give 5 rows, with groups at rows 0, 2 and 4.
                XmlNode tableInTable = null;
                int tableRow = -2;  // Set value to -2 because emphasise the fact that printout value shift.

                // j starts at -2 and each group heading adds 2 before use, so the first heading
                // lands on row 0. The inner loop advances j itself. When the number of headings
                // equals ValGroup.Count, j ends at 2 * count - 2. The outer increment then makes
                // it 2 * count - 1, so the outer loop stops after one pass over TblData.
                for (int j = -2; j < ValGroup.Count + ValGroup.Count - 1; j++)    // Set value to -2 because printout value shift.
                {
                    // Each TblData row takes one of three paths. A group heading without an image
                    // starts a new nested table. A plain row appends a row to the current nested
                    // table. A row with a CBEImage builds an image table from its whole value
                    // group.
                    for (int i = 0; i < TblData.Length; i++)
                    {
                        if (TblData[i].bGrpHeading && TblData[i].CBEImage == null)
                        {
                            j = j + 2;
                            tableRow = 0;
                            // tableRow is reset to 0 so the heading sits in the first row of its
                            // new nested table. The five column widths 42/14/15/14/15 are passed
                            // with the column count from GenInfo.TblColumnCount.
                            tableInTable = Generic.InsertTableIntoTable(tableToDocument, j, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "42", "14", "15", "14", "15" }, false));
                            // Under a weighted condition, the "DUTY REQUIREMENTS" heading,
                            // compared after upper-casing, gets the prefix "THERMALLY WEIGHTED ".
                            // Every other heading is written as it stands.
                            if (productData.IsWeightedCondition && TblData[i].sHeadCol.ToUpper().Equals("DUTY REQUIREMENTS"))
                            {
                                Generic.InsertTextIntoTable(tableInTable, tableRow, 0, false, "THERMALLY WEIGHTED " + TblData[i].sHeadCol, "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", true, false, false);
                            }
                            else
                            {
                                Generic.InsertTextIntoTable(tableInTable, tableRow, 0, false, TblData[i].sHeadCol, "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", true, false, false);
                            }

                            // Except in the "Dimensions" group, the heading's own calculated
                            // values go into the heading row at column 2 onward, in the same
                            // positions as the values of the plain rows below it.
                            if (!TblData[i].ValGroup.Equals("Dimensions"))
                            {
                                for (int k = 0; k < TblData[i].sCalColVal.Length; k++)
                                {
                                    Generic.InsertTextIntoTable(tableInTable, tableRow, 2 + k, false, TblData[i].sCalColVal[k], "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", true, false, false);
                                }
                            }

                            if (!isValuableDataExist)
                            {
                                isValuableDataExist = true;
                            }
                        }
                        else if (TblData[i].CBEImage == null)
                        {
                            // Each plain row adds one row to the current nested table and writes
                            // its heading in column 0. tableRow tracks the row being written, so
                            // rows follow their heading in TblData order.
                            tableRow = tableRow + 1;
                            Generic.AddRowToExistingTable(tableInTable);
                            Generic.InsertTextIntoTable(tableInTable, tableRow, 0, false, TblData[i].sHeadCol, "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);

                            // Add unit to row.
                            string units = string.Empty;
                            // Units are joined into one string: non-null entries are joined with "
                            // | ", and an entry already contained in the text is skipped, so
                            // ["kW", "kW", "kPa"] gives "kW | kPa". Because the test is a
                            // substring check, a unit found inside an earlier one, such as "m"
                            // after "mm", is skipped too. Column 1 stays empty when no unit is
                            // found.
                            if (TblData[i].sUnits != null && TblData[i].sUnits.Length > 0)
                            {
                                for (int k = 0; k < TblData[i].sUnits.Length; k++)
                                {
                                    if (TblData[i].sUnits[k] != null)
                                    {
                                        if (units == string.Empty)
                                        {
                                            units = TblData[i].sUnits[k];
                                        }
                                        else if (!units.Contains(TblData[i].sUnits[k]))
                                        {
                                            units = string.Format("{0} | {1}", units, TblData[i].sUnits[k]);
                                        }
                                    }
                                }
                            }
                            if (units != string.Empty)
                            {
                                Generic.InsertTextIntoTable(tableInTable, tableRow, 1, false, units, "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                            }

                            // Add calculated values to row.
                            if (TblData[i].sCalColVal != null)
                            {
                                // Non-null values go into column k + 2, so the first value lands
                                // in column 2, just after the unit column. When bMergeValues is
                                // set, columns 3 to 5 are merged and each value is written to
                                // column 2 instead. MergeTableCells is addressed one row higher
                                // than InsertTextIntoTable, the same offset the image tables below
                                // use.
                                for (int k = 0; k < TblData[i].sCalColVal.Length; k++)
                                {
                                    if (TblData[i].sCalColVal[k] != null)
                                    {
                                        if (TblData[i].bMergeValues)
                                        {
                                            Generic.MergeTableCells(tableInTable, tableRow + 1, 3, tableRow + 1, 5);
                                            Generic.InsertTextIntoTable(tableInTable, tableRow, 2, false, TblData[i].sCalColVal[k], "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                                        }
                                        else
                                        {
                                            Generic.InsertTextIntoTable(tableInTable, tableRow, k + 2, false, TblData[i].sCalColVal[k], "Arial", 9.5, Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                                        }
                                    }
                                }
                            }
                        }
                        else if (TblData[i].CBEImage != null)
                        {
                            // An image row gathers itself and every later TblData row with the
                            // same iValGroupIndex into tableData. The scan runs to the end of
                            // TblData, not just over the rows that follow directly. i is moved
                            // past the image row first, so the scan starts at the next row.
                            tableRow = tableRow + 1;

                            // Create array list to store table data.
                            TableData TmptblData = TblData[i];
                            if (i < TblData.Length)
                            {
                                i = i + 1;
                            }

                            ArrayList tableData = new ArrayList();
                            tableData.Add(TmptblData);

                            for (int k = i; k < TblData.Length; k++)
                            {
                                if (TmptblData.iValGroupIndex == TblData[k].iValGroupIndex)
                                {
                                    tableData.Add(TblData[k]);
                                }
                            }

                            // A new nested table with column widths 41.8/11.6/14/10/25 is placed
                            // at row j of the outer table for the image block.
                            tableInTable = Generic.InsertTableIntoTable(tableToDocument, j, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "41.8", "11.6", "14", "10", "25" }, false));

                            // CBEImageInfo is searched for an entry whose value group name equals
                            // the group of the image row; its Position picks left or right
                            // placement. Each of those two branches ends with break, so only the
                            // first such entry with a left or right position is used.
                            for (int k = 0; k < CBEImageInfo.Count; k++)
                            {
                                if (tableData.Count > 0 && ((TableData)tableData[0]).ValGroup == CBEImageInfo[k].valueGroup.Name)
                                {
                                    if (CBEImageInfo[k].Position.ToString() == "left")
                                    {
                                        // Add row to table based on data.
                                        for (int v = 0; v < tableData.Count; v++)
                                        {
                                            // For left placement, one row is added per gathered
                                            // entry. Columns 1 and 2 are merged in each row, then
                                            // column 1 is merged down across all the added rows.
                                            // The image is inserted at row 1, column 0, and its
                                            // name is sImageName plus the current i, so each
                                            // inserted image gets its own name.
                                            Generic.AddRowToExistingTable(tableInTable);
                                        }

                                        // Merge column 1 and 2 in each row.
                                        for (int v = 0; v < tableData.Count; v++)
                                        {
                                            Generic.MergeTableCells(tableInTable, v + 2, 1, v + 2, 2);
                                        }

                                        // Merge rows at specified column.
                                        Generic.MergeTableCells(tableInTable, 2, 1, tableData.Count - 1 + 2, 1);    // Set value to 2 because printout value shift.

                                        // Add image to table.
                                        Generic.InsertImageIntoTable(TmptblData.CBEImage, CBEImageInfo[k].sImageName + i.ToString(), tableInTable, 1, 0, CBEImageInfo[k].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                        // Add data into table.
                                        for (int v = 0; v < tableData.Count; v++)    // Set column to 2, 3 and 4 because column 0 and 1 use to display image.
                                        {
                                            // Data rows fill columns 2 to 4 with the first three
                                            // calculated values of each entry, so every gathered
                                            // entry needs at least three values in sCalColVal.
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 2, false, ((TableData)tableData[v]).sCalColVal[0], "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 3, false, ((TableData)tableData[v]).sCalColVal[1], "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 4, false, ((TableData)tableData[v]).sCalColVal[2], "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                        }

                                        // i was already advanced once, so adding Count - 2 plus
                                        // the loop's own increment moves i Count positions past
                                        // the image row. For an image row at i = 10 with two group
                                        // rows after it, i goes to 11, then 12, then 13, so rows
                                        // 11 and 12 are not visited again. This holds when the
                                        // group rows directly follow the image row.
                                        i = i + tableData.Count - 2; // Decrease 2: the image row was already stepped over above.
                                        break;
                                    }
                                    else if (CBEImageInfo[k].Position.ToString() == "right")
                                    {
                                        // Add row to table based on data.
                                        for (int v = 0; v < tableData.Count; v++)
                                        {
                                            // Right placement mirrors the left one. Columns 4 and
                                            // 5 are merged in each row, column 4 is merged down,
                                            // and the image goes to row 1, column 3. Columns 0 to
                                            // 2 take each entry's heading, first unit and second
                                            // calculated value, so entries here need a non-null
                                            // sUnits and at least two values.
                                            Generic.AddRowToExistingTable(tableInTable);
                                        }

                                        // Merge column 4 and 5 in each row.
                                        for (int v = 0; v < tableData.Count; v++)
                                        {
                                            Generic.MergeTableCells(tableInTable, v + 2, 4, v + 2, 5);
                                        }

                                        // Merge rows at specified column.
                                        Generic.MergeTableCells(tableInTable, 2, 4, tableData.Count - 1 + 2, 4);    // Set value to 2 because printout value shift.

                                        // Add image to table.
                                        Generic.InsertImageIntoTable(TmptblData.CBEImage, CBEImageInfo[k].sImageName + i.ToString(), tableInTable, 1, 3, CBEImageInfo[k].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                        // Add data into table.
                                        for (int v = 0; v < tableData.Count; v++)    // Set column to 0, 1 and 2 because column 3 and 4 use to display image.
                                        {
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 0, false, ((TableData)tableData[v]).sHeadCol, "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 1, false, ((TableData)tableData[v]).sUnits[0], "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(tableInTable, v + 1, 2, false, ((TableData)tableData[v]).sCalColVal[1], "Arial", 9.5, Color.Black, TmptblData.sAlignment != null ? TmptblData.sAlignment : "left", false, false, false);
                                        }

                                        i = i + tableData.Count - 2; // Decrease 2: the image row was already stepped over above.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion

                #region Note
                //Add Note
                if (GenInfo.sNote != null && GenInfo.sNote.Length > 0)
                {
                    // The note is split on CR and LF with empty entries removed, so blank lines
                    // disappear and a Windows line break gives no empty line. A spacer and a "Note
                    // :" caption come first, then each remaining line as its own 7-point
                    // paragraph.
                    char[] delimiterChars = { '\r', '\n' };
                    string[] SplitNotes = GenInfo.sNote.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
                    Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    Generic.AddBodyText("Note :", "Arial", 7, "left", string.Empty, false, false, false);
                    for (int i = 0; i < SplitNotes.Length; i++)
                    {
                        if (SplitNotes.Length > 1)
                        {
                            Generic.AddBodyText(SplitNotes[i], "Arial", 7, "left", string.Empty, false, false, false);
                        }
                        else
                        {
                            Generic.AddBodyText(SplitNotes[i], "Arial", 7, "left", string.Empty, false, false, false);
                        }
                    }
                }
                #endregion

                #region Price and service

                // Each price and service field is printed only when non-empty, in its own
                // single-cell table, as "<caption> : <value>". The caption is translated into the
                // default printout language only, with no bilingual form.
                if (!String.IsNullOrEmpty(content.CalcPrice))
                {
                    XmlNode CalcPrice = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 1, new string[] { "100" }, false, true, 0);
                    string strEntry = FormTranslator.PrintoutTranslate("Price", SettingsTools.DefaultPrintoutLanguage, "Price");
                    Generic.InsertTextIntoTable(CalcPrice, 0, 0, false, string.Format("{0} : {1}", strEntry, content.CalcPrice), "Arial", 9.5, Color.Black, "left", false, false, false);
                }

                if (!String.IsNullOrEmpty(content.DeliveryTime))
                {
                    XmlNode DeliveryTime = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 1, new string[] { "100" }, false, true, 0);
                    string strEntry = FormTranslator.PrintoutTranslate("DeliveryTime", SettingsTools.DefaultPrintoutLanguage, "DeliveryTime");
                    Generic.InsertTextIntoTable(DeliveryTime, 0, 0, false, string.Format("{0} : {1}", strEntry, content.DeliveryTime), "Arial", 9.5, Color.Black, "left", false, false, false);
                }

                if (!String.IsNullOrEmpty(content.Packing))
                {
                    XmlNode Packing = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 1, 1, new string[] { "100" }, false, true, 0);
                    string strEntry = FormTranslator.PrintoutTranslate("Packing", SettingsTools.DefaultPrintoutLanguage, "Packing");
                    Generic.InsertTextIntoTable(Packing, 0, 0, false, string.Format("{0} : {1}", strEntry, content.Packing), "Arial", 9.5, Color.Black, "left", false, false, false);
                }

                if (!String.IsNullOrEmpty(content.Comments))
                {
                    // Comments get a two-row table whose first row holds empty text, so the
                    // comment sits one row below the block before it.
                    XmlNode Comments = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.main, 2, 1, new string[] { "100" }, false, true, 0);
                    Generic.InsertTextIntoTable(Comments, 0, 0, false, string.Empty, "Arial", 9.5, Color.Black, "left", false, false, false);
                    string strEntry = FormTranslator.PrintoutTranslate("Comments", SettingsTools.DefaultPrintoutLanguage, "Comments");
                    Generic.InsertTextIntoTable(Comments, 1, 0, false, string.Format("{0} : {1}", strEntry, content.Comments), "Arial", 9.5, Color.Black, "left", false, false, false);
                }

                #endregion

                #region Disclaimer
                // The disclaimer follows a 7-point spacer as one paragraph and is the last content
                // added to the body.
                if (GenInfo.sDisclaimer != null && GenInfo.sDisclaimer.Length > 0)
                {
                    Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    Generic.AddBodyText(GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                }
                #endregion
            }
            catch (Exception e)
            {
                // The message shows the method name and the exception message. This method does
                // not remove the parts of the document already added before the failure.
                MessageBox.Show("Error : CreatePrintoutDocument \n " + e.Message);
            }
        }
        #endregion
    }
}
