// Stand-in for the SSP.Engine calculation engine (fluids and their properties), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SSP.Fluids
{
    public enum FluidCategory
    {
        Water, PureWater, Brackish_water, Ocean_water, Glycol, Brine, OrganicBrine, Liquid, Refrigerant, Steam,
        Humid_air, Power, ControlThermoOil, BrazingSolution, Generic, CBE
    }

    public enum FluidPropertyType { Density, SpecificHeat, Conductivity, Viscosity }

    [Serializable]
    public class Fluid
    {
        public string Name;
        public FluidCategory Category;
        public override string ToString() { return Name; }
    }
}

namespace SELDALIX.SSP
{
    using global::SSP.Fluids;

    public enum FluidInputTypes
    {
        Fluid, SingleFluid, Custom, Grid, Iw, Lw, Ow, Phases, Twophase, VapourQuality, Temperature, ChlorideConcentration
    }

    [Serializable]
    public class FluidInput
    {
        public FluidInputTypes InputType;
        public Fluid Fluid;
    }

    [Serializable]
    public class FluidInputCollection : IEnumerable
    {
        private readonly List<FluidInput> m_List = new List<FluidInput>();
        public FluidInput this[int index] { get { return m_List[index]; } }
        public int Count { get { return m_List.Count; } }
        public void Add(FluidInput f) { m_List.Add(f); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
    }

    [Serializable]
    public class ComboFluid
    {
        public string Name;
        public override string ToString() { return Name; }
    }

    [Serializable]
    public class ComboUserFluid : ComboFluid { }
    [Serializable]
    public class ComboFluidGroup : ComboFluid { }
    [Serializable]
    public class ComboFluidGeneric : ComboFluid { }

    [Serializable]
    public class ComboFluidCollection : IEnumerable
    {
        private readonly List<ComboFluid> m_List = new List<ComboFluid>();
        public ComboFluid this[int index] { get { return m_List[index]; } }
        public int Count { get { return m_List.Count; } }
        public void Add(ComboFluid f) { m_List.Add(f); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
        public ComboFluid FindFluid(string name) { return m_List.Find(f => f.Name == name); }
    }

    public static class Fluids
    {
        public static string ActiveLanguage = "English";
        public static ComboFluidCollection AllComboFluids = new ComboFluidCollection();
        public static ComboFluidCollection AllComboFluidsForced { get { return AllComboFluids; } }
        public static event EventHandler FluidsUpdated;
        public static void LoadFluids() { FluidsUpdated?.Invoke(null, EventArgs.Empty); }
    }
}
