/*
 * Keeps per-user default inputs ("quick starts") for each calculation and per-calculation filter
 * settings in XML files under the user's local application data folder, with shipped defaults read
 * from the startup folder. Saving as default copies the shipped "Default Quickstarts.xml" into the
 * user folder if needed, then hands the active calculation to UpdateUserQuickStartCalc or
 * UpdateUserQuickStartApp, which swap its element for one built from the current inputs. Resetting
 * one calculation swaps its user element for the matching shipped element, and resetting all
 * overwrites the user file with the shipped one. The filter handlers edit or delete Filter.xml,
 * and the remaining handlers close open popups when the form moves or its strips are clicked.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;
using System.Windows.Forms;
using SELDALIX.SSP.Utilities;
using System.Globalization;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP
{
    internal partial class MainForm : System.Windows.Forms.Form
    {
        #region Methods
        #region Quick Starts setting Methods
        /// <summary>
        /// Loads the user file, removes the Quickstart element keyed by this calculation, and, for
        /// ICALCULATION calculations only, appends a freshly built replacement; the file is saved
        /// in both cases. Removal happens before the type check, so for any other interface type
        /// the element is removed and nothing is added back.
        /// </summary>
        public void UpdateUserQuickStartCalc(ICalculation calculationValue, string calculationName, string fileName, SELDALIX.SSP.UserControls.CalculationBase calculation)
        {
            // Input values are formatted with a fixed en-US culture so decimals are always written
            // with a period (1.5, never "1,5"), whatever culture the user runs under.
            CultureInfo enUse = new CultureInfo("en-US");
            string sElementSearchPath = string.Empty;
            XmlDocument xmldocUserQuickStarts = new XmlDocument();
            xmldocUserQuickStarts.Load(fileName);
            XmlNode rootNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
            // The key is the module attribute equal to calculationValue.ToString(); the rebuilt
            // element writes the same string back at the "module" attribute, so the next save
            // finds and replaces it again.
            sElementSearchPath = string.Format("SSP/Quickstart[@module='{0}']", calculationValue.ToString());
            XmlNode node = xmldocUserQuickStarts.SelectSingleNode(sElementSearchPath);
            XmlNode childNode = node;
            XmlNode parentNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
            // Remove a single node.
            parentNode.RemoveChild(childNode);
            // Only this interface type has its inputs serialized here; the element was already
            // removed above regardless.
            if (calculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
            {
                // The new element is built in a separate scratch document, so it has to be
                // imported into the user document before it can be appended there.
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement quickStart = xmlDoc.CreateElement("Quickstart");
                string name = calculationValue.Name;
                string origin = calculationValue.Name;
                // name and origin both start as calculationValue.Name; three names override them.
                // For example "NHP Condenser" keeps its name but gets origin "Condenser", while
                // "Two Stacks" gets a translated name and origin "SinglePhase".
                switch (calculationName)
                {
                    case "Two Stacks":
                        name = FormTranslator.Translate("TwoStacks", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Two Stacks");
                        origin = "SinglePhase";
                        break;
                    case "NHP Evaporator":
                        origin = "Evaporator";
                        break; ;
                    case "NHP Condenser":
                        origin = "Condenser";
                        break; ;
                }
                quickStart.SetAttribute("name", name);
                quickStart.SetAttribute("origin", origin);
                quickStart.SetAttribute("module", calculationValue.ToString());
                XmlNode calculationType = xmlDoc.CreateElement("CalculationType");
                calculationType.InnerText = calculationValue.CalculationType.Text;
                quickStart.AppendChild(calculationType);
                //Adding fluids
                for (int index = 0; index < calculationValue.FluidInputs.Count; index++)
                {
                    if (calculationValue.FluidInputs[index].Fluid != null)
                    {
                        XmlElement fluid = xmlDoc.CreateElement("Fluid");
                        fluid.Attributes.Append(xmlDoc.CreateAttribute("index")).Value = index.ToString();
                        // The fluid's data set is written with its schema into memory, decoded as
                        // UTF-8 and set as the Fluid element's inner XML; this must happen before
                        // Id, Name and the other children are appended because setting InnerXml
                        // replaces all existing children.
                        if (calculationValue.FluidInputs[index].FluidDataSet != null)
                        {
                            MemoryStream memoryStream = new MemoryStream();
                            calculationValue.FluidInputs[index].FluidDataSet.WriteXml(memoryStream, XmlWriteMode.WriteSchema);
                            memoryStream.Seek(0, SeekOrigin.Begin);
                            // The buffer is sized to the whole stream and the stream is rewound
                            // first, so the read covers everything WriteXml produced.
                            Byte[] bytes = new Byte[memoryStream.Length];
                            memoryStream.Read(bytes, 0, (int)memoryStream.Length);
                            fluid.InnerXml = System.Text.Encoding.UTF8.GetString(bytes);

                        }
                        // The index attribute is set again with the same value; attributes are not
                        // affected by the InnerXml assignment above.
                        fluid.SetAttribute("index", index.ToString());
                        XmlNode fluidId = xmlDoc.CreateElement("Id");
                        fluidId.InnerText = calculationValue.FluidInputs[index].Fluid.FluidID.ToString();
                        fluid.AppendChild(fluidId);
                        XmlNode fluidName = xmlDoc.CreateElement("Name");
                        fluidName.InnerText = calculationValue.FluidInputs[index].Fluid.HelpName;
                        fluid.AppendChild(fluidName);
                        XmlNode gas = xmlDoc.CreateElement("Gas");
                        gas.InnerText = calculationValue.FluidInputs[index].Fluid.IsGAS.ToString();
                        fluid.AppendChild(gas);
                        XmlNode pressure = xmlDoc.CreateElement("Pressure");
                        pressure.InnerText = calculationValue.FluidInputs[index].Fluid.Pressure.ToString();
                        fluid.AppendChild(pressure);
                        XmlNode concentration = xmlDoc.CreateElement("Concentration");
                        concentration.InnerText = calculationValue.FluidInputs[index].Fluid.Concentration.ToString();
                        fluid.AppendChild(concentration);
                        quickStart.AppendChild(fluid);
                    }
                }

                //Adding HeatExchangers
                XmlElement heatExchangers = xmlDoc.CreateElement("HeatExchangers");
                // Each heat exchanger is turned into a node by AddHENode and gathered under one
                // HeatExchangers container, which is appended only after all input values, so it
                // ends up as the last child of Quickstart.
                foreach (SELDALIX.SSP.HeatExchanger he in calculationValue.HeatExchangers)
                {
                    heatExchangers.AppendChild(AddHENode(xmlDoc, he));
                }

                //Adding values
                for (int index = 0; index < calculationValue.InputValues.Count; index++)
                {
                    XmlElement value;
                    // A present SIValue is cast to double and written with the en-US culture; the
                    // null case takes the else branch and writes through plain ToString() without
                    // a culture.
                    if (calculationValue.InputValues[index].SIValue != null)
                    {
                        value = xmlDoc.CreateElement("InputValue");
                        value.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = calculationValue.InputValues[index].Name;
                        value.InnerText = ((double)calculationValue.InputValues[index].SIValue).ToString(enUse);
                        quickStart.AppendChild(value);
                    }
                    else
                    {
                        value = xmlDoc.CreateElement("InputValue");
                        value.Attributes.Append(xmlDoc.CreateAttribute("name")).Value = calculationValue.InputValues[index].Name;
                        value.InnerText = calculationValue.InputValues[index].SIValue.ToString();
                        quickStart.AppendChild(value);
                    }

                    // The unit name goes into a UnitSet attribute. Appending the same element
                    // again does not duplicate it: AppendChild first detaches a node that is
                    // already in the tree, and this one is already the last child.
                    if (calculationValue.InputValues[index].Unit != null)
                    {
                        value.Attributes.Append(xmlDoc.CreateAttribute("UnitSet")).Value = calculationValue.InputValues[index].Unit.Name;
                        quickStart.AppendChild(value);

                    }

                }

                quickStart.AppendChild(heatExchangers);

                // ImportNode with deep set to true copies the whole built subtree into the user
                // document, and the copy is added at the end of the SSP root.
                xmldocUserQuickStarts.DocumentElement.AppendChild(xmldocUserQuickStarts.ImportNode(quickStart, true));
            }

            // The save overwrites the user file in place, including when only the removal took
            // effect.
            xmldocUserQuickStarts.Save(fileName);
        }
        #endregion
        #region Set & Reset Default CIs - Specific

        /// <summary>
        /// Saves the active calculation's current inputs as its new default; nothing happens when
        /// no calculation is active.
        /// </summary>
        private void setCalculationAsDefault_Click(object sender, EventArgs e)
        {
            try
            {
                SELDALIX.SSP.UserControls.CalculationBase calculation = GetActiveCalculation();
                if (calculation != null)
                {
                    // The user file is created on first use by copying the shipped defaults, so it
                    // always contains the element that the update step removes.
                    if (!File.Exists(string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath)))
                    {
                        File.Copy(string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath), string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
                    }
                    string sUserQusFile = string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath);
                    string elementSearchName = string.Empty;
                    if (calculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
                    {
                        // The as-cast depends on the interface-type flag matching the concrete
                        // control class; the same pattern is used in the IAPPLICATION branch
                        // below.
                        SELDALIX.SSP.UserControls.Calculation calcInUse = calculation as SELDALIX.SSP.UserControls.Calculation;
                        ICalculation calculationValue = calcInUse.CalculationData;
                        // The calculation's Name is passed as calculationName, and that is the
                        // value the switch in UpdateUserQuickStartCalc matches against.
                        elementSearchName = calculationValue.Name;
                        UpdateUserQuickStartCalc(calculationValue, elementSearchName, sUserQusFile, calculation);
                    }
                    else if (calculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
                    {
                        SELDALIX.SSP.UserControls.ApplicationCalculation calcInUse = calculation as SELDALIX.SSP.UserControls.ApplicationCalculation;
                        IApplication calculationValue = calcInUse.CalculationData;
                        elementSearchName = calculationValue.Name;
                        UpdateUserQuickStartApp(calculationValue, elementSearchName, sUserQusFile, calculation);
                    }

                    // The translated message gets an extra "!" appended after it.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.CalculationInputsSetAsDefaultNow!", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The Calculation inputs have been sucessfully set as default now!") + "!", FormTranslator.Translate("SELDALIX.SSP.Message.CalculationInputSettings", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Calculation Input Settings"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }
            }
            catch (Exception ex)
            {
                // Any failure along the way, including a failed load or save, lands here: the
                // error is logged with a custom message, and then the whole user file is
                // overwritten with the shipped defaults, so every saved quick start, not only this
                // one, goes back to its default values.
                string msg = string.Format("{0}\n{1}", FormTranslator.Translate("SELDALIX.SSP.Message.AsErrorHasOccuredDueToWhichTheChangesAreNotSet", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "An error has occured due to which the changes are not set"), "An error report has been sent to SELDALIX.");
                SELDALIX.SSP.ErrorHandling.ErrHandler.LogErrorWithCustomMsg(msg, ex);

                File.Copy(string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath), string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
            }
        }

        /// <summary>
        /// Restores one calculation's default inputs by replacing its element in the user file with
        /// the matching element from the shipped file. If the user file does not exist, no defaults
        /// have been saved, so only the confirmation message is shown.
        /// </summary>
        private void resetSpecificCalculationAsDefault_Click(object sender, EventArgs e)
        {
            try
            {
                SELDALIX.SSP.UserControls.CalculationBase calculation = GetActiveCalculation();
                string sElementSearchPath = string.Empty;

                if (calculation != null)
                {
                    string elementSearchName = string.Empty;
                    if (File.Exists(string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath)))
                    {
                        string sUserQusFile = string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath);
                        if (calculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
                        {
                            SELDALIX.SSP.UserControls.Calculation calcInUse = calculation as SELDALIX.SSP.UserControls.Calculation;
                            ICalculation calculationValue = calcInUse.CalculationData;
                            elementSearchName = calculationValue.Name;
                            XmlDocument xmldocUserQuickStarts = new XmlDocument();
                            xmldocUserQuickStarts.Load(sUserQusFile);
                            XmlNode rootNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
                            // Same module-attribute key as UpdateUserQuickStartCalc, used for both
                            // the user file and the shipped file.
                            sElementSearchPath = string.Format("SSP/Quickstart[@module='{0}']", calculationValue.ToString());

                            XmlNodeList nodeListUserCalc = xmldocUserQuickStarts.SelectNodes(sElementSearchPath);
                            // Only the first match is used in each file; the restored copy is
                            // appended at the end of the root, so element order changes, but all
                            // lookups here go by attribute.
                            XmlNode nodeSelectedUserQusCalc = nodeListUserCalc[0];
                            XmlNode parentNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
                            parentNode.RemoveChild(nodeSelectedUserQusCalc);
                            string sDefaultQusFile = string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath);
                            XmlDocument xmldocDefaultQuickStarts = new XmlDocument();
                            xmldocDefaultQuickStarts.Load(sDefaultQusFile);
                            XmlNode rootNodeDefault = xmldocDefaultQuickStarts.SelectSingleNode("SSP");

                            XmlNodeList nodeListDefaultCalc = xmldocDefaultQuickStarts.SelectNodes(sElementSearchPath);
                            XmlNode nodeSelectedDefaultQusCalc = nodeListDefaultCalc[0];
                            xmldocUserQuickStarts.DocumentElement.AppendChild(xmldocUserQuickStarts.ImportNode(nodeSelectedDefaultQusCalc, true));

                            xmldocUserQuickStarts.Save(sUserQusFile);
                        }
                        else if (calculation.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
                        {
                            SELDALIX.SSP.UserControls.ApplicationCalculation calcInUse = calculation as SELDALIX.SSP.UserControls.ApplicationCalculation;
                            IApplication calculationValue = calcInUse.CalculationData;
                            elementSearchName = calculationValue.Name;
                            XmlDocument xmldocUserQuickStarts = new XmlDocument();
                            xmldocUserQuickStarts.Load(sUserQusFile);
                            XmlNode rootNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
                            // Application entries are QuickstartApp elements keyed by the name
                            // attribute instead of module.
                            sElementSearchPath = string.Format("SSP/QuickstartApp[@name='{0}']", elementSearchName);

                            XmlNodeList nodeListUserCalc = xmldocUserQuickStarts.SelectNodes(sElementSearchPath);
                            XmlNode nodeSelectedUserQusCalc = nodeListUserCalc[0];
                            XmlNode parentNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
                            parentNode.RemoveChild(nodeSelectedUserQusCalc);

                            string sDefaultQusFile = string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath);
                            XmlDocument xmldocDefaultQuickStarts = new XmlDocument();
                            xmldocDefaultQuickStarts.Load(sDefaultQusFile);
                            XmlNode rootNodeDefault = xmldocDefaultQuickStarts.SelectSingleNode("SSP");
                            // The shipped file is searched with "Application" removed from the
                            // name and the result trimmed, while the user file was searched with
                            // the full name; for example a name "X Application" is looked up in
                            // the shipped file as "X".
                            sElementSearchPath = string.Format("SSP/QuickstartApp[@name='{0}']", elementSearchName.Replace("Application", "").Trim());
                            XmlNodeList nodeListDefaultCalc = xmldocDefaultQuickStarts.SelectNodes(sElementSearchPath);
                            XmlNode nodeSelectedDefaultQusCalc = nodeListDefaultCalc[0];
                            xmldocUserQuickStarts.DocumentElement.AppendChild(xmldocUserQuickStarts.ImportNode(nodeSelectedDefaultQusCalc, true));

                            xmldocUserQuickStarts.Save(sUserQusFile);
                        }
                    }

                    // This message appears whenever a calculation is active, including when the
                    // user file was missing and nothing was changed.
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.CalculationInputsSetAsDefault", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The calculation inputs has been sucessfully set as default") + ".", "Calculation Input setting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    
                }
            }
            catch (Exception ex)
            {
                // Unlike the save handler, this message text is not translated; the recovery is
                // the same full overwrite of the user file.
                string msg = string.Format("{0}\n{1}", "An error has occured due to which the changes are not set", "An error report has been sent to SELDALIX.");
                SELDALIX.SSP.ErrorHandling.ErrHandler.LogErrorWithCustomMsg(msg, ex);
                File.Copy(string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath), string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
            }
        }
        /// <summary>
        /// On Yes the user file is overwritten with the shipped defaults for every calculation at
        /// once; No leaves it as is. There is no try/catch here, unlike the other handlers.
        /// </summary>
        private void resetAllCalculationAsDefault_Click(object sender, EventArgs e)
        {
            switch (MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.DoYouWantToResetTheCalculationSettingsToDefault", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Do you want to reset the Calculation input settings to Default? \nClick on 'Yes' to confirm."), "Calculation Input Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
            {
                case DialogResult.Yes: File.Copy(string.Format(@"{0}\Default Quickstarts.xml", Application.StartupPath), string.Format(@"{0}\User Quickstarts.xml", Application.LocalUserAppDataPath), true);
                    break;
                case DialogResult.No: break;
            }
        }
        #endregion
        #region FIlter Settings
        /// <summary>
        /// Resets the active calculation's filter by removing its Filter element from Filter.xml,
        /// and it enables the tslpResetThisCalculation item. Any exception is swallowed, so when a
        /// step throws no message is shown and nothing is reported.
        /// </summary>
        private void thisCalculationFilterSettings_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(string.Format(@"{0}\Filter.xml", Application.LocalUserAppDataPath)))
                {
                        SELDALIX.SSP.UserControls.CalculationBase calculation = GetActiveCalculation();
                        tslpResetThisCalculation.Enabled = true;
                        string sCalcName = calculation.CalculationName;

                        if (File.Exists(string.Format(@"{0}\Filter.xml", Application.LocalUserAppDataPath)))
                        {
                            string sUserQusFile = string.Format(@"{0}\Filter.xml", Application.LocalUserAppDataPath);
                            XmlDocument xmldocUserQuickStarts = new XmlDocument();
                            xmldocUserQuickStarts.Load(sUserQusFile);
                            XmlNode rootNode = xmldocUserQuickStarts.SelectSingleNode("SSP");

                            // Filters are keyed by CalculationName, unlike the quick starts, which
                            // use the module string.
                            string sElementSearchPath = string.Format("SSP/Filter[@calculationName='{0}']", sCalcName);

                            XmlNode node = xmldocUserQuickStarts.SelectSingleNode(sElementSearchPath);
                            // When no entry exists for this calculation the document is saved back
                            // unchanged.
                            if (node != null)
                            {
                                XmlNode childNode = node;
                                XmlNode parentNode = xmldocUserQuickStarts.SelectSingleNode("SSP");
                                // Remove a single node.
                                parentNode.RemoveChild(childNode);
                            }
                            xmldocUserQuickStarts.Save(sUserQusFile);
                        }
                    }
                
                // The success message is shown even when Filter.xml does not exist and nothing was
                // touched.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FilterSuccessfullySetAsDefaultNow", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "The filter have been sucessfully reset as default") + ".", "Filter Settings ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            catch (Exception) { }
        }

        /// <summary>
        /// After a Yes confirmation, resets filters for every calculation by deleting Filter.xml
        /// outright; a missing file is left alone. Exceptions are swallowed silently here too.
        /// </summary>
        private void FilterAllCalculationsItem_Click(object sender, EventArgs e)
        {
            try
            {
                switch (MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.DoYouWantToResetTheFilterSettingsToDefault",SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage,"Do you want to reset the filter settings to Default? \nClick on 'Yes' to confirm."), "Filter Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                {
                    case DialogResult.Yes:
                        {
                            if (File.Exists(string.Format(@"{0}\Filter.xml", Application.LocalUserAppDataPath)))
                            {
                                File.Delete(string.Format(@"{0}\Filter.xml", Application.LocalUserAppDataPath));
                            }
                        }
                        break;
                    case DialogResult.No: break;
                }
            }
            catch (Exception) { }
        }

        #endregion
        #endregion

        /// <summary>
        /// Moving the form calls both close helpers, for the filter drop-down and for the fluid
        /// auto popup, passing the event through.
        /// </summary>
        private void MainForm_LocationChanged(object sender, EventArgs e)
        {
            SELDALIX.SSP.Utilities.Utils.CloseFilterDropDownIfOpened(sender, e);
            SELDALIX.SSP.Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        /// <summary>
        /// Clicking a tab in the strip closes both popups, the same way as moving the form.
        /// </summary>
        private void mdiTabStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SELDALIX.SSP.Utilities.Utils.CloseFilterDropDownIfOpened(sender, e);
            SELDALIX.SSP.Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        /// <summary>
        /// The tooltip is built from the DefaultPrintoutLanguage setting used as a culture name, so
        /// a setting such as "de-DE" shows "English Name: German (Germany)"; the CultureInfo
        /// constructor throws when the name is not a known culture.
        /// </summary>
        private void PrintOutLang_MouseHover(object sender, EventArgs e)
        {
            CultureInfo currentCulture = new CultureInfo(Properties.Settings.Default.DefaultPrintoutLanguage);

            PrintOutLang.ToolTipText = string.Format("English Name: {0}", currentCulture.EnglishName);
        }

        /// <summary>
        /// Only the fluid popup helper is called here, not the filter drop-down helper, and the
        /// same is true of the status strip and form clicks below.
        /// </summary>
        private void tsexMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SELDALIX.SSP.Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        private void statusStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SELDALIX.SSP.Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        private void MainForm_Click(object sender, EventArgs e)
        {
            SELDALIX.SSP.Utilities.Utils.CloseFluidAutoIfOpened(sender, e);
        }

        /// <summary>
        /// Opens the mail composer as a modal dialog; the call returns only after the user closes
        /// it.
        /// </summary>
        private void toolStripDropDownFeedBackMail_Click(object sender, EventArgs e)
        {
            Utilities.SendMail.MailComposer frm = new Utilities.SendMail.MailComposer();
            frm.ShowDialog();
        }
    }
}
