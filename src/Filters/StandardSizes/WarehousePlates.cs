/*
 * Walks a heat exchanger's stock rows one at a time to offer candidate plate, pass and parallel
 * settings. The constructor builds a sorted DataView: Stockholm reads the Stocks table, and other
 * warehouses read CPN_by_WHS rows whose XPC code passes CheckXpc. Callers read Plates, Passes and
 * Parallel for the current row, then report the outcome through ChangePlates. ChangePlates moves
 * m_RowIndex forward, or restarts from m_StartRowIndex with one more parallel unit. CheckXpc
 * caches the split code in m_XpcSplit, and Passes and the Xpc properties read that cache, so it
 * must belong to the current row.
 */
using System;
using System.Data;
using SELDALIX.SSP;
using SELDALIX.SSP.Filters;

namespace SELDALIX.SSP.Filters.StandardSizes {
	class WarehousePlates : IPlates, IFilterXPC {
		private int m_ExchangerId;
		private int m_MaxPlates = 0;
		private int m_MinPasses = 0;
		private int m_Passes = 0;
		private int m_MaxPasses = 0;
		private int m_MaxParallel;
		private int m_RowIndex = 0;
		private int m_StartRowIndex = 0;
		/// <summary>
		/// Smallest plate count reported as working so far; 0 means none has worked yet, and later
		/// rows must not exceed it.
		/// </summary>
		private int m_MinOk;
		private DualTypes m_IsDual;
		private int m_Parallel = 1;
		private DataView m_Stock;
		private HeatExchanger m_Hex;
		private Warehouses m_Warehouse;
		/// <summary>
		/// Segments of the last XPC code given to CheckXpc, split on '*'.
		/// </summary>
		private string[] m_XpcSplit;
		private string selectedWarehouse;
		private bool m_AddParallel = false;

		public WarehousePlates(int exchangerId, int maxPlates,
			int minPasses, int maxPasses, int maxParallel, DualTypes isDual, Warehouses warehouse) {
			m_ExchangerId = exchangerId;
			m_MaxPlates = maxPlates;
			m_MinPasses = minPasses;
			m_Passes = minPasses;
			m_MaxPasses = maxPasses;
			m_MaxParallel = maxParallel;
			m_IsDual = isDual;
			m_Warehouse = warehouse;

            if (warehouse == Warehouses.Stockholm)
            {
				// Rows stay within the pass range and plate limit, ordered by passes ascending and
				// then plates descending, so each pass count starts from its largest pack.
				m_Stock = new DataView(Database.GetDatabase().Data.Tables["Stocks"],
					String.Format("XerID = {0} AND Passes >= {1} AND Passes <= {2} AND Plates <= {3}",
					exchangerId, minPasses, maxPasses, maxPlates),
					"Passes ASC, Plates DESC", DataViewRowState.CurrentRows);
			}
			else
            {
				m_Hex = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(exchangerId);
				// In a LIKE expression, [*] is a literal asterisk, so this keeps codes that start
				// with class*type*size*; CheckXpc then checks the remaining segments.
				m_Stock = new DataView(Database.GetDatabase().Products.Tables["CPN_by_WHS"],
					String.Format("XPC like '{0}[*]{1}[*]{2}[*]*%' AND WAREHOUSE_NBR = {3}",
					m_Hex.XpcClass, m_Hex.XpcType, m_Hex.XpcSize, Convert.ToInt16(warehouse)),
					"Execution ASC,NoPlates DESC", DataViewRowState.CurrentRows);
				// Skips to the first row that CheckXpc accepts, which also fills m_XpcSplit for
				// that row.
				while (m_RowIndex < m_Stock.Count && !CheckXpc((string)m_Stock[m_RowIndex]["XPC"])) {
					m_RowIndex++;
				}
                if (m_RowIndex >= m_Stock.Count)
                {
                    // An empty view makes HasStock false and makes Plates and Passes return 0.
                    m_Stock = new DataView();
                }

				// AddParallel restarts here, so rows rejected above are never revisited; for
				// Stockholm this stays 0.
				m_StartRowIndex = m_RowIndex;

                // Takes the short name from the first WareHouseNames row for this warehouse
                // number.
                selectedWarehouse = new DataView(Database.GetDatabase().Products.Tables["WareHouseNames"],
					String.Format("WAREHOUSE_NBR like '{0}'", Convert.ToInt16(warehouse)),
					"WAREHOUSE_NBR DESC", DataViewRowState.CurrentRows)[0]["WAREHOUSE_SHORT"].ToString();

			}
		}

		public WarehousePlates(int exchangerId, int maxPlates,
			int minPasses, int maxPasses, int minParallel, int maxParallel, DualTypes isDual,
			Warehouses warehouse)
			: this(exchangerId, maxPlates, minPasses, maxPasses, maxParallel, isDual,
			warehouse) {
			m_Parallel = minParallel;
		}

