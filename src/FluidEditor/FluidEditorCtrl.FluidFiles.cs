/*
 * Saves a user-defined fluid into a per-user XML file, lets the user pick fluid files, resets the
 * editor's fields and checks that required fields are filled. SaveCreatedFluid serializes the
 * fluid dataset together with its schema and loads or creates Fluids.xml with an SSP root. It
 * refuses names that match a standard fluid and asks before replacing a user fluid of the same
 * name. It then writes the file and raises OnFluidSave. CheckFluidExistInStdFluidDB and
 * FindFluidNode supply the two name checks on that path, and the methods that catch exceptions
 * show the message in a box and return false or null instead of rethrowing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataGridViewAutoFilter;


namespace SELDALIX.SSP.FluidEditor
{
    /// <summary>
    /// Control to show and edit fluid
    /// </summary>
    internal partial class FluidEditorCtrl : UserControl
    {

        #region Methods

        // Saving the fluid according to translations
        private bool SaveCreatedFluid(string FileName)
        {
		
            // Every step, including file and XML access, runs inside this try, so any failure
            // while loading, parsing or saving ends in the catch below with a message box and
            // false.
            try
            {
                // A null dataset means no fluid has been created yet, and the else branch rejects
                // the save without touching any file.
                if (dsUDFDataSet != null)
                {
                    // Only clashes with standard fluids are blocked here; a user fluid with the
                    // same name passes and is handled by the overwrite prompt further down.
                    if (!CheckFluidExistInStdFluidDB(tbFluidName.Text))
                    {
                        // The dataset is written with its schema so the stored entry can later be
                        // read back with its column definitions as well as its rows.
                        MemoryStream stream = new MemoryStream();
                        this.dsUDFDataSet.WriteXml(stream, XmlWriteMode.WriteSchema);
                        // WriteXml leaves the stream position at the end, so it is rewound before
                        // the bytes are copied out.
                        stream.Seek(0, SeekOrigin.Begin);
                        byte[] buffer = new byte[stream.Length];
                        stream.Read(buffer, 0, (int)stream.Length);
                        // The target is Documents\SELDALIX\SSP\Fluids\Fluids.xml; the folder
                        // itself is created further down, only just before saving.
                        string UserDefinedFluidsFile = string.Format("{0}\\Fluids.xml", (Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SELDALIX\\SSP\\Fluids"));

                        // When the file does not exist yet, the document starts empty and gets its
                        // SSP root on the next lines, so the first saved fluid creates the file.
                        XmlDocument xDoc = new XmlDocument();
                        if (File.Exists(UserDefinedFluidsFile))
                            xDoc.Load(UserDefinedFluidsFile);
                        if (xDoc.SelectSingleNode("SSP") == null)
                            xDoc.AppendChild(xDoc.CreateElement("SSP"));
                        // With a duplicate name, Yes removes the old Fluid element so the new one
                        // replaces it, and No returns false without writing anything.
                        if (FindFluidNode(xDoc, tbFluidName.Text) != null)
                        {
                            if (MessageBox.Show(string.Format("There is already a fluid named {0}.\r\nDo you want to overwrite it?", tbFluidName.Text), "Overwrite fluid", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                xDoc.SelectSingleNode("SSP").RemoveChild(FindFluidNode(xDoc, tbFluidName.Text));
                            else
                                return false;
                        }
                        // The new Fluid element is appended after any existing ones under SSP, and
                        // its name attribute is what FindFluidNode matches on later saves.
                        XmlNode newNode = xDoc.SelectSingleNode("SSP").AppendChild(xDoc.CreateElement("Fluid"));
                        XmlAttribute newNodeName = xDoc.CreateAttribute("name");
                        newNode.Attributes.Append(newNodeName).Value = tbFluidName.Text;
                        // The serialized dataset text becomes the element's content, so each Fluid
                        // entry holds its own schema and data.
                        newNode.InnerXml = Encoding.UTF8.GetString(buffer);
                        // The directory is created here if missing, because the Save call below
                        // fails when the folder does not exist.
                        if (!Directory.Exists(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                        {
                            Directory.CreateDirectory(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                        }
                        // Save rewrites the whole file, so every other fluid loaded into xDoc is
                        // written back unchanged.
                        xDoc.Save(UserDefinedFluidsFile);

                        // Subscribers are notified only after the file has been saved, and they
                        // receive the saved fluid name as the third argument.
                        if (OnFluidSave != null)
                            OnFluidSave(this, new EventArgs(), tbFluidName.Text);

                    }
                    else
                    {
                        // Shown when the name belongs to a standard fluid; the message is
                        // assembled from three translated parts with the fluid name in between.
                        MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.StandardWithSame", Properties.Settings.Default.WorkingLanguage, "A Standard fluid with the same fluid name") + " " +
                     tbFluidName.Text + " " + FormTranslator.Translate("SELDALIX.SSP.Fluids.RenameAndTryAgain", Properties.Settings.Default.WorkingLanguage, "already exists. Rename the fluid and try again"),
                     FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                    
                    // Reached only after a successful save, because the standard-name branch
                    // returns false itself.
                    return true;
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Fluids.InvalidAction", Properties.Settings.Default.WorkingLanguage, "Invalid action") + "\n" +
                    FormTranslator.Translate("SELDALIX.SSP.Fluids.CreateBeforeSave", Properties.Settings.Default.WorkingLanguage, "Fluid has to be created before saving it."),
                    FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception from the save path is shown with its message and turned into
                // false, so callers see the same result as a refused save.
                MessageBox.Show("Error:" + e.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage,
                "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        // Find the user defined fluid node with the given name
        private static XmlNode FindFluidNode(XmlDocument xDoc, string fluidName)
        {
            // The XPath only visits Fluid elements directly under the SSP root, and elements
            // without a name attribute are skipped.
            foreach (XmlNode fluidNode in xDoc.SelectNodes("/SSP/Fluid"))
            {
                XmlAttribute nameAttribute = fluidNode.Attributes["name"];
                // The comparison is case-sensitive, so "Water" and "water" count as different
                // fluids; the first match wins when names repeat.
                if (nameAttribute != null && nameAttribute.Value == fluidName)
                    return fluidNode;
            }
            return null;
        }
		
        // Check if fluid exist among the standard fluids
        private bool CheckFluidExistInStdFluidDB(string FluidName)
        {

            // A match that is a ComboUserFluid does not count, so only non-user fluids in the
            // combined list block a save.
            ComboFluid comboF = Fluids.AllComboFluids.FindFluid(FluidName);
            if (comboF != null && !(comboF is ComboUserFluid))
                return true;
            else
                return false;
            
        }
		
        /// <summary>
        /// Resets the fluid editor.
        /// </summary>
        private void ResetFluidEditor()
        {
            
            tbFluidName.Text = string.Empty;
            tbReference.Text = string.Empty;
            tbApprovedBy.Text = string.Empty;
            tbChemicalForm.Text = string.Empty;
            tbCommonName.Text = string.Empty;
            tbChemicalName.Text = string.Empty;
            tbCondensedStrFormula.Text = string.Empty;
            tbGroup.Text = string.Empty;
            tbCASNumber.Text = string.Empty;
            tbMolWeight.Text = string.Empty;
            tbCriticalTemp.Text = string.Empty;
            tbCriticalPressure.Text = string.Empty;

            DataGridViewAutoFilterColumnHeaderCell DropDownList = new DataGridViewAutoFilterColumnHeaderCell();
            DropDownList.DrodownlistInvisible();

            // When two-phase is not selected, the handlers are also called directly, because
            // setting Checked to a value it already has raises no CheckedChanged event and the
            // handler would otherwise not run.
            if (rbTwoPhase.Checked == false)
            {
                this.rbSingle_CheckedChanged(new object(), new EventArgs());
                this.rbSingle.Checked = true;
                this.rbDynamic_CheckedChanged(new object(), new EventArgs());
                this.rbDynamic.Checked = true;
            }

            // These assignments run in both cases, so the editor always ends with single and
            // dynamic selected.
            this.rbSingle.Checked = true;
            this.rbDynamic.Checked = true;
        }
		
        /// <summary> 
        /// Opens user information file
        /// </summary>
        /// <returns>Returns the Path and name of the file.</returns>
        private string OpenUserInfoFile()
        {
            try
            {
                // The folder is created first so the dialog's InitialDirectory points to an
                // existing location.
                if (!Directory.Exists(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
                string myPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Fluid files (*.xml, *.sff)|*.xml;*.sff";
                dlg.InitialDirectory = myPath + "\\SELDALIX\\SSP\\Fluids";
                dlg.Title = "Select the user information (sample data)file";
                dlg.Multiselect = false;
                DialogResult dlgRslt = dlg.ShowDialog();
                // Cancel yields an empty string, while the catch below yields null, so callers
                // must treat both as no file chosen.
                return (dlgRslt == DialogResult.Cancel) ? string.Empty : dlg.FileName;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error:" + e.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage,
                "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

        }
		
        /// <summary> 
        /// Opens an SFF file
        /// </summary>
        /// <returns>Returns the Path and name of the file.</returns>
        private string OpenUserInfoSFFFile()
        {
            try
            {
                // Same flow as OpenUserInfoFile, but the filter admits only .SFF files; the same
                // empty-string and null results apply.
                if (!Directory.Exists(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal))))
                {
                    Directory.CreateDirectory(string.Format("{0}\\SELDALIX\\SSP\\Fluids", Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }
                string myPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "SFF documents (*.SFF)|*.SFF";
                dlg.InitialDirectory = myPath + "\\SELDALIX\\SSP\\Fluids";
                dlg.Title = "Select the SFF file";
                dlg.Multiselect = false;
                DialogResult dlgRslt = dlg.ShowDialog();
                return (dlgRslt == DialogResult.Cancel) ? string.Empty : dlg.FileName;
            }
            catch (Exception e)
            {
                MessageBox.Show("Error:" + e.Message, FormTranslator.Translate("SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage,
                "Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

        }
		
        // Retrieve validation status.
        private bool ValidateRequiredField()
        {
            // Every check runs even after a failure, so all empty fields are marked at once and
            // not only the first one.
            bool isValid = true;

            // Trim makes a box holding only spaces count as empty; when a box is filled, its error
            // mark from an earlier run is cleared.
            if (tbFluidName.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbFluidName, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.FluidNameIsRequired", Properties.Settings.Default.WorkingLanguage, "Fluid Name is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbFluidName, string.Empty);
            }

            if (tbReference.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbReference, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ReferenceIsRequired", Properties.Settings.Default.WorkingLanguage, "Reference is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbReference, string.Empty);
            }

            if (tbApprovedBy.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbApprovedBy, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.ReferenceIsRequired", Properties.Settings.Default.WorkingLanguage, "Reference is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbApprovedBy, string.Empty);
            }

            if (tbLiqWarnVelocity.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbLiqWarnVelocity, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.LiqWarningVelIsRequired", Properties.Settings.Default.WorkingLanguage, "Liquid warning velocity is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbLiqWarnVelocity, string.Empty);
            }

            if (tbLiqMaxVelocity.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbLiqMaxVelocity, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.LiqMaximumVelIsRequired", Properties.Settings.Default.WorkingLanguage, "Liquid maximum velocity is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbLiqMaxVelocity, string.Empty);
            }

            if (tbVaporWarnVelocity.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbVaporWarnVelocity, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.VapWarningVelIsRequired", Properties.Settings.Default.WorkingLanguage, "Vapor warning velocity is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbVaporWarnVelocity, string.Empty);
            }

            if (tbVaporMaxVelocity.Text.Trim() == string.Empty)
            {
                errorProvider1.SetError(tbVaporMaxVelocity, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.VapMaximumVelIsRequired", Properties.Settings.Default.WorkingLanguage, "Vapor maximum velocity is required"));
                isValid = false;
            }
            else
            {
                errorProvider1.SetError(tbVaporMaxVelocity, string.Empty);
            }

            // Molecular weight and the critical temperature and pressure are required only for
            // two-phase fluids.
            if (rbTwoPhase.Checked)
            {

                if (tbMolWeight.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbMolWeight, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.MolWeightIsRequired", Properties.Settings.Default.WorkingLanguage, "Molecular weight is required"));
                    isValid = false;
                }
                else
                {
                    errorProvider1.SetError(tbMolWeight, string.Empty);
                }

                if (tbCriticalTemp.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbCriticalTemp, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CritTempIsRequired", Properties.Settings.Default.WorkingLanguage, "Critical temperature is required"));
                    isValid = false;
                }
                else
                {
                    errorProvider1.SetError(tbCriticalTemp, string.Empty);
                }

                if (tbCriticalPressure.Text.Trim() == string.Empty)
                {
                    errorProvider1.SetError(tbCriticalPressure, FormTranslator.Translate("SELDALIX.SSP.FluidEditor.FluidEditorCtrl.CritPressIsRequired", Properties.Settings.Default.WorkingLanguage, "Critical pressure is required"));
                    isValid = false;
                }
                else
                {
                    errorProvider1.SetError(tbCriticalPressure, string.Empty);
                }


            }
            else
            {
                // Clearing these marks removes errors left over from an earlier check made while
                // two-phase was selected.
                errorProvider1.SetError(tbMolWeight, string.Empty);
                errorProvider1.SetError(tbCriticalTemp, string.Empty);
                errorProvider1.SetError(tbCriticalPressure, string.Empty);
            }

            // Only presence is tested, so non-numeric text in a velocity or property box still
            // counts as valid here.
            return isValid;
        }
        #endregion
    }


}
