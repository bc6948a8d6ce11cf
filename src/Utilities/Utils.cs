/*
 * Fills the basket's shared dimensional list for one calculation result. The product code stored
 * in the result's HeatExchangerData becomes a DataTable filter, and the matching rows of the
 * product database's CBEMeas table are copied into a private table. From that table, each
 * dimension, weight, volume, area, port and depth value found is appended to
 * ProductData.DimensionalDataForSelectedResult as a keyed list of string triples. Range lookups go
 * through GetDimensionMaxMinRange, GetCBEThicknessRange and the calculated-range helpers, and
 * minimum values pass through the HelpFunctions converters from metric. Several tolerance fields
 * on the same HeatExchangerData are overwritten along the way, so callers see both the list and
 * the updated result after the call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Utilities.HelpFunctions;
using static SELDALIX.SSP.UserControls.Calculation_Basket;

namespace SELDALIX.SSP.Utilities
{
    public static partial class Utils
    {
        /// <summary>The basket's shared data, read under the names the Utils pieces use.</summary>
        private static ProductData ProductData { get { return Calculation_Basket.ProductData; } }
        /// <summary>
        /// Like ProductData above, this reads the basket's static value on every access instead of
        /// caching it, so if the basket replaces its SystemData object the new one is seen at once.
        /// </summary>
        private static SystemData SystemData { get { return Calculation_Basket.SystemData; } }


        /// <summary>
        /// Create list of min and max for dimesional data for each dimension
        /// </summary>
        /// <param name="CalcResult"></param>
        /// <param name="SelectedArticleNbr"></param>
        public static void CreateMaxMinDimensionList(CalculationResult CalcResult, string SelectedArticleNbr)
        {
            // Any exception in the body is caught and dropped, so the method always returns
            // normally. A failure before the Clear below leaves the previous list untouched. A
            // failure after it leaves only the entries appended up to that point, and the later
            // dimensions are missing.
            try
            {
                // Reused for every lookup below. Judging by how it is read, index 0 is the
                // minimum, index 1 the maximum, and indices 2 and 3 the negative and positive
                // tolerance.
                String[] maxMinRange;
                // Receives the minimum of the plate thickness range found further down, or stays
                // empty when no range exists. It is written out unconverted as the "Plate-pack
                // height" entry near the end.
                String strMaxMinPlateThicnessRange = string.Empty;

                // These initial arrays are only placeholders; each block below assigns a fresh
                // array before adding it to a list, so no entry ever holds these instances.
                string[] minVal = new string[3];
                string[] maxVal = new string[3];
                // A new list is created for every entry, because the stored KeyValuePair keeps a
                // reference to it. Element 0 is the minimum triple and an optional element 1 is
                // the maximum triple, each shaped as {label, value, quantity kind}.
                List<string[]> minMaxList;
                // Holds the product code parts. Indices 1 to 6 feed the filter below, and index 0
                // is read only by the quote-escaping loop.
                string[] xpc;
                
                // When Xpc is set, it is split on '*'. For example "c*t*s*m*u*e*p" gives seven
                // parts, and t becomes Type, s Size, and so on. Otherwise, the seven separate Xpc
                // fields are gathered with null mapped to an empty string. A split with fewer than
                // seven parts makes the index reads below throw, which ends the method through the
                // catch. A UserData that is not HeatExchangerData also throws here, with the same
                // effect.
                xpc = ((HeatExchangerData)CalcResult.UserData).Xpc != null ? ((HeatExchangerData)CalcResult.UserData).Xpc.Split('*') : new string[] { ((HeatExchangerData)CalcResult.UserData).XpcClass != null ? ((HeatExchangerData)CalcResult.UserData).XpcClass : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcType != null ? ((HeatExchangerData)CalcResult.UserData).XpcType : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcSize != null ? ((HeatExchangerData)CalcResult.UserData).XpcSize : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcMaterial != null ? ((HeatExchangerData)CalcResult.UserData).XpcMaterial : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcSubtype != null ? ((HeatExchangerData)CalcResult.UserData).XpcSubtype : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcExecution != null ? ((HeatExchangerData)CalcResult.UserData).XpcExecution : string.Empty, ((HeatExchangerData)CalcResult.UserData).XpcPressure != null ? ((HeatExchangerData)CalcResult.UserData).XpcPressure : string.Empty};
                // Every part, including an empty one, passes through this loop, so the array must
                // not contain null. The Split result and the null-mapped fields satisfy that.
                for (int k = 0; k < xpc.Length; k++)
                {
                    // DataTable.Select quotes string literals with single quotes, and a doubled
                    // quote stands for one literal quote. A part O'X therefore becomes O''X and
                    // cannot close the literal early.
                    xpc[k] = xpc[k].Replace("'", "''");
                }

                // The filter starts empty and gains one clause per non-empty part. If every part
                // is empty it stays "", and Select then returns all rows of the table.
                string selectExprMeas = "";

                // Each clause after the first is prefixed with "And". With only Type X and
                // Pressure Y set, for example, the result is "Type='X' And Pressure='Y' ". Its
                // trailing space is harmless to Select.
                if (!string.IsNullOrEmpty(xpc[1]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Type='" + xpc[1] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Type='" + xpc[1] + "' ";
                    }
                }
                
                // Size clause, joined with "And" when Type already produced a clause.
                if (!string.IsNullOrEmpty(xpc[2]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Size='" + xpc[2] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Size='" + xpc[2] + "' ";
                    }
                }
                
                // Material clause; an empty material part leaves the filter unchanged.
                if (!string.IsNullOrEmpty(xpc[3]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Material='" + xpc[3] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Material='" + xpc[3] + "' ";
                    }
                }
                
                // Subtype clause, same joining rule as the clauses above.
                if (!string.IsNullOrEmpty(xpc[4]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Subtype='" + xpc[4] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Subtype='" + xpc[4] + "' ";
                    }
                }
                
                // Execution clause, same joining rule.
                if (!string.IsNullOrEmpty(xpc[5]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Execution='" + xpc[5] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Execution='" + xpc[5] + "' ";
                    }
                }
                
                // Pressure clause, the last one; the finished filter has between zero and six
                // clauses.
                if (!string.IsNullOrEmpty(xpc[6]))
                {
                    if (selectExprMeas == "")
                    {
                        selectExprMeas = "Pressure='" + xpc[6] + "' ";
                    }
                    else
                    {
                        selectExprMeas = selectExprMeas + "And Pressure='" + xpc[6] + "' ";
                    }
                }
                

                // The CBEMeas table is read from the shared product database, and this method only
                // selects rows from it and never writes to it.
                DataTable dtGlobalCBE = Database.GetDatabase().Products.Tables["CBEMeas"];
                // A filter that matches nothing returns an empty array. The private table then has
                // no rows, each range lookup works on an empty table, and the port loops are
                // skipped by their row-count checks.
                DataRow[] foundRowsMeas = dtGlobalCBE.Select(selectExprMeas);
                // Clone copies only the schema. ImportRow then copies each matched row into the
                // new table, so later reads go against this filtered subset and not the shared
                // table.
                DataTable dtProductCBEMeasurements = dtGlobalCBE.Clone();
                for (int i = 0; i < foundRowsMeas.Length; i++)
                {
                     dtProductCBEMeasurements.ImportRow(foundRowsMeas[i]);
                }
                // The shared list is emptied before refilling, so each call replaces the previous
                // result instead of adding to it. A caller that reads the list between the Clear
                // and the end of the method sees it partly filled.
                ProductData.DimensionalDataForSelectedResult.Clear();

                // Holds the converted minimum of the current block; each block overwrites it
                // before use.
                String conv_min = string.Empty;

                // The lookup takes the filtered table and a column name, here "A". The same
                // pattern repeats for each lettered dimension below.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "A");
                // An entry is made only when the lookup returns at least one element and the
                // minimum is not an empty string; otherwise dimension A is simply absent from the
                // list.
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();

                    // The label "min_A" and the quantity kind "Length" travel with the value, so a
                    // consumer can tell the minimum from the maximum and knows which unit family
                    // to use.
                    minVal = new string[] { "min_A", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    // Whenever more than one element comes back, indices 2 and 3 are read as
                    // tolerances. The lookup must then return at least four elements, or the read
                    // throws.
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_A", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_A_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_A_pos_mm = maxMinRange[3].ToString();
                    }
                    // minVal is the same array already placed in the list, so overwriting element
                    // [0][1] swaps the raw minimum for its converted text inside the stored entry.
                    minMaxList[0][1] = conv_min;
                    // Entries are kept in insertion order, so A comes first after the Clear.
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("A", minMaxList));
                }

                // Dimension B uses the same pattern and writes its tolerances into the Tol_B
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "B");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_B", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_B", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_B_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_B_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("B", minMaxList));
                }

                // Dimension C uses the same pattern, with tolerances written into the Tol_C
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "C");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_C", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_C", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_C_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_C_pos_mm = maxMinRange[3].ToString();
                    }
                    // Here the pair is added before the minimum is converted. Because the pair
                    // holds a reference to the same list and array, the stored entry still ends up
                    // with the converted value.
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("C", minMaxList));
                    minMaxList[0][1] = conv_min;
                }

                // Dimension D uses the same pattern, with tolerances written into the Tol_D
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "D");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_D", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_D", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_D_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_D_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("D", minMaxList));
                }
                
                // E_1 writes its tolerances into the shared Tol_E fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "E_1");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_E_1", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_E_1", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("E_1", minMaxList));
                }

                // E_2 writes into the same Tol_E fields as E_1. When both dimensions have ranges,
                // the values left on the result are E_2's. Both still get separate list entries
                // keyed "E_1" and "E_2".
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "E_2");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_E_2", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_E_2", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_E_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("E_2", minMaxList));
                }

                // The plate count that selects the thickness range depends on the unit type:
                // two-stage units use the "Plates_AfterStage" output, and all others use "Plates".
                // Either key must exist in OutputValues, or the lookup throws into the catch.
                if (ProductData.BPHEUnitType == BPHEType.TwoStage)
                {
                    maxMinRange = GetCBEThicknessRange(CalcResult.OutputValues["Plates_AfterStage"].Value, dtProductCBEMeasurements);
                }
                else
                {
                    maxMinRange = GetCBEThicknessRange(CalcResult.OutputValues["Plates"].Value, dtProductCBEMeasurements);
                }
                
                // The minimum of the thickness range is kept for the plate-pack height entry even
                // though F gets its own entry just below.
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    strMaxMinPlateThicnessRange = maxMinRange[0];
                }
                else
                {
                    strMaxMinPlateThicnessRange = string.Empty;
                }
                
                // F uses the same guard as the branch above. Its tolerances go into the percent
                // fields, not the millimetre fields used by the other dimensions.
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_F", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_F", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_F_neg_percent = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_F_pos_percent = maxMinRange[3].ToString();
                    }
                    // As with C, the pair is stored before the minimum is converted; the shared
                    // reference makes the final content identical.
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("F", minMaxList));
                    minMaxList[0][1] = conv_min;
                }


                // Dimension G uses the standard pattern, with tolerances written into the Tol_G
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "G");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_G", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_G", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_G_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_G_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("G", minMaxList));
                }

                // Dimension H uses the standard pattern, with tolerances written into the Tol_H
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "H");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_H", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_H", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_H_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_H_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("H", minMaxList));
                }

                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "I");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_I", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_I", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_I_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_I_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("I", minMaxList));
                }

                // J gets only min and max triples. No tolerance field is written for J, nor for K,
                // L, N, O, P, Q, R, S, T or U below.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "J");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_J", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_J", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("J", minMaxList));
                }

                // Dimension K has min and optional max only, with no tolerance fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "K");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_K", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_K", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("K", minMaxList));
                }

                // Dimension L has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "L");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_L", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_L", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("L", minMaxList));
                }

                // M again writes tolerances, into the Tol_M fields, so its lookup must return four
                // elements whenever it returns more than one.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "M");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_M", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_M", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_M_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_M_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("M", minMaxList));
                }

                // Dimension N has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "N");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_N", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_N", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("N", minMaxList));
                }

                // Dimension O has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "O");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_O", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_O", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("O", minMaxList));
                }

                // Dimension P has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "P");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_P", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_P", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("P", minMaxList));
                }
                
                // Dimension Q has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "Q");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Q", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_Q", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Q", minMaxList));
                }

                // Dimension R has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "R");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_R", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_R", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("R", minMaxList));
                }
                // Dimension S has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "S");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_S", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_S", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("S", minMaxList));
                }
                // Dimension T has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "T");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_T", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_T", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("T", minMaxList));
                }
                // Dimension U has min and optional max only.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "U");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_U", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            
                            maxVal = new string[] { "max_U", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("U", minMaxList));
                }
                // V is the last lettered dimension and writes its tolerances into the Tol_V
                // fields.
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "V");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_V", maxMinRange[0], "Length" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_V", maxMinRange[1], "Length" };
                            minMaxList.Add(maxVal);
                        }
                        ((HeatExchangerData)CalcResult.UserData).Tol_V_neg_mm = maxMinRange[2].ToString();
                        ((HeatExchangerData)CalcResult.UserData).Tol_V_pos_mm = maxMinRange[3].ToString();
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("V", minMaxList));
                }
                
                // This weight range comes from a helper that also receives the calculation result,
                // not only the table. Its minimum is converted with the weight converter and
                // tagged "Mass".
                maxMinRange = GetDimensionMaxMinRangeCalculated(CalcResult, dtProductCBEMeasurements, "Weight");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Weight", maxMinRange[0], "Mass" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetWeightInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_Weight", maxMinRange[1], "Mass" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total weight", minMaxList));
                }

                // This block reuses the labels "min_Weight" and "max_Weight", so only the key
                // "Total weight empty" tells this entry apart from the total weight above.
                maxMinRange = GetDimensionMaxMinRangeCalculated(CalcResult, dtProductCBEMeasurements, "WeightEmpty");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Weight", maxMinRange[0], "Mass" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetWeightInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_Weight", maxMinRange[1], "Mass" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total weight empty", minMaxList));
                }

                // The carbon footprint entry is added unconditionally, with a single minimum
                // triple and no maximum.
                double carbonFootPrint = GetCarbonFootPrint(CalcResult);
                //convert to defaul unit
                string strCarbonFootPrint = Math.Round(carbonFootPrint,1).ToString();
                // The footprint was rounded to one decimal (for example 12.34 becomes "12.3"). It
                // is turned into text and parsed back with the same current culture, and the next
                // line converts it as a weight.
                minVal = new string[] { "min_CF", strCarbonFootPrint , "Mass" };
                minVal[1] = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetWeightInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(minVal[1]));
                minMaxList = new List<string[]>();
                minMaxList.Add(minVal);
                // The key "CarbonFootprint" is fixed, so consumers look this entry up by that
                // exact text.
                ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("CarbonFootprint", minMaxList));
                

                // Inner-circuit hold-up volume from the calculated-range helper. It is converted
                // with the volume converter and tagged "Volume".
                maxMinRange = GetDimensionMaxMinRangeCalculated(CalcResult, dtProductCBEMeasurements, "HoldUpVolumeInner");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Volume", maxMinRange[0], "Volume" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetVolumeInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_Volume", maxMinRange[1], "Volume" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Hold-up volume, inner circuit", minMaxList));
                }

                // Outer-circuit hold-up volume. It shares its labels with the inner one and
                // differs only by its key.
                maxMinRange = GetDimensionMaxMinRangeCalculated(CalcResult, dtProductCBEMeasurements, "HoldUpVolumeOuter");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Volume", maxMinRange[0], "Volume" };
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetVolumeInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList.Add(minVal);
                    if (maxMinRange.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(maxMinRange[1]))
                        {
                            maxVal = new string[] { "max_Volume", maxMinRange[1], "Volume" };
                            minMaxList.Add(maxVal);
                        }
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Hold-up volume, outer circuit", minMaxList));
                }

                //Heat tranfer area
                minVal = new string[] { "Total heat transfer area", CalcResult.OutputValues["HeatTransferArea"].FormattedValue, "Area" };
                // The area value is the output's formatted text, taken as is with no unit
                // conversion. Its label equals its key, and the "HeatTransferArea" output must
                // exist.
                minMaxList = new List<string[]>();
                minMaxList.Add(minVal);
                ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total heat transfer area", minMaxList));

                // This entry is added even when no thickness range was found, in which case its
                // value is an empty string. It carries the raw minimum from the thickness lookup.
                minVal = new string[] { "Plate-pack height", strMaxMinPlateThicnessRange, "Length" };
                minMaxList = new List<string[]>();
                minMaxList.Add(minVal);
                ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Plate-pack height", minMaxList));
               
                // Port sizes come from the first filtered row only. When several rows match the
                // filter, the remaining rows are not consulted for ports.
                if (dtProductCBEMeasurements.Rows.Count > 0)
                {
                    // i runs from 1 to 6, giving columns PortSize1 to PortSize6 and keys "PortSize
                    // F1/P1" to "PortSize F6/P6".
                    for (int i = 1; i < 7; i++)
                    {
                        // The column name and key are built from i. For example, i = 3 reads
                        // column PortSize3 and stores the entry under "PortSize F3/P3".
                        string strColumnName = "PortSize" + i.ToString();
                        string strPortPosition = string.Format("PortSize F{0}/P{1}", i, i);
                        string strToltip = string.Format("{0} F{1},P{2}", FormTranslator.Translate("SELDALIX.SSP.Calculation_Dimensions.Portsize", Properties.Settings.Default.WorkingLanguage, "Port size"), i, i);
                        minMaxList = new List<string[]>();
                        // A database null turns into an empty string through ToString, so a
                        // missing port size becomes an entry with an empty value instead of an
                        // error. The column must still exist, or the read throws.
                        minVal = new string[] { strPortPosition, dtProductCBEMeasurements.Rows[0][strColumnName].ToString(), "Length" };
                        minMaxList.Add(minVal);
                        if (!minVal[1].ToString().Equals(string.Empty))
                        {
                            conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(minVal[1]));
                            minMaxList[0][1] = conv_min;
                        }
                        // Each of the six port entries is added even when empty, so consumers
                        // always find all six keys whenever at least one row matched.
                        ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>(strPortPosition, minMaxList));
                    }
                }
                // A second pass over the same first row reads columns NND1 to NND6, stored under
                // keys "NND F1/P1" to "NND F6/P6".
                if (dtProductCBEMeasurements.Rows.Count > 0)
                {
                    for (int i = 1; i < 7; i++)
                    {
                        string strColumnName = string.Format("NND{0}", i);
                        string strPortPosition = string.Format("NND F{0}/P{1}", i, i);
                        string portMaxMin = dtProductCBEMeasurements.Rows[0][strColumnName].ToString();
                        // The cell holds one value or a "min;max" pair. For example "10;12" splits
                        // into ["10", "12"], while "10" alone gives ["10"].
                        string[] splitMaxMin = portMaxMin.Split(';');
                        if (splitMaxMin.Length > 0)
                        {
                            minMaxList = new List<string[]>();
                            // The labels prefix the key, giving for example "min_NND F2/P2" and,
                            // when present, "max_NND F2/P2".
                            minVal = new string[] { string.Format("{0}{1}", "min_", strPortPosition), splitMaxMin[0], "Length" };
                            minMaxList.Add(minVal);
                            // The minimum is converted only when non-empty. An empty or null cell
                            // yields a single empty part and an entry with an empty value.
                            if (!minVal[1].ToString().Equals(string.Empty))
                            {
                                conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(minVal[1]));
                                minMaxList[0][1] = conv_min;
                            }
                            // A maximum is added only for exactly two parts; a cell with three or
                            // more parts keeps only its first value.
                            if (splitMaxMin.Length == 2)
                            {
                                maxVal = new string[] { string.Format("{0}{1}", "max_", strPortPosition), splitMaxMin[1], "Length" };
                                minMaxList.Add(maxVal);
                            }
                            ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>(strPortPosition, minMaxList));

                        }
                    }
                }

                // Press depth uses the standard range lookup. Its entry is keyed "Press depth"
                // with labels "min_Depth" and "max_Depth".
                maxMinRange = GetDimensionMaxMinRange(dtProductCBEMeasurements, "PressDepth");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Depth", maxMinRange[0], "Length" };
                    minMaxList.Add(minVal);
                    // minVal[1] still holds the raw maxMinRange[0] at this point, so this converts
                    // the same minimum as the other blocks do.
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(minVal[1]));
                    // Unlike the other blocks, the maximum is added whenever a second element
                    // exists, even if that element is an empty string. No tolerance indices are
                    // read here.
                    if (maxMinRange.Length > 1)
                    {
                        maxVal = new string[] { "max_Depth", maxMinRange[1], "Length" };
                        minMaxList.Add(maxVal);
                    }
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Press depth", minMaxList));
                }

                // Filled weight has its own calculated-range helper and is stored under "Total
                // weight filled". It again reuses the weight labels.
                maxMinRange = GetWeightFullMaxMinRangeCalculated(CalcResult, dtProductCBEMeasurements, "WeightFilled");
                if (maxMinRange.Length > 0 && maxMinRange[0] != string.Empty)
                {
                    minMaxList = new List<string[]>();
                    minVal = new string[] { "min_Weight", maxMinRange[0], "Mass" };
                    minMaxList.Add(minVal);
                    // Both conditions sit in one check. A one-element result, or an empty maximum,
                    // yields an entry with only the minimum.
                    if (maxMinRange.Length > 1 && !string.IsNullOrEmpty(maxMinRange[1]))
                    {
                        maxVal = new string[] { "max_Weight", maxMinRange[1], "Mass" };
                        minMaxList.Add(maxVal);
                    }
                    // The conversion happens after the maximum is added, but it only rewrites
                    // element 0. The order does not change the stored minimum or maximum.
                    conv_min = SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetWeightInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(maxMinRange[0]));
                    minMaxList[0][1] = conv_min;
                    ProductData.DimensionalDataForSelectedResult.Add(new KeyValuePair<string, List<string[]>>("Total weight filled", minMaxList));
                }




            }
            catch (Exception ex)
            {
                
            }
        }
    }
}
