// Stand-in for the SSP.Engine calculation engine (heat-exchanger models), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// The models are the rows of table Models of the database file (ps.bin).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace SELDALIX.SSP
{
    public enum PORT { NONE, F1, F2, F3, F4, F5, F6, P1, P2, P3, P4, P5, P6, None = NONE }
    public enum PORTLET { NONE, INLET, OUTLET, None = NONE }
    public enum SIDE { NONE, SIDE1, SIDE2, SIDE3, None = NONE }
    public enum BPHEUnitType { Default, BPHE_SinglePass, BPHE_TwoStage, TwoStage }

    /// <summary>A channel (circuit) of a model, with the diameters of its ports.</summary>
    [Serializable]
    public class Channel
    {
        public int ChannelID;
        public string ChannelName;
        /// <summary>m</summary>
        public double PortDiameterUp, PortDiameterDown;
    }

    [Serializable]
    public class ChannelCollection : List<Channel> { }

    [Serializable]
    public class VRing
    {
        public int VRingID;
        /// <summary>m</summary>
        public double DiameterIN;
    }

    /// <summary>Construction data of a model.</summary>
    [Serializable]
    public class CBEData
    {
        public bool Dual;
        public VRing VRing;
        public string Information = string.Empty;
        public string Information2 = string.Empty;
    }

    /// <summary>A model, with what the calculations need of it (SI units).</summary>
    [Serializable]
    public class HeatExchanger : IComparable
    {
        public int ModelID;
        public string Alias;
        public int Sort;
        public int MinPlates, MaxPlates, MaxPasses;
        /// <summary>Heat transfer area of one plate, m².</summary>
        public double PlateArea;
        /// <summary>Overall heat transfer coefficient of the model for water/water, W/m²,°C.</summary>
        public double UValue;
        /// <summary>Flow cross-section of one channel, m², its hydraulic diameter and the plate's flow length, m.</summary>
        public double ChannelCrossSection, HydraulicDiameter, PlateLength;
        /// <summary>Diameter of the ports, m.</summary>
        public double PortDiameter;
        /// <summary>The calculation method family the model is sized with: Standard, Dual, SingleMix or TwoStage.</summary>
        public string CalcMethod;
        public ChannelCollection Channels = new ChannelCollection();
        public string XpcClass, XpcType, XpcSize, XpcMaterial, XpcSubtype, XpcExecution, XpcPressure;
        public CBEData CBE = new CBEData();
        public double? AutoPerformance;
        public double? IncludeFlowRadiator;
        public bool PortSwitchAllowed;
        public string PureType;
        public bool IsCrossFlow;

        /// <summary>An empty model (the program replaces it by one looked up by alias).</summary>
        public HeatExchanger()
        {
        }

        public HeatExchanger(DataRow model)
        {
            ModelID = (int)model["ModelID"];
            Alias = (string)model["Alias"];
            Sort = (int)model["Sort"];
            MinPlates = (int)model["MinPlates"];
            MaxPlates = (int)model["MaxPlates"];
            MaxPasses = (int)model["MaxPasses"];
            PlateArea = (double)model["PlateArea"];
            UValue = (double)model["UValue"];
            ChannelCrossSection = (double)model["ChannelCrossSection"];
            HydraulicDiameter = (double)model["HydraulicDiameter"];
            PlateLength = (double)model["PlateLength"];
            PortDiameter = (double)model["PortDiameter"];
            CalcMethod = (string)model["CalcMethod"];
            XpcClass = model["XpcClass"] as string;
            XpcType = model["XpcType"] as string;
            XpcSize = model["XpcSize"] as string;
            XpcMaterial = model["XpcMaterial"] as string;
            XpcSubtype = model["XpcSubtype"] as string;
            XpcExecution = model["XpcExecution"] as string;
            XpcPressure = model["XpcPressure"] as string;
            PureType = model["PureType"] as string;
            PortSwitchAllowed = (bool)model["PortSwitchAllowed"];
            IsCrossFlow = (bool)model["IsCrossFlow"];
            CBE.Dual = (bool)model["Dual"];
            CBE.Information = model["Information"] as string ?? string.Empty;
            CBE.Information2 = IsCrossFlow ? "CrossFlow" : string.Empty;
            // Slots as the program reads them: [0] side 1 (both circuits of a dual), [2] the other side, each
            // named by the letter of its channel type, one ChannelID per type; the plates are symmetric, so both
            // sides are H. [1] and [3], the second type of a two-stack (mixed) model's second stack (L), else empty.
            string[] types = CalcMethod == "SingleMix" ? new[] { "H", "L" } : new[] { "H", null };
            for (int i = 0; i < 4; i++)
            {
                Channel channel = types[i % 2] == null ? null : new Channel();
                if (channel != null)
                {
                    channel.ChannelID = i % 2;
                    channel.ChannelName = types[i % 2];
                    channel.PortDiameterUp = channel.PortDiameterDown = PortDiameter;
                }
                Channels.Add(channel);
            }
        }

        public int CompareTo(object obj) { return Sort.CompareTo(((HeatExchanger)obj).Sort); }
        public override string ToString() { return Alias; }
    }

    /// <summary>A set of models, such as those chosen for or valid for a calculation.</summary>
    [Serializable]
    public class HeatExchangerCollection : CollectionBase
    {
        public bool ValidExchangers = true;
        public bool Warning;
        public string WarningText = string.Empty;
        private readonly List<HeatExchanger> m_Restricted = new List<HeatExchanger>();

        protected override void OnClear() { m_Restricted.Clear(); }

        public HeatExchanger this[int index] { get { return (HeatExchanger)List[index]; } }
        public void Add(HeatExchanger heatExchanger) { List.Add(heatExchanger); }

        /// <summary>restricted: the model may be used only by bypassing its restriction (table ModelRestrictions).</summary>
        public void Add(HeatExchanger heatExchanger, bool restricted)
        {
            List.Add(heatExchanger);
            if (restricted)
                m_Restricted.Add(heatExchanger);
        }
        public void Remove(HeatExchanger heatExchanger) { List.Remove(heatExchanger); m_Restricted.Remove(heatExchanger); }
        public bool Contains(HeatExchanger heatExchanger) { return heatExchanger != null && List.Contains(heatExchanger); }
        public bool Contains(int modelId) { return GetHeatExchangerById(modelId) != null; }
        public bool IsRestricted(HeatExchanger heatExchanger) { return m_Restricted.Contains(heatExchanger); }

        public HeatExchanger GetHeatExchangerById(int modelId)
        {
            foreach (HeatExchanger heatExchanger in List)
                if (heatExchanger.ModelID == modelId)
                    return heatExchanger;
            return null;
        }

        public HeatExchanger GetHeatExchangerByAlias(string alias)
        {
            foreach (HeatExchanger heatExchanger in List)
                if (string.Equals(heatExchanger.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return heatExchanger;
            return null;
        }
    }

    public static class HeatExchangers
    {
        private static HeatExchangerCollection s_All;

        /// <summary>Every model of the database.</summary>
        public static HeatExchangerCollection AllHeatExchangers
        {
            get
            {
                if (s_All == null)
                {
                    HeatExchangerCollection all = new HeatExchangerCollection();
                    foreach (DataRow row in Database.GetDatabase().Data.Tables["Models"].Select(string.Empty, "Sort ASC"))
                        all.Add(new HeatExchanger(row));
                    s_All = all;
                }
                return s_All;
            }
        }

        internal static void Reset() { s_All = null; }
    }

    /// <summary>A connection article (table Connections), with the bore it gives the port.</summary>
    [Serializable]
    public class Connection
    {
        public int ArtNo;
        /// <summary>m</summary>
        public double InnerDiameter;

        public Connection(int artNo)
        {
            ArtNo = artNo;
            DataRow[] rows = Database.GetDatabase().Products.Tables["Connections"].Select(string.Format("ArtNo = {0}", artNo));
            InnerDiameter = rows.Length > 0 && rows[0]["InnerDiameter"] != DBNull.Value ? Convert.ToDouble(rows[0]["InnerDiameter"]) : 0.0;
        }
    }
}
