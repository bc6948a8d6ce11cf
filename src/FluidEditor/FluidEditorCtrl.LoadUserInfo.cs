/*
 * Restricts key presses in numeric text boxes, pastes tab-separated clipboard text into the
 * gvFluid grid, binds the grid on load, maps column names to default units and fills the editor
 * from a saved fluid DataSet. The grid is bound through a BindingSource to a DataTable. The field
 * DT holds that table after LoadUserInfoNew builds it from the dataset's sample rows;
 * PasteClipboard reads it back from the grid's binding, edits grid cells and table rows together
 * and rebinds. After each rebinding, both methods copy the table values cell by cell into the grid
 * at matching column and row indexes. LoadUserInfoNew picks one of three column layouts from the
 * Category and Glide fields, and the grid's columns must already be in the order in which the
 * sample fields are listed for that layout.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Globalization;
using DataGridViewAutoFilter;

namespace SELDALIX.SSP.FluidEditor
{
    partial class FluidEditorCtrl : UserControl
    {
        #region  Generic
        /// <summary>
        /// Filters a key press on a TextBox so that only signed decimal text can be typed. A '+' or
        /// '-' passes when the caret is at position 0. A '.' or ',' passes only while the text
        /// holds neither separator. Digits and control keys such as Backspace pass, and any other
        /// key is marked handled and dropped. Example: with text "12.5", typing ',' finds a '.'
        /// already present, falls through to the last check and is rejected.
        /// </summary>
        private void ValidateTexBoxControl(object sender, KeyPressEventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            if (txtbox.Text.Length == -1)
                return;
            // SelectionStart is the caret position; the two sign checks below depend only on this
            // position, not on what the text already contains.
            int position = txtbox.SelectionStart;
            // For '+' Char
            if (position == 0)
            {
                char charPlus = Convert.ToChar("+");
                if (charPlus.ToString() == "+")
                {
                    if (charPlus == e.KeyChar)
                        return;
                }
            }

            // For '-' Char
            if (position == 0)
            {
                char charMinus = Convert.ToChar("-");
                if (charMinus.ToString() == "-")
                {
                    if (charMinus == e.KeyChar)
                        return;
                }
            }
            // '.' and ',' count as the same separator, so either is refused once the other is
            // present; a punctuation key that is neither falls through to the final check and is
            // rejected because it is not a number.
            if (Char.IsPunctuation(e.KeyChar))
            {
                if (txtbox.Text.IndexOf('.', 0) == -1 && txtbox.Text.IndexOf(',', 0) == -1)
                {
                    if ('.' == e.KeyChar)
                        return;
                }
                if (txtbox.Text.IndexOf(',', 0) == -1 && txtbox.Text.IndexOf('.', 0) == -1)
                {
                    if (',' == e.KeyChar)
                        return;
                }
            }

            // The early returns above are the only way a sign or separator survives; anything else
            // must be a number or a control character, otherwise Handled keeps the TextBox from
            // receiving it.
            if ((!Char.IsNumber(e.KeyChar)) && (!Char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard text into gvFluid from the first selected cell, one
        /// clipboard line per grid row and one tab field per column, writing both grid cells and
        /// the DataTable DT behind the grid. It then removes at most one surplus grid row, rebinds
        /// DT and copies every table value back into the grid. Fields are converted to each cell's
        /// ValueType with Convert.ChangeType, so non-numeric text in a double column fails.
        /// </summary>
        void PasteClipboard()
        {
            try
            {

                IDataObject iData = Clipboard.GetDataObject();
                string format = DataFormats.Text;

                string clippedVals = (string)(iData.GetData(format));
                // Clipboard content without text gives null here and ends the paste with nothing
                // changed.
                if (clippedVals == null) return;

                // Lines are split on '\n' only, so a trailing newline yields a final empty line,
                // which ends the loop below; e.g. "1\t2\n3\t4\n" gives three lines, of which the
                // first two are pasted.
                List<string> Lines = new List<string>(clippedVals.Split('\n'));

                if (gvFluid.CurrentCell != null)
                {
                    // By the code, colIndex holds the grid row index and advances once per pasted
                    // line, while rowIndex holds the starting grid column and stays fixed.
                    int colIndex = gvFluid.SelectedCells[0].RowIndex, rowIndex = gvFluid.SelectedCells[0].ColumnIndex;
                    // The grid must be bound through a BindingSource to a DataTable, as OnLoad and
                    // LoadUserInfoNew set it up, for this cast to yield the table.
                    DT = (gvFluid.DataSource as BindingSource).DataSource as DataTable;
                    DataGridViewCell cell;
                    bool bNewRw = false;

                    // Starting on the grid's new-row placeholder sends every pasted line down the
                    // append branch below, which has its own error message.
                    if (gvFluid.Rows[colIndex].IsNewRow)
                    {
                        bNewRw = true;
                    }
                    foreach (string line in Lines)
                    {
                        // RowCount is read on every pass because rows appended to DT can add grid
                        // rows through the binding; the loop stops once colIndex reaches it or at
                        // the first empty line.
                        if (colIndex >= gvFluid.RowCount || line.Length <= 0) break;
                        // Leading tabs are dropped, so a line copied with empty leading cells is
                        // shifted onto the start column; e.g. "\t\t5" pastes 5 into the selected
                        // column.
                        string newString = line.TrimStart('\t');
                        string[] dataArr = newString.Split('\t');

                        if (bNewRw)
                        {
                            try
                            {
                                // From the first column, the whole field array goes to Rows.Add,
                                // which fills table columns in order; more fields than table
                                // columns, or text a column's type cannot hold, make Add throw and
                                // end in the message below.
                                if (rowIndex == 0)
                                {
                                    DT.Rows.Add(dataArr);
                                    colIndex++;
                                }
                                else if (dataArr.Length == 1)
                                {
                                    // With one field the loop runs once: the value is converted to
                                    // the cell's type, written to the grid cell and to column
                                    // rowIndex of a fresh DataRow, and that row is appended.
                                    for (int iC = 0; iC < dataArr.GetLength(0); iC++)
                                    {
                                        if (rowIndex + iC < gvFluid.ColumnCount)
                                        {
                                            cell = gvFluid[rowIndex + iC, colIndex];
                                            DataRow dr = DT.NewRow();
                                            cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                            dr[rowIndex] = cell.Value;
                                            DT.Rows.Add(dr);
                                        }
                                    }
                                    colIndex++;
                                }
                                else
                                {
                                    // Several fields starting past the first column fill one new
                                    // DataRow from column rowIndex on; fields beyond the last grid
                                    // column are skipped, and table columns before rowIndex stay
                                    // empty.
                                    DataRow dr = DT.NewRow();
                                    for (int iC = 0; iC < dataArr.GetLength(0); iC++)
                                    {
                                        if (rowIndex + iC < gvFluid.ColumnCount)
                                        {
                                            cell = gvFluid[rowIndex + iC, colIndex];
                                            cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                            dr[rowIndex + iC] = cell.Value;
                                        }
                                    }
                                    DT.Rows.Add(dr);
                                    colIndex++;
                                }
                                // continue skips the update path below, so once the paste started
                                // on the new row every line is appended rather than overwriting
                                // existing rows.
                                continue;
                            }
                            catch
                            {
                                // Any exception while appending ends the paste here, not only a
                                // format error; rows already appended stay in DT and the rebinding
                                // at the end is skipped.
                                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.CopiedDataCannotBePasted",
                                    SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The copied data cannot be pasted.\n\n" +
                                    "Error in the copied data. Verify the datatype of the data and try again.")+"..", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }

                        // Over existing rows, a single field overwrites the cell while colIndex
                        // lies before the last grid row; on the last grid row the value is
                        // appended to DT as a new row instead.
                        if (dataArr.Length == 1)
                        {
                            for (int iC = 0; iC < dataArr.GetLength(0); iC++)
                            {
                                if (rowIndex + iC < gvFluid.ColumnCount)
                                {
                                    cell = gvFluid[rowIndex + iC, colIndex];
                                    if (colIndex < gvFluid.RowCount - 1)
                                    {
                                        cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                    }
                                    else
                                    {
                                        DataRow dr = DT.NewRow();
                                        cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                        dr[rowIndex] = cell.Value;
                                        DT.Rows.Add(dr);
                                    }
                                }

                            }
                            colIndex++;
                        }
                        else
                        {
                            // Several fields fill consecutive cells from the start column,
                            // stopping at the last grid column; a read-only cell keeps its value
                            // and the field meant for it is skipped, not moved to the next cell.
                            for (int iC = 0; iC < dataArr.GetLength(0); iC++)
                            {
                                if (rowIndex + iC >= gvFluid.ColumnCount) break;
                                cell = gvFluid[rowIndex + iC, colIndex]; if (!cell.ReadOnly)
                                {
                                    // A null cell value is taken to mean the grid row has no table
                                    // row behind it: a new DataRow is appended and the value is
                                    // written to DT's row at index colIndex, so grid and table row
                                    // indexes are expected to line up.
                                    if (cell.Value == null)
                                    {
                                        DataRow dr = DT.NewRow();
                                        DT.Rows.Add(dr);
                                        cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                        DT.Rows[colIndex][rowIndex + iC] = cell.Value;
                                    }
                                    else if (cell.Value.ToString() != dataArr[iC])
                                    {
                                        // Reached only when the cell's current text differs from
                                        // the field; e.g. a cell showing 1.5 and a field "1.5" are
                                        // left as they are.
                                        cell.Value = Convert.ChangeType(dataArr[iC], cell.ValueType);
                                    }
                                }
                            }
                            colIndex++;
                        }
                    }
                    // One surplus grid row is removed: after a new-row paste, the row at colIndex,
                    // just past the last pasted line, goes if the grid has more rows than DT;
                    // otherwise the row at colIndex + 1 goes if the grid has more than DT's rows
                    // plus one and DT is not empty.
                    if (bNewRw)
                    {
                        if (gvFluid.RowCount > DT.Rows.Count)
                        {
                            gvFluid.Rows.Remove(gvFluid.Rows[colIndex]);
                        }
                    }
                    else
                    {
                        if (gvFluid.RowCount > DT.Rows.Count + 1 && DT.Rows.Count != 0)
                        {
                            gvFluid.Rows.Remove(gvFluid.Rows[colIndex + 1]);
                        }
                    }
                    // A fresh BindingSource over DT replaces the grid's binding, and the nested
                    // loop writes each table value into the grid cell with the same column and row
                    // index, which assumes grid column i shows table column i.
                    BindingSource sBind = new BindingSource(DT, null);
                    gvFluid.DataSource = sBind;
                    for (int i = 0; i < gvFluid.ColumnCount; i++)
                    {
                        int iRowCount = 0;
                        foreach (DataRow item in DT.Rows)
                        {
                            gvFluid[i, iRowCount].Value = DT.Rows[iRowCount][i];
                            iRowCount++;
                        }
                    }
                }
            }
            catch (FormatException)
            {
                // Only FormatException, as Convert.ChangeType throws for text that is not a valid
                // number, is reported here; other exception types from the update path are not
                // caught by this method.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FormatDataAreTryingToPasteIsInvalidForTheSomeCells",
                    SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The format of the data which you are trying to paste is invalid for some of the cell(s). Please provide valid data and try again.")+"..", "Pressure Drop", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region load DataGridView

        /// <summary>
        /// Replaces the designer columns with columns generated from a DataTable that has one
        /// column per designer column, named by its header text, and gives each generated column a
        /// DataGridViewAutoFilterColumnHeaderCell built from its previous header cell.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                DataTable dtInit = new DataTable();
                dtInit.Columns.Clear();
                // Columns added by name alone are string-typed; two designer columns with the same
                // header text would make Add throw, ending in the empty catch below.
                for (int i = 0; i < gvFluid.Columns.Count; i++)
                {
                    dtInit.Columns.Add(gvFluid.Columns[i].HeaderText);
                }

                // The designer columns are cleared before binding so the grid shows only the
                // columns generated from dtInit.
                gvFluid.Columns.Clear();

                BindingSource bindingSource = new BindingSource(dtInit, null);
                gvFluid.DataSource = bindingSource;

                if (gvFluid.DataSource != null)
                {
                    foreach (DataGridViewColumn col in gvFluid.Columns)
                    {
                        col.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(col.HeaderCell);
                     }

                    // Fill mode spreads the columns over the grid's whole width.
                    gvFluid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                }
                // base.OnLoad raises the Load event; since it sits inside the try, an exception
                // earlier in this method means the event is not raised, and the catch discards
                // every exception without a message.
                base.OnLoad(e);
            }
            catch (Exception)
            {}
        }

         #endregion

        #region UnitsConvert

        /// <summary>
        /// Returns the name of the default unit for the quantity a column name mentions, or
        /// String.Empty when none of the listed words occur. The checks are independent and
        /// case-sensitive, and a later match overwrites an earlier one; e.g. a name containing both
        /// "Pressure" and "Density" yields the density group's default unit.
        /// </summary>
        private string DefaultUnitNameFromDatatable(string sColName)
        {
            string DefaultUnit = String.Empty;
            if (sColName.Contains("Temperature"))
            {
                DefaultUnit = Units.AllUnitGroups["Temperatures"].DefaultUnit.Name;
            }
            if (sColName.Contains("Pressure"))
            {
                DefaultUnit = Units.AllUnitGroups["Pressure"].DefaultUnit.Name;
            }
            if (sColName.Contains("Density"))
            {
                DefaultUnit = Units.AllUnitGroups["Density"].DefaultUnit.Name;
            }
            if (sColName.Contains("Heat Capacity"))
            {
                DefaultUnit = Units.AllUnitGroups["Heat capacity"].DefaultUnit.Name;
            }
            if (sColName.Contains("Conductivity"))
            {
                DefaultUnit = Units.AllUnitGroups["Thermal conductivity"].DefaultUnit.Name;
            }
            // Only the full phrase "Dynamic Viscosity" matches, so a name containing just
            // "Viscosity" gets no unit from this check.
            if (sColName.Contains("Dynamic Viscosity"))
            {
                DefaultUnit = Units.AllUnitGroups["Viscosity"].DefaultUnit.Name;
            }
            if (sColName.Contains("Latent Heat"))
            {
                DefaultUnit = Units.AllUnitGroups["Latent heat"].DefaultUnit.Name;
            }
            return DefaultUnit;
        }


        /// <summary>
        /// Converts a grid value to SI by looking up the unit in Units.AllUnits by CurrentUnitName
        /// alone and calling its ConvertToSI.
        /// </summary>
        double Unitconversionsforinput(string CurrentUnitName, string UnitGroupName, double gridoutputvalue)
        {
            Unit selectedUnit = Units.AllUnits[CurrentUnitName];
            gridoutputvalue = selectedUnit.ConvertToSI(gridoutputvalue);
            return gridoutputvalue;
        }

        #endregion

        #region Load information from dataset
        /// <summary>
        /// Fills the editor from a saved fluid. Text boxes come from the first UserInfo row, and
        /// numeric fields are parsed and, for categories other than LIQ, converted for display. The
        /// grid is rebuilt from UserSampleData in one of three layouts chosen by Category and
        /// Glide. Any exception, such as a missing table, column or row, shows the translated
        /// load-error message, and controls set before the failure keep their new values.
        /// </summary>
        private void LoadUserInfoNew(DataSet dsUserInfo)
        {
            try
            {
                // Rows[0] needs at least one UserInfo row; with none, the index throws and the
                // load-error message is shown.
                DataRow Content = dsUserInfo.Tables["UserInfo"].Rows[0];
                tbFluidName.Text = Content["HelpName"].ToString();
                tbReference.Text = Content["Reference"].ToString();
                tbApprovedBy.Text = Content["ApprovedBy"].ToString();
                tbChemicalForm.Text = Content["ChemicalForm"].ToString();
                tbCommonName.Text = Content["CommonName"].ToString();
                tbChemicalName.Text = Content["Chemical"].ToString();
                tbCondensedStrFormula.Text = Content["CondensedStructuralFormula"].ToString();
                tbGroup.Text = Content["Group"].ToString();
                tbCASNumber.Text = Content["CAS"].ToString();
                // When optional inputs were saved as checked, the flag and toolbar button are set
                // and the button's click handler is called directly; a DBNull value here makes
                // Convert.ToBoolean throw, leading to the load error.
                if (Convert.ToBoolean(Content["OptInputChecked"]))
                {
                    bOptInputChecked = true;
                    optionalInputsToolStripButton.Checked = true;
                    optionalInputsToolStripButton_Click(new object(), new EventArgs());
                }

                string defUnit = string.Empty;

                double ConvVal = 0.0;
                // double.TryParse sets ConvVal to 0 when the text does not parse, so an empty or
                // invalid field shows "0" and no value from the previous field carries over.
                double.TryParse(Content["MoleculatWeight"].ToString(), out ConvVal);
                defUnit = ConvVal.ToString();
                tbMolWeight.Text = defUnit;

                // For categories other than LIQ the stored critical temperature is lowered by
                // 273.15, the kelvin to degrees Celsius offset; e.g. 400 is shown as about 126.85,
                // while LIQ values are shown as stored.
                double.TryParse(Content["CriticalTemperature"].ToString(), out ConvVal);
                if (Content["Category"].ToString() != "LIQ")
                    ConvVal = ConvVal - 273.15;
                defUnit = ConvVal.ToString();
                tbCriticalTemp.Text = defUnit;

                // Non-LIQ critical pressures are divided by 100000, turning pascal into bar; e.g.
                // 4250000 is shown as 42.5.
                double.TryParse(Content["CriticalPressure"].ToString(), out ConvVal);
                if (Content["Category"].ToString() != "LIQ")
                    ConvVal = ConvVal / 100000;
                defUnit = ConvVal.ToString();
                tbCriticalPressure.Text = defUnit;

                // Velocity limits are shown as stored, with no conversion in any category.
                double.TryParse(Content["LiquidMaxVelocity"].ToString(), out ConvVal);
                defUnit = ConvVal.ToString();
                tbLiqMaxVelocity.Text = defUnit;

                double.TryParse(Content["VaporMaxVelocity"].ToString(), out ConvVal);
                defUnit = ConvVal.ToString();
                tbVaporMaxVelocity.Text = defUnit;

                double.TryParse(Content["LiquidWarningVelocity"].ToString(), out ConvVal);
                defUnit = ConvVal.ToString();
                tbLiqWarnVelocity.Text = defUnit;

                double.TryParse(Content["VaporWarningVelocity"].ToString(), out ConvVal);
                defUnit = ConvVal.ToString();
                tbVaporWarnVelocity.Text = defUnit;

                // Category LIQ selects the single-phase layout: the radio button's handler is
                // called directly before the button is checked, and the grid gets five columns of
                // liquid data.
                if (Content["Category"].ToString() == "LIQ")
                {
                    rbSingle_CheckedChanged(new object(), new EventArgs());
                    rbSingle.Checked = true;

                    DataView dvInSI = new DataView();
                    dvInSI.Table = dsUserInfo.Tables["UserSampleData"];
                    // ToTable(false, ...) copies only the named columns, in the listed order,
                    // keeping duplicate rows; a column missing from UserSampleData throws and
                    // leads to the load error.
                    DataTable dtInSI = dvInSI.ToTable(false, "Temperature", "DensityLiquid", "CpLiquid", "LamLiquid", "MuLiquid");
                    DT = new DataTable();

                    // DT's columns are double-typed and named after the grid's first five header
                    // texts, so the grid needs at least five columns here; column i of DT receives
                    // the i-th field listed above.
                    DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, Type.GetType("System.Double"));
                    DT.Columns.Add(dc);
                    dc = new DataColumn(gvFluid.Columns[1].HeaderText, Type.GetType("System.Double"));
                    DT.Columns.Add(dc);
                    dc = new DataColumn(gvFluid.Columns[2].HeaderText, Type.GetType("System.Double"));
                    DT.Columns.Add(dc);
                    dc = new DataColumn(gvFluid.Columns[3].HeaderText, Type.GetType("System.Double"));
                    DT.Columns.Add(dc);
                    dc = new DataColumn(gvFluid.Columns[4].HeaderText, Type.GetType("System.Double"));
                    DT.Columns.Add(dc);

                    foreach (DataRow dr in dtInSI.Rows)
                    {
                        // Each value's ToString text passes through string.Format, which returns
                        // text without format items unchanged, and DT's double columns convert it
                        // back when the row is added.
                        DT.Rows.Add(string.Format(CultureInfo.InvariantCulture, dr[0].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dr[1].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dr[2].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dr[3].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dr[4].ToString()));
                    }
                    // Rebinding and the cell-by-cell copy follow the same pattern as the end of
                    // PasteClipboard; gvFluid_SortCompare is then attached to the grid's
                    // SortCompare event.
                    BindingSource sBind = new BindingSource(DT, null);
                    gvFluid.DataSource = sBind;
                    for (int i = 0; i < gvFluid.ColumnCount; i++)
                    {
                        int iRowCount = 0;
                        foreach (DataRow item in DT.Rows)
                        {
                            gvFluid[i, iRowCount].Value = DT.Rows[iRowCount][i];
                            iRowCount++;
                        }
                    }
                    gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);
                }
                else
                {
                    // Other categories first unbind the grid and select the two-phase layout the
                    // same way; the Glide flag then picks ten columns without bubble pressure or
                    // eleven columns with it.
                    gvFluid.DataSource = null;
                    rbTwoPhase_CheckedChanged(new object(), new EventArgs());
                    rbTwoPhase.Checked = true;
                    if (!Convert.ToBoolean(Content["Glide"]))
                    {
                        rbWithoutTempGlide_CheckedChanged(new object(), new EventArgs());
                        rbWithoutTempGlide.Checked = true;

                        DataView dvInSI = new DataView();
                        dvInSI.Table = dsUserInfo.Tables["UserSampleData"];
                        // Ten fields from Temperature to MuVapor; the grid's first ten header
                        // texts name DT's columns in this order, so the grid needs at least ten
                        // columns.
                        DataTable dtInSI = dvInSI.ToTable(false, "Temperature", "DewPressure", "DensityLiquid", "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");
                        DT = new DataTable();

                        DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[1].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[2].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[3].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[4].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[5].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[6].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[7].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[8].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[9].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);

                        foreach (DataRow dr in dtInSI.Rows)
                        {
                            // Values are taken by column name rather than position, in the same
                            // order as the projection above.
                            DT.Rows.Add(string.Format(CultureInfo.InvariantCulture, dr["Temperature"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["DewPressure"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["DensityLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LatentHeat"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["CpLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["CpVapor"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LamLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LamVapor"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["MuLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["MuVapor"].ToString()));
                        }
                        BindingSource sBind = new BindingSource(DT, null);
                        gvFluid.DataSource = sBind;
                        for (int i = 0; i < gvFluid.ColumnCount; i++)
                        {
                            int iRowCount = 0;
                            foreach (DataRow item in DT.Rows)
                            {
                                gvFluid[i, iRowCount].Value = DT.Rows[iRowCount][i];
                                iRowCount++;
                            }
                        }
                        gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);
                    }
                    else
                    {
                        // With glide the layout gains BubPressure right after Temperature, making
                        // eleven columns, so the grid needs at least eleven.
                        rbWithTempGlide_CheckedChanged(new object(), new EventArgs());
                        rbWithTempGlide.Checked = true;

                        DataView dvInSI = new DataView();
                        dvInSI.Table = dsUserInfo.Tables["UserSampleData"];
                        DataTable dtInSI = dvInSI.ToTable(false, "Temperature", "BubPressure", "DewPressure", "DensityLiquid", "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");
                        DT = new DataTable();

                        DataColumn dc = new DataColumn(gvFluid.Columns[0].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[1].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[2].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[3].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[4].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[5].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[6].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[7].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[8].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[9].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        dc = new DataColumn(gvFluid.Columns[10].HeaderText, Type.GetType("System.Double"));
                        DT.Columns.Add(dc);
                        foreach (DataRow dr in dtInSI.Rows)
                        {
                            DT.Rows.Add(string.Format(CultureInfo.InvariantCulture, dr["Temperature"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["BubPressure"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["DewPressure"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["DensityLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LatentHeat"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["CpLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["CpVapor"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LamLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["LamVapor"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["MuLiquid"].ToString()),
                                string.Format(CultureInfo.InvariantCulture, dr["MuVapor"].ToString()));
                        }
                        BindingSource sBind = new BindingSource(DT, null);
                        gvFluid.DataSource = sBind;
                        for (int i = 0; i < gvFluid.ColumnCount; i++)
                        {
                            int iRowCount = 0;
                            foreach (DataRow item in DT.Rows)
                            {
                                gvFluid[i, iRowCount].Value = DT.Rows[iRowCount][i];
                                iRowCount++;
                            }
                        }

                        gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);
                    }
                }
            }
            catch (Exception)
            {
                // Every failure in this method, whatever its cause, is reported with this single
                // message.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FileLoadError",
                    SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Unable to load the file."), "Load error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion
    }
}
