/*
 * Dialog for choosing a liquid or gas phase and, for gas, an absolute pressure in bar. Pressures
 * are held as bar times 100000: Min, Max and Value convert at the text box and clamp to [Min,
 * Max], and Min is raised to at least 10000. The constructors set Fluid, Gas, Min, Max and then
 * Value, so the text box ends on the upper bound unless a value is passed. Each bound change
 * refreshes the range label through SetMinMax.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
	internal partial class SetPhase : System.Windows.Forms.Form
	{
		private string m_Fluid;
		private bool m_Gas;
		private double m_Min;
		private double m_Max;

		public SetPhase()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public SetPhase(string fluid, bool gas, double min, double max) : this()
		{
			Fluid = fluid;
			Gas = gas;
			Min = min;
			Max = max;
			Value = Max;
		}

        public SetPhase(string fluid, bool gas, double min, double max, double value)
            : this(fluid, gas, min, max)
        {
            Value = value;
            // The Gas setter changes the group's state only through CheckedChanged, which does not
            // fire when gas is false on a new form, so the enabled state is set here directly.
            gpGasProperties.Enabled = rbGas.Checked;
        }

		public string Fluid
		{
			get
			{
				return m_Fluid;
			}
			set
			{
				m_Fluid = value;
				if(m_Fluid != null && m_Fluid != string.Empty)
				{
					Text = string.Format("Set {0} phase", m_Fluid);
				}
				else
				{
					Text = "Set phase";
				}
			}
		}

		public bool Gas
		{
			get
			{
				return m_Gas;
			}
			set
			{
				m_Gas = value;
				rbGas.Checked = value;
			}
		}

		public double Min
		{
			get
			{
				return m_Min;
			}
			set
			{
				// A lower bound under 10000 is raised to it; for example, 5000 becomes 10000,
				// which shows as 0.1 bar.
				m_Min = Math.Max(value, 10000.0);
                if (Value < m_Min)
                {
                    Value = m_Min;
                }
				SetMinMax();
			}
		}

		public double Max
		{
			get
			{
				return m_Max;
			}
			set
			{
				m_Max = value;
				if(Value > m_Max)
				{
					Value = m_Max; 
				}
				SetMinMax();
			}
		}

		public double Value
		{
			get
			{
				double dValue;
				if (double.TryParse(tbPressure.Text, out dValue))
				{
					return Math.Min(Math.Max(double.Parse(tbPressure.Text) * 100000.0, m_Min), m_Max);
				}
				else
				{
					return Math.Min(Math.Max(m_Min, m_Min), m_Max);
				}
			}
			set
			{
				double dValue = Math.Min(Math.Max(value, m_Min), m_Max);
				tbPressure.Text = string.Format("{0}", dValue / 100000.0);
			}
		}

		private void rbGas_CheckedChanged(object sender, System.EventArgs e)
		{
			gpGasProperties.Enabled = rbGas.Checked;
			// Keeps m_Gas matching the radio button when the user toggles it, not only when Gas is
			// set in code.
			m_Gas = rbGas.Checked;
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void SetMinMax()
		{
			if(m_Max > m_Min)
			{
				lblPressureSuffix.Text = string.Format("bar ( {0} - {1} )", m_Min / 100000.0, m_Max / 100000.0);
			}
			else
			{
				lblPressureSuffix.Text = string.Format("bar ( > {0} )", m_Min / 100000.0);
			}
		}

		private void tbPressure_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
			{
				e.Handled = true;
			}
		}
	}
}