		public bool HasStock {
			get {
				return m_Stock.Count > 0;
			}
		}

		/// <summary>
		/// Needs at least seven '*'-separated segments. Each non-empty code part of the exchanger
		/// must equal its segment. The execution segment is then rejected if it is longer than two
		/// characters or is one of the listed codes. Every call overwrites m_XpcSplit, even when it
		/// returns false.
		/// </summary>
		private bool CheckXpc(string xpc) {
			m_XpcSplit = xpc.Split('*');
			if (m_XpcSplit.Length < 7) {
				return false;
			}
			if (m_Hex.XpcClass != null && m_Hex.XpcClass != String.Empty) {
				if (m_XpcSplit[0] != m_Hex.XpcClass) {
					return false;
				}
			}
			if (m_Hex.XpcType != null && m_Hex.XpcType != String.Empty) {
				if (m_XpcSplit[1] != m_Hex.XpcType) {
					return false;
				}
			}
			if (m_Hex.XpcSize != null && m_Hex.XpcSize != String.Empty) {
				if (m_XpcSplit[2] != m_Hex.XpcSize) {
					return false;
				}
			}
			if (m_Hex.XpcMaterial != null && m_Hex.XpcMaterial != String.Empty) {
				if (m_XpcSplit[3] != m_Hex.XpcMaterial) {
					return false;
				}
			}
			if (m_Hex.XpcSubtype != null && m_Hex.XpcSubtype != String.Empty) {
				if (m_XpcSplit[4] != m_Hex.XpcSubtype) {
					return false;
				}
			}
			if (m_Hex.XpcExecution != null && m_Hex.XpcExecution != String.Empty) {
				if (m_XpcSplit[5] != m_Hex.XpcExecution) {
					return false;
				}
			}
			if (m_Hex.XpcPressure != null && m_Hex.XpcPressure != String.Empty) {
				if (m_XpcSplit[6] != m_Hex.XpcPressure) {
					return false;
				}
			}
			if (m_XpcSplit[5].Length > 2 || m_XpcSplit[5] == "CD" || m_XpcSplit[5] == "D2P" 
				|| m_XpcSplit[5] == "D" || m_XpcSplit[5] == "DD" || m_XpcSplit[5] == "2S") {
				return false;
			}

			return true;
		}

		#region IPlates Members

		public int Plates {
			get {
				if (m_Stock.Count > 0) {
					return (int)m_Stock[m_RowIndex]["Plates"];
				}
				else {
					return 0;
				}
			}
		}

		/// <summary>
		/// Outside Stockholm, the pass count comes from the cached execution segment, not from a
		/// column.
		/// </summary>
		public int Passes {
			get {
				if (m_Stock.Count > 0) {
					if (m_Warehouse == Warehouses.Stockholm) {
						return (int)m_Stock[m_RowIndex]["Passes"];
					}
					else {
						if (m_XpcSplit.Length < 7) {
							return 0;
						}
						return GetPasses(m_XpcSplit[5]);
					}
				}
				else {
					return 0;
				}
			}
		}

        /// <summary>
        /// "D2P" reads its second character, giving 2; any other code reads its first character, so
        /// "2S" would give 2 and "1" gives 1.
        /// </summary>
        private int GetPasses(string Execution)
        {
            int passes = 0;
            switch (Execution)
            {
                case "D2P":
                    passes = int.Parse(Execution.Substring(1, 1));
                    break;

                default:
                    passes = int.Parse(Execution.Substring(0, 1));
                    break;
            }

            return passes;
        }

		public int Parallel {
			get {
				return m_Parallel;
			}
		}

		public DualTypes IsDual {
			get {
				return m_IsDual;
			}
		}

		public bool ChangePlates(bool currentOk) {
			return ChangePlates(currentOk, false, false);
		}

		public bool ChangePlates(bool currentOk, bool maldistribution) {
			return ChangePlates(currentOk, maldistribution, false);
		}

		/// <summary>
		/// When a configuration works, m_MinOk drops to its plate count and the search continues at
		/// the same pass count. When it fails, the search needs at least one more pass. For
		/// example, 40 plates at 2 passes working sets m_MinOk to 40, so the next row must have at
		/// least 2 passes and at most 40 plates. If the rows run out before anything has worked,
		/// AddParallel starts over with one more unit.
		/// </summary>
		public bool ChangePlates(bool currentOk, bool maldistribution, bool addParallel) {
			if (addParallel == false) {
				if (currentOk) {
					if (m_MinOk == 0 || m_MinOk > Plates) {
						m_MinOk = Plates;
					}

					FindNextHeatExchanger(Passes);
				}
				else {
					FindNextHeatExchanger(Passes + 1);
				}

				// Once some row has worked, running out of rows ends the search instead of adding
				// parallels.
				if (m_RowIndex >= m_Stock.Count && m_MinOk == 0) {
					AddParallel();
				}
			}
			else if (m_Parallel < m_MaxParallel) {
				AddParallel();
			}
			else {
				return false;
			}

			// False once the rows are used up or m_Parallel has gone past m_MaxParallel.
			return m_RowIndex < m_Stock.Count && m_Parallel <= m_MaxParallel;
		}

