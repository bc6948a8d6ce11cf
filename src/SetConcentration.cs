using System;
using System.Globalization;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Asks the concentration (%) of a fluid that needs one, such as a glycol mixture. Value is
    /// the entered concentration, kept within Min and Max, once Ok is pressed; otherwise null.
    /// </summary>
    internal class SetConcentration : Form
    {
        private Label lblConcentration;
        private TextBox tbConcentration;
        private Label lblConcentrationSuffix;
        private Button btnOk;
        private double m_Min;
        private double m_Max;
        private double? m_Value;

        public SetConcentration(string fluid, string concentrationType, double min, double max)
        {
            InitializeComponent();
            m_Min = min;
            // A max below min collapses the range to min, so the clamps below can never invert.
            // For example, min 10 and max 5 give the range 10 to 10.
            m_Max = Math.Max(min, max);
            Text = string.Format("Set {0} concentration", fluid);
            lblConcentration.Text = string.IsNullOrEmpty(concentrationType) ? "Concentration:" : string.Format("Concentration ({0}):", concentrationType);
            lblConcentrationSuffix.Text = string.Format(CultureInfo.CurrentCulture, "% ( {0} - {1} )", m_Min, m_Max);
            tbConcentration.Text = m_Min.ToString(CultureInfo.CurrentCulture);
        }

        public SetConcentration(string fluid, string concentrationType, double min, double max, double value)
            : this(fluid, concentrationType, min, max)
        {
            // The initial value is clamped before it is shown. With range 0 to 60, a value of 75
            // shows as 60.
            tbConcentration.Text = Math.Min(Math.Max(value, m_Min), m_Max).ToString(CultureInfo.CurrentCulture);
        }

        public double? Value { get { return m_Value; } }

        private void btnOk_Click(object sender, EventArgs e)
        {
            double value;
            // This parses with the same culture the text was written in, so a comma-decimal
            // culture reads "33,5".
            if (!double.TryParse(tbConcentration.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                // Unreadable text leaves the dialog open and Value null; the warning repeats the
                // allowed range.
                MessageBox.Show(this, lblConcentrationSuffix.Text, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Out-of-range input is clamped, not rejected. Typing 80 with max 60 returns 60.
            m_Value = Math.Min(Math.Max(value, m_Min), m_Max);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblConcentration = new Label();
            tbConcentration = new TextBox();
            lblConcentrationSuffix = new Label();
            btnOk = new Button();
            SuspendLayout();
            lblConcentration.AutoSize = true;
            lblConcentration.Location = new System.Drawing.Point(12, 16);
            lblConcentration.Name = "lblConcentration";
            tbConcentration.Location = new System.Drawing.Point(150, 13);
            tbConcentration.Name = "tbConcentration";
            tbConcentration.Size = new System.Drawing.Size(50, 20);
            tbConcentration.TextAlign = HorizontalAlignment.Right;
            lblConcentrationSuffix.AutoSize = true;
            lblConcentrationSuffix.Location = new System.Drawing.Point(203, 16);
            lblConcentrationSuffix.Name = "lblConcentrationSuffix";
            btnOk.Location = new System.Drawing.Point(185, 49);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            AcceptButton = btnOk;
            ClientSize = new System.Drawing.Size(330, 84);
            Controls.Add(lblConcentration);
            Controls.Add(tbConcentration);
            Controls.Add(lblConcentrationSuffix);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SetConcentration";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
