// Stand-in for the SSP.Engine calculation engine (the pressure drop of one side of a model, used by
// the program's pressure-drop / CIP tool), which the program loads with Assembly.Load("SSP.Engine")
// and which can't be had here. Only what the program calls. The correlation is the one the
// calculations use (Sizing.ChannelPressureDrop).
using System;
using SSP.Fluids;

namespace SELDALIX.SSP
{
    public class SinglePhasePressureDropCalculation
    {
        public enum CalculatedChannel { Side1, Side2 }

        /// <summary>Pressure drop (Pa) of a mass flow (kg/s) on the side's channels at the reference temperature.</summary>
        public double CalculatePressureDrop(HeatExchanger he, CalculatedChannel channel, Fluid[] fluids, int passes, int channels,
            double refTemp, double flow)
        {
            double velocity, portDp, re;
            int side = channel == CalculatedChannel.Side1 ? 0 : 1;
            return Sizing.ChannelPressureDrop(he, fluids[side], refTemp, flow, channels / Math.Max(1, passes), Math.Max(1, passes),
                he.Channels[2 * side].PortDiameterUp, 1, out velocity, out portDp, out re);
        }

        /// <summary>The mass flow (kg/s) that gives the pressure drop (Pa): the pressure drop rises with the flow.</summary>
        public double CalculateMassFlowRate(HeatExchanger he, CalculatedChannel channel, Fluid[] fluids, int passes, int channels,
            double refTemp, double pressureDrop)
        {
            double lo = 0, hi = 1;
            while (CalculatePressureDrop(he, channel, fluids, passes, channels, refTemp, hi) < pressureDrop && hi < 1e6)
                hi *= 2;
            for (int i = 0; i < 60; i++)
            {
                double mid = (lo + hi) / 2;
                if (CalculatePressureDrop(he, channel, fluids, passes, channels, refTemp, mid) < pressureDrop)
                    lo = mid;
                else
                    hi = mid;
            }
            return (lo + hi) / 2;
        }

        public double[] CalculatePressureDropasRange(HeatExchanger he, CalculatedChannel channel, Fluid[] fluids, int passes, int channels,
            double refTemp, double[] flows)
        {
            double[] result = new double[flows.Length];
            for (int i = 0; i < flows.Length; i++)
                result[i] = CalculatePressureDrop(he, channel, fluids, passes, channels, refTemp, flows[i]);
            return result;
        }

        public double[] CalculateMassFlowRateasRange(HeatExchanger he, CalculatedChannel channel, Fluid[] fluids, int passes, int channels,
            double refTemp, double[] pressureDrops)
        {
            double[] result = new double[pressureDrops.Length];
            for (int i = 0; i < pressureDrops.Length; i++)
                result[i] = CalculateMassFlowRate(he, channel, fluids, passes, channels, refTemp, pressureDrops[i]);
            return result;
        }
    }
}
