/*
 * Builds the table data of a report page from a printout definition and a calculation result. One
 * method handles the air-dryer sub-printout, limited to its duty-requirements group; the other
 * handles the printout passed in, adding weighted-load, "Heat Load" and channel-count handling.
 * Both follow one path: collect the visible value groups and sort them by Index, collect the
 * matching printout values and sort them by group Index and row Index, and fill a
 * GeneralInformation with row and column counts, column headings and localized note, date and page
 * texts. They then walk the sorted values to lay out TableData rows: a heading row at each group
 * change, and one row per row Index holding up to three merged values. The finished ReportWML is
 * appended to the caller's list, while any exception inside either method is swallowed, leaving
 * the list without that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        /// <summary>
        /// Page-level data for one table: its size, one heading per printout column and localized
        /// footer strings. The two table methods below set every field except sNote.
        /// </summary>
        private class GeneralInformation
        {
            /// <summary>
            /// Number of row visits the layout loop allows: value rows, plus one per group, plus
            /// one fewer than the group count. The count step in each table method derives it.
            /// </summary>
            public int TblRowCount;
            public int TblColumnCount;
            /// <summary>
            /// One heading per printout column, in column order. Each group heading row copies
            /// these into its cells.
            /// </summary>
            public string[] TblSide;
            public string sNote;
            public string sDate;
            public string sPage;
            public string sDisclaimer;
            public string sNote2;

        }
        /// <summary>
        /// Heading texts and heat-exchanger classification strings kept as plain public fields.
        /// Only sComponentType has a default; the other strings start null and fParallelUnits
        /// starts at zero.
        /// </summary>
        internal class PrintoutHeading
        {
            public string sComponentType = "Single Stage Unit";
            public string sDescription;
            public string sHeatExchangerLabel;
            public string sHeatExchangerAlias;
            public string sPlates;
            public string sHeatExchangerXpcSubType;
            public string sPasses;
            public double fParallelUnits;
            public string sFlowType;
            public string sCBEExtraDescription;
            public string sHEDisplayName;
            public string sChannelName1;
            public string sChannelName2;
            public string HEXpcClass;
            public string HEXpcType;
            public string HEXpcSize;
            public string HEXpcSubType;
            public string HEXpcExecution;
            public string HEXpcMaterial;
            public string HEXpcPressure;
        }
        /// <summary>
        /// Three string fields, each starting as an empty string rather than null.
        /// </summary>
        private class ConnectionImpactSelectedData
        {
            internal string Port = string.Empty;
            internal string NND = string.Empty;
            internal string Connections = string.Empty;
        }
        /// <summary>
        /// Three string fields, each starting as an empty string rather than null.
        /// </summary>
        private class FluidSide
        {
            public string sName = string.Empty;
            public string sText = string.Empty;
            public string sFluid = string.Empty;
        }
        /// <summary>
        /// A visible value group as the table methods copy it: sName is the group's Name and iIndex
        /// its Index. sText is the heading text, combined with a second-language text in bilingual
        /// mode.
        /// </summary>
        private class TblValueGroup : IComparable
        {
            public string sName;
            public int iIndex;
            public string sText;

            public TblValueGroup()
            { }
            public TblValueGroup(string sName, int iIndex, string sText)
            {
                this.sName = sName;
                this.iIndex = iIndex;
                this.sText = sText;
            }

            /// <summary>
            /// Orders by iIndex only, so List.Sort places groups in ascending Index; indexes 30,
            /// 10, 20 become 10, 20, 30. The cast throws for any object that is not a
            /// TblValueGroup. Equal indexes compare as 0, and List.Sort does not keep their input
            /// order.
            /// </summary>
            public int CompareTo(Object obj)
            {
                TblValueGroup ValOutput = (TblValueGroup)obj;
                int iRetVal = 0;

                if (this.iIndex < ValOutput.iIndex)
                    iRetVal = -1;
                else if (this.iIndex > ValOutput.iIndex)
                    iRetVal = 1;
                else
                    iRetVal = 0;

                return iRetVal;
            }
        }
        /// <summary>
        /// Snapshot of one printout value entry. It holds the label text, the output value names
        /// read from the result, format and alignment, and the Column and ValueGroup it belongs to.
        /// The layout groups entries into rows by iIndex and into cells by column.Index.
        /// </summary>
        public class TblPrintoutValue : IComparable
        {
            public string sName;
            public int iIndex;
            public string sText;
            public string sValueName;
            public bool bBold;
            public System.Windows.Forms.HorizontalAlignment hAlignment;
            public Column column;
            public ValueGroup valueGroup;
            public string sFormat;
            public string sValueName2;
            public bool bMergeValues;

            public TblPrintoutValue()
            { }
            /// <summary>
            /// Copies each argument into its field unchanged; the MergeValues argument is stored in
            /// bMergeValues.
            /// </summary>
            public TblPrintoutValue(string sName, int iIndex, string sText, string sValueName, bool bBold, System.Windows.Forms.HorizontalAlignment hAlignment, Column column, ValueGroup valueGroup, string sFormat, string sValueName2, bool MergeValues)
            {
                this.sName = sName;
                this.iIndex = iIndex;
                this.sText = sText;
                this.sValueName = sValueName;
                this.bBold = bBold;
                this.hAlignment = hAlignment;
                this.column = column;
                this.valueGroup = valueGroup;
                this.sFormat = sFormat;
                this.sValueName2 = sValueName2;
                this.bMergeValues = MergeValues;
            }

            /// <summary>
            /// Compares by iIndex. On an equal iIndex it returns -1 whenever this entry's text is
            /// not empty, and 0 only when this entry's text is empty. The two table methods sort
            /// with their own Comparison instead of this method.
            /// </summary>
            public int CompareTo(Object obj)
            {
                TblPrintoutValue PrintValTbl = (TblPrintoutValue)obj;
                int iRetVal = 0;

                if (this.iIndex < PrintValTbl.iIndex)
                    iRetVal = -1;
                else if (this.iIndex > PrintValTbl.iIndex)
                    iRetVal = 1;
                else if (this.sText != string.Empty)
                    iRetVal = -1;
                else
                    iRetVal = 0;

                return iRetVal;
            }
        }
        /// <summary>
        /// One row of a report table: a group heading (bGrpHeading, sHeadCol the group's text) or a
        /// value row with its label, the calculated values per column and their units. A row of an
        /// image group carries the sketch in CBEImage.
        /// </summary>
        private class TableData
        {
            public string sHeadCol;
            /// <summary>
            /// One cell per printout column, except a "Heat Load" heading row, which has three. A
            /// value row fills cell (Column.Index / 10) - 2 for each value it holds.
            /// </summary>
            public string[] sCalColVal;
            /// <summary>
            /// Value rows write only slots 0 and 1: slot 0 from the row's first value and slot 1
            /// from its last merged value.
            /// </summary>
            public string[] sUnits;
            public string sAlignment;
            public bool bBold;
            public bool bGrpHeading;
            public bool bMergeValues;
            /// <summary>
            /// Row Index shared by the printout values on this row; heading rows keep 0.
            /// </summary>
            public int iIndex;
            public int iValGroupIndex;
            public string ValGroup;
            public System.Drawing.Image CBEImage;
        }
        /// <summary>
        /// A printout image placed beside the rows of its value group. Position is the side the
        /// layouts compare: "left" for an image beside the text (Horizontal, and UnderText, which
        /// no layout draws apart), "right" for Right. Sorted by Index, like the value groups.
        /// </summary>
        private class CBEImage : IComparable
        {
            public string sName;
            public int iIndex;
            public string sImageName;
            public string sSourceClass;
            public System.Windows.Forms.HorizontalAlignment horizontalAlignment;
            public string Position;
            public ValueGroup valueGroup;

            public CBEImage(string sName, int iIndex, string sImageName, string sSourceClass, System.Windows.Forms.HorizontalAlignment horizontalAlignment, PrintoutImage.ImagePosition position, ValueGroup valueGroup)
            {
                this.sName = sName;
                this.iIndex = iIndex;
                this.sImageName = sImageName;
                this.sSourceClass = sSourceClass;
                this.horizontalAlignment = horizontalAlignment;
                this.Position = position == PrintoutImage.ImagePosition.Right ? "right" : "left";
                this.valueGroup = valueGroup;
            }

            public int CompareTo(Object obj)
            {
                // int.CompareTo gives ascending Index order. The cast throws for any object of
                // another type.
                return this.iIndex.CompareTo(((CBEImage)obj).iIndex);
            }
        }
        /// <summary>
        /// Builds a table for the sub-printout named "SELDALIX.SSP.AirDryerApplication" in
        /// printOut.PrintoutList, keeping only its visible "DutyRequirements_ADWIS" group, and
        /// appends it to m_ReportWMLList. Nothing is added if any step throws.
        /// </summary>
        private void GetADWISValuesInPrintout(ApplicationResult appRes, List<ReportWML> m_ReportWMLList, PrintOut printOut)
        {
            try
            {
                // Find returns null when no "SELDALIX.SSP.AirDryerApplication" printout is in the
                // list. The next line then throws, and the catch leaves the list unchanged.
                PrintOut ADWISPrintout = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.AirDryerApplication");
                // Every translation lookup below reads ADWISPrintout.Language, so this assignment
                // has to come first.
                ADWISPrintout.Language = printOut.Language;

                // A fresh ReportWML gathers this table's parts, and only this object reaches the
                // caller's list.
                ReportWML RptTblWML = new ReportWML(); ;

                List<TblValueGroup> ValOuput = new List<TblValueGroup>();
                // Keeps only the visible group named "DutyRequirements_ADWIS", so ValOuput ends
                // with zero or one entry. In bilingual mode the heading combines the group text
                // with PrintoutTranslate of the group Name in the secondary printout language,
                // passing the group text as the third argument.
                for (int iIndex = 0; iIndex < ADWISPrintout.ValueGroups.Count; iIndex++)
                {
                    if (ADWISPrintout.ValueGroups[iIndex].Name == "DutyRequirements_ADWIS" && ADWISPrintout.ValueGroups[iIndex].Visible)
                    {
                        if (IsBilingual(ADWISPrintout.Language))
                        {
                               ValOuput.Add(new TblValueGroup(ADWISPrintout.ValueGroups[iIndex].Name, ADWISPrintout.ValueGroups[iIndex].Index, GetCombinedString(ADWISPrintout.ValueGroups[iIndex].Text, FormTranslator.PrintoutTranslate(ADWISPrintout.ValueGroups[iIndex].Name, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, ADWISPrintout.ValueGroups[iIndex].Text))));
                        }
                        else
                        {
                              ValOuput.Add(new TblValueGroup(ADWISPrintout.ValueGroups[iIndex].Name, ADWISPrintout.ValueGroups[iIndex].Index, ADWISPrintout.ValueGroups[iIndex].Text));
                        }
                    }
                }
                // Orders by TblValueGroup.CompareTo, that is by group Index. The layout loop later
                // takes headings from this list strictly in this order.
                ValOuput.Sort();
                RptTblWML.ValGroup = ValOuput;

                List<TblPrintoutValue> PrntOutput = new List<TblPrintoutValue>(); ;

                // The group is looked up in ValueGroups by the value's group name to test
                // visibility. Only values of "DutyRequirements_ADWIS" pass, since a name equal to
                // that is never "Dimensions".
                for (int iIndex = 0; iIndex < ADWISPrintout.PrintOutValues.Count; iIndex++)
                {
                    if (ADWISPrintout.ValueGroups[ADWISPrintout.PrintOutValues[iIndex].Group.Name].Visible && ADWISPrintout.PrintOutValues[iIndex].Group.Name != "Dimensions"&& ADWISPrintout.PrintOutValues[iIndex].Group.Name == "DutyRequirements_ADWIS")
                    {
                        TblPrintoutValue PrintOutput = new TblPrintoutValue();

                        // Bilingual labels combine the value text with its secondary-language
                        // PrintoutTranslate, looked up by the value's Name.
                        if (IsBilingual(ADWISPrintout.Language))
                        {
                            PrintOutput = new TblPrintoutValue(ADWISPrintout.PrintOutValues[iIndex].Name, ADWISPrintout.PrintOutValues[iIndex].Index, GetCombinedString(ADWISPrintout.PrintOutValues[iIndex].Text, FormTranslator.PrintoutTranslate(ADWISPrintout.PrintOutValues[iIndex].Name, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, ADWISPrintout.PrintOutValues[iIndex].Text)), ADWISPrintout.PrintOutValues[iIndex].ValueName, ADWISPrintout.PrintOutValues[iIndex].Bold, ADWISPrintout.PrintOutValues[iIndex].Alignment, ADWISPrintout.PrintOutValues[iIndex].Column, ADWISPrintout.PrintOutValues[iIndex].Group, ADWISPrintout.PrintOutValues[iIndex].Format, ADWISPrintout.PrintOutValues[iIndex].ValueName2, ADWISPrintout.PrintOutValues[iIndex].MergeValues);
                        }
                        else
                        {
                            PrintOutput = new TblPrintoutValue(ADWISPrintout.PrintOutValues[iIndex].Name, ADWISPrintout.PrintOutValues[iIndex].Index, ADWISPrintout.PrintOutValues[iIndex].Text, ADWISPrintout.PrintOutValues[iIndex].ValueName, ADWISPrintout.PrintOutValues[iIndex].Bold, ADWISPrintout.PrintOutValues[iIndex].Alignment, ADWISPrintout.PrintOutValues[iIndex].Column, ADWISPrintout.PrintOutValues[iIndex].Group, ADWISPrintout.PrintOutValues[iIndex].Format, ADWISPrintout.PrintOutValues[iIndex].ValueName2, ADWISPrintout.PrintOutValues[iIndex].MergeValues);

                        }
                        PrntOutput.Add(PrintOutput);
                    }
                }
                // Values are ordered by group Index, then by iIndex, then by name, then by text
                // in descending order. This keeps the values that share a row next to each other,
                // which the row-merging step below relies on.
                PrntOutput.Sort(new Comparison<TblPrintoutValue>((T1, T2) =>
                {
                    // The start value -1 is what remains when T1's group Index is lower, since no
                    // branch below sets it. For example, (group 10, row 20) against (group 10, row
                    // 10) compares by row, so row 10 comes first. Two entries with the same name
                    // on one row order by text in reverse, "b" before "a".
                    int iCompVal = -1;
                    if (T2.valueGroup.Index < T1.valueGroup.Index)
                    {
                        iCompVal = 1;
                    }
                    else if (T2.valueGroup.Index == T1.valueGroup.Index)
                    {
                        if (T1.iIndex == T2.iIndex)
                        {
                            if (T1.sName.CompareTo(T2.sName) == 0)
                                iCompVal = T2.sText.CompareTo(T1.sText);
                            else
                                iCompVal = T1.sName.CompareTo(T2.sName);
                        }
                        else
                        {
                            iCompVal = T1.iIndex.CompareTo(T2.iIndex);
                        }
                    }
                    return iCompVal;
                }));
                // Both PrntOutValue and the layout loop below see this sorted list.
                RptTblWML.PrntOutValue = PrntOutput;

                GeneralInformation GenInfo = new GeneralInformation();

                // The disclaimer comes straight from the application settings, in one language
                // only, unlike the DE table.
                GenInfo.sDisclaimer = SELDALIX.SSP.Properties.Settings.Default.PrintoutDisclaimerNote;
                // Note2 comes from the printout language's translations when that entry exists.
                // Otherwise it is the translation of the connection pressure-drop text in the
                // working language, not in the printout language.
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(ADWISPrintout.Language) && Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language].ContainsKey("Note2"))
                {
                    GenInfo.sNote2 = Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language]["Note2"];
                }
                else
                {
                    GenInfo.sNote2 = FormTranslator.Translate("SELDALIX.SSP.Text.ExcludingPressureDropInConnections", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "*Excluding pressure drop in connections.");
                }

                //Get row count
                int iRowCount;
                // Counts runs of equal iIndex in the sorted list, giving the number of value rows;
                // row indexes 10, 10, 20, 30, 30 give iCount 3. An empty list makes PrntOutput[0]
                // throw, and the catch then drops the table. Runs are counted across group
                // boundaries, so a group that starts on the iIndex its predecessor ended on adds
                // no row.
                int iCount = 1;
                int iPrevGrp;
                iRowCount = PrntOutput[0].iIndex;
                for (int value = 1; value < PrntOutput.Count; value++)
                {
                    iPrevGrp = PrntOutput[value].iIndex;

                    if (iRowCount != iPrevGrp)
                    {
                        iCount += 1;
                        iRowCount = iPrevGrp;
                    }
                }

                // Example: 3 value rows and 1 group give 3 + 1 + 0 = 4, and 5 rows with 3 groups
                // give 5 + 3 + 2 = 10. TblData below gets only iCount + groups entries, 8 in the
                // second case, and the layout loop stops at whichever limit it reaches first.
                GenInfo.TblRowCount = iCount + (ValOuput.Count) + (ValOuput.Count - 1);
                // Two columns more than the printout defines.
                GenInfo.TblColumnCount = 2 + ADWISPrintout.Columns.Count;

                // Builds each column heading. A column whose text contains "1a/1b" uses the
                // Side1a/1b translation key with "Side 1" as the third argument. Any other column
                // reads PrintoutTranslations[language][column Name] directly, without the
                // ContainsKey checks that Date and Page use.
                GenInfo.TblSide = new string[ADWISPrintout.Columns.Count];
                for (int iCol = 0; iCol < ADWISPrintout.Columns.Count; iCol++)
                {
                    string sSideName = string.Empty;
                    if (ADWISPrintout.Columns[iCol].Text.Contains(@"1a/1b"))
                    {
                        sSideName = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                        if (IsBilingual(ADWISPrintout.Language))
                        {
                            GenInfo.TblSide[iCol] = GetCombinedString(FormTranslator.Translate(sSideName, ADWISPrintout.Language, "Side 1"), FormTranslator.Translate(sSideName, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, "Side 1"));
                        }
                        else
                        {
                            GenInfo.TblSide[iCol] = FormTranslator.Translate(sSideName, ADWISPrintout.Language, "Side 1");
                        }
                    }
                    else
                    {
                        if (IsBilingual(ADWISPrintout.Language))
                        {
                            // In bilingual mode the secondary-language entry decides. If it is not
                            // empty the two texts are combined; if it is empty the primary text is
                            // used alone.
                            if (!Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage][ADWISPrintout.Columns[iCol].Name].Equals(string.Empty))
                            {
                                GenInfo.TblSide[iCol] = GetCombinedString(Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language][ADWISPrintout.Columns[iCol].Name], Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage][ADWISPrintout.Columns[iCol].Name]);
                            }
                            else
                            {
                                GenInfo.TblSide[iCol] = Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language][ADWISPrintout.Columns[iCol].Name];
                            }
                        }
                        else
                        {
                            GenInfo.TblSide[iCol] = Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language][ADWISPrintout.Columns[iCol].Name];
                        }
                    }
                }
                // Date and Page fall back to English literals when the printout language has no
                // entry for them.
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(ADWISPrintout.Language) && Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language].ContainsKey("Date"))
                {
                    GenInfo.sDate = Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language]["Date"];
                }
                else
                {
                    GenInfo.sDate = "Date";
                }
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(ADWISPrintout.Language) && Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language].ContainsKey("Page"))
                {
                    GenInfo.sPage = Database.GetDatabase().PrintoutTranslations[ADWISPrintout.Language]["Page"];
                }
                else
                {
                    GenInfo.sPage = "Page";
                }
                RptTblWML.GenInfo = GenInfo;

                // Holds one TableData per value row and per group heading. All entries are created
                // up front so the loop can set fields directly; rows the loop never reaches keep
                // null texts and arrays.
                TableData[] TblData = new TableData[iCount + ValOuput.Count];
                for (int Index = 0; Index < iCount + ValOuput.Count; Index++)
                {
                    TblData[Index] = new TableData();
                }
                // Layout state. bCheckGrouping is true once the current group's heading is
                // written. iTableRowCount is the position in ValOuput of the last heading used, -1
                // before the first. iValGrpIndex is the group Index of the previous value row.
                Boolean bCheckGrouping = false;
                int iTableRowCount = -1;
                int Index1 = 0;
                int iValGrpIndex = 0;
                // i is the TblData slot being written, and it also advances inside the inner loop.
                // Each step of the inner loop writes at most one heading row plus one value row,
                // and that value row can absorb up to two following values with the same row and
                // group Index.
                for (int i = 0; i < GenInfo.TblRowCount; i++)
                {
                    for (int value = 0; value < PrntOutput.Count; value++)
                    {
                        // Passes every value whose group text is not "DIMENSIONS"; any text equal
                        // to "TOTALS" already meets the second test.
                        if (PrntOutput[value].valueGroup.Text == "TOTALS" || PrntOutput[value].valueGroup.Text != "DIMENSIONS")
                        {
                            Index1 = PrntOutput[value].valueGroup.Index;
                            // A change of group Index forces a new heading row. The first value
                            // always gets one, because bCheckGrouping starts false.
                            if (iValGrpIndex != Index1)
                            {
                                bCheckGrouping = false;
                            }
                            if (!bCheckGrouping)
                            {
                                // Headings are matched by position, not by name: the n-th group
                                // change takes the n-th ValOuput entry. This lines up only while
                                // both lists are ordered by group Index and each visible group has
                                // at least one value. Once every heading is used, the inner loop
                                // stops.
                                iTableRowCount += 1;
                                if (iTableRowCount >= ValOuput.Count)
                                {
                                    break;
                                }
                                TblData[i].sHeadCol = ValOuput[iTableRowCount].sText;
                                TblData[i].bGrpHeading = true;
                                // Heading cells repeat the column headings from TblSide. The
                                // heading then moves i on to the slot for the value row.
                                TblData[i].sCalColVal = new string[ADWISPrintout.Columns.Count];
                                TblData[i].iIndex = 0;
                                for (int col = 0; col < ADWISPrintout.Columns.Count; col++)
                                {
                                    TblData[i].sCalColVal[col] = GenInfo.TblSide[col];
                                }
                                bCheckGrouping = true;
                                i += 1;
                            }
                            // The value row takes its row Index, group Index, group name and label
                            // from the first value of the row.
                            TblData[i].iIndex = PrntOutput[value].iIndex;
                            TblData[i].iValGroupIndex = PrntOutput[value].valueGroup.Index;
                            TblData[i].ValGroup = PrntOutput[value].valueGroup.Name;
                            TblData[i].sHeadCol = PrntOutput[value].sText;
                            // A value with row Index 110 loses the last character of its label. An
                            // empty label there makes Remove throw, which drops the table.
                            if (PrntOutput[value].iIndex == 110)
                            {
                                TblData[i].sHeadCol = TblData[i].sHeadCol.Remove(TblData[i].sHeadCol.Length - 1);
                            }
                            TblData[i].bGrpHeading = false;
                            // The alignment enum name in lower case, so HorizontalAlignment.Right
                            // becomes "right".
                            TblData[i].sAlignment = PrntOutput[value].hAlignment.ToString().ToLowerInvariant();
                            TblData[i].bBold = PrntOutput[value].bBold;
                            TblData[i].bMergeValues = PrntOutput[value].bMergeValues;
                            int i1 = 0;
                            // sUnits has one slot per printout column. The first value writes slot
                            // 0 and a merged value writes slot 1, so slot 1 needs at least two
                            // columns.
                            TblData[i].sUnits = new string[ADWISPrintout.Columns.Count];
                            if (TblData[i].sUnits != null)
                            {
                                TblData[i].sUnits[i1] = GetSSPOutputUnit(PrntOutput[value].sValueName, appRes, ADWISPrintout);
                            }
                            iValGrpIndex = PrntOutput[value].valueGroup.Index;
                            TblData[i].sCalColVal = new string[ADWISPrintout.Columns.Count];

                            // Column.Index maps to a cell as (Index / 10) - 2: 20 gives 0, 30
                            // gives 1 and 45 gives 2. Any Index below 20 gives a negative slot,
                            // and the array access throws.
                            int iCol = PrntOutput[value].column.Index;
                            TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[value], appRes, ADWISPrintout);
                            // Merge step: the next value joins this row when it shares both the
                            // row Index and the group Index. Its value goes into its own column's
                            // cell and its unit into slot 1, and its merge flag and group name
                            // replace the row's. value then advances, so the inner loop does not
                            // lay that entry out again.
                            int iNextIndex = value + 1;
                            if (iNextIndex < PrntOutput.Count && (PrntOutput[iNextIndex].iIndex == PrntOutput[value].iIndex))
                            {
                                if(PrntOutput[iNextIndex].valueGroup.Index== PrntOutput[value].valueGroup.Index)
                                {
                                    iCol = PrntOutput[iNextIndex].column.Index;
                                    TblData[i].bMergeValues = PrntOutput[iNextIndex].bMergeValues;
                                    TblData[i].ValGroup = PrntOutput[iNextIndex].valueGroup.Name;
                                    if (TblData[i].sUnits != null)
                                    {
                                        TblData[i].sUnits[i1 + 1] = GetSSPOutputUnit(PrntOutput[iNextIndex].sValueName, appRes, ADWISPrintout);
                                    }
                                    TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[iNextIndex], appRes, ADWISPrintout);
                                    if (value < PrntOutput.Count - 1)
                                    {
                                        value = value + 1;
                                    }
                                }
                            }
                            // Checks one more entry for a third cell. After a first merge, value
                            // points at the merged entry, so this compares the entry two places
                            // past the row's first value. A third value's unit overwrites slot 1.
                            iNextIndex = iNextIndex + 1;
                            if (iNextIndex < PrntOutput.Count && PrntOutput[iNextIndex].iIndex == PrntOutput[value].iIndex && PrntOutput[iNextIndex].valueGroup.Index == PrntOutput[value].valueGroup.Index)
                            {
                                iCol = PrntOutput[iNextIndex].column.Index;
                                TblData[i].bMergeValues = PrntOutput[iNextIndex].bMergeValues;
                                TblData[i].ValGroup = PrntOutput[iNextIndex].valueGroup.Name;
                                if (TblData[i].sUnits != null)
                                {
                                    TblData[i].sUnits[i1 + 1] = GetSSPOutputUnit(PrntOutput[iNextIndex].sValueName, appRes, ADWISPrintout);
                                }
                                TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[iNextIndex], appRes, ADWISPrintout);
                                if (value < PrntOutput.Count - 1)
                                {
                                    value = value + 1;
                                }
                            }
                            Console.WriteLine();
                            // Moves to the next slot. The pass stops at whichever of TblRowCount
                            // or the TblData length is reached first.
                            i++;
                            if (i >= GenInfo.TblRowCount || i >= TblData.Length)
                            {
                                break;
                            }
                        }
                    }
                }
                // Stores every slot, filled or not. The table reaches the list only if nothing
                // above threw.
                RptTblWML.TblData = TblData;
                m_ReportWMLList.Add(RptTblWML);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the table for printOut itself from every visible group, leaving out values of the
        /// "Dimensions" group, and appends it to m_ReportWMLList. Beyond the air-dryer version it
        /// adds a weighted-calculation heading prefix, bilingual disclaimer and Note2, a part-load
        /// disclaimer, a three-cell "Heat Load" heading and channel-count formatting.
        /// </summary>
        private void GetDEValuesInPrintout(ApplicationResult appRes, List<ReportWML> m_ReportWMLList, PrintOut printOut)
        {
            try
            {
                // The passed printout is used directly, so all lookups below use its Language.
                PrintOut DEPrintout = printOut;

                ReportWML RptTblWML = new ReportWML(); 

                List<TblValueGroup> ValOuput = new List<TblValueGroup>();
                for (int iIndex = 0; iIndex < DEPrintout.ValueGroups.Count; iIndex++)
                {
                    // For a weighted calculation, the DutyRequirements heading gets the prefix
                    // "THERMALLY WEIGHTED ". Its secondary-language text is requested with an
                    // empty third argument, whereas other groups pass their own text. A hidden
                    // DutyRequirements group is skipped in either branch.
                    if (appRes.isWeightedCalculation && DEPrintout.ValueGroups[iIndex].Name.Equals("DutyRequirements"))
                    {
                        if (DEPrintout.ValueGroups[iIndex].Visible)
                        {
                            if (IsBilingual(DEPrintout.Language))
                            {
                                ValOuput.Add(new TblValueGroup(DEPrintout.ValueGroups[iIndex].Name, DEPrintout.ValueGroups[iIndex].Index, "THERMALLY WEIGHTED " + GetCombinedString(DEPrintout.ValueGroups[iIndex].Text, FormTranslator.PrintoutTranslate(DEPrintout.ValueGroups[iIndex].Name, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, string.Empty))));
                            }
                            else
                            {
                                ValOuput.Add(new TblValueGroup(DEPrintout.ValueGroups[iIndex].Name, DEPrintout.ValueGroups[iIndex].Index, "THERMALLY WEIGHTED " + DEPrintout.ValueGroups[iIndex].Text));
                            }
                        }
                    }
                    else
                    {
                        if (DEPrintout.ValueGroups[iIndex].Visible)
                        {
                            if (IsBilingual(DEPrintout.Language))
                            {
                                     ValOuput.Add(new TblValueGroup(DEPrintout.ValueGroups[iIndex].Name, DEPrintout.ValueGroups[iIndex].Index, GetCombinedString(DEPrintout.ValueGroups[iIndex].Text, FormTranslator.PrintoutTranslate(DEPrintout.ValueGroups[iIndex].Name, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, DEPrintout.ValueGroups[iIndex].Text))));
                            }
                            else
                            {
                                     ValOuput.Add(new TblValueGroup(DEPrintout.ValueGroups[iIndex].Name, DEPrintout.ValueGroups[iIndex].Index, DEPrintout.ValueGroups[iIndex].Text));
                            }
                        }
                    }
                }
                // Ordered by Index like the air-dryer groups, because headings are later taken
                // from this list in order.
                ValOuput.Sort();
                RptTblWML.ValGroup = ValOuput;

                List<TblPrintoutValue> PrntOutput = new List<TblPrintoutValue>(); ;

                for (int iIndex = 0; iIndex < DEPrintout.PrintOutValues.Count; iIndex++)
                {
                    // Takes each value whose group is visible, except values of the group named
                    // "Dimensions".
                    if (DEPrintout.ValueGroups[DEPrintout.PrintOutValues[iIndex].Group.Name].Visible && DEPrintout.PrintOutValues[iIndex].Group.Name != "Dimensions")
                    {
                        TblPrintoutValue PrintOutput = new TblPrintoutValue();

                        if (IsBilingual(DEPrintout.Language))
                        {
                            PrintOutput = new TblPrintoutValue(DEPrintout.PrintOutValues[iIndex].Name, DEPrintout.PrintOutValues[iIndex].Index, GetCombinedString(DEPrintout.PrintOutValues[iIndex].Text, FormTranslator.PrintoutTranslate(DEPrintout.PrintOutValues[iIndex].Name, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, DEPrintout.PrintOutValues[iIndex].Text)), DEPrintout.PrintOutValues[iIndex].ValueName, DEPrintout.PrintOutValues[iIndex].Bold, DEPrintout.PrintOutValues[iIndex].Alignment, DEPrintout.PrintOutValues[iIndex].Column, DEPrintout.PrintOutValues[iIndex].Group, DEPrintout.PrintOutValues[iIndex].Format, DEPrintout.PrintOutValues[iIndex].ValueName2, DEPrintout.PrintOutValues[iIndex].MergeValues);
                        }
                        else
                        {
                            PrintOutput = new TblPrintoutValue(DEPrintout.PrintOutValues[iIndex].Name, DEPrintout.PrintOutValues[iIndex].Index, DEPrintout.PrintOutValues[iIndex].Text, DEPrintout.PrintOutValues[iIndex].ValueName, DEPrintout.PrintOutValues[iIndex].Bold, DEPrintout.PrintOutValues[iIndex].Alignment, DEPrintout.PrintOutValues[iIndex].Column, DEPrintout.PrintOutValues[iIndex].Group, DEPrintout.PrintOutValues[iIndex].Format, DEPrintout.PrintOutValues[iIndex].ValueName2, DEPrintout.PrintOutValues[iIndex].MergeValues);
                        }

                        PrntOutput.Add(PrintOutput);
                    }
                }
                // Uses the same comparison as the air-dryer sort above, so the entries of one row
                // sit next to each other here too.
                PrntOutput.Sort(new Comparison<TblPrintoutValue>((T1, T2) =>
                {
                    int iCompVal = -1;
                    if (T2.valueGroup.Index < T1.valueGroup.Index)
                    {
                        iCompVal = 1;
                    }
                    else if (T2.valueGroup.Index == T1.valueGroup.Index)
                    {
                        if (T1.iIndex == T2.iIndex)
                        {
                            if (T1.sName.CompareTo(T2.sName) == 0)
                                iCompVal = T2.sText.CompareTo(T1.sText);
                            else
                                iCompVal = T1.sName.CompareTo(T2.sName);
                        }
                        else
                        {
                            iCompVal = T1.iIndex.CompareTo(T2.iIndex);
                        }
                    }
                    return iCompVal;
                }));
                RptTblWML.PrntOutValue = PrntOutput;

                GeneralInformation GenInfo = new GeneralInformation();

                // The bilingual disclaimer combines the settings text with the secondary-language
                // "Disclaimer" translation.
                if (IsBilingual(DEPrintout.Language))
                {
                    GenInfo.sDisclaimer = GetCombinedString(SELDALIX.SSP.Properties.Settings.Default.PrintoutDisclaimerNote, FormTranslator.PrintoutTranslate("Disclaimer", SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, string.Empty));
                }
                else
                {
                    GenInfo.sDisclaimer = SELDALIX.SSP.Properties.Settings.Default.PrintoutDisclaimerNote;
                }
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(DEPrintout.Language) && Database.GetDatabase().PrintoutTranslations[DEPrintout.Language].ContainsKey("Note2"))
                {
                    // Only the printout language is checked with ContainsKey for Note2. The
                    // secondary language's Note2 is read without a check.
                    if (IsBilingual(DEPrintout.Language))
                    {
                        GenInfo.sNote2 = GetCombinedString(Database.GetDatabase().PrintoutTranslations[DEPrintout.Language]["Note2"], Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage]["Note2"]);
                    }
                    else
                    {
                        GenInfo.sNote2 = Database.GetDatabase().PrintoutTranslations[DEPrintout.Language]["Note2"];
                    }
                }
                else
                {
                    GenInfo.sNote2 = FormTranslator.Translate("SELDALIX.SSP.Text.ExcludingPressureDropInConnections", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "*Excluding pressure drop in connections.");
                }

                //Get row count
                int iRowCount;
                // Same run count as the air-dryer table: row indexes 10, 20, 20, 40 give 3 value
                // rows.
                int iCount = 1;
                int iPrevGrp;
                iRowCount = PrntOutput[0].iIndex;
                for (int value = 1; value < PrntOutput.Count; value++)
                {
                    iPrevGrp = PrntOutput[value].iIndex;

                    if (iRowCount != iPrevGrp)
                    {
                        iCount += 1;
                        iRowCount = iPrevGrp;
                    }
                }

                // Example: 6 value rows and 4 groups give 6 + 4 + 3 = 13 row visits, while TblData
                // below holds 6 + 4 = 10 entries.
                GenInfo.TblRowCount = iCount + (ValOuput.Count) + (ValOuput.Count - 1);
                GenInfo.TblColumnCount = 2 + DEPrintout.Columns.Count;

                GenInfo.TblSide = new string[DEPrintout.Columns.Count];
                for (int iCol = 0; iCol < DEPrintout.Columns.Count; iCol++)
                {
                    string sSideName = string.Empty;
                    // For a "1a/1b" column, the bilingual branch first reads the primary-language
                    // entry under the column's Name, and only combines the two Side translations
                    // when that entry is not empty.
                    if (DEPrintout.Columns[iCol].Text.Contains(@"1a/1b"))
                    {
                        sSideName = @"SELDALIX.SSP.Technical_Data.Side1a/1b";

                        if (IsBilingual(DEPrintout.Language))
                        {
                            if (!Database.GetDatabase().PrintoutTranslations[DEPrintout.Language][DEPrintout.Columns[iCol].Name].Equals(string.Empty))
                            {
                                GenInfo.TblSide[iCol] = GetCombinedString(FormTranslator.Translate(sSideName, DEPrintout.Language, "Side 1"), FormTranslator.Translate(sSideName, SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage, "Side 1"));
                            }
                            else
                            {
                                GenInfo.TblSide[iCol] = FormTranslator.Translate(sSideName, DEPrintout.Language, "Side 1");
                            }
                        }
                        else
                        {
                            GenInfo.TblSide[iCol] = FormTranslator.Translate(sSideName, DEPrintout.Language, "Side 1");
                        }
                    }
                    else
                    {
                        // For other columns in bilingual mode, a non-empty primary entry is
                        // combined with the secondary entry, and an empty one is used alone.
                        if (IsBilingual(DEPrintout.Language))
                        {
                            if (!Database.GetDatabase().PrintoutTranslations[DEPrintout.Language][DEPrintout.Columns[iCol].Name].Equals(string.Empty))
                            {
                                GenInfo.TblSide[iCol] = GetCombinedString(Database.GetDatabase().PrintoutTranslations[DEPrintout.Language][DEPrintout.Columns[iCol].Name], Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage][DEPrintout.Columns[iCol].Name]);
                            }
                            else
                            {
                                GenInfo.TblSide[iCol] = Database.GetDatabase().PrintoutTranslations[DEPrintout.Language][DEPrintout.Columns[iCol].Name];
                            }
                        }
                        else
                        {
                            GenInfo.TblSide[iCol] = Database.GetDatabase().PrintoutTranslations[DEPrintout.Language][DEPrintout.Columns[iCol].Name];
                        }
                    }
                }
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(DEPrintout.Language) && Database.GetDatabase().PrintoutTranslations[DEPrintout.Language].ContainsKey("Date"))
                {
                    GenInfo.sDate = Database.GetDatabase().PrintoutTranslations[DEPrintout.Language]["Date"];
                }
                else
                {
                    GenInfo.sDate = "Date";
                }
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(DEPrintout.Language) && Database.GetDatabase().PrintoutTranslations[DEPrintout.Language].ContainsKey("Page"))
                {
                    GenInfo.sPage = Database.GetDatabase().PrintoutTranslations[DEPrintout.Language]["Page"];
                }
                else
                {
                    GenInfo.sPage = "Page";
                }

                // Part-load disclaimer text: {0} and {13} both take strPartLoadType, {1} to {8}
                // take the four LMTD values with their unit names, and {9} to {12} the four
                // minimum Reynolds values. It is built before the weighted-load check below, so
                // all eight output values are read on every call.
                string sTemp = string.Format(FormTranslator.PrintoutTranslate("DisclaimerForDE", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Selections based thermally on {0} cycle and hydraulically on theoretical peak load. (LMTD performance 100%: {1}{2}, 75% {3}{4}, 50%: {5}{6}, 25%: {7}{8}). Reynolds numbers: 100%: {9}, 75%: {10}, 50%: {11}, 25%: {12}.For questions on {13} cycle contact your local SELDALIX representative.")
                  , ApplicationCalculation_Input.strPartLoadType,
                      appRes.OutputValues["LMTDStandard"].FormattedValue, appRes.OutputValues["LMTDStandard"].Unit.Name,
                      appRes.OutputValues["LMTDPartLoad1"].FormattedValue, appRes.OutputValues["LMTDPartLoad1"].Unit.Name,
                      appRes.OutputValues["LMTDPartLoad2"].FormattedValue, appRes.OutputValues["LMTDPartLoad2"].Unit.Name,
                      appRes.OutputValues["LMTDPartLoad3"].FormattedValue, appRes.OutputValues["LMTDPartLoad3"].Unit.Name,
                    appRes.OutputValues["MinReStandard"].FormattedValue,
                     appRes.OutputValues["MinRePartLoad1"].FormattedValue,
                     appRes.OutputValues["MinRePartLoad2"].FormattedValue,
                     appRes.OutputValues["MinRePartLoad3"].FormattedValue, ApplicationCalculation_Input.strPartLoadType);
                // This flag belongs to ApplicationCalculation_Input and is separate from
                // appRes.isWeightedCalculation, which controls the heading prefix. When it is set,
                // the part-load text is appended to whichever disclaimer was chosen above.
                if (ApplicationCalculation_Input.bIsWeightedLoadCondition)
                {
                    GenInfo.sDisclaimer += sTemp;
                }
                RptTblWML.GenInfo = GenInfo;

                TableData[] TblData = new TableData[iCount + ValOuput.Count];
                for (int Index = 0; Index < iCount + ValOuput.Count; Index++)
                {
                    TblData[Index] = new TableData();
                }
                Boolean bCheckGrouping = false;
                int iTableRowCount = -1;
                int Index1 = 0;
                int iValGrpIndex = 0;
                // Cells for the "Heat Load" heading row: an empty first cell, then "Weighting" and
                // "LMTD" in place of the side names.
                string[] strGWeightCond = new string[] { string.Empty, "Weighting", "LMTD" };
                for (int i = 0; i < GenInfo.TblRowCount; i++)
                {
                    for (int value = 0; value < PrntOutput.Count; value++)
                    {
                        if (PrntOutput[value].valueGroup.Text == "TOTALS" || PrntOutput[value].valueGroup.Text != "DIMENSIONS")
                        {
                            Index1 = PrntOutput[value].valueGroup.Index;
                            if (iValGrpIndex != Index1)
                            {
                                bCheckGrouping = false;
                            }
                            if (!bCheckGrouping)
                            {
                                iTableRowCount += 1;
                                if (iTableRowCount >= ValOuput.Count)
                                {
                                    break;
                                }
                                TblData[i].sHeadCol = ValOuput[iTableRowCount].sText;
                                TblData[i].bGrpHeading = true;
                                // Exact comparison on the stored heading text, so only a group
                                // whose final text is exactly "Heat Load" gets these three cells,
                                // whatever the column count.
                                if (ValOuput[iTableRowCount].sText.Equals("Heat Load"))
                                {
                                    TblData[i].sCalColVal = new string[strGWeightCond.Length];
                                    TblData[i].iIndex = 0;
                                    for (int col = 0; col < strGWeightCond.Length; col++)
                                    {
                                        TblData[i].sCalColVal[col] = strGWeightCond[col];
                                    }
                                }
                                else {
                                    TblData[i].sCalColVal = new string[DEPrintout.Columns.Count];
                                    TblData[i].iIndex = 0;
                                    for (int col = 0; col < DEPrintout.Columns.Count; col++)
                                    {
                                        TblData[i].sCalColVal[col] = GenInfo.TblSide[col];
                                    }
                                }
                                bCheckGrouping = true;
                                i += 1;
                            }
                            TblData[i].iIndex = PrntOutput[value].iIndex;
                            TblData[i].iValGroupIndex = PrntOutput[value].valueGroup.Index;
                            TblData[i].ValGroup = PrntOutput[value].valueGroup.Name;
                            TblData[i].sHeadCol = PrntOutput[value].sText;
                            if (PrntOutput[value].iIndex == 110)
                            {
                                TblData[i].sHeadCol = TblData[i].sHeadCol.Remove(TblData[i].sHeadCol.Length - 1);
                            }
                            TblData[i].bGrpHeading = false;
                            TblData[i].sAlignment = PrntOutput[value].hAlignment.ToString().ToLowerInvariant();
                            TblData[i].bBold = PrntOutput[value].bBold;
                            TblData[i].bMergeValues = PrntOutput[value].bMergeValues;
                            int i1 = 0;
                            TblData[i].sUnits = new string[DEPrintout.Columns.Count];
                            if (TblData[i].sUnits != null)
                            {
                                TblData[i].sUnits[i1] = GetSSPOutputUnit(PrntOutput[value].sValueName, appRes, DEPrintout);
                            }
                            iValGrpIndex = PrntOutput[value].valueGroup.Index;
                            TblData[i].sCalColVal = new string[DEPrintout.Columns.Count];

                            int iCol = PrntOutput[value].column.Index;
                            // In the "Heat Load" group, a row's first value shows only when it is
                            // TargetLMTD or WeightedLMTD; any other first value gets an empty
                            // cell. Merged values are not tested and fill their cells as usual.
                            // iTableRowCount still points at the current group's heading here.
                            if (ValOuput[iTableRowCount].sText.Equals("Heat Load") && (!PrntOutput[value].sName.Equals("TargetLMTD") && !PrntOutput[value].sName.Equals("WeightedLMTD")))
                            {
                                TblData[i].sCalColVal[(iCol / 10) - 2] = string.Empty;
                            }
                            else if (PrntOutput[value].sValueName.Equals("Channels11"))
                            {
                                // Channels11 fills the value's sFormat with four arguments: {0} is
                                // its value and {1} the name of channel 0, {2} is the ValueName2
                                // value and {3} the name of channel 1. A null name or null channel
                                // gives empty text.
                                TblData[i].sCalColVal[(iCol / 10) - 2] = string.Format(PrntOutput[value].sFormat, appRes.OutputValues[PrntOutput[value].sValueName].FormattedValue, appRes.HeatExchanger.Channels[0].ChannelName != null ? appRes.HeatExchanger.Channels[0].ChannelName : string.Empty, appRes.OutputValues[PrntOutput[value].sValueName2].FormattedValue, appRes.HeatExchanger.Channels[1] != null ? appRes.HeatExchanger.Channels[1].ChannelName : string.Empty);
                            }
                            else if (PrntOutput[value].sValueName.Equals("Channels21"))
                            {
                                // Same layout as Channels11, but with channels 2 and 3, so the
                                // channel list is indexed up to 3.
                                TblData[i].sCalColVal[(iCol / 10) - 2] = string.Format(PrntOutput[value].sFormat, appRes.OutputValues[PrntOutput[value].sValueName].FormattedValue, appRes.HeatExchanger.Channels[2].ChannelName != null ? appRes.HeatExchanger.Channels[2].ChannelName : string.Empty, appRes.OutputValues[PrntOutput[value].sValueName2].FormattedValue, appRes.HeatExchanger.Channels[3] != null ? appRes.HeatExchanger.Channels[3].ChannelName : string.Empty);
                            }
                            else
                            {
                                TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[value], appRes, DEPrintout);
                            }
                            // Merge step as in the air-dryer table, except that the second value
                            // also gets the Channels11 and Channels21 formatting.
                            int iNextIndex = value + 1;
                            if (iNextIndex < PrntOutput.Count && (PrntOutput[iNextIndex].iIndex == PrntOutput[value].iIndex))
                            {
                                if (PrntOutput[iNextIndex].valueGroup.Index == PrntOutput[value].valueGroup.Index)
                                {
                                    iCol = PrntOutput[iNextIndex].column.Index;
                                    TblData[i].bMergeValues = PrntOutput[iNextIndex].bMergeValues;
                                    TblData[i].ValGroup = PrntOutput[iNextIndex].valueGroup.Name;
                                    if (TblData[i].sUnits != null)
                                    {
                                        TblData[i].sUnits[i1 + 1] = GetSSPOutputUnit(PrntOutput[iNextIndex].sValueName, appRes, DEPrintout);
                                    }
                                    if (PrntOutput[iNextIndex].sValueName.Equals("Channels11"))
                                    {
                                        TblData[i].sCalColVal[(iCol / 10) - 2] = string.Format(PrntOutput[iNextIndex].sFormat, appRes.OutputValues[PrntOutput[iNextIndex].sValueName].FormattedValue, appRes.HeatExchanger.Channels[0].ChannelName != null ? appRes.HeatExchanger.Channels[0].ChannelName : string.Empty, appRes.OutputValues[PrntOutput[iNextIndex].sValueName2].FormattedValue, appRes.HeatExchanger.Channels[1] != null ? appRes.HeatExchanger.Channels[1].ChannelName : string.Empty);
                                    }
                                    else if (PrntOutput[iNextIndex].sValueName.Equals("Channels21"))
                                    {
                                        TblData[i].sCalColVal[(iCol / 10) - 2] = string.Format(PrntOutput[iNextIndex].sFormat, appRes.OutputValues[PrntOutput[iNextIndex].sValueName].FormattedValue, appRes.HeatExchanger.Channels[2].ChannelName != null ? appRes.HeatExchanger.Channels[2].ChannelName : string.Empty, appRes.OutputValues[PrntOutput[iNextIndex].sValueName2].FormattedValue, appRes.HeatExchanger.Channels[3] != null ? appRes.HeatExchanger.Channels[3].ChannelName : string.Empty);
                                    }
                                    else
                                    {
                                        TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[iNextIndex], appRes, DEPrintout);
                                    }
                                    if (value < PrntOutput.Count - 1)
                                    {
                                        value = value + 1;
                                    }
                                }
                            }
                            // Third candidate, two places past the row's first value once a first
                            // merge has happened. It always goes through GetSSPOutputValue, with
                            // no channel formatting and no "Heat Load" blanking, and its unit
                            // overwrites slot 1.
                            iNextIndex = iNextIndex + 1;
                            if (iNextIndex < PrntOutput.Count && PrntOutput[iNextIndex].iIndex == PrntOutput[value].iIndex && PrntOutput[iNextIndex].valueGroup.Index == PrntOutput[value].valueGroup.Index)
                            {
                                iCol = PrntOutput[iNextIndex].column.Index;
                                TblData[i].bMergeValues = PrntOutput[iNextIndex].bMergeValues;
                                TblData[i].ValGroup = PrntOutput[iNextIndex].valueGroup.Name;
                                if (TblData[i].sUnits != null)
                                {
                                    TblData[i].sUnits[i1 + 1] = GetSSPOutputUnit(PrntOutput[iNextIndex].sValueName, appRes, DEPrintout);
                                }
                                TblData[i].sCalColVal[(iCol / 10) - 2] = GetSSPOutputValue(PrntOutput[iNextIndex], appRes, DEPrintout);
                                if (value < PrntOutput.Count - 1)
                                {
                                    value = value + 1;
                                }
                            }
                            Console.WriteLine();
                            // Moves to the next slot. Reaching either limit ends this pass.
                            i++;
                            if (i >= GenInfo.TblRowCount || i >= TblData.Length)
                            {
                                break;
                            }
                        }
                    }
                }
                // The table is added only when every step succeeded; the empty catch below
                // discards any failure without adding anything.
                RptTblWML.TblData = TblData;
                m_ReportWMLList.Add(RptTblWML);
            }
            catch (Exception)
            {
            }
        }
    }
}
