// Stand-in for the SSP.Engine calculation engine (calculation results and warnings), which the program
// loads with Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using SSP.CBEEngine.GENERAL;

namespace SSP.CBEEngine.GENERAL
{
    public enum CoreWarningType { GENERAL, Warning, Information }

    /// <summary>A warning or note a calculation attaches to a result.</summary>
    [Serializable]
    public class Warning
    {
        public CoreWarningType WarningType;
        public string WarningCode;
        public string WarningHeader;
        public string WarningTextBody;
        public string DefaultWarningTextBody;

        public Warning(CoreWarningType type, string code, string header, string text)
        {
            WarningType = type;
            WarningCode = code;
            WarningHeader = header;
            WarningTextBody = text;
            DefaultWarningTextBody = text;
        }

        public string WarningMessage
        {
            get { return WarningHeader + ": " + WarningTextBody; }
        }

        public override string ToString() { return WarningMessage; }
    }

    [Serializable]
    public class WarningCollection : List<Warning>
    {
    }
}

namespace SELDALIX.SSP
{
    /// <summary>Flow data of one port of a result (keyed F1..F6 in CalculationResult.Ports).</summary>
    [Serializable]
    public class PortInformation
    {
        public bool IsInlet;
        public double MassFlow;
        public double Density;
        public double PortDiameter;
    }

    /// <summary>The result of one heat exchanger in a calculation.</summary>
    [Serializable]
    public class CalculationResult
    {
        public SSPValueCollection OutputValues = new SSPValueCollection();
        public object UserData;
        public HeatExchanger HeatExchanger;
        public FluidInputCollection Fluids = new FluidInputCollection();
        public string CalculationMethod;
        public CalculationType CalculationType;
        public WarningCollection Warnings = new WarningCollection();
        public bool CounterCurrent = true;
        public bool PortSwitched;
        public bool RestrictedHeatExchanger;
        public string Description;
        public string Note = string.Empty;
        public Dictionary<string, PortInformation> Ports = new Dictionary<string, PortInformation>();

        /// <summary>The warnings of the result, one per line.</summary>
        public string WarningText
        {
            get
            {
                List<string> lines = new List<string>();
                foreach (Warning w in Warnings)
                    lines.Add(w.WarningMessage);
                return string.Join("\r\n", lines.ToArray());
            }
        }

        public string GetPrintDescription(string language)
        {
            return string.Format("{0} - {1}", Description, CalculationType != null ? CalculationType.Text : string.Empty);
        }

        public string GetPrintDescription(string language, string secondLanguage)
        {
            return GetPrintDescription(language);
        }
    }

    [Serializable]
    public class CalculationResultCollection : List<CalculationResult>
    {
    }

    /// <summary>The result of an application: system values plus one result per component.</summary>
    [Serializable]
    public class ApplicationResult
    {
        public SSPValueCollection OutputValues = new SSPValueCollection();
        public CalculationResultCollection ComponentCalculationResults = new CalculationResultCollection();
        public HeatExchanger HeatExchanger;
        public FluidInputCollection Fluids = new FluidInputCollection();
        public string Description;
        public bool isWeightedCalculation;
        public bool isRecommendedCalculation;
        public WarningCollection ApplicationLevelWarnings = new WarningCollection();
    }

    [Serializable]
    public class ApplicationResultCollection : List<ApplicationResult>
    {
    }
}