		private void AddParallel() {
			m_RowIndex = m_StartRowIndex;
			if (m_Warehouse != Warehouses.Stockholm && m_RowIndex < m_Stock.Count) {
				// Refreshes m_XpcSplit so that Passes and the Xpc properties describe the
				// restarted row.
				CheckXpc((string)m_Stock[m_RowIndex]["XPC"]);
			}
			m_Parallel++;
		}

		/// <summary>
		/// Moves m_RowIndex to the next row with at least minPasses passes and no more than m_MinOk
		/// plates, or past the end.
		/// </summary>
		private void FindNextHeatExchanger(int minPasses) {
			if (m_Warehouse == Warehouses.Stockholm) {
				while (true) {
					m_RowIndex++;
					if (m_RowIndex >= m_Stock.Count) {
						break;
					}
					if (Passes >= minPasses) {
						// While m_MinOk is 0, the first row with enough passes is taken, whether
						// this branch or the return below ends the search.
						if (Plates <= m_MinOk) {
							break;
						}
						else if (m_MinOk == 0) {
							return;
						}
					}
				}
			}
			else {
				while (true) {
					m_RowIndex++;
					// The row's XPC is checked first, so Passes and Plates are read with
					// m_XpcSplit matching that row.
					if (m_RowIndex >= m_Stock.Count 
						|| CheckXpc((string)m_Stock[m_RowIndex]["XPC"]) 
						&& Passes >= minPasses && (Plates <= m_MinOk || m_MinOk == 0)) {
						break;
					}
				}
			}
		}

		#endregion

		#region IFilterXPC Members

		/// <summary>
		/// These internal getters return the segments of the current row's code, or an empty string
		/// when no valid code has been split.
		/// </summary>
		internal string XpcClass {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[0];
			}
		}

		internal string XpcType {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[1];
			}
		}

		internal string XpcSize {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[2];
			}
		}

		internal string XpcMaterial {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[3];
			}
		}

		internal string XpcSubtype {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[4];
			}
		}

		internal string XpcExecution {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[5];
			}
		}

		internal string XpcPressure {
			get {
				if (m_XpcSplit == null || m_XpcSplit.Length < 7) {
					return String.Empty;
				}
				return m_XpcSplit[6];
			}
		}

		internal string Factory {
			get {
				return null;
			}
		}

		internal string Warehouse {
			get {
				return selectedWarehouse;
			}
		}

		/// <summary>
		/// Copies each non-empty code part and the warehouse name into the result's
		/// HeatExchangerData, replacing UserData first if it holds another type. Factory is always
		/// null, so it is never copied.
		/// </summary>
		public void AssignXpcFromStdSizePlates(CalculationResult cr) {
			if (!(cr.UserData is HeatExchangerData)) {
				cr.UserData = new HeatExchangerData();
			}
			if (XpcClass != null && XpcClass.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcClass = XpcClass;
			}
			if (XpcType != null && XpcType.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcType = XpcType;
			}
			if (XpcSize != null && XpcSize.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcSize = XpcSize;
			}
			if (XpcMaterial != null && XpcMaterial.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcMaterial = XpcMaterial;
			}
			if (XpcSubtype != null && XpcSubtype.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcSubtype = XpcSubtype;
			}
			if (XpcExecution != null && XpcExecution.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcExecution = XpcExecution;
			}
			if (XpcPressure != null && XpcPressure.Length > 0) {
				((HeatExchangerData)cr.UserData).XpcPressure = XpcPressure;
			}
			if (Factory != null && Factory.Length > 0) {
				((HeatExchangerData)cr.UserData).Factory = Factory;
			}
			if (Warehouse != null && Warehouse.Length > 0) {
				((HeatExchangerData)cr.UserData).Warehouse = Warehouse;
			}
		}

		/// <summary>
		/// Through the IFilterXPC interface, every code part and Factory read as null, and only
		/// Warehouse returns a value.
		/// </summary>
		string IFilterXPC.XpcClass {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcType {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcSize {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcMaterial {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcSubtype {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcExecution {
			get {
				return null;
			}
		}

		string IFilterXPC.XpcPressure {
			get {
				return null;
			}
		}

		string IFilterXPC.Factory {
			get {
				return null;
			}
		}

		string IFilterXPC.Warehouse {
            get
            {
				return this.Warehouse;
			}
		}
		#endregion
	}
}
