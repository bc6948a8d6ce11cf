/*
 * Checks the sample-data grid gvFluid before a user-defined fluid is plotted or created, then
 * gathers the fluid's header data and sample tables and hands them to SSPFluidEditorInterface.
 * CreateFluid drives the sequence: HasEmptyText must find no bad Temperature cell, the grid edit
 * is committed, GetUDFInfo fills udfInfo from the text boxes, the typed DT and DTUnits schemas and
 * one default-units row are built, and ValidateGVSampleData then runs ValidateMissingData and
 * ValidateGVDataValue in turn. On success the interface's data set and plot data are kept in the
 * dsUDFDataSet and alUDFPlotData fields, and ExportFluidToSSP adds required-field and
 * standard-fluid-name checks before saving. Several methods report failures in localized message
 * boxes and return false instead of throwing, and they share state through fields such as
 * iEmptyRow, udfInfo, DT, DTUnits and uf.
 */
using System;
using System.IO;
using System.ComponentModel;
using UDFLibrary;
using ZedGraph;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SELDALIX.SSP.Properties;
using System.Xml;
using SSP.Fluids;
using System.Security;
using System.Security.Permissions;
using System.Data.Common;
using System.Globalization;

namespace SELDALIX.SSP.FluidEditor
{
    /// <summary>
    /// User Defined Fluid Editor
    /// </summary>
    internal partial class FluidEditorCtrl : UserControl
    {
        #region Methods

        /// <summary>
        /// Validating the user entered values in the Gridview
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private Boolean ValidateGVSampleData(Object sender)
        {
            // iCount starts with every grid row, including the new-row placeholder. The loop below
            // takes the placeholder and every fully blank row out of it, so the final value is the
            // number of rows that hold at least one value.
            int iCount = gvFluid.Rows.Count;
            Boolean bIsGVRowEmpty = false;
            // iEmptyRow is a field, reset on each call. After the method returns, it still holds
            // the number of blank rows found in this pass.
            iEmptyRow = 0;

            try
            {
                //For new row count
                foreach (DataGridViewRow row in gvFluid.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        if (iCount > 0)
                        {
                            // A row counts as blank only when every cell's formatted value is null
                            // or empty. The first non-empty cell clears the flag and ends the scan
                            // of that row.
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if ((cell.FormattedValue != null)
                                    && (!string.IsNullOrEmpty(cell.FormattedValue.ToString())))
                                {
                                    bIsGVRowEmpty = false;
                                    break;
                                }
                                else
                                {
                                    bIsGVRowEmpty = true;
                                }
                            }
                        }

                        if (bIsGVRowEmpty)
                        {
                            iEmptyRow = iEmptyRow + 1;
                            // Clearing the flag here lets the next row start out as not blank.
                            bIsGVRowEmpty = false;
                        }
                    }

                    // The new-row placeholder is not sample data, so it is taken out of the count.
                    if (row.IsNewRow)
                    {
                        iCount = iCount - 1;
                    }
                }

                // Example: 6 rows, one of them the placeholder and one fully blank, gives 6 - 1 -
                // 1 = 4 data rows.
                iCount = iCount - iEmptyRow;

