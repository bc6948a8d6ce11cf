/*
 * Builds a printable word-processing document for one report: a header with a scaled logo and
 * version text, a footer with contact lines, date and page number, and then the body for every
 * entry in ReportWMLList. All output goes through the shared Generic writer, so its calls run in
 * document order. The District Energy Application case first rewrites the shared
 * Calculation_Basket calculation type, and the body title then prints that value. The first list
 * entry supplies the footer's date and page labels. Each entry then adds a heading block,
 * fluid-side lines, nested value tables (optionally with an image beside them), notes, a
 * disclaimer and a second note. Any exception ends the run with a message box.
 */
using System;
using System.Web;
using System.Drawing;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP
{
    #region Class ReportWML

    public partial class ReportWML
    {
        /// <summary>
        /// Both the report and the printout uses the same method to generate the WML code
        /// Only difference is certain information defers!
        /// </summary>
        public void CreatePrintoutDocument2S(bool totalFooter, string sCalcName)
        {
            try
            {
                // Only "District Energy Application" has a case here. Other names leave the
                // calculation type and Heading untouched and go straight on to building the
                // layout.
                switch (sCalcName)
                {
                    case "District Energy Application":
                        {
                            // The || short-circuits, so the casts on the active calculation run
                            // only when the system type is not already "Design". A failed cast
                            // throws and is caught by the handler at the end of the method. After
                            // a run has stored "Seasonal Design", the first test fails on later
                            // calls, and the active calculation's own type text decides the
                            // branch.
                            if (Calculation_Basket.SystemData.CalculationType.Equals("Design") || ((DistrictEnergyApplication)((ApplicationCalculation)MainForm.ActiveCalculation).CalculationData).CalculationType.Text.Equals("Design"))
                            {
                                if (ApplicationCalculation_Input.bIsWeightedLoadCondition == true)
                                {
                                    Calculation_Basket.SystemData.CalculationType = "Seasonal Design";
                                }
                                else
                                {
                                    Calculation_Basket.SystemData.CalculationType = "Design";
                                }
                                // The description is overwritten only inside the Design branch;
                                // other calculation types keep whatever description Heading
                                // already held.
                                Heading.sDescription = sCalcName;              
                           }
                            break;
                        }
                }

                // The header is a one-row, two-column table split 50/50. Cell (0,0) receives the
                // logo and cell (0,1) receives the product text and version.
                this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Header, 1, 2, new string[2] { "50", "50" }, false, true, 0);

                // Both sides are scaled by the same 0.35 factor, which keeps the logo's aspect
                // ratio. For example, a 400×100 image is placed at 140×35.
                double height = Properties.Resources.SELDALIXLogo_Red.Height * 0.35;
                double width = Properties.Resources.SELDALIXLogo_Red.Width * 0.35;
                this.Generic.InsertImageIntoTable(Properties.Resources.SELDALIXLogo_Red, "SELDALIX_LogoNew", GenericWML.LayoutLocation.Header, 0, 0, HorizontalAlignment.Left.ToString(), 0.0, 0.0, width, height);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, false, "SSP G7", "Arial", 13, System.Drawing.Color.Black, "right", true, false, false);
                // getting the current version ID
                string sCurrentVersion = Utils.GetCurrentSSPVersion();

                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Header, 0, 1, true, sCurrentVersion, "Arial", 9.5, System.Drawing.Color.Black, "right", false, false, false);
                // The footer is one row of three cells sized 70/15/15 percent: contact lines in
                // column 0, date label and value in column 1, page label and number in column 2.
                this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Footer, 1, 3, new string[3] { "70", "15", "15" }, false, true, 0);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "SELDALIX International AB", "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, true, "Address ", "Arial", 7, System.Drawing.Color.Black, "left", true, true, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, ":Box 123, 000 00 Sampletown, Sweden ", "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);

                this.Generic.InsertHyperLinkIntoTable(GenericWML.LayoutLocation.Footer, 0, 0, false, "www.seldalix.example", "http://www.seldalix.example/", "Arial", 7, System.Drawing.Color.Blue, "left", true, false, false);

                // The "u" format writes the year, month and day first, separated by hyphens,
                // followed by a space and the time. Taking the first 10 characters therefore keeps
                // only the date part, independent of culture.
                DateTime dtimeCurrentDate = DateTime.Now;
                string sCurrentDate = string.Format("{0:u}", dtimeCurrentDate);
                sCurrentDate = sCurrentDate.Substring(0, 10);
                // The labels come from ReportWMLList[0], so the list must hold at least one entry.
                // With an empty list, this index throws and the catch block reports it.
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, false, ReportWMLList[0].GenInfo.sDate, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 1, true, sCurrentDate, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                this.Generic.InsertTextIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, false, ReportWMLList[0].GenInfo.sPage, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);
                this.Generic.InsertPageNumberIntoTable(GenericWML.LayoutLocation.Footer, 0, 2, true, "Arial", 7, System.Drawing.Color.Black, "left", true, false, false);


                // The blank paragraph separates the body from the header; the title line below
                // uses the possibly updated calculation type.
                this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                this.Generic.AddBodyText(string.Format("{0} - {1}", sCalcName, Calculation_Basket.SystemData.CalculationType), "Arial", 12, "left", string.Empty, true, false, false);


                // The heat exchanger line pairs the label with the display name from this
                // instance's Heading, not from the list entries.
                string heName = Heading.sHEDisplayName;
                this.Generic.AddBodyText(String.Format("{0} : {1}", Heading.sHeatExchangerLabel, heName), "Arial", 12, "left", string.Empty, true, false, false);

                this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                
                //To find longest row
                if (sCalcName.Equals("District Energy Application"))
                {
                    // Without fluid-side rows, the District Energy branch skips the aligned block
                    // and still adds the flow type line.
                    if (this.FlSide != null)
                    {
                        // First pass: find the longest label length. For example, labels of 5, 12
                        // and 9 characters give Row = 12.
                        int Row = 0;
                        for (int i = 0; i < FlSide.Length; i++)
                        {

                            if (FlSide[i].sText.Length > Row)
                            {
                                Row = FlSide[i].sText.Length;

                            }
                        }
                       
                        // Second pass: shorter labels are right-padded to Row and the padded text
                        // is stored back into FlSide, so the array itself is changed. Trim() then
                        // strips that padding from the text that is written.
                        for (int i = 0; i < FlSide.Length; i++)
                        {
                            if (FlSide[i].sText.Length != Row)
                            {
                                int add = Row;
                                FlSide[i].sText = FlSide[i].sText.PadRight(add);

                            }
                            string[] data;
                            // Only the entry at index 1 uses an empty spacer; all other entries
                            // put a tab between the label and the ": " separator.
                            if (i == 1)
                            {
                                data = new string[4]{
                         FlSide[i].sText.Trim(), "" , ": ", FlSide[i].sFluid};
                            }
                            else
                            {
                                data = new string[4]{
                         FlSide[i].sText.Trim(), "\t" , ": ", FlSide[i].sFluid};
                            }

                            
                            
                            // Each data array is written in order as label, spacer, ": " and fluid
                            // name, with the same 2 and 1 arguments for every row.
                            this.Generic.AddBodyTextWithTab(data, 2, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }
                    }
                    this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                    this.Generic.AddBodyText(string.Format("{0} \t\t: {1}", "Flow Type", Heading.sFlowType), "Arial", 9.5, "left", string.Empty, true, false, false);
                    this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                    // The extra heading depends on the print type held by the main form, not on
                    // sCalcName or the calculation type set above.
                    if (MainForm.m_MainForm.sPrintType.Equals("Weighted Load"))
                    {
                        this.Generic.AddBodyText(string.Format("Weighted Load Overview"), "Arial", 12, "left", string.Empty, true, false, false);
                    }
                }
                else
                {

                    // Other calculation names use the same longest-label pass, but every row gets
                    // an empty spacer instead of a tab.
                    if (this.FlSide != null)
                    {

                        //To find longest row
                        int longestrow = 0;
                        for (int i = 0; i < FlSide.Length; i++)
                        {

                            if (FlSide[i].sText.Length > longestrow)
                            {
                                longestrow = FlSide[i].sText.Length;

                            }
                        }
                        //to give the tab spaces
                        for (int i = 0; i < FlSide.Length; i++)
                        {

                            if (FlSide[i].sText.Length != longestrow)
                            {
                                FlSide[i].sText = FlSide[i].sText.PadRight(longestrow);

                            }
                            // Like the District Energy branch, the label is trimmed, so the stored
                            // padding does not reach the output.
                            string[] data = new string[4]{
                         FlSide[i].sText.Trim(), "" , ": ", FlSide[i].sFluid};
                            this.Generic.AddBodyTextWithTab(data, 2, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }
                    }
                    this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                }
                this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                // iCounter counts list entries. It suppresses the separator before the first
                // entry, is passed as the position of each entry's value tables, and limits the
                // default footer texts to entries after the first.
                int iCounter = 0;

                foreach (ReportWML thisTable in ReportWMLList)
                {
                    // Three blank paragraphs separate consecutive entries; the first entry follows
                    // the header block directly.
                    if (iCounter != 0)
                    {
                        this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                        this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                        this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                    }
                    // Entries without a Heading skip their title lines, fluid sides, flow type and
                    // RemoveInvalidValueGroup, but still get their value table.
                    if (thisTable.Heading != null)
                    {
                        this.Generic.AddBodyText(string.Format("{0} :", thisTable.Heading.sComponentType), "Arial", 12, "left", string.Empty, true, false, true);


                        this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);
                        this.Generic.AddBodyText(thisTable.Heading.sDescription, "Arial", 12, "left", string.Empty, true, false, false);
                        string he = thisTable.Heading.sHEDisplayName;
                        this.Generic.AddBodyText(String.Format("{0} : {1}", thisTable.Heading.sHeatExchangerLabel, he), "Arial", 12, "left", string.Empty, true, false, false);
                        this.Generic.AddBodyText(string.Empty, "Arial", 12, "left", string.Empty, true, false, false);

                        // Each entry aligns its own fluid-side labels against its own longest
                        // label, independently of the top-level list above.
                        if (thisTable.FlSide != null)
                        {
                            #region Change
                            //To find longest raw from each component sub assembly
                            int longestrow = 0;

                            for (int i = 0; i < thisTable.FlSide.Length; i++)
                            {

                                if (thisTable.FlSide[i].sText.Length > longestrow)
                                {
                                    longestrow = thisTable.FlSide[i].sText.Length;

                                }
                            }
                            //to give the tab spaces
                            for (int i = 0; i < thisTable.FlSide.Length; i++)
                            {

                                // The label is written untrimmed, with a single space spacer and
                                // ":" as separator.
                                string[] dataAppend = new string[4]{
                         thisTable.FlSide[i].sText," ", ":", thisTable.FlSide[i].sFluid};

                                // Labels at the maximum length, or longer than three quarters of
                                // it, get 1 as the tab argument; shorter ones get 2. With a
                                // longest label of 20 characters, 16 gets 1, while 15 (not greater
                                // than 15.0) gets 2.
                                if (thisTable.FlSide[i].sText.Length == longestrow)
                                {
                                    this.Generic.AddBodyTextWithTab(dataAppend, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                                }
                                else if (thisTable.FlSide[i].sText.Length > (longestrow * 0.75))
                                {
                                    
                                    this.Generic.AddBodyTextWithTab(dataAppend, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                                }
                                else
                                {
                                    this.Generic.AddBodyTextWithTab(dataAppend, 3, 2, "Arial", 9.5, "left", string.Empty, true, false, false);
                                }
                            }
                            #endregion Change
                        }
                        this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);
                        // The flow type row is written only when the text is neither null nor
                        // empty.
                        if (thisTable.Heading.sFlowType != null && thisTable.Heading.sFlowType != string.Empty)
                        {
                            string[] data = new string[4]{"Flow Type","    ", ":", thisTable.Heading.sFlowType};
                            this.Generic.AddBodyTextWithTab(data, 3, 1, "Arial", 9.5, "left", string.Empty, true, false, false);
                        }                        
                        this.Generic.AddBodyText(string.Empty, "Arial", 9.5, "left", string.Empty, true, false, false);

                        RemoveInvalidValueGroup(thisTable);
                    }                    
                    // The table has one full-width column and 2n−1 rows for n value groups. For
                    // example, 3 groups give 5 rows, with blocks in rows 0, 2 and 4 and single
                    // rows between them. Entries without a Heading use their ValGroup as it
                    // stands.
                    this.Generic.InsertTableIntoDocument(GenericWML.LayoutLocation.Body, thisTable.ValGroup.Count + (thisTable.ValGroup.Count - 1), 1, new string[1] { "100" }, false, true, -0.2);

                    // Group header for the heat exchanger assembly output
                    bool allowRowchange = false;
                    // BlockTable is the nested table currently being filled. It is replaced at
                    // each group-heading row, and the detail rows after that heading are added to
                    // it.
                    XmlNode BlockTable = null;
                    // TableRow is the row index inside BlockTable. It is reset to 0 at each group
                    // heading and advanced once per detail row.
                    int TableRow = -2;
                    // x starts at −2 because each group heading adds 2 before placing its block,
                    // so the first block lands at row 0, then rows 2, 4, and so on. With n group
                    // headings and n value groups, x ends the inner loop at 2n−2. The loop
                    // increment then makes it 2n−1, which stops the outer loop after one pass.
                    for (int x = -2; x < thisTable.ValGroup.Count + (thisTable.ValGroup.Count - 1); x++)
                    {

                        for (int y = 0; y < thisTable.TblData.Length; y++)
                        {
                            // Rows fall into four cases: a group heading without an image, a
                            // detail row without an image, a group heading with an image, and an
                            // image row. An image row consumes all remaining rows.
                            if (thisTable.TblData[y].bGrpHeading && thisTable.TblData[y].CBEImage == null)
                            {
                                x = x + 2;
                                TableRow = 0;
                                BlockTable = this.Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, iCounter, x, 0, this.Generic.CreateTableForPrintoutBlock(1, thisTable.GenInfo.TblColumnCount, new string[5] { "41.8", "11.6", "14", "20", "15" }, false));
                                // The heading text goes in column 0 with the first style flag set,
                                // which the detail rows leave false.
                                this.Generic.InsertTextIntoTable(BlockTable, TableRow, 0, false, thisTable.TblData[y].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), true, false, false);
                                // A "TOTALS" heading shows only its label. Any other heading also
                                // writes its values from column 2 onward, leaving column 1 for
                                // units.
                                if (thisTable.TblData[y].sHeadCol != "TOTALS")
                                {
                                    for (int val = 0; val < thisTable.TblData[y].sCalColVal.Length; val++)
                                    {
                                        this.Generic.InsertTextIntoTable(BlockTable, TableRow, 2 + val, false, thisTable.TblData[y].sCalColVal[val], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), true, false, false);
                                    }
                                }
                                if (allowRowchange == false)
                                {
                                    allowRowchange = true;
                                }
                            }
                            else if (thisTable.TblData[y].CBEImage == null)
                            {
                                // Each detail row first adds a row to the current BlockTable. The
                                // block must therefore have been created by a preceding group
                                // heading in TblData.
                                TableRow++;
                                this.Generic.AddRowToExistingTable(BlockTable);
                                this.Generic.InsertTextIntoTable(BlockTable, TableRow, 0, false, thisTable.TblData[y].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                string unitDesc = string.Empty;
                                // Units are joined with " | ", skipping nulls and any unit already
                                // contained in the text. For example, {"kW", null, "kW", "°C"}
                                // gives "kW | °C". A unit that is a substring of earlier text,
                                // such as "W" after "kW", is also skipped.
                                if (thisTable.TblData[y].sUnits != null && thisTable.TblData[y].sUnits.Length > 0)
                                {
                                    for (int i = 0; i < thisTable.TblData[y].sUnits.Length; i++)
                                    {
                                        if (thisTable.TblData[y].sUnits[i] != null)
                                        {
                                            if (unitDesc == string.Empty)
                                            {
                                                unitDesc = thisTable.TblData[y].sUnits[i];
                                            }
                                            else
                                            {
                                                // Contains is a plain substring test, so order
                                                // matters: "W" first and then "kW" gives "W | kW".
                                                if (!unitDesc.Contains(thisTable.TblData[y].sUnits[i]))
                                                {
                                                    unitDesc = unitDesc + " | " + thisTable.TblData[y].sUnits[i];
                                                }
                                            }

                                        }
                                    }
                                }
                                if (unitDesc != string.Empty)
                                {
                                    this.Generic.InsertTextIntoTable(BlockTable, TableRow, 1, false, unitDesc, "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                }


                                // Value i goes to column i + 2, and null values leave their cells
                                // empty.
                                if (thisTable.TblData[y].sCalColVal != null)
                                {
                                    for (int val = 0; val < thisTable.TblData[y].sCalColVal.Length; val++)
                                    {
                                        if (thisTable.TblData[y].sCalColVal[val] != null)
                                        {
                                            // With bMergeValues, the call gets TableRow + 1 for
                                            // the merge of columns 3 to 5, while the text call
                                            // uses TableRow and column 2. The two calls number
                                            // their rows differently.
                                            if (thisTable.TblData[y].bMergeValues)
                                            {
                                                this.Generic.MergeTableCells(BlockTable, TableRow + 1, 3, TableRow + 1, 5);
                                                this.Generic.InsertTextIntoTable(BlockTable, TableRow, 2, false, thisTable.TblData[y].sCalColVal[val], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                            }
                                            else
                                            {
                                                this.Generic.InsertTextIntoTable(BlockTable, TableRow, val + 2, false, thisTable.TblData[y].sCalColVal[val], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (thisTable.TblData[y].bGrpHeading && thisTable.TblData[y].CBEImage != null)
                            {
                                x = x + 2;
                                TableRow = 0;
                                // The layout of the value block follows the position of the first
                                // image entry. With "left", the block uses the 41.8/11.6/14/10/25
                                // widths; any other position uses 16/18/20/41.8/11.6.
                                if (thisTable.CBEImageInfo[0].Position.ToString() == "left")
                                {
                                    BlockTable = this.Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, iCounter, x, 0, this.Generic.CreateTableForPrintoutBlock(1, thisTable.GenInfo.TblColumnCount, new string[5] { "41.8", "11.6", "14", "10", "25" }, false));
                                }
                                else
                                {
                                    BlockTable = this.Generic.InsertTableIntoTable(GenericWML.LayoutLocation.Body, iCounter, x, 0, this.Generic.CreateTableForPrintoutBlock(1, thisTable.GenInfo.TblColumnCount, new string[5] { "16", "18", "20", "41.8", "11.6" }, false));
                                }
                                this.Generic.InsertTextIntoTable(BlockTable, TableRow, 0, false, thisTable.TblData[y].sHeadCol, "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), true, false, false);
                                // Unlike the plain heading branch, the values are checked for null
                                // here, and "TOTALS" is not treated specially.
                                for (int val = 0; val < thisTable.TblData[y].sCalColVal.Length; val++)
                                {
                                    if (thisTable.TblData[y].sCalColVal[val] != null)
                                    {
                                        if (thisTable.TblData[y].bMergeValues)
                                        {
                                            // The merged span moves with the value index: value 0
                                            // merges columns 3 to 5 and value 1 merges columns 4
                                            // to 6, always on row TableRow + 1.
                                            this.Generic.MergeTableCells(BlockTable, TableRow + 1, val + 3, TableRow + 1, val + 5);
                                        }
                                        this.Generic.InsertTextIntoTable(BlockTable, TableRow, val + 2, false, thisTable.TblData[y].sCalColVal[val], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                    }
                                }
                                if (allowRowchange == false)
                                {
                                    allowRowchange = true;
                                }
                            }
                            else if (thisTable.TblData[y].CBEImage != null)
                            {
                                // temp keeps the image row's index for the left placement before
                                // it is reused below as a counter for the value rows.
                                TableRow++;
                                int temp = TableRow;
                                for (int i = 0; i < thisTable.CBEImageInfo.Count && y < thisTable.TblData.Length; i++)
                                {
                                    // An image entry is used only when its value group's Name
                                    // matches the row's ValGroup. The y < Length test stops the
                                    // scan once the inner loops below have advanced y past the
                                    // last row.
                                    if (thisTable.TblData[y].ValGroup == thisTable.CBEImageInfo[i].valueGroup.Name)
                                    {
                                        if (thisTable.CBEImageInfo[i].Position.ToString() == "left")
                                        {
                                            // addrow counts this row and every row after it. For
                                            // example, with 10 rows and y = 6, four rows are added
                                            // and the next four TblData rows are written beside
                                            // the image.
                                            int addrow = thisTable.TblData.Length - y;

                                            for (int addr = 0; addr < addrow; addr++) //Add rows
                                            {
                                                this.Generic.AddRowToExistingTable(BlockTable);
                                            }
                                            for (int mergeC = 0; mergeC < addrow; mergeC++) //Merge row cells
                                            {
                                                this.Generic.MergeTableCells(BlockTable, mergeC + 2, 1, mergeC + 2, 2);
                                            }
                                            // After each row's columns 1 and 2 are merged, column
                                            // 1 is merged vertically from row 2 to row addrow + 1,
                                            // forming one tall cell for the image.
                                            this.Generic.MergeTableCells(BlockTable, 2, 1, addrow - 1 + 2, 1);

                                            // The image name gets y appended, so two images from
                                            // the same entry at different rows get different
                                            // names.
                                            this.Generic.InsertImageIntoTable(thisTable.TblData[y].CBEImage, thisTable.CBEImageInfo[i].sImageName + y.ToString(), BlockTable, temp, 0, ((object)thisTable.CBEImageInfo[i].horizontalAlignment).ToString().ToLowerInvariant(), 0.0, 0.0, 0.0, 0.0);

                                            temp = 0;
                                            // This loop advances y itself, so after it y equals
                                            // TblData.Length and the surrounding loops end. Any
                                            // rows after an image row are placed here, never by
                                            // the other branches.
                                            for (int block = 0; block < addrow; block++)
                                            {
                                                // Rows whose third value is blank or whitespace are
                                                // skipped without using a row. Any row reaching this
                                                // check needs at least three values, because index 2
                                                // is read.
                                                if (thisTable.TblData[y].sCalColVal != null && !string.IsNullOrEmpty(thisTable.TblData[y].sCalColVal[2].Trim()))
                                                {
                                                    temp++;
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 2, false, thisTable.TblData[y].sCalColVal[0], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 3, false, thisTable.TblData[y].sCalColVal[1], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 4, false, thisTable.TblData[y].sCalColVal[2], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                }
                                                y++;
                                            }
                                        }
                                        else if (thisTable.CBEImageInfo[i].Position.ToString() == "right")
                                        {
                                            // The right-hand placement uses the same row count but
                                            // writes the values into columns 0 to 2 and keeps
                                            // columns 4 and 5 for the image.
                                            int addrow = thisTable.TblData.Length - y;

                                            for (int addr = 0; addr < addrow; addr++) //Add rows
                                            {
                                                this.Generic.AddRowToExistingTable(BlockTable);
                                            }
                                            for (int mergeC = 0; mergeC < addrow; mergeC++) //Merge row cells
                                            {
                                                this.Generic.MergeTableCells(BlockTable, mergeC + 2, 4, mergeC + 2, 5);
                                            }
                                            // Columns 4 and 5 are merged across rows 2 to addrow +
                                            // 1, so the image cell spans the full height of the
                                            // value rows.
                                            this.Generic.MergeTableCells(BlockTable, 2, 4, addrow - 1 + 2, 5);

                                            // The right-hand image is placed at fixed row 1,
                                            // column 3, while the left-hand image uses the saved
                                            // row index and column 0.
                                            this.Generic.InsertImageIntoTable(thisTable.TblData[y].CBEImage, thisTable.CBEImageInfo[i].sImageName + y.ToString(), BlockTable, 1, 3, ((object)thisTable.CBEImageInfo[i].horizontalAlignment).ToString().ToLowerInvariant(), 0.0, 0.0, 0.0, 0.0);
                                            temp = 0;
                                            for (int block = 0; block < addrow; block++)
                                            {
                                                if (thisTable.TblData[y].sCalColVal != null && !string.IsNullOrEmpty(thisTable.TblData[y].sCalColVal[2].Trim()))
                                                {
                                                    temp++;
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 0, false, thisTable.TblData[y].sCalColVal[0], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 1, false, thisTable.TblData[y].sCalColVal[1], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                    this.Generic.InsertTextIntoTable(BlockTable, temp, 2, false, thisTable.TblData[y].sCalColVal[2], "Arial", 9.5, System.Drawing.Color.Black, (thisTable.TblData[y].sAlignment != null ? thisTable.TblData[y].sAlignment : "left"), false, false, false);
                                                }
                                                y++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The note is split on CR and LF with empty entries removed. For example,
                    // "A\r\n\r\nB" gives two lines, each written as its own small paragraph after
                    // a "Note :" line.
                    if (thisTable.GenInfo.sNote != null && thisTable.GenInfo.sNote.Length > 0)
                    {
                        char[] splitter = { '\r', '\n' };
                        string[] sNote = thisTable.GenInfo.sNote.Split(splitter,StringSplitOptions.RemoveEmptyEntries);
                        this.Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                        this.Generic.AddBodyText("Note :", "Arial", 7, "left", string.Empty, false, false, false);
                        for (int i = 0; i < sNote.Length; i++)
                        {
                            if (sNote.Length > 1)
                            {
                                this.Generic.AddBodyText(sNote[i], "Arial", 7, "left", string.Empty, false, false, false);
                            }
                            else
                            {
                                this.Generic.AddBodyText(sNote[i], "Arial", 7, "left", string.Empty, false, false, false);
                            }

                        }
                    }
                    // For District Energy Application, every entry prints its disclaimer. Other
                    // calculations print it only from the second entry on. The second note is
                    // printed only when totalFooter is true.
                    switch (sCalcName)
                    {
                        case "District Energy Application":
                            {
                                if (thisTable.GenInfo.sDisclaimer != null && thisTable.GenInfo.sDisclaimer.Length > 0)
                                {
                                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                                    this.Generic.AddBodyText(thisTable.GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                                }
                                if (totalFooter && (thisTable.GenInfo.sNote2 != null && thisTable.GenInfo.sNote2.Length > 0))
                                {
                                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                                    this.Generic.AddBodyText(thisTable.GenInfo.sNote2, "Arial", 7, "left", string.Empty, false, false, false);
                                }
                                break;
                            }
                        // Because iCounter is 0 for the first entry, the first entry never prints
                        // its disclaimer or second note outside District Energy Application.
                        default:
                            if (iCounter != 0)
                            {
                                if (thisTable.GenInfo.sDisclaimer != null && thisTable.GenInfo.sDisclaimer.Length > 0)
                                {
                                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                                    this.Generic.AddBodyText(thisTable.GenInfo.sDisclaimer, "Arial", 7, "left", string.Empty, false, false, false);
                                }
                                if (totalFooter && (thisTable.GenInfo.sNote2 != null && thisTable.GenInfo.sNote2.Length > 0))
                                {
                                    this.Generic.AddBodyText(string.Empty, "Arial", 7, "left", string.Empty, true, false, false);
                                    this.Generic.AddBodyText(thisTable.GenInfo.sNote2, "Arial", 7, "left", string.Empty, false, false, false);
                                }
                            }
                            break;
                    }
                    // The counter is advanced only after the footer texts, so the iCounter checks
                    // above see the index of the current entry.
                    iCounter++;
                }                
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast or an empty ReportWMLList, ends the
                // method with this message. Content already written through Generic is not undone.
                MessageBox.Show("Error : CreatePrintoutDocument \n " + ex.Message);
            }
        }
    }

    #endregion Class ReportWML
}
