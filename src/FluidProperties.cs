using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Fluid Properties: the properties the engine gives a fluid (at a concentration and pressure) over a
    /// range of temperatures, in the default units of the measuring system.
    /// </summary>
    internal class FluidProperties : Form
    {
        private ComboBox cbFluid;
        private TextBox tbConcentration;
        private TextBox tbPressure;
        private CheckBox chkGas;
        private TextBox tbTempFrom;
        private TextBox tbTempTo;
        private TextBox tbTempStep;
        private Button btnShow;
        private DataGridView gvProperties;
        private DataSet m_UserFluid;
        private DataTable m_Properties;

        public FluidProperties()
        {
            InitializeComponent();
            foreach (ComboFluidGeneric item in Fluids.AllComboFluids)
            {
                ComboFluidGroup group = item as ComboFluidGroup;
                if (group == null)
                    cbFluid.Items.Add(item);
                else
                    foreach (ComboFluidGeneric fluid in group.Fluids)
                        cbFluid.Items.Add(fluid);
            }
            if (cbFluid.Items.Count > 0)
                cbFluid.SelectedIndex = 0;
        }

        /// <summary>
        /// The properties shown: a row per temperature, a column per property (header with its unit).
        /// </summary>
        internal DataTable PropertiesTable
        {
            get { return m_Properties; }
        }

        /// <summary>
        /// Shows the properties of a standard fluid at the concentration (%) and pressure (Pa).
        /// </summary>
        public void LoadFluid(int fluidId, double concentration, double pressure)
        {
            LoadFluid(fluidId, concentration, pressure, null);
        }

        /// <summary>
        /// Shows the properties of a fluid; a user fluid comes with its own data.
        /// </summary>
        public void LoadFluid(int fluidId, double concentration, double pressure, DataSet fluidDataSet)
        {
            ComboFluid found = null;
            foreach (ComboFluid fluid in cbFluid.Items)
                if (fluid.ID == fluidId)
                    found = fluid;
            // A user fluid of a saved calculation need not be among the user's fluid files.
            if (found == null && fluidDataSet != null)
                cbFluid.Items.Add(found = new ComboUserFluid(fluidDataSet));
            cbFluid.SelectedItem = found;
            m_UserFluid = fluidDataSet;
            tbConcentration.Text = concentration.ToString(CultureInfo.CurrentCulture);
            tbPressure.Text = Unit("Pressure").ConvertFromSI(pressure).ToString("0.###", CultureInfo.CurrentCulture);
            ShowProperties();
        }

        /// <summary>
        /// Lists the chosen fluid's properties from the engine at each temperature of the range.
        /// </summary>
        internal void ShowProperties()
        {
            ComboFluid comboFluid = cbFluid.SelectedItem as ComboFluid;
            if (comboFluid == null)
                return;
            double concentration, pressure, from, to, step;
            if (!double.TryParse(tbConcentration.Text, out concentration) || !double.TryParse(tbPressure.Text, out pressure)
                || !double.TryParse(tbTempFrom.Text, out from) || !double.TryParse(tbTempTo.Text, out to)
                || !double.TryParse(tbTempStep.Text, out step) || step <= 0)
            {
                MessageBox.Show(Translate("InvalidInput", "Enter numbers for the concentration, pressure and temperatures."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            FluidInput input = new FluidInput(FluidInputTypes.Fluid);
            DataSet userFluid = comboFluid is ComboUserFluid ? ((ComboUserFluid)comboFluid).Data : m_UserFluid;
            input.CreateFluid(comboFluid.ID, userFluid, chkGas.Checked, Unit("Pressure").ConvertToSI(pressure), concentration);
            global::SSP.Fluids.Fluid fluid = input.Fluid;

            bool twoPhase = comboFluid.Category == "LIQVAP" || comboFluid.Category == "VAP";
            List<KeyValuePair<string, Func<double, double>>> properties = new List<KeyValuePair<string, Func<double, double>>>();
            properties.Add(Property("Density", "Density", fluid.Density));
            properties.Add(Property("Specific heat", "Heat capacity", fluid.SpecificHeat));
            properties.Add(Property("Thermal conductivity", "Thermal conductivity", fluid.Conductivity));
            properties.Add(Property("Dynamic viscosity", "Viscosity", fluid.Viscosity));
            if (twoPhase)
            {
                properties.Add(Property("Latent heat", "Latent heat", fluid.LatHeat));
                properties.Add(Property("Saturation pressure", "Pressure", fluid.DewPressure));
            }

            Unit temperatureUnit = Unit("Temperatures");
            m_Properties = new DataTable(comboFluid.Name);
            m_Properties.Columns.Add(string.Format("{0} [{1}]", Translate("Temperature", "Temperature"), temperatureUnit.Name), typeof(double));
            foreach (KeyValuePair<string, Func<double, double>> property in properties)
                m_Properties.Columns.Add(property.Key, typeof(double));
            for (double t = from; t <= to + step / 1000; t += step)
            {
                DataRow row = m_Properties.NewRow();
                row[0] = t;
                double celsius = temperatureUnit.ConvertToSI(t);
                for (int i = 0; i < properties.Count; i++)
                    row[i + 1] = Math.Round(properties[i].Value(celsius), 6);
                m_Properties.Rows.Add(row);
            }
            gvProperties.DataSource = m_Properties;
        }

        /// <summary>
        /// A property column: its header with the default unit, and the engine's value converted to it.
        /// </summary>
        private KeyValuePair<string, Func<double, double>> Property(string name, string unitGroup, Func<double, double> siValue)
        {
            Unit unit = Unit(unitGroup);
            return new KeyValuePair<string, Func<double, double>>(string.Format("{0} [{1}]", Translate(name.Replace(" ", ""), name), unit.Name),
                delegate(double celsius) { return unit.ConvertFromSI(siValue(celsius)); });
        }

        private static Unit Unit(string unitGroup)
        {
            UnitGroup group = Units.AllUnitGroups[unitGroup];
            return Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric ? group.MetricDefault : group.USDefault;
        }

        private static string Translate(string key, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.FluidProperties." + key, Settings.Default.WorkingLanguage, defaultText);
        }

        private void cbFluid_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboFluid fluid = cbFluid.SelectedItem as ComboFluid;
            if (fluid == null)
                return;
            m_UserFluid = null;
            tbConcentration.Enabled = fluid.Category == "CONC";
            if (!tbConcentration.Enabled)
                tbConcentration.Text = "0";
            else
                tbConcentration.Text = fluid.ConcentrationMin.ToString(CultureInfo.CurrentCulture);
            chkGas.Enabled = fluid.Category == "LIQVAP";
            chkGas.Checked = fluid.Category == "VAP";
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            ShowProperties();
        }

        private void InitializeComponent()
        {
            cbFluid = new ComboBox();
            cbFluid.DropDownStyle = ComboBoxStyle.DropDownList;
            cbFluid.Width = 220;
            cbFluid.SelectedIndexChanged += new EventHandler(cbFluid_SelectedIndexChanged);
            tbConcentration = NewTextBox("0");
            tbPressure = NewTextBox(Unit("Pressure").ConvertFromSI(100000).ToString(CultureInfo.CurrentCulture));
            chkGas = new CheckBox();
            chkGas.Text = Translate("Gas", "Gas");
            chkGas.AutoSize = true;
            tbTempFrom = NewTextBox(Unit("Temperatures").ConvertFromSI(0).ToString(CultureInfo.CurrentCulture));
            tbTempTo = NewTextBox(Unit("Temperatures").ConvertFromSI(100).ToString(CultureInfo.CurrentCulture));
            tbTempStep = NewTextBox("10");
            btnShow = new Button();
            btnShow.Text = Translate("Show", "Show");
            btnShow.Click += new EventHandler(btnShow_Click);

            FlowLayoutPanel inputs = new FlowLayoutPanel();
            inputs.Dock = DockStyle.Top;
            inputs.AutoSize = true;
            inputs.Controls.Add(NewLabel(Translate("Fluid", "Fluid")));
            inputs.Controls.Add(cbFluid);
            inputs.Controls.Add(NewLabel(Translate("Concentration", "Concentration") + " [%]"));
            inputs.Controls.Add(tbConcentration);
            inputs.Controls.Add(NewLabel(Translate("Pressure", "Pressure") + " [" + Unit("Pressure").Name + "]"));
            inputs.Controls.Add(tbPressure);
            inputs.Controls.Add(chkGas);
            inputs.SetFlowBreak(chkGas, true);
            inputs.Controls.Add(NewLabel(Translate("TemperatureFrom", "Temperature from") + " [" + Unit("Temperatures").Name + "]"));
            inputs.Controls.Add(tbTempFrom);
            inputs.Controls.Add(NewLabel(Translate("TemperatureTo", "to")));
            inputs.Controls.Add(tbTempTo);
            inputs.Controls.Add(NewLabel(Translate("TemperatureStep", "step")));
            inputs.Controls.Add(tbTempStep);
            inputs.Controls.Add(btnShow);

            gvProperties = new DataGridView();
            gvProperties.Dock = DockStyle.Fill;
            gvProperties.ReadOnly = true;
            gvProperties.AllowUserToAddRows = false;
            gvProperties.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            Controls.Add(gvProperties);
            Controls.Add(inputs);
            Text = Translate("Title", "Fluid Properties");
            Name = "FluidProperties";
            ClientSize = new Size(760, 480);
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnShow;
        }

        private static TextBox NewTextBox(string text)
        {
            TextBox textBox = new TextBox();
            textBox.Width = 60;
            textBox.Text = text;
            return textBox;
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Margin = new Padding(6, 6, 3, 3);
            return label;
        }
    }
}
