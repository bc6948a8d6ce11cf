/*
 * Fills the fluid editor from a DataSet of user fluid data and copies grid values back out,
 * keeping the value grid gvFluid, its bound table DT and the unit table DTUnits in step.
 * LoadUserInfoNewWithUnitType writes the scalar fields and picks a single-phase or two-phase
 * layout (with or without glide) from the row's Category and Glide values. It then builds DT with
 * captions taken from the grid headers, each with its bracketed unit swapped for the stored one,
 * and binds DT to gvFluid. ConvertViscosityUnits walks the viscosity cells and calls
 * UpdateUnitTextViscosity, which brings a value and its row's density to SI before dividing or
 * multiplying them. GetConvertedValue and GetConvertedValueForViscosity write converted grid
 * values into DT. UserSampleData copies the grid into DT and the unit names into DTUnits, mapping
 * grid columns to DT columns by the selected phase mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;


using System.Globalization;

using DataGridViewAutoFilter;

using SELDALIX.SSP;


namespace SELDALIX.SSP.FluidEditor
{
    internal partial class FluidEditorCtrl : UserControl
    {
        // Loads the User Information New With Unit Type
        private void LoadUserInfoNewWithUnitType(DataSet dsUserInfo)
        {
            // Any exception in the load, such as a missing table or column or an empty Rows
            // collection, is caught at the end and shown in a message box. Fields set before the
            // failure keep their new values.
            try
            {
                // Only the first UserInfo row is read. An empty table throws here and goes
                // straight to the message box.
                DataRow dR = dsUserInfo.Tables["UserInfo"].Rows[0];
                tbFluidName.Text = dR["HelpName"].ToString();
                tbReference.Text = dR["Reference"].ToString();
                tbApprovedBy.Text = dR["ApprovedBy"].ToString();
                tbChemicalForm.Text = dR["ChemicalForm"].ToString();
                tbCommonName.Text = dR["CommonName"].ToString();
                tbChemicalName.Text = dR["Chemical"].ToString();
                tbCondensedStrFormula.Text = dR["CondensedStructuralFormula"].ToString();
                tbGroup.Text = dR["Group"].ToString();
                tbCASNumber.Text = dR["CAS"].ToString();
                // Convert.ToBoolean throws on DBNull, so a null OptInputChecked ends the load here
                // and shows the error box.
                if (Convert.ToBoolean(dR["OptInputChecked"]))
                {
                    bOptInputChecked = true;
                    optionalInputsToolStripButton.Checked = true;
                    // The toolbar button is set to checked first and its click handler is then
                    // called directly with a dummy sender, so the handler sees the checked state
                    // as if the user had clicked it.
                    optionalInputsToolStripButton_Click(new object(), new EventArgs());

                }
                string sOutValue = String.Empty;
                double dTestValue = 0.00;
                // TryParse always assigns its out argument and uses the current culture. Text that
                // does not parse therefore shows as "0" and does not keep the previous field's
                // number.
                double.TryParse(dR["MoleculatWeight"].ToString(), out dTestValue);
                sOutValue = dTestValue.ToString();
                tbMolWeight.Text = sOutValue;

                double.TryParse(dR["CriticalTemperature"].ToString(), out dTestValue);
                // Any Category other than exactly "LIQ" has 273.15 subtracted, so a stored 373.15
                // is shown as 100. LIQ values are shown as stored.
                if (dR["Category"].ToString() != "LIQ")
                {
                    dTestValue = dTestValue - 273.15;
                }
                sOutValue = dTestValue.ToString();
                tbCriticalTemp.Text = sOutValue;

                double.TryParse(dR["CriticalPressure"].ToString(), out dTestValue);
                // The same Category test scales non-LIQ pressure down by 100000, so a stored
                // 4000000 is shown as 40.
                if (dR["Category"].ToString() != "LIQ")
                {
                    dTestValue = dTestValue / 100000;
                }

                sOutValue = dTestValue.ToString();
                tbCriticalPressure.Text = sOutValue;

                double.TryParse(dR["LiquidMaxVelocity"].ToString(), out dTestValue);
                sOutValue = dTestValue.ToString();
                tbLiqMaxVelocity.Text = sOutValue;

                double.TryParse(dR["VaporMaxVelocity"].ToString(), out dTestValue);
                sOutValue = dTestValue.ToString();
                tbVaporMaxVelocity.Text = sOutValue;

                double.TryParse(dR["LiquidWarningVelocity"].ToString(), out dTestValue);
                sOutValue = dTestValue.ToString();
                tbLiqWarnVelocity.Text = sOutValue;

                double.TryParse(dR["VaporWarningVelocity"].ToString(), out dTestValue);
                sOutValue = dTestValue.ToString();
                tbVaporWarnVelocity.Text = sOutValue;

                // Only the MuLiquid unit in the first UserSampleUnits row decides the viscosity
                // mode. The test is a case-sensitive "St" substring, so "cSt" selects kinematic
                // and a unit without "St" selects dynamic.
                if (dsUserInfo.Tables["UserSampleUnits"].Rows[0]["MuLiquid"].ToString().Contains("St"))
                {
                    rbKinematic.Checked = true;
                }
                else
                {
                    rbDynamic.Checked = true;
                }
                // "LIQ" gives the five-column single-phase table. Every other category goes to the
                // two-phase branch.
                if (dR["Category"].ToString() == "LIQ") // Single Phase
                {
                    // The CheckedChanged handler is called directly before Checked is set, and
                    // before the grid headers are read below to build DT's captions.
                    rbSingle_CheckedChanged(new object(), new EventArgs());
                    rbSingle.Checked = true;

                    DataView dView = new DataView();
                    dView.Table = dsUserInfo.Tables["UserSampleData"];
                    // ToTable(false, ...) projects just these columns in this order, so position i
                    // here lines up with position i in dTableUnits and with grid column i.
                    DataTable dTable = dView.ToTable(false, "Temperature", "DensityLiquid", "CpLiquid", "LamLiquid", "MuLiquid");

                    DataView dViewCaption = new DataView();
                    dViewCaption.Table = dsUserInfo.Tables["UserSampleUnits"];
                    DataTable dTableUnits = dViewCaption.ToTable(false, "Temperature", "DensityLiquid", "CpLiquid", "LamLiquid", "MuLiquid");

                    // DT is replaced, not cleared. Each caption is grid column i's header with its
                    // unit swapped for the stored one, so gvFluid needs at least five columns with
                    // a "[...]" unit at this point. Two identical captions would make Columns.Add
                    // throw.
                    DT = new DataTable();
                    DataColumn dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 0, dTableUnits.Rows[0][0].ToString()));
                    DT.Columns.Add(dColumn);
                    dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 1, dTableUnits.Rows[0][1].ToString()));
                    DT.Columns.Add(dColumn);
                    dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 2, dTableUnits.Rows[0][2].ToString()));
                    DT.Columns.Add(dColumn);
                    dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 3, dTableUnits.Rows[0][3].ToString()));
                    DT.Columns.Add(dColumn);
                    dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 4, dTableUnits.Rows[0][4].ToString()));
                    DT.Columns.Add(dColumn);
                    // Every cell is added as text: ToString uses the current culture, and
                    // string.Format with no arguments returns that text as it is, so DT's columns
                    // hold strings.
                    foreach (DataRow dRow in dTable.Rows)
                    {
                        DT.Rows.Add(new string[] { string.Format(CultureInfo.InvariantCulture, dRow[0].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dRow[1].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dRow[2].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dRow[3].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dRow[4].ToString()) });
                    }
                    BindingSource bSrc = new BindingSource(DT, null);
                    gvFluid.DataSource = bSrc;

                    // The test is true right after the assignment above. Each header cell is
                    // wrapped in an auto-filter header cell built from the existing one.
                    if (gvFluid.DataSource != null)
                    {
                        foreach (DataGridViewColumn c in gvFluid.Columns)
                        {
                            c.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(c.HeaderCell);
                        }
                        // Fill mode makes the columns share the grid's width.
                        gvFluid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    }
                    // The handler is added with += on every load, so after n loads
                    // gvFluid_SortCompare is subscribed n times.
                    gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);

                }
                else // Two Phase
                {
                    // The grid is unbound before the phase handlers run and before its headers are
                    // read for the new captions.
                    gvFluid.DataSource = null;
                    rbTwoPhase_CheckedChanged(new object(), new EventArgs());
                    rbTwoPhase.Checked = true;
                    // Glide false builds a ten-column table (indexes 0 to 9). Glide true builds an
                    // eleven-column table (0 to 10).
                    if (Convert.ToBoolean(dR["Glide"]) == false) // Without Temperature Glide
                    {
                        rbWithoutTempGlide_CheckedChanged(new object(), new EventArgs()); 
                        rbWithoutTempGlide.Checked = true;

                        DataView dView = new DataView();
                        dView.Table = dsUserInfo.Tables["UserSampleData"];
                        DataTable dTable = dView.ToTable(false, "Temperature", "BubPressure", "DewPressure", "DensityLiquid"
                            , "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");

                        DataView dViewCaption = new DataView();
                        dViewCaption.Table = dsUserInfo.Tables["UserSampleUnits"];
                        DataTable dTableUnits = dViewCaption.ToTable(false, "Temperature", "BubPressure", "DewPressure", "DensityLiquid"
                            , "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");
 
                        // Captions come from grid columns 0 to 9 and units from dTableUnits
                        // positions 0 to 9. Those positions include BubPressure and leave out
                        // MuVapor.
                        DT = new DataTable();
                        DataColumn dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 0, dTableUnits.Rows[0][0].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 1, dTableUnits.Rows[0][1].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 2, dTableUnits.Rows[0][2].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 3, dTableUnits.Rows[0][3].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 4, dTableUnits.Rows[0][4].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 5, dTableUnits.Rows[0][5].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 6, dTableUnits.Rows[0][6].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 7, dTableUnits.Rows[0][7].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 8, dTableUnits.Rows[0][8].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 9, dTableUnits.Rows[0][9].ToString()));
                        DT.Columns.Add(dColumn);
                        foreach (DataRow dRow in dTable.Rows)
                        {
                            // Row values are picked by name and BubPressure is left out. The ten
                            // values land in DT in this order: Temperature, DewPressure,
                            // DensityLiquid, LatentHeat, CpLiquid, CpVapor, LamLiquid, LamVapor,
                            // MuLiquid, MuVapor.
                            DT.Rows.Add(new string[] { string.Format(CultureInfo.InvariantCulture,dRow["Temperature"].ToString()),
                            string.Format(CultureInfo.InvariantCulture, dRow["DewPressure"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["DensityLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LatentHeat"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["CpLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["CpVapor"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LamLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LamVapor"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["MuLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["MuVapor"].ToString()) });
                        }
                        BindingSource bSrc = new BindingSource(DT, null);
                        gvFluid.DataSource = bSrc;


                        if (gvFluid.DataSource != null)
                        {
                            foreach (DataGridViewColumn c in gvFluid.Columns)
                            {
                                c.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(c.HeaderCell);
                            }
                            gvFluid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                        }
                        gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);

                    }
                    else // With Temperature Glide
                    {
                        // In the glide layout all eleven projected columns are used, so DT column
                        // i, grid column i and unit i match one to one.
                        rbWithTempGlide_CheckedChanged(new object(), new EventArgs());
                        rbWithTempGlide.Checked = true;

                        DataView dView = new DataView();
                        dView.Table = dsUserInfo.Tables["UserSampleData"];
                        DataTable dTable = dView.ToTable(false, "Temperature", "BubPressure", "DewPressure", "DensityLiquid"
                            , "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");

                        DataView dViewCaption = new DataView();
                        dViewCaption.Table = dsUserInfo.Tables["UserSampleUnits"];
                        DataTable dTableUnits = dViewCaption.ToTable(false, "Temperature", "BubPressure", "DewPressure", "DensityLiquid"
                            , "LatentHeat", "CpLiquid", "CpVapor", "LamLiquid", "LamVapor", "MuLiquid", "MuVapor");

                        DT = new DataTable();
                        DataColumn dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 0, dTableUnits.Rows[0][0].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 1, dTableUnits.Rows[0][1].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 2, dTableUnits.Rows[0][2].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 3, dTableUnits.Rows[0][3].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 4, dTableUnits.Rows[0][4].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 5, dTableUnits.Rows[0][5].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 6, dTableUnits.Rows[0][6].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 7, dTableUnits.Rows[0][7].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 8, dTableUnits.Rows[0][8].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 9, dTableUnits.Rows[0][9].ToString()));
                        DT.Columns.Add(dColumn);
                        dColumn = new DataColumn(ReplaceHeaderTextWithUserDefineUnit(gvFluid.Columns, 10, dTableUnits.Rows[0][10].ToString()));
                        DT.Columns.Add(dColumn);
                        foreach (DataRow dRow in dTable.Rows)
                        {
                            DT.Rows.Add(new string[] { string.Format(CultureInfo.InvariantCulture,dRow["Temperature"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["BubPressure"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["DewPressure"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["DensityLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LatentHeat"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["CpLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["CpVapor"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LamLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["LamVapor"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["MuLiquid"].ToString()),
                            string.Format(CultureInfo.InvariantCulture,dRow["MuVapor"].ToString()) });
                        }
                        BindingSource bSrc = new BindingSource(DT, null);
                        gvFluid.DataSource = bSrc;

                        if (gvFluid.DataSource != null)
                        {
                            foreach (DataGridViewColumn c in gvFluid.Columns)
                            {
                                c.HeaderCell = new DataGridViewAutoFilterColumnHeaderCell(c.HeaderCell);
                            }
                            gvFluid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                        }
                        gvFluid.SortCompare += new DataGridViewSortCompareEventHandler(gvFluid_SortCompare);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message box title comes from FormTranslator, using this key and the
                // working-language setting.
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor",Properties.Settings.Default.WorkingLanguage, "Fluid Editor"),
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns column ColumnIndex's header text with its bracketed unit replaced by
        /// "[Replacement]". For "Temperature [C]" the '[' is at 12 and ']' at 14, so the span is 14
        /// + 1 − 12 = 3 characters, "[C]", and "K" gives "Temperature [K]". String.Replace changes
        /// every copy of that span in the header. A header without '[' passes −1 to Substring,
        /// which throws.
        /// </summary>
        private string ReplaceHeaderTextWithUserDefineUnit(DataGridViewColumnCollection gvColumns, int ColumnIndex, string Replacement)
        {

            string HeaderTextWithUnit = string.Empty;
            HeaderTextWithUnit = gvColumns[ColumnIndex].HeaderText.Replace(gvColumns[ColumnIndex].HeaderText.Substring(gvColumns[ColumnIndex].HeaderText.IndexOf('[')
                , gvColumns[ColumnIndex].HeaderText.IndexOf(']') + 1 - gvColumns[ColumnIndex].HeaderText.IndexOf('[')), "[" + Replacement + "]");
            
            return HeaderTextWithUnit;
        }

        /// <summary>
        /// Applies the viscosity-mode change cell by cell. PreviousUnit1 is the liquid viscosity
        /// unit text and PreviousUnit2 the vapor one. Each mode has fixed grid positions: single
        /// phase has viscosity 4 and density 1, without glide has liquid 8, vapor 9 and density 2,
        /// and with glide has liquid 9, vapor 10 and density 3. These match the column orders built
        /// at load.
        /// </summary>
        private void ConvertViscosityUnits(string PreviousUnit1, string PreviousUnit2)
        {
            SSPValue ssPValue1 = new SSPValue();

            int StartChar = 0;
            if (rbSingle.Checked)
            {
                foreach (DataGridViewRow dRow in gvFluid.Rows)
                {
                    // Rows.Count − 1 leaves out the grid's last row, the uncommitted new row when
                    // the grid lets users add rows. Empty cells are skipped and left as they are.
                    if (dRow.Index < (gvFluid.Rows.Count - 1))
                    {
                        string value = dRow.Cells[4].Value.ToString();
                        if (value != string.Empty)
                        {
                            // StartChar carries the viscosity column index and is passed on as
                            // UpdateUnitTextViscosity's ColumnIndex.
                            StartChar = 4;
                            int DensityColumnIndex = 1;
                            UpdateUnitTextViscosity(value, dRow.Index, PreviousUnit1, StartChar, DensityColumnIndex);
                        }
                    }
                }
            }
            else if (rbWithoutTempGlide.Checked)
            {
                foreach (DataGridViewRow dRow in gvFluid.Rows)
                {
                    if (dRow.Index < (gvFluid.Rows.Count - 1))
                    {
                        string liquidValue = dRow.Cells[8].Value.ToString();
                        if (liquidValue != string.Empty)
                        {
                            StartChar = 8;
                            int DensityColumnIndex = 2;
                            UpdateUnitTextViscosity(liquidValue, dRow.Index, PreviousUnit1, StartChar, DensityColumnIndex);
                        }
                        // The vapor cell uses the second previous unit but the same liquid-density
                        // column as the liquid cell.
                        string vaporValue = dRow.Cells[9].Value.ToString();
                        if (vaporValue != string.Empty)
                        {
                            StartChar = 9;
                            int DensityColumnIndex = 2;
                            UpdateUnitTextViscosity(vaporValue, dRow.Index, PreviousUnit2, StartChar, DensityColumnIndex);
                        }

                    }

                }
            }
            else
            {
                foreach (DataGridViewRow dRow in gvFluid.Rows)
                {
                    if (dRow.Index < (gvFluid.Rows.Count - 1))
                    {
                        string liquidValue = dRow.Cells[9].Value.ToString();
                        if (liquidValue != string.Empty)
                        {
                            StartChar = 9;
                            int DensityColumnIndex = 3;
                            UpdateUnitTextViscosity(liquidValue, dRow.Index, PreviousUnit1, StartChar, DensityColumnIndex);
                        }
                        string vaporValue = dRow.Cells[10].Value.ToString();
                        if (vaporValue != string.Empty)
                        {
                            StartChar = 10;
                            int DensityColumnIndex = 3;
                            UpdateUnitTextViscosity(vaporValue, dRow.Index, PreviousUnit2, StartChar, DensityColumnIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes one viscosity cell. The old value is brought to SI, the row's density is
        /// brought to SI, and the value is taken to the unit now in the column header with
        /// ConvertFromSI. Kinematic mode then divides it by density and dynamic mode multiplies it,
        /// so 0.001 with density 1000 becomes 0.000001 in kinematic mode. Any exception, such as
        /// unparsable text or an unknown unit, is swallowed and leaves the cell unchanged.
        /// </summary>
        public void UpdateUnitTextViscosity(string sVal, int rowIndex, string previousUnit, int ColumnIndex, int DensityColumnIndex)
        {
         
            SSPValue ssPValue1 = new SSPValue();
            try
            {

                Double dValue = Convert.ToDouble(sVal);
                // The unit name is the text after the first '[' with ']' removed, so "Mu [X]"
                // gives "X". Text with no '[' is kept whole except for the removed ']'.
                previousUnit = previousUnit.Substring((previousUnit.IndexOf('[') + 1)).Replace("]", "");
                Unit oldunit = Units.AllUnits[previousUnit];
                // The conversion is skipped when the unit already equals the SI unit name of its
                // own unit group.
                if (previousUnit != oldunit.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                {
                    dValue = Unitconversionsforinput(previousUnit, oldunit.UnitGroup.Name, dValue);
                }
                // The density unit is read from the density column's current header text, not from
                // a stored unit table.
                string sDensityInputUnited = gvFluid.Columns[DensityColumnIndex].HeaderText.Substring((gvFluid.Columns[DensityColumnIndex].HeaderText.IndexOf('[') + 1)).Replace("]", "");
                string dDensity = gvFluid[gvFluid.Columns[DensityColumnIndex].Index, rowIndex].Value.ToString();
                // The conversion runs only when the row has a density value.
                if (!dDensity.Equals(string.Empty))
                {
                    Double dDensityValue = Convert.ToDouble(dDensity);
                    Unit oldDensityUnit = Units.AllUnits[sDensityInputUnited];
                    if (sDensityInputUnited != oldDensityUnit.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                    {
                        dDensityValue = Unitconversionsforinput(sDensityInputUnited, oldDensityUnit.UnitGroup.Name, dDensityValue);
                    }
                    if (rbKinematic.Checked)
                    {
                        // The target unit is whatever the viscosity column header shows now.
                        // ConvertFromSI is applied before the division, and the density stays in
                        // its SI value.
                        string sInputUnit = gvFluid.Columns[ColumnIndex].HeaderText.Substring((gvFluid.Columns[ColumnIndex].HeaderText.IndexOf('[') + 1)).Replace("]", "");
                        Unit oldunit1 = Units.AllUnits[sInputUnit];
                        if (sInputUnit != oldunit1.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                        {
                            dValue = oldunit1.ConvertFromSI(dValue);
                        }
                        Double dKinematic = dValue / dDensityValue;
                        ssPValue1.Value = dKinematic;
                        // The result is written as SSPValue's FormattedValue text, which the next
                        // conversion parses again.
                        gvFluid[gvFluid.Columns[ColumnIndex].Index, rowIndex].Value = ssPValue1.FormattedValue;
                    }
                    else
                    {
                        string sInputUnit = gvFluid.Columns[ColumnIndex].HeaderText.Substring((gvFluid.Columns[ColumnIndex].HeaderText.IndexOf('[') + 1)).Replace("]", "");
                        Unit oldunit1 = Units.AllUnits[sInputUnit];
                        if (sInputUnit != oldunit1.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                        {
                            dValue = oldunit1.ConvertFromSI(dValue);
                        }
                        // In dynamic mode the converted value is multiplied by the density instead
                        // of divided, using the same header-unit steps.
                        Double dDynamic = dValue * dDensityValue;
                        ssPValue1.Value = dDynamic;
                        gvFluid[gvFluid.Columns[ColumnIndex].Index, rowIndex].Value = ssPValue1.FormattedValue;
                    }
                }
                else
                {
                    if (!dValue.Equals(string.Empty))
                    {
                        gvFluid[gvFluid.Columns[DensityColumnIndex].Index, rowIndex].ErrorText = "Please enter a value";
                        gvFluid[gvFluid.Columns[DensityColumnIndex].Index, rowIndex].Value = DBNull.Value;
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Records CurrentUnit's Name in DTUnits at iColumnIndex, then copies grid column
        /// iColumnIndex into DT column iColCount for every row but the last. Empty cells become
        /// NaN. Values not already in the group's SI unit go through Unitconversionsforinput with
        /// that unit group's name. DT needs at least Rows.Count − 1 rows, or the indexer throws.
        /// </summary>
        private void GetConvertedValue(int iColCount, int iColumnIndex, string CurrentUnit)
        {
            Unit convertedunit = Units.AllUnits[CurrentUnit];
            DTUnits.Rows[0][iColumnIndex] = convertedunit.Name;

            Double dEditColumn = Double.NaN;
            for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
            {
                string value = gvFluid[gvFluid.Columns[iColumnIndex].Index, i].Value.ToString();
                if (value == string.Empty)
                {
                    dEditColumn = Double.NaN;
                }
                else
                {
                    dEditColumn = Convert.ToDouble(value);
                }

                // The SI check is the same for every row, so either all rows are converted or none
                // are. NaN cells are passed to the converter as well.
                if (CurrentUnit != convertedunit.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                {
                    dEditColumn = Unitconversionsforinput(CurrentUnit, convertedunit.UnitGroup.Name, dEditColumn);
                }
                DT.Rows[i][iColCount] = dEditColumn;
            }
        }
        /// <summary>
        /// Stores viscosity times density for every row but the last into DT column iColCount. The
        /// viscosity is converted when CurrentUnit is not its group's SI unit. The density is used
        /// as read from the grid, with no unit conversion. An empty viscosity or density cell gives
        /// NaN, and NaN times anything stays NaN.
        /// </summary>
        private void GetConvertedValueForViscosity(string CurrentUnit, Unit outputunit, int ColumnIndex, int DensityIndex, int iColCount)
        {
            Double dEditColumn = Double.NaN;
            for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
            {
                string dViscosity = gvFluid[gvFluid.Columns[ColumnIndex].Index, i].Value.ToString();
                if (dViscosity == string.Empty)
                {
                    dEditColumn = Double.NaN;
                }
                else
                {
                    dEditColumn = Convert.ToDouble(dViscosity);
                }
                if (CurrentUnit != outputunit.UnitGroup.DefaultUnit.UnitGroup.SIUnit.Name)
                {
                    dEditColumn = Unitconversionsforinput(CurrentUnit, outputunit.UnitGroup.Name, dEditColumn);
                }
                string dDensityValue = gvFluid[gvFluid.Columns[DensityIndex].Index, i].Value.ToString();
                Double dDensity = dDensityValue == string.Empty ? Double.NaN : Convert.ToDouble(dDensityValue);

                // For example, 0.000001 times 1000 stores 0.001.
                Double dMu = dEditColumn * dDensity;
                DT.Rows[i][iColCount] = dMu;
            }
        }

        #region After Double Click
        /// <summary>
        /// Copies the grid into the shared DT and returns it, recording each source column's unit
        /// Name in row 0 of DTUnits. j tracks the grid column being read, and k tracks the DTUnits
        /// position in single-phase mode. Empty cells are stored as "" and other cells as doubles
        /// parsed in the current culture.
        /// </summary>
        private DataTable UserSampleData()
        {
            SSPValue ssPValue1 = new SSPValue();
            int j = 0;
            int k = 0;
            string value = string.Empty;

            // Empty rows are appended until DT has one row per grid row except the last, so
            // DT.Rows[i] is valid below. Extra rows already in DT are not removed.
            while (DT.Rows.Count < (gvFluid.Rows.Count - 1))
            {
                DT.Rows.Add();
            }
            if (rbSingle.Checked) // Single phase
            {

                for (int iColCount = 0; iColCount < DT.Columns.Count; iColCount++)
                {
                    // Called once for each DT column name before that column is filled.
                    DefaultUnitNameFromDatatable(DT.Columns[iColCount].ColumnName);
                    // In single phase these six two-phase names have no grid column. They are
                    // filled with 0.0 and j does not move, so the next liquid column still reads
                    // the right grid column. For DT columns Temperature, BubPressure,
                    // DensityLiquid, grid column 0 goes to DT column 0, BubPressure gets zeros,
                    // and grid column 1 goes to DT column 2.
                    if (DT.Columns[iColCount].ColumnName.Equals("BubPressure") || DT.Columns[iColCount].ColumnName.Equals("DewPressure") || DT.Columns[iColCount].ColumnName.Equals("LatentHeat")
                        || DT.Columns[iColCount].ColumnName.Equals("CpVapor") || DT.Columns[iColCount].ColumnName.Equals("LamVapor") || DT.Columns[iColCount].ColumnName.Equals("MuVapor"))
                    {
                        for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
                        {
                            DT.Rows[i][iColCount] = 0.0;
                        }
                    }
                    else
                    {
                        // The unit is the header text after '[' with ']' removed. It is looked up
                        // in Units.AllUnits, and only its Name is stored.
                        string sHeaderText = gvFluid.Columns[j].HeaderText;
                        int iStart = sHeaderText.IndexOf('[');
                        string sh = sHeaderText.Substring(iStart + 1);
                        sHeaderText = sh.Replace("]", "");
                        Unit outputunit = Units.AllUnits[sHeaderText];
                        DTUnits.Rows[0][k] = outputunit.Name;
                        for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
                        {
                            value = gvFluid[gvFluid.Columns[j].Index, i].Value.ToString();
                            if (value == string.Empty)
                            {
                                value = "";
                                DT.Rows[i][iColCount] = value;
                            }
                            else
                            {
                                Double d = Convert.ToDouble(value);
                                ssPValue1.Value = d;
                                DT.Rows[i][iColCount] = d;
                            }
                        }
                        j += 1;
                    }
                    // k moves for every DT column, zero-filled ones included, so DTUnits keeps
                    // DT's positions while j keeps the grid's.
                    k += 1;
                }
            }
            else if (rbWithoutTempGlide.Checked) // Two Phase
            {
                for (int iColCount = 0; iColCount < DT.Columns.Count; iColCount++)
                {
                    // A DT column named BubPressure is filled from grid column 1 and does not move
                    // j. For DT columns Temperature, BubPressure, DewPressure, Temperature reads
                    // grid 0 (j becomes 1), BubPressure reads grid 1, and DewPressure reads grid 1
                    // again (j becomes 2). Both pressures get the same values, and both write
                    // their unit to DTUnits position 1.
                    if (DT.Columns[iColCount].ColumnName.Equals("BubPressure")) // Check for the HeaderText BubPressure
                    {
                        string sHeaderText = gvFluid.Columns[1].HeaderText;
                        int iStart = sHeaderText.IndexOf('[');
                        string sh = sHeaderText.Substring(iStart + 1);
                        sHeaderText = sh.Replace("]", "");
                        Unit outputunit = Units.AllUnits[sHeaderText];
                        DTUnits.Rows[0][j] = outputunit.Name;

                        for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
                        {
                            value = gvFluid[gvFluid.Columns[1].Index, i].Value.ToString();
                            if (value == string.Empty)
                            {
                                value = "";
                                DT.Rows[i][iColCount] = value;
                            }
                            else
                            {
                                Double d = Convert.ToDouble(value);
                                ssPValue1.Value = d;
                                DT.Rows[i][iColCount] = d;
                            }
                        }
                    }
                    else
                    {
                        // Columns other than BubPressure read grid column j and then move j by
                        // one.
                        string sHeaderText = gvFluid.Columns[j].HeaderText;
                        int iStart = sHeaderText.IndexOf('[');
                        string sh = sHeaderText.Substring(iStart + 1);
                        sHeaderText = sh.Replace("]", "");
                        Unit outputunit = Units.AllUnits[sHeaderText];
                        DTUnits.Rows[0][j] = outputunit.Name;

                        for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
                        {
                            value = gvFluid[gvFluid.Columns[j].Index, i].Value.ToString();
                            if (value == string.Empty)
                            {
                                value = "";
                                DT.Rows[i][iColCount] = value;
                            }
                            else
                            {
                                Double d = Convert.ToDouble(value);
                                ssPValue1.Value = d;
                                DT.Rows[i][iColCount] = d;
                            }
                        }
                        j += 1;
                    }
                }
            }
            else
            {
                // With glide the grid and DT columns match one to one, so j equals iColCount
                // throughout. The grid needs at least as many columns as DT.
                for (int iColCount = 0; iColCount < DT.Columns.Count; iColCount++)
                {
                    string sHeaderText = gvFluid.Columns[j].HeaderText;
                    int iStart = sHeaderText.IndexOf('[');
                    string sh = sHeaderText.Substring(iStart + 1);
                    sHeaderText = sh.Replace("]", "");
                    Unit outputunit = Units.AllUnits[sHeaderText];
                    DTUnits.Rows[0][j] = outputunit.Name;
                    for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
                    {
                        value = gvFluid[gvFluid.Columns[j].Index, i].Value.ToString();
                        if (value == string.Empty)
                        {
                            value = "";
                            DT.Rows[i][iColCount] = value;
                        }
                        else
                        {
                            Double d = Convert.ToDouble(value);
                            ssPValue1.Value = d;
                            DT.Rows[i][iColCount] = d;
                        }
                    }
                    j += 1;
                }
            }
            // The same DT instance the grid was bound to at load is returned, now holding doubles
            // or "" in place of its original text.
            return DT;
        }
        #endregion
    }
}
