// Stand-in for the SSP.Engine calculation engine (fluids and their properties), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// Properties come from tables of samples (the fluid tables of ps.bin, or a user fluid's own DataSet as the
// fluid editor saves it), interpolated linearly in temperature and, for mixtures, in concentration.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace SSP.Fluids
{
    public enum FluidCategory
    {
        Water, PureWater, Brackish_water, Ocean_water, Glycol, Brine, OrganicBrine, Liquid, Refrigerant, Steam,
        Humid_air, Power, ControlThermoOil, BrazingSolution, Generic, CBE
    }

    /// <summary>A fluid at a concentration (%) and pressure (Pa); property functions take °C and give SI.</summary>
    [Serializable]
    public class Fluid
    {
        public int FluidID;
        public string HelpName;
        public FluidCategory Category;
        public double Concentration;
        public double Pressure;
        public bool IsGAS;
        public double Xmin, Xmax, TminC, TmaxC;
        /// <summary>kg/kmol, which gives a gas its density at its pressure.</summary>
        public double MolecularWeight;

        // Samples: each column of the table as an array, rows sorted on concentration, then temperature.
        private readonly double[] m_Conc;
        private readonly double[] m_Temp;
        private readonly Dictionary<string, double[]> m_Columns = new Dictionary<string, double[]>();

        public Fluid(int id, string helpName, FluidCategory category, DataRow[] samples)
        {
            FluidID = id;
            HelpName = helpName;
            Category = category;
            List<DataRow> rows = new List<DataRow>(samples);
            bool hasConc = rows.Count > 0 && rows[0].Table.Columns.Contains("Concentration");
            rows.Sort((a, b) => hasConc && ToDouble(a["Concentration"]) != ToDouble(b["Concentration"])
                ? ToDouble(a["Concentration"]).CompareTo(ToDouble(b["Concentration"]))
                : ToDouble(a["Temperature"]).CompareTo(ToDouble(b["Temperature"])));
            m_Conc = new double[rows.Count];
            m_Temp = new double[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                m_Conc[i] = hasConc ? ToDouble(rows[i]["Concentration"]) : 0;
                m_Temp[i] = ToDouble(rows[i]["Temperature"]);
                foreach (DataColumn column in rows[i].Table.Columns)
                {
                    if (column.ColumnName == "Temperature" || column.ColumnName == "Concentration" || column.ColumnName == "FluidId")
                        continue;
                    double[] values;
                    if (!m_Columns.TryGetValue(column.ColumnName, out values))
                        m_Columns[column.ColumnName] = values = new double[rows.Count];
                    values[i] = ToDouble(rows[i][column]);
                }
            }
            if (rows.Count > 0)
            {
                Xmin = m_Conc[0]; Xmax = m_Conc[rows.Count - 1];
                TminC = double.MaxValue; TmaxC = double.MinValue;
                foreach (double t in m_Temp) { TminC = Math.Min(TminC, t); TmaxC = Math.Max(TmaxC, t); }
            }
        }

        /// <summary>The number in a cell; NaN for an empty or non-numeric one.</summary>
        private static double ToDouble(object o)
        {
            double value;
            if (o is double)
                return (double)o;
            return o != null && double.TryParse(o.ToString(), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out value) ? value : double.NaN;
        }

        internal Fluid Clone() { return (Fluid)MemberwiseClone(); }

        /// <summary>kg/m³; a gas's is that of an ideal gas at its pressure, p·M/(R·T)</summary>
        public double Density(double temperature) { return IsGAS ? Pressure * MolecularWeight / (8314.46 * (temperature + 273.15)) : Property("DensityLiquid", temperature); }
        /// <summary>J/kg,°C</summary>
        public double SpecificHeat(double temperature) { return Property(IsGAS ? "CpVapor" : "CpLiquid", temperature); }
        /// <summary>W/m,°C</summary>
        public double Conductivity(double temperature) { return Property(IsGAS ? "LamVapor" : "LamLiquid", temperature); }
        /// <summary>Dynamic viscosity, Ns/m²</summary>
        public double Viscosity(double temperature) { return Property(IsGAS ? "MuVapor" : "MuLiquid", temperature); }
        /// <summary>J/kg</summary>
        public double LatHeat(double temperature) { return Property("LatentHeat", temperature); }
        /// <summary>Saturation pressure of the vapour, Pa</summary>
        public double DewPressure(double temperature) { return Property("DewPressure", temperature); }

        /// <summary>The temperature (°C) at which the liquid boils at the pressure (Pa).</summary>
        public double BubTemperature(double pressure)
        {
            double[] p = Column("BubPressure");
            List<double> ps = new List<double>(), ts = new List<double>();
            for (int i = 0; i < m_Temp.Length; i++)
                if (m_Conc[i] == m_Conc[0]) { ps.Add(p[i]); ts.Add(m_Temp[i]); }
            return Interpolate(ps, ts, pressure);
        }

        /// <summary>The column at the fluid's concentration and the temperature.</summary>
        private double Property(string column, double temperature)
        {
            double[] values = Column(column);
            List<double> concs = new List<double>(), atTemp = new List<double>();
            int start = 0;
            while (start < m_Temp.Length)
            {
                int end = start;
                List<double> ts = new List<double>(), vs = new List<double>();
                while (end < m_Temp.Length && m_Conc[end] == m_Conc[start])
                {
                    ts.Add(m_Temp[end]); vs.Add(values[end]); end++;
                }
                concs.Add(m_Conc[start]);
                atTemp.Add(Interpolate(ts, vs, temperature));
                start = end;
            }
            return Interpolate(concs, atTemp, Concentration);
        }

        private double[] Column(string column)
        {
            double[] values;
            if (!m_Columns.TryGetValue(column, out values))
                throw new InvalidOperationException(string.Format("Fluid {0} has no {1} data", HelpName, column));
            return values;
        }

        /// <summary>Linear in x between the samples, held at the end values outside them.</summary>
        private static double Interpolate(List<double> xs, List<double> ys, double x)
        {
            if (xs.Count == 1 || x <= xs[0]) return ys[0];
            for (int i = 1; i < xs.Count; i++)
                if (x <= xs[i])
                    return ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
            return ys[xs.Count - 1];
        }
    }

    /// <summary>The state a fluid is created in.</summary>
    public class FluidPropertyType
    {
        public double Concentration;
        public bool IsGAS;
        public double Pressure;

        public FluidPropertyType(double concentration, bool isGas, double pressure)
        {
            Concentration = concentration; IsGAS = isGas; Pressure = pressure;
        }
    }

    /// <summary>The standard fluids: tables Fluids, FluidProperties and Language of the database file.</summary>
    public class FluidDataBase
    {
        public DataSet FluidDataSet;

        public FluidDataBase(DataSet dataSet) { FluidDataSet = dataSet; }

        public Fluid CreateFluid(int fluidId, FluidPropertyType properties)
        {
            DataRow[] info = FluidDataSet.Tables["Fluids"].Select(string.Format("FluidId = {0}", fluidId));
            if (info.Length == 0)
                return null;
            Fluid fluid = new Fluid(fluidId, (string)info[0]["Name"],
                (FluidCategory)Enum.Parse(typeof(FluidCategory), (string)info[0]["Category"]),
                FluidDataSet.Tables["FluidProperties"].Select(string.Format("FluidId = {0}", fluidId)));
            fluid.Concentration = properties.Concentration;
            fluid.IsGAS = properties.IsGAS;
            fluid.Pressure = properties.Pressure;
            fluid.MolecularWeight = info[0]["MolecularWeight"] as double? ?? 0;
            return fluid;
        }

        /// <summary>
        /// A user fluid from the DataSet the fluid editor exports (Documents\SELDALIX\SSP\Fluids\Fluids.xml, element
        /// SSP/Fluid): table Info with FluidID, the name as its second column and optionally Category (LIQ, LIQVAP) and
        /// MolecularWeight (kg/kmol, for its density as a gas),
        /// and a table of samples in SI units with Temperature (°C), DensityLiquid, CpLiquid, LamLiquid, MuLiquid and
        /// for two-phase fluids BubPressure, DewPressure (Pa), LatentHeat, CpVapor, LamVapor, MuVapor. The editor's
        /// own input tables (UserSample*) are not read.
        /// </summary>
        public static Fluid CreateUserFluid(int fluidId, DataSet data, FluidPropertyType properties)
        {
            if (data == null || data.Tables["Info"] == null)
                return null;
            DataRow[] info = data.Tables["Info"].Select(string.Format("FluidID = '{0}'", fluidId));
            if (info.Length == 0)
                return null;
            DataTable samples = null;
            foreach (DataTable table in data.Tables)
                if (table.Columns.Contains("Temperature") && table.Columns.Contains("DensityLiquid") && !table.TableName.StartsWith("UserSample"))
                    samples = table;
            if (samples == null)
                return null;
            Fluid fluid = new Fluid(fluidId, info[0][1].ToString(), FluidCategory.Liquid, samples.Select());
            fluid.Concentration = properties.Concentration;
            fluid.IsGAS = properties.IsGAS;
            fluid.Pressure = properties.Pressure;
            if (info[0].Table.Columns.Contains("MolecularWeight"))
                fluid.MolecularWeight = info[0]["MolecularWeight"] as double? ?? 0;
            return fluid;
        }
    }
}

