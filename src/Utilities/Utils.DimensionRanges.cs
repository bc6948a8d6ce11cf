/*
 * Turns the rows of a DataTable into display strings for one named measure: either a length with
 * its tolerance, or a numeric range. GetDimensionMaxMinRangeCalculated loops over every row and
 * acts on DimensionName. For a length, it converts the stored metric value to the default unit and
 * appends a tolerance taken from GetDimensionMaxMinRange. For the other measures, it computes a
 * value from row columns and CalculationResult outputs and tracks the smallest and largest value.
 * GetDimensionMaxMinRange aggregates one column over the whole table with DataTable.Compute and
 * returns rounded minimum, maximum and tolerance strings. The plate count used for lengths and
 * weights depends on the static ProductData.BPHEUnitType, which is read again for each row.
 */
using SELDALIX.SSP.Utilities.HelpFunctions;
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace SELDALIX.SSP.Utilities
{
	public static partial class Utils
	{        
       
        /// <summary>
        /// Returns one string for a single value, or two strings for a range. For the numeric cases
        /// (F, the three weights and the two hold-up volumes), element 0 holds the smallest row
        /// value and element 1 the largest. The text cases (A to D, R, O, G and E) return one
        /// formatted string. An unknown DimensionName runs no case and returns a one-element array
        /// holding null.
        /// </summary>
        public static string[] GetDimensionMaxMinRangeCalculated(CalculationResult CalcResult, DataTable dtAvlArticle, string DimensionName)
        {
            MeasuringSystem measuringSystem = Units.DefaultMeasuringSystem;
            string mesSystem = measuringSystem.ToString();

            // The text cases point arrRetDimension at this same array. Each row therefore
            // overwrites element 0, and the returned string comes from the last row processed.
            var arrDimesnion = new string[1]; 
            var arrRetDimension = new string[1];
            // Both bounds start at 0 and stay 0 in the text cases. The final block treats a zero
            // bound as no range and leaves arrRetDimension as the text cases built it.
            decimal returnValueMax =0;
            decimal returnValueMin = 0;
            string strPlusValue = string.Empty;
            string strMinusValue = string.Empty;
            // isSet records that the first usable row has seeded both bounds. Rows left with
            // continue never set it.
            bool isSet=false;
            // returnValue is declared outside the loop. A row whose branch assigns nothing
            // therefore keeps the value computed for an earlier row.
            decimal returnValue = 0;
            foreach (DataRow row in dtAvlArticle.Rows)
            {
                // DimensionName is fixed for the whole call, so the same case runs for every row.
                // It is matched case-sensitively against the literals below.
                switch (DimensionName)
                {
                    case "A":
                        arrDimesnion[0] = Convert.ToString(row["A"]);
                        // The cell is taken as metric, and GetLengthInDefaultUnit returns it as a
                        // string in the default measuring system. The tolerance appended below is
                        // read straight from the table.
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        // Index 3 of GetDimensionMaxMinRange is the rounded largest value of
                        // Tol_A_neg_mm, recomputed over the whole table for every row. A converted
                        // length of 120.0 with a tolerance of 0.5 gives "120.0 +/-0.5".
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "A")[3];
                        break;
                    // B, C, D, R and G follow the A case step for step, each with its own column
                    // and its own Tol_<name>_neg_mm tolerance.
                    case "B":
                       arrDimesnion[0] = Convert.ToString(row["B"]);
                       arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                       arrRetDimension = arrDimesnion;
                       arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "B")[3];
                       break;
                    case "C":
                        arrDimesnion[0] = Convert.ToString(row["C"]);
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "C")[3];
                        break;
                    case "D":
                        arrDimesnion[0] = Convert.ToString(row["D"]);
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "D")[3];
                        break;
                    case "R":
                        arrDimesnion[0] = Convert.ToString(row["R"]);
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "R")[3];
                        break;
                    case "O":
                        arrDimesnion[0] = Convert.ToString(row["O"]);
                        // Rows with no O value are skipped without touching element 0. The result
                        // therefore comes from the last row that has one, and if no row does, the
                        // array still holds null.
                        if (arrDimesnion[0].Equals(string.Empty)) continue;
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "O")[3];
                        break;
                    case "E":
                        // E reads two columns. Convert.ToString turns DBNull into an empty string,
                        // which is kept as empty instead of being converted.
                        string E1 = Convert.ToString(row["E_1"]);
                        string E2 = Convert.ToString(row["E_2"]);
                        E1 = E1 == string.Empty ? string.Empty : HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(E1));
                        E2 = E2 == string.Empty ? string.Empty : HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(E2));
                        // With converted values 85.0 and 90.0 this gives "85.0 (opt. 90.0) " with
                        // a trailing space. E_1 alone gives just E_1, and E_2 alone gives an empty
                        // string.
                        string strE = (E1 != string.Empty && E2 != string.Empty) ? string.Format("{0} (opt. {1}) ", E1, E2) : E1;
                        // Unlike the other text cases, this writes into arrRetDimension directly
                        // and appends no tolerance; the last row still wins.
                        arrRetDimension[0] = strE;
                        break;
                    case "F":
                        // TwoStage units count plates from Plates_AfterStage, and other units from
                        // Plates. The metric length is F_Start + F_Plate × (plates − F_LessChpl) +
                        // F_Add, for example 10 + 2.4 × (20 − 2) + 3 = 56.2. F_Start, F_LessChpl
                        // and F_Add go through Convert.ToInt32, while F_Plate and the plate count
                        // stay double.
                        if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
                            returnValue = Convert.ToDecimal(Convert.ToInt32(row["F_Start"]) + Convert.ToDouble(row["F_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates_AfterStage"].Value) - Convert.ToInt32(row["F_LessChpl"])) + Convert.ToInt32(row["F_Add"]));
                        else
                            returnValue = Convert.ToDecimal(Convert.ToInt32(row["F_Start"]) + Convert.ToDouble(row["F_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates"].Value) - Convert.ToInt32(row["F_LessChpl"])) + Convert.ToInt32(row["F_Add"]));
                        // The metric length is converted to the default unit as a string and
                        // parsed back into a decimal. The parse follows the current culture's
                        // number format.
                        returnValue = Convert.ToDecimal(HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(returnValue)));

                        if (!isSet)
                        {
                            // Bounds are kept at one decimal with Math.Round's default to-even
                            // rounding, so 56.25 is stored as 56.2. The comparisons below use the
                            // unrounded value against these rounded bounds.
                            returnValueMax = Math.Round(returnValue,1);
                            returnValueMin = Math.Round(returnValue, 1);
                            isSet = true;
                        }
                        // In this case returnValueMax follows the smaller values and
                        // returnValueMin follows the larger values.
                        if (returnValue < returnValueMax)
                        {
                            returnValueMax = Math.Round(returnValue, 1);
                        }
                        if (returnValue > returnValueMin)
                        {
                            returnValueMin = Math.Round(returnValue, 1);
                        }
                        break;
                    case "G":
                        arrDimesnion[0] = Convert.ToString(row["G"]);
                        arrDimesnion[0] = HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Metric, Convert.ToDouble(arrDimesnion[0]));
                        arrRetDimension = arrDimesnion;
                        arrRetDimension[0] = arrRetDimension[0] + " +/-" + Utils.GetDimensionMaxMinRange(dtAvlArticle, "G")[3];
                        break;
                    case "Weight":
                        // A row with a null weight column, or a result with no plate count, is
                        // skipped, so it neither seeds nor changes the bounds.
                        if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)                            
                            if (row["Weight_Start"] is DBNull || row["Weight_Plate"] is DBNull || CalcResult.OutputValues["Plates_AfterStage"].SIValue == null || row["Weight_LessChpl"] is DBNull)
                            {
                                continue;
                            }
                            else
                            {
                                // TwoStage weight is Weight_Start + Weight_Plate ×
                                // (Plates_AfterStage − Weight_LessChpl). Unlike F, there is no
                                // added term and no unit conversion.
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates_AfterStage"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                        else
                        {
                            if (!(row["Weight_Start"] is DBNull) && !(row["Weight_Plate"] is DBNull) && (CalcResult.OutputValues["Plates"].SIValue != null && !(row["Weight_LessChpl"] is DBNull)))
                            {
                                // This is the single-stage form of the same formula. With
                                // Weight_Start 1.5, Weight_Plate 0.2, 16 plates and
                                // Weight_LessChpl 2, it gives 1.5 + 0.2 × 14 = 4.3.
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                            else
                            {
                                continue;
                            }
                        }
                        // The bounds are stored after multiplying by ParallelUnits and rounding to
                        // two places. With 2 parallel units the 4.3 above becomes 8.6. The
                        // comparisons below use the same scaled value.
                        if (!isSet)
                        {
                            // ParallelUnits is read for every row without a null check. Rounding
                            // is to two decimals, to even, so a scaled 4.305 is stored as 4.30.
                            returnValueMax = Math.Round(returnValue *Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2);
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2);
                            isSet = true;
                        }
                        // The weight bounds use the same inverted naming as F: returnValueMax ends
                        // at the smallest scaled weight and returnValueMin at the largest. Rows
                        // scaling to 8.6 and 9.0 leave returnValueMax at 8.6 and returnValueMin at
                        // 9.0.
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2) < returnValueMax)
                        {
                            returnValueMax = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2);
                        }
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2) > returnValueMin)
                        {
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value),2);
                        }
                        break;
                    // WeightEmpty uses the same columns, formula, skip rules and scaling as
                    // Weight. For the same table and result, it yields the same bounds.
                    case "WeightEmpty":
                        if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
                            if (row["Weight_Start"] is DBNull || row["Weight_Plate"] is DBNull || CalcResult.OutputValues["Plates_AfterStage"].SIValue == null || row["Weight_LessChpl"] is DBNull)
                            {
                                continue;
                            }
                            else
                            {
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates_AfterStage"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                        else
                        {
                            if (!(row["Weight_Start"] is DBNull) && !(row["Weight_Plate"] is DBNull) && (CalcResult.OutputValues["Plates"].SIValue != null && !(row["Weight_LessChpl"] is DBNull)))
                            {
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                            else
                            {
                                continue;
                            }
                        }
                        if (!isSet)
                        {
                            returnValueMax = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                            isSet = true;
                        }
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2) < returnValueMax)
                        {
                            returnValueMax = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                        }
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2) > returnValueMin)
                        {
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                        }
                        break;
                    // WeightFilled also repeats the Weight case unchanged, including the columns
                    // it reads and the ParallelUnits scaling.
                    case "WeightFilled":
                        if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.TwoStage)
                            if (row["Weight_Start"] is DBNull || row["Weight_Plate"] is DBNull || CalcResult.OutputValues["Plates_AfterStage"].SIValue == null || row["Weight_LessChpl"] is DBNull)
                            {
                                continue;
                            }
                            else
                            {
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates_AfterStage"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                        else
                        {
                            if (!(row["Weight_Start"] is DBNull) && !(row["Weight_Plate"] is DBNull) && (CalcResult.OutputValues["Plates"].SIValue != null && !(row["Weight_LessChpl"] is DBNull)))
                            {
                                returnValue = Convert.ToDecimal(Convert.ToDouble(row["Weight_Start"]) + Convert.ToDouble(row["Weight_Plate"]) * (Convert.ToDouble(CalcResult.OutputValues["Plates"].Value) - Convert.ToDouble(row["Weight_LessChpl"])));
                            }
                            else
                            {
                                continue;
                            }
                        }
                        if (!isSet)
                        {
                            returnValueMax = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                            isSet = true;
                        }
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2) < returnValueMax)
                        {
                            returnValueMax = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                        }
                        if (Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2) > returnValueMin)
                        {
                            returnValueMin = Math.Round(returnValue * Convert.ToDecimal(CalcResult.OutputValues["ParallelUnits"].Value), 2);
                        }
                        break;                    
                    case "HoldUpVolumeInner":
                        // A row with no ChannelVolume is skipped before any bound is touched, so
                        // it cannot seed a zero bound.
                        if (row["ChannelVolume"].ToString().Equals("")) continue;

                        // When Channels11 is present, the grouped counts Channels11, Channels12,
                        // Channels21 and Channels22 drive the volume. Otherwise the single count
                        // Channels1 is used further down.
                        if (CalcResult.OutputValues["Channels11"] != null)
                        {
                            // A CalculationMethod containing "Dual" doubles the volume, for
                            // example 0.05 × 2 × 10 channels = 1.0. This test runs before Passes,
                            // so Passes is not read for Dual.
                            if (CalcResult.CalculationMethod.Contains("Dual"))
                            {
                                returnValue = Convert.ToDecimal(row["ChannelVolume"]) * 2 * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                            }
                            else if (CalcResult.OutputValues["Passes"].Value > 1)
                            {
                                // With more than one pass, the volume scales by Passes, and
                                // Channels12 is added when it has a value. For example, 0.05 × 2 ×
                                // 10 + 0.05 × 2 × 3 = 1.3.
                                returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                {
                                    returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                }
                            }
                            else
                            {
                                // With a single pass, the inner volume uses the smaller of the
                                // Channels11 and Channels21 groups, plus that group's second count
                                // when it has a value. A row with ChannelVolume2 compares SIValue;
                                // a row without it compares Value.
                                if (!row["ChannelVolume2"].ToString().Equals(""))
                                {
                                    // If either SIValue is null, the lifted < yields false and the
                                    // Channels21 group is used. With Channels11 at 10 and
                                    // Channels21 at 11, ChannelVolume 0.05 gives 0.05 × 10 = 0.5,
                                    // plus 0.05 × Channels12 when that is set.
                                    if (CalcResult.OutputValues["Channels11"].SIValue < CalcResult.OutputValues["Channels21"].SIValue &&
                                        CalcResult.OutputValues["Channels11"].SIValue != null &&
                                        CalcResult.OutputValues["Channels21"].SIValue != null)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                }
                                else
                                {
                                    // The same choice is made on Value instead of SIValue. When
                                    // the two counts are equal, the Channels21 group is taken.
                                    if (CalcResult.OutputValues["Channels11"].Value < CalcResult.OutputValues["Channels21"].Value)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                }
                                
                            }
                        }
                        else
                        {
                            // Without grouped counts, the volume is ChannelVolume × Channels1,
                            // doubled for Dual. When Channels1 is also absent, nothing is
                            // assigned, and the bounds take the value left from the previous row,
                            // or 0 on the first row.
                            if (CalcResult.OutputValues["Channels1"] != null)
                                if (CalcResult.CalculationMethod.Contains("Dual"))
                                    returnValue = Convert.ToDecimal(row["ChannelVolume"]) * 2 * Convert.ToDecimal(CalcResult.OutputValues["Channels1"].Value);
                                else
                                    returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels1"].Value);                            
                        }

                        // Hold-up volume bounds are stored unrounded, unlike F and the weights.
                        // They keep the same inverted naming: returnValueMax tracks the smallest
                        // row and returnValueMin the largest.
                        if (!isSet)
                        {
                            returnValueMax = returnValue;
                            returnValueMin = returnValue;
                            isSet = true;
                        }
                        if (returnValue < returnValueMax)
                        {
                            returnValueMax = returnValue;
                        }
                        if (returnValue > returnValueMin)
                        {
                            returnValueMin = returnValue;
                        }
                        break;
                    case "HoldUpVolumeOuter":
                        // The outer volume also skips rows without ChannelVolume. It mirrors the
                        // inner volume: with more than one pass it scales Channels21 (plus
                        // Channels22), and with one pass it takes the larger of the two groups.
                        // There is no Dual doubling here.
                        if (row["ChannelVolume"].ToString().Equals("")) continue;

                        if (CalcResult.OutputValues["Channels11"] != null)
                        {
                            if (CalcResult.OutputValues["Passes"].Value > 1)
                            {
                                // Passes is read only when Channels11 exists. For example, 0.05 ×
                                // 2 passes × 11 = 1.1, plus 0.05 × 2 × Channels22 when that is
                                // set.
                                returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                {
                                    returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                }
                            }
                            else
                            {
                                // With ChannelVolume2 present, the larger group is multiplied by
                                // ChannelVolume2. With Channels11 at 10 and Channels21 at 11, a
                                // ChannelVolume2 of 0.06 gives 0.06 × 11 = 0.66.
                                if (!row["ChannelVolume2"].ToString().Equals(""))
                                {
                                    // A null SIValue on either side makes the lifted < false,
                                    // which sends the calculation to the Channels11 group.
                                    if (CalcResult.OutputValues["Channels11"].SIValue < CalcResult.OutputValues["Channels21"].SIValue &&
                                        CalcResult.OutputValues["Channels11"].SIValue != null &&
                                        CalcResult.OutputValues["Channels21"].SIValue != null)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                }
                                else
                                {
                                    // Without ChannelVolume2, the choice is made on Value with
                                    // ChannelVolume. Equal counts pick the Channels11 group here.
                                    if (CalcResult.OutputValues["Channels11"].Value < CalcResult.OutputValues["Channels21"].Value)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Single-count fallback: ChannelVolume × Channels2. If Channels2 is
                            // also absent, the previous row's value stays in returnValue.
                            if (CalcResult.OutputValues["Channels2"] != null)
                                returnValue = Convert.ToDecimal(row["ChannelVolume"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels2"].Value);                            
                        }
                        
                        
                        // When ChannelVolume2 has a value, this block recomputes returnValue from
                        // ChannelVolume2 and replaces the result above, provided Channels21 or
                        // Channels2 is present. If neither is present, the figure from the block
                        // above stands.
                        if (!row["ChannelVolume2"].ToString().Equals(""))
                        {
                            if (CalcResult.OutputValues["Channels21"] != null)
                            {
                                // With more than one pass, this gives ChannelVolume2 × Passes ×
                                // Channels21, plus the same product with Channels22 when set. For
                                // example, 0.06 × 2 × 11 = 1.32.
                                if (CalcResult.OutputValues["Passes"].Value > 1)
                                {
                                    returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                    if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                    {
                                        returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Passes"].Value) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                }
                                else if (!row["ChannelVolume2"].ToString().Equals(""))
                                {
                                    if (CalcResult.OutputValues["Channels11"].SIValue < CalcResult.OutputValues["Channels21"].SIValue &&
                                        CalcResult.OutputValues["Channels11"].SIValue != null &&
                                        CalcResult.OutputValues["Channels21"].SIValue != null)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                }
                                else
                                {
                                    if (CalcResult.OutputValues["Channels11"].Value < CalcResult.OutputValues["Channels21"].Value)
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels21"].Value);
                                        if (CalcResult.OutputValues["Channels22"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels22"].Value);
                                    }
                                    else
                                    {
                                        returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels11"].Value);
                                        if (CalcResult.OutputValues["Channels12"].SIValue != null)
                                            returnValue = returnValue + Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels12"].Value);
                                    }
                                }
                            }
                            else if (CalcResult.OutputValues["Channels2"] != null)
                                returnValue = Convert.ToDecimal(row["ChannelVolume2"]) * Convert.ToDecimal(CalcResult.OutputValues["Channels2"].Value);                            
                        }
                        // These are the same unrounded, inverted bounds as the inner volume, fed
                        // by whichever of the two blocks above assigned last.
                        if (!isSet)
                        {
                            returnValueMax = returnValue;
                            returnValueMin = returnValue;
                            isSet = true;
                        }
                        if (returnValue < returnValueMax)
                        {
                            returnValueMax = returnValue;
                        }
                        if (returnValue > returnValueMin)
                        {
                            returnValueMin = returnValue;
                        }
                        break;
                }
            }

            // The numeric cases end here. Distinct non-zero bounds give two strings, smallest
            // first, because returnValueMax tracks the smallest value, for example "56.2" and
            // "60.4". ToString uses the current culture, so the decimal separator can vary.
            if (returnValueMax != returnValueMin && returnValueMax != 0 && returnValueMin != 0)
            {
                arrDimesnion = new string[2];
                arrDimesnion[0] = returnValueMax.ToString();
                arrDimesnion[1] = returnValueMin.ToString();
                arrRetDimension = arrDimesnion;
            }
            else if (returnValueMin == returnValueMax && returnValueMin != 0 && returnValueMax != 0)
            {
                // Equal non-zero bounds give a single string. If either bound is zero, neither
                // branch runs. arrRetDimension is then returned as the text cases left it, or, for
                // a numeric case, as the initial one-element array holding null.
                arrDimesnion = new string[1];
                arrDimesnion[0] = returnValueMin.ToString();
                arrRetDimension = arrDimesnion;
            }

            return arrRetDimension;
        }

        /// <summary>
        /// Aggregates one column over all rows and returns min, max, positive tolerance and
        /// negative tolerance as strings rounded to one decimal. When min and max round to the same
        /// text, it returns the value, an empty string and the two tolerances. It returns an empty
        /// array when the column has no non-null value. GetDimensionMaxMinRangeCalculated reads
        /// only element 3.
        /// </summary>
        public static string[] GetDimensionMaxMinRange(DataTable dtAvlArticle, string ColumnName)
        {
            string sMin = string.Empty;
            string sMax = string.Empty;
            string sMod_PosMax = string.Empty;
            string sMod_NegMax = string.Empty;
            string[] dimension = new string[] { };

            decimal DimensionMax = 0;
            decimal DimensionMin = 0;
            decimal Tol_max = 0;
            decimal Tol_min = 0;

            object ResultMax = null;
            object ResultMin = null;
            object ResultModMax = null;
            object ResultModMin = null;



            // Compute with an empty filter aggregates every row. It returns DBNull when the table
            // is empty or the column holds only nulls, and the decimal then stays 0.
            ResultMax = dtAvlArticle.Compute("Max(" + ColumnName + ")", "");
            if (ResultMax != System.DBNull.Value) DimensionMax = Convert.ToDecimal(ResultMax);

            ResultMin = dtAvlArticle.Compute("Min(" + ColumnName + ")", "");
            if (ResultMin != System.DBNull.Value) DimensionMin = Convert.ToDecimal(ResultMin);

            // F tolerances are percentages read from Tol_F_pos_percent and Tol_F_neg_percent
            // without checking that those columns exist. Other columns use Tol_<name>_pos_mm and
            // Tol_<name>_neg_mm only when those columns are present.
            if (ColumnName.Equals("F"))
            {
                ResultModMax = dtAvlArticle.Compute("Max(Tol_F_pos_percent)", "");
                if (ResultModMax != System.DBNull.Value) Tol_max = Convert.ToDecimal(ResultModMax);
            }
            else
            {
                // Any column name containing E, such as E_1 or E_2, is mapped to the shared E
                // tolerance columns. The Max and Min above already used the original name.
                if (ColumnName.Contains("E")) ColumnName = "E";

                if (dtAvlArticle.Columns.Contains("Tol_" + ColumnName + "_pos_mm"))
                    ResultModMax = dtAvlArticle.Compute("Max(Tol_" + ColumnName + "_pos_mm)", "");

                // If the tolerance column is missing, ResultModMax stays null rather than DBNull,
                // so this test passes and Convert.ToDecimal(null) yields 0. The string built below
                // is then "0", whereas a present column holding only nulls gives an empty string.
                if (ResultModMax != System.DBNull.Value) Tol_max = Convert.ToDecimal(ResultModMax);
            }

            if (ColumnName.Equals("F"))
            {
                // The negative tolerance is also taken with Max, so element 3 is the largest value
                // in the negative tolerance column.
                ResultModMin = dtAvlArticle.Compute("Max(Tol_F_neg_percent)", "");
                if (ResultModMin != System.DBNull.Value) Tol_min = Convert.ToDecimal(ResultModMin);
            }
            else
            {
                if (dtAvlArticle.Columns.Contains("Tol_" + ColumnName + "_neg_mm"))
                    ResultModMin = dtAvlArticle.Compute("Max(Tol_" + ColumnName + "_neg_mm)", "");

                // The same null-versus-DBNull rule as for the positive tolerance applies here: a
                // missing Tol_<name>_neg_mm column yields 0 and a text of "0".
                if (ResultModMin != System.DBNull.Value) Tol_min = Convert.ToDecimal(ResultModMin);
            }

            if (ResultModMax != System.DBNull.Value)
            {
                // Tolerances are rounded to one decimal, to even, so 0.25 becomes "0.2".
                sMod_PosMax = (Math.Round(Tol_max, 1)).ToString();
            }
            if (ResultModMin != System.DBNull.Value)
            {
                sMod_NegMax = (Math.Round(Tol_min, 1)).ToString();
            }

            if (ResultMax != System.DBNull.Value)
            {
                // Min and max are rounded to one decimal before they are compared as strings. For
                // example, 12.04 and 12.01 both become "12.0" and count as a single value.
                sMax = (Math.Round(DimensionMax, 1)).ToString();                
            }
            if (ResultMin != System.DBNull.Value)
            {
                sMin = (Math.Round(DimensionMin, 1)).ToString();
            }

            // When ResultMax is DBNull, no branch runs and the empty array from above is returned.
            if (ResultMax != System.DBNull.Value)
            {
                if (sMax != sMin)
                {
                    // Distinct rounded texts give min, max and both tolerances. For example,
                    // 118.96 and 121.3 give "119.0" and "121.3".
                    dimension = new string[] { sMin, sMax, sMod_PosMax, sMod_NegMax };
                }
                else if (sMax == sMin && sMax != string.Empty && sMin != string.Empty)
                {
                    // Equal rounded values put the single value first and an empty string in the
                    // max slot. The array stays four long, so index 3 is still valid for the
                    // caller.
                    dimension = new string[] { sMax, "", sMod_PosMax, sMod_NegMax };
                }
            }

            return dimension;
        }
    }// class
} // namespace
