// Stand-in for the SSP.Engine calculation engine (the thermal and hydraulic sizing all calculations
// share), which the program loads with Assembly.Load("SSP.Engine") and which can't be had here.
// Plain model: Q = m·cp·ΔT or m·Δh (latent heat), LMTD of the end temperatures, area Q/(U·LMTD)
// with U and plate area of the model, plates from the area, ε-NTU for a performance, channel
// pressure drop Δp = ζ·(L/Dh)·ρv²/2 with ζ = 10·Re^-0.25, port pressure drop 1.5·ρv²/2.
using System;
using System.Collections.Generic;
using SSP.CBEEngine.GENERAL;
using SSP.Fluids;

namespace SELDALIX.SSP
{
    internal enum Phase { Liquid, Evaporating, Condensing }

    /// <summary>One side of the heat exchanger. Temperatures in °C (SI of the engine), flow in kg/s.</summary>
    internal class Side
    {
        public FluidInput Fluid;
        public Phase Phase;
        public double? Tin, Tout, Flow;
        /// <summary>Saturation temperature and vapour quality in/out of an evaporating or condensing side.</summary>
        public double Tsat, Xin, Xout;
        /// <summary>Superheating (evaporator outlet, condenser inlet) and subcooling (condenser outlet), K.</summary>
        public double SuperHeating, Subcooling;
        public double? MaxDP;

        public Side(FluidInput fluid, Phase phase) { Fluid = fluid; Phase = phase; }

        public bool TwoPhase { get { return Phase != Phase.Liquid; } }

        public double MeanTemperature
        {
            get { return TwoPhase ? Tsat : ((Tin ?? 0) + (Tout ?? Tin ?? 0)) / 2; }
        }

        /// <summary>Specific heat at the mean temperature, J/kg,K.</summary>
        public double Cp { get { return Fluid.Fluid.SpecificHeat(MeanTemperature); } }

        /// <summary>Enthalpy change per kg of a two-phase side: latent heat plus superheating and subcooling.</summary>
        public double DeltaH
        {
            get
            {
                double cp = Fluid.Fluid.SpecificHeat(Tsat);
                return Math.Abs(Xout - Xin) * Fluid.Fluid.LatHeat(Tsat) + cp * (SuperHeating + Subcooling);
            }
        }

        /// <summary>The heat this side takes up (+) or gives off (-) per kg/s is what Q = m·(this) balances.</summary>
        public double HeatPerFlow()
        {
            if (TwoPhase)
                return DeltaH;
            return Cp * Math.Abs((Tout ?? 0) - (Tin ?? 0));
        }
    }

    /// <summary>The duty of a calculation: Q and both sides.</summary>
    internal class Duty
    {
        public double Q;
        public Side S1, S2;

        public Duty(Side s1, Side s2) { S1 = s1; S2 = s2; }

        public Side Hot { get { return InletTemperature(S1) >= InletTemperature(S2) ? S1 : S2; } }
        public Side Cold { get { return Hot == S1 ? S2 : S1; } }

        internal static double InletTemperature(Side s)
        {
            if (s.Phase == Phase.Evaporating) return s.Tsat;
            if (s.Phase == Phase.Condensing) return s.Tsat + s.SuperHeating;
            return s.Tin ?? 0;
        }

        /// <summary>
        /// Completes the single-phase side s from Q: the missing flow or outlet temperature.
        /// A two-phase side gets its flow from Q / Δh.
        /// </summary>
        public void Complete(Side s)
        {
            if (s.TwoPhase)
            {
                s.Flow = Q / s.DeltaH;
                return;
            }
            double sign = s == Hot ? -1 : 1;
            if (s.Flow == null)
                s.Flow = Q / s.HeatPerFlow();
            else if (s.Tout == null)
            {
                // cp at the inlet first, then at the mean of inlet and first outlet estimate.
                s.Tout = s.Tin + sign * Q / (s.Flow.Value * s.Cp);
                s.Tout = s.Tin + sign * Q / (s.Flow.Value * s.Cp);
            }
        }

        /// <summary>Q of a side whose flow and temperatures are known.</summary>
        public static double? HeatOf(Side s)
        {
            if (s.Flow == null)
                return null;
            if (s.TwoPhase)
                return s.Flow * s.DeltaH;
            if (s.Tin == null || s.Tout == null)
                return null;
            return s.Flow * s.HeatPerFlow();
        }
    }