namespace SELDALIX.SSP
{
    using global::SSP.Fluids;

    public enum FluidInputTypes
    {
        Fluid, SingleFluid, Custom, Grid, Iw, Lw, Ow, Phases, Twophase, VapourQuality, Temperature, ChlorideConcentration
    }

    /// <summary>The fluid of one side of a calculation.</summary>
    [Serializable]
    public class FluidInput
    {
        public string Name;
        public string Text;
        public FluidInputTypes InputType;
        public Fluid Fluid;
        /// <summary>The user fluid's own data, when the fluid is a user fluid.</summary>
        public DataSet FluidDataSet;

        public FluidInput(FluidInputTypes inputType) { InputType = inputType; }

        public FluidInput(string name, string text, FluidInputTypes inputType) : this(inputType)
        {
            Name = name;
            Text = text;
        }

        public void CreateFluid(int fluidId, bool isGas, double pressure, double concentration)
        {
            ComboUserFluid userFluid = Fluids.AllComboFluids.FindFluid(fluidId) as ComboUserFluid;
            CreateFluid(fluidId, userFluid != null ? userFluid.Data : null, isGas, pressure, concentration);
        }

        /// <summary>userFluids: the user fluids to look in when the id is not a standard fluid.</summary>
        public void CreateFluid(int fluidId, bool isGas, double pressure, double concentration, DataSet userFluids)
        {
            CreateFluid(fluidId, userFluids, isGas, pressure, concentration);
        }

