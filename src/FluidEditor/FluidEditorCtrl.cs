/*
 * Edits one user-defined fluid and saves it. The identity fields, a fluid-type choice and a grid
 * of sample data together make up the fluid. The fluid-type and temperature-glide radio buttons
 * set `udfInfo.category` and `udfInfo.glide` and rebuild the grid columns to match. Grid input is
 * filtered per key and checked on cell leave, and it can be copied to or pasted from the clipboard
 * as tab-separated text. Saving runs `GetUDFInfo`, builds the schema and units tables, checks the
 * grid, and writes a three-table `DataSet` as XML with its schema. It can then export the fluid
 * through `ExportFluidToSSP`.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Globalization;
using Microsoft.Win32;
#endregion
namespace SELDALIX.SSP.FluidEditor
{
    using UDFLibrary;

    internal partial class FluidEditorCtrl : System.Windows.Forms.UserControl
    {
        #region variables and constants
        /// <summary>
        /// Handler signature for `OnFluidSave`: the usual sender and event arguments plus the name
        /// of the fluid concerned.
        /// </summary>
        public delegate void OnFluidSaveHandler(object sender, EventArgs e, string FluidName);
        /// <summary>
        /// Being static, the event belongs to the class rather than an instance, so a subscriber
        /// hears from every `FluidEditorCtrl` and stays referenced until it unsubscribes.
        /// </summary>
        public static event OnFluidSaveHandler OnFluidSave;

        /// <summary>
        /// Created once in the constructor. The fluid-type handlers write `category` ("LIQ" for
        /// single phase, "LIQVAP" for two phase) and `glide` into it as the radio buttons change.
        /// </summary>
        UDFInfo udfInfo;
        UDFInfoType uf;
        DataSet dsUDFDataSet;
        ArrayList alUDFPlotData;
        DataTable DT;
        /// <summary>
        /// Units table that goes into the saved `DataSet` as its third table.
        /// `CreateFluidDataUnitsSchema` and `SetDefaultUnitToDTunits` run before it is added on
        /// each save.
        /// </summary>
        DataTable DTUnits;
        int iEmptyRow = 0;
        bool bBackPressed = false;
        // To store the information from the clipboard of the row(s) of fluid sets.
        string[] sTemperature;
        string[] sBubPressure;
        string[] sDewPressure;
        string[] sDensityLiquid;
        string[] sLatentHeat;
        string[] sCpLiquid;
        string[] sCpVapor;
        string[] sLamLiquid;
        string[] sLamVapor;
        string[] sMuLiquid;
        string[] sMuVapor;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components;
        private GroupBox gbBasic;
        private Panel pnlAdvanced;
        private TextBox tbGroup;
        private Label lblGroup;
        private TextBox tbCondensedStrFormula;
        private Label lblCondStructuralFormula;
        private TextBox tbCommonName;
        private Label lblCommonName;
        private TextBox tbChemicalName;
        private Label lblChemicalName;
        private TextBox tbChemicalForm;
        private Label lblChemicalForm;
        private TextBox tbFluidName;
        private TextBox tbCASNumber;
        private Label lblReference;
        private Label lblCASNumber;
        private TextBox tbReference;
        private TextBox tbApprovedBy;
        private Label lblFluidName;
        private Label lblApprovedBy;
        private GroupBox gbAdvanced;
        private GroupBox gbFluidType;
        private RadioButton rbSingle;
        private RadioButton rbTwoPhase;
        private Label lblFluidType;
        private DataGridView gvFluid;
        private GroupBox gbVelocity;
        private TextBox tbVaporMaxVelocity;
        private Label lblUnitVaporMaxVelocity;
        private Label lblVaporMaxVelocity;
        private Label lblUnitVaporWarnVelocity;
        private TextBox tbLiqMaxVelocity;
        private Label lblLiquidMaxVelocity;
        private Label lblUnitLiqMaxVelocity;
        private TextBox tbVaporWarnVelocity;
        private Label lblUnitLiqWarnVelocity;
        private Label lblVaporWarningVelocity;
        private TextBox tbLiqWarnVelocity;
        private Label lblLiquidWarningVelocity;
        private GroupBox gbGenInfo;
        private TextBox tbCriticalPressure;
        private TextBox tbCriticalTemp;
        private TextBox tbMolWeight;
        private Label lblUnitCriticalPressure;
        private Label lblCriticalPressure;
        private Label lblUnitCriticalTemp;
        private Label lblCriticalTemperatur;
        private Label lblUnitMolWeight;
        private Label lblMolecularWeight;
        private GroupBox gbTempGlide;
        private Label lblPhaseChangeWithinTempInterval;
        private Label lblPhaseChangeAtConstantTemp;
        private RadioButton rbWithTempGlide;
        private RadioButton rbWithoutTempGlide;
        private ToolTip toolTipFluidEditor;
        private ToolStrip toolStripFluidEditor;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton plotToolStripButton;
        private ToolStripButton createFluidToolStripButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton optionalInputsToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton helpToolStripButton;
        private ErrorProvider errorProvider1;
        private ContextMenuStrip FluidcontextMenuStrip;
        private ToolStripMenuItem toolStripMenuCopy;
        private ToolStripMenuItem toolStripMenuPaste;
        private ToolStripButton deleteFluidtoolStripButton;
        private GroupBox gbViscosity;
        private RadioButton rbKinematic;
        private RadioButton rbDynamic;
        private Label lblViscosity;
        #endregion

        #region constructor and deconstructor
        /// <summary>
        /// `InitializeComponent` must run first so the controls exist. The grid then starts in the
        /// single-phase, no-glide layout, and the glide, general-info and velocity groups start
        /// disabled, matching that single-phase state.
        /// </summary>
        public FluidEditorCtrl()
        {
            InitializeComponent();
            CreateGridViewColumns("SinglePhase", false);
            udfInfo = new UDFInfo();
            SetDefaults();
            gbTempGlide.Enabled = false;
            gbGenInfo.Enabled = false;
            gbVelocity.Enabled = false;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// This method validate the user entries.
        /// It checks the required field as well as makes sure that data are entered in the Grid.
        /// If a field is blank it returns false.
        /// </summary>
        /// <returns></returns>
        public bool CheckForValidInput(object sender)
        {
            // Both checks run before either result is tested, so the user gets one message that
            // covers both failures rather than two dialogs in turn.
            bool bRequiredFieldsOk = ValidateRequiredField();

            bool bIsGridDataOk = ValidateGVSampleData(sender);

            // The combined case has to be tested before the single cases, or only the
            // required-field message would appear when both checks fail. Each failure shows one
            // error dialog and returns false; true comes back only when both checks pass.
            if (!bRequiredFieldsOk && !bIsGridDataOk)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidNotSaved", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be saved") + "\n" + FormTranslator.Translate("SELDALIX.SSP.Fluids.MinimumSets", Properties.Settings.Default.WorkingLanguage, "Minimum of two sets of sample data and fluid information is required for saving the fluid."), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!bRequiredFieldsOk)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidNotSaved", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be saved") + "\n" + FormTranslator.Translate("SELDALIX.SSP.Fluids.MandatoryFields", Properties.Settings.Default.WorkingLanguage, "Some of the mandatory fields are empty."), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (!bIsGridDataOk)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidNotSaved", Properties.Settings.Default.WorkingLanguage, "Fluid cannot be saved") + "\n" + FormTranslator.Translate("SELDALIX.SSP.Fluids.MinimumSets", Properties.Settings.Default.WorkingLanguage, "Minimum of two sets of sample data and fluid information is required for saving the fluid."), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the toolbar save handler with this control as sender, so the same save dialog,
        /// validation messages and optional export prompt follow.
        /// </summary>
        public void SaveUserWork(){
            saveToolStripButton_Click(this, new System.EventArgs());
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// A CheckedChanged handler fires on both check and uncheck. The single-phase setup runs
        /// only on the checked side, and validation is switched off for the three general-info
        /// boxes, which the two-phase handler switches back on.
        /// </summary>
        void rbSingle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbSingle.Checked)
            {
                tbMolWeight.CausesValidation = false;
                tbCriticalTemp.CausesValidation = false;
                tbCriticalPressure.CausesValidation = false;
                udfInfo.category = "LIQ";
                udfInfo.glide = false;
                gbTempGlide.Enabled = false;
                gbGenInfo.Enabled = false;
                
                //clear all the inputs if they exist
                tbMolWeight.Text = "";
                tbCriticalTemp.Text = "";
                tbCriticalPressure.Text = "";

                // Checking the no-glide radio can fire `rbWithoutTempGlide_CheckedChanged`, which
                // builds the "TwoPhase" columns. That is why the "SinglePhase" rebuild comes after
                // this line: it has to be the layout left in place.
                rbWithoutTempGlide.Checked = true;
                CreateGridViewColumns("SinglePhase", false);
                ValidateTwoPhase();
            }
            // `OnLoad` raises the `Load` event again, so every `Load` handler reruns. This happens
            // even when the event came from `rbSingle` being unchecked.
            OnLoad(e);
        }

        /// <summary>
        /// On the checked side this re-enables validation and the glide and general-info groups.
        /// The grid is rebuilt in the two-phase layout, with the glide flag taken from whichever
        /// glide radio is currently checked.
        /// </summary>
        void rbTwoPhase_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTwoPhase.Checked)
            {
                tbMolWeight.CausesValidation = true;
                tbCriticalTemp.CausesValidation = true;
                tbCriticalPressure.CausesValidation = true;
                udfInfo.category = "LIQVAP";
                gbTempGlide.Enabled = true;
                gbGenInfo.Enabled = true;
                if (rbWithoutTempGlide.Checked)
                {
                    udfInfo.glide = false;
                    CreateGridViewColumns("TwoPhase", false);
                }
                else
                {
                    udfInfo.glide = true;
                    CreateGridViewColumns("TwoPhase", true);
                }
                // Unlike the single-phase handler, `Load` is raised here only when two-phase
                // becomes checked.
                OnLoad(e);
            }


        }

        /// <summary>
        /// Keeps digits, control keys such as backspace, and punctuation; any other key is
        /// swallowed by setting `Handled`. For example '-', '.' and ',' are punctuation and pass,
        /// but '+' (a math symbol) and 'e' are dropped. So signed exponents such as "1e+3" cannot
        /// be typed, though they can still arrive by paste.
        /// </summary>
        void gvFluid_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Switching between the two glide radios fires both handlers, one for uncheck and one for
        /// check. Only the checked one rebuilds the grid, but each raises `Load`, so a single
        /// switch raises it twice.
        /// </summary>
        void rbWithoutTempGlide_CheckedChanged(object sender, EventArgs e)
        {
            if (rbWithoutTempGlide.Checked)
            {
                udfInfo.glide = false;
                CreateGridViewColumns("TwoPhase", false);
            }
            OnLoad(e);
        }

        void rbWithTempGlide_CheckedChanged(object sender, EventArgs e)
        {
            if (rbWithTempGlide.Checked)
            {
                udfInfo.glide = true;
                CreateGridViewColumns("TwoPhase", true);
            }
            OnLoad(e);
        }

        /// <summary>
        /// `EditedFormattedValue` gives the text currently in the cell, including an uncommitted
        /// edit, so the check sees what was just typed rather than the last committed value. The
        /// flags allow surrounding spaces, a leading or trailing sign, a decimal point, thousands
        /// separators and an exponent.
        /// </summary>
        void gvFluid_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string s = gvFluid.Rows[e.RowIndex].Cells[e.ColumnIndex].EditedFormattedValue.ToString();

                if (!isNumeric(s, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent))
                {
                    // A failing empty cell gets no error, and its existing error text is left as
                    // it was; only a passing value clears it.
                    if (s != String.Empty)
                        gvFluid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = ("Input String was not in correct format");

                }
                else
                    gvFluid.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = String.Empty; ;

            }
            catch (Exception exc)
            {
                MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The flag is set before `UpdateSettings` is called, so that call sees the new show or
        /// hide state of the optional-input panel.
        /// </summary>
        void optionalInputsToolStripButton_Click(object sender, EventArgs e)
        {
            if (optionalInputsToolStripButton.CheckState == CheckState.Checked)
            {
                bOptInputChecked = true;
                pnlAdvanced.Show();
            }
            else
            {
                bOptInputChecked = false;
                pnlAdvanced.Hide();
            }

            UpdateSettings();
        }

        void tbMolWeight_TextChanged(object sender, EventArgs e)
        {
            if (bBackPressed)
            {
                bBackPressed = false;
            }
        }
        
        /// <summary>
        /// Exports the current fluid directly, without writing the user-data XML first.
        /// </summary>
        void createFluidToolStripButton_Click(object sender, EventArgs e)
        {
            ExportFluidToSSP(sender);
        }

        /// <summary>
        /// Steps run in a fixed order, and any early return writes nothing. First `GetUDFInfo` must
        /// succeed; a false result stops here without a message from this method. Next the schema
        /// and units tables are built and the grid is checked. Only then are the tables assembled,
        /// a file chosen, the XML written and the export offered.
        /// </summary>
        void saveToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet uInfo = new DataSet("UserData");
                if (!GetUDFInfo())
                    return;

                CreateFluidDataTableSchema();
                CreateFluidDataUnitsSchema();
               
                SetDefaultUnitToDTunits();

                if (!ValidateGVSampleData(sender))
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.UserInfoNotSaved", Properties.Settings.Default.WorkingLanguage, "User information could not be saved") + "\n" + FormTranslator.Translate("SELDALIX.SSP.Fluids.SomeDataMissing", Properties.Settings.Default.WorkingLanguage, "Some of the data are missing"), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The fluid-information table comes first, then the sample rows under the table
                // name "UserSampleData", then the units. This order is the order the tables appear
                // in the XML.
                DataTable userInfoDataTable = GetUserInfoDataTable();

                DataTable userSampleDataTable = UserSampleData();
                userSampleDataTable.TableName = "UserSampleData";

                DataSet ds = new DataSet();
                // `DataTableCollection.Add` throws if a table already belongs to another
                // `DataSet`. Each of these tables must therefore be free when it is added here,
                // which matters for the `DTUnits` field in particular.
                ds.Tables.Add(userInfoDataTable);
                ds.Tables.Add(userSampleDataTable);                
                ds.Tables.Add(DTUnits);

                // `Directory.CreateDirectory` also creates any missing parent folders, so the
                // whole SELDALIX\SSP\Fluids path under the user's documents folder appears in one
                // call.
                if (!Directory.Exists(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                    Directory.CreateDirectory(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));

                string defaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                SaveFileDialog f = new SaveFileDialog();
                f.Filter = "XML|*.xml";
                f.DefaultExt = "xml";
                f.Title = "Save User Input";
                f.InitialDirectory = defaultFolder + "\\SELDALIX\\SSP\\Fluids"; ;
                f.CheckPathExists = true;
                // The file name is pre-filled with the fluid name; with `DefaultExt` set, the
                // dialog appends ".xml" when the user types no extension.
                f.FileName = tbFluidName.Text;

                DialogResult result = f.ShowDialog(this.Parent);

                if (result == DialogResult.Cancel)
                    return;

                // `WriteSchema` embeds the table schemas in the file, so reading it back restores
                // the three tables with their column definitions rather than all-string columns.
                ds.WriteXml(f.FileName, XmlWriteMode.WriteSchema);

                // Yes is the default button, so pressing Enter goes straight on to the export.
                DialogResult r = MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.UserInputSavedOk", Properties.Settings.Default.WorkingLanguage, "User input has been saved successfully. Do you want to export the fluid?"), FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (r == DialogResult.No)
                    return;

                ExportFluidToSSP(sender);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The seven numeric text boxes (molecular weight, critical temperature and pressure, and
        /// the four velocities) share one key filter in `ValidateTexBoxControl`.
        /// </summary>
        void tbMolWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbCriticalTemp_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbCriticalPressure_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbLiqWarnVelocity_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbLiqMaxVelocity_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbVaporWarnVelocity_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }

        void tbVaporMaxVelocity_KeyPress(object sender, KeyPressEventArgs e)
        {
            ValidateTexBoxControl(sender, e);
        }
        
        void toolStripMenuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // `GetClipboardContent` copies the selected cells. With no selection it returns
                // null, and putting null on the clipboard throws, which the catch below reports.
                gvFluid.MultiSelect = true;
                
                string line = "";

                DialogResult result = MessageBox.Show("Do you want to include the header information while copying the data?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                    gvFluid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
                else
                    gvFluid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                
                Clipboard.SetDataObject(this.gvFluid.GetClipboardContent());

                /********************
                The following code removed extra tab spacing given by the grid caused by blank row
                ****************/
                line = null;
                string clipboardText;
                clipboardText = Clipboard.GetText();

                // The grid's text ends each row with "\r\n". Splitting on '\r' leaves each later
                // piece starting with "\n", and the removed '\r' characters are never put back.
                string[] fullRows = clipboardText.Split('\r');

                // This array is replaced by the `SetText` call at the end, which is the final
                // clipboard content.
                Clipboard.SetDataObject(fullRows);

                int iIndex = -1;

                // Example: "\tA\tB\r\n\t1\t2\r\n" splits into "\tA\tB", "\n\t1\t2" and "\n". The
                // first piece loses its leading tab, giving "A\tB". The second becomes "\n1\t2"
                // once "\n\t" is replaced. Joined, the result is "A\tB\n1\t2\n".
                for (int iRowCount = 0; iRowCount < fullRows.Length; iRowCount++)
                {
                    if (iRowCount == 0)
                    {
                        iIndex = fullRows[iRowCount].IndexOf("\t");
                        if (iIndex == 0)
                            fullRows[iRowCount] = fullRows[iRowCount].Remove(iIndex, 1);
                    }

                    fullRows[iRowCount] = fullRows[iRowCount].Replace("\n\t", "\n");
                    
                    // Weird situation has been that the \t\t\t\t\t were coming every fourth row.
                    if(!(fullRows[iRowCount].Contains("\t\t\t\t\t") && fullRows[iRowCount].Trim('\n', '\t').Length == 0))
                        line += fullRows[iRowCount];
                }

                Clipboard.SetText(line);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// `PasteClipboard` runs inside the try block, so a failed paste is shown to the user
        /// instead of escaping the event handler.
        /// </summary>
        void toolStripMenuPaste_Click(object sender, EventArgs e)
        {
            try
            {
                PasteClipboard();
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// `ResetFluidEditor` runs before `SetDefaults`, so the defaults are applied to the cleared
        /// editor and are not wiped by the reset.
        /// </summary>
        void newToolStripButton_Click_1(object sender, EventArgs e)
        {
            ResetFluidEditor();
            SetDefaults();
        }
        #endregion

        private void FluidEditorCtrl_Load(object sender, EventArgs e)
        {
            // With `KeyPreview` on, the parent form receives key events before the focused
            // control. `ParentForm` must be set when this runs, so the control has to be hosted on
            // a form.
            this.ParentForm.KeyPreview = true;
            // Each label and tooltip text comes from `FormTranslator.Translate` with a resource
            // key, the working language from settings, and the English text as the third argument.
            lblApprovedBy.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ApprovedBy", Properties.Settings.Default.WorkingLanguage, "Approved By");
            lblCASNumber.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CASNumber", Properties.Settings.Default.WorkingLanguage, "CAS Number"); 
            lblChemicalForm.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ChemicalForm", Properties.Settings.Default.WorkingLanguage, "Chemical Form"); 
            lblChemicalName.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ChemicalName", Properties.Settings.Default.WorkingLanguage, "Chemical Name"); 
            lblCommonName.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CommonName", Properties.Settings.Default.WorkingLanguage, "Common Name"); 
            lblCondStructuralFormula.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CondStructuralFormula", Properties.Settings.Default.WorkingLanguage, "Cond Structural Formula"); 
            lblCriticalPressure.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CriticalPressure", Properties.Settings.Default.WorkingLanguage, "Critical Pressure");
            lblCriticalTemperatur.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CriticalTemperature", Properties.Settings.Default.WorkingLanguage, "Critical Temperature"); 
            lblFluidName.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.FluidName", Properties.Settings.Default.WorkingLanguage, "Fluid Name"); 
            lblFluidType.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.FluidType", Properties.Settings.Default.WorkingLanguage, "Fluid Type"); 
            lblGroup.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.Group", Properties.Settings.Default.WorkingLanguage, "Group"); 
            lblLiquidMaxVelocity.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.LiquidMaxVelocity", Properties.Settings.Default.WorkingLanguage, "Liquid Max Velocity"); 
            lblLiquidWarningVelocity.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.LiquidWarningVelocity", Properties.Settings.Default.WorkingLanguage, "Liquid Warning Velocity");
            lblMolecularWeight.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.MolecularWeight", Properties.Settings.Default.WorkingLanguage, "Molecular Weight"); 
            lblPhaseChangeAtConstantTemp.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.PhaseChangeAtConstantTemp", Properties.Settings.Default.WorkingLanguage, "Phase-Change at constant temp");
            lblPhaseChangeWithinTempInterval.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.PhaseChangeWithinTempInterval", Properties.Settings.Default.WorkingLanguage, "Phase-Change within temp interval"); 
            lblReference.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.Reference", Properties.Settings.Default.WorkingLanguage, "Reference"); 
            lblVaporMaxVelocity.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.VaporMaxVelocity", Properties.Settings.Default.WorkingLanguage, "Vapor Max Velocity"); 
            lblVaporWarningVelocity.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.VaporWarningVelocity", Properties.Settings.Default.WorkingLanguage, "Vapor Warning Velocity"); 
            rbWithoutTempGlide.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.WithoutTempGlide", Properties.Settings.Default.WorkingLanguage, "No Temperature Glide"); 
            rbWithTempGlide.Text = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.WithTempGlide", Properties.Settings.Default.WorkingLanguage, "With Temperature Glide");
            newToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Multicalc.newToolStripButton.Text", Properties.Settings.Default.WorkingLanguage, "New");
            openToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.Open", Properties.Settings.Default.WorkingLanguage, "Open");
            saveToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.SaveUserData", Properties.Settings.Default.WorkingLanguage, "Save user data");
            plotToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.PlotData", Properties.Settings.Default.WorkingLanguage, "Plot data");
            createFluidToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ExportFluidToSSP", Properties.Settings.Default.WorkingLanguage, "Export fluid to SSP");
            optionalInputsToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Multicalc.newToolStripButton.ShowHideOptionalInput", Properties.Settings.Default.WorkingLanguage, "Show/hide optional input");
            helpToolStripButton.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.MainForm.tsmiHelp.Text", Properties.Settings.Default.WorkingLanguage, "Help");
        }

        /// <summary>
        /// An empty path from `OpenUserInfoSFFFile` skips loading. Failures from either the open or
        /// `LoadSFF` are shown in an error dialog.
        /// </summary>
        private void ImportStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                string userSffFile = OpenUserInfoSFFFile();
                if (userSffFile != string.Empty)
                    LoadSFF(userSffFile);                
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error:" + exc.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
