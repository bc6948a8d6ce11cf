// Stand-in for the SSP.Engine calculation engine (input and output values), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace SELDALIX.SSP
{
    /// <summary>
    /// A named value of a calculation. It is kept in SI (SIValue); Value and FormattedValue show it
    /// in Unit, which for volume flows needs the Fluid's density at RefTemp.
    /// </summary>
    [Serializable]
    public class SSPValue
    {
        public string Name;
        public int Index;
        public string Text;
        public string ShortText;
        public Column Column;
        public string ToolTipText;
        public string ToolTipTextName;
        public string ControlType;
        public bool Integer;
        public bool Disabled;
        public int TabIndex;
        public double? Max;
        public global::SSP.Fluids.Fluid Fluid;
        public double RefTemp;
        public List<ValidationMessage> ValidationMsgList = new List<ValidationMessage>();
        public string ExtraValidationMessage = string.Empty;
        private int m_SignDigits;
        private double? m_SIValue;
        private Unit m_Unit;

        [field: NonSerialized]
        public event EventHandler ValueChanged;

        public SSPValue() { }

        public SSPValue(string name, int index, string text, string shortText, Column column, string toolTipText,
            Unit unit, string controlType, int tabIndex)
        {
            Name = name; Index = index; Text = text; ShortText = shortText; Column = column;
            ToolTipText = toolTipText; ToolTipTextName = name; m_Unit = unit; ControlType = controlType; TabIndex = tabIndex;
        }

        public SSPValue(string name, int index, string text, string shortText, Column column, string toolTipText,
            Unit unit, string controlType, bool integer, int tabIndex)
            : this(name, index, text, shortText, column, toolTipText, unit, controlType, tabIndex)
        {
            Integer = integer;
        }

        /// <summary>signDigits: the significant digits shown instead of those of the unit group.</summary>
        public SSPValue(string name, int index, string text, string shortText, Column column, string toolTipText,
            Unit unit, string controlType, int tabIndex, int signDigits)
            : this(name, index, text, shortText, column, toolTipText, unit, controlType, tabIndex)
        {
            m_SignDigits = signDigits;
        }

        public double? SIValue
        {
            get { return m_SIValue; }
            set
            {
                m_SIValue = value;
                if (ValueChanged != null)
                    ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>The value in Unit.</summary>
        public double? Value
        {
            get
            {
                if (m_SIValue == null || m_Unit == null)
                    return m_SIValue;
                return m_Unit.ConvertFromSI(m_SIValue.Value, Fluid, RefTemp);
            }
            set
            {
                if (value == null || m_Unit == null)
                    SIValue = value;
                else
                    SIValue = m_Unit.ConvertToSI(value.Value, Fluid, RefTemp);
            }
        }

        /// <summary>Setting the unit keeps the SI value, so Value then reads in the new unit.</summary>
        public Unit Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>The value in Unit as text, rounded to the unit group's digits; set parses the text.</summary>
        public string FormattedValue
        {
            get
            {
                if (Value == null)
                    return string.Empty;
                if (Integer)
                    return Math.Round(Value.Value).ToString(CultureInfo.CurrentCulture);
                int signDigits = m_SignDigits > 0 ? m_SignDigits : (m_Unit != null ? m_Unit.UnitGroup.SignDigits : 3);
                int maxDecimals = m_Unit != null ? m_Unit.UnitGroup.Offset : 3;
                return string.Format(new SSPValueFormatProvider(maxDecimals, signDigits), "{0}", Value.Value);
            }
            set
            {
                double parsed;
                if (string.IsNullOrEmpty(value))
                    Value = null;
                else if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
                    Value = parsed;
            }
        }

        public SSPValue Clone()
        {
            SSPValue clone = (SSPValue)MemberwiseClone();
            clone.ValueChanged = null;
            clone.ValidationMsgList = new List<ValidationMessage>(ValidationMsgList);
            return clone;
        }

        public override string ToString() { return FormattedValue; }
    }

    [Serializable]
    public class SSPValueCollection : CollectionBase
    {
        public SSPValue this[int index] { get { return (SSPValue)List[index]; } }

        public SSPValue this[string name]
        {
            get
            {
                foreach (SSPValue value in List)
                    if (value.Name == name)
                        return value;
                return null;
            }
        }

        public int Add(SSPValue value) { return List.Add(value); }
        public void Remove(SSPValue value) { List.Remove(value); }
        public bool Contains(SSPValue value) { return List.Contains(value); }
        public bool Contains(string name) { return this[name] != null; }

        /// <summary>The same values, ordered by Index.</summary>
        public SSPValueCollection SortedOnIndex
        {
            get
            {
                List<SSPValue> values = new List<SSPValue>();
                foreach (SSPValue value in List)
                    values.Add(value);
                values.Sort((a, b) => a.Index.CompareTo(b.Index));
                SSPValueCollection sorted = new SSPValueCollection();
                foreach (SSPValue value in values)
                    sorted.Add(value);
                return sorted;
            }
        }

        /// <summary>A collection of clones of the values.</summary>
        public SSPValueCollection Copy()
        {
            SSPValueCollection copy = new SSPValueCollection();
            foreach (SSPValue value in List)
                copy.Add(value.Clone());
            return copy;
        }
    }

    /// <summary>
    /// Formats numbers with a number of significant digits, showing at most maxDecimals decimals;
    /// the integer part is never rounded away.
    /// </summary>
    public class SSPValueFormatProvider : IFormatProvider, ICustomFormatter
    {
        private readonly int m_MaxDecimals;
        private readonly int m_SignDigits;

        public SSPValueFormatProvider(int maxDecimals, int signDigits)
        {
            m_MaxDecimals = maxDecimals;
            m_SignDigits = signDigits;
        }

        public object GetFormat(Type formatType) { return formatType == typeof(ICustomFormatter) ? this : null; }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is double || arg is float || arg is decimal)
            {
                double value = Convert.ToDouble(arg);
                int decimals = 0;
                if (value != 0)
                    decimals = m_SignDigits - 1 - (int)Math.Floor(Math.Log10(Math.Abs(value)));
                decimals = Math.Max(0, Math.Min(m_MaxDecimals, decimals));
                return Math.Round(value, decimals).ToString("F" + decimals, CultureInfo.CurrentCulture);
            }
            IFormattable formattable = arg as IFormattable;
            return formattable != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg);
        }
    }
}