    internal static class Sizing
    {
        public const int MaxParallelUnits = 10;

        public static readonly Column Side1Column = new Column("Side1", 10, "Side 1");
        public static readonly Column Side2Column = new Column("Side2", 20, "Side 2");

        /// <summary>A new input or output value in the default unit of unitGroup (null: a count, "-": a ratio).</summary>
        public static SSPValue NewValue(string name, int index, string text, string unitGroup, string controlType)
        {
            UnitGroup group = unitGroup != null ? Units.AllUnitGroups[unitGroup] : null;
            SSPValue value = new SSPValue(name, index, text, text, null, text, group != null ? group.DefaultUnit : null, controlType, index);
            value.Integer = unitGroup == null;
            return value;
        }

        public static string Show(SSPValue v, double siValue)
        {
            SSPValue copy = v.Clone();
            copy.SIValue = siValue;
            return copy.Unit != null ? copy.FormattedValue + " " + copy.Unit.Name : copy.FormattedValue;
        }

        /// <summary>The outputs every heat-exchanger result has, in their order.</summary>
        public static void AddOutputs(SSPValueCollection outputs, string[] extra)
        {
            string[,] common =
            {
                { "HeatLoad", "Heat load", "Power" },
                { "InTemp1", "Inlet temperature side 1", "Temperatures" },
                { "OutTemp1", "Outlet temperature side 1", "Temperatures" },
                { "Flow1", "Flow side 1", "Flows" },
                { "DP1", "Pressure drop side 1", "Pressure" },
                { "InTemp2", "Inlet temperature side 2", "Temperatures" },
                { "OutTemp2", "Outlet temperature side 2", "Temperatures" },
                { "Flow2", "Flow side 2", "Flows" },
                { "DP2", "Pressure drop side 2", "Pressure" },
                { "LMTD", "LMTD", "Temperature Differances" },
                { "TemperatureApproach", "Temperature approach", "Temperature Differances" },
                { "HeatTransferArea", "Heat transfer area", "Area" },
                { "OHTC_required", "Overall heat transfer coefficient (required)", "Heat transfer coefficient" },
                { "OHTC_clean", "Overall heat transfer coefficient (clean)", "Heat transfer coefficient" },
                { "OS", "Overdesign", "Percentage" },
                { "Plates", "Number of plates", null },
                { "Passes", "Number of passes", null },
                { "ParallelUnits", "Parallel units", null },
                { "Channels1", "Channels side 1", null },
                { "Channels2", "Channels side 2", null },
                { "Channels11", "Channels side 1, stack 1", null },
                { "Channels12", "Channels side 1, stack 2", null },
                { "Channels21", "Channels side 2, stack 1", null },
                { "Channels22", "Channels side 2, stack 2", null },
                { "PortPressureDrop1", "Port pressure drop side 1", "Pressure" },
                { "PortPressureDrop2", "Port pressure drop side 2", "Pressure" },
                { "Velocity1", "Channel velocity side 1", "Velocity" },
                { "Velocity2", "Channel velocity side 2", "Velocity" },
                { "Re1", "Reynolds number side 1", null },
                { "Re2", "Reynolds number side 2", null },
                { "MDP1", "Max pressure drop side 1", "Pressure" },
                { "MDP2", "Max pressure drop side 2", "Pressure" },
                { "RefTemp1", "Reference temperature side 1", "Temperatures" },
                { "RefTemp2", "Reference temperature side 2", "Temperatures" },
                { "Density1", "Density side 1", "Density" },
                { "Density2", "Density side 2", "Density" },
                { "PF", "Price factor", null },
            };
            for (int i = 0; i < common.GetLength(0); i++)
                outputs.Add(NewValue(common[i, 0], outputs.Count, common[i, 1], common[i, 2], "TextBoxWithUnit"));
            for (int i = 0; i < extra.Length; i += 3)
                outputs.Add(NewValue(extra[i], outputs.Count, extra[i + 1], extra[i + 2], "TextBoxWithUnit"));
        }

        /// <summary>
        /// A design or rating needs the hot side hotter than the cold side at both ends; otherwise
        /// no heat exchanger can do the duty.
        /// </summary>
        public static void CheckTemperatures(Duty d, bool counterCurrent)
        {
            double dt1, dt2;
            EndDifferences(d, counterCurrent, out dt1, out dt2);
            if (dt1 <= 0 || dt2 <= 0)
                throw new DesignIncorrectParametersException(string.Format(
                    "The temperatures cross (temperature differences {0:0.##} K and {1:0.##} K)", dt1, dt2));
        }