        public void CreateFluid(int fluidId, DataSet userFluid, bool isGas, double pressure, double concentration)
        {
            FluidPropertyType properties = new FluidPropertyType(concentration, isGas, pressure);
            Fluid = Database.GetDatabase().FluidDataBase.CreateFluid(fluidId, properties);
            FluidDataSet = null;
            if (Fluid == null)
            {
                Fluid = FluidDataBase.CreateUserFluid(fluidId, userFluid, properties);
                FluidDataSet = userFluid;
            }
        }

        public FluidInput Copy()
        {
            FluidInput copy = (FluidInput)MemberwiseClone();
            if (Fluid != null)
                copy.Fluid = Fluid.Clone();
            return copy;
        }

        /// <summary>The fluid's name in the printout language (its help name when not translated).</summary>
        public string GetPrintoutFluidName(string language)
        {
            if (Fluid == null)
                return string.Empty;
            Database db = Database.GetDatabase();
            if (db.PrintoutFluidLanguages.ContainsKey(language))
            {
                DataRow[] rows = db.FluidDataBase.FluidDataSet.Tables["Language"].Select(string.Format("FluidId = {0}", Fluid.FluidID));
                if (rows.Length > 0 && rows[0][db.PrintoutFluidLanguages[language]] is string)
                    return (string)rows[0][db.PrintoutFluidLanguages[language]];
            }
            return Fluid.HelpName;
        }

        /// <summary>The fluid's name with its concentration or pressure, as printed.</summary>
        public string GetPrintoutText(string language)
        {
            if (Fluid == null)
                return null;
            if (Fluid.Category == FluidCategory.Power)
                return string.Format("{0} {1}%", GetPrintoutFluidName(language), Fluid.Concentration);
            if (Fluid.IsGAS)
                return string.Format("{0} {1} bar", GetPrintoutFluidName(language), Fluid.Pressure / 100000);
            return GetPrintoutFluidName(language);
        }
    }

    [Serializable]
    public class FluidInputCollection : CollectionBase
    {
        public FluidInput this[int index] { get { return (FluidInput)List[index]; } }
        public void Add(FluidInput fluidInput) { List.Add(fluidInput); }
    }

    /// <summary>An entry of the fluid lists: a fluid or a group of them.</summary>
    [Serializable]
    public class ComboFluidGeneric
    {
        public int ID;
        public string Name;
        public override string ToString() { return Name; }
    }

    [Serializable]
    public class ComboFluid : ComboFluidGeneric
    {
        /// <summary>LIQ, LIQ2, CONC (asks for a concentration), LIQVAP (liquid or vapour) or VAP.</summary>
        public string Category;
        public string ConcentrationType;
        public double ConcentrationMin, ConcentrationMax;
        public double PressureMin, PressureMax;
        public bool IsGrid;
    }

    /// <summary>A fluid of the user's own, with the data the fluid editor saved.</summary>
    [Serializable]
    public class ComboUserFluid : ComboFluid
    {
        public DataSet Data;

        public ComboUserFluid(DataSet data)
        {
            Data = data;
            DataRow info = data.Tables["Info"].Rows[0];
            ID = Convert.ToInt32(info["FluidID"]);
            Name = info[1].ToString();
            Category = info.Table.Columns.Contains("Category") ? info["Category"].ToString() : "LIQ";
            PressureMax = 10000000;
        }
    }

    [Serializable]
    public class ComboFluidGroup : ComboFluidGeneric
    {
        public ComboFluidCollection Fluids = new ComboFluidCollection();
        public ComboFluidGroup(string name) { Name = name; }
    }

