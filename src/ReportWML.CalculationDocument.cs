/*
 * Builds a printable calculation report through the Generic document helper. It first fills a
 * header table (logo, title, version) and a footer table (company lines, print date, page number).
 * It then adds body lines for the calculation name, heat exchanger model, connection data and
 * fluid sizing. Next comes a body table whose even rows hold one nested sub-table per value group,
 * built from TblData and, for image groups, CBEImageInfo. Notes, disclaimer and an optional second
 * note close the report. Each table is created before text goes into its cells, and errors are
 * shown in message boxes instead of being thrown to the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Class to generate the Printout Report Document in Matrix Document format.
    /// </summary>
    public partial class ReportWML
    {
        /// <summary>
        /// Method to set up the printout Report in matrix document format includes Header & Footer Tables and heding information
        /// </summary>       
        public void CreatePrintoutDocument(bool totalFooter, string calcName, string calcType)
        {
            // Any exception from the steps below is caught at the end of the method and shown as a
            // message box, so the caller never sees it and the document may be left only partly
            // built.
            try
            {                
                //Header Table
                this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 1, 2, new string[] { "50", "50" }, false, true, 0.0);

                // Resize for Document print out header               
                double logoHeight = Resources.SELDALIXLogo_Red.Height * 0.35;
                // Both logo sides are scaled by the same 0.35 factor so the aspect ratio is kept;
                // a 400 x 120 logo is placed at 140 x 42.
                double logoWidth = Resources.SELDALIXLogo_Red.Width * 0.35;

                // The header has one row with two 50 percent columns: the logo goes into cell
                // (0,0) and the title and version text into cell (0,1), right aligned.
                this.Generic.InsertImageIntoTable(Resources.SELDALIXLogo_Red, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header, 0, 0, HorizontalAlignment.Left.ToString(), 0, 0, logoWidth, logoHeight);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, "SSP G7", "Arial", 13, System.Drawing.Color.Black, "right", true, false, false);
                
                // The version string is read when the report is built, not stored with the
                // calculation.
                string sVersion = Utils.GetCurrentSSPVersion();
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, sVersion, "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);

                //Footer Table	
                this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new string[] { "70", "15", "15" }, false, true, 0.0);

                // The footer has one row with columns of 70, 15 and 15 percent. Column 0 gets the
                // company and address text, column 1 the print date and column 2 the page number.
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "SELDALIX International AB", "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                // These calls all target cell (0,0); the order of the calls fixes the order of the
                // text inside that cell.
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "Address ", "Arial", 7, System.Drawing.Color.Black, "left", true, true, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, ":Box 100, 123 45 Sampletown, Country ", "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                // The link text and target are added to the same footer cell, after the address
                // text.
                this.Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, "www.heatexchanger.example", "http://www.heatexchanger.example/", "Arial", 7, System.Drawing.Color.Blue, "left", true, false, false);

                DateTime printDateTime = DateTime.Now;
                // The "u" format gives "yyyy-MM-dd HH:mm:ssZ" from the local time without
                // converting it to UTC. The Substring below keeps only the first 10 characters,
                // the "yyyy-MM-dd" part.
                string Date = String.Format("{0:u}", printDateTime);
                Date = Date.Substring(0, 10);

                // The date label from GenInfo goes into footer column 1 first, then the formatted
                // date is added to the same cell.
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, GenInfo.sDate, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, Date, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, GenInfo.sPage, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                // The page number is inserted after the page label in column 2.
                this.Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);                                             

                // Blank line to separate the calculation name from the header.
                this.Generic.AddBodyText(string.Empty, "Arial", 12, "left");
                this.Generic.AddBodyText(string.Format("{0}", Utils.GetCalculationDisplayName(calcName)), "Arial", 12, "left");
                               
                // The model name is read from Calculation_Basket.ProductData, not passed in as a
                // parameter.
                string sHEModel = UserControls.Calculation_Basket.ProductData.HEDisplayName;                               
                this.Generic.AddBodyText(string.Format("{0} : {1}", this.Heading.sHeatExchangerLabel, sHEModel), "Arial", 12, "left");
                
                this.Generic.AddBodyText(string.Empty, "Arial", 12, "left");

                //Checking Centre to center connection OR NND connection data
                if (conImpactSelecetedData != null && conImpactSelecetedData.Length > 0)
                {                    
                    // A heading row for the connection list is written only when
                    // conImpactSelecetedData holds at least one entry, so a null or empty array
                    // adds nothing here.
                    this.Generic.AddBodyTextWithTab(new string[] { "Port", "NND (mm)", "Connection"}
                                                    , new int[] {0, 1, 1}                                                    
                                                    , "Arial", 9.5, "left");

                    //Code to get selected connection impact
                    foreach (ConnectionImpactSelectedData rtConn in conImpactSelecetedData)
                    {
                        // One line per selected connection, giving port, NND and connection text
                        // in that order.
                        this.Generic.AddBodyTextWithTab(new string[] { rtConn.Port, rtConn.NND, rtConn.Connections }
                                                    , new int[] { 0, 1, 2 }
                                                    , "Arial", 9.5, "left", string.Empty, false, false, false);
                    }
                }
                // This blank line is added whether or not any connection lines were written.
                this.Generic.AddBodyText(string.Empty, "Arial", 12, "left");

                #region FLUID SIZING
                // Text is reused for every fluid sizing line and for the flow type line.
                string[] Text = null;
                //1.Fluid Sizing
                if (FlSide != null)
                {                    
                    // maxTextLength ends up as the longest sText among all FlSide entries and is
                    // the reference for the label width test below.
                    int maxTextLength = 0;                    
                    for (int i = 0; i < FlSide.Length; i++)
                    {
                        if (FlSide[i].sText.Length > maxTextLength)
                        {
                            maxTextLength = FlSide[i].sText.Length;
                        }
                    }

                    for (int p = 0; p < FlSide.Length; p++)
                    {                       
                        Text = new string[]{ FlSide[p].sText, " ", ":" ,FlSide[p].sFluid};
                        // The last integer argument is 1 for labels longer than 75 percent of the
                        // longest one and 2 for the rest. With a longest label of 20 characters,
                        // lengths 20 and 16 give 1, and length 15 gives 2 because 15 > 15 is
                        // false.
                        if (FlSide[p].sText.Length == maxTextLength)
                        {
                            this.Generic.AddBodyTextWithTab(Text, 3, 1, "Arial", 9.5, "left");
                        }
                        else if (FlSide[p].sText.Length > maxTextLength * 0.75)
                        {
                            this.Generic.AddBodyTextWithTab(Text, 3, 1, "Arial", 9.5, "left");
                        }
                        else
                        {
                            this.Generic.AddBodyTextWithTab(Text, 3, 2, "Arial", 9.5, "left");
                        }                        
                    }
                }                               
                // 3. Fluid Sizing - Flow Type
                this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left");
                // The flow type line is written only when Heading.sFlowType is neither null nor
                // empty.
                if ((Heading.sFlowType != null && Heading.sFlowType != string.Empty))
                {
                    Text = new string[] { "Flow Type", "    ", ":",  Heading.sFlowType};
                    this.Generic.AddBodyTextWithTab(Text, 3, 1, "Arial", 9.5, "left");
                }                                                           
#endregion

                this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left");
                // RemoveInvalidValueGroup runs before ValGroup.Count is read, so the body table
                // size is taken after it has run.
                RemoveInvalidValueGroup();
                // The body table has 2n-1 rows in one 100 percent column. With 3 value groups that
                // is 5 rows: sub-tables go into rows 0, 2 and 4, and rows 1 and 3 lie between
                // them.
                this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Body, ValGroup.Count + (ValGroup.Count - 1), 1, new string[] { "100" }, false, true, -0.20);

                #region 8.MAIN TABLE DATA
                //8. MAIN TABLE DATA
                bool isGroupTBL = false;
                XmlNode rt = null;
                // l is the current row inside the current sub-table rt. Each group heading resets
                // it to 0, and each added data row moves it up by one.
                int l = -2;
                // Any exception while building the result tables ends that section and is shown to
                // the user. The notes and disclaimer below are still added.
                try
                {
                    // i starts at -2 and each group heading adds 2 before using it, so the first
                    // heading lands in body row 0, the next in row 2, and so on.
                    for (int i = -2; i < ValGroup.Count + (ValGroup.Count - 1); i++)
                    {
                        for (int j = 0; j < TblData.Length; j++)
                        {
                            // Each TblData entry falls into one of four cases: heading without
                            // image, plain row, heading with image, or image row.
                            if (TblData[j].bGrpHeading && TblData[j].CBEImage == null)
                            {
                                i = i + 2;
                                l = 0;
                                // A new sub-table with one row and GenInfo.TblColumnCount columns
                                // is nested into body cell (i,0). rt then refers to it for all
                                // following rows until the next heading.
                                rt = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, i, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] {"41.8", "11.6", "14", "20", "15" }, false)); //Creates a group table with its heading
                                Generic.InsertTextIntoTable(rt, l, 0, false, TblData[j].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), true, false, false);

                                // For headings other than "TOTALS", value Y goes to column 2 + Y
                                // of the heading row, leaving columns 0 and 1 for the label and
                                // units.
                                if (TblData[j].sHeadCol != "TOTALS")
                                {
                                    for (int Y = 0; Y < TblData[j].sCalColVal.Length; Y++)
                                    {

                                        Generic.InsertTextIntoTable(rt, l, (2 + Y), false, TblData[j].sCalColVal[Y], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), true, false, false);
                                    }
                                }

                                if (!isGroupTBL)
                                    isGroupTBL = true;
                            }
                            else if (TblData[j].CBEImage == null)  //rows of calculations without CBE image
                            {
                                // A plain row appends one row to the current sub-table rt and
                                // moves l to it, so it depends on a heading having set rt earlier.
                                l++;
                                Generic.AddRowToExistingTable(rt);
                                Generic.InsertTextIntoTable(rt, l, 0, false, TblData[j].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);


                                // Units are joined with " | ", skipping nulls and any unit already
                                // contained as a substring in the text built so far. {"kPa", null,
                                // "kPa", "m/s"} gives "kPa | m/s".
                                string sUnits = String.Empty;
                                if (TblData[j].sUnits != null && TblData[j].sUnits.Length > 0)
                                {
                                    for (int k = 0; k < TblData[j].sUnits.Length; k++)
                                    {
                                        if (TblData[j].sUnits[k] != null)
                                        {
                                            if (sUnits == String.Empty)
                                            {
                                                sUnits = TblData[j].sUnits[k];
                                            }
                                            else if (!sUnits.Contains(TblData[j].sUnits[k]))
                                            {
                                                sUnits = string.Format("{0} | {1}", sUnits, TblData[j].sUnits[k]);
                                            }
                                        }
                                    }
                                }
                                // Column 1 is written only when at least one unit was found.
                                if (sUnits != String.Empty)
                                {
                                    Generic.InsertTextIntoTable(rt, l, 1, false, sUnits, "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                }

                                if (TblData[j].sCalColVal != null)
                                {
                                    for (int P = 0; P < TblData[j].sCalColVal.Length; P++)
                                    {
                                        if (TblData[j].sCalColVal[P] != null)
                                        {
                                            // With bMergeValues, cells in columns 3 to 5 are
                                            // merged and each non-null value is written to column
                                            // 2 of the same row. Otherwise value P goes to column
                                            // P + 2.
                                            if (TblData[j].bMergeValues)
                                            {
                                                Generic.MergeTableCells(rt, l + 1, 3, l + 1, 5); // Merge and set width to only one table cell for the merged cell
                                                Generic.InsertTextIntoTable(rt, l, 2, false, TblData[j].sCalColVal[P], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                            }
                                            else
                                            {
                                                Generic.InsertTextIntoTable(rt, l, P + 2, false, TblData[j].sCalColVal[P], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                            }
                                        }
                                    }
                                }

                            }
                            else if(TblData[j].bGrpHeading && TblData[j].CBEImage != null)
                            {
                                i = i + 2;
                                l = 0;
                                // The position of the first CBEImageInfo entry picks the widths.
                                // "left" gives 41.8/11.6/14/10/25, and any other value gives
                                // 16/18/20/41.8/11.6, which makes room for the image on that side.
                                if (CBEImageInfo[0].Position.ToString() == "left")
                                {
                                    rt = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, i, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "41.8", "11.6", "14", "10", "25" }, false));
                                }
                                else
                                {
                                    rt = Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, i, 0, Generic.CreateTableForPrintoutBlock(1, GenInfo.TblColumnCount, new string[] { "16", "18", "20", "41.8", "11.6" }, false));
                                }
                                Generic.InsertTextIntoTable(rt, l, 0, false, TblData[j].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), true, false, false);

                                // Heading values go to column P + 2. When bMergeValues is set, the
                                // three cells from column P + 3 are merged first.
                                for (int P = 0; P < TblData[j].sCalColVal.Length; P++)
                                {
                                    if (TblData[j].sCalColVal[P] != null)
                                    {
                                        if (TblData[j].bMergeValues)
                                        {
                                            Generic.MergeTableCells(rt, l + 1, P + 3, l + 1, P + 5); // Merge and set width to only one table cell for the merged cell
                                        }
                                        Generic.InsertTextIntoTable(rt, l, P + 2, false, TblData[j].sCalColVal[P], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);

                                    }
                                }

                                if (!isGroupTBL)
                                    isGroupTBL = true;
                            }
                            else if (TblData[j].CBEImage != null)
                            {
                                l++;
                                // k keeps the row where a left-placed image is anchored, because l
                                // is not advanced further for the rows written below.
                                int k = l;
                                // The row's ValGroup name is matched against each CBEImageInfo
                                // entry. For a match, every remaining TblData entry from j to the
                                // end is laid out beside the image.
                                for (int imgInfo = 0; imgInfo < CBEImageInfo.Count && j < TblData.Length; imgInfo++)
                                {
                                    if (TblData[j].ValGroup == CBEImageInfo[imgInfo].valueGroup.Name)
                                    {
                                        if (CBEImageInfo[imgInfo].Position.ToString() == "left")
                                        {
                                            // tblLength is the count of remaining entries. With 10
                                            // entries and j = 6, four rows are appended to rt.
                                            int tblLength = TblData.Length - j;
                                            for (int row = 0; row < tblLength; row++)
                                            {
                                                Generic.AddRowToExistingTable(rt);
                                            }

                                            for (int c = 0; c < tblLength; c++)
                                            {
                                                // Columns 1 and 2 are merged in each new row. Column
                                                // 1 is then merged vertically from row 2 through row
                                                // tblLength + 1.
                                                Generic.MergeTableCells(rt, c + 2, 1, c + 2, 2);
                                            }

                                            Generic.MergeTableCells(rt, 2, 1, tblLength - 1 + 2, 1);

                                            // The image name gets j appended so each inserted
                                            // image has a distinct name within the document.
                                            Generic.InsertImageIntoTable(TblData[j].CBEImage, CBEImageInfo[imgInfo].sImageName + j.ToString(), rt, k, 0, CBEImageInfo[imgInfo].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                            // b counts rows actually written, so entries whose
                                            // third value is blank after trimming take no row.
                                            // Their three values go to columns 2, 3 and 4.
                                            int b = 0;
                                            for (int a = 0; a < tblLength; a++)
                                            {
                                                if (!string.IsNullOrEmpty(TblData[j].sCalColVal[2].Trim()))
                                                {
                                                    b++;
                                                    Generic.InsertTextIntoTable(rt, b, 2, false, TblData[j].sCalColVal[0], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                    Generic.InsertTextIntoTable(rt, b, 3, false, TblData[j].sCalColVal[1], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                    Generic.InsertTextIntoTable(rt, b, 4, false, TblData[j].sCalColVal[2], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                }

                                                // j is advanced for every remaining entry, so the
                                                // consumed rows are not visited again as ordinary
                                                // rows by the enclosing j loop.
                                                j++;
                                            }
                                        }
                                        else if (CBEImageInfo[imgInfo].Position.ToString() == "right")
                                        {
                                            // The right-hand layout mirrors the left one. Columns
                                            // 4 and 5 are merged per row and then vertically, the
                                            // image goes into cell (1,3), and the values fill
                                            // columns 0 to 2.
                                            int tblLength = TblData.Length - j;
                                            for (int row = 0; row < tblLength; row++)
                                            {
                                                Generic.AddRowToExistingTable(rt);
                                            }

                                            for (int c = 0; c < tblLength; c++)
                                            {
                                                Generic.MergeTableCells(rt, c + 2, 4, c + 2, 5);
                                            }

                                            Generic.MergeTableCells(rt, 2, 4, tblLength - 1 + 2, 5);

                                            Generic.InsertImageIntoTable(TblData[j].CBEImage, CBEImageInfo[imgInfo].sImageName + j.ToString(), rt, 1, 3, CBEImageInfo[imgInfo].horizontalAlignment.ToString().ToLowerInvariant(), 0, 0, 0, 0);

                                            int b = 0;
                                            for (int a = 0; a < tblLength; a++)
                                            {
                                                if (!string.IsNullOrEmpty(TblData[j].sCalColVal[2].Trim()))
                                                {
                                                    b++;
                                                    Generic.InsertTextIntoTable(rt, b, 0, false, TblData[j].sCalColVal[0], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                    Generic.InsertTextIntoTable(rt, b, 1, false, TblData[j].sCalColVal[1], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                    Generic.InsertTextIntoTable(rt, b, 2, false, TblData[j].sCalColVal[2], "Arial", 9.5, System.Drawing.Color.Black, (TblData[j].sAlignment != null ? TblData[j].sAlignment : "left"), false, false, false);
                                                }

                                                // As in the left layout, j moves past each consumed
                                                // entry, whether or not it produced a row.
                                                j++;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception exp)
                {
                    // A failure while building the result tables ends only that section. The note,
                    // disclaimer and second note below are still added.
                    MessageBox.Show("Error : CreatePrintoutDocument \n " + exp.Message);
                }
                #endregion

                //9. NOTE & DISCLAIMER
                if (GenInfo.sNote != null && GenInfo.sNote.Length > 0)
                {
                    // The note is split on CR and LF with empty entries removed, so "A\r\n\r\nB"
                    // yields two lines, "A" and "B". Each becomes its own 7 point body line under
                    // "Note :".
                    char[] delimiterChars = { '\r', '\n' };
                    string[] stringList = GenInfo.sNote.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left");
                    this.Generic.AddBodyText("Note :", "Arial", 7, "left", string.Empty, false, false, false);
                    for (int j = 0; j < stringList.Length; j++)
                    {
                        if (stringList.Length > 1)
                        {
                            this.Generic.AddBodyText(stringList[j], "Arial", 7, "left", string.Empty, false, false, false);
                        }

                        else
                        {
                            this.Generic.AddBodyText(stringList[j], "Arial", 7, "left", string.Empty, false, false, false);
                        }
                    }
                }

                // The disclaimer follows the note, separated by a blank line, and only when it is
                // non-null and non-empty.
                if (GenInfo.sDisclaimer != null && GenInfo.sDisclaimer.Length > 0)
                {
                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left");
                    this.Generic.AddBodyText(GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                }

                //NOTE2 for Total footer
                if (totalFooter && GenInfo.sNote2 != null && GenInfo.sNote2.Length > 0)
                {
                    // The second note is printed only when totalFooter is true and GenInfo.sNote2
                    // has text.
                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left");
                    this.Generic.AddBodyText(GenInfo.sNote2, "Arial", 7, "left", string.Empty, false, false, false);
                }
            }
            catch (Exception exp)
            {
                // Errors outside the result table section, including those in the header, footer,
                // fluid and note steps, end the method here after a message box.
                MessageBox.Show("Error : CreatePrintoutDocument \n " + exp.Message);
            }
        }
    }
}
