using System;

namespace SELDALIX.SSP.Utilities
{
	public static partial class Utils
	{

		public static string[] GetWeightFullMaxMinRangeCalculated(CalculationResult CalcResult, System.Data.DataTable dtAvlArticle, string DimensionName)
		{
			string[] DimMinRangeCalculated = { };
			string[] HoldUpVolumeInnerRangeCalculated = { };
			string[] HoldUpVolumeOuterRangeCalculated = { };
			DimMinRangeCalculated = GetDimensionMaxMinRangeCalculated(CalcResult, dtAvlArticle, "WeightFilled");
			HoldUpVolumeInnerRangeCalculated = GetDimensionMaxMinRangeCalculated(CalcResult, dtAvlArticle, "HoldUpVolumeInner");
			HoldUpVolumeOuterRangeCalculated = GetDimensionMaxMinRangeCalculated(CalcResult, dtAvlArticle, "HoldUpVolumeOuter");
			// A hold-up array without entries gives an empty value here. Entry 0
			// is used for both ends of the weight range.
			string max_HoldUpVolumeInner = HoldUpVolumeInnerRangeCalculated.Length > 0 ? HoldUpVolumeInnerRangeCalculated[0] : string.Empty;
			string max_HoldUpVolumeOuter = HoldUpVolumeOuterRangeCalculated.Length > 0 ? HoldUpVolumeOuterRangeCalculated[0] : string.Empty;
			// An empty array, or an empty first entry, is returned unchanged.
			if ((DimMinRangeCalculated).Length > 0 && (DimMinRangeCalculated[0] != string.Empty))
			{
				double? min_WeightFilled = null;
				// If either density or hold-up volume is missing, the entry keeps the empty weight.
				if ((CalcResult.OutputValues["Density1"] != null) && (CalcResult.OutputValues["Density2"] != null) && !string.IsNullOrEmpty(max_HoldUpVolumeInner) && !string.IsNullOrEmpty(max_HoldUpVolumeOuter))
				{
					double min_Weight = Convert.ToDouble(DimMinRangeCalculated[0]);
					// The density in kg/m³ (its SI value, whatever the user's units) is divided by
					// 1000 before multiplying by the hold-up volume. For example, 998 becomes 0.998,
					// so a hold-up of 10 adds 9.98.
					double? density_1 = CalcResult.OutputValues["Density1"].SIValue / 1000;
					double hui = Convert.ToDouble(max_HoldUpVolumeInner);
					double? density_2 = CalcResult.OutputValues["Density2"].SIValue / 1000;
					double huo = Convert.ToDouble(max_HoldUpVolumeOuter);
					min_WeightFilled = min_Weight + density_1 * hui + density_2 * huo;
					min_WeightFilled = Math.Round(Convert.ToDouble(min_WeightFilled), 2);
					DimMinRangeCalculated[0] = min_WeightFilled.ToString();
				}

				// The second entry is optional and follows the same rule.
				if ((DimMinRangeCalculated).Length > 1)
				{
					if (!string.IsNullOrEmpty(DimMinRangeCalculated[1]))
					{
						if ((CalcResult.OutputValues["Density1"] != null) && (CalcResult.OutputValues["Density2"] != null) && !string.IsNullOrEmpty(max_HoldUpVolumeInner) && !string.IsNullOrEmpty(max_HoldUpVolumeOuter))
						{
							double min_Weight = Convert.ToDouble(DimMinRangeCalculated[1]);
							double? density_1 = CalcResult.OutputValues["Density1"].SIValue / 1000;
							double hui = Convert.ToDouble(max_HoldUpVolumeInner);
							double? density_2 = CalcResult.OutputValues["Density2"].SIValue / 1000;
							double huo = Convert.ToDouble(max_HoldUpVolumeOuter);
							min_WeightFilled = min_Weight + density_1 * hui + density_2 * huo;
							min_WeightFilled = Math.Round(Convert.ToDouble(min_WeightFilled), 2);
							DimMinRangeCalculated[1] = min_WeightFilled.ToString();
						}
					}
				}
			}
			return DimMinRangeCalculated;
		}

	}
}
