/*
 * Builds the data for a tabular quotation printout from a calculation result held as XML and a
 * printout definition, and hands the table size to the GenericWML instance it wraps. Each
 * content-building constructor first picks a filling routine by the result's type or element name
 * and runs it. It then copies the table row and column counts into the wrapped object; the
 * ApplicationResult and "System" paths read those counts from the first entry of ReportWMLList
 * rather than from this instance. The XML routine fills the shared fields in a fixed order:
 * heading, fluid sides, visible value groups, sorted printout values, images, general information
 * and last the table rows, which depend on all the earlier fields. IsBilingual decides throughout
 * whether a text is paired with its secondary-language translation through GetCombinedString.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using SSP.Fluids;
using System.Windows.Forms;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        /// <summary>
        /// Layout and output object that the logo, file name and image path properties forward to;
        /// every constructor creates it first, so those members never see null.
        /// </summary>
        private GenericWML Generic;

        /// <summary>
        /// Heading texts and heat exchanger facts taken from the result XML; the table step also
        /// reads its channel names when it composes channel values.
        /// </summary>
        internal PrintoutHeading Heading;

        ConnectionImpactSelectedData[] conImpactSelecetedData;
        /// <summary>
        /// One entry per fluid, sized from the NumberOfFluids attribute and filled in Fluid element
        /// order.
        /// </summary>
        FluidSide[] FlSide;
        /// <summary>
        /// Table rows: one heading row per visible value group plus one row per distinct printout
        /// value index.
        /// </summary>
        TableData[] TblData;
        /// <summary>
        /// Row and column counts, column headings, notes, disclaimer and date/page labels; the
        /// constructors copy its counts into Generic.
        /// </summary>
        GeneralInformation GenInfo;
        /// <summary>
        /// Printout values of visible groups, sorted by group index, then index, then name, so
        /// values meant for one row sit next to each other.
        /// </summary>
        List<TblPrintoutValue> PrntOutValue;
        /// <summary>
        /// Visible value groups only, in the order set by TblValueGroup's own comparison.
        /// </summary>
        List<TblValueGroup> ValGroup;
        /// <summary>
        /// Every printout image of the definition, visible or not; each one adds one row to the
        /// table row count.
        /// </summary>
        List<CBEImage> CBEImageInfo;

        /// <summary>
        /// Write-only; the logo is stored on the wrapped layout object, not on this class.
        /// </summary>
        public Image Image_Logo
        {
            set
            {
                Generic.Image_Logo = value;
            }
        }

        public string WMLFileName
        {
            get { return Generic.WMLFileName; }
            set { Generic.WMLFileName = value; }
        }

        public string ImagePath
        {
            set { Generic.ImagePath = value; }
        }

        private List<ReportWML> m_ReportWMLList;
        /// <summary>
        /// The ApplicationResult and "System" constructors take the table size from its first
        /// entry, so it must hold at least one report by then or they throw.
        /// </summary>
        public List<ReportWML> ReportWMLList
        {
            get
            {
                return m_ReportWMLList;
            }
        }

        string sTempFilePath = string.Empty;
        public ReportWML()
        {
            // No report content is built here, so Heading, GenInfo and the table fields stay null.
            Generic = new GenericWML();
        }

        public ReportWML(CalculationResult calRes, PrintOut prOut, bool totalFooter)
        {
            Generic = new GenericWML();
            // Contents must be built first, because the row and column counts copied below come
            // from the GenInfo that this call creates.
            SetPrintoutContents(calRes, prOut, totalFooter);
            Generic.NoOfRows = this.GenInfo.TblRowCount;
            Generic.NoOfColumns = this.GenInfo.TblColumnCount;
        }

        public ReportWML(object result, PrintOut prOut, bool totalFooter)
        {
            Generic = new GenericWML();
            // Anything that is not an ApplicationResult is cast to CalculationResult, so an object
            // of any other type throws InvalidCastException.
            if (result is ApplicationResult)
            {
                SetPrintoutContents((ApplicationResult)result, prOut, totalFooter);
                // Sizes come from the first report in ReportWMLList, not from this instance's own
                // GenInfo.
                Generic.NoOfRows = this.ReportWMLList[0].GenInfo.TblRowCount;
                Generic.NoOfColumns = this.ReportWMLList[0].GenInfo.TblColumnCount;
            }
            else
            {
                SetPrintoutContents((CalculationResult)result, prOut, totalFooter);
                Generic.NoOfRows = this.GenInfo.TblRowCount;
                Generic.NoOfColumns = this.GenInfo.TblColumnCount;
            }
        }

        //Function to get the printout details for the Quote Generator
        public ReportWML(XmlElement Res, PrintOut prOut, QuoteExtraData ExtraData ,Dialogs.QuoteContent content)
        {
            Generic = new GenericWML();
            // The element name chooses the routine: a "System" element goes to
            // SetPrintoutContents2S and takes its sizes from ReportWMLList[0]; any other element
            // uses the single-unit routine below and this instance's GenInfo.
            if (Res.Name.Equals("System"))
            {
                SetPrintoutContents2S(Res, prOut, ExtraData,content);
                Generic.NoOfRows = this.ReportWMLList[0].GenInfo.TblRowCount;
                Generic.NoOfColumns = this.ReportWMLList[0].GenInfo.TblColumnCount;
            }
            else
            {
                SetPrintoutContents(Res, prOut, ExtraData,content);
                Generic.NoOfRows = this.GenInfo.TblRowCount;
                Generic.NoOfColumns = this.GenInfo.TblColumnCount;
            }
        }

        /// <summary>
        /// Only the wrapped object is involved; no report field is read or changed.
        /// </summary>
        public void CreateDefaultWmlLayout()
        {
            Generic.DefaultWmlLayout();
        }      

        //Function to get Printout Contents w.r.t the printout XML for SSC
        public void SetPrintoutContents(XmlElement calRes, PrintOut pOut, QuoteExtraData QuoteData,Dialogs.QuoteContent content)
        {
            // Any failure inside goes to the catch at the end: a missing XML element, a missing
            // translation key or an index out of range. The error is shown in a message box and is
            // not rethrown. Fields set before the failure stay filled, and later ones keep
            // whatever value they had.
            try
            {
                string sFirstChannelName = "";
                string sSecondChannelName = "";
                string sFirstValue = "";
                string sSecondValue = "";

                Heading = new PrintoutHeading();
                //Description at the heading
                string[] sPrintDescription = GetPrintDescription(calRes.GetAttribute("CalculationMethod"), calRes.GetAttribute("CalculationType"), pOut.Language).Split('-');

                // Only the text before the first '-' of the print description is kept, and the
                // translated QUOTATION label is appended to it. For a description "A-B" the
                // heading reads "A - " followed by QUOTATION in the printout language.
                Heading.sDescription = sPrintDescription[0] + " - " + FormTranslator.PrintoutTranslate("QUOTATION", pOut.Language, "QUOTATION"); 

                //Heat Exchanger Label (Heat Exchanger Type + Model) (Plate Type)
                if (IsBilingual(pOut.Language))
                    Heading.sHeatExchangerLabel = GetCombinedString(pOut.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", SettingsTools.SecondaryPrintoutLanguage, ""));
                else
                    Heading.sHeatExchangerLabel = pOut.HeatExchangerLabel;

                //Heat Exchanger Alias
                Heading.sHeatExchangerAlias = calRes["General"]["HeatExchanger"].GetAttribute("Alias");
                //No.of.Plates
                Heading.sPlates = calRes["CalculatedData"]["Plates"].InnerText;
                //Channel Names
                Heading.sChannelName1 = calRes["General"]["HeatExchanger"].GetAttribute("ChannelName1");
                // Channel names are kept on the heading because the table step appends them to
                // channel counts, e.g. a count "10" with name "H" prints as "10H".
                Heading.sChannelName2 = calRes["General"]["HeatExchanger"].GetAttribute("ChannelName2");
                //Plate Type
                Heading.sHeatExchangerXpcSubType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelSubType;

                //Passes
                Heading.sPasses = calRes["CalculatedData"]["Passes"].InnerText;
                //Parallels
                Heading.fParallelUnits = Convert.ToDouble(calRes["CalculatedData"]["ParallelUnits"].InnerText);
                //XPC Values
                string sXpcValue = calRes.GetAttribute("XPC");
                // XPC is a '*'-separated string. Only a value with exactly seven parts, such as
                // "a*b*c*d*e*f*g", is unpacked into class, type, size, material, sub type,
                // execution and pressure. Any other part count leaves all seven heading fields
                // untouched.
                if (sXpcValue != null && sXpcValue.Length > 0)
                {
                    string[] sXpcValues = sXpcValue.Split('*');
                    if (sXpcValues.Length == 7)
                    {
                        Heading.HEXpcClass = sXpcValues[0];
                        Heading.HEXpcType = sXpcValues[1];
                        Heading.HEXpcSize = sXpcValues[2];
                        Heading.HEXpcMaterial = sXpcValues[3];
                        Heading.HEXpcSubType = sXpcValues[4];
                        Heading.HEXpcExecution = sXpcValues[5];
                        Heading.HEXpcPressure = sXpcValues[6];
                    }
                }
 
                //CBE Description
                Heading.sCBEExtraDescription = calRes["CBE"]["Get_Description"].InnerText;
                //Flow type               
                string sCalculationType = calRes.GetAttribute("CalculationMethod").ToString();
                // Cascade calculations get no flow type, so sFlowType keeps the value
                // PrintoutHeading starts with. The flow text follows
                // SettingsTools.DefaultPrintoutLanguage, not pOut.Language, for both the bilingual
                // check and the translation.
                if (sCalculationType != "Cascade")
                {
                    // Any FlowType text containing "Counter" is shown as counter-current; every
                    // other text, an empty one included, is shown as co-current.
                    if (calRes["CalculatedData"]["FlowType"].InnerText.Contains("Counter"))
                    {
                        if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                        {
                            Heading.sFlowType = GetCombinedString(FormTranslator.PrintoutTranslate("CounterCurrent", SettingsTools.DefaultPrintoutLanguage, "Counter-Current"),
                                                                   FormTranslator.PrintoutTranslate("CounterCurrent", SettingsTools.SecondaryPrintoutLanguage, "Counter-Current"));
                        }
                        else
                        {
                            Heading.sFlowType = FormTranslator.PrintoutTranslate("CounterCurrent", SettingsTools.DefaultPrintoutLanguage, "Counter-Current");
                        }
                    }
                    else
                    {
                        if (IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                        {
                            Heading.sFlowType = GetCombinedString(FormTranslator.PrintoutTranslate("CoCurrent", SettingsTools.DefaultPrintoutLanguage, "Co-Current"),
                                                                   FormTranslator.PrintoutTranslate("CoCurrent", SettingsTools.SecondaryPrintoutLanguage, "Co-Current"));
                        }
                        else
                        {
                            Heading.sFlowType = FormTranslator.PrintoutTranslate("CoCurrent", SettingsTools.DefaultPrintoutLanguage, "Co-Current");
                        }
                    }
                }

                //Fluids
                FlSide = new FluidSide[Convert.ToInt16(calRes["General"]["Fluids"].GetAttribute("NumberOfFluids"))];
                // The array length comes from NumberOfFluids, while the loop below walks the Fluid
                // elements. There must be no more Fluid elements than that count, or the index
                // runs past the array.
                for (int i = 0; i < Convert.ToInt16(calRes["General"]["Fluids"].GetAttribute("NumberOfFluids")); i++)
                {
                    FlSide[i] = new FluidSide();
                }

                XmlNodeList Nodelist = calRes["General"]["Fluids"].GetElementsByTagName("Fluid");
                for (int i = 0; i < Nodelist.Count; i++)
                {
                    // sName keeps the raw element text, while sText and sFluid hold the translated
                    // display forms, paired with the secondary language when bilingual.
                    FlSide[i].sName = Nodelist[i].InnerText ?? string.Empty;

                    if (IsBilingual(pOut.Language))
                    {
                        FlSide[i].sText = GetCombinedString((GetPrintoutText(pOut.Language, Nodelist[i].InnerText) ?? string.Empty),
                                                            (GetPrintoutText(SettingsTools.SecondaryPrintoutLanguage, Nodelist[i].InnerText) ?? string.Empty));

                        FlSide[i].sFluid = GetCombinedString((GetPrintoutFluidName(pOut.Language, Nodelist[i].InnerText, Convert.ToInt64(Nodelist[i].Attributes["FluidID"].Value),
                                                                                    Nodelist[i].Attributes["HelpName"].Value, Nodelist.Count) ?? string.Empty),
                                                                (GetPrintoutFluidName(SettingsTools.SecondaryPrintoutLanguage, Nodelist[i].InnerText, Convert.ToInt64(Nodelist[i].Attributes["FluidID"].Value),
                                                                                        Nodelist[i].Attributes["HelpName"].Value, Nodelist.Count) ?? string.Empty));
                    }
                    else
                    {
                        FlSide[i].sText = GetPrintoutText(pOut.Language, Nodelist[i].InnerText) ?? string.Empty;
                        FlSide[i].sFluid = GetPrintoutFluidName(pOut.Language, Nodelist[i].InnerText, Convert.ToInt64(Nodelist[i].Attributes["FluidID"].Value),
                                                                Nodelist[i].Attributes["HelpName"].Value, Nodelist.Count) ?? string.Empty;
                    }

                    // Category must parse as a FluidCategory name or Enum.Parse throws; categories
                    // without a case here keep the plain fluid name.
                    switch ((FluidCategory)Enum.Parse(typeof(FluidCategory), Nodelist[i].Attributes["Category"].Value))
                    {
                        case FluidCategory.Water:
                            // Pressure is divided by 100000, turning pascal into bar, and shown
                            // with one decimal; e.g. 250000 gives " (2.5 bar)".
                            FlSide[i].sFluid = FlSide[i].sFluid + string.Format(" ({0:F1} bar)", Convert.ToDouble(Nodelist[i].Attributes["Pressure"].Value) / 100000);
                            break;
                        case FluidCategory.Steam:
                            // Steam gets a suffix only when it was entered by temperature. Gas
                            // shows its pressure in bar as water does, and liquid shows "
                            // (Liquid)"; steam entered any other way keeps the bare name.
                            if ((FluidInputTypes)Enum.Parse(typeof(FluidInputTypes), Nodelist[i].Attributes["InputType"].Value) == FluidInputTypes.Temperature)
                                if (Convert.ToBoolean(Nodelist[i].Attributes["IsGas"].Value))
                                    FlSide[i].sFluid = FlSide[i].sFluid + string.Format(" ({0:F1} bar)", Convert.ToDouble(Nodelist[i].Attributes["Pressure"].Value) / 100000);
                                else
                                    FlSide[i].sFluid = FlSide[i].sFluid + " (Liquid)";
                            break;
                        case FluidCategory.BrazingSolution:
                            // Concentration is passed as the raw attribute string, and a string
                            // ignores the F1 specifier, so its text appears unchanged; e.g. "30"
                            // gives " (30 %)".
                            FlSide[i].sFluid = FlSide[i].sFluid + string.Format(" ({0:F1} %)", Nodelist[i].Attributes["Concentration"].Value);
                            break;
                    }
                }
                // In the short quote version the first two fluid texts are added to MiscData as
                // Fluid1 and Fluid2. The table step below can then find them by value name like
                // any other MiscData entry. FlSide[1] is read, so this path needs at least two
                // fluids.
                if (Properties.Settings.Default.QuoteShortVersion)
                {
                    if (FlSide != null )
                    {
                        if (FlSide[0] != null)
                        {
                            XmlNode Fluiddata = calRes.OwnerDocument.CreateElement("Fluid1");
                            Fluiddata.InnerText = FlSide[0].sFluid;
                            calRes["MiscData"].AppendChild(Fluiddata);
                        }
                        if (FlSide[1] != null)
                        {
                            XmlNode Fluiddata = calRes.OwnerDocument.CreateElement("Fluid2");
                            Fluiddata.InnerText = FlSide[1].sFluid;
                            calRes["MiscData"].AppendChild(Fluiddata);
                        }
                    }
                }
                //Table value groups
                ValGroup = new List<TblValueGroup>();
                // Hidden groups are dropped here, and their values are dropped below as well,
                // since a value is kept only when its own group is visible.
                for (int i = 0; i < pOut.ValueGroups.Count; i++)
                {
                    if (pOut.ValueGroups[i].Visible)
                    {
                        ValGroup.Add(new TblValueGroup(pOut.ValueGroups[i].Name, pOut.ValueGroups[i].Index, pOut.ValueGroups[i].Text));
                    }
                }
                ValGroup.Sort();
                //Printout Values
                PrntOutValue = new List<TblPrintoutValue>();
                QuoteData = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExtraDataForQuote;
                for (int i = 0; i < pOut.PrintOutValues.Count; i++)
                {
                    if (pOut.PrintOutValues[i].Group.Visible)
                    {
                        // Ordinary values are always kept. A Dimensions value is kept only when
                        // DimensionalData has a child named by the value's Text, so the dimension
                        // rows built later can read that element without a check.
                        if (pOut.PrintOutValues[i].Group.Name != "Dimensions")
                        {
                            if (IsBilingual(pOut.Language))
                            {
                                PrntOutValue.Add(new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index,
                                      GetCombinedString(pOut.PrintOutValues[i].Text, FormTranslator.PrintoutTranslate(pOut.PrintOutValues[i].Name, SettingsTools.SecondaryPrintoutLanguage, "")),
                                      pOut.PrintOutValues[i].ValueName, pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment,
                                      pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues));
                            }
                            else
                            {
                                PrntOutValue.Add(new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index, pOut.PrintOutValues[i].Text, pOut.PrintOutValues[i].ValueName,
                                                    pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment,
                                                    pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues));
                            }
                        }
                        else
                        {
                            XmlNode dimensions = calRes.SelectSingleNode(string.Format("DimensionalData/{0}", pOut.PrintOutValues[i].Text));
                            if (dimensions != null)
                            {
                                PrntOutValue.Add(new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index, pOut.PrintOutValues[i].Text, pOut.PrintOutValues[i].ValueName,
                                                    pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment,
                                                    pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues));
                            }
                        }
                    }
                }
                //Print Out Values
                PrntOutValue.Sort(delegate(TblPrintoutValue T1, TblPrintoutValue T2)
                {
                    // Orders by group index, then row index, then name; e.g. (group 2, index 1)
                    // comes before (group 2, index 3), which comes before (group 3, index 0).
                    // Values with the same group and index end up next to each other, which the
                    // row builder needs in order to merge them into one row.
                    int iAns = -1;
                    if (T2.valueGroup.Index < T1.valueGroup.Index)
                    {
                        iAns = 1;
                    }
                    else if (T2.valueGroup.Index == T1.valueGroup.Index)
                    {
                        if (T1.iIndex == T2.iIndex)
                        {
                            iAns = T1.sName.CompareTo(T2.sName);
                        }
                        else
                        {
                            iAns = T1.iIndex.CompareTo(T2.iIndex);
                        }
                    }
                    return iAns;
                });
                // Images are taken without any visibility check, and each one counts toward the
                // table row total.
                CBEImageInfo = new List<CBEImage>();
                for (int i = 0; i < pOut.PrintOutImages.Count; i++)
                {
                    CBEImageInfo.Add(new CBEImage(pOut.PrintOutImages[i].Name, pOut.PrintOutImages[i].Index, pOut.PrintOutImages[i].ImageName,
                                                    pOut.PrintOutImages[i].SourceClass, pOut.PrintOutImages[i].Alignment, pOut.PrintOutImages[i].Position, pOut.PrintOutImages[i].Group));
                }
                // The image order is set by CBEImage's own comparison.
                CBEImageInfo.Sort();

                //General Information
                GenInfo = new GeneralInformation();
                //Notes
                StringBuilder sbNote = new StringBuilder();
                // Note and WarningText are joined with a CRLF only when both are non-empty; either
                // one alone is used as it is.
                sbNote.Append(calRes.GetAttribute("Note"));

                if (calRes.GetAttribute("WarningText").Length > 0)
                {
                    if (sbNote.Length > 0)
                        sbNote.Append("\r\n");
                    sbNote.Append(calRes.GetAttribute("WarningText"));
                }
                GenInfo.sNote = sbNote.ToString();
                //Disclaimer
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language)
                    && Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Disclaimer"))
                {
                    //Check Condition for bilingual for disclaimer
                    if (IsBilingual(pOut.Language) &&
                        Database.GetDatabase().PrintoutTranslations.ContainsKey(SettingsTools.SecondaryPrintoutLanguage) &&
                        Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage].ContainsKey("Disclaimer"))
                        GenInfo.sDisclaimer = GetCombinedString(Database.GetDatabase().PrintoutTranslations[pOut.Language]["Disclaimer"], GenInfo.sDisclaimer = Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage]["Disclaimer"]);
                    else
                        GenInfo.sDisclaimer = Database.GetDatabase().PrintoutTranslations[pOut.Language]["Disclaimer"];

                }
                else
                    GenInfo.sDisclaimer = Properties.Settings.Default.PrintoutDisclaimerNote;

                //Pressure Drop
                GenInfo.sNote2 = "PressureDrop";

                //District Energy disclaimer
                string sDEDisclaimer = string.Empty;
                // The District Energy text is appended to whichever disclaimer was chosen above.
                // This happens only when the selected product's display name matches "District
                // Energy Application" exactly.
                if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.DisplayName.Equals("District Energy Application"))
                {
                    sDEDisclaimer = Utils.GetDisclaimerInfoForDE();
                    GenInfo.sDisclaimer += sDEDisclaimer;
                }

                //No of rows
                int iRows = 1;
                // Counts changes of row index along the sorted list; indexes 1,1,2,3,3 give 3
                // rows. PrntOutValue[0] is read without a check, so an empty value list ends in
                // the catch block.
                int iPrevIndex = PrntOutValue[0].iIndex;
                int iCurIndex;
                for (int i = 1; i < PrntOutValue.Count; i++)
                {
                    iCurIndex = PrntOutValue[i].iIndex;
                    if (iPrevIndex != iCurIndex)
                    {
                        iRows++;
                        iPrevIndex = iCurIndex;
                    }
                }
                // Adds the data rows, one heading per group, one more row for each group after the
                // first, and one row per image. For example, 3 data rows, 2 groups and 1 image
                // give 3 + 2 + 1 + 1 = 7.
                GenInfo.TblRowCount = iRows + ValGroup.Count + (ValGroup.Count - 1) + CBEImageInfo.Count;
                // Two columns are added to the value columns of the definition; with 2 value
                // columns the table has 4.
                GenInfo.TblColumnCount = 2 + pOut.Columns.Count;
                //No of columns
                GenInfo.TblSide = new string[pOut.Columns.Count];
                // One heading per value column; every group heading row copies these into its
                // cells.
                for (int i = 0; i < pOut.Columns.Count; i++)
                {
                    string sTransKey = string.Empty;
                    // A column text containing "1a/1b" uses a fixed translation key with "Side 1"
                    // as fallback and is never paired with the secondary language.
                    if (pOut.Columns[i].Text.Contains("1a/1b"))
                    {
                        sTransKey = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                        GenInfo.TblSide[i] = FormTranslator.Translate(sTransKey, pOut.Language, "Side 1");

                    }
                    else
                    {
                        // These lookups index the translation tables directly by column Name. A
                        // missing language or key throws KeyNotFoundException, which ends in the
                        // catch block.
                        if (IsBilingual(pOut.Language))
                        {
                            GenInfo.TblSide[i] = GetCombinedString(Database.GetDatabase().PrintoutTranslations[pOut.Language][pOut.Columns[i].Name],
                                                                    Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage][pOut.Columns[i].Name]);
                        }
                        else
                        {
                            GenInfo.TblSide[i] = Database.GetDatabase().PrintoutTranslations[pOut.Language][pOut.Columns[i].Name];
                        }
                    }
                }

                // Gives 'Date' 
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language)
                    && Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Date"))
                    GenInfo.sDate = Database.GetDatabase().PrintoutTranslations[pOut.Language]["Date"];
                else
                    GenInfo.sDate = "Date";

                // Gives 'Page' 
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language)
                    && Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Page"))
                    GenInfo.sPage = Database.GetDatabase().PrintoutTranslations[pOut.Language]["Page"];
                else
                    GenInfo.sPage = "Page";


                /*GENERAL - TABLE DATA*/
                TblData = new TableData[iRows + ValGroup.Count];
                // The array holds one row per data row plus one heading per group, fewer than
                // TblRowCount, which is why the loop below checks both limits.
                for (int i = 0; i < (iRows + ValGroup.Count); i++)
                {
                    TblData[i] = new TableData();
                }
                // State carried from value to value: whether the current group already has its
                // heading row, and the group index of the last value row written.
                bool bValGroupHeading = false;
                int iTempValGroupIndex = 0;
                // Because this starts at 0 with no heading written, the first value always
                // produces a heading row.
                int iCurrentValGroupIndex = 0;
                // Runs only once: the row index i is advanced by hand inside the value loop, and
                // the break at the end leaves after the first pass.
                for (int i = 0; i < GenInfo.TblRowCount; i++)
                {
                    for (int j = 0; j < PrntOutValue.Count; j++)
                    {
                        string sValueType = "";
                        // The value is looked up by name in CalculatedData, then DimensionalData,
                        // then MiscData, and the first section that holds it wins. A value found
                        // in none of them produces no row.
                        if (calRes["CalculatedData"][PrntOutValue[j].sValueName] != null)
                        {
                            sValueType = "CalculatedData";
                        }
                        else if (calRes["DimensionalData"][PrntOutValue[j].sValueName] != null)
                        {
                            sValueType = "DimensionalData";
                        }
                        else if (calRes["MiscData"][PrntOutValue[j].sValueName] != null)
                        {
                            sValueType = "MiscData";
                        }

                        if (!String.IsNullOrEmpty(sValueType))
                        {
                            //Get the value of the selected printout value
                            if (PrntOutValue[j].sValueName == "Channels11" && !String.IsNullOrEmpty(calRes["General"]["HeatExchanger"].GetAttribute("ChannelName1")))
                            {
                                // A "Two Stacks" result shows both stacks; e.g. Channels11 "10",
                                // Channels12 "12" and names "H" and "L" give "10H+12L". Channels12
                                // must then exist in the same section.
                                if (!calRes.GetAttribute("DisplayName").Equals("Two Stacks"))
                                {
                                    sFirstValue = string.Format("{0}{1}", calRes[sValueType][PrntOutValue[j].sValueName].InnerText, Heading.sChannelName1);
                                }
                                else
                                    sFirstValue = string.Format("{0}{1}+{2}{3}", calRes[sValueType][PrntOutValue[j].sValueName].InnerText, Heading.sChannelName1, calRes[sValueType]["Channels12"].InnerText, Heading.sChannelName2);
                            }
                            else
                            {
                                sFirstValue = calRes[sValueType][PrntOutValue[j].sValueName].InnerText;
                            }
                            
                            // The optional second value name is read from the same section as the
                            // main value, and its text becomes an argument of the format string.
                            sFirstChannelName = Convert.ToString(!string.IsNullOrEmpty(PrntOutValue[j].sValueName2) ? calRes[sValueType][PrntOutValue[j].sValueName2].InnerText : string.Empty);
                            // Looks one value ahead, so that a following value sharing this row
                            // can be written into it during this same step.
                            if (j + 1 < PrntOutValue.Count)
                            {
                                if (PrntOutValue[j + 1].sValueName == "Channels21" && !String.IsNullOrEmpty(calRes["General"]["HeatExchanger"].GetAttribute("ChannelName1")))
                                {
                                    if (!calRes.GetAttribute("DisplayName").Equals("Two Stacks"))
                                    {
                                        sSecondValue = string.Format("{0}{1}", calRes[sValueType]["Channels21"].InnerText, Heading.sChannelName2);
                                    }
                                    else
                                        sSecondValue = string.Format("{0}{1}+{2}{3}", calRes[sValueType][PrntOutValue[j + 1].sValueName].InnerText, Heading.sChannelName1, calRes[sValueType]["Channels22"].InnerText, Heading.sChannelName2);
                                }
                                else
                                {
                                    // The next value is read from the current value's section; if
                                    // it is not there, the second value is empty.
                                    sSecondValue = calRes[sValueType][PrntOutValue[j + 1].sValueName] != null ? calRes[sValueType][PrntOutValue[j + 1].sValueName].InnerText : string.Empty;
                                }
                               
                                sSecondChannelName = Convert.ToString(!string.IsNullOrEmpty(PrntOutValue[j + 1].sValueName2) ? calRes[sValueType][PrntOutValue[j + 1].sValueName2].InnerText : string.Empty);
                            }

                            iTempValGroupIndex = PrntOutValue[j].valueGroup.Index;

                            // A group index different from that of the last row written means a
                            // new group has begun and needs its own heading row.
                            if (iCurrentValGroupIndex != iTempValGroupIndex)
                            {
                                bValGroupHeading = false;
                            }
                            // The heading row carries the group's text and the column headings
                            // from TblSide. i then moves on, so the value itself lands in the
                            // following row.
                            if (!bValGroupHeading)
                            {
                                if (IsBilingual(pOut.Language))
                                {
                                    TblData[i].sHeadCol = GetCombinedString(PrntOutValue[j].valueGroup.Text, FormTranslator.PrintoutTranslate(PrntOutValue[j].valueGroup.Name, SettingsTools.SecondaryPrintoutLanguage, ""));
                                }
                                else
                                {
                                    TblData[i].sHeadCol = PrntOutValue[j].valueGroup.Text;
                                }
                                TblData[i].bGrpHeading = true;
                                TblData[i].ValGroup = PrntOutValue[j].valueGroup.Name;
                                TblData[i].sCalColVal = new string[pOut.Columns.Count];
                                TblData[i].iIndex = 0;
                                for (int k = 0; k < pOut.Columns.Count; k++)
                                {
                                    TblData[i].sCalColVal[k] = GenInfo.TblSide[k];
                                }
                                bValGroupHeading = true;
                                i++;
                            }
                            // Groups other than Dimensions are written as value rows with one cell
                            // per value column; Dimensions values take the branch below.
                            if (PrntOutValue[j].valueGroup.Name != "Dimensions")  //Tag the "Column" Printout
                            {
                                TblData[i].iIndex = PrntOutValue[j].iIndex;
                                TblData[i].iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                                TblData[i].ValGroup = PrntOutValue[j].valueGroup.Name;
                                TblData[i].sHeadCol = PrntOutValue[j].sText;
                                TblData[i].bGrpHeading = false;
                                TblData[i].sAlignment = PrntOutValue[j].hAlignment.ToString().ToLowerInvariant();
                                TblData[i].bBold = PrntOutValue[j].bBold;
                                TblData[i].bMergeValues = PrntOutValue[j].bMergeValues;
                                int iVal = 0;
                                // Units has one slot per value column. The first value's unit goes
                                // in slot 0 and a merged second value's in slot 1, so merging
                                // needs at least two columns. A missing Unit attribute gives an
                                // empty string.
                                TblData[i].sUnits = new string[pOut.Columns.Count];
                                if (TblData[i].sUnits != null)
                                    TblData[i].sUnits[iVal] = calRes[sValueType][PrntOutValue[j].sValueName].GetAttribute("Unit") != null ? calRes[sValueType][PrntOutValue[j].sValueName].GetAttribute("Unit") : string.Empty;

                                iCurrentValGroupIndex = PrntOutValue[j].valueGroup.Index;
                                TblData[i].sCalColVal = new string[pOut.Columns.Count];
                                // Column indexes map to cells as iCol / 10 - 2 with integer
                                // division; e.g. 20 gives cell 0, 30 and 35 give cell 1. An index
                                // below 20 or past the column count throws and ends in the catch
                                // block.
                                int iCol = PrntOutValue[j].column.Index;

                                // With a format string, {0} is the value. For Channels11 and
                                // Channels21, {1} and {3} are the two channel names and {2} is the
                                // second value name's text; for other values {1} is that text or
                                // empty.
                                if (PrntOutValue[j].sFormat != string.Empty && PrntOutValue[j].sFormat != null)
                                {
                                    string sTemp = string.Empty;
                                    if (PrntOutValue[j].sValueName.Equals("Channels11"))
                                    {
                                        sTemp = string.Format(PrntOutValue[j].sFormat, sFirstValue, Heading.sChannelName1, sFirstChannelName, Heading.sChannelName2);
                                    }
                                    else if (PrntOutValue[j].sValueName.Equals("Channels21"))
                                    {
                                        sTemp = string.Format(PrntOutValue[j].sFormat, sFirstValue, Heading.sChannelName1, sFirstChannelName, Heading.sChannelName2);
                                    }
                                    else
                                        sTemp = string.Format(PrntOutValue[j].sFormat, sFirstValue, (PrntOutValue[j].sValueName2 != string.Empty && PrntOutValue[j].sValueName2 != null) ? sFirstChannelName : string.Empty);
                                    // Only the cell for this value's column is set; the row's
                                    // other cells stay null unless a merged value fills one.
                                    TblData[i].sCalColVal[(iCol / 10) - 2] = sTemp;
                                }
                                else
                                {
                                    TblData[i].sCalColVal[(iCol / 10) - 2] = sFirstValue;
                                }

                                int iNextValIndex = j + 1;
                                // A following value with the same row index and group goes into
                                // this row at its own column. j is then advanced so that value is
                                // not written again, which means a row holds at most two values.
                                if (iNextValIndex < PrntOutValue.Count && //printout values not set as not to merge
                                    PrntOutValue[iNextValIndex].iIndex == PrntOutValue[j].iIndex &&
                                    PrntOutValue[iNextValIndex].valueGroup.Index == PrntOutValue[j].valueGroup.Index)
                                {
                                    iCol = PrntOutValue[iNextValIndex].column.Index;
                                    TblData[i].bMergeValues = PrntOutValue[iNextValIndex].bMergeValues;
                                    TblData[i].ValGroup = PrntOutValue[iNextValIndex].valueGroup.Name;
                                    if (TblData[i].sUnits != null)
                                        TblData[i].sUnits[iVal + 1] = calRes[sValueType][PrntOutValue[iNextValIndex].sValueName].GetAttribute("Unit") != null ? calRes[sValueType][PrntOutValue[iNextValIndex].sValueName].GetAttribute("Unit") : string.Empty;

                                    if (PrntOutValue[iNextValIndex].sFormat != string.Empty && PrntOutValue[iNextValIndex].sFormat != null)
                                    {
                                        string sTemp = string.Empty;
                                        if (PrntOutValue[iNextValIndex].sValueName.Equals("Channels11"))
                                        {
                                            sTemp = string.Format(PrntOutValue[iNextValIndex].sFormat, sSecondValue, Heading.sChannelName1, sSecondChannelName, Heading.sChannelName2);
                                        }
                                        else if (PrntOutValue[iNextValIndex].sValueName.Equals("Channels21"))
                                        {
                                            sTemp = string.Format(PrntOutValue[iNextValIndex].sFormat, sSecondValue, Heading.sChannelName1, sSecondChannelName, Heading.sChannelName2);
                                        }
                                        else
                                            sTemp = string.Format(PrntOutValue[iNextValIndex].sFormat, sSecondValue, (PrntOutValue[iNextValIndex].sValueName2 != string.Empty && PrntOutValue[iNextValIndex].sValueName2 != null) ? sSecondChannelName : string.Empty);
                                        TblData[i].sCalColVal[(iCol / 10) - 2] = sTemp;
                                    }
                                    else
                                    {
                                        TblData[i].sCalColVal[(iCol / 10) - 2] = sSecondValue;
                                    }
                                    //use this value in the next iteration and also increment the printout value index
                                    //thus avoiding overhead
                                    if (j < PrntOutValue.Count - 1)
                                    {
                                        j++;
                                    }
                                }
                                Console.WriteLine();
                                i++;
                                // Hitting the row limit ends the value loop, and any values left
                                // over are not written.
                                if (i >= GenInfo.TblRowCount)
                                    break;


                                //Check added not to exceed the array size
                                if (i >= TblData.Length)
                                    break;

                            }
                            else //Tag the "Dimensions" Printout here
                            {
                                // Dimension rows copy the same row details as value rows. Their
                                // cells hold a label, a unit and a value instead of one entry per
                                // value column.
                                TblData[i].iIndex = PrntOutValue[j].iIndex;
                                TblData[i].iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                                TblData[i].ValGroup = PrntOutValue[j].valueGroup.Name;
                                TblData[i].sHeadCol = PrntOutValue[j].sText;
                                TblData[i].bGrpHeading = false;
                                TblData[i].sAlignment = PrntOutValue[j].hAlignment.ToString().ToLowerInvariant();
                                TblData[i].bBold = PrntOutValue[j].bBold;
                                TblData[i].bMergeValues = PrntOutValue[j].bMergeValues;
                                //Heat Exchanger Drawing
                                string hxImageName = calRes["General"]["HeatExchanger"].GetAttribute("Sketch");
                                // The sketch named by the HeatExchanger Sketch attribute is
                                // fetched from the resources; a name not found there yields a null
                                // image.
                                TblData[i].CBEImage = (Image)SELDALIX.SSP.Properties.Resources.ResourceManager.GetObject(hxImageName);
                                TblData[i].sUnits = new string[1] { calRes[sValueType][PrntOutValue[j].sValueName].GetAttribute("Unit") != null ? calRes[sValueType][PrntOutValue[j].sValueName].GetAttribute("Unit") : string.Empty };
                                iCurrentValGroupIndex = PrntOutValue[j].valueGroup.Index;

                                // The element named by the value's Text was found when the value
                                // list was built. The row's three cells are its Text and Unit
                                // attributes and its inner text.
                                XmlNode dimensions = calRes.SelectSingleNode(string.Format("DimensionalData/{0}", PrntOutValue[j].sText));
                                TblData[i].sCalColVal = new string[3] { dimensions.Attributes["Text"].Value, dimensions.Attributes["Unit"].Value, dimensions.InnerText };

                                // Dimension rows are never merged; each value takes a row of its
                                // own.
                                i++;

                                //Check added not to exceed the array size
                                if (i >= GenInfo.TblRowCount || i >= TblData.Length)
                                    break;

                            }
                        }
                    }
                    break;
                }               
            }
            catch (Exception ex)
            {
                // Only the exception message is shown, and the caller gets no other signal; the
                // constructors go on to read GenInfo.
                MessageBox.Show("Error :SetPrintoutContents \n" + ex.Message);
            }
        }


        /// <summary>
        /// True only when bilingual support is enabled in the settings and the given language is
        /// not the configured secondary printout language. When the printout already uses the
        /// secondary language, output stays single-language.
        /// </summary>
        public bool IsBilingual(string strPrintOutLang)
        {
            if (strPrintOutLang.Equals(Properties.Settings.Default.SecondaryPrintoutLanguage) || !Properties.Settings.Default.BilingualPrintoutSupport)
                return false;
            else
                return true;
        }
    }

}
