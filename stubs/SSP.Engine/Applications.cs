// Stand-in for the SSP.Engine calculation engine (the applications: two-stage district heating, air
// dryer, district energy), which the program loads with Assembly.Load("SSP.Engine") and which can't be
// had here. Only what the program calls. An application is built of components; each BPHE component
// sizes its heat exchangers with one of the calculations (Methods.cs) on the application's fluids.
using System;
using System.Collections.Generic;
using SSP.CBEEngine.GENERAL;
using SV = SELDALIX.SSP.ValidationMessage.Operation;

namespace SELDALIX.SSP
{
    [Serializable]
    public abstract class ApplicationComponent
    {
        public string ComponentName;

        protected ApplicationComponent(string name) { ComponentName = name; }
    }

    /// <summary>A component that is no heat exchanger (none of the applications here has one).</summary>
    [Serializable]
    public class ApplicationNonBPHEComponent : ApplicationComponent
    {
        public SSPValueCollection Inputs = new SSPValueCollection();

        public ApplicationNonBPHEComponent(string name) : base(name) { }
    }

    /// <summary>A heat exchanger of an application: the inputs, models and results of its calculation.</summary>
    [Serializable]
    public class ApplicationBPHEComponent : ApplicationComponent
    {
        internal readonly CalculationMethod Method;
        public ColumnCollection InputColumns = new ColumnCollection();

        [field: NonSerialized]
        public event EventHandler HeatExchangersUpdated;

        internal ApplicationBPHEComponent(string name, CalculationMethod method, FluidInputCollection fluids)
            : base(name)
        {
            Method = method;
            Method.m_FluidInputs = fluids;
            Method.WarningType = CoreWarningType.Warning;
            InputColumns.Add(Sizing.Side1Column);
            InputColumns.Add(Sizing.Side2Column);
            // The first row, of its own: the input screen reads a row -1 as the row before.
            AddInput("Heatexchanger", "Heat exchanger", "HeatExchanger", -2, null);
            AddInput("Channel", "Port switch", "ChannelFlip", 100, null);
        }

        /// <summary>An input of the component that its calculation reads too.</summary>
        internal SSPValue AddInput(string name, string text, string controlType, int row, Column column)
        {
            SSPValue value = Sizing.NewValue(name, row, text, null, controlType);
            value.Column = column;
            value.TabIndex = Method.InputValues.Count;
            Method.InputValues.Add(value);
            return value;
        }

        public SSPValueCollection Inputs { get { return Method.InputValues; } }
        public HeatExchangerCollection HeatExchangers { get { return Method.HeatExchangers; } }
        public HeatExchangerCollection ValidHeatExchangers { get { return Method.ValidHeatExchangers; } }
        public SSPValueCollection EmptyResult { get { return Method.EmptyResult; } }
        public string calcmethodforheatexchangers { get { return Method.MethodName; } }

        public bool CounterCurrent
        {
            get { return !Method.CoCurrent; }
            set { Method.CoCurrent = !value; }
        }

        public bool ValidateInputInstance() { return Method.ValidateInputInstance(); }

        public void SelectHeatExchangersByFluid(int fluidId)
        {
            Method.SelectHeatExchangersByFluid(fluidId);
            if (HeatExchangersUpdated != null)
                HeatExchangersUpdated(this, EventArgs.Empty);
        }

        /// <summary>The results of every selected model for the component's duty.</summary>
        internal CalculationResultCollection Calculate(Duty duty)
        {
            CalculationResultCollection results = new CalculationResultCollection();
            if (!Method.IsType(CalculationMethod.Performance))
                Sizing.CheckTemperatures(duty, CounterCurrent);
            foreach (HeatExchanger he in HeatExchangers)
            {
                CalculationResult r = Method.CalculateHeatExchanger(he, duty);
                if (r != null)
                    results.Add(r);
            }
            return results;
        }
    }

