using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Result grid of a heat-exchanger calculation (ICalculation), the twin of
    /// ApplicationCalculation_Result: one row per result, the columns chosen in the column
    /// settings. Selecting a row fills the product data of the basket and raises
    /// OnProductSelector; the row menu adds the result to the basket or quotes it.
    /// </summary>
    public class Calculation_Result : UserControl
    {
        public delegate void OnAddToBasketHandler(object sender, EventArgs e, CalculationResult result);

        public delegate void OnProductSelectorHandler(object sender, EventArgs e, CalculationResult result);

        public delegate void OnQuoteCreateHandler(object sender, EventArgs e, CalculationResult result);

        public event EventHandler ClearResultData;

        public event OnQuoteCreateHandler OnQuoteCreate;

        public event OnAddToBasketHandler OnAddToBasket;

        public event OnProductSelectorHandler OnProductSelector;

        private ICalculation m_Calculation;

        /// <summary>
        /// The license is static, so setting it on one instance changes it for every instance.
        /// </summary>
        private static License m_License;

        private bool m_UpdatingResult;
        private bool m_ShowParallel;

        /// <summary>
        /// The result of the selected row. ClearResultTable sets it to null, and basket and quote
        /// then do nothing.
        /// </summary>
        internal CalculationResult crResult;

        private DataGridView dgvResults;
        private ContextMenuStrip columnsMenuStrip;
        private ContextMenuStrip cmsResultRows;

        public Calculation_Result()
        {
            DoubleBuffered = true;
            dgvResults = new DataGridView();
            dgvResults.Name = "dgvResults";
            dgvResults.Dock = DockStyle.Fill;
            dgvResults.AllowUserToAddRows = false;
            dgvResults.AllowUserToDeleteRows = false;
            dgvResults.ReadOnly = true;
            dgvResults.RowHeadersVisible = false;
            dgvResults.MultiSelect = false;
            dgvResults.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvResults.BackgroundColor = Color.White;
            dgvResults.CellMouseClick += new DataGridViewCellMouseEventHandler(dgvResults_CellMouseClick);
            dgvResults.KeyUp += new KeyEventHandler(dgvResults_KeyUp);
            dgvResults.Resize += new EventHandler(dgvResults_Resize);

            columnsMenuStrip = new ContextMenuStrip();
            columnsMenuStrip.Items.Add(FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.Columns", Settings.Default.WorkingLanguage, "Columns..."), null, columnsToolStripMenuItem_Click);
            columnsMenuStrip.Items.Add(FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.RestoreColumns", Settings.Default.WorkingLanguage, "Restore default"), null, restoreColumnsToolStripMenuItem_Click);

            cmsResultRows = new ContextMenuStrip();
            cmsResultRows.Items.Add(FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.AddToBasket", Settings.Default.WorkingLanguage, "Add to basket"), null, tsmiAddToBasket_Click);
            cmsResultRows.Items.Add(FormTranslator.Translate("SELDALIX.SSP.Calculation_Result.Quote", Settings.Default.WorkingLanguage, "Quote"), null, tsmiQuote_Click);

            Controls.Add(dgvResults);
        }

        internal License License
        {
            get { return m_License; }
            set { m_License = value; }
        }

        /// <summary>Assigning a calculation rebuilds the grid and selects its first result.</summary>
        internal ICalculation Calculation
        {
            get { return m_Calculation; }
            set
            {
                m_Calculation = value;
                CreateResult(true);
            }
        }

        /// <summary>Whether the grid shows the parallel units of the results (set when a result has more than one).</summary>
        public bool ShowParallel
        {
            get { return m_ShowParallel; }
            set { m_ShowParallel = value; }
        }

        public KeyValuePair<int, object> SelectedRowData
        {
            // Needs a current cell: with none it throws, unlike GetSelectedRowIndex, which returns
            // -1.
            get { return new KeyValuePair<int, object>(dgvResults.CurrentCell.RowIndex, dgvResults.Rows[dgvResults.CurrentCell.RowIndex].Tag); }
        }

        public bool HasResults()
        {
            return dgvResults.Rows.Count > 0;
        }

        /// <summary>The index in the calculation's Results of the selected row's result.</summary>
        public int GetSelectedRowIndex()
        {
            return GetSelectedRowIndex(true);
        }

        /// <summary>resultIndex: the index in Results; otherwise the row index in the grid.</summary>
        public int GetSelectedRowIndex(bool resultIndex)
        {
            if (dgvResults.CurrentCell == null)
                return -1;
            int row = dgvResults.CurrentCell.RowIndex;
            // Also -1 when the row's result is no longer in Results.
            return resultIndex ? m_Calculation.Results.IndexOf((CalculationResult)dgvResults.Rows[row].Tag) : row;
        }

        public void ParallelClear()
        {
            // Only this resets the flag. CreateResult sets it but never clears it.
            m_ShowParallel = false;
        }

        /// <summary>
        /// Builds the grid from the results: the model and the chosen columns that a result
        /// has, in the order of the column settings. selectFirst selects the first row; otherwise
        /// the row selected before stays selected.
        /// </summary>
        public void CreateResult(bool selectFirst)
        {
            // Read before ClearResultTable empties the grid.
            int selectedRow = !selectFirst && dgvResults.CurrentCell != null ? dgvResults.CurrentCell.RowIndex : 0;
            ClearResultTable();
            // With no results the grid is left without columns, and OnProductSelector is not
            // raised.
            if (m_Calculation == null || m_Calculation.Results.Count == 0)
                return;

            m_UpdatingResult = true;
            dgvResults.SuspendLayout();
            foreach (CalculationResult cr in m_Calculation.Results)
            {
                // A missing SI value compares false, so only a count above 1 shows the column.
                if (cr.OutputValues["ParallelUnits"] != null && cr.OutputValues["ParallelUnits"].SIValue > 1)
                    m_ShowParallel = true;
            }

            // The model column always comes first. ResultRowSelect and the warning tooltip find it
            // by the name "BPHE".
            AddColumn("BPHE", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Settings.Default.WorkingLanguage, "Heat exchanger"));
            List<string> columns = new List<string>();
            foreach (string name in SettingsTools.GetCalculationColumnsFromSettings(m_Calculation))
            {
                // Duplicate names are skipped, and PF is shown only when a license with the PF
                // feature is set.
                if (columns.Contains(name) || (name == "PF" && (m_License == null || !m_License.Features.Contains("PF"))))
                    continue;
                // Columns are decided from the first result alone. A column it cannot fill is left
                // out for every result.
                if (CellText(m_Calculation.Results[0], name) == null)
                    continue;
                columns.Add(name);
                SSPValue value = m_Calculation.Results[0].OutputValues[name];
                AddColumn(name, value == null ? name : HeaderText(value));
            }
            // The parallel column goes at the end when it is not already among the chosen columns.
            if (m_ShowParallel && !columns.Contains("ParallelUnits"))
            {
                columns.Add("ParallelUnits");
                AddColumn("ParallelUnits", HeaderText(m_Calculation.Results[0].OutputValues["ParallelUnits"]));
            }
            AddColumn("FillColumn", string.Empty).AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            foreach (CalculationResult cr in m_Calculation.Results)
            {
                List<object> cells = new List<object>();
                // The cell order must match the column order: model, chosen columns, then an empty
                // fill cell.
                cells.Add(cr.HeatExchanger.Alias);
                foreach (string name in columns)
                    cells.Add(CellText(cr, name));
                cells.Add(string.Empty);
                int row = dgvResults.Rows.Add(cells.ToArray());
                dgvResults.Rows[row].Tag = cr;
                dgvResults.Rows[row].ContextMenuStrip = cmsResultRows;
                if (cr.Warnings.Count > 0)
                    dgvResults.Rows[row].Cells["BPHE"].ToolTipText = cr.WarningText;
            }
            dgvResults.ResumeLayout();
            m_UpdatingResult = false;

            RecalculateResultWindow();
            // The old row is clamped to the last row, e.g. row 7 of a grid now holding 5 rows
            // becomes row 4.
            ResultRowSelect(Math.Min(selectedRow, dgvResults.Rows.Count - 1));
        }

        private DataGridViewColumn AddColumn(string name, string headerText)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.Name = name;
            column.HeaderText = headerText;
            // Rows are not sortable, so they stay in the order of Results.
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            column.HeaderCell.ContextMenuStrip = columnsMenuStrip;
            dgvResults.Columns.Add(column);
            return column;
        }

        private static string HeaderText(SSPValue value)
        {
            string text = string.IsNullOrEmpty(value.ShortText) ? value.Name : value.ShortText;
            // E.g. short text "Q" with unit "kW" gives "Q (kW)". Without a short text the value
            // name is used.
            return value.Unit != null ? string.Format("{0} ({1})", text, value.Unit.Name) : text;
        }

        /// <summary>
        /// The text of column name for a result: an output value, a fluid (its name, concentration,
        /// pressure, gas flag), the flow mode, the calculation type or a dimension; null when the
        /// result has no such column.
        /// </summary>
        private string CellText(CalculationResult cr, string name)
        {
            // An output value of the same name takes precedence over the named cases below.
            if (cr.OutputValues[name] != null)
                return cr.OutputValues[name].FormattedValue;
            switch (name)
            {
                case "Heat exchanger":
                    return cr.HeatExchanger.Alias;
                case "Calculation Type":
                    return cr.CalculationType != null ? cr.CalculationType.Text : string.Empty;
                case "Flow Mode":
                    return cr.CounterCurrent ? "Counter-Current" : "Co-Current";
                case "Weight":
                case "Length":
                case "Width":
                case "PPMeas":
                    // Without HeatExchangerData the dimension column is hidden, because null hides
                    // the column.
                    if (!(cr.UserData is HeatExchangerData))
                        return null;
                    // A dimension AddRange left out (no data) shows as an empty cell.
                    return FetchDimensionRange(cr, new List<KeyValuePair<string, string>>()).Find(kvp => kvp.Key == name).Value ?? string.Empty;
            }
            for (int i = 0; i < m_Calculation.FluidInputs.Count; i++)
            {
                // Fluids are matched to inputs by position: input 0 is "(S1)", e.g. "Pressure
                // (S1)". A result with fewer fluids skips the rest.
                global::SSP.Fluids.Fluid fluid = cr.Fluids.Count > i ? cr.Fluids[i].Fluid : null;
                string side = "(S" + Convert.ToString(i + 1) + ")";
                if (fluid == null)
                    continue;
                if (name == m_Calculation.FluidInputs[i].Name)
                    return fluid.HelpName;
                if (name == "Concentration " + side)
                    return fluid.Concentration.ToString();
                if (name == "Pressure " + side)
                    return fluid.Pressure.ToString();
                if (name == "Is Gas " + side)
                    return fluid.IsGAS.ToString();
            }
            return null;
        }

        /// <summary>
        /// Weight, length, width and plate-pack thickness (PPMeas) of the result's model from the
        /// product measurements (table CBEMeas), in the default units; a range is "min - max".
        /// </summary>
        internal static List<KeyValuePair<string, string>> FetchDimensionRange(CalculationResult CalcResult, List<KeyValuePair<string, string>> RangeInfoList)
        {
            HeatExchangerData data = (HeatExchangerData)CalcResult.UserData;
            // A set Xpc is split on '*' into the same seven positions as the separate parts:
            // class, type, size, material, subtype, execution, pressure.
            string[] xpc = data.Xpc != null ? data.Xpc.Split('*') : new string[] { data.XpcClass, data.XpcType, data.XpcSize, data.XpcMaterial, data.XpcSubtype, data.XpcExecution, data.XpcPressure };
            // Positions mapped to null (class, material and pressure) are not filtered on.
            string[] columns = { null, "Type", "Size", null, "Subtype", "Execution", null };
            StringBuilder selectString = new StringBuilder();
            for (int i = 0; i < columns.Length && i < xpc.Length; i++)
            {
                if (columns[i] == null || string.IsNullOrEmpty(xpc[i]))
                    continue;
                if (selectString.Length > 0)
                    selectString.Append("And ");
                // Quotes are doubled for the DataTable expression, e.g. O'B becomes 'O''B'.
                selectString.AppendFormat("{0}='{1}' ", columns[i], xpc[i].Replace("'", "''"));
            }
            DataTable cbeTable = Database.GetDatabase().Products.Tables["CBEMeas"];
            // Clone copies only the schema. The matching rows are imported below.
            DataTable newTable = cbeTable.Clone();
            // With nothing to filter on, the expression is empty and every row is taken.
            foreach (DataRow row in cbeTable.Select(selectString.ToString()))
            {
                newTable.ImportRow(row);
            }

            AddRange(RangeInfoList, "Weight", Utils.GetDimensionMaxMinRangeCalculated(CalcResult, newTable, "Weight"), true);
            AddRange(RangeInfoList, "Length", Utils.GetDimensionMaxMinRange(newTable, "A"), false);
            AddRange(RangeInfoList, "Width", Utils.GetDimensionMaxMinRange(newTable, "B"), false);
            AddRange(RangeInfoList, "PPMeas", Utils.GetCBEThicknessRange(CalcResult.OutputValues["Plates"].Value, newTable), false);
            return RangeInfoList;
        }

        private static void AddRange(List<KeyValuePair<string, string>> rangeInfoList, string name, string[] minMaxDim, bool weight)
        {
            // Nothing is added when the first entry is missing, so no pair exists for that name.
            if (minMaxDim.Length == 0 || string.IsNullOrEmpty(minMaxDim[0]))
                return;
            StringBuilder sb = new StringBuilder();
            // At most the first two entries (min, max) are used. With one of them empty, no " - "
            // is written.
            for (int i = 0; i < Math.Min(2, minMaxDim.Length); i++)
            {
                if (string.IsNullOrEmpty(minMaxDim[i]))
                    continue;
                // Converted with the current culture. Non-numeric text throws.
                double value = Convert.ToDouble(minMaxDim[i]);
                if (sb.Length > 0)
                    sb.Append(" - ");
                sb.Append(weight ? SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetValueInDefaultUnit(MeasuringSystem.Mass, value)
                    : SELDALIX.SSP.Utilities.HelpFunctions.HelpFunctions.GetLengthInDefaultUnit(MeasuringSystem.Mass, value));
            }
            rangeInfoList.Add(new KeyValuePair<string, string>(name, sb.ToString()));
        }

        /// <summary>
        /// Fills the basket's product data with the result of the row and raises
        /// OnProductSelector. Calls are ignored while the grid is being rebuilt.
        /// </summary>
        private void ResultRowSelect(int row)
        {
            if (m_UpdatingResult || row < 0 || row >= dgvResults.Rows.Count)
                return;
            dgvResults.CurrentCell = dgvResults["BPHE", row];
            crResult = (CalculationResult)dgvResults.Rows[row].Tag;
            // ProductData is shared through the type and is cleared and refilled on every
            // selection.
            Calculation_Basket.ProductData.Clear();
            Calculation_Basket.ProductData.DisplayName = m_Calculation.Name;
            Calculation_Basket.ProductData.HEDisplayName = crResult.HeatExchanger.Alias;
            Calculation_Basket.ProductData.MaxAllowedNoOfPlates = crResult.HeatExchanger.MaxPlates;
            Calculation_Basket.ProductData.ProdSelCalcResult = crResult;
            Calculation_Basket.ProductData.CalculationInputs = m_Calculation.InputValues;
            Calculation_Basket.ProductData.DimensionalDataForSelectedResult.Clear();
            // The cast selects the string overload of CreateMaxMinDimensionList.
            Utils.CreateMaxMinDimensionList(crResult, (string)null);
            if (OnProductSelector != null)
            {
                OnProductSelector(this, new EventArgs(), crResult);
            }
        }

        public bool ReloadSelectedRow()
        {
            // Falls back to row 0. With no rows ResultRowSelect ignores the call, yet true is
            // always returned.
            ResultRowSelect(dgvResults.CurrentCell != null ? dgvResults.CurrentCell.RowIndex : 0);
            return true;
        }

        public void UpdateWarningsAndProgressbar()
        {
        }

        /// <summary>Exported rows (the selected one, or all) are shown in silver.</summary>
        public void SetExportMarking(bool AllResults)
        {
            // Marking is never removed here. Rebuilding the grid drops it.
            for (int i = 0; i < dgvResults.Rows.Count; i++)
            {
                if (AllResults || (dgvResults.CurrentCell != null && i == dgvResults.CurrentCell.RowIndex))
                    dgvResults.Rows[i].DefaultCellStyle.BackColor = Color.Silver;
            }
        }

        public void ClearResultTable()
        {
            crResult = null;
            dgvResults.Rows.Clear();
            dgvResults.Columns.Clear();
        }

        /// <summary>The default units have changed: the values are shown again in them.</summary>
        public void UnitChanged()
        {
            CreateResult(false);
        }

        /// <summary>Shows the new unit of an input in the header of the column of the same name.</summary>
        public void UpdateResultGVHeaderTextUnit(SSPValue ChangedValue)
        {
            // Only a column whose name equals the input's name is updated.
            if (dgvResults.Columns.Contains(ChangedValue.Name) && ChangedValue.Unit != null)
            {
                string text = string.IsNullOrEmpty(ChangedValue.ShortText) ? ChangedValue.Name : ChangedValue.ShortText;
                dgvResults.Columns[ChangedValue.Name].HeaderText = string.Format("{0} ({1})", text, ChangedValue.Unit.Name);
            }
        }

        /// <summary>
        /// FillColumn takes up the width the other columns leave; when they overflow it is hidden
        /// and the grid scrolls horizontally.
        /// </summary>
        public void RecalculateResultWindow()
        {
            // Before the first CreateResult there is no FillColumn to adjust.
            if (!dgvResults.Columns.Contains("FillColumn"))
                return;
            int totalWidth = 0;
            foreach (DataGridViewColumn dgvc in dgvResults.Columns)
            {
                if (dgvc.Visible && dgvc.Name != "FillColumn")
                    totalWidth += dgvc.Width;
            }
            // E.g. columns 300 pixels wide in a 250 pixel client area overflow, so FillColumn is
            // hidden and both scroll bars are shown.
            bool overflow = totalWidth > dgvResults.ClientSize.Width;
            dgvResults.ScrollBars = overflow ? ScrollBars.Both : ScrollBars.Vertical;
            dgvResults.Columns["FillColumn"].Visible = !overflow;
        }

        private MainForm GetParentForm()
        {
            Control control = Parent;
            while (control != null && !(control is MainForm))
            {
                control = control.Parent;
            }
            // Null when the control is not hosted in a MainForm. The columns menu dereferences it.
            return control as MainForm;
        }

        private void columnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ColumnsSelection cs = new ColumnsSelection(m_License, "UserColumns", GetParentForm().PermittedCalculation);
            if (m_Calculation != null)
                cs.SelectedCalculationType = m_Calculation.Name;
            if (cs.ShowDialog() == DialogResult.OK)
                CreateResult(false);
        }

        /// <summary>The saved column list of this calculation is replaced by the defaults.</summary>
        private void restoreColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsTools.RemoveCalculationTypeIfExist(m_Calculation);
            // The removal is saved at once, not when the application closes.
            Settings.Default.Save();
            CreateResult(false);
        }

        private void tsmiAddToBasket_Click(object sender, EventArgs e)
        {
            if (OnAddToBasket != null && crResult != null)
            {
                // The basket receives the inputs as they are at the moment the item is added.
                Calculation_Basket.ProductData.CalculationInputs = m_Calculation.InputValues;
                OnAddToBasket(sender, e, crResult);
            }
        }

        private void tsmiQuote_Click(object sender, EventArgs e)
        {
            if (OnQuoteCreate != null && crResult != null)
            {
                OnQuoteCreate(sender, e, crResult);
            }
        }

        private void dgvResults_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on the header row (index -1) do not select.
            if (e.RowIndex >= 0)
                ResultRowSelect(e.RowIndex);
        }

        private void dgvResults_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && dgvResults.CurrentCell != null)
                ResultRowSelect(dgvResults.CurrentCell.RowIndex);
        }

        private void dgvResults_Resize(object sender, EventArgs e)
        {
            RecalculateResultWindow();
        }
    }
}
