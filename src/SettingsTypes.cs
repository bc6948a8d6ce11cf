using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

// Types of the settings that hold lists. Each is saved as text through its TypeConverter: one entry
// a line, the parts of an entry separated by tabs.
namespace SELDALIX.SSP
{
    /// <summary>
    /// A list of names (result or export columns) that reads as a string[] where the code wants one.
    /// </summary>
    [TypeConverter(typeof(MyListOfStringsConverter))]
    public class MyListOfStrings : List<string>
    {
        public MyListOfStrings() { }

        public MyListOfStrings(IEnumerable<string> values) : base(values) { }

        public static implicit operator string[](MyListOfStrings list)
        {
            return list == null ? null : list.ToArray();
        }
    }

    class MyListOfStringsConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
        {
            return string.Join(";", (MyListOfStrings)value);
        }

        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            return new MyListOfStrings(((string)data).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>
    /// Column choices per calculation type: the key is the calculation's name, the value its columns.
    /// </summary>
    [TypeConverter(typeof(MyListOfKeyValuePairStringsConverter))]
    public class MyListOfKeyValuePairStrings : List<KeyValuePair<string, string[]>>
    {
    }

    class MyListOfKeyValuePairStringsConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
        {
            return string.Join("\n", ((MyListOfKeyValuePairStrings)value).Select(pair => pair.Key + "\t" + string.Join("\t", pair.Value)));
        }

        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            MyListOfKeyValuePairStrings list = new MyListOfKeyValuePairStrings();
            foreach (string line in ((string)data).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('\t');
                list.Add(new KeyValuePair<string, string[]>(parts[0], parts.Skip(1).Where(p => p.Length > 0).ToArray()));
            }
            return list;
        }
    }

    /// <summary>
    /// A queue that holds each item once (an item enqueued again moves to the end) and drops the
    /// oldest items beyond its capacity.
    /// </summary>
    public class LimitedDistinctQueue<T> : IEnumerable<T>
    {
        private readonly List<T> m_Items = new List<T>();
        private readonly int m_Capacity;

        public LimitedDistinctQueue(int capacity)
        {
            m_Capacity = capacity;
        }

        public int Count
        {
            get { return m_Items.Count; }
        }

        public void Enqueue(T item)
        {
            m_Items.Remove(item);
            m_Items.Add(item);
            while (m_Items.Count > m_Capacity)
            {
                m_Items.RemoveAt(0);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
    }

    /// <summary>
    /// A fluid in the fluid box's list of recently used fluids. Two entries are the same fluid when
    /// their fluid ids are equal.
    /// </summary>
    public class RecentlyUsedFluid
    {
        public RecentlyUsedFluid(string group, int fluidId, string fluidName)
        {
            Group = group;
            FluidId = fluidId;
            FluidName = fluidName;
        }

        public string Group { get; private set; }

        public int FluidId { get; private set; }

        public string FluidName { get; private set; }

        public override bool Equals(object obj)
        {
            RecentlyUsedFluid other = obj as RecentlyUsedFluid;
            return other != null && other.FluidId == FluidId;
        }

        public override int GetHashCode()
        {
            return FluidId;
        }
    }

    class MyLimitedDistinctQueueOfRecentlyUsedFluidConverter : TypeConverter
    {
        /// <summary>How many recently used fluids are kept.</summary>
        internal const int Capacity = 10;

        public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
        {
            return string.Join("\n", ((LimitedDistinctQueue<RecentlyUsedFluid>)(MyLimitedDistinctQueueOfRecentlyUsedFluid)value)
                .Select(fluid => fluid.Group + "\t" + fluid.FluidId.ToString(CultureInfo.InvariantCulture) + "\t" + fluid.FluidName));
        }

        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            LimitedDistinctQueue<RecentlyUsedFluid> queue = new LimitedDistinctQueue<RecentlyUsedFluid>(Capacity);
            foreach (string line in ((string)data).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('\t');
                queue.Enqueue(new RecentlyUsedFluid(parts[0], int.Parse(parts[1], CultureInfo.InvariantCulture), parts[2]));
            }
            return new MyLimitedDistinctQueueOfRecentlyUsedFluid(queue);
        }
    }
}

namespace SELDALIX.SSP.Utilities
{
    /// <summary>
    /// Per Excel sheet name, the list of strings (column headers or units) last written to it.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(MyListDictionaryConverter))]
    public class MyListDictionary : ListDictionary
    {
    }

    class MyListDictionaryConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override bool CanConvertFrom(ITypeDescriptorContext ctx, Type type) { return type == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext ctx, CultureInfo ci, object value, Type type)
        {
            List<string> lines = new List<string>();
            foreach (DictionaryEntry entry in (MyListDictionary)value)
            {
                lines.Add(entry.Key + "\t" + string.Join("\t", ((ArrayList)entry.Value).ToArray()));
            }
            return string.Join("\n", lines);
        }

        public override object ConvertFrom(ITypeDescriptorContext ctx, CultureInfo ci, object data)
        {
            MyListDictionary dictionary = new MyListDictionary();
            foreach (string line in ((string)data).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('\t');
                dictionary[parts[0]] = new ArrayList(parts.Skip(1).ToArray());
            }
            return dictionary;
        }
    }
}