                // Fewer than two data rows always fails. A message is shown only when the sender
                // is a ToolStripButton named plotToolStripButton or createFluidToolStripButton,
                // and any other sender gets false with no message.
                if (iCount < 2)
                {
                    // The runtime type name is compared exactly, so a class derived from
                    // ToolStripButton does not match and shows no message.
                    if (sender.GetType().Name.Equals("ToolStripButton"))
                    {
                        ToolStripItem NewSender = (ToolStripItem)sender;

                        if (NewSender.Name == "plotToolStripButton")
                        {
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.NotPlotted", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be plotted") + "\n" +
                                FormTranslator.Translate("SELDALIX.SSP.Fluids.Min2SetPlott", Properties.Settings.Default.WorkingLanguage, "Minimum of two sets of sample data is required for plotting the fluid data."),
                                FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (NewSender.Name == "createFluidToolStripButton")
                        {
                            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.NotCreated", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be created") + "\n" +
                                FormTranslator.Translate("SELDALIX.SSP.Fluids.NotCreatedMinTwoSets", Properties.Settings.Default.WorkingLanguage, "Minimum of two sets of sample data is required for creating the fluid"),
                                FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    return false;
                }
                else
                {
                    // Runs only with two or more data rows. Each column is first checked for at
                    // least two values, then every filled cell must be numeric, and the first
                    // check that fails stops the chain.
                    if (!ValidateMissingData(iCount))
                    {
                        return false;
                    }
                    if (!ValidateGVDataValue())
                    {
                        return false;
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the scan is shown to the user and treated as a failed
                // validation.
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Validates the Grid view data for Numeric Value
        /// </summary>
        /// <returns></returns>
        private Boolean ValidateGVDataValue()
        {

            try
            {
                // Every cell of every data row is scanned. The first filled cell whose edited text
                // does not parse as a double stops the scan with a message, and empty cells pass.
                foreach (DataGridViewRow row in gvFluid.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        foreach (DataGridViewCell cell in row.Cells)
                        {
                            // Emptiness is judged on FormattedValue, but the parse uses
                            // EditedFormattedValue, which also covers text still being typed into
                            // the current cell. The styles allow surrounding white space, a
                            // leading or trailing sign, a decimal point, thousands separators and
                            // an exponent, so "-1.5e3" is accepted.
                            if (!(string.IsNullOrEmpty(cell.FormattedValue.ToString()))
                                && !(isNumeric(Convert.ToString(cell.EditedFormattedValue), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent)))
                            {
                                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.InputSampleInvalid", Properties.Settings.Default.WorkingLanguage, "The input sample is invalid.") + "\n" +
                                    FormTranslator.Translate("SELDALIX.SSP.Fluids.OnlyNumeric", Properties.Settings.Default.WorkingLanguage, "Only the numeric data is accepted"),
                                    FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Validate the empty data. 
        /// </summary>
        /// <param name="igvSPCount"></param>
        /// <returns></returns>
        private Boolean ValidateMissingData(int igvSPCount)
        {
            try
            {
                // igvSPCount is the number of non-empty rows. ValidateGVSampleData calls this only
                // with two or more, so the else branch below is reached only for smaller counts.
                if (igvSPCount > 1)
                {
                    // Holds one counter per grid column, indexed by ColumnIndex, that counts the
                    // filled cells in that column across all data rows.
                    int[] iCellCount = new int[gvFluid.Columns.Count];

                    foreach (DataGridViewRow row in gvFluid.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                if ((cell.FormattedValue != null)
                                    && (!string.IsNullOrEmpty(cell.FormattedValue.ToString())))
                                {
                                    // Convert.ToInt32 on an int returns it unchanged, so this just
                                    // adds one to the column's counter.
                                    iCellCount[cell.ColumnIndex] = Convert.ToInt32(iCellCount[cell.ColumnIndex]) + 1;
                                }
                            }
                        }
                    }

                    Boolean bNoCount = false;
                    StringBuilder sbcolname = new StringBuilder();

                    // Every column with fewer than two values is listed by its Name, not its
                    // header text, joined by commas in column order. Example: if Temperature and
                    // MuVapor each hold one value, the list reads "Temperature,MuVapor".
                    for (int i = 0; i < iCellCount.Length; i++)
                    {
                        if (Convert.ToInt32(iCellCount[i]) < 2)
                        {
                            bNoCount = true;

                            if (sbcolname.Length == 0)
                            {
                                sbcolname.Insert(0, gvFluid.Columns[i].Name);
                            }
                            else
                            {
                                sbcolname.Append("," + gvFluid.Columns[i].Name);
                            }
                        }
                    }

                    // One message names all short columns at once, rather than one message per
                    // column.
                    if (bNoCount)
                    {
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.NotCreated", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be created ?") + "\n" +
                            FormTranslator.Translate("SELDALIX.SSP.Fluids.TheFields", Properties.Settings.Default.WorkingLanguage, "The field(s)") + " " + sbcolname + FormTranslator.Translate("SELDALIX.SSP.Fluids.InsuffSampleData", Properties.Settings.Default.WorkingLanguage, "has insufficient sample data (Needs to input minimum of 2 sample values)"),
                            FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // Reached when fewer than two data rows are passed in, and the result is the
                    // same false as for a short column.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.NotCreated", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be created ?") + "\n" +
                        FormTranslator.Translate("SELDALIX.SSP.Fluids.NotCreated", Properties.Settings.Default.WorkingLanguage, "Minimum of two sets of sample data is required for creating the fluid"),
                        FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Get the UDFInfo
        /// </summary>
        /// <returns></returns>
        private Boolean GetUDFInfo()
        {
            try
            {
                // A new negative ID is drawn each time this runs, so rebuilding the same fluid
                // gives it a different fluidid.
                udfInfo.fluidid = GenerateFluidID();

                udfInfo.helpname = tbFluidName.Text;
                // The category starts as LIQ and is switched to LIQVAP below only when rbTwoPhase
                // is checked.
                udfInfo.category = "LIQ";
                udfInfo.glide = rbWithTempGlide.Checked;
                udfInfo.chemicalform = tbChemicalForm.Text;
                udfInfo.reference = tbReference.Text;
                udfInfo.approvedby = tbApprovedBy.Text;
                udfInfo.group = tbGroup.Text;
                udfInfo.commonname = tbCommonName.Text;
                udfInfo.chemicalname = tbChemicalName.Text;
                udfInfo.condensedstructuralformula = tbCondensedStrFormula.Text;
                udfInfo.casenumber = tbCASNumber.Text;
                // Fixed values: enthalpy false, freeze temperature 0, and the time stamp taken at
                // the moment of the call.
                udfInfo.enthalpy = false;
                udfInfo.date = DateTime.Now;
                udfInfo.tk_freeze = 0;

                // double.TryParse writes 0 to the out field when parsing fails, so a blank or
                // invalid velocity silently becomes 0. Parsing uses the current culture.
                double.TryParse(tbLiqWarnVelocity.Text, out udfInfo.liquidwarningvelocity);
                double.TryParse(tbLiqMaxVelocity.Text, out udfInfo.liquidmaxvelocity);
                double.TryParse(tbVaporWarnVelocity.Text, out udfInfo.vaporwarningvelocity);
                double.TryParse(tbVaporMaxVelocity.Text, out udfInfo.vapormaxvelocity);
                // TryParse("0") always yields 0, which resets mw, tc and pc. A liquid-only fluid
                // therefore carries zeros for them even if udfInfo held values from an earlier
                // call.
                double.TryParse("0", out udfInfo.mw);
                double.TryParse("0", out udfInfo.tc);
                double.TryParse("0", out udfInfo.pc);

                // The optional-inputs flag is copied into udfInfo, but the UDFInfoType that
                // CreateFluid builds from udfInfo does not take it.
                udfInfo.bOptIPChecked = bOptInputChecked;
                if (rbTwoPhase.Checked)
                {
                    udfInfo.category = "LIQVAP";

                    double.TryParse(tbMolWeight.Text, out udfInfo.mw);
                    // Adds 273.15, the Celsius-to-kelvin offset, only when the text parses. For
                    // example, 31 becomes 304.15, while a failed parse leaves tc at 0.
                    if (double.TryParse(tbCriticalTemp.Text, out udfInfo.tc))
                    {
                        udfInfo.tc += 273.15;
                    }
                    if (double.TryParse(tbCriticalPressure.Text, out udfInfo.pc))
                    {
                        // Multiplies by 100000, as from bar to pascal, only on a successful parse.
                        // For example, 40 becomes 4000000.
                        udfInfo.pc *= 100000;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }

        }

        /// <summary>
        /// To generate the Fluid ID
        /// </summary>
        /// <returns></returns>
        private int GenerateFluidID()
        {
            Random rnd = new Random();

            // Next(1, 999999) returns 1 to 999998, so the negated ID always lies between -999998
            // and -1.
            int iRandom = -rnd.Next(1, 999999);

            // The store is Fluids.xml under the user's Personal (Documents) folder, in
            // SELDALIX\SSP\Fluids.
            string spath = string.Format("{0}\\Fluids.xml", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(spath))
            {
            doc.Load(spath);

            // Draws again while any UserDefinedFluid Info node already has this FluidID. When the
            // file does not exist, the first draw is returned without any check.
            while (doc.SelectSingleNode(string.Format("/SSP/Fluid/UserDefinedFluid/Info[FluidID='{0}']", iRandom.ToString())) != null)
            {
                iRandom = -rnd.Next(1, 999999);
            }
            }
            return iRandom;
        }

        /// <summary>
        /// Create Fluid Data Table Schema for User Defined Fluid Datatable
        /// </summary>
        private void CreateFluidDataTableSchemaWithType()
        {
            // Replaces DT with eleven double-typed columns whose names match DTUnits. CreateFluid
            // calls this, then later replaces DT with the table built from the grid.
            DT = new DataTable();

            DataColumn dtColumn = new DataColumn("Temperature", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("BubPressure", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DewPressure", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DensityLiquid", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LatentHeat", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpLiquid", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpVapor", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamLiquid", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamVapor", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuLiquid", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuVapor", Type.GetType("System.Double"));
            DT.Columns.Add(dtColumn);
        }

        /// <summary>
        /// Create fluid datatable schema for user-defined fluid datatable
        /// </summary>
        private void CreateFluidDataTableSchema()
        {
            // Uses the same eleven column names, but DataColumn without a type defaults to string,
            // so this table holds text rather than doubles.
            DT = new DataTable();

            DataColumn dtColumn = new DataColumn("Temperature");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("BubPressure");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DewPressure");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DensityLiquid");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LatentHeat");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpLiquid");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpVapor");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamLiquid");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamVapor");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuLiquid");
            DT.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuVapor");
            DT.Columns.Add(dtColumn);
        }

        /// <summary>
        /// Method used to check the user input is numeric or non-numeric
        /// </summary>
        /// <param name="val"></param>
        /// <param name="NumberStyle"></param>
        /// <returns></returns>
        public bool isNumeric(string val, NumberStyles NumberStyle)
        {
            double result;

            try
            {
                // TryParse returns false on bad input instead of throwing. Separators follow the
                // current culture, so under en-US with AllowThousands, "1,5" parses as 15, not
                // 1.5.
                return Double.TryParse(val, NumberStyle,
                    CultureInfo.CurrentCulture, out result);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }


        }

        /// <summary>
        /// Method to check the row is empty or not
        /// </summary>
        /// <param name="gvRow"></param>
        /// <param name="colname"></param>
        /// <returns></returns>
        private static double GetEditedFormattedValue(DataGridViewRow gvRow, string colname)
        {
            // Convert.ToString turns a null edited value into an empty string. A blank or
            // white-space cell yields NaN as a "missing" marker.
            string stempvalue = Convert.ToString(gvRow.Cells[colname].EditedFormattedValue).Trim();

            if (stempvalue != string.Empty)
            {
                return (Convert.ToDouble(stempvalue));
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Method used to check the Gridview cell is empty or not
        /// </summary>
        /// <returns></returns>
        private Boolean HasEmptyText()
        {
            Boolean hasEmptyCell = false;

            // The loop stops before the last row, taking it to be the new-row placeholder.
            for (int i = 0; i < gvFluid.Rows.Count - 1; i++)
            {
                for (int c = 0; c < gvFluid.Rows[i].Cells.Count; c++)
                {
                    // Only columns whose Name contains "Temperature" are checked here. Other
                    // columns are left to ValidateGVSampleData.
                    if (gvFluid.Columns[c].Name.Contains("Temperature"))
                    {
                        if ((gvFluid.Rows[i].Cells[c].Value.ToString() == String.Empty) || !(isNumeric(Convert.ToString(gvFluid.Rows[i].Cells[c].EditedFormattedValue), NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent)))
                        {
                            hasEmptyCell = true;
                            // The error text makes the grid show an error marker on the cell. A
                            // true result means at least one Temperature cell is blank or not
                            // numeric, and CreateFluid goes ahead only on false.
                            gvFluid.Rows[i].Cells[c].ErrorText = "Enter a value";
                        }
                    }
                }
            }

            return hasEmptyCell;
        }

        /// <summary>
        /// Opens the Settings.xml and appends optional input check to the xml file.
        /// </summary>
        private void UpdateSettings()
        {
            // Settings.xml lives in the per-user local application data folder. If it does not
            // exist, an empty document is started and written out as a new file.
            string file = string.Format("{0}\\Settings.xml", Application.LocalUserAppDataPath);

            XmlDocument settingsDoc = new XmlDocument();

            if (System.IO.File.Exists(file))
            {
                settingsDoc.Load(file);
            }

            // Makes sure a root Settings element exists before AppendSettingInfo looks for its
            // children.
            if (settingsDoc.SelectSingleNode("Settings") == null)
            {
                settingsDoc.AppendChild(settingsDoc.CreateElement("Settings"));
            }

            AppendSettingInfo(settingsDoc);

            // Save creates the file or overwrites it with the updated document.
            settingsDoc.Save(file);
        }

        /// <summary>
        /// Method used to append the optional input data
        /// </summary>
        /// <param name="settingsDoc"></param>
        private void AppendSettingInfo(XmlDocument settingsDoc)
        {
            // Each level of Settings/FluidEditor/ShowOptionalInputs is looked up and created only
            // when missing, so repeated calls do not duplicate elements.
            XmlNode settingsNode = settingsDoc.SelectSingleNode("Settings");

            if (settingsNode == null)
            {
                settingsNode = settingsDoc.AppendChild(settingsDoc.CreateElement("Settings"));
            }

            XmlNode fluidEditorNode = settingsNode.SelectSingleNode("FluidEditor");

            if (fluidEditorNode == null)
            {
                fluidEditorNode = settingsNode.AppendChild(settingsDoc.CreateElement("FluidEditor"));
            }

            XmlNode showOptInputNode = fluidEditorNode.SelectSingleNode("ShowOptionalInputs");

            if (showOptInputNode == null)
            {
                showOptInputNode = fluidEditorNode.AppendChild(settingsDoc.CreateElement("ShowOptionalInputs"));
            }

            // Either way, the node ends up holding bOptInputChecked as "True" or "False",
            // replacing any earlier text.
            if (showOptInputNode.InnerText != string.Empty)
            {
                showOptInputNode.InnerText = bOptInputChecked.ToString();
            }
            else
            {
                showOptInputNode.InnerText = bOptInputChecked.ToString();
            }
        }

        /// <summary>
        /// Method used to collect the column header texts of the grid for the plot items
        /// </summary>
        /// <returns></returns>
        private string[] SetPlotItemsText()
        {
            try
            {
                // Builds one entry per grid column, in column order, from the display HeaderText.
                // On an exception it returns null after showing the error.
                string[] sPlotItems = new string[gvFluid.Columns.Count];

                for (int i = 0; i < sPlotItems.Length; i++)
                {
                    sPlotItems[i] = gvFluid.Columns[i].HeaderText.ToString();
                }

                return sPlotItems;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Method used to create the fluid via save
        /// </summary>
        /// <param name="sender"></param>
        private void ExportFluidToSSP(Object sender)
        {
            // Order matters here: required fields first, then CreateFluid, which validates the
            // grid and builds dsUDFDataSet. Only then is the name checked against the standard
            // fluids, and it is saved only when no standard fluid has that name.
            if (!ValidateRequiredField())
            {
                return;
            }

            if (!CreateFluid(sender))
            {
                return;
            }

            if (!CheckFluidExistInStdFluidDB(tbFluidName.Text))
            {
                if (SaveCreatedFluid(tbFluidName.Text))
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.CreateAndSaveSuccess", Properties.Settings.Default.WorkingLanguage, "Fluid has been created and saved successfully!!!"),
                        FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.StandardWithSame", Properties.Settings.Default.WorkingLanguage, "A Standard fluid with the same fluid name") + " " + tbFluidName.Text + " " + FormTranslator.Translate("SELDALIX.SSP.Fluids.RenameAndTryAgain", Properties.Settings.Default.WorkingLanguage, "already exists. Rename the fluid and try again"),
                    FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Fluids are reloaded whenever CreateFluid succeeded, even when the save was skipped
            // because of a name clash or returned false.
            Fluids.LoadFluids();
        }

        /// <summary>
        /// Method used to create the fluid via createfluid button in FE
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private Boolean CreateFluid(Object sender)
        {
            try
            {
                // Proceeds only when every Temperature cell is filled and numeric.
                if (!HasEmptyText())
                {
                    // Commits the cell being edited so that the values read below include the
                    // user's last entry.
                    gvFluid.EndEdit();

                    if (!GetUDFInfo())
                    {
                        return false;
                    }

                    // The schemas and the default-units row are built before validation, so a
                    // failed validation still leaves DT and DTUnits replaced.
                    CreateFluidDataTableSchemaWithType();
                    CreateFluidDataUnitsSchema();
                    SetDefaultUnitToDTunits();

                    if (!ValidateGVSampleData(sender))
                    {
                        return false;
                    }

                    // The sender's ToString text picks the source table: "Plot" uses
                    // GetUserSampleDataTable, and anything else uses UserSampleDataTable.
                    if (sender.ToString() == "Plot")
                    {
                        DT = GetUserSampleDataTable();
                    }
                    else
                    {
                        DT = UserSampleDataTable();
                    }

                    SSPFluidEditorInterface _ssf;

                    // An empty sample table returns false with no message to the user.
                    if (DT.Rows.Count > 0)
                    {
                        // Arguments are passed by position from udfInfo, so their order must match
                        // the UDFInfoType constructor.
                        uf = new UDFInfoType(udfInfo.fluidid, udfInfo.helpname, udfInfo.category, udfInfo.chemicalform, udfInfo.reference, udfInfo.approvedby, udfInfo.group, udfInfo.commonname, udfInfo.chemicalname, udfInfo.condensedstructuralformula, udfInfo.casenumber, udfInfo.enthalpy, udfInfo.date, udfInfo.tk_freeze, udfInfo.liquidwarningvelocity, udfInfo.liquidmaxvelocity, udfInfo.vaporwarningvelocity, udfInfo.vapormaxvelocity, udfInfo.mw, udfInfo.tc, udfInfo.pc);

                        _ssf = new SSPFluidEditorInterface(DT, uf);

                        // CreateConstants is called before UDFDataSet and UDFPlotData are read
                        // from the interface.
                        _ssf.CreateConstants();

                        dsUDFDataSet = _ssf.UDFDataSet;
                        alUDFPlotData = _ssf.UDFPlotData;
                        // The data set is given the name UserDefinedFluid.
                        dsUDFDataSet.DataSetName = "UserDefinedFluid";

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Method used to prepare the datatable for storing the units selected by the users
        /// </summary>
        private void CreateFluidDataUnitsSchema()
        {
            // A table named UserSampleUnits with the same eleven column names as DT, holding unit
            // names as strings. SetDefaultUnitToDTunits adds its only row.
            DTUnits = new DataTable();
            DTUnits.TableName = "UserSampleUnits";

            DataColumn dtColumn = new DataColumn("Temperature", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("BubPressure", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DewPressure", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("DensityLiquid", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LatentHeat", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpLiquid", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("CpVapor", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamLiquid", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("LamVapor", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuLiquid", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
            dtColumn = new DataColumn("MuVapor", Type.GetType("System.String"));
            DTUnits.Columns.Add(dtColumn);
        }

        /// <summary>
        /// Method used to set default units in the DTUnits column
        /// </summary>
        private void SetDefaultUnitToDTunits()
        {
            DataRow DRUnits = DTUnits.NewRow();

            // The two branches differ only in the viscosity columns: rbDynamic uses the
            // "Viscosity" group, and the other choice uses "Kinematic Viscosity". Each cell takes
            // the default unit of the group looked up by name in Units.AllUnitGroups.
            if (this.rbDynamic.Checked)
            {
                DRUnits["Temperature"] = Units.AllUnitGroups["Temperatures"].DefaultUnit.Name;
                DRUnits["BubPressure"] = Units.AllUnitGroups["Pressure"].DefaultUnit.Name;
                DRUnits["DewPressure"] = Units.AllUnitGroups["Pressure"].DefaultUnit.Name;
                DRUnits["DensityLiquid"] = Units.AllUnitGroups["Density"].DefaultUnit.Name;
                DRUnits["LatentHeat"] = Units.AllUnitGroups["Latent heat"].DefaultUnit.Name;
                DRUnits["CpLiquid"] = Units.AllUnitGroups["Heat capacity"].DefaultUnit.Name;
                DRUnits["CpVapor"] = Units.AllUnitGroups["Heat capacity"].DefaultUnit.Name;
                DRUnits["LamLiquid"] = Units.AllUnitGroups["Thermal conductivity"].DefaultUnit.Name;
                DRUnits["LamVapor"] = Units.AllUnitGroups["Thermal conductivity"].DefaultUnit.Name;
                DRUnits["MuLiquid"] = Units.AllUnitGroups["Viscosity"].DefaultUnit.Name;
                DRUnits["MuVapor"] = Units.AllUnitGroups["Viscosity"].DefaultUnit.Name;
            }
            else
            {
                DRUnits["Temperature"] = Units.AllUnitGroups["Temperatures"].DefaultUnit.Name;
                DRUnits["BubPressure"] = Units.AllUnitGroups["Pressure"].DefaultUnit.Name;
                DRUnits["DewPressure"] = Units.AllUnitGroups["Pressure"].DefaultUnit.Name;
                DRUnits["DensityLiquid"] = Units.AllUnitGroups["Density"].DefaultUnit.Name;
                DRUnits["LatentHeat"] = Units.AllUnitGroups["Latent heat"].DefaultUnit.Name;
                DRUnits["CpLiquid"] = Units.AllUnitGroups["Heat capacity"].DefaultUnit.Name;
                DRUnits["CpVapor"] = Units.AllUnitGroups["Heat capacity"].DefaultUnit.Name;
                DRUnits["LamLiquid"] = Units.AllUnitGroups["Thermal conductivity"].DefaultUnit.Name;
                DRUnits["LamVapor"] = Units.AllUnitGroups["Thermal conductivity"].DefaultUnit.Name;
                DRUnits["MuLiquid"] = Units.AllUnitGroups["Kinematic Viscosity"].DefaultUnit.Name;
                DRUnits["MuVapor"] = Units.AllUnitGroups["Kinematic Viscosity"].DefaultUnit.Name;
            }

            // One row is added. DTUnits must already come from CreateFluidDataUnitsSchema, or
            // these column names would not exist.
            DTUnits.Rows.Add(DRUnits);
        }

        #endregion

    }
}
