// Stand-in for the SSP.Engine calculation engine (input and output values), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    [Serializable]
    public class SSPValue
    {
        public string Name;
        public int Index;
        public string Text;
        public string ShortText;
        public string Description;
        public string ControlType;
        public int SignDigits;
        public bool Visible = true;
        private object m_Value;
        private Unit m_Unit;

        public event EventHandler ValueChanged;

        public SSPValue() { }

        public SSPValue(string name, int index, string text, string shortText, object value, string description,
            Unit unit, string controlType, int signDigits)
        {
            Name = name; Index = index; Text = text; ShortText = shortText; m_Value = value;
            Description = description; m_Unit = unit; ControlType = controlType; SignDigits = signDigits;
        }

        public SSPValue(string name, int index, string text, string shortText, object value, string description,
            Unit unit, string controlType, bool visible, int signDigits)
            : this(name, index, text, shortText, value, description, unit, controlType, signDigits)
        {
            Visible = visible;
        }

        public SSPValue(string name, int index, string text, string shortText, object value, string description,
            Unit unit, string controlType, int decimals, int signDigits)
            : this(name, index, text, shortText, value, description, unit, controlType, signDigits)
        {
        }

        public object Value
        {
            get { return m_Value; }
            set { m_Value = value; ValueChanged?.Invoke(this, EventArgs.Empty); }
        }

        public Unit Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        public SSPValue Clone() { return (SSPValue)MemberwiseClone(); }
        public override string ToString() { return Convert.ToString(m_Value); }
    }

    [Serializable]
    public class SSPValueCollection : IEnumerable
    {
        private readonly List<SSPValue> m_Values = new List<SSPValue>();

        public SSPValue this[int index] { get { return m_Values[index]; } }
        public SSPValue this[string name] { get { return m_Values.Find(v => v.Name == name); } }
        public int Count { get { return m_Values.Count; } }
        public void Add(SSPValue value) { m_Values.Add(value); }
        public bool Contains(string name) { return this[name] != null; }
        public void Clear() { m_Values.Clear(); }
        public IEnumerator GetEnumerator() { return m_Values.GetEnumerator(); }
    }

    public class SSPValueFormatProvider : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType) { return formatType == typeof(ICustomFormatter) ? this : null; }
        public string Format(string format, object arg, IFormatProvider formatProvider) { return Convert.ToString(arg); }
    }
}
