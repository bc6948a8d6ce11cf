using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.Filters;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Input panel of a heat-exchanger calculation (ICalculation), the twin of
    /// ApplicationCalculation_Input: calculation type, fluids, heat exchangers and the input values
    /// in rows of side 1 and side 2, each value with its unit. Inputs are checked on every change;
    /// Calculate runs the calculation and raises OnResult.
    /// </summary>
    public class Calculation_Input : UserControl
    {
        /// <summary>
        /// Null until Calculation is assigned, and DrawGui and ValidateInputs read it without a
        /// check, so a calculation must be set before the panel is used.
        /// </summary>
        private ICalculation m_Calculation = null;
        private int m_UnitLabelWidth = 60;
        private int m_TextColumnWidth = 0;
        private int m_ColumnWidth = 60;
        private int m_RowHeight = 24;
        private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25F);
        private Button btnCalculate;
        private Size m_MinSize = new Size();
        private FlowLayoutPanel flowLPGroupInputs;
        private FlowLayoutPanel pInputsTop;
        private ExchangerTextBox tbExchanger;
        /// <summary>
        /// A running tab counter that DrawGui resets to 0. Radios, fluids, the exchanger box, the
        /// co-current box and the button each take the next number in turn.
        /// </summary>
        private int TabOrder;
        /// <summary>
        /// Set for the whole of Calculate so that a ValidateInputs call made meanwhile cannot
        /// re-enable the button.
        /// </summary>
        private bool m_IsCalculating = false;

        /// <summary>
        /// Input controls are named "Inputs_&lt;value name&gt;". chk_CheckedChanged strips
        /// InputGroup.Length + 1 characters to get the value name back, so the prefix and the
        /// separator must stay in step with GetControlName.
        /// </summary>
        private const string InputGroup = "Inputs";

        public event OnInputUnitChangeHandler OnInputUnitChange;
        public delegate void OnInputUnitChangeHandler(object sender, EventArgs e, SSPValue value);

        public delegate void OnResultEventHandler(object sender, EventArgs e, bool ClearResult);
        public event OnResultEventHandler OnResult;

        public Calculation_Input()
        {
            DoubleBuffered = true;
            flowLPGroupInputs = new FlowLayoutPanel();
            flowLPGroupInputs.Dock = DockStyle.Fill;
            flowLPGroupInputs.FlowDirection = FlowDirection.TopDown;
            flowLPGroupInputs.WrapContents = false;
            flowLPGroupInputs.AutoScroll = true;
            Controls.Add(flowLPGroupInputs);
        }

        public Size MinSize
        {
            get { return m_MinSize; }
            set { m_MinSize = value; }
        }

        /// <summary>
        /// Write-only; each assignment rebuilds the whole input panel for the new calculation.
        /// </summary>
        internal ICalculation Calculation
        {
            set
            {
                m_Calculation = value;
                DrawGui();
            }
        }

        private void DrawGui()
        {
            SuspendLayout();
            flowLPGroupInputs.Controls.Clear();
            TabOrder = 0;

            m_TextColumnWidth = 0;
            foreach (SSPValue value in m_Calculation.InputValues)
            {
                // The text column is as wide as the widest translated label plus 6 pixels of
                // padding.
                m_TextColumnWidth = Math.Max(m_TextColumnWidth, TextRenderer.MeasureText(TranslateValueText(value), m_TextFont).Width + 6);
            }
            // The minimum width holds the text column, two side columns (each a value box plus a
            // unit label), 20 pixels and a scroll bar. For example, a 120 pixel text column with a
            // 17 pixel bar gives 120 + 2 * 120 + 20 + 17 = 397. A height of 0 sets no minimum
            // height.
            m_MinSize = new Size(m_TextColumnWidth + 2 * (m_ColumnWidth + m_UnitLabelWidth) + 20 + SystemInformation.VerticalScrollBarWidth, 0);
            // The width only grows to the minimum and is never shrunk here.
            Width = Math.Max(Width, m_MinSize.Width);

            // Radio names are "radBtn" plus the calculation type text, as in the application panel.
            pInputsTop = new FlowLayoutPanel();
            pInputsTop.AutoSize = true;
            pInputsTop.Name = "pInputsTop";
            for (int i = 0; i < m_Calculation.CalculationTypes.Count; i++)
            {
                RadioButton radBtn = new RadioButton();
                radBtn.Font = m_TextFont;
                radBtn.Name = "radBtn" + m_Calculation.CalculationTypes[i].Text;
                radBtn.Text = FormTranslator.Translate("SELDALIX.SSP.Calculation_Input." + m_Calculation.CalculationTypes[i].Text, Properties.Settings.Default.WorkingLanguage, m_Calculation.CalculationTypes[i].Text);
                radBtn.Tag = m_Calculation.CalculationTypes[i];
                radBtn.AutoSize = true;
                radBtn.TabIndex = TabOrder++;
                // The current type is matched by Text, not by reference.
                radBtn.Checked = m_Calculation.CalculationTypes[i].Text == m_Calculation.CalculationType.Text;
                // The handler is attached after Checked is set, so the initial check does not fire
                // radBtn_CheckedChanged.
                radBtn.CheckedChanged += new EventHandler(radBtn_CheckedChanged);
                pInputsTop.Controls.Add(radBtn);
            }
            flowLPGroupInputs.Controls.Add(pInputsTop);
            flowLPGroupInputs.Controls.Add(CreateFluidGroup(m_Calculation.FluidInputs));
            // This assigns tbExchanger, which ValidateInputs dereferences.
            flowLPGroupInputs.Controls.Add(CreateHeatExchangerGroup());
            flowLPGroupInputs.Controls.Add(CreateInputGroup());

            btnCalculate = new Button();
            btnCalculate.Name = "btnCalculate";
            btnCalculate.Size = new Size(140, 27);
            // The leading "&" makes the first letter of the translated text the button's access
            // key.
            btnCalculate.Text = "&" + FormTranslator.Translate("SELDALIX.SSP.Calculation_Input.Calculate", Properties.Settings.Default.WorkingLanguage, "Calculate");
            btnCalculate.UseVisualStyleBackColor = true;
            btnCalculate.TabIndex = TabOrder++;
            btnCalculate.Click += new EventHandler(btnCalculate_Click);
            flowLPGroupInputs.Controls.Add(btnCalculate);
            ResumeLayout();
            // This must run after the button and tbExchanger exist and after every control is in
            // flowLPGroupInputs, because error marking finds the input controls by name inside
            // that panel.
            ValidateInputs();
        }

        private string TranslateValueText(SSPValue value)
        {
            // The translation key is "<full calculation type name>.<value name>.Text", with the
            // value's own Text as fallback.
            return FormTranslator.Translate(string.Format("{0}.{1}.Text", m_Calculation.GetType().ToString(), value.Name), Properties.Settings.Default.WorkingLanguage, value.Text);
        }

        private GroupBox CreateGroup(string name, string text, TableLayoutPanelEX table)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = name;
            groupBox.Text = text;
            // The group is the minimum width less the scroll bar and a 10 pixel margin, e.g. 397 -
            // 17 - 10 = 370.
            groupBox.Width = m_MinSize.Width - SystemInformation.VerticalScrollBarWidth - 10;
            // One row height per table row plus one more for the group caption, e.g. 3 rows at 24
            // give 96.
            groupBox.Height = table.RowCount * m_RowHeight + m_RowHeight;
            table.Dock = DockStyle.Fill;
            groupBox.Controls.Add(table);
            return groupBox;
        }

        private TableLayoutPanelEX CreateTable(int columnCount)
        {
            TableLayoutPanelEX newTable = new TableLayoutPanelEX();
            newTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            newTable.ColumnCount = columnCount;
            // Column 0 holds the labels. Every further column holds one value box plus its unit
            // label.
            newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_TextColumnWidth));
            for (int column = 1; column < columnCount; column++)
            {
                newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_ColumnWidth + m_UnitLabelWidth));
            }
            return newTable;
        }

        private void AddRow(TableLayoutPanelEX table)
        {
            // Callers add their controls at the current RowCount and only then call this, so the
            // new row is the one just filled.
            table.RowCount++;
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, m_RowHeight));
        }

        private Label CreateLabel(string name, string text)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Font = m_TextFont;
            lbl.Name = name;
            lbl.Text = text;
            lbl.TextAlign = ContentAlignment.MiddleLeft;
            lbl.Dock = DockStyle.Left;
            return lbl;
        }

        private Control CreateFluidGroup(FluidInputCollection fluidInputCollection)
        {
            TableLayoutPanelEX newTable = CreateTable(2);
            // The fluid and exchanger boxes span the width of both side columns.
            newTable.ColumnStyles[1].Width = 2 * (m_ColumnWidth + m_UnitLabelWidth);
            for (int i = 0; i < fluidInputCollection.Count; i++)
            {
                FluidTextBox fti = new FluidTextBox(fluidInputCollection[i]);
                fti.Name = fluidInputCollection[i].Name + "Textbox";
                fti.Dock = DockStyle.Fill;
                fti.Margin = new Padding(1, 3, 3, 3);
                fti.AvailableFluids = Fluids.AllComboFluids;
                fti.IsComboBox = true;
                fti.TabIndex = TabOrder++;
                // A width of 0 leaves the width unlimited and caps only the height at 21.
                fti.MaximumSize = new Size(0, 21);
                fti.FluidSelected += new FluidSelectedDelegate(fluid_FluidSelected);
                fti.Leave += new EventHandler(textBox_Leave);
                newTable.Controls.Add(CreateLabel(fluidInputCollection[i].Name, fluidInputCollection[i].Text), 0, newTable.RowCount);
                newTable.Controls.Add(fti, 1, newTable.RowCount);
                AddRow(newTable);
            }
            return CreateGroup("FluidGroup", FormTranslator.Translate("SELDALIX.SSP.Text.Fluids", Properties.Settings.Default.WorkingLanguage, "Fluids"), newTable);
        }

        private Control CreateHeatExchangerGroup()
        {
            TableLayoutPanelEX newTable = CreateTable(2);
            newTable.ColumnStyles[1].Width = 2 * (m_ColumnWidth + m_UnitLabelWidth);
            tbExchanger = new ExchangerTextBox(m_Calculation.HeatExchangers, m_Calculation.ValidHeatExchangers);
            tbExchanger.Name = GetControlName(InputGroup, "Heatexchanger");
            tbExchanger.Dock = DockStyle.Fill;
            tbExchanger.Margin = new Padding(1, 2, 1, 2);
            tbExchanger.TabIndex = TabOrder++;
            tbExchanger.Leave += new EventHandler(textBox_Leave);
            // Closing the exchanger popup revalidates just as leaving the box does.
            tbExchanger.PopupClosed += new EventHandler(textBox_Leave);
            newTable.Controls.Add(CreateLabel("lblHeatexchanger", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Properties.Settings.Default.WorkingLanguage, "Heat exchanger")), 0, 0);
            newTable.Controls.Add(tbExchanger, 1, 0);
            AddRow(newTable);

            CheckBox chkCoCurrent = new CheckBox();
            chkCoCurrent.Name = "chkCoCurrent";
            chkCoCurrent.Text = FormTranslator.Translate("SELDALIX.SSP.TwoStage.CoCurrent.Text", Properties.Settings.Default.WorkingLanguage, "Co Current");
            chkCoCurrent.Font = m_TextFont;
            chkCoCurrent.AutoSize = true;
            chkCoCurrent.TabIndex = TabOrder++;
            chkCoCurrent.Checked = m_Calculation.CoCurrent;
            chkCoCurrent.CheckedChanged += new EventHandler(chkCoCurrent_CheckedChanged);
            // The co-current box goes in row 1 under the exchanger box, and its label column stays
            // empty.
            newTable.Controls.Add(chkCoCurrent, 1, 1);
            AddRow(newTable);
            return CreateGroup("HeatExchangerGroup", FormTranslator.Translate("SELDALIX.SSP.Text.HeatExchanger", Properties.Settings.Default.WorkingLanguage, "Heat exchanger"), newTable);
        }

        /// <summary>
        /// One row per input Index: its label, then the values of side 1 and side 2 (a value
        /// without a column goes under side 1).
        /// </summary>
        private Control CreateInputGroup()
        {
            TableLayoutPanelEX newTable = CreateTable(3);
            // Indexed by SideColumn (1 or 2). Slot 0 is the label column and is never filled, so
            // the header loop starts at 1.
            Column[] columns = new Column[3];
            foreach (SSPValue value in m_Calculation.InputValues)
            {
                if (value.Column != null)
                    columns[SideColumn(value.Column)] = value.Column;
            }
            for (int i = 1; i < columns.Length; i++)
            {
                if (columns[i] != null)
                    newTable.Controls.Add(CreateLabel(GetControlName(InputGroup, columns[i].Name) + "_Lbl", columns[i].Text), i, 0);
            }
            AddRow(newTable);

            // The sentinel makes the first value always open a row. Because the values are sorted
            // on Index, values of equal Index are adjacent and share one row, labelled with the
            // text of the first of them.
            int lastIndex = int.MinValue;
            SSPValueCollection values = m_Calculation.InputValues.SortedOnIndex;
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i].Index != lastIndex)
                {
                    lastIndex = values[i].Index;
                    newTable.Controls.Add(CreateLabel(GetControlName(InputGroup, values[i].Name) + "_Lbl", TranslateValueText(values[i])), 0, newTable.RowCount);
                    AddRow(newTable);
                }
                Control control = CreateControl(values[i]);
                if (control != null)
                    newTable.Controls.Add(control, SideColumn(values[i].Column), newTable.RowCount - 1);
            }
            return CreateGroup(InputGroup, FormTranslator.Translate("SELDALIX.SSP.Text.Inputs", Properties.Settings.Default.WorkingLanguage, "Inputs"), newTable);
        }

        /// <summary>
        /// The table column of a value's side, read from its column's Index as the application
        /// input reads it (10 side 1, 20 side 2); no column is side 1.
        /// </summary>
        private static int SideColumn(Column column)
        {
            // Only Index 20 maps to side 2. Every other Index, and a missing column, maps to side
            // 1.
            return column != null && column.Index == 20 ? 2 : 1;
        }

        private Control CreateControl(SSPValue sSPValue)
        {
            switch (sSPValue.ControlType)
            {
                case "CheckBox":
                    CheckBox chk = new CheckBox();
                    chk.Name = GetControlName(InputGroup, sSPValue.Name);
                    chk.AutoSize = true;
                    // Input values take the current counter plus their own TabIndex without
                    // advancing the counter.
                    chk.TabIndex = TabOrder + sSPValue.TabIndex;
                    // Value is nullable, so a missing value leaves the box unchecked.
                    // chk_CheckedChanged writes back SIValue 1 or 0.
                    chk.Checked = sSPValue.Value > 0;
                    chk.CheckedChanged += new EventHandler(chk_CheckedChanged);
                    return chk;
                case "TextBoxWithUnit":
                    TextBoxWithUnitDynamic tbu = new TextBoxWithUnitDynamic();
                    tbu.Name = GetControlName(InputGroup, sSPValue.Name);
                    tbu.UnitLabelWidth = m_UnitLabelWidth;
                    tbu.ValueInputWidth = m_ColumnWidth;
                    tbu.Value = sSPValue;
                    tbu.TabIndex = TabOrder + sSPValue.TabIndex;
                    // Disabled values stay visible but are read-only and skipped by Tab.
                    tbu.ReadOnly = sSPValue.Disabled;
                    tbu.TabStop = !sSPValue.Disabled;
                    tbu.Dock = DockStyle.Left;
                    tbu.Margin = new Padding(1, 2, 1, 1);
                    tbu.OnValueChange += new TextBoxWithUnitDynamic.OnValueChanged(tbu_OnValueChange);
                    tbu.OnInputUnitChange += new TextBoxWithUnitDynamic.OnInputUnitChangeHandler(tbu_OnInputUnitChange);
                    tbu.Validating += new CancelEventHandler(tbu_Validating);
                    return tbu;
            }
            // Any other ControlType gets no control, but its row label is still shown.
            return null;
        }

        private string GetControlName(string groupName, string sspValueName)
        {
            return string.Format("{0}_{1}", groupName, sspValueName);
        }

        private Control GetControlByName(string sspValueName)
        {
            // The search goes recursively through all nested groups and tables, and the first
            // match is used.
            Control[] found = flowLPGroupInputs.Controls.Find(GetControlName(InputGroup, sspValueName), true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// The button is enabled only when no calculation runs, the calculation's own check of
        /// the inputs passes, every fluid is chosen and at least one heat exchanger is selected.
        /// Inputs with a message get a red background and the message as tooltip.
        /// </summary>
        private bool ValidateInputs()
        {
            // The calculation must also be a CalculationMethod, otherwise this cast throws.
            bool inputValid = ((CalculationMethod)m_Calculation).ValidateInputInstance();
            // The &= does not short-circuit, so the tooltips and colours are refreshed even when
            // the first check has already failed.
            inputValid &= !SetErrorToolTipForControls(m_Calculation.InputValues);
            foreach (FluidInput fi in m_Calculation.FluidInputs)
            {
                if (fi.Fluid == null)
                    inputValid = false;
            }
            // An empty exchanger list counts as invalid even when ValidExchangers is true.
            if (!m_Calculation.HeatExchangers.ValidExchangers || m_Calculation.HeatExchangers.Count < 1)
            {
                tbExchanger.BackColor = Color.LightCoral;
                tbExchanger.ToolTipWarning = m_Calculation.HeatExchangers.WarningText;
                inputValid = false;
            }
            else
            {
                tbExchanger.BackColor = SystemColors.Window;
                tbExchanger.ToolTipWarning = "";
            }
            btnCalculate.Enabled = inputValid && !m_IsCalculating;
            return btnCalculate.Enabled;
        }

        /// <summary>
        /// The tooltip of an input names the rule it breaks, e.g. "Exact 3 of the following
        /// inputs: Heat load, Flow", or its extra message when it breaks no rule.
        /// </summary>
        private bool SetErrorToolTipForControls(SSPValueCollection sspValues)
        {
            bool isInputWithError = false;
            string calculationFullName = m_Calculation.GetType().ToString();
            string language = Properties.Settings.Default.WorkingLanguage;
            foreach (SSPValue sspValue in sspValues)
            {
                TextBoxWithUnitDynamic ctrl = GetControlByName(sspValue.Name) as TextBoxWithUnitDynamic;
                if (sspValue.ValidationMsgList.Count > 0 || sspValue.ExtraValidationMessage != string.Empty)
                {
                    StringBuilder tooltip = new StringBuilder();
                    foreach (ValidationMessage vm in sspValue.ValidationMsgList)
                    {
                        // The heading comes only from the first validation message. Its key ends
                        // in "From" for Amin. The English fallback already holds the count, while
                        // a translation may place it with {0}.
                        if (tooltip.Length == 0)
                        {
                            tooltip.Append(string.Format(FormTranslator.Translate(
                                string.Format("{0}.CheckInputs.{1}Values{2}", calculationFullName, vm.ValidationOperation.ToString(), vm.ValidationOperation == ValidationMessage.Operation.Amin ? "From" : string.Empty),
                                language, string.Format("{0} {1} of the following inputs: ", vm.ValidationOperation.ToString(), vm.NoOfValues)), vm.NoOfValues));
                        }
                        foreach (SSPValue possibleInput in vm.PossibleInputs)
                        {
                            string inputText = TranslateValueText(possibleInput);
                            // A name already present in the text is not appended again, so an
                            // input named by several rules appears once.
                            if (!tooltip.ToString().Contains(inputText))
                            {
                                // No comma is added directly after the ": " of the heading.
                                if (!tooltip.ToString().EndsWith(": "))
                                    tooltip.Append(", ");
                                tooltip.Append(inputText);
                            }
                        }
                    }
                    if (tooltip.Length == 0)
                        tooltip.Append(sspValue.ExtraValidationMessage);
                    // Values without a TextBoxWithUnitDynamic (for example check boxes) still
                    // count as errors but get no colour or tooltip.
                    if (ctrl != null)
                    {
                        ctrl.Alarm = Color.LightCoral;
                        ctrl.ToolTipWarning = tooltip.ToString();
                    }
                    isInputWithError = true;
                }
                else if (ctrl != null)
                {
                    ctrl.Alarm = SystemColors.Window;
                    ctrl.ToolTipWarning = "";
                }
            }
            return isInputWithError;
        }

        /// <summary>
        /// Runs the calculation, keeps the NumberOfResults best results (lowest price factor),
        /// gives each result its product data (XPC of the model, overridden by the XPC filters)
        /// and raises OnResult: ClearResult is true when there is no result.
        /// </summary>
        internal void Calculate()
        {
            m_IsCalculating = true;
            btnCalculate.Enabled = false;
            try
            {
                Application.UseWaitCursor = true;
                m_Calculation.Calculate();
                LimitResults();
                foreach (CalculationResult cr in m_Calculation.Results)
                {
                    // An existing HeatExchangerData on the result is reused. Anything else is
                    // replaced by a new one.
                    HeatExchangerData ud = cr.UserData as HeatExchangerData ?? new HeatExchangerData();
                    // Only non-empty model parts overwrite the data. XpcExecution below is copied
                    // even when empty.
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcClass)) ud.XpcClass = cr.HeatExchanger.XpcClass;
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcType)) ud.XpcType = cr.HeatExchanger.XpcType;
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcSize)) ud.XpcSize = cr.HeatExchanger.XpcSize;
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcMaterial)) ud.XpcMaterial = cr.HeatExchanger.XpcMaterial;
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcSubtype)) ud.XpcSubtype = cr.HeatExchanger.XpcSubtype;
                    if (!string.IsNullOrEmpty(cr.HeatExchanger.XpcPressure)) ud.XpcPressure = cr.HeatExchanger.XpcPressure;
                    ud.XpcExecution = cr.HeatExchanger.XpcExecution;
                    // Passes is null when the output or its SI value is missing. Otherwise the SI
                    // value is truncated to int, e.g. 2.7 gives 2.
                    ud.Passes = cr.OutputValues["Passes"] == null || cr.OutputValues["Passes"].SIValue == null ? (int?)null : (int)cr.OutputValues["Passes"].SIValue.Value;
                    ud.CalculationResult = cr;
                    cr.UserData = ud;
                    // Filters run after the model values, so a non-empty filter part wins, and a
                    // later filter overrides an earlier one.
                    foreach (IFilter filter in m_Calculation.Filters)
                    {
                        if (filter is IFilterXPC)
                            AssignXpcFromFilter(cr, (IFilterXPC)filter);
                    }
                }
            }
            catch (DesignIncorrectParametersException Exc)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ParameterAreNotCorrectForADesignCalculation", Properties.Settings.Default.WorkingLanguage, "Parameters are not correct for a design calculation") + "! " + Exc.Message);
            }
            finally
            {
                Application.UseWaitCursor = false;
                m_IsCalculating = false;
            }

            // This is also reached after the caught exception, so an empty result then shows the
            // no-solution message as well.
            if (m_Calculation.Results.Count == 0)
            {
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.NoSolutionFound", Properties.Settings.Default.WorkingLanguage, "No solution found") + "!");
            }
            if (OnResult != null)
            {
                OnResult(this, new EventArgs(), m_Calculation.Results.Count == 0);
            }
            // Runs after m_IsCalculating is cleared, so the button can be enabled again.
            ValidateInputs();
        }

        /// <summary>Keeps the NumberOfResults results of the lowest price factor, in their order.</summary>
        private void LimitResults()
        {
            List<CalculationResult> byPrice = new List<CalculationResult>(m_Calculation.Results);
            // Nullable.Compare puts a missing price factor before every priced result, so unpriced
            // results are kept first.
            byPrice.Sort((a, b) => Nullable.Compare(a.OutputValues["PF"].SIValue, b.OutputValues["PF"].SIValue));
            // Everything from position NumberOfResults on is removed. For example, with 5 allowed
            // and 8 results, the 3 highest price factors go. The survivors keep their order in
            // Results.
            for (int i = Properties.Settings.Default.NumberOfResults; i < byPrice.Count; i++)
            {
                m_Calculation.Results.Remove(byPrice[i]);
            }
        }

        private void AssignXpcFromFilter(CalculationResult cr, IFilterXPC filterXPC)
        {
            HeatExchangerData ud = (HeatExchangerData)cr.UserData;
            if (!string.IsNullOrEmpty(filterXPC.XpcClass)) ud.XpcClass = filterXPC.XpcClass;
            if (!string.IsNullOrEmpty(filterXPC.XpcType)) ud.XpcType = filterXPC.XpcType;
            if (!string.IsNullOrEmpty(filterXPC.XpcSize)) ud.XpcSize = filterXPC.XpcSize;
            if (!string.IsNullOrEmpty(filterXPC.XpcMaterial)) ud.XpcMaterial = filterXPC.XpcMaterial;
            if (!string.IsNullOrEmpty(filterXPC.XpcSubtype)) ud.XpcSubtype = filterXPC.XpcSubtype;
            if (!string.IsNullOrEmpty(filterXPC.XpcExecution)) ud.XpcExecution = filterXPC.XpcExecution;
            if (!string.IsNullOrEmpty(filterXPC.XpcPressure)) ud.XpcPressure = filterXPC.XpcPressure;
            if (!string.IsNullOrEmpty(filterXPC.Factory)) ud.Factory = filterXPC.Factory;
            if (!string.IsNullOrEmpty(filterXPC.Warehouse)) ud.Warehouse = filterXPC.Warehouse;
        }

        private void radBtn_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on the radio being unchecked too, and only the newly checked
            // one applies its type.
            if (((RadioButton)sender).Checked)
            {
                // The Tag set in DrawGui holds the CalculationType. The `as` cast gives null for
                // anything else.
                m_Calculation.CalculationType = ((RadioButton)sender).Tag as CalculationType;
                ValidateInputs();
            }
        }

        private void chkCoCurrent_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the flow direction does not revalidate.
            m_Calculation.CoCurrent = ((CheckBox)sender).Checked;
        }

        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            // The control name minus "Inputs_" is the value name, e.g. "Inputs_X" gives "X".
            SSPValue sspValue = m_Calculation.InputValues[((Control)sender).Name.Substring(InputGroup.Length + 1)];
            sspValue.SIValue = ((CheckBox)sender).Checked ? 1 : 0;
            ValidateInputs();
        }

        private void tbu_OnValueChange(object sender, EventArgs e)
        {
            SSPValue val = ((TextBoxWithUnitDynamic)sender).Value;
            // Only the upper bound is enforced here: a value above Max is replaced with Max.
            if (val.Max.HasValue && val.Value.HasValue && val.Value > val.Max)
            {
                ((TextBoxWithUnitDynamic)sender).TextValue = val.Max.Value.ToString();
            }
            ValidateInputs();
        }

        private void tbu_OnInputUnitChange(object sender, EventArgs e, SSPValue value)
        {
            if (OnInputUnitChange != null)
            {
                OnInputUnitChange(sender, e, value);
            }
        }

        private void tbu_Validating(object sender, CancelEventArgs e)
        {
            ValidateInputs();
        }

        private void fluid_FluidSelected(object sender, FluidSelectedEventArgs e)
        {
            ValidateInputs();
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            ValidateInputs();
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            Calculate();
        }
    }
}
