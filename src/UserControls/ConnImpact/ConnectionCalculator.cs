/*
 * Computes the pressure drop across one connection of a heat exchanger from a stored calculation
 * result, for the port a caller has picked. GetInstance hands out one shared ConnectionCalculator,
 * Initialize stores a CalculationResult in it, and Calculate reads that result, so Initialize must
 * run before any Calculate call. Calculate chooses a ConnectionCalculations routine from the
 * result's CalculationMethod string, the port's side and whether it is an inlet or outlet. The
 * private helpers pull the arguments that routine needs from the result's OutputValues and
 * HeatExchanger channels. Fluid, port diameter, temperature, flow, channel pressure drop and
 * maximum pressure drop all follow the same side mapping: SIDE1, or SIDE2 on a dual unit, reads
 * the first fluid, channel and "1" keys, and any other side reads the second fluid, Channels[2]
 * and the "2" keys.
 */
using System;
using System.Windows;
using SSP.Engine;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Connection Calculator 
    /// </summary>
    public class ConnectionCalculator
    {
        /// <summary>
        /// The result every helper reads, set by Initialize; it stays null until then, and any
        /// Calculate call before Initialize fails on the first member access.
        /// </summary>
        private CalculationResult m_CalculationResult;
        /// <summary>
        /// The one shared instance; because it is static, a later Initialize replaces the result
        /// seen by every caller holding the instance.
        /// </summary>
        private static ConnectionCalculator m_calculatorInstance;

        /// <summary>
        /// Kept private so that instances come only from GetInstance.
        /// </summary>
        private ConnectionCalculator()
        { }

        /// <summary>
        /// Gets ConnectionCalculater instance.
        /// </summary>
        public static ConnectionCalculator GetInstance()
        {
            // Created lazily on the first call; later calls return the same object and keep
            // whatever result was last set through Initialize.
            if (m_calculatorInstance == null)
            {
                m_calculatorInstance = new ConnectionCalculator();
            }
            return m_calculatorInstance;
        }
        
        /// <summary>
        /// Initializes the ConnectionCalculator with Calculationresult 
        /// </summary>
        public void Initialize(CalculationResult cresult)
        {
            // Stores the reference as given; later changes to that CalculationResult object are
            // seen by the next Calculate call.
            m_CalculationResult = cresult;
        }

        /// <summary>
        /// Calculates the Pressure drop for a connection 
        /// </summary>
        /// <param name="data">Selected port value</param>
        /// <returns>Calculated Pressure drop</returns>
        public OutputConnectionType Calculate(SelectorData data)
        {
            // Stays null when no branch matches: an unknown CalculationMethod, or a side value
            // that a mode does not handle, such as any side other than SIDE1 or SIDE2 in
            // Evaporator, Condenser or Cascade.
            OutputConnectionType outputData = null;
            // The case labels are compared as exact, case-sensitive strings, so a method name with
            // different casing or spelling falls through to the default case and yields null.
            switch (m_CalculationResult.CalculationMethod)
            {
                // In SinglePhase the side does not pick the routine: every inlet uses the
                // single-phase inlet routine and every outlet the single-phase outlet routine. The
                // helpers still use the side to choose the fluid, diameter, temperature, flow and
                // limit.
                case "SinglePhase":
                    // Anything that is not INLET is treated as an outlet, here and in every other
                    // mode.
                    if (data.Portlet == PORTLET.INLET)
                    {
                        // Each call passes the fluid, the scaled port diameter, the port's own
                        // minimum connection dimension, the side temperature, the per-unit flow
                        // rate and the allowed pressure drop. The helpers run left to right as the
                        // arguments are evaluated.
                        outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                            m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                            GetPortDiameter(data),
                            data.GetMinConnectionDim(),
                            GetTemperature(data),
                            GetFlowRate(data),
                            GetMaxPressureDrop(data));
                    }
                    else
                    {
                        outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                            m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                            GetPortDiameter(data),
                            data.GetMinConnectionDim(),
                            GetTemperature(data),
                            GetFlowRate(data),
                            GetMaxPressureDrop(data));
                    }
                    break;

                // TwoStacks takes exactly the same path as SinglePhase.
                case "TwoStacks":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                            m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                            GetPortDiameter(data),
                            data.GetMinConnectionDim(),
                            GetTemperature(data),
                            GetFlowRate(data),
                            GetMaxPressureDrop(data));
                    }
                    else
                    {
                        outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                            m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                            GetPortDiameter(data),
                            data.GetMinConnectionDim(),
                            GetTemperature(data),
                            GetFlowRate(data),
                            GetMaxPressureDrop(data));
                    }
                    break;

                // In Evaporator only SIDE1 gets the two-phase evaporator routines; SIDE2 is
                // handled as single phase, and any other side returns null.
                case "Evaporator":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // The evaporator inlet routine takes the evaporating temperature
                            // instead of a side temperature. It also takes the minimum and maximum
                            // orifice pressure drops, the channel pressure drop and the inlet
                            // vapour quality Xin; the flow rate and the limit are passed in a
                            // different order from the single-phase calls.
                            outputData = ConnectionCalculations.EvaporatorInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetMinOrificePD(),
                                GetMaxOrificePD(),
                                GetChannelPressureDrop(data),
                                GetFlowRate(data),
                                GetVaporQuality(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            // The non-evaporating side of an evaporator uses the ordinary
                            // single-phase inlet calculation with that side's own temperature.
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetTemperature(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // At the outlet the orifice and channel pressure drops are not used;
                            // superheating and the outlet vapour quality Xout go in their place.
                            outputData = ConnectionCalculations.EvaporatorOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetSuperHeating(),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    break;

                // Condenser mirrors Evaporator: SIDE1 is two-phase, SIDE2 is single phase, and any
                // other side returns null.
                case "Condenser":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // Besides the condensing temperature, the condenser inlet routine
                            // takes the side-1 inlet temperature, which is read through
                            // GetTemperatureSide1 whatever the dual setting.
                            outputData = ConnectionCalculations.CondenserInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetCondTemp(),
                                GetTemperatureSide1(data.Portlet),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // At the condenser outlet, subcooling replaces the inlet temperature
                            // that the inlet call receives.
                            outputData = ConnectionCalculations.CondenserOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetCondTemp(),
                                GetSubCooling(),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    break;

                // Every side, including values other than SIDE1 and SIDE2, runs the same
                // single-phase routine in the dual single-phase mode, so this mode never returns
                // null for a matching method.
                case "SinglePhaseDual":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetTemperature(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                        else
                        {
                            // Other side values still get a result here; through the helpers they
                            // read the second fluid, Channels[2] and the "2" output keys.
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                        else
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    break;

                // In the dual evaporator mode both SIDE1 and SIDE2 are evaporating. Any other side
                // value falls back to single phase rather than returning null.
                case "EvaporatorDual":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.EvaporatorInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetMinOrificePD(),
                                GetMaxOrificePD(),
                                GetChannelPressureDrop(data),
                                GetFlowRate(data),
                                GetVaporQuality(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            // SIDE2 gets the same arguments as SIDE1. On a dual result the helpers
                            // map SIDE2 to the first fluid, channel and "1" keys as well, so the
                            // two calls differ only in the port that was picked.
                            outputData = ConnectionCalculations.EvaporatorInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetMinOrificePD(),
                                GetMaxOrificePD(),
                                GetChannelPressureDrop(data),
                                GetFlowRate(data),
                                GetVaporQuality(data),
                                GetMaxPressureDrop(data));
                        }
                        else
                        {
                            // Side values other than SIDE1 and SIDE2 are handled as a single-phase
                            // connection.
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetTemperature(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.EvaporatorOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetSuperHeating(),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.EvaporatorOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetSuperHeating(),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetTemperature(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                    }
                    break;

                // The dual condenser mode follows the same pattern: SIDE1 and SIDE2 are
                // condensing, and any other side is single phase.
                case "CondenserDual":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.CondenserInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetCondTemp(),
                                GetTemperatureSide1(data.Portlet),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            // Like SIDE1, SIDE2 reads the side-1 inlet temperature through
                            // GetTemperatureSide1.
                            outputData = ConnectionCalculations.CondenserInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetCondTemp(),
                                        GetTemperatureSide1(data.Portlet),
                                        GetVaporQuality(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                        else
                        {
                            outputData = ConnectionCalculations.SinglePhaseInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            outputData = ConnectionCalculations.CondenserOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetCondTemp(),
                                GetSubCooling(),
                                GetVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            outputData = ConnectionCalculations.CondenserOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetCondTemp(),
                                        GetSubCooling(),
                                        GetVaporQuality(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                        else
                        {
                            outputData = ConnectionCalculations.SinglePhaseOutletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetTemperature(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    break;
                
                // In Cascade, SIDE1 is the evaporating side and SIDE2 the condensing side; any
                // other side returns null. Both sides read per-side vapour qualities through
                // GetCascadeVaporQuality rather than the shared Xin and Xout.
                case "Cascade":
                    if (data.Portlet == PORTLET.INLET)
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // The same as the evaporator inlet call, except that the vapour
                            // quality comes from Xin1.
                            outputData = ConnectionCalculations.EvaporatorInletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetMinOrificePD(),
                                GetMaxOrificePD(),
                                GetChannelPressureDrop(data),
                                GetFlowRate(data),
                                GetCascadeVaporQuality(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            // Unlike the Condenser modes, the cascade condensing inlet takes the
                            // side-2 inlet temperature and the Xin2 quality.
                            outputData = ConnectionCalculations.CondenserInletConnectiondP(
                                        m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                        GetPortDiameter(data),
                                        data.GetMinConnectionDim(),
                                        GetCondTemp(),
                                        GetTemperatureSide2(data.Portlet),
                                        GetCascadeVaporQuality(data),
                                        GetFlowRate(data),
                                        GetMaxPressureDrop(data));
                        }
                    }
                    else
                    {
                        if (data.Side == SIDE.SIDE1)
                        {
                            // The cascade evaporating outlet uses superheating and the Xout1
                            // quality.
                            outputData = ConnectionCalculations.EvaporatorOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetEvapTemp(),
                                GetSuperHeating(),
                                GetCascadeVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                        else if (data.Side == SIDE.SIDE2)
                        {
                            // The cascade condensing outlet uses subcooling and the Xout2 quality.
                            outputData = ConnectionCalculations.CondenserOutletConnectiondP(
                                m_CalculationResult.Fluids[GetFluidIndex(data)].Fluid,
                                GetPortDiameter(data),
                                data.GetMinConnectionDim(),
                                GetCondTemp(),
                                GetSubCooling(),
                                GetCascadeVaporQuality(data),
                                GetFlowRate(data),
                                GetMaxPressureDrop(data));
                        }
                    }
                    break;

                // Unrecognised methods produce no result instead of an exception; callers have to
                // handle a null return.
                default:
                    break;
            }
            // The returned object comes straight from the chosen ConnectionCalculations routine.
            return outputData;
        }

        #region Private Methods
        /// <summary>
        /// Gets the fluid index based on selected port
        /// </summary>
        /// <param name="data">Selected port</param>
        /// <returns>fluid index</returns>
        private int GetFluidIndex(SelectorData data)
        {
            // Picks which entry of m_CalculationResult.Fluids to use: 0 for SIDE1 and for SIDE2 on
            // a dual unit, and 1 for SIDE2 on other units and for any other side value.
            int fluidIndex = 0;
            if (data.Side == SIDE.SIDE1)
            {
                fluidIndex = 0;
            }
            else if (data.Side == SIDE.SIDE2)
            {
                // On a dual result the first two sides share one fluid, so SIDE2 points back to
                // index 0 instead of 1.
                if (Utils.IsDual(m_CalculationResult))
                {
                    fluidIndex = 0;
                }
                else
                {
                    fluidIndex = 1;
                }
            }
            else
            {
                // Any side value other than SIDE1 and SIDE2 reads the second fluid, which requires
                // Fluids to hold at least two entries.
                fluidIndex = 1;
            }
            return fluidIndex;
        }

        /// <summary>
        /// Gets the product port diameter based on selected port
        /// </summary>
        /// <param name="data">Selected port</param>
        /// <returns>Product port Diameter</returns>
        private double GetPortDiameter(SelectorData data)
        {
            // Chooses a channel by the same side rules as GetFluidIndex, using Channels[0] for the
            // first fluid and Channels[2] for the second. It takes the up or down port diameter of
            // that channel, may override it with the V-ring inner diameter, and finally multiplies
            // by 1000.
            double portDiameter = 0;
            // Whether the picked port counts as up decides between PortDiameterUp and
            // PortDiameterDown. It also gates the V-ring override, which applies only to down
            // ports.
            bool isUp = UpOrDown(data.Port);
            if (data.Side == SIDE.SIDE1)
            {
                // SIDE1 always reads Channels[0], whatever the dual setting.
                portDiameter = isUp == true ? m_CalculationResult.HeatExchanger.Channels[0].PortDiameterUp :
                                              m_CalculationResult.HeatExchanger.Channels[0].PortDiameterDown;
            }
            else if (data.Side == SIDE.SIDE2)
            {
                if (Utils.IsDual(m_CalculationResult))
                {
                    portDiameter = isUp == true ? m_CalculationResult.HeatExchanger.Channels[0].PortDiameterUp :
                                                  m_CalculationResult.HeatExchanger.Channels[0].PortDiameterDown;
                }
                else
                {
                    // A non-dual SIDE2, like any other side below, reads Channels[2], so the heat
                    // exchanger needs at least three channels.
                    portDiameter = isUp == true ? m_CalculationResult.HeatExchanger.Channels[2].PortDiameterUp :
                                                  m_CalculationResult.HeatExchanger.Channels[2].PortDiameterDown;
                }
            }
            else
            {
                portDiameter = isUp == true ? m_CalculationResult.HeatExchanger.Channels[2].PortDiameterUp :
                                              m_CalculationResult.HeatExchanger.Channels[2].PortDiameterDown;
            }

            // This check runs first, so on a dual unit a SIDE2 down port gets the V-ring diameter
            // whenever a V-ring with a non-zero VRingID exists, no matter how PortSwitched is set.
            if (data.Side == SIDE.SIDE2 && Utils.IsDual(m_CalculationResult) && isUp == false)
            {
                 if (m_CalculationResult.HeatExchanger.CBE.VRing != null && 
                            m_CalculationResult.HeatExchanger.CBE.VRing.VRingID != 0)
                 {
                     portDiameter = m_CalculationResult.HeatExchanger.CBE.VRing.DiameterIN;
                 }
            }
            else if (data.Side == SIDE.SIDE1 && m_CalculationResult.PortSwitched == false || data.Side == SIDE.SIDE2 && m_CalculationResult.PortSwitched == true)
            {
                // Because && binds tighter than ||, the condition above reads (SIDE1 and not
                // switched) or (SIDE2 and switched). So the V-ring diameter replaces a down port's
                // diameter only on the side that PortSwitched marks as carrying the V-ring; up
                // ports keep the channel diameter.
                if (isUp == false && m_CalculationResult.HeatExchanger.CBE.VRing != null && m_CalculationResult.HeatExchanger.CBE.VRing.VRingID != 0)
                {
                    portDiameter = m_CalculationResult.HeatExchanger.CBE.VRing.DiameterIN;
                }
            }
            
            // The scaling applies to the channel diameter and to the V-ring override alike: a
            // stored 0.025 is passed on as 25. If no channel value was assigned, the result stays
            // 0.
            portDiameter = portDiameter * 1000;
            return portDiameter;
        }

        /// <summary>
        /// Checks the Product port is Up or Down
        /// </summary>
        /// <param name="port">Product Port</param>
        /// <returns>True or False</returns>
        private bool UpOrDown(PORT port) 
        {
            // Ports F1, F2, F5, P1, P2 and P5 are up, and F3, F4, F6, P3, P4 and P6 are down.
            bool isUp = false;
            switch (port)
            {
                case PORT.F1:
                case PORT.F2:
                case PORT.F5:
                case PORT.P1:
                case PORT.P2:
                case PORT.P5:
                    isUp = true;
                    break;
                case PORT.F3:
                case PORT.F4:
                case PORT.F6:
                case PORT.P3:
                case PORT.P4:
                case PORT.P6:
                    isUp = false;
                    break;
                // Any other port value keeps the initial false, so it is treated as a down port.
                // That also makes it eligible for the V-ring override in GetPortDiameter.
                default:
                    break;
            }
            return isUp; 
        }

        /// <summary>
        /// Gets the Temperature Based on Selected port .
        /// </summary>
        /// <param name="data">Selected Port</param>
        /// <returns>Temperature</returns>
        private double GetTemperature(SelectorData data)
        {
            // Applies the same side mapping as GetFluidIndex, so the temperature always matches
            // the fluid passed alongside it: the side-1 temperatures for SIDE1 and dual SIDE2, and
            // the side-2 temperatures otherwise.
            double gTemp = 0;
            if (data.Side == SIDE.SIDE1)
            {
                gTemp = GetTemperatureSide1(data.Portlet);
            }
            else if (data.Side == SIDE.SIDE2)
            {
                if (Utils.IsDual(m_CalculationResult))
                {
                    gTemp = GetTemperatureSide1(data.Portlet);
                }
                else
                {
                    gTemp = GetTemperatureSide2(data.Portlet);
                }
            }
            else
            {
                // Any side value other than SIDE1 and SIDE2 reads the side-2 temperatures.
                gTemp = GetTemperatureSide2(data.Portlet);
            }
            return gTemp;
        }
        
        /// <summary>
        /// Gets the Temperature for side1 Based on Booster Type and Port Let.
        /// </summary>
        /// <param name="portlet">Inlet or Outlet</param>
        /// <returns>Temperature</returns>
        private double GetTemperatureSide1(PORTLET portlet)
        {
            double temp = 0;
            if (portlet == PORTLET.INLET)
            {
                // A null SIValue becomes 0 instead of failing the cast. The inlet reads InTemp1,
                // and any other portlet reads OutTemp1.
                temp = m_CalculationResult.OutputValues["InTemp1"].SIValue != null ? (double)m_CalculationResult.OutputValues["InTemp1"].SIValue : 0;
            }
            else
            {
                temp = m_CalculationResult.OutputValues["OutTemp1"].SIValue != null ? (double)m_CalculationResult.OutputValues["OutTemp1"].SIValue : 0;
            }
            return temp;
        }

        /// <summary>
        /// Gets the Temperature for side2 Based on Booster Type and Port Let.
        /// </summary>
        /// <param name="portlet">Inlet or Outlet</param>
        /// <returns>Temperature</returns>
        private double GetTemperatureSide2(PORTLET portlet)
        {
            double temp = 0;
            if (portlet == PORTLET.INLET)
            {
                // The side-2 counterpart reads InTemp2 for the inlet and OutTemp2 for anything
                // else, again turning a null SIValue into 0.
                temp = m_CalculationResult.OutputValues["InTemp2"].SIValue != null ? (double)m_CalculationResult.OutputValues["InTemp2"].SIValue : 0;
            }
            else
            {
                temp = m_CalculationResult.OutputValues["OutTemp2"].SIValue != null ? (double)m_CalculationResult.OutputValues["OutTemp2"].SIValue : 0;
            }
            return temp;
        }

        /// <summary>
        /// Gets the Flowrate based on selected port
        /// </summary>
        /// <param name="data">Selected port</param>
        /// <returns>FlowRate</returns>
        private double GetFlowRate(SelectorData data)
        {
            // Reads Flow1 or Flow2 by the same side mapping as the fluid, with a null value read
            // as 0, and then spreads the flow over the parallel units.
            double flow = 0;
            if (data.Side == SIDE.SIDE1)
            {
                flow = m_CalculationResult.OutputValues["Flow1"].SIValue != null ? (double)m_CalculationResult.OutputValues["Flow1"].SIValue : 0;
            }
            else if (data.Side == SIDE.SIDE2)
            {
                if (Utils.IsDual(m_CalculationResult))
                {
                    flow = m_CalculationResult.OutputValues["Flow1"].SIValue != null ? (double)m_CalculationResult.OutputValues["Flow1"].SIValue : 0;
                }
                else
                {
                    flow = m_CalculationResult.OutputValues["Flow2"].SIValue != null ? (double)m_CalculationResult.OutputValues["Flow2"].SIValue : 0;
                }
            }
            else
            {
                flow = m_CalculationResult.OutputValues["Flow2"].SIValue != null ? (double)m_CalculationResult.OutputValues["Flow2"].SIValue : 0;
            }

            // When ParallelUnits has no value, the total flow is passed on as it is.
            if (m_CalculationResult.OutputValues["ParallelUnits"].SIValue != null)
            {
                // The flow is split evenly per unit: a Flow2 of 6.0 with ParallelUnits at 3 gives
                // 2.0. This is double division, so a ParallelUnits of 0 gives infinity, or NaN for
                // zero flow, instead of throwing.
                flow = flow / (double)m_CalculationResult.OutputValues["ParallelUnits"].SIValue;
            }
            return flow;
        }

        /// <summary>
        /// Minimum orifice pressure drop
        /// </summary>
        /// <returns>Orifice rpessure drop.</returns>
        private double GetMinOrificePD()
        {
            // The lower bound of the orifice pressure drop, used only by the evaporator inlet
            // calls; a null value gives 0.
            return m_CalculationResult.OutputValues["VRingPressureDropMin"].SIValue != null ? (double)m_CalculationResult.OutputValues["VRingPressureDropMin"].SIValue : 0;
        }

        /// <summary>
        /// Maximum orifice pressure drop
        /// </summary>
        /// <returns>Orifice rpessure drop.</returns>
        private double GetMaxOrificePD()
        {
            // The upper bound, paired with the one above in the evaporator inlet calls; a null
            // value gives 0.
            return m_CalculationResult.OutputValues["VRingPressureDropMax"].SIValue != null ? (double)m_CalculationResult.OutputValues["VRingPressureDropMax"].SIValue : 0;
        }

        /// <summary>
        /// Gets the pressure drop based on selected port
        /// </summary>
        /// <param name="data">Selected port</param>
        /// <returns>Pressure drop.</returns>
        private double GetChannelPressureDrop(SelectorData data)
        {
            // Reads DP1 or DP2 by the same side mapping as the fluid. It is used only by the
            // evaporator inlet calls, and a null value gives 0.
            double pressureDrop = 0;
            if (data.Side == SIDE.SIDE1)
            {
                pressureDrop = m_CalculationResult.OutputValues["DP1"].SIValue != null ? (double)m_CalculationResult.OutputValues["DP1"].SIValue : 0;
            }
            else if (data.Side == SIDE.SIDE2)
            {
                if (Utils.IsDual(m_CalculationResult))
                {
                    pressureDrop = m_CalculationResult.OutputValues["DP1"].SIValue != null ? (double)m_CalculationResult.OutputValues["DP1"].SIValue : 0;
                }
                else
                {
                    pressureDrop = m_CalculationResult.OutputValues["DP2"].SIValue != null ? (double)m_CalculationResult.OutputValues["DP2"].SIValue : 0;
                }
            }
            else
            {
                pressureDrop = m_CalculationResult.OutputValues["DP2"].SIValue != null ? (double)m_CalculationResult.OutputValues["DP2"].SIValue : 0;
            }
            return pressureDrop;
        }

        /// <summary>
        /// Gets the Vapour quality based on Port.
        /// </summary>
        /// <param name="data">Slelected port</param>
        /// <returns>Vapour quality</returns>
        private double GetVaporQuality(SelectorData data)
        {
            double vaporQuality = 0;
            if (data.Portlet == PORTLET.INLET)
            {
                // The side is ignored here: every mode except Cascade reads the single Xin for
                // inlets and Xout for outlets, and a null value gives 0.
                vaporQuality = m_CalculationResult.OutputValues["Xin"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xin"].SIValue : 0;
            }
            else
            {
                vaporQuality = m_CalculationResult.OutputValues["Xout"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xout"].SIValue : 0;
            }

            return vaporQuality;
        }

        /// <summary>
        /// Gets the Vapour quality based on Port.
        /// </summary>
        /// <param name="data">Slelected port</param>
        /// <returns>Vapour quality</returns>
        private double GetCascadeVaporQuality(SelectorData data)
        {
            // Used only by Cascade, where each side has its own vapour qualities. SIDE1 reads the
            // "1" keys and every other side reads the "2" keys, with no dual remapping.
            double vaporQuality = 0;
            if (data.Portlet == PORTLET.INLET)
            {
                if (data.Side == SIDE.SIDE1)
                {
                    // As in the other readers, a null SIValue becomes 0.
                    vaporQuality = m_CalculationResult.OutputValues["Xin1"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xin1"].SIValue : 0;
                }
                else
                {
                    vaporQuality = m_CalculationResult.OutputValues["Xin2"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xin2"].SIValue : 0;
                }
            }
            else
            {
                if (data.Side == SIDE.SIDE1)
                {
                    vaporQuality = m_CalculationResult.OutputValues["Xout1"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xout1"].SIValue : 0;
                }
                else
                {
                    vaporQuality = m_CalculationResult.OutputValues["Xout2"].SIValue != null ? (double)m_CalculationResult.OutputValues["Xout2"].SIValue : 0;
                }
            }

            return vaporQuality;
        }

        /// <summary>
        /// Gets the Super heating value
        /// </summary>
        /// <returns>Super heating value</returns>
        private double GetSuperHeating()
        {
            // Used only by the evaporator outlet calls; a null value gives 0.
            return m_CalculationResult.OutputValues["SuperHeating"].SIValue != null ? (double)m_CalculationResult.OutputValues["SuperHeating"].SIValue : 0;
        }

        /// <summary>
        /// Gets the evaporator temperatur value
        /// </summary>
        /// <returns>evaporator temperatur value</returns>
        private double GetEvapTemp()
        {
            // Shared by every evaporator call, on both sides in the dual and cascade modes; a null
            // value gives 0.
            return m_CalculationResult.OutputValues["EvapTemp"].SIValue != null ? (double)m_CalculationResult.OutputValues["EvapTemp"].SIValue : 0;
        }

        /// <summary>
        /// Gets the Condenser temperatur value
        /// </summary>
        /// <returns>Condenser temperatur value</returns>
        private double GetCondTemp()
        {
            // Shared by every condenser call; a null value gives 0.
            return m_CalculationResult.OutputValues["CondTemp"].SIValue != null ? (double)m_CalculationResult.OutputValues["CondTemp"].SIValue : 0;
        }

        /// <summary>
        /// Gets the Sub cooling value
        /// </summary>
        /// <returns>Sub cooling value</returns>
        private double GetSubCooling()
        {
            // Used only by the condenser outlet calls; a null value gives 0.
            return m_CalculationResult.OutputValues["Subcooling"].SIValue != null ? (double)m_CalculationResult.OutputValues["Subcooling"].SIValue : 0;
        }

        /// <summary>
        /// Gets the Maximum Pressure drop based on calculation Type
        /// </summary>
        /// <param name="data">Selected port</param>
        /// <returns>Pressure drop</returns>
        private double GetMaxPressureDrop(SelectorData data)
        {
            double maxPD = 0;
            // The key is chosen only when the calculation type's text is exactly "Design". In that
            // case the limit is MDP1 or MDP2 by the same side mapping as the fluid, with a null
            // value read as 0.
            if (m_CalculationResult.CalculationType.Text == "Design")
            {
                if (data.Side == SIDE.SIDE1)
                {
                    maxPD = m_CalculationResult.OutputValues["MDP1"].SIValue != null ? (double)m_CalculationResult.OutputValues["MDP1"].SIValue : 0;
                }
                else if (data.Side == SIDE.SIDE2)
                {
                    if (Utils.IsDual(m_CalculationResult))
                    {
                        maxPD = m_CalculationResult.OutputValues["MDP1"].SIValue != null ? (double)m_CalculationResult.OutputValues["MDP1"].SIValue : 0;
                    }
                    else
                    {
                        maxPD = m_CalculationResult.OutputValues["MDP2"].SIValue != null ? (double)m_CalculationResult.OutputValues["MDP2"].SIValue : 0;
                    }
                }
                else
                {
                    maxPD = m_CalculationResult.OutputValues["MDP2"].SIValue != null ? (double)m_CalculationResult.OutputValues["MDP2"].SIValue : 0;
                }
            }
            else
            {
                // For any other calculation type, no output value is read and every side gets the
                // fixed limit 1000.
                maxPD = 1000;
            }
            return maxPD;
        }
        #endregion
    }
}
