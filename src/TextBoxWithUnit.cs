/*
 * A numeric entry control that pairs a text box with a unit label and binds the text box's Text to
 * an SSPValue's FormattedValue through WinForms data binding. Assigning Value rebuilds the label's
 * unit menu, rebinds and refreshes the display. Typed edits, Enter and the Up/Down keys write the
 * number back into the value and raise OnValueChange. Choosing a unit from the label's right-click
 * menu, or a global measuring-system change from SettingsTools, swaps the value's unit and
 * re-reads the binding. A subscription to the value's ValueChanged event refreshes the text on
 * outside changes; it is added or dropped depending on ReadOnly, Disabled and the value names
 * "HeatLoad" and "HeatLoad2".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace SELDALIX.SSP
{
    /// <summary>
    /// control that allows display and editing of a numerical value along with 
    /// a text label to display the measuring unit. It is bound to an SSPValue
    /// </summary>
    class TextBoxWithUnit : UserControl
    {
        #region eventhandlers and members

        public delegate void OnValueChanged(object sender, EventArgs e);
        public delegate void OnUnitChanged(object sender, EventArgs e);

        /// <summary>
        /// Raised after the user picks a unit from the label's menu, with the bound value as the
        /// third argument.
        /// </summary>
        public delegate void OnInputUnitChangeHandler(object sender, EventArgs e, SSPValue value);
        public event OnInputUnitChangeHandler OnInputUnitChange;

        SSPValue m_Value;
        /// <summary>
        /// Delegate currently attached to m_Value.ValueChanged, or null when none is attached. Its
        /// nullness serves as the "subscribed" flag checked by Value and ReadOnly.
        /// </summary>
        private EventHandler m_valueChangedHandler;
        Color cNotEnabled = Color.LightGray;
        private ToolTip ttWarning = new ToolTip();
        private Font mFont;
        /// <summary>
        /// Stays false until the text box first gets focus. Until then, TextChanged events raised
        /// by binding or setup do not write text back into the value.
        /// </summary>
        bool UpdateEventsActive;


        /// <summary>
        /// Set when the text box is entered and cleared by any mouse move. This lets a click that
        /// focuses the box without dragging select all of its text on mouse up.
        /// </summary>
        bool m_Entering;
        /// <summary>
        /// The decimal separator of the current culture; m_AlternateSeparator holds the other one
        /// and is remapped to it while typing.
        /// </summary>
        char m_CurrentSeparator;
        char m_AlternateSeparator;

        bool m_UnitReadOnly;

        private IContainer components;
        private ContextMenuStrip unitMenuStrip;
        private Label lblUnit;
        private TextBox tbValue;

        #region KeypPress
        public delegate void OnInputValueKeyPressHandler(object sender, EventArgs e, char KeyedChar);
        public event OnInputValueKeyPressHandler OnInputValueKeyPress;
        #endregion
        #endregion

        #region Constructors
        public TextBoxWithUnit()
        {
            // Follows global measuring-system changes so the bound unit can switch between metric
            // and US defaults.
            SettingsTools.OnUnitChange += new SettingsTools.OnUnitChangeHandler(SettingsTools_OnUnitChange);

            // For a culture whose separator is neither "." nor ",", both separator fields keep
            // their default char value and no remapping takes place.
            switch (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
            {
                case ".":
                    //English, Internal Separator is .
                    m_CurrentSeparator = '.';
                    m_AlternateSeparator = ',';
                    break;

                case ",":
                    //German, Internal Separator is ,
                    m_CurrentSeparator = ',';
                    m_AlternateSeparator = '.';
                    break;

            }

            InitializeComponent();

            // The unit menu opens by right-clicking the unit label.
            lblUnit.ContextMenuStrip = unitMenuStrip;

            RenderControl();
        }
        #endregion

        #region properties

        /// <summary>
        /// Read only inside BuildContextMenu, so it must be set before Value is assigned in order
        /// to leave the unit menu empty.
        /// </summary>
        [Description("Unit to be set as readonly")]
        [Browsable(true)]
        [DisplayName("ReadOnlyUnit")]
        public bool UnitReadOnly
        {
            get
            {
                return (m_UnitReadOnly);
            }
            set
            {
                m_UnitReadOnly = value;
            }
        }

        /// <summary>
        /// Moves the bound unit to its group's metric or US default and makes that unit the group's
        /// DefaultUnit as well. It then updates the label and re-reads FormattedValue so the number
        /// is shown in the new unit.
        /// </summary>
        private void SettingsTools_OnUnitChange(object sender, EventArgs e)
        {
            if (m_Value != null && m_Value.Unit != null)
            {
                switch (SettingsTools.DefaultMeasuringSystem)
                {
                    case MeasuringSystem.Metric:
                        m_Value.Unit = m_Value.Unit.UnitGroup.MetricDefault;
                        m_Value.Unit.UnitGroup.DefaultUnit = m_Value.Unit.UnitGroup.MetricDefault;
                        break;

                    case MeasuringSystem.US:
                        m_Value.Unit = m_Value.Unit.UnitGroup.USDefault;
                        m_Value.Unit.UnitGroup.DefaultUnit = m_Value.Unit.UnitGroup.USDefault;
                        break;
                }

                UpdateUnit(m_Value.Unit);

                if (tbValue.DataBindings["Text"] != null)
                {
                    tbValue.DataBindings["Text"].ReadValue();
                }
            }
        }

        public event OnValueChanged OnValueChange;

        public void RenderControl()
        {
            // Centres both children vertically. With Height 26 and a text box 20 high, valueTop =
            // 3.
            int valueTop = (this.Height - tbValue.Height) / 2;
            int unitTop = (this.Height - lblUnit.Height) / 2;    
                
            tbValue.Location = new Point(0, valueTop);
            lblUnit.Location = new Point(tbValue.Width + 2, unitTop);
            lblUnit.TextAlign = ContentAlignment.MiddleLeft;
          
        }

        /// <summary>
        /// A non-empty text becomes the text box's tooltip. An empty text removes every tooltip
        /// held by ttWarning.
        /// </summary>
        public string ToolTipWarning
        {
            set
            {
                if (!value.Equals(""))
                {
                    ttWarning.SetToolTip(tbValue, value);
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

        public System.Drawing.Color Alarm
        {
            set
            {
                this.tbValue.BackColor = value;

            }
        }


        /// <summary>
        /// Null assignments are ignored. The getter returns the last non-null font that was set,
        /// and null before any font is set.
        /// </summary>
        public Font SSPFont
        {
            set
            {
                if (value != null)
                {
                    mFont = value;
                    this.tbValue.Font = value;
                    this.lblUnit.Font = value;
                }
            }
        get
            {
                return (mFont);
            }
        }

        public SSPValue  Value
        {
            get
            {
                return (m_Value);
            }

            set
            {
                // Cleared first so units of a previous value never stay in the menu, including
                // when null is assigned.
                unitMenuStrip.Items.Clear();

                // Null path: remove the binding, blank the label and detach from the old value.
                // The detach must happen while m_Value still refers to the old value.
                if (value == null)
                {
                    tbValue.DataBindings.Clear();
                    UpdateUnit(null);

                    if (m_valueChangedHandler != null)
                        UnHookValueChanged();

                    m_Value = value;

                    return;
                }

                // Remember whether a subscription existed so it can be carried over to the new
                // value. Unhooking has to happen before m_Value is replaced, because it detaches
                // from m_Value.
                bool rehook = m_valueChangedHandler != null;
                if (rehook)
                    UnHookValueChanged();
                tbValue.DataBindings.Clear();

                m_Value = value;

                if (m_Value.Unit != null)
                {
                    BuildContextMenu(m_Value.Unit.UnitGroup);
                }
              

                // Formatting is enabled, and the source is updated on every text change. A null
                // value is displayed as an empty string.
                tbValue.DataBindings.Add("Text", m_Value, "FormattedValue", true, DataSourceUpdateMode.OnPropertyChanged, string.Empty);
                UpdateUnit(m_Value.Unit);
                tbValue.DataBindings["Text"].ReadValue();
                    
                // Disabled values keep a subscription so that outside updates still reach the
                // greyed-out text box.
                if (value.Disabled)
                {
                    HookValueChanged();
                    tbValue.Enabled = false;
                }
                else if (rehook)
                {
                    HookValueChanged();
                }
            }
        }

        /// <summary>
        /// Does nothing when m_Value is null, which leaves m_valueChangedHandler unchanged.
        /// </summary>
        private void UnHookValueChanged()
        {
            if (m_Value != null)
            {
                m_Value.ValueChanged -= m_valueChangedHandler;
                m_valueChangedHandler = null;
            }
        }

        /// <summary>
        /// Each call attaches a new delegate, so callers check m_valueChangedHandler first to avoid
        /// attaching twice.
        /// </summary>
        private void HookValueChanged()
        {
            if (m_Value != null)
            {
                m_valueChangedHandler = new EventHandler(value_ValueChanged);
                m_Value.ValueChanged += m_valueChangedHandler;
            }
        }


        /// <summary>
        /// Pulls the value's current FormattedValue into the text box when the value is changed
        /// from elsewhere.
        /// </summary>
        void value_ValueChanged(object sender, EventArgs e)
        {
            tbValue.DataBindings["Text"].ReadValue();
        }

        private void UpdateUnit(Unit unit)
        {
            if (unit == null)
            {
                lblUnit.Text = string.Empty;
                return;
            }

            lblUnit.Text = unit.Name;

        }


        /// <summary>
        /// Adds one button per unit, in the group's sorted order, named unit0, unit1, and so on.
        /// Each button's Tag holds its Unit for Unit_Click to read back.
        /// </summary>
        private void BuildContextMenu(UnitGroup unitGroup)
        {
            if (!m_UnitReadOnly)
            {
                UnitCollection unitCollection = unitGroup.GetSortedUnits();

                unitMenuStrip.Items.Clear();

                for (int i = 0; i < unitCollection.Count; i++)
                {
                    ToolStripButton unit = new ToolStripButton(string.Format("unit{0}", i));
                    unit.Text = unitCollection[i].Name;
                    unit.Tag = unitCollection[i];
                    unit.Click += new EventHandler(Unit_Click);

                    unitMenuStrip.Items.Add(unit);

                }
            }

        }

        /// <summary>
        /// Assigns the chosen unit and re-reads the binding so the number shown is the one
        /// formatted for that unit. Only then is OnInputUnitChange raised.
        /// </summary>
        private void Unit_Click(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;

            if (button != null && button.Tag is Unit)
            {
                m_Value.Unit = button.Tag as Unit;
                UpdateUnit(m_Value.Unit);

                tbValue.DataBindings["Text"].ReadValue();

                if (OnInputUnitChange != null)
                {
                    OnInputUnitChange(this, new EventArgs(), m_Value);
                }
            }
        }

        public int UnitLabelWidth
        {
            get
            {
                return (lblUnit.Width);
            }
            // Right-aligns the label 3 px from the control's edge and sizes the text box to the
            // label's Left + 6. With Width 174 and value 35, the label's Left is 136 and the text
            // box is 142 wide. A later resize runs RenderControl, which moves the label to
            // tbValue.Width + 2.
            set
            {
                lblUnit.Width = value;
                lblUnit.Left = this.Width - value-3;
                tbValue.Width = lblUnit.Left - 9+15;
                
            }
        }

        #endregion

        #region handlers

        private void tbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits, control characters and punctuation. Minus is punctuation
            // and passes, while '+' is a math symbol and is blocked.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
            }

            if (e.KeyChar == '\r')  //Enter
            {
                // Enter moves focus on by sending a Tab key. The value itself is committed
                // separately in tbValue_KeyDown.
                System.Windows.Forms.SendKeys.Send("{tab}");
            }

            // Integer values reject both decimal separators.
            if (m_Value != null && ((m_Value.Integer && e.KeyChar == m_CurrentSeparator) ||
                (m_Value.Integer && e.KeyChar == m_AlternateSeparator)))
            {
                e.Handled = true;
            }

            // Typing the other separator inserts the culture's one. On a "," culture, a typed "."
            // becomes ",".
            if (e.KeyChar == m_AlternateSeparator)
            {
                e.KeyChar = m_CurrentSeparator;
            }

            
                // Subscribers receive the remapped character, even for keys that were suppressed
                // above.
                if (OnInputValueKeyPress != null)
                {
                    OnInputValueKeyPress(this, e, e.KeyChar);
                }
            
        }

        #endregion

        private void tbValue_Enter(object sender, EventArgs e)
        {
            m_Entering = true;
            UpdateEventsActive = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        public bool ReadOnly
        {
            get
            {
                return (tbValue.ReadOnly);
            }
            set
            {
                // Ignored at design time. Values named HeatLoad or HeatLoad2 keep a subscription
                // in either mode. Other values subscribe while read-only so outside changes show,
                // and unsubscribe while editable.
                if (this.DesignMode || tbValue == null) return;
                tbValue.ReadOnly = value;
                if (m_Value != null && (m_Value.Name.Equals("HeatLoad2") || m_Value.Name.Equals("HeatLoad")))
                {
                    if (m_valueChangedHandler == null)
                    {
                        HookValueChanged();
                    }
                }
                else
                {
                    if (value)
                    {
                        if (m_valueChangedHandler == null)
                        {
                            HookValueChanged();
                        }
                    }
                    else
                    {
                        if (m_valueChangedHandler != null)
                        {
                            UnHookValueChanged();
                        }
                    }
                }
            }
        }

        private void TextBoxWithUnit_Resize(object sender, EventArgs e)
        {
            RenderControl();
        }

        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only when the text parses as a float in the current culture.
            if (m_Value != null && isNumeric(tbValue.Text, NumberStyles.Float))
            {
                // Enter commits the parsed number, re-reads the formatted text and raises
                // OnValueChange.
                if (e.KeyCode == Keys.Return)
                {
                    double result;

                    if (tbValue.Text.Equals(""))
                        m_Value.Value = null;
                    else if (double.TryParse(tbValue.Text, out result))
                         m_Value.Value = result;

                    tbValue.DataBindings["Text"].ReadValue();
                    EventArgs ar1 = new EventArgs();
                    if (OnValueChange != null)
                    {
                        OnValueChange(this, ar1);
                    }

                }

                if (e.KeyCode == Keys.Up)
                {
                    // Integers change only the text by ±1 and rely on tbValue_TextChanged to write
                    // the new number into the value, which happens only after the box has been
                    // entered.
                    if (m_Value.Integer)
                    {
                        if (tbValue.Text.Equals(""))
                            tbValue.Text = "0";
                        tbValue.Text = Convert.ToString(Convert.ToInt32(tbValue.Text) + 1);
                    }
                    else
                    {
                        // Non-integers step by one unit in the last shown decimal place and are
                        // written back immediately. For example, "2.5" goes to "2.6" on Up.
                        double nValueToAdd = ValueToAddOrSub();
                        if (tbValue.Text.Equals(""))
                            tbValue.Text = "0";
                        tbValue.Text = Convert.ToString(Convert.ToDouble(tbValue.Text) + nValueToAdd);
                        
                            m_Value.Value = Convert.ToDouble(tbValue.Text);

                        

                        tbValue.DataBindings["Text"].ReadValue();
                        EventArgs ar1 = new EventArgs();
                        if (OnValueChange != null)
                        {
                            OnValueChange(this, ar1);
                        }

                    }
                }

                if (e.KeyCode == Keys.Down)
                {
                    if (m_Value.Integer)
                    {
                        if (tbValue.Text.Equals(""))
                            tbValue.Text = "0";
                        tbValue.Text = Convert.ToString(Convert.ToInt32(tbValue.Text) - 1);
                    }
                    else
                    {
                        double nValueToAdd = ValueToAddOrSub();
                        if (tbValue.Text.Equals(""))
                            tbValue.Text = "0";
                        tbValue.Text = Convert.ToString(Convert.ToDouble(tbValue.Text) - nValueToAdd);
                        
                            m_Value.Value = Convert.ToDouble(tbValue.Text);
                      
                        tbValue.DataBindings["Text"].ReadValue();
                        EventArgs ar1 = new EventArgs();
                        if (OnValueChange != null)
                        {
                            OnValueChange(this, ar1);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds a step size as a string and parses it with the invariant culture, so "0.01"
        /// parses under any culture; both ',' and '.' count as the decimal point. "2.50" trims to
        /// "2.5", giving 1 digit after the point and a step of 0.1. "2.05" gives 0.01. "2.0" gives
        /// 0 digits, and the else branch yields 0.1. For negative text like "-2.5", the count of 1
        /// is reduced to 0, and the '-' check sends it to the else branch, giving 0.1 again.
        /// </summary>
        private double ValueToAddOrSub()
        {
            char[] myChars = new char[] { ',', '.' };
            int nDotPosition = tbValue.Text.IndexOfAny(myChars);
            int nSignDigits = 0;

            int nDigitsAfterDot = 0;
            string strTempResult = "";

            if (m_Value.Unit != null)
            {
                nSignDigits = m_Value.Unit.m_UnitGroup.SignDigits;
            }
            else
            {
                // Three significant digits are assumed when the value has no unit.
                nSignDigits = 3;
            }

           if (nDotPosition >= 0)
            {
                

                nDigitsAfterDot = tbValue.Text.TrimEnd(new char[] { '0' }).Length - 1 - nDotPosition;
                if (!tbValue.Text.Equals(""))
                {
                    if (m_Value.Value < 0 && m_Value.Value != null)
                    {
                        nDigitsAfterDot--;
                    }
                }

                if (nDigitsAfterDot > 0 && !tbValue.Text.Contains("-"))
                {
                    strTempResult = "0.";
                    for (int i = 1; i < nDigitsAfterDot; i++)
                    {
                        strTempResult = strTempResult + "0";
                    }
                    strTempResult = strTempResult + "1";
                }
                else
                {
                    strTempResult = "0.";
                    for (int i = 0; i < nDigitsAfterDot; i++)
                    {
                        strTempResult = strTempResult + "0";
                    }
                    strTempResult = strTempResult + "1";
                }

               
            }
            else
            {
                strTempResult = strTempResult + "1";
                // With no decimal point, the step is 1 followed by as many zeros as the value's
                // string length exceeds the significant-digit count. Value 12345 with 3
                // significant digits gives 100; shorter values give 1.
                int iNeededZero = m_Value.Value.ToString().Length - nSignDigits;
                for (int i = 0; i < iNeededZero; i++)
                {
                     strTempResult = strTempResult + "0";
                }
            }


            
            return Convert.ToDouble(strTempResult, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// On leaving the control, the text is reset to the value's formatted form, replacing
        /// whatever partial input was typed.
        /// </summary>
        private void TextBoxWithUnit_Leave(object sender, EventArgs e)
        {
            if (tbValue.DataBindings["Text"] != null)
                tbValue.DataBindings["Text"].ReadValue();
        }


        private void tbValue_TextChanged(object sender, EventArgs e)
        {
            // Each parseable edit is written into the value immediately. Unparseable text leaves
            // the value unchanged but still raises OnValueChange. For HeatLoad values, the
            // ValueChanged subscription is dropped during the write so the handler does not
            // re-read the text mid-typing, and it is restored afterwards.
            if (UpdateEventsActive && m_Value != null)
            {
                UnHookValueChangedForHeatLoad();
                if (tbValue.Text.Equals(""))
                    m_Value.Value = null;
                else if (isNumeric(tbValue.Text, NumberStyles.Float))
                {
                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                }

                
                EventArgs ar1 = new EventArgs();
                if (OnValueChange != null)
                {
                    OnValueChange(this, ar1);
                }
                HookValueChangedForHeatLoad();

                
                }
        }

        private void HookValueChangedForHeatLoad()
        {
            if (m_Value.Name.Equals("HeatLoad2") || m_Value.Name.Equals("HeatLoad"))
            {
                HookValueChanged();
            }
        }

        private void UnHookValueChangedForHeatLoad()
        {
            if (m_Value.Name.Equals("HeatLoad2") || m_Value.Name.Equals("HeatLoad"))
            {
                UnHookValueChanged();
            }
        }

        /// <summary>
        /// Parses with the current culture. The catch returns false if TryParse rejects the style
        /// argument.
        /// </summary>
        private bool isNumeric(string val, System.Globalization.NumberStyles NumberStyle)
        {
            Double result;
            try
            {
                return Double.TryParse(val, NumberStyle, System.Globalization.CultureInfo.CurrentCulture, out result);
            }
            catch
            {
                return false;
            }
        }
        #region Selection fix
        private void tbValue_MouseMove(object sender, MouseEventArgs e)
        {
            m_Entering = false;
        }

        private void tbValue_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_Entering)
            {
                tbValue.SelectAll();
            }
            m_Entering = false;
        }

        #endregion

        /// <summary>
        /// Puts the caret at the end of the new text. The resulting TextChanged writes the number
        /// back only once the box has been entered.
        /// </summary>
        public string TextValue
        {
            set
            {
                tbValue.Text = value;
                tbValue.Select(tbValue.TextLength, 0);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.unitMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lblUnit = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // unitMenuStrip
            // 
            this.unitMenuStrip.Name = "unitMenuStrip";
            this.unitMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblUnit.Location = new System.Drawing.Point(111, 6);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(35, 13);
            this.lblUnit.TabIndex = 2;
            this.lblUnit.Text = "label1";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue.Location = new System.Drawing.Point(3, 2);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(88, 20);
            this.tbValue.TabIndex = 3;
            this.tbValue.Text = "Value";
            this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
            this.tbValue.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbValue_MouseMove);
            this.tbValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue_KeyDown);
            this.tbValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue_KeyPress);
            this.tbValue.Enter += new System.EventHandler(this.tbValue_Enter);
            this.tbValue.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbValue_MouseUp);
            // 
            // TextBoxWithUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.lblUnit);
            this.Name = "TextBoxWithUnit";
            this.Size = new System.Drawing.Size(174, 26);
            this.Leave += new System.EventHandler(this.TextBoxWithUnit_Leave);
            this.Resize += new System.EventHandler(this.TextBoxWithUnit_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
