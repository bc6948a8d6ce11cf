/*
 * Carries a fluid selection to event handlers: a fluid ID plus either gas state with pressure or a
 * concentration, and whether the ID itself changed. Each constructor sets only its own values; the
 * rest keep their defaults (false, 0.0).
 */
using System;

namespace SELDALIX.SSP
{
    internal delegate void FluidSelectedDelegate(object sender, FluidSelectedEventArgs e);

  
    internal class FluidSelectedEventArgs : EventArgs
    {
        private int m_FluidID;
        private bool m_IsGas;
        private double m_Pressure;
        private double m_Concentration;
        /// <summary>
        /// Starts true, so constructors without a fluidIdChanged parameter report the ID as
        /// changed; only the overloads taking that flag can clear it.
        /// </summary>
        private bool m_FluidIdChanged = true;

        public FluidSelectedEventArgs(int fluidID)
        {
            m_FluidID = fluidID;
        }

        public FluidSelectedEventArgs(int fluidID, bool fluidIdChanged)
        {
            m_FluidID = fluidID;
            m_FluidIdChanged = fluidIdChanged;
        }

        /// <summary>
        /// Leaves Concentration at 0.0, so handlers cannot tell an unset concentration from a real
        /// zero.
        /// </summary>
        public FluidSelectedEventArgs(int fluidID, bool isGas, double pressure)
        {
            m_FluidID = fluidID;
            m_IsGas = isGas;
            m_Pressure = pressure;
        }

        public FluidSelectedEventArgs(int fluidID, bool isGas, double pressure, bool fluidIdChanged)
        {
            m_FluidID = fluidID;
            m_IsGas = isGas;
            m_Pressure = pressure;
            m_FluidIdChanged = fluidIdChanged;
        }

        /// <summary>
        /// Leaves IsGas false and Pressure 0.0; for example new FluidSelectedEventArgs(3, 0.5)
        /// yields IsGas false, Pressure 0.0 and FluidIdChanged true.
        /// </summary>
        public FluidSelectedEventArgs(int fluidID, double concentration)
        {
            m_FluidID = fluidID;
            m_Concentration = concentration;
        }

        public FluidSelectedEventArgs(int fluidID, double concentration, bool fluidIdChanged)
        {
            m_FluidID = fluidID;
            m_Concentration = concentration;
            m_FluidIdChanged = fluidIdChanged;
        }

        public int FluidID
        {
            get { return m_FluidID; }
        }

        public bool FluidIdChanged
        {
            get { return m_FluidIdChanged; }
        }

        public bool IsGas
        {
            get { return m_IsGas; }
        }

        public double Pressure
        {
            get { return m_Pressure; }
        }

        public double Concentration
        {
            get { return m_Concentration; }
        }
    }
}
