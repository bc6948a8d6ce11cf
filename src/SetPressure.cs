/*
 * Dialog for entering an absolute pressure in bar for a named fluid. Min, Max and Value are bar
 * times 100000, Value is clamped to [Min, Max] on every read and write, and Min is raised to at
 * least 10000. Each bound change refreshes the range label through SetMinMax.
 */
using System;
using System.ComponentModel;

namespace SELDALIX.SSP
{
	internal partial class SetPressure : System.Windows.Forms.Form
	{
		private string m_Fluid;
		private double m_Min;
		private double m_Max;

		public SetPressure()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public SetPressure(string fluid, double min, double max) : this()
		{
			Fluid = fluid;
			Min = min;
			Max = max;
			Value = Max;
		}

        public SetPressure(string fluid, double min, double max, double value)
            : this(fluid, min, max)
        {
            Value = value;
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
					Text = string.Format("Set {0} pressure", m_Fluid);
				}
				else
				{
					Text = "Set pressure";
				}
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
                    // Text "2.5" gives 250000 before clamping. Text that does not parse falls back
                    // to the lower bound, capped at Max.
                    dValue = Math.Min(Math.Max(double.Parse(tbPressure.Text) * 100000.0, m_Min), m_Max);
                }
                else
                {
                    dValue = Math.Min(m_Min, m_Max);
                }
                return dValue;
			}
			set
			{
				double dValue= Math.Min(Math.Max(value, m_Min), m_Max);
                tbPressure.Text = string.Format("{0}", dValue / 100000.0); 
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void SetMinMax()
		{
			// When the bounds are equal or inverted, only a lower limit is shown. Min 10000 with
			// Max 5000000 gives "bar ( 0.1 - 50 )".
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
			// Digits, control keys such as Backspace, and punctuation such as '.', ',' or '-' pass
			// through, and every other key is dropped. The Value getter still decides whether the
			// text parses.
			if(!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !char.IsPunctuation(e.KeyChar))
			{
				e.Handled = true;
			}
		}
	}
}
