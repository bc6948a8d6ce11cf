/*
 * Turns the calculation result held in Calculation_Basket into HTML fragments for an embedded
 * viewer: a technical-data table, a dimensional-data table with a sketch, a totals table, and
 * system tables for multi-component applications. Each public CreateHTMLContentForWebBrowser
 * overload clears the row lists, fills them from the result and the PrintOut layout, sets the
 * heat-exchanger title, then renders each list with a StringBuilder. Row lists hold string arrays,
 * and their last entry is a note that is rendered apart from the data rows. Dimension values pass
 * through m_DimValues as min_/max_ SSPValues before becoming rows, and are mirrored into a
 * QuoteExtraData stored back on the basket.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities;
using System.Text;
using System.IO;

namespace SELDALIX.SSP
{
    /// <summary>
    /// An instance carries state from the fill step to the render step. The Set.../Fill... methods
    /// write the three row lists, the dimension values and the title, and the
    /// CreateHTMLContentFor... methods read them, so both steps must run on the same instance and
    /// in that order. Several methods also read and write Calculation_Basket.ProductData and
    /// SystemData, so every instance works on that one shared product data.
    /// </summary>
    internal class HTMLContent
    {
        /// <summary>
        /// Technical rows. Product rows have six slots: label, unit, side-1 value, general value,
        /// side-2 value and group text. Rows built by GetSystemData and GetCalculationData add the
        /// group name as a seventh slot, and the system renderers group by that slot. The final
        /// entry is a one-slot note array; each renderer loops only to Count - 1 and prints that
        /// note on its own.
        /// </summary>
        List<string[]> ListAllTechData = new List<string[]>();
        /// <summary>
        /// Totals and general-data rows laid out as name, unit, value, tolerance, category.
        /// FillTabWithData appends a one-slot weight note last, and CreateHTMLContentForExtraData
        /// prints it after the data rows. FillTabWithData never clears this list, so only
        /// ClearContentInWebBrowser empties it.
        /// </summary>
        List<string[]> ListExtraDimData = new List<string[]>();
        /// <summary>
        /// Dimension rows with the same five-slot layout as ListExtraDimData. The parameterless
        /// FillTabWithData ends the list with a one-slot dimension note, which
        /// CreateHTMLContentForDimensionalData takes from the last position and prints below the
        /// table.
        /// </summary>
        List<string[]> ListAllDimData = new List<string[]>();
        /// <summary>
        /// Quote rows built alongside the dimension and totals rows. FillTabWithData clears it
        /// before refilling and again when it fails. The same instance is assigned to
        /// Calculation_Basket.ProductData.ExtraDataForQuote and is returned by ExtraDataQuote and
        /// SetDimensionalDataForPB.
        /// </summary>
        QuoteExtraData m_ExtraDataForQuoteHTMLContent = new QuoteExtraData();
        /// <summary>
        /// Title text shown in the header of the product tables. The product overloads set it from
        /// a Utils naming helper before rendering. The system overloads replace '[' and ']' with
        /// spaces and split it on '-' into the two heat-exchanger names.
        /// </summary>
        private string m_HETypeForTechData;
        /// <summary>
        /// Dimension values keyed by name, supplied by the caller and shared with it. Every
        /// CreateSSPDimValuesForCalcResult overload clears it and adds only min_ and max_ entries.
        /// A lookup by the plain dimension name therefore finds a value only if one was added
        /// afterwards through the public AddDimAsSSPVal or AddTotalAsSSPVal.
        /// </summary>
        private SSPValueCollection m_DimValues;
        /// <summary>
        /// Layout that decides which outputs become technical rows, in which order and in which
        /// column. Its Language is switched to the working language while rows are read and is put
        /// back afterwards. When it has PrintoutList children, one of them replaces it for product
        /// rows, and the text of its Side1 column picks the translation key of the Side-1 header.
        /// </summary>
        private PrintOut m_Printout;
        /// <summary>
        /// Helper used to name two-stage and system results. It is null when the two-argument
        /// constructor is used. The product overloads then fall back to the single-stage name,
        /// while the system overloads pass it to Utils as it is.
        /// </summary>
        private ApplicationHelpMethods m_ApplicationHelper;

        /// <summary>
        /// Leaves m_ApplicationHelper null, so two-stage product results get the single-stage
        /// title.
        /// </summary>
        public HTMLContent(SSPValueCollection dimvalues, PrintOut printout)
        {
            m_DimValues = dimvalues;
            m_Printout = printout;
        }

        /// <summary>
        /// Use this constructor when two-stage titles or system tables are needed; the helper is
        /// passed on to the Utils naming calls.
        /// </summary>
        public HTMLContent(SSPValueCollection dimvalues, PrintOut printout, ApplicationHelpMethods appHelper)
        {
            m_DimValues = dimvalues;
            m_Printout = printout;
            m_ApplicationHelper = appHelper;
        }

        /// <summary>
        /// Exposes the quote rows produced by the most recent dimensional fill.
        /// </summary>
        public QuoteExtraData ExtraDataQuote
        {
            get { return m_ExtraDataForQuoteHTMLContent; }
        }

        /// <summary>
        /// After a successful fill the count includes the trailing note row, so a result with one
        /// technical row reports 2.
        /// </summary>
        public int GetListTechDataCount()
        {
            return (ListAllTechData.Count);
        }

        /// <summary>
        /// Empties only the three row lists. m_DimValues and the quote rows are reset by the fill
        /// steps themselves, so calling this alone leaves ExtraDataQuote unchanged.
        /// </summary>
        public void ClearContentInWebBrowser()
        {

            ListAllTechData.Clear();
            ListExtraDimData.Clear();
            ListAllDimData.Clear();

        }

        /// <summary>
        /// Builds the three product tables for Calculation_Basket.ProductData.ProdSelCalcResult.
        /// The steps run in a fixed order: clear the lists, add the technical rows, build the
        /// dimension and totals rows (which also refills the quote data), choose the title, then
        /// render. The dimensional and totals rows are computed even when their display settings
        /// are off; in that case only their HTML is replaced by null.
        /// </summary>
        public void CreateHTMLContentForWebBrowser(ref string techdata, ref string dimdata,ref string extradata)
        {

            // The fill methods only append, so without this clear a second call would render the
            // previous result's rows as well.
            ClearContentInWebBrowser();
            SetCalculatedData();
            // Runs even when dimensional output is hidden, because it also refreshes the quote
            // data stored on the basket.
            SetDimensionalData();
            // Two-stage results need the helper for their title. Without a helper the single-stage
            // name is used, even for a two-stage result.
            if (ApplicationHelpMethods.IsTwoStage(Calculation_Basket.ProductData.ProdSelCalcResult) && m_ApplicationHelper != null)
            {
                m_HETypeForTechData = Utils.Get2SHeatExchangerNameForResult(m_ApplicationHelper, Calculation_Basket.ProductData.ProdSelCalcResult);
            }
            else
            {
                m_HETypeForTechData = Utils.GetHeatExchangerNameForResult(Calculation_Basket.ProductData.ProdSelCalcResult);
            }
       
            // Rendered after the title is set, because the header embeds m_HETypeForTechData.
            techdata = CreateHTMLContentForTechnicalData();

            // The settings indexer returns object, so the flag is unboxed to bool. Any stored
            // value that is not a boxed bool throws InvalidCastException here.
            if((bool)SELDALIX.SSP.Properties.Settings.Default["DisplayResult_Dimensional"])
            {
                dimdata = CreateHTMLContentForDimensionalData();
            }
            else
            {
                dimdata = null;
            }
            

            // The totals HTML reads ListExtraDimData, which SetDimensionalData has already filled
            // above.
            if ((bool)SELDALIX.SSP.Properties.Settings.Default["DisplayResult_Totals"])
            {
                extradata = CreateHTMLContentForExtraData();
            }
            else
            {
                extradata = null;
            }

        }

        /// <summary>
        /// Produces the same three tables as the overload without Calculation, from the basket's
        /// current product result and in the same order of steps.
        /// </summary>
        public void CreateHTMLContentForWebBrowser(object Calculation, ref string techdata, ref string dimdata, ref string extradata)
        {

            ClearContentInWebBrowser();
            SetCalculatedData();
            SetDimensionalData();
            if (ApplicationHelpMethods.IsTwoStage(Calculation_Basket.ProductData.ProdSelCalcResult) && m_ApplicationHelper != null)
            {
                m_HETypeForTechData = Utils.Get2SHeatExchangerNameForResult(m_ApplicationHelper, Calculation_Basket.ProductData.ProdSelCalcResult);
            }
            else
            {
                m_HETypeForTechData = Utils.GetHeatExchangerNameForResult(Calculation_Basket.ProductData.ProdSelCalcResult);                
            }

            techdata = CreateHTMLContentForTechnicalData();

            if ((bool)SELDALIX.SSP.Properties.Settings.Default["DisplayResult_Dimensional"])
            {
                dimdata = CreateHTMLContentForDimensionalData();
            }
            else
            {
                dimdata = null;
            }


            if ((bool)SELDALIX.SSP.Properties.Settings.Default["DisplayResult_Totals"])
            {
                extradata = CreateHTMLContentForExtraData();
            }
            else
            {
                extradata = null;
            }

        }

        /// <summary>
        /// Builds the system technical table from
        /// Calculation_Basket.SystemData.SystemSelCalcResult, using the routing of the
        /// parameterless SetCalculatedSystemData. The title is expected to hold two names separated
        /// by '-'. For example "[AB-CD]" becomes " AB" and "CD " once the brackets are turned into
        /// spaces, and the renderer trims both parts.
        /// </summary>
        public void CreateHTMLContentForWebBrowser(ref string techdata)
        {
            ClearContentInWebBrowser();
            SetCalculatedSystemData();
            m_HETypeForTechData = GetHeatExchangerNameForSystemTechData();
            // A title without '-' splits into a single element, and reading TypeNames[1] then
            // throws IndexOutOfRangeException. This overload makes no empty-title check, so an
            // empty title throws the same way.
            string[] TypeNames = m_HETypeForTechData.Replace('[', ' ').Replace(']', ' ').Split('-');
            techdata = CreateHTMLContentForSystemTechnicalData(TypeNames[0], TypeNames[1]);
        }

        /// <summary>
        /// Builds the system technical table for the given application object, routing rows by its
        /// runtime type. When the title comes back empty, rendering is skipped and techdata keeps
        /// the value the caller passed in.
        /// </summary>
        public void CreateHTMLContentForWebBrowser(object Calculation, ref string techdata)
        {
            ClearContentInWebBrowser();
            SetCalculatedSystemData(Calculation);
            m_HETypeForTechData = GetHeatExchangerNameForSystemTechData();
            if (!m_HETypeForTechData.Equals(string.Empty))
            {
                string[] TypeNames = m_HETypeForTechData.Replace('[', ' ').Replace(']', ' ').Split('-');
                techdata = CreateHTMLContentForSystemTechnicalData(Calculation, TypeNames[0], TypeNames[1]);
            }
        }



        /// <summary>
        /// The extra string parameter selects this overload. It renders the weighted-load rows
        /// (group "LMTD_DE") of a district energy calculation into extraData instead of the
        /// technical table.
        /// </summary>
        public void CreateHTMLContentForWebBrowser(object Calculation, ref string extraData, string empty)
        {
            ClearContentInWebBrowser();
            SetCalculatedSystemData(Calculation);
            m_HETypeForTechData = GetHeatExchangerNameForSystemTechData();
            // Unlike the overload above, no empty-title check is made before the split.
            string[] TypeNames = m_HETypeForTechData.Replace('[', ' ').Replace(']', ' ').Split('-');
            extraData = CreateHTMLContentForSystemTechnicalData(Calculation, TypeNames[0], TypeNames[1],"");
        }

        /// <summary>
        /// Fills ListAllTechData for a single product result. It adds a fluids row, then one row
        /// for each run of consecutive PrintOutValues that share an Index, then the note row. Each
        /// PrintOutValue names an output in ProdSelCalcResult.OutputValues, and its column picks
        /// which slot of the row it fills.
        /// </summary>
        private void SetCalculatedData()
        {

           
            // Fluids[0] and Fluids[1] are read directly, so the result must hold at least two
            // fluid inputs.
            FluidInputCollection FluidCollection = Calculation_Basket.ProductData.ProdSelCalcResult.Fluids;
            CalculationResult ProdSelCalcResult = Calculation_Basket.ProductData.ProdSelCalcResult;

            string[] techDataFluid;

            // Both fluids must be set for their names to appear; otherwise the row keeps only its
            // label. The row's group slot is empty, so CreateHTMLContentForTechnicalData passes
            // over it instead of printing it.
            if (FluidCollection[0].Fluid != null && FluidCollection[1].Fluid != null)
            {
                // The culture is built from the working-language setting only to get its canonical
                // Name. A setting that is not a valid culture name throws here, before the try
                // block below.
                CultureInfo tempCulture = new CultureInfo(Settings.Default.WorkingLanguage);

                techDataFluid = new string[]
                {
                    FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Fluids", Settings.Default.WorkingLanguage, "Fluid"),
                    "",
                    FluidCollection[0].GetPrintoutFluidName(tempCulture.Name),
                    "",
                    FluidCollection[1].GetPrintoutFluidName(tempCulture.Name),
                    ""
                };

                ListAllTechData.Add(techDataFluid);
            }
            else
            {
                techDataFluid = new string[]
                {
                    FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Fluids", Settings.Default.WorkingLanguage, "Fluid"),
                    "",
                    "",
                    "",
                    "",
                    ""
                };

                ListAllTechData.Add(techDataFluid);
            }

            // The layout's language is set to the working language for the length of the fill. It
            // is restored at the end, after the catch, so a failure inside the row loop still
            // restores it.
            string BackupPrintoutLanguage = m_Printout.Language;
            m_Printout.Language = Settings.Default.WorkingLanguage;

            // CounterForPrintoutList walks PrintOutValues, and OldIndex holds the Index of the row
            // being built.
            int CounterForPrintoutList = 0;
            int OldIndex = -1;
            PrintOut m_tempPrintOut = null;

            // Chooses the layout for product rows. When child layouts exist, an alias containing
            // "/2S" uses child 0. Any other alias uses child 1, unless the calculation method is
            // an evaporator, which uses child 0. With no children the main layout is used. The
            // non-evaporator case needs at least two children.
            if (ProdSelCalcResult.HeatExchanger.Alias.Contains("/2S") && m_Printout.PrintoutList.Count > 0)
            {
                m_tempPrintOut = m_Printout.PrintoutList[0];
            }
            else if (!ProdSelCalcResult.HeatExchanger.Alias.Contains("/2S") && m_Printout.PrintoutList.Count > 0)
            {
                // ToUpperInvariant makes the test case-insensitive, so "Evaporator" and
                // "EVAPORATOR" both pick child 0.
                if (!ProdSelCalcResult.CalculationMethod.ToUpperInvariant().Equals("EVAPORATOR"))
                {
                    m_tempPrintOut = m_Printout.PrintoutList[1];
                }
                else
                {
                    m_tempPrintOut = m_Printout.PrintoutList[0];
                }
            }
            else
            {
                m_tempPrintOut = m_Printout;
            }

            // Only m_Printout's language is put back at the end, so a child layout chosen here
            // keeps the working language afterwards.
            m_tempPrintOut.Language = Settings.Default.WorkingLanguage;

            string[] techDataResult;

            // Any exception ends the row loop silently. Rows already added stay in the list, and
            // the note row below is still appended.
            try
            {
                // Each pass either builds one row from a run of entries, adds one fluid row, or
                // skips one entry. Every path moves the counter forward by at least one, so the
                // loop ends.
                while (CounterForPrintoutList < m_tempPrintOut.PrintOutValues.Count)
                {
                    // Only entries whose output exists start a row. FluidSide entries, which have
                    // no output of that name, fall through to the branch below, and any other
                    // entry is skipped.
                    if (ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName] != null)
                    {
                        if (ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName] != null)
                        {
                            // An entry is skipped on its own when its first value is 0 and its
                            // second output exists and is also 0. The next entries with the same
                            // Index are then read by the outer loop and can start a separate row.
                            // For example, a zero Side1 entry followed by a Side2 entry with the
                            // same Index gives a row that holds only the Side2 value.
                            if (ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].Value == 0 && ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2] != null && ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].Value == 0)
                            {
                                CounterForPrintoutList++;
                                continue;
                            }
                        }

                        // The first entry of a run sets the unit slot. Later Side2 entries may
                        // append their own unit to it.
                        if (ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName] != null && ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].Unit != null)
                        {
                            techDataResult = new string[]
                            {
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Text.Replace("\t", " "),
                                ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].Unit.Name,
                                "",
                                "",
                                "",
                                ""
                            };
                        }
                        else
                        {
                            techDataResult = new string[]
                            {
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Text.Replace("\t", " "),
                                "",
                                "",
                                "",
                                "",
                                ""
                            };
                        }

                        // Stores the run's Index. The inner loop then consumes every consecutive
                        // entry with that Index into this one row.
                        OldIndex = m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Index;

                        while (CounterForPrintoutList < m_tempPrintOut.PrintOutValues.Count && m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Index == OldIndex)
                        {                       
                            // The column name picks the slot: Side1 fills slot 2, General fills
                            // slot 3 and Side2 fills slot 4. An entry with any other column name
                            // fills nothing but is still consumed. A later entry in the same run
                            // and column overwrites an earlier one.
                            switch(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Column.Name)
                            {
                                case "Side1":
                                    // With no second value, the formatted value goes in as it is.
                                    // For the Channels11 output, the name of channel 0 is appended
                                    // when channels 0 and 2 have different IDs; a value "12" and a
                                    // channel named "H" give "12H". This path reads Channels[0]
                                    // and Channels[2], so the heat exchanger needs at least three
                                    // channels.
                                    if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2 == null || string.IsNullOrEmpty(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2))
                                    {
                                        if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName != "Channels11")
                                        {
                                            techDataResult[2] = ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue;
                                        }
                                        else
                                        {
                                            if (ProdSelCalcResult.HeatExchanger.Channels[0].ChannelID != ProdSelCalcResult.HeatExchanger.Channels[2].ChannelID)
                                                techDataResult[2] = string.Format("{0}{1}", ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, (ProdSelCalcResult.HeatExchanger.Channels[0] != null) ? ProdSelCalcResult.HeatExchanger.Channels[0].ChannelName : string.Empty, ProdSelCalcResult.HeatExchanger.Channels[0].ChannelName);
                                            else
                                                techDataResult[2] = ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue;
                                        }
                                    }
                                    else
                                    {
                                        // With a second value, the entry's Format pattern joins
                                        // the two, so "{0} / {1}" would give "10 / 12". For
                                        // Channels11, a pattern that contains both {2} and {3}
                                        // also receives the names of channels 0 and 1. For example
                                        // "{0}{1}/{2}{3}" with values 10 and 12 and channels "H"
                                        // and "L" yields "10H/12L".
                                        if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName != "Channels11")
                                        {
                                            techDataResult[2] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue);
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format) && m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format.Contains("{2}") && m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format.Contains("{3}"))
                                                techDataResult[2] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.HeatExchanger.Channels[0].ChannelName, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue, (ProdSelCalcResult.HeatExchanger.Channels[1] != null) ? ProdSelCalcResult.HeatExchanger.Channels[1].ChannelName : "");
                                            else
                                                techDataResult[2] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue);
                                        }
                                    }
                                    break;
                                case "Side2":
                                    // A Side2 entry whose unit differs from the one already in
                                    // slot 1 appends it after " | ", so "kW" and "kPa" give "kW |
                                    // kPa". The Contains test stops a repeat when the units match,
                                    // and an empty slot 1 stays empty. Unit.Name is read without a
                                    // null check, so a Side2 output without a unit throws, and the
                                    // catch above ends the loop.
                                    if (techDataResult[1] != string.Empty && !techDataResult[1].Contains(ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].Unit.Name))
                                    {
                                        techDataResult[1] = string.Format("{0} | {1}", techDataResult[1], ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].Unit.Name);
                                    }

                                    // Side2 mirrors Side1 but writes slot 4. For the Channels21
                                    // output it uses channel 2, and also channel 3 with a
                                    // two-value pattern, so that path needs at least four
                                    // channels.
                                    if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2 == null || string.IsNullOrEmpty(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2))
                                    {
                                        if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName != "Channels21")
                                        {
                                            techDataResult[4] = ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue;
                                        }
                                        else
                                        {
                                            if (ProdSelCalcResult.HeatExchanger.Channels[0].ChannelID != ProdSelCalcResult.HeatExchanger.Channels[2].ChannelID)
                                                techDataResult[4] = string.Format("{0}{1}", ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, (ProdSelCalcResult.HeatExchanger.Channels[2] != null) ? ProdSelCalcResult.HeatExchanger.Channels[2].ChannelName : string.Empty, ProdSelCalcResult.HeatExchanger.Channels[2].ChannelName);
                                            else
                                                techDataResult[4] = ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue;
                                        }
                                    }
                                    else
                                    {
                                        if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName != "Channels21")
                                        {
                                            techDataResult[4] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue);
                                        }
                                        else
                                        {                                          
                                             techDataResult[4] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.HeatExchanger.Channels[2].ChannelName, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue, (ProdSelCalcResult.HeatExchanger.Channels[3] != null) ? ProdSelCalcResult.HeatExchanger.Channels[3].ChannelName : "");                                            
                                        }
                                    }
                                    break;
                                case "General":
                                    // General values go in slot 3, either formatted alone or
                                    // through the entry's Format pattern.
                                    if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2 == null || string.IsNullOrEmpty(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2))
                                    {
                                        techDataResult[3] = ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue;
                                    }
                                    else
                                    {

                                        techDataResult[3] = string.Format(m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Format, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName].FormattedValue, ProdSelCalcResult.OutputValues[m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName2].FormattedValue);
                                    }
                                    break;
                            }

                            // Steps past the consumed entry. The while test stops at the first
                            // entry with another Index, or at the end of the list.
                            OldIndex = m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Index;
                            CounterForPrintoutList++;
                        }

                        // The row's group text comes from the last entry consumed, so all entries
                        // with one Index are expected to share a group.
                        techDataResult[5] = m_tempPrintOut.PrintOutValues[CounterForPrintoutList - 1].Group.Text;

                        ListAllTechData.Add(techDataResult);

                        // The counter already points past the run, so the outer loop must not
                        // increment it again.
                        continue;
                    }
                    // FluidSide entries have no output and become a row whose unit slot holds the
                    // fluid's HelpName. "FluidSide1" reads fluid 0, and any other FluidSide name
                    // reads fluid 1. Their group text is set directly, so these rows are rendered.
                    if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName.Contains("FluidSide"))
                    {
                        string[] fluidTypeData;

                        if (m_tempPrintOut.PrintOutValues[CounterForPrintoutList].ValueName == "FluidSide1")
                        {
                            fluidTypeData = new string[]
                            {
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Text.Replace("\t", " "),
                                ProdSelCalcResult.Fluids[0].Fluid.HelpName,
                                "",
                                "",
                                "",
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Group.Text
                            };
                        }
                        else
                        {
                            fluidTypeData = new string[]
                            {
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Text.Replace("\t", " "),
                                ProdSelCalcResult.Fluids[1].Fluid.HelpName,
                                "",
                                "",
                                "",
                                m_tempPrintOut.PrintOutValues[CounterForPrintoutList].Group.Text
                            };
                        }

                        ListAllTechData.Add(fluidTypeData);

                        CounterForPrintoutList++;
                        continue;
                    }
                    // Entries that have neither an output nor a FluidSide name are skipped.
                    CounterForPrintoutList++;
                }
            }
            catch (Exception) {  }

            string[] techDataTemp;
            // The note row is looked up as "Note2" in the printout translations for the current
            // language, which is still the working language here, with an English fallback. It
            // goes last because every renderer prints the final entry as the note.
            if (Database.GetDatabase().PrintoutTranslations.ContainsKey(m_Printout.Language) && Database.GetDatabase().PrintoutTranslations[m_Printout.Language].ContainsKey("Note2"))
            {
                techDataTemp = new string[] { Database.GetDatabase().PrintoutTranslations[m_Printout.Language]["Note2"] };
            }
            else
            {
                techDataTemp = new string[] { "*Excluding pressure drop in connections." };
            }

            ListAllTechData.Add(techDataTemp);

            // Restores the language the caller's layout had before this fill.
            m_Printout.Language = BackupPrintoutLanguage;

        }

        /// <summary>
        /// Fills ListAllTechData for a system result whose first two component results are the
        /// primary and the secondary exchanger. Rows are routed by group name, read through
        /// GetSystemData or GetCalculationData, and followed by the note row. There is no try block
        /// here, so exceptions reach the caller.
        /// </summary>
        private void SetCalculatedSystemData()
        {

            ApplicationResult HydronicModuleOutputValues = Calculation_Basket.SystemData.SystemSelCalcResult;
            CalculationResult ProdSelCalcResult = HydronicModuleOutputValues.ComponentCalculationResults[0];
            // ComponentCalculationResults[1] is read unconditionally, so the system result must
            // hold at least two components.
            CalculationResult ProdSelCalcResult2 = HydronicModuleOutputValues.ComponentCalculationResults[1];

            // For evaporator systems, the pressure-drop percentages held on the system result are
            // added to the component results so that GetCalculationData can find them there. The
            // Contains test keeps repeated fills from adding the same value again. The string
            // comparison here is case-sensitive.
            if (HydronicModuleOutputValues.ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
            {
                if (!ProdSelCalcResult.OutputValues.Contains(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_RTA"]))
                    ProdSelCalcResult.OutputValues.Add(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_RTA"]);
                if (!ProdSelCalcResult2.OutputValues.Contains(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_ATA"]))
                    ProdSelCalcResult2.OutputValues.Add(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_ATA"]);
            }

            string BackupPrintoutLanguage = m_Printout.Language;
            m_Printout.Language = Settings.Default.WorkingLanguage;

            int OldIndex = -1;
            int CounterForPrintoutList = 0;

            PrintOutValue m_tempPrintOutValue;

            // GetSystemData and GetCalculationData move CounterForPrintoutList forward by at least
            // one on every call, and that is what ends this loop.
            while (CounterForPrintoutList < m_Printout.PrintOutValues.Count)
            {
                m_tempPrintOutValue = m_Printout.PrintOutValues[CounterForPrintoutList];

                // The group-name suffix picks the data source. "_ADWIS" groups read the
                // system-level outputs, "_2S" and "_Air" groups read component 1, and every other
                // group reads component 0. The tests run in this order, so a name containing both
                // "_ADWIS" and "_2S" goes to the system outputs.
                if (m_tempPrintOutValue.Group.Name.Contains("_ADWIS"))
                {
                    GetSystemData( HydronicModuleOutputValues, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                    continue;
                }
                else if (m_tempPrintOutValue.Group.Name.Contains("_2S"))
                {
                    GetCalculationData(ProdSelCalcResult2, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                    continue;
                }
                else if (m_tempPrintOutValue.Group.Name.Contains("_Air"))
                {
                    GetCalculationData(ProdSelCalcResult2, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                    continue;
                }
                else 
                {
                    GetCalculationData(ProdSelCalcResult, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                    continue;
                }       
            }

            string[] techDataTemp;
            if (Database.GetDatabase().PrintoutTranslations.ContainsKey(m_Printout.Language) && Database.GetDatabase().PrintoutTranslations[m_Printout.Language].ContainsKey("Note2"))
            {
                techDataTemp = new string[] { Database.GetDatabase().PrintoutTranslations[m_Printout.Language]["Note2"] };
            }
            else
            {
                techDataTemp = new string[] { "*Excluding pressure drop in connections." };
            }

            ListAllTechData.Add(techDataTemp);

            m_Printout.Language = BackupPrintoutLanguage;
        }

        /// <summary>
        /// Same fill as the parameterless overload, but routed by the runtime type name of the
        /// application. The whole body is inside a try. A Calculation that is not an IApplication,
        /// or any later failure, ends the fill silently, and then neither is the note row appended
        /// nor the layout language restored.
        /// </summary>
        private void SetCalculatedSystemData(object Calculation)
        {
            try
            {
                ApplicationResult HydronicModuleOutputValues = Calculation_Basket.SystemData.SystemSelCalcResult;
                CalculationResult[] ProdSelCalcResult;

                string BackupPrintoutLanguage = m_Printout.Language;
                m_Printout.Language = Settings.Default.WorkingLanguage;

                int OldIndex = -1;
                int CounterForPrintoutList = 0;
                int countTemp = 0;

                PrintOutValue m_tempPrintOutValue;

                // The type's full name selects the routing. Any other type adds no rows, which
                // leaves the list for the renderer empty apart from the note row.
                switch(((IApplication)Calculation).GetType().FullName)
                {
                    case "SELDALIX.SSP.DistrictEnergyApplication":

                        // Copies the component results into an array in enumeration order so they
                        // can be indexed below.
                        ProdSelCalcResult = new CalculationResult[HydronicModuleOutputValues.ComponentCalculationResults.Count];

                        foreach (CalculationResult Result in HydronicModuleOutputValues.ComponentCalculationResults)
                        {
                            ProdSelCalcResult[countTemp] = Result;
                            countTemp++;
                        }

                        // District energy rows all come from the system-level outputs, whatever
                        // their group.
                        while (CounterForPrintoutList < m_Printout.PrintOutValues.Count)
                        {
                            m_tempPrintOutValue = m_Printout.PrintOutValues[CounterForPrintoutList];
                            GetSystemData(HydronicModuleOutputValues, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                            continue;
                        }
                        break;

                    case "SELDALIX.SSP.TwoStageApplication":

                        ProdSelCalcResult = new CalculationResult[HydronicModuleOutputValues.ComponentCalculationResults.Count];

                        foreach (CalculationResult Result in HydronicModuleOutputValues.ComponentCalculationResults)
                        {
                            ProdSelCalcResult[countTemp] = Result;
                            countTemp++;
                        }

                        // Two-stage routing: "_2S" groups read component 1, and all other groups
                        // read component 0.
                        while (CounterForPrintoutList < m_Printout.PrintOutValues.Count)
                        {
                            m_tempPrintOutValue = m_Printout.PrintOutValues[CounterForPrintoutList];

                            if (m_tempPrintOutValue.Group.Name.Contains("_2S"))
                            {
                                GetCalculationData(ProdSelCalcResult[1], ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                            }
                            else 
                            {
                                GetCalculationData(ProdSelCalcResult[0], ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                            }
                            continue;
                        }
                        break;

                    case "SELDALIX.SSP.AirDryerApplication":


                        ProdSelCalcResult = new CalculationResult[HydronicModuleOutputValues.ComponentCalculationResults.Count];

                        foreach (CalculationResult Result in HydronicModuleOutputValues.ComponentCalculationResults)
                        {
                            ProdSelCalcResult[countTemp] = Result;
                            countTemp++;
                        }

                        // Same evaporator pressure-drop copy as in the parameterless overload,
                        // applied to the array entries.
                        if (HydronicModuleOutputValues.ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
                        {
                            if (!ProdSelCalcResult[0].OutputValues.Contains(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_RTA"]))
                                ProdSelCalcResult[0].OutputValues.Add(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_RTA"]);
                            if (!ProdSelCalcResult[1].OutputValues.Contains(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_ATA"]))
                                ProdSelCalcResult[1].OutputValues.Add(HydronicModuleOutputValues.OutputValues["PercentageAirPressureDrop_ATA"]);
                        }

                        // Air dryer routing: "_ADWIS" groups come from the system outputs, "_Air"
                        // groups from component 1, and the rest from component 0.
                        while (CounterForPrintoutList < m_Printout.PrintOutValues.Count)
                        {
                            m_tempPrintOutValue = m_Printout.PrintOutValues[CounterForPrintoutList];

                            if (m_tempPrintOutValue.Group.Name.Contains("_ADWIS"))
                            {
                                GetSystemData(HydronicModuleOutputValues, ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                            }
                            else if (m_tempPrintOutValue.Group.Name.Contains("_Air"))
                            {
                                GetCalculationData(ProdSelCalcResult[1], ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);
                            }
                            else
                            {
                                GetCalculationData(ProdSelCalcResult[0], ref OldIndex, ref CounterForPrintoutList, ref m_tempPrintOutValue);                            
                            }
                            continue;
                        }
                        break;
                    default:
                        break;
                }


                // The note row is appended last, as in the other fills.
                string[] techDataTemp;
                if (Database.GetDatabase().PrintoutTranslations.ContainsKey(m_Printout.Language) && Database.GetDatabase().PrintoutTranslations[m_Printout.Language].ContainsKey("Note2"))
                {
                    techDataTemp = new string[] { Database.GetDatabase().PrintoutTranslations[m_Printout.Language]["Note2"] };
                }
                else
                {
                    techDataTemp = new string[] { "*Excluding pressure drop in connections." };
                }

                ListAllTechData.Add(techDataTemp);

                m_Printout.Language = BackupPrintoutLanguage;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Builds one row from the system-level outputs, starting at the entry PrintOutCounter
        /// points to; m_PrintOutValue must be that entry. On return PrintOutCounter is past every
        /// consumed entry, OldIndex holds the row's Index and m_PrintOutValue holds the last
        /// consumed entry. The row has seven slots, the last being the group name that the system
        /// renderers group by. Callers ignore the returned array, so the row reaches the output
        /// only through ListAllTechData.
        /// </summary>
        private string[] GetSystemData(ApplicationResult SystemCalcResult, ref int OldIndex, ref int PrintOutCounter, ref PrintOutValue m_PrintOutValue)
        {
            string[] calDataResult = new string[6];
            if (SystemCalcResult.OutputValues[m_PrintOutValue.ValueName] != null)
            {

                if (SystemCalcResult.OutputValues[m_PrintOutValue.ValueName] != null)
                {
                    // An entry is skipped alone when its value is 0 and its second output exists
                    // and is also 0. The empty array returned on this path is not added to the
                    // list.
                    if (SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].Value == 0 && SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2] != null && SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].Value == 0)
                    {
                        PrintOutCounter++;
                        return calDataResult;
                    }
                }    

                // The first entry supplies the label, the unit and both group fields.
                if (SystemCalcResult.OutputValues[m_PrintOutValue.ValueName] != null && SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].Unit != null)
                {
                    calDataResult = new string[]
                            {
                                m_PrintOutValue.Text.Replace("\t", " "),
                                SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name,
                                "",
                                "",
                                "",
                                m_PrintOutValue.Group.Text,
                                m_PrintOutValue.Group.Name
                            };
                }
                else
                {
                    calDataResult = new string[]
                            {
                                m_PrintOutValue.Text.Replace("\t", " "),
                                "",
                                "",
                                "",
                                "",
                                m_PrintOutValue.Group.Text,
                                m_PrintOutValue.Group.Name
                            };
                   
                }

                OldIndex = m_PrintOutValue.Index;

                // Consumes every consecutive entry with this Index into the row, updating
                // m_PrintOutValue each time so that the caller sees the last one.
                while (PrintOutCounter < m_Printout.PrintOutValues.Count && m_Printout.PrintOutValues[PrintOutCounter].Index == OldIndex)
                {
                    m_PrintOutValue = m_Printout.PrintOutValues[PrintOutCounter];
                    // Side1 fills slot 2, General fills slot 3 and Side2 fills slot 4. Entries in
                    // other columns are consumed without effect.
                    switch (m_PrintOutValue.Column.Name)
                    {
                        case "Side1":
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                if (m_PrintOutValue.ValueName != "Channels11")
                                {
                                    calDataResult[2] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                                }
                                else
                                {
                                    // For Channels11, unlike the product fill, the entry's own
                                    // Format pattern is used when channels 0 and 2 differ. It
                                    // receives the value and the name of channel 0.
                                    if (SystemCalcResult.HeatExchanger.Channels[0].ChannelID != SystemCalcResult.HeatExchanger.Channels[2].ChannelID)
                                        calDataResult[2] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, (SystemCalcResult.HeatExchanger.Channels[0] != null) ? SystemCalcResult.HeatExchanger.Channels[0].ChannelName : string.Empty, SystemCalcResult.HeatExchanger.Channels[0].ChannelName);
                                    else
                                        calDataResult[2] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                                }
                            }
                            else
                            {
                                if (m_PrintOutValue.ValueName != "Channels11")
                                {
                                    calDataResult[2] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                                }
                                else
                                {
                                    // With a second value, a pattern that contains both {2} and
                                    // {3} also receives the names of channels 0 and 1; otherwise
                                    // only the two values are formatted.
                                    if (!string.IsNullOrEmpty(m_PrintOutValue.Format) && m_PrintOutValue.Format.Contains("{2}") && m_PrintOutValue.Format.Contains("{3}"))
                                        calDataResult[2] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.HeatExchanger.Channels[0].ChannelName, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue, (SystemCalcResult.HeatExchanger.Channels[1] != null) ? SystemCalcResult.HeatExchanger.Channels[1].ChannelName : "");
                                    else
                                        calDataResult[2] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                                }
                            }
                            break;
                        case "Side2":
                            // Side2 appends a differing unit after " | ", as the product fill
                            // does; Unit.Name is read without a null check.
                            if (calDataResult[1] != string.Empty && !calDataResult[1].Contains(SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name))
                            {
                                calDataResult[1] = string.Format("{0} | {1}", calDataResult[1], SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name);
                            }
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                if (m_PrintOutValue.ValueName != "Channels21")
                                {
                                    calDataResult[4] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                                }
                                else
                                {
                                    // Channels21 uses channel 2, and channel 3 with a two-value
                                    // pattern, in the same way that Channels11 uses channels 0 and
                                    // 1.
                                    if (SystemCalcResult.HeatExchanger.Channels[0].ChannelID != SystemCalcResult.HeatExchanger.Channels[2].ChannelID)
                                        calDataResult[4] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, (SystemCalcResult.HeatExchanger.Channels[2] != null) ? SystemCalcResult.HeatExchanger.Channels[2].ChannelName : string.Empty, SystemCalcResult.HeatExchanger.Channels[2].ChannelName);
                                    else
                                        calDataResult[4] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                                }
                                
                            }
                            else
                            {
                                if (m_PrintOutValue.ValueName != "Channels21")
                                {
                                    calDataResult[4] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(m_PrintOutValue.Format) && m_PrintOutValue.Format.Contains("{2}") && m_PrintOutValue.Format.Contains("{3}"))
                                        calDataResult[4] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.HeatExchanger.Channels[2].ChannelName, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue, (SystemCalcResult.HeatExchanger.Channels[3] != null) ? SystemCalcResult.HeatExchanger.Channels[3].ChannelName : "");
                                    else
                                        calDataResult[4] = string.Format(m_PrintOutValue.Format, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                                }
                            }
                            break;
                        case "General":
                            // General values that have a second value are joined by fixed text,
                            // not by a pattern. Outputs whose name contains "OHTC" use " / ", and
                            // others use " - ". For example 3.2 and 3.5 give "3.2 / 3.5" or "3.2 -
                            // 3.5".
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                calDataResult[3] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                            }
                            else if(m_PrintOutValue.ValueName.Contains("OHTC"))
                            {
                                calDataResult[3] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue +" / "+ SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue;
                            }
                            else
                            {
                                calDataResult[3] = SystemCalcResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue + " - " + SystemCalcResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue;
                            }
                            break;
                        default:
                            break;
                    }

                    OldIndex = m_PrintOutValue.Index;
                    PrintOutCounter++;
                }

                // Only a row that was actually built is stored.
                ListAllTechData.Add(calDataResult);
            }
            else
            {
                // The entry's output is missing, so the entry is skipped.
                PrintOutCounter++;
            }

            return calDataResult;
        }

        /// <summary>
        /// Same contract as GetSystemData, but read from one component result and with no
        /// channel-name handling. Side1 and Side2 take the value or the entry's two-value pattern,
        /// and General joins two values with " / " for "OHTC" names and " - " otherwise.
        /// </summary>
        private string[] GetCalculationData(CalculationResult CalResult, ref int OldIndex, ref int PrintOutCounter, ref PrintOutValue m_PrintOutValue)
        {
            string[] calDataResult = new string[6];

            if (CalResult.OutputValues[m_PrintOutValue.ValueName] != null)
            {

                if (CalResult.OutputValues[m_PrintOutValue.ValueName] != null)
                {
                    // Pairs of zero values are skipped as in GetSystemData.
                    if (CalResult.OutputValues[m_PrintOutValue.ValueName].Value == 0 && CalResult.OutputValues[m_PrintOutValue.ValueName2] != null && CalResult.OutputValues[m_PrintOutValue.ValueName2].Value == 0)
                    {
                        PrintOutCounter++;
                        return calDataResult;
                    }
                }
                
                if (CalResult.OutputValues[m_PrintOutValue.ValueName] != null && CalResult.OutputValues[m_PrintOutValue.ValueName].Unit != null)
                {
                    calDataResult = new string[]
                            {
                                m_PrintOutValue.Text.Replace("\t", " "),
                                CalResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name,
                                "",
                                "",
                                "",
                                m_PrintOutValue.Group.Text,
                                m_PrintOutValue.Group.Name
                            };
                }
                else
                {
                    calDataResult = new string[]
                            {
                                m_PrintOutValue.Text.Replace("\t", " "),
                                "",
                                "",
                                "",
                                "",
                                m_PrintOutValue.Group.Text,
                                m_PrintOutValue.Group.Name
                            };

                }

                OldIndex = m_PrintOutValue.Index;

                // Consumes the consecutive entries with this Index into the row.
                while (PrintOutCounter < m_Printout.PrintOutValues.Count && m_Printout.PrintOutValues[PrintOutCounter].Index == OldIndex)
                {
                    m_PrintOutValue = m_Printout.PrintOutValues[PrintOutCounter];
                    switch (m_PrintOutValue.Column.Name)
                    {
                        case "Side1":
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                calDataResult[2] = CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                            }
                            else
                            {
                                calDataResult[2] = string.Format(m_PrintOutValue.Format, CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, CalResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                            }
                            break;
                        case "Side2":
                            // A differing Side2 unit is appended after " | "; a Side2 output
                            // without a unit throws here.
                            if (calDataResult[1] != string.Empty && !calDataResult[1].Contains(CalResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name))
                            {
                                calDataResult[1] = string.Format("{0} | {1}", calDataResult[1], CalResult.OutputValues[m_PrintOutValue.ValueName].Unit.Name);
                            }
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                calDataResult[4] = CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                            }
                            else
                            {
                                calDataResult[4] = string.Format(m_PrintOutValue.Format, CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue, CalResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue);
                            }
                            break;
                        case "General":
                            if (m_PrintOutValue.ValueName2 == null || string.IsNullOrEmpty(m_PrintOutValue.ValueName2))
                            {
                                calDataResult[3] = CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue;
                            }
                            else if (m_PrintOutValue.ValueName.Contains("OHTC"))
                            {
                                calDataResult[3] = CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue + " / " + CalResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue;
                            }
                            else
                            {
                                calDataResult[3] = CalResult.OutputValues[m_PrintOutValue.ValueName].FormattedValue + " - " + CalResult.OutputValues[m_PrintOutValue.ValueName2].FormattedValue;
                            }
                            break;
                        default:
                            break;
                    }

                    OldIndex = m_PrintOutValue.Index;
                    PrintOutCounter++;
                }

                // Stored for the system renderers, which group by slot 6.
                ListAllTechData.Add(calDataResult);

            }
            else
            {
                PrintOutCounter++;
            }

            return calDataResult;
        }

        /// <summary>
        /// Builds the dimension and totals rows for the basket's current product. Values are first
        /// loaded into m_DimValues. With US units, UpdateUnitChange switches their units and calls
        /// FillTabWithData itself; otherwise FillTabWithData runs directly. On either path the
        /// quote data ends up on the basket.
        /// </summary>
        private void SetDimensionalData()
        {
           
            CreateSSPDimValuesForCalcResult();

            // This test reads Settings.Default.DefaultMeasuringSystem, while the value builders
            // and UpdateUnitChange read SettingsTools.DefaultMeasuringSystem.
            if (Settings.Default.DefaultMeasuringSystem == MeasuringSystem.US)
            {
                UpdateUnitChange();               
            }
            else
            {
                FillTabWithData();
            }

            // Assigns the same instance that UpdateUnitChange already assigned on the US path.
            Calculation_Basket.ProductData.ExtraDataForQuote = m_ExtraDataForQuoteHTMLContent;
        }

        /// <summary>
        /// Variant for a given result and dimension list. It writes calRes into
        /// Calculation_Basket.ProductData.ProdSelCalcResult first, because the parameterless
        /// FillTabWithData reads the tolerances from the basket's result, so calling it changes the
        /// basket's current result. ListExtraDimData is appended to, not cleared, on this path.
        /// </summary>
        internal void SetDimensionalData(CalculationResult calRes, List<KeyValuePair<string, List<string[]>>> DimensionDataList)
        {
            Calculation_Basket.ProductData.ProdSelCalcResult = calRes;
            CreateSSPDimValuesForCalcResult(DimensionDataList);

            if (Settings.Default.DefaultMeasuringSystem == MeasuringSystem.US)
            {
                UpdateUnitChange();
            }
            else
            {
                FillTabWithData();
            }

            Calculation_Basket.ProductData.ExtraDataForQuote = m_ExtraDataForQuoteHTMLContent;
        }

        /// <summary>
        /// Reloads m_DimValues from the dimension list of the selected result. Each known key is
        /// searched with List.Find, which returns a default pair with a null Key when nothing
        /// matches, and the AddMinMax helpers skip such pairs. Letter dimensions go through
        /// AddMinMaxDimValue. Totals, port sizes, NND, press depth and carbon footprint go through
        /// AddMinMaxTotalValue, which differs only in the SSPValue constructor it uses.
        /// </summary>
        private void CreateSSPDimValuesForCalcResult()
        {
            CalculationResult calRes = Calculation_Basket.ProductData.ProdSelCalcResult;
            List<KeyValuePair<string, List<string[]>>> DimensionDataList = Calculation_Basket.ProductData.DimensionalDataForSelectedResult;

            // Cleared first, so no value from an earlier result remains.
            m_DimValues.Clear();

            KeyValuePair<string, List<string[]>> kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "A");});
            AddMinMaxDimValue(kvpDim, "A");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "B");});
            AddMinMaxDimValue(kvpDim, "B");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "C");});
            AddMinMaxDimValue(kvpDim, "C");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "D");});
            AddMinMaxDimValue(kvpDim, "D");
            // E is stored under two separate keys, E_1 and E_2, which AddDimRowToCategory_E
            // combines into one row.
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "E_1");});
            AddMinMaxDimValue(kvpDim, "E_1");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "E_2");});
            AddMinMaxDimValue(kvpDim, "E_2");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "F");});
            AddMinMaxDimValue(kvpDim, "F");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "G");});
            AddMinMaxDimValue(kvpDim, "G");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "H");});
            AddMinMaxDimValue(kvpDim, "H");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "I");});
            AddMinMaxDimValue(kvpDim, "I");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "J");});
            AddMinMaxDimValue(kvpDim, "J");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "K");});
            AddMinMaxDimValue(kvpDim, "K");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "L");});
            AddMinMaxDimValue(kvpDim, "L");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "M");});
            AddMinMaxDimValue(kvpDim, "M");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "N");});
            AddMinMaxDimValue(kvpDim, "N");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "O");});
            AddMinMaxDimValue(kvpDim, "O");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "P");});
            AddMinMaxDimValue(kvpDim, "P");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "Q");});
            AddMinMaxDimValue(kvpDim, "Q");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "R");});
            AddMinMaxDimValue(kvpDim, "R");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "S");});
            AddMinMaxDimValue(kvpDim, "S");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "T");});
            AddMinMaxDimValue(kvpDim, "T");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "U");});
            AddMinMaxDimValue(kvpDim, "U");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string,List<string[]>> kvp) { return (kvp.Key == "V");});
            AddMinMaxDimValue(kvpDim, "V");

            // This overload also loads "Total weight empty" and "Total weight filled", which
            // FillTabWithData shows for single-phase products.
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total weight"); });
            AddMinMaxTotalValue(kvpDim, "Total weight");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total weight empty"); });
            AddMinMaxTotalValue(kvpDim, "Total weight empty");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total weight filled"); });
            AddMinMaxTotalValue(kvpDim, "Total weight filled");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, inner circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, inner circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, outer circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, outer circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total heat transfer area"); });
            AddMinMaxTotalValue(kvpDim, "Total heat transfer area");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Plate-pack height"); });
            AddMinMaxTotalValue(kvpDim, "Plate-pack height");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "C"); });
            AddMinMaxDimValue(kvpDim, "C");

            // i runs from 1 to 6, giving the keys "PortSize F1/P1" through "PortSize F6/P6".
            // sDimName is declared inside the loop body, so each delegate captures its own name.
            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "PortSize", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            // The same six keys with the NND prefix, "NND F1/P1" to "NND F6/P6".
            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "NND", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Press depth"); });
            AddMinMaxTotalValue(kvpDim, "Press depth");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "CarbonFootprint"); });
            AddMinMaxTotalValue(kvpDim, "CarbonFootprint");
        }

        /// <summary>
        /// Loads m_DimValues from a list supplied by the caller instead of the basket. It does not
        /// look up "Total weight empty" or "Total weight filled", so after this load the
        /// single-phase weight rows of FillTabWithData find nothing.
        /// </summary>
        private void CreateSSPDimValuesForCalcResult(List<KeyValuePair<string, List<string[]>>> DimensionDataList)
        {
            
            m_DimValues.Clear();

            KeyValuePair<string, List<string[]>> kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "A"); });
            AddMinMaxDimValue(kvpDim, "A");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "B"); });
            AddMinMaxDimValue(kvpDim, "B");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "C"); });
            AddMinMaxDimValue(kvpDim, "C");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "D"); });
            AddMinMaxDimValue(kvpDim, "D");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "E_1"); });
            AddMinMaxDimValue(kvpDim, "E_1");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "E_2"); });
            AddMinMaxDimValue(kvpDim, "E_2");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "F"); });
            AddMinMaxDimValue(kvpDim, "F");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "G"); });
            AddMinMaxDimValue(kvpDim, "G");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "H"); });
            AddMinMaxDimValue(kvpDim, "H");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "I"); });
            AddMinMaxDimValue(kvpDim, "I");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "J"); });
            AddMinMaxDimValue(kvpDim, "J");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "K"); });
            AddMinMaxDimValue(kvpDim, "K");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "L"); });
            AddMinMaxDimValue(kvpDim, "L");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "M"); });
            AddMinMaxDimValue(kvpDim, "M");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "N"); });
            AddMinMaxDimValue(kvpDim, "N");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "O"); });
            AddMinMaxDimValue(kvpDim, "O");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "P"); });
            AddMinMaxDimValue(kvpDim, "P");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Q"); });
            AddMinMaxDimValue(kvpDim, "Q");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "R"); });
            AddMinMaxDimValue(kvpDim, "R");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "S"); });
            AddMinMaxDimValue(kvpDim, "S");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "T"); });
            AddMinMaxDimValue(kvpDim, "T");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "U"); });
            AddMinMaxDimValue(kvpDim, "U");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "V"); });
            AddMinMaxDimValue(kvpDim, "V");

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total weight"); });
            AddMinMaxTotalValue(kvpDim, "Total weight");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, inner circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, inner circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, outer circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, outer circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total heat transfer area"); });
            AddMinMaxTotalValue(kvpDim, "Total heat transfer area");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Plate-pack height"); });
            AddMinMaxTotalValue(kvpDim, "Plate-pack height");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "C"); });
            AddMinMaxTotalValue(kvpDim, "C");


            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "PortSize", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "NND", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Press depth"); });
            AddMinMaxTotalValue(kvpDim, "Press depth");

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "CarbonFootprint"); });
            AddMinMaxTotalValue(kvpDim, "CarbonFootprint");
        }

        /// <summary>
        /// Adds the entries found for one dimension. The array at position 0 becomes
        /// min_&lt;name&gt;, and every later array becomes max_&lt;name&gt;. Arrays of length 1 are
        /// skipped, and the others are read as [label, value, unit group name], with slot 0
        /// ignored. For example [["A","120","Len"],["A","130","Len"]] adds min_A = 120 and max_A =
        /// 130, both in unit group "Len".
        /// </summary>
        private void AddMinMaxDimValue(KeyValuePair<string, List<string[]>> kvpDim, string DimName)
        {
            // A Find miss yields a pair with a null Key, and that pair is skipped.
            if (kvpDim.Key != null)
            {
                for (int i = 0; i < kvpDim.Value.Count; i++)
                {
                    string[] DimVal = kvpDim.Value[i];
                    if (DimVal.Length != 1)
                    {
                        if (i == 0)
                        {
                            AddDimAsSSPVal(string.Format("{0}{1}", "min_", DimName), DimVal[1], DimVal[2]);
                        }
                        else
                        {
                            AddDimAsSSPVal(string.Format("{0}{1}", "max_", DimName), DimVal[1], DimVal[2]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same min/max split as AddMinMaxDimValue, but the values are built through
        /// AddTotalAsSSPVal.
        /// </summary>
        private void AddMinMaxTotalValue(KeyValuePair<string, List<string[]>> kvpDim, string DimName)
        {
            if (kvpDim.Key != null)
            {
                for (int i = 0; i < kvpDim.Value.Count; i++)
                {
                    string[] DimVal = kvpDim.Value[i];
                    if (DimVal.Length != 1)
                    {
                        if (i == 0)
                        {
                            AddTotalAsSSPVal(string.Format("{0}{1}", "min_", DimName), DimVal[1], DimVal[2]);
                        }
                        else
                        {
                            AddTotalAsSSPVal(string.Format("{0}{1}", "max_", DimName), DimVal[1], DimVal[2]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one dimension reading as an SSPValue named Name and adds it to m_DimValues. Its
        /// two texts come from a Calculation_Dimensions translation and a CBE translation, both
        /// falling back to Name. Its unit is the metric default of the unit group named sUnitGroup,
        /// which must exist in Units.AllUnitGroups. Value.Length is passed to the constructor, so a
        /// null Value throws before the empty check below.
        /// </summary>
        public void AddDimAsSSPVal(string Name, string Value, string sUnitGroup)
        {
            // The translation key drops spaces, '-', ',' and the min_/max_ prefixes. For example,
            // "min_Hold-up volume, inner circuit" looks up
            // "SELDALIX.SSP.Calculation_Dimensions.Holdupvolumeinnercircuit". The raw name is the
            // fallback text.
            SSPValue val = new SSPValue(Name, 0,
                FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions."
                    + Name.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""),
                    Settings.Default.WorkingLanguage, Name),
                FormTranslator.Translate("SELDALIX.SSP.CBE." + Name,
                    Settings.Default.WorkingLanguage, Name),
                null, Name, Units.AllUnitGroups[sUnitGroup].MetricDefault, "", 0, Value.Length);

            // An empty Value is stored as null. Otherwise double.TryParse parses with the current
            // culture, and text it cannot parse, such as "n/a", leaves dTempValue at 0, so that
            // value is stored as 0 rather than null.
            double dTempValue;
            if (string.IsNullOrEmpty(Value))
            {
                val.Value = null;
            }
            else
            {
                double.TryParse(Value, out dTempValue);
                val.Value = dTempValue;
            }

            // In US mode only the unit object is swapped for the group's US default; the stored
            // number is the one parsed above.
            MeasuringSystem msMeasusingSystem = SettingsTools.DefaultMeasuringSystem;
            if (msMeasusingSystem == MeasuringSystem.US)
            {
                val.Unit = Units.AllUnitGroups[sUnitGroup].USDefault;
            }
            m_DimValues.Add(val);
        }

        /// <summary>
        /// Same as AddDimAsSSPVal, except that the SSPValue constructor gets no length argument, so
        /// a null Value is stored as null instead of throwing.
        /// </summary>
        public void AddTotalAsSSPVal(string Name, string Value, string sUnitGroup)
        {
            SSPValue val = new SSPValue(Name, 0,
                FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions."
                    + Name.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""),
                    Settings.Default.WorkingLanguage, Name),
                FormTranslator.Translate("SELDALIX.SSP.CBE." + Name,
                    Settings.Default.WorkingLanguage, Name),
                null, Name, Units.AllUnitGroups[sUnitGroup].MetricDefault, "", 0);

            double dTempValue;
            if (string.IsNullOrEmpty(Value))
            {
                val.Value = null;
            }
            else
            {
                double.TryParse(Value, out dTempValue);
                val.Value = dTempValue;
            }

            MeasuringSystem msMeasusingSystem = SettingsTools.DefaultMeasuringSystem;
            if (msMeasusingSystem == MeasuringSystem.US)
            {
                val.Unit = Units.AllUnitGroups[sUnitGroup].USDefault;
            }

            m_DimValues.Add(val);
        }

        /// <summary>
        /// Switches each stored value to the default unit of its group for the current measuring
        /// system, then rebuilds the rows. It also writes DefaultUnit on each unit group, which
        /// AddDimRowToCategory and its siblings read to decide whether tolerances are converted. A
        /// unit group shared with other values changes for them too. Values without a unit are left
        /// as they are.
        /// </summary>
        internal void UpdateUnitChange()
        {
            foreach (SSPValue val in m_DimValues)
            {
                if (val != null && val.Unit != null)
                {
                    switch (SettingsTools.DefaultMeasuringSystem)
                    {
                        case MeasuringSystem.Metric:
                            val.Unit = val.Unit.UnitGroup.MetricDefault;
                            val.Unit.UnitGroup.DefaultUnit = val.Unit.UnitGroup.MetricDefault;
                            break;
                        case MeasuringSystem.US:
                            val.Unit = val.Unit.UnitGroup.USDefault;
                            val.Unit.UnitGroup.DefaultUnit = val.Unit.UnitGroup.USDefault;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Rows are rebuilt only after every unit has been switched, so the unit names written
            // into the rows are the new ones.
            FillTabWithData();

            Calculation_Basket.ProductData.ExtraDataForQuote = m_ExtraDataForQuoteHTMLContent;
        }

        /// <summary>
        /// Reports whether m_DimValues holds the dimension under its plain name or with a min_ or
        /// max_ prefix. "E" is a special case: its values are stored as E_1 and E_2, so those names
        /// and their min_/max_ forms are checked too. For example "Total weight" counts as present
        /// when only "min_Total weight" was loaded.
        /// </summary>
        private bool IfDimensionValueExist(string DimensionName)
        {
            bool exist = false;

            // checking
            switch (DimensionName)
            {
                case "E":
                    // Any one of the seven E variants is enough to produce an E row.
                    if (m_DimValues[DimensionName] != null
                        || m_DimValues["min_" + DimensionName + "_1"] != null
                        || m_DimValues["max_" + DimensionName + "_1"] != null
                        || m_DimValues["min_" + DimensionName + "_2"] != null
                        || m_DimValues["max_" + DimensionName + "_2"] != null
                        || m_DimValues[DimensionName + "_1"] != null
                        || m_DimValues[DimensionName + "_2"] != null)
                    {
                        exist = true;
                    }
                    break;
                default:
                    if (m_DimValues[DimensionName] != null
                        || m_DimValues[string.Format("{0}{1}", "min_", DimensionName)] != null
                        || m_DimValues[string.Format("{0}{1}", "max_", DimensionName)] != null)
                    {
                        exist = true;
                    }
                    break;
            }

            return exist;
        }

        /// <summary>
        /// Rebuilds ListAllDimData, the totals rows and the quote data from m_DimValues, taking
        /// tolerances from the HeatExchangerData of the basket's result. Rows are added in a fixed
        /// order, only for dimensions that exist, and the two notes are appended last. Any
        /// exception, such as UserData not being a HeatExchangerData, clears the quote data and the
        /// dimension rows.
        /// </summary>
        public void FillTabWithData()
        {
            try
            {
                CalculationResult result = Calculation_Basket.ProductData.ProdSelCalcResult;
                List<KeyValuePair<string, List<string[]>>> dimVals = Calculation_Basket.ProductData.DimensionalDataForSelectedResult;

                // Cleared here because AddRow only appends.
                m_ExtraDataForQuoteHTMLContent.Clear();

                //Dimensions categories
                ListAllDimData.Clear();

                if (IfDimensionValueExist("A"))
                {
                    AddDimRowToCategory("A",
                        ((HeatExchangerData)result.UserData).Tol_A_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_A_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("B"))
                {
                    AddDimRowToCategory("B",
                        ((HeatExchangerData)result.UserData).Tol_B_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_B_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("C"))
                {
                    AddDimRowToCategory("C",
                        ((HeatExchangerData)result.UserData).Tol_C_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_C_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("D"))
                {
                    AddDimRowToCategory("D",
                        ((HeatExchangerData)result.UserData).Tol_D_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_D_neg_mm,
                        "BasicDimensions", "");
                }

                // E goes through the two-part builder, which combines E_1 and E_2 into one row.
                if (IfDimensionValueExist("E"))
                {
                    AddDimRowToCategory_E("E",
                        ((HeatExchangerData)result.UserData).Tol_E_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_E_neg_mm,
                        "BasicDimensions", "");
                }

                // Percent tolerances are not converted to US units, because AddDimRowToCategory
                // skips conversion when OtherUnit is "%".
                if (IfDimensionValueExist("F"))
                {
                    AddDimRowToCategory("F",
                        ((HeatExchangerData)result.UserData).Tol_F_pos_percent,
                        ((HeatExchangerData)result.UserData).Tol_F_neg_percent,
                        "BasicDimensions", "%");
                }

                if (IfDimensionValueExist("G"))
                {
                    AddDimRowToCategory("G",
                        ((HeatExchangerData)result.UserData).Tol_G_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_G_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("H"))
                {
                    AddDimRowToCategory("H",
                        ((HeatExchangerData)result.UserData).Tol_H_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_H_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("I"))
                {
                    AddDimRowToCategory("I",
                        ((HeatExchangerData)result.UserData).Tol_I_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_I_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("J"))
                {
                    AddDimRowToCategory("J", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("K"))
                {
                    AddDimRowToCategory("K", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("L"))
                {
                    AddDimRowToCategory("L", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("M"))
                {
                    AddDimRowToCategory("M",
                        ((HeatExchangerData)result.UserData).Tol_M_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_M_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("N"))
                {
                    AddDimRowToCategory("N", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("O"))
                {
                    AddDimRowToCategory("O", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("P"))
                {
                    AddDimRowToCategory("P", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("Q"))
                {
                    AddDimRowToCategory("Q", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("R"))
                {
                    AddDimRowToCategory("R", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("S"))
                {
                    AddDimRowToCategory("S", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("T"))
                {
                    AddDimRowToCategory("T", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("U"))
                {
                    AddDimRowToCategory("U", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("V"))
                {
                    AddDimRowToCategory("V", "", "",
                        "BasicDimensions", "");
                }
                //Totals category
                if (Calculation_Basket.ProductData.DisplayName != "Single Phase" && Calculation_Basket.ProductData.DisplayName != "Single Phase Dual" && Calculation_Basket.ProductData.DisplayName != "SingleMix")
                {
                    // Products whose DisplayName is "Single Phase", "Single Phase Dual" or
                    // "SingleMix" list the empty and filled weights; every other product lists the
                    // single total weight.
                    if (IfDimensionValueExist("Total weight"))
                    {
                        AddExtraDataRowToCategory("Total weight", "", "",
                            "Totals");
                    }
                }
                else
                {
                    if (IfDimensionValueExist("Total weight empty"))
                    {
                        AddExtraDataRowToCategory("Total weight empty", "", "",
                            "Totals");
                    }

                    if (IfDimensionValueExist("Total weight filled"))
                    {
                        AddExtraDataRowToCategory("Total weight filled", "", "",
                            "Totals");
                    }
                }

                // Hold-up volumes are listed for every product, whenever they are present.
                if (IfDimensionValueExist("Hold-up volume, inner circuit"))
                {
                    AddExtraDataRowToCategory("Hold-up volume, inner circuit", "", "",
                        "Totals");
                }

                if (IfDimensionValueExist("Hold-up volume, outer circuit"))
                {
                    AddExtraDataRowToCategory("Hold-up volume, outer circuit", "", "",
                        "Totals");
                }

                // Port sizes and NND values for positions 1 to 6 go into the GeneralData category.
                for (int i = 1; i < 7; i++)
                {
                    if (IfDimensionValueExist(string.Format("{0} F{1}/P{2}", "PortSize", i, i)))
                    {
                        AddExtraDataRowToCategory(string.Format("{0} F{1}/P{2}", "PortSize", i, i), "", "",
                            "GeneralData");
                    }
                }

                for (int i = 1; i < 7; i++)
                {
                    if (IfDimensionValueExist(string.Format("NND F{0}/P{1}", i, i)))
                    {
                        AddExtraDataRowToCategory(string.Format("NND F{0}/P{1}", i, i), "", "",
                            "GeneralData");
                    }
                }

                if (IfDimensionValueExist("CarbonFootprint"))
                {
                    AddExtraDataRowToCategory("CarbonFootprint", "", "",
                        "GeneralData");
                }


                // The two notes are appended last so that the renderers find them at Count - 1.
                // They are reached only when no row above threw.
                ListExtraDimData.Add(new string[] { string.Format("* {0}",FormTranslator.Translate("SELDALIX.SSP.Text.WeightDependsOnTheSelectedProduct",Settings.Default.WorkingLanguage,"Weight depends on the selected product.")) });

                ListAllDimData.Add(new string[] { string.Format("* {0}", FormTranslator.Translate("SELDALIX.SSP.Text.DimesionDependsSelectedProduct", Settings.Default.WorkingLanguage, "Dimensions depends on the selected product."))});
            }
            catch (Exception)
            {
                // clearing dimension data on exception
                m_ExtraDataForQuoteHTMLContent.Clear();
                ListAllDimData.Clear();
            }
        }

        /// <summary>
        /// Creates a Tolerance string in the format "+x/-x"
        /// </summary>
        /// <param name="tolerancePlus"></param>
        /// <param name="toleranceMinus"></param>
        /// <param name="OtherUnit"></param>
        /// <returns></returns>
        private string TotalTolerance(string tolerancePlus, string toleranceMinus, string OtherUnit)
        {
            StringBuilder sb_Tolerance = new StringBuilder();

            if (!string.IsNullOrEmpty(tolerancePlus))
            {
                if (!string.IsNullOrEmpty(toleranceMinus))
                {
                    if (Convert.ToDouble(tolerancePlus).Equals(Convert.ToDouble(toleranceMinus)))
                    {
                        sb_Tolerance.AppendFormat("+/-{0}", tolerancePlus + OtherUnit);
                    }
                    else
                    {
                        sb_Tolerance.AppendFormat("+{0}/-{1}", tolerancePlus + OtherUnit, toleranceMinus + OtherUnit);
                    }
                }
                else
                {
                    sb_Tolerance.AppendFormat("{0}", tolerancePlus + OtherUnit);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(toleranceMinus))
                {
                    if (string.IsNullOrEmpty(tolerancePlus))
                    {
                        sb_Tolerance.AppendFormat("-{0}", toleranceMinus + OtherUnit);
                    }
                    else
                    {
                        sb_Tolerance.AppendFormat("{0}", tolerancePlus + OtherUnit);
                    }

                }
            }
            
            return sb_Tolerance.ToString();
        }

        /// <summary>
        /// This method adds a dimension row to a specified category
        /// </summary>
        /// <param name="DimensionName"></param>
        /// <param name="tolerancePlus"></param>
        /// <param name="toleranceMinus"></param>
        /// <param name="Category"></param>
        private void AddDimRowToCategory(string DimensionName, string tolerancePlus, string toleranceMinus, string Category, string OtherUnit)
        {
            // looking for different dimension object
            SSPValue dimVal = m_DimValues[DimensionName];
            // Builds one dimension row and its quote row. The value text is the plain value when
            // there is one, else "min to max" when both exist, else the min alone. For example min
            // 120 and max 130 give "120 to 130", which the dimensional table later marks with '*'.
            // The min value must exist whenever the plain one does not.
            SSPValue dimValMax = null;
            SSPValue dimValGet = null;

            string sValue = string.Empty;

            if (dimVal == null)
            {
                dimVal = m_DimValues[string.Format("{0}{1}", "min_", DimensionName)];
                dimValMax = m_DimValues[string.Format("{0}{1}", "max_", DimensionName)];

                if (dimValMax != null)
                {
                   sValue = string.Format("{0} to {1}", dimVal.FormattedValue, dimValMax.FormattedValue);
                }
                else
                {
                    sValue = string.Format("{0}", dimVal.FormattedValue);
                }                
            }
            else
            {
                sValue = dimVal.FormattedValue;
            }
            dimValGet = dimVal;

            // Tolerances are converted only when both are set, the unit group's default unit is US
            // and they are not percentages. Each is divided by the ratio of the default unit's
            // multiplier to the metric default's multiplier and rounded to four places; with a
            // ratio of 2, "1.5" becomes "0.75".
            if (!string.IsNullOrEmpty(tolerancePlus) 
                && !string.IsNullOrEmpty(toleranceMinus)
                && dimValGet.Unit.UnitGroup.DefaultUnit.MeasuringSystem == MeasuringSystem.US
                && !OtherUnit.Equals("%"))
            {
                double toleranceValue = Convert.ToDouble(tolerancePlus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                toleranceValue = Math.Round(toleranceValue,4);
                tolerancePlus = Convert.ToString(toleranceValue);

                toleranceValue = Convert.ToDouble(toleranceMinus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                toleranceValue = Math.Round(toleranceValue,4);
                toleranceMinus = Convert.ToString(toleranceValue);
            }

            string TotalTol = TotalTolerance(tolerancePlus, toleranceMinus, OtherUnit);

            // The row layout matches ListExtraDimData: name, unit, value, tolerance, category. The
            // quote row repeats the name as its label and files it under "Dimensions".
            ListAllDimData.Add(new string[] { (DimensionName), dimValGet.Unit.Name, sValue, TotalTol, Category });
            m_ExtraDataForQuoteHTMLContent.AddRow(DimensionName, DimensionName, sValue, string.Empty, dimValGet.Unit.Name, TotalTol, "Dimensions");
        }


        /// <summary>
        /// This method adds a dimension row to a specified category
        /// </summary>
        /// <param name="DimensionName"></param>
        /// <param name="tolerancePlus"></param>
        /// <param name="toleranceMinus"></param>
        /// <param name="Category"></param>
        private void AddDimRowToCategory_E(string DimensionName, string tolerancePlus, string toleranceMinus, string Category, string OtherUnit)
        {
            // looking for different dimension object
            SSPValue dimVal = m_DimValues[DimensionName];
            // Builds the single E row from E_1 and E_2. Each part becomes a whole number or a "min
            // to max" range; Convert.ToInt32 rounds .5 to the nearest even number, and a null
            // value gives 0. The parts combine as "E1 / E2" when E_1's min and max format the
            // same, or as "E1 (opt. E2)" otherwise, and E_1 stands alone when E_2 is absent.
            SSPValue dimValMax = null;
            SSPValue dimValGet = null;
            
            string sValue = string.Empty;
            string sValue2 = string.Empty;
            string sValue3 = string.Empty;
            bool isSameValue = false;

            if (dimVal == null)
            {

                // A plain E_1 value is used as both the min and the max, so the two always match
                // and isSameValue is set.
                if (m_DimValues["E_1"] != null)
                {
                    dimVal = m_DimValues[DimensionName + "_1"];
                    dimValMax = m_DimValues[DimensionName + "_1"];
                                        
                }
                else
                {
                    // Without a plain E_1, the range comes from min_E_1 and max_E_1, and either of
                    // them may be missing.
                    dimVal = m_DimValues[string.Format("{0}{1}", "min_", DimensionName + "_1")];
                    dimValMax = m_DimValues[string.Format("{0}{1}", "max_", DimensionName + "_1")];                    
                }

                // dimValGet keeps whichever value of the pair exists, for the unit and the
                // tolerance conversion below.
                if (dimVal != null || dimValMax != null)
                {
                    dimValGet = (dimVal != null) ? dimVal : dimValMax;

                    // Equality is judged on the formatted text, while the output uses the rounded
                    // numbers. Min 100 and max 110 give "100 to 110"; a match gives "100" and sets
                    // isSameValue.
                    if (dimVal != null && dimValMax != null)
                    {
                        if (dimVal.FormattedValue == dimValMax.FormattedValue)
                        {
                            sValue = Convert.ToInt32(dimVal.Value).ToString();
                            isSameValue = true;
                        }
                        else
                        {
                            sValue = string.Format("{0} to {1}", Convert.ToInt32(dimVal.Value).ToString(), Convert.ToInt32(dimValMax.Value).ToString());
                        }
                    }
                    else if (dimVal != null && dimValMax == null)
                    {
                        sValue = Convert.ToInt32(dimVal.Value).ToString();
                    }
                    else
                    {
                        sValue = Convert.ToInt32(dimValMax.Value).ToString();
                    }               
                }

            }
            else
            {
                // A plain E value is rounded and used as the first part.
                sValue = Convert.ToInt32(dimVal.Value).ToString();
            }

            // The second part, E_2, is resolved the same way; when a plain "E" value exists, both
            // parts come from it.
            dimVal = m_DimValues[DimensionName];
            if (dimVal == null)
            {

                if (m_DimValues["E_2"] != null)
                {
                    dimVal = m_DimValues[DimensionName + "_2"];
                    dimValMax = m_DimValues[DimensionName + "_2"];
                }
                else
                {
                    dimVal = m_DimValues[string.Format("{0}{1}", "min_", DimensionName + "_2")];
                    dimValMax = m_DimValues[string.Format("{0}{1}", "max_", DimensionName + "_2")];
                }

                if (dimVal != null || dimValMax != null)
                {
                    dimValGet = (dimVal != null) ? dimVal : dimValMax;

                     if (dimVal != null && dimValMax != null)
                    {
                        sValue2 = (dimVal.FormattedValue == dimValMax.FormattedValue) ? Convert.ToInt32(dimVal.Value).ToString() : string.Format("{0} to {1}", Convert.ToInt32(dimVal.Value).ToString(), Convert.ToInt32(dimValMax.Value).ToString());
                    }
                    else if (dimVal != null && dimValMax == null)
                    {
                        sValue2 = string.Format("{0}", Convert.ToInt32(dimVal.Value).ToString());
                    }
                    else
                    {
                        sValue2 = string.Format("{0}", Convert.ToInt32(dimValMax.Value).ToString());
                    }               
                }
            }
            else
            {
                sValue2 = Convert.ToInt32(dimVal.Value).ToString();
            }

            // The conversion uses dimValGet, which holds E_2's value when E_2 exists and E_1's
            // value otherwise.
            if (!string.IsNullOrEmpty(tolerancePlus)
                && !string.IsNullOrEmpty(toleranceMinus)
                && dimValGet.Unit.UnitGroup.DefaultUnit.MeasuringSystem == MeasuringSystem.US)
            {
                double toleranceValue = Convert.ToDouble(tolerancePlus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                toleranceValue = Math.Round(toleranceValue, 4);
                tolerancePlus = Convert.ToString(toleranceValue);

                toleranceValue = Convert.ToDouble(toleranceMinus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                toleranceValue = Math.Round(toleranceValue, 4);
                toleranceMinus = Convert.ToString(toleranceValue);
            }

            string TotalTol = TotalTolerance(tolerancePlus, toleranceMinus, OtherUnit);

            // Examples: E_1 = 100 with E_2 from 120 to 130 gives "100 / 120 to 130", and E_1 from
            // 100 to 110 with E_2 = 120 gives "100 to 110 (opt. 120)".
            if (isSameValue)
            {
                sValue3 = (sValue2 != string.Empty) ? (string.Format("{0} / {1}", sValue, sValue2)) : sValue;
                isSameValue = false;
            }
            else
            {
                sValue3 = (sValue2 != string.Empty) ? (string.Format("{0} (opt. {1})", sValue, sValue2)) : sValue;
            }          

            ListAllDimData.Add(new string[] { (DimensionName), dimValGet.Unit.Name, sValue3, TotalTol, Category });

            m_ExtraDataForQuoteHTMLContent.AddRow(DimensionName, DimensionName, sValue3, string.Empty, dimValGet.Unit.Name, TotalTol, "Dimensions");
        }



        /// <summary>
        /// This method adds an extra dimension row to a specified category
        /// </summary>
        /// <param name="DimensionName"></param>
        /// <param name="tolerancePlus"></param>
        /// <param name="toleranceMinus"></param>
        /// <param name="Category"></param>
        private void AddExtraDataRowToCategory(string DimensionName, string tolerancePlus, string toleranceMinus, string Category)
        {
            // looking for different dimension object
            SSPValue dimVal = m_DimValues[DimensionName];
            // Builds a totals or general-data row. The value is the plain value, or the min and
            // max joined by "and/or" for NND names and by "-" for others, or the min alone. For
            // example 10 and 12 give "10 and/or 12" or "10 - 12". Every caller in this class
            // passes empty tolerances, so TotalTolerance returns an empty string here.
            SSPValue dimValMax = null;
            SSPValue dimValGet = null;

            string sValue = string.Empty;
            string textBetweenValue = string.Empty;

            if (DimensionName.StartsWith("NND"))
            {
                // NND ranges read "a and/or b", and every other range reads "a - b".
                textBetweenValue = "and/or";
            }
            else
            {
                textBetweenValue = "-";
            }

            if (dimVal == null)
            {
                dimVal = m_DimValues[string.Format("{0}{1}", "min_", DimensionName)];
                dimValMax = m_DimValues[string.Format("{0}{1}", "max_", DimensionName)];

                if (dimValMax != null)
                {
                    sValue = string.Format("{0} {2} {1}", dimVal.FormattedValue, dimValMax.FormattedValue, textBetweenValue);
                }
                else
                {
                    sValue = string.Format("{0}", dimVal.FormattedValue);
                }
            }
            else
            {
                sValue = dimVal.FormattedValue;
            }
            // The unit comes from the min value, or from the max when there is no min; when
            // neither exists, no row is added.
            dimValGet = (dimVal != null) ? dimVal : dimValMax;

            if (dimValGet != null)
            {
                if (!string.IsNullOrEmpty(tolerancePlus)
                    && !string.IsNullOrEmpty(toleranceMinus)
                    && dimValGet.Unit.UnitGroup.DefaultUnit.MeasuringSystem == MeasuringSystem.US)
                {
                    double toleranceValue = Convert.ToDouble(tolerancePlus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                    toleranceValue = Math.Round(toleranceValue, 4);
                    tolerancePlus = Convert.ToString(toleranceValue);

                    toleranceValue = Convert.ToDouble(toleranceMinus) / (dimValGet.Unit.UnitGroup.DefaultUnit.Multiplier / dimValGet.Unit.UnitGroup.MetricDefault.Multiplier);
                    toleranceValue = Math.Round(toleranceValue, 4);
                    toleranceMinus = Convert.ToString(toleranceValue);
                }

                string TotalTol = TotalTolerance(tolerancePlus, toleranceMinus, "");

                // A row is added only when its value text is not empty. The quote row's label is
                // the translated name. The quote row is filed under "Totals" even for GeneralData
                // rows.
                if (sValue != string.Empty)
                {
                    ListExtraDimData.Add(new string[] { (DimensionName), dimValGet.Unit.Name, sValue, TotalTol, Category });

                    ReportWML m_ReportWml = new ReportWML();
                    string TempTranslationString = "";

                    // IsBilingual is asked about the default printout language. When it is true,
                    // the primary and secondary translations are merged by
                    // ReportWML.GetCombinedString.
                    if (m_ReportWml.IsBilingual(SettingsTools.DefaultPrintoutLanguage))
                    {
                        m_ExtraDataForQuoteHTMLContent.AddRow(DimensionName, m_ReportWml.GetCombinedString( FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions." + DimensionName.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""), SettingsTools.DefaultPrintoutLanguage, DimensionName),
                                                                                                  FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions." + DimensionName.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""), SettingsTools.SecondaryPrintoutLanguage, DimensionName)

                                                                                                  ),
                                                                                                  sValue, string.Empty, dimValGet.Unit.Name, TotalTol, "Totals");
                    }
                    else
                    {
                        m_ExtraDataForQuoteHTMLContent.AddRow(DimensionName,
                            FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions." + DimensionName.Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""), SettingsTools.DefaultPrintoutLanguage, DimensionName), sValue, string.Empty, dimValGet.Unit.Name, TotalTol, "Totals");
                    }
                }

            }
        }

        /// <summary>
        /// Builds a product title as "&lt;alias&gt;x&lt;plates&gt;", with "/&lt;passes&gt;P"
        /// appended unless passes is "1", and with the parallel-unit count in front when it is
        /// above 1. For example 2 units, plates "20" and passes "2" give "2 &lt;alias&gt;x20/2P",
        /// while one unit and one pass give "&lt;alias&gt;x20".
        /// </summary>
        private string GetHeatExchangerNameForTechData()
        {
            string sName = string.Empty;

            CalculationResult calResult = Calculation_Basket.ProductData.ProdSelCalcResult;

            int parallelUnits = 0;
            if (calResult.OutputValues["ParallelUnits"] != null)
            {
                if (calResult.OutputValues["ParallelUnits"].Value != null)
                {
                    // Convert.ToInt16 parses the value's text form, so a whole value such as 2
                    // works, while a text like "2.5" throws FormatException.
                    parallelUnits = Convert.ToInt16(calResult.OutputValues["ParallelUnits"].Value.ToString());
                }
            }

            string sPlates = (calResult.OutputValues["Plates"] != null) ? calResult.OutputValues["Plates"].FormattedValue : string.Empty;
            string sPasses = (calResult.OutputValues["Passes"] != null) ? calResult.OutputValues["Passes"].FormattedValue : string.Empty;

            if (parallelUnits > 1)
            {
                sName = string.Format("{0} {1}x{2}{3}", parallelUnits.ToString(), calResult.HeatExchanger.Alias, sPlates, (sPasses == "1") ? "" : "/" + sPasses + "P");
            }
            else
            {
                sName = string.Format("{0}x{1}{2}", calResult.HeatExchanger.Alias, sPlates, (sPasses == "1") ? "" : "/" + sPasses + "P");                
            }
            
            return sName;
        }

        /// <summary>
        /// System title from Utils, using the helper, which is null when the two-argument
        /// constructor was used.
        /// </summary>
        private string GetHeatExchangerNameForSystemTechData()
        {

            return (Utils.GetSystemBPHENameForTGV(m_ApplicationHelper, Calculation_Basket.SystemData.SystemSelCalcResult));
        }

        /// <summary>
        /// Renders ListAllTechData as a table. It writes a header with the title and a
        /// product-sheet link icon, then one block for each run of consecutive rows that share
        /// group text, then the note from the last entry. Rows with empty group text outside a run,
        /// such as the fluids row, are skipped.
        /// </summary>
        private string CreateHTMLContentForTechnicalData()
        {
            int RowCount = ListAllTechData.Count;

            string strImgPath = string.Empty;

            // The icon is rescaled and written to Doc.png in the temp folder on every call; a
            // failure only leaves the image source empty.
            try
            {
                System.Drawing.Image Image = CalculatePicture(Resources.Document);              
                strImgPath = Path.GetTempPath() + "Doc.png";
                Image.Save(strImgPath, System.Drawing.Imaging.ImageFormat.Png);

            }
            catch (Exception) { }

            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("img {cursor: pointer;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");

            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");
            
            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            // The link's page name comes from the heat exchanger's PureType, and the values are
            // inserted into the markup as they are.
            m_HTML.AppendFormat("	<tr><td><strong>Heat Exchanger : {0} &nbsp;<a onclick=window.open('http://www.product-catalog.example/en/products_solutions/productfinder/Pages/{1}.aspx')><img style='border:0;' src='{2}' alt='View product sheet' width='18px' height='18px'></a></p> </strong></td></tr>", new object[]  { m_HETypeForTechData, Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.PureType, strImgPath });
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

            int i = 0;
            string tempCategory = "";

            // Stops before the last entry, which is the note printed after the loop.
            while (i < ListAllTechData.Count - 1)
            {
                //Write Table header and calculation name
                if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()))
                {
                    string Side1Text = string.Empty;
                    // The active calculation's name selects a variant header. For the district
                    // energy calculation, a "DUTY REQUIREMENTS" group of a weighted calculation is
                    // titled "THERMALLY WEIGHTED ..." and its header row has no Unit cell. Every
                    // other block gets group, Unit, Side 1, spacer and Side 2 headers.
                    string TitleText = (MainForm.ActiveCalculation != null) ? MainForm.ActiveCalculation.CalculationName : string.Empty;

                    switch (TitleText)
                    {
                        case "District Energy Application":
                            m_HTML.Append("<tr>");

                            SELDALIX.SSP.UserControls.ApplicationCalculation temp = MainForm.ActiveCalculation as SELDALIX.SSP.UserControls.ApplicationCalculation;
                            IApplication iCalc = temp.CalculationData;

                            ApplicationResult Results = (ApplicationResult)((IApplicationOutput)iCalc).Results[0];

                            if (Results != null)
                            {
                                if (ListAllTechData[i][5].ToString().ToUpper().Equals("DUTY REQUIREMENTS") && Results.isWeightedCalculation)
                                {
                                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", "THERMALLY WEIGHTED " + ListAllTechData[i][5].ToString());
                                }
                                else
                                {
                                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));                                
                                }
                            }
                            else
                            {
                                m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                                m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));                                
                            }
                            
                                
                            // A Side1 column caption containing "1a/1b" switches the header to the
                            // split-side translation key.
                            if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            else
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";

                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                            m_HTML.Append("<td>&nbsp;</td>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                            m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");
                            break;
                        default:
                            m_HTML.Append("<tr>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));
                            if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            else
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";

                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                            m_HTML.Append("<td>&nbsp;</td>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                            m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");
                            break;                    
                    }

                    tempCategory = ListAllTechData[i][5].ToString();

                    // Rows join the block while their group text matches; a later run with the
                    // same text gets a new header of its own.
                    while (i < ListAllTechData.Count - 1 && ListAllTechData[i][5].ToString().Equals(tempCategory))
                    {
                        m_HTML.Append("					<tr>");
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][2].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                        m_HTML.AppendFormat("                       <td class=\"fillingcell\">&nbsp;</td>");
                        m_HTML.Append("					</tr>");

                        i++;
                    }

                    // Two spacer rows separate the blocks.
                    m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                    m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                    continue;
                }
                i++;
            }
            m_HTML.Append("					<tr>");
            // The last entry is the note row; with an empty list this index is -1 and throws.
            m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[ListAllTechData.Count - 1][0].ToString());
            m_HTML.Append("					</tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Renders the system technical table. Rows are grouped by the group name in slot 6, so
        /// they must come from GetSystemData or GetCalculationData. The first row's group name
        /// picks the title: "DutyRequirements_ADWIS" shows both names in brackets, and any other
        /// name shows the radiator caption with HE_R. If no rows were built, entry 0 is the
        /// one-slot note, and reading its slot 6 throws.
        /// </summary>
        private string CreateHTMLContentForSystemTechnicalData(string HE_R, string HE_2S)
        {
            int RowCount = ListAllTechData.Count;
            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");

            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");
            
            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            // The title is decided once, from the first row only.
            if (ListAllTechData[0][6].ToString().Equals("DutyRequirements_ADWIS"))
            {
                m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} [{1} {2}]</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Settings.Default.WorkingLanguage, "Heat Exchanger"), HE_R.Trim(), HE_2S.Trim());
            }
            else
            {
                m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.TwoStageApplication.Radiator.HeatExchangerCaption", Settings.Default.WorkingLanguage, "Radiator Heat Exchanger "), HE_R.Trim());
            }
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

            int i = 0;
            string tempCategory = "";

            while (i < ListAllTechData.Count - 1)
            {
                //Write Table header and calculation name
                if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()))
                {
                    // Section captions come before specific groups. "DutyRequirements_2S" gets the
                    // hot-water exchanger caption with HE_2S, "_Ref" gets the evaporator section
                    // with HE_R, and "_Air" gets the air-to-air section with HE_2S.
                    if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_2S"))
                    {
                        m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.TwoStageApplication.Two-Stage.HeatExchangerCaption", Settings.Default.WorkingLanguage, "Hot Water (DHW) Heat Exchanger "), HE_2S.Trim());
                        m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                    }
                    else if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_Ref"))
                    {
                        m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", " Evaporator Section ", HE_R.Trim());
                    }
                    else if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_Air"))
                    {
                        m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", " Air to Air Section ", HE_2S.Trim());
                    }

                    m_HTML.Append("<tr>");
                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));

                    string Side1Text = string.Empty;
                    if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                    	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                    else
                    	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";
                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                    m_HTML.Append("<td>&nbsp;</td>");
                    m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                    m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");

                    tempCategory = ListAllTechData[i][6].ToString();

                    // Grouping here compares the group name rather than the text, so two groups
                    // with the same visible title stay separate.
                    while (i < ListAllTechData.Count - 1 && ListAllTechData[i][6].ToString().Equals(tempCategory))
                    {
                        m_HTML.Append("					<tr>");
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][2].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                        m_HTML.AppendFormat("                       <td class=\"fillingcell\">&nbsp;</td>");
                        m_HTML.Append("					</tr>");

                        i++;
                    }

                    // Blocks here are separated by one spacer row, where the product table uses
                    // two.
                    m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                    continue;
                }
                i++;
            }
            m_HTML.Append("					<tr>");
            m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[ListAllTechData.Count - 1][0].ToString());
            m_HTML.Append("					</tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Per-application variant chosen by the runtime type name of Calculation. District energy
        /// lists every group except "LMTD_DE", which the four-argument overload renders, and marks
        /// a weighted "DUTY REQUIREMENTS" group. Two-stage and air dryer add section captions
        /// before their secondary groups. Other types get only the note and spacer rows.
        /// </summary>
        private string CreateHTMLContentForSystemTechnicalData(object Calculation, string HE_R, string HE_2S)
        {
            int RowCount = ListAllTechData.Count;
            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");
            m_HTML.Append(".style2_DE td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("	padding-right: 10px;");
            m_HTML.Append("}");
            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");

            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");

            int i = 0;
            string tempCategory = "";

            // The header table is closed inside each case, because its title differs for each
            // application.
            switch(((IApplication)Calculation).GetType().FullName)
            {
                case "SELDALIX.SSP.DistrictEnergyApplication":
                    m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Settings.Default.WorkingLanguage, "Heat Exchanger"), HE_R.Trim());
                    m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                    m_HTML.Append("</table>");

                    m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

                    while (i < ListAllTechData.Count - 1)
                    {
                        //Write Table header and calculation name
                        if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()) && !ListAllTechData[i][6].ToString().Equals("LMTD_DE"))
                        {
                            // LMTD_DE rows are left to the weighted-load table and are skipped
                            // here.
                            m_HTML.Append("<tr>");
                            // The weighted state is read from the first result of the
                            // calculation's IApplicationOutput.
                            if (ListAllTechData[i][5].ToString().ToUpper().Equals("DUTY REQUIREMENTS") && ((ApplicationResult)((IApplicationOutput)(IApplication)Calculation).Results[0]).isWeightedCalculation)
                            {
                                m_HTML.AppendFormat("<td><strong>{0}</strong></td>", "THERMALLY WEIGHTED " + ListAllTechData[i][5].ToString());
                            }
                            else
                            {
                                m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                            }
                            
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));

                            string Side1Text = string.Empty;
                            if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            else
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";

                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                            m_HTML.Append("<td>&nbsp;</td>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                            m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");

                            tempCategory = ListAllTechData[i][6].ToString();

                            while (i < ListAllTechData.Count - 1 && ListAllTechData[i][6].ToString().Equals(tempCategory))
                            {
                                m_HTML.Append("					<tr>");
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][2].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                                m_HTML.AppendFormat("                       <td class=\"fillingcell\">&nbsp;</td>");
                                m_HTML.Append("					</tr>");

                                i++;
                            }

                            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                            continue;
                        }
                        i++;
                    }
                    break;
                case "SELDALIX.SSP.TwoStageApplication":
                    m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.TwoStageApplication.Radiator.HeatExchangerCaption", Settings.Default.WorkingLanguage, "Radiator Heat Exchanger "), HE_R.Trim());
                    m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                    m_HTML.Append("</table>");

                    m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

                    while (i < ListAllTechData.Count - 1)
                    {
                        //Write Table header and calculation name
                        if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()))
                        {
                            // Two-stage inserts the hot-water exchanger caption before the
                            // "DutyRequirements_2S" group.
                            if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_2S"))
                            {
                                m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.TwoStageApplication.Two-Stage.HeatExchangerCaption", Settings.Default.WorkingLanguage, "Hot Water (DHW) Heat Exchanger "), HE_2S.Trim());
                                m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                            }
                            m_HTML.Append("<tr>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));

                            string Side1Text = string.Empty;
                            if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            else
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";

                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                            m_HTML.Append("<td>&nbsp;</td>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                            m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");

                            tempCategory = ListAllTechData[i][6].ToString();

                            while (i < ListAllTechData.Count - 1 && ListAllTechData[i][6].ToString().Equals(tempCategory))
                            {
                                m_HTML.Append("					<tr>");
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][2].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                                m_HTML.AppendFormat("                       <td class=\"fillingcell\">&nbsp;</td>");
                                m_HTML.Append("					</tr>");

                                i++;
                            }

                            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                            continue;
                        }
                        i++;
                    }
                    break;
                case "SELDALIX.SSP.AirDryerApplication":
                    // The air dryer title shows both exchanger names in brackets, and section
                    // captions follow for the "_Ref" and "_Air" groups.
                    m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} [{1} {2}]</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Settings.Default.WorkingLanguage, "Heat Exchanger"), HE_R.Trim(), HE_2S.Trim());
                    m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                    m_HTML.Append("</table>");

                    m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

                    while (i < ListAllTechData.Count - 1)
                    {
                        //Write Table header and calculation name
                        if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()))
                        {
                            if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_Ref"))
                            {
                                m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", " Evaporator Section ", HE_R.Trim());
                            }
                            else if (ListAllTechData[i][6].ToString().Equals("DutyRequirements_Air"))
                            {
                                m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} : {1}</strong></td></tr>", " Air to Air Section ", HE_2S.Trim());
                            }
                            m_HTML.Append("<tr>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", ListAllTechData[i][5].ToString());
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));
                               
                            string Side1Text = string.Empty;
                            if (m_Printout.Columns["Side1"].Text.Contains("1a/1b"))
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1a/1b";
                            else
                            	Side1Text = "SELDALIX.SSP.Technical_Data.Side1";
                            	
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate(Side1Text, Settings.Default.WorkingLanguage, "Side 1"));
                            m_HTML.Append("<td>&nbsp;</td>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Technical_Data.Side2", Settings.Default.WorkingLanguage, "Side 2"));
                            m_HTML.Append("<td class=\"fillingcell\">&nbsp;</td>");

                            tempCategory = ListAllTechData[i][6].ToString();

                            while (i < ListAllTechData.Count - 1 && ListAllTechData[i][6].ToString().Equals(tempCategory))
                            {
                                m_HTML.Append("					<tr>");
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][2].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                                m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                                m_HTML.AppendFormat("                       <td class=\"fillingcell\">&nbsp;</td>");
                                m_HTML.Append("					</tr>");

                                i++;
                            }

                            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                            continue;
                        }
                        i++;
                    }
                    break;
                default:
                    break;
            }

            m_HTML.Append("					<tr>");
            m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[ListAllTechData.Count - 1][0].ToString());
            m_HTML.Append("					</tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Renders only the weighted-load rows (group name "LMTD_DE") of a district energy
        /// calculation, as a nested four-column table. Other application types produce only the
        /// header and spacer rows, and no note row is printed.
        /// </summary>
        private string CreateHTMLContentForSystemTechnicalData(object Calculation, string HE_R, string HE_2, string empty)
        {
            int RowCount = ListAllTechData.Count;
            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");
            m_HTML.Append(".style2_DE td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("	padding-right: 10px;");
            m_HTML.Append("}");
            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");

            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");

            int i = 0;
            string tempCategory = "";

            switch (((IApplication)Calculation).GetType().FullName)
            {
                case "SELDALIX.SSP.DistrictEnergyApplication":
                    m_HTML.AppendFormat("	<tr class=\"Header\"><td><strong>{0} {1}</strong></td></tr>", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Settings.Default.WorkingLanguage, "Heat Exchanger"), HE_R.Trim());
                    m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
                    m_HTML.Append("</table>");

                    m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

                    while (i < ListAllTechData.Count - 1)
                    {
                        //Write Table header and calculation name
                        if (!string.IsNullOrEmpty(ListAllTechData[i][5].ToString()) && ListAllTechData[i][6].ToString().Equals("LMTD_DE"))
                        {
                            // Only LMTD_DE rows open the block; every other row is skipped.
                            m_HTML.Append("<tr>");
                            m_HTML.AppendFormat("<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.ESEER.LMTD_TabHeaderText", Settings.Default.WorkingLanguage, "Weighted load overview"));

                                if (ListAllTechData[i][6].ToString().Equals("LMTD_DE"))
                                {
                                    m_HTML.Append("<table style=\"width: 50%\" class=\"style2_DE\">");
                                    m_HTML.Append("					<tr>");
                                    m_HTML.AppendFormat("						<td><strong>{0}</strong></td>", FormTranslator.PrintoutTranslate("Load_DE", Settings.Default.WorkingLanguage, "Heat Load"));
                                    m_HTML.AppendFormat("						<td><strong>{0}</strong></td>", "Weighting");
                                    m_HTML.AppendFormat("						<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));
                                    m_HTML.AppendFormat("						<td><strong>{0}</strong></td>", "LMTD");
                                    m_HTML.Append("					</tr>");

                                    tempCategory = ListAllTechData[i][6].ToString();

                                    // The column order differs from the row slots: name from slot
                                    // 0, weighting from slot 3 (General), unit from slot 1 and
                                    // LMTD from slot 4 (Side2).
                                    while (i < ListAllTechData.Count - 1 && ListAllTechData[i][6].ToString().Equals(tempCategory))
                                    {
                                        m_HTML.Append("					<tr>");
                                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][0].ToString());
                                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][3].ToString());
                                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][1].ToString());
                                        m_HTML.AppendFormat("						<td>{0}</td>", ListAllTechData[i][4].ToString());
                                        m_HTML.Append("					</tr>");

                                        i++;
                                    }

                                    m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                                }
                                else
                                {
                                    i++;
                                }
                            continue;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    break;
            }

            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Scales an image to a height of 424 pixels, keeping its aspect ratio, with each side at
        /// least 10. For example 800x400 gives ratio 2 and a width of 848, while a 10x1000 image
        /// gives 4.24, which rounds to 4 and is raised to 10. A null image is returned as null,
        /// which makes the caller's Save throw inside its try.
        /// </summary>
        private System.Drawing.Image CalculatePicture(System.Drawing.Image CBEImg)
        {
            // FIT IMAGE
            if (CBEImg != null)
            {
                Decimal m_ratio = (decimal)CBEImg.Width / (decimal)CBEImg.Height;
                int m_height = 424;
                int m_width = Convert.ToInt32(Math.Round(m_ratio * (decimal)m_height));
                if (m_width < 10) m_width = 10;
                if (m_height < 10) m_height = 10;

                // A new bitmap is drawn with high-quality bicubic settings, and the source image
                // is left unchanged.
                System.Drawing.Image m_Image = new System.Drawing.Bitmap(m_width, m_height);
                System.Drawing.Graphics m_gDest = System.Drawing.Graphics.FromImage(m_Image);
                m_gDest.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                m_gDest.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                m_gDest.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                m_gDest.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                m_gDest.DrawImage(CBEImg, 0, 0, m_width, m_height);

                System.Drawing.Imaging.ImageCodecInfo[] encoders;
                encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters(1);
                ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

                return m_Image;
            }
            return CBEImg;
        }

        /// <summary>
        /// Renders ListAllDimData with the sketch beside the first ten rows. The sketch is rescaled
        /// and saved to BPHE.bmp in the temp folder. When saving fails, the whole table is dropped
        /// and an empty string is returned; when there is no sketch, the image source stays empty.
        /// </summary>
        private string CreateHTMLContentForDimensionalData()
        {
            int RowCount = ListAllTechData.Count;

            string strImgPath = "";

            try
            {
                // The sketch comes from the result's HeatExchangerData; a null UserData or a null
                // sketch just leaves the image out.
                if (Calculation_Basket.ProductData.ProdSelCalcResult.UserData != null && ((HeatExchangerData)Calculation_Basket.ProductData.ProdSelCalcResult.UserData).CBESketch != null)
                {
                    System.Drawing.Image Image = CalculatePicture(((HeatExchangerData)Calculation_Basket.ProductData.ProdSelCalcResult.UserData).CBESketch);
                    strImgPath = Path.GetTempPath() + "BPHE.bmp";
                    Image.Save(strImgPath, System.Drawing.Imaging.ImageFormat.Bmp);
                }               
            }
            catch (Exception)
            {
                return string.Empty;
            }


            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");

            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");
            
            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.AppendFormat("	<tr><td><strong>Heat Exchanger : {0}</strong></td></tr>", m_HETypeForTechData);
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");

            // The table body is written when the list holds more than the note alone.
            if (ListAllDimData.Count-1 != 0)
            {
                m_HTML.Append("	<tr>");
                m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.UserControls.Calculation.tabPageDimensionalData.Text", Settings.Default.WorkingLanguage, "Dimensional data"));
                m_HTML.Append("		<td><strong>&nbsp;</strong></td>");
                m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));
                m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataValue", Settings.Default.WorkingLanguage, "Value"));
                m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataTolerance", Settings.Default.WorkingLanguage, "Tolerance"));
                m_HTML.Append("		<td class=\"fillingcell\">&nbsp;</td>");
                m_HTML.Append("	</tr>");

                m_HTML.Append("	<tr>");
                // The sketch cell spans ten rows, so rows 0 to 9 sit beside it, and rows from
                // index 10 start with an empty cell to stay in their columns.
                m_HTML.Append("		<td rowspan=\"10\" class=\"paddingcell\">");
                m_HTML.AppendFormat("			<img src=\"{0}\" alt=\"BPHE Sketch\" style width=\"250px\" height=\"200px\"/>", strImgPath);
                m_HTML.Append("		</td>");
                // A name gets '*' when its value contains "to", which marks the min-to-max ranges
                // built by AddDimRowToCategory; the note below explains the star.
                if (ListAllDimData[0][2].ToString().Contains("to"))
                	m_HTML.AppendFormat("	<td>{0}*</td>", ListAllDimData[0][0].ToString());
                else
                	m_HTML.AppendFormat("	<td>{0}</td>", ListAllDimData[0][0].ToString());

                m_HTML.AppendFormat("	<td>{0}</td>", ListAllDimData[0][1].ToString());
                m_HTML.AppendFormat("	<td>{0}</td>", ListAllDimData[0][2].ToString());
                m_HTML.AppendFormat("	<td>{0}</td>", ListAllDimData[0][3].ToString());
                m_HTML.Append("		<td>&nbsp;</td>");
                m_HTML.Append("	</tr>");

                for (int i = 1; i < ListAllDimData.Count - 1; i++)
                {
                    if (i > 9)
                    {
                        m_HTML.Append("					<tr>");
                        m_HTML.Append("					    <td>&nbsp;</td>");

                        if (ListAllDimData[i][2].ToString().Contains("to"))
                        	m_HTML.AppendFormat("					<td>{0}*</td>", ListAllDimData[i][0].ToString());
                        else
                        	m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][0].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][1].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][2].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][3].ToString());
                        m_HTML.Append("					    <td>&nbsp;</td>");
                        m_HTML.Append("					</tr>");
                    }
                    else
                    {
                        m_HTML.Append("					<tr>");
                        if (ListAllDimData[i][2].ToString().Contains("to"))
                        	m_HTML.AppendFormat("					<td>{0}*</td>", ListAllDimData[i][0].ToString());
                        else
                        	m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][0].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][1].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][2].ToString());
                        m_HTML.AppendFormat("					<td>{0}</td>", ListAllDimData[i][3].ToString());
                        m_HTML.Append("					    <td>&nbsp;</td>");
                        m_HTML.Append("					</tr>");
                    }
                }
                //Filling...
                if (ListAllDimData.Count-1 < 10)
                {
                    // With fewer than ten dimension rows, blank rows pad the area beside the
                    // sketch. i runs from the row count up to 8, so 4 dimension rows get 5 blank
                    // rows.
                    for ( int i = ListAllDimData.Count-1; i < 9; i++)
                    {
                        m_HTML.Append("<tr><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td><td>&nbsp;</td></tr>");
                    }
                }
            }

            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("					<tr>");
            // The note text from the last entry is the fallback for a fixed translation key, so a
            // translation, when one is found, replaces it.
            m_HTML.AppendFormat("						<td>{0}</td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DimensionInfo",Settings.Default.WorkingLanguage,ListAllDimData[ListAllDimData.Count-1][0].ToString()));
            m_HTML.Append("					</tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");

            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Renders ListExtraDimData as the totals table under the product title, with the last
        /// entry printed as the weight note. Which weight rows appear depends on the layout's name.
        /// </summary>
        private string CreateHTMLContentForExtraData()
        {
            StringBuilder m_HTML = new StringBuilder();

            m_HTML.Append("<head>");
            m_HTML.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            m_HTML.Append("<title>header1</title>");
            m_HTML.Append("<style type=\"text/css\">");
            m_HTML.Append("body {margin:0px;}");
            m_HTML.Append("td {padding:0px 10px 0px 10px;}");
            m_HTML.Append(".fillingcell{");
            m_HTML.Append("	width:100%;");
            m_HTML.Append("}");
            m_HTML.Append(".paddingcell{");
            m_HTML.Append("	padding-right: 200px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: collapse;");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 12px;");
            m_HTML.Append("}");

            m_HTML.Append(".style2 td");
            m_HTML.Append("{");
            m_HTML.Append("	border-bottom: 1px solid #f5f5f5;");
            m_HTML.Append("	white-space: nowrap;");
            m_HTML.Append("	padding-right: 15px;");
            m_HTML.Append("}");

            m_HTML.Append(".emptyrow ");
            m_HTML.Append("{");
            m_HTML.Append("	border-spacing: 0;");
            m_HTML.Append("	border-collapse: separate ! important;");
            m_HTML.Append("	border-bottom: 0px ! important;");
            m_HTML.Append("}	");

            m_HTML.Append(".Header");
            m_HTML.Append("{");
            m_HTML.Append("	font-family: \"Microsoft Sans Serif\"; font-size: 14px;");
            m_HTML.Append("}");

            m_HTML.Append("</style>");
            m_HTML.Append("</head>");
            m_HTML.Append("");
            m_HTML.Append("<body>");
            m_HTML.Append("<table class=\"Header\">");
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.AppendFormat("	<tr><td><strong>Heat Exchanger : {0}</strong></td></tr>", m_HETypeForTechData);
            m_HTML.Append("	<tr><td>&nbsp;</td></tr>");
            m_HTML.Append("</table>");

            m_HTML.Append("<table style=\"width: 100%\" class=\"style2\">");
            m_HTML.Append("	<tr>");
            // The header row is written even when the list is empty.
            m_HTML.AppendFormat("	<td><strong>{0}</strong></td>",FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.TOTALS",Settings.Default.WorkingLanguage,"TOTALS"));
            m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataUnit", Settings.Default.WorkingLanguage, "Unit"));
            m_HTML.AppendFormat("	<td><strong>{0}</strong></td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.DataValue", Settings.Default.WorkingLanguage, "Value"));
            m_HTML.Append("		<td><strong>&nbsp;</strong></td>");
            m_HTML.Append("		<td class=\"fillingcell\">&nbsp;</td>");
            m_HTML.Append("	</tr>");
            // With only the note entry, the loop below adds no rows, but the note is still
            // printed.
            if (ListExtraDimData.Count != 0)
            {

                // Stops before the note row.
                for (int i = 0; i < ListExtraDimData.Count - 1; i++)
                {
                    // Single-phase layouts are recognised by Name. For them the empty and filled
                    // weights are relabelled and "Total weight" is hidden.
                    if (m_Printout.Name.Equals("SELDALIX.SSP.SinglePhase") || m_Printout.Name.Equals("SELDALIX.SSP.SingleMix") || m_Printout.Name.Equals("SELDALIX.SSP.SinglePhaseDual"))
                    { 
                        // Relabelling writes the translated "... (no connections)*" text back into
                        // the stored row, so the name that is checked and translated below is the
                        // new text.
                        if (ListExtraDimData[i][0] == "Total weight empty")
                            ListExtraDimData[i][0] = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.WeightInfo", Settings.Default.WorkingLanguage, string.Format("{0} (no connections)*", ListExtraDimData[i][0]));

                        if (ListExtraDimData[i][0] == "Total weight filled")
                            ListExtraDimData[i][0] = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.WeightInfo", Settings.Default.WorkingLanguage, string.Format("{0} (no connections)*", ListExtraDimData[i][0]));

                        if (ListExtraDimData[i][0] != "Total weight")
                        {
                            m_HTML.Append("			<tr>");
                            // The label is translated with the same key scheme as the dimension
                            // values, falling back to the stored name.
                            m_HTML.AppendFormat("			<td>{0}</td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions." + ListExtraDimData[i][0].Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""), Settings.Default.WorkingLanguage, ListExtraDimData[i][0]));
                            m_HTML.AppendFormat("			<td>{0}</td>", ListExtraDimData[i][1].ToString());
                            m_HTML.AppendFormat("			<td>{0}</td>", ListExtraDimData[i][2].ToString());
                            m_HTML.Append("		        <td>&nbsp;</td>");
                            m_HTML.Append("		        <td class=\"fillingcell\">&nbsp;</td>");
                            m_HTML.Append("			</tr>");
                        }
                    }
                    else
                    {
                        // Other layouts relabel "Total weight" and hide the empty and filled
                        // weights.
                        if (ListExtraDimData[i][0] == "Total weight")
                            ListExtraDimData[i][0] = FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.WeightInfo", Settings.Default.WorkingLanguage, string.Format("{0} (no connections)*", ListExtraDimData[i][0]));

                        if (ListExtraDimData[i][0] != "Total weight empty" && ListExtraDimData[i][0] != "Total weight filled")
                        {
                            m_HTML.Append("			<tr>");
                            m_HTML.AppendFormat("			<td>{0}</td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions." + ListExtraDimData[i][0].Replace(" ", "").Replace("-", "").Replace(",", "").Replace("min_", "").Replace("max_", ""), Settings.Default.WorkingLanguage, ListExtraDimData[i][0]));
                            m_HTML.AppendFormat("			<td>{0}</td>", ListExtraDimData[i][1].ToString());
                            m_HTML.AppendFormat("			<td>{0}</td>", ListExtraDimData[i][2].ToString());
                            m_HTML.Append("		        <td>&nbsp;</td>");
                            m_HTML.Append("		        <td class=\"fillingcell\">&nbsp;</td>");
                            m_HTML.Append("			</tr>");
                        }
                    }
                }

                m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                m_HTML.Append("					<tr>");
                // The note row becomes the fallback for a fixed weight-note translation key.
                m_HTML.AppendFormat("						<td>{0}</td>", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.WeightNote", Settings.Default.WorkingLanguage, string.Format("{0}", ListExtraDimData[ListExtraDimData.Count - 1][0].ToString())));
                m_HTML.Append("					</tr>");
                m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
                m_HTML.Append("	<tr><td class=\"emptyrow\" colspan=\"6\">&nbsp;</td></tr>");
            }

            m_HTML.Append("</table>");

            m_HTML.Append("</body>");
            return m_HTML.ToString();
        }

        /// <summary>
        /// Builds the dimension, totals and quote rows for a given result and dimension list.
        /// Unlike the other internal overload, it leaves ProdSelCalcResult on the basket untouched
        /// and reads the tolerances from mResult. The quote data is stored on the basket and also
        /// returned.
        /// </summary>
        internal QuoteExtraData SetDimensionalDataForPB(CalculationResult mResult, List<KeyValuePair<string, List<string[]>>> dimList)
        {
            CreateSSPDimValuesForCalcResult(mResult, dimList);

            if (Settings.Default.DefaultMeasuringSystem == MeasuringSystem.US)
            {
                UpdateUnitChange(mResult, dimList);
            }
            else
            {
                FillTabWithData(mResult, dimList);
            }

            Calculation_Basket.ProductData.ExtraDataForQuote = m_ExtraDataForQuoteHTMLContent;
            return m_ExtraDataForQuoteHTMLContent;
        }

        /// <summary>
        /// Same load as the parameterless version, but from the supplied list. "Total weight empty"
        /// and "Total weight filled" are not loaded, which matches FillTabWithData below, which has
        /// no single-phase branch.
        /// </summary>
        private void CreateSSPDimValuesForCalcResult(CalculationResult mResult, List<KeyValuePair<string, List<string[]>>> dimList)
        {
            CalculationResult calRes = mResult;
            List<KeyValuePair<string, List<string[]>>> DimensionDataList = dimList;

            m_DimValues.Clear();

            KeyValuePair<string, List<string[]>> kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "A"); });
            AddMinMaxDimValue(kvpDim, "A");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "B"); });
            AddMinMaxDimValue(kvpDim, "B");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "C"); });
            AddMinMaxDimValue(kvpDim, "C");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "D"); });
            AddMinMaxDimValue(kvpDim, "D");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "E_1"); });
            AddMinMaxDimValue(kvpDim, "E_1");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "E_2"); });
            AddMinMaxDimValue(kvpDim, "E_2");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "F"); });
            AddMinMaxDimValue(kvpDim, "F");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "G"); });
            AddMinMaxDimValue(kvpDim, "G");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "H"); });
            AddMinMaxDimValue(kvpDim, "H");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "I"); });
            AddMinMaxDimValue(kvpDim, "I");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "J"); });
            AddMinMaxDimValue(kvpDim, "J");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "K"); });
            AddMinMaxDimValue(kvpDim, "K");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "L"); });
            AddMinMaxDimValue(kvpDim, "L");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "M"); });
            AddMinMaxDimValue(kvpDim, "M");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "N"); });
            AddMinMaxDimValue(kvpDim, "N");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "O"); });
            AddMinMaxDimValue(kvpDim, "O");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "P"); });
            AddMinMaxDimValue(kvpDim, "P");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Q"); });
            AddMinMaxDimValue(kvpDim, "Q");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "R"); });
            AddMinMaxDimValue(kvpDim, "R");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "S"); });
            AddMinMaxDimValue(kvpDim, "S");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "T"); });
            AddMinMaxDimValue(kvpDim, "T");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "U"); });
            AddMinMaxDimValue(kvpDim, "U");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "V"); });
            AddMinMaxDimValue(kvpDim, "V");

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total weight"); });
            AddMinMaxTotalValue(kvpDim, "Total weight");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, inner circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, inner circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Hold-up volume, outer circuit"); });
            AddMinMaxTotalValue(kvpDim, "Hold-up volume, outer circuit");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Total heat transfer area"); });
            AddMinMaxTotalValue(kvpDim, "Total heat transfer area");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Plate-pack height"); });
            AddMinMaxTotalValue(kvpDim, "Plate-pack height");
            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "C"); });
            AddMinMaxDimValue(kvpDim, "C");


            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "PortSize", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            for (int i = 1; i < 7; i++)
            {
                string sDimName = string.Format("{0} F{1}/P{2}", "NND", i, i);
                kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == sDimName); });
                AddMinMaxTotalValue(kvpDim, sDimName);
            }

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "Press depth"); });
            AddMinMaxTotalValue(kvpDim, "Press depth");

            kvpDim = DimensionDataList.Find(delegate(KeyValuePair<string, List<string[]>> kvp) { return (kvp.Key == "CarbonFootprint"); });
            AddMinMaxTotalValue(kvpDim, "CarbonFootprint");
        }

        /// <summary>
        /// Same rows as the parameterless FillTabWithData, with these differences: tolerances come
        /// from mResult, every product gets the single "Total weight" row, the weight note is
        /// untranslated English, and ListAllDimData receives no note row.
        /// </summary>
        private void FillTabWithData(CalculationResult mResult, List<KeyValuePair<string, List<string[]>>> dimList)
        {
            try
            {
                CalculationResult result = mResult;
                List<KeyValuePair<string, List<string[]>>> dimVals = dimList;

                m_ExtraDataForQuoteHTMLContent.Clear();

                //Dimensions categories
                ListAllDimData.Clear();

                if (IfDimensionValueExist("A"))
                {
                    AddDimRowToCategory("A",
                        ((HeatExchangerData)result.UserData).Tol_A_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_A_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("B"))
                {
                    AddDimRowToCategory("B",
                        ((HeatExchangerData)result.UserData).Tol_B_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_B_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("C"))
                {
                    AddDimRowToCategory("C",
                        ((HeatExchangerData)result.UserData).Tol_C_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_C_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("D"))
                {
                    AddDimRowToCategory("D",
                        ((HeatExchangerData)result.UserData).Tol_D_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_D_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("E"))
                {
                    AddDimRowToCategory_E("E",
                        ((HeatExchangerData)result.UserData).Tol_E_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_E_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("F"))
                {
                    AddDimRowToCategory("F",
                        ((HeatExchangerData)result.UserData).Tol_F_pos_percent,
                        ((HeatExchangerData)result.UserData).Tol_F_neg_percent,
                        "BasicDimensions", "%");
                }

                if (IfDimensionValueExist("G"))
                {
                    AddDimRowToCategory("G",
                        ((HeatExchangerData)result.UserData).Tol_G_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_G_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("H"))
                {
                    AddDimRowToCategory("H",
                        ((HeatExchangerData)result.UserData).Tol_H_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_H_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("I"))
                {
                    AddDimRowToCategory("I",
                        ((HeatExchangerData)result.UserData).Tol_I_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_I_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("J"))
                {
                    AddDimRowToCategory("J", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("K"))
                {
                    AddDimRowToCategory("K", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("L"))
                {
                    AddDimRowToCategory("L", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("M"))
                {
                    AddDimRowToCategory("M",
                        ((HeatExchangerData)result.UserData).Tol_M_pos_mm,
                        ((HeatExchangerData)result.UserData).Tol_M_neg_mm,
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("N"))
                {
                    AddDimRowToCategory("N", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("O"))
                {
                    AddDimRowToCategory("O", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("P"))
                {
                    AddDimRowToCategory("P", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("Q"))
                {
                    AddDimRowToCategory("Q", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("R"))
                {
                    AddDimRowToCategory("R", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("S"))
                {
                    AddDimRowToCategory("S", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("T"))
                {
                    AddDimRowToCategory("T", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("U"))
                {
                    AddDimRowToCategory("U", "", "",
                        "BasicDimensions", "");
                }

                if (IfDimensionValueExist("V"))
                {
                    AddDimRowToCategory("V", "", "",
                        "BasicDimensions", "");
                }

                //Totals category

                if (IfDimensionValueExist("Total weight"))
                {
                    AddExtraDataRowToCategory("Total weight", "", "",
                        "Totals");
                }

                if (IfDimensionValueExist("Hold-up volume, inner circuit"))
                {
                    AddExtraDataRowToCategory("Hold-up volume, inner circuit", "", "",
                        "Totals");
                }

                if (IfDimensionValueExist("Hold-up volume, outer circuit"))
                {
                    AddExtraDataRowToCategory("Hold-up volume, outer circuit", "", "",
                        "Totals");
                }

                for (int i = 1; i < 7; i++)
                {
                    if (IfDimensionValueExist(string.Format("{0} F{1}/P{2}", "PortSize", i, i)))
                    {
                        AddExtraDataRowToCategory(string.Format("{0} F{1}/P{2}", "PortSize", i, i), "", "",
                            "GeneralData");
                    }
                }

                for (int i = 1; i < 7; i++)
                {
                    if (IfDimensionValueExist(string.Format("NND F{0}/P{1}", i, i)))
                    {
                        AddExtraDataRowToCategory(string.Format("NND F{0}/P{1}", i, i), "", "",
                            "GeneralData");
                    }
                }

                if (IfDimensionValueExist("CarbonFootprint"))
                {
                    AddExtraDataRowToCategory("CarbonFootprint", "", "",
                        "GeneralData");
                }

                // The untranslated note is appended last, so the totals renderer finds it at Count
                // - 1.
                ListExtraDimData.Add(new string[] { "* Weight depends on the selected product." });
            }
            catch (Exception)
            {
                // clearing dimension data on exception
                m_ExtraDataForQuoteHTMLContent.Clear();
                ListAllDimData.Clear();
            }
        }

        /// <summary>
        /// Same unit switch as the parameterless UpdateUnitChange, after which the rows are rebuilt
        /// using mResult's tolerances.
        /// </summary>
        private void UpdateUnitChange(CalculationResult mResult, List<KeyValuePair<string, List<string[]>>> dimList)
        {
            foreach (SSPValue val in m_DimValues)
            {
                if (val != null && val.Unit != null)
                {
                    switch (SettingsTools.DefaultMeasuringSystem)
                    {
                        case MeasuringSystem.Metric:
                            val.Unit = val.Unit.UnitGroup.MetricDefault;
                            val.Unit.UnitGroup.DefaultUnit = val.Unit.UnitGroup.MetricDefault;
                            break;
                        case MeasuringSystem.US:
                            val.Unit = val.Unit.UnitGroup.USDefault;
                            val.Unit.UnitGroup.DefaultUnit = val.Unit.UnitGroup.USDefault;
                            break;
                        default:
                            break;
                    }
                }
            }

            FillTabWithData(mResult, dimList);

            Calculation_Basket.ProductData.ExtraDataForQuote = m_ExtraDataForQuoteHTMLContent;
        }
    }
}
