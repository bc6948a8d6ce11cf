/*
 * Carries a void fraction and flow-regime reading for one PORT to event handlers, and lets a
 * handler copy the pair into a PlotData value. PlotData is a struct, so each copy is independent
 * of the event args and of other copies.
 */
using System;
using SELDALIX.SSP.UserControls.ConnImpact;

namespace SELDALIX.SSP.UserControls.TwoPhaseFlMap
{
    public struct PlotData
    {
        public double m_VoidFraction;
        public double m_FlowRegime;

        public PlotData(double voidFraction, double flowregime)
        {
            m_VoidFraction = voidFraction;
            m_FlowRegime = flowregime;
        }
    }

    public class TwoPhaseFlowMapEventArgs : EventArgs
    {
        private double m_VoidFraction;
        private double m_FlowRegime;
        private PORT m_Port;

        public TwoPhaseFlowMapEventArgs(PORT port, double voidFraction, double flowregime)
        {
            m_Port = port;
            m_VoidFraction = voidFraction;
            m_FlowRegime = flowregime;
        }

        public double VoidFraction
        {
            get { return m_VoidFraction; }
            set { m_VoidFraction = value; }
        }

        public double FlowRegime
        {
            get { return m_FlowRegime; }
            set { m_FlowRegime = value; }
        }

        /// <summary>
        /// Takes a snapshot of the current values, so setting VoidFraction or FlowRegime afterwards
        /// does not change a PlotData already returned.
        /// </summary>
        public PlotData GetAsPlotData()
        {
            return new PlotData(m_VoidFraction, m_FlowRegime);
        }

        public PORT Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }
    }
}
