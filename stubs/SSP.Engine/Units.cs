// Stand-in for the SSP.Engine calculation engine (units and conversions), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    public enum MeasuringSystem { Metric, US, Mass, Auto }

    public enum DensityCalculations { None, MassPerVolume, DensityP_T, SG60DegF, SG4DegC }

    /// <summary>A unit of a group: value in SI = value * Factor + Offset.</summary>
    public class Unit
    {
        public string Name;
        public double Factor = 1;
        public double Offset;
        public UnitGroup Group;

        public Unit() { }
        public Unit(string name, double factor, double offset) { Name = name; Factor = factor; Offset = offset; }

        public UnitGroup UnitGroup { get { return Group; } }
        public double ToSI(double value) { return value * Factor + Offset; }
        public double FromSI(double value) { return (value - Offset) / Factor; }
        public double ConvertTo(double value, Unit unit) { return unit.FromSI(ToSI(value)); }
        public override string ToString() { return Name; }
    }

    public class UnitCollection : List<Unit>
    {
        public Unit this[string name] { get { return Find(u => u.Name == name); } }
        public bool Contains(string name) { return this[name] != null; }
    }

    public class UnitGroup
    {
        public string Name;
        public UnitCollection Units = new UnitCollection();
        public Unit SIUnit;
        public Unit MetricDefault;
        public Unit USDefault;
        public Unit MassDefault;
        public int SignDigits = 3;

        public UnitGroup(string name) { Name = name; }

        public Unit DefaultUnit
        {
            get
            {
                switch (SELDALIX.SSP.Units.DefaultMeasuringSystem)
                {
                    case MeasuringSystem.US: return USDefault;
                    case MeasuringSystem.Mass: return MassDefault ?? MetricDefault;
                    default: return MetricDefault;
                }
            }
        }

        public double Offset { get { return DefaultUnit.Offset; } }
        public UnitCollection GetUnits() { return Units; }
        public UnitCollection GetSortedUnits()
        {
            UnitCollection sorted = new UnitCollection();
            sorted.AddRange(Units);
            sorted.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.Ordinal));
            return sorted;
        }
        public override string ToString() { return Name; }
    }

    public class UnitGroupCollection : Dictionary<string, UnitGroup>
    {
    }

    public static class Units
    {
        public static MeasuringSystem DefaultMeasuringSystem = MeasuringSystem.Metric;
        public static UnitGroupCollection AllUnitGroups = new UnitGroupCollection();
        public static UnitCollection AllUnits = new UnitCollection();
    }
}
