using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Represents a user control which consists of two textboxes
    /// containing child versions of a SSPValue.
    /// Thus, this control provides the interface for up to two (SSP) values
    /// which are always of the same type (same units).    
    /// </summary>
    public class DualTextBox : UserControl
    {
        #region Event delegates
        // Specify what you want to happen when the event is raised:
        /// <summary>
        /// Represents the method that will handle the <see cref="DualTextBox.OnValueChange">OnValueChange</see> event of a <see cref="DualTextBox">DualTextBox</see>.
	    /// </summary>
        public delegate void OnValueChanged(object sender, EventArgs e);
        #endregion

        #region Windows UserControl methods
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Private variables
        private SSPValue m_Value1;
        private SSPValue m_Value2;
        /// <summary>
        /// Stays false until either textbox gets focus. Until then, text written by data binding or
        /// by the Value setters neither updates the SSPValue nor raises OnValueChange.
        /// </summary>
        private bool UpdateEventsActive;
        private bool m_Entering;
        private SSPValue m_Value;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbValue2;
        private System.Windows.Forms.TextBox tbValue1;
        #endregion

        #region Event library
        /// <summary>
        /// Raised when the value of one of the child textboxes contained in this control has changed.
        /// </summary>
        public event OnValueChanged OnValueChange;
        #endregion

        #region Constructors and Initialization
        /// <summary>
        /// Initializes a new instance of the <see cref="DualTextBox"/> class.
        /// </summary>
        public DualTextBox()
        {
            InitializeComponent();

            // Initial render.
            RenderControl();
        }

        /// <summary>
        /// Performs the actual rendering of this user control.
        /// </summary>
        public void RenderControl()
        {
            // Centres each textbox vertically; e.g. a height of 26 and a textbox height of 20 give
            // y = 3.
            int tb1Y = (this.Height - this.tbValue1.Height) / 2;
            int tb2Y = (this.Height - this.tbValue2.Height) / 2;

            // Each box takes half the width, and the second starts 2 pixels after the first; e.g.
            // a width of 57 gives two 28-pixel boxes at x = 0 and x = 30.
            tbValue1.Width = this.Width / 2;
            tbValue2.Width = this.Width / 2;

            tbValue1.Location = new Point(0, tb1Y);
            tbValue2.Location = new Point(tbValue1.Width + 2, tb2Y);
        }
        #endregion


        #region Accessors
        //-------------------------------------Value1-------------------------------------
        /// <summary>
        /// Gets or sets the value of the textbox associated with the Value1.
        /// This will assign the SSPValue to the data binding of the textbox and allow for
        /// automatic value integrity control, formatting and unit conversion. Using the
        /// databinding provides multi location reference reducing the amount of code required.
        /// </summary>
        /// <value>The value of the child control, an <see cref="SSPValue"/> object.</value>
        public SSPValue Value1
        {
            get { return m_Value1; }
            set
            {
                // Null clears the Text binding first, so a later non-null value can bind again.
                if (value == null)
                {
                    tbValue1.DataBindings.Clear();
                    m_Value1 = value;
                    return;
                }

                m_Value1 = value;
                // A textbox allows one binding per property, so adding a second Text binding
                // throws ArgumentException.
                tbValue1.DataBindings.Add("Text", m_Value1, "FormattedValue");
            }
        }
        //-------------------------------------Value2-------------------------------------
        /// <summary>
        /// Gets or sets the value of the textbox associated with the Value2.
        /// This will assign the SSPValue to the data binding of the textbox and allow for
        /// automatic value integrity control, formatting and unit conversion. Using the
        /// databinding provides multi location reference reducing the amount of code required.
        /// </summary>
        /// <value>The value of the child control, an <see cref="SSPValue"/> object.</value>
        public SSPValue Value2
        {
            get { return m_Value2; }
            set
            {
                if (value == null)
                {
                    tbValue2.DataBindings.Clear();
                    m_Value2 = value;
                    return;
                }

                m_Value2 = value;
                // The same single Text binding rule applies here as for Value1.
                tbValue2.DataBindings.Add("Text", m_Value2, "FormattedValue");
            }
        }
        #endregion

        #region Event handlers
        private void DualTextBox_Resize(object sender, EventArgs e)
        {
            RenderControl();
        }

        private void tbValue1_TextChanged(object sender, EventArgs e)
        {
            tbTextChanged(tbValue1, m_Value1);
        }

        private void tbValue2_TextChanged(object sender, EventArgs e)
        {
            tbTextChanged(tbValue2, m_Value2);
        }

        private void tbTextChanged(TextBox tbValue, SSPValue m_Value)
        {
            if (UpdateEventsActive)
            {
                // Empty text clears the value. Text that does not parse leaves the value
                // unchanged, but OnValueChange is raised in every case.
                if (tbValue.Text.Equals(""))
                {
                    m_Value.Value = null;
                }
                else if (isNumeric(tbValue.Text, NumberStyles.Float))
                {
                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                }

                EventArgs e = new EventArgs();
                //Raise the event

                if (OnValueChange != null)
                    OnValueChange(this, e);
            }
        }

        private bool isNumeric(string val, NumberStyles NumberStyle)
        {
            try
            {
                double result;
                // Only strings accepted as Float in the current culture pass, e.g. "1.5e3".
                // Thousands separators are rejected because Float lacks AllowThousands.
                return Double.TryParse(val, NumberStyle, CultureInfo.CurrentCulture, out result);
            }
            catch { return false; }
        }



        private void tbValue1_Enter(object sender, EventArgs e)
        {
            m_Entering = true;
            UpdateEventsActive = true;
        }

        private void tbValue2_Enter(object sender, EventArgs e)
        {
            m_Entering = true;
            UpdateEventsActive = true;
        }

        private void tbValue2_KeyDown(object sender, KeyEventArgs e)
        {
            tbKeyDown(e, tbValue2, m_Value2);
        }

        private void tbValue1_KeyDown(object sender, KeyEventArgs e)
        {
            tbKeyDown(e, tbValue1, m_Value1);
        }

        private void tbKeyDown(KeyEventArgs e, TextBox tbValue, SSPValue m_Value)
        {
            // Return commits the text. Empty text clears the value and unparseable text is
            // ignored. The binding then rereads FormattedValue, so the box shows the value as the
            // SSPValue formats it.
            if (e.KeyCode == Keys.Return)
            {
                double result;

                if (tbValue.Text.Equals(""))
                {
                    m_Value.Value = null;
                }
                else if (Double.TryParse(tbValue.Text, out result))
                {
                    m_Value.Value = result;
                }

                // update dynamically
                tbValue.DataBindings["Text"].ReadValue();

                EventArgs arguments = new EventArgs();
                //Raise the event
                OnValueChange(this, arguments);
            }

            // Up and Down only step Integer values. Changing Text raises TextChanged, which stores
            // the value and raises OnValueChange, because gaining focus already set
            // UpdateEventsActive.
            if (e.KeyCode == Keys.Up)
            {
                if (m_Value.Integer)
                {
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    // The text must be a whole number, otherwise Convert.ToInt32 throws; e.g. "4"
                    // becomes "5".
                    tbValue.Text = Convert.ToString(Convert.ToInt32(tbValue.Text) + 1);
                }
                else
                {
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                    // update dynamically
                    tbValue.DataBindings["Text"].ReadValue();

                    EventArgs arguments = new EventArgs();
                    //Raise the event
                    OnValueChange(this, arguments);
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
                    // Follows the same whole-number rule as Up; e.g. "4" becomes "3".
                    tbValue.Text = Convert.ToString(Convert.ToInt32(tbValue.Text) - 1);
                }
                else
                {
                    if (tbValue.Text.Equals(""))
                    {
                        tbValue.Text = "0";
                    }
                    m_Value.Value = Convert.ToDouble(tbValue.Text);
                    // update dynamically
                    tbValue.DataBindings["Text"].ReadValue();

                    EventArgs arguments = new EventArgs();
                    //Raise the event
                    OnValueChange(this, arguments);
                }
            }
        }

        private void tbValue1_KeyPress(object sender, KeyPressEventArgs e)
        {
            tbKeyPress(e, tbValue1, m_Value1);
        }

        private void tbValue2_KeyPress(object sender, KeyPressEventArgs e)
        {
            tbKeyPress(e, tbValue2, m_Value2);
        }

        private static void tbKeyPress(KeyPressEventArgs e, TextBox tbValue, SSPValue m_Value)
        {
            // Digits, control keys and punctuation such as '.', ',' and '-' are allowed. Letters
            // and symbols such as 'e' and '+' are swallowed, so exponents cannot be typed.
            if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && !Char.IsPunctuation(e.KeyChar))
            {
                e.Handled = true;
            }

            // '\r' passes the filter as a control character, so Enter also moves focus to the next
            // control after KeyDown has committed the value.
            if (e.KeyChar == '\r')
            {
                SendKeys.Send("{tab}");
            }
        }
        #endregion

        /// <summary>
        /// One tooltip serves both textboxes, so clearing either warning removes the tips of both.
        /// </summary>
        private ToolTip ttWarning = new ToolTip();

        /// <summary>
        /// Sets the tool tip warning for the first textbox
        /// </summary>
        /// <value>A string which represents the tool tip warning for the first textbox</value>
        public string ToolTipWarning1 { 
            set {
                // Pass an empty string to clear the warning; null throws on Equals.
                if (!value.Equals(""))
                {
                    ttWarning.SetToolTip(tbValue1, value);
                    // Setting AutomaticDelay to 500 ms also resets the initial, reshow and autopop
                    // delays derived from it.
                    ttWarning.AutomaticDelay = 500;
                }
                else if (ttWarning != null)
                {
                    ttWarning.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Sets the tool tip warning for the second textbox
        /// </summary>
        /// <value>A string which represents the tool tip warning for the second textbox</value>
        public string ToolTipWarning2 { 
            set {
                if (!value.Equals(""))
                {
                    ttWarning.SetToolTip(tbValue2, value);
                    ttWarning.AutomaticDelay = 500;
                }
                else if (ttWarning != null)
                {
                    ttWarning.RemoveAll();
                }
            }
        }

        /// <summary>
        /// Set Alarm colors for the first textbox.
        /// Red if Alarm Value 1, Pink if alarm Value 2.
        /// </summary>
        public Color Alarm1
        {
            // Any color is accepted; the caller chooses the alarm color.
            set { this.tbValue1.BackColor = value; }
        }

        /// <summary>
        /// Set Alarm colors for the second textbox. 
        /// Red if alarm Value 1, Pink if alarm Value 2.
        /// </summary>
        public Color Alarm2
        {
            set { this.tbValue2.BackColor = value; }
        }

        #region Component Designer generated code
        /// <summary>
        /// Initialize the DualTextBox.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbValue2 = new System.Windows.Forms.TextBox();
            this.tbValue1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            this.tbValue2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue2.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue2.Location = new System.Drawing.Point(28, 2);
            this.tbValue2.Name = "tbValue2";
            this.tbValue2.Size = new System.Drawing.Size(25, 20);
            this.tbValue2.TabIndex = 13;
            this.tbValue2.TextChanged += new System.EventHandler(this.tbValue2_TextChanged);
            this.tbValue2.Enter += new System.EventHandler(this.tbValue2_Enter);
            this.tbValue2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue2_KeyDown);
            this.tbValue2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue2_KeyPress);

            this.tbValue1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue1.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue1.Location = new System.Drawing.Point(2, 2);
            this.tbValue1.Name = "tbValue1";
            this.tbValue1.Size = new System.Drawing.Size(25, 20);
            this.tbValue1.TabIndex = 12;
            this.tbValue1.TextChanged += new System.EventHandler(this.tbValue1_TextChanged);
            this.tbValue1.Enter += new System.EventHandler(this.tbValue1_Enter);
            this.tbValue1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue1_KeyDown);
            this.tbValue1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbValue1_KeyPress);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tbValue2);
            this.Controls.Add(this.tbValue1);
            this.Name = "DualTextBox";
            this.Size = new System.Drawing.Size(57, 26);
            this.Resize += new System.EventHandler(this.DualTextBox_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
