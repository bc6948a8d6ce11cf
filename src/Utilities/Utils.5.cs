using System;
using System.Collections.Generic;
using System.Data;
using System.Deployment.Application;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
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
        /// The name the main window shows for a calculation (engine) name; a name it does not list
        /// is shown as it is.
        /// </summary>
        public static string GetCalculationDisplayName(string calculationName)
        {
            CalculationNameInfo info;
            if (calculationName != null && MainForm.CalculationNameInfoDictionary.TryGetValue(calculationName, out info))
                return info.DisplayNameUI;
            return calculationName;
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

        /// <summary>Raised by CloseFilterDropDownIfOpened: open filter drop-downs close.</summary>
        public static event FilterdropdownCloseHandler OnFilterdropdownClose;
        /// <summary>Raised by CloseFluidAutoIfOpened: open fluid suggestion lists close.</summary>
        public static event FluidAutoCloseHandler OnFluidAutoClose;

        public static void CloseFilterDropDownIfOpened(object sender, EventArgs e)
        {
            if (OnFilterdropdownClose != null)
                OnFilterdropdownClose(sender, e);
        }

        public static void CloseFluidAutoIfOpened(object sender, EventArgs e)
        {
            if (OnFluidAutoClose != null)
                OnFluidAutoClose(sender, e);
        }

        /// <summary>
        /// The program's version as shown in printout headers, e.g. "Version 7.2.0.0".
        /// </summary>
        public static string GetCurrentSSPVersion()
        {
            return "Version " + typeof(Utils).Assembly.GetName().Version;
        }

        /// <summary>
        /// After an update check: an installed (ClickOnce) program whose last successful check is
        /// more than a week old asks the user to check for updates.
        /// </summary>
        public static void CheckForUpdatesNotificationToUser()
        {
            if (ApplicationDeployment.IsNetworkDeployed && ApplicationDeployment.CurrentDeployment.TimeOfLastUpdateCheck.AddDays(7) < DateTime.Now)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.PleaseCheckForUpdates", Properties.Settings.Default.WorkingLanguage,
                    "SSP has not been able to check for updates for more than a week.\nPlease check for updates."), "SSP G7 - Update Check", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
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
        /// The output values of a system result: its own, then those of its components it lacks.
        /// </summary>
        public static SSPValueCollection GetOutputValuesFromApplicationResults(ApplicationResult appResult)
        {
            SSPValueCollection values = appResult.OutputValues.Copy();
            foreach (CalculationResult result in appResult.ComponentCalculationResults)
            {
                foreach (SSPValue value in result.OutputValues)
                {
                    if (!values.Contains(value.Name))
                        values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// The (empty) output values an application's components give, before any result exists.
        /// </summary>
        public static SSPValueCollection GetEmptyOutputFromApplicationResults(IApplication application)
        {
            SSPValueCollection values = new SSPValueCollection();
            foreach (ApplicationComponent component in application.ApplicationComponents.Values)
            {
                ApplicationBPHEComponent bphe = component as ApplicationBPHEComponent;
                if (bphe == null)
                    continue;
                foreach (SSPValue value in bphe.EmptyResult)
                {
                    if (!values.Contains(value.Name))
                        values.Add(value);
                }
            }
            return values;
        }

        /// <summary>
        /// A heat exchanger's name with its plates and passes, e.g. "B10Tx20", "B10Tx20/2P", and
        /// with parallel units "3 B10Tx20".
        /// </summary>
        public static string GetHeatExchangerNameForResult(CalculationResult result)
        {
            SSPValue parallel = result.OutputValues["ParallelUnits"];
            string plates = result.OutputValues["Plates"] != null ? result.OutputValues["Plates"].FormattedValue : string.Empty;
            string passes = result.OutputValues["Passes"] != null ? result.OutputValues["Passes"].FormattedValue : "1";
            string name = string.Format("{0}x{1}{2}", result.HeatExchanger.Alias, plates, passes == "1" ? "" : "/" + passes + "P");
            if (parallel != null && parallel.Value > 1)
                name = parallel.FormattedValue + " " + name;
            return name;
        }

        /// <summary>
        /// A two-stage unit's name with the plates of both stages, after-stage first: "B25T/2Sx30x20".
        /// </summary>
        public static string Get2SHeatExchangerNameForResult(ApplicationHelpMethods helper, CalculationResult result)
        {
            SSPValue preStage, afterStage;
            if (!helper.GetValue("Plates", result, out preStage, out afterStage))
                return GetHeatExchangerNameForResult(result);
            return string.Format("{0}x{1}x{2}", result.HeatExchanger.Alias, afterStage.FormattedValue, preStage.FormattedValue);
        }

        /// <summary>
        /// A system's name in the result tree: its units' names as "[first-second]"; the result
        /// pages split it at the dash.
        /// </summary>
        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult appResult)
        {
            List<string> names = new List<string>();
            foreach (CalculationResult result in appResult.ComponentCalculationResults)
                names.Add(ApplicationHelpMethods.IsTwoStage(result) ? Get2SHeatExchangerNameForResult(helper, result) : GetHeatExchangerNameForResult(result));
            return "[" + string.Join("-", names.ToArray()) + "]";
        }

        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult appResult, IApplication application)
        {
            return GetSystemBPHENameForTGV(helper, appResult);
        }

        /// <summary>
        /// The name of a selected system in the basket and on quotes: the application's name and
        /// its units, e.g. "Two Stage: [B10Tx20-B25T/2Sx30x20]".
        /// </summary>
        public static string GetSystemBPHEName(ApplicationHelpMethods helper, ApplicationResult appResult, IApplication application)
        {
            return application.Name + ": " + GetSystemBPHENameForTGV(helper, appResult);
        }

        /// <summary>
        /// Dimensions of a result's unit, from the list CreateMaxMinDimensionList made: a value, or
        /// "min-max" when the articles differ. Length is A, width B, depth (plate pack) F.
        /// </summary>
        public static string GetHeatExchangerLength(CalculationResult result) { return GetDimension("A"); }
        public static string GetHeatExchangerWidth(CalculationResult result) { return GetDimension("B"); }
        public static string GetHeatExchangerDepth(CalculationResult result) { return GetDimension("F"); }

        private static string GetDimension(string name)
        {
            foreach (KeyValuePair<string, List<string[]>> dimension in ProductData.DimensionalDataForSelectedResult)
            {
                if (dimension.Key != name)
                    continue;
                string min = dimension.Value[0][1];
                return dimension.Value.Count > 1 && dimension.Value[1][1] != min ? min + "-" + dimension.Value[1][1] : min;
            }
            return string.Empty;
        }

        /// <summary>
        /// Every model of the database (when the calculation's own list lacks one).
        /// </summary>
        public static HeatExchangerCollection SetupValidHeatExchangerslists()
        {
            return HeatExchangers.AllHeatExchangers;
        }

        /// <summary>
        /// The same list, as the Excel export calls it (with the calculation instead of an article).
        /// </summary>
        public static void CreateMaxMinDimensionList(CalculationResult CalcResult, ICalculation calculation)
        {
            CreateMaxMinDimensionList(CalcResult, (string)null);
        }
    }
}