    /// <summary>The common part of the applications: system inputs, components, filters and results.</summary>
    [Serializable]
    public abstract class ApplicationMethod : IApplication
    {
        private readonly FluidInputCollection m_FluidInputs = new FluidInputCollection();
        private readonly SSPValueCollection m_InputValues = new SSPValueCollection();
        private readonly Dictionary<string, ApplicationComponent> m_Components = new Dictionary<string, ApplicationComponent>();
        private readonly CalculationTypeCollection m_CalculationTypes = new CalculationTypeCollection();
        private readonly FilterCollection m_Filters = new FilterCollection();
        private readonly ApplicationResultCollection m_Results = new ApplicationResultCollection();
        private readonly ColumnCollection m_InputColumns = new ColumnCollection();
        private CalculationType m_CalculationType;

        protected ApplicationMethod(int fluidCount)
        {
            for (int i = 0; i < fluidCount; i++)
                m_FluidInputs.Add(new FluidInput("Fluid" + (i + 1), "Fluid side " + (i + 1), FluidInputTypes.Fluid));
            m_CalculationTypes.Add(new CalculationType(CalculationMethod.Design));
            m_CalculationTypes.Add(new CalculationType(CalculationMethod.Rating));
            m_CalculationTypes.Add(new CalculationType(CalculationMethod.Performance));
        }

        public abstract string Name { get; }
        public FluidInputCollection FluidInputs { get { return m_FluidInputs; } }
        public SSPValueCollection InputValues { get { return m_InputValues; } }
        public Dictionary<string, ApplicationComponent> ApplicationComponents { get { return m_Components; } }
        public CalculationTypeCollection CalculationTypes { get { return m_CalculationTypes; } }
        public FilterCollection Filters { get { return m_Filters; } }
        public ApplicationResultCollection Results { get { return m_Results; } }
        public ColumnCollection InputColumns { get { return m_InputColumns; } }

        /// <summary>Only a design compares several models; a rating or performance is of one model.</summary>
        public bool OneHeatExchanger { get { return m_CalculationType.Text != CalculationMethod.Design; } }

        public CalculationType CalculationType
        {
            get { return m_CalculationType; }
            set
            {
                m_CalculationType = value;
                foreach (ApplicationBPHEComponent c in Bphe())
                    c.Method.CalculationType = c.Method.CalculationTypes[value.Text];
            }
        }

        /// <summary>Adds a component sizing with method on the given fluids of the application.</summary>
        internal ApplicationBPHEComponent AddComponent(string name, CalculationMethod method, params int[] fluids)
        {
            FluidInputCollection f = new FluidInputCollection();
            foreach (int i in fluids)
                f.Add(m_FluidInputs[i]);
            ApplicationBPHEComponent c = new ApplicationBPHEComponent(name, method, f);
            m_Components.Add(name, c);
            if (m_CalculationType == null)
                CalculationType = m_CalculationTypes[0];
            c.Method.CalculationType = c.Method.CalculationTypes[m_CalculationType.Text];
            return c;
        }

        protected void AddInput(string name, string text, string unitGroup, string controlType)
        {
            SSPValue value = Sizing.NewValue(name, m_InputValues.Count, text, unitGroup, controlType);
            value.TabIndex = m_InputValues.Count;
            m_InputValues.Add(value);
        }

        protected double? In(string name) { return m_InputValues[name].SIValue; }

        internal IEnumerable<ApplicationBPHEComponent> Bphe()
        {
            foreach (ApplicationComponent c in m_Components.Values)
                if (c is ApplicationBPHEComponent)
                    yield return (ApplicationBPHEComponent)c;
        }

        internal ApplicationBPHEComponent Component(string name) { return (ApplicationBPHEComponent)m_Components[name]; }

        /// <summary>Copies calculation type, fluids, inputs and models into another application of the same kind.</summary>
        public void CopyInputData(IApplication target)
        {
            target.CalculationType = target.CalculationTypes[m_CalculationType.Text];
            for (int i = 0; i < m_FluidInputs.Count; i++)
                target.FluidInputs[i].Fluid = m_FluidInputs[i].Fluid;
            for (int i = 0; i < m_InputValues.Count; i++)
                target.InputValues[i].SIValue = m_InputValues[i].SIValue;
            foreach (ApplicationBPHEComponent c in Bphe())
            {
                ApplicationBPHEComponent t = (ApplicationBPHEComponent)target.ApplicationComponents[c.ComponentName];
                for (int i = 0; i < c.Inputs.Count; i++)
                    t.Inputs[i].SIValue = c.Inputs[i].SIValue;
                t.HeatExchangers.Clear();
                foreach (HeatExchanger he in c.HeatExchangers)
                    t.HeatExchangers.Add(he);
                t.CounterCurrent = c.CounterCurrent;
            }
        }