        static double Outlet(Side s)
        {
            if (s.Phase == Phase.Evaporating) return s.Tsat + s.SuperHeating;
            if (s.Phase == Phase.Condensing) return s.Tsat - s.Subcooling;
            return s.Tout ?? 0;
        }

        static void EndDifferences(Duty d, bool counterCurrent, out double dt1, out double dt2)
        {
            Side hot = d.Hot, cold = d.Cold;
            double hin = Duty.InletTemperature(hot), hout = Outlet(hot), cin = Duty.InletTemperature(cold), cout = Outlet(cold);
            dt1 = counterCurrent ? hin - cout : hin - cin;
            dt2 = counterCurrent ? hout - cin : hout - cout;
        }

        public static double Lmtd(Duty d, bool counterCurrent)
        {
            double dt1, dt2;
            EndDifferences(d, counterCurrent, out dt1, out dt2);
            if (Math.Abs(dt1 - dt2) < 1e-9)
                return dt1;
            return (dt1 - dt2) / Math.Log(dt1 / dt2);
        }

        /// <summary>Channels of side 1 and side 2 in a unit of n plates (n-1 channels).</summary>
        public static void Channels(int plates, out int ch1, out int ch2)
        {
            ch1 = plates / 2;
            ch2 = plates - 1 - ch1;
        }

        /// <summary>Channel velocity, channel and port pressure drop of a side.</summary>
        public static void PressureDrop(HeatExchanger he, Side s, int channels, int parallel, int passes,
            out double velocity, out double dp, out double portDp, out double re)
        {
            // Evaporating or condensing: the vapour raises the pressure drop; homogeneous flow at
            // the mean quality with a vapour 50 times lighter than the liquid.
            double twoPhase = s.TwoPhase ? 1 + (s.Xin + s.Xout) / 2 * (VapourRatio - 1) : 1;
            dp = ChannelPressureDrop(he, s.Fluid.Fluid, s.MeanTemperature, (s.Flow ?? 0) / parallel, channels / passes, passes,
                he.PortDiameter, twoPhase, out velocity, out portDp, out re);
        }

        /// <summary>Liquid to vapour density ratio of the two-phase model.</summary>
        public const double VapourRatio = 50;

        /// <summary>
        /// Pressure drop of a flow (kg/s, one unit) through channels of one pass, passes in series:
        /// Δp = ζ·(L/Dh)·ρv²/2 per pass with ζ = 10·Re^-0.25, times the two-phase factor, plus the
        /// ports 1.5·ρv²/2.
        /// </summary>
        public static double ChannelPressureDrop(HeatExchanger he, Fluid fluid, double t, double flow, int channels, int passes,
            double portDiameter, double twoPhase, out double velocity, out double portDp, out double re)
        {
            double rho = fluid.Density(t), mu = fluid.Viscosity(t);
            velocity = flow / Math.Max(1, channels) / (rho * he.ChannelCrossSection);
            re = Math.Max(1, rho * velocity * he.HydraulicDiameter / mu);
            double zeta = 10 * Math.Pow(re, -0.25);
            double dp = zeta * (he.PlateLength * passes / he.HydraulicDiameter) * rho * velocity * velocity / 2 * twoPhase;
            double portVelocity = flow / (rho * Math.PI / 4 * portDiameter * portDiameter);
            portDp = 1.5 * rho * portVelocity * portVelocity / 2;
            return dp + portDp;
        }

