// Stand-in for the SSP.Engine calculation engine (connection pressure drop and port layouts, and the
// point type of the temperature plots), which the program loads with Assembly.Load("SSP.Engine")
// and which can't be had here. Only what the program calls.
// A connection of inner diameter d (mm, as the product data gives it) on a port of diameter D (m, as
// the model gives it): at an inlet the flow widens from d to D (Borda-Carnot, Δp = ρ(v_d - v_D)²/2),
// at an outlet it narrows (Δp = 0.5·(1 - (d/D)²)·ρv_d²/2). A two-phase flow is homogeneous, its
// vapour 50 times lighter than its liquid.
using System;
using System.Collections.Generic;
using SELDALIX.SSP;
using SSP.Fluids;

namespace SSP.Engine
{
    public class ConnectionWarning
    {
        public bool IsInformation;
        public bool IsCriticalError;
        public string Message;
        public string Recommendation;

        public ConnectionWarning(bool isInformation, bool isCriticalError, string message, string recommendation)
        {
            IsInformation = isInformation;
            IsCriticalError = isCriticalError;
            Message = message;
            Recommendation = recommendation;
        }
    }

    public class OutputConnectionType
    {
        public double ConnectionPressureDrop;
        public double ConnectionVelocity;
        public bool HasFlowRegimeInfo;
        public double Void_Fraction;
        /// <summary>Mass flux in the connection, kg/m²s.</summary>
        public double FlowRegimeParameter;
        public List<ConnectionWarning> ConnectionWarnings = new List<ConnectionWarning>();
    }

    public static class ConnectionCalculations
    {
        /// <summary>Liquid velocity above which a connection is warned for (m/s), and above which it is an error.</summary>
        const double WarningVelocity = 3, ErrorVelocity = 6;

        public static OutputConnectionType SinglePhaseInletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double temperature, double flow, double maxPressureDrop)
        {
            return Connection(fluid.Density(temperature), 0, portDiameter, connectionDim, flow, maxPressureDrop, true, WarningVelocity);
        }