    [Serializable]
    public class ComboFluidCollection : CollectionBase
    {
        public ComboFluidGeneric this[int index] { get { return (ComboFluidGeneric)List[index]; } }
        public void Add(ComboFluidGeneric fluid) { List.Add(fluid); }

        public ComboFluid FindFluid(string name) { return Find(f => f.Name == name); }
        public ComboFluid FindFluid(int id) { return Find(f => f.ID == id); }

        private ComboFluid Find(Predicate<ComboFluid> match)
        {
            foreach (ComboFluidGeneric item in List)
            {
                ComboFluid fluid = item is ComboFluidGroup ? ((ComboFluidGroup)item).Fluids.Find(match) : item as ComboFluid;
                if (fluid != null && match(fluid))
                    return fluid;
            }
            return null;
        }
    }

    /// <summary>The fluid lists: standard fluids by group, then the user's fluids (Documents\SELDALIX\SSP\Fluids\*.xml).</summary>
    public static class Fluids
    {
        public delegate void FluidEventHandler();
        public static event FluidEventHandler FluidsUpdated;

        private static string s_ActiveLanguage = "en";
        private static ComboFluidCollection s_ComboFluids;

        /// <summary>The language the fluid names are listed in.</summary>
        public static string ActiveLanguage
        {
            get { return s_ActiveLanguage; }
            set
            {
                if (value != s_ActiveLanguage)
                    s_ComboFluids = null;
                s_ActiveLanguage = value;
            }
        }

        public static ComboFluidCollection AllComboFluids
        {
            get
            {
                if (s_ComboFluids == null)
                    s_ComboFluids = BuildComboFluids();
                return s_ComboFluids;
            }
        }

        /// <summary>The lists read anew from the database and the user's fluid files.</summary>
        public static ComboFluidCollection AllComboFluidsForced
        {
            get
            {
                s_ComboFluids = BuildComboFluids();
                return s_ComboFluids;
            }
        }

        public static void LoadFluids()
        {
            s_ComboFluids = BuildComboFluids();
            if (FluidsUpdated != null)
                FluidsUpdated();
        }

        private static ComboFluidCollection BuildComboFluids()
        {
            Database db = Database.GetDatabase();
            DataSet data = db.FluidDataBase.FluidDataSet;
            string nameColumn = db.PrintoutFluidLanguages.ContainsKey(s_ActiveLanguage) ? db.PrintoutFluidLanguages[s_ActiveLanguage] : null;
            ComboFluidCollection all = new ComboFluidCollection();
            Dictionary<int, ComboFluidGroup> groups = new Dictionary<int, ComboFluidGroup>();
            foreach (DataRow row in data.Tables["Fluids"].Rows)
            {
                int groupId = Convert.ToInt32(row["GroupId"]);
                ComboFluidGroup group;
                if (!groups.TryGetValue(groupId, out group))
                {
                    group = new ComboFluidGroup((string)row["GroupName"]);
                    group.ID = groupId;
                    groups[groupId] = group;
                    all.Add(group);
                }
                ComboFluid fluid = new ComboFluid();
                fluid.ID = Convert.ToInt32(row["FluidId"]);
                fluid.Name = (string)row["Name"];
                DataRow[] names = data.Tables["Language"].Select(string.Format("FluidId = {0}", fluid.ID));
                if (nameColumn != null && names.Length > 0 && names[0][nameColumn] is string)
                    fluid.Name = (string)names[0][nameColumn];
                fluid.Category = (string)row["ComboCategory"];
                fluid.ConcentrationType = row["ConcentrationType"] as string;
                fluid.ConcentrationMin = Convert.ToDouble(row["ConcentrationMin"]);
                fluid.ConcentrationMax = Convert.ToDouble(row["ConcentrationMax"]);
                fluid.PressureMin = Convert.ToDouble(row["PressureMin"]);
                fluid.PressureMax = Convert.ToDouble(row["PressureMax"]);
                fluid.IsGrid = Convert.ToBoolean(row["IsGrid"]);
                group.Fluids.Add(fluid);
            }

            ComboFluidGroup userFluids = new ComboFluidGroup("My Fluids");
            string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SELDALIX"), Path.Combine("SSP", "Fluids"));
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(file);
                    foreach (XmlNode node in doc.SelectNodes("SSP/Fluid"))
                    {
                        DataSet fluidData = new DataSet();
                        fluidData.ReadXml(new MemoryStream(Encoding.UTF8.GetBytes(node.InnerXml)));
                        if (fluidData.Tables["Info"] != null && fluidData.Tables["Info"].Rows.Count > 0)
                            userFluids.Fluids.Add(new ComboUserFluid(fluidData));
                    }
                }
            }
            if (userFluids.Fluids.Count > 0)
                all.Add(userFluids);
            return all;
        }
    }
}