        /// <summary>
        /// Sizes one model for the duty. Design: the fewest plates (and parallel units) that give the
        /// area with the required overdesign and keep the allowed pressure drops; null when none does.
        /// Rating: the given plates, overdesign from the area. Performance: the given plates, Q by
        /// ε-NTU from the inlets.
        /// </summary>
        public static CalculationResult Size(CalculationMethod calc, HeatExchanger he, Duty duty, int? plates,
            bool performance, bool counterCurrent, double requiredOverdesign, int passes)
        {
            int parallel = 1, n = plates ?? 0;
            double u = he.UValue, plateArea = he.PlateArea;
            if (performance)
            {
                if (n < 3) return null;
                PerformanceDuty(duty, u * (n - 2) * plateArea, counterCurrent);
            }
            double lmtd = Lmtd(duty, counterCurrent);
            double areaRequired = duty.Q / (u * lmtd);
            int ch1 = 0, ch2 = 0;
            double v1 = 0, v2 = 0, dp1 = 0, dp2 = 0, pdp1 = 0, pdp2 = 0, re1 = 0, re2 = 0;
            if (plates == null)
            {
                bool found = false;
                for (parallel = 1; parallel <= MaxParallelUnits && !found; parallel++)
                {
                    int nMin = Math.Max(Math.Max(3, he.MinPlates), (int)Math.Ceiling(areaRequired * (1 + requiredOverdesign / 100) / (parallel * plateArea)) + 2);
                    for (n = nMin; n <= he.MaxPlates && !found; n++)
                    {
                        calc.ChannelsOf(n, out ch1, out ch2);
                        PressureDrop(he, duty.S1, ch1, parallel, passes, out v1, out dp1, out pdp1, out re1);
                        PressureDrop(he, duty.S2, ch2, parallel, passes, out v2, out dp2, out pdp2, out re2);
                        found = (duty.S1.MaxDP == null || dp1 <= duty.S1.MaxDP) && (duty.S2.MaxDP == null || dp2 <= duty.S2.MaxDP);
                    }
                }
                if (!found)
                    return null;
                parallel--;
                n--;
            }
            else
            {
                calc.ChannelsOf(n, out ch1, out ch2);
                PressureDrop(he, duty.S1, ch1, parallel, passes, out v1, out dp1, out pdp1, out re1);
                PressureDrop(he, duty.S2, ch2, parallel, passes, out v2, out dp2, out pdp2, out re2);
            }

            double area = parallel * (n - 2) * plateArea;
            double ohtcRequired = duty.Q / (area * lmtd);
            double overdesign = (u / ohtcRequired - 1) * 100;
            double dt1, dt2;
            EndDifferences(duty, counterCurrent, out dt1, out dt2);

            CalculationResult r = new CalculationResult();
            r.HeatExchanger = he;
            r.CalculationMethod = calc.MethodName;
            r.CalculationType = calc.CalculationType;
            r.Description = calc.ResultDescription;
            r.CounterCurrent = counterCurrent;
            foreach (FluidInput fi in calc.FluidInputs)
                r.Fluids.Add(fi);
            r.OutputValues = calc.EmptyResult.Copy();
            Set(r, "HeatLoad", duty.Q);
            Set(r, "InTemp1", Duty.InletTemperature(duty.S1));
            Set(r, "OutTemp1", Outlet(duty.S1));
            Set(r, "Flow1", duty.S1.Flow);
            Set(r, "DP1", dp1);
            Set(r, "InTemp2", Duty.InletTemperature(duty.S2));
            Set(r, "OutTemp2", Outlet(duty.S2));
            Set(r, "Flow2", duty.S2.Flow);
            Set(r, "DP2", dp2);
            Set(r, "LMTD", lmtd);
            Set(r, "TemperatureApproach", Math.Min(dt1, dt2));
            Set(r, "HeatTransferArea", area);
            Set(r, "OHTC_required", ohtcRequired);
            Set(r, "OHTC_clean", u);
            Set(r, "OS", overdesign);
            Set(r, "Plates", n);
            Set(r, "Passes", passes);
            Set(r, "ParallelUnits", parallel);
            Set(r, "Channels1", ch1);
            Set(r, "Channels2", ch2);
            calc.SetStacks(r, ch1, ch2);
            Set(r, "PortPressureDrop1", pdp1);
            Set(r, "PortPressureDrop2", pdp2);
            Set(r, "Velocity1", v1);
            Set(r, "Velocity2", v2);
            Set(r, "Re1", re1);
            Set(r, "Re2", re2);
            Set(r, "MDP1", duty.S1.MaxDP);
            Set(r, "MDP2", duty.S2.MaxDP);
            Set(r, "RefTemp1", duty.S1.MeanTemperature);
            Set(r, "RefTemp2", duty.S2.MeanTemperature);
            Set(r, "Density1", duty.S1.Fluid.Fluid.Density(duty.S1.MeanTemperature));
            Set(r, "Density2", duty.S2.Fluid.Fluid.Density(duty.S2.MeanTemperature));
            Set(r, "PF", Math.Round(parallel * n * plateArea * 100));
            calc.SetExtraOutputs(r, duty);

            CoreWarningType warning = calc.WarningType;
            if (overdesign < 0 && !performance)
                r.Warnings.Add(new Warning(warning, "UNDERSIZED", "Undersized",
                    string.Format("The heat transfer area is {0:0.#} % too small for the duty", -overdesign)));
            if (duty.S1.MaxDP != null && dp1 > duty.S1.MaxDP)
                r.Warnings.Add(new Warning(warning, "DP1", "Pressure drop", "The pressure drop on side 1 is above the allowed pressure drop"));
            if (duty.S2.MaxDP != null && dp2 > duty.S2.MaxDP)
                r.Warnings.Add(new Warning(warning, "DP2", "Pressure drop", "The pressure drop on side 2 is above the allowed pressure drop"));
            if (!duty.S1.TwoPhase && v1 < 0.1 || !duty.S2.TwoPhase && v2 < 0.1)
                r.Warnings.Add(new Warning(CoreWarningType.Information, "LOWVELOCITY", "Low velocity",
                    "The channel velocity is below 0.1 m/s, which favours fouling"));
            if (n > he.MaxPlates)
                r.Warnings.Add(new Warning(warning, "MAXPLATES", "Plates", string.Format("{0} has at most {1} plates", he.Alias, he.MaxPlates)));
            return r;
        }