        /// <summary>
        /// Calculates the application. Components whose inputs don't validate give no results
        /// (their messages are on the inputs); results a filter rejects are dropped.
        /// </summary>
        public void Calculate()
        {
            m_Results.Clear();
            foreach (ApplicationBPHEComponent c in Bphe())
                if (!c.ValidateInputInstance())
                    return;
            foreach (ApplicationResult r in CalculateResults())
            {
                bool accepted = true;
                foreach (CalculationResult cr in r.ComponentCalculationResults)
                    foreach (IFilter filter in m_Filters)
                        accepted &= filter.CheckResult(cr);
                if (accepted)
                    m_Results.Add(r);
            }
        }

        internal abstract IEnumerable<ApplicationResult> CalculateResults();

        /// <summary>A system result of the component results, with the system outputs given as name, value, unit group.</summary>
        internal ApplicationResult NewResult(CalculationResult main, CalculationResult[] components, params object[] outputs)
        {
            ApplicationResult r = new ApplicationResult();
            r.HeatExchanger = main.HeatExchanger;
            r.Description = Name;
            // Systems are sized at their design load, never to a weighted load condition: each is recommended.
            r.isRecommendedCalculation = true;
            foreach (FluidInput fi in m_FluidInputs)
                r.Fluids.Add(fi);
            double pf = 0;
            foreach (CalculationResult cr in components)
            {
                r.ComponentCalculationResults.Add(cr);
                pf += cr.OutputValues["PF"].SIValue ?? 0;
                foreach (Warning w in cr.Warnings)
                    r.ApplicationLevelWarnings.Add(w);
            }
            for (int i = 0; i < outputs.Length; i += 4)
            {
                SSPValue v = Sizing.NewValue((string)outputs[i], r.OutputValues.Count, (string)outputs[i + 1], (string)outputs[i + 2], "TextBoxWithUnit");
                v.SIValue = (double?)outputs[i + 3];
                r.OutputValues.Add(v);
            }
            SSPValue price = Sizing.NewValue("PF", r.OutputValues.Count, "Price factor", null, "TextBoxWithUnit");
            price.SIValue = pf;
            r.OutputValues.Add(price);
            return r;
        }
    }

    /// <summary>
    /// Two-stage district heating substation: a radiator heat exchanger and a two-stage tap-water
    /// heater on the primary water (fluid 0) and the secondary water (fluid 1). The tap water is
    /// preheated to the middle of its temperature rise in the pre-stage and heated to its outlet
    /// in the after-stage; the pre-stage takes the primary water leaving the after-stage, with the
    /// radiator's primary return added when CoupleRadiator is set.
    /// </summary>
    [Serializable]
    public class TwoStageApplication : ApplicationMethod
    {
        public TwoStageApplication() : base(2)
        {
            AddInput("AutoPerformance", "Automatic performance", null, "CheckBox");
            ApplicationBPHEComponent radiator = AddComponent("Radiator", new SinglePhase(), 0, 1);
            radiator.AddInput("CoCurrent", "Co-current", "CheckBox", 101, null);
            radiator.AddInput("Passes", "Number of passes", "TextBoxWithUnit", 102, null);
            ApplicationBPHEComponent twoStage = AddComponent("Two-Stage", new TwoStageMethod(), 0, 1);
            twoStage.AddInput("CoupleRadiator", "Radiator return to pre-stage", "CheckBox", 101, null);
        }

        public override string Name { get { return "Two Stage Application"; } }

