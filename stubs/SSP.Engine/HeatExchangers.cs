// Stand-in for the SSP.Engine calculation engine (heat-exchanger models), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace SELDALIX.SSP
{
    public enum PORT { NONE, F1, F2, F3, F4, F5, F6, P1, P2, P3, P4, P5, P6, None = NONE }
    public enum PORTLET { NONE, INLET, OUTLET, None = NONE }
    public enum SIDE { NONE, SIDE1, SIDE2, SIDE3, None = NONE }
    public enum BPHEUnitType { Default, BPHE_SinglePass, BPHE_TwoStage, TwoStage }
    public enum HEUnitType { BPHE, Sweep }

    [Serializable]
    public class HeatExchanger : IComparable
    {
        public string Alias;
        public int ModelID;
        public int Channels;
        public int MaxPlates;
        public int Sort;

        public int CompareTo(object obj) { return Sort.CompareTo(((HeatExchanger)obj).Sort); }
        public override string ToString() { return Alias; }
    }

    [Serializable]
    public class HeatExchangerCollection : IEnumerable
    {
        private readonly List<HeatExchanger> m_List = new List<HeatExchanger>();
        public HeatExchanger this[int index] { get { return m_List[index]; } }
        public int Count { get { return m_List.Count; } }
        public void Add(HeatExchanger he) { m_List.Add(he); }
        public void Remove(HeatExchanger he) { m_List.Remove(he); }
        public bool Contains(HeatExchanger he) { return m_List.Contains(he); }
        public void Clear() { m_List.Clear(); }
        public IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
        public HeatExchanger GetHeatExchangerByAlias(string alias) { return m_List.Find(h => h.Alias == alias); }
        public HeatExchanger GetHeatExchangerById(int id) { return m_List.Find(h => h.ModelID == id); }
    }

    public static class HeatExchangers
    {
        public static HeatExchangerCollection AllHeatExchangers = new HeatExchangerCollection();
    }

    [Serializable]
    public class Connection
    {
    }
}
