/*
 * Turns heat-exchanger data, calculation results and translation tables into the text that goes
 * into a printout. GetHeatExchangerName builds a model string, and RemoveIllegalChars strips
 * separators from such strings. GetPrintDescription, GetPrintoutText and GetPrintoutFluidName look
 * up text in the shared Database singleton, trying the requested language first, then "en", then
 * the raw key. The GetSSPOutputValue and GetSSPOutputUnit overloads read formatted values and unit
 * names from a result's OutputValues. For exchangers whose alias contains "2S", they join
 * "_AfterStage" and "_PreStage" entries into one string. RemoveInvalidValueGroup trims value
 * groups that no table row uses, and SaveAndClose writes the shared Generic document to its
 * writer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    public partial class ReportWML
    {
        /// <summary>
        /// Builds the displayed exchanger name. With ForQuotes the name is a full code of type,
        /// size, subtype, optional channel pair, plates, passes, material and pressure, and the
        /// pass count always appears. Without ForQuotes it is only alias, plates and passes, and
        /// "/nP" is added only when the pass count is not "1". A parallel-unit count above 1 is put
        /// in front, followed by a space.
        /// </summary>
        private string GetHeatExchangerName(PrintoutHeading HeatExchangerInfo, bool ForQuotes)
        {
            bool defaultMetric = true;
            // Parallel units become a prefix only when this is greater than 1, so 0 and 1 both
            // give a name without a count.
            int iParallelUnits = Convert.ToInt16(HeatExchangerInfo.fParallelUnits);
            string strHEName = string.Empty;
            // Compared as text with "1" in the non-quote branch to decide whether the "/nP" suffix
            // is shown.
            string strUnits = HeatExchangerInfo.sPasses.ToString();

            string sChann1 = HeatExchangerInfo.sChannelName1;
            string sChann2 = HeatExchangerInfo.sChannelName2;
            string sCombinationName = string.Empty;

            // The channel pair is used only when both names are present and different, e.g. "H"
            // and "L" give "H-L". Equal names or a missing name leave it empty, and every quote
            // format then drops it along with its leading space.
            if (sChann1 != null && sChann2 != null && sChann1 != sChann2)
            {
                sCombinationName = string.Format("{0}-{1}", sChann1, sChann2);
            }

            if (ForQuotes == true)
            {
                // Aliases containing "IC" use the literal "IC" in place of HEXpcType. The checks
                // are substring tests, so any alias with "IC" anywhere in it takes this branch.
                if (HeatExchangerInfo.sHeatExchangerAlias != string.Empty && HeatExchangerInfo.sHeatExchangerAlias.Contains("IC"))
                {
                    if (iParallelUnits > 1)
                        if (sCombinationName != string.Empty)
                        {
                            strHEName = string.Format("{0} {1}{2}{3} {4}x{5}/{6}P-{7}-{8}", iParallelUnits.ToString(), "IC", HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                        }
                        else
                        {
                            strHEName = string.Format("{0} {1}{2}{3}x{4}/{5}P-{6}-{7}", iParallelUnits.ToString(), "IC", HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                        }
                    else
                        if (sCombinationName != string.Empty)
                        {
                            // Trace: size "20", subtype "B", pair "H-L", plates "30", passes "1",
                            // material "S", pressure "16" gives "IC20B H-Lx30/1P-S-16".
                            strHEName = string.Format("{0}{1}{2} {3}x{4}/{5}P-{6}-{7}", "IC", HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                        }
                        else
                        {
                            strHEName = string.Format("{0}{1}{2}x{3}/{4}P-{5}-{6}", "IC", HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                        }
                }
                else
                {
                    // Comparing with defaultMetric, which is true, leaves the test unchanged, so
                    // isAB is simply whether the alias contains "AB" or "AE".
                    bool isAB = ((HeatExchangerInfo.sHeatExchangerAlias.Contains("AB") || HeatExchangerInfo.sHeatExchangerAlias.Contains("AE")) == defaultMetric);
                   
                    if (isAB == true)
                    {
                        if (iParallelUnits > 1)
                            if (sCombinationName != string.Empty)
                            {
                                // AB/AE names start with a literal "A", and the parallel count
                                // sits right after it. For example, count 2 and type "T" give "A2
                                // T…", and a single unit gives "AT…".
                                strHEName = string.Format("A{0} {1}{2}{3} {4}x{5}/{6}P-{7}-{8}", iParallelUnits.ToString(), HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                            else
                            {
                                strHEName = string.Format("A{0} {1}{2}{3}x{4}/{5}P-{6}-{7}", iParallelUnits.ToString(), HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                        else
                            if (sCombinationName != string.Empty)
                            {
                                strHEName = string.Format("A{0}{1}{2} {3}x{4}/{5}P-{6}-{7}", HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                            else
                            {
                                strHEName = string.Format("A{0}{1}{2}x{3}/{4}P-{5}-{6}", HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                    }
                    else
                    {

                        if (iParallelUnits > 1)
                            if (sCombinationName != string.Empty)
                            {
                                strHEName = string.Format("{0} {1}{2}{3} {4}x{5}/{6}P-{7}-{8}", iParallelUnits.ToString(), HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                            else
                            {
                                strHEName = string.Format("{0} {1}{2}{3}x{4}/{5}P-{6}-{7}", iParallelUnits.ToString(), HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                        else
                            if (sCombinationName != string.Empty)
                            {
                                strHEName = string.Format("{0}{1}{2} {3}x{4}/{5}P-{6}-{7}", HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, sCombinationName, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                            else
                            {
                                strHEName = string.Format("{0}{1}{2}x{3}/{4}P-{5}-{6}", HeatExchangerInfo.HEXpcType, HeatExchangerInfo.HEXpcSize, HeatExchangerInfo.HEXpcSubType, HeatExchangerInfo.sPlates, HeatExchangerInfo.sPasses, HeatExchangerInfo.HEXpcMaterial, HeatExchangerInfo.HEXpcPressure);
                            }
                    }
                }
            }
            else
            {
                // Trace: alias "X10", plates "40", passes "2", parallel 3 gives "3 X10x40/2P".
                // With passes "1" it gives "3 X10x40".
                if (iParallelUnits > 1)
                {
                    strHEName = string.Format("{0} {1}x{2}{3}", iParallelUnits.ToString(), HeatExchangerInfo.sHeatExchangerAlias, HeatExchangerInfo.sPlates, (strUnits != "1" ? "/" + strUnits + "P" : ""));

                }
                else
                {
                    strHEName = string.Format("{0}x{1}{2}", HeatExchangerInfo.sHeatExchangerAlias, HeatExchangerInfo.sPlates, (strUnits != "1" ? "/" + strUnits + "P" : ""));
                }
            }

            return strHEName;
        }

        /// <summary>
        /// Deletes every "/", space, "-" and "," so a name can be used as a compact key. For
        /// example, "IC20B H-Lx30/1P" becomes "IC20BHLx301P". Other characters are kept.
        /// </summary>
        private string RemoveIllegalChars(string p)
        {
            string[] sIllegalchar = new string[] { @"/", @" ", @"-", @"," };

            foreach (string ch in sIllegalchar)
            {
                p = p.Replace(ch, "");
            }

            return p;
        }

        /// <summary>
        /// Returns "method - type", where each half is translated on its own. The lookup order is
        /// the requested language, then "en", then the untranslated input, so a missing translation
        /// never leaves a half blank.
        /// </summary>
        private string GetPrintDescription(string sCalculationMethod, string sCalculationType, string sLanguage)
        {
            StringBuilder sbText = new StringBuilder();

            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(sLanguage) && Database.GetDatabase().PrintoutTranslations[sLanguage].ContainsKey(sCalculationMethod)))
            {
                sbText.Append(Database.GetDatabase().PrintoutTranslations[sLanguage][sCalculationMethod]);
            }
            else if ((Database.GetDatabase().PrintoutTranslations.ContainsKey("en") && Database.GetDatabase().PrintoutTranslations["en"].ContainsKey(sCalculationMethod)))
            {
                sbText.Append(Database.GetDatabase().PrintoutTranslations["en"][sCalculationMethod]);
            }
            else
            {
                sbText.Append(sCalculationMethod);
            }

            // The separator is always added, even when either half ends up empty.
            sbText.Append(" - ");

            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(sLanguage) && Database.GetDatabase().PrintoutTranslations[sLanguage].ContainsKey(sCalculationType)))
            {
                sbText.Append(Database.GetDatabase().PrintoutTranslations[sLanguage][sCalculationType]);
            }
            else if ((Database.GetDatabase().PrintoutTranslations.ContainsKey("en") && Database.GetDatabase().PrintoutTranslations["en"].ContainsKey(sCalculationType)))
            {
                sbText.Append(Database.GetDatabase().PrintoutTranslations["en"][sCalculationType]);
            }
            else
            {
                sbText.Append(sCalculationType);
            }


            return sbText.ToString();
        }

        /// <summary>
        /// Same lookup order as GetPrintDescription for a single key. When neither the language nor
        /// "en" has the key, the key itself is returned as the display text.
        /// </summary>
        public string GetPrintoutText(string language, string Name)
        {
            if ((Database.GetDatabase().PrintoutTranslations.ContainsKey(language) && Database.GetDatabase().PrintoutTranslations[language].ContainsKey(Name)))
            {
                return Database.GetDatabase().PrintoutTranslations[language][Name];
            }
            else
                if ((Database.GetDatabase().PrintoutTranslations.ContainsKey("en") && Database.GetDatabase().PrintoutTranslations["en"].ContainsKey(Name)))
                {
                    return Database.GetDatabase().PrintoutTranslations["en"][Name];
                }
            return Name;
        }

        /// <summary>
        /// Returns the fluid's name in the printout language from the fluid database's "Language"
        /// table. It falls back to HelpName when the language has no column mapping, FluidCount is
        /// 0 or less, or no row matches fluidID. An empty Name short-circuits to an empty string.
        /// Name itself is never returned.
        /// </summary>
        public string GetPrintoutFluidName(string language, string Name, long fluidID, string HelpName, int FluidCount)
        {
            if (!Name.Equals(""))
            {
                if (Database.GetDatabase().PrintoutFluidLanguages.ContainsKey(language))
                {
                    DataView myDataView;
                    // The row filter matches FluidId against the numeric id, and the view sees
                    // only current rows, not deleted or original versions.
                    myDataView = new DataView(Database.GetDatabase().FluidDataBase.FluidDataSet.Tables["Language"], string.Format("FluidId = {0}", fluidID), "FluidId ASC", DataViewRowState.CurrentRows);

                    if (FluidCount > 0 && myDataView.Count > 0)
                    {
                        // PrintoutFluidLanguages maps a language to a column name in the Language
                        // table, and the first matching row's value in that column is cast to
                        // string.
                        return (string)myDataView[0][Database.GetDatabase().PrintoutFluidLanguages[language]];
                    }
                    else
                    {
                        return HelpName;
                    }
                }
                else
                {
                    return HelpName;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes from ValGroup each group whose name no TblData row refers to. It starts with all
        /// group names and strikes out each one a row uses, so only unused names remain.
        /// </summary>
        private void RemoveInvalidValueGroup()
        {
            ArrayList sValList = new ArrayList();

            foreach (TblValueGroup valGrp in ValGroup)
            {
                sValList.Add(valGrp.sName);
            }

            // ArrayList.Remove deletes one occurrence per matching row, so a name used by several
            // rows is struck once per row.
            for (int j = 0; j < TblData.Length; j++)
            {
                if (sValList.Contains(TblData[j].ValGroup))
                {
                    sValList.Remove(TblData[j].ValGroup);
                }
            }

            foreach (string valGrpName in sValList)
            {
                // Find is used only to walk the list. The predicate removes the first group with
                // the name and returns true, which ends the search after one removal per remaining
                // name.
                ValGroup.Find(delegate(TblValueGroup valGrp) { if (valGrp.sName == valGrpName) { ValGroup.Remove(valGrp); return true; } return false; });
            }
        }

        /// <summary>
        /// Same pruning as the parameterless overload, but applied to another report's ValGroup and
        /// TblData.
        /// </summary>
        private void RemoveInvalidValueGroup(ReportWML reportWml)
        {
            ArrayList sValList = new ArrayList();

            foreach (TblValueGroup valGrp in reportWml.ValGroup)
            {
                sValList.Add(valGrp.sName);
            }

            for (int j = 0; j < reportWml.TblData.Length; j++)
            {
                if (sValList.Contains(reportWml.TblData[j].ValGroup))
                {
                    sValList.Remove(reportWml.TblData[j].ValGroup);
                }
            }

            foreach (string valGrpName in sValList)
            {
                reportWml.ValGroup.Find(delegate(TblValueGroup valGrp) { if (valGrp.sName == valGrpName) { reportWml.ValGroup.Remove(valGrp); return true; } return false; });
            }
        }

        /// <summary>
        /// Returns the formatted text of one output value, or an empty string. Ordinary exchangers
        /// read the key directly. For aliases containing "2S", a plain value wins if present,
        /// otherwise the after-stage and pre-stage values are read and joined. Any exception is
        /// swallowed, and whatever Value held at that moment is returned.
        /// </summary>
        internal string GetSSPOutputValue(string SSPValName, CalculationResult calResult, PrintOut pOut, string Format = "")
        {
            string Value = string.Empty;
            string Value2 = string.Empty;
            try
            {
                if (!calResult.HeatExchanger.Alias.Contains("2S"))
                {
                    // A null entry or a null FormattedValue both leave the result empty rather
                    // than failing.
                    if (calResult.OutputValues[SSPValName] != null)
                        Value = calResult.OutputValues[SSPValName].FormattedValue != null ? calResult.OutputValues[SSPValName].FormattedValue.ToString() : string.Empty;
                }
                else
                    if (calResult.HeatExchanger.Alias.Contains("2S"))
                    {
                        // Strips a stage suffix so the base name is tried first. For example,
                        // "Temp_AfterStage" becomes "Temp". If the split leaves nothing, the name
                        // stays as given.
                        string[] tempSSPValName = SSPValName.Split(new string[] { "_AfterStage", "_PreStage" }, StringSplitOptions.RemoveEmptyEntries);
                        if (tempSSPValName.Length > 0)
                            SSPValName = tempSSPValName[0];

                        if (calResult.OutputValues[SSPValName] != null)
                            Value = calResult.OutputValues[SSPValName].FormattedValue != null ? calResult.OutputValues[SSPValName].FormattedValue.ToString() : string.Empty;
                        else
                        {
                            // Both stage keys are built from the base name, so a caller asking for
                            // either stage gets the combined pair when no base value exists.
                            if (calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)] != null)
                                Value = calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)].FormattedValue != null ? calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)].FormattedValue.ToString() : string.Empty;
                            if (calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)] != null)
                                Value2 = calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)].FormattedValue != null ? calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)].FormattedValue.ToString() : string.Empty;

                            // A caller-supplied Format takes priority. Otherwise the format comes
                            // from the printout entry named "<base>_2S", and that lookup runs even
                            // when the stage values turn out to be empty.
                            string tempFormat = Format != string.Empty ? Format : pOut.PrintOutValues[string.Format("{0}_2S", SSPValName)].Format;
                            // Both stages must be non-empty to combine. For example, after "12.5"
                            // and pre "10.0" with no format give "12.5 / 10.0". If only the
                            // after-stage value exists, it is returned alone. If only the
                            // pre-stage value exists, the result is empty.
                            if (!string.IsNullOrEmpty(Value) && !string.IsNullOrEmpty(Value2))
                            {
                                if (!string.IsNullOrEmpty(tempFormat))
                                    Value = string.Format(tempFormat, Value, Value2);
                                else
                                    Value = string.Format("{0} / {1}", Value, Value2);
                            }
                        }
                    }
            }
            catch (Exception)
            {
            }

            return Value;
        }

        /// <summary>
        /// Builds a value from a printout row that can name a second value (sValueName2) and a
        /// format (sFormat). On ordinary exchangers it also attaches channel names for "Channels11"
        /// (channels 0 and 1) and "Channels21" (channels 2 and 3). On "2S" exchangers it combines
        /// stage values. Errors are shown in a message box with the stack trace, and the value
        /// built so far is returned.
        /// </summary>
        internal string GetSSPOutputValue(TblPrintoutValue tblprintoutValue, CalculationResult calResult, PrintOut pOut)
        {
            string Value = string.Empty;
            string Value2 = string.Empty;

            string SSPValName = tblprintoutValue.sValueName;

            try
            {
                if (!calResult.HeatExchanger.Alias.Contains("2S"))
                {
                    if (calResult.OutputValues[SSPValName] != null)
                    {
                        Value = calResult.OutputValues[SSPValName].FormattedValue != null ? calResult.OutputValues[SSPValName].FormattedValue.ToString() : string.Empty;

                        // Whether the second value's entry exists decides the shape: a present
                        // entry is combined through sFormat, and an absent one leads to the
                        // channel-name suffix branch below.
                        if (calResult.OutputValues[tblprintoutValue.sValueName2] != null)
                        {
                            Value2 = calResult.OutputValues[tblprintoutValue.sValueName2].FormattedValue != null ? calResult.OutputValues[tblprintoutValue.sValueName2].FormattedValue.ToString() : string.Empty;

                            if (!string.IsNullOrEmpty(Value2))
                            {
                                // Formats with {2} and {3} take value, first channel name, second
                                // value, second channel name. Only the two channel rows are
                                // handled here, so another row with such a format keeps its raw
                                // first value.
                                if (!string.IsNullOrEmpty(tblprintoutValue.sFormat) && tblprintoutValue.sFormat.Contains("{2}") && tblprintoutValue.sFormat.Contains("{3}"))
                                {
                                    if (SSPValName == "Channels11")
                                    {
                                        Value = string.Format(tblprintoutValue.sFormat, Value, calResult.HeatExchanger.Channels[0].ChannelName, Value2, calResult.HeatExchanger.Channels[1] != null ? calResult.HeatExchanger.Channels[1].ChannelName : "");
                                    }
                                    else
                                        if (SSPValName == "Channels21")
                                        {
                                            Value = string.Format(tblprintoutValue.sFormat, Value, calResult.HeatExchanger.Channels[2].ChannelName, Value2, calResult.HeatExchanger.Channels[3] != null ? calResult.HeatExchanger.Channels[3].ChannelName : "");
                                        }
                                }
                                else
                                    if (!string.IsNullOrEmpty(tblprintoutValue.sFormat) && tblprintoutValue.sFormat.Contains("{0}") && tblprintoutValue.sFormat.Contains("{1}"))
                                    {
                                        // Plain two-slot formats simply join both values. For
                                        // example, "{0} / {1}" with "5" and "7" gives "5 / 7".
                                        Value = string.Format(tblprintoutValue.sFormat, Value, Value2);
                                    }
                            }
                        }
                        else
                        {
                            // Value2 is still empty on this path. So "Two Stacks" yields value,
                            // channel 0 name, "+", channel 1 name. For example, "50", "H" and "L"
                            // give "50H+L". Other methods give just "50H".
                            if (SSPValName == "Channels11")
                            {
                                if (!calResult.CalculationMethod.Equals("Two Stacks"))
                                    Value = string.Format("{0}{1}", Value, calResult.HeatExchanger.Channels[0].ChannelName);
                                else
                                    Value = string.Format("{0}{1}+{2}{3}", Value, calResult.HeatExchanger.Channels[0].ChannelName, Value2, calResult.HeatExchanger.Channels[1] != null ? calResult.HeatExchanger.Channels[1].ChannelName : "");

                            }
                            else
                                if (SSPValName == "Channels21")
                                {
                                    if (!calResult.CalculationMethod.Equals("Two Stacks"))
                                        Value = string.Format("{0}{1}", Value, calResult.HeatExchanger.Channels[2].ChannelName);
                                    else
                                        Value = string.Format("{0}{1}+{2}{3}", Value, calResult.HeatExchanger.Channels[2].ChannelName, Value2, calResult.HeatExchanger.Channels[3] != null ? calResult.HeatExchanger.Channels[3].ChannelName : "");

                                }
                        }

                    }
                }
                else
                    if (calResult.HeatExchanger.Alias.Contains("2S"))
                    {
                        // A row that already names a stage is read as is and optionally combined
                        // with its second value. It needs a non-empty second value and a format
                        // containing {0} and {1}.
                        if (((tblprintoutValue.sValueName.Contains("_AfterStage") || tblprintoutValue.sValueName.Contains("_PreStage"))))
                        {
                            if (calResult.OutputValues[tblprintoutValue.sValueName] != null)
                                Value = calResult.OutputValues[SSPValName].FormattedValue != null ? calResult.OutputValues[tblprintoutValue.sValueName].FormattedValue.ToString() : string.Empty;

                            if (calResult.OutputValues[tblprintoutValue.sValueName2] != null)
                            {


                                Value2 = calResult.OutputValues[tblprintoutValue.sValueName2].FormattedValue != null ? calResult.OutputValues[tblprintoutValue.sValueName2].FormattedValue.ToString() : string.Empty;
                                if (!string.IsNullOrEmpty(Value2) && !string.IsNullOrEmpty(tblprintoutValue.sFormat) && tblprintoutValue.sFormat.Contains("{0}") && tblprintoutValue.sFormat.Contains("{1}"))
                                    Value = string.Format(tblprintoutValue.sFormat, Value, Value2);
                            }
                        }
                        else
                            if (calResult.OutputValues[tblprintoutValue.sValueName] != null)
                            {
                                Value = calResult.OutputValues[SSPValName].FormattedValue != null ? calResult.OutputValues[tblprintoutValue.sValueName].FormattedValue.ToString() : string.Empty;
                                // A base value present on a "2S" exchanger is passed through
                                // sFormat with a single argument, so a format needing {1} would
                                // throw here and land in the message box.
                                if (!string.IsNullOrEmpty(tblprintoutValue.sFormat))
                                    Value = string.Format(tblprintoutValue.sFormat, Value);
                            }
                            else
                            {
                                // With no base value, the after-stage text becomes the result. It
                                // is replaced by the formatted pair only when the pre-stage text
                                // is non-empty and the format has both {0} and {1}.
                                if (calResult.OutputValues[string.Format("{0}_AfterStage", tblprintoutValue.sValueName)] != null)
                                    Value = calResult.OutputValues[string.Format("{0}_AfterStage", tblprintoutValue.sValueName)].FormattedValue != null ? calResult.OutputValues[string.Format("{0}_AfterStage", tblprintoutValue.sValueName)].FormattedValue.ToString() : string.Empty;
                                if (calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)] != null)
                                {
                                    Value2 = calResult.OutputValues[string.Format("{0}_PreStage", tblprintoutValue.sValueName)].FormattedValue != null ? calResult.OutputValues[string.Format("{0}_PreStage", tblprintoutValue.sValueName)].FormattedValue.ToString() : string.Empty;

                                    if (!string.IsNullOrEmpty(Value2) && !string.IsNullOrEmpty(tblprintoutValue.sFormat) && tblprintoutValue.sFormat.Contains("{0}") && tblprintoutValue.sFormat.Contains("{1}"))
                                    {
                                        Value = string.Format(tblprintoutValue.sFormat, Value, Value2);
                                    }
                                }
                            }
                    }
            }
            catch (Exception exceptionMessage)
            {
                // Unlike the string-keyed overload, failures are reported to the user here, not
                // swallowed.
                MessageBox.Show("Error in printout : " + exceptionMessage.Message + exceptionMessage.StackTrace, "Problem");
            }

            return Value;
        }

        /// <summary>
        /// Unit counterpart of the string-keyed GetSSPOutputValue, returning Unit.Name instead of
        /// the formatted value. It follows the same branches, and a stage-named key is read
        /// directly. The combined "2S" form uses only the "&lt;base&gt;_2S" printout entry's
        /// format, since there is no Format parameter. Exceptions are swallowed and give the unit
        /// found so far.
        /// </summary>
        internal string GetSSPOutputUnit(string SSPValName, CalculationResult calResult, PrintOut pOut)
        {
            string Units = string.Empty;
            string Units2 = string.Empty;

            string tempUnits = string.Empty;

            try
            {
                if (!calResult.HeatExchanger.Alias.Contains("2S"))
                {
                    if (calResult.OutputValues[SSPValName] != null)
                    {
                        if (calResult.OutputValues[SSPValName].Unit != null)
                            Units = calResult.OutputValues[SSPValName].Unit != null ? calResult.OutputValues[SSPValName].Unit.Name : string.Empty;
                    }
                }
                else
                    if (calResult.HeatExchanger.Alias.Contains("2S"))
                    {
                        if ((SSPValName.Contains("_AfterStage") || SSPValName.Contains("_PreStage")))
                        {
                            if (calResult.OutputValues[SSPValName] != null)
                            {
                                if (calResult.OutputValues[SSPValName].Unit != null)
                                    Units = calResult.OutputValues[SSPValName].Unit != null ? calResult.OutputValues[SSPValName].Unit.Name : string.Empty;
                            }
                        }
                        else
                            if (calResult.OutputValues[SSPValName] != null)
                            {
                                if (calResult.OutputValues[SSPValName].Unit != null)
                                    Units = calResult.OutputValues[SSPValName].Unit != null ? calResult.OutputValues[SSPValName].Unit.Name : string.Empty;
                            }
                            else
                            {
                                if (calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)] != null)
                                {
                                    if (calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)].Unit != null)
                                        Units = calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)].Unit != null ? calResult.OutputValues[string.Format("{0}_AfterStage", SSPValName)].Unit.Name : string.Empty;
                                }
                                if (calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)] != null)
                                {
                                    if (calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)].Unit != null)
                                        Units2 = calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)].Unit != null ? calResult.OutputValues[string.Format("{0}_PreStage", SSPValName)].Unit.Name : string.Empty;
                                }

                                // Both unit names must be non-empty to combine. For example, "°C"
                                // and "°C" with no format give "°C / °C". Otherwise the
                                // after-stage unit is returned alone.
                                tempUnits = pOut.PrintOutValues[string.Format("{0}_2S", SSPValName)].Format;
                                if (!string.IsNullOrEmpty(Units) && !string.IsNullOrEmpty(Units2))
                                {
                                    if (!string.IsNullOrEmpty(tempUnits))
                                        Units = string.Format(tempUnits, Units, Units2);
                                    else
                                        Units = string.Format("{0} / {1}", Units, Units2);
                                }
                            }
                    }
            }
            catch (Exception)
            {
            }

            return Units;
        }

        /// <summary>
        /// Writes the shared Generic.myDocument through Generic.xmlTxtWriter and then closes that
        /// writer. The writer must be open and pointed at its target before this call, and after it
        /// the writer cannot be reused. A missing document is reported with a translated message,
        /// and save errors are shown, not rethrown.
        /// </summary>
        public void SaveAndClose()
        {
            try
            {
                if (Generic.myDocument != null)
                {
                    // Save must come before Close, because closing first would leave nothing to
                    // write to.
                    Generic.myDocument.Save(Generic.xmlTxtWriter);
                    Generic.xmlTxtWriter.Close();
                }
                else
                {
                    // FormTranslator.Translate gets a message key, the working language from
                    // settings and an English text shown alongside the key.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.InvalidActionDocumentCannotBeSaved", Properties.Settings.Default.WorkingLanguage, "Invalid action \n\n Document cannot be saved "));
                    return;
                }
            }
            catch (Exception exceptionMessage)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorSaveAndClose", Properties.Settings.Default.WorkingLanguage, "Error :SaveAndClose") + "\n" + exceptionMessage.Message);
            }
        }

        /// <summary>
        /// ApplicationResult counterpart with no stage handling: it returns the unit name of the
        /// one key, or an empty string when the entry or its unit is null or any exception occurs.
        /// </summary>
        internal string GetSSPOutputUnit(string SSPValName, ApplicationResult calResult, PrintOut pOut)
        {
            string Units = string.Empty;
            string Units2 = string.Empty;

            string tempUnits = string.Empty;

            try
            {

                if (calResult.OutputValues[SSPValName] != null)
                {
                    if (calResult.OutputValues[SSPValName].Unit != null)
                        Units = calResult.OutputValues[SSPValName].Unit != null ? calResult.OutputValues[SSPValName].Unit.Name : string.Empty;
                }

            }
            catch (Exception)
            {
            }

            return Units;
        }

        /// <summary>
        /// ApplicationResult counterpart with no second value, format or stage handling.
        /// </summary>
        internal string GetSSPOutputValue(TblPrintoutValue tblprintoutValue, ApplicationResult calResult, PrintOut pOut)
        {
            string Value = string.Empty;
            string Value2 = string.Empty;

            string sPrintoutValName = tblprintoutValue.sValueName;

            try
            {
                // A null entry makes the member access throw, so a missing key shows the
                // translated error box and returns an empty string.
                Value = calResult.OutputValues[sPrintoutValName].FormattedValue != null ? calResult.OutputValues[sPrintoutValName].FormattedValue.ToString() : string.Empty;

            }
            catch (Exception exceptionMessage)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorInPrintout", Properties.Settings.Default.WorkingLanguage, "Error in printout : ") + exceptionMessage.Message + exceptionMessage.StackTrace, "Problem");
            }

            return Value;
        }
    }
}
