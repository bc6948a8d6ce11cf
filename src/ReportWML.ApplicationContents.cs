/*
 * Turns one application calculation result and a printout layout into report objects for a WML
 * printout: an application-wide heading and fluid list stored on this instance, plus one ReportWML
 * per component result collected in m_ReportWMLList. SetPrintoutContents drives the whole process.
 * For each component it asks GetApplicationCalculationPrintoutObject for the layout to use, and
 * that method matches layouts by the names GetApplicationCalculationDisplayName produces. Each
 * component report is filled in a fixed order: heading, fluid sides, visible value groups, sorted
 * printout values, images, notes and disclaimers, and last a flat TableData array of group-heading
 * rows and value rows. Wherever IsBilingual holds for the layout language, texts are joined with
 * their secondary-language form through GetCombinedString. An exception while building a
 * component's table drops only that component, while an exception earlier in the loop ends the
 * whole call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Web;
using System.Resources;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Filters;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.UserControls;
namespace SELDALIX.SSP
{
    // This class is for generating the WML file based on the printout object.
    public partial class ReportWML
    {
        #region Public Methods

        /// <summary>
        /// Rebuilds m_ReportWMLList from scratch, so reports from an earlier call are discarded.
        /// The application-level Heading and FlSide are set on this instance first, then each
        /// component result gets its own ReportWML. The district-energy printout is handed to
        /// GetDEValuesInPrintout and returns early, so this method adds no component reports for
        /// it. totalFooter only affects rows with index 110, whose text keeps its last character
        /// when it is true.
        /// </summary>
        public void SetPrintoutContents(ApplicationResult appRes, PrintOut printOut, bool totalFooter)
        {
            m_ReportWMLList = new List<ReportWML>();
            ReportWML report;
            PrintOut appPrintOut = null;
            Heading = new PrintoutHeading();
            // Heading here describes the whole application. Each component later gets its own
            // PrintoutHeading on its own report, so a change to one does not show in the other.
            Heading.sHEDisplayName = Calculation_Basket.SystemData.DisplayName;

            // If both the bilingal languages are available in the printout both the languages description will be printed. 
            if (IsBilingual(printOut.Language))
            {
                Heading.sHeatExchangerLabel = GetCombinedString(printOut.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", Properties.Settings.Default.SecondaryPrintoutLanguage, printOut.HeatExchangerLabel));
            }
            else
            {
                Heading.sHeatExchangerLabel = printOut.HeatExchangerLabel;
            }
            // The application-level description and flow type come from the first component
            // result, so the result list must hold at least one entry.
            Heading.sDescription = appRes.ComponentCalculationResults[0].Description;
            Heading.sFlowType = appRes.ComponentCalculationResults[0].CounterCurrent ? "Counter-Current" : "Co-Current";
            // One FluidSide per application fluid, in the same order as appRes.Fluids.
            FluidSide[] FluidSide = new FluidSide[appRes.Fluids.Count];

            for (int i = 0; i < appRes.Fluids.Count; i++)
            {
                FluidSide[i] = new FluidSide();
                FluidSide[i].sName = appRes.Fluids[i].Name ?? string.Empty;

                // If both the bilingal languages are available in the printout both the languages description will be printed.
                if (IsBilingual(printOut.Language))
                {
                    // The two texts are combined only when both the primary and the secondary
                    // language give a non-empty text. If either is empty, the primary text is used
                    // alone, and that text may itself be empty.
                    if (!appRes.Fluids[i].GetPrintoutText(printOut.Language).Equals(string.Empty) && !appRes.Fluids[i].GetPrintoutText(Properties.Settings.Default.SecondaryPrintoutLanguage).Equals(string.Empty))
                    {
                        FluidSide[i].sText = appRes.Fluids[i].GetPrintoutText(printOut.Language) ?? string.Empty;
                        FluidSide[i].sText = GetCombinedString(FluidSide[i].sText, appRes.Fluids[i].GetPrintoutText(Properties.Settings.Default.SecondaryPrintoutLanguage)) ?? string.Empty;
                    }
                    else
                    {
                        FluidSide[i].sText = appRes.Fluids[i].GetPrintoutText(printOut.Language) ?? string.Empty;
                    }
                }
                else
                {
                    FluidSide[i].sText = appRes.Fluids[i].GetPrintoutText(printOut.Language) ?? string.Empty;
                }

                // If both the bilingal languages are available in the printout both the languages fluid name will be printed.
                if (IsBilingual(printOut.Language))
                {
                    // Same rule as for the text: the fluid name is doubled only when both language
                    // forms are non-empty.
                    if (!appRes.Fluids[i].GetPrintoutFluidName(printOut.Language).Equals(string.Empty) && !appRes.Fluids[i].GetPrintoutFluidName(Properties.Settings.Default.SecondaryPrintoutLanguage).Equals(string.Empty))
                    {
                        FluidSide[i].sFluid = appRes.Fluids[i].GetPrintoutFluidName(printOut.Language) ?? string.Empty;
                        FluidSide[i].sFluid = GetCombinedString(FluidSide[i].sFluid, appRes.Fluids[i].GetPrintoutFluidName(Properties.Settings.Default.SecondaryPrintoutLanguage)) ?? string.Empty;
                    }
                    else
                    {
                        FluidSide[i].sFluid = appRes.Fluids[i].GetPrintoutFluidName(printOut.Language) ?? string.Empty;
                    }
                }
                else
                {
                    FluidSide[i].sFluid = appRes.Fluids[i].GetPrintoutFluidName(printOut.Language) ?? string.Empty;
                }

                // The suffix is appended after the possibly bilingual name. Control thermo oil
                // shows its concentration with one decimal, so a concentration of 35 gives " (35.0
                // %)". Brine gets a suffix only when it was entered as a custom fluid, and other
                // categories get none.
                switch (appRes.Fluids[i].Fluid.Category)
                {
                    case global::SSP.Fluids.FluidCategory.ControlThermoOil:
                        FluidSide[i].sFluid += string.Format(" ({0:F1} %)", appRes.Fluids[i].Fluid.Concentration);
                        break;

                    case global::SSP.Fluids.FluidCategory.Brine:
                        if (appRes.Fluids[i].InputType == FluidInputTypes.Custom)
                        {
                            if (appRes.Fluids[i].Fluid.IsGAS)
                            {
                                // Dividing by 100000 turns pascals into bar, so a pressure of
                                // 250000 prints as " (2.5 bar)".
                                FluidSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.Fluids[i].Fluid.Pressure / 100000.0);
                            }
                            else
                            {
                                FluidSide[i].sFluid += " (Liquid)";
                            }
                        }
                        break;

                    case global::SSP.Fluids.FluidCategory.PureWater:
                        FluidSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.Fluids[i].Fluid.Pressure / 100000.0);
                        break;
                }
            }
            // The application-level fluid list is stored on this instance, apart from the
            // per-component lists built below.
            FlSide = FluidSide;
            // productIndex advances once per component result, whether its table builds or fails.
            // It forms the string key into the product list read in the heading step.
            int productIndex = 0;
            string tempPrintOutName = printOut.Name;
            // Only these two printout names get special handling. Every other name goes straight
            // to the per-component loop.
            switch (tempPrintOutName)
            {
                case "SELDALIX.SSP.AirDryerApplication":
                    // After the air-dryer values are added, the switch breaks rather than returns,
                    // so the per-component reports below are still built for this printout.
                    GetADWISValuesInPrintout(appRes,m_ReportWMLList,printOut);
                    break;
                case "DistrictEnergyApplication":
                    GetDEValuesInPrintout(appRes, m_ReportWMLList, printOut);
                    // District-energy printouts are complete after GetDEValuesInPrintout, so the
                    // loop below does not run for them.
                    return;
            }
            for (int appResItr = 0; appResItr < appRes.ComponentCalculationResults.Count; appResItr++)
            {
                #region Getting all the SSP values from the appResult to the printOut
                // Chooses the layout for this component. The previous layout is passed in, but it
                // only comes back unchanged when appRes is null. This call sits outside the try
                // below, so an exception here ends the whole method instead of skipping one
                // component.
                appPrintOut = GetApplicationCalculationPrintoutObject(appPrintOut, printOut, appRes, appRes.ComponentCalculationResults[appResItr], appResItr);
                #endregion

                #region Generic Object Creation

                // Each component gets a fresh report, which is added to m_ReportWMLList only after
                // its table is built.
                report = new ReportWML();
                #endregion

                #region Heading

                PrintoutHeading componentHeading = new PrintoutHeading();

                // If both the bilingal languages are available in the printout both the languages description will be printed.
                if (IsBilingual(appPrintOut.Language))
                {
                    // The component description is fetched per language from the component result
                    // itself, not taken from the application heading.
                    componentHeading.sDescription = GetCombinedString(appRes.ComponentCalculationResults[appResItr].GetPrintDescription(appPrintOut.Language), appRes.ComponentCalculationResults[appResItr].GetPrintDescription(Properties.Settings.Default.SecondaryPrintoutLanguage));
                }
                else
                {
                    componentHeading.sDescription = appRes.ComponentCalculationResults[appResItr].GetPrintDescription(appPrintOut.Language);
                }

                // If both the bilingal languages are available in the printout both the languages heat exchanger label will be printed.
                if (IsBilingual(appPrintOut.Language))
                {
                    componentHeading.sHeatExchangerLabel = GetCombinedString(appPrintOut.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", Properties.Settings.Default.SecondaryPrintoutLanguage, appPrintOut.HeatExchangerLabel));
                }
                else
                {
                    componentHeading.sHeatExchangerLabel = appPrintOut.HeatExchangerLabel;
                }

                componentHeading.sHeatExchangerAlias = appRes.ComponentCalculationResults[appResItr].HeatExchanger.Alias;

                // Uses the calculated Plates value as already formatted when it is present.
                // Otherwise GetSSPOutputValue builds it with the "{0}x{1}" pattern. Passes below
                // follows the same rule with an empty pattern.
                componentHeading.sPlates = appRes.ComponentCalculationResults[appResItr].OutputValues["Plates"] != null ? appRes.ComponentCalculationResults[appResItr].OutputValues["Plates"].FormattedValue : GetSSPOutputValue("Plates", appRes.ComponentCalculationResults[appResItr], appPrintOut, "{0}x{1}");

                componentHeading.sHeatExchangerXpcSubType = appRes.ComponentCalculationResults[appResItr].HeatExchanger.XpcSubtype;
                componentHeading.sPasses = appRes.ComponentCalculationResults[appResItr].OutputValues["Passes"] != null ? appRes.ComponentCalculationResults[appResItr].OutputValues["Passes"].FormattedValue : GetSSPOutputValue("Passes", appRes.ComponentCalculationResults[appResItr], appPrintOut, "");
                // ParallelUnits has no fallback: the entry must be present in OutputValues, and
                // its Value must convert to a double.
                componentHeading.fParallelUnits = Convert.ToDouble(appRes.ComponentCalculationResults[appResItr].OutputValues["ParallelUnits"].Value);
                // The component type is the same name that is used to find the layout when there
                // are more than two components, such as StandardLoad for the first one.
                componentHeading.sComponentType = GetApplicationCalculationDisplayName(appRes, appRes.ComponentCalculationResults[appResItr], appResItr);
                // The product is looked up by the unit's position as a string key, "0", "1", and
                // so on. This assumes the product keys follow the same order as the component
                // results.
                componentHeading.sHEDisplayName = Calculation_Basket.SystemData.Products[productIndex.ToString()].HEDisplayName;
                #region HE Product
                // The product string is split on '*' and used only when it has exactly seven
                // parts, which go in order into the seven HEXpc fields. Any other shape leaves
                // these heading fields unset.
                string HEProductInfo = Utils.SetXPCOnProductSelected(new FilterCollection(), (HeatExchangerData)appRes.ComponentCalculationResults[appResItr].UserData);
                if (HEProductInfo != null && HEProductInfo.Length > 0)
                {
                    string[] productInfo = HEProductInfo.Split('*');
                    if (productInfo.Length == 7)
                    {
                        componentHeading.HEXpcClass = productInfo[0];
                        componentHeading.HEXpcType = productInfo[1];
                        componentHeading.HEXpcSize = productInfo[2];
                        componentHeading.HEXpcMaterial = productInfo[3];
                        componentHeading.HEXpcSubType = productInfo[4];
                        componentHeading.HEXpcExecution = productInfo[5];
                        componentHeading.HEXpcPressure = productInfo[6];
                    }
                }
                #endregion
                // Cascade components get no flow type, so their heading keeps the sFlowType
                // default.
                if(appRes.ComponentCalculationResults[appResItr].CalculationMethod.ToString()!="Cascade")
                {
                    componentHeading.sFlowType = appRes.ComponentCalculationResults[appResItr].CounterCurrent ? "Counter-Current" : "Co-Current";
                }
                report.Heading = componentHeading;

                #endregion

                #region Fluid Side
                // Component fluids are handled like the application fluids, but the secondary
                // forms are read once into tempText and tempFluid, with null mapped to an empty
                // string.
                FluidSide[] componentFluidSide = new FluidSide[appRes.ComponentCalculationResults[appResItr].Fluids.Count];
                for (int i = 0; i < appRes.ComponentCalculationResults[appResItr].Fluids.Count; i++)
                {
                    componentFluidSide[i] = new FluidSide();
                    componentFluidSide[i].sName = appRes.ComponentCalculationResults[appResItr].Fluids[i].Name != null ? appRes.ComponentCalculationResults[appResItr].Fluids[i].Name : string.Empty;
                    componentFluidSide[i].sText = appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutText(appPrintOut.Language) != null ? appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutText(appPrintOut.Language) : string.Empty;
                    componentFluidSide[i].sFluid = appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutFluidName(appPrintOut.Language) != null ? appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutFluidName(appPrintOut.Language) : string.Empty;
                    string tempText = appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutText(Properties.Settings.Default.SecondaryPrintoutLanguage) != null ? appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutText(Properties.Settings.Default.SecondaryPrintoutLanguage) : string.Empty;
                    string tempFluid = appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutFluidName(Properties.Settings.Default.SecondaryPrintoutLanguage) != null ? appRes.ComponentCalculationResults[appResItr].Fluids[i].GetPrintoutFluidName(Properties.Settings.Default.SecondaryPrintoutLanguage) : string.Empty;
                    // If both the bilingal languages are available in the printout both the languages description and fluid name will be printed.
                    if (IsBilingual(appPrintOut.Language) && !tempText.Equals(string.Empty))
                    {
                        // The fluid name is doubled only when the secondary text is non-empty as
                        // well, because this whole block depends on tempText. A secondary fluid
                        // name on its own is never added.
                        componentFluidSide[i].sText = GetCombinedString(componentFluidSide[i].sText, tempText);

                        if (!tempFluid.Equals(string.Empty))
                        {
                            componentFluidSide[i].sFluid = GetCombinedString(componentFluidSide[i].sFluid, tempFluid);
                        }
                    }

                    // Same suffixes as at application level: concentration for control thermo oil,
                    // pressure in bar or " (Liquid)" for custom brine, and pressure in bar for
                    // pure water.
                    switch (appRes.ComponentCalculationResults[appResItr].Fluids[i].Fluid.Category)
                    {
                        case global::SSP.Fluids.FluidCategory.ControlThermoOil:
                            componentFluidSide[i].sFluid += string.Format(" ({0:F1} %)", appRes.ComponentCalculationResults[appResItr].Fluids[i].Fluid.Concentration);
                            break;

                        case global::SSP.Fluids.FluidCategory.Brine:
                            if (appRes.ComponentCalculationResults[appResItr].Fluids[i].InputType == FluidInputTypes.Custom)
                            {
                                if (appRes.ComponentCalculationResults[appResItr].Fluids[i].Fluid.IsGAS)
                                {
                                    componentFluidSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.ComponentCalculationResults[appResItr].Fluids[i].Fluid.Pressure / 100000.0);
                                }
                                else
                                {
                                    componentFluidSide[i].sFluid += " (Liquid)";
                                }
                            }
                            break;

                        case global::SSP.Fluids.FluidCategory.PureWater:
                            componentFluidSide[i].sFluid += string.Format(" ({0:F1} bar)", appRes.ComponentCalculationResults[appResItr].Fluids[i].Fluid.Pressure / 100000.0);
                            break;
                    }
                }
                report.FlSide = componentFluidSide;
                #endregion

                #region Output Value Groups
                // Only visible value groups are kept, each with its index and its possibly
                // bilingual text.
                List<TblValueGroup> ReportvalGrps = new List<TblValueGroup>();
                for (int i = 0; i < appPrintOut.ValueGroups.Count; i++)
                {
                    if (appPrintOut.ValueGroups[i].Visible)
                    {
                        if (IsBilingual(appPrintOut.Language))
                        {
                            ReportvalGrps.Add(new TblValueGroup(appPrintOut.ValueGroups[i].Name, appPrintOut.ValueGroups[i].Index, GetCombinedString(appPrintOut.ValueGroups[i].Text, FormTranslator.PrintoutTranslate(appPrintOut.ValueGroups[i].Name, Properties.Settings.Default.SecondaryPrintoutLanguage, appPrintOut.ValueGroups[i].Text))));
                        }
                        else
                        {
                            ReportvalGrps.Add(new TblValueGroup(appPrintOut.ValueGroups[i].Name, appPrintOut.ValueGroups[i].Index, appPrintOut.ValueGroups[i].Text));
                        }
                    }
                }
                // The sorted order matters. The table builder below takes group headings from this
                // list by position, one per change of group index in the sorted printout values,
                // so both orders must agree.
                ReportvalGrps.Sort();
                report.ValGroup = ReportvalGrps;
                #endregion

                #region Getting Dimensions Value
                QuoteExtraData Q1 = null;
                // Finds the quote data of the first product whose selected heat exchanger alias
                // equals this component's alias. Q1 stays null when no product matches.
                foreach (KeyValuePair<string, ProductData> dr in Calculation_Basket.SystemData.Products)
                {
                    if (appRes.ComponentCalculationResults[appResItr].HeatExchanger.Alias.Equals(dr.Value.ProdSelCalcResult.HeatExchanger.Alias))
                    {
                        Q1 = dr.Value.ExtraDataForQuote;
                        break;
                    }
                }
                #endregion

                #region Printout Values
                List<TblPrintoutValue> ReportPritOut = new List<TblPrintoutValue>();
                for (int i = 0; i < appPrintOut.PrintOutValues.Count; i++)
                {
                    // Each value's group is looked up by name in the layout, and values of hidden
                    // groups are dropped.
                    if (appPrintOut.ValueGroups[appPrintOut.PrintOutValues[i].Group.Name].Visible)
                    {
                        if (appPrintOut.PrintOutValues[i].Group.Name != "Dimensions")
                        {
                            // If both the bilingal languages are available in the printout both the languages description will be printed.
                            if (IsBilingual(appPrintOut.Language))
                            {
                                // Value rows keep all of their layout attributes. Only the text is
                                // doubled in bilingual mode, with the translation keyed by the
                                // value's name.
                                TblPrintoutValue t = new TblPrintoutValue(appPrintOut.PrintOutValues[i].Name, appPrintOut.PrintOutValues[i].Index, GetCombinedString(appPrintOut.PrintOutValues[i].Text, FormTranslator.PrintoutTranslate(appPrintOut.PrintOutValues[i].Name, Properties.Settings.Default.SecondaryPrintoutLanguage, appPrintOut.PrintOutValues[i].Text)), appPrintOut.PrintOutValues[i].ValueName, appPrintOut.PrintOutValues[i].Bold, appPrintOut.PrintOutValues[i].Alignment, appPrintOut.PrintOutValues[i].Column, appPrintOut.PrintOutValues[i].Group, appPrintOut.PrintOutValues[i].Format, appPrintOut.PrintOutValues[i].ValueName2, appPrintOut.PrintOutValues[i].MergeValues);
                                ReportPritOut.Add(t);
                            }
                            else
                            {
                                ReportPritOut.Add(new TblPrintoutValue(appPrintOut.PrintOutValues[i].Name, appPrintOut.PrintOutValues[i].Index, appPrintOut.PrintOutValues[i].Text, appPrintOut.PrintOutValues[i].ValueName, appPrintOut.PrintOutValues[i].Bold, appPrintOut.PrintOutValues[i].Alignment, appPrintOut.PrintOutValues[i].Column, appPrintOut.PrintOutValues[i].Group, appPrintOut.PrintOutValues[i].Format, appPrintOut.PrintOutValues[i].ValueName2, appPrintOut.PrintOutValues[i].MergeValues));
                            }
                        }
                        else
                        {
                            string[] tempData;
                            // Dimension values are kept only when the quote data has a row for
                            // their text. Q1 must have been found whenever a visible Dimensions
                            // value exists, because this runs before the try block.
                            tempData = Q1.GetRow(appPrintOut.PrintOutValues[i].Text);
                            if (tempData != null)
                            {
                                ReportPritOut.Add(new TblPrintoutValue(appPrintOut.PrintOutValues[i].Name, appPrintOut.PrintOutValues[i].Index, appPrintOut.PrintOutValues[i].Text, appPrintOut.PrintOutValues[i].ValueName, appPrintOut.PrintOutValues[i].Bold, appPrintOut.PrintOutValues[i].Alignment, appPrintOut.PrintOutValues[i].Column, appPrintOut.PrintOutValues[i].Group, appPrintOut.PrintOutValues[i].Format, appPrintOut.PrintOutValues[i].ValueName2, appPrintOut.PrintOutValues[i].MergeValues));
                            }
                        }
                    }
                }
                // The sort orders by group index, then by row index (equal names by text, in
                // reverse). It returns -1 for entries of one row that differ in name, so they may
                // come in either order. The table builder below relies on rows of the same group
                // and index being next to each other, so check the resulting order before
                // changing the comparer.
                ReportPritOut.Sort(delegate(TblPrintoutValue T1, TblPrintoutValue T2)
                {
                    int ret = -1;
                    if (T2.valueGroup.Index < T1.valueGroup.Index)
                    {
                        ret = 1;
                    }
                    else if (T2.valueGroup.Index == T1.valueGroup.Index)
                    {
                        if (T1.iIndex == T2.iIndex)
                        {
                            if (T1.sName.CompareTo(T2.sName) == 0)
                            {
                                ret = T2.sText.CompareTo(T1.sText);
                            }
                        }
                        else
                        {
                            ret = T1.iIndex.CompareTo(T2.iIndex);
                        }
                    }
                    return ret;
                });
                report.PrntOutValue = ReportPritOut;
                #endregion

                #region CBEImage
                List<CBEImage> ReportCBEImage = new List<CBEImage>();

                // Every image of the layout is kept, whatever the visibility of its group, and the
                // list is sorted by CBEImage's own ordering.
                for (int i = 0; i < appPrintOut.PrintOutImages.Count; i++)
                {
                    ReportCBEImage.Add(new CBEImage(appPrintOut.PrintOutImages[i].Name, appPrintOut.PrintOutImages[i].Index, appPrintOut.PrintOutImages[i].ImageName, appPrintOut.PrintOutImages[i].SourceClass, appPrintOut.PrintOutImages[i].Alignment, appPrintOut.PrintOutImages[i].Position, appPrintOut.PrintOutImages[i].Group));
                }
                ReportCBEImage.Sort();
                report.CBEImageInfo = ReportCBEImage;
                #endregion

                #region Extra Header

                GeneralInformation TableExtraString = new GeneralInformation();
                StringBuilder WarningNote = new StringBuilder();
                // The note and the warning are joined with a line break only when both are
                // present. A note "A" with the warning "B" gives A, a carriage return and line
                // feed, then B. An empty note gives just "B".
                WarningNote.Append(appRes.ComponentCalculationResults[appResItr].Note);

                if (appRes.ComponentCalculationResults[appResItr].WarningText.Length > 0)
                {
                    if (WarningNote.Length > 0)
                    {
                        WarningNote.Append("\r\n");
                    }
                    WarningNote.Append(appRes.ComponentCalculationResults[appResItr].WarningText);
                }
                TableExtraString.sNote = WarningNote.ToString();

                // A translated disclaimer is used when the layout language has one. In bilingual
                // mode the secondary language's dictionary is read without checks, so it must hold
                // a Disclaimer entry as well. The same holds for Note2 below.
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(appPrintOut.Language) && Database.GetDatabase().PrintoutTranslations[appPrintOut.Language].ContainsKey("Disclaimer"))
                {
                    if (IsBilingual(appPrintOut.Language))
                    {
                        TableExtraString.sDisclaimer = GetCombinedString(Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Disclaimer"], Database.GetDatabase().PrintoutTranslations[Properties.Settings.Default.SecondaryPrintoutLanguage]["Disclaimer"]);
                    }
                    else
                    {
                        TableExtraString.sDisclaimer = Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Disclaimer"];
                    }
                }
                else
                {
                    // Without a translation, the disclaimer comes from the application settings
                    // and is never doubled.
                    TableExtraString.sDisclaimer = Properties.Settings.Default.PrintoutDisclaimerNote;
                }

                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(appPrintOut.Language) && Database.GetDatabase().PrintoutTranslations[appPrintOut.Language].ContainsKey("Note2"))
                {
                    if (IsBilingual(appPrintOut.Language))
                    {
                        TableExtraString.sNote2 = GetCombinedString(Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Note2"], Database.GetDatabase().PrintoutTranslations[Properties.Settings.Default.SecondaryPrintoutLanguage]["Note2"]);
                    }
                    else
                    {
                        TableExtraString.sNote2 = Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Note2"];
                    }
                }
                else
                {
                    // Without a translation, Note2 falls back to this fixed English text.
                    TableExtraString.sNote2 = "*Excluding pressure drop in connections.";
                }
                // Only a printout with this exact name and a non-empty set of application output
                // values gets the load-case disclaimer. It is appended to the disclaimer text with
                // no separator.
                if (printOut.Name.Equals("SELDALIX.SSP.DistrictEnergyApplication") && appRes.OutputValues.Count !=0)
                {
                    
                    // The translated pattern receives eight values in order: the LMTD for the
                    // standard load and the three part loads, then the four matching Reynolds
                    // values. A translation may use only the placeholders {0} to {7}; a higher one
                    // makes string.Format throw.
                    string tempString = string.Format(FormTranslator.Translate("DisclaimerForDE", Properties.Settings.Default.WorkingLanguage, "Selections based thermally on ESEER cycle and hydraulically on theoretical peak load. (LMTD performance 100%: {0}K, 75% {1}K, 50%: {2}K, 25%: {3}K). Reynolds numbers: 100%: {4}, 75%: {5}, 50%: {6}, 25%: {7}.For questions on ESEER cycle contact your local SELDALIX representative."), appRes.OutputValues["LMTDStandard"].FormattedValue, appRes.OutputValues["LMTDPartLoad1"].FormattedValue, appRes.OutputValues["LMTDPartLoad2"].FormattedValue, appRes.OutputValues["LMTDPartLoad3"].FormattedValue, appRes.OutputValues["MinReStandard"].FormattedValue, appRes.OutputValues["MinRePartLoad1"].FormattedValue, appRes.OutputValues["MinRePartLoad2"].FormattedValue, appRes.OutputValues["MinRePartLoad3"].FormattedValue);
                    if (IsBilingual(appPrintOut.Language))
                    {
                        // The secondary-language form is formatted with the same eight values and
                        // joined to the first.
                        tempString = GetCombinedString(tempString, string.Format(FormTranslator.Translate("DisclaimerForDE", Properties.Settings.Default.SecondaryPrintoutLanguage, "Selections based thermally on ESEER cycle and hydraulically on theoretical peak load. (LMTD performance 100%: {0}K, 75% {1}K, 50%: {2}K, 25%: {3}K). Reynolds numbers: 100%: {4}, 75%: {5}, 50%: {6}, 25%: {7}.For questions on ESEER cycle contact your local SELDALIX representative."), appRes.OutputValues["LMTDStandard"].FormattedValue, appRes.OutputValues["LMTDPartLoad1"].FormattedValue, appRes.OutputValues["LMTDPartLoad2"].FormattedValue, appRes.OutputValues["LMTDPartLoad3"].FormattedValue, appRes.OutputValues["MinReStandard"].FormattedValue, appRes.OutputValues["MinRePartLoad1"].FormattedValue, appRes.OutputValues["MinRePartLoad2"].FormattedValue, appRes.OutputValues["MinRePartLoad3"].FormattedValue));
                    }
                    TableExtraString.sDisclaimer += tempString;
                }

                #endregion

                #region Table Header

                try
                {
                    int tblSectionCount = 1;

                    // Reading element 0 throws when no printout value survived filtering. The
                    // catch below then skips this unit with a message, and the product index is
                    // still advanced for it.
                    int iIndex = ReportPritOut[0].iIndex;

                    // Counts runs of equal row index in the sorted values, so indices 10, 10, 20,
                    // 30, 30 give three sections. Entries that share a row index are later drawn
                    // as one table row.
                    for (int i = 1; i < ReportPritOut.Count; i++)
                    {
                        int nIndex = ReportPritOut[i].iIndex;

                        if (iIndex != nIndex)
                        {
                            tblSectionCount++;
                            iIndex = nIndex;
                        }
                    }

                    // One row per section, one heading row per group, groups minus one more, and
                    // one per image. For 3 sections, 2 groups and 1 image this gives 3 + 2 + 1 + 1
                    // = 7 rows.
                    TableExtraString.TblRowCount = tblSectionCount + ReportvalGrps.Count + (ReportvalGrps.Count - 1) + ReportCBEImage.Count;
                    // Two columns beyond the layout's value columns. TblSide holds one label per
                    // value column.
                    TableExtraString.TblColumnCount = 2 + appPrintOut.Columns.Count;
                    TableExtraString.TblSide = new string[appPrintOut.Columns.Count];

                    for (int i = 0; i < appPrintOut.Columns.Count; i++)
                    {
                        string TblSideTransString = string.Empty;
                        // A column whose text contains "1a/1b" gets a fixed translation key with
                        // "Side 1" as fallback, and its label is never doubled.
                        if (appPrintOut.Columns[i].Text.Contains("1a/1b"))
                        {
                            TblSideTransString = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            TableExtraString.TblSide[i] = FormTranslator.Translate(TblSideTransString, appPrintOut.Language, "Side 1");
                        }
                        else
                        {
                            // Other columns are translated by column name from both language
                            // dictionaries without checks. A missing entry throws here, and the
                            // catch drops this component.
                            TableExtraString.TblSide[i] = Database.GetDatabase().PrintoutTranslations[appPrintOut.Language][appPrintOut.Columns[i].Name]; 

                            string tempString = Database.GetDatabase().PrintoutTranslations[Properties.Settings.Default.SecondaryPrintoutLanguage][appPrintOut.Columns[i].Name];
                            if (IsBilingual(appPrintOut.Language) && !tempString.Equals(string.Empty))
                            {
                                TableExtraString.TblSide[i] = GetCombinedString(TableExtraString.TblSide[i], tempString);
                            }
                        }
                    }

                    // The Date and Page labels fall back to the English words when the layout
                    // language has no translation.
                    if (Database.GetDatabase().PrintoutTranslations.ContainsKey(appPrintOut.Language) && Database.GetDatabase().PrintoutTranslations[appPrintOut.Language].ContainsKey("Date"))
                    {
                        TableExtraString.sDate = Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Date"];
                    }
                    else
                    {
                        TableExtraString.sDate = "Date";
                    }
                    if (Database.GetDatabase().PrintoutTranslations.ContainsKey(appPrintOut.Language) && Database.GetDatabase().PrintoutTranslations[appPrintOut.Language].ContainsKey("Page"))
                    {
                        TableExtraString.sPage = Database.GetDatabase().PrintoutTranslations[appPrintOut.Language]["Page"];
                    }
                    else
                    {
                        TableExtraString.sPage = "Page";
                    }
                    report.GenInfo = TableExtraString;
                    #endregion

                    #region TBL Data information

                    // dataArray has one slot per section and one per group heading. That is fewer
                    // than TblRowCount when there are groups after the first or any images, so the
                    // loops below check both limits before moving on.
                    TableData[] dataArray = new TableData[tblSectionCount + ReportvalGrps.Count];

                    for (int i = 0; i < tblSectionCount + ReportvalGrps.Count; i++)
                    {
                        dataArray[i] = new TableData();
                    }
                    // Walk state for the table: val tells whether the current group's heading row
                    // is written, and groupIndex is the position in ReportvalGrps of the last
                    // heading. checkIndex is the group index of the last value row, and
                    // currentIndex is that of the entry being read.
                    bool val = false;
                    int groupIndex = -1;
                    int checkIndex = 0;
                    int currentIndex = 0;

                    // The outer loop body runs once, because the break at its end follows the
                    // inner loop. The inner loop moves RowItr itself as it writes heading and
                    // value rows.
                    for (int RowItr = 0; RowItr < TableExtraString.TblRowCount; RowItr++)
                    {

                        // Each pass of the inner loop writes at most one value row, with a heading
                        // row before it when the group changes. i may skip ahead over entries that
                        // are merged into that row.
                        for (int i = 0; i < ReportPritOut.Count; i++)
                        {
                            // Totals entries, and entries whose group text is not DIMENSIONS and
                            // whose value name has an output on this component, go to the value
                            // branch. Everything else goes to the dimension branch, including
                            // entries whose value is missing from OutputValues.
                            if (ReportPritOut[i].valueGroup.Text.ToUpper() == "TOTALS" || ((ReportPritOut[i].valueGroup.Text != "DIMENSIONS") && (appRes.ComponentCalculationResults[appResItr].OutputValues[ReportPritOut[i].sValueName] != null)))
                            {
                                #region In Switch Control Statement
                                currentIndex = ReportPritOut[i].valueGroup.Index;
                                if (checkIndex != currentIndex)
                                {
                                    val = false;
                                }
                                // A change of group index starts a new heading row. It takes the
                                // next entry of ReportvalGrps and repeats the column side labels,
                                // and RowItr then moves past it to the value row.
                                if (!val)
                                {
                                    groupIndex++;
                                    // Running out of visible groups ends the inner loop, which
                                    // leaves the later slots of dataArray as empty TableData
                                    // objects.
                                    if (groupIndex >= ReportvalGrps.Count)
                                    {
                                        break;
                                    }
                                    dataArray[RowItr].sHeadCol = ReportvalGrps[groupIndex].sText;
                                    dataArray[RowItr].bGrpHeading = true;
                                    dataArray[RowItr].sCalColVal = new string[appPrintOut.Columns.Count];
                                    dataArray[RowItr].iIndex = 0;
                                    for (int colItr = 0; colItr < appPrintOut.Columns.Count; colItr++)
                                    {
                                        dataArray[RowItr].sCalColVal[colItr] = TableExtraString.TblSide[colItr];
                                    }
                                    val = true;
                                    RowItr++;
                                }
                                dataArray[RowItr].iIndex = ReportPritOut[i].iIndex;
                                dataArray[RowItr].iValGroupIndex = ReportPritOut[i].valueGroup.Index;
                                dataArray[RowItr].ValGroup = ReportPritOut[i].valueGroup.Name;
                                dataArray[RowItr].sHeadCol = ReportPritOut[i].sText;
                                // Row 110 drops its last character when totalFooter is false, so a
                                // 6-character text keeps its first 5. An empty text would throw
                                // here.
                                if (ReportPritOut[i].iIndex == 110 && !totalFooter)
                                {
                                    dataArray[RowItr].sHeadCol = dataArray[RowItr].sHeadCol.Remove(dataArray[RowItr].sHeadCol.Length - 1);
                                }
                                dataArray[RowItr].bGrpHeading = false;
                                dataArray[RowItr].sAlignment = ReportPritOut[i].hAlignment.ToString().ToLowerInvariant();
                                dataArray[RowItr].bBold = ReportPritOut[i].bBold;
                                dataArray[RowItr].bMergeValues = ReportPritOut[i].bMergeValues;
                                int k = 0;
                                // Units have one slot fewer than the value columns. The first
                                // entry of a row fills slot 0.
                                dataArray[RowItr].sUnits = new string[appPrintOut.Columns.Count - 1];
                                if (dataArray[RowItr].sUnits != null)
                                {
                                    if (ReportPritOut[i].valueGroup.Name == "Totals")
                                    {
                                        // Totals rows take their unit from element 4 of the quote
                                        // data row named by the value name, so Q1 must be set for
                                        // any Totals entry.
                                        dataArray[RowItr].sUnits[k] = Q1.GetRow(ReportPritOut[i].sValueName)[4];
                                    }
                                    else
                                    {
                                        dataArray[RowItr].sUnits[k] = GetSSPOutputUnit(ReportPritOut[i].sValueName, appRes.ComponentCalculationResults[appResItr], appPrintOut);
                                    }
                                }
                                checkIndex = ReportPritOut[i].valueGroup.Index;
                                dataArray[RowItr].sCalColVal = new string[appPrintOut.Columns.Count];
                                int itrData = ReportPritOut[i].column.Index;
                                // Totals rows place element 2 of the quote row in value slot 1.
                                // They then skip merging and the row-limit check and move straight
                                // to the next entry.
                                if (ReportPritOut[i].valueGroup.Name == "Totals")
                                {
                                    dataArray[RowItr].sCalColVal[1] = Q1.GetRow(ReportPritOut[i].sValueName)[2];
                                    RowItr++;
                                    continue;
                                }
                                // The column index is mapped to a value slot as column/10 - 2, so
                                // a column with index 20 fills slot 0 and one with index 30 fills
                                // slot 1. Column indices below 20 or above the number of value
                                // slots would throw, and the outer catch drops this unit from the
                                // report with a message.
                                dataArray[RowItr].sCalColVal[(int)((itrData / 10) - 2)] = GetSSPOutputValue(ReportPritOut[i], appRes.ComponentCalculationResults[appResItr], appPrintOut);

                                // Up to two following entries with the same row index and group
                                // index join this row, each writing its value to the slot given by
                                // its own column. Two entries that share row 40 therefore become
                                // one table row.
                                int j = i + 1;
                                if (j < ReportPritOut.Count && ReportPritOut[j].iIndex == ReportPritOut[i].iIndex && ReportPritOut[j].valueGroup.Index == ReportPritOut[i].valueGroup.Index)
                                {
                                    itrData = ReportPritOut[j].column.Index;
                                    dataArray[RowItr].bMergeValues = ReportPritOut[j].bMergeValues;
                                    dataArray[RowItr].ValGroup = ReportPritOut[j].valueGroup.Name;
                                    if (dataArray[RowItr].sUnits != null)
                                    {
                                        // k stays 0, so every merged entry writes its unit to slot
                                        // 1. When a row has a third entry, its unit replaces the
                                        // second entry's unit.
                                        dataArray[RowItr].sUnits[(k + 1)] = GetSSPOutputUnit(ReportPritOut[j].sValueName, appRes.ComponentCalculationResults[appResItr], appPrintOut);
                                    }
                                    dataArray[RowItr].sCalColVal[(int)((itrData / 10) - 2)] = GetSSPOutputValue(ReportPritOut[j], appRes.ComponentCalculationResults[appResItr], appPrintOut);
                                    // i moves to the merged entry, so the for loop's own increment
                                    // continues after it.
                                    if (i < ReportPritOut.Count - 1)
                                    {
                                        i++;
                                    }
                                }

                                j = j + 1;
                                // j now points two past the row's first entry. After a merge, that
                                // is the entry right after the current i, so a third entry of the
                                // same row can be merged.
                                if (j < ReportPritOut.Count && ReportPritOut[j].iIndex == ReportPritOut[i].iIndex && ReportPritOut[j].valueGroup.Index == ReportPritOut[i].valueGroup.Index)
                                {
                                    itrData = ReportPritOut[j].column.Index;
                                    dataArray[RowItr].bMergeValues = ReportPritOut[j].bMergeValues;
                                    dataArray[RowItr].ValGroup = ReportPritOut[j].valueGroup.Name;
                                    if (dataArray[RowItr].sUnits != null)
                                    {
                                        dataArray[RowItr].sUnits[(k + 1)] = GetSSPOutputUnit(ReportPritOut[j].sValueName, appRes.ComponentCalculationResults[appResItr], appPrintOut);
                                    }
                                    dataArray[RowItr].sCalColVal[(int)((itrData / 10) - 2)] = GetSSPOutputValue(ReportPritOut[j], appRes.ComponentCalculationResults[appResItr], appPrintOut);
                                    if (i < ReportPritOut.Count - 1)
                                    {
                                        i++;
                                    }
                                }
                                Console.WriteLine();
                                // Moves to the next row slot. Reading continues only while the
                                // slot is within both TblRowCount and dataArray; otherwise the
                                // inner loop ends.
                                RowItr++;
                                if (RowItr < TableExtraString.TblRowCount)
                                {
                                    if (RowItr < dataArray.Length)
                                    {
                                        continue;
                                    }
                                    break;
                                }
                                break;

                                #endregion
                            }
                            else
                            {
                                #region Dimension Section
                                // The dimension branch follows the same group-heading rule, but
                                // its heading carries this component's CBE sketch and no side
                                // labels.
                                currentIndex = ReportPritOut[i].valueGroup.Index;
                                if (checkIndex != currentIndex)
                                {
                                    val = false;
                                }
                                if (!val)
                                {
                                    groupIndex++;
                                    if (groupIndex >= ReportvalGrps.Count)
                                    {
                                        break;
                                    }
                                    dataArray[RowItr].sHeadCol = ReportvalGrps[groupIndex].sText;
                                    dataArray[RowItr].bGrpHeading = true;
                                    dataArray[RowItr].CBEImage = ((HeatExchangerData)appRes.ComponentCalculationResults[appResItr].UserData).CBESketch;
                                    dataArray[RowItr].sCalColVal = new string[appPrintOut.Columns.Count];
                                    dataArray[RowItr].iIndex = 0;
                                    val = true;
                                    RowItr++;
                                }
                                dataArray[RowItr].iIndex = ReportPritOut[i].iIndex;
                                dataArray[RowItr].iValGroupIndex = ReportPritOut[i].valueGroup.Index;
                                dataArray[RowItr].ValGroup = ReportPritOut[i].valueGroup.Name;
                                dataArray[RowItr].sHeadCol = ReportPritOut[i].sText;
                                dataArray[RowItr].bGrpHeading = false;
                                dataArray[RowItr].sAlignment = ReportPritOut[i].hAlignment.ToString().ToLowerInvariant();
                                dataArray[RowItr].bBold = ReportPritOut[i].bBold;
                                dataArray[RowItr].bMergeValues = ReportPritOut[i].bMergeValues;
                                dataArray[RowItr].CBEImage = ((HeatExchangerData)appRes.ComponentCalculationResults[appResItr].UserData).CBESketch;
                                // Dimension rows always have the unit mm and three values read
                                // from the quote row named by the row text: element 0, element 4,
                                // then elements 2 and 5 joined by a space. The quote row must have
                                // at least six elements, and Q1 must be set.
                                dataArray[RowItr].sUnits = new string[] { "mm" };
                                checkIndex = ReportPritOut[i].valueGroup.Index;
                                string[] rows = Q1.GetRow(dataArray[RowItr].sHeadCol);
                                dataArray[RowItr].sCalColVal = new string[] { rows[0], rows[4], string.Format("{0} {1}", rows[2], rows[5]) };
                                RowItr++;
                                // Stops once either row limit is reached.
                                if (RowItr >= TableExtraString.TblRowCount || RowItr >= dataArray.Length)
                                {
                                    break;
                                }
                                #endregion
                            }
                        }
                        // The report joins the list only after the inner loop completes. The break
                        // then ends the outer loop.
                        report.TblData = dataArray;
                        if (m_ReportWMLList != null)
                        {
                            m_ReportWMLList.Add(report);
                        }
                        break;
                    }
                    #endregion

                    // productIndex is advanced here on success and in the catch on failure, so the
                    // product key stays in step with the component position.
                    productIndex++;
                }
                catch (Exception ex)
                {
                    productIndex++;
                    MessageBox.Show("Error :SetPrintoutContents \n" + ex.Message);
                }
            }
        }


        #endregion

        /// <summary>
        /// Picks the layout for one component from printOut.PrintoutList by name. With more than
        /// two component results, the name is the load-case name from
        /// GetApplicationCalculationDisplayName. Otherwise it depends on the first component's
        /// calculation method or on a "/2S" alias, and falls back to the radiator layout. In those
        /// last three cases the parent's Language is copied onto the found layout, so a missing
        /// layout makes that assignment throw, because Find returns null. When appres is null, pOut
        /// is returned as it was passed.
        /// </summary>
        public PrintOut GetApplicationCalculationPrintoutObject(PrintOut pOut, PrintOut printOut, ApplicationResult appres, CalculationResult calRes, int index)
        {
            if (appres != null)
            {
                // Four load cases share one result set here, and each one is matched by its exact
                // layout name. The found layout keeps its own Language.
                if (appres.ComponentCalculationResults.Count > 2)
                {
                    pOut = printOut.PrintoutList.Find(poutObj => poutObj.Name == GetApplicationCalculationDisplayName(appres, calRes, index));
                }
                else if (appres.ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
                {
                    if (calRes.CalculationMethod.Equals("Evaporator"))
                    {
                        // Within an evaporator result set, the evaporator component maps to the
                        // RefToAir layout and every other component maps to AirToAir.
                        pOut = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.RefToAir");
                        pOut.Language = printOut.Language;
                    }
                    else
                    {
                        pOut = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.AirToAir");
                        pOut.Language = printOut.Language;
                    }
                }
                else if (calRes.HeatExchanger.Alias.Contains("/2S"))
                {
                    // An alias containing "/2S" selects the two-stage layout. Any other component
                    // uses the radiator layout.
                    pOut = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.TwoStage");
                    pOut.Language = printOut.Language;
                }
                else
                {
                    pOut = printOut.PrintoutList.Find(poutObj => poutObj.Name == "SELDALIX.SSP.Radiator");
                    pOut.Language = printOut.Language;
                }
            }
            return pOut;
        }

        /// <summary>
        /// Gives the name that is used both as the component type in the heading and, for more than
        /// two components, as the layout name to find. The checks run in the same order as in
        /// GetApplicationCalculationPrintoutObject, so the two methods must change together.
        /// </summary>
        public string GetApplicationCalculationDisplayName(ApplicationResult appres, CalculationResult calRes, int index)
        {
            string str = string.Empty;

            if (appres != null)
            {
                // Positions 0 to 3 map to the standard load and the three part-load cases. A fifth
                // or later component gets an empty name.
                if (appres.ComponentCalculationResults.Count > 2)
                {
                    if (index == 0)
                    {
                        str = "StandardLoad";
                    }

                    if (index == 1)
                    {
                        str = "PartLoadCase1";
                    }

                    if (index == 2)
                    {
                        str = "PartLoadCase2";
                    }

                    if (index == 3)
                    {
                        str = "PartLoadCase3";
                    }
                    index++;
                }
                else if (appres.ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
                {
                    // The evaporator check reads the first component's method, and then this
                    // component's own method chooses between the two names.
                    if (calRes.CalculationMethod.Equals("Evaporator"))
                    {
                        return "RefToAir";
                    }
                    else
                    {
                        return "AirToAir";
                    }
                }
                // Two stage case
                else if (calRes.HeatExchanger.Alias.Contains("/2S"))
                {
                    // These fixed names are used for the heading only. The layouts found for the
                    // same cases carry the SELDALIX.SSP prefix instead.
                    return "Two Stage Unit";
                }
                else
                {
                    return "Radiator";
                }
            }
            // The empty name is returned when appres is null or when a load-case index is above 3.
            return str;
        }

    }
}
