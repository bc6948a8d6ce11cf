// Stand-in for the SSP.Engine calculation engine (calculation interfaces and the common calculation
// model), which the program loads with Assembly.Load("SSP.Engine") and which can't be had here.
// Only what the program calls. The model is plain: energy balance Q = m·cp·ΔT (latent heat on an
// evaporating or condensing side), LMTD, area = Q / (U·LMTD) with U and plate area of the model,
// plates from the area, pressure drop from one channel correlation (Sizing.cs).
using System;
using System.Collections.Generic;
using SSP.CBEEngine.GENERAL;

namespace SELDALIX.SSP
{
    [Serializable]
    public class CalculationType
    {
        public string Text;

        public CalculationType(string text) { Text = text; }

        public override string ToString() { return Text; }
    }

    [Serializable]
    public class CalculationTypeCollection : List<CalculationType>
    {
        public CalculationType this[string text] { get { return Find(t => t.Text == text); } }
    }

    /// <summary>A rule on a group of inputs that the present values break, e.g. "exactly 3 of ...".</summary>
    [Serializable]
    public class ValidationMessage
    {
        public enum Operation { Amin, Amax, Exact }

        public Operation ValidationOperation;
        public int NoOfValues;
        public List<SSPValue> PossibleInputs;

        public ValidationMessage(Operation operation, int noOfValues, List<SSPValue> possibleInputs)
        {
            ValidationOperation = operation;
            NoOfValues = noOfValues;
            PossibleInputs = possibleInputs;
        }
    }

    /// <summary>Thrown by Calculate when the inputs of a design can't give a heat exchanger (temperature cross).</summary>
    public class DesignIncorrectParametersException : Exception
    {
        public DesignIncorrectParametersException(string message) : base(message) { }
    }

    public interface ICalculationInput
    {
        string Name { get; }
        FluidInputCollection FluidInputs { get; }
        SSPValueCollection InputValues { get; }
        HeatExchangerCollection HeatExchangers { get; }
        HeatExchangerCollection ValidHeatExchangers { get; }
        CalculationType CalculationType { get; set; }
        CalculationTypeCollection CalculationTypes { get; }
        FilterCollection Filters { get; }
        bool AutoPerformance { get; set; }
        bool CoCurrent { get; set; }
    }

    public interface ICalculationOutput
    {
        CalculationResultCollection Results { get; }
        SSPValueCollection EmptyResult { get; }
    }

    public interface ICalculation : ICalculationInput, ICalculationOutput
    {
        void Calculate();
    }

    public interface IApplicationInput
    {
        string Name { get; }
        FluidInputCollection FluidInputs { get; }
        SSPValueCollection InputValues { get; }
        Dictionary<string, ApplicationComponent> ApplicationComponents { get; }
        CalculationType CalculationType { get; set; }
        CalculationTypeCollection CalculationTypes { get; }
        FilterCollection Filters { get; }
        bool OneHeatExchanger { get; }
        ColumnCollection InputColumns { get; }
        void CopyInputData(IApplication target);
    }

    public interface IApplicationOutput
    {
        ApplicationResultCollection Results { get; }
    }

    public interface IApplication : IApplicationInput, IApplicationOutput
    {
        void Calculate();
    }

    /// <summary>
    /// The common part of every heat-exchanger calculation: inputs, selected models, filters and
    /// results. A subclass states its inputs, its outputs and how the inputs give the duty.
    /// </summary>
    [Serializable]
    public abstract class CalculationMethod : ICalculation
    {
        public const string Design = "Design";
        public const string Rating = "Rating";
        public const string Performance = "Performance";

        internal FluidInputCollection m_FluidInputs = new FluidInputCollection();
        private readonly SSPValueCollection m_InputValues = new SSPValueCollection();
        private readonly SSPValueCollection m_EmptyResult = new SSPValueCollection();
        private readonly HeatExchangerCollection m_HeatExchangers = new HeatExchangerCollection();
        private readonly CalculationTypeCollection m_CalculationTypes = new CalculationTypeCollection();
        private readonly FilterCollection m_Filters = new FilterCollection();
        private readonly CalculationResultCollection m_Results = new CalculationResultCollection();
        private CalculationType m_CalculationType;

