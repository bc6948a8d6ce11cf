namespace SELDALIX.SSP.Utilities.HelpFunctions
{
    /// <summary>
    /// Values of the product data (metric: mm, kg, dm³) in the default unit of a measuring system: Metric keeps
    /// them metric (the product data stores them so, and converts them where it reads them), any other system
    /// (Mass) gives them in the user's default units.
    /// </summary>
    public static class HelpFunctions
    {
        /// <summary>A weight given in kg, in the default mass unit of system.</summary>
        public static string GetValueInDefaultUnit(MeasuringSystem system, double value)
        {
            return InDefaultUnit("Mass", system, value);
        }

        /// <summary>A length given in mm, in the default length unit of system.</summary>
        public static string GetLengthInDefaultUnit(MeasuringSystem system, double value)
        {
            return InDefaultUnit("Length", system, value);
        }

        public static string GetWeightInDefaultUnit(MeasuringSystem system, double value)
        {
            return InDefaultUnit("Mass", system, value);
        }

        /// <summary>A volume given in dm³, in the default volume unit of system.</summary>
        public static string GetVolumeInDefaultUnit(MeasuringSystem system, double value)
        {
            return InDefaultUnit("Volume", system, value);
        }

        private static string InDefaultUnit(string unitGroup, MeasuringSystem system, double value)
        {
            UnitGroup group = Units.AllUnitGroups[unitGroup];
            SSPValue shown = new SSPValue(unitGroup, 0, unitGroup, unitGroup, null, unitGroup,
                system == MeasuringSystem.Metric ? group.MetricDefault : group.DefaultUnit, "TextBoxWithUnit", 0);
            shown.SIValue = group.MetricDefault.ConvertToSI(value);
            return shown.FormattedValue;
        }
    }

    /// <summary>Whether a model is cross-connected (its ports cross-flow), which changes its port layout.</summary>
    public static class CrossConnected
    {
        public static bool GetCrossFlowStatus(string alias, int modelId)
        {
            HeatExchanger he = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(modelId)
                ?? HeatExchangers.AllHeatExchangers.GetHeatExchangerByAlias(alias);
            return he != null && he.IsCrossFlow;
        }

        /// <summary>crossFlowInformation: the model's own information says it is cross-flow.</summary>
        public static bool GetCrossFlowStatus(string alias, int modelId, bool crossFlowInformation)
        {
            return crossFlowInformation || GetCrossFlowStatus(alias, modelId);
        }
    }
}
