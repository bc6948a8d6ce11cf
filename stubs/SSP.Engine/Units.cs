// Stand-in for the SSP.Engine calculation engine (units and conversions), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    public enum MeasuringSystem { Metric, US, Mass, Auto }

    /// <summary>How a unit needs a density: volume flows take the fluid's density (MassPerVolume).</summary>
    public enum DensityCalculations { None, MassPerVolume, DensityP_T, SG60DegF, SG4DegC }

    /// <summary>A unit of a group: value in SI = value * Multiplier + Offset.</summary>
    [Serializable]
    public class Unit
    {
        public string Name { get; private set; }
        public double Multiplier = 1;
        public double Offset;
        public MeasuringSystem MeasuringSystem;
        public DensityCalculations DensityCalculation;
        public UnitGroup m_UnitGroup;

        public Unit(string name, double multiplier, double offset, MeasuringSystem system, DensityCalculations density)
        {
            Name = name; Multiplier = multiplier; Offset = offset; MeasuringSystem = system; DensityCalculation = density;
        }

        public UnitGroup UnitGroup { get { return m_UnitGroup; } }

        public double ConvertToSI(double value) { return value * Multiplier + Offset; }
        public double ConvertFromSI(double value) { return (value - Offset) / Multiplier; }

        // Volume units are defined for water (1000 kg/m³); with a fluid its density at the reference
        // temperature is used instead (20 °C when none is given).
        public double ConvertToSI(double value, global::SSP.Fluids.Fluid fluid) { return ConvertToSI(value, fluid, 20); }
        public double ConvertFromSI(double value, global::SSP.Fluids.Fluid fluid) { return ConvertFromSI(value, fluid, 20); }
        public double ConvertToSI(double value, global::SSP.Fluids.Fluid fluid, double refTemp)
        {
            return ConvertToSI(value) * DensityRatio(fluid, refTemp);
        }
        public double ConvertFromSI(double value, global::SSP.Fluids.Fluid fluid, double refTemp)
        {
            return ConvertFromSI(value / DensityRatio(fluid, refTemp));
        }

        private double DensityRatio(global::SSP.Fluids.Fluid fluid, double refTemp)
        {
            if (fluid == null || DensityCalculation != DensityCalculations.MassPerVolume)
                return 1;
            return fluid.Density(refTemp) / 1000.0;
        }

        public override string ToString() { return Name; }
    }

    [Serializable]
    public class UnitCollection : List<Unit>
    {
        public Unit this[string name] { get { return Find(u => u.Name == name); } }
    }

    [Serializable]
    public class UnitGroup
    {
        public string Name { get; private set; }
        public Unit SIUnit;
        public Unit MetricDefault;
        public Unit USDefault;
        public Unit DefaultUnit;
        /// <summary>Significant digits a value of the group is shown with.</summary>
        public int SignDigits;
        /// <summary>Most decimals a value of the group is shown with.</summary>
        public int Offset;
        private readonly UnitCollection m_Units = new UnitCollection();

        public UnitGroup(string name, int signDigits, int offset) { Name = name; SignDigits = signDigits; Offset = offset; }

        internal Unit Add(string name, double multiplier, double offset, MeasuringSystem system, DensityCalculations density = DensityCalculations.None)
        {
            Unit unit = new Unit(name, multiplier, offset, system, density);
            unit.m_UnitGroup = this;
            m_Units.Add(unit);
            if (SIUnit == null) SIUnit = unit;
            return unit;
        }

        /// <summary>A new list of the group's units (lists bound to it keep positions of their own).</summary>
        public UnitCollection GetUnits()
        {
            UnitCollection units = new UnitCollection();
            units.AddRange(m_Units);
            return units;
        }

        public UnitCollection GetSortedUnits()
        {
            UnitCollection sorted = GetUnits();
            sorted.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.Ordinal));
            return sorted;
        }

        public override string ToString() { return Name; }
    }

    public class UnitGroupCollection : List<UnitGroup>
    {
        public UnitGroup this[string name] { get { return Find(g => g.Name == name); } }
    }

    public static class Units
    {
        public static MeasuringSystem DefaultMeasuringSystem = MeasuringSystem.Metric;
        public static readonly UnitGroupCollection AllUnitGroups = new UnitGroupCollection();
        public static readonly UnitCollection AllUnits = new UnitCollection();

        const MeasuringSystem M = MeasuringSystem.Metric, U = MeasuringSystem.US;
        const DensityCalculations V = DensityCalculations.MassPerVolume;

        static Units()
        {
            // Each group: its SI unit first, then the others with their factor (and offset) to SI.
            UnitGroup g = Group("Temperatures", 3, 1);
            g.MetricDefault = g.Add("°C", 1, 0, M);
            g.USDefault = g.Add("°F", 5.0 / 9.0, -32 * 5.0 / 9.0, U);
            g.Add("K", 1, -273.15, M);

            g = Group("Temperature Differances", 3, 2);
            g.MetricDefault = g.Add("K", 1, 0, M);
            g.USDefault = g.Add("°F", 5.0 / 9.0, 0, U);

            g = Group("Pressure", 3, 2);
            g.Add("Pa", 1, 0, M);
            g.MetricDefault = g.Add("kPa", 1000, 0, M);
            g.Add("bar", 100000, 0, M);
            g.Add("mbar", 100, 0, M);
            g.Add("MPa", 1000000, 0, M);
            g.USDefault = g.Add("psi", 6894.757, 0, U);

            g = Group("Flows", 3, 3);
            g.MetricDefault = g.Add("kg/s", 1, 0, M);
            g.Add("kg/h", 1 / 3600.0, 0, M);
            g.Add("kg/min", 1 / 60.0, 0, M);
            g.Add("m³/h", 1000 / 3600.0, 0, M, V);
            g.Add("l/s", 1, 0, M, V);
            g.Add("l/min", 1 / 60.0, 0, M, V);
            g.USDefault = g.Add("lb/h", 0.45359237 / 3600, 0, U);
            g.Add("lb/min", 0.45359237 / 60, 0, U);
            g.Add("gpm", 3.785411784 / 60, 0, U, V);

            g = Group("Power", 3, 2);
            g.Add("W", 1, 0, M);
            g.MetricDefault = g.Add("kW", 1000, 0, M);
            g.Add("MW", 1000000, 0, M);
            g.USDefault = g.Add("Btu/h", 0.29307107, 0, U);
            g.Add("TR", 3516.8528, 0, U);

            g = Group("Length", 3, 1);
            g.Add("m", 1, 0, M);
            g.MetricDefault = g.Add("mm", 0.001, 0, M);
            g.USDefault = g.Add("in", 0.0254, 0, U);
            g.Add("ft", 0.3048, 0, U);

            g = Group("Area", 3, 2);
            g.MetricDefault = g.Add("m²", 1, 0, M);
            g.USDefault = g.Add("ft²", 0.09290304, 0, U);

            g = Group("Mass", 3, 1);
            g.MetricDefault = g.Add("kg", 1, 0, M);
            g.USDefault = g.Add("lb", 0.45359237, 0, U);

            g = Group("Volume", 3, 2);
            g.Add("m³", 1, 0, M);
            g.MetricDefault = g.Add("dm³", 0.001, 0, M);
            g.USDefault = g.Add("gal", 0.003785411784, 0, U);

            g = Group("Percentage", 3, 1);
            g.MetricDefault = g.USDefault = g.Add("%", 1, 0, M);

            g = Group("Density", 4, 1);
            g.MetricDefault = g.Add("kg/m³", 1, 0, M);
            g.USDefault = g.Add("lb/ft³", 16.01846337, 0, U);
            g.Add("SG 60°F", 999.016, 0, U, DensityCalculations.SG60DegF);
            g.Add("SG 4°C", 999.972, 0, M, DensityCalculations.SG4DegC);

            g = Group("Heat capacity", 4, 1);
            g.Add("J/kg,°C", 1, 0, M);
            g.MetricDefault = g.Add("kJ/kg,°C", 1000, 0, M);
            g.USDefault = g.Add("Btu/lb,°F", 4186.8, 0, U);

            g = Group("Latent heat", 4, 1);
            g.Add("J/kg", 1, 0, M);
            g.MetricDefault = g.Add("kJ/kg", 1000, 0, M);
            g.USDefault = g.Add("Btu/lb", 2326, 0, U);

            g = Group("Thermal conductivity", 3, 4);
            g.MetricDefault = g.Add("W/m,°C", 1, 0, M);
            g.USDefault = g.Add("Btu/h,ft,°F", 1.730735, 0, U);

            g = Group("Viscosity", 3, 3);
            g.Add("Ns/m²", 1, 0, M);
            g.MetricDefault = g.USDefault = g.Add("cP", 0.001, 0, M);
            g.Add("lb/ft,h", 0.000413378, 0, U);

            g = Group("Kinematic Viscosity", 3, 3);
            g.Add("m²/s", 1, 0, M);
            g.Add("St", 0.0001, 0, M);
            g.MetricDefault = g.USDefault = g.Add("cSt", 0.000001, 0, M);

            g = Group("Velocity", 3, 2);
            g.MetricDefault = g.Add("m/s", 1, 0, M);
            g.USDefault = g.Add("ft/s", 0.3048, 0, U);

            g = Group("Heat transfer coefficient", 4, 0);
            g.MetricDefault = g.Add("W/m²,°C", 1, 0, M);
            g.USDefault = g.Add("Btu/h,ft²,°F", 5.678263, 0, U);

            foreach (UnitGroup group in AllUnitGroups)
            {
                group.DefaultUnit = group.MetricDefault;
                AllUnits.AddRange(group.GetUnits());
            }
        }

        private static UnitGroup Group(string name, int signDigits, int offset)
        {
            UnitGroup group = new UnitGroup(name, signDigits, offset);
            AllUnitGroups.Add(group);
            return group;
        }
    }
}
