/*
 * Lets the user pick a warehouse, or plain standard sizes, and passes that choice on rather than
 * rejecting results. CheckResult accepts everything, GetPlateCounter hands the chosen warehouse to
 * a new WarehousePlates, and the explicit IFilterXPC.Warehouse reports its enum name. The
 * selection list is fixed in code, and ExecuteSelection maps an item back to a Warehouses value.
 * StockData lazily copies the Stocks table into a DataSet cached in a static field shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALIX.SSP.Filters.StandardSizes;
using System.ComponentModel;
using System.Data;

namespace SELDALIX.SSP.Filters
{
    [FilterDescription("Warehouse", "Limit results to heat exchangers that are available from a warehouse.", "plates_32x32", false)]
    class StandardSizesFilter : IFilter, IFilterXPC
    {
        #region Csharp

        /// <summary>
        /// Lazily filled by StockData and then reused by every instance.
        /// </summary>
        static DataSet m_StockData;
        /// <summary>
        /// Stays at the enum's default value until ExecuteSelection or the Warehouse setter changes
        /// it.
        /// </summary>
        Warehouses m_Warehouse;

        /// <summary>
        /// Returns the stock data table.
        /// </summary>
        [Browsable(false)]
        public static DataSet StockData
        {
            get
            {
                if (m_StockData == null)
                {
                    DataSet stockData = new DataSet();
                    // DataSet.Tables.Add throws if the table already belongs to another DataSet,
                    // so a copy of the Stocks table is added. This runs only when the cache is
                    // null, so the copy is made at most once.
                    DataTable dtStocks = Database.GetDatabase().Data.Tables["Stocks"].Copy();
                    stockData.Tables.Add(dtStocks);
                    m_StockData = stockData;
                }
                return m_StockData;
            }
        }

        /// <summary>
        /// Returns or sets warehouse used for filtering.
        /// </summary>
        public Warehouses Warehouse
        {
            get { return m_Warehouse; }
            set { m_Warehouse = value; }
        }
        /// <summary>
        /// Each call creates a new counter bound to the warehouse selected at that moment; a later
        /// selection does not affect counters already made.
        /// </summary>
        public IPlates GetPlateCounter(int exchangerId, int maxPlates, int minPasses, int maxPasses, int minParallel, int maxParallel, DualTypes isDual)
        {
            return new WarehousePlates(exchangerId, maxPlates, minPasses, maxPasses, minParallel, maxParallel, isDual, this.m_Warehouse);
        }

        #endregion

        #region IFilter Members

        public List<FilterSelectionItem> SelectionItems
        {
            get {
                List<FilterSelectionItem> selections = new List<FilterSelectionItem>();
                // Every item name except the first equals a Warehouses member name, which
                // ExecuteSelection relies on when it parses them.
                selections.Add(new FilterSelectionItem("Standard Sizes", "Standard Sizes", m_Warehouse == Warehouses.Standard));
                selections.Add(new FilterSelectionItem("CEW", "Central European WareHouse (CEW)", m_Warehouse == Warehouses.CEW));
                selections.Add(new FilterSelectionItem("NAW", "North American Warehouse (NAW)", m_Warehouse == Warehouses.NAW));
                selections.Add(new FilterSelectionItem("CCW", "Chinese Central Warehouse (CCW)", m_Warehouse == Warehouses.CCW));
                selections.Add(new FilterSelectionItem("ACW", "Australian Central Warehouse (ACW)", m_Warehouse == Warehouses.ACW));
                selections.Add(new FilterSelectionItem("ICW", "Indian Central Warehouse (ICW)", m_Warehouse == Warehouses.ICW));
                selections.Add(new FilterSelectionItem("BCW", "Brazilian Central Warehouse (BCW)", m_Warehouse == Warehouses.BCW));
                selections.Add(new FilterSelectionItem("RLW", "Russian Local Warehouse (RLW)", m_Warehouse == Warehouses.RLW));
                return selections;
            }
        }

        public string SelectedText
        {
            // Enum member name of the current choice, for example CEW.
            get { return m_Warehouse.ToString(); }
        }

        public void ExecuteSelection(FilterSelectionItem item)
        {
            try
            {
                // The standard item is matched by its description prefix, because its name
                // "Standard Sizes" contains a space and cannot parse as an enum member name.
                if (item.Description.StartsWith("Standard"))
                {
                    m_Warehouse = Warehouses.Standard;
                }
                else
                {
                    // An unknown name makes Enum.Parse throw, and the empty catch then keeps the
                    // previous warehouse.
                    m_Warehouse = (Warehouses)Enum.Parse(typeof(Warehouses), item.Name);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts every result; the warehouse takes effect only through GetPlateCounter and the
        /// XPC Warehouse value.
        /// </summary>
        public bool CheckResult(CalculationResult result)
        {
            return true;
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
            get { return null; }
        }

        /// <summary>
        /// Explicit implementation because the public Warehouse property already has the enum type;
        /// this one returns the name as a string.
        /// </summary>
        string IFilterXPC.Warehouse
        {
            get { return m_Warehouse.ToString(); }
        }

        #endregion
    }
}
