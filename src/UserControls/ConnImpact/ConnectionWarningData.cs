/*
 * Stores a list of warnings per port and raises WarningEvent after each clear, removal or
 * addition, so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using SSP.Engine;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    public class ConnectionWarningData
    {
        public delegate void WarningHandler(object sender, EventArgs args);

        public event WarningHandler WarningEvent;
        
        private Dictionary<PORT, List<ConnectionWarning>> m_WarningDictionary = new Dictionary<PORT, List<ConnectionWarning>>();


        public ConnectionWarningData()
        {
        }

        /// <summary>
        /// Returns the live dictionary; changes made through it raise no event.
        /// </summary>
        public Dictionary<PORT, List<ConnectionWarning>> Warnings
        {
            get
            {
                return m_WarningDictionary;
            }
        }

        public void ClearWarnings()
        {
            m_WarningDictionary.Clear();
            OnWarning();
        }

        public void RemoveWarnings(PORT port)
        {
            m_WarningDictionary.Remove(port);
            OnWarning();
        }

        public void AddWarnings(PORT port, List<ConnectionWarning> warnings)
        {
            // Removing first and then assigning through the indexer means any earlier list for the
            // port is replaced, not merged.
            if (m_WarningDictionary.ContainsKey(port))
            {
                m_WarningDictionary.Remove(port);
            }

            m_WarningDictionary[port] = warnings;

            OnWarning();
        }

        public void OnWarning()
        {
            // Copying the delegate to a local means a handler that unsubscribes between the null
            // check and the call cannot leave a null to invoke.
            WarningHandler handler = WarningEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
