/*
 * Pairs a numeric text box with a unit label whose right-click menu lists the units of the same
 * unit group, and binds the text two-way to an SSPValue's FormattedValue. Setting Value rebuilds
 * the menu, rebinds the box and shows the unit. Typing, Enter and the Up/Down arrows write the
 * parsed number back into that SSPValue and raise OnValueChange. Picking a unit from the menu, or
 * a measuring-system change raised by the static SettingsTools.OnUnitChange event, replaces the
 * value's unit and re-reads the binding. The static subscription made in the constructor is
 * removed again in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    using SELDALIX.SSP.UserControls;
    using System.Globalization;

    /// <summary>
    /// Control for entering values and selecting unit.
    /// </summary>
    internal class TextBoxWithUnitDynamic : UserControl
    {
        #region /// Fields ///
        /// <summary>
        /// Bound data source, null until Value is set; the key and text handlers read it directly,
        /// so Value must be assigned before the user edits.
        /// </summary>
        private SSPValue m_Value;
        /// <summary>
        /// Font last given through SSPFont, applied to both the text box and the unit label.
        /// </summary>
        private Font mFont;
        /// <summary>
        /// Prevents repeated computation on textChanged event.
        /// </summary>
        private bool UpdateEventsActive = false;
        /// <summary>
        /// Is the user entering a value in the input box or has the input received foucs and is about to be entered.
        /// </summary>
        private bool m_Entering = false;
        /// <summary>
        /// Decimal separator of the current culture, paired with the other of '.' and ',';
        /// tbValue_KeyPress rewrites a typed alternate into the current one. For a culture using
        /// neither, both keep the default char value.
        /// </summary>
        private char m_CurrentSeparator;
        private char m_AlternateSeparator;
        
        ///<summary>
        ///Handler that refreshes the displayed text when the value changes.
        ///</summary>
        private EventHandler m_valueChangedHandler;
        /// <summary>
        /// Backs HasUnit; UpdateUnit sets it true only when a unit with a non-empty name is shown.
        /// </summary>
        private bool m_bNoUnit;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Right-click menu of lblUnit, filled by BuildContextMenu with one button per unit.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip unitMenuStrip;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.TextBox tbValue;
        /// <summary>
        /// Column 0 holds tbValue and column 1 holds lblUnit; both columns have absolute widths, so
        /// any label width change must also be written to ColumnStyles[1].
        /// </summary>
        private SELDALIX.SSP.UserControls.TableLayoutPanelEX tableLayoutPanel1;
        #endregion
        #region /// Properties ///
        /// <summary>
        /// Raised after Enter, an arrow step or a tracked text change has written the text back
        /// into Value.
        /// </summary>
        public event OnValueChanged OnValueChange;
        /// <summary>
        /// Raised after a unit is picked from the menu, passing the Value whose unit changed.
        /// </summary>
        public event OnInputUnitChangeHandler OnInputUnitChange;
        #endregion
        private Color cNotEnabled = Color.LightGray;
        /// <summary>
        /// Shared tooltip on tbValue, set or cleared through ToolTipWarning.
        /// </summary>
        private ToolTip ttWarning = new ToolTip();
        public TextBoxWithUnitDynamic()
        {
            // Paired with the unsubscribe in Dispose.
            SettingsTools.OnUnitChange += new SettingsTools.OnUnitChangeHandler(SettingsTools_OnUnitChange);
            // The platform specific separator. Decimal point for english, comma for swedish.
            switch (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
            {
                case ".":
                    m_CurrentSeparator = '.';
                    m_AlternateSeparator = ',';
                    break;
                case ",":
                    m_CurrentSeparator = ',';
                    m_AlternateSeparator = '.';
                    break;
            }
            InitializeComponent();
            lblUnit.ContextMenuStrip = unitMenuStrip;
            this.Height = 24;
            this.Width = 60;
            // The label starts empty and zero wide, and column 1 is set to match, so the text box
            // fills the control until a unit width is given.
            this.lblUnit.Text = "";
            this.lblUnit.Width = 0;
            tableLayoutPanel1.ColumnStyles[1].Width = lblUnit.Width;
        }
        public string ToolTipWarning
        {
            set
            {
                // An empty string removes every tooltip from ttWarning; any other text replaces
                // the tooltip on tbValue.
                if(!value.Equals(""))
                {
                    ttWarning.SetToolTip(this.tbValue, value);
                    ttWarning.AutomaticDelay = 500;
                }
                else
                {
                    if (ttWarning != null)
                    {
                        ttWarning.RemoveAll();
                    }
                }
            }
        }
        public Color Alarm
        {
            // Colours only the input box; the unit label keeps its colour.
            set { this.tbValue.BackColor = value; }
        }
        public Font SSPFont
        {
            get { return mFont; }
            set
            {
                // A null font is ignored and the previous one kept.
                if (value != null)
                {
                    mFont = value;
                    tbValue.Font = value;
                    lblUnit.Font = value;
                }
            }
        }
        /// <summary>
        /// SSP value of the control. Containes a unit.
        /// </summary>
        public SSPValue Value
        {
            set
            {
                // The unit menu is emptied on every assignment, so a null value or one without a
                // unit leaves no stale units to pick.
                unitMenuStrip.Items.Clear();
                if (value == null) // Remove content of control if value isn't initialized.
                {
                    this.tbValue.DataBindings.Clear();
                    (this as TextBoxWithUnitDynamic).UpdateUnit(null);
                    if (m_valueChangedHandler != null)
                    {
                        // Runs before m_Value is overwritten because UnHookValueChanged needs the
                        // old value to detach from.
                        UnHookValueChanged();
                    }
                    m_Value = value;
                    return;
                }
                else
                    m_Value = value;

                if (m_Value.Unit != null)
                {
                    BuildContextMenu(m_Value.Unit.UnitGroup);
                }
                // Only one binding on Text can exist, and binding it twice throws. Any earlier
                // binding is cleared first.
                tbValue.DataBindings.Clear();
                // Formatting is on and OnPropertyChanged pushes each text edit into FormattedValue
                // at once; a null value shows as an empty string.
                tbValue.DataBindings.Add("Text", m_Value, "FormattedValue", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
                this.UpdateUnit(m_Value.Unit);
                // Pulls the current formatted value into the box right away, after the unit label
                // is updated.
                tbValue.DataBindings["Text"].ReadValue();

                // A disabled value cannot be edited here, so the box hooks ValueChanged to refresh
                // when the value is changed elsewhere.
                if (value.Disabled)
                {
                    HookValueChanged();
                    tbValue.Enabled = false;
                }
            }
            get { return m_Value; }
        }
        public int UnitLabelWidth
        {
            set
            {
                // Label and column 1 are kept the same width; changing only the label would not
                // move the table column.
                lblUnit.Width = value;
                tableLayoutPanel1.ColumnStyles[1].Width = value;
            }
            get { return lblUnit.Width; }
        }
        public int ValueInputWidth
        {
            set
            {
                tableLayoutPanel1.ColumnStyles[0].Width = value;
                int w = (int)System.Math.Ceiling(tableLayoutPanel1.ColumnStyles[1].Width);
                // Total width is the input width plus the unit column rounded up, e.g. 100 and
                // 24.3 give 125.
                Width = value + w;
            }
            get
            {
                // Reads the text box itself, not the column style just set.
                return tbValue.Width;
            }
        }
        /// <summary>
        /// If true, valuecannot be edited. Textbox is shaded white.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                tbValue.ReadOnly = value;
                
                // Read-only boxes hook ValueChanged so outside changes still refresh the text;
                // turning read-only off unhooks. The null check keeps the handler from being
                // attached twice.
                if (value && m_valueChangedHandler == null)
                    HookValueChanged();
                else if (m_valueChangedHandler != null && !value)
                    UnHookValueChanged();
            }
            get
            {
                return tbValue.ReadOnly;
            }
        }
        public string TextValue
        {
            set
            {
                tbValue.Text = value;
                // Puts the caret after the last character with nothing selected.
                this.tbValue.Select(this.tbValue.TextLength, 0);
            }
        }
        /// <summary>
        /// True if a unit with a name is displayed.
        /// </summary>
        public bool HasUnit
        {
            // True only when UpdateUnit displayed a non-empty unit name.
            get { return m_bNoUnit; }
        }
        #region /// Methods ///
        private void UnHookValueChanged()
        {
            // Without a value the stored handler reference is left in place.
            if (m_Value != null)
            {
                m_Value.ValueChanged -= m_valueChangedHandler;
                m_valueChangedHandler = null;
            }
        }
        private void HookValueChanged()
        {
            if (m_Value != null)
            {
                // The delegate is stored so UnHookValueChanged can remove the same instance later.
                m_valueChangedHandler = new EventHandler(value_ValueChanged);
                m_Value.ValueChanged += m_valueChangedHandler;
            }
        }
        /// <summary>
        /// Displays the unit and resizes label to the unit length.
        /// </summary>
        /// <param name="unit">Unit to be displayed.</param>
        private void UpdateUnit(Unit unit)
        {
            try
            {
                // A null or nameless unit clears HasUnit; a nameless unit also collapses the label
                // column to zero through UnitLabelWidth.
                if (unit == null)
                {
                    lblUnit.Text = string.Empty;
                    this.m_bNoUnit = false;
                }
                else
                {
                    lblUnit.Text = unit.Name;
                    if (unit.Name.Length != 0)
                    {
                        Graphics g = Graphics.FromHwnd(this.Handle);
                        SizeF sizef = g.MeasureString(unit.Name, Font);
                        this.m_bNoUnit = true;

                    }
                    else
                    {
                        this.UnitLabelWidth = 0;
                        this.m_bNoUnit = false;
                    }
                }

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Compiles a list of units according to measuring system.
        /// </summary>
        /// <param name="unitGroup">Unit group containing the required units.</param>
        private void BuildContextMenu(UnitGroup unitGroup)
        {
            // Menu order follows the group's sorted unit order.
            UnitCollection units = unitGroup.GetSortedUnits();

            // Cleared here too, so repeated calls never stack duplicate entries.
            this.unitMenuStrip.Items.Clear();

            for (int i = 0; i < units.Count; i++)
            {
                // Each button carries its Unit in Tag, which Unit_Click reads back; the name given
                // here is only the initial text and is replaced by the unit name.
                ToolStripButton ts = new ToolStripButton(string.Format("unit{0}", i));
                ts.Text = units[i].Name;
                ts.Tag = units[i];
                ts.Click += new EventHandler(Unit_Click);
                unitMenuStrip.Items.Add(ts);
            }
        }
        /// <summary>
        /// Convert value in text input to a multiplier, used when increasing/decreasing value with up/down arrows.
        /// </summary>
        /// <returns>Value to increase/decrease.</returns>
        private double ValueToAddOrSub()
        {
            // Either '.' or ',' counts as the separator here, whatever the culture, so the step
            // follows how many decimals the user typed.
            char[] delimiters = new char[] { ',', '.' };
            int sepIndex = this.tbValue.Text.IndexOfAny(delimiters);
            int UnitDecimals = 0;
            int sepIndex2 = 0;
            string tempString = "";
            
            //Check if a unit is defined and find the Unit decimals
            if (m_Value.Unit != null)
            {
                // The group's SignDigits, or 3 without a unit, is used only when the text has no
                // separator.
                UnitDecimals = m_Value.Unit.m_UnitGroup.SignDigits;
            }
            else
            {
                UnitDecimals = 3;
            }

            //Create a string containing the switching value i.e, if cm -> 0.01, or if mm -> 0.1)
            if (sepIndex >=0)
            {
                // Counts decimals after the separator ignoring trailing zeros: "12.50" trims to
                // "12.5", 4 - 1 - 2 = 1, giving step 0.1; "12.0" trims to "12." and gives 0, so
                // step 1.
                sepIndex2 = tbValue.Text.TrimEnd('0').Length - 1 - sepIndex;

                if (!this.tbValue.Text.Equals(""))
                {
                    // For a negative value one fewer decimal is counted, e.g. "-1.25" gives 2 - 1
                    // = 1 and step 0.1.
                    if ((m_Value.Value < 0) && m_Value.Value != null)
                    {
                        sepIndex2 = sepIndex2 - 1;
                    }
                }

                if (sepIndex2 > 0)
                {
                    tempString = "0" + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    for (int i = 1; i < sepIndex2; i++)
                    {
                        tempString = tempString + "0";
                    }
                    tempString = tempString + "1";
                }
                else
                {
                    tempString = "1";
                }
            }
            else
            {
                tempString = tempString + "1";
                // Without a separator the step is 1 followed by one zero per digit the value's
                // text has beyond the unit digits: 12345 with 3 gives step 100; a count of zero or
                // less leaves step 1.
                int num = m_Value.Value.ToString().Length - UnitDecimals;
                for (int i = 0; i < num; i++)
                {
                    tempString = tempString + "0";
                }
            }
            return Convert.ToDouble(tempString);
        }
        /// <summary>
        /// Checks if a string can be parsed to a double.
        /// </summary>
        /// <param name="val">String to check.</param>
        /// <param name="NumberStyle">Number styles, eg. double, int.</param>
        /// <returns>False if string can't be converted.</returns>
        private bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            try
            {
                Double result;
                // Parses with the current culture, so the accepted separator matches
                // m_CurrentSeparator.
                return Double.TryParse(val, NumberStyle,
                    CultureInfo.CurrentCulture, out result);
            }
            catch
            {
                return false;
            }
        } 
        #endregion

        #region /// Event Handling ///
        /// <summary>
        /// Update the textboxunit valueto current value selection in the inputview manager when it losses focus.
        /// </summary>
        private void TextBoxWithUnitDynamic_Leave(object sender, EventArgs e)
        {
            // On leaving, the box re-reads the bound value so raw typed text is replaced by the
            // formatted value; no binding exists until Value has been set.
            if (tbValue.DataBindings["Text"] != null)
            {
                tbValue.DataBindings["Text"].ReadValue();
            }
        }
        /// <summary>
        /// Update input view manager current value selection, and update the textboxunit value to current value selection.
        /// </summary>
        private void SettingsTools_OnUnitChange(object sender, EventArgs e)
        {
            if (this.Value != null && this.Value.Unit != null)
            {
                // Switches both the value's unit and its group's default unit to the group's
                // default for the new measuring system; any other system leaves the unit
                // unchanged.
                switch (SettingsTools.DefaultMeasuringSystem)
                {
                    case MeasuringSystem.Metric: // Metric
                        {
                            this.Value.Unit = this.Value.Unit.UnitGroup.MetricDefault;
                            this.Value.Unit.UnitGroup.DefaultUnit = this.Value.Unit.UnitGroup.MetricDefault;
                            break;
                        }
                    case MeasuringSystem.US: // US
                        {
                            this.Value.Unit = this.Value.Unit.UnitGroup.USDefault;
                            this.Value.Unit.UnitGroup.DefaultUnit = this.Value.Unit.UnitGroup.USDefault;
                            break;
                        }
                }

                // Label and text are refreshed after the unit is replaced so the box shows the
                // value with its new unit.
                UpdateUnit(Value.Unit);

                if (tbValue.DataBindings["Text"] != null)
                {
                    tbValue.DataBindings["Text"].ReadValue();
                }
            }
        }
        /// <summary>
        /// Update input view manager current value selection, and update the textboxunit value to current value selection.
        /// </summary>
        private void Unit_Click(object sender, EventArgs e)
        {
            ToolStripButton ts = sender as ToolStripButton;
            // Only buttons built by BuildContextMenu carry a Unit in Tag; anything else is
            // ignored.
            if (ts != null && ts.Tag is Unit)
            {
                this.Value.Unit = ts.Tag as Unit;
                UpdateUnit(Value.Unit);
                // The binding is re-read after the unit change so the text reflects the value with
                // its new unit.
                tbValue.DataBindings["Text"].ReadValue();
                if (OnInputUnitChange != null)
                {
                    OnInputUnitChange(this, new EventArgs(), this.Value);
                }
            }
        }
        /// <summary>
        /// Refreshes the displayed text when the value changes.
        /// </summary>
        private void value_ValueChanged(object sender, EventArgs e)
        {
            // Attached only through HookValueChanged, for disabled or read-only values.
            tbValue.DataBindings["Text"].ReadValue();
        }
        /// <summary>
        /// Control what the user can enter in the value input.
        /// </summary>
        private void tbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allow punctuation, numeric input and control chars (decimals of double is punctuations).
            if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && !Char.IsPunctuation(e.KeyChar))
            {
                // Handled drops the keystroke; punctuation stays allowed because both separators
                // and the minus sign fall under it.
                e.Handled = true;
            }

            // Move to next check box. NextControl(this, true) does not work in data grid.
            if (e.KeyChar == '\r')
            {
                // Enter moves focus on by simulating Tab; KeyDown, which fires first, has already
                // committed the value for this key.
                SendKeys.Send("{tab}");
            }

            // Integer values reject both separators; this check runs before the
            // alternate-to-current rewrite, so neither form gets through.
            if (m_Value != null && ((m_Value.Integer && e.KeyChar == m_CurrentSeparator)
                || (m_Value.Integer && e.KeyChar == m_AlternateSeparator)))
            {
                e.Handled = true;
            }
            // If typing with decimal in english mode, use decimal (from english language) regardless of computer language settings. 
            if (e.KeyChar == m_AlternateSeparator)
            {
                // Either separator key types the culture's separator, e.g. ',' becomes '.' under a
                // '.' culture.
                e.KeyChar = m_CurrentSeparator;
            }
        }

        private void tbValue_Enter(object sender, EventArgs e)
        {
            // Set on focus so the following MouseUp selects all text, unless the mouse moves in
            // between.
            m_Entering = true;
            // From the first focus on, tbValue_TextChanged writes text back to Value; before that,
            // text set through the binding is not written back.
            UpdateEventsActive = true;
        }

        /// <summary>
        /// Changes input by pressing up or down arrows.
        /// </summary>
        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                double num;

                // Empty text clears the value; text that fails to parse leaves the value as it
                // was, and the re-read below restores the formatted text.
                if (tbValue.Text.Equals(""))
                {
                    m_Value.Value = null;
                }
                else
                {
                    if (double.TryParse(tbValue.Text, out num))
                    {
                        m_Value.Value = num;
                    }
                }
                tbValue.DataBindings["Text"].ReadValue();

                EventArgs eventargs = new EventArgs();
                OnValueChange(this, eventargs);
            }
            if (e.KeyCode == Keys.Up)
            {
                // Integer values step by exactly 1; the new text reaches Value through
                // tbValue_TextChanged rather than being assigned here.
                if (m_Value.Integer)
                {
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    int current;
                    if (int.TryParse(tbValue.Text, out current))
                    {
                        tbValue.Text = Convert.ToString(current + 1);
                    }
                }
                else if (tbValue.Text.Equals("") || isNumeric(tbValue.Text, System.Globalization.NumberStyles.Float))
                {
                    // The step is measured on the text as it stands, before an empty box becomes
                    // "0".
                    double add = ValueToAddOrSub();

                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    // E.g. "12.50" with step 0.1 becomes "12.6"; the value is then set directly
                    // and the binding re-read to show it formatted.
                    tbValue.Text = Convert.ToString(Convert.ToDouble(tbValue.Text) + add);

                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                    tbValue.DataBindings["Text"].ReadValue();

                    EventArgs eventargs = new EventArgs();
                    OnValueChange(this, eventargs);
                }
            }

            if (e.KeyCode == Keys.Down)
            {
                if (m_Value.Integer)
                {
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    int current;
                    if (int.TryParse(tbValue.Text, out current))
                    {
                        tbValue.Text = Convert.ToString(current - 1);
                    }
                }
                else if (tbValue.Text.Equals("") || isNumeric(tbValue.Text, System.Globalization.NumberStyles.Float))
                {
                    // Mirrors the Up branch with the step subtracted, e.g. "12.50" becomes "12.4".
                    double add = this.ValueToAddOrSub();
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    tbValue.Text = Convert.ToString(Convert.ToDouble(tbValue.Text) - add);

                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                    tbValue.DataBindings["Text"].ReadValue();

                    EventArgs eventargs = new EventArgs();
                    OnValueChange(this, eventargs);
                }
            }
            return;
        }
        /// <summary>
        /// Value input updated when text is changed.
        /// </summary>
        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            // Every text change after the first focus updates Value, including text written by the
            // binding itself; unparseable text is not stored, but OnValueChange is still raised.
            if (UpdateEventsActive)
            {
                if (tbValue.Text.Equals(""))
                {
                    m_Value.Value = null;
                }
                else
                {
                    if (isNumeric(tbValue.Text, System.Globalization.NumberStyles.Float))
                    {
                        m_Value.Value = Convert.ToDouble(tbValue.Text);
                    }
                }

                EventArgs eventargs = new EventArgs();
                OnValueChange(this, eventargs);
            }
        }

        private void tbValue_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving the mouse after focus cancels the select-all, so a drag selection made on
            // entry is kept.
            m_Entering = false;
        }

        /// <summary>
        /// Marks text box for editing when gotfocus.
        /// </summary>
        private void tbValue_MouseUp(object sender, MouseEventArgs e)
        {
            // Select-all happens only on the click that gave focus; later clicks place the caret
            // normally.
            if (m_Entering)
            {
                tbValue.SelectAll();
            }
            m_Entering = false;
        }

        #endregion

        #region /// Designer ///
        protected override void Dispose(bool disposing)
        {
            // This static event would otherwise keep calling the disposed box on a unit change.
            SettingsTools.OnUnitChange -= new SettingsTools.OnUnitChangeHandler(SettingsTools_OnUnitChange);
            // components owns unitMenuStrip and tableLayoutPanel1, both created with it as
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-column layout and wires all tbValue handlers and the control's Leave
        /// handler; the constructor then overrides the sizes and empties the label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.unitMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lblUnit = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new SELDALIX.SSP.UserControls.TableLayoutPanelEX(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // unitMenuStrip
            this.unitMenuStrip.Name = "unitMenuStrip";
            this.unitMenuStrip.Size = new System.Drawing.Size(61, 4);
            // lblUnit
            this.lblUnit.AutoSize = true;
            this.lblUnit.BackColor = System.Drawing.Color.Transparent;
            this.lblUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblUnit.Location = new System.Drawing.Point(102, 0);
            this.lblUnit.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(43, 24);
            this.lblUnit.TabIndex = 2;
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // tbValue
            this.tbValue.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbValue.Location = new System.Drawing.Point(0, 0);
            this.tbValue.Margin = new System.Windows.Forms.Padding(0);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(100, 20);
            this.tbValue.TabIndex = 3;
            this.tbValue.Text = "Value";
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbValue.Enter += new System.EventHandler(this.tbValue_Enter);
            this.tbValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue_KeyDown);
            this.tbValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue_KeyPress);
            this.tbValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbValue_MouseMove);
            this.tbValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbValue_MouseUp);
            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.Controls.Add(this.lblUnit, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbValue, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(145, 24);
            this.tableLayoutPanel1.TabIndex = 4;
            // TextBoxWithUnitDynamic
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(60, 24);
            this.Name = "TextBoxWithUnitDynamic";
            this.Size = new System.Drawing.Size(145, 24);
            this.Leave += new System.EventHandler(this.TextBoxWithUnitDynamic_Leave);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region /// Delegates ///
        public delegate void OnUnitChanged(object sender, EventArgs e);
        public delegate void OnValueChanged(object sender, EventArgs e);
        /// <summary>
        /// Carries the SSPValue whose unit was changed as a third argument.
        /// </summary>
        public delegate void OnInputUnitChangeHandler(object sender, EventArgs e, SSPValue value);
        #endregion
    }
}