        protected CalculationMethod(int fluidCount)
        {
            for (int i = 0; i < fluidCount; i++)
                m_FluidInputs.Add(new FluidInput("Fluid" + (i + 1), "Fluid side " + (i + 1), FluidInputType(i)));
            m_CalculationTypes.Add(new CalculationType(Design));
            m_CalculationTypes.Add(new CalculationType(Rating));
            m_CalculationTypes.Add(new CalculationType(Performance));
            m_CalculationType = m_CalculationTypes[0];
            AddInputs();
            Sizing.AddOutputs(m_EmptyResult, ExtraOutputs);
        }

        public abstract string Name { get; }

        /// <summary>What a result names as its CalculationMethod (the class name, which the program turns back into a type).</summary>
        public virtual string MethodName { get { return GetType().Name; } }

        /// <summary>What a result is described as in a printout heading.</summary>
        internal virtual string ResultDescription { get { return Name.ToUpperInvariant(); } }

        /// <summary>The module of this calculation's layouts in Printouts.xml.</summary>
        public virtual string GetPrintoutModuleName() { return GetType().FullName; }

        public FluidInputCollection FluidInputs { get { return m_FluidInputs; } }
        public SSPValueCollection InputValues { get { return m_InputValues; } }
        public SSPValueCollection EmptyResult { get { return m_EmptyResult; } }
        public HeatExchangerCollection HeatExchangers { get { return m_HeatExchangers; } }
        public CalculationTypeCollection CalculationTypes { get { return m_CalculationTypes; } }
        public FilterCollection Filters { get { return m_Filters; } }
        public CalculationResultCollection Results { get { return m_Results; } }
        public bool AutoPerformance { get; set; }
        public bool CoCurrent { get; set; }

        public CalculationType CalculationType
        {
            get { return m_CalculationType; }
            set { m_CalculationType = value; }
        }

        /// <summary>The models of the product data this calculation can size.</summary>
        public HeatExchangerCollection ValidHeatExchangers
        {
            get
            {
                HeatExchangerCollection valid = new HeatExchangerCollection();
                foreach (HeatExchanger he in global::SELDALIX.SSP.HeatExchangers.AllHeatExchangers)
                    if (Accepts(he))
                        valid.Add(he);
                return valid;
            }
        }

        /// <summary>Selects every valid model that may carry the given fluid.</summary>
        public void SelectHeatExchangersByFluid(int fluidId)
        {
            m_HeatExchangers.Clear();
            foreach (HeatExchanger he in ValidHeatExchangers)
                m_HeatExchangers.Add(he);
        }

        protected virtual bool Accepts(HeatExchanger he) { return he.CalcMethod == "Standard"; }

        /// <summary>
        /// The input type of fluid i: Iw on a single-phase side (a fluid that may evaporate is asked for its
        /// phase, liquid or gas at a pressure; a vapour for its pressure), Lw on an evaporating or condensing
        /// side (only fluids that may evaporate are offered, the saturation temperature is an input).
        /// </summary>
        protected virtual FluidInputTypes FluidInputType(int i) { return FluidInputTypes.Iw; }

        /// <summary>Adds this calculation's inputs to InputValues.</summary>
        protected abstract void AddInputs();

        /// <summary>The duty and both sides' conditions the inputs give (Performance: the inlets only).</summary>
        internal abstract Duty SolveDuty();

        /// <summary>
        /// Checks the inputs for the present calculation type and writes what is wrong into their
        /// ValidationMsgList / ExtraValidationMessage. True when a calculation can run.
        /// </summary>
        public bool ValidateInputInstance()
        {
            foreach (SSPValue v in m_InputValues)
            {
                v.ValidationMsgList.Clear();
                v.ExtraValidationMessage = string.Empty;
            }
            CheckInputs();
            foreach (SSPValue v in m_InputValues)
                if (v.ValidationMsgList.Count > 0 || v.ExtraValidationMessage != string.Empty)
                    return false;
            if (m_FluidInputs.Count > 0)
                foreach (FluidInput fi in m_FluidInputs)
                    if (fi.Fluid == null)
                        return false;
            return true;
        }

        protected abstract void CheckInputs();

        /// <summary>Adds a rule "operation count of names" to each named input when the rule is broken.</summary>
        protected void Rule(ValidationMessage.Operation operation, int count, params string[] names)
        {
            List<SSPValue> inputs = new List<SSPValue>();
            int given = 0;
            foreach (string name in names)
            {
                inputs.Add(m_InputValues[name]);
                if (m_InputValues[name].SIValue != null)
                    given++;
            }
            bool broken = operation == ValidationMessage.Operation.Amin ? given < count
                : operation == ValidationMessage.Operation.Amax ? given > count : given != count;
            if (broken)
            {
                ValidationMessage message = new ValidationMessage(operation, count, inputs);
                foreach (SSPValue v in inputs)
                    v.ValidationMsgList.Add(message);
            }
        }

