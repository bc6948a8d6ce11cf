/*
 * Builds and opens print previews for calculation and application results. Each CreatePrintout
 * overload clears bold marking and re-applies it to printout values whose matching input has an SI
 * value. It then gathers the quote rows whose seventh column is "Totals" into a "TOTALS" value
 * group, sets which value groups are visible, and passes a result and a PrintOut to
 * PrintPreviewWML.PreviewReport. The ICalculation overloads write translated text into the
 * selected result's warnings before the preview and restore the default text afterwards. The
 * IApplication overloads choose a child printout from PrintoutList by application name or by
 * properties of the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SELDALIX.SSP.UserControls;
using SSP.CBEEngine.GENERAL;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Stateless helper; every call reworks the totals, bold flags and value group visibility
    /// stored on the PrintOut objects of the CalculationBase it is given, so these settings carry
    /// over into later previews of the same calculation.
    /// </summary>
    internal static class PrintWML
    {
        #region Methods (4) 

        // Public Methods (4) 

        public static void CreatePrintout(bool totalFooter, ICalculation iCalc, CalculationBase calc, int rowIndex)
        {
            // The PrintPreview is only handed to PrintPreviewWML, which does the report work.
            PrintPreview pv = new PrintPreview();
            PrintPreviewWML ppv = new PrintPreviewWML(pv);
            // Bold marking is applied before the product basket check, so it holds on both paths
            // below.
            SetupBoldPrintouts(calc, iCalc.InputValues);

            #region Calculation from Product basket
            // When the connection impact wrapper records ProductBrowser as its caller, the preview
            // is built from the product basket result. iCalc's Results and rowIndex are not read
            // on this path, and no warnings are translated or reset.
            if (SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact.
                ConnectionImpactWrapper.m_ConnectionImpactCaller.Equals(
                SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact.
                ConnectionImpactCaller.ProductBrowser))
            {
                // On this path the totals come from the basket result, not from
                // calc.ExtraDataQuote. It builds the max/min dimension list and passes it to
                // SetDimensionalDataForPB to get a fresh quote list.
                CalculationResult calcFromPB = MainForm.GetCalcResultFromProductBasket();

                // Set the totals and the dimensions
                HTMLContent extra = new HTMLContent(calc.DimValues, calc.PrintOuts[0]);
                ApplicationCalculation_Result set_dim_table = new ApplicationCalculation_Result();
                List<System.Collections.Generic.KeyValuePair<string, List<string[]>>> val_main = new List<KeyValuePair<string, List<string[]>>>(
                set_dim_table.CreateMaxMinDimensionList(calcFromPB, null));
                QuoteExtraData quote = extra.SetDimensionalDataForPB(calcFromPB, val_main);
                List<string[]> tempList = quote.GetList;
                // Each quote row must have at least seven entries, because index 6 holds the
                // section tag used to select the totals rows.
                List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                {
                    return kvp[6] == "Totals";
                }));
                // AddTotalsToPrintOut needs the printout to already have a "Dimensions" value
                // group, since the totals group index is derived from it.
                AddTotalsToPrintOut(calc.PrintOuts[0], totalsList);
                // All five flag groups are shown, so a full printout follows any earlier partial
                // one.
                SetVisiblityOfValueGroups(calc.PrintOuts[0], true, true, true, true, true);
                // Unlike the calls further down, this PreviewReport overload also receives the
                // calculation name.
                ppv.PreviewReport(calcFromPB, calc.PrintOuts[0], totalFooter, iCalc.Name);
                return;
            }
            #endregion

            // A preview is only shown when the calculation has at least one result; rowIndex must
            // then be a valid index into Results.
            if (iCalc != null && ((ICalculationOutput)iCalc).Results.Count > 0)
            {
                // Warnings are translated before the preview is rendered and reset right after it,
                // so the translated text is in place only during PreviewReport.
                TranslateWarnings(iCalc, rowIndex);

                // Set the totals
                List<string[]> tempList = calc.ExtraDataQuote.GetList;
                List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                {
                    return kvp[6] == "Totals";
                }));
                AddTotalsToPrintOut(calc.PrintOuts[0], totalsList);
                SetVisiblityOfValueGroups(calc.PrintOuts[0], true, true, true, true, true);

                // The row chosen by rowIndex is the result shown; all other rows are left
                // untouched.
                ppv.PreviewReport(((ICalculationOutput)iCalc).Results[rowIndex], calc.PrintOuts[0], totalFooter, iCalc.Name);
                // Without this reset the warnings would keep the printout language text in the
                // rest of the program.
                ResetWarningsToDefaultLang(iCalc, rowIndex);
            }
        }


        // Overloaded method, used when printing a specific part of the printout
        public static void CreatePrintout(bool totalFooter, string PrintType, ICalculation iCalc, CalculationBase calc, int rowIndex)
        {
            PrintPreview pv = new PrintPreview();
            PrintPreviewWML ppv = new PrintPreviewWML(pv);
            // This overload has no null or empty-results check, so iCalc must be non-null and
            // Results must contain rowIndex.
            SetupBoldPrintouts(calc, iCalc.InputValues);

            TranslateWarnings(iCalc, rowIndex);

            // Set the totals
            List<string[]> tempList = calc.ExtraDataQuote.GetList;
            List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
            {
                return kvp[6] == "Totals";
            }));
            AddTotalsToPrintOut(calc.PrintOuts[0], totalsList);

            // An unrecognised PrintType changes no visibility flags, so the groups keep whatever
            // visibility an earlier call left on this printout.
            if (PrintType == "All")
            { SetVisiblityOfValueGroups(calc.PrintOuts[0], true, true, true, true, true); }
            else if (PrintType == "Technical")
            { SetVisiblityOfValueGroups(calc.PrintOuts[0], true, true, true, false, false); }
            else if (PrintType == "Dimensions")
            { SetVisiblityOfValueGroups(calc.PrintOuts[0], false, false, false, true, false); }
            else if (PrintType == "Totals")
            { SetVisiblityOfValueGroups(calc.PrintOuts[0], false, false, false, false, true); }

            // The row's warnings are still translated while this preview runs; they are restored
            // on the next line.
            ppv.PreviewReport(((ICalculationOutput)iCalc).Results[rowIndex], calc.PrintOuts[0], totalFooter);

            ResetWarningsToDefaultLang(iCalc, rowIndex);
        }


        /// <summary>
        /// Overloaded method, used when printing a printout for IApplications
        /// </summary>
        public static void CreatePrintout(bool totalFooter, IApplication iApp, CalculationBase calc, object selectedResult)
        {

            // Any exception thrown while building or showing the preview is caught, and the method
            // then returns without a preview.
            try
            {
                PrintPreview pv = new PrintPreview();
                // An ApplicationResult is printed with the top-level printout and its child
                // printouts. Any other result is printed with a single child printout.
                if (selectedResult is ApplicationResult)
                {
                    PrintPreviewWML ppv = new PrintPreviewWML(pv);

                    PrintOut printOut = null;

                    printOut = calc.PrintOuts[0];

                    SetupBoldPrintouts(calc, iApp.InputValues);


                    TranslateWarnings(iApp, selectedResult);

                    // Set the totals
                    if (printOut.PrintoutList.Count > 2)
                    {
                        // Totals are not set on the last printout in the list
                        for (int i = 0; i < printOut.PrintoutList.Count - 1; i++)
                        {
                            // Basket products are keyed by the child index as a string ("0", "1",
                            // …), so a product must exist under the key for every child processed.
                            List<string[]> tempList = Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote.GetList;
                            List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                            {
                                return kvp[6] == "Totals";
                            }));
                            AddTotalsToPrintOut(printOut.PrintoutList[i], totalsList);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < printOut.PrintoutList.Count; i++)
                        {
                            List<string[]> tempList = Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote.GetList;
                            List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                            {
                                return kvp[6] == "Totals";
                            }));
                            AddTotalsToPrintOut(printOut.PrintoutList[i], totalsList);
                        }
                    }
                    // Only District Energy gets its visibility changed here, and only on the
                    // top-level printout: technical groups are shown, and dimensions and totals
                    // are hidden.
                    if (iApp.Name.Equals("District Energy Application"))
                    {
                        SetVisiblityOfValueGroups(printOut, true, true, true, false, false);
                    }

                    ppv.PreviewReport((ApplicationResult)selectedResult, printOut, totalFooter);
                }

                else
                {
                    PrintPreviewWML ppv = new PrintPreviewWML(pv);

                    PrintOut printOut = null;

                    // The child printout is picked per application, and it inherits the language
                    // of the top-level printout. For any other application name printOut stays
                    // null.
                    switch (iApp.Name)
                    {
                        case "District Energy Application":
                        #region Set printout position for MSquare or MHeader

                            // A boxed int 0 passed as selectedResult means the result is taken
                            // from the product basket.
                            if (selectedResult.Equals(0))
                            {
                                selectedResult = MainForm.GetCalcResultFromProductBasket();
                            }
                            printOut = calc.PrintOuts[0].PrintoutList[0];
                            printOut.Language = calc.PrintOuts[0].Language;
                            break;
                        #endregion
                        case "Two Stage Application":
                         #region Set printout position for 2S or 2B
                            // A heat exchanger alias containing "2S" selects the first child
                            // printout; any other alias selects the second.
                            if (((CalculationResult)selectedResult).HeatExchanger.Alias.Contains("2S"))
                            {
                                printOut = calc.PrintOuts[0].PrintoutList[0];
                                printOut.Language = calc.PrintOuts[0].Language;
                            }
                            else
                            {
                                printOut = calc.PrintOuts[0].PrintoutList[1];
                                printOut.Language = calc.PrintOuts[0].Language;
                            }
                         #endregion
                            break;
                        case "Air Dryer Application":
                            #region Set printout position for A(E)C or A(C)C

                            // A calculation method of "Evaporator" selects the first child
                            // printout; any other method selects the second.
                            if (((CalculationResult)selectedResult).CalculationMethod.Equals("Evaporator"))
                            {
                                printOut = calc.PrintOuts[0].PrintoutList[0];
                                printOut.Language = calc.PrintOuts[0].Language;
                            }
                            else
                            {
                                printOut = calc.PrintOuts[0].PrintoutList[1];
                                printOut.Language = calc.PrintOuts[0].Language;
                            }

                            #endregion
                            break;
                    }

                    SetupBoldPrintouts(calc, iApp.InputValues);


                    // For a CalculationResult this call does not change the warning texts, so no
                    // reset follows the preview.
                    TranslateWarnings(iApp, selectedResult);

                    // Set the totals

                    List<string[]> totals = null;
                    List<string[]> list = null;
                    // For District Energy with no quote rows on calc, the totals are built from
                    // the selected result in the same way as the product basket path. Otherwise
                    // calc's own quote rows are used.
                    if (iApp.Name.Equals("District Energy Application") && calc.ExtraDataQuote.GetList.Count.Equals(0))
                    {
                        HTMLContent extra = new HTMLContent(calc.DimValues, calc.PrintOuts[0]);
                        ApplicationCalculation_Result set_dim_table = new ApplicationCalculation_Result();
                        List<System.Collections.Generic.KeyValuePair<string, List<string[]>>> val_main = new List<KeyValuePair<string, List<string[]>>>(
                            set_dim_table.CreateMaxMinDimensionList(
                            (CalculationResult)selectedResult, null));
                         QuoteExtraData quote = extra.SetDimensionalDataForPB((CalculationResult)selectedResult, val_main);
                         list = quote.GetList;
                         totals = list.FindAll(((string[] kvp) =>
                        {
                            return kvp[6] == "Totals";
                        }));
                    }
                    else
                    {
                        
                        list = calc.ExtraDataQuote.GetList;
                        totals = list.FindAll(((string[] kvp) =>
                        {
                            return kvp[6] == "Totals";
                        }));
                    }
                    AddTotalsToPrintOut(printOut, totals);


                    // Here selectedResult must be a CalculationResult, either the one passed in or
                    // the basket result taken above.
                    ppv.PreviewReport((CalculationResult)selectedResult, printOut, totalFooter);
                }
            }
            catch (Exception)
            {
                
            }
        }


        // Overloaded method, used when printing a printout for IApplications (specific section)
        public static void CreatePrintout(bool totalFooter, string PrintType, IApplication iApp, CalculationBase calc, object selectedResult)
        {
            // This overload has no try/catch, so exceptions reach the caller.
            PrintPreview pv = new PrintPreview();
            if (selectedResult is ApplicationResult)
            {
                PrintPreviewWML ppv = new PrintPreviewWML(pv);

                PrintOut printOut = null;
                printOut = calc.PrintOuts[0];

                SetupBoldPrintouts(calc, iApp.InputValues);

                 TranslateWarnings(iApp, selectedResult);

                // Set the totals
                for (int i = 0; i < printOut.PrintoutList.Count; i++)
                {
                    switch (iApp.Name)
                    {
                        case "District Energy Application":
                            {
                                List<string[]> tempList = Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote.GetList;
                                List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                                {
                                    return kvp[6] == "Totals";
                                }));
                                AddTotalsToPrintOut(printOut.PrintoutList[i], totalsList);
                                break;
                            }
                        default:
                            {
                                if (i < 2)
                                {
                                    List<string[]> tempList = Calculation_Basket.SystemData.Products[i.ToString()].ExtraDataForQuote.GetList;
                                    List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                                    {
                                        return kvp[6] == "Totals";
                                    }));
                                    AddTotalsToPrintOut(printOut.PrintoutList[i], totalsList);
                                }
                                break;
                            }
                    }
                    // The switch tests the top-level printout's name, so every iteration takes the
                    // same branch.
                    switch (printOut.Name)
                    {
                        // set print out value groups visiblilites for District Energy
                        case "DistrictEnergyApplication":
                            // For District Energy, visibility is set on the top-level printout,
                            // and only for "Technical" and "Weighted Load"; any other PrintType
                            // leaves it unchanged.
                            if (PrintType == "Technical")
                            {
                                SetVisiblityOfValueGroups(printOut, true, true, true, false, false);
                            }
                            else if (PrintType == "Weighted Load")
                            {
                                SetVisiblityOfValueGroups(printOut, false, false, false, false, true);
                            }
                            break;
                            // set print out value groups visiblilites for the rest
                        default:
                            // For the other applications, visibility is set on each child printout
                            // in turn, using the same PrintType mapping as the ICalculation
                            // overload.
                            if (PrintType == "All")
                            { SetVisiblityOfValueGroups(printOut.PrintoutList[i], true, true, true, true, true); }
                            else if (PrintType == "Technical")
                            { SetVisiblityOfValueGroups(printOut.PrintoutList[i], true, true, true, false, false); }
                            else if (PrintType == "Dimensions")
                            { SetVisiblityOfValueGroups(printOut.PrintoutList[i], false, false, false, true, false); }
                            else if (PrintType == "Totals")
                            { SetVisiblityOfValueGroups(printOut.PrintoutList[i], false, false, false, false, true); }
                            break;
                    }
                }

                ppv.PreviewReport((ApplicationResult)selectedResult, printOut, totalFooter);
            }

            else
            {
                // The cast requires a CalculationResult. This branch sets no printout language and
                // no bold marking.
                CalculationResult calcResult = (CalculationResult)selectedResult;
                PrintPreviewWML ppv = new PrintPreviewWML(pv);

                PrintOut printOut = null;
                // The alias test runs first: "2S" or the "Evaporator" method selects the first
                // child, and everything else selects the second.
                if (calcResult.HeatExchanger.Alias.Contains("2S"))
                {
                    printOut = calc.PrintOuts[0].PrintoutList[0];
                }
                else if (calcResult.CalculationMethod.Equals("Evaporator"))
                {
                    printOut = calc.PrintOuts[0].PrintoutList[0];
                }
                else
                {
                    printOut = calc.PrintOuts[0].PrintoutList[1];
                }

                TranslateWarnings(iApp, selectedResult);
                // Set the totals
                List<string[]> tempList = calc.ExtraDataQuote.GetList;
                List<string[]> totalsList = tempList.FindAll(((string[] kvp) =>
                {
                    return kvp[6] == "Totals";
                }));
                // Totals come from calc's own quote rows here, with no basket lookup.
                AddTotalsToPrintOut(printOut, totalsList);

                if (PrintType == "All")
                { SetVisiblityOfValueGroups(printOut, true, true, true, true, true); }
                else if (PrintType == "Technical")
                { SetVisiblityOfValueGroups(printOut, true, true, true, false, false); }
                else if (PrintType == "Dimensions")
                { SetVisiblityOfValueGroups(printOut, false, false, false, true, false); }
                else if (PrintType == "Totals")
                { SetVisiblityOfValueGroups(printOut, false, false, false, false, true); }

                ppv.PreviewReport(calcResult, printOut, totalFooter);
            }
        }
        #endregion Methods 

        #region Methods (7) 

        // Private Methods (7) 

        private static string GetClassName(object obj)
        {
            // With object's default ToString this is the full type name, and the text after the
            // last dot is the short class name; for "A.B.TankWarning" it returns "TankWarning".
            // With no dot, LastIndexOf gives -1, so the whole string is returned.
            string fullName = obj.ToString();
            return fullName.Substring(fullName.LastIndexOf('.') + 1);
        }


        ///<summary>Translates ExpansionTank warnings</summary>
        private static void TranslateWarnings(ICalculation iCalc, int rowIndex)
        {
            // The printout language comes from settings. If the database holds no translations for
            // it, every warning keeps its current text.
            string language = SettingsTools.DefaultPrintoutLanguage;

            if (Database.GetDatabase().WarningsTranslations.ContainsKey(language))
            {
                Dictionary<string, string> translations = Database.GetDatabase().WarningsTranslations[language];

                for (int i = 0; i < ((ICalculationOutput)iCalc).Results[rowIndex].Warnings.Count; i++)
                {
                    // Translations are keyed by the warning's short class name, so warnings of the
                    // same type all get the same translated body.
                    string warningName = GetClassName(((ICalculationOutput)iCalc).Results[rowIndex].Warnings[i]);

                    // A warning type with no entry in the translation table keeps its current
                    // text.
                    if (translations.ContainsKey(warningName))
                    {
                        ((ICalculationOutput)iCalc).Results[rowIndex].Warnings[i].WarningTextBody = translations[warningName];
                    }
                }
            }
        }

        ///<summary>Translates applicationResult warnings</summary>
        private static void TranslateWarnings(IApplication iApp, object selectedResult)
        {
            // Application results are returned from unchanged.
            if (selectedResult is ApplicationResult)
                return;
           
            CalculationResult calcResult = selectedResult as CalculationResult;

            foreach (Warning warning in calcResult.Warnings)
            {
               
            }
        }

        ///<summary>Resets the translated warnings to the defalut (english) language</summary>
        private static void ResetWarningsToDefaultLang(ICalculation iCalc, int rowIndex)
        {
            // Every warning of the row is reset to DefaultWarningTextBody, whether or not it was
            // translated.
            for (int i = 0; i < ((ICalculationOutput)iCalc).Results[rowIndex].Warnings.Count; i++)
            {
                ((ICalculationOutput)iCalc).Results[rowIndex].Warnings[i].WarningTextBody = ((ICalculationOutput)iCalc).Results[rowIndex].Warnings[i].DefaultWarningTextBody;
            }
        }

        ///<summary>For Setting the visible valuegroups within a  printout</summary>
        private static void SetVisiblityOfValueGroups(PrintOut printOut, bool bPhysicalProp, bool bPlateHeatExch, bool bDutyReq, bool bDimensions, bool bTotals)
        {
            // Each value group is set only when the printout has one under that name. PreStage,
            // AfterStage and DutyRequirements_ADWIS follow the first flag, and LMTD_DE follows the
            // totals flag.
            if(printOut.ValueGroups["PhysicalProperties"] != null)
                printOut.ValueGroups["PhysicalProperties"].Visible = bPhysicalProp;

            if (printOut.ValueGroups["DutyRequirements"] != null)
                printOut.ValueGroups["DutyRequirements"].Visible = bPlateHeatExch;

            if (printOut.ValueGroups["PlateHeatExchanger"] != null)
                printOut.ValueGroups["PlateHeatExchanger"].Visible = bDutyReq;

            if (printOut.ValueGroups["Dimensions"] != null)
                printOut.ValueGroups["Dimensions"].Visible = bDimensions;

            if (printOut.ValueGroups["Totals"] != null)
                printOut.ValueGroups["Totals"].Visible = bTotals;

            if (printOut.ValueGroups["PreStage"] != null)
                printOut.ValueGroups["PreStage"].Visible = bPhysicalProp;

            if (printOut.ValueGroups["AfterStage"] != null)
                printOut.ValueGroups["AfterStage"].Visible = bPhysicalProp;

            if (printOut.ValueGroups["DutyRequirements_ADWIS"] != null)
                printOut.ValueGroups["DutyRequirements_ADWIS"].Visible = bPhysicalProp;

            if (printOut.ValueGroups["LMTD_DE"] != null)
                printOut.ValueGroups["LMTD_DE"].Visible = bTotals;
        }
        private static void AddTotalsToPrintOut(PrintOut printOut, List<string[]> ListTotals)
        {


            // The printout must have a "Dimensions" group. The totals group is given the
            // Dimensions index minus 5; for example, Dimensions at 40 gives Totals at 35.
            int newIndex = printOut.ValueGroups["Dimensions"].Index - 5;
            ValueGroup vg = new ValueGroup("Totals", newIndex, "TOTALS", true, printOut);

            // An existing "Totals" group is kept, so repeated calls do not add a second group.
            if (printOut.ValueGroups[vg.Name] == null)
                printOut.ValueGroups.Add(vg);

            // count is incremented before use, so the first row gets 4010 and column position 20,
            // and the second gets 4020 and 30.
            int count = 0;
            foreach (string[] pValues in ListTotals)
            {
                count++;
                // Any earlier value with this name is removed first, so printing the same
                // calculation again replaces totals instead of duplicating them.
                if (printOut.PrintOutValues[pValues[0]] != null)
                {
                    printOut.PrintOutValues.Remove(printOut.PrintOutValues[pValues[0]]);
                }

                // pValues[0] supplies the value's name and two more text arguments, and pValues[1]
                // the third argument; every value is left-aligned in the "General" column.
                PrintOutValue pv = new PrintOutValue(pValues[0],
                    4000 + count * 10, pValues[1],
                    pValues[0], pValues[0],
                    "", false,
                    HorizontalAlignment.Left, new Column("General", (count + 1) * 10, ""),
                    vg, false, printOut);
                printOut.PrintOutValues.Add(pv);
            }

        }
        private static void SetupBoldPrintouts(CalculationBase calc, SSPValueCollection inputs)
        {
            // All bold flags on all printouts are cleared first, so bold from an earlier input set
            // does not carry over.
            for (int i = 0; i < calc.PrintOuts.Count; i++)
            {
                for (int j = 0; j < calc.PrintOuts[i].PrintOutValues.Count; j++)
                {
                    calc.PrintOuts[i].PrintOutValues[j].Bold = false;
                }
            }
            for (int pOut = 0; pOut < calc.PrintOuts.Count; pOut++)
            {
                for (int i = 0; i < inputs.Count; i++)
                {
                    // An input counts as entered when its SI value is set, and the printout value
                    // with the same name is then made bold.
                    if (inputs[i].SIValue.HasValue)
                    {
                        // The name lookup returns null when a printout has no value for this
                        // input, and that printout is skipped.
                        PrintOutValue pov = calc.PrintOuts[pOut].PrintOutValues[inputs[i].Name];
                        if (pov != null)
                        {
                            pov.Bold = true;
                        }
                    }
                }
            }
        }
        #endregion Methods 
    }
}
