/*
 * Builds a printout of the language tab through the Generic document helper, writing header,
 * footer and body in one pass. The header gets a logo, title and version and the footer gets
 * contact text, date and page number. The body gets description, model name, port connections,
 * fluid sides and flow type, then a one-column outer table holding one nested five-column table
 * per value group. TblData is walked in order: a group-heading entry opens a new nested table,
 * later entries append rows to it, and image entries place an image beside all remaining rows.
 * Notes and disclaimer close the body, and errors are shown in a message box instead of being
 * thrown.
 */
using System;
using System.Linq;
using ZedGraph;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        //--------------------  Create Printout Document ---------------
        ///<summary>
        ///Creates a printout document of the current calculator tab
        ///</summary>
        public void CreateLanguagePrintoutDocument(bool totalFooter)
        {
            // The outer try covers header, footer and body, so a failure anywhere shows one
            // message box and leaves the document partly built; the table section below has its
            // own try so notes and disclaimer are still added when it fails.
            try
            {
                //////////////////// TOP HEADER - LOGO, Heading and Values  /////////////////

                GenericWML.TableLayoutProperties topTableLayoutProp;

                // Header is a one-row, two-column table split evenly; column 0 takes the logo and
                // column 1 takes the title and version text.
                topTableLayoutProp = Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 1, 2, new string[] { "50", "50" }, false, true, 0.0);

                // The logo is scaled to 35 percent of the resource bitmap on both axes, so aspect
                // ratio is kept; a 200 by 100 image is placed as 70 by 35.
                double logoHeight = Properties.Resources.SELDALIXLogo_Red.Height * 0.35;
                double logoWidth = Properties.Resources.SELDALIXLogo_Red.Width * 0.35;
                Generic.InsertImageIntoTable(Properties.Resources.SELDALIXLogo_Red, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header, 0, 0, System.Windows.Forms.HorizontalAlignment.Left.ToString(), 0.0, 0.0, logoWidth, logoHeight);

              
                // heading
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, "SSP G7", "Arial", 13, Color.Black, "right", true, false, false);

                // sub heading
                string AssemblyVersion = SSP.Utilities.Utils.GetCurrentSSPVersion();
                // Same header cell as the title, written after it so the version text sits below
                // the title.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, AssemblyVersion, "Arial", 9.5, Color.Black, "right", false, false, false);

                ////////////////// BOTTOM FOOTER - DATE, PAGE NUMBER  /////////////////

                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new string[] { "70", "15", "15" }, false, true, 0.0);

                // Footer is a one-row table of 70/15/15 percent: column 0 holds company, address
                // and web link, column 1 the date label and date, column 2 the page label and page
                // number.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "SELDALIX International AB", "Arial", 7, Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "Address ", "Arial", 7, Color.Black, "left", true, true, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, ":Box 100, 000 00 Sampletown, Country ", "Arial", 7, Color.Black, "left", true, false, false);
                // The link text and target are passed separately, so the shown text and the
                // address can differ.
                Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, "www.vendor.example", "http://www.vendor.example/", "Arial", 7, Color.Blue, "left", true, false, false);

                // The local time is taken here, at build time, so the printed date is when the
                // document was made, not when it is printed.
                DateTime dt = System.DateTime.Now;
                // The "u" format yields a sortable "yyyy-MM-dd HH:mm:ssZ" string, and the next
                // line keeps its first ten characters, which are the date part only.
                string date = String.Format("{0:u}", dt);
                date = date.Substring(0, 10);
                // The label and the value go into the same footer cell, label first, so the date
                // appears under its label.
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, GenInfo.sDate, "Arial", 7, Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, date, "Arial", 7, Color.Black, "left", true, false, false);
                Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, GenInfo.sPage, "Arial", 7, Color.Black, "left", true, false, false);
                // The page number is inserted as a field, not as fixed text, so each printed page
                // shows its own number.
                Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true, "Arial", 7, Color.Black, "left", true, false, false);

                // description , casenames
                Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                // Blank line, description, model name and blank line are added in this order at
                // the top of the body.
                Generic.AddBodyText(Heading.sDescription, "Arial", 12, "left", string.Empty, true, false, false);
                // HE model name
                string HEModelName = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.HEDisplayName;
                // The model name is read from the calculation basket's product data at build time,
                // so it reflects whatever product is current when the printout is made.
                Generic.AddBodyText(Heading.sHeatExchangerLabel + " : " + HEModelName, "Arial", 12, "left", string.Empty, true, false, false);

                Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
               
                //////////////////// MIDDLE PRINTOUT /////////////////
                /////  Port - Connection Impact Selected Data  /////
                if (conImpactSelecetedData != null && conImpactSelecetedData.Length > 0 )
                {
                    // The column-header line for the port table is written once, and only when
                    // there is at least one entry; a null or empty array skips the section
                    // entirely.
                    Generic.AddBodyTextWithTab(new string[] { "Port", "NND (mm)", "Connection" }, new int[] { 0, 1, 1 }, "Arial", 9.5, "left", string.Empty, true, false, false);
                    foreach (ConnectionImpactSelectedData objVal in conImpactSelecetedData)
                    {
                        // One tabbed line per entry with port, nominal diameter and connection
                        // text, in the same order as the header line above.
                        Generic.AddBodyTextWithTab(new string[] { objVal.Port, objVal.NND, objVal.Connections }, new int[] { 0, 1, 2 }, "Arial", 9.5, "left", string.Empty, false, false, false);
                    }
                }
                // This blank line is added whether or not the port section was written.
                Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                /////////////////  Flow Data and Flow Type   
                /////// Fluid Side
                if (FlSide != null)
                {
                    // The first pass finds the longest fluid-side label so the second pass can
                    // pick a tab layout per row relative to it.
                    int length = 0;
                    for (int i = 0; i < FlSide.Length; i++)
                    {
                        if (FlSide[i].sText.Length > length)
                        {
                            length = FlSide[i].sText.Length;
                        }
                    }
                    for (int i = 0; i < FlSide.Length; i++)
                    {
                        // The row is built from the label, a spacer, a colon and the fluid name,
                        // passed as four tabbed pieces.
                        string[] txt = new string[] { FlSide[i].sText, " ", ":", FlSide[i].sFluid };
                        if (FlSide[i].sText.Length == length)
                        {
                            // Labels at full length or longer than 75 percent of it get 1 as the
                            // last number and shorter ones get 2; with a longest label of 20, a
                            // 16-character label gets 1 and a 10-character label gets 2.
                            Generic.AddBodyTextWithTab(txt, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }
                        else if (FlSide[i].sText.Length > (length * 0.75))
                        {
                            Generic.AddBodyTextWithTab(txt, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }
                        else Generic.AddBodyTextWithTab(txt, 3, 2, "Arial", 9.5, "left", string.Empty, true, false, false);
                    }
                }
                // This spacer line is added even when FlSide is null.
                Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                ////// Flow type
                if (Heading.sFlowType != null && Heading.sFlowType != string.Empty)
                {
                    // The flow type line uses the same four-piece pattern and the 3, 1 arguments
                    // as the long fluid labels, so it lines up with them.
                    string[] txt = new string[] { "Flow Type", "    ", ":", Heading.sFlowType };
                    Generic.AddBodyTextWithTab(txt, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                }
                Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                
                //table
                RemoveInvalidValueGroup();
                // RemoveInvalidValueGroup must run first because the row count is read from
                // ValGroup here. With k groups the outer table gets 2k-1 rows: group tables go in
                // the even rows and odd rows stay as spacers. For example, 3 groups give 5 rows,
                // with tables in rows 0, 2 and 4.
                Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Body, ValGroup.Count + (ValGroup.Count - 1), 1, new string[] { "100" }, false, true, -0.2);

                // Set when the first heading is written.
                bool bTableHead = false;
                /////////////  Values Data
                XmlNode tbl4 = null;
                // Both start at -2 so the first heading's "+ 2" lands on outer row 0.
                int row = -2;

                try
                {
                    // Inside one pass over TblData, m moves ahead two for each heading, so with
                    // three groups and three headings m ends at 4, the m++ makes it 5, and the
                    // loop stops.
                    for (int m = -2; m < ValGroup.Count + (ValGroup.Count - 1); m++)
                    {
                        for (int n = 0; n < TblData.Length; n++)
                        {
                            // A group heading without an image opens a new nested table in outer
                            // row m and resets row to 0, so its detail rows start at 1.
                            if (TblData[n].bGrpHeading == true && TblData[n].CBEImage == null)
                            {
                                m = m + 2;

                                row = 0;

                                // The nested table starts with one row and GenInfo.TblColumnCount
                                // columns; the five widths are for label, units and three value
                                // columns.
                                tbl4 = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, m, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "41.8", "11.6", "14", "20", "15" }, false));
                                Generic.InsertTextIntoTable(tbl4, row, 0, false, TblData[n].sHeadCol, "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", true, false, false);
                                // A "TOTALS" heading shows only its label; any other heading also
                                // writes its sCalColVal entries from column 2 on.
                                if (TblData[n].sHeadCol != "TOTALS")
                                {
                                    for (int t = 0; t < TblData[n].sCalColVal.Length; t++)
                                        Generic.InsertTextIntoTable(tbl4, row, 2 + t, false, TblData[n].sCalColVal[t], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", true, false, false);
                                }


                                if (!bTableHead)
                                {
                                    bTableHead = true;
                                }
                            }
                            else if (TblData[n].CBEImage == null)
                            {
                                // Detail row: a new row is appended to the current nested table
                                // and its index tracked in row. This relies on a heading having
                                // set tbl4 earlier in TblData.
                                row = row + 1;
                                Generic.AddRowToExistingTable(tbl4);
                                Generic.InsertTextIntoTable(tbl4, row, 0, false, TblData[n].sHeadCol, "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);

                                // Non-null units are joined with " | ", and a unit is skipped when
                                // its text already appears in the joined string. For example,
                                // units "°C", "°C", "bar" become "°C | bar". A unit that is a
                                // substring of one already added is dropped too.
                                string unitVal = string.Empty;
                                if (TblData[n].sUnits != null && TblData[n].sUnits.Length > 0)
                                {
                                    for (int p = 0; p < TblData[n].sUnits.Length; p++)
                                    {
                                        if (TblData[n].sUnits[p] != null)
                                        {
                                            if (unitVal == string.Empty) unitVal = TblData[n].sUnits[p];
                                            else if (!unitVal.Contains(TblData[n].sUnits[p])) unitVal = unitVal + " | " + TblData[n].sUnits[p];
                                        }
                                    }
                                }

                                // The units cell in column 1 is left empty when no unit was found.
                                if (unitVal != string.Empty)
                                {
                                    Generic.InsertTextIntoTable(tbl4, row, 1, false, unitVal, "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                }

                                // Values normally fill columns 2, 3, 4 in order and null entries
                                // leave their cell empty.
                                if (TblData[n].sCalColVal != null)
                                {
                                    for (int q = 0; q < TblData[n].sCalColVal.Length; q++)
                                    {
                                        if (TblData[n].sCalColVal[q] != null)
                                        {
                                            // With bMergeValues, cells 3 to 5 of the row are
                                            // merged and every non-null value is written into
                                            // column 2 of that row.
                                            if (TblData[n].bMergeValues == true)
                                            {
                                                Generic.MergeTableCells(tbl4, row + 1, 3, row + 1, 5);
                                                Generic.InsertTextIntoTable(tbl4, row, 2, false, TblData[n].sCalColVal[q], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                            }
                                            else
                                            {
                                                Generic.InsertTextIntoTable(tbl4, row, q + 2, false, TblData[n].sCalColVal[q], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (TblData[n].bGrpHeading == true && TblData[n].CBEImage != null)
                            {
                                // A group heading with an image also opens a new nested table, but
                                // picks its widths from where the first CBEImageInfo entry places
                                // the image.
                                m = m + 2;
                                row = 0;
                                if (CBEImageInfo[0].Position.ToString() == "left")
                                {
                                    // In both layouts the 41.8 percent column is the one that
                                    // later holds the image: column 0 for "left" and column 3 for
                                    // "right".
                                    tbl4 = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, m, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "41.8", "11.6", "14", "10", "25" }, false));
                                }
                                else
                                {
                                    tbl4 = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, m, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "16", "18", "20", "41.8", "11.6" }, false));
                                }
                                Generic.InsertTextIntoTable(tbl4, row, 0, false, TblData[n].sHeadCol, "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", true, false, false);
                                // Heading values go from column 2 on, and with bMergeValues the
                                // merge covers columns t + 3 to t + 5.
                                for (int t = 0; t < TblData[n].sCalColVal.Length; t++)
                                {
                                    if (TblData[n].sCalColVal[t] != null)
                                    {
                                        if (TblData[n].bMergeValues == true)
                                        {
                                            Generic.MergeTableCells(tbl4, row + 1, t + 3, row + 1, t + 5);
                                        }
                                        Generic.InsertTextIntoTable(tbl4, row, t + 2, false, TblData[n].sCalColVal[t], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                    }
                                }
                                if (!bTableHead)
                                {
                                    bTableHead = true;
                                }
                            }
                            else if (TblData[n].CBEImage != null)
                            {
                               

                                // An image entry handles every remaining TblData entry at once. It
                                // advances n itself, so after this branch the inner loop has no
                                // entries left in this pass.
                                row = row + 1;
                                int startRow = row;
                                // Only the CBEImageInfo entry whose value-group name matches this
                                // entry's group is used; its Position selects the layout.
                                for (int index = 0; index < CBEImageInfo.Count && n < TblData.Length; index++)
                                {
                                    if (TblData[n].ValGroup == CBEImageInfo[index].valueGroup.Name)
                                    {
                                        if (CBEImageInfo[index].Position.ToString() == "left")
                                        {
                                            // cnt counts this entry and all after it, and one row
                                            // is added to the nested table for each of them.
                                            int cnt = TblData.Length - n;
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                Generic.AddRowToExistingTable(tbl4);
                                            }
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                // In each added row, columns 1 and 2 are merged,
                                                // then column 1 is merged down from row 2 through
                                                // row cnt + 1 to form one tall cell.
                                                Generic.MergeTableCells(tbl4, i + 2, 1, i + 2, 2);
                                            }
                                            Generic.MergeTableCells(tbl4, 2, 1, cnt - 1 + 2, 1);

                                            // The image goes into column 0 at the row this branch
                                            // began on. The image name gets n appended so each
                                            // placed image has its own name.
                                            Generic.InsertImageIntoTable(TblData[n].CBEImage, CBEImageInfo[index].sImageName + n.ToString(), tbl4, startRow, 0, CBEImageInfo[index].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);
                                            
                                            // j counts rows actually written, so rows with a blank
                                            // third value are skipped without leaving gaps.
                                            int j = 0;
                                           
                                          
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                // The trimmed text can only equal a same-length run
                                                // of spaces when it is empty, so this check is true
                                                // only when the third value has non-blank text.
                                                if (!TblData[n].sCalColVal[2].Trim().Equals(new string(' ', TblData[n].sCalColVal[2].Trim().Length)))
                                                {
                                                    j++;
                                                    // The three values go into columns 2 to 4, right of
                                                    // the image column.
                                                    Generic.InsertTextIntoTable(tbl4, j, 2, false, TblData[n].sCalColVal[0], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                    Generic.InsertTextIntoTable(tbl4, j, 3, false, TblData[n].sCalColVal[1], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                    Generic.InsertTextIntoTable(tbl4, j, 4, false, TblData[n].sCalColVal[2], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                }
                                                // n advances for every remaining entry, written or
                                                // skipped, so the outer loop does not visit these
                                                // entries again.
                                                n++;
                                            }

                                           
                                        }
                                        else if (CBEImageInfo[index].Position.ToString() == "right")
                                        {
                                            // Mirror of the left layout: columns 4 and 5 are
                                            // merged per row and then merged down across rows 2 to
                                            // cnt + 1.
                                            int cnt = TblData.Length - n;
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                Generic.AddRowToExistingTable(tbl4);
                                            }
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                Generic.MergeTableCells(tbl4, i + 2, 4, i + 2, 5);
                                            }
                                            Generic.MergeTableCells(tbl4, 2, 4, cnt - 1 + 2, 5);
                                            // Here the image is always placed at row 1, column 3,
                                            // not at startRow.
                                            Generic.InsertImageIntoTable(TblData[n].CBEImage, CBEImageInfo[index].sImageName + n.ToString(), tbl4, 1, 3, CBEImageInfo[index].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);
                                            int j = 0;
                                            for (int i = 0; i < cnt; i++)
                                            {
                                                if (!TblData[n].sCalColVal[2].Trim().Equals(new string(' ', TblData[n].sCalColVal[2].Trim().Length)))
                                                {
                                                    j++;
                                                    // The values go into columns 0 to 2, left of the
                                                    // image.
                                                    Generic.InsertTextIntoTable(tbl4, j, 0, false, TblData[n].sCalColVal[0], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                    Generic.InsertTextIntoTable(tbl4, j, 1, false, TblData[n].sCalColVal[1], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                    Generic.InsertTextIntoTable(tbl4, j, 2, false, TblData[n].sCalColVal[2], "Arial", 9.5, Color.Black, TblData[n].sAlignment != null ? TblData[n].sAlignment : "left", false, false, false);
                                                }
                                                n++;
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
               
                }

                catch (Exception ex)
                {
                    // A failure while building the tables is reported here, and the method goes on
                    // to the notes and disclaimer.
                    MessageBox.Show("Error : CreatePrintoutDocument" + "\n " + ex.Message);
                }

                //******** add note and disclaimer
                if (GenInfo.sNote != null && GenInfo.sNote.Length > 0)
                {
                    // Splitting on CR and LF with empty entries removed drops blank lines, so a
                    // CRLF pair gives no empty line.
                    char[] delimiters = new[] { '\r', '\n' };
                    string[] noteSplit = GenInfo.sNote.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    // The "Note :" label is added once, and then each non-empty note line is added
                    // as its own paragraph.
                    Generic.AddBodyText("Note :", "Arial", 7, "left", string.Empty, false, false, false);
                    for (int i = 0; i < noteSplit.Length; i++)
                    {
                        if (noteSplit.Length > 1)
                        {
                            Generic.AddBodyText((noteSplit[i]), "Arial", 7, "left", string.Empty, false, false, false);
                        }
                        else Generic.AddBodyText((noteSplit[i]), "Arial", 7, "left", string.Empty, false, false, false);
                    }
                }
                // The disclaimer is added after the notes whenever it has text, with a blank line
                // before it.
                if (GenInfo.sDisclaimer != null && GenInfo.sDisclaimer.Length > 0)
                {
                    Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    Generic.AddBodyText(GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                }
                //******** add note and disclaimer
                if (totalFooter && GenInfo.sNote2 != null && GenInfo.sNote2.Length > 0)
                {
                    Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                    Generic.AddBodyText(GenInfo.sNote2, "Arial", 7, "left", string.Empty, false, false, false);
                }

            }
            catch (Exception ex)
            {
                // Any failure not caught by the inner handler ends the build here with a message
                // box, so callers get no exception.
                MessageBox.Show("Error : CreatePrintoutDocument" + "\n " + ex.Message);
            }
        }
    }
}
