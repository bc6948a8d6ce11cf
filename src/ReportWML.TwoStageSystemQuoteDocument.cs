/*
 * Builds a printable quote for a system of several components by calling the Generic document
 * helper in the order the content should appear. It first fills a header table with the logo,
 * header text and version, and a footer table with footer lines, the date and a page number.
 * Customer details and fluid-side rows follow. Each ReportWML in ReportWMLList then adds a block:
 * article number, accessory and connection tables, fluid sides, flow type, and a nested table of
 * value groups. Notes, price, delivery, packing, comments and one disclaimer close the document.
 * Each table must exist before text is placed into its cells. Any exception stops the build and is
 * shown in a message box, leaving whatever was already added.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.Xml;
using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.UserControls;
using System.Globalization;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        #region Internal Method

        /// <summary>
        /// The two article/denomination array pairs are read by the same index, so each
        /// denomination array must be at least as long as its article array. The pair ending in 2S
        /// is used for models whose component type is "Two Stage Unit", and the other pair for
        /// every other model. displayName is printed once near the top as the heat exchanger label.
        /// </summary>
        internal void CreatePrintoutDocument2S(QuoteContent content, string[] strArticleNo, string[] strDenomination, string[] strArticleNo2S, string[] strDenomination2S,
            string displayName)
        {
            // Everything sits in one try block, so a failure at any step (missing logo file,
            // unparsable plate count, null text, short array) ends the build at that point and
            // goes to the message box below.
            try
            {
                // Splitting on "\n" alone leaves any trailing '\r' from "\r\n" text on each line.
                // An empty string still yields one empty element, so one empty line is written. A
                // null text makes Regex.Split throw, which the catch below reports.
                string[] headerStrArr = System.Text.RegularExpressions.Regex.Split(content.HeaderText, "\n");
                string[] footerStrArr = System.Text.RegularExpressions.Regex.Split(content.FooterText, "\n");
                // The address is split here even though its lines are only used when the full (not
                // short) quote version is printed.
                string[] customerAdressStrArr = System.Text.RegularExpressions.Regex.Split(content.CustomerAddress, "\n");

                //First Table
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 2, 2, new string[2] { "50", "50" }, false);

                //Second Table
                Double height = Properties.Resources.SELDALIXLogo_Red.Height * 0.35;
                // The logo box is 35% of the built-in logo's size and is also used for a
                // user-supplied image, so a custom logo is scaled into that box. For example, a
                // 200 x 80 built-in logo gives a 70 x 28 box.
                Double width = Properties.Resources.SELDALIXLogo_Red.Width * 0.35;
                // Logo choice: null or empty UserLogoAdress uses the built-in image, the exact
                // text "<None>" prints no logo, and any other value is loaded as a file path by
                // Image.FromFile, which throws if the file cannot be read.
                System.Drawing.Image logoImg = null;
                //Insert SELDALIX logo (HeaderTable Cell 0,0)
                if (!string.IsNullOrEmpty(content.UserLogoAdress))
                {
                    if (content.UserLogoAdress.Equals("<None>"))
                        logoImg = null;
                    else
                        logoImg = System.Drawing.Image.FromFile(content.UserLogoAdress);
                }
                else
                    logoImg = Properties.Resources.SELDALIXLogo_Red;

                // The logo goes into header cell (0,0), next to the header text placed in cell
                // (0,1).
                if (logoImg != null)
                    Generic.InsertImageIntoTable(logoImg, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header,
                        0, 0, HorizontalAlignment.Left.ToString(), 0, 0, width, height);

                // All header lines go into the same cell. The fourth argument is false only for
                // the first line and true for the rest; the same start-then-add pattern is used
                // for every multi-line cell in this method.
                for (int i = 0; i < headerStrArr.Length; i++)
                {
                    if (i == 0)
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, headerStrArr[i],
                        "Arial", 7, System.Drawing.Color.Black, "right", true, false, false);
                    else
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, headerStrArr[i],
                        "Arial", 7, System.Drawing.Color.Black, "right", true, false, false);
                }

                //3rd Table
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new string[3] { "70", "15", "15" }, false, true);
                // Footer lines fill footer cell (0,0) of the three-column footer table. Cells
                // (0,1) and (0,2) are filled later with the date and the page number.
                for (int i = 0; i < footerStrArr.Length; i++)
                {
                    if (i == 0)
                    {
                        // A line starting with "http" becomes a blue hyperlink whose display text
                        // and target are both the whole line. Any other line is written as plain
                        // black text.
                        if (footerStrArr[i].StartsWith("http")) //Hyper link
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0,
                                false, footerStrArr[i], footerStrArr[i], "Arial", 7, Color.Blue, "left", true, false, false);
                        else
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, footerStrArr[i],
                        "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                    }
                    else
                    {
                        if (footerStrArr[i].StartsWith("http")) //Hyper link
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0,
                                true, footerStrArr[i], footerStrArr[i], "Arial", 7,
                                Color.Blue, "left", true, false, false);
                        else
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, footerStrArr[i],
                                "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                    }
                }

                //Handle with SSP version
                String sspVer = Utilities.Utils.GetCurrentSSPVersion();
                // The version string goes into header row 1, column 1, under the header text in
                // row 0 of the 2 x 2 header table.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 1, 1, true, string.Format("SSP G7 - {0}", sspVer),
                        "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);


                // The local time is read once, so the body "Date" line and the footer date always
                // match.
                DateTime datetime = DateTime.Now;
                string dateTimeStr = String.Format("{0:u}", datetime);
                // The "u" format starts with "yyyy-MM-dd", so the first 10 characters keep only
                // the date part and drop the time and trailing "Z".
                dateTimeStr = dateTimeStr.Substring(0, 10);

                //Date
                Generic.AddBodyText(string.Format("Date : {0}", dateTimeStr), "Arial", 9.5, "right", string.Empty, true, false, false);

                // Footer cell (0,1) gets the date label from this instance's GenInfo, with the
                // date added as a second line.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, GenInfo.sDate,
                        "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, dateTimeStr,
                "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                // Footer cell (0,2) holds the page label and then a page-number field, so each
                // printed page shows its own number.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, GenInfo.sPage,
                        "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true,
                        "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                //Empty row
                Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                //Heading descriptions
                Generic.AddBodyText(Heading.sDescription, "Arial", 12, "left", string.Empty, true, false, false);

                // The label text comes from this instance's Heading. Each model block below uses
                // its own model.Heading instead.
                string heatExchangerLabel = displayName;
                Generic.AddBodyText(string.Format("{0} : {1}", Heading.sHeatExchangerLabel, heatExchangerLabel),
                     "Arial", 12, "left", string.Empty, true, false, false);

                //Empty row
                Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                // With QuoteShortVersion set, the customer, address, reference, our-ref and
                // fluid-side sections are skipped entirely.
                if (!Properties.Settings.Default.QuoteShortVersion)
                {
                    // Each filled-in customer field gets its own 1 x 2 borderless table with 15/60
                    // column widths, so labels and values line up across fields. An empty or null
                    // field adds no table at all.
                    XmlNode TableXmlNode = null;
                    if (!String.IsNullOrEmpty(content.Customer))
                    {
                        TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 2, new String[2] { "15", "60"}, false, true);
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false, string.Format("{0}",
                             "Customer data"),
                        "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                        // The value cell starts with ": " so the colons line up in the second
                        // column instead of following the label.
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false, string.Format(": {0}", content.Customer), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    }

                    if (!String.IsNullOrEmpty(content.CustomerAddress))
                    {
                        TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 2, new String[2] { "15", "60"}, false, true);
                        // Only the first address line carries the "Address" label and the ": "
                        // prefix. Later lines are added to the same value cell with two leading
                        // spaces so they sit under the text after the colon.
                        for (int i = 0; i < customerAdressStrArr.Length; i++)
                        {
                            if (i == 0)
                            {
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false, string.Format("{0}",
                                    "Address"),
                                "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false, string.Format(": {0}", customerAdressStrArr[i]),
                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                            }
                            else
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, true, "  " + customerAdressStrArr[i],
                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                        }
                    }

                    // Reference and Our Ref follow the same one-table-per-field layout as the
                    // customer name.
                    if (!String.IsNullOrEmpty(content.Reference))
                    {
                        TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 2, new String[2] { "15", "60"}, false, true);
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false, string.Format("{0}", "Reference"), "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false, string.Format(": {0}", content.Reference), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    }

                    if (!string.IsNullOrEmpty(content.OurRef))
                    {
                        TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 2, new String[2] { "15", "60"}, false, true);
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false, string.Format("{0}",
                             "Our Ref"),
                        "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                        Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false, string.Format(": {0}", content.OurRef), "Arial", 9.5, Color.Black, "left", false, false, false);
                    }

                    //Empty row
                    Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                    //List of fluid side data
                    if (FlSide != null)
                    {
                        // Uses this instance's FlSide. The longest sText sets the width to which
                        // every other label is padded.
                        int intMaxChar = 0;
                        for (int i = 0; i < FlSide.Length; i++)
                        {
                            if (FlSide[i].sText.Length > intMaxChar) intMaxChar = FlSide[i].sText.Length;
                        }
                        for (int i = 0; i < FlSide.Length; i++)
                        {

                            // Shorter labels are padded with trailing spaces and written back into
                            // FlSide, so the padding stays on this instance. For example, "Side 1"
                            // padded to a longest length of 10 gains four spaces.
                            if (FlSide[i].sText.Length != intMaxChar)
                                FlSide[i].sText = FlSide[i].sText.PadRight(intMaxChar);

                            // Four tab-separated parts: padded label, an empty part, ": " and the
                            // fluid name.
                            string[] strSecondColumn = new String[4] { FlSide[i].sText, "", ": ", FlSide[i].sFluid };
                            Generic.AddBodyTextWithTab(strSecondColumn, 2, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }
                    }

                    Generic.AddBodyText(String.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                }

                // modelIndex counts models in ReportWMLList order. It serves as the string key
                // into Calculation_Basket.SystemData.Products, so list order and product keys must
                // match.
                int modelIndex = 0;
                foreach (ReportWML model in ReportWMLList)
                {
                    // Every model after the first is separated from the previous block by three
                    // empty 12-point lines.
                    if (modelIndex != 0)
                    {
                        Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                        Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                        Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                    }

                    // The component type heading is the only body line here with the last flag set
                    // to true.
                    Generic.AddBodyText(string.Format("{0} :", model.Heading.sComponentType), "Arial", 12, "left", string.Empty, true, false, true);
                    //Heading descriptions
                    Generic.AddBodyText(model.Heading.sDescription, "Arial", 12, "left", string.Empty, true, false, false);

                    string sHeatExchangerName = GetHeatExchangerName(model.Heading, true);
                    // The extra description is always appended in parentheses, so an empty one
                    // still prints as "()".
                    sHeatExchangerName = string.Format("{0} ({1})", sHeatExchangerName, model.Heading.sCBEExtraDescription);
                    Generic.AddBodyText(string.Format("{0} : {1}", model.Heading.sHeatExchangerLabel, sHeatExchangerName), "Arial", 9.5, "left", string.Empty, true, false, false);

                    //acc No
                    string strArtNo = Calculation_Basket.SystemData.Products[modelIndex.ToString()].ExBasicArtNo;

                    // A null, empty or literal "null" base article number skips the article line.
                    // Otherwise the plate count is appended with three digits per part.
                    if (!String.IsNullOrEmpty(strArtNo) && !strArtNo.Equals("null"))
                    {
                        // Plates given as "AxB" print both parts. For example, base "X" with
                        // "20x5" prints "Art No : X020x005", and a single "45" prints "Art No :
                        // X045". A non-numeric part makes int.Parse throw.
                        string[] NoOfPlates = model.Heading.sPlates.Split('x');

                        if (NoOfPlates.Length > 1)
                            strArtNo = string.Format("Art No : {0}{1}x{2}",
                            strArtNo, string.Format("{0:000}", int.Parse(NoOfPlates[0])), string.Format("{0:000}", int.Parse(NoOfPlates[1])));
                        else
                            strArtNo = string.Format("Art No : {0}{1}",
                            strArtNo, string.Format("{0:000}", int.Parse(model.Heading.sPlates)));

                        Generic.AddBodyText(strArtNo, "Arial", 9.5, "left", string.Empty, true, false, false);
                    }

                    // The same short-version setting also removes each model's accessory,
                    // connection, fluid-side and flow-type sections.
                    if (!Properties.Settings.Default.QuoteShortVersion)
                    {
                        XmlNode TableXmlNode = null;
                        // The string must match exactly (case and spacing) for the 2S article
                        // arrays to be used.
                        if (model.Heading.sComponentType.Equals("Two Stage Unit"))
                        {
                            // Accessories need both arrays to be non-empty. The 2 x 2 table uses
                            // 10/85 widths. Every item is added as a further line inside row 0, so
                            // row 1 stays empty and numbers and names stay paired line by line.
                            if (strArticleNo2S.Length > 0 && strDenomination2S.Length > 0)
                            {
                                TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 2,
                                new String[2] { "10", "85" }, false);
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false,
                                    String.Format("{0}", "Acc. No."),
                                    "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false,
                                    String.Format("{0}", "Denomination"), "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                for (int i = 0; i < strArticleNo2S.Length; i++)
                                {
                                    Generic.InsertTextIntoTable(TableXmlNode, 0, 0, true, strArticleNo2S[i], "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                    Generic.InsertTextIntoTable(TableXmlNode, 0, 1, true, strDenomination2S[i], "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                }
                            }

                            // A 2 x 3 borderless table with 23/7/70 widths: row 0 holds connection
                            // data and row 1 holds connection locations.
                            TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 3,
                                new String[3] { "23", "7", "70" }, false, false);

                            // Starting at 0 lets rows of value group 0 qualify, along with any row
                            // headed "Connection data (height)". After a match the index moves to
                            // that row's group, so later rows of the same group qualify too. Rows
                            // headed "Connection locations" or "Carbon Footprint" are always
                            // excluded.
                            int intValGrpInd = 0;

                            //First row "Connection Data" Title and connection data
                            for (int i = 0; i < model.TblData.Length; i++)
                            {
                                if (model.TblData[i].sUnits != null)
                                {
                                    if (model.TblData[i].sHeadCol.Equals("Connection data (height)") || model.TblData[i].iValGroupIndex == intValGrpInd)
                                        if (!model.TblData[i].sHeadCol.Equals("Connection locations") && !model.TblData[i].sHeadCol.Equals("Carbon Footprint"))
                                        {
                                            // In this branch the "Connection Data:" label is added
                                            // once for each qualifying row. The branch for other
                                            // component types writes no label in column 0.
                                            Generic.InsertTextIntoTable(TableXmlNode, 0, 0, true,
                                            String.Format("{0}", "Connection Data:"),
                                            "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                            intValGrpInd = model.TblData[i].iValGroupIndex;
                                            // The first unit string is split on '/'. Each part
                                            // gets its own line. For example, "G1/G2" gives "G1-"
                                            // and "G2-", and each is paired in column 2 with the
                                            // same sCalColVal[1] value.
                                            string[] strConnTypeAndData = model.TblData[i].sUnits[0].Split('/');
                                            for (int j = 0; j < strConnTypeAndData.Length; j++)
                                            {
                                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, true,
                                                    string.Format("{0}-", strConnTypeAndData[j]),
                                                    "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);

                                                Generic.InsertTextIntoTable(TableXmlNode, 0, 2, true,
                                                model.TblData[i].sCalColVal[1],
                                                    "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            }
                                        }
                                }
                            }

                            //Second row
                            int j2 = 1;
                            for (int i = 0; i < model.TblData.Length; i++)
                            {
                                // Only "Connection locations" rows whose first unit contains '/'
                                // are listed. Each one adds the label again in column 0 of row 1.
                                if (model.TblData[i].sUnits != null &&
                                    model.TblData[i].sHeadCol.Equals("Connection locations") &&
                                     model.TblData[i].sUnits[0].Contains("/"))
                                {
                                    Generic.InsertTextIntoTable(TableXmlNode, 1, 0, true,
                                        String.Format("{0}", "Connection Locations:"),
                                        "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                    intValGrpInd = TblData[i].iValGroupIndex;
                                    // Every non-null value becomes a "Side n:" line with "value
                                    // (in/out)" beside it. j2 is never reset between rows, so two
                                    // values in one row and one in the next print as Side 1, 2 and
                                    // 3.
                                    for (int j = 0; j < model.TblData[i].sCalColVal.Length; j++)
                                    {
                                        if (model.TblData[i].sCalColVal[j] != null)
                                        {
                                            Generic.InsertTextIntoTable(TableXmlNode, 1, 1, true,
                                                string.Format("Side {0}:", j2),
                                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            Generic.InsertTextIntoTable(TableXmlNode, 1, 2, true,
                                                string.Format("{0} (in/out)", model.TblData[i].sCalColVal[j]),
                                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            j2++;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other component types use the regular article arrays, with the same
                            // table layout as the two-stage branch.
                            if (strArticleNo.Length > 0 && strDenomination.Length > 0)
                            {
                                TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 2,
                                new String[2] { "10", "85" }, false);
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 0, false,
                                    String.Format("{0}", "Acc. No."),
                                    "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, false,
                                    String.Format("{0}", "Denomination"),
                                    "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                for (int i = 0; i < strArticleNo.Length; i++)
                                {
                                    Generic.InsertTextIntoTable(TableXmlNode, 0, 0, true, strArticleNo[i],
                                        "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                    Generic.InsertTextIntoTable(TableXmlNode, 0, 1, true, strDenomination[i],
                                        "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                }
                            }

                            TableXmlNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 3,
                                new String[3] { "23", "7", "70" }, false, false);

                            int intValGrpInd = 0;

                            //First row "Connection Data" Title and connection data
                            for (int i = 0; i < model.TblData.Length; i++)
                            {
                                if (model.TblData[i].sUnits != null)
                                {
                                    // Same qualifying rule as the two-stage branch, but only the
                                    // value columns are written here.
                                    if (model.TblData[i].sHeadCol.Equals("Connection data (height)") || model.TblData[i].iValGroupIndex == intValGrpInd)
                                        if (!model.TblData[i].sHeadCol.Equals("Connection locations") && !model.TblData[i].sHeadCol.Equals("Carbon Footprint"))
                                        {
                                            intValGrpInd = model.TblData[i].iValGroupIndex;
                                            // Each '/'-separated part of the first unit is paired
                                            // with the same sCalColVal[1] value, as in the
                                            // two-stage branch.
                                            string[] strConnTypeAndData = model.TblData[i].sUnits[0].Split('/');
                                            for (int j = 0; j < strConnTypeAndData.Length; j++)
                                            {
                                                Generic.InsertTextIntoTable(TableXmlNode, 0, 1, true,
                                                    string.Format("{0}-", strConnTypeAndData[j]),
                                                    "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);

                                                Generic.InsertTextIntoTable(TableXmlNode, 0, 2, true,
                                                model.TblData[i].sCalColVal[1],
                                                    "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            }
                                        }
                                }
                            }

                            //Second row
                            int j2 = 1;
                            for (int i = 0; i < model.TblData.Length; i++)
                            {
                                // Row 1 lists the sides of every matching "Connection locations"
                                // row, with side numbers running on across rows.
                                if (model.TblData[i].sUnits != null && model.TblData[i].sHeadCol.Equals("Connection locations") && model.TblData[i].sUnits[0].Contains("/"))
                                {
                                    Generic.InsertTextIntoTable(TableXmlNode, 1, 0, true,
                                        String.Format("{0}", "Connection Locations:"),
                                        "Arial", 9.5, System.Drawing.Color.Black, "left", true, false, false);
                                    intValGrpInd = model.TblData[i].iValGroupIndex;
                                    for (int j = 0; j < model.TblData[i].sCalColVal.Length; j++)
                                    {
                                        if (model.TblData[i].sCalColVal[j] != null)
                                        {
                                            Generic.InsertTextIntoTable(TableXmlNode, 1, 1, true,
                                                string.Format("Side {0}:", j2),
                                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            Generic.InsertTextIntoTable(TableXmlNode, 1, 2, true,
                                                string.Format("{0} (in/out)", model.TblData[i].sCalColVal[j]),
                                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                                            j2++;
                                        }
                                    }
                                }
                            }
                        }

                        //Empty row
                        Generic.AddBodyText(String.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                        // Unlike the list at the top, model labels are not padded. Alignment is
                        // chosen by length relative to the longest label instead.
                        if (model.FlSide != null)
                        {
                            int intMaxChar = 0;
                            for (int i = 0; i < model.FlSide.Length; i++)
                            {
                                if (model.FlSide[i].sText.Length > intMaxChar) intMaxChar = model.FlSide[i].sText.Length;
                            }

                            //List of fluid Side Data
                            for (int i = 0; i < model.FlSide.Length; i++)
                            {
                                string[] strSecondColumn = new String[4] { model.FlSide[i].sText, " ", ":", model.FlSide[i].sFluid };
                                // Labels equal to the longest length, or longer than 75% of it,
                                // use 1 as the third argument, and all others use 2. With a
                                // longest label of 20, lengths 20 and 16 take 1, while 15 takes 2
                                // because 15 is not greater than 15.
                                if (model.FlSide[i].sText.Length == intMaxChar)
                                    Generic.AddBodyTextWithTab(strSecondColumn, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                                else if (model.FlSide[i].sText.Length > (intMaxChar * 0.75))
                                    Generic.AddBodyTextWithTab(strSecondColumn, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                                else
                                    Generic.AddBodyTextWithTab(strSecondColumn, 3, 2, "Arial", 9.5, "left", string.Empty, true, false, false);
                            }
                        }

                        //Empty row
                        Generic.AddBodyText(String.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);

                        // Flow Type
                        if (model.Heading.sFlowType != null && model.Heading.sFlowType != String.Empty)
                        {
                            // A fixed four-space spacer sits between the "Flow Type" label and the
                            // colon. The line is printed only when sFlowType is non-empty.
                            string[] strFlowType = new String[4] { "Flow Type", "    ", ":", model.Heading.sFlowType };
                            Generic.AddBodyTextWithTab(strFlowType, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }

                        //Empty row
                        Generic.AddBodyText(String.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                    }

                    //remove invalid value groups from data before printing
                    RemoveInvalidValueGroup(model);

                    //Double the amount of rows to accomendate title row for each value group
                    XmlNode TableNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, (model.ValGroup.Count + (model.ValGroup.Count - 1)), 1, new String[1] { "100" }, false, true, -0.2);

                    // After invalid value groups are removed, the outer one-column table gets 2n-1
                    // rows for n value groups. Each heading moves the target row on by two, so 3
                    // groups put their sub-tables in rows 0, 2 and 4, with rows 1 and 3 left empty
                    // between them.
                    bool isFirstValGrpTblAdded = false;
                    XmlNode subTable = null;

                    // Current row inside the current sub-table. It is reset to 0 at every group
                    // heading and incremented before each data row.
                    int intRowIncr = -2;

                    // i starts at -2 so the first heading lands in row 0. When the heading count
                    // equals n, one pass of the inner loop leaves i at 2n-2, the loop step makes
                    // it 2n-1, and the loop ends, so TblData is walked once.
                    for (int i = -2; i < (model.ValGroup.Count + (model.ValGroup.Count - 1)); i++)
                    {
                        for (int j = 0; j < model.TblData.Length; j++)
                        {
                            // A heading without an image starts a new group: the outer row moves
                            // on by two and a fresh one-row sub-table is created there with
                            // GenInfo.TblColumnCount columns.
                            if (model.TblData[j].bGrpHeading && model.TblData[j].CBEImage == null)
                            {
                                i += 2;
                                intRowIncr = 0;

                                subTable = Generic.InsertTableIntoTable(TableNode, i, 0,
                                    Generic.CreateTableForPrintoutBlock(1, model.GenInfo.TblColumnCount, new String[5] { "42", "14", "15", "14", "15" }, false)
                                    );
                                // The heading text goes in bold into column 0. Its per-column
                                // values, when printed, start at column 2, leaving column 1 for
                                // units.
                                Generic.InsertTextIntoTable(subTable, intRowIncr, 0, false, model.TblData[j].sHeadCol,
                                    "Arial", 9.5, System.Drawing.Color.Black, model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", true, false, false);
                                // Headings of the "Dimensions" group show only their title and no
                                // column values.
                                if (!model.TblData[j].ValGroup.Equals("Dimensions"))
                                {
                                    for (int k = 0; k < model.TblData[j].sCalColVal.Length; k++)
                                    {
                                        Generic.InsertTextIntoTable(subTable, intRowIncr, 2 + k, false, model.TblData[j].sCalColVal[k],
                                            "Arial", 9.5, System.Drawing.Color.Black,
                                            model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", true, false, false);
                                    }
                                }
                                if (!isFirstValGrpTblAdded)
                                    isFirstValGrpTblAdded = true;
                            }
                            else if (model.TblData[j].CBEImage == null)
                            {
                                // A data row extends the sub-table created by the most recent
                                // heading. It needs a preceding heading row, or subTable is still
                                // null.
                                intRowIncr++;
                                Generic.AddRowToExistingTable(subTable);
                                Generic.InsertTextIntoTable(subTable, intRowIncr, 0, false, model.TblData[j].sHeadCol,
                                    "Arial", 9.5, System.Drawing.Color.Black, model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", false, false, false);

                                // Units are joined with " | ", skipping nulls and any unit already
                                // contained in the text so far. For example, ["bar","bar","kPa"]
                                // gives "bar | kPa". Because the check is a substring test, "m"
                                // after "mm" is also dropped.
                                string unitsConct = string.Empty;


                                if (model.TblData[j].sUnits != null && model.TblData[j].sUnits.Length > 0)
                                {
                                    for (int k = 0; k < model.TblData[j].sUnits.Length; k++)
                                    {
                                        if (model.TblData[j].sUnits[k] != null)
                                        {
                                            if (unitsConct == string.Empty)
                                            {
                                                unitsConct = model.TblData[j].sUnits[k];
                                            }
                                            else if (!unitsConct.Contains(model.TblData[j].sUnits[k]))
                                            {
                                                unitsConct = string.Format("{0} | {1}", unitsConct, model.TblData[j].sUnits[k]);
                                            }
                                        }
                                    }
                                }

                                // The units cell (column 1) is left untouched when no unit was
                                // collected.
                                if (unitsConct != string.Empty)
                                {
                                    Generic.InsertTextIntoTable(subTable, intRowIncr, 1, false, unitsConct,
                                        "Arial", 9.5, System.Drawing.Color.Black,
                                        model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", false, false, false);
                                }

                                if (model.TblData[j].sCalColVal != null)
                                {
                                    for (int k = 0; k < model.TblData[j].sCalColVal.Length; k++)
                                    {
                                        if (model.TblData[j].sCalColVal[k] != null)
                                        {
                                            // Merged rows put every non-null value into column 2
                                            // after merging the three value cells. MergeTableCells
                                            // is given row and column numbers one higher than the
                                            // zero-based InsertTextIntoTable positions around it.
                                            if (model.TblData[j].bMergeValues)
                                            {
                                                Generic.MergeTableCells(subTable, intRowIncr + 1, 3, intRowIncr + 1, 5);
                                                Generic.InsertTextIntoTable(subTable, intRowIncr, 2, false, model.TblData[j].sCalColVal[k],
                                                    "Arial", 9.5, System.Drawing.Color.Black,
                                                    model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", false, false, false);
                                            }
                                            else
                                            {
                                                // Normal rows place value k in column k+2, so four
                                                // values fill columns 2 to 5.
                                                Generic.InsertTextIntoTable(subTable, intRowIncr, k + 2, false, model.TblData[j].sCalColVal[k],
                                                    "Arial", 9.5, System.Drawing.Color.Black,
                                                    model.TblData[j].sAlignment != null ? model.TblData[j].sAlignment : "left", false, false, false);
                                            }
                                        }
                                    }
                                }

                            }
                            else if (model.TblData[j].CBEImage != null)
                            {
                                // A row with an image starts an image block. It is collected with
                                // every later row of the same value group index, not only the rows
                                // right after it.
                                intRowIncr++;

                                TableData tmp = model.TblData[j];
                                // j moves past the image row so the collection loop starts at the
                                // next entry.
                                if (j < model.TblData.Length)
                                    j++;

                                ArrayList tblCBE = new ArrayList();
                                tblCBE.Add(tmp);
                                for (int k = j; k < model.TblData.Length; k++)
                                {
                                    if (tmp.iValGroupIndex == model.TblData[k].iValGroupIndex)
                                    {
                                        tblCBE.Add(model.TblData[k]);
                                    }
                                }

                                // The image block gets its own sub-table with 41.8/11.6/14/10/25
                                // widths, inserted at the current outer row i, which this branch
                                // does not advance.
                                subTable = Generic.InsertTableIntoTable(TableNode, i, 0,
                                    Generic.CreateTableForPrintoutBlock(1, model.GenInfo.TblColumnCount, new String[5] { "41.8", "11.6", "14", "10", "25" }, false));

                                for (int k = 0; k < model.CBEImageInfo.Count; k++)
                                {
                                    if (tblCBE.Count > 0)
                                    {
                                        // Image settings are matched by comparing the image row's
                                        // value group with each CBEImageInfo entry's value group
                                        // name. Only a "left" or "right" position produces output.
                                        if (((TableData)tblCBE[0]).ValGroup == model.CBEImageInfo[k].valueGroup.Name)
                                        {
                                            if (model.CBEImageInfo[k].Position.ToString() == "left")
                                            {
                                                // One row is added per collected entry, so a block
                                                // of 3 rows gives a sub-table with rows 0 to 3.
                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    Generic.AddRowToExistingTable(subTable);
                                                }

                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    // In each added row the first two columns are
                                                    // joined, then that joined column is merged from the
                                                    // first added row to the last, forming one tall cell
                                                    // that holds the image at zero-based (1,0).
                                                    Generic.MergeTableCells(subTable, j2 + 2, 1, j2 + 2, 2);
                                                }

                                                Generic.MergeTableCells(subTable, 2, 1, (tblCBE.Count - 1) + 2, 1);
                                                // j is appended to the image name so that each image
                                                // block in the document gets a distinct name.
                                                Generic.InsertImageIntoTable(tmp.CBEImage, model.CBEImageInfo[k].sImageName + j.ToString(), subTable, 1, 0, model.CBEImageInfo[k].horizontalAlignment.ToString().ToLower(CultureInfo.InvariantCulture),
                                                    0, 0,
                                                    0, 0);

                                                // Left layout: for each collected row, the three
                                                // values sCalColVal[0..2] fill columns 2, 3 and 4.
                                                // Every collected row must have at least three
                                                // values.
                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 2, false, ((TableData)tblCBE[j2]).sCalColVal[0],
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);

                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 3, false, ((TableData)tblCBE[j2]).sCalColVal[1],
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);

                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 4, false, ((TableData)tblCBE[j2]).sCalColVal[2],
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);
                                                }

                                                // j already points one past the image row at index
                                                // t. Setting it to t+1+count-2 and letting the loop
                                                // add one lands on t+count. For example, t=10 and
                                                // count 4 resumes at 14, skipping the block's rows
                                                // when they are consecutive.
                                                j = j + tblCBE.Count - 2;
                                                break;
                                            }
                                            else if (model.CBEImageInfo[k].Position.ToString() == "right")
                                            {
                                                // Right layout mirrors the left one: columns 4 and 5
                                                // are joined per row, then merged down into one cell
                                                // holding the image at zero-based (1,3).
                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    Generic.AddRowToExistingTable(subTable);
                                                }
                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    Generic.MergeTableCells(subTable, j2 + 2, 4, j2 + 2, 5);
                                                }
                                                Generic.MergeTableCells(subTable, 2, 4, (tblCBE.Count - 1) + 2, 4);
                                                Generic.InsertImageIntoTable(tmp.CBEImage, model.CBEImageInfo[k].sImageName + j.ToString(), subTable, 1, 3, model.CBEImageInfo[k].horizontalAlignment.ToString().ToLower(CultureInfo.InvariantCulture),
                                                    0, 0,
                                                    0, 0);

                                                // Right layout text: heading in column 0, first unit
                                                // in column 1, and only the third value
                                                // sCalColVal[2] in column 2.
                                                for (int j2 = 0; j2 < tblCBE.Count; j2++)
                                                {
                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 0, false, ((TableData)tblCBE[j2]).sHeadCol,
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);

                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 1, false, ((TableData)tblCBE[j2]).sUnits[0],
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);

                                                    Generic.InsertTextIntoTable(subTable, j2 + 1, 2, false, ((TableData)tblCBE[j2]).sCalColVal[2],
                                                        "Arial", 9.5, System.Drawing.Color.Black,
                                                    tmp.sAlignment != null ? tmp.sAlignment : "left", false, false, false);
                                                }

                                                // Same skip-ahead as the left layout. The break
                                                // stops searching CBEImageInfo once one matching
                                                // entry has been drawn.
                                                j = j + tblCBE.Count - 2;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Advancing here keeps the Products key in step with the next model's position
                    // in the list.
                    modelIndex++;
                }
                // start note and disclaimer
                if (GenInfo.sNote != null && GenInfo.sNote.Length > 0)
                {
                    // Splitting on both CR and LF with empty entries removed turns "\r\n" breaks
                    // into single breaks and drops blank lines.
                    char[] chrTrimChars = { '\r', '\n' };
                    string[] sNote = GenInfo.sNote.Split(chrTrimChars, StringSplitOptions.RemoveEmptyEntries);
                    // The note block is a blank 7-point line, then "Note :", then each remaining
                    // note line as its own paragraph.
                    Generic.AddBodyText(String.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    Generic.AddBodyText("Note :", "Arial", 7, "left", string.Empty, false, false, false);
                    for (int i = 0; i < sNote.Length; i++)
                    {
                        if (sNote.Length > 1)
                            Generic.AddBodyText(sNote[i], "Arial", 7, "left", string.Empty, false, false, false);
                        else
                            Generic.AddBodyText(sNote[i], "Arial", 7, "left", string.Empty, false, false, false);
                    }
                }
                {
                    // The bare braces only scope TableNode, which each of the following optional
                    // sections reuses.
                    XmlNode TableNode;
                    // start Calculation 7-12-2011
                    if (!string.IsNullOrEmpty(content.CalcPrice))
                    {
                        // Price, delivery time and packing each get their own one-cell borderless
                        // table, and only when their text is non-empty.
                        TableNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new string[1] { "100" }, false, true);
                        Generic.InsertTextIntoTable(TableNode, 0, 0, false, string.Format("{0}{1}", "Price : ", content.CalcPrice),
                            "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    }
                    {
                        if (!string.IsNullOrEmpty(content.DeliveryTime))
                        {
                            TableNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new string[1] { "100" }, false, true);
                            Generic.InsertTextIntoTable(TableNode, 0, 0, false, string.Format("{0}{1}", "Delivery time : ", content.DeliveryTime),
                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                        }

                        if (!string.IsNullOrEmpty(content.Packing))
                        {
                            TableNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new string[1] { "100" }, false, true);
                            // The packing label is looked up through FormTranslator for the
                            // configured WorkingLanguage, while the price, delivery and comments
                            // labels are fixed English text.
                            Generic.InsertTextIntoTable(TableNode, 0, 0, false, string.Format("{0}{1}", FormTranslator.Translate("SELDALIX.SSP.Text.Packing", Properties.Settings.Default.WorkingLanguage, "Packing") + " : ", content.Packing),
                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                        }

                        if (!string.IsNullOrEmpty(content.Comments))
                        {
                            // Comments use a two-row table whose first row is left empty as a
                            // spacer above the "Comments : " line.
                            TableNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 1, new string[1] { "100" }, false, true);
                            Generic.InsertTextIntoTable(TableNode, 0, 0, false, string.Empty, "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                            Generic.InsertTextIntoTable(TableNode, 1, 0, false, string.Format("{0}{1}", "Comments : ", content.Comments),
                                "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                        }
                    }
                    // end Calculation 7-12-2011
                    {
                        // Only the first model with a non-empty disclaimer is printed. The flag
                        // makes later models' disclaimers be skipped even though the loop still
                        // visits them.
                        bool bshowDisclamer = false;
                        foreach (ReportWML model in ReportWMLList)
                        {
                            if (model.GenInfo.sDisclaimer != null && model.GenInfo.sDisclaimer.Length > 0 && !bshowDisclamer)
                            {
                                Generic.AddBodyText(String.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                                Generic.AddBodyText(model.GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                                bshowDisclamer = true;
                            }
                        }
                    }
                }
                // end note and disclaimer
            }
            catch (Exception ex)
            {
                // Errors are only shown to the user and not rethrown, so the caller receives no
                // sign that the document is incomplete.
                MessageBox.Show("Error : CreatePrintoutDocument \n " + ex.Message);
            }
        }

        #endregion

    }
}
