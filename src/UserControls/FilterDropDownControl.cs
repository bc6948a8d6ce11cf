/*
 * Builds a popup filter panel for one calculation and hosts it inside a ToolStripDropDown. Each
 * filter gets a label and a ComboBox. Saved choices are restored from Filter.xml in the user's
 * local application data folder, and the warehouse can be preset from License.xml. When both
 * material and pressure are chosen, a pressure interval note from the PressureInterval table is
 * shown. On Save, choices go back to application settings and Filter.xml. The constructor builds
 * the popup host, SetupUI fills it, and UpdateToolStripSplitButtonCustom must supply the split
 * button before the selection, close and save handlers run, because they call it without a null
 * check.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.IO;
using SELDALIX.SSP.Filters;
using SELDALIX.SSP.Utilities;
using System.Text;
using System.Text.RegularExpressions;
using System.Deployment.Application;
using SELDALIX.SSP.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.XPath;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Class <c>FilterDropDownControl</c> -->the base UserControl for the dropdown menu for the filter.
    /// </summary>
    internal class FilterDropDownControl : UserControl
    {
        /// <summary>
        /// The calculation whose filters are shown. Its FilterSettings dictionary holds the current
        /// selections that ApplyFilter, the save methods and the pressure lookup read.
        /// </summary>
        public CalculationBase m_UiCalc;
        /// <summary>
        /// Set by a combo selection change or RemoveFilter, cleared by ApplyFilter, and exposed
        /// through SomethingChanged.
        /// </summary>
        private bool m_SomethingChanged;
        private FilterDropDownButtons2 btns;
        private CheckBox cbICFilter;
        private ToolTip ICFilterToolTip;
        private ToolStripSplitButtonCustom m_ToolStripSplitButtonCustom;
        /// <summary>
        /// Maps each filter to its display name. The names "Warehouse", "Material" and "Pressure"
        /// pick the branch taken in every switch here. It is the same dictionary instance as the
        /// calculation's Filters, not a copy.
        /// </summary>
        private Dictionary<IFilter, string> m_FilterList;
        /// <summary>
        /// True only when SetupUI finds the calculation has no filter settings yet. Saved names
        /// from Filter.xml and the license warehouse are applied only then; otherwise the combos
        /// show items already marked Selected.
        /// </summary>
        private bool m_bUseSettings;
        private ToolStripControlHost m_ContentHost;
        private ToolStripDropDown m_DropDown;
        /// <summary>
        /// Set when a combo is clicked and cleared on a selection change, close or save. While it
        /// is set, m_DropDown_Closing keeps the popup open, so opening a combo's own list does not
        /// dismiss the panel.
        /// </summary>
        private bool m_ComboClicked;
        /// <summary>
        /// Mirrors the IC Filter checkbox. It is seeded from Filter.xml in SetupUI and updated by
        /// cbICFilter_CheckedChanged.
        /// </summary>
        private bool m_bICFilterChecked;
        /// <summary>
        /// PressureInterval table, loaded on first use by SetupUI or pressureIntervalSetting and
        /// kept for later lookups.
        /// </summary>
        private DataTable dtPressureInterval;
        private Label lblImage;
        /// <summary>
        /// Holds the last combo built by SetupUI. The selection handler uses its own local of the
        /// same name taken from the sender.
        /// </summary>
        private ComboBox cb;
        /// <summary>
        /// Table row of the warehouse combo. GetWarehouseInfo places the info icon in column 2 of
        /// this row.
        /// </summary>
        public int m_WarehouseRowCount;
        /// <summary>
        /// Next free row index in tableLayoutPanel1. Each filter advances it by one, and the IC
        /// Filter checkbox advances it by two. The pressure note goes at this row and the buttons
        /// one row below it.
        /// </summary>
        private int m_FiltersAddedRowCount;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// One shared note control that SetPressureIntervalMessage adds and
        /// RemovePressureIntervalInfoControl removes.
        /// </summary>
        PressureIntervalInfo pressureInterval = new PressureIntervalInfo();
        private ToolTip tooltip = new ToolTip();
        /// <summary>
        /// Warehouse name taken from the license. It is compared with WarehouseinCombobox to decide
        /// whether the warehouse combo is locked.
        /// </summary>
        public string m_warehouseSetByPU = string.Empty;
        public string m_WarehouseinCombobox = string.Empty;

        /// <summary>
        /// Replaced in SetupUI by the table combo whose item matches the saved or licensed
        /// warehouse. Until then it is a combo that is not on the panel, so enabling or disabling
        /// it has no visible effect.
        /// </summary>
        private ComboBox cmbWarehouse = new ComboBox();

        /// <summary>
        /// Warehouse set automatically from the license
        /// </summary>
        public string warehouseSetByPU
        {
            set { m_warehouseSetByPU = value; }
            get { return m_warehouseSetByPU; }
        }

        /// <summary>
        /// Warehouse selected in filter dropdown control
        /// </summary>
        public string WarehouseinCombobox
        {
            set 
            {
                m_WarehouseinCombobox = value; 
            }
            get 
            { 
                return m_WarehouseinCombobox; 
            }
        }

        /// <summary>
        /// Row of the warehouse filter
        /// </summary>
        public int WarehouseRowCount
        {
            set
            {
                m_WarehouseRowCount = value;
            }
            get
            {
                return m_WarehouseRowCount;
            }
        }

        /// <summary>
        /// Get and set Warehouse Filter ComboBox in filter dropdown control
        /// </summary>
        public ComboBox comboBoxwarehouse
        {
            get
            {
                return cmbWarehouse;
            }            
            set 
            {
                cmbWarehouse = value;
            }
        }

        /// <summary>
        /// Constructor to create a class FilterDropDownControl 
        /// </summary>
        /// <param name="uiCalc">UiCalculation output</param>
        public FilterDropDownControl(CalculationBase uiCalc)
        {
            // Must run before CreatePopupHost, which copies this control's designer size (200 by
            // 92) into the host.
            InitializeComponent();

            m_UiCalc = uiCalc;
            // Shares the calculation's dictionary, so changes to its Filters are seen here.
            m_FilterList = uiCalc.Filters;

            // Wraps this control in the popup that FilterDropDown returns.
            CreatePopupHost();
            // Both subscriptions are to static events, so their delegates keep a reference to this
            // instance.
            User_Interface.SettingsForm.OnFilterChanged += new SELDALIX.SSP.User_Interface.SettingsForm.FilterChangedOnCheckboxClick(SettingsForm_FilterChanged);
            Utils.OnFilterdropdownClose += new Utils.FilterdropdownCloseHandler(MainForm_OnFilterdropdownClose);
        }

        /// <summary>
        /// <c>SomethingChanged</c> -->to determine filterdropdown control text changed.
        /// </summary>
        public bool SomethingChanged
        {
            get { return m_SomethingChanged; }
        }

        /// <summary>
        /// <c>FilterDropDown</c> -->get the toolstrip dropdown.
        /// </summary>
        public ToolStripDropDown FilterDropDown
        {
            get { return m_DropDown; }
        }

        /// <summary>
        /// <c>ICFilterCheckState</c> ICFilter check state
        /// </summary>
        public bool ICFilterCheckState
        {
            get { return m_bICFilterChecked; }
        }

        /// <summary>
        /// <c>FiltersAddedRowCount</c> -->to get the added row count to the table layout panel.
        /// </summary>
        public int FiltersAddedRowCount
        {
            get { return m_FiltersAddedRowCount; }
        }

        #region Methods

        /// <summary>
        /// Setup user interface.
        /// </summary>
        internal void SetupUI()
        {
            try
            {
                // Rows are counted from 0 on each call. The designer panel starts with RowCount 1.
                m_FiltersAddedRowCount = 0;

                //initialize the filter names.
                string materialName = string.Empty;
                string warehouseName = string.Empty;
                string pressureName = string.Empty;
                // No settings means nothing has been chosen for this calculation yet, so the saved
                // preferences and the license warehouse are applied below.
                if (m_UiCalc.FilterSettings.Count == 0)
                {
                    m_bUseSettings = true;
                }

                // IC Filter state read from Filter.xml. It stays false when the file or the
                // calculation's entry is absent.
                bool bICFilterchecked = false;
                // Each filter gets a label in column 0 and a combo in column 1 of row
                // m_FiltersAddedRowCount.
                foreach (KeyValuePair<IFilter, string> kvp in m_FilterList)
                {
                    Label label = new Label();
                    label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    label.Text = kvp.Value;
                    label.TextAlign = ContentAlignment.MiddleLeft;
                    label.AutoSize = true;

                    Padding margin = label.Margin;
                    // Keeps the left, top and bottom margins but zeroes the right margin, so the
                    // label sits against its combo.
                    Padding newMargin = new Padding(margin.Left, label.Margin.Top, 0, label.Margin.Bottom);
                    label.Margin = newMargin;

                    // Grows the table as rows are used. For example, with RowCount 1 the first
                    // filter fits in row 0, and the second filter (counter 1) raises RowCount to
                    // 2.
                    if (tableLayoutPanel1.RowCount <= m_FiltersAddedRowCount)
                    {
                        tableLayoutPanel1.RowCount = m_FiltersAddedRowCount + 1;
                    }
                    tableLayoutPanel1.Controls.Add(label, 0, m_FiltersAddedRowCount);

                    List<FilterSelectionItem> selectionItems = kvp.Key.SelectionItems;

                    // The Tag carries the filter, so cb_SelectedIndexChanged can tell which filter
                    // a combo belongs to.
                    cb = new ComboBox();
                    cb.Anchor = AnchorStyles.Left;
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    cb.Tag = kvp.Key;

                    Padding cbMargin = cb.Margin;
                    Padding cbNewMargin = new Padding(0, cb.Margin.Top, 7, cb.Margin.Bottom);
                    cb.Margin = cbNewMargin;

                    cb.Width = 410;
                    // "No filter" is always item 0, so selection item j sits at combo index j + 1.
                    // Choosing it makes the handler remove the filter from the calculation.
                    cb.Items.Add(new FilterSelectionItem("No filter", "No filter", false));
                    cb.SelectedIndex = 0;

                    //to get the value of filter from Filter.xml
                    if (File.Exists(string.Format("{0}\\Filter.xml", Application.LocalUserAppDataPath)))
                    {
                        string fileName = string.Format("{0}\\Filter.xml", Application.LocalUserAppDataPath);
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(fileName);
                        doc.SelectSingleNode("SSP");
                        // Finds this calculation's Filter element by its calculationName
                        // attribute, for example SSP/Filter[@calculationName='X']. Its children
                        // carry a name or value attribute that the switch below reads.
                        string sNewXpath = string.Format("SSP/Filter[@calculationName='{0}']", m_UiCalc.CalculationName);
                        XmlNode node = doc.SelectSingleNode(sNewXpath);
                        if (node != null)
                        {
                            XmlNode ChildNode = node;
                            foreach (XmlNode subNode1 in ChildNode.ChildNodes)
                            {
                                foreach (XmlAttribute attr in subNode1.Attributes)
                                {
                                    // The switch is keyed on the element name. It runs once per
                                    // attribute, and the save methods write one attribute per
                                    // element, so each element is read once. An Active element
                                    // saved without a value attribute is never entered here.
                                    switch (attr.OwnerElement.Name)
                                    {
                                        case "Active":
                                            bool isActiveFilter = Convert.ToBoolean(subNode1.Attributes["value"].Value);
                                            break;
                                        case "Warehouse":
                                            warehouseName = subNode1.Attributes["name"].Value;
                                            break;
                                        case "Material":
                                            materialName = subNode1.Attributes["name"].Value;
                                            break;
                                        case "Pressure":
                                            pressureName = subNode1.Attributes["name"].Value;
                                            break;
                                        case "ICFilter":
                                            bICFilterchecked = Convert.ToBoolean(subNode1.Attributes["value"].Value);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }

                        }
                    }

                    // To set default warehouse according to the license.
                    if (warehouseName.Equals(string.Empty) && materialName.Equals(string.Empty) && pressureName.Equals(string.Empty))
                    {
                        if (warehouseName == "NoFilter" || warehouseName == string.Empty)
                        {
                            // Runs only when the application setting for automatic warehouse
                            // filtering is on.
                            if (Settings.Default.SetWarehouseFilterAutomatically)
                            {
                                string fileName = string.Format("{0}\\License.xml", Application.LocalUserAppDataPath);

                                XmlDocument doc = new XmlDocument();
                                doc.XmlResolver = null;

                                // The license bytes are decoded as ASCII. If parsing fails,
                                // TemporaryBugFix rewrites the text once and parsing is retried. A
                                // second failure leaves by the outer catch and ends setup.
                                byte[] data = File.ReadAllBytes(fileName);
                                ASCIIEncoding aenc = new ASCIIEncoding();
                                string stringData = aenc.GetString(data);
                                try
                                {
                                    doc.LoadXml(stringData);
                                }
                                catch (Exception)
                                {
                                    stringData = TemporaryBugFix(stringData);
                                    doc.LoadXml(stringData);
                                }

                                XPathNavigator docNav = doc.CreateNavigator();

                                // GetStringValues returns the text of the last matching Warehouse
                                // node, or empty when there is none.
                                string IPAddress = GetStringValues(docNav, @"//SSPLicense/Warehouse");

                                // Takes the licensed name only for the Warehouse filter, only if
                                // an item has exactly that Name, and not when it is "None". For
                                // example, license "W2" with items W1 and W2 sets warehouseName,
                                // warehouseSetByPU and WarehouseinCombobox to "W2".
                                for (int i = 0; i < selectionItems.Count; i++)
                                {
                                    if (m_bUseSettings)
                                    {
                                        switch (kvp.Value)
                                        {
                                            case "Warehouse":

                                                if ((selectionItems[i].Name == IPAddress) && (IPAddress != "None") && (kvp.Value == "Warehouse"))
                                                {
                                                    warehouseName = IPAddress;
                                                    warehouseSetByPU = warehouseName;
                                                    WarehouseinCombobox = warehouseName;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Items go in after "No filter". The initial selections below happen before
                    // the event handlers are attached, so they do not reach
                    // cb_SelectedIndexChanged.
                    for (int j = 0; j < selectionItems.Count; j++)
                    {
                        cb.Name = string.Empty;
                        cb.Items.Add(selectionItems[j]);

                        if (m_bUseSettings)
                        {
                            switch (kvp.Value)
                            {
                                case "Warehouse":

                                    // The matching warehouse combo becomes comboBoxwarehouse. Its
                                    // item is selected, executed on the filter and recorded in the
                                    // calculation's settings.
                                    if (selectionItems[j].Name == warehouseName)
                                    {
                                        //comboBox-->local
                                        comboBoxwarehouse = cb;

                                        // Locks the combo only when automatic mode is on and the
                                        // name came from the license. WarehouseRowCount takes the
                                        // current row before the counter advances, so the icon
                                        // lines up with this combo.
                                        if ((Settings.Default.SetWarehouseFilterAutomatically) && (warehouseName == warehouseSetByPU) && (warehouseName != string.Empty))
                                        {
                                            WarehouseRowCount = m_FiltersAddedRowCount;
                                            GetWarehouseInfo();
                                        }
                                        cb.Name = "Warehouse";
                                        cb.SelectedItem = selectionItems[j];
                                        cb.SelectedText = selectionItems[j].Description;                                       
                                        kvp.Key.ExecuteSelection(selectionItems[j]);
                                        m_UiCalc.AddFilter(kvp.Key, selectionItems[j]);
                                    }
                                    break;
                                case "Material":
                                    // An empty saved Material setting puts the combo back to "No
                                    // filter". A saved name that matches then selects and applies
                                    // that item.
                                    if ("" == Settings.Default.MainForm_FilterSettings_Material)
                                    {
                                        cb.SelectedIndex = 0;
                                    }
                                    if (selectionItems[j].Name == materialName)
                                    {
                                        cb.SelectedItem = selectionItems[j];
                                        cb.SelectedText = selectionItems[j].Description;
                                        kvp.Key.ExecuteSelection(selectionItems[j]);
                                        m_UiCalc.AddFilter(kvp.Key, selectionItems[j]);
                                    }
                                    break;
                                case "Pressure":
                                    // Works the same way as Material, using the saved Pressure
                                    // setting and pressureName.
                                    if ("" == Settings.Default.MainForm_FilterSettings_Pressure)
                                    {
                                        cb.SelectedIndex = 0;
                                    }
                                    if (selectionItems[j].Name == pressureName)
                                    {
                                        cb.SelectedItem = selectionItems[j];
                                        cb.SelectedText = selectionItems[j].Description;
                                        kvp.Key.ExecuteSelection(selectionItems[j]);
                                        m_UiCalc.AddFilter(kvp.Key, selectionItems[j]);
                                    }
                                    break;

                                default:
                                    break;
                            }

                        }
                        else
                        {
                            // When the calculation already has settings, the combo restores only
                            // items that are marked Selected and whose filter the calculation
                            // still contains.
                            if (m_UiCalc.ContainsFilter(kvp.Key) && selectionItems[j].Selected)
                            {
                                cb.SelectedItem = selectionItems[j];
                            }
                        }
                    }

                    // Shows each item's Description and uses its Name as the value.
                    cb.DisplayMember = "Description";
                    cb.ValueMember = "Name";
                    // Attached only after the initial selections, so setup does not call SetToggle
                    // on a split button that may not be set yet, and does not start pressure
                    // lookups.
                    cb.SelectedIndexChanged += new EventHandler(cb_SelectedIndexChanged);
                    cb.Click += new EventHandler(cb_Click);

                    tableLayoutPanel1.Controls.Add(cb, 1, m_FiltersAddedRowCount);
                    ++m_FiltersAddedRowCount;
                }

                // && binds before ||, so a single name that is neither empty nor "NoFilter" turns
                // the filter on. For example, pressure "", material "M1" and warehouse "NoFilter"
                // give true.
                if (pressureName != string.Empty && pressureName != "NoFilter" || materialName != string.Empty
                    && materialName != "NoFilter" || warehouseName != string.Empty && warehouseName != "NoFilter")
                {
                    m_UiCalc.FilterActive = true;
                }
                // Together with the extra row added just below, this leaves two rows beyond the
                // filters for the note, the checkbox or the buttons. Controls placed past RowCount
                // make the panel add rows.
                tableLayoutPanel1.RowCount = m_FiltersAddedRowCount + 1;

                // SomethingChanged property indicates that dropdown's text was changed
                if (m_UiCalc.FilterSettings.Count < 0)
                {
                    m_SomethingChanged = true;
                }

                tableLayoutPanel1.RowCount = tableLayoutPanel1.RowCount + 1;

                // Loaded here so SetPressureIntervalMessage can look up the saved material and
                // pressure.
                if (dtPressureInterval == null)
                {
                    dtPressureInterval = Database.GetDatabase().Products.Tables["PressureInterval"];
                }

                // Builds a DataTable filter expression from the saved names. Material "A" and
                // pressure "B" give Material='A' And Pressure='B'. Empty names still add both
                // clauses, so the lookup runs with empty values.
                StringBuilder sbQuery = new StringBuilder();

                if (sbQuery.Length > 0)
                {
                    sbQuery = sbQuery.Append(" And Material='" + EscapeFilterValue(materialName) + "'");
                }
                else
                {
                    sbQuery = sbQuery.Append("Material='" + EscapeFilterValue(materialName) + "'");
                }

                if (sbQuery.Length > 0)
                {
                    sbQuery = sbQuery.Append(" And Pressure='" + EscapeFilterValue(pressureName) + "'");
                }
                else
                {
                    sbQuery = sbQuery.Append("Pressure='" + EscapeFilterValue(pressureName) + "'");
                }

                // Must come before the pressure message, because the checkbox advances
                // m_FiltersAddedRowCount, which sets the row where the note goes.
                DisplayICFilterCheckBoxFor2Stage(bICFilterchecked);
                SetPressureIntervalMessage(sbQuery);

                btns = new FilterDropDownButtons2();
                btns.Dock = DockStyle.Fill;
                btns.CloseClick += new EventHandler(btns_CloseClick);
                btns.SaveFilterClick += new EventHandler(btns_SaveFilterClick);
                // The buttons go one row below the current counter, under the note row. With two
                // filters and no checkbox, the filters take rows 0 and 1, the note row 2 and the
                // buttons row 3.
                tableLayoutPanel1.Controls.Add(btns, 1, m_FiltersAddedRowCount + 1);

            }
            catch (Exception)
            {

            }
        }
        private static string TemporaryBugFix(string str)
        {
            string pattern = "7.0.3.";
            if (str.Contains(pattern))
            {
                int match = Regex.Matches(str, pattern).Count;
                int index = 0;
                int st_index = 0;
                int end_index = 0;
                char ch;
                char end_ch;
                int offset_end = 0;
                int offset_st = 0;
                string match_str = string.Empty;
                if (match == 1)
                {
                    index = str.IndexOf("7.0.3.");
                    st_index = index;
                    ch = str[index];
                    // Walks back from the match to the opening '<' of the tag that contains it.
                    while (ch != '<')
                    {
                        st_index--;
                        ch = str[st_index];
                    }
                    offset_st = index - st_index;
                    match_str = str.Substring(st_index, offset_st);
                    str = str.Replace(match_str, "<Version public=\"");
                }
                else if (match > 1)
                {
                    // Each pass finds the first remaining occurrence and removes its tag, from '<'
                    // through the next '>'. The following pass then finds the next occurrence.
                    for (int i = 0; i < match; i++)
                    {
                        index = str.IndexOf("7.0.3.");
                        st_index = index;
                        ch = str[index];
                        while (ch != '<')
                        {
                            st_index--;
                            ch = str[st_index];
                        }
                        offset_st = index - st_index;
                        match_str = str.Substring(st_index, offset_st);
                        end_ch = str[index];
                        end_index = index;
                        while (end_ch != '>')
                        {
                            end_index++;
                            end_ch = str[end_index];
                        }
                        offset_end = end_index - index;
                        match_str = str.Substring(st_index, offset_st + offset_end + 1);
                        str = str.Remove(st_index, offset_st + offset_end + 1);
                    }
                    // Stays empty unless the application is network deployed from a particular
                    // update location. In that case it becomes a Version element carrying the
                    // current deployment version.
                    string finalstr = string.Empty;
                    // Code to change the finalstr to 7.0.4.3 or whatever. It depends upon the ClikOnce version.
                    if (ApplicationDeployment.IsNetworkDeployed)
                    {
                        ApplicationDeployment ad = ApplicationDeployment.CurrentDeployment;
                        if (ad.UpdatedApplicationFullName.StartsWith("http://deploy.example/ClickOnce/SSPForVerification/"))
                        {
                            finalstr = string.Format("<Version public=\"{0}\"/>",
                                ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString());
                        }
                    }
                    // st_index is where the last removed tag started, so the replacement takes
                    // that tag's place.
                    str = str.Insert(st_index, finalstr);
                }

            }
            return str;
        }
        /// <summary>
        /// Displays ICFilter CheckBox in Two Stage.
        /// </summary>
        /// <param name="IsICFilterEnabled">False or True value of ICFilterCheckBox</param>
        private void DisplayICFilterCheckBoxFor2Stage(bool IsICFilterEnabled)
        {
            // Only the IApplication calculation named "Two Stage Application" gets the checkbox.
            if (m_UiCalc.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION
                && m_UiCalc.CalculationName.Equals("Two Stage Application"))
            {
                cbICFilter = new CheckBox();
                cbICFilter.Dock = DockStyle.Left;
                cbICFilter.Text = "IC Filter";
                cbICFilter.Name = "ICFilter";
                // Seeded from Filter.xml. The CheckedChanged handler is attached afterwards, so
                // this initial state does not fire it.
                m_bICFilterChecked = IsICFilterEnabled;
                if (ICFilterCheckState == true)
                {
                    cbICFilter.CheckState = CheckState.Checked;
                }
                cbICFilter.CheckedChanged += new EventHandler(cbICFilter_CheckedChanged);
                // The counter moves past the current row before the checkbox is placed and again
                // after it. With three filters, the counter goes 3 to 4, the checkbox sits in row
                // 4, and the counter ends at 5, where the note is placed.
                m_FiltersAddedRowCount++;
                tableLayoutPanel1.Controls.Add(cbICFilter, 1, FiltersAddedRowCount);
                ICFilterToolTip = new ToolTip();
                ICFilterToolTip.SetToolTip(cbICFilter, "Filter on IC units");
                m_FiltersAddedRowCount++;
            }
        }
        /// <summary>
        /// Call this method to update toolstrip split button.
        /// </summary>
        /// <param name="toolStripSplitButtonCustom">custom toolstripbutton reference.</param>
        public void UpdateToolStripSplitButtonCustom(ToolStripSplitButtonCustom toolStripSplitButtonCustom)
        {
            // Keeps the first button it is given. Later calls with a different button are ignored,
            // and a call with the same button just reassigns it.
            if ((m_ToolStripSplitButtonCustom == null) || (m_ToolStripSplitButtonCustom.Equals(toolStripSplitButtonCustom)))
            {
                m_ToolStripSplitButtonCustom = toolStripSplitButtonCustom;
            }
        }

        /// <summary>
        /// Removes any custom filters that were set on this calculation.
        /// </summary>
        /// <param name="filters"></param>
        public void RemoveFilter(FilterCollection filters)
        {
            // Clears only the passed collection. The calculation's FilterSettings are left as they
            // are.
            if (filters != null)
            {
                filters.Clear();
                m_SomethingChanged = true;
            }
        }

        /// <summary>
        /// To apply the filter from filterdropdowncontrol
        /// </summary>
        /// <param name="filters">FilterCollection</param>
        /// <returns>Return true if at least one filter is applied</returns>
        public bool ApplyFilter(FilterCollection filters)
        {
            // Copies into the collection every filter whose current selection is not named "No
            // filter". For example, settings of Material "M1" and Pressure "No filter" add one
            // filter and return true.
            bool bRetVal = false;

            if (filters != null)
            {
                filters.Clear();

                foreach (KeyValuePair<IFilter, FilterSelectionItem> filterKey in m_UiCalc.FilterSettings)
                {
                    if (filterKey.Value.Name != "No filter")
                    {
                        filters.Add(filterKey.Key);
                        bRetVal = true;
                    }
                }
            }

            // Reset even when filters is null, so the panel counts as applied afterwards.
            m_SomethingChanged = false;

            return bRetVal;
        }

        #endregion

        #region Private methods
        private void CreatePopupHost()
        {
            // The host wraps this control so the whole panel appears as a single dropdown item
            // sized to it.
            m_ContentHost = new ToolStripControlHost(this);
            this.Dock = DockStyle.Fill;
            m_ContentHost.Size = this.Size;
            m_ContentHost.Dock = DockStyle.Fill;
            m_DropDown = new ToolStripDropDown();
            m_DropDown.Items.Add(m_ContentHost);
            m_DropDown.BackColor = BackColor;
            // The closing handler keeps the popup open while a combo is in use.
            m_DropDown.Closing += new ToolStripDropDownClosingEventHandler(m_DropDown_Closing);
        }

        //Called when a filter selection changes.
        private void pressureIntervalSetting()
        {
            // Recomputes the note from the current selections, not the saved names. A filter set
            // back to "No filter" was removed from FilterSettings, so its clause is missing and
            // the note is removed.
            if (dtPressureInterval == null)
            {
                dtPressureInterval = Database.GetDatabase().Products.Tables["PressureInterval"];
            }

            StringBuilder sbQuery = new StringBuilder();
            foreach (KeyValuePair<IFilter, FilterSelectionItem> kvp in m_UiCalc.FilterSettings)
            {
                // Looks up the filter's display name to decide which column clause to add.
                // Warehouse selections add nothing.
                string filterType = m_FilterList[kvp.Key];
                switch (filterType)
                {
                    case "Material":
                        if (sbQuery.Length > 0)
                        {
                            sbQuery = sbQuery.Append(" And Material='" + EscapeFilterValue(kvp.Value.Name) + "'");
                        }
                        else
                        {
                            sbQuery = sbQuery.Append("Material='" + EscapeFilterValue(kvp.Value.Name) + "'");
                        }
                        break;
                    case "Pressure":
                        if (sbQuery.Length > 0)
                        {
                            sbQuery = sbQuery.Append(" And Pressure='" + EscapeFilterValue(kvp.Value.Name) + "'");
                        }
                        else
                        {
                            sbQuery = sbQuery.Append("Pressure='" + EscapeFilterValue(kvp.Value.Name) + "'");
                        }
                        break;
                }
            }

            SetPressureIntervalMessage(sbQuery);
        }

        /// <summary>
        /// Escapes a value for use inside a quoted DataTable filter expression.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // DataTable expressions escape a single quote by doubling it, so O'Neil becomes
            // O''Neil. A null value stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        //Called in SetupUI() and pressureIntervalSetting() functions. 


        ///<param name="sbQuery">StringBuilder is passed as a reference that has the selected query</param>
        private void SetPressureIntervalMessage(StringBuilder sbQuery)
        {
            // Does nothing until the table is loaded. The lookup runs only when the expression
            // names both Material and Pressure.
            if (dtPressureInterval != null)
            {
                if (sbQuery.ToString().Contains("Material") && sbQuery.ToString().Contains("Pressure"))
                {
                    // Only the first matching row is used for the message.
                    DataRow[] foundRows = dtPressureInterval.Select(sbQuery.ToString());
                    if (foundRows.Length > 0)
                    {
                        // The note is added once, at the current counter row spanning both combo
                        // columns. The panel height becomes 130 while it is shown.
                        if (!tableLayoutPanel1.Controls.Contains(pressureInterval))
                        {
                            pressureInterval.lblPressureIntervalText.ForeColor = Color.Blue;
                            tableLayoutPanel1.Controls.Add(pressureInterval, 0, FiltersAddedRowCount);
                            tableLayoutPanel1.SetColumnSpan(pressureInterval, 2);
                            tableLayoutPanel1.RowCount = tableLayoutPanel1.RowCount + 1;
                            tableLayoutPanel1.Height = 130;
                            pressureInterval.Dock = DockStyle.Fill;
                        }

                        // The translated PED suffix is joined to the format string before the
                        // Temperature and PressureInterval values are put in.
                        pressureInterval.lblPressureIntervalText.Text = string.Format("Max working pressure interval at {0} is {1} bar, " + 
                            FormTranslator.Translate("SELDALIX.SSP.Message.AsPerStandardPED", Settings.Default.WorkingLanguage, "as per standard PED."),
                            foundRows[0]["Temperature"].ToString(), foundRows[0]["PressureInterval"].ToString());
                    }
                    else
                    {
                        RemovePressureIntervalInfoControl();
                    }
                }
                else
                {
                    RemovePressureIntervalInfoControl();
                }
            }
        }

        /// <summary>
        /// Remove pressure interval information shown in the Filter dropdown
        /// </summary>
        private void RemovePressureIntervalInfoControl()
        {
            // Reverses the add: one row fewer and a panel height of 107. It does nothing when the
            // note is not on the panel.
            if (tableLayoutPanel1.Controls.Contains(pressureInterval))
            {
                tableLayoutPanel1.RowCount = tableLayoutPanel1.RowCount - 1;
                tableLayoutPanel1.Controls.Remove(pressureInterval);
                tableLayoutPanel1.Height = 107;
            }
        }

        /// <summary>
        /// used to get the values from an XML the calling fx must know the Xpath 
        /// </summary>
        /// <param name="navigator"></param>
        /// <param name="xpath"></param>
        /// <returns></returns>
        private static string GetStringValues(XPathNavigator navigator, string xpath)
        {
            // Each match overwrites the result, so the last matching node wins. For example, nodes
            // "A" then "B" give "B", and no match gives an empty string.
            string result = string.Empty;
            // Compile a standard XPath expression
            XPathNodeIterator nodesToCopy = navigator.Select(xpath);

            while (nodesToCopy.MoveNext())
            {
                result = string.Format("{0}", nodesToCopy.Current.Value);
            }
            
            return result;
        }
        #endregion  

        #region public members
        /// <summary>
        /// event handler of SaveFilter
        /// </summary>
        public event EventHandler SaveFilterEvent;

        /// <summary>
        /// event handler of Close
        /// </summary>
        public event EventHandler CloseEvent;
        #endregion

        #region Events
        /// <summary>
        /// This event handler is called when checkbox presented on User_Interface.SettingsForm is clicked.
        /// </summary>
        /// <param name="sender">object, sender of the event</param>
        /// <param name="e">EventArgs, event arguments</param>
        private void SettingsForm_FilterChanged(object sender, EventArgs e)
        {
            // With automatic mode off, the warehouse combo is locked only if it still shows the
            // licensed warehouse. With automatic mode on, the lock is undone by enabling the
            // combo, dropping to two columns, removing the icon and narrowing the panel by 20.
            if (!Properties.Settings.Default.SetWarehouseFilterAutomatically)
            {
                if ((warehouseSetByPU == WarehouseinCombobox) && (warehouseSetByPU != string.Empty))
                {
                    GetWarehouseInfo();
                }
            }
            else
            {
                comboBoxwarehouse.Enabled = true;
                tableLayoutPanel1.ColumnCount = 2;
                tableLayoutPanel1.Controls.Remove(lblImage);
                tableLayoutPanel1.Width -= 20;
            }
        }

        private void GetWarehouseInfo()
        {
            // The icon label is built once and reused each time the lock is applied.
            if (lblImage == null)
            {
                lblImage = new Label();
                lblImage.Width = 30;
                lblImage.Height = 20;
                Image img = Resources.Info_16x16;
                lblImage.Image = img;
                lblImage.Anchor = AnchorStyles.Left;
                tooltip.SetToolTip(lblImage, FormTranslator.Translate("AutomaticWarehouseFilterOnSet.ToolTip", Settings.Default.WorkingLanguage, "Filter Settings"));
            }

            // Disables the warehouse combo and adds a third column with the info icon beside it,
            // widening the panel by 40.
            comboBoxwarehouse.Enabled = false;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.Controls.Add(lblImage, 2, WarehouseRowCount);
            tableLayoutPanel1.Width += 40;
        }

        /// <summary>
        /// Called when Save filter button in FilterDropDownControl is clicked. 
        /// Saves the current filter and closes the dropdown.
        /// </summary>
        private void btns_SaveFilterClick(object sender, EventArgs e)
        {
            //initialize the filter names.
            string WarehouseName = string.Empty;
            string MaterialName = string.Empty;
            string PressureName = string.Empty;

            // Cleared first, so a filter type with no current selection is saved as empty.
            Settings.Default.MainForm_FilterSettings_Warehouse = "";
            Settings.Default.MainForm_FilterSettings_Material = "";
            Settings.Default.MainForm_FilterSettings_Pressure = "";

            //to get the value of filter from UI
            foreach (KeyValuePair<IFilter, FilterSelectionItem> kvp in m_UiCalc.FilterSettings)
            {
                //to get the what type of filter it is and save the value on the appropriate filter
                string filter_type = m_FilterList[kvp.Key];
                // Each selection is stored under the setting for its display name.
                switch (filter_type)
                {
                    case "Warehouse":
                        WarehouseName = kvp.Value.Name;
                        Settings.Default.MainForm_FilterSettings_Warehouse = WarehouseName;
                        break;
                    case "Material":
                        MaterialName = kvp.Value.Name;
                        Settings.Default.MainForm_FilterSettings_Material = MaterialName;
                        break;
                    case "Pressure":
                        PressureName = kvp.Value.Name;
                        Settings.Default.MainForm_FilterSettings_Pressure = PressureName;
                        break;
                }
            }

            string fileName = string.Format("{0}\\Filter.xml", Application.LocalUserAppDataPath);

            DialogResult result = MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FilterHasBeenSavedSuccessfully", Settings.Default.WorkingLanguage, "Filter has been saved successfully. Do you want to set this filter for all the calculations?"),
                            FormTranslator.Translate("SELDALIX.SSP.Text.FilterSettings", Settings.Default.WorkingLanguage, "Filter Settings"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            // Only Yes and No are offered, so this branch is Yes: the filter is written for every
            // calculation in MainForm.CalculationClasses, keyed by name.
            if (result != DialogResult.No)
            {
                // Saving with no warehouse selected turns automatic warehouse filtering off.
                if (WarehouseName == string.Empty)
                {
                    Settings.Default.SetWarehouseFilterAutomatically = false;
                }

                SortedList Calclist = MainForm.CalculationClasses;

                // With no file yet, the first call creates it, and later calls find it and hand
                // off to SaveFilterExist. Every entry is built from this calculation's selections
                // and type.
                if (!(File.Exists(fileName)))
                {
                    foreach (DictionaryEntry calcs in Calclist)
                    {
                        SaveFilterNotExist(fileName, calcs.Key.ToString());
                    }
                }
                else if (m_UiCalc.FilterSettings.Count == 0)
                {
                    Settings.Default.SetWarehouseFilterAutomatically = false;
                    if (File.Exists(string.Format("{0}\\Filter.xml", Application.LocalUserAppDataPath)))
                        File.Delete(string.Format("{0}\\Filter.xml", Application.LocalUserAppDataPath));
                }
                else
                {
                    foreach (DictionaryEntry calcs in Calclist)
                    {
                        SaveFilterExist(fileName, calcs.Key.ToString());
                    }
                }
            }
            else
            {
                // No: only this calculation's entry is written. The empty name makes the save
                // methods use m_UiCalc.CalculationName.
                if (!(File.Exists(fileName)))
                {
                    SaveFilterNotExist(fileName, string.Empty);
                }
                else
                {
                    SaveFilterExist(fileName, string.Empty);
                }
            }
            // Stores the three filter settings and any change to the automatic warehouse setting.
            Settings.Default.Save();

            MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.FilterSuccessfullySetAsDefaultNow!",
                Settings.Default.WorkingLanguage, "The filter have been sucessfully set as default now."), "Filter Settings ",
             MessageBoxButtons.OK, MessageBoxIcon.Information);

            //closing the filter dropdown
            if (m_ComboClicked)
            {
                m_ComboClicked = false;
            }
            // Needs the split button set through UpdateToolStripSplitButtonCustom.
            m_ToolStripSplitButtonCustom.CloseDropDown();

            // SaveFilterEvent is raised first, then CloseEvent, so listeners see the save before
            // the close.
            if (SaveFilterEvent != null)
            {
                SaveFilterEvent(this, new EventArgs());
            }

            // To invoke the Close button of FilterDropDown.
            if (CloseEvent != null)
            {
                CloseEvent(this, EventArgs.Empty);
            }

        }
        /// <summary>
        /// Called when Close button in FilterDropDownControl is clicked. 
        /// To invoke the CloseClick event.
        /// </summary>
        private void btns_CloseClick(object sender, EventArgs e)
        {
                        
            // Clears the keep-open flag so the Closing handler does not cancel this close.
            if (m_ComboClicked)
            {
                m_ComboClicked = false;
            }
            m_ToolStripSplitButtonCustom.CloseDropDown();

            // To invoke the Close button of FilterDropDown.
            if (CloseEvent != null)
            {
                CloseEvent(this, EventArgs.Empty);
            }
        }


        //Save the created filter settings when the Filter.xml file exist.
        private void SaveFilterExist(string filename, string calcname)
        {
            try
            {
                // An empty calcname means the current calculation.
                string _calcname = string.Empty;

                if (calcname != string.Empty)
                {
                    _calcname = calcname;
                }
                else
                {
                    _calcname = m_UiCalc.CalculationName;
                }

                ICalculation _calculationData = null;
                IApplication _applicationData = null;

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(filename);
                XmlNode calculationsNode = doc.SelectSingleNode("SSP");

                //xpath to read nodes from xml and use them as Filter node which shares the same node that has an attribute value calculationClassType.
                string xPath = string.Format("SSP/Filter[@calculationName='{0}']", _calcname);
                // Any existing entry for this name is removed, so each calculation keeps exactly
                // one Filter element.
                XmlNode node = doc.SelectSingleNode(xPath);

                //deleted the previous node if the same node exist.
                if (node != null)
                {
                    XmlNode childNode = node;
                    XmlNode Parent = doc.SelectSingleNode("SSP");
                    Parent.RemoveChild(childNode);
                }

                #region create node for filter setting

                // The new entry holds ICFilter (applications only), then CalculationType,
                // Warehouse, Material, Pressure and Active, in that order.
                XmlElement subNode = doc.CreateElement("Filter");
                subNode.Attributes.Append(doc.CreateAttribute("calculationName")).Value = _calcname;
                calculationsNode.AppendChild(subNode);

                XmlNode subNode1 = doc.CreateElement("CalculationType");

                if (m_UiCalc.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
                {
                    Calculation calc = m_UiCalc as Calculation;
                    _calculationData = calc.CalculationData;
                    subNode1.InnerText = _calculationData.CalculationType.Text;
                }
                else if (m_UiCalc.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
                {
                    bool bICFilter = false;
                    ApplicationCalculation appcal = m_UiCalc as ApplicationCalculation;
                    _applicationData = appcal.CalculationData;
                    _calcname = _applicationData.Name;
                    subNode1.InnerText = _applicationData.CalculationType.Text;
                    // Calculations without the checkbox save "False".
                    string _CheckState = cbICFilter != null ? cbICFilter.CheckState.ToString() : CheckState.Unchecked.ToString();
                    XmlElement icf = doc.CreateElement("ICFilter");
                    if (_CheckState == "Checked")
                    {
                        bICFilter = true;
                        icf.Attributes.Append(doc.CreateAttribute("value")).Value = bICFilter.ToString();
                    }
                    else
                    {
                        icf.Attributes.Append(doc.CreateAttribute("value")).Value = bICFilter.ToString();
                    }
                    subNode.AppendChild(icf);
                }
                subNode.AppendChild(subNode1);

                XmlElement node1 = doc.CreateElement("Active");

                //to get the filter values for the calculation to save the old filter values 


                string warehouseName = string.Empty;
                string materialName = string.Empty;
                string pressureName = string.Empty;

                // Types with no selection are saved as empty names. When there are no settings at
                // all, all three are saved as "NoFilter".
                if (m_UiCalc.FilterSettings.Count > 0)
                {
                    foreach (KeyValuePair<IFilter, FilterSelectionItem> kvp in m_UiCalc.FilterSettings)
                    {
                        //to get the what type of filter it is and save the value on the appropriate filter
                        string filter_type = m_FilterList[kvp.Key];
                        switch (filter_type)
                        {
                            case "Warehouse":
                                warehouseName = kvp.Value.Name;
                                break;
                            case "Material":
                                materialName = kvp.Value.Name;
                                break;
                            case "Pressure":
                                pressureName = kvp.Value.Name;
                                break;
                        }
                    }
                }
                else
                {
                    warehouseName = "NoFilter";
                    materialName = "NoFilter";
                    pressureName = "NoFilter";
                }

                #region create node for xml
                XmlElement eWarehouse = doc.CreateElement("Warehouse");
                eWarehouse.Attributes.Append(doc.CreateAttribute("name")).Value = warehouseName;
                subNode.AppendChild(eWarehouse);

                XmlElement eMaterial = doc.CreateElement("Material");
                eMaterial.Attributes.Append(doc.CreateAttribute("name")).Value = materialName;
                subNode.AppendChild(eMaterial);

                XmlElement ePressure = doc.CreateElement("Pressure");
                ePressure.Attributes.Append(doc.CreateAttribute("name")).Value = pressureName;
                subNode.AppendChild(ePressure);
                #endregion
                // Active gets "True" only if no name is "NoFilter" and FilterActive is set. It
                // gets no value attribute if FilterActive is false, and "False" when there are no
                // settings. For example, Material "M1" alone gives Warehouse "", Material "M1",
                // Pressure "", and Active "True" when FilterActive is set.
                if (warehouseName != "NoFilter" && materialName != "NoFilter" && pressureName != "NoFilter")
                {
                    if (m_UiCalc.FilterActive)
                    {
                        node1.Attributes.Append(doc.CreateAttribute("value")).Value = true.ToString();
                    }
                }
                else
                {
                    node1.Attributes.Append(doc.CreateAttribute("value")).Value = false.ToString();
                }
                subNode.AppendChild(node1);

                // The element is already a child of SSP, so appending it again only moves it to
                // the end; it does not make a copy.
                calculationsNode.AppendChild(subNode);
                // Any failure above is caught below and the file is left unwritten.
                doc.Save(filename);
                #endregion
            }
            catch (Exception)
            {

            }
        }

        //Save the created filter settings when the Filter.xml file does not exist
        private void SaveFilterNotExist(string fileName, string calcName)
        {
            try
            {
                // Works the same way as SaveFilterExist, but starts from a new document with an
                // empty SSP root.
                string _calcname = string.Empty;

                if (calcName != string.Empty)
                {
                    _calcname = calcName;
                }
                else
                {
                    _calcname = m_UiCalc.CalculationName;
                }

                ICalculation _calculationData = null;
                IApplication _applicationData = null;

                if (!(File.Exists(fileName)))
                {
                    XmlDocument doc = new XmlDocument();
                    // The root element is written literally, so the SSP path used by SetupUI and
                    // SaveFilterExist exists.
                    doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
                                    <SSP>
                                    </SSP>");

                    XmlElement root = doc["SSP"];
                    XmlElement subNode = doc.CreateElement("Filter");
                    subNode.Attributes.Append(doc.CreateAttribute("calculationName")).Value = _calcname;
                    root.AppendChild(subNode);

                    XmlNode subNode1 = doc.CreateElement("CalculationType");

                    if (m_UiCalc.CalculationInterfaceType == CALCULATIONINTERFACETYPE.ICALCULATION)
                    {
                        Calculation calc = m_UiCalc as Calculation;
                        _calculationData = calc.CalculationData;
                        subNode1.InnerText = _calculationData.CalculationType.Text;
                    }
                    else if (m_UiCalc.CalculationInterfaceType == CALCULATIONINTERFACETYPE.IAPPLICATION)
                    {
                        bool bICFilter = false;
                        ApplicationCalculation appcal = m_UiCalc as ApplicationCalculation;
                        _applicationData = appcal.CalculationData;
                        _calcname = _applicationData.Name;
                        subNode1.InnerText = _applicationData.CalculationType.Text;
                        string _CheckState = cbICFilter != null ? cbICFilter.CheckState.ToString() : CheckState.Unchecked.ToString();
                        XmlElement icf = doc.CreateElement("ICFilter");
                        if (_CheckState == "Checked")
                        {
                            bICFilter = true;
                            icf.Attributes.Append(doc.CreateAttribute("value")).Value = bICFilter.ToString();
                        }
                        else
                        {
                            icf.Attributes.Append(doc.CreateAttribute("value")).Value = bICFilter.ToString();
                        }
                        subNode.AppendChild(icf);
                    }
                    subNode.AppendChild(subNode1);

                    XmlElement node1 = doc.CreateElement("Active");

                    string warehouseName = string.Empty;
                    string materialName = string.Empty;
                    string pressureName = string.Empty;

                    //to get the filter values for the calculation to save the old filter values 
                    if (m_UiCalc.FilterSettings.Count > 0)
                    {
                        foreach (KeyValuePair<IFilter, FilterSelectionItem> kvp in m_UiCalc.FilterSettings)
                        {
                            //to get the what type of filter it is and save the value on the appropriate filter
                            string filter_type = m_FilterList[kvp.Key];
                            switch (filter_type)
                            {
                                case "Warehouse":
                                    warehouseName = kvp.Value.Name;
                                    break;
                                case "Material":
                                    materialName = kvp.Value.Name;
                                    break;
                                case "Pressure":
                                    pressureName = kvp.Value.Name;
                                    break;
                            }
                        }

                    }

                    else
                    {
                        warehouseName = "NoFilter";
                        materialName = "NoFilter";
                        pressureName = "NoFilter";
                    }
                    #region create node for xml

                    XmlElement Warehouse = doc.CreateElement("Warehouse");
                    Warehouse.Attributes.Append(doc.CreateAttribute("name")).Value = warehouseName;
                    subNode.AppendChild(Warehouse);

                    XmlElement Material = doc.CreateElement("Material");
                    Material.Attributes.Append(doc.CreateAttribute("name")).Value = materialName;
                    subNode.AppendChild(Material);

                    XmlElement Pressure = doc.CreateElement("Pressure");
                    Pressure.Attributes.Append(doc.CreateAttribute("name")).Value = pressureName;
                    subNode.AppendChild(Pressure);
                    #endregion

                    if (warehouseName != "NoFilter" && materialName != "NoFilter" && pressureName != "NoFilter")
                    {
                        if (m_UiCalc.FilterActive)
                        {
                            node1.Attributes.Append(doc.CreateAttribute("value")).Value = true.ToString();
                        }
                    }
                    else
                    {
                        node1.Attributes.Append(doc.CreateAttribute("value")).Value = false.ToString();
                    }
                    subNode.AppendChild(node1);

                    root.AppendChild(subNode);
                    // Saving creates the file, so later calls in the same save take the
                    // SaveFilterExist path.
                    doc.Save(fileName);
                }
                else
                {
                    // If the file already exists, the work is handed to SaveFilterExist with the
                    // caller's original name.
                    SaveFilterExist(fileName, calcName);

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// On filter combo box selected change event handler method. This event is called when an index is selected on filter dropdown.
        /// </summary>
        /// <param name="sender">object, sender of the event</param>
        /// <param name="e">EventArgs, event arguments</param>
        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This local shadows the cb field and takes the combo from the sender.
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                IFilter filter = (IFilter)cb.Tag;
                FilterSelectionItem item = cb.SelectedItem as FilterSelectionItem;
                if (item != null)
                {
                    // "No filter" removes the filter from the calculation. Any other item is
                    // executed on the filter, recorded, toggles the split button and marks the
                    // calculation filtered.
                    if (item.Name == "No filter")
                    {
                        m_UiCalc.RemoveFilter(filter);
                    }
                    else
                    {
                        filter.ExecuteSelection(item);
                        m_UiCalc.AddFilter(filter, item);
                        m_ToolStripSplitButtonCustom.SetToggle();
                        m_UiCalc.FilterActive = true;
                    }
                    m_SomethingChanged = true;
                    // The comparison uses the filter object's ToString text, which by default is
                    // the full type name. A match records the item's Description as the combo's
                    // warehouse.
                    if ((filter.ToString()).Equals("SELDALIX.SSP.Filters.StandardSizesFilter"))
                    {
                        WarehouseinCombobox = (item.Description).ToString();
                    }
                }
            }
            // A selection ends the combo interaction, so the popup may close again.
            if (m_ComboClicked == true)
            {
                m_ComboClicked = false;
            }
            // Refreshes or removes the pressure note to match the new selections.
            pressureIntervalSetting();
        }

        /// <summary>
        /// Drop down closing event handler method.
        /// </summary>
        /// <param name="sender">object, sender of the event</param>
        /// <param name="e">ToolStripDropDownClosingEventArgs, event arguments</param>
        private void m_DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
           
            // While a combo is in use, every close is cancelled except one caused by the
            // application losing focus, which closes through the split button.
            if (m_ComboClicked)
            {
                if ((e.CloseReason.ToString()).Equals("AppFocusChange"))
                {
                    m_ToolStripSplitButtonCustom.CloseDropDown();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// On combo box click event handler method.
        /// </summary>
        /// <param name="sender">object, sender of the event</param>
        /// <param name="e">EventArgs, event arguments</param>
        private void cb_Click(object sender, EventArgs e)
        {
            // Tells m_DropDown_Closing that the next close comes from using the combo.
            m_ComboClicked = true;
        }

        /// <summary>
        /// FilterDropDownControl's TableLayoutPanel resize method.
        /// </summary>
        /// <param name="sender">object, sender of the event</param>
        /// <param name="e">EventArgs, event arguments</param>
        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            // The panel auto-sizes to its rows, and this keeps the control, and so the popup
            // content, the same size.
            this.Size = tableLayoutPanel1.Size;
        }
        #endregion

        private void cbICFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Only a Checked state counts as on. The saved ICFilter value is read from the
            // checkbox itself, not from this field.
            if (cbICFilter.CheckState == CheckState.Checked)
            {
                m_bICFilterChecked = true;
            }
            else
            {
                m_bICFilterChecked = false;
            }
        }

        //Monitor the MainForm_FilterdropdownClose and close the filter dropdown
        void MainForm_OnFilterdropdownClose(object sender, EventArgs e)
        {
            // Acts only while the popup is open. It then runs the close button logic, which closes
            // again and raises CloseEvent.
            if (m_ToolStripSplitButtonCustom != null && m_ToolStripSplitButtonCustom.IsDropDownOpen)
            {
                m_ToolStripSplitButtonCustom.CloseDropDown();
                btns_CloseClick("&Filter", e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The base call disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The panel starts with three columns, two column styles and one row, and its Resize
        /// handler sizes the control to match it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.BackColor = SystemColors.Window;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(200, 92);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.Resize += new EventHandler(this.tableLayoutPanel1_Resize);
            // 
            // FilterDropDownControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "FilterDropDownControl";
            this.Size = new Size(200, 92);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
