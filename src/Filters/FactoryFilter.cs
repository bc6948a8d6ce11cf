/*
 * Narrows calculation results to heat exchangers made in one chosen factory. SelectionItems lists
 * the rows of the products Factory table, and ExecuteSelection stores the chosen row's name.
 * CheckResult then accepts a result in one of two ways: by comparing a factory already recorded in
 * its HeatExchangerData, or by building a DataView row filter from the result's XPC codes plus the
 * factory and testing whether any row of BaseArticleNumbers_c matches. The last filter string and
 * its view are held in static fields shared by every instance, so consecutive checks with the same
 * codes reuse one view. Of the IFilterXPC values only Factory is non-null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SELDALIX.SSP.Filters
{
    [FilterDescription("Factory", "Limit results to heat exchangers that are produced in a specific factory.", "plates_32x32", false)]
    class FactoryFilter : IFilter, IFilterXPC
    {
        /// <summary>
        /// Holds the Name column of the chosen Factory row. It is null until ExecuteSelection runs,
        /// and CheckResult treats null as no restriction when a factory is already recorded.
        /// </summary>
        string m_Factory = null;

        #region IFilter Members

        public List<FilterSelectionItem> SelectionItems
        {
            get
            {
                List<FilterSelectionItem> items = new List<FilterSelectionItem>();

                // In design mode no database is read and the list stays empty.
                if (!Program.DesignMode)
                {
                    System.Data.DataTable factories = Database.GetDatabase().Products.Tables["Factory"];

                    // Each row gives the item name from Name and the display text from Factory,
                    // and it is marked selected when its name equals the stored choice.
                    for (int i = 0; i < factories.Rows.Count; i++)
                        items.Add(new FilterSelectionItem((string)factories.Rows[i]["Name"], (string)factories.Rows[i]["Factory"], m_Factory == (string)factories.Rows[i]["Name"]));
                }
                return items;
            }
        }

        public string SelectedText
        {
            get { return m_Factory; }
        }

        public void ExecuteSelection(FilterSelectionItem item)
        {
            m_Factory = item.Name;
        }

        /// <summary>
        /// Static cache holding the view built for the last filter string. It is shared across all
        /// FactoryFilter instances and is rebuilt only when the string changes or the view is still
        /// null.
        /// </summary>
        static System.Data.DataView m_PreviousArtnos = null;
        static string m_PreviousFilter = string.Empty;

        /// <summary>
        /// Check if the given calculation result is ok according to filter rules and have not been rejected.
        /// </summary>
        /// <param name="result">Calculation result to check.</param>
        /// <returns>True if the result is ok.</returns>
        public bool CheckResult(CalculationResult result)
        {
            // UserData is created on first use, and the values written into it below stay on the
            // result for any later reader of UserData.
            if (result.UserData == null)
                result.UserData = new HeatExchangerData();

            // When a factory is already recorded on the result, it must match the selection exactly,
            // if one is made, and the table is not queried.
            if (((HeatExchangerData)result.UserData).Factory != null && ((HeatExchangerData)result.UserData).Factory.Length > 0)
                return string.IsNullOrEmpty(this.m_Factory) || ((HeatExchangerData)result.UserData).Factory == this.m_Factory;

            StringBuilder filter = new StringBuilder();

            // Missing XPC codes are copied from the heat exchanger. Only null is replaced, so a
            // code already set, even an empty one, is kept.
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

            if (((HeatExchangerData)result.UserData).XpcPressure == null)
                ((HeatExchangerData)result.UserData).XpcPressure = result.HeatExchanger.XpcPressure;

            if (((HeatExchangerData)result.UserData).XpcMaterial == null)
                ((HeatExchangerData)result.UserData).XpcMaterial = result.HeatExchanger.XpcMaterial;

            // Each non-empty code adds one equality clause, and empty or null codes add nothing.
            // For example, class 'A' and size 'B' give XpcClass = 'A' AND XpcSize = 'B' before the
            // factory clause.
            if (((HeatExchangerData)result.UserData).XpcClass != null && ((HeatExchangerData)result.UserData).XpcClass.Length > 0)
                AddToFilter(filter, string.Format("XpcClass = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcClass))); 

            if (((HeatExchangerData)result.UserData).XpcType != null && ((HeatExchangerData)result.UserData).XpcType.Length > 0)
                AddToFilter(filter, string.Format("XpcType = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcType))); 

            if (((HeatExchangerData)result.UserData).XpcSize != null && ((HeatExchangerData)result.UserData).XpcSize.Length > 0)
                AddToFilter(filter, string.Format("XpcSize = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSize))); 

            if (((HeatExchangerData)result.UserData).XpcSubtype != null && ((HeatExchangerData)result.UserData).XpcSubtype.Length > 0)
                AddToFilter(filter, string.Format("XpcSubtype = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcSubtype))); 

            if (((HeatExchangerData)result.UserData).XpcExecution != null && ((HeatExchangerData)result.UserData).XpcExecution.Length > 0)
                AddToFilter(filter, string.Format("XpcExecution = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcExecution))); 

            if (((HeatExchangerData)result.UserData).XpcPressure != null && ((HeatExchangerData)result.UserData).XpcPressure.Length > 0)
                AddToFilter(filter, string.Format("XpcPressure = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcPressure))); 

            if (((HeatExchangerData)result.UserData).XpcMaterial != null && ((HeatExchangerData)result.UserData).XpcMaterial.Length > 0)
                AddToFilter(filter, string.Format("XpcMaterial = '{0}'", EscapeFilterValue(((HeatExchangerData)result.UserData).XpcMaterial))); 

            // The factory clause is always appended and matches the selection anywhere inside the
            // Factory column text. With no selection, string.Format turns the null into an empty
            // string, giving LIKE '**'.
            AddToFilter(filter, string.Format("Factory LIKE '*{0}*'", EscapeFilterValue(this.m_Factory)));

            if (filter.Length > 0)
            {
                string filterstring = filter.ToString();

                // A new view is built only when the filter text differs from the cached one;
                // otherwise the cached view's row count answers the check.
                if (m_PreviousFilter != filterstring || m_PreviousArtnos == null)
                {
                    m_PreviousFilter = filterstring;
                    m_PreviousArtnos = new System.Data.DataView(Database.GetDatabase().Products.Tables["BaseArticleNumbers_c"],
                        m_PreviousFilter, "", System.Data.DataViewRowState.CurrentRows);
                }

                // The result passes when at least one article row matches every clause.
                return m_PreviousArtnos.Count > 0;
            }
            return true;
        }

        /// <summary>
        /// Appends a clause with AND in front of all but the first, so clauses p1 and p2 become 'p1
        /// AND p2'.
        /// </summary>
        private void AddToFilter(StringBuilder filter, string p)
        {
            if (filter.Length > 0)
                filter.Append(" AND ");

            filter.Append(p);
        }

        /// <summary>
        /// Doubles single quotes so a value cannot end its quoted literal early; O'X becomes O''X,
        /// and null passes through unchanged.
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
            get { return null; }
        }

        public string Factory
        {
            get { return m_Factory; }
        }

        public string Warehouse
        {
            get { return null; }
        }

        #endregion
    }
}
