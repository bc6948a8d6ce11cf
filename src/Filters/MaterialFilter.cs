/*
 * Narrows calculation results to heat exchangers available in one chosen material. The selectable
 * materials come from the DenMaterial table, and the chosen Mat code is stored for CheckResult.
 * CheckResult accepts or rejects a result directly by comparing a material already recorded in its
 * HeatExchangerData. Otherwise it fills missing XPC codes on that data from the heat exchanger,
 * builds a row filter of date, XPC and material clauses, and passes the result when any CBEMeas
 * row matches. Of the IFilterXPC values only XpcMaterial is non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SELDALIX.SSP.Filters
{
    [FilterDescription("Material", "Limit results to heat exchangers with a specific material.", "plates_32x32", false)]
    class MaterialFilter : IFilter, IFilterXPC
    {
        /// <summary>
        /// Mat code of the chosen material, or null before any selection.
        /// </summary>
        string m_Material = null;

        #region IFilter Members

        /// <summary>
        /// Returns a list of all available materials.
        /// </summary>
        public List<FilterSelectionItem> SelectionItems
        {
            get
            {
                List<FilterSelectionItem> items = new List<FilterSelectionItem>();

                if (!Program.DesignMode)
                {
                    System.Data.DataTable materials = Database.GetDatabase().Products.Tables["DenMaterial"];

                    // The item name is the Mat code and the display text is the Name column; the
                    // item matching the stored code is marked selected.
                    for (int i = 0; i < materials.Rows.Count; i++)
                        items.Add(new FilterSelectionItem((string)materials.Rows[i]["Mat"], (string)materials.Rows[i]["Name"], m_Material == (string)materials.Rows[i]["Mat"]));
                }
                return items;
            }
        }

        /// <summary>
        /// Returns text for preset selection.
        /// </summary>
        public string SelectedText
        {
            get { return m_Material; }
        }

        /// <summary>
        /// Executes a selection of a new material selection item.
        /// </summary>
        /// <param name="item">Selection items.</param>
        public void ExecuteSelection(FilterSelectionItem item)
        {
            this.m_Material = item.Name;
        }

        /// <summary>
        /// Check if the given calculation result is ok according to filter rules and have not been rejected.
        /// </summary>
        /// <param name="result">Calculation result to check.</param>
        /// <returns>True if the result is ok.</returns>
        public bool CheckResult(CalculationResult result)
        {
            // Reads the Passes output. More than one pass becomes text through the N0 format, so 2
            // gives "2P", while one pass or no value leaves passText empty.
            System.Nullable<double> pressure = result.OutputValues["Passes"].Value;
            string passText = "";
            if (pressure != null)
            {
                if (result.OutputValues["Passes"].Value > 1)
                {
                    passText = result.OutputValues["Passes"].Value.Value.ToString("N0") + "P";
                }
            }

            if (result.UserData == null)
                result.UserData = new HeatExchangerData();

            // A recorded material decides the check alone and must equal the selection exactly.
            // With no selection m_Material is null, so any recorded material fails.
            if (((HeatExchangerData)result.UserData).XpcMaterial != null &&
                ((HeatExchangerData)result.UserData).XpcMaterial.Length > 0)
                return ((HeatExchangerData)result.UserData).XpcMaterial == this.m_Material;

            StringBuilder filter = new StringBuilder();
            // The sv-SE short date pattern gives year-month-day text, the same shape as the
            // '0000-00-00' value the clauses test for.
            string calculationDate = DateTime.Now.ToString("d", new System.Globalization.CultureInfo("sv-SE"));
            // Each of the three clauses keeps rows whose date column is null, the all-zero date,
            // or later than today, so rows phased out, closed or grounded on or before today are
            // excluded.
            AddToFilter(filter, string.Format("(PhaseOut IS NULL OR PhaseOut = '0000-00-00' OR PhaseOut > '{0}')", calculationDate));
            AddToFilter(filter, string.Format("(Closed IS NULL OR Closed = '0000-00-00' OR Closed > '{0}')", calculationDate));
            AddToFilter(filter, string.Format("(Grounded IS NULL OR Grounded = '0000-00-00' OR Grounded > '{0}')", calculationDate));

            // Only null codes are taken from the heat exchanger. XpcMaterial is not filled here
            // because the selected material supplies that clause.
            if (((HeatExchangerData)result.UserData).XpcClass == null)
                ((HeatExchangerData)result.UserData).XpcClass = result.HeatExchanger.XpcClass;

            if (((HeatExchangerData)result.UserData).XpcType == null)
                ((HeatExchangerData)result.UserData).XpcType = result.HeatExchanger.XpcType;

            if (((HeatExchangerData)result.UserData).XpcSize == null)
                ((HeatExchangerData)result.UserData).XpcSize = result.HeatExchanger.XpcSize;

            if (((HeatExchangerData)result.UserData).XpcSubtype == null)
                ((HeatExchangerData)result.UserData).XpcSubtype = result.HeatExchanger.XpcSubtype;

            if (((HeatExchangerData)result.UserData).XpcExecution == null)
                ((HeatExchangerData)result.UserData).XpcExecution = result.HeatExchanger.XpcExecution;

            // When the heat exchanger has no execution code either, the pass text is used instead,
            // for example "2P". An empty pass text then adds no Execution clause.
            if (((HeatExchangerData)result.UserData).XpcExecution == null)
                ((HeatExchangerData)result.UserData).XpcExecution = passText;

            if (((HeatExchangerData)result.UserData).XpcPressure == null)
                ((HeatExchangerData)result.UserData).XpcPressure = result.HeatExchanger.XpcPressure;

            // Each non-empty code adds an equality clause against the CBEMeas column of the same
            // name without the Xpc prefix.
            if (((HeatExchangerData)result.UserData).XpcClass != null && ((HeatExchangerData)result.UserData).XpcClass.Length > 0)
                AddToFilter(filter, string.Format("Class = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcClass))); 

            if (((HeatExchangerData)result.UserData).XpcType != null && ((HeatExchangerData)result.UserData).XpcType.Length > 0)
                AddToFilter(filter, string.Format("Type = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcType)));

            if (((HeatExchangerData)result.UserData).XpcSize != null && ((HeatExchangerData)result.UserData).XpcSize.Length > 0)
                AddToFilter(filter, string.Format("Size = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSize)));

            if (((HeatExchangerData)result.UserData).XpcSubtype != null && ((HeatExchangerData)result.UserData).XpcSubtype.Length > 0)
                AddToFilter(filter, string.Format("Subtype = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSubtype)));

            if (((HeatExchangerData)result.UserData).XpcExecution != null && ((HeatExchangerData)result.UserData).XpcExecution.Length > 0)
                AddToFilter(filter, string.Format("Execution = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcExecution)));

            if (((HeatExchangerData)result.UserData).XpcPressure != null && ((HeatExchangerData)result.UserData).XpcPressure.Length > 0)
                AddToFilter(filter, string.Format("Pressure = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcPressure)));

            // The material clause is always added. With no selection it becomes Material = '',
            // matching only rows with an empty material.
            AddToFilter(filter, string.Format("Material = '{0}'", EscapeFilterValue(this.m_Material)));

            if (filter.Length > 0)
            {
                // A fresh view is built on every call; unlike the factory check, nothing is
                // cached.
                System.Data.DataView view = new System.Data.DataView(Database.GetDatabase().Products.Tables["CBEMeas"],
                    filter.ToString(), "", System.Data.DataViewRowState.CurrentRows);

                return view.Count > 0;
            }
            return true;
        }

        /// <summary>
        /// Joins clauses with AND, with none before the first.
        /// </summary>
        private void AddToFilter(StringBuilder filter, string p)
        {
            if (filter.Length > 0)
                filter.Append(" AND ");

            filter.Append(p);
        }

        /// <summary>
        /// Doubles single quotes so values stay inside their quoted literal; null stays null.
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
            get { return m_Material; }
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
            get { return null; }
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