        internal override IEnumerable<ApplicationResult> CalculateResults()
        {
            ApplicationBPHEComponent radiator = Component("Radiator"), twoStage = Component("Two-Stage");
            radiator.CounterCurrent = radiator.Inputs["CoCurrent"].SIValue != 1;
            Duty radiatorDuty = radiator.Method.SolveDuty();
            CalculationResultCollection radiators = radiator.Calculate(radiatorDuty);
            if (radiators.Count == 0)
                yield break;
            CalculationResult rad = radiators[0];
            TwoStageMethod method = (TwoStageMethod)twoStage.Method;
            method.Coupled = twoStage.Inputs["CoupleRadiator"].SIValue == 1 ? rad : null;
            foreach (CalculationResult ts in twoStage.Calculate(method.SolveDuty()))
            {
                // The models of a two-stage system carry its automatic-performance and coupling settings.
                foreach (CalculationResult cr in new[] { rad, ts })
                {
                    cr.HeatExchanger.AutoPerformance = InputValues["AutoPerformance"].SIValue ?? 0;
                    cr.HeatExchanger.IncludeFlowRadiator = twoStage.Inputs["CoupleRadiator"].SIValue ?? 0;
                }
                double q = (rad.OutputValues["HeatLoad"].SIValue ?? 0) + (ts.OutputValues["HeatLoad"].SIValue ?? 0);
                double m = (rad.OutputValues["Flow1"].SIValue ?? 0) + (method.Coupled == null ? ts.OutputValues["Flow1"].SIValue ?? 0 : 0);
                yield return NewResult(ts, new[] { rad, ts },
                    "HeatLoad", "Total heat load", "Power", q,
                    "Flow1", "Primary flow", "Flows", m,
                    "OutTemp1", "Primary return temperature", "Temperatures", ts.OutputValues["OutTemp1"].SIValue);
            }
        }
    }

    /// <summary>The two-stage heater: pre-stage and after-stage of one model, sized one after the other.</summary>
    [Serializable]
    internal class TwoStageMethod : SinglePhase
    {
        internal CalculationResult Coupled;
        static readonly string[] Staged = { "Plates", "DP1", "DP2", "LMTD", "OS", "OHTC_required", "OHTC_clean", "Channels1", "Channels2", "Channels11", "Channels21", "RefTemp1", "RefTemp2" };

        internal override string[] ExtraOutputs
        {
            get
            {
                List<string> extra = new List<string>();
                foreach (string stage in new[] { "_PreStage", "_AfterStage" })
                    foreach (string name in Staged)
                    {
                        extra.Add(name + stage);
                        extra.Add(name + stage.Replace('_', ' '));
                        extra.Add(name.StartsWith("Plates") || name.StartsWith("Channels") ? null
                            : name.StartsWith("DP") ? "Pressure" : name.StartsWith("OS") ? "Percentage"
                            : name.StartsWith("OHTC") ? "Heat transfer coefficient" : name.StartsWith("LMTD") ? "Temperature Differances" : "Temperatures");
                    }
                return extra.ToArray();
            }
        }

        protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "TwoStage"; }

        internal override CalculationResult CalculateHeatExchanger(HeatExchanger he, Duty duty)
        {
            // Tap water (side 2) from its inlet to the middle in the pre-stage, on to its outlet in the after-stage.
            double tm = (duty.S2.Tin.Value + duty.S2.Tout.Value) / 2;
            Duty after = Stage(duty, duty.S1.Tin.Value, duty.S1.Flow.Value, tm, duty.S2.Tout.Value);
            double tx = after.S1.Tout.Value, m1 = duty.S1.Flow.Value;
            if (Coupled != null)
            {
                double mr = Coupled.OutputValues["Flow1"].SIValue ?? 0;
                tx = (m1 * tx + mr * (Coupled.OutputValues["OutTemp1"].SIValue ?? tx)) / (m1 + mr);
                m1 += mr;
            }
            Duty pre = Stage(duty, tx, m1, duty.S2.Tin.Value, tm);
            Sizing.CheckTemperatures(pre, true);
            CalculationResult a = base.CalculateHeatExchanger(he, after), p = base.CalculateHeatExchanger(he, pre);
            if (a == null || p == null)
                return null;
            CalculationResult r = base.CalculateHeatExchanger(he, duty);
            if (r == null)
                return null;
            foreach (string name in Staged)
            {
                Sizing.Set(r, name + "_PreStage", p.OutputValues[name].SIValue);
                Sizing.Set(r, name + "_AfterStage", a.OutputValues[name].SIValue);
            }
            foreach (string name in new[] { "Plates", "DP1", "DP2", "HeatTransferArea", "PF" })
                Sizing.Set(r, name, p.OutputValues[name].SIValue + a.OutputValues[name].SIValue);
            // Overdesign of both stages together: their area over the area their duties need.
            double areaRequired = 0;
            foreach (CalculationResult stage in new[] { p, a })
                areaRequired += stage.OutputValues["HeatTransferArea"].SIValue.Value / (1 + stage.OutputValues["OS"].SIValue.Value / 100);
            double area = r.OutputValues["HeatTransferArea"].SIValue.Value;
            Sizing.Set(r, "OS", (area / areaRequired - 1) * 100);
            Sizing.Set(r, "OHTC_required", he.UValue * areaRequired / area);
            Sizing.Set(r, "OutTemp1", pre.S1.Tout);
            r.Warnings.AddRange(p.Warnings);
            r.Warnings.AddRange(a.Warnings);
            return r;
        }

