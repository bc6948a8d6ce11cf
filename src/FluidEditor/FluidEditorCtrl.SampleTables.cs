/*
 * Moves fluid sample data between the grid gvFluid and the DataTable DT, and builds a one-row
 * DataTable of fluid header information from udfInfo. Three layouts are chosen by radio buttons:
 * rbSingle shows five grid columns, rbWithoutTempGlide shows one pressure column shared by bubble
 * and dew pressure, and the remaining mode shows each of DT's columns. GetUserSampleDataTable
 * appends grid rows to DT by column position. UserSampleDataTable then writes unit-converted
 * values into DT and unit names into the first row of DTUnits. Both table builders report any
 * exception in a message box and return null instead of a table.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SELDALIX.SSP.FluidEditor
{
    internal partial class FluidEditorCtrl : UserControl
    {
        /// <summary>
        /// Fills DT with converted grid values for the selected layout and returns DT itself, not a
        /// copy. It walks DT's columns while keeping a separate counter for the grid column that
        /// feeds each one. The actual writes happen in GetConvertedValue and
        /// GetConvertedValueForViscosity, which receive the column indices and the unit text parsed
        /// from the grid header.
        /// </summary>
        private DataTable UserSampleDataTable()
        {
            // Tracks which grid column feeds the current DT column. In single mode it skips the
            // columns that have no grid counterpart.
            int columnInDataGridView = 0;
            // Indexes the DataTable side. Each branch advances it on its own schedule, and the
            // grid and table indices stay aligned only as those schedules allow.
            int columnInDataTable = 0;

            // Pads DT with empty rows until it has one row per grid row, excluding the grid's last
            // row. For example, a grid showing three data rows plus the new-row placeholder has
            // Rows.Count 4, so DT is grown to 3 rows before any cell is written by index.
            while (DT.Rows.Count < this.gvFluid.Rows.Count-1)
            {
                DT.Rows.Add();
            }

            // In single mode the grid has no pressure, latent heat or vapor columns. Only
            // liquid-side DT columns are read from the grid.
            if (this.rbSingle.Checked)
            {
                for (int col = 0; col < DT.Columns.Count; col++)
                {
                	// These six DT columns have no grid column in single mode. They are filled
                	// with NaN, and the grid counter is not advanced for them.
                	if(DT.Columns[col].ColumnName.Equals("BubPressure") || 
                       DT.Columns[col].ColumnName.Equals("DewPressure") || 
                       DT.Columns[col].ColumnName.Equals("LatentHeat") || 
                       DT.Columns[col].ColumnName.Equals("CpVapor") || 
                       DT.Columns[col].ColumnName.Equals("LamVapor") || 
                       DT.Columns[col].ColumnName.Equals("MuVapor")){
                		
                    	// Writes NaN into every padded row of the column, marking the value as
                    	// absent rather than zero.
                    	for (int row = 0; row < this.gvFluid.Rows.Count-1; row++)
                    	{
                            DT.Rows[row][col] = Double.NaN;
                    	}
                	}
                    else 
                	{
                        // Takes the unit from the header text after the first '[' and drops any
                        // ']'. For example, "Density [kg/m3]" gives "kg/m3". A header with no '['
                        // makes IndexOf return -1, so the substring starts at 0 and the whole
                        // header text is used.
                        var propname = gvFluid.Columns[columnInDataGridView].HeaderText.Substring(gvFluid.Columns[columnInDataGridView].HeaderText.IndexOf('[') + 1).Replace("]","");
                        Unit u_fromdisplay = Units.AllUnits[propname];
 
                        // Records the unit name for this column in the first row of DTUnits. That
                        // row must already exist.
                        DTUnits.Rows[0][columnInDataTable] = u_fromdisplay.Name;
                        // Viscosity needs its own conversion only when the kinematic option is
                        // selected. Other columns, and dynamic viscosity, go through
                        // GetConvertedValue.
                        if (DT.Columns[col].ColumnName.Equals("MuLiquid")&& this.rbKinematic.Checked)
            			{
                            // The value 1 tells the viscosity conversion that the single-mode
                            // layout is active. The other branches pass 2 and 3.
                            int rb_pos = 1;
                            GetConvertedValueForViscosity(propname,u_fromdisplay,columnInDataGridView,rb_pos,col);
                		}
               			else
                		{
                			GetConvertedValue(col,columnInDataGridView,propname);
                		}
                        // Advances only after a displayed column has been consumed, so the grid
                        // counter lags the DT index by the number of NaN columns already passed.
                        columnInDataGridView++;
                	}
                    // Advances for every DT column, so in this branch columnInDataTable always
                    // equals col.
                    columnInDataTable++;

                }
            }
            else if (this.rbWithoutTempGlide.Checked)
            {
                // In this layout the grid has one pressure column, at index 1, for both bubble and
                // dew pressure.
                for (int col = 0; col < DT.Columns.Count; col++)
                {
                    // For BubPressure the source is fixed at grid column 1, whatever the counter
                    // holds.
                    if(DT.Columns[col].ColumnName.Equals("BubPressure"))
                    {
                        var propname = gvFluid.Columns[1].HeaderText.Substring(gvFluid.Columns[1].HeaderText.IndexOf('[') + 1).Replace("]", "");
                        Unit u_fromdisplay = Units.AllUnits[propname];
                        // Stores the pressure unit at the current DataTable index, which has not
                        // been advanced for this column.
                        DTUnits.Rows[0][columnInDataTable] = u_fromdisplay.Name;
                        // Passes a fixed 1 as the first argument and the current counter as the
                        // grid column. The counter is not advanced afterwards, so the next DT
                        // column reads the same grid column.
                        GetConvertedValue(1,columnInDataTable,propname);
                    }
                    else 
                    {
                        // Here columnInDataTable is used as the grid column index. It trails col
                        // by one for every BubPressure column already passed, and that is how the
                        // shared pressure column is reused.
                        var propname = gvFluid.Columns[columnInDataTable].HeaderText.Substring(gvFluid.Columns[columnInDataTable].HeaderText.IndexOf('[') + 1).Replace("]", "");
                        // In this layout both liquid and vapor viscosity are shown, so both go
                        // through the kinematic conversion when it is selected.
                        if((DT.Columns[col].ColumnName.Equals("MuLiquid") || DT.Columns[col].ColumnName.Equals("MuVapor")) && this.rbKinematic.Checked)
                            {
                                Unit u_fromdisplay = Units.AllUnits[propname];
                                // Writes the unit name at the DT index col rather than at the
                                // counter.
                                DTUnits.Rows[0][col] = u_fromdisplay.Name;
                                // 2 identifies the layout without temperature glide to the
                                // viscosity conversion.
                                int rb_pos=2;
                                GetConvertedValueForViscosity(propname,u_fromdisplay,columnInDataTable,rb_pos,col);
                            }
                        else
                        {
                            GetConvertedValue(col,columnInDataTable,propname);
                        }
                        // Advances only in the non-BubPressure branch, which keeps the one-column
                        // offset described above.
                        columnInDataTable++;
                    }
                }
            }
            else
            {
                // In the full layout every DT column has its own grid column. Both indices advance
                // together in the loop header, so grid column n feeds DT column n.
                for (int col = 0; col < DT.Columns.Count; columnInDataTable++, col++)
                {
                    // Same header parsing as above. For example, "Pressure [bar]" yields "bar" as
                    // the lookup key.
                    var propname = gvFluid.Columns[columnInDataTable].HeaderText.Substring(gvFluid.Columns[columnInDataTable].HeaderText.IndexOf('[') + 1).Replace("]", "");
                    if((DT.Columns[col].ColumnName.Equals("MuLiquid") || DT.Columns[col].ColumnName.Equals("MuVapor")) && this.rbKinematic.Checked)
                        {
                            Unit u_fromdisplay = Units.AllUnits[propname];
                            DTUnits.Rows[0][columnInDataTable] = u_fromdisplay.Name;
                            // 3 identifies the full layout to the viscosity conversion.
                            int rb_pos=3;
                            GetConvertedValueForViscosity(propname,u_fromdisplay,columnInDataTable,rb_pos,col);
                        }
                    else
                    {
                        GetConvertedValue(col,columnInDataTable,propname);
                    }
                }
            }
            // Returns the shared DT instance that this method has just padded and filled.
            return DT;
        }

        /// <summary>
        /// Builds a fresh table named "UserInfo" with 23 typed columns and a single row taken from
        /// the udfInfo fields. AcceptChanges leaves that row unchanged rather than added. On any
        /// exception it shows an error box and returns null, so callers must handle a null result.
        /// </summary>
        private DataTable GetUserInfoDataTable()
        {
            try{
            DataTable HFSFileProperties = new DataTable();
            HFSFileProperties.TableName = "UserInfo";

            // Each column type is resolved from its type name. The order of these Columns.Add
            // calls must match the positional value list passed to Rows.Add below.
            DataColumn col = new DataColumn("FluidID", Type.GetType("System.Int32"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("HelpName", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Category", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Glide", Type.GetType("System.Boolean"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("ChemicalForm", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Reference", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("ApprovedBy", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Group", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("CommonName", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Chemical", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("CondensedStructuralFormula", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("CAS", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Enthalpy", Type.GetType("System.Boolean"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("Date", Type.GetType("System.String"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("TK_Freeze", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("LiquidWarningVelocity", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("VaporWarningVelocity", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("LiquidMaxVelocity", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("VaporMaxVelocity", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("MoleculatWeight", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("CriticalTemperature", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("CriticalPressure", Type.GetType("System.Double"));
            HFSFileProperties.Columns.Add(col);

            col = new DataColumn("OptInputChecked", Type.GetType("System.Boolean"));
            HFSFileProperties.Columns.Add(col);

            // Values are matched to columns by position, not by name. Inserting or reordering a
            // column here or above without the matching change in the other shifts every later
            // value into the wrong column, or fails when a value cannot be converted to that
            // column's type.
            HFSFileProperties.Rows.Add(udfInfo.fluidid, udfInfo.helpname, udfInfo.category, udfInfo.glide, udfInfo.chemicalform, udfInfo.reference,
            udfInfo.approvedby, udfInfo.group, udfInfo.commonname, udfInfo.chemicalname, udfInfo.condensedstructuralformula, udfInfo.casenumber, udfInfo.enthalpy,
            udfInfo.date, udfInfo.tk_freeze, udfInfo.liquidwarningvelocity, udfInfo.vaporwarningvelocity, udfInfo.liquidmaxvelocity, udfInfo.vapormaxvelocity,
            udfInfo.mw, udfInfo.tc, udfInfo.pc, udfInfo.bOptIPChecked);
            // Commits the new row, so it carries an unchanged state instead of an added one.
            HFSFileProperties.AcceptChanges();

            return HFSFileProperties;

            }
            catch (Exception Ex)
            {
                // Any failure while building the table ends up here. The caption is translated
                // into the working language, and null goes back to the caller.
                MessageBox.Show("Error:" + Ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Appends one DT row for each grid row that has a value in its first column, mapping grid
        /// cells by position according to the selected layout. DT is not cleared here, so rows
        /// accumulate on top of any existing content. Returns DT, or null after an error message.
        /// </summary>
        private DataTable GetUserSampleDataTable()
        {
            try
            {
                // Set when the current row's first cell is blank, which causes that row to be
                // skipped.
                bool bRowCheck = false;
                if (rbSingle.Checked)
                {
                    // The grid's new-row placeholder is skipped, and so is any row with no
                    // formatted value in column 0.
                    foreach (DataGridViewRow row in this.gvFluid.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            bRowCheck = false;
                            // Only the cell at column index 0 affects the flag. The other cells
                            // are visited but not tested.
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.ColumnIndex == 0)
                                {
                                    if (cell.FormattedValue == null || String.IsNullOrEmpty(cell.FormattedValue.ToString()))
                                    {
                                        bRowCheck = true;
                                    }
                                }
                            }
                            if (!bRowCheck)
                            {
                                // The row is created from DT's schema and added only after all its
                                // fields are set.
                                DataRow newRow = DT.NewRow();

                                // Looks up the cell through the name of its own column, which
                                // resolves to cell 0 itself. If the formatted value is null or an
                                // empty string, the value comes from GetEditedFormattedValue;
                                // otherwise the displayed formatted value is stored.
                                newRow["Temperature"] = (row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[0].OwningColumn.Name) : row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue;
                                // Single mode has no pressure, latent heat or vapor inputs, so
                                // these six fields are stored as 0. UserSampleDataTable later
                                // overwrites them with NaN.
                                newRow["BubPressure"] = 0;
                                newRow["DewPressure"] = 0;
                                // Grid columns 1 to 4 in this layout feed DensityLiquid, CpLiquid,
                                // LamLiquid and MuLiquid, in that order.
                                newRow["DensityLiquid"] = (row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[1].OwningColumn.Name) : row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue;
                                newRow["LatentHeat"] = 0;
                                newRow["CpLiquid"] = (row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[2].OwningColumn.Name) : row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue;
                                newRow["CpVapor"] = 0;
                                newRow["LamLiquid"] = (row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[3].OwningColumn.Name) : row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue;
                                newRow["LamVapor"] = 0;
                                newRow["MuLiquid"] = (row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[4].OwningColumn.Name) : row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue;
                                newRow["MuVapor"] = 0;
                                DT.Rows.Add(newRow);
                            }
                        }
                    }
                }
                else if (rbWithoutTempGlide.Checked)
                {
                    // Same row filtering as single mode, but with ten grid columns, one of them a
                    // shared pressure column.
                    foreach (DataGridViewRow row in this.gvFluid.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            bRowCheck = false;
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.ColumnIndex == 0)
                                {
                                    if (cell.FormattedValue == null || String.IsNullOrEmpty(cell.FormattedValue.ToString()))
                                    {
                                        bRowCheck = true;
                                    }
                                }
                            }
                            if (!bRowCheck)
                            {
                                DataRow newRow = DT.NewRow();
                                newRow["Temperature"] = (row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[0].OwningColumn.Name) : row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue;
                                // Grid column 1 is written to both DewPressure and BubPressure, so
                                // both hold the same value in this layout.
                                newRow["DewPressure"] = (row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[1].OwningColumn.Name) : row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue;
                                newRow["BubPressure"] = (row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[1].OwningColumn.Name) : row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue;
                                // The rest of the mapping follows on from grid column 2, with each
                                // grid index one below its position in the full layout.
                                newRow["DensityLiquid"] = (row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[2].OwningColumn.Name) : row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue;
                                newRow["LatentHeat"] = (row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[3].OwningColumn.Name) : row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue;
                                newRow["CpLiquid"] = (row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[4].OwningColumn.Name) : row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue;
                                newRow["CpVapor"] = (row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[5].OwningColumn.Name) : row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue;
                                newRow["LamLiquid"] = (row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[6].OwningColumn.Name) : row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue;
                                newRow["LamVapor"] = (row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[7].OwningColumn.Name) : row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue;
                                newRow["MuLiquid"] = (row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[8].OwningColumn.Name) : row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue;
                                newRow["MuVapor"] = (row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[9].OwningColumn.Name) : row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue;
                                DT.Rows.Add(newRow);
                            }
                        }
                    }
                }
                else
                {
                    // Full layout, with eleven grid columns and no shared fields.
                    foreach (DataGridViewRow row in this.gvFluid.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            bRowCheck = false;
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if (cell.ColumnIndex == 0)
                                {
                                    if (cell.FormattedValue == null || String.IsNullOrEmpty(cell.FormattedValue.ToString()))
                                    {
                                        bRowCheck = true;
                                    }
                                }
                            }
                            if (!bRowCheck)
                            {
                                DataRow newRow = DT.NewRow();
                                newRow["Temperature"] = (row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[0].OwningColumn.Name) : row.Cells[row.Cells[0].OwningColumn.Name].FormattedValue;
                                // Grid column 2 feeds DewPressure and column 1 feeds BubPressure.
                                // The statements are written out of order, but the index mapping
                                // is what counts.
                                newRow["DewPressure"] = (row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[2].OwningColumn.Name) : row.Cells[row.Cells[2].OwningColumn.Name].FormattedValue;
                                newRow["BubPressure"] = (row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[1].OwningColumn.Name) : row.Cells[row.Cells[1].OwningColumn.Name].FormattedValue;
                                // From here on, grid column n feeds the field at the same position
                                // in the full layout, ending with MuVapor at column 10.
                                newRow["DensityLiquid"] = (row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[3].OwningColumn.Name) : row.Cells[row.Cells[3].OwningColumn.Name].FormattedValue;
                                newRow["LatentHeat"] = (row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[4].OwningColumn.Name) : row.Cells[row.Cells[4].OwningColumn.Name].FormattedValue;
                                newRow["CpLiquid"] = (row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[5].OwningColumn.Name) : row.Cells[row.Cells[5].OwningColumn.Name].FormattedValue;
                                newRow["CpVapor"] = (row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[6].OwningColumn.Name) : row.Cells[row.Cells[6].OwningColumn.Name].FormattedValue;
                                newRow["LamLiquid"] = (row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[7].OwningColumn.Name) : row.Cells[row.Cells[7].OwningColumn.Name].FormattedValue;
                                newRow["LamVapor"] = (row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[8].OwningColumn.Name) : row.Cells[row.Cells[8].OwningColumn.Name].FormattedValue;
                                newRow["MuLiquid"] = (row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[9].OwningColumn.Name) : row.Cells[row.Cells[9].OwningColumn.Name].FormattedValue;
                                newRow["MuVapor"] = (row.Cells[row.Cells[10].OwningColumn.Name].FormattedValue == null || (string)row.Cells[row.Cells[10].OwningColumn.Name].FormattedValue == "") ? GetEditedFormattedValue(row, row.Cells[10].OwningColumn.Name) : row.Cells[row.Cells[10].OwningColumn.Name].FormattedValue;
                                DT.Rows.Add(newRow);
                            }
                        }
                    }
                }
                // Returns DT, which is also the table UserSampleDataTable fills in place.
                return DT;
            }
            catch (Exception Ex)
            {
                // Any failure while reading cells or adding rows is reported with a translated
                // caption. The caller receives null instead of the partly filled DT.
                MessageBox.Show("Error:" + Ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Disposes the components container only on an explicit dispose, not during finalization.
        /// The base call must run in both cases so the control's own resources are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
