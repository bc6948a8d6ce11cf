/*
 * Holds one nozzle neck diameter for display in a list. A size of -1 marks the placeholder entry,
 * which shows a prompt in place of a millimetre value.
 */
using System;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// A nozzle neck diameter entry, shown in mm.
    /// </summary>
    internal class NND : ICloneable
    {
        private double m_size;

        public NND(double size)
        {
            m_size = size;
        }

        public double Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public override string ToString()
        {
            if (m_size == -1)
            {
                return "Select NND";
            }
            return m_size.ToString() + " mm";
        }

        public object Clone()
        {
            // The copy carries only the size.
            return new NND(m_size);
        }
    }
}
