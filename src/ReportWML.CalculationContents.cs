/*
 * Fills the report's printout state from one calculation result and one printout layout, so that a
 * WML template can be rendered from it. SetPrintoutContents works in a fixed order. It builds the
 * heading, which has special design-type and part-load rules for District Energy, then the
 * fluid-side texts, the visible value groups, the printout rows and images, and the notes and
 * disclaimers. Last, it builds the flat TblData table, which interleaves group-header rows with
 * value rows. It writes the partial class fields Heading, FlSide, ValGroup, PrntOutValue,
 * CBEImageInfo, GenInfo, TblData and conImpactSelecetedData, and later steps read what earlier
 * steps wrote, so the steps cannot be reordered. Bilingual output joins the printout language and
 * the secondary language through GetCombinedString wherever IsBilingual holds.
 */
#region Using Directives

using System;
using System.Text;
using System.Linq;
using ZedGraph;
using System.Windows.Forms;
using System.Collections.Generic;

using static SELDALIX.SSP.Language;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Utilities;
#endregion //Using Directives

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {

        #region :: Methods ::

        /// <summary>
        /// Creates Printc out contents that need to be passed to WML template.
        /// </summary>
        /// <param name="calRes"></param>
        /// <param name="pOut"></param>
        /// <param name="totalFooter"></param>
        public void SetPrintoutContents(CalculationResult calRes, PrintOut pOut, bool totalFooter)
        {
            // Any exception leaves the printout fields filled only up to the failing step, and is
            // shown to the user.
            try
            {
                // Stays null unless a District Energy design branch sets it, and it is read only
                // to build the heading description.
                CalculationType caltype = null;
                CalculationBase activeCalculation = null;
                // Starts empty and is filled from the active calculation's first result just
                // before the disclaimer placeholders read it.
                SSPValueCollection outputValue = new SSPValueCollection();
                // Stays empty unless a District Energy branch builds it. Near the end it is
                // appended to the disclaimer, but only for a weighted load condition.
                string pLTypeDisclaimer = string.Empty;
                // Set when the active calculation's first result is weighted. It makes the
                // DutyRequirements group title get an untranslated THERMALLY WEIGHTED prefix
                // further down.
                bool displayThermalWeightedCycle = false;
                // A new heading on every call, so no heading field from an earlier printout
                // carries over.
                Heading = new PrintoutHeading();
                ////Based on Calculation display nmae needs change the printout heading.
                if (Calculation_Basket.ProductData.DisplayName != null)
                {
                    // District Energy has its own heading and disclaimer rules, while every other
                    // product with a display name takes the generic print description.
                    if (Calculation_Basket.ProductData.DisplayName.Equals("District Energy Application"))
                    {
                        // With the default caller the live active calculation is read. Any other
                        // caller works only from the basket's product data.
                        if (UserControls.FunctionalUtilities.ConnectionImpact.ConnectionImpactWrapper.m_ConnectionImpactCaller == UserControls.FunctionalUtilities.ConnectionImpact.ConnectionImpactCaller.Default)
                        {
                            activeCalculation = MainForm.ActiveCalculation;
                            if (activeCalculation != null)
                            {
                                // Only the first result decides whether the weighted-cycle title
                                // prefix is used.
                                if (((IApplicationOutput)((ApplicationCalculation)activeCalculation).CalculationData).Results[0].isWeightedCalculation)
                                    displayThermalWeightedCycle = true;

                                // Design calculations get a heading built from a calculation type,
                                // and any other type uses the result's print description.
                                if (((DistrictEnergyApplication)((ApplicationCalculation)activeCalculation).CalculationData).CalculationType.Text.Equals("Design"))
                                {
                                    // Plain Design is kept only for an unweighted load on a
                                    // calculation named District Energy Application. A weighted
                                    // load, or any other calculation name, becomes Seasonal
                                    // Design.
                                    if (!ApplicationCalculation_Input.bIsWeightedLoadCondition && MainForm.ActiveCalculation.CalculationName.Equals("District Energy Application"))
                                    {
                                        caltype = new CalculationType("Design");
                                    }
                                    else
                                    {
                                        caltype = new CalculationType("Seasonal Design");
                                    }
                                    // Example: a calculation named District Energy Application
                                    // with a weighted load gives "District Energy Application -
                                    // Seasonal Design". Any other name uses the upper-cased
                                    // calculation method in front instead.
                                    if (MainForm.ActiveCalculation.CalculationName.Equals("District Energy Application"))
                                    {
                                        Heading.sDescription = MainForm.ActiveCalculation.CalculationName + " - " + caltype.Text;
                                    }
                                    else
                                    {
                                        Heading.sDescription = calRes.CalculationMethod.ToUpper() + " - " + caltype.Text;
                                    }
                                }
                                else
                                {
                                    Heading.sDescription = calRes.GetPrintDescription(pOut.Language);
                                }

                                // The first result's output values supply the LMTD and Reynolds
                                // placeholders of the disclaimer below.
                                outputValue = ((DistrictEnergyApplication)((ApplicationCalculation)activeCalculation).CalculationData).Results[0].OutputValues;
                                // {0} and {13} are the part-load type, {1} to {8} alternate LMTD
                                // value and unit, and {9} to {12} are the minimum Reynolds numbers.
                                // Each output key used must exist, or the outer catch ends the
                                // printout fill.
                                if (ApplicationCalculation_Input.bIsWeightedLoadCondition)
                                    pLTypeDisclaimer = string.Format(FormTranslator.PrintoutTranslate("DisclaimerForDE", Properties.Settings.Default.WorkingLanguage, "Selections based thermally on {0} cycle and hydraulically on theoretical peak load. (LMTD performance 100%: {1}{2}, 75% {3}{4}, 50%: {5}{6}, 25%: {7}{8}). Reynolds numbers: 100%: {9}, 75%: {10}, 50%: {11}, 25%: {12}.For questions on {13} cycle contact your local SELDALIX representative."),
                                    ApplicationCalculation_Input.strPartLoadType, outputValue["LMTDStandard"].FormattedValue, outputValue["LMTDStandard"].Unit.Name,
                                    outputValue["LMTDPartLoad1"].FormattedValue, outputValue["LMTDPartLoad1"].Unit.Name, outputValue["LMTDPartLoad2"].FormattedValue, outputValue["LMTDPartLoad2"].Unit.Name, outputValue["LMTDPartLoad3"].FormattedValue, outputValue["LMTDPartLoad3"].Unit.Name,
                                    outputValue["MinReStandard"].FormattedValue,
                                    outputValue["MinRePartLoad1"].FormattedValue,
                                    outputValue["MinRePartLoad2"].FormattedValue,
                                    outputValue["MinRePartLoad3"].FormattedValue,
                                    ApplicationCalculation_Input.strPartLoadType);
                            }
                        }
                        else
                        {
                            // Without a product calculation type this branch sets neither the
                            // description nor the disclaimer, so sDescription keeps the new
                            // heading's initial value.
                            if (Calculation_Basket.ProductData.CalculationType != null)
                            {
                                // In this branch a Design type is always shown as Seasonal Design,
                                // with the upper-cased calculation method in front of it.
                                if (Calculation_Basket.ProductData.CalculationType.Equals("Design"))
                                {
                                    caltype = new CalculationType("Seasonal Design");
                                    Heading.sDescription = calRes.CalculationMethod.ToUpper() + " - " + caltype.Text;
                                }
                                else
                                {
                                    Heading.sDescription = calRes.GetPrintDescription(pOut.Language);    
                                }
                                // This text is only added to the printout if the weighted-load and
                                // calculation-name check near the end also holds.
                                pLTypeDisclaimer = Utils.GetDisclaimerInfoForDE();
                            }
                        }
                    }
                    else
                    {
                        // The two-language description is used only when bilingual printouts are
                        // enabled and the secondary language differs from the printout language.
                        if (Properties.Settings.Default.BilingualPrintoutSupport && pOut.Language != Properties.Settings.Default.SecondaryPrintoutLanguage)
                        {
                            Heading.sDescription = calRes.GetPrintDescription(pOut.Language, Properties.Settings.Default.SecondaryPrintoutLanguage);
                        }
                        else
                        {
                            Heading.sDescription = calRes.GetPrintDescription(pOut.Language);
                        }
                        // A description containing SINGLE MIX replaces whatever was set just above
                        // with the SingleMix display name and the calculation type text.
                        if (calRes.Description != null && calRes.Description.Contains("SINGLE MIX"))
                            Heading.sDescription = Utils.GetCalculationDisplayName("SingleMix") + " - " + calRes.CalculationType.Text;
                    }

                }
                else
                {
                    // Without a display name, the single-language description is used even when
                    // bilingual printouts are enabled.
                    Heading.sDescription = calRes.GetPrintDescription(pOut.Language);
                    if (calRes.Description != null && calRes.Description.Contains("SINGLE MIX"))
                        Heading.sDescription = Utils.GetCalculationDisplayName("SingleMix") + " - " + calRes.CalculationType.Text;
                }


                if (IsBilingual(pOut.Language))
                {
                    Heading.sHeatExchangerLabel = GetCombinedString(pOut.HeatExchangerLabel, FormTranslator.PrintoutTranslate("HeatExchanger", Properties.Settings.Default.SecondaryPrintoutLanguage, pOut.HeatExchangerLabel));
                }
                else
                {
                    Heading.sHeatExchangerLabel = pOut.HeatExchangerLabel;
                }

                Heading.sHeatExchangerAlias = calRes.HeatExchanger.Alias;
                // Plates and Passes fall back to GetSSPOutputValue when the result has no such
                // output. For plates the fallback format joins two values with an x.
                Heading.sPlates = (calRes.OutputValues["Plates"] != null) ? calRes.OutputValues["Plates"].FormattedValue : GetSSPOutputValue("Plates", calRes, pOut, "{0}x{1}");
                Heading.sHeatExchangerXpcSubType = calRes.HeatExchanger.XpcSubtype;
                Heading.sPasses = (calRes.OutputValues["Passes"] != null) ? calRes.OutputValues["Passes"].FormattedValue : GetSSPOutputValue("Passes", calRes, pOut, "");
                // Unlike Plates and Passes, ParallelUnits is read without a null check, so the
                // result must carry this output.
                Heading.fParallelUnits = Convert.ToDouble(calRes.OutputValues["ParallelUnits"].Value);


                // UserData must be a HeatExchangerData, or the cast throws and the outer catch
                // ends the fill.
                string strXpc = ((HeatExchangerData)calRes.UserData).Xpc;
                if (strXpc != null && strXpc.Length > 0)
                {
                    string[] parts = strXpc.Split(new char[] { '*' });
                    // The code string is split on '*' and used only when it gives exactly seven
                    // parts, mapped in order to class, type, size, material, subtype, execution
                    // and pressure. Example: "a*b*c*d*e*f*g" fills all seven, while six or eight
                    // parts leave all seven unset.
                    if (parts.Length == 7)
                    {
                        Heading.HEXpcClass = parts[0];
                        Heading.HEXpcType = parts[1];
                        Heading.HEXpcSize = parts[2];
                        Heading.HEXpcMaterial = parts[3];
                        Heading.HEXpcSubType = parts[4];
                        Heading.HEXpcExecution = parts[5];
                        Heading.HEXpcPressure = parts[6];
                    }
                }

                // Cascade calculations get no flow type. All others show counter-current or
                // co-current according to the result's CounterCurrent flag.
                if (calRes.CalculationMethod.ToString() != "Cascade")
                {
                    Heading.sFlowType = (calRes.CounterCurrent) ? FormTranslator.PrintoutTranslate("CounterCurrent", pOut.Language, "Counter-Current") : FormTranslator.PrintoutTranslate("CoCurrent", SettingsTools.DefaultPrintoutLanguage, "Co-Current");
                }

                // Each connection entry is a string array read by position into Port, NND and
                // Connections, so it needs at least three items. With no entries the field is not
                // assigned here.
                if (Calculation_Basket.ProductData.ConImpactSelectedConnectionInfo.Count > 0)
                {
                    conImpactSelecetedData = new ConnectionImpactSelectedData[Calculation_Basket.ProductData.ConImpactSelectedConnectionInfo.Count];
                    int i = 0;
                    foreach (string[] conVal in Calculation_Basket.ProductData.ConImpactSelectedConnectionInfo)
                    {
                        conImpactSelecetedData[i] = new ConnectionImpactSelectedData();
                        conImpactSelecetedData[i].Port = conVal[0];
                        conImpactSelecetedData[i].NND = conVal[1];
                        conImpactSelecetedData[i].Connections = conVal[2];
                        i++;
                    }
                }

                // One FluidSide per fluid, in the result's fluid order. Null names and texts
                // become empty strings, so the template never receives null.
                FlSide = new FluidSide[calRes.Fluids.Count];
                for (int i = 0; i < calRes.Fluids.Count; i++)
                {
                    FlSide[i] = new FluidSide();
                    FlSide[i].sName = calRes.Fluids[i].Name ?? string.Empty;
                    if (IsBilingual(pOut.Language))
                    {
                        FlSide[i].sText = GetCombinedString(calRes.Fluids[i].GetPrintoutText(pOut.Language),
                            calRes.Fluids[i].GetPrintoutText(Properties.Settings.Default.SecondaryPrintoutLanguage)) ?? string.Empty;
                    }
                    else
                    {
                        FlSide[i].sText = calRes.Fluids[i].GetPrintoutText(pOut.Language) ?? string.Empty;
                    }

                    if (IsBilingual(pOut.Language))
                    {
                        FlSide[i].sFluid = GetCombinedString(calRes.Fluids[i].GetPrintoutFluidName(pOut.Language),
                            calRes.Fluids[i].GetPrintoutFluidName(Properties.Settings.Default.SecondaryPrintoutLanguage)) ?? string.Empty;
                    }
                    else
                    {
                        FlSide[i].sFluid = calRes.Fluids[i].GetPrintoutFluidName(pOut.Language) ?? string.Empty;
                    }

                    // Some fluid categories append a detail to the fluid name. Humid air gets its
                    // concentration to one decimal. Brackish water gets its pressure in bar. Ocean
                    // water entered as chloride concentration gets its pressure for a gas, or
                    // "(Liquid)" otherwise. Other categories keep the plain name.
                    switch (calRes.Fluids[i].Fluid.Category)
                    {
                        case global::SSP.Fluids.FluidCategory.Humid_air:
                            FlSide[i].sFluid += string.Format(" ({0:F1} %)", calRes.Fluids[i].Fluid.Concentration);
                            break;

                        case global::SSP.Fluids.FluidCategory.Ocean_water:
                            if (calRes.Fluids[i].InputType == FluidInputTypes.ChlorideConcentration)
                            {
                                if (calRes.Fluids[i].Fluid.IsGAS)
                                    FlSide[i].sFluid += string.Format(" ({0:F1} bar)", calRes.Fluids[i].Fluid.Pressure / 100000.0);
                                else
                                    FlSide[i].sFluid += " (Liquid)";
                            }
                            break;
                        case global::SSP.Fluids.FluidCategory.Brackish_water:
                            // Pressure is divided by 100000 to show pascals as bar, so 250000
                            // becomes " (2.5 bar)".
                            FlSide[i].sFluid += string.Format(" ({0:F1} bar)", calRes.Fluids[i].Fluid.Pressure / 100000.0);
                            break;
                    }
                }

                // Only visible groups are kept, in layout order until the sort. The header rows of
                // the table take their titles from this list in sequence.
                ValGroup = new List<TblValueGroup>();
                for (int i = 0; i < pOut.ValueGroups.Count; i++)
                {
                    if (displayThermalWeightedCycle && pOut.ValueGroups[i].Name.Equals("DutyRequirements"))
                    {
                        if (pOut.ValueGroups[i].Visible)
                        {
                            if (IsBilingual(pOut.Language))
                            {
                                ValGroup.Add(new TblValueGroup(pOut.ValueGroups[i].Name, pOut.ValueGroups[i].Index, "THERMALLY WEIGHTED " + GetCombinedString(pOut.ValueGroups[i].Text,
                                    FormTranslator.PrintoutTranslate(pOut.ValueGroups[i].Name, Properties.Settings.Default.SecondaryPrintoutLanguage, pOut.ValueGroups[i].Text))));
                            }
                            else
                            {
                                ValGroup.Add(new TblValueGroup(pOut.ValueGroups[i].Name, pOut.ValueGroups[i].Index, "THERMALLY WEIGHTED " + pOut.ValueGroups[i].Text));
                            }
                        }
                    }
                    else
                    {
                        if (pOut.ValueGroups[i].Visible)
                        {
                            if (IsBilingual(pOut.Language))
                            {
                                ValGroup.Add(new TblValueGroup(pOut.ValueGroups[i].Name, pOut.ValueGroups[i].Index, GetCombinedString(pOut.ValueGroups[i].Text,
                                    FormTranslator.PrintoutTranslate(pOut.ValueGroups[i].Name, Properties.Settings.Default.SecondaryPrintoutLanguage, pOut.ValueGroups[i].Text))));
                            }
                            else
                            {
                                ValGroup.Add(new TblValueGroup(pOut.ValueGroups[i].Name, pOut.ValueGroups[i].Index, pOut.ValueGroups[i].Text));
                            }
                        }
                    }
                }
                // Sorted with TblValueGroup's own comparison. The fill loop pairs the n-th group
                // change in PrntOutValue with ValGroup[n], so both lists must order groups alike.
                ValGroup.Sort();

                // The quote extra data supplies the dimension and totals rows, which are looked up
                // by row text or value name.
                QuoteExtraData extraData = Calculation_Basket.ProductData.ExtraDataForQuote;

                PrntOutValue = new List<TblPrintoutValue>();
                TblPrintoutValue tmpPOut;
                for (int i = 0; i < pOut.PrintOutValues.Count; i++)
                {
                    // A value is kept only when its group is visible. The group is looked up by
                    // name, so every value's group must exist in ValueGroups.
                    if (pOut.ValueGroups[pOut.PrintOutValues[i].Group.Name].Visible)
                    {
                        // Non-dimension values are always copied. Dimension values are copied only
                        // if the quote extra data has a row matching their text.
                        if (pOut.PrintOutValues[i].Group.Name != "Dimensions")
                        {
                            if (IsBilingual(pOut.Language))
                            {
                                tmpPOut = new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index,
                                    GetCombinedString(pOut.PrintOutValues[i].Text, FormTranslator.PrintoutTranslate(pOut.PrintOutValues[i].Name, SettingsTools.SecondaryPrintoutLanguage, pOut.PrintOutValues[i].Text)),
                                    pOut.PrintOutValues[i].ValueName, pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment,
                                    pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues);
                                PrntOutValue.Add(tmpPOut);
                            }
                            else
                            {
                                tmpPOut = new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index, pOut.PrintOutValues[i].Text, pOut.PrintOutValues[i].ValueName,
                                pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment, pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues);
                                PrntOutValue.Add(tmpPOut);
                            }
                        }
                        else
                        {
                            string[] extraDataRowDimensions = extraData.GetRow(pOut.PrintOutValues[i].Text);
                            if (extraDataRowDimensions != null)
                            {
                                if (IsBilingual(pOut.Language) && pOut.PrintOutValues[i].Group.Name != "Dimensions")
                                {
                                    PrntOutValue.Add(new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index,
                                        GetCombinedString(pOut.PrintOutValues[i].Text, FormTranslator.PrintoutTranslate(pOut.PrintOutValues[i].Name, Properties.Settings.Default.SecondaryPrintoutLanguage, pOut.PrintOutValues[i].Text)),
                                        pOut.PrintOutValues[i].ValueName, pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment, pOut.PrintOutValues[i].Column,
                                        pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues));
                                }

                                else
                                {
                                    PrntOutValue.Add(new TblPrintoutValue(pOut.PrintOutValues[i].Name, pOut.PrintOutValues[i].Index, pOut.PrintOutValues[i].Text, pOut.PrintOutValues[i].ValueName,
                                       pOut.PrintOutValues[i].Bold, pOut.PrintOutValues[i].Alignment, pOut.PrintOutValues[i].Column, pOut.PrintOutValues[i].Group, pOut.PrintOutValues[i].Format, pOut.PrintOutValues[i].ValueName2, pOut.PrintOutValues[i].MergeValues));
                                }
                            }
                        }
                    }
                }

                // The sort orders by group index, then by row index, with ties broken by name and
                // text. It returns -1 for equal items that differ in name, so entries of one row
                // may come in either order.
                PrntOutValue.Sort((T1, T2) =>
                {
                    // Starts at -1, so the first item sorts first unless one of the branches below
                    // sets another result.
                    int result = -1;
                    if (T2.valueGroup.Index < T1.valueGroup.Index)
                    { result = 1; }
                    else if (T2.valueGroup.Index == T1.valueGroup.Index)
                    {
                        if ((T1.iIndex == T2.iIndex))
                        {
                            if (T1.sName.CompareTo(T2.sName) == 0)
                            { result = T2.sText.CompareTo(T1.sText); }
                        }
                        else
                        {
                            result = T1.iIndex.CompareTo(T2.iIndex);
                        }
                    }
                    return result;
                });

                CBEImageInfo = new List<CBEImage>();
                // Every layout image is copied, whatever its group's visibility, and is then
                // ordered by CBEImage's own comparison.
                for (int i = 0; i < pOut.PrintOutImages.Count; i++)
                {
                    CBEImageInfo.Add(new CBEImage(pOut.PrintOutImages[i].Name, pOut.PrintOutImages[i].Index, pOut.PrintOutImages[i].ImageName,
                        pOut.PrintOutImages[i].SourceClass, pOut.PrintOutImages[i].Alignment, pOut.PrintOutImages[i].Position, pOut.PrintOutImages[i].Group));
                }
                CBEImageInfo.Sort();


                GenInfo = new GeneralInformation();

                // The note is the result note, followed by the warning text on a new line when
                // both exist. For example, note "A" and warning "B" give "A\r\nB".
                StringBuilder sb = new StringBuilder();
                sb.Append(calRes.Note);

                if (calRes.WarningText.Length > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append("\r\n");
                    }
                    sb.Append(calRes.WarningText);
                }

                GenInfo.sNote = sb.ToString();


                //printoutTranslations - new translations method
                if (SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language) && SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Disclaimer"))
                {
                    // The printout language's Disclaimer translation is used when present. It is
                    // combined with the secondary language's entry only when bilingual output
                    // applies and that language also has one. Without a translation, the
                    // disclaimer comes from the settings note.
                    if (SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations.ContainsKey(SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage) && SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage].ContainsKey("Disclaimer") && IsBilingual(pOut.Language))
                    {
                        GenInfo.sDisclaimer = GetCombinedString(SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language]["Disclaimer"],
                            SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage]["Disclaimer"]);
                    }
                    else
                    {
                        GenInfo.sDisclaimer = SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language]["Disclaimer"];
                    }
                    
                }
                else
                {
                    GenInfo.sDisclaimer = Properties.Settings.Default.PrintoutDisclaimerNote;
                }

                //printoutTranslations - new translations method
                if (SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language) && SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Note2"))
                {
                    // Note2 follows the same rule as the disclaimer, but falls back to a fixed
                    // English sentence.
                    if (SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations.ContainsKey(SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage) && SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage].ContainsKey("Note2") && IsBilingual(pOut.Language))
                    {
                        GenInfo.sNote2 = GetCombinedString(SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language]["Note2"],
                            SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage]["Note2"]);
                    }
                    else
                    {
                        GenInfo.sNote2 = SELDALIX.SSP.Database.GetDatabase().PrintoutTranslations[pOut.Language]["Note2"];
                    }
                    
                }
                else
                {
                    GenInfo.sNote2 = "*Excluding pressure drop in connections.";
                }

                // The same check as the heading's Design choice, so the part-load text is added
                // only for a weighted load on a calculation with this exact name.
                if (ApplicationCalculation_Input.bIsWeightedLoadCondition && MainForm.ActiveCalculation.CalculationName.Equals("District Energy Application"))
                    GenInfo.sDisclaimer += pLTypeDisclaimer;

                // Counts the distinct row indexes in the sorted PrntOutValue by counting changes
                // between neighbours. For example, indexes 10, 10, 20, 30, 30 give 3. An empty
                // list throws at index 0, and the outer catch ends the fill.
                int iRowCount = 1, val2, val1 = PrntOutValue[0].iIndex;
                for (int i = 1; i < PrntOutValue.Count; i++, val1 = val2)
                {
                    val2 = PrntOutValue[i].iIndex;
                    if (val1 != val2)
                        iRowCount++;
                }
                // Row count = value rows + one header per group + one gap between each pair of
                // groups + one per image. For example, 3 value rows, 2 groups and 1 image give 3 +
                // 2 + 1 + 1 = 7.
                GenInfo.TblRowCount = iRowCount + ValGroup.Count + (ValGroup.Count - 1) + CBEImageInfo.Count;
                // Two columns in addition to one per layout column.
                GenInfo.TblColumnCount = 2 + pOut.Columns.Count;
                // One side caption per layout column. These captions are repeated as the column
                // values of each non-dimension group header row.
                GenInfo.TblSide = new string[pOut.Columns.Count];

                for (int i = 0; i < pOut.Columns.Count; i++)
                {
                    string str = string.Empty;
                    // A column whose text contains 1a/1b takes the Side 1a/1b translation. Other
                    // columns read the printout translation by column name, so that entry must
                    // exist for the printout language, and also for the secondary language when
                    // bilingual and the primary entry is non-empty.
                    if (pOut.Columns[i].Text.Contains("1a/1b"))
                    {
                        str = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                        GenInfo.TblSide[i] = FormTranslator.Translate(str, pOut.Language, "Side 1");
                    }
                    else
                        if (IsBilingual(pOut.Language) && !Database.GetDatabase().PrintoutTranslations[pOut.Language][pOut.Columns[i].Name].Equals(string.Empty))
                        {
                            GenInfo.TblSide[i] = GetCombinedString(Database.GetDatabase().PrintoutTranslations[pOut.Language][pOut.Columns[i].Name],
                                Database.GetDatabase().PrintoutTranslations[SELDALIX.SSP.Properties.Settings.Default.SecondaryPrintoutLanguage][pOut.Columns[i].Name]);
                        }
                        else
                        {
                            GenInfo.TblSide[i] = Database.GetDatabase().PrintoutTranslations[pOut.Language][pOut.Columns[i].Name];
                        }
                }

                // Date and Page fall back to the English words when the language has no
                // translation.
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language) && Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Date"))
                {
                    GenInfo.sDate = Database.GetDatabase().PrintoutTranslations[pOut.Language]["Date"];
                }
                else
                {
                    GenInfo.sDate = "Date";
                }

                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(pOut.Language) && Database.GetDatabase().PrintoutTranslations[pOut.Language].ContainsKey("Page"))
                {
                    GenInfo.sPage = Database.GetDatabase().PrintoutTranslations[pOut.Language]["Page"];
                }
                else
                {
                    GenInfo.sPage = "Page";
                }

                // TblData holds only value rows plus group headers, which is fewer than
                // TblRowCount when there are gaps or images. That is why the fill loop checks both
                // bounds.
                TblData = new TableData[iRowCount + ValGroup.Count];
                for (int i = 0; i < (iRowCount + ValGroup.Count); i++)
                {
                    TblData[i] = new TableData();
                }

                // bGrpFlag tells whether the current group's header has been written, iGroup is
                // the last ValGroup title used, and val is the group index of the last value row.
                bool bGrpFlag = false;
                int iGroup = -1;
                int val = 0, iValGroupIndex = 0;

                // The inner loop walks PrntOutValue once and advances the row index i itself, and
                // the break after it ends this outer loop. So the outer loop makes a single pass,
                // and it only sets up i = 0.
                for (int i = 0; i < GenInfo.TblRowCount; i++)
                {
                    for (int j = 0; j < PrntOutValue.Count; j++)
                    {
                        // && binds tighter than ||, so this branch takes Totals rows, plus
                        // non-dimension rows whose output exists in the result. Dimension rows and
                        // values missing from the result go to the else branch.
                        if (PrntOutValue[j].valueGroup.Name == "Totals" || PrntOutValue[j].valueGroup.Name != "Dimensions" && calRes.OutputValues[PrntOutValue[j].sValueName] != null)
                        {
                            #region Set Group Header
                            iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                            // A changed group index starts a new group. The next ValGroup title is
                            // written as a header row, with the side captions as its values, and i
                            // moves past it. If the titles run out, the inner loop stops.
                            if (val != iValGroupIndex)
                            {
                                bGrpFlag = false;
                            }
                            if (bGrpFlag == false)
                            {
                                iGroup++;
                                if (iGroup >= ValGroup.Count)
                                    break;
                                TblData[i].sHeadCol = ValGroup[iGroup].sText;
                                TblData[i].bGrpHeading = true;
                                TblData[i].sCalColVal = new string[pOut.Columns.Count];

                                TblData[i].iIndex = 0;
                                for (int m = 0; m < pOut.Columns.Count; m++)
                                    TblData[i].sCalColVal[m] = GenInfo.TblSide[m];

                                bGrpFlag = true;
                                i++;
                            }
                            #endregion

                            TblData[i].iIndex = PrntOutValue[j].iIndex;
                            TblData[i].iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                            TblData[i].ValGroup = PrntOutValue[j].valueGroup.Name;
                            TblData[i].sHeadCol = PrntOutValue[j].sText;

                            // Row index 110 loses its last character when no total footer is
                            // printed, so "abc*" becomes "abc". The text must not be empty here.
                            if (PrntOutValue[j].iIndex == 110 && totalFooter == false)
                                TblData[i].sHeadCol = TblData[i].sHeadCol.Remove(TblData[i].sHeadCol.Length - 1);
                            TblData[i].bGrpHeading = false;
                            TblData[i].sAlignment = PrntOutValue[j].hAlignment.ToString().ToLowerInvariant();
                            TblData[i].bBold = PrntOutValue[j].bBold;
                            TblData[i].bMergeValues = PrntOutValue[j].bMergeValues;

                            int index = 0;
                            TblData[i].sUnits = new string[pOut.Columns.Count];

                            if (TblData[i].sUnits != null)
                            {
                                // Only unit slot 0 is set here. Totals take item 4 of their extra
                                // data row, and other groups take the unit from GetSSPOutputUnit.
                                if (PrntOutValue[j].valueGroup.Name == "Totals")
                                {
                                    TblData[i].sUnits[index] = extraData.GetRow(PrntOutValue[j].sValueName)[4];
                                }
                                else
                                {
                                    TblData[i].sUnits[index] = GetSSPOutputUnit(PrntOutValue[j].sValueName, calRes, pOut);
                                }

                            }

                            val = PrntOutValue[j].valueGroup.Index;
                            TblData[i].sCalColVal = new string[pOut.Columns.Count];

                            // Layout column indexes map to value slots by k / 10 - 2 with integer
                            // division, so 20 goes to slot 0, 30 to slot 1 and 35 also to slot 1.
                            int k = PrntOutValue[j].column.Index;

                            // Totals put item 2 of their extra data row into slot 1 and go
                            // straight to the next row, with no merging of later entries.
                            if (PrntOutValue[j].valueGroup.Name == "Totals")
                            {
                                TblData[i].sCalColVal[1] = extraData.GetRow(PrntOutValue[j].sValueName)[2];
                                i++; continue;
                            }

                            TblData[i].sCalColVal[(k / 10) - 2] = GetSSPOutputValue(PrntOutValue[j], calRes, pOut);
                            // Up to two following entries with the same row index and group index
                            // are folded into this row, each into its own column slot. j is
                            // advanced past each one so it is not written again as a row.
                            int h = j + 1;

                            if (h < PrntOutValue.Count && PrntOutValue[h].iIndex == PrntOutValue[j].iIndex
                                && PrntOutValue[h].valueGroup.Index == PrntOutValue[j].valueGroup.Index)
                            {
                                k = PrntOutValue[h].column.Index;
                                TblData[i].bMergeValues = PrntOutValue[h].bMergeValues;
                                TblData[i].ValGroup = PrntOutValue[h].valueGroup.Name;

                                if (TblData[i].sUnits != null)
                                {
                                    // Units of merged entries go to unit slot 1, beside the first
                                    // entry's unit in slot 0.
                                    TblData[i].sUnits[index + 1] = GetSSPOutputUnit(PrntOutValue[h].sValueName, calRes, pOut);
                                }

                                TblData[i].sCalColVal[(k / 10) - 2] = GetSSPOutputValue(PrntOutValue[h], calRes, pOut);
                                if (j < PrntOutValue.Count - 1)
                                {
                                    j++;
                                }
                            }
                            // Because j was advanced to the first merged entry, this second check
                            // compares the next entry with that merged one.
                            h++;
                            if (h < PrntOutValue.Count && PrntOutValue[h].iIndex == PrntOutValue[j].iIndex
                                && PrntOutValue[h].valueGroup.Index == PrntOutValue[j].valueGroup.Index)
                            {
                                k = PrntOutValue[h].column.Index;
                                TblData[i].bMergeValues = PrntOutValue[h].bMergeValues;
                                TblData[i].ValGroup = PrntOutValue[h].valueGroup.Name;

                                if (TblData[i].sUnits != null)
                                {
                                    TblData[i].sUnits[index + 1] = GetSSPOutputUnit(PrntOutValue[h].sValueName, calRes, pOut);
                                }
                                TblData[i].sCalColVal[(k / 10) - 2] = GetSSPOutputValue(PrntOutValue[h], calRes, pOut);

                                if (j < PrntOutValue.Count - 1)
                                {
                                    j++;
                                }
                            }
                            Console.WriteLine();
                            i++;
                            // Stop when either the planned row count or the table's length is
                            // reached.
                            if (i >= GenInfo.TblRowCount)
                                break;
                            if (i >= TblData.Length)
                                break;
                            continue;
                        }
                        else
                        {
                            // Dimension rows. A failure here, such as no extra data row for the
                            // text, is swallowed and the walk goes on with the next entry. i keeps
                            // any advance already made for a header.
                            try
                            {
                                #region Set Group Header
                                iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                                if (val != iValGroupIndex)
                                {
                                    bGrpFlag = false;
                                }
                                if (bGrpFlag == false)
                                {
                                    iGroup++;
                                    if (iGroup >= ValGroup.Count)
                                        break;
                                    TblData[i].sHeadCol = ValGroup[iGroup].sText;
                                    TblData[i].bGrpHeading = true;

                                    // The dimension group header carries the CBE sketch from the
                                    // heat exchanger data. Its column values stay unset, unlike
                                    // the side captions used for other groups.
                                    TblData[i].CBEImage = ((HeatExchangerData)calRes.UserData).CBESketch;

                                    TblData[i].sCalColVal = new string[pOut.Columns.Count];

                                    TblData[i].iIndex = 0;

                                    bGrpFlag = true;
                                    i++;
                                }
                                #endregion

                                TblData[i].iIndex = PrntOutValue[j].iIndex;
                                TblData[i].iValGroupIndex = PrntOutValue[j].valueGroup.Index;
                                TblData[i].ValGroup = PrntOutValue[j].valueGroup.Name;
                                TblData[i].sHeadCol = PrntOutValue[j].sText;
                                TblData[i].bGrpHeading = false;
                                TblData[i].sAlignment = PrntOutValue[j].hAlignment.ToString().ToLowerInvariant();
                                TblData[i].bBold = PrntOutValue[j].bBold;
                                TblData[i].bMergeValues = PrntOutValue[j].bMergeValues;

                                TblData[i].CBEImage = ((HeatExchangerData)calRes.UserData).CBESketch;
                                // Dimension rows always use millimetres as their single unit.
                                TblData[i].sUnits = new string[] { "mm" };

                                val = PrntOutValue[j].valueGroup.Index;

                                string[] temp = extraData.GetRow(TblData[i].sHeadCol);
                                // The extra data row needs at least six items. A row {a, b, c, d,
                                // e, f} gives the values {a, e, "c f"}.
                                TblData[i].sCalColVal = new string[] { temp[0], temp[4], string.Format("{0} {1}", temp[2], temp[5]) };

                                i++;
                                if (i >= GenInfo.TblRowCount || i >= TblData.Length)
                                    break;

                                continue;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // Reached once the inner walk ends, so every row is filled in that single
                    // pass.
                    break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Error :SetPrintoutContents \n" + ex.Message);
            }
        }

        #endregion Methods
    }
}
