/*
 * Wraps a recently-used-fluid queue and a string-to-bool sorted list so each can carry a
 * TypeConverter, with implicit conversions to and from the wrapped collection. For the sorted
 * list, the converter flattens entries into one delimited string and parses that string back, so
 * the list can be stored as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Globalization;
using System.Text;

namespace SELDALIX.SSP
{
    [TypeConverter(typeof(MyLimitedDistinctQueueOfRecentlyUsedFluidConverter))]
    public class MyLimitedDistinctQueueOfRecentlyUsedFluid : IEnumerable
    {
        private LimitedDistinctQueue<RecentlyUsedFluid> _values;

        public MyLimitedDistinctQueueOfRecentlyUsedFluid()
        {
            _values = new LimitedDistinctQueue<RecentlyUsedFluid>(0);
        }

        public MyLimitedDistinctQueueOfRecentlyUsedFluid(LimitedDistinctQueue<RecentlyUsedFluid> arr)
        {
            _values = arr;
        }

        public static implicit operator LimitedDistinctQueue<RecentlyUsedFluid>(MyLimitedDistinctQueueOfRecentlyUsedFluid arr)
        {
            return arr._values;
        }

        public static implicit operator MyLimitedDistinctQueueOfRecentlyUsedFluid(LimitedDistinctQueue<RecentlyUsedFluid> values)
        {
            return new MyLimitedDistinctQueueOfRecentlyUsedFluid(values);
        }

        /// <summary>
        /// Enumerates the inner queue through its non-generic IEnumerable implementation.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_values).GetEnumerator();
        }

    }

    /// <summary>
    /// Text format: each entry is the key, the marker NEXTNEWVALUE, then the bool, with entries
    /// joined by ';'. ConvertFrom reads exactly what ConvertTo writes.
    /// </summary>
    class MySortedListOfStringBoolConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type)
        {
            return type == typeof(string);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type)
        {
            return type == typeof(string);
        }

        /// <summary>
        /// Example: entries a=true and b=false give "aNEXTNEWVALUETrue;bNEXTNEWVALUEFalse", because
        /// Append(bool) writes True or False. A null value throws inside the loop, and the catch
        /// turns that into an empty string.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
        {
            try
            {
                MySortedListOfStringBool status = value as MySortedListOfStringBool;
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, bool> pair in status)
                {
                    sb.Append(pair.Key).Append("NEXTNEWVALUE").Append(pair.Value);
                    sb.Append(';');
                }
                // Drops the ';' left after the last entry. An empty list yields an empty string,
                // not an out-of-range substring.
                return String.IsNullOrEmpty(sb.ToString()) ? string.Empty : sb.ToString(0, sb.Length - 1);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Null data gives an empty list. Any failure, such as a duplicate key or a value
        /// Convert.ToBoolean rejects, discards every entry parsed so far and returns an empty list.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            try
            {
                SortedList<string, bool> entry = new SortedList<string, bool>();
                if (data != null)
                {
                    string[] data_array = data.ToString().Split(';');
                    foreach (string pair in data_array)
                    {
                        // Skips empty pieces, such as those from a trailing ';', and pieces that
                        // lack the marker.
                        if ((!String.IsNullOrEmpty(pair)) && (pair.IndexOf("NEXTNEWVALUE", StringComparison.CurrentCulture) > -1))
                        {
                            string[] var = pair.Split(new string[] { "NEXTNEWVALUE" }, StringSplitOptions.None);
                            // Add throws on a repeated key, which sends control to the catch
                            // below.
                            entry.Add(var[0], Convert.ToBoolean(var[1]));
                        }
                    }
                }
                return new MySortedListOfStringBool(entry);
            }
            catch
            { return new MySortedListOfStringBool(new SortedList<string, bool>()); }
        }
    }

    [TypeConverter(typeof(MySortedListOfStringBoolConverter))]
    public class MySortedListOfStringBool : IEnumerable<KeyValuePair<string, bool>>
    {
        private SortedList<string, bool> _values = new SortedList<string, bool>();

        public MySortedListOfStringBool()
        {
            _values = new SortedList<string, bool>();
        }

        /// <summary>
        /// Stores the given list itself rather than a copy, so changes made through either
        /// reference are seen by both.
        /// </summary>
        public MySortedListOfStringBool(SortedList<string, bool> arr)
        {
            _values = arr;
        }

        /// <summary>
        /// Returns the wrapped list instance, not a copy.
        /// </summary>
        public static implicit operator SortedList<string, bool>(MySortedListOfStringBool arr)
        {
            return arr._values;
        }

        public static implicit operator MySortedListOfStringBool(SortedList<string, bool> values)
        {
            return new MySortedListOfStringBool(values);
        }

        public IEnumerator<KeyValuePair<string, bool>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }

    }

}
