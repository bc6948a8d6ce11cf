/*
 * Builds the per-product pages of a two-stage quotation printout from a calculation result XML,
 * with one ReportWML per Product element collected in m_ReportWMLList. A quote-wide heading, fluid
 * list and date and page labels are first written onto this instance. Each product then picks the
 * two-stage or radiator layout by its alias. Its heading, fluid sides, value groups, values,
 * images and notes are copied into a new ReportWML. The sorted values are laid out into table
 * rows: each group gets a heading row, and two values that share a row index share one row. A
 * failure while building one product shows a message box and leaves that product out, while the
 * other products are still built.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        /// <summary>
        /// Fills this instance's Heading, FlSide and GenInfo for the quote as a whole, then
        /// rebuilds m_ReportWMLList with one entry per Product child of Res that builds without an
        /// exception. printOut.Language is overwritten with the default printout language before it
        /// is used. printOut.PrintoutList must hold the layouts named for two-stage and radiator
        /// products, or those products are skipped through the catch.
        /// </summary>
        private void SetPrintoutContents2S(XmlElement Res, PrintOut printOut, QuoteExtraData ExtraData, SELDALIX.SSP.Dialogs.QuoteContent content)
        {
            // Each call starts a new list, so pages from an earlier call are not carried over into
            // this one.
            this.m_ReportWMLList = new List<ReportWML>();
            ReportWML rpWML;
            PrintOut p;
            XmlNodeList SelectNodes = Res.SelectNodes("Product");
            // Forces the default language onto the caller's printout object; every IsBilingual
            // check on printOut.Language below tests this value.
            printOut.Language = SettingsTools.DefaultPrintoutLanguage;
            this.Heading = new PrintoutHeading();

            this.Heading.sHEDisplayName = UserControls.Calculation_Basket.SystemData.DisplayName;
            // When the language is bilingual, the label pairs the primary text with the
            // secondary-language translation of HeatExchanger through GetCombinedString; the same
            // pattern is used for most texts below.
            if (IsBilingual(printOut.Language))
            {
                this.Heading.sHeatExchangerLabel = this.GetCombinedString(printOut.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", SettingsTools.SecondaryPrintoutLanguage, ""));
            }
            else
            {
                // With a single language, the layout's own label is used unchanged.
                this.Heading.sHeatExchangerLabel = printOut.HeatExchangerLabel;
            }
                

            // The quote-wide description is fixed English text and is not translated.
            this.Heading.sDescription = "Two Stage Application - QUOTATION";

            // Collects Fluid nodes across all products in document order, keyed by their running
            // position, for the quote-wide fluid list.
            List<KeyValuePair<int, XmlNode>> FluidNodes = new List<KeyValuePair<int, XmlNode>>();
            int nFlIndex = 0;
            int FLCount = 0; 
            for (int i = 0; i < SelectNodes.Count; i++)
            {
                XmlNodeList Fluids = SelectNodes[i].SelectNodes("General/Fluids/Fluid");
                foreach (XmlNode child in Fluids)
                {
                    // FLCount runs across all products, not per product, so only the third fluid
                    // met overall is left out. For example, two products with two fluids each keep
                    // fluids 0, 1 and 3, giving three entries.
                    if (FLCount != 2)
                    {
                        FluidNodes.Add(new KeyValuePair<int, XmlNode>(nFlIndex, child));
                    }
                    FLCount++;
                    nFlIndex++;
                }
            }
            // One FluidSide per kept fluid; when no product has fluids the array is empty and the
            // loops below do nothing.
            this.FlSide = new FluidSide[FluidNodes.Count];

            int l3;
            for (int L = 0; L < FluidNodes.Count; L++)
            {
                FlSide[L] = new FluidSide();
            }
            XmlElement ModelElem;
            string Model;
            PrintoutHeading pmodel;
            string sDescription;
            // IA is advanced at the end of the body instead of in the loop header, so each kept
            // fluid is visited exactly once.
            for (int IA = 0; IA < FluidNodes.Count; )
            {
                int Index2 = IA;
                XmlNode Nd = FluidNodes[IA].Value;
                // sName keeps the raw fluid text, while sText and sFluid hold the localized label
                // and display name.
                FlSide[Index2].sName = Nd.InnerText ?? string.Empty;
                if (IsBilingual(printOut.Language))
                {
                    FlSide[Index2].sText = this.GetCombinedString(this.GetPrintoutText(printOut.Language, Nd.InnerText) ?? string.Empty, GetPrintoutText(SettingsTools.SecondaryPrintoutLanguage, Nd.InnerText) ?? string.Empty);
                    // The display name is looked up twice from the same FluidID and HelpName
                    // attributes, once per language. FluidID must parse as a long, and both
                    // attributes must exist, or this line throws.
                    FlSide[Index2].sFluid = this.GetCombinedString(this.GetPrintoutFluidName(printOut.Language, Nd.InnerText, Convert.ToInt64(Nd.Attributes["FluidID"].Value), Nd.Attributes["HelpName"].Value, FluidNodes.Count) ?? string.Empty, GetPrintoutFluidName(SettingsTools.SecondaryPrintoutLanguage, Nd.InnerText, Convert.ToInt64(Nd.Attributes["FluidID"].Value), Nd.Attributes["HelpName"].Value, FluidNodes.Count) ?? string.Empty);
                }
                else
                {
                    FlSide[Index2].sText = this.GetPrintoutText(printOut.Language, Nd.InnerText) ?? string.Empty;
                    FlSide[Index2].sFluid = GetPrintoutFluidName(printOut.Language, Nd.InnerText, Convert.ToInt64(Nd.Attributes["FluidID"].Value), Nd.Attributes["HelpName"].Value, FluidNodes.Count) ?? string.Empty;
                }
                // The Category text must name a FluidCategory member, or Enum.Parse throws. Only
                // Glycol, Refrigerant and Steam get a suffix; other categories keep the bare name.
                switch ((global::SSP.Fluids.FluidCategory)Enum.Parse(typeof(global::SSP.Fluids.FluidCategory), Nd.Attributes["Category"].Value))
                {
                    case global::SSP.Fluids.FluidCategory.Glycol:
                        // The concentration is passed as the attribute string, so it appears as
                        // stored; for example, "30" gives " (30 %)".
                        FlSide[Index2].sFluid += string.Format(" ({0:F1} %)", Nd.Attributes["Concentration"].Value);
                        break;
                    case global::SSP.Fluids.FluidCategory.Refrigerant:
                        // A refrigerant gets a suffix only when it is entered by phases: a gas
                        // shows its pressure, and a liquid shows the word Liquid.
                        if ((FluidInputTypes)Enum.Parse(typeof(FluidInputTypes), Nd.Attributes["InputType"].Value) == FluidInputTypes.Phases)
                        {
                            if (Convert.ToBoolean(Nd.Attributes["IsGas"].Value))
                            {
                                // The stored pressure is divided by 100000 to show bar; for
                                // example, 250000 becomes " (2.5 bar)".
                                FlSide[Index2].sFluid += string.Format(" ({0:F1} bar)", Convert.ToDouble(Nd.Attributes["Pressure"].Value) / 100000d);
                            }
                            else
                            {
                                FlSide[Index2].sFluid += " (Liquid)";
                            }
                        }
                        break;
                    case global::SSP.Fluids.FluidCategory.Steam:
                        // Steam always shows its pressure in bar, by the same division as for
                        // refrigerant gas.
                        FlSide[Index2].sFluid += string.Format(" ({0:F1} bar)", Convert.ToDouble(Nd.Attributes["Pressure"].Value) / 100000d);
                        break;
                }
                IA++;
            }

            // The quote-wide GenInfo only carries the Date and Page labels; notes, disclaimers and
            // table sizes are set per product further down.
            this.GenInfo = new GeneralInformation();
             
            //  to append Date to General Information
            if((Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut.Language) && Database.GetDatabase().PrintoutTranslations[printOut.Language].ContainsKey("Date")))
            {
                // The localized label is used only when both the language and the key exist in the
                // printout dictionaries.
                this.GenInfo.sDate = Database.GetDatabase().PrintoutTranslations[printOut.Language]["Date"];
            }
            else
            {
                // Falls back to the English word when no translation is found.
                this.GenInfo.sDate = "Date";
            }

            // to append PageNumber to General Information
            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(printOut.Language) && Database.GetDatabase().PrintoutTranslations[printOut.Language].ContainsKey("Page")))
            {
                this.GenInfo.sPage = Database.GetDatabase().PrintoutTranslations[printOut.Language]["Page"];
            }
            else
            {
                this.GenInfo.sPage = "Page";
            }

            int sNotes_index = 0;
            {
                // Set per product from its alias, and used below to choose the component type and
                // the plate text.
                bool IsTwoStageSelected = false;
                foreach (XmlNode NodeProduct in SelectNodes)
                {
                    ModelElem = (XmlElement)NodeProduct;
                    // The alias must exist under General/HeatExchanger. This line is outside the
                    // try, so a product without it throws out of the whole method.
                    Model = ModelElem.SelectSingleNode("General/HeatExchanger").Attributes["Alias"].Value.ToString();
                    // An alias containing "/2S" marks a two-stage unit and selects the TwoStage
                    // layout; any other alias uses the Radiator layout.
                    if (Model.Contains("/2S"))
                    {
                        // p is null when no printout named "SELDALIX.SSP.TwoStage" exists in the
                        // list; the first use of p inside the try then throws and the product is
                        // skipped.
                        p = printOut.PrintoutList.Find(delegate(PrintOut poutObj) { return poutObj.Name == "SELDALIX.SSP.TwoStage"; });
                        IsTwoStageSelected = true;
                    }
                    else
                    {
                        // Radiator products use the layout named SELDALIX.SSP.Radiator, found by
                        // the same name search.
                        p = printOut.PrintoutList.Find(delegate(PrintOut poutObj) { return poutObj.Name == "SELDALIX.SSP.Radiator"; });
                        IsTwoStageSelected = false;
                    }

                    // A new page object per product. It is added to m_ReportWMLList only after its
                    // table is built, so a failure leaves no half-filled page in the list.
                    rpWML = new ReportWML();
                    #region GeneralInformation
                    try
                    {
                        # region  headerinfo
                        {
                            pmodel = new PrintoutHeading();
                            // Sets the language on the shared layout object each time, so checks
                            // on p.Language below use the default printout language.
                            p.Language = SettingsTools.DefaultPrintoutLanguage;

                            // Only the text before the first '-' of the calculation description is
                            // kept, followed by " - QUOTATION"; for example, "X-Y" becomes "X -
                            // QUOTATION".
                            sDescription = GetPrintDescription(ModelElem.GetAttribute("CalculationMethod"), ModelElem.GetAttribute("CalculationType"), p.Language);
                            string[] PrintDescription = sDescription.Split(new char[] { '-' });

                            if (IsBilingual(printOut.Language))
                            {
                                // The secondary half always uses the SinglePhase translation,
                                // whatever the primary description was.
                                pmodel.sDescription = this.GetCombinedString(PrintDescription[0], FormTranslator.PrintoutTranslate("SinglePhase", SettingsTools.SecondaryPrintoutLanguage, ""))+" - QUOTATION";
                            }
                            else
                            {
                                pmodel.sDescription = PrintDescription[0] + " - QUOTATION";
                            }
                            if (IsBilingual(printOut.Language))
                            {
                                pmodel.sHeatExchangerLabel = this.GetCombinedString(p.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", SettingsTools.SecondaryPrintoutLanguage, ""));
                            }
                            else
                            {
                                pmodel.sHeatExchangerLabel = p.HeatExchangerLabel;
                            }
                            // Alias and channel names come straight from this product's
                            // HeatExchanger attributes and are not translated.
                            pmodel.sHeatExchangerAlias = ModelElem["General"]["HeatExchanger"].GetAttribute("Alias");
                            pmodel.sChannelName1 = ModelElem["General"]["HeatExchanger"].GetAttribute("ChannelName1");
                            pmodel.sChannelName2 = ModelElem["General"]["HeatExchanger"].GetAttribute("ChannelName2");

                            string Plates = string.Empty;
                            if (IsTwoStageSelected)
                            {
                                pmodel.sComponentType = "Two Stage Unit";
                                 
                                // For two-stage units the after-stage count comes first, then the
                                // pre-stage count; for example, 20 and 30 give "20x30".
                                Plates = string.Format("{0}x{1}", ModelElem["CalculatedData"]["Plates_AfterStage"].InnerText, ModelElem["CalculatedData"]["Plates_PreStage"].InnerText);
                            }
                            else
                            {
                                pmodel.sComponentType = "Radiator";
                                // Radiators show their single plate count unchanged.
                                Plates = ModelElem["CalculatedData"]["Plates"].InnerText;
                            }
                            pmodel.sPlates =   Plates;
                            // The sub type comes from the shared basket product data, not from
                            // this product's XML.
                            pmodel.sHeatExchangerXpcSubType = UserControls.Calculation_Basket.ProductData.SelSubType;                           
                            pmodel.sPasses = ModelElem["CalculatedData"]["Passes"].InnerText;
                            pmodel.fParallelUnits = Convert.ToDouble(ModelElem["CalculatedData"]["ParallelUnits"].InnerText);
                            string cbeString = ModelElem["CBE"]["Type"].InnerText;
                            if (cbeString !=null && cbeString.Length>0)
                            {
                                string[] cbeValues = cbeString.Split('*');
                                // The CBE type is a '*'-separated code whose seven parts fill
                                // class, type, size, material, sub type, execution and pressure in
                                // that order. With any other number of parts, these fields are
                                // left unset.
                                if (cbeValues.Length == 7)
                                {
                                    pmodel.HEXpcClass = cbeValues[0];
                                    pmodel.HEXpcType = cbeValues[1];
                                    pmodel.HEXpcSize = cbeValues[2];
                                    pmodel.HEXpcMaterial = cbeValues[3];
                                    pmodel.HEXpcSubType = cbeValues[4];
                                    pmodel.HEXpcExecution = cbeValues[5];
                                    pmodel.HEXpcPressure = cbeValues[6];
                                }

                            }
                            // The CBE element must also hold a Get_Description child, or this line
                            // throws into the catch.
                            pmodel.sCBEExtraDescription = ModelElem["CBE"]["Get_Description"].InnerText;
                            string calMethod = ModelElem.GetAttribute("CalculationMethod").ToString();
                            // Flow type is filled for every method except Cascade.
                            if (calMethod != "Cascade")
                            {
                                pmodel.sFlowType = ModelElem["CalculatedData"]["FlowType"].InnerText;
                            }
                            rpWML.Heading = pmodel;
                             
                            // The array is sized by the NumberOfFluids attribute, so there must
                            // not be more Fluid elements than it states; any extra slots stay as
                            // empty FluidSide objects.
                            FluidSide[] prdFlSide = new FluidSide[(Int16)Convert.ToInt16(ModelElem["General"]["Fluids"].GetAttribute("NumberOfFluids"))];
                            for (l3 = 0; l3 < Convert.ToInt16(ModelElem["General"]["Fluids"].GetAttribute("NumberOfFluids")); l3++)
                            {
                                prdFlSide[l3] = new FluidSide();
                            }
                            XmlNodeList Flds = ModelElem["General"]["Fluids"].GetElementsByTagName("Fluid");
                            for (int Num = 0; Num < Flds.Count; Num++)
                            {
                                prdFlSide[Num].sName = Flds[Num].InnerText ?? string.Empty;
                                // Uses the same localizing and suffix rules as the quote-wide
                                // list, but here the secondary text is a translation of the
                                // fluid's name rather than a second GetPrintoutText lookup.
                                if (IsBilingual(p.Language))
                                {
                                    prdFlSide[Num].sText = this.GetCombinedString(this.GetPrintoutText(p.Language, Flds[Num].InnerText) ?? string.Empty, FormTranslator.PrintoutTranslate(prdFlSide[Num].sName, SettingsTools.SecondaryPrintoutLanguage, ""));
                                    prdFlSide[Num].sFluid = this.GetCombinedString(this.GetPrintoutFluidName(p.Language, Flds[Num].InnerText, Convert.ToInt64(Flds[Num].Attributes["FluidID"].Value), Flds[Num].Attributes["HelpName"].Value, Flds.Count) ?? string.Empty, GetPrintoutFluidName(SettingsTools.SecondaryPrintoutLanguage, Flds[Num].InnerText, Convert.ToInt64(Flds[Num].Attributes["FluidID"].Value), Flds[Num].Attributes["HelpName"].Value, Flds.Count) ?? string.Empty);
                                }
                                else
                                {
                                    // With a single language, only the primary label and display
                                    // name are built.
                                    prdFlSide[Num].sText = this.GetPrintoutText(p.Language, Flds[Num].InnerText) ?? string.Empty;
                                    prdFlSide[Num].sFluid = GetPrintoutFluidName(p.Language, Flds[Num].InnerText, Convert.ToInt64(Flds[Num].Attributes["FluidID"].Value), Flds[Num].Attributes["HelpName"].Value, Flds.Count) ?? string.Empty;
                                }
                                switch ((global::SSP.Fluids.FluidCategory)Enum.Parse(typeof(global::SSP.Fluids.FluidCategory), Flds[Num].Attributes["Category"].Value))
                                {
                                    case global::SSP.Fluids.FluidCategory.Glycol:
                                        prdFlSide[Num].sFluid += string.Format(" ({0:F1} %)", Flds[Num].Attributes["Concentration"].Value);
                                        break;
                                    case global::SSP.Fluids.FluidCategory.Refrigerant:
                                        if ((FluidInputTypes)Enum.Parse(typeof(FluidInputTypes), Flds[Num].Attributes["InputType"].Value) == FluidInputTypes.Phases)
                                        {
                                            if (Convert.ToBoolean(Flds[Num].Attributes["IsGas"].Value))
                                            {
                                                // The pressure is shown in bar by dividing by
                                                // 100000, as in the quote-wide list.
                                                prdFlSide[Num].sFluid += string.Format(" ({0:F1} bar)", Convert.ToDouble(Flds[Num].Attributes["Pressure"].Value) / 100000d);
                                            }
                                            else
                                            {
                                                prdFlSide[Num].sFluid += " (Liquid)";
                                            }

                                        }
                                        break;
                                    case global::SSP.Fluids.FluidCategory.Steam:
                                        // Steam always gets its pressure suffix, whatever its
                                        // input type.
                                        prdFlSide[Num].sFluid += string.Format(" ({0:F1} bar)", Convert.ToDouble(Flds[Num].Attributes["Pressure"].Value) / 100000d);
                                        break;

                                }
                            }
                            // The page keeps its own fluid sides, independent of the quote-wide
                            // FlSide list built earlier.
                            rpWML.FlSide = prdFlSide;

                            // In the short quote version, the fluid names are added to MiscData as
                            // Fluid1 and Fluid2, so value rows can look them up by those element
                            // names. The names are taken from this product's own fluid sides.
                            if (Properties.Settings.Default.QuoteShortVersion)
                            {
                                if (prdFlSide != null)
                                {
                                    if (prdFlSide[0] != null)
                                    {
                                        XmlNode FluidNode = ModelElem.OwnerDocument.CreateElement("Fluid1");
                                        FluidNode.InnerText = prdFlSide[0].sFluid;
                                        ModelElem["MiscData"].AppendChild(FluidNode);
                                    }
                                    // Fluid2 is added only when this product has a second fluid side.
                                    if (prdFlSide.Length > 1 && prdFlSide[1] != null)
                                    {
                                        XmlNode FluidNode = ModelElem.OwnerDocument.CreateElement("Fluid2");
                                        FluidNode.InnerText = prdFlSide[1].sFluid;
                                        ModelElem["MiscData"].AppendChild(FluidNode);
                                    }
                                }
                            }

                            // Only the visible value groups of the chosen layout go onto the page,
                            // ordered by TblValueGroup's own comparison.
                            List<TblValueGroup> valgrp = new List<TblValueGroup>();
                            for (int i = 0; i < p.ValueGroups.Count; i++)
                            {
                                if (p.ValueGroups[i].Visible)
                                {
                                    valgrp.Add(new TblValueGroup(p.ValueGroups[i].Name, p.ValueGroups[i].Index, p.ValueGroups[i].Text));
                                }
                            }
                            valgrp.Sort();
                            rpWML.ValGroup = valgrp;

                            List<TblPrintoutValue> prntOutVal = new List<TblPrintoutValue>();
                            for (int i = 0; i < p.PrintOutValues.Count; i++)
                            {
                                // Values whose group is null or hidden are dropped, so every kept
                                // value has a non-null valueGroup, which the sort and the table
                                // code rely on.
                                if (p.PrintOutValues[i].Group != null && p.PrintOutValues[i].Group.Visible)
                                {
                                    if (p.PrintOutValues[i].Group.Name != "Dimensions")
                                    {
                                        prntOutVal.Add(new TblPrintoutValue(p.PrintOutValues[i].Name, p.PrintOutValues[i].Index, p.PrintOutValues[i].Text, p.PrintOutValues[i].ValueName, p.PrintOutValues[i].Bold, p.PrintOutValues[i].Alignment, p.PrintOutValues[i].Column, p.PrintOutValues[i].Group, p.PrintOutValues[i].Format, p.PrintOutValues[i].ValueName2, p.PrintOutValues[i].MergeValues));
                                    }
                                    else
                                    {
                                        // A dimension value is kept only when this product's
                                        // DimensionalData has a child named by the value's Text,
                                        // so a product without that dimension shows no such row.
                                        XmlNode Dimelement = ModelElem.SelectSingleNode(string.Format("DimensionalData/{0}", p.PrintOutValues[i].Text));
                                        if (Dimelement != null)
                                        {
                                            prntOutVal.Add(new TblPrintoutValue(p.PrintOutValues[i].Name, p.PrintOutValues[i].Index, p.PrintOutValues[i].Text, p.PrintOutValues[i].ValueName, p.PrintOutValues[i].Bold, p.PrintOutValues[i].Alignment, p.PrintOutValues[i].Column, p.PrintOutValues[i].Group, p.PrintOutValues[i].Format, p.PrintOutValues[i].ValueName2, p.PrintOutValues[i].MergeValues));
                                        }
                                    }
                                }
                            }

                            // Orders values by group index, then row index, then name.
                            prntOutVal.Sort(delegate(TblPrintoutValue T1, TblPrintoutValue T2)
                            {
                                // For example, a value in group 1 sorts before one in group 2,
                                // whatever their row indexes. Inside one group, row 3 comes before
                                // row 5, and equal rows are ordered by name.
                                int res = 0;
                                if (T2.valueGroup.Index < T1.valueGroup.Index)
                                    res = 1;
                                else if (T2.valueGroup.Index == T1.valueGroup.Index)
                                {
                                    if (T1.iIndex != T2.iIndex)
                                        res = T1.iIndex.CompareTo(T2.iIndex);
                                    else
                                        res = T1.sName.CompareTo(T2.sName);
                                }
                                else
                                    res = -1;
                                return res;
                            });
                            // The page keeps this sorted list; the row count and the table layout
                            // below depend on this order.
                            rpWML.PrntOutValue = prntOutVal;
                            List<CBEImage> ViewImage = new List<CBEImage>();
                            // Every image of the layout is copied, with no visibility filter, and
                            // then sorted by CBEImage's own comparison.
                            for (int i = 0; i < p.PrintOutImages.Count; i++)
                            {
                                ViewImage.Add(new CBEImage(p.PrintOutImages[i].Name, p.PrintOutImages[i].Index, p.PrintOutImages[i].ImageName, p.PrintOutImages[i].SourceClass, p.PrintOutImages[i].Alignment, p.PrintOutImages[i].Position, p.PrintOutImages[i].Group));
                            }
                            ViewImage.Sort();
                            rpWML.CBEImageInfo = ViewImage;

                             
                            GeneralInformation prdGenInfo = new GeneralInformation();
                            StringBuilder str = new StringBuilder(1024);
                            // Note and WarningText are joined with a CRLF only when both are
                            // non-empty; a product with only a warning gets the warning alone.
                            str.Append(ModelElem.GetAttribute("Note"));
                            if (ModelElem.GetAttribute("WarningText").Length > 0)
                            {
                                if (str.Length > 0)
                                {
                                    str.Append("\r\n");
                                }
                                str.Append(ModelElem.GetAttribute("WarningText"));
                            }
                            prdGenInfo.sNote = str.ToString();

                            //Added Disclaimer Note             
                            if (Database.GetDatabase().PrintoutTranslations.ContainsKey(p.Language) && Database.GetDatabase().PrintoutTranslations[p.Language].ContainsKey("Disclaimer") )
                            {
                                // The secondary half is added only when the language is bilingual
                                // and the secondary dictionary also holds Disclaimer. Without a
                                // primary entry, the disclaimer comes from the application
                                // settings.
                                if (IsBilingual(p.Language) && Database.GetDatabase().PrintoutTranslations.ContainsKey(SettingsTools.SecondaryPrintoutLanguage) && Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage].ContainsKey("Disclaimer"))
                                {
                                    prdGenInfo.sDisclaimer = this.GetCombinedString(Database.GetDatabase().PrintoutTranslations[p.Language]["Disclaimer"], Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage]["Disclaimer"]);
                                }
                                else
                                {
                                    prdGenInfo.sDisclaimer = Database.GetDatabase().PrintoutTranslations[p.Language]["Disclaimer"];
                                }                                
                            }
                            else
                            {
                                prdGenInfo.sDisclaimer = Properties.Settings.Default.PrintoutDisclaimerNote;                                
                            }

                            // Note2 follows the same rule as the disclaimer, but falls back to a
                            // fixed English sentence instead of a setting.
                            if (Database.GetDatabase().PrintoutTranslations.ContainsKey(p.Language) && Database.GetDatabase().PrintoutTranslations[p.Language].ContainsKey("Note2"))
                            {
                                if (IsBilingual(p.Language) && Database.GetDatabase().PrintoutTranslations.ContainsKey(SettingsTools.SecondaryPrintoutLanguage) && Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage].ContainsKey("Note2"))
                                {
                                    prdGenInfo.sNote2 = this.GetCombinedString(Database.GetDatabase().PrintoutTranslations[p.Language]["Note2"], Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage]["Note2"]);
                                }
                                else
                                {
                                    prdGenInfo.sNote2 = Database.GetDatabase().PrintoutTranslations[p.Language]["Note2"];
                                }
                            }
                            else
                            {
                                prdGenInfo.sNote2 = "*Excluding pressure drop in connections.";
                            }
                            // Counts table rows as runs of equal iIndex in the sorted list, so
                            // that paired values share one row: 1,1,2,3,3 gives 3 rows. An empty
                            // list makes prntOutVal[0] throw, and the catch then reports the
                            // error.
                            int rowCount = 1;
                            int PIndex = prntOutVal[0].iIndex;
                            for (int i2 = 1; i2 < prntOutVal.Count; i2++)
                            {
                                int iIndex = prntOutVal[i2].iIndex;
                                if (PIndex != iIndex)
                                {
                                    rowCount++;
                                    PIndex = iIndex;
                                }
                            }
                            // For example, 10 value rows, 3 groups and 2 images give 10 + 3 + 2 +
                            // 2 = 17. This value bounds the layout loop, while prdTblData below
                            // holds only the value rows plus one heading per group.
                            prdGenInfo.TblRowCount = rowCount + valgrp.Count + (valgrp.Count - 1) + ViewImage.Count;
                            // Two fixed columns plus one column per layout column.
                            prdGenInfo.TblColumnCount = 2 + p.Columns.Count;

                            // One side title per layout column, reused as the cells of each group
                            // heading row.
                            prdGenInfo.TblSide = new string[p.Columns.Count];
                            for (int i2 = 0; i2 < p.Columns.Count; i2++)
                            {
                                //Added Condition for carbon edtion to display Primary Side instead of Secondary side due to Arrangement 1A/1B      
                                
                                    if (p.Columns[i2].Text.Contains("1a/1b"))
                                    {
                                        if (IsBilingual(p.Language))
                                        {
                                            // Columns whose text contains "1a/1b" use a fixed
                                            // translation key with "Side 1" as the fallback; the
                                            // match is case-sensitive.
                                            prdGenInfo.TblSide[i2] = this.GetCombinedString(FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side1a/1b", p.Language, "Side 1"), FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side1a/1b", SettingsTools.SecondaryPrintoutLanguage, "Side 1"));
                                        }
                                        else
                                        {
                                            prdGenInfo.TblSide[i2] = FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side1a/1b", p.Language, "Side 1");
                                        }                                        
                                    }

                                    else
                                    if (IsBilingual(p.Language))
                                    {
                                        // Other columns index the printout dictionaries by the
                                        // column's Name directly. Both languages and the key must
                                        // exist, or a KeyNotFoundException ends this page through
                                        // the catch. The slot ends up holding the combined text.
                                        prdGenInfo.TblSide[i2] = this.GetCombinedString(Database.GetDatabase().PrintoutTranslations[p.Language][p.Columns[i2].Name], prdGenInfo.TblSide[i2] = Database.GetDatabase().PrintoutTranslations[SettingsTools.SecondaryPrintoutLanguage][p.Columns[i2].Name]);
                                    }
                                    else
                                    {
                                    // With a single language, the column title is the primary
                                    // dictionary entry for the column's Name.
                                    prdGenInfo.TblSide[i2] = Database.GetDatabase().PrintoutTranslations[p.Language][p.Columns[i2].Name];
                                    }
                            }

                            //  to append Date to General Information                            
                            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(p.Language) && Database.GetDatabase().PrintoutTranslations[p.Language].ContainsKey("Date")))
                            {
                                prdGenInfo.sDate = Database.GetDatabase().PrintoutTranslations[p.Language]["Date"];
                            }
                            else
                            {
                                prdGenInfo.sDate = "Date";
                            }

                            // to append PageNumber to General Information
                            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(p.Language) && Database.GetDatabase().PrintoutTranslations[p.Language].ContainsKey("Page")))
                            {
                                prdGenInfo.sPage = Database.GetDatabase().PrintoutTranslations[p.Language]["Page"];
                            }
                            else
                            {
                                prdGenInfo.sPage = "Page";
                            }
                            // Date and Page labels for the page are resolved as for the quote
                            // above, but from the layout's language.
                            rpWML.GenInfo = prdGenInfo;
                            #endregion

                            // One entry per value row plus one heading row per group. The entries
                            // are created up front so that the loop can set fields by index.
                            TableData[] prdTblData = new TableData[rowCount + valgrp.Count];
                            for (int iR = 0; iR < rowCount + valgrp.Count; iR++)
                            {
                                prdTblData[iR] = new TableData();
                            }
                            // bGridHeadFlag tells whether the current group already has its
                            // heading row, and iindex holds the group index of the last value
                            // written. A change of group clears the flag.
                            bool bGridHeadFlag = false;
                            int ValHeaderIndex = 0;
                            int iindex = 0;
                            // These hold the values of the entry after j, read ahead so that a
                            // pair sharing one row can be filled in a single pass.
                            string PressureDropVal = "";
                            string PressureDropVal2 = "";
                            // The break after the table is stored ends this loop on its first
                            // pass. Rws is in fact advanced inside the inner loop, once for each
                            // heading and once for each row.
                            for (int Rws = 0; Rws < prdGenInfo.TblRowCount; Rws++)
                            {
                                for (int j = 0; j < prntOutVal.Count; j++)
                                {
                                    string modelElement2 = string.Empty;
                                    // Looks for the value first in CalculatedData, then
                                    // DimensionalData, then MiscData. The first section holding
                                    // that element wins, and a value found in none of them gets no
                                    // row.
                                    if (ModelElem["CalculatedData"][prntOutVal[j].sValueName] != null)
                                        modelElement2 = "CalculatedData";
                                    else if (ModelElem["DimensionalData"][prntOutVal[j].sValueName] != null)
                                        modelElement2 = "DimensionalData";
                                    else if (ModelElem["MiscData"][prntOutVal[j].sValueName] != null)
                                        modelElement2 = "MiscData";
                                    if (!string.IsNullOrEmpty(modelElement2))

                                    {
                                        string firstAir = ModelElem[modelElement2][prntOutVal[j].sValueName].InnerText;
                                        // The second value is read only when a second value name
                                        // is set; that element must then exist in the same
                                        // section.
                                        string SecondAir = !string.IsNullOrEmpty(prntOutVal[j].sValueName2) ? ModelElem[modelElement2][prntOutVal[j].sValueName2].InnerText : string.Empty;
                                        if (j + 1 < prntOutVal.Count)
                                        {

                                            // The lookahead reads the next entry's names in the
                                            // current entry's section and gives empty text when
                                            // they are absent. It is used only when that entry
                                            // turns out to share this row.
                                            PressureDropVal = !string.IsNullOrEmpty(prntOutVal[j + 1].sValueName)
                                                            && ModelElem[modelElement2][prntOutVal[j + 1].sValueName] != null
                                                            ? ModelElem[modelElement2][prntOutVal[j + 1].sValueName].InnerText
                                                            : string.Empty;

                                            PressureDropVal2 = !string.IsNullOrEmpty(prntOutVal[j + 1].sValueName2)
                                                               && ModelElem[modelElement2][prntOutVal[j + 1].sValueName2] != null
                                                                ? ModelElem[modelElement2][prntOutVal[j + 1].sValueName2].InnerText
                                                                : string.Empty;
                                           
                                        }


                                        ValHeaderIndex = prntOutVal[j].valueGroup.Index;
                                        if (iindex != ValHeaderIndex)
                                        {
                                            bGridHeadFlag = false;
                                        }
                                        // Writes a heading row with the group text and the side
                                        // titles, then moves to the next row for the value itself.
                                        // The first value always gets a heading, because the flag
                                        // starts false.
                                        if (!bGridHeadFlag)
                                        {
                                            if (IsBilingual(p.Language))
                                            {
                                                prdTblData[Rws].sHeadCol = this.GetCombinedString(prntOutVal[j].valueGroup.Text, FormTranslator.PrintoutTranslate(prntOutVal[j].valueGroup.Name, SettingsTools.SecondaryPrintoutLanguage, ""));
                                            }
                                            else
                                            {
                                                prdTblData[Rws].sHeadCol = prntOutVal[j].valueGroup.Text;
                                            }
                                            prdTblData[Rws].bGrpHeading = true;
                                            prdTblData[Rws].ValGroup = prntOutVal[j].valueGroup.Name;
                                            prdTblData[Rws].sCalColVal = new string[p.Columns.Count];
                                            // Heading rows carry iIndex 0 and one cell per layout
                                            // column.
                                            prdTblData[Rws].iIndex = 0;
                                            for (int i3 = 0; i3 < p.Columns.Count; i3++)
                                            {
                                                prdTblData[Rws].sCalColVal[i3] = prdGenInfo.TblSide[i3];
                                            }
                                            bGridHeadFlag = true;
                                            Rws++;
                                        }
                                        // Ordinary values fill one row, placing their text into
                                        // the column slot chosen by the value's column index.
                                        if (prntOutVal[j].valueGroup.Name != "Dimensions")
                                        {
                                            prdTblData[Rws].iIndex = prntOutVal[j].iIndex;
                                            prdTblData[Rws].iValGroupIndex = prntOutVal[j].valueGroup.Index;
                                            prdTblData[Rws].ValGroup = prntOutVal[j].valueGroup.Name;
                                            if (IsBilingual(""))
                                            {
                                                prdTblData[Rws].sHeadCol = this.GetCombinedString(prntOutVal[j].sText, FormTranslator.PrintoutTranslate(prntOutVal[j].sName, SettingsTools.SecondaryPrintoutLanguage, ""));
                                            }
                                            else
                                            {
                                                prdTblData[Rws].sHeadCol = prntOutVal[j].sText;
                                            }
                                            prdTblData[Rws].bGrpHeading = false;
                                            // The alignment is stored as the lowercased enum name.
                                            prdTblData[Rws].sAlignment = prntOutVal[j].hAlignment.ToString().ToLowerInvariant();
                                            prdTblData[Rws].bBold = prntOutVal[j].bBold;
                                            prdTblData[Rws].bMergeValues = prntOutVal[j].bMergeValues;

                                            int iSub = 0;
                                            // The units array has one slot per column.
                                            prdTblData[Rws].sUnits = new string[p.Columns.Count];
                                            if (prdTblData[Rws].sUnits != null)
                                            {
                                                // GetAttribute returns an empty string when Unit is
                                                // absent, so the first slot then gets empty text.
                                                prdTblData[Rws].sUnits[iSub] = ModelElem[modelElement2][prntOutVal[j].sValueName].GetAttribute("Unit") != null ? ModelElem[modelElement2][prntOutVal[j].sValueName].GetAttribute("Unit") : string.Empty;
                                            }
                                            iindex = prntOutVal[j].valueGroup.Index;
                                            prdTblData[Rws].sCalColVal = new string[p.Columns.Count];
                                            // Column indexes map to slots by pColumn / 10 - 2 with
                                            // integer division: 20 goes to slot 0, 30 to slot 1,
                                            // and 35 also to slot 1. An index below 20, or one
                                            // past the column count, throws into the catch.
                                            int pColumn = prntOutVal[j].column.Index;

                                                if (prntOutVal[j].sFormat != string.Empty && prntOutVal[j].sFormat != null)
                                                {
                                                    string btnCalculate;
                                                    // The format receives the first value as {0} and the
                                                    // second value, or empty text, as {1}; for example,
                                                    // "{0} / {1}" with 5 and 6 gives "5 / 6".
                                                    btnCalculate = string.Format(prntOutVal[j].sFormat, firstAir, prntOutVal[j].sValueName2 != string.Empty && prntOutVal[j].sValueName2 != null ? SecondAir : string.Empty);
                                                    prdTblData[Rws].sCalColVal[pColumn / 10 - 2] = btnCalculate;
                                                }
                                                else
                                                {
                                                    prdTblData[Rws].sCalColVal[pColumn / 10 - 2] = firstAir;
                                                }

                                            int iChk = j + 1;
                                            // When the next entry has the same row index and group
                                            // index, it goes into this row at its own column,
                                            // using the lookahead texts, and its unit goes into
                                            // the second units slot.
                                            if (iChk < prntOutVal.Count && prntOutVal[iChk].iIndex == prntOutVal[j].iIndex && prntOutVal[iChk].valueGroup.Index == prntOutVal[j].valueGroup.Index)
                                            {

                                                pColumn = prntOutVal[iChk].column.Index;
                                                // The partner's merge flag and group name replace
                                                // those of the first value for this row.
                                                prdTblData[Rws].bMergeValues = prntOutVal[iChk].bMergeValues;
                                                prdTblData[Rws].ValGroup = prntOutVal[iChk].valueGroup.Name;
                                                if (prdTblData[Rws].sUnits != null)
                                                {
                                                    // The second units slot needs the layout to have at
                                                    // least two columns.
                                                    prdTblData[Rws].sUnits[iSub + 1] = ModelElem[modelElement2][prntOutVal[iChk].sValueName].GetAttribute("Unit") != null ? ModelElem[modelElement2][prntOutVal[iChk].sValueName].GetAttribute("Unit") : string.Empty;
                                                }

                                                if (prntOutVal[iChk].sFormat != string.Empty && prntOutVal[iChk].sFormat != null)
                                                {
                                                    string btnCalculate;
                                                    // The partner's format receives the lookahead texts
                                                    // as {0} and {1}.
                                                    btnCalculate = string.Format(prntOutVal[iChk].sFormat, PressureDropVal, prntOutVal[iChk].sValueName2 != string.Empty && prntOutVal[iChk].sValueName2 != null ? PressureDropVal2 : string.Empty);
                                                    prdTblData[Rws].sCalColVal[pColumn / 10 - 2] = btnCalculate;
                                                }
                                                else
                                                {
                                                    prdTblData[Rws].sCalColVal[pColumn / 10 - 2] = PressureDropVal;
                                                }

                                                // Skips the partner so it is not written again as a
                                                // row of its own; this way no more than two values
                                                // share one row.
                                                if (j < prntOutVal.Count - 1) j++;
                                            }
                                            Console.WriteLine();
                                            // Either limit stops the whole value loop, and any
                                            // values left over are not written once the row table
                                            // is full.
                                            Rws++;
                                            if (Rws >= prdGenInfo.TblRowCount) break;
                                            if (Rws >= prdTblData.Length) break;
                                        }
                                        else
                                        {
                                            // Dimension values fill a row with three cells, the
                                            // element's Text attribute, its Unit attribute and its
                                            // value, instead of one cell per layout column.
                                            prdTblData[Rws].iIndex = prntOutVal[j].iIndex;
                                            prdTblData[Rws].iValGroupIndex = prntOutVal[j].valueGroup.Index;
                                            prdTblData[Rws].ValGroup = prntOutVal[j].valueGroup.Name;
                                            prdTblData[Rws].sHeadCol = prntOutVal[j].sText;
                                            prdTblData[Rws].bGrpHeading = false;
                                            prdTblData[Rws].sAlignment = prntOutVal[j].hAlignment.ToString().ToLowerInvariant();
                                            prdTblData[Rws].bBold = prntOutVal[j].bBold;
                                            prdTblData[Rws].bMergeValues = prntOutVal[j].bMergeValues;
                                            //Added Condition for Displaying Configuration Image
                                            string NC_No = ModelElem["General"]["HeatExchanger"].GetAttribute("Sketch");

                                            // The product's Sketch attribute names a resource
                                            // image. ResourceManager.GetObject returns null for an
                                            // unknown name, which leaves the row without an image.
                                            prdTblData[Rws].CBEImage = (Image)Properties.Resources.ResourceManager.GetObject(NC_No);

                                            // Dimension rows have a single units slot.
                                            prdTblData[Rws].sUnits = new string[1] { ModelElem[modelElement2][prntOutVal[j].sValueName].GetAttribute("Unit") != null ? ModelElem[modelElement2][prntOutVal[j].sValueName].GetAttribute("Unit") : string.Empty };

                                            // Recording the group here lets the heading check
                                            // react when the next value belongs to another group.
                                            iindex = prntOutVal[j].valueGroup.Index;
                                            XmlNode NodeDim = ModelElem.SelectSingleNode(string.Format("DimensionalData/{0}", prntOutVal[j].sText));
                                            // The node is looked up by the same DimensionalData
                                            // path used when the values were filtered; its Text
                                            // and Unit attributes must be present.
                                            prdTblData[Rws].sCalColVal = new string[] { NodeDim.Attributes["Text"].Value, $"{NodeDim.Attributes["Unit"].Value}", NodeDim.InnerText };
                                            Rws++;
                                            if (Rws >= prdGenInfo.TblRowCount) break;
                                            if (Rws >= prdTblData.Length) break;

                                        }
                                    }
                                }
                                // The table is stored and the page added only after the value loop
                                // has finished.
                                rpWML.TblData = prdTblData;
                                this.m_ReportWMLList.Add(rpWML);
                                break;
                            }
                            sNotes_index++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building this product shows its message and leaves
                        // out the page, then the loop moves on to the next product.
                        MessageBox.Show("Error :SetPrintoutContents \n" + ex.Message);
                    }
                    #endregion
                }

            }
        }
    }
}
