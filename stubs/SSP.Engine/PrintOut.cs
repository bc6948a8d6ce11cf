// Stand-in for the SSP.Engine calculation engine (printout definitions), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// The layouts themselves are the Printout elements of Printouts.xml in the database folder.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>Element and attribute names of a Printout element in Printouts.xml.</summary>
    public static class Printout
    {
        public const string THIS = "Printout";
        public const string MODULE = "module";
    }

    /// <summary>Element and attribute names of a Product element in the product basket XML.</summary>
    public static class Product
    {
        public const string THIS = "Product";
        public const string GENERAL = "General";
        public const string HEAT_EXCHANGER = "HeatExchanger";
        public const string HEAT_EXCHANGER_ALIAS = "Alias";
        public const string DIMENSIONALDATA = "DimensionalData";
    }

    /// <summary>One printout layout: columns, value groups, the values shown and the images.</summary>
    [Serializable]
    public class PrintOut
    {
        public string Name;
        public string Language = "en";
        public string HeatExchangerLabel = "Heat exchanger";
        public PrintOutValueCollection PrintOutValues = new PrintOutValueCollection();
        public ValueGroupCollection ValueGroups = new ValueGroupCollection();
        public ColumnCollection Columns = new ColumnCollection();
        public PrintoutImageCollection PrintOutImages = new PrintoutImageCollection();
        public List<PrintOut> PrintoutList = new List<PrintOut>();
    }

    [Serializable]
    public class Column
    {
        public const string THIS = "Column";
        public const string NAME = "name";
        public const string INDEX = "index";

        public string Name;
        public int Index;
        public string Text;
        public string TooltipText;

        public Column(string name, int index, string text)
        {
            Name = name;
            Index = index;
            Text = text;
            TooltipText = text;
        }

        public Column(string name, int index, string text, PrintOut printOut) : this(name, index, text) { }

        public override string ToString() { return Text; }
    }

    [Serializable]
    public class ValueGroup
    {
        public const string THIS = "ValueGroup";
        public const string NAME = "name";
        public const string INDEX = "index";
        public const string DIMENSIONS = "Dimensions";

        public string Name;
        public int Index;
        public string Text;
        public bool Visible = true;

        public ValueGroup(string name, int index, string text, PrintOut printOut)
        {
            Name = name;
            Index = index;
            Text = text;
        }

        public ValueGroup(string name, int index, string text, bool visible, PrintOut printOut) : this(name, index, text, printOut)
        {
            Visible = visible;
        }

        public override string ToString() { return Text; }
    }

    /// <summary>One row of a printout: the text and the name of the result value(s) it shows.</summary>
    [Serializable]
    public class PrintOutValue
    {
        public const string THIS = "Value";
        public const string NAME = "name";
        public const string INDEX = "index";
        public const string VALUENAME = "valueName";
        public const string VALUENAME2 = "valueName2";
        public const string FORMAT = "format";
        public const string MERGEVALUES = "mergeValues";
        public const string HORIZONTALALIGNMENT = "horizontalAlignment";
        public const string COLUMN = "column";
        public const string VALUEGROUP = "valueGroup";

        public string Name;
        public int Index;
        public string Text;
        public string ValueName;
        public string ValueName2;
        public string Format;
        public bool Bold;
        public HorizontalAlignment Alignment;
        public Column Column;
        public ValueGroup Group;
        public bool MergeValues;
        public PrintOut Printout;

        public PrintOutValue() { }

        public PrintOutValue(string name, int index, string text, string valueName, string valueName2, string format, bool bold,
            HorizontalAlignment alignment, Column column, ValueGroup group, bool mergeValues, PrintOut printout)
        {
            Name = name;
            Index = index;
            Text = text;
            ValueName = valueName;
            ValueName2 = valueName2;
            Format = format;
            Bold = bold;
            Alignment = alignment;
            Column = column;
            Group = group;
            MergeValues = mergeValues;
            Printout = printout;
        }

        public PrintOutValue Clone() { return (PrintOutValue)MemberwiseClone(); }

        public override string ToString() { return Text; }
    }

    [Serializable]
    public class PrintoutImage
    {
        public enum ImagePosition { Horizontal, Right, UnderText }

        public string Name;
        public int Index;
        public string ImageName;
        public string SourceClass;
        public HorizontalAlignment Alignment;
        public ImagePosition Position;
        public ValueGroup Group;

        public PrintoutImage() { }

        public PrintoutImage(string name, int index, string imageName, string sourceClass, HorizontalAlignment alignment,
            ImagePosition position, ValueGroup group)
        {
            Name = name;
            Index = index;
            ImageName = imageName;
            SourceClass = sourceClass;
            Alignment = alignment;
            Position = position;
            Group = group;
        }
    }

    [Serializable]
    public class PrintOutValueCollection : List<PrintOutValue>
    {
        public PrintOutValue this[string name] { get { return Find(v => v.Name == name); } }

        public int GetIndexOf(string name) { return FindIndex(v => v.Name == name); }

        public void SortOnIndex() { Sort((a, b) => a.Index.CompareTo(b.Index)); }
    }

    [Serializable]
    public class ValueGroupCollection : List<ValueGroup>
    {
        public ValueGroup this[string name] { get { return Find(g => g.Name == name); } }
    }

    [Serializable]
    public class ColumnCollection : List<Column>
    {
        public Column this[string name] { get { return Find(c => c.Name == name); } }

        /// <summary>A copy ordered on Index.</summary>
        public ColumnCollection SortedOnIndex
        {
            get
            {
                ColumnCollection sorted = new ColumnCollection();
                sorted.AddRange(this);
                sorted.Sort((a, b) => a.Index.CompareTo(b.Index));
                return sorted;
            }
        }
    }

    [Serializable]
    public class PrintoutImageCollection : List<PrintoutImage>
    {
    }
}
