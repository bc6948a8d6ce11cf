using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP.Utilities
{
    /// <summary>
    /// The helpers the printouts, the result pages and the Excel export read: display names,
    /// the program version and the dimensions of a result's heat exchanger.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// The name a calculation is shown under, as the start page names them: the heat-pump
        /// variants by their purpose and SingleMix as Two Stacks; any other name as it is.
        /// </summary>
        public static string GetCalculationDisplayName(string calculationName)
        {
            switch (calculationName)
            {
                case "NHP Evaporator":
                    return "Evaporator Heat Pump";
                case "NHP Condenser":
                    return "Condenser Heat Pump";
                case "SingleMix":
                    return FormTranslator.Translate("SELDALIX.SSP.UserControls.StartPage.Two Stacks", Properties.Settings.Default.WorkingLanguage, "Two Stacks");
                default:
                    return calculationName;
            }
        }

        /// <summary>
        /// The product version of the program, as the printout headers show it.
        /// </summary>
        public static string GetCurrentSSPVersion()
        {
            return Application.ProductVersion;
        }

        /// <summary>
        /// "AliasxPlates/PassesP", e.g. "B10Tx40/2P", preceded by the number of parallel units when
        /// there are more than one; a single pass leaves out "/1P".
        /// </summary>
        public static string GetHeatExchangerNameForResult(CalculationResult result)
        {
            return GetHeatExchangerName(result, result.OutputValues["Plates"] != null ? result.OutputValues["Plates"].FormattedValue : string.Empty);
        }

        /// <summary>
        /// The same name for a two-stage unit, with the plates of both stages together.
        /// </summary>
        public static string Get2SHeatExchangerNameForResult(ApplicationHelpMethods helper, CalculationResult result)
        {
            return GetHeatExchangerName(result, Convert.ToString(helper.Get2STotalPlates(result)));
        }

        /// <summary>
        /// The names of the heat exchangers of a system, in the order of its components, as
        /// "[first-second]"; the result pages split it at the dash.
        /// </summary>
        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult result)
        {
            List<string> names = new List<string>();
            foreach (CalculationResult component in result.ComponentCalculationResults)
            {
                names.Add(ApplicationHelpMethods.IsTwoStage(component) ? Get2SHeatExchangerNameForResult(helper, component) : GetHeatExchangerNameForResult(component));
            }
            return "[" + string.Join("-", names.ToArray()) + "]";
        }

        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult result, IApplication application)
        {
            return GetSystemBPHENameForTGV(helper, result);
        }

        private static string GetHeatExchangerName(CalculationResult result, string plates)
        {
            int parallelUnits = 0;
            if (result.OutputValues["ParallelUnits"] != null && result.OutputValues["ParallelUnits"].Value != null)
            {
                parallelUnits = Convert.ToInt16(result.OutputValues["ParallelUnits"].Value);
            }
            string passes = result.OutputValues["Passes"] != null ? result.OutputValues["Passes"].FormattedValue : string.Empty;
            string name = string.Format("{0}x{1}{2}", result.HeatExchanger.Alias, plates, (passes == "1") ? "" : "/" + passes + "P");
            return parallelUnits > 1 ? string.Format("{0} {1}", parallelUnits, name) : name;
        }

        /// <summary>
        /// The output values the results of a system show, those of each component once by name.
        /// </summary>
        public static SSPValueCollection GetOutputValuesFromApplicationResults(ApplicationResult result)
        {
            SSPValueCollection values = new SSPValueCollection();
            foreach (CalculationResult component in result.ComponentCalculationResults)
            {
                AddMissingValues(values, component.OutputValues);
            }
            return values;
        }

        /// <summary>
        /// The output values of an application not calculated yet: the empty results of its heat
        /// exchangers, each name once.
        /// </summary>
        public static SSPValueCollection GetEmptyOutputFromApplicationResults(IApplication application)
        {
            SSPValueCollection values = new SSPValueCollection();
            foreach (ApplicationComponent component in application.ApplicationComponents.Values)
            {
                if (component is ApplicationBPHEComponent)
                {
                    AddMissingValues(values, ((ApplicationBPHEComponent)component).EmptyResult);
                }
            }
            return values;
        }

        private static void AddMissingValues(SSPValueCollection values, SSPValueCollection from)
        {
            foreach (SSPValue value in from.SortedOnIndex)
            {
                if (!values.Contains(value.Name))
                {
                    values.Add(value);
                }
            }
        }

        /// <summary>
        /// The length (dimension A) of the result's heat exchanger over the articles of its XPC:
        /// one number, or "min-max" when they differ, "0" when no article has it.
        /// </summary>
        public static string GetHeatExchangerLength(CalculationResult result)
        {
            return GetDimensionText(GetDimensionMaxMinRange(GetCBEMeasurements(result), "A"));
        }

        /// <summary>The width (dimension B), as GetHeatExchangerLength.</summary>
        public static string GetHeatExchangerWidth(CalculationResult result)
        {
            return GetDimensionText(GetDimensionMaxMinRange(GetCBEMeasurements(result), "B"));
        }

        /// <summary>The depth of the plate pack (dimension F) at the result's number of plates.</summary>
        public static string GetHeatExchangerDepth(CalculationResult result)
        {
            string[] range = GetDimensionMaxMinRangeCalculated(result, GetCBEMeasurements(result), "F");
            return GetDimensionText(range.Length > 1 ? range : new string[] { range[0], string.Empty });
        }

        private static string GetDimensionText(string[] range)
        {
            if (range.Length == 0 || string.IsNullOrEmpty(range[0]))
                return "0";
            return string.IsNullOrEmpty(range[1]) ? range[0] : string.Format("{0}-{1}", range[0], range[1]);
        }

        /// <summary>
        /// The rows of the CBE measurements that match the XPC parts of the result's heat exchanger data.
        /// </summary>
        private static DataTable GetCBEMeasurements(CalculationResult result)
        {
            HeatExchangerData data = (HeatExchangerData)result.UserData;
            string[] columns = { "Type", "Size", "Material", "Subtype", "Execution", "Pressure" };
            string[] xpc = { data.XpcType, data.XpcSize, data.XpcMaterial, data.XpcSubtype, data.XpcExecution, data.XpcPressure };
            List<string> terms = new List<string>();
            for (int i = 0; i < columns.Length; i++)
            {
                if (!string.IsNullOrEmpty(xpc[i]))
                    terms.Add(string.Format("{0}='{1}'", columns[i], xpc[i].Replace("'", "''")));
            }
            DataTable measurements = Database.GetDatabase().Products.Tables["CBEMeas"];
            DataTable table = measurements.Clone();
            foreach (DataRow row in measurements.Select(string.Join(" And ", terms.ToArray())))
            {
                table.ImportRow(row);
            }
            return table;
        }
    }
}
