// Stand-in for the SSP.Engine calculation engine (the calculations the program lists: single phase,
// evaporator, condenser, cascade and their variants), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// Side 1 is the refrigerant side of an evaporator or condenser. Inputs and outputs are in SI
// (temperatures °C, flows kg/s, pressures Pa, loads W).
using System;
using System.ComponentModel;
using SV = SELDALIX.SSP.ValidationMessage.Operation;

namespace SELDALIX.SSP
{
    [Serializable]
    public class SinglePhase : CalculationMethod
    {
        public SinglePhase() : base(2) { }

        public override string Name { get { return "Single Phase"; } }

        protected override void AddInputs()
        {
            AddInput("HeatLoad", "Heat load", "Power", 0, null);
            AddSide("InTemp", "Inlet temperature", "Temperatures", 1);
            AddSide("OutTemp", "Outlet temperature", "Temperatures", 2);
            AddSide("Flow", "Flow", "Flows", 3);
            AddSide("MDP", "Max pressure drop", "Pressure", 4);
            AddCommonInputs(5);
        }

        protected void AddSide(string name, string text, string unitGroup, int row)
        {
            AddInput(name + "1", text, unitGroup, row, Sizing.Side1Column);
            AddInput(name + "2", text, unitGroup, row, Sizing.Side2Column);
        }

        /// <summary>Overdesign (design) and plates (rating, performance).</summary>
        protected void AddCommonInputs(int row)
        {
            AddInput("OS", "Overdesign", "Percentage", row, null);
            AddInput("Plates", "Number of plates", null, row + 1, null);
        }

        protected override void CheckInputs()
        {
            Rule(SV.Exact, 1, "InTemp1");
            Rule(SV.Exact, 1, "InTemp2");
            if (IsType(Performance))
            {
                Rule(SV.Exact, 1, "Flow1");
                Rule(SV.Exact, 1, "Flow2");
            }
            else
            {
                // Two energy balances with Q: three of the five decide the others, at least one per side.
                Rule(SV.Exact, 3, "HeatLoad", "OutTemp1", "Flow1", "OutTemp2", "Flow2");
                Rule(SV.Amin, 1, "OutTemp1", "Flow1");
                Rule(SV.Amin, 1, "OutTemp2", "Flow2");
            }
            CheckCommon();
            if (In("InTemp1") != null && In("InTemp1") == In("InTemp2"))
                InputValues["InTemp2"].ExtraValidationMessage = "The inlet temperatures must differ";
        }

        protected void CheckCommon()
        {
            if (!IsType(Design) && StackPlates() == null)
                Rule(SV.Exact, 1, "Plates");
            Range("HeatLoad", 1, 1e8);
            Range("Flow1", 1e-6, 1e4);
            Range("Flow2", 1e-6, 1e4);
            Range("MDP1", 100, 1e7);
            Range("MDP2", 100, 1e7);
            Range("OS", 0, 100);
            Range("Plates", 3, 1000);
        }

        internal Side Liquid(int fluid, int side)
        {
            Side s = new Side(FluidInputs[fluid], Phase.Liquid);
            s.Tin = In("InTemp" + side);
            s.Flow = In("Flow" + side);
            s.MaxDP = In("MDP" + side);
            if (!IsType(Performance))
                s.Tout = In("OutTemp" + side);
            return s;
        }

        internal override Duty SolveDuty()
        {
            return Balance(new Duty(Liquid(0, 1), Liquid(1, 2)));
        }

        /// <summary>Q from the heat load or the side that has all its values, then the other values from Q.</summary>
        internal Duty Balance(Duty d)
        {
            if (IsType(Performance))
                return d;
            d.Q = In("HeatLoad") ?? Duty.HeatOf(d.S1) ?? Duty.HeatOf(d.S2) ?? 0;
            d.Complete(d.S1);
            d.Complete(d.S2);
            return d;
        }
    }

    /// <summary>Single phase on a dual model: side 1 runs in two circuits of half the channels each.</summary>
    [Serializable]
    public class SinglePhaseDual : SinglePhase
    {
        public override string Name { get { return "Single Phase Dual"; } }

        protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "Dual"; }

        internal override string[] ExtraOutputs { get { return Sizing.DualOutputs(base.ExtraOutputs); } }

