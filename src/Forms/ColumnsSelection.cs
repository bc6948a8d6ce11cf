/*
 * Dialog that lets the user choose and order the result columns for one calculation type, in one
 * of two modes, "ExcelColumns" or "UserColumns", fixed at construction. On load the combo box is
 * filled with the permitted calculations. Each change of selection rebuilds AllColumnsAvailable
 * from the calculation's fluid inputs, its calculated values and a fixed set of extra columns, and
 * marks a column selected when its key is in the saved or default list for that mode. The Add and
 * Remove buttons only set each object's Selected flag; the list boxes change in the handler for
 * the static ColumnDataObj.OnSelectedStateChanged event. Save writes the keys of the Selected
 * list, in display order, under the calculation's short name, and Restore puts back the default
 * list and closes the dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using System.Collections;
using System.Reflection;

namespace SELDALIX.SSP.Forms
{
    public partial class ColumnsSelection : Form
    {
        #region Class Variables

        /// <summary>
        /// Every column offered for the current calculation, keyed by column key. SortedList keeps
        /// the keys in sorted order, and PutColumnDataIntoListBox appends selected columns missing
        /// from the saved list in that order. It is cleared on every calculation change, so its
        /// entries are rebuilt for each calculation.
        /// </summary>
        private SortedList<string, ColumnDataObj> AllColumnsAvailable = new SortedList<string, ColumnDataObj>();

        /// <summary>
        /// Checked for the "PF" feature in GetColumnsAndFillListBox and for package names in
        /// AddAdditionalColumns, with no null check in either place.
        /// </summary>
        private License m_License;

        /// <summary>
        /// Name of module that had initialize thf form
        /// </summary>        
        private string m_InitializingModule = string.Empty;

        /// <summary>
        /// Saved column lists for the active mode, one pair per calculation, keyed by the third
        /// dot-separated part of CalculationName. Taken from settings in the constructor and
        /// searched on each calculation change.
        /// </summary>
        private List<KeyValuePair<string, string[]>> m_AllCalcColumnSetting;
        private List<KeyValuePair<string, string[]>> m_AllCalcExcelColumnSetting;

        /// <summary>
        /// Saved pair for the calculation shown in the combo box. A pair with a null Key, which
        /// List.Find returns when no entry matches, means nothing is saved, and the default list
        /// for the mode applies.
        /// </summary>
        private KeyValuePair<string, string[]> m_CurrentCalcColumnSetting;

        private static List<string> m_AvailableCalculations;
        /// <summary>
        /// Calculations listed in the combo box, in this order; GetIndex relies on positions here
        /// matching combo box indexes.
        /// </summary>
        private List<KeyValuePair<string, CalculationOutputInfo>> m_PermittedCalculation;

        /// <summary>
        /// Display name of the calculation to preselect, read through GetIndex when the form loads;
        /// null or a name with no match selects the first calculation.
        /// </summary>
        private string m_SelectedCalculationType;
        public string SelectedCalculationType
        {
            get { return m_SelectedCalculationType; }
            set { m_SelectedCalculationType = value; }
        }

        public static List<string> AvailableCalculations
        {
            // The backing field is static, so every instance of the form shares this list; the
            // first read creates it empty, so the getter never returns null.
            get
            {
                if (m_AvailableCalculations == null)
                { m_AvailableCalculations = new List<string>(); }

                return m_AvailableCalculations;
            }
            set
            {
                if (!m_AvailableCalculations.Contains(value.ToString()))
                { m_AvailableCalculations = value; }
            }
        }

        /// <summary>
        /// Last tooltip text set by either MouseMove handler. Both list boxes share it, so
        /// SetToolTip runs only when the hovered text changes.
        /// </summary>
        private string strToolTipOld = string.Empty;

        private ArrayList allColumns = new ArrayList();

        #endregion

        #region Constructors
        /// <summary>
        /// Only builds the controls. The Load handler walks m_PermittedCalculation, and this
        /// constructor leaves that field null.
        /// </summary>
        public ColumnsSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The mode string sets both the window title and which settings list backs
        /// m_AllCalcColumnSetting; any other string leaves that list null.
        /// </summary>
        public ColumnsSelection(License license, string initializingModule, List<KeyValuePair<string, CalculationOutputInfo>> PermittedCalculation)
            : this()
        {
            m_License = license;
            m_InitializingModule = initializingModule;
            m_PermittedCalculation = PermittedCalculation;

            if (m_InitializingModule == "ExcelColumns")
            {
                this.Text = "Column Selection - " + FormTranslator.Translate("SELDALIX.SSP.Text.TableAndMultiCalc", Properties.Settings.Default.WorkingLanguage, "Table and Multicalc");
                m_AllCalcColumnSetting = (List<KeyValuePair<string, string[]>>)Properties.Settings.Default.CalculationExcelColumns;
            }
            else if (m_InitializingModule == "UserColumns")
            {
                this.Text = FormTranslator.Translate("SELDALIX.SSP.Control.Text.ColumnSelectionResultPreview",
                                                      Properties.Settings.Default.WorkingLanguage,
                                                      "Column Selection - Result preview");
                m_AllCalcColumnSetting = (List<KeyValuePair<string, string[]>>)Properties.Settings.Default.CalculationUserColumns;
            }

            cmbBxCalcType.SelectedIndexChanged += new EventHandler(cmbBxCalcType_SelectedIndexChanged);            
            // ColumnDataObj.OnSelectedStateChanged is static, so it would keep a reference to this
            // form after it closes; the FormClosed handler detaches it again. Removing with a new
            // delegate works because delegates compare equal when they target the same method on
            // the same object.
            ColumnDataObj.OnSelectedStateChanged += new ColumnDataObj.OnPropertyChanged(ColumnDataObj_OnSelectedStateChanged);
            this.FormClosed += delegate { ColumnDataObj.OnSelectedStateChanged -= new ColumnDataObj.OnPropertyChanged(ColumnDataObj_OnSelectedStateChanged); };
        }

        #endregion

        #region Form Events

        private void ColumnsSelection_Load(object sender, EventArgs e)
        {
            // Filling the combo box selects an item, and that selection change loads the columns,
            // so both lists are filled before the form is first shown.
            FillCalculationType();
        }
        #endregion

        #region Combobox Methods

        /// <summary>
        /// Returns the position in m_PermittedCalculation whose name matches
        /// SelectedCalculationType, or -1 if nothing matches. This equals the combo box index
        /// because FillCalculationType adds the items in the same order. For example, "District
        /// Energy Application" matches "SELDALIX.SSP.DistrictEnergyApplication".
        /// </summary>
        private int GetIndex()
        {

            int index = 0;
            if (SelectedCalculationType == null)
            {
                return -1;
            }

            foreach (KeyValuePair<string, CalculationOutputInfo> item in m_PermittedCalculation)
            {
                string[] nameParts = item.Value.CalculationName.Split(new char[] { '.' });
                string Calculationname = nameParts[2];

                if (Calculationname.Equals(SelectedCalculationType.Replace(" ", "")))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }


        /// <summary>
        /// Adds the CalculationOutputInfo objects themselves and displays CalculationDisplayName;
        /// the selected item is later cast back to CalculationOutputInfo. Setting SelectedIndex
        /// away from its initial -1 raises SelectedIndexChanged, which fills both list boxes.
        /// Example: with SelectedCalculationType null, GetIndex returns -1 and the first
        /// calculation is selected.
        /// </summary>
        private void FillCalculationType()
        {
            foreach (KeyValuePair<string, CalculationOutputInfo> item in m_PermittedCalculation)
            {
                cmbBxCalcType.Items.Add(item.Value);
            }
            cmbBxCalcType.DisplayMember = "CalculationDisplayName";

            int index = GetIndex();
            if (index == -1)
            {
                cmbBxCalcType.SelectedIndex = 0;
            }
            else
            {
                cmbBxCalcType.SelectedIndex = index;
            }

        }

        /// <summary>
        /// The saved-setting key is the third dot-separated part of CalculationName, so
        /// "SELDALIX.SSP.DistrictEnergyApplication" gives "DistrictEnergyApplication".
        /// AllColumnsAvailable is emptied before the refill, so no column from the previous
        /// calculation remains.
        /// </summary>
        private void cmbBxCalcType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalculationOutputInfo calcInfo = (CalculationOutputInfo)cmbBxCalcType.SelectedItem;

            if (m_AllCalcColumnSetting != null)
            {
                m_CurrentCalcColumnSetting = m_AllCalcColumnSetting.Find(kvp => kvp.Key == calcInfo.CalculationName.Split(new char[] { '.' })[2]);
            }

            AllColumnsAvailable.Clear();

            GetColumnsAndFillListBox(calcInfo);
        }

        #endregion

        #region Generic Methods
        

        /// <summary>
        /// Builds AllColumnsAvailable for one calculation and redraws both lists. SelectedColumns
        /// holds the keys that start selected: the saved list if there is one, otherwise a default
        /// from settings picked by mode and, in UserColumns mode, by whether the calculation is the
        /// district energy application. Entries are matched by key, so a later step updates an
        /// earlier entry instead of adding a duplicate.
        /// </summary>
        private void GetColumnsAndFillListBox(CalculationOutputInfo calcInfo)
        {
            ArrayList SelectedColumns = null;

            bool Selected = false;

            ColumnDataObj colObj = null;

            // Get selected columns and fill into ListBox
            if (m_InitializingModule == "ExcelColumns")
            {
                // In ExcelColumns mode the same ExcelExport_DefaultColumns default is used for
                // every calculation.
                if (m_CurrentCalcColumnSetting.Key != null)
                { SelectedColumns = new ArrayList(m_CurrentCalcColumnSetting.Value); }
                else
                { SelectedColumns = new ArrayList((string[])Properties.Settings.Default.ExcelExport_DefaultColumns); }
            }
            else if (m_InitializingModule == "UserColumns")
            {
                if (m_CurrentCalcColumnSetting.Key != null)
                { SelectedColumns = new ArrayList(m_CurrentCalcColumnSetting.Value); } // User has saved a selection -
                else if (calcInfo.CalculationName.Equals("SELDALIX.SSP.DistrictEnergyApplication"))
                { SelectedColumns = new ArrayList((string[])Properties.Settings.Default.CalcResultDE_StartHeaderText); }
                else
                { SelectedColumns = new ArrayList((string[])Properties.Settings.Default.CalcResult_StartHeaderText); }
            }

            // Additional columns go in before the calculation values, so a value with the same key
            // updates that entry rather than adding a second one.
            AddAdditionalColumns(calcInfo, SelectedColumns);


            for (int index = 0; index < calcInfo.CalcValueCollection.Count; index++)
            {
                // A value named "PF" is offered only when the license features include "PF"; every
                // other name passes this test.
                if ((calcInfo.CalcValueCollection[index].Name.Equals("PF") && m_License.Features.Contains("PF")) || !calcInfo.CalcValueCollection[index].Name.Equals("PF"))
                {
                    if (SelectedColumns != null && SelectedColumns.Contains(calcInfo.CalcValueCollection[index].Name))
                    { Selected = true; }
                    else
                    { Selected = false; }

                    // An entry already present, such as one with the same key added by
                    // AddAdditionalColumns, is updated in place, and in this branch the text gets
                    // no stage suffix.
                    if (AllColumnsAvailable.ContainsKey(calcInfo.CalcValueCollection[index].Name))
                    {
                        AllColumnsAvailable[calcInfo.CalcValueCollection[index].Name].Key = calcInfo.CalcValueCollection[index].Name;
                        AllColumnsAvailable[calcInfo.CalcValueCollection[index].Name].Selected = Selected;
                        AllColumnsAvailable[calcInfo.CalcValueCollection[index].Name].ShortTextVersion = calcInfo.CalcValueCollection[index].ShortText;
                        AllColumnsAvailable[calcInfo.CalcValueCollection[index].Name].Text = calcInfo.CalcValueCollection[index].Text;
                    }
                    else
                    {
                        // The stage is appended to both texts of a stage value, so a short text
                        // "X" on a value whose name contains "PreStage" shows as "X PreStage". A
                        // name containing "AfterStage" is tested first.
                        if (calcInfo.CalcValueCollection[index].Name.Contains("AfterStage"))
                        {
                            colObj = new ColumnDataObj(calcInfo.CalcValueCollection[index].Name, calcInfo.CalcValueCollection[index].Text + " (AfterStage)", calcInfo.CalcValueCollection[index].ShortText + " AfterStage", Selected);
                        }
                        else if (calcInfo.CalcValueCollection[index].Name.Contains("PreStage"))
                        {
                            colObj = new ColumnDataObj(calcInfo.CalcValueCollection[index].Name, calcInfo.CalcValueCollection[index].Text + " (PreStage)", calcInfo.CalcValueCollection[index].ShortText + " PreStage", Selected);
                        }
                        else
                        {
                            colObj = new ColumnDataObj(calcInfo.CalcValueCollection[index].Name, calcInfo.CalcValueCollection[index].Text, calcInfo.CalcValueCollection[index].ShortText, Selected);
                        }
                        AllColumnsAvailable.Add(calcInfo.CalcValueCollection[index].Name, colObj);
                    }
                }
            }

            // Adding Price Factor Rating if it is not added already
            if (SelectedColumns != null && SelectedColumns.Contains("PFRating"))
            { Selected = true; }
            else
            { Selected = false; }

            // The columns from here down are offered for every calculation, whatever its value
            // collection holds. Each is selected when its key is in SelectedColumns, and each
            // either updates an existing entry or adds a new one.
            if (AllColumnsAvailable.ContainsKey("PFRating"))
            {
                AllColumnsAvailable["PFRating"].Key = "PFRating";
                AllColumnsAvailable["PFRating"].Selected = Selected;
                AllColumnsAvailable["PFRating"].Text = "Price Factor Rating";
                AllColumnsAvailable["PFRating"].ShortTextVersion = "PF Rating";
            }
            else
            {
                colObj = new ColumnDataObj("PFRating", "Price Factor Rating", "PF Rating", Selected);
                AllColumnsAvailable.Add("PFRating", colObj);
            }

            // Adding Weight if it is not added already
            if (SelectedColumns != null && SelectedColumns.Contains("Weight"))
            { Selected = true; }
            else
            { Selected = false; }

            if (AllColumnsAvailable.ContainsKey("Weight"))
            {
                AllColumnsAvailable["Weight"].Key = "Weight";
                AllColumnsAvailable["Weight"].Selected = Selected;
                AllColumnsAvailable["Weight"].Text = "Weight";
                AllColumnsAvailable["Weight"].ShortTextVersion = "Weight";
            }
            else
            {
                colObj = new ColumnDataObj("Weight", "Weight", "Weight", Selected);
                AllColumnsAvailable.Add("Weight", colObj);
            }

            if (SelectedColumns != null && SelectedColumns.Contains("CarbonFootprint"))
            { Selected = true; }
            else
            { Selected = false; }

            if (AllColumnsAvailable.ContainsKey("CarbonFootprint"))
            {
                AllColumnsAvailable["CarbonFootprint"].Key = "CarbonFootprint";
                AllColumnsAvailable["CarbonFootprint"].Selected = Selected;
                AllColumnsAvailable["CarbonFootprint"].Text = "Carbon footprint";
                AllColumnsAvailable["CarbonFootprint"].ShortTextVersion = "GWP100";
            }
            else
            {
                colObj = new ColumnDataObj("CarbonFootprint", "Carbon footprint", "GWP100", Selected);
                AllColumnsAvailable.Add("CarbonFootprint", colObj);
            }

            if (SelectedColumns != null && SelectedColumns.Contains("Length"))
            { Selected = true; }
            else
            { Selected = false; }

            if (AllColumnsAvailable.ContainsKey("Length"))
            {
                AllColumnsAvailable["Length"].Key = "Length";
                AllColumnsAvailable["Length"].Selected = Selected;
                AllColumnsAvailable["Length"].Text = "Length";
                AllColumnsAvailable["Length"].ShortTextVersion = "Length";
            }
            else
            {
                colObj = new ColumnDataObj("Length", "Length", "Length", Selected);
                AllColumnsAvailable.Add("Length", colObj);
            }

            if (SelectedColumns != null && SelectedColumns.Contains("Width"))
            { Selected = true; }
            else
            { Selected = false; }

            if (AllColumnsAvailable.ContainsKey("Width"))
            {
                AllColumnsAvailable["Width"].Key = "Width";
                AllColumnsAvailable["Width"].Selected = Selected;
                AllColumnsAvailable["Width"].Text = "Width";
                AllColumnsAvailable["Width"].ShortTextVersion = "Width";
            }
            else
            {
                colObj = new ColumnDataObj("Width", "Width", "Width", Selected);
                AllColumnsAvailable.Add("Width", colObj);
            }

            if (SelectedColumns != null && SelectedColumns.Contains("PPMeas"))
            { Selected = true; }
            else
            { Selected = false; }

            // Always add Plate to Plate Measurement
            if (AllColumnsAvailable.ContainsKey("PPMeas"))
            {
                AllColumnsAvailable["PPMeas"].Key = "PPMeas";
                AllColumnsAvailable["PPMeas"].Selected = Selected;
                AllColumnsAvailable["PPMeas"].Text = "Plate to plate measurement";
                AllColumnsAvailable["PPMeas"].ShortTextVersion = "PPMeas";
            }
            else
            {
                colObj = new ColumnDataObj("PPMeas", "Plate to plate measurement", "PPMeas", Selected);
                AllColumnsAvailable.Add("PPMeas", colObj);
            }

            // Both lists are cleared before refilling, so items from the previous calculation do
            // not stay beside the new ones.
            lstBxAvailableValues.Items.Clear();
            lstBxSelectedValues.Items.Clear();

            PutColumnDataIntoListBox();
        }

        /// <summary>
        /// Adds columns taken from the calculation's inputs rather than its results, plus columns
        /// that depend on the license package or the calculation type. Each is selected when its
        /// key is in SelectedColumns; a null SelectedColumns leaves all of them unselected.
        /// </summary>
        private void AddAdditionalColumns(CalculationOutputInfo calcInfo, ArrayList SelectedColumns)
        {
            bool Selected = false;

            // Add Calculation type
            if (SelectedColumns != null && SelectedColumns.Contains("Calculation Type"))
            { Selected = true; }
            else
            { Selected = false; }

            UpdateAvailableColumnsList("Calculation Type", new ColumnDataObj("Calculation Type", "Calculation Type", "Calculation Type", Selected));

            // Add FluidInputs
            for (int index = 0; index < calcInfo.FluidInputs.Count; index++)
            {
                // Each fluid input adds its own column plus three per-side columns whose keys
                // carry a one-based side number. With two fluid inputs the keys are "Concentration
                // (S1)" and "Concentration (S2)", and the same for Pressure and Is Gas. The long
                // text has no number, so only the short text, which the lists display, tells the
                // sides apart.
                if (SelectedColumns != null && SelectedColumns.Contains(calcInfo.FluidInputs[index].Name))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList(calcInfo.FluidInputs[index].Name, new ColumnDataObj(calcInfo.FluidInputs[index].Name, calcInfo.FluidInputs[index].Text, calcInfo.FluidInputs[index].Text, Selected));

                if (SelectedColumns != null && SelectedColumns.Contains("Concentration (" + "S" + Convert.ToString(index + 1) + ")"))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList("Concentration (" + "S" + Convert.ToString(index + 1) + ")", new ColumnDataObj("Concentration (" + "S" + Convert.ToString(index + 1) + ")", "Concentration", "Concentration (" + "S" + Convert.ToString(index + 1) + ")", Selected));

                if (SelectedColumns != null && SelectedColumns.Contains("Pressure (" + "S" + Convert.ToString(index + 1) + ")"))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList("Pressure (" + "S" + Convert.ToString(index + 1) + ")", new ColumnDataObj("Pressure (" + "S" + Convert.ToString(index + 1) + ")", "Pressure", "Pressure (" + "S" + Convert.ToString(index + 1) + ")", Selected));

                if (SelectedColumns != null && SelectedColumns.Contains("Is Gas (" + "S" + Convert.ToString(index + 1) + ")"))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList("Is Gas (" + "S" + Convert.ToString(index + 1) + ")", new ColumnDataObj("Is Gas (" + "S" + Convert.ToString(index + 1) + ")", "Is Gas", "Is Gas (" + "S" + Convert.ToString(index + 1) + ")", Selected));
            }

            // Add Heat exchanger(Stock)
            if (SelectedColumns != null && SelectedColumns.Contains("Heat exchanger"))
            { Selected = true; }
            else
            { Selected = false; }

            UpdateAvailableColumnsList("Heat exchanger", new ColumnDataObj("Heat exchanger", "Heat exchanger", "Heat exchanger", Selected));

            if (SelectedColumns != null && SelectedColumns.Contains("Stock"))
            { Selected = true; }
            else
            { Selected = false; }

            UpdateAvailableColumnsList("Stock", new ColumnDataObj("Stock", "Stock", "Stock", Selected));

            // Raw heat transfer area is offered only when the license packages include one of
            // these three names.
            if (m_License.Packages.Contains("SELDALIX Internal") || m_License.Packages.Contains("Superuser") || m_License.Packages.Contains("R&D"))
            {
                if (SelectedColumns != null && SelectedColumns.Contains("RawHTA"))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList("RawHTA", new ColumnDataObj("RawHTA",
                                                                       "Raw Heat Transfer Area",
                                                                       "Raw HTA", Selected));
            }

            // TemperatureApproach is left out for the calculations displayed as "Single Phase" and
            // "Single Phase Dual".
            if (!(calcInfo.CalculationDisplayName == "Single Phase") && !(calcInfo.CalculationDisplayName == "Single Phase Dual"))
            {
                if (SelectedColumns != null && SelectedColumns.Contains("TemperatureApproach"))
                { Selected = true; }
                else
                { Selected = false; }

                UpdateAvailableColumnsList("TemperatureApproach", new ColumnDataObj("TemperatureApproach",
                                                                                    "TemperatureApproach",
                                                                                    "TemperatureApproach", Selected));
            }

            if (SelectedColumns != null && SelectedColumns.Contains("Flow Mode"))
            { Selected = true; }
            else
            { Selected = false; }

            // Add "Flow Mode" to selection
            UpdateAvailableColumnsList("Flow Mode", new ColumnDataObj("Flow Mode", "Flow Mode", "Flow Mode", Selected));
        }

        /// <summary>
        /// Adds colData under Key, or copies its fields onto the existing object, so that object,
        /// and any list box item referring to it, stays the same instance; colData is then dropped.
        /// </summary>
        private void UpdateAvailableColumnsList(string Key, ColumnDataObj colData)
        {
            if (AllColumnsAvailable.ContainsKey(Key))
            {
                AllColumnsAvailable[Key].Key = colData.Key;
                AllColumnsAvailable[Key].Selected = colData.Selected;
                AllColumnsAvailable[Key].ShortTextVersion = colData.ShortTextVersion;
                AllColumnsAvailable[Key].Text = colData.Text;

            }
            else
            { AllColumnsAvailable.Add(Key, colData); }
        }

        /// <summary>
        /// Fills the two list boxes from AllColumnsAvailable. The first pass walks the saved or
        /// default key list, so selected columns appear in that order; keys with no matching
        /// column, or not marked selected, are skipped. The second pass appends selected columns
        /// that the first pass missed, in the sorted list's key order, and puts every unselected
        /// column into the Available list.
        /// </summary>
        private void PutColumnDataIntoListBox()
        {
            // BeginUpdate and EndUpdate bracket the changes, so each list box redraws once rather
            // than once per item.
            lstBxSelectedValues.BeginUpdate();
            lstBxAvailableValues.BeginUpdate();

            ArrayList columnSettings = null;

            if (m_InitializingModule == "ExcelColumns")
            {
                if (m_CurrentCalcColumnSetting.Key == null)
                { columnSettings = new ArrayList((string[])Properties.Settings.Default.ExcelExport_DefaultColumns); }
                else
                { columnSettings = new ArrayList(m_CurrentCalcColumnSetting.Value); }
            }
            else if (m_InitializingModule == "UserColumns")
            {
                if (m_CurrentCalcColumnSetting.Key == null)
                { columnSettings = new ArrayList((string[])Properties.Settings.Default.CalcResult_StartHeaderText); }
                else
                { columnSettings = new ArrayList(m_CurrentCalcColumnSetting.Value); } // User has saved a selection -
            }

            foreach (var index in columnSettings)
            {
                if (AllColumnsAvailable.Keys.Contains(index.ToString()))
                {
                    ColumnDataObj colDataObj = AllColumnsAvailable[index.ToString()];
                    if (colDataObj.Selected)
                    { lstBxSelectedValues.Items.Add(colDataObj); }
                }
            }

            foreach (ColumnDataObj colData in AllColumnsAvailable.Values)
            {
                if (colData.Selected)
                {
                    if (!lstBxSelectedValues.Items.Contains(colData))
                    { lstBxSelectedValues.Items.Add(colData); }
                }
                else
                { lstBxAvailableValues.Items.Add(colData); }


            }

            // Both lists show the short text, and the MouseMove handlers show the full text as a
            // tooltip. Only the Available list is sorted, because the order of the Selected list
            // is what gets saved.
            lstBxSelectedValues.DisplayMember = "ShortTextVersion";
            lstBxAvailableValues.DisplayMember = "ShortTextVersion";
            lstBxAvailableValues.Sorted = true;

            lstBxSelectedValues.EndUpdate();
            lstBxAvailableValues.EndUpdate();
        }
        /// <summary>
        /// Handles the static event for any ColumnDataObj. A selected object moves from Available
        /// to the end of Selected, and an unselected one goes back into the sorted Available list.
        /// The Add and Remove buttons depend on this handler to change the lists, since they only
        /// set Selected.
        /// </summary>
        private void ColumnDataObj_OnSelectedStateChanged(object sender)
        {
            ColumnDataObj colDataObj = (ColumnDataObj)sender;

            lstBxAvailableValues.BeginUpdate();
            lstBxSelectedValues.BeginUpdate();

            if (colDataObj.Selected)
            {
                lstBxAvailableValues.Items.Remove(colDataObj);
                lstBxSelectedValues.Items.Add(colDataObj);
            }
            else
            {
                lstBxSelectedValues.Items.Remove(colDataObj);
                lstBxAvailableValues.Items.Add(colDataObj);
                lstBxAvailableValues.Sorted = true;
            }

            lstBxAvailableValues.EndUpdate();
            lstBxSelectedValues.EndUpdate();
        }

        #region Move Buttons & Events

        private void btnAdd_Click(object sender, EventArgs e)
        {

            if (lstBxAvailableValues.SelectedItems.Count > 0)
            {
                lstBxAvailableValues.BeginUpdate();

                // index is reset to 0 on every pass: the check below raises it to 1, and the
                // loop's index-- brings it back. Each pass therefore takes the first item still
                // highlighted, clears its highlight and marks it selected, and the loop ends once
                // no Available item is highlighted.
                for (int index = 0; index < lstBxAvailableValues.SelectedItems.Count; index--)
                {
                    ArrayList indexSelectedIndices = new ArrayList(lstBxAvailableValues.SelectedIndices);

                    ColumnDataObj colObj = (ColumnDataObj)lstBxAvailableValues.SelectedItems[index];

                    // The first entry of SelectedIndices is the position of SelectedItems[0], so
                    // this clears the highlight of the item just taken.
                    lstBxAvailableValues.SetSelected(Convert.ToInt32(indexSelectedIndices[0]), false);
                    indexSelectedIndices.RemoveAt(0);
                    colObj.Selected = true;

                    if (index > lstBxAvailableValues.SelectedItems.Count || index < 0) { break; }
                    else { index++; }
                }

                lstBxAvailableValues.EndUpdate();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstBxSelectedValues.SelectedItems.Count > 0)
            {
                lstBxSelectedValues.BeginUpdate();

                // Same pass structure as btnAdd_Click: each pass takes the first highlighted
                // Selected item, clears its highlight and marks it unselected, and the loop stops
                // when none is highlighted.
                for (int index = 0; index < lstBxSelectedValues.SelectedItems.Count; index--)
                {
                    ArrayList indexSelectedIndices = new ArrayList(lstBxSelectedValues.SelectedIndices);

                    ColumnDataObj colDataObj = (ColumnDataObj)lstBxSelectedValues.SelectedItems[index];

                    lstBxSelectedValues.SetSelected(Convert.ToInt32(indexSelectedIndices[0]), false);
                    indexSelectedIndices.RemoveAt(0);
                    colDataObj.Selected = false;

                    if (index > lstBxSelectedValues.SelectedItems.Count || index < 0) { break; }
                    else { index++; }
                }

                lstBxSelectedValues.EndUpdate();
            }
        }

        #endregion

        #region BottonClick Event


        private void btnSaveAndClose_Click(object sender, EventArgs e)
        {
            SaveColumnSettings();

            // On a form shown with ShowDialog, setting DialogResult closes it and returns OK to
            // the caller.
            DialogResult = DialogResult.OK;

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveColumnSettings();

        }

        /// <summary>
        /// Stores the keys of the Selected list, in display order, as the column list for the
        /// current calculation, replaces any earlier entry with the same key, and saves all
        /// settings. The key is the third dot-separated part of CalculationName, the same key that
        /// cmbBxCalcType_SelectedIndexChanged looks up.
        /// </summary>
        private void SaveColumnSettings()
        {
            switch (m_InitializingModule)
            {
                case "UserColumns":
                    string calcKey = ((CalculationOutputInfo)cmbBxCalcType.SelectedItem).CalculationName.Split(new char[] { '.' })[2];

                    ArrayList columns = new ArrayList(lstBxSelectedValues.Items.Count);
                    foreach (ColumnDataObj colData in lstBxSelectedValues.Items)
                    {
                        columns.Add(colData.Key);
                    }

                    // Find all caluclations "allColumns" property and remove the one with correct type
                    if (Properties.Settings.Default.CalculationUserColumns != null)
                    {
                        List<KeyValuePair<string, string[]>> tempColumList = (List<KeyValuePair<string, string[]>>)Properties.Settings.Default.CalculationUserColumns;

                        // Find returns a pair with a null Key when nothing matches, so the remove
                        // step runs only for an existing entry, and each calculation keeps a
                        // single entry.
                        KeyValuePair<string, string[]> tempColSet = tempColumList.Find(kvp => kvp.Key == calcKey);
                        if (tempColSet.Key != null)
                        { Properties.Settings.Default.CalculationUserColumns.Remove(tempColSet); }

                        Properties.Settings.Default.CalculationUserColumns.Add(new KeyValuePair<string, string[]>(calcKey, (string[])columns.ToArray(typeof(string))));
                    }

                    // This check runs after the branch above, so on a first save an empty setting
                    // gets a new list holding only this calculation.
                    if (Properties.Settings.Default.CalculationUserColumns == null)
                    {
                        Properties.Settings.Default.CalculationUserColumns = new MyListOfKeyValuePairStrings();
                        Properties.Settings.Default.CalculationUserColumns.Add(new KeyValuePair<string, string[]>(calcKey, (string[])columns.ToArray(typeof(string))));
                    }

                    Properties.Settings.Default.Save();
                    break;

                case "ExcelColumns":
                    calcKey = ((CalculationOutputInfo)cmbBxCalcType.SelectedItem).CalculationName.Split(new char[] { '.' })[2];

                    columns = new ArrayList(lstBxSelectedValues.Items.Count);
                    foreach (ColumnDataObj colData in lstBxSelectedValues.Items)
                    {
                        columns.Add(colData.Key);
                    }

                    KeyValuePair<string, string[]> tempColSetKVP;
                    // The Excel list is used without a null check, so it must already exist in
                    // settings.
                    tempColSetKVP = Properties.Settings.Default.CalculationExcelColumns.Find(kvp => kvp.Key == calcKey);
                    if (tempColSetKVP.Key != null)
                    {
                        Properties.Settings.Default.CalculationExcelColumns.Remove(tempColSetKVP);
                    }

                    Properties.Settings.Default.CalculationExcelColumns.Add(new KeyValuePair<string, string[]>(calcKey, (string[])columns.ToArray(typeof(string))));
                    Properties.Settings.Default.Save();
                    break;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving; anything written by an earlier Save click stays in settings.
            Close();
        }
        #endregion

        #region ToolTip Events
        /// <summary>
        /// Shows the full Text of the item under the pointer as the tooltip. IndexFromPoint returns
        /// -1 away from any item, and then the text is a single space. SetToolTip runs only when
        /// the text differs from the last one set, not on every mouse move.
        /// </summary>
        private void lstBxAvailableValues_MouseMove(object sender, MouseEventArgs e)
        {
            string strTextOut = " ";
            int nIdx = lstBxAvailableValues.IndexFromPoint(e.Location);
            if ((nIdx >= 0) && (nIdx < lstBxAvailableValues.Items.Count))
            {
                strTextOut = ((ColumnDataObj)lstBxAvailableValues.Items[nIdx]).Text;
            }
            if (!strTextOut.Equals(strToolTipOld))
            {
                toolTip.SetToolTip(lstBxAvailableValues, strTextOut);
                strToolTipOld = strTextOut;
            }
        }

        /// <summary>
        /// Same as the Available handler, except that away from any item the text is empty; both
        /// handlers share strToolTipOld.
        /// </summary>
        private void lstBxSelectedValues_MouseMove(object sender, MouseEventArgs e)
        {
            string strTextOut = "";
            int nIdx = lstBxSelectedValues.IndexFromPoint(e.Location);
            if ((nIdx >= 0) && (nIdx < lstBxSelectedValues.Items.Count))
            {
                strTextOut = ((ColumnDataObj)lstBxSelectedValues.Items[nIdx]).Text;
            }
            if (!strTextOut.Equals(strToolTipOld))
            {
                toolTip.SetToolTip(lstBxSelectedValues, strTextOut);
                strToolTipOld = strTextOut;
            }
        }
        #endregion

        #endregion

        #region Order Up and Down
        /// <summary>
        /// Moves only the first highlighted item, SelectedItem, one place up, and the top item
        /// wraps to the bottom. Example: with four items, the item at 0 is removed, inserted at 3
        /// and highlighted there.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (lstBxSelectedValues.SelectedItems.Count > 0)
            {
                lstBxSelectedValues.BeginUpdate();
                object selectedItems = lstBxSelectedValues.SelectedItem;

                int prev = lstBxSelectedValues.Items.IndexOf(selectedItems);
                int last = lstBxSelectedValues.Items.Count;

                if (prev == 0)
                {
                    lstBxSelectedValues.Items.Remove(selectedItems);
                    lstBxSelectedValues.Items.Insert(last - 1, selectedItems);
                    lstBxSelectedValues.SetSelected(last - 1, true);
                }
                else
                {
                    lstBxSelectedValues.Items.Remove(selectedItems);
                    lstBxSelectedValues.Items.Insert(prev - 1, selectedItems);
                    lstBxSelectedValues.SetSelected(prev - 1, true);
                }

                lstBxSelectedValues.EndUpdate();
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click: the first highlighted item moves one place down, and the bottom
        /// item wraps to the top, so with four items index 3 goes to 0.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (lstBxSelectedValues.SelectedItems.Count > 0)
            {
                lstBxSelectedValues.BeginUpdate();

                object selectedItems = lstBxSelectedValues.SelectedItem;

                int next = lstBxSelectedValues.Items.IndexOf(selectedItems);
                int last = lstBxSelectedValues.Items.Count;

                if (next == last - 1)
                {
                    lstBxSelectedValues.Items.Remove(selectedItems);
                    lstBxSelectedValues.Items.Insert(0, selectedItems);
                    lstBxSelectedValues.SetSelected(0, true);
                }
                else
                {
                    lstBxSelectedValues.Items.Remove(selectedItems);
                    lstBxSelectedValues.Items.Insert(next + 1, selectedItems);
                    lstBxSelectedValues.SetSelected(next + 1, true);
                }

                lstBxSelectedValues.EndUpdate();
            }
        }

        /// <summary>
        /// Replaces the saved column list for the current calculation with the default and closes
        /// the dialog with OK, without redrawing the lists. The engine type named "SELDALIX.SSP."
        /// plus the short name is loaded from the SSP.Engine assembly and created with its
        /// parameterless constructor, so "TwoStageApplication" gives
        /// "SELDALIX.SSP.TwoStageApplication". Its Name with spaces removed becomes the settings
        /// key.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            string[] nameParts = ((CalculationOutputInfo)cmbBxCalcType.SelectedItem).CalculationName.Split(new char[] { '.' });
            string calcName = nameParts[2];

            if (m_PermittedCalculation == null)
            {
                m_PermittedCalculation = new List<KeyValuePair<string, CalculationOutputInfo>>();
            }

            string csName = string.Format("SELDALIX.SSP.{0}", calcName);

            // These three names are created as IApplication and all others as ICalculation; both
            // provide Name and are handed to the SettingsTools removal helpers.
            if (calcName == "AirDryerApplication" || calcName == "TwoStageApplication"
                || calcName == "DistrictEnergyApplication")
            {
                IApplication tempApplications = (IApplication)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(csName));
                switch (m_InitializingModule)
                {
                    case "ExcelColumns":
                        SettingsTools.RemoveExcelColumnIfNotDefault(tempApplications);
                        Properties.Settings.Default.CalculationExcelColumns.Add(new KeyValuePair<string, string[]>(tempApplications.Name.Replace(" ", string.Empty), (string[])Properties.Settings.Default.ExcelExport_DefaultColumns));
                        break;
                    case "UserColumns":
                        SettingsTools.RemoveCalculationTypeIfExist(tempApplications);
                        // In UserColumns mode the district energy application gets its own default
                        // header list, as in GetColumnsAndFillListBox.
                        if (calcName == "DistrictEnergyApplication")
                        {
                            Properties.Settings.Default.CalculationUserColumns.Add(new KeyValuePair<string, string[]>(tempApplications.Name.Replace(" ", string.Empty), (string[])Properties.Settings.Default.CalcResultDE_StartHeaderText));
                        }
                        else
                        {
                            Properties.Settings.Default.CalculationUserColumns.Add(new KeyValuePair<string, string[]>(tempApplications.Name.Replace(" ", string.Empty), (string[])Properties.Settings.Default.CalcResult_StartHeaderText));
                        }

                        break;
                }
            }
            else
            {
                ICalculation tempCalculations = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(csName));
                switch (m_InitializingModule)
                {
                    case "ExcelColumns":
                        SettingsTools.RemoveExcelColumnIfNotDefault(tempCalculations);
                        Properties.Settings.Default.CalculationExcelColumns.Add(new KeyValuePair<string, string[]>(tempCalculations.Name.Replace(" ", string.Empty), (string[])Properties.Settings.Default.ExcelExport_DefaultColumns));
                        break;
                    case "UserColumns":
                        SettingsTools.RemoveCalculationTypeIfExist(tempCalculations);
                        Properties.Settings.Default.CalculationUserColumns.Add(new KeyValuePair<string, string[]>(tempCalculations.Name.Replace(" ", string.Empty), (string[])Properties.Settings.Default.CalcResult_StartHeaderText));
                        break;
                }
            }

            // Saves the changed lists; setting DialogResult then closes the modal dialog.
            Properties.Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
