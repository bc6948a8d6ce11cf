/*
 * Narrows calculation results to heat exchangers of one chosen pressure class. The selectable
 * codes are a fixed set of ten built in code. ExecuteSelection keeps a code only when it occurs in
 * a fixed code string, and SelectedText echoes known codes. CheckResult compares a pressure
 * already recorded in the result's HeatExchangerData; otherwise it fills missing XPC codes from
 * the heat exchanger, builds date, XPC and pressure clauses, and passes when any CBEMeas row
 * matches. Of the IFilterXPC values only XpcPressure is non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SELDALIX.SSP.Filters
{
    [FilterDescription("Pressure", "Limit results to heat exchangers with a specific pressure.", "plates_32x32", false)]
    class PressureFilter : IFilter, IFilterXPC
    {
        /// <summary>
        /// Starts empty rather than null, so before any selection SelectedText is empty and the
        /// pressure clause reads Pressure = ''.
        /// </summary>
        string m_Pressure = "";

        #region IFilter Members

        public List<FilterSelectionItem> SelectionItems
        {
            get {
                // A new list is built on each read, with the item whose code equals the stored one
                // marked selected.
                return new List<FilterSelectionItem>()
                {
                    new FilterSelectionItem("S", "Standard Pressure", this.m_Pressure == "S"),
                    new FilterSelectionItem("M", "M Pressure", this.m_Pressure == "M"),
                    new FilterSelectionItem("H", "High Pressure", this.m_Pressure == "H"),
                    new FilterSelectionItem("U", "Ultra High Pressure", this.m_Pressure == "U"),
                    new FilterSelectionItem("F", "F Pressure", this.m_Pressure == "F"),
                    new FilterSelectionItem("H7", "H7 Pressure", this.m_Pressure == "H7"),
                    new FilterSelectionItem("L", "L Pressure", this.m_Pressure == "L"),
                    new FilterSelectionItem("T", "T Pressure", this.m_Pressure == "T"),
                    new FilterSelectionItem("Y", "Y Pressure", this.m_Pressure == "Y"),
                    new FilterSelectionItem("R", "R Pressure", this.m_Pressure == "R")
                };
            }
        }

        public string SelectedText
        {
            get {
                // Returns the stored code when it is one of the ten listed codes. Any other stored
                // value, including the initial empty string, gives an empty string.
                switch (m_Pressure)
                {
                    case "S":
                        return "S";
                    case "M":
                        return "M";
                    case "H":
                        return "H";
                    case "U":
                        return "U";
                    case "F":
                        return "F";
                    case "H7":
                        return "H7";
                    case "L":
                        return "L";
                    case "T":
                        return "T";
                    case "Y":
                        return "Y";
                    case "R":
                        return "R";
                    default:
                        return string.Empty;
                }
            }
        }

        public void ExecuteSelection(FilterSelectionItem item)
        {
            string pressure = item.Name;

            // This is a substring test, so single letters and the two-character H7 both pass. A
            // name that does not occur in the string leaves the previous selection unchanged.
            if ("SMHUFH7LTYR".Contains(pressure))
            {
                this.m_Pressure = pressure;
            }
        }

        /// <summary>
        /// Check if the given calculation result is ok according to filter rules and have not been rejected.
        /// </summary>
        /// <param name="result">Calculation result to check.</param>
        /// <returns>True if the result is ok.</returns>
        public bool CheckResult(CalculationResult result)
        {
            if (result.UserData == null)
                result.UserData = new HeatExchangerData();

            // A recorded pressure settles the check alone and must equal the stored code. With the
            // initial empty code every recorded pressure fails.
            if (((HeatExchangerData)result.UserData).XpcPressure != null && ((HeatExchangerData)result.UserData).XpcPressure.Length > 0)
                return ((HeatExchangerData)result.UserData).XpcPressure == m_Pressure;

            StringBuilder filter = new StringBuilder();
            // Year-month-day text from the sv-SE short date pattern, compared against each date
            // column in the three clauses below.
            string calculationDate = DateTime.Now.ToString("d", new System.Globalization.CultureInfo("sv-SE"));
            // Rows whose phase-out, closed or grounded date is set and not later than today are
            // excluded; null and '0000-00-00' count as not set.
            AddToFilter(filter, string.Format("(PhaseOut IS NULL OR PhaseOut = '0000-00-00' OR PhaseOut > '{0}')", calculationDate));
            AddToFilter(filter, string.Format("(Closed IS NULL OR Closed = '0000-00-00' OR Closed > '{0}')", calculationDate));
            AddToFilter(filter, string.Format("(Grounded IS NULL OR Grounded = '0000-00-00' OR Grounded > '{0}')", calculationDate));

            // Missing codes are taken from the heat exchanger. XpcPressure is not filled because
            // the pressure clause comes from the selection instead.
            if (((HeatExchangerData)result.UserData).XpcClass == null)
                ((HeatExchangerData)result.UserData).XpcClass = result.HeatExchanger.XpcClass;

            if (((HeatExchangerData)result.UserData).XpcType == null)
                ((HeatExchangerData)result.UserData).XpcType = result.HeatExchanger.XpcType;

            if (((HeatExchangerData)result.UserData).XpcSize == null)
                ((HeatExchangerData)result.UserData).XpcSize = result.HeatExchanger.XpcSize;

            if (((HeatExchangerData)result.UserData).XpcMaterial == null)
                ((HeatExchangerData)result.UserData).XpcMaterial = result.HeatExchanger.XpcMaterial;

            if (((HeatExchangerData)result.UserData).XpcSubtype == null)
                ((HeatExchangerData)result.UserData).XpcSubtype = result.HeatExchanger.XpcSubtype;

            if (((HeatExchangerData)result.UserData).XpcExecution == null)
                ((HeatExchangerData)result.UserData).XpcExecution = result.HeatExchanger.XpcExecution;

            // Each non-empty code adds an equality clause on the matching CBEMeas column; for
            // example, material 'X' gives Material = 'X'.
            if (((HeatExchangerData)result.UserData).XpcClass != null && ((HeatExchangerData)result.UserData).XpcClass.Length > 0)
                AddToFilter(filter, string.Format("Class = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcClass)));

            if (((HeatExchangerData)result.UserData).XpcType != null && ((HeatExchangerData)result.UserData).XpcType.Length > 0)
                AddToFilter(filter, string.Format("Type = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcType)));

            if (((HeatExchangerData)result.UserData).XpcSize != null && ((HeatExchangerData)result.UserData).XpcSize.Length > 0)
                AddToFilter(filter, string.Format("Size = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSize))); 

            if (((HeatExchangerData)result.UserData).XpcMaterial != null && ((HeatExchangerData)result.UserData).XpcMaterial.Length > 0)
                AddToFilter(filter, string.Format("Material = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcMaterial)));

            if (((HeatExchangerData)result.UserData).XpcSubtype != null && ((HeatExchangerData)result.UserData).XpcSubtype.Length > 0)
                AddToFilter(filter, string.Format("Subtype = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSubtype)));

            if (((HeatExchangerData)result.UserData).XpcExecution != null && ((HeatExchangerData)result.UserData).XpcExecution.Length > 0)
                AddToFilter(filter, string.Format("Execution = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcExecution)));

            // Always appended after all XPC clauses, so the query checks the selected pressure
            // against rows that share every known code of the result.
            AddToFilter(filter, string.Format("Pressure = '{0}'", EscapeFilterValue(this.m_Pressure)));

            if (filter.Length > 0)
            {
                // Built anew on each call. The result passes when at least one current CBEMeas row
                // satisfies the whole filter.
                System.Data.DataView view = new System.Data.DataView(Database.GetDatabase().Products.Tables["CBEMeas"],
                    filter.ToString(), "", System.Data.DataViewRowState.CurrentRows);

                return view.Count > 0;
            }
            return true;
        }

        /// <summary>
        /// Prefixes AND to every clause after the first.
        /// </summary>
        private void AddToFilter(StringBuilder filter, string p)
        {
            if (filter.Length > 0)
                filter.Append(" AND ");

            filter.Append(p);
        }

        /// <summary>
        /// Escapes single quotes by doubling them. Null is returned unchanged and then formats as
        /// an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion

        #region IFilterXPC Members

        public string XpcClass
        {
            get { return null; }
        }

        public string XpcType
        {
            get { return null; }
        }

        public string XpcSize
        {
            get { return null; }
        }

        public string XpcMaterial
        {
            get { return null; }
        }

        public string XpcSubtype
        {
            get { return null; }
        }

        public string XpcExecution
        {
            get { return null; }
        }

        public string XpcPressure
        {
            get { return m_Pressure; }
        }

        public string Factory
        {
            get { return null; }
        }

        public string Warehouse
        {
            get { return null; }
        }

        #endregion
    }
}
