/*
 * Builds a printed quote as a word-processing document through the Generic builder. It first sets
 * up a header table with the logo and header text, and a footer table with the footer text, print
 * date and page number. It then adds body paragraphs and nested tables for the heat exchanger's
 * value groups, followed by optional note, price, delivery, packing, comments and disclaimer
 * blocks. Per-quote text comes from the QuoteContent argument, while the calculated rows, fluid
 * sides, image placement and labels come from instance state such as Heading, FlSide, ValGroup,
 * TblData, CBEImageInfo and GenInfo. Sections are appended in call order, so the sequence of
 * Generic calls is the page layout, and any exception stops the build and is shown in a message
 * box.
 */
using System;
using System.Collections;
using SELDALIX.SSP.Utilities;
using System.Text.RegularExpressions;
using SELDALIX.SSP.Dialogs;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        #region CreatePrintoutDocument CBE
        /// <summary>
        /// Fills the document in a single pass. When ArtNo is present it is joined with the plate
        /// count to form the article number line. The whole body sits in one try block, so a
        /// failure in any step, such as an unreadable logo file or a non-numeric plate count, skips
        /// every step after it.
        /// </summary>
        internal void CreatePrintoutDocument2S(QuoteContent content, string ArtNo)
        {
            try
            {
                // Create Header
                String[] HdTempSplits = Regex.Split(content.HeaderText, "\n");

                // Create Footer
                String[] FootTempSplits = Regex.Split(content.FooterText, "\n");

                // set the Header & footer section for the print
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 2, 2, new String[] { "50", "50" }, false, false, 0);

                // The logo box size always comes from the built-in logo scaled to 35 percent, even
                // when a user logo file is loaded instead; a built-in logo 200 pixels wide gives a
                // width of 70.
                double height = Properties.Resources.SELDALIXLogo_Red.Height * 0.35;
                double width = Properties.Resources.SELDALIXLogo_Red.Width * 0.35;

                // There are three cases. A null or empty address uses the built-in red logo, the
                // literal "<None>" suppresses the logo, and any other value is read as an image
                // file path, which throws into the catch below if the file can't be loaded.
                Image logoImg;
                if (content.UserLogoAdress != null && !content.UserLogoAdress.Equals(""))
                {
                    if (content.UserLogoAdress.Equals("<None>"))
                    {
                        logoImg = null;
                    }
                    else
                    {
                        logoImg = Image.FromFile(content.UserLogoAdress);
                    }
                }
                else
                {
                    logoImg = Properties.Resources.SELDALIXLogo_Red;
                }
                // With "<None>" the logo call is skipped and the first header cell stays empty.
                if (logoImg != null)
                {
                    Generic.InsertImageIntoTable(logoImg, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header, 0, 0, HorizontalAlignment.Left.ToString(), 0, 0, width, height);
                }

                // The header text was split on "\n" alone, so text with Windows line ends keeps a
                // trailing "\r" on each piece, and an empty header still yields one empty piece.
                // All pieces go into the same header cell, with false passed for the first piece
                // and true for every later one.
                for (int i = 0; i < HdTempSplits.Length; i++)
                {
                    if (i == 0)
                    {
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, HdTempSplits[i], "Arial", 7, System.Drawing.Color.Black, "right", true, false, false);
                    }
                    else
                    {
                        Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, HdTempSplits[i], "Arial", 7, System.Drawing.Color.Black, "right", true, false, false);
                    }
                }

                // Insert footer text, page number & Print Date
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new String[] { "70", "15", "15" }, false, true, 0);
                // Each footer line goes into the first footer column. A line beginning with "http"
                // becomes a blue hyperlink whose shown text and target are both the line itself;
                // any other line becomes black text. As in the header, only the first line passes
                // false for the flag.
                for (int i = 0; i < FootTempSplits.Length; i++)
                {
                    if (i == 0)
                    {

                        if (FootTempSplits[i].StartsWith("http"))
                        {
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, FootTempSplits[i], FootTempSplits[i], "Arial", 7, System.Drawing.Color.Blue, "left", true, false, false);
                        }
                        else
                        {
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, FootTempSplits[i], "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                        }
                    }
                    else
                    {
                        if (FootTempSplits[i].StartsWith("http"))
                        {
                            Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, FootTempSplits[i], FootTempSplits[i], "Arial", 7, System.Drawing.Color.Blue, "left", true, false, false);
                        }
                        else
                        {
                            Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, FootTempSplits[i], "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                        }
                    }
                }
                // The "u" pattern gives the date, a space, the time and a trailing Z. Keeping the
                // first ten characters leaves only the year-month-day date, which is reused later
                // for the Date cell of the reference table.
                DateTime now = DateTime.Now;
                String sPrntDate = String.Format("{0:u}", now);
                sPrntDate = sPrntDate.Substring(0, 10);
                // Footer column 1 holds the date label above the print date, and column 2 holds
                // the page label above a page number field; each second line is added with true.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, GenInfo.sDate, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, sPrntDate, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, GenInfo.sPage, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                // Update the Body of the document
                Generic.AddBodyText(Heading.sDescription, "Arial", 12, "left", String.Empty, true, false, false);

                // Heading.sCBEExtraDescription is appended to the exchanger name in parentheses,
                // and the result is printed after Heading.sHeatExchangerLabel as "label : name
                // (extra)".
                string heatExcName = this.GetHeatExchangerName(Heading, true);
                heatExcName = string.Format("{0} ({1})", heatExcName, Heading.sCBEExtraDescription);
                Generic.AddBodyText(string.Format("{0} : {1}", Heading.sHeatExchangerLabel, heatExcName), "Arial", 9.5, "left", String.Empty, true, false, false);

                // The article line is skipped for a null or empty ArtNo and for the literal text
                // "null". Heading.sPlates is parsed as an integer and padded to three digits, so
                // ArtNo "X" with sPlates "7" prints "Art No : X007". A non-numeric plate count
                // throws and ends the build through the catch.
                if (!String.IsNullOrEmpty(ArtNo) && !ArtNo.Equals("null"))
                {
                    Generic.AddBodyText(String.Format("Art No : {0}{1}", ArtNo, string.Format("{0:000}",Int32.Parse(Heading.sPlates))), "Arial", 9.5, "left", String.Empty, true, false, false);
                }
                
                // An empty 12-point paragraph serves as a spacer; the same pattern separates the
                // later sections.
                Generic.AddBodyText(String.Empty, "Arial", 12, "left", String.Empty, true, false, false);
                                
                // The customer table, fluid sides and flow type appear only when the short quote
                // setting is off.
                if (!Settings.Default.QuoteShortVersion)
                {
                    XmlNode CusRefNode;

                    // Table for Customer/Reference/Ref No
                    //
                    // Customer Name 			Reference
                    // Our Reference			Date
                    //   

                    CusRefNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 2, new String[] { "50", "50" }, false, true, 0);

                    // First cell in First row
                    if (!string.IsNullOrEmpty(content.Customer))
                    {
                        // Each of the first three cells is filled only when its value is
                        // non-empty; otherwise the cell stays blank.
                        Generic.InsertTextIntoTable(CusRefNode, 0, 0, false, String.Format("{0}{1}", "Customer data : ", content.Customer), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    }
                    // First row Second cell
                    if (!string.IsNullOrEmpty(content.Reference))
                    {
                        Generic.InsertTextIntoTable(CusRefNode, 1, 0, false, String.Format("{0}{1}", "Reference : ", content.Reference), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    }
                    // First cell second row
                    if (!string.IsNullOrEmpty(content.OurRef))
                    {
                        Generic.InsertTextIntoTable(CusRefNode, 0, 1, false, String.Format("{0}{1}", "Our Ref : ", content.OurRef), "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);
                    }
                    // Second cell of second row
                    Generic.InsertTextIntoTable(CusRefNode, 1, 1, false, String.Format("{0}" + sPrntDate, "Date : "), "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);

                    // Below the "Date : " line built from the ten-character print date, the same
                    // cell gets the program version from Utils as "SSP G7 - version".
                    string sspVersion = Utils.GetCurrentSSPVersion();
                    Generic.InsertTextIntoTable(CusRefNode, 1, 1, true, string.Format("SSP G7 - {0}", sspVersion), "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);

                    Generic.AddBodyText(String.Empty, "Arial", 12, "left", String.Empty, true, false, false);

                    // Create the extra Heading Columns
                    if (FlSide != null)
                    {
                        // maxLength is the longest sText among the fluid sides. Each side is then
                        // printed as label, space, colon and fluid through AddBodyTextWithTab.
                        int maxLength = 0;
                        for (int i = 0; i < FlSide.Length; i++)
                        {
                            if (FlSide[i].sText.Length > maxLength)
                            {
                                maxLength = FlSide[i].sText.Length;
                            }
                        }

                        for (int i = 0; i < FlSide.Length; i++)
                        {
                            String[] TempString = { FlSide[i].sText, " ", ":", FlSide[i].sFluid };
                            // A label at the maximum length, or longer than three quarters of it,
                            // passes 1 as the second number; shorter labels pass 2. With a longest
                            // label of 20 characters, a 16-character label passes 1 and a
                            // 15-character one passes 2. The first two branches make the same
                            // call.
                            if (FlSide[i].sText.Length == maxLength)
                            {
                                Generic.AddBodyTextWithTab(TempString, 3, 1, "Arial", 9.5, "left", String.Empty, true, false, false);
                            }
                            else if (FlSide[i].sText.Length > maxLength * 0.75)
                            {
                                Generic.AddBodyTextWithTab(TempString, 3, 1, "Arial", 9.5, "left", String.Empty, true, false, false);
                            }
                            else
                            {
                                Generic.AddBodyTextWithTab(TempString, 3, 2, "Arial", 9.5, "left", String.Empty, true, false, false);
                            }
                        }
                    }

                    Generic.AddBodyText(String.Empty, "Arial", 9.5, "left", String.Empty, true, false, false);

                    // The flow type line is printed only for a non-empty Heading.sFlowType, using
                    // the same label, spaces, colon and value layout.
                    if (Heading.sFlowType != null && Heading.sFlowType != String.Empty)
                    {
                        String[] TempString = { "Flow Type", "    ", ":", Heading.sFlowType };
                        Generic.AddBodyTextWithTab(TempString, 3, 1, "Arial", 9.5, "left", String.Empty, true, false, false);
                    }
                    Generic.AddBodyText(String.Empty, "Arial", 9.5, "left", String.Empty, true, false, false);
                }

                // This call runs before ValGroup.Count is read below to size the outer table.
                RemoveInvalidValueGroup();

                // The outer table has one column and 2n - 1 rows for n value groups, so 3 groups
                // give 5 rows. Headings advance j by two from -2, which places the group tables in
                // rows 0, 2 and 4 and leaves the odd rows between them empty.
                XmlNode TempValGroup = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, ValGroup.Count + (ValGroup.Count - 1), 1, new String[] { "100" }, false, true, -0.2);
                bool newTableRowGroup = false;
                XmlNode TempTblHandle = null;
                // VProws is the current row inside the nested table that TempTblHandle points to.
                // A heading resets it to 0, and each data or image entry increments it.
                int VProws = -2;
                // j starts at -2 so the first heading lands on row 0. Each pass of the outer loop
                // walks all of TblData. With one heading per value group it ends after one pass:
                // with three groups, j reaches 4 inside the pass, the outer increment makes it 5,
                // and 5 < 5 fails.
                for (int j = -2; j < ValGroup.Count + (ValGroup.Count - 1); j++)
                {
                    for (int i = 0; i < TblData.Length; i++)
                    {
                        // A heading entry without an image starts a new nested table of one row
                        // and GenInfo.TblColumnCount columns in the next even row of the outer
                        // table. It writes the group title in column 0 and, except for the
                        // "Dimensions" group, writes sCalColVal as column titles from column 2 on,
                        // leaving column 1 for units.
                        if (TblData[i].bGrpHeading && TblData[i].CBEImage == null)
                        {
                            j += 2;

                            // Create the header for each Value Group
                            VProws = 0;
                            TempTblHandle = Generic.InsertTableIntoTable(TempValGroup, j, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, 
                                                            new String[] { "42", "14", "15", "14", "15" }, false));
                            Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, 0, false, TblData[i].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, 
                                                            TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", true, false, false);
                            // Value column exists except for "Dimensions" e.g. length & Width
                            if (!TblData[i].ValGroup.Equals("Dimensions"))
                            {
                                for (int col = 0; col < TblData[i].sCalColVal.Length; col++)
                                {
                                    Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, 2 + col, false, TblData[i].sCalColVal[col], "Arial", 9.5,
                                        System.Drawing.Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", true, false, false);
                                }
                            }
                            if (newTableRowGroup == false)
                            {
                                newTableRowGroup = true;
                            }
                        }
                        else if (TblData[i].CBEImage == null)
                        {
                            // A data row is appended to whichever nested table TempTblHandle
                            // points to, so it relies on an earlier heading or image entry having
                            // set that handle. The label goes into column 0.
                            VProws++;
                            Generic.AddRowToExistingTable(TempTblHandle);
                            Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, 0, false, TblData[i].sHeadCol, "Arial", 9.5,
                               System.Drawing.Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                            // The units of all value columns collapse into one string joined by "
                            // | ", skipping nulls and any unit the string already contains: "bar",
                            // "bar", "kPa" gives "bar | kPa". The test is a substring match, so
                            // "m" arriving after "mm" is also skipped.
                            string units = string.Empty;
                            if (TblData[i].sUnits != null && TblData[i].sUnits.Length > 0)
                            {
                                for (int col = 0; col < TblData[i].sUnits.Length; col++)
                                {
                                    if (TblData[i].sUnits[col] != null)
                                    {
                                        if (units == string.Empty)
                                        {
                                            units = TblData[i].sUnits[col];
                                        }
                                        else if (!units.Contains(TblData[i].sUnits[col]))
                                        {
                                            units = string.Format("{0} | {1}", units, TblData[i].sUnits[col]);
                                        }
                                    }
                                }
                            }
                            if (units != string.Empty)
                            {
                                Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, 1, false, units, "Arial", 9.5,
                               System.Drawing.Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                            }
                            // Each non-null value goes into column col + 2, after the label and
                            // units columns. With bMergeValues, the value is written to column 2
                            // and a merge is requested over the value columns.
                            if (TblData[i].sCalColVal != null)
                            {
                                for (int col = 0; col < TblData[i].sCalColVal.Length; col++)
                                {
                                    if (TblData[i].sCalColVal[col] != null)
                                    {
                                        if (TblData[i].bMergeValues)
                                        {
                                            // The merge indices are one higher than those passed
                                            // to the insert calls for this row and these value
                                            // columns: row VProws + 1 against VProws, and columns
                                            // 3 to 5 against values starting at column 2. The
                                            // image layouts below use the same offset.
                                            Generic.MergeTableCells(TempTblHandle, 0 + VProws + 1, 3, 0 + VProws + 1, 5);
                                            Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, 2, false, TblData[i].sCalColVal[col], "Arial", 9.5,
                                                System.Drawing.Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                                        }
                                        else
                                        {
                                            Generic.InsertTextIntoTable(TempTblHandle, 0 + VProws, col + 2, false, TblData[i].sCalColVal[col], "Arial", 9.5,
                                                System.Drawing.Color.Black, TblData[i].sAlignment != null ? TblData[i].sAlignment : "left", false, false, false);
                                        }
                                    }
                                }
                            }
                        }
                        else if (TblData[i].CBEImage != null)
                        {
                            // An image entry starts an image group. TblData[i] is kept as its
                            // first element and i moves past it, since the i < TblData.Length
                            // check always holds inside the loop.
                            VProws++;
                            TableData firstElementOfImageGroup = TblData[i];
                            if (i < TblData.Length)
                            {
                                i++;
                            }
                            
                            // Create a list of TableData that are part of the image group.
                            ArrayList ImageGroup = new ArrayList();
                            ImageGroup.Add(firstElementOfImageGroup);
                            // Every later entry with the same iValGroupIndex joins the group,
                            // whether or not it directly follows the first element.
                            for (int j2 = i; j2 < TblData.Length; j2++)
                            {
                                if (firstElementOfImageGroup.iValGroupIndex == TblData[j2].iValGroupIndex)
                                {
                                    ImageGroup.Add(TblData[j2]);
                                }
                            }
                            
                            // The image group gets its own nested table in outer row j, which only
                            // heading entries advance, and this table uses its own column widths.
                            TempTblHandle = Generic.InsertTableIntoTable(TempValGroup, j, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount,
                                new String[] { "41.8", "11.6", "14", "10", "25" }, false));
                            // The search ends at the first CBEImageInfo whose value group name
                            // equals the group's ValGroup and whose position is "left" or "right",
                            // because the break after either layout stops it.
                            for (int img = 0; img < CBEImageInfo.Count; img++)
                            {
                                if (ImageGroup.Count > 0 && ((TableData)ImageGroup[0]).ValGroup == CBEImageInfo[img].valueGroup.Name)
                                {
                                    // In the left layout, one row is added per group member, and
                                    // each member row has its first two cells merged. Column 1 is
                                    // then merged down across all member rows, so the image fills
                                    // one tall cell at row 1, column 0. The image name has i
                                    // appended so each inserted image gets its own name.
                                    if (CBEImageInfo[img].Position.ToString() == "left")
                                    {
                                        // Add rows required for the value groups
                                        for (int i2 = 0; i2 < ImageGroup.Count; i2++)
                                        {
                                            Generic.AddRowToExistingTable(TempTblHandle);
                                        }

                                        for (int i3 = 0; i3 < ImageGroup.Count; i3++)
                                        {
                                            Generic.MergeTableCells(TempTblHandle, i3 + 2, 1, i3 + 2, 2);
                                           
                                        }
                                        Generic.MergeTableCells(TempTblHandle, 2, 1, ImageGroup.Count - 1 + 2, 1);

                                        Generic.InsertImageIntoTable(firstElementOfImageGroup.CBEImage, CBEImageInfo[img].sImageName+i.ToString(), TempTblHandle, 1, 0,
                                            CBEImageInfo[img].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                        // Add the values to the column with title row
                                        for (int k = 0; k < ImageGroup.Count; k++)
                                        {
                                            // Member k's row receives the first three entries of
                                            // its sCalColVal in columns 2 to 4, so every member
                                            // needs at least three values or the indexing throws
                                            // into the catch. The alignment for all rows comes
                                            // from the first element.
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 2, false, 
                                                ((TableData)ImageGroup[k]).sCalColVal[0], "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 3, false,
                                                ((TableData)ImageGroup[k]).sCalColVal[1], "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 4, false,
                                                ((TableData)ImageGroup[k]).sCalColVal[2], "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                        }
                                        // Moves i to the group's last member so the loop's own
                                        // increment lands after the group when its members are
                                        // consecutive. A group starting at index 10 with three
                                        // members has i at 11, then sets it to 12, and the loop
                                        // continues at 13.
                                        i = i + ImageGroup.Count - 2;
                                        break;
                                    }
                                    else if (CBEImageInfo[img].Position.ToString() == "right")
                                    {
                                        // Add rows required for the value groups
                                        for (int i2 = 0; i2 < ImageGroup.Count; i2++)
                                        {
                                            Generic.AddRowToExistingTable(TempTblHandle);
                                        }

                                        // The right layout mirrors the left one: each member row
                                        // has its last two cells merged, column 4 is merged down
                                        // across the member rows, and the image sits at row 1,
                                        // column 3.
                                        for (int i3 = 0; i3 < ImageGroup.Count; i3++)
                                        {
                                            Generic.MergeTableCells(TempTblHandle, i3 + 2, 4, i3 + 2, 5);

                                        }
                                        Generic.MergeTableCells(TempTblHandle, 2, 4, ImageGroup.Count - 1 + 2, 4);

                                        Generic.InsertImageIntoTable(firstElementOfImageGroup.CBEImage, CBEImageInfo[img].sImageName+i.ToString(), TempTblHandle, 1, 3,
                                          CBEImageInfo[img].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                        // Add the values to the column with title row
                                        for (int k = 0; k < ImageGroup.Count; k++)
                                        {
                                            // Here each member row shows its label in column 0,
                                            // its first unit in column 1 and only its second
                                            // value, sCalColVal[1], in column 2. Every member
                                            // therefore needs at least one unit and two values.
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 0, false,
                                                ((TableData)ImageGroup[k]).sHeadCol, "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 1, false,
                                                ((TableData)ImageGroup[k]).sUnits[0], "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                            Generic.InsertTextIntoTable(TempTblHandle, 1 + k, 2, false,
                                                ((TableData)ImageGroup[k]).sCalColVal[1], "Arial", 9.5,
                                                System.Drawing.Color.Black, firstElementOfImageGroup.sAlignment != null ? firstElementOfImageGroup.sAlignment : "left", false, false, false);
                                        }
                                        // Uses the same index step as the left layout, so the loop
                                        // resumes after the group.
                                        i = i + ImageGroup.Count - 2;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // Add a note
                if (GenInfo.sNote != null && GenInfo.sNote.Length > 0)
                {
                    // The note is split on CR and LF with empty pieces removed, so blank lines and
                    // Windows line ends disappear. A blank spacer and a "Note :" line come first,
                    // then one paragraph per remaining line; both branches make the same call.
                    char[] delimiters = { '\r', '\n' };
                    string[] split = GenInfo.sNote.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    Generic.AddBodyText(String.Empty, "Arial", 7, "left", String.Empty, true, false, false);
                    Generic.AddBodyText("Note :", "Arial", 7, "left", String.Empty, false, false, false);
                    for (int iSplit = 0; iSplit < split.Length; iSplit++)
                    {
                        if (split.Length > 1)
                        {
                            Generic.AddBodyText(split[iSplit], "Arial", 7, "left", String.Empty, false, false, false);
                        }
                        else
                        {
                            Generic.AddBodyText(split[iSplit], "Arial", 7, "left", String.Empty, false, false, false);
                        }
                    }
                }
                // Price, delivery time, packing and comments each get their own one-cell,
                // full-width table, in this fixed order, and only when their text is non-empty.
                if (!String.IsNullOrEmpty(content.CalcPrice))
                {
                    XmlNode CalcPriceNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new String[] { "100" }, false, true, 0);
                    Generic.InsertTextIntoTable(CalcPriceNode, 0, 0, false, String.Format("{0}{1}", "Price : ", content.CalcPrice), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                }
                if (!String.IsNullOrEmpty(content.DeliveryTime))
                {
                    XmlNode DelTimeNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new String[] { "100" }, false, true, 0);
                    Generic.InsertTextIntoTable(DelTimeNode, 0, 0, false, String.Format("{0}{1}", "Delivery time : ", content.DeliveryTime), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                }
                if (!String.IsNullOrEmpty(content.Packing))
                {
                    XmlNode PackingNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 1, 1, new String[] { "100" }, false, true, 0);
                    // The packing label comes from FormTranslator for the working language, with
                    // "Packing" given as the last argument, followed by " : " and the packing
                    // text.
                    Generic.InsertTextIntoTable(PackingNode, 0, 0, false, String.Format("{0}{1}", FormTranslator.Translate("SELDALIX.SSP.Text.Packing", Settings.Default.WorkingLanguage, "Packing") + " : ", content.Packing), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                }
                if (!String.IsNullOrEmpty(content.Comments))
                {
                    // This is a two-row table whose first row holds an empty string as a spacer
                    // above the comments line.
                    XmlNode CommentNode = Generic.InsertTableIntoDoc(GenericWML.LayoutLocation.Body, 2, 1, new String[] { "100" }, false, true, 0);
                    Generic.InsertTextIntoTable(CommentNode, 0, 0, false, String.Empty, "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                    Generic.InsertTextIntoTable(CommentNode, 1, 0, false, String.Format("{0}{1}", "Comments : ", content.Comments), "Arial", 9.5, System.Drawing.Color.Black, "left", false, false, false);
                }
               
                // Add a Disclaimer
                if (GenInfo.sDisclaimer != null && GenInfo.sDisclaimer.Length > 0)
                {
                    // The disclaimer is printed in 7-point text after a blank line, as the final
                    // section.
                    Generic.AddBodyText(String.Empty, "Arial", 7, "left", String.Empty, true, false, false);
                    Generic.AddBodyText(GenInfo.sDisclaimer, "Arial", 7, "left", String.Empty, false, false, false);
                } 
            }
            catch (Exception e)
            {
                // Any exception from the steps above ends the build here. The message shows
                // e.Message, and the method then returns normally, so the caller sees no exception
                // and the remaining sections are never added.
                MessageBox.Show("Error : CreatePrintoutDocument \n " + e.Message);
            }
        }
        #endregion
    }
}
