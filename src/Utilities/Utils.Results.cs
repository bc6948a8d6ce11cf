using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP.Utilities
{
    public static partial class Utils
    {
        /// <summary>
        /// kg CO2-equivalent (GWP100) per kg of a brazed unit's empty weight: stainless plates with
        /// copper brazing.
        /// </summary>
        private const double GWP100PerKg = 6.15;

        /// <summary>
        /// A copy of obj and everything it holds, through binary serialization. Members marked
        /// NonSerialized come back empty.
        /// </summary>
        internal static T DeepCopy<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        /// <summary>
        /// True when a row of table matches the filter expression.
        /// </summary>
        public static bool CheckIfRecordExists(DataTable table, string filter)
        {
            return table.Select(filter).Length > 0;
        }

        /// <summary>
        /// Dimensions (A, B, E to V) and weights (Weight, WeightEmpty, WeightFilled) of the article
        /// for the product selector's result, from the article's CBEMeas row (the row of xpc when the
        /// article is not listed).
        /// </summary>
        internal static Dictionary<string, string> GetUpdatedDimensionValues(string artNo, string xpc)
        {
            DataSet products = Database.GetDatabase().Products;
            DataRow[] articles = products.Tables["BaseArticleNumbers_c"].Select(string.Format("BaseArtNo = '{0}'", artNo));
            if (articles.Length > 0)
                xpc = articles[0]["XPC"].ToString();
            DataTable measurements = products.Tables["CBEMeas"].Clone();
            foreach (DataRow row in products.Tables["CBEMeas"].Select(string.Format("XPC = '{0}'", xpc)))
                measurements.ImportRow(row);

            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string name in new string[] { "A", "B", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "Weight", "WeightEmpty", "WeightFilled" })
            {
                string[] range = GetDimensionMaxMinRangeCalculated(ProductData.ProdSelCalcResult, measurements, name);
                if (range.Length > 0 && !string.IsNullOrEmpty(range[0]))
                    values[name] = range[0];
                else
                    values[name] = measurements.Rows.Count > 0 && measurements.Columns.Contains(name) ? measurements.Rows[0][name].ToString() : string.Empty;
            }
            return values;
        }

        /// <summary>
        /// Carbon footprint (kg CO2-eq, GWP100) of the unit of a result: its empty weight at the
        /// result's plate count times GWP100PerKg.
        /// </summary>
        public static double GetCarbonFootPrint(CalculationResult result)
        {
            HeatExchangerData data = (HeatExchangerData)result.UserData;
            return data.Weight(result.OutputValues["Plates"].Value) * GWP100PerKg;
        }

        /// <summary>
        /// Carbon footprint of a two-stage unit: both stages' plates (helper's mapping) at the
        /// unit's weight per plate, times GWP100PerKg.
        /// </summary>
        public static double GetCarbonFootPrintFor2S(CalculationResult result, ApplicationHelpMethods helper)
        {
            HeatExchangerData data = (HeatExchangerData)result.UserData;
            return data.Weight(helper.Get2STotalPlates(result)) * GWP100PerKg;
        }

        /// <summary>
        /// True when text is not a number (so a numeric column can't hold it).
        /// </summary>
        public static bool IsAlpha(string text)
        {
            double number;
            return !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
        }

        /// <summary>Two-stage units carry "/2S" in their alias.</summary>
        public static bool IsTwoStage(HeatExchanger heatExchanger)
        {
            return heatExchanger.Alias.Contains("/2S");
        }

        public static bool IsPortswitched(CalculationResult result)
        {
            return result.PortSwitched;
        }

        /// <summary>
        /// Shows value in the default unit of its unit group (the user's measuring system).
        /// </summary>
        public static void SetUnitTo(SSPValue value)
        {
            if (value.Unit != null)
                value.Unit = value.Unit.UnitGroup.DefaultUnit;
        }

        /// <summary>
        /// Gives each output value of the application's results (systems and components) the unit
        /// the user chose for the input value of the same name.
        /// </summary>
        public static void UpdateOutputValueBasedOnInputUnit(IApplication application)
        {
            foreach (ApplicationResult appResult in application.Results)
            {
                List<SSPValueCollection> outputs = new List<SSPValueCollection>();
                outputs.Add(appResult.OutputValues);
                foreach (CalculationResult result in appResult.ComponentCalculationResults)
                    outputs.Add(result.OutputValues);
                foreach (SSPValueCollection values in outputs)
                {
                    foreach (SSPValue output in values)
                    {
                        SSPValue input = application.InputValues[output.Name];
                        if (input != null && input.Unit != null && output.Unit != null && input.Unit.UnitGroup == output.Unit.UnitGroup)
                            output.Unit = input.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// The name of a selected system in the basket and on quotes: the application's name and
        /// its units, e.g. "Two Stage: B10Tx20 + B25T/2Sx30x20".
        /// </summary>
        public static string GetSystemBPHEName(ApplicationHelpMethods helper, ApplicationResult appResult, IApplication application)
        {
            return application.Name + ": " + GetSystemBPHENameForTGV(helper, appResult);
        }
    }
}
