/*
 * Handles user actions on the fluid editor control and builds its property grid. Key presses on
 * the grid can open a column's filter list, start a paste, or rewrite a copy so the clipboard
 * holds tab-separated text. Toolbar clicks open a fluid file, open a delete dialog, or build the
 * fluid and plot it. CreateGridViewColumns lays out a fixed column order for each fluid type, and
 * the viscosity radio handlers rely on that order: they rename columns at fixed indexes, then
 * rebuild unit tables and convert the values. The Validated handlers and ValidateTwoPhase share
 * errorProvider1 to set and clear error marks on the input boxes, while SetDefaults fills velocity
 * limits and may turn on optional inputs from a per-user settings file.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using SELDALIX.SSP;

namespace SELDALIX.SSP.FluidEditor
{
    internal partial class FluidEditorCtrl : UserControl
    {

        # region FluidEditCtrl GUI methods

        /// <summary>
        /// Tests one key press against three independent shortcuts, each in its own if, all inside
        /// a single try. Any exception from the filter list, the paste or the clipboard work is
        /// shown in an error box instead of being passed on to the grid.
        /// </summary>
        private void gvFluid_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Alt)
                {
                    // Alt+Down or Alt+Up opens the filter drop-down of the current cell's column.
                    // This works only when that column's header has been wrapped in an autofilter
                    // header cell, as gvFluid_BindingContextChanged does. Otherwise the as cast
                    // yields null and the key is left alone.
                    if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
                    {
                        DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell headerCel = gvFluid.CurrentCell.OwningColumn.HeaderCell as DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell;
                        
                        if (headerCel != null)
                        {
                            headerCel.ShowDropDownList();
                            e.Handled = true;
                        }
                    }
                }

                // Shift+Insert and Ctrl+V both go to PasteClipboard.
                if ((e.Shift && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.V))
                {
                    PasteClipboard();
                }

                if (e.Control && e.KeyCode == Keys.C)
                {
                    gvFluid.MultiSelect = true;
                    string sClipContent = null;
                    // The question defaults to No (Button2), so pressing Enter copies without
                    // header text.
                    var result = System.Windows.Forms.MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.DoYouWantToIncludeTheHeaderInformationWhileCopyingData", Properties.Settings.Default.WorkingLanguage, "Do you want to include the header information while copying the data?"), "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // ClipboardCopyMode decides whether GetClipboardContent puts the column
                        // header texts in front of the cell values.
                        gvFluid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                    }
                    else
                    {
                        gvFluid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                    }
                    // The selection is put on the clipboard first so its plain-text form can be
                    // read back and reshaped. That form has tab-separated cells with CR LF between
                    // rows.
                    Clipboard.SetDataObject(this.gvFluid.GetClipboardContent());
                    string sString = Clipboard.GetText();

                    // Splitting on '\r' leaves every later row starting with '\n'. The loop strips
                    // a leading tab from the first piece and any tab right after a '\n', then
                    // joins the pieces without the '\r', so rows end in '\n' only. Example:
                    // "\tA\tB\r\n\tC\tD" splits into "\tA\tB" and "\n\tC\tD". These become "A\tB"
                    // and "\nC\tD", giving "A\tB\nC\tD".
                    string[] arrClipContent = sString.Split('\r');
                    Clipboard.SetDataObject(arrClipContent);
                    int index = -1;
                    for (int iClipContent = 0; iClipContent < arrClipContent.Length; iClipContent++)
                    {
                        if (iClipContent == 0)
                        {
                            // Only a tab at position 0 of the first piece is removed. A first row
                            // that starts with a cell value keeps all its tabs.
                            index = arrClipContent[iClipContent].IndexOf("\t");
                            if (index == 0)
                            {
                                arrClipContent[iClipContent] = arrClipContent[iClipContent].Remove(index, 1);
                            }
                        }
                        // A piece with no tab after its '\n' passes through unchanged.
                        arrClipContent[iClipContent] = arrClipContent[iClipContent].Replace("\n\t", "\n");
                        // sClipContent starts as null, and string concatenation treats null as
                        // empty, so the first append gives just the first piece.
                        sClipContent += arrClipContent[iClipContent];
                    }
                    // The clipboard is cleared and refilled with the joined text alone, replacing
                    // both objects set above. Setting e.Handled keeps the grid from processing the
                    // same Ctrl+C further.
                    Clipboard.Clear();
                    Clipboard.SetText(sClipContent);
                    e.Handled = true;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Validated

        /// <summary>
        /// Removes error provider, after fluid is entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbFluidName_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbFluidName, string.Empty);
        }

        /// <summary>
        /// Each Validated handler clears only its own box's mark, once that control has passed
        /// validation. Validated is not raised when Validating is cancelled, so a mark stays while
        /// validation fails.
        /// </summary>
        private void tbReference_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbReference, string.Empty);
        }

        private void tbApprovedBy_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbApprovedBy, string.Empty);
        }

        private void tbMolWeight_Validated(object sender, EventArgs e)
        {
            // tbMolWeight, tbCriticalTemp and tbCriticalPressure are the boxes that
            // ValidateTwoPhase marks when rbTwoPhase is checked. Their handlers here remove that
            // mark once the user has left the box.
            errorProvider1.SetError(tbMolWeight, string.Empty);
        }

        private void tbCriticalTemp_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbCriticalTemp, string.Empty);
        }

        private void tbCriticalPressure_Validated(object sender, EventArgs e)
        {
            errorProvider1.SetError(tbCriticalPressure, string.Empty);
        }

        #endregion Validated

        # region Open

        /// <summary>
        /// Loads the user information (fluid) v1.0 or v2.0.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Error marks from the previous fluid are removed before any file is read, even if
                // the user then picks nothing.
                errorProvider1.Clear();
                string sInfoFile = OpenUserInfoFile();
                // The result of OpenUserInfoFile is used only when it is not the empty string. The
                // extension tests compare without regard to case, so ".XML" and ".Sff" match as
                // well.
                if (sInfoFile != string.Empty)
                {
                    if (sInfoFile.EndsWith(".xml", StringComparison.CurrentCultureIgnoreCase))
                    {
                        DataSet dsUserInfoFile = new DataSet();
                        dsUserInfoFile.ReadXml(sInfoFile);

                        // The presence of a UserSampleUnits table in the read DataSet selects the
                        // loader that also handles unit types. XML files without that table go to
                        // LoadUserInfoNew.
                        if (dsUserInfoFile.Tables.Contains("UserSampleUnits"))
                        {
                            LoadUserInfoNewWithUnitType(dsUserInfoFile);
                        }
                        else
                        {
                            LoadUserInfoNew(dsUserInfoFile);
                        }
                    }
                    else if (sInfoFile.EndsWith(".sff", StringComparison.CurrentCultureIgnoreCase))
                    {
                        LoadSFF(sInfoFile);
                    }
                    else
                    {
                        // Any extension other than .xml or .sff only shows this message, and
                        // nothing is loaded.
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.SelectedFileNotSupported", Properties.Settings.Default.WorkingLanguage, "The selected file is not supported."));
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions from ReadXml or from any loader end up here, and the grid keeps
                // whatever state the failed loader left.
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #endregion Open

        # region Clipboard Copy

        /// <summary>
        /// Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvFluid_Click(object sender, EventArgs e)
        {
            // Retrieve the clipboard data as a string
            IDataObject iData = Clipboard.GetDataObject();
            // GetData(DataFormats.Text) returns null when the clipboard holds no text, so the
            // Paste menu item is enabled only while text is available. The check runs on each
            // click of the grid, not when the clipboard changes.
            string clipboardContent = (string)iData.GetData(DataFormats.Text);
            if (clipboardContent == null)
            {
                toolStripMenuPaste.Enabled = false;
                return;
            }
            toolStripMenuPaste.Enabled = true;
        }

        /// <summary>
        /// Sort Compare
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvFluid_SortCompare(object sender, System.Windows.Forms.DataGridViewSortCompareEventArgs e)
        {
            // Sorts numerically when both cells parse as doubles, and otherwise leaves the grid's
            // default comparison in place. Parsing follows the current culture's number format.
            // Example: a text comparison orders "10" before "9", but here the pair ("9", "10")
            // parses to 9 and 10, and 9 < 10 gives a SortResult of -1.
            double t1;
            // A null CellValue1 or CellValue2 becomes an empty string, which does not parse, so
            // the grid's default comparison is used for it.
            if (!double.TryParse(Convert.ToString(e.CellValue1), out t1))
            {
                return;
            }
            double t2;
            // When only one of the two values parses, this pair also falls back to the default
            // comparison.
            if (!double.TryParse(Convert.ToString(e.CellValue2), out t2))
            {
                return;
            }
            if (t1 == t2)
            {
                e.SortResult = 0;
            }
            else if (t1 < t2)
            {
                e.SortResult = -1;
            }
            else
            {
                e.SortResult = 1;
            }
            // Without Handled, the grid ignores SortResult and compares the values itself.
            e.Handled = true;
        }

        private void gvFluid_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            // Only two exception messages count as a bad number entry, and they are matched on
            // their exact text. For those, the current cell gets an error text and its value is
            // reset to DBNull, with no message box.
            if (e.Exception.Message.Equals("Input string was not in a correct format.") || e.Exception.Message.Contains("is not a valid value for Double"))
            {
                e.Cancel = false;
                // The row and column come from the grid's CurrentCell, not from e.RowIndex and
                // e.ColumnIndex.
                DataGridView gtView = (DataGridView)sender;
                gvFluid.Rows[gtView.CurrentCell.RowIndex].Cells[gtView.CurrentCell.ColumnIndex].ErrorText = "Input String was not in correct format";
                gvFluid[gtView.CurrentCell.ColumnIndex, gtView.CurrentCell.RowIndex].Value = DBNull.Value;
                return;
            }
            // Any other data error is shown to the user and then logged through
            // ErrorHandling.ErrHandler.LogError.
            MessageBox.Show("Error:" + e.Exception.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);

            ErrorHandling.ErrHandler.LogError(e.Exception);
            e.Cancel = false;
        }

        # endregion Clipboard Copy

        # region Delete fluid

        /// <summary>
        /// Delete the given fluid from ssp.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteFluidtoolStripButton_Click(object sender, EventArgs e)
        {
            DeletefluidfromSSP deletefluidfromssp = new DeletefluidfromSSP();

            // The dialog is modal, and its result is not read. Nothing after ShowDialog reacts to
            // what was deleted.
            deletefluidfromssp.ShowDialog();
        }
        # endregion Delete fluid

        #region Plot

        /// <summary>
        /// Plots the user define fluic edit data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void plotToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The commit, ClearSelection and EndEdit run first so that a value still being
                // typed reaches the grid before validation and fluid creation read it.
                gvFluid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                gvFluid.ClearSelection();
                gvFluid.EndEdit();

                // ValidateRequiredField and CreateFluid each stop the plot when they return false.
                // CreateFluid receives the clicked button as its sender.
                if (!ValidateRequiredField()) return;

                if (!CreateFluid(sender)) return;
                
                // dsUDFDataSet, alUDFPlotData and udfInfo are fields of this control. The plot
                // form gets them along with the column labels from SetPlotItemsText. Show is
                // modeless and a new form is made on each click, so several plots can be open at
                // once.
                if (dsUDFDataSet != null)
                {
                    string[] plotColNames = SetPlotItemsText();
                    FEGraphForm frmPlot = new FEGraphForm(plotColNames, alUDFPlotData, this.udfInfo);
                    frmPlot.Show();
                }
                else
                {
                    // A null dsUDFDataSet, even after CreateFluid returned true, only produces
                    // this notice, and no graph is opened.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.InvalidAction", Properties.Settings.Default.WorkingLanguage, "Invalid action.") + "\n" + FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidCreateBeforeGraph", Properties.Settings.Default.WorkingLanguage, "Fluid has to be created before generating the graph."), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        #endregion Plot

        /// <summary>
        /// Add Autofilter control to datagrid view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvFluid_BindingContextChanged(object sender, EventArgs e)
        {
            //Avoid DataSource = null
            if (gvFluid.DataSource == null) return;
            // Each column's header cell is replaced by an autofilter header cell built from the
            // existing one. This is what lets gvFluid_KeyDown find a
            // DataGridViewAutoFilterColumnHeaderCell on Alt+Down. The wrapping runs again on every
            // binding context change while a data source is set.
            foreach (DataGridViewColumn column in gvFluid.Columns)
            {
                column.HeaderCell = new DataGridViewAutoFilter.DataGridViewAutoFilterColumnHeaderCell(column.HeaderCell);

            }

            // Fill mode spreads the columns across the full width of the grid.
            gvFluid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        private void rbDynamic_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button that becomes checked and for the one being
            // cleared. The Checked test means only the newly chosen viscosity kind does the work.
            if (rbDynamic.Checked)
            {
                string strColSI = string.Empty;
                string strColEN = string.Empty;
                // The indexes follow the order from CreateGridViewColumns. Single phase puts
                // viscosity at 4, after Temperature, Density, HeatCapacity and Conductivity. Two
                // phase with one pressure column puts the liquid and vapor viscosities at 8 and 9.
                // With both bubble and dew pressure columns they move to 9 and 10.
                if (rbSingle.Checked)
                {
                    // strColSI and strColEN keep the header texts from before the rename, so
                    // ConvertViscosityUnits receives the old unit labels. strColEN stays empty in
                    // the single-phase layout.
                    strColSI = gvFluid.Columns[4].HeaderText;
                    gvFluid.Columns[4].Name = "Dynamic Viscosity [Ns/m²]";
                    gvFluid.Columns[4].HeaderText = "Dynamic Viscosity [Ns/m²]";

                }
                else if (rbWithoutTempGlide.Checked)
                {
                    strColSI = gvFluid.Columns[8].HeaderText;

                    gvFluid.Columns[8].Name = "Dynamic Viscosity [Ns/m²]";
                    gvFluid.Columns[8].HeaderText = "Dynamic Viscosity Liquid [Ns/m²]";

                    strColEN = gvFluid.Columns[9].HeaderText;

                    gvFluid.Columns[9].Name = "Dynamic Viscosity [Ns/m²]";
                    gvFluid.Columns[9].HeaderText = "Dynamic Viscosity Vapour [Ns/m²]";

                }
                else
                {
                    strColSI = gvFluid.Columns[9].HeaderText;

                    gvFluid.Columns[9].Name = "Dynamic Viscosity [Ns/m²]";
                    gvFluid.Columns[9].HeaderText = "Dynamic Viscosity Liquid [Ns/m²]";

                    strColEN = gvFluid.Columns[10].HeaderText;

                    gvFluid.Columns[10].Name = "Dynamic Viscosity [Ns/m²]";
                    gvFluid.Columns[10].HeaderText = "Dynamic Viscosity Vapour [Ns/m²]";
                }
                DataSet dsFluids = new DataSet();
                // The fluid table schema, the units schema, the default units and the user info
                // table are rebuilt in this order, after the headers change and before
                // ConvertViscosityUnits runs with the old header texts.
                CreateFluidDataTableSchema();
                CreateFluidDataUnitsSchema();
                SetDefaultUnitToDTunits();
                GetUserInfoDataTable();
                ConvertViscosityUnits(strColSI, strColEN);
            }
        }

        private void rbKinematic_CheckedChanged(object sender, EventArgs e)
        {
            string strColSI = string.Empty;
            string strColEN = string.Empty;
            // Works like rbDynamic_CheckedChanged, but for stokes. It uses the same column indexes
            // and the same rebuild sequence, and here each renamed column's Name equals its header
            // text.
            if (rbKinematic.Checked)
            {
                if (rbSingle.Checked)
                {
                    strColSI = gvFluid.Columns[4].HeaderText;

                    gvFluid.Columns[4].Name = "Kinematic Viscosity [St]";
                    gvFluid.Columns[4].HeaderText = "Kinematic Viscosity [St]";
                }
                else if (rbWithoutTempGlide.Checked)
                {
                    strColSI = gvFluid.Columns[8].HeaderText;

                    gvFluid.Columns[8].Name = "Kinematic Viscosity Liquid [St]";
                    gvFluid.Columns[8].HeaderText = "Kinematic Viscosity Liquid [St]";

                    strColEN = gvFluid.Columns[9].HeaderText;

                    gvFluid.Columns[9].Name = "Kinematic Viscosity Vapour [St]";
                    gvFluid.Columns[9].HeaderText = "Kinematic Viscosity Vapour [St]";

                }
                else
                {
                    strColSI = gvFluid.Columns[9].HeaderText;

                    gvFluid.Columns[9].Name = "Kinematic Viscosity Liquid [St]";
                    gvFluid.Columns[9].HeaderText = "Kinematic Viscosity Liquid [St]";

                    strColEN = gvFluid.Columns[10].HeaderText;

                    gvFluid.Columns[10].Name = "Kinematic Viscosity Vapour [St]";
                    gvFluid.Columns[10].HeaderText = "Kinematic Viscosity Vapour [St]";
                }

                DataSet dsFluids = new DataSet();
                CreateFluidDataTableSchema();
                CreateFluidDataUnitsSchema();
                SetDefaultUnitToDTunits();
                GetUserInfoDataTable();
                ConvertViscosityUnits(strColSI, strColEN);
            }
        }

        #region Private methods

        private void SetDefaults()
        {
            // The limits are written with double.ToString(), which uses the current culture, so
            // 5.5 appears as "5,5" where the decimal separator is a comma.
            double defaultLimitValue = 5.5;
            tbLiqWarnVelocity.Text = defaultLimitValue.ToString();
            defaultLimitValue = 8.5;
            tbLiqMaxVelocity.Text = defaultLimitValue.ToString();
            defaultLimitValue = 80;
            tbVaporWarnVelocity.Text = defaultLimitValue.ToString();
            defaultLimitValue = 100;
            tbVaporMaxVelocity.Text = defaultLimitValue.ToString();

            // SetDefaultSettings runs after the limits are filled, so a saved setting can turn on
            // optional inputs on top of these defaults.
            SetDefaultSettings();
        }

        private void SetDefaultSettings()
        {
            // The file is looked up in the per-user local application data folder that WinForms
            // gives this application. When the file is missing, nothing changes.
            string settingsFilePath = string.Format("{0}\\Settings.xml", Application.LocalUserAppDataPath);

            if (System.IO.File.Exists(settingsFilePath))
            {
                System.Xml.XmlDocument settingsDoc = new System.Xml.XmlDocument();
                // With XmlResolver set to null, Load does not fetch external resources such as
                // DTDs that the file references.
                settingsDoc.XmlResolver = null;
                // A file that is not well-formed makes Load throw, and this method does not catch
                // the exception.
                settingsDoc.Load(settingsFilePath);

                System.Xml.XmlNode ShowOptionalInputs = settingsDoc.SelectSingleNode("/Settings/FluidEditor/ShowOptionalInputs");

                // The text must be exactly "True". A missing node or any other text, such as
                // "true", leaves optional inputs off.
                if (ShowOptionalInputs != null && ShowOptionalInputs.InnerText=="True")
                {
                    bOptInputChecked = true;
                    optionalInputsToolStripButton.Checked = true;
                    // The click handler is called directly with a placeholder sender and empty
                    // arguments. It runs with bOptInputChecked and
                    // optionalInputsToolStripButton.Checked both already true.
                    optionalInputsToolStripButton_Click(new object(),new EventArgs());
                }
            }
        }

        /// <summary>
        /// Validate the addin field for Two-Phase(Mol.Weight, Crit.Pressure and Crit.temp). Highlight the control if required field are empty.
        /// </summary>
        private void ValidateTwoPhase()
        {
            // Trim makes input of only whitespace count as empty. The method only sets or clears
            // marks and returns nothing, so a caller cannot learn from it whether a field was
            // missing.
            if (rbTwoPhase.Checked)
            {
                if (tbMolWeight.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbMolWeight, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.MolWeightIsRequired", Properties.Settings.Default.WorkingLanguage, "Molecular weight is required"));
                }
                else
                {
                    errorProvider1.SetError(tbMolWeight, string.Empty);
                }

                if (tbCriticalTemp.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbCriticalTemp, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CritTempIsRequired", Properties.Settings.Default.WorkingLanguage, "Critical temperature is required"));
                }
                else
                {
                    errorProvider1.SetError(tbCriticalTemp, string.Empty);
                }

                if (tbCriticalPressure.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbCriticalPressure, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CritPressIsRequired", Properties.Settings.Default.WorkingLanguage, "Critical pressure is required"));
                }
                else
                {
                    errorProvider1.SetError(tbCriticalPressure, string.Empty);
                }
            }
            else
            {
                // When two phase is not selected the three boxes are not required, so any marks
                // left from an earlier two-phase check are removed.
                errorProvider1.SetError(tbMolWeight, string.Empty);
                errorProvider1.SetError(tbCriticalTemp, string.Empty);
                errorProvider1.SetError(tbCriticalPressure, string.Empty);
            }
        }

        /// <summary>
        /// Add Autofilter control to datagrid view columns
        /// </summary>
        private DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn CreateGridViewColumns(string ColnName, string HeaderText)
        {
            // Builds one editable column typed as double. The tooltip shows the column name, not
            // the header text. The column is returned without being added, so the caller decides
            // where it goes in gvFluid.
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn column = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
            column.Name = ColnName;
            column.HeaderText = HeaderText;
            column.ToolTipText = ColnName;
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.ReadOnly = false;
            column.ValueType = typeof(System.Double);

            return column;
        }

        /// <summary>
        /// Create grid view columns
        /// </summary>
        private void CreateGridViewColumns(string FluidType, bool bGlide)
        {
            // Unbinding and clearing the columns first means every call rebuilds the grid from
            // empty, in the order shown below.
            gvFluid.DataSource = null;
            gvFluid.Columns.Clear();
            gvFluid.AllowUserToResizeRows = false;

            // Temperature is column 0 in every layout.
            DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colTemperature = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
            //Temperature
            colTemperature.Name = "Temperature";
            colTemperature.HeaderText = "Temperature [°C]";
            colTemperature.ToolTipText = "Temperature";
            colTemperature.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colTemperature.ReadOnly = false;
            colTemperature.ValueType = typeof(System.Double);
            gvFluid.Columns.Add(colTemperature);

            // bGlide matters only for TwoPhase, where it adds both bubble and dew pressure
            // columns. Without it, a single column keeps the name DewPressure but has the header
            // plain "Pressure [Pa]".
            if (bGlide && FluidType == "TwoPhase")
            {
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colBubPressure = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                //Bubble Pressure
                colBubPressure.Name = "BubPressure";
                colBubPressure.HeaderText = "BubPressure [Pa]";
                colBubPressure.ToolTipText = "Bubble Pressure";
                colBubPressure.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colBubPressure.ReadOnly = false;
                colBubPressure.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colBubPressure);
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colDewPressure = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colDewPressure.Name = "DewPressure";
                colDewPressure.HeaderText = "DewPressure [Pa]";
                colDewPressure.ToolTipText = "Dew Pressure";
                colDewPressure.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colDewPressure.ReadOnly = false;
                colDewPressure.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colDewPressure);
            }
            else if (FluidType == "TwoPhase")
            {
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colDewPressure = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colDewPressure.Name = "DewPressure";
                colDewPressure.HeaderText = "Pressure [Pa]";
                colDewPressure.ToolTipText = "Pressure";
                colDewPressure.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colDewPressure.ReadOnly = false;
                colDewPressure.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colDewPressure);
            }

            // FluidType is compared by exact text. A value other than SinglePhase or TwoPhase gets
            // no pressure, density or latent heat column. It still gets the liquid and vapor heat
            // capacity, conductivity and viscosity columns from the else branches below.
            if (FluidType == "SinglePhase")
            {
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colDensity = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colDensity.Name = "Density";
                colDensity.HeaderText = "Density [kg/m³]";
                colDensity.ToolTipText = "Density";
                colDensity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colDensity.ReadOnly = false;
                colDensity.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colDensity);
            }
            else if (FluidType == "TwoPhase")
            {
                //Density
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colDensity = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colDensity.Name = "Density";
                colDensity.HeaderText = "Density Liquid [kg/m³]";
                colDensity.ToolTipText = "Density";
                colDensity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colDensity.ReadOnly = false;
                colDensity.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colDensity);
            }

            // Latent heat is added for two phase only, right after the liquid density column.
            if (FluidType == "TwoPhase")
            {
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colLatentHeat = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                //Latent Heat
                colLatentHeat.Name = "LatentHeat";
                colLatentHeat.HeaderText = "Latent Heat [J/kg]";
                colLatentHeat.ToolTipText = "Latent Heat";
                colLatentHeat.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colLatentHeat.ReadOnly = false;
                colLatentHeat.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colLatentHeat);
            }

            // Single phase gets one column each for heat capacity and conductivity. Every other
            // type gets a liquid column followed by a vapor column, which is why the two-phase
            // layouts are longer.
            if (FluidType == "SinglePhase")
            {
                //Heat capacity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colHeatCapacity = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colHeatCapacity.Name = "HeatCapacity";
                colHeatCapacity.HeaderText = "Heat Capacity [J/kg,°C]";
                colHeatCapacity.ToolTipText = "Specific Heat";
                colHeatCapacity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colHeatCapacity.ReadOnly = false;
                colHeatCapacity.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colHeatCapacity);
            }
            else
            {
                //Heat capacity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colHeatCapacityL = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colHeatCapacityL.Name = "HeatCapacityLiquid";
                colHeatCapacityL.HeaderText = "Heat Capacity Liquid [J/kg,°C]";
                colHeatCapacityL.ToolTipText = "Specific Heat (Liquid)";
                colHeatCapacityL.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colHeatCapacityL.ReadOnly = false;
                colHeatCapacityL.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colHeatCapacityL);
                //Heat capacity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colHeatCapacityV = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colHeatCapacityV.Name = "HeatCapacityVapor";
                colHeatCapacityV.HeaderText = "Heat Capacity Vapor [J/kg,°C]";
                colHeatCapacityV.ToolTipText = "Specific Heat (Vapor)";
                colHeatCapacityV.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colHeatCapacityV.ReadOnly = false;
                colHeatCapacityV.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colHeatCapacityV);
            }

            if (FluidType == "SinglePhase")
            {
                //Conductivity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colTC = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colTC.Name = "Conductivity";
                colTC.HeaderText = "Conductivity [W/m,°C]";
                colTC.ToolTipText = "Conductivity";
                colTC.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colTC.ReadOnly = false;
                colTC.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colTC);
            }
            else
            {
                //Conductivity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colTCL = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colTCL.Name = "ConductivityLiquid";
                colTCL.HeaderText = "Conductivity Liquid [W/m,°C]";
                colTCL.ToolTipText = "Conductivity (Liquid)";
                colTCL.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colTCL.ReadOnly = false;
                colTCL.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colTCL);
                //Conductivity
                DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colTCV = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                colTCV.Name = "ConductivityVapor";
                colTCV.HeaderText = "Conductivity Vapor [W/m,°C]";
                colTCV.ToolTipText = "Conductivity (Vapor)";
                colTCV.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                colTCV.ReadOnly = false;
                colTCV.ValueType = typeof(System.Double);
                gvFluid.Columns.Add(colTCV);
            }
            // The viscosity kind follows rbDynamic.Checked at the time of the call. The column
            // names differ between kinds, "DynamicViscosity" versus "Kinematic Viscosity" with a
            // space, so code that looks columns up by name must match the kind in use.
            if (rbDynamic.Checked)
            {
                if (FluidType == "SinglePhase")
                {
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosity = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosity.Name = "DynamicViscosity";
                    colViscosity.HeaderText = "Dynamic Viscosity [Ns/m²]";
                    colViscosity.ToolTipText = "Viscosity";
                    colViscosity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosity.ReadOnly = false;
                    colViscosity.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosity);
                }
                else
                {
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosityL = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosityL.Name = "DynamicViscosityLiquid";
                    colViscosityL.HeaderText = "Dynamic Viscosity Liquid [Ns/m²]";
                    colViscosityL.ToolTipText = "Viscosity (Liquid)";
                    colViscosityL.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosityL.ReadOnly = false;
                    colViscosityL.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosityL);
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosityV = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosityV.Name = "DynamicViscosityVapor";
                    colViscosityV.HeaderText = "Dynamic Viscosity Vapor [Ns/m²]";
                    colViscosityV.ToolTipText = "Viscosity (Vapor)";
                    colViscosityV.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosityV.ReadOnly = false;
                    colViscosityV.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosityV);
                }
            }
            else
            {
                if (FluidType == "SinglePhase")
                {
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosity = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosity.Name = "Kinematic Viscosity";
                    colViscosity.HeaderText = "Kinematic Viscosity [St]";
                    colViscosity.ToolTipText = "Viscosity";
                    colViscosity.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosity.ReadOnly = false;
                    colViscosity.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosity);
                }
                else
                {
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosityL = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosityL.Name = "Kinematic ViscosityLiquid";
                    colViscosityL.HeaderText = "Kinematic Viscosity Liquid [St]";
                    colViscosityL.ToolTipText = "Viscosity (Liquid)";
                    colViscosityL.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosityL.ReadOnly = false;
                    colViscosityL.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosityL);
                    //Viscosity
                    DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn colViscosityV = new DataGridViewAutoFilter.DataGridViewAutoFilterTextBoxColumn();
                    colViscosityV.Name = "Kinematic ViscosityVapor";
                    colViscosityV.HeaderText = "Kinematic Viscosity Vapor [St]";
                    colViscosityV.ToolTipText = "Viscosity (Vapor)";
                    colViscosityV.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    colViscosityV.ReadOnly = false;
                    colViscosityV.ValueType = typeof(System.Double);
                    gvFluid.Columns.Add(colViscosityV);
                }
            }

        }
        #endregion Private methods



        #endregion FluidEditCtrl GUI methods



    }
}