        /// <summary>Q and the outlets (two-phase side: its flow) of a given area from the inlets, by ε-NTU.</summary>
        internal static void PerformanceDuty(Duty d, double ua, bool counterCurrent)
        {
            Side hot = d.Hot, cold = d.Cold;
            double th = Duty.InletTemperature(hot), tc = Duty.InletTemperature(cold);
            if (hot.TwoPhase && cold.TwoPhase)
                d.Q = ua * (hot.Tsat - cold.Tsat);
            else
            {
                // Heat capacity rates at the inlet temperatures; a two-phase side has an infinite one.
                double ch = hot.TwoPhase ? double.PositiveInfinity : hot.Flow.Value * hot.Fluid.Fluid.SpecificHeat(th);
                double cc = cold.TwoPhase ? double.PositiveInfinity : cold.Flow.Value * cold.Fluid.Fluid.SpecificHeat(tc);
                double cmin = Math.Min(ch, cc), cr = cmin / Math.Max(ch, cc), ntu = ua / cmin, e;
                if (counterCurrent)
                    e = Math.Abs(cr - 1) < 1e-9 ? ntu / (1 + ntu)
                        : (1 - Math.Exp(-ntu * (1 - cr))) / (1 - cr * Math.Exp(-ntu * (1 - cr)));
                else
                    e = (1 - Math.Exp(-ntu * (1 + cr))) / (1 + cr);
                d.Q = e * cmin * (th - tc);
            }
            // Outlets with the same heat capacity rates, so they stay between the inlets.
            foreach (Side s in new[] { hot, cold })
            {
                if (s.TwoPhase)
                    s.Flow = d.Q / s.DeltaH;
                else
                    s.Tout = s.Tin + (s == hot ? -1 : 1) * d.Q / (s.Flow.Value * s.Fluid.Fluid.SpecificHeat(s.Tin.Value));
            }
        }

        /// <summary>A dual's outputs: its third port pair carries side 2, whose pressure drop is DP3.</summary>
        public static string[] DualOutputs(string[] extra)
        {
            List<string> outputs = new List<string>(extra);
            outputs.AddRange(new[] { "DP3", "Pressure drop side 3", "Pressure" });
            return outputs.ToArray();
        }

        /// <summary>Dual: side 1 in two circuits of half its channels.</summary>
        public static void SetDualStacks(CalculationResult r, int ch1, int ch2)
        {
            Set(r, "DP3", r.OutputValues["DP2"].SIValue);
            Set(r, "Channels11", ch1 - ch1 / 2);
            Set(r, "Channels12", ch1 / 2);
            Set(r, "Channels21", ch2);
        }

        /// <summary>Two stacks: each side's channels split over both stacks.</summary>
        public static void SetMixStacks(CalculationResult r, int ch1, int ch2)
        {
            Set(r, "Channels11", ch1 - ch1 / 2);
            Set(r, "Channels12", ch1 / 2);
            Set(r, "Channels21", ch2 - ch2 / 2);
            Set(r, "Channels22", ch2 / 2);
        }

        public static void Set(CalculationResult r, string name, double? siValue)
        {
            if (r.OutputValues[name] != null)
                r.OutputValues[name].SIValue = siValue;
        }
    }
}
