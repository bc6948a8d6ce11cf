using System.Collections.Generic;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Contains all relevant information regarding connections.
    /// </summary>
    public class ConnectionInformation
    {
        /// <summary>
        /// Call out of all available connection layouts that corresponds
        /// to the currently selected calcMethod and execution.
        /// 
        /// </summary>
        /// 
        private string[] m_layouts;
        /// <summary>
        /// Call out of all possible port configurations.
        /// 
        /// </summary>
        /// 
        private List<Utils.PortConfiguration> m_PortConfiguration;
        
        public List<Utils.PortConfiguration> PortConfiguration
        {            
            get
            {
                // The list is created on first access, so this property never returns null and
                // callers add to the list it returns.
                if (m_PortConfiguration == null)
                {
                    m_PortConfiguration = new List<Utils.PortConfiguration>();
                }
                return m_PortConfiguration;
            }
        }

        public string[] Layouts
        {
            get
            {
                if (m_layouts == null)
                {
                    // The array is created on first access with ten null entries and a fixed size,
                    // so callers must skip nulls.
                    m_layouts = new string[10];
                }
                return m_layouts;
            }
        }

    } // class
} // namespace
