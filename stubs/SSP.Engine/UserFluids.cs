// Stand-in for the engine's user-defined fluid library (UDFLibrary), which the fluid editor calls to turn its
// sample table into a user fluid, and which can't be had here. Only what the program calls.
// The user fluid is a DataSet "UserDefinedFluid" the engine's fluid lists load (see FluidDataBase.CreateUserFluid):
// table Info (FluidID, HelpName, Category and the editor's other fields) and table Properties, the samples in SI
// units ordered on temperature, which the engine interpolates. A single-phase (LIQ) fluid keeps its liquid columns.
using System;
using System.Collections;
using System.Data;

namespace UDFLibrary
{
    /// <summary>The description of a user fluid.</summary>
    public class UDFInfoType
    {
        public int FluidID;
        public string HelpName, Category, ChemicalForm, Reference, ApprovedBy, Group, CommonName, ChemicalName,
            CondensedStructuralFormula, CASNumber;
        public bool Enthalpy;
        public DateTime Date;
        public double TK_Freeze, LiquidWarningVelocity, LiquidMaxVelocity, VaporWarningVelocity, VaporMaxVelocity,
            MolecularWeight, CriticalTemperature, CriticalPressure;

        public UDFInfoType(int fluidId, string helpName, string category, string chemicalForm, string reference, string approvedBy,
            string group, string commonName, string chemicalName, string condensedStructuralFormula, string casNumber, bool enthalpy,
            DateTime date, double tkFreeze, double liquidWarningVelocity, double liquidMaxVelocity, double vaporWarningVelocity,
            double vaporMaxVelocity, double molecularWeight, double criticalTemperature, double criticalPressure)
        {
            FluidID = fluidId; HelpName = helpName; Category = category; ChemicalForm = chemicalForm; Reference = reference;
            ApprovedBy = approvedBy; Group = group; CommonName = commonName; ChemicalName = chemicalName;
            CondensedStructuralFormula = condensedStructuralFormula; CASNumber = casNumber; Enthalpy = enthalpy; Date = date;
            TK_Freeze = tkFreeze; LiquidWarningVelocity = liquidWarningVelocity; LiquidMaxVelocity = liquidMaxVelocity;
            VaporWarningVelocity = vaporWarningVelocity; VaporMaxVelocity = vaporMaxVelocity; MolecularWeight = molecularWeight;
            CriticalTemperature = criticalTemperature; CriticalPressure = criticalPressure;
        }
    }

    /// <summary>Makes a user fluid of the editor's samples: columns Temperature (°C) and the properties in SI.</summary>
    public class SSPFluidEditorInterface
    {
        static readonly string[] LiquidColumns = { "Temperature", "DensityLiquid", "CpLiquid", "LamLiquid", "MuLiquid" };

        private readonly DataTable m_Samples;
        private readonly UDFInfoType m_Info;

        /// <summary>The user fluid: tables Info and Properties.</summary>
        public DataSet UDFDataSet;
        /// <summary>One double[] per column of Properties, in its column order (Temperature first).</summary>
        public ArrayList UDFPlotData;

        public SSPFluidEditorInterface(DataTable samples, UDFInfoType info)
        {
            m_Samples = samples;
            m_Info = info;
        }

        public void CreateConstants()
        {
            if (!m_Samples.Columns.Contains("Temperature"))
                throw new ArgumentException("The samples have no Temperature column");
            DataTable info = new DataTable("Info");
            object[] values = { m_Info.FluidID, m_Info.HelpName, m_Info.Category, m_Info.ChemicalForm, m_Info.Reference, m_Info.ApprovedBy,
                m_Info.Group, m_Info.CommonName, m_Info.ChemicalName, m_Info.CondensedStructuralFormula, m_Info.CASNumber, m_Info.Enthalpy,
                m_Info.Date, m_Info.TK_Freeze, m_Info.LiquidWarningVelocity, m_Info.LiquidMaxVelocity, m_Info.VaporWarningVelocity,
                m_Info.VaporMaxVelocity, m_Info.MolecularWeight, m_Info.CriticalTemperature, m_Info.CriticalPressure };
            string[] names = { "FluidID", "HelpName", "Category", "ChemicalForm", "Reference", "ApprovedBy", "Group", "CommonName",
                "ChemicalName", "CondensedStructuralFormula", "CASNumber", "Enthalpy", "Date", "TK_Freeze", "LiquidWarningVelocity",
                "LiquidMaxVelocity", "VaporWarningVelocity", "VaporMaxVelocity", "MolecularWeight", "CriticalTemperature", "CriticalPressure" };
            for (int i = 0; i < names.Length; i++)
                info.Columns.Add(names[i], values[i] == null ? typeof(string) : values[i].GetType());
            info.Rows.Add(values);

            DataTable properties = new DataTable("Properties");
            foreach (DataColumn column in m_Samples.Columns)
                if (m_Info.Category != "LIQ" || Array.IndexOf(LiquidColumns, column.ColumnName) >= 0)
                    properties.Columns.Add(column.ColumnName, typeof(double));
            DataView sorted = new DataView(m_Samples, "Temperature IS NOT NULL", "Temperature", DataViewRowState.CurrentRows);
            foreach (DataRowView row in sorted)
            {
                DataRow sample = properties.NewRow();
                foreach (DataColumn column in properties.Columns)
                    sample[column.ColumnName] = row[column.ColumnName] is DBNull ? double.NaN : Convert.ToDouble(row[column.ColumnName]);
                if (!double.IsNaN((double)sample["Temperature"]))
                    properties.Rows.Add(sample);
            }

            UDFPlotData = new ArrayList();
            foreach (DataColumn column in properties.Columns)
            {
                double[] data = new double[properties.Rows.Count];
                for (int i = 0; i < data.Length; i++)
                    data[i] = (double)properties.Rows[i][column];
                UDFPlotData.Add(data);
            }

            UDFDataSet = new DataSet("UserDefinedFluid");
            UDFDataSet.Tables.Add(info);
            UDFDataSet.Tables.Add(properties);
        }
    }
}