        /// <summary>A stage: the primary from t1 with flow m1 heats the tap water from t2in to t2out.</summary>
        static Duty Stage(Duty whole, double t1, double m1, double t2in, double t2out)
        {
            Side s1 = new Side(whole.S1.Fluid, Phase.Liquid), s2 = new Side(whole.S2.Fluid, Phase.Liquid);
            s1.Tin = t1;
            s1.Flow = m1;
            s1.MaxDP = whole.S1.MaxDP;
            s2.Tin = t2in;
            s2.Tout = t2out;
            s2.Flow = whole.S2.Flow;
            s2.MaxDP = whole.S2.MaxDP;
            Duty d = new Duty(s1, s2);
            d.Q = s2.Flow.Value * s2.Cp * (t2out - t2in);
            d.Complete(s1);
            return d;
        }
    }

    /// <summary>
    /// Refrigeration air dryer: the compressed air (fluid 1) is precooled in the air-to-air heat
    /// exchanger by the dried cold air (fluid 3), then cooled to its dew point in the evaporator by
    /// the refrigerant (fluid 0), the air side there being fluid 2.
    /// </summary>
    [Serializable]
    public class AirDryerApplication : ApplicationMethod
    {
        public AirDryerApplication() : base(4)
        {
            AddInput("Flow", "Air flow", "Flows", "TextBoxWithUnit");
            AddInput("InTemp", "Air inlet temperature", "Temperatures", "TextBoxWithUnit");
            AddInput("PreCooledTemp", "Precooled air temperature", "Temperatures", "TextBoxWithUnit");
            AddInput("DewPoint", "Dew point", "Temperatures", "TextBoxWithUnit");
            // Fluids as the program sets them (QuickStart.Load): 1 and 3 air, 2 the refrigerant.
            AddComponent("RefToAir", new LinkedEvaporator(this), 2, 1);
            AddComponent("AirToAir", new LinkedAirToAir(this), 1, 3);
        }

        public override string Name { get { return "Air Dryer Application"; } }

        internal double? System(string name) { return In(name); }

        internal override IEnumerable<ApplicationResult> CalculateResults()
        {
            foreach (string name in new[] { "Flow", "InTemp", "PreCooledTemp", "DewPoint" })
                if (In(name) == null)
                    yield break;
            ApplicationBPHEComponent evaporator = Component("RefToAir"), airToAir = Component("AirToAir");
            CalculationResultCollection precoolers = airToAir.Calculate(airToAir.Method.SolveDuty());
            if (precoolers.Count == 0)
                yield break;
            foreach (CalculationResult ev in evaporator.Calculate(evaporator.Method.SolveDuty()))
                yield return NewResult(ev, new[] { ev, precoolers[0] },
                    "HeatLoad", "Cooling load", "Power", ev.OutputValues["HeatLoad"].SIValue,
                    "OutTemp", "Air outlet temperature", "Temperatures", precoolers[0].OutputValues["OutTemp2"].SIValue);
        }

        /// <summary>The evaporator: the air comes precooled and leaves at the dew point.</summary>
        [Serializable]
        internal class LinkedEvaporator : Evaporator
        {
            readonly AirDryerApplication m_App;

            public LinkedEvaporator(AirDryerApplication app) { m_App = app; }

            protected override void AddInputs()
            {
                AddInput("EvapTemp", "Evaporation temperature", "Temperatures", 1, Sizing.Side1Column);
                AddInput("SuperHeating", "Superheating", "Temperature Differances", 2, Sizing.Side1Column);
                AddInput("Xin", "Vapour quality in", "-", 3, Sizing.Side1Column);
                AddSide("MDP", "Max pressure drop", "Pressure", 5);
                AddCommonInputs(6);
            }

            protected override void CheckInputs()
            {
                Rule(SV.Exact, 1, "EvapTemp");
                CheckCommon();
                Range("Xin", 0, 0.95);
                Range("SuperHeating", 0, 50);
            }

            internal override Duty SolveDuty()
            {
                Side air = Liquid(1, 2);
                air.Tin = m_App.System("PreCooledTemp");
                air.Tout = m_App.System("DewPoint");
                air.Flow = m_App.System("Flow");
                return Balance(new Duty(Evaporating(0, 1), air));
            }
        }

        /// <summary>The precooler: warm air in on side 1, the dried air from the dew point on side 2.</summary>
        [Serializable]
        internal class LinkedAirToAir : SinglePhase
        {
            readonly AirDryerApplication m_App;

            public LinkedAirToAir(AirDryerApplication app) { m_App = app; }

            protected override void AddInputs()
            {
                AddSide("MDP", "Max pressure drop", "Pressure", 5);
                AddCommonInputs(6);
            }

            protected override void CheckInputs() { CheckCommon(); }

            internal override Duty SolveDuty()
            {
                Side warm = Liquid(0, 1), cold = Liquid(1, 2);
                warm.Tin = m_App.System("InTemp");
                warm.Tout = m_App.System("PreCooledTemp");
                warm.Flow = cold.Flow = m_App.System("Flow");
                cold.Tin = m_App.System("DewPoint");
                cold.Tout = null;
                Duty d = new Duty(warm, cold);
                d.Q = Duty.HeatOf(warm).Value;
                d.Complete(cold);
                return d;
            }
        }
    }

    /// <summary>
    /// District energy substation rated at its standard load and at the part loads given (each a
    /// component result after the standard load's): the secondary flow follows the load at the
    /// same temperatures, the primary flow is what the sized exchanger needs for that load. The
    /// weighted LMTD weighs the LMTDs; the system's heat load is the standard load's.
    /// </summary>
    [Serializable]
    public class DistrictEnergyApplication : ApplicationMethod
    {
        static readonly string[] Loads = { "Standard", "PartLoad1", "PartLoad2", "PartLoad3" };

        public DistrictEnergyApplication() : base(2)
        {
            AddInput("LoadStandard", "Standard load", "Percentage", "TextBoxWithUnit");
            AddInput("PartLoad1", "Part load 1", "Percentage", "TextBoxWithUnit");
            AddInput("PartLoad2", "Part load 2", "Percentage", "TextBoxWithUnit");
            AddInput("PartLoad3", "Part load 3", "Percentage", "TextBoxWithUnit");
            foreach (string load in Loads)
                AddInput("wt" + load, "Weighting " + load, "Percentage", "TextBoxWithUnit");
            AddInput("IsWeightedCalculation", "Weighted calculation", null, "CheckBox");
            ApplicationBPHEComponent standard = AddComponent("StandardLoad", new StandardLoadMethod(), 0, 1);
            standard.AddInput("Chan11", "Channels stack 1", "DualTextBox", 101, Sizing.Side1Column);
            standard.AddInput("Chan12", "", "DualTextBox", 101, Sizing.Side1Column);
            standard.AddInput("Chan21", "Channels stack 2", "DualTextBox", 101, Sizing.Side2Column);
            standard.AddInput("Chan22", "", "DualTextBox", 101, Sizing.Side2Column);
        }

        public override string Name { get { return "District Energy Application"; } }

        internal override IEnumerable<ApplicationResult> CalculateResults()
        {
            ApplicationBPHEComponent standard = Component("StandardLoad");
            bool weighted = In("IsWeightedCalculation") == 1;
            foreach (CalculationResult r in standard.Calculate(standard.Method.SolveDuty()))
            {
                List<CalculationResult> components = new List<CalculationResult> { r };
                List<object> outputs = new List<object> { "HeatLoad", "Heat load", "Power", r.OutputValues["HeatLoad"].SIValue };
                double weightedSum = 0, weights = 0;
                for (int i = 0; i < Loads.Length; i++)
                {
                    double fraction = (i == 0 ? In("LoadStandard") ?? 100 : In(Loads[i]) ?? 0) / 100;
                    CalculationResult load = i == 0 ? r : PartLoad(standard, r, fraction);
                    if (load != r && load != null)
                        components.Add(load);
                    double? lmtd = load != null ? load.OutputValues["LMTD"].SIValue : null;
                    double w = In("wt" + Loads[i]) ?? (i == 0 ? 100 : 0);
                    outputs.AddRange(new object[] { "LMTD" + Loads[i], "LMTD " + Loads[i], "Temperature Differances", lmtd });
                    outputs.AddRange(new object[] { "MinRe" + Loads[i], "Min Reynolds number " + Loads[i], null, load != null ? MinRe(standard, load) : null });
                    if (lmtd != null)
                    {
                        weightedSum += w * lmtd.Value;
                        weights += w;
                    }
                }
                outputs.AddRange(new object[] { "WeightedLMTD", "Weighted LMTD", "Temperature Differances", weights > 0 ? (double?)(weightedSum / weights) : null });
                outputs.AddRange(new object[] { "TargetLMTD", "Target LMTD", "Temperature Differances", r.OutputValues["LMTD"].SIValue });
                ApplicationResult ar = NewResult(r, components.ToArray(), outputs.ToArray());
                ar.isWeightedCalculation = weighted;
                yield return ar;
            }
        }

        /// <summary>The sized exchanger at a fraction of the load: the primary flow found by bisection.</summary>
        static CalculationResult PartLoad(ApplicationBPHEComponent c, CalculationResult standard, double fraction)
        {
            if (fraction <= 0)
                return null;
            SSPValueCollection o = standard.OutputValues;
            double target = o["HeatLoad"].SIValue.Value * fraction, lo = 1e-6, hi = o["Flow1"].SIValue.Value * 10;
            double ua = o["OHTC_clean"].SIValue.Value * o["HeatTransferArea"].SIValue.Value;
            Duty d = null;
            for (int i = 0; i < 60; i++)
            {
                d = new Duty(new Side(c.Method.FluidInputs[0], Phase.Liquid), new Side(c.Method.FluidInputs[1], Phase.Liquid));
                d.S1.Tin = o["InTemp1"].SIValue;
                d.S1.Flow = (lo + hi) / 2;
                d.S2.Tin = o["InTemp2"].SIValue;
                d.S2.Flow = o["Flow2"].SIValue * fraction;
                Sizing.PerformanceDuty(d, ua, c.CounterCurrent);
                if (d.Q < target) lo = d.S1.Flow.Value; else hi = d.S1.Flow.Value;
            }
            return Sizing.Size(c.Method, standard.HeatExchanger, d, (int)o["Plates"].SIValue.Value, true, c.CounterCurrent, 0, 1);
        }

        static double? MinRe(ApplicationBPHEComponent c, CalculationResult r)
        {
            return Math.Min(r.OutputValues["Re1"].SIValue ?? 0, r.OutputValues["Re2"].SIValue ?? 0);
        }

        /// <summary>The substation's exchanger: a standard model, or a two-stack one whose stacks split each side (Chan11-Chan22).</summary>
        [Serializable]
        internal class StandardLoadMethod : SinglePhase
        {
            /// <summary>District energy products keep the method SinglePhase (the program's printouts look them up so).</summary>
            public override string MethodName { get { return "SinglePhase"; } }

            protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "Standard" || he.CalcMethod == "SingleMix"; }

            internal override void SetStacks(CalculationResult result, int ch1, int ch2)
            {
                if (result.HeatExchanger.CalcMethod == "SingleMix")
                    Sizing.SetMixStacks(result, ch1, ch2);
                else
                    base.SetStacks(result, ch1, ch2);
            }
        }
    }
}