        public static OutputConnectionType SinglePhaseOutletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double temperature, double flow, double maxPressureDrop)
        {
            return Connection(fluid.Density(temperature), 0, portDiameter, connectionDim, flow, maxPressureDrop, false, WarningVelocity);
        }

        /// <summary>The inlet of an evaporator: a connection drop near the distribution (orifice and channel) drop upsets the distribution.</summary>
        public static OutputConnectionType EvaporatorInletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double evapTemp, double minOrificePD, double maxOrificePD, double channelPD, double flow, double vaporQuality, double maxPressureDrop)
        {
            OutputConnectionType o = Connection(fluid.Density(evapTemp), vaporQuality, portDiameter, connectionDim, flow, maxPressureDrop, true, WarningVelocity * 3);
            if (o.ConnectionPressureDrop > 0.1 * (minOrificePD + channelPD))
                o.ConnectionWarnings.Add(new ConnectionWarning(false, false,
                    "The connection pressure drop is more than 10 % of the distribution pressure drop",
                    "A larger connection gives an even distribution of the refrigerant"));
            return o;
        }

        public static OutputConnectionType EvaporatorOutletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double evapTemp, double superHeating, double vaporQuality, double flow, double maxPressureDrop)
        {
            return Connection(fluid.Density(evapTemp + superHeating), vaporQuality, portDiameter, connectionDim, flow, maxPressureDrop, false, WarningVelocity * 5);
        }

        public static OutputConnectionType CondenserInletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double condTemp, double inletTemperature, double vaporQuality, double flow, double maxPressureDrop)
        {
            return Connection(fluid.Density(condTemp), vaporQuality, portDiameter, connectionDim, flow, maxPressureDrop, true, WarningVelocity * 5);
        }

        public static OutputConnectionType CondenserOutletConnectiondP(Fluid fluid, double portDiameter, double connectionDim,
            double condTemp, double subCooling, double vaporQuality, double flow, double maxPressureDrop)
        {
            return Connection(fluid.Density(condTemp - subCooling), vaporQuality, portDiameter, connectionDim, flow, maxPressureDrop, false, WarningVelocity);
        }

        static OutputConnectionType Connection(double liquidDensity, double quality, double portDiameter, double connectionDimMm,
            double flow, double maxPressureDrop, bool inlet, double warningVelocity)
        {
            OutputConnectionType o = new OutputConnectionType();
            double d = connectionDimMm / 1000;
            if (d <= 0 || portDiameter <= 0)
                return o;
            double rho = 1 / (quality * Sizing.VapourRatio / liquidDensity + (1 - quality) / liquidDensity);
            double area = Math.PI / 4 * d * d, portArea = Math.PI / 4 * portDiameter * portDiameter;
            double v = flow / (rho * area), vPort = flow / (rho * portArea);
            o.ConnectionVelocity = v;
            o.ConnectionPressureDrop = inlet
                ? rho * Math.Pow(v - vPort, 2) / 2
                : 0.5 * Math.Max(0, 1 - area / portArea) * rho * v * v / 2;
            if (quality > 0)
            {
                o.HasFlowRegimeInfo = true;
                o.Void_Fraction = 1 / (1 + (1 - quality) / quality / Sizing.VapourRatio);
                o.FlowRegimeParameter = flow / area;
            }
            if (maxPressureDrop > 0 && o.ConnectionPressureDrop > maxPressureDrop)
                o.ConnectionWarnings.Add(new ConnectionWarning(false, true,
                    "The connection pressure drop is above the allowed pressure drop", "Choose a larger connection"));
            if (v > 2 * warningVelocity)
                o.ConnectionWarnings.Add(new ConnectionWarning(false, true,
                    string.Format("The velocity in the connection, {0:0.0} m/s, is too high", v), "Choose a larger connection"));
            else if (v > warningVelocity)
                o.ConnectionWarnings.Add(new ConnectionWarning(false, false,
                    string.Format("The velocity in the connection, {0:0.0} m/s, is high", v), "A larger connection lowers noise and erosion"));
            if (d > portDiameter)
                o.ConnectionWarnings.Add(new ConnectionWarning(true, false,
                    "The connection is wider than the port", "The port limits the flow, not the connection"));
            return o;
        }

        /// <summary>
        /// The port layouts of a calculation: per side "inlet,outlet", sides joined by "/". Side 1
        /// runs F1 to F3 (P3 on the back for two passes), side 2 F4 to F2 counter-current or F2 to
        /// F4 co-current; a port switch exchanges the sides' ports; a dual model's third side runs
        /// F5 to F6. The mirrored layout is offered too, except on a cross-connected model.
        /// </summary>
        public static string[] ConnectionLayouts(string calcType, string execution, bool counterCurrent, bool crossConnected, bool portSwitch)
        {
            string outlet1 = execution == "2P" ? "P3" : "F3";
            string side1 = "F1," + outlet1;
            string side2 = counterCurrent ? "F4,F2" : "F2,F4";
            if (crossConnected)
                side2 = counterCurrent ? "F2,F4" : "F4,F2";
            if (portSwitch)
            {
                string t = side1;
                side1 = side2;
                side2 = t;
            }
            string layout = side1 + "/" + side2;
            if (calcType.Contains("Dual"))
                layout += "/F5,F6";
            List<string> layouts = new List<string> { layout };
            if (!crossConnected)
                layouts.Add(Mirror(layout));
            return layouts.ToArray();
        }

        /// <summary>The same layout turned upside down: F1↔F4, F2↔F3 (and their P ports).</summary>
        static string Mirror(string layout)
        {
            char[] c = layout.ToCharArray();
            for (int i = 1; i < c.Length; i++)
                if (c[i - 1] == 'F' || c[i - 1] == 'P')
                    c[i] = c[i] == '1' ? '4' : c[i] == '4' ? '1' : c[i] == '2' ? '3' : c[i] == '3' ? '2' : c[i];
            return new string(c);
        }
    }
}

namespace SELDALIX.SSP
{
    /// <summary>A point of a temperature plot: heat (x) and the temperatures of both sides.</summary>
    public class TPlotPoint
    {
        public double X, T1, T2;

        public TPlotPoint(double x, double t1, double t2)
        {
            X = x;
            T1 = t1;
            T2 = t2;
        }
    }
}