        /// <summary>A value outside [min, max] gets an extra validation message (an input the calculation lacks, none).</summary>
        protected void Range(string name, double min, double max)
        {
            SSPValue v = m_InputValues[name];
            if (v != null && v.SIValue != null && (v.SIValue < min || v.SIValue > max))
                v.ExtraValidationMessage = string.Format("{0} must be between {1} and {2}", v.Text, Sizing.Show(v, min), Sizing.Show(v, max));
        }

        protected double? In(string name)
        {
            return m_InputValues[name] != null ? m_InputValues[name].SIValue : null;
        }

        /// <summary>An input in row (values of one row share Index) and column (side 1, side 2 or none).</summary>
        protected void AddInput(string name, string text, string unitGroup, int row, Column column)
        {
            SSPValue value = Sizing.NewValue(name, row, text, unitGroup, "TextBoxWithUnit");
            value.Column = column;
            value.TabIndex = m_InputValues.Count;
            m_InputValues.Add(value);
        }

        /// <summary>The outputs beyond the common ones: name, text, unit group, ...</summary>
        internal virtual string[] ExtraOutputs { get { return new string[0]; } }

        internal virtual void SetExtraOutputs(CalculationResult result, Duty duty) { }

        /// <summary>Warnings of a calculation are GENERAL; an application's components give Warning.</summary>
        internal CoreWarningType WarningType = CoreWarningType.GENERAL;

        /// <summary>Channels of side 1 and 2 in a unit of n plates; the input Channel = 1 gives side 2 the odd channel.</summary>
        internal void ChannelsOf(int plates, out int ch1, out int ch2)
        {
            Sizing.Channels(plates, out ch1, out ch2);
            if (In("Channel") == 1)
            {
                int swap = ch1;
                ch1 = ch2;
                ch2 = swap;
            }
        }

        /// <summary>Channels per stack: one stack per side unless the calculation splits them.</summary>
        internal virtual void SetStacks(CalculationResult result, int ch1, int ch2)
        {
            Sizing.Set(result, "Channels11", ch1);
            Sizing.Set(result, "Channels21", ch2);
        }

        internal bool IsType(string text) { return m_CalculationType != null && m_CalculationType.Text == text; }

        /// <summary>
        /// Calculates every selected heat exchanger. Inputs that don't validate give no results
        /// (their messages are on the inputs); results a filter rejects are dropped.
        /// </summary>
        public void Calculate()
        {
            m_Results.Clear();
            if (!ValidateInputInstance())
                return;
            Duty duty = SolveDuty();
            if (!IsType(Performance))
                Sizing.CheckTemperatures(duty, !CoCurrent);
            foreach (HeatExchanger he in m_HeatExchangers)
            {
                CalculationResult result = CalculateHeatExchanger(he, duty);
                if (result == null)
                    continue;
                bool accepted = true;
                foreach (IFilter filter in m_Filters)
                    accepted &= filter.CheckResult(result);
                if (accepted)
                    m_Results.Add(result);
            }
            m_Results.Sort((a, b) => Nullable.Compare(a.OutputValues["PF"].SIValue, b.OutputValues["PF"].SIValue));
        }

        internal virtual CalculationResult CalculateHeatExchanger(HeatExchanger he, Duty duty)
        {
            int? plates = IsType(Design) ? null : (int?)(In("Plates") ?? StackPlates());
            CalculationResult result = Sizing.Size(this, he, duty, plates, IsType(Performance), !CoCurrent, In("OS") ?? 0, (int)(In("Passes") ?? 1));
            if (result != null)
                result.PortSwitched = In("Channel") == 1;
            return result;
        }

        /// <summary>The plates of given stack channels (Chan11, Chan12, Chan21, Chan22): one more than the channels.</summary>
        internal double? StackPlates()
        {
            if (In("Chan11") == null)
                return null;
            return In("Chan11") + (In("Chan12") ?? 0) + (In("Chan21") ?? 0) + (In("Chan22") ?? 0) + 1;
        }
    }
}
