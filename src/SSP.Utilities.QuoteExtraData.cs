/*
 * Keeps rows of seven strings in the order they were added, which is Name, Text, Value1, Value2,
 * Unit, Tolerance, ValueGroup. AddRow appends a row, GetRow finds one by its name, and Clear
 * empties the list.
 */
using System;
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    [Serializable()]
    public class QuoteExtraData
    {
        List<string[]> DataList = new List<string[]>();

        public QuoteExtraData()
        {
        }

        /// <summary>
        /// Hands out the stored list itself, so changes made by callers alter this object's rows.
        /// </summary>
        public List<string[]> GetList
        {
            get { return DataList; }
        }
        public void AddRow(string Name, string Text, string Value1, string Value2, string Unit, string Tolerance, string ValueGroup)
        {
            string[] NewLine = { Name, Text, Value1, Value2, Unit, Tolerance, ValueGroup };
            DataList.Add(NewLine);
        }

        public void Clear()
        {
            DataList.Clear();
        }

        /// <summary>
        /// Returns the first row whose name equals p; if nothing matches, it returns a
        /// seven-element array of nulls.
        /// </summary>
        internal string[] GetRow(string p)
        {
            foreach (string[] Row in DataList)
            {
                if (Row[0].Equals(p))
                {
                    return Row;
                }
            }
            return new string[7];
        }
    }
}
