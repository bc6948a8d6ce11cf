/*
 * Keeps one shared, static map from each port to the selector and event that last chose a
 * connection on it, and checks those choices against the rows of a DataTable. AddConnection and
 * RemoveConnection maintain the map. ValidateConnections builds DataTable filter expressions from
 * the stored article numbers. Depending on which filter finds rows, it clears warnings on stored
 * selectors or sets a warning on the given selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    public class ConnectionValidation
    {
        /// <summary>
        /// Static, so all instances and callers share one map; each entry holds the selector data
        /// and the event args.
        /// </summary>
        private static Dictionary<PORT, ConnectionEventStruct> m_ValidationDictionary = new Dictionary<PORT, ConnectionEventStruct>();

        public ConnectionValidation()
        {
        }

        /// <summary>
        /// Although it is an instance method, it empties the shared static map.
        /// </summary>
        private void ClearValidationDictionary()
        {
            m_ValidationDictionary.Clear();
        }

        public static void AddConnection(ConnectionSelectedEventArgs e, SelectorData selectorData)
        {
            // Drops any earlier entry for the port, so a new selection replaces it instead of
            // making Add throw on a duplicate key.
            if (m_ValidationDictionary.ContainsKey(e.Port))
            {
                m_ValidationDictionary.Remove(e.Port);
            }

            m_ValidationDictionary.Add(e.Port, new ConnectionEventStruct(selectorData, e));
        }

        public static void RemoveConnection(ConnectionSelectedEventArgs e, SelectorData selectorData)
        {
            // Either way the selector is told false; the map entry is removed only when it is
            // present.
            if (m_ValidationDictionary.ContainsKey(e.Port))
            {
                selectorData.OnConnectionNotification(false);
                m_ValidationDictionary.Remove(e.Port);
            }
            else
            {
                selectorData.OnConnectionNotification(false);
            }
        }

        private static void RemoveAllWarnings()
        {
            foreach (KeyValuePair<PORT, ConnectionEventStruct> entry in m_ValidationDictionary)
            {
                entry.Value.Data.OnConnectionNotification(false);
            }
        }

        /// <summary>
        /// Recovers port names from a filter built by ValidationSelect. "A='1' AND B='2'" splits
        /// into "A='1' " and " B='2'", and the text before '=' trims to "A" and "B". The stored
        /// selector for each of those ports is told false. An empty filter yields no parts and
        /// clears nothing.
        /// </summary>
        private static void RemoveWarningsOnSelected(string selected)
        {
            string[] separator = new string[1] { "AND" };
            string[] selectedSplit = selected.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            int index = 0;

            foreach (string val in selectedSplit)
            {
                index = val.IndexOf('=');
                string portStr = val.Substring(0, index);
                portStr = portStr.Trim();
                PORT port = Utils.StringToPort(portStr);
                ConnectionEventStruct connEvent = m_ValidationDictionary[port];
                connEvent.Data.OnConnectionNotification(false);
            }
        }

        public static void ValidateConnections(SelectorData selector, DataTable tableData)
        {
            DataRow[] rows;

            //First check whether we have a descrepancy, if so remove warnings!
            string checkDiscrepancySelect = ValidationSelectAll();
            // A row matching every stored port and article pair means the whole combination
            // exists, so every stored warning is cleared.
            rows = tableData.Select(checkDiscrepancySelect);

            if (rows.Length > 0)
            {
                RemoveAllWarnings();
                return;
            }

            //No discrepancy check if the new selected value creates a problem
            string checkSelect = ValidationSelect();
            // Only ports without a warning take part here. If every entry is warned, the filter is
            // empty and DataTable.Select returns all rows.
            rows = tableData.Select(checkSelect);

            if (rows.Length > 0)
            {
                RemoveWarningsOnSelected(checkSelect);
                return;
            }

            // No row fits the combination, so the selector is flagged with true.
            selector.OnConnectionNotification(true);
        }

        private static string ValidationSelect()
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (KeyValuePair<PORT, ConnectionEventStruct> entry in m_ValidationDictionary)
            {
                if (entry.Value.Data.Warning == false)
                {
                    strBuilder.Append(BuildPortSelect(entry.Key, entry.Value));
                    strBuilder.Append(" AND ");
                }
            }

            // Drops the trailing " AND ". With no entries, or with all of them warned, the builder
            // is empty and is returned as it is.
            if (strBuilder.Length >= 5)
            {
                strBuilder.Remove(strBuilder.Length - 5, 5);
            }
            return strBuilder.ToString();
        }

        private static string ValidationSelectAll()
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (KeyValuePair<PORT, ConnectionEventStruct> entry in m_ValidationDictionary)
            {
                strBuilder.Append(BuildPortSelect(entry.Key, entry.Value));
                strBuilder.Append(" AND ");
            }

            // Drops the trailing " AND " left by the loop.
            strBuilder.Remove(strBuilder.Length - 5, 5);
            return strBuilder.ToString();
        }

        private static string BuildPortSelect(PORT port, ConnectionEventStruct connEventStruct)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(Utils.PortToString(port));
            strBuilder.Append("='");
            // Doubles single quotes as DataTable expression syntax requires; port "P1" with
            // article 12 gives P1='12'.
            strBuilder.Append((Convert.ToString(connEventStruct.ArticleNr) ?? string.Empty).Replace("'", "''"));
            strBuilder.Append("'");
            return strBuilder.ToString();
        }
    }
}
