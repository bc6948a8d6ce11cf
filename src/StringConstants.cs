namespace SELDALIX.SSP
{
    /// <summary>
    /// Names the product export writes and reads: calculation methods, columns of the model tables,
    /// elements of the product data and of the SDF data file.
    /// </summary>
    public static class StringConstants
    {
        // Calculation methods (CalculationResult.CalculationMethod) and their dual variants.
        public const string SinglePhase = "SinglePhase";
        public const string Condenser = "Condenser";
        public const string Evaporator = "Evaporator";
        public const string Cascade = "Cascade";
        public const string Dual = "Dual";
        public const string TrueDual = "TrueDual";

        // Output value.
        public const string Passes = "Passes";

        // Columns of the model dimensions table.
        public const string Height = "Height";
        public const string Width = "Width";
        public const string PP_Start = "PP_Start";
        public const string PP_Plate = "PP_Plate";
        public const string OffsetDepth = "OffsetDepth";
        public const string Weight_Start = "Weight_Start";
        public const string Weight_Plate = "Weight_Plate";

        // Product data (MiscData) elements.
        public const string MiscData = "MiscData";
        public const string MaxOpPressure = "MaxOpPressure";
        public const string TestPressure = "TestPressure";
        public const string MaxWorkTemp = "MaxWorkTemp";

        // SDF data elements and their unit attribute.
        public const string DP1 = "DP1";
        public const string DP2 = "DP2";
        public const string OS = "OS";
        public const string LMTD = "LMTD";
        public const string OHTC = "OHTC";
        public const string GWP100 = "GWP100";
        public const string MaxWorkPress = "MaxWorkPress";
        public const string TestPress = "TestPress";
        public const string Unit = "Unit";
    }
}