        internal override void SetStacks(CalculationResult result, int ch1, int ch2) { Sizing.SetDualStacks(result, ch1, ch2); }
    }

    /// <summary>Single phase on a two-stack (mixed channel) model; the stacks split each side in two.</summary>
    [Serializable]
    [Description("SingleMix")]
    public class SingleMix : SinglePhase
    {
        public override string Name { get { return "Two Stacks"; } }

        public override string MethodName { get { return "Two Stacks"; } }

        internal override string ResultDescription { get { return "SINGLE MIX"; } }

        protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "SingleMix"; }

        internal override void SetStacks(CalculationResult result, int ch1, int ch2) { Sizing.SetMixStacks(result, ch1, ch2); }
    }

    [Serializable]
    public class Evaporator : SinglePhase
    {
        public override string Name { get { return "Evaporator"; } }

        protected override FluidInputTypes FluidInputType(int i) { return i == 0 ? FluidInputTypes.Lw : FluidInputTypes.Iw; }

        internal override string[] ExtraOutputs
        {
            get
            {
                return new[] { "EvapTemp", "Evaporation temperature", "Temperatures", "SuperHeating", "Superheating", "Temperature Differances",
                    "Xin", "Vapour quality in", "-", "Xout", "Vapour quality out", "-",
                    "VRingPressureDropMin", "Distribution pressure drop (min)", "Pressure", "VRingPressureDropMax", "Distribution pressure drop (max)", "Pressure" };
            }
        }

        protected override void AddInputs()
        {
            AddInput("HeatLoad", "Heat load", "Power", 0, null);
            AddInput("EvapTemp", "Evaporation temperature", "Temperatures", 1, Sizing.Side1Column);
            AddInput("InTemp2", "Inlet temperature", "Temperatures", 1, Sizing.Side2Column);
            AddInput("SuperHeating", "Superheating", "Temperature Differances", 2, Sizing.Side1Column);
            AddInput("OutTemp2", "Outlet temperature", "Temperatures", 2, Sizing.Side2Column);
            AddInput("Xin", "Vapour quality in", "-", 3, Sizing.Side1Column);
            AddSide("Flow", "Flow", "Flows", 4);
            AddSide("MDP", "Max pressure drop", "Pressure", 5);
            AddCommonInputs(6);
        }

        protected override void CheckInputs()
        {
            Rule(SV.Exact, 1, "EvapTemp");
            Rule(SV.Exact, 1, "InTemp2");
            if (IsType(Performance))
                Rule(SV.Exact, 1, "Flow2");
            else
            {
                Rule(SV.Exact, 2, "HeatLoad", "Flow1", "OutTemp2", "Flow2");
                Rule(SV.Amin, 1, "OutTemp2", "Flow2");
            }
            CheckCommon();
            Range("Xin", 0, 0.95);
            Range("SuperHeating", 0, 50);
            if (In("EvapTemp") != null && In("InTemp2") <= In("EvapTemp"))
                InputValues["InTemp2"].ExtraValidationMessage = "The inlet temperature must be above the evaporation temperature";
        }

        internal Side Evaporating(int fluid, int side)
        {
            Side s = new Side(FluidInputs[fluid], Phase.Evaporating);
            s.Tsat = In("EvapTemp") ?? 0;
            s.SuperHeating = In("SuperHeating") ?? 0;
            s.Xin = In("Xin") ?? 0;
            s.Xout = 1;
            s.Flow = In("Flow" + side);
            s.MaxDP = In("MDP" + side);
            return s;
        }

        internal override Duty SolveDuty()
        {
            return Balance(new Duty(Evaporating(0, 1), Liquid(1, 2)));
        }

        internal override void SetExtraOutputs(CalculationResult result, Duty duty)
        {
            Side s = duty.S1.Phase == Phase.Evaporating ? duty.S1 : duty.S2;
            Sizing.Set(result, "EvapTemp", s.Tsat);
            Sizing.Set(result, "SuperHeating", s.SuperHeating);
            Sizing.Set(result, "Xin", s.Xin);
            Sizing.Set(result, "Xout", s.Xout);
            VRing vring = result.HeatExchanger.CBE.VRing;
            if (vring != null)
            {
                // The distribution ring is an orifice: Δp = (m / (Cd·A))² / 2ρ of the inlet mixture, Cd 0.8 to 0.6.
                double rhoLiquid = s.Fluid.Fluid.Density(s.Tsat);
                double rho = 1 / (s.Xin * Sizing.VapourRatio / rhoLiquid + (1 - s.Xin) / rhoLiquid);
                double flux = s.Flow.Value / result.OutputValues["ParallelUnits"].SIValue.Value / (Math.PI / 4 * vring.DiameterIN * vring.DiameterIN);
                Sizing.Set(result, "VRingPressureDropMin", Math.Pow(flux / 0.8, 2) / (2 * rho));
                Sizing.Set(result, "VRingPressureDropMax", Math.Pow(flux / 0.6, 2) / (2 * rho));
            }
        }
    }

    [Serializable]
    public class EvaporatorDual : Evaporator
    {
        public override string Name { get { return "Evaporator Dual"; } }

        protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "Dual"; }

        internal override string[] ExtraOutputs { get { return Sizing.DualOutputs(base.ExtraOutputs); } }

        internal override void SetStacks(CalculationResult result, int ch1, int ch2) { Sizing.SetDualStacks(result, ch1, ch2); }
    }

    /// <summary>Evaporator of a heat pump; its results and layouts are those of the evaporator.</summary>
    [Serializable]
    public class NHPEvaporator : Evaporator
    {
        public override string Name { get { return "NHP Evaporator"; } }

        public override string MethodName { get { return "Evaporator"; } }

        public override string GetPrintoutModuleName() { return typeof(Evaporator).FullName; }
    }

    [Serializable]
    public class Condenser : SinglePhase
    {
        public override string Name { get { return "Condenser"; } }

        protected override FluidInputTypes FluidInputType(int i) { return i == 0 ? FluidInputTypes.Lw : FluidInputTypes.Iw; }

        internal override string[] ExtraOutputs
        {
            get
            {
                return new[] { "CondTemp", "Condensation temperature", "Temperatures", "SuperHeating", "Superheating", "Temperature Differances",
                    "Subcooling", "Subcooling", "Temperature Differances", "Xin", "Vapour quality in", "-", "Xout", "Vapour quality out", "-" };
            }
        }

        protected override void AddInputs()
        {
            AddInput("HeatLoad", "Heat load", "Power", 0, null);
            AddInput("CondTemp", "Condensation temperature", "Temperatures", 1, Sizing.Side1Column);
            AddInput("InTemp2", "Inlet temperature", "Temperatures", 1, Sizing.Side2Column);
            AddInput("SuperHeating", "Superheating", "Temperature Differances", 2, Sizing.Side1Column);
            AddInput("OutTemp2", "Outlet temperature", "Temperatures", 2, Sizing.Side2Column);
            AddInput("Subcooling", "Subcooling", "Temperature Differances", 3, Sizing.Side1Column);
            AddSide("Flow", "Flow", "Flows", 4);
            AddSide("MDP", "Max pressure drop", "Pressure", 5);
            AddCommonInputs(6);
        }

        protected override void CheckInputs()
        {
            Rule(SV.Exact, 1, "CondTemp");
            Rule(SV.Exact, 1, "InTemp2");
            if (IsType(Performance))
                Rule(SV.Exact, 1, "Flow2");
            else
            {
                Rule(SV.Exact, 2, "HeatLoad", "Flow1", "OutTemp2", "Flow2");
                Rule(SV.Amin, 1, "OutTemp2", "Flow2");
            }
            CheckCommon();
            Range("SuperHeating", 0, 100);
            Range("Subcooling", 0, 50);
            if (In("CondTemp") != null && In("InTemp2") >= In("CondTemp"))
                InputValues["InTemp2"].ExtraValidationMessage = "The inlet temperature must be below the condensation temperature";
        }

        internal Side Condensing(int fluid, int side)
        {
            Side s = new Side(FluidInputs[fluid], Phase.Condensing);
            s.Tsat = In("CondTemp") ?? 0;
            s.SuperHeating = In("SuperHeating") ?? 0;
            s.Subcooling = In("Subcooling") ?? 0;
            s.Xin = 1;
            s.Xout = 0;
            s.Flow = In("Flow" + side);
            s.MaxDP = In("MDP" + side);
            return s;
        }

        internal override Duty SolveDuty()
        {
            return Balance(new Duty(Condensing(0, 1), Liquid(1, 2)));
        }

        internal override void SetExtraOutputs(CalculationResult result, Duty duty)
        {
            Sizing.Set(result, "CondTemp", duty.S1.Tsat);
            Sizing.Set(result, "SuperHeating", duty.S1.SuperHeating);
            Sizing.Set(result, "Subcooling", duty.S1.Subcooling);
            Sizing.Set(result, "Xin", duty.S1.Xin);
            Sizing.Set(result, "Xout", duty.S1.Xout);
        }
    }

    [Serializable]
    public class CondenserDual : Condenser
    {
        public override string Name { get { return "Condenser Dual"; } }

        protected override bool Accepts(HeatExchanger he) { return he.CalcMethod == "Dual"; }

        internal override string[] ExtraOutputs { get { return Sizing.DualOutputs(base.ExtraOutputs); } }

        internal override void SetStacks(CalculationResult result, int ch1, int ch2) { Sizing.SetDualStacks(result, ch1, ch2); }
    }

    /// <summary>Condenser of a heat pump; its results and layouts are those of the condenser.</summary>
    [Serializable]
    public class NHPCondenser : Condenser
    {
        public override string Name { get { return "NHP Condenser"; } }

        public override string MethodName { get { return "Condenser"; } }

        public override string GetPrintoutModuleName() { return typeof(Condenser).FullName; }
    }

    /// <summary>A refrigerant evaporating on side 1 condenses another refrigerant on side 2.</summary>
    [Serializable]
    public class Cascade : Condenser
    {
        public override string Name { get { return "Cascade"; } }

        protected override FluidInputTypes FluidInputType(int i) { return FluidInputTypes.Lw; }

        internal override string[] ExtraOutputs
        {
            get
            {
                return new[] { "EvapTemp", "Evaporation temperature", "Temperatures", "SuperHeating", "Superheating", "Temperature Differances",
                    "Xin1", "Vapour quality in side 1", "-", "Xout1", "Vapour quality out side 1", "-",
                    "CondTemp", "Condensation temperature", "Temperatures", "Subcooling", "Subcooling", "Temperature Differances",
                    "Xin2", "Vapour quality in side 2", "-", "Xout2", "Vapour quality out side 2", "-" };
            }
        }

        protected override void AddInputs()
        {
            AddInput("HeatLoad", "Heat load", "Power", 0, null);
            AddInput("EvapTemp", "Evaporation temperature", "Temperatures", 1, Sizing.Side1Column);
            AddInput("CondTemp", "Condensation temperature", "Temperatures", 1, Sizing.Side2Column);
            AddInput("SuperHeating", "Superheating", "Temperature Differances", 2, Sizing.Side1Column);
            AddInput("Subcooling", "Subcooling", "Temperature Differances", 2, Sizing.Side2Column);
            AddInput("Xin", "Vapour quality in", "-", 3, Sizing.Side1Column);
            AddSide("Flow", "Flow", "Flows", 4);
            AddSide("MDP", "Max pressure drop", "Pressure", 5);
            AddCommonInputs(6);
        }

        protected override void CheckInputs()
        {
            Rule(SV.Exact, 1, "EvapTemp");
            Rule(SV.Exact, 1, "CondTemp");
            if (!IsType(Performance))
                Rule(SV.Exact, 1, "HeatLoad", "Flow1", "Flow2");
            CheckCommon();
            Range("Xin", 0, 0.95);
            Range("SuperHeating", 0, 50);
            Range("Subcooling", 0, 50);
            if (In("CondTemp") != null && In("EvapTemp") >= In("CondTemp"))
                InputValues["EvapTemp"].ExtraValidationMessage = "The evaporation temperature must be below the condensation temperature";
        }

        internal override Duty SolveDuty()
        {
            Side evaporating = new Side(FluidInputs[0], Phase.Evaporating);
            evaporating.Tsat = In("EvapTemp") ?? 0;
            evaporating.SuperHeating = In("SuperHeating") ?? 0;
            evaporating.Xin = In("Xin") ?? 0;
            evaporating.Xout = 1;
            evaporating.Flow = In("Flow1");
            evaporating.MaxDP = In("MDP1");
            Side condensing = Condensing(1, 2);
            condensing.SuperHeating = 0;
            return Balance(new Duty(evaporating, condensing));
        }

        internal override void SetExtraOutputs(CalculationResult result, Duty duty)
        {
            Sizing.Set(result, "EvapTemp", duty.S1.Tsat);
            Sizing.Set(result, "SuperHeating", duty.S1.SuperHeating);
            Sizing.Set(result, "Xin1", duty.S1.Xin);
            Sizing.Set(result, "Xout1", duty.S1.Xout);
            Sizing.Set(result, "CondTemp", duty.S2.Tsat);
            Sizing.Set(result, "Subcooling", duty.S2.Subcooling);
            Sizing.Set(result, "Xin2", duty.S2.Xin);
            Sizing.Set(result, "Xout2", duty.S2.Xout);
        }
    }
}
