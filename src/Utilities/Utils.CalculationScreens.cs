using System;
using System.Collections.Generic;
using System.Globalization;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP.Utilities
{
    /// <summary>The helpers of the calculation screens: result names, units and drop-downs to close.</summary>
    public static partial class Utils
    {
        /// <summary>Raised by CloseFilterDropDownIfOpened; an open filter drop-down closes on it.</summary>
        public static event FilterdropdownCloseHandler OnFilterdropdownClose;

        /// <summary>Raised by CloseFluidAutoIfOpened; an open fluid suggestion list closes on it.</summary>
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

        /// <summary>A two-stage model, known by "/2S" in its alias as for results (ApplicationHelpMethods.IsTwoStage).</summary>
        public static bool IsTwoStage(HeatExchanger heatExchanger)
        {
            return heatExchanger != null && heatExchanger.Alias.Contains("/2S");
        }

        public static bool IsPortswitched(CalculationResult result)
        {
            return result.PortSwitched;
        }

        /// <summary>True when the text is no number (empty text included).</summary>
        public static bool IsAlpha(string text)
        {
            double number;
            return !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number);
        }

        /// <summary>A value with a unit is shown in its group's default unit of the chosen measuring system, which becomes the group's default.</summary>
        public static void SetUnitTo(SSPValue value)
        {
            if (value == null || value.Unit == null)
                return;
            switch (SettingsTools.DefaultMeasuringSystem)
            {
                case MeasuringSystem.Metric:
                    value.Unit = value.Unit.UnitGroup.MetricDefault;
                    value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.MetricDefault;
                    break;
                case MeasuringSystem.US:
                    value.Unit = value.Unit.UnitGroup.USDefault;
                    value.Unit.UnitGroup.DefaultUnit = value.Unit.UnitGroup.USDefault;
                    break;
            }
        }

        /// <summary>
        /// The outputs of an application's results are shown in the unit the user chose for the
        /// input of the same name (system or component input of the same unit group).
        /// </summary>
        public static void UpdateOutputValueBasedOnInputUnit(IApplication calculation)
        {
            List<SSPValue> inputs = new List<SSPValue>();
            foreach (SSPValue input in calculation.InputValues)
                inputs.Add(input);
            foreach (ApplicationComponent component in calculation.ApplicationComponents.Values)
            {
                if (component is ApplicationBPHEComponent)
                    foreach (SSPValue input in ((ApplicationBPHEComponent)component).Inputs)
                        inputs.Add(input);
            }
            foreach (ApplicationResult result in calculation.Results)
            {
                List<SSPValueCollection> outputs = new List<SSPValueCollection> { result.OutputValues };
                foreach (CalculationResult componentResult in result.ComponentCalculationResults)
                    outputs.Add(componentResult.OutputValues);
                foreach (SSPValueCollection values in outputs)
                {
                    foreach (SSPValue output in values)
                    {
                        SSPValue input = inputs.Find(i => i.Name == output.Name && i.Unit != null);
                        if (input != null && output.Unit != null && output.Unit.UnitGroup == input.Unit.UnitGroup)
                            output.Unit = input.Unit;
                    }
                }
            }
        }

        /// <summary>
        /// The model of a result as the result pages show it: "B25Tx40", with the passes "/2P"
        /// when more than one and the parallel units in front ("3 B25Tx40").
        /// </summary>
        public static string GetHeatExchangerNameForResult(CalculationResult result)
        {
            return ParallelPrefix(result) + string.Format("{0}x{1}{2}", result.HeatExchanger.Alias, Formatted(result, "Plates"), PassesSuffix(result));
        }

        /// <summary>A two-stage result with the plates of both stages: "B25T/2Sx20+24".</summary>
        public static string Get2SHeatExchangerNameForResult(ApplicationHelpMethods helper, CalculationResult result)
        {
            SSPValue preStage, afterStage;
            if (!helper.GetValue("Plates", result, out preStage, out afterStage))
                return GetHeatExchangerNameForResult(result);
            return ParallelPrefix(result) + string.Format("{0}x{1}+{2}{3}", result.HeatExchanger.Alias, preStage.FormattedValue, afterStage.FormattedValue, PassesSuffix(result));
        }

        /// <summary>
        /// The name of a system in the result tree and on its result page: "[first-second]", the
        /// models of its first two components (the first twice when it has one).
        /// </summary>
        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult result)
        {
            List<string> names = new List<string>();
            foreach (CalculationResult component in result.ComponentCalculationResults)
            {
                names.Add(ApplicationHelpMethods.IsTwoStage(component) ? Get2SHeatExchangerNameForResult(helper, component) : GetHeatExchangerNameForResult(component));
            }
            if (names.Count == 0)
                return string.Empty;
            return string.Format("[{0}-{1}]", names[0], names.Count > 1 ? names[1] : names[0]);
        }

        public static string GetSystemBPHENameForTGV(ApplicationHelpMethods helper, ApplicationResult result, IApplication calculation)
        {
            return GetSystemBPHENameForTGV(helper, result);
        }

        /// <summary>The name of a system in the basket and on its printouts: the application and its models.</summary>
        public static string GetSystemBPHEName(ApplicationHelpMethods helper, ApplicationResult result, IApplication calculation)
        {
            return string.Format("{0} {1}", calculation.Name, GetSystemBPHENameForTGV(helper, result));
        }

        private static string Formatted(CalculationResult result, string name)
        {
            return result.OutputValues[name] != null ? result.OutputValues[name].FormattedValue : string.Empty;
        }

        private static string ParallelPrefix(CalculationResult result)
        {
            SSPValue parallel = result.OutputValues["ParallelUnits"];
            return parallel != null && parallel.Value > 1 ? parallel.FormattedValue + " " : string.Empty;
        }

        private static string PassesSuffix(CalculationResult result)
        {
            string passes = Formatted(result, "Passes");
            return passes == "1" || passes == string.Empty ? string.Empty : "/" + passes + "P";
        }
    }
}
