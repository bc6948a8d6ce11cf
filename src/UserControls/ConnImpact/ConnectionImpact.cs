using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls.TwoPhaseFlMap;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Connection Impact: for the selected result, one row per port of the chosen connection layout, where a
    /// nozzle neck diameter and a connection article are picked; each complete row is calculated (pressure
    /// drop, velocity, warnings, and for two-phase sides a point on the flow map). Print adds the connection
    /// pressure drops to the calculation's printout.
    /// </summary>
    internal class ConnectionImpact : UserControl
    {
        private ImpactData m_ImpactData;
        private CalculationBase m_Calculation;
        private MainForm m_Parent;
        private bool m_ExecuteClose;
        private List<SelectorData> m_Selectors = new List<SelectorData>();
        /// <summary>
        /// This holds only the rows of the current layout; it is cleared whenever a new layout is
        /// built.
        /// </summary>
        private Dictionary<SelectorData, Label[]> m_ResultLabels = new Dictionary<SelectorData, Label[]>();

        private Label lblHeader;
        private ComboBox cbMaterial;
        private ComboBox cbPressure;
        private ComboBox cbLayout;
        private Button btnPrint;
        private TableLayoutPanel tlpSelectors;
        private ConnectionWarnings connectionWarnings;
        private TwoPhaseFlowMap twoPhaseFlowMap;
        private ToolTip toolTip;

        public ConnectionImpact(CalculationResult result, CalculationBase calc, MainForm parent)
        {
            m_Calculation = calc;
            m_Parent = parent;
            InitializeComponent();

            // The flow map only has points for the evaporating or condensing side.
            twoPhaseFlowMap.Visible = result != null && (result.CalculationMethod.StartsWith("Evaporator") || result.CalculationMethod.StartsWith("Condenser"));

            m_ImpactData = new ImpactData(result, calc, connectionWarnings, twoPhaseFlowMap);
            // The connection articles load after the base articles; until then the state reports them missing.
            if (result != null)
                m_ImpactData.LoadData();
            // On failure the combo boxes stay unbound and no handlers are attached; the host must
            // read ExecuteClose and close the form.
            if (m_ImpactData.State != IMPACTDATA_STATE.OK)
            {
                MessageBox.Show(m_ImpactData.ErrorMessage, Translate("Title", "Connection Impact"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                m_ExecuteClose = true;
                return;
            }

            lblHeader.Text = m_ImpactData.Header;
            cbMaterial.DataSource = m_ImpactData.Materials;
            cbPressure.DataSource = m_ImpactData.Pressures;
            cbLayout.DataSource = m_ImpactData.ConnectionLayouts;
            cbMaterial.SelectionChangeCommitted += new EventHandler(cbMaterial_SelectionChangeCommitted);
            cbPressure.SelectionChangeCommitted += new EventHandler(cbPressure_SelectionChangeCommitted);
            cbLayout.SelectionChangeCommitted += new EventHandler(cbLayout_SelectionChangeCommitted);
            // With no layouts the table stays empty and shows no header either.
            if (m_ImpactData.ConnectionLayouts.Count > 0)
                CreateSelectors((string)m_ImpactData.ConnectionLayouts[0]);
        }

        /// <summary>
        /// True when the impact data could not be loaded; the form then closes before it shows.
        /// </summary>
        public bool ExecuteClose
        {
            get { return m_ExecuteClose; }
        }

        /// <summary>
        /// The port selectors of the chosen layout.
        /// </summary>
        internal List<SelectorData> Selectors
        {
            get { return m_Selectors; }
        }

        internal ConnectionWarnings Warnings
        {
            get { return connectionWarnings; }
        }

        /// <summary>
        /// Cleans up the selectors and any printout values when the hosting form closes.
        /// </summary>
        public void ConnectClosingEventWithForm()
        {
            // FindForm returns null until the control sits on a form, so this must be called after
            // the control is added; otherwise no cleanup is attached.
            Form form = this.FindForm();
            if (form != null)
                form.FormClosing += new FormClosingEventHandler(form_FormClosing);
        }

        /// <summary>
        /// Prints the calculation with the connection pressure drops added to the selected result, then
        /// leaves the result and the printout as they were. Without the total footer (MainForm.PrintCalculation):
        /// its note says the totals exclude the connections, which these totals include.
        /// </summary>
        public void CreatePrintout()
        {
            m_ImpactData.InsertAdditionalPrintOutValues();
            // The finally block puts the result back even when printing throws; otherwise the
            // connection drops would stay added to it.
            try
            {
                m_Calculation.CreatePrintout(false);
            }
            finally
            {
                m_ImpactData.RestoreAndCleanupAdditionalValues();
            }
        }

        #region Selectors

        private void CreateSelectors(string layout)
        {
            // The previous layout's selector data is dropped before the new selectors are built.
            m_ImpactData.ClearConnectionSelectorData();
            // Layout is suspended so the table is not laid out again for every control added.
            tlpSelectors.SuspendLayout();
            tlpSelectors.Controls.Clear();
            tlpSelectors.RowStyles.Clear();
            m_ResultLabels.Clear();

            m_Selectors = m_ImpactData.CreateConnectionSelectorsData(layout);
            // The sort fixes the row order shown. Row 0 is the header, so selector i goes in row i
            // + 1.
            m_Selectors.Sort(Utils.CompareByPortlet);
            // One row more than there are selectors, for the header.
            tlpSelectors.RowCount = m_Selectors.Count + 1;
            AddHeaderRow();
            for (int i = 0; i < m_Selectors.Count; i++)
                AddSelectorRow(m_Selectors[i], i + 1);
            tlpSelectors.ResumeLayout();
        }

        private void AddHeaderRow()
        {
            string[] headers = new string[] { Translate("Port", "Port"), Translate("NND", "Nozzle neck diameter"), Translate("Connection", "Connection"), Translate("PressureDrop", "Pressure drop"), Translate("Velocity", "Velocity") };
            for (int c = 0; c < headers.Length; c++)
            {
                Label label = new Label();
                label.Text = headers[c];
                label.AutoSize = true;
                label.Font = new Font(this.Font, FontStyle.Bold);
                tlpSelectors.Controls.Add(label, c, 0);
            }
        }

        private void AddSelectorRow(SelectorData data, int row)
        {
            Label lblPort = new Label();
            lblPort.Text = data.PortName + " " + (data.Portlet == PORTLET.INLET ? Translate("Inlet", "inlet") : Translate("Outlet", "outlet"));
            lblPort.AutoSize = true;
            lblPort.Anchor = AnchorStyles.Left;

            ComboBox cbNND = new ComboBox();
            cbNND.DropDownStyle = ComboBoxStyle.DropDownList;
            cbNND.Width = 110;
            cbNND.Tag = data;

            ComboBox cbConnection = new ComboBox();
            cbConnection.DropDownStyle = ComboBoxStyle.DropDownList;
            cbConnection.Width = 380;
            cbConnection.Tag = data;
            // Each connection box gets its own binding context, so its position is kept apart from
            // any other box bound to the same list. With the form's shared context, choosing in
            // one row could move the selection in another.
            cbConnection.BindingContext = new BindingContext();

            Label lblPressureDrop = new Label();
            lblPressureDrop.AutoSize = true;
            lblPressureDrop.Anchor = AnchorStyles.Left;
            Label lblVelocity = new Label();
            lblVelocity.AutoSize = true;
            lblVelocity.Anchor = AnchorStyles.Left;
            // Index 0 holds the pressure drop and index 1 the velocity; data_ResultEvent and
            // ClearResult rely on this order.
            m_ResultLabels[data] = new Label[] { lblPressureDrop, lblVelocity };

            // The selector raises these without a null check, so they are attached before any data is set.
            data.NNDDataChangedEvent += delegate(object sender, EventArgs args) { FillNND(cbNND, data); };
            data.ConnectionDataChangedEvent += delegate(object sender, EventArgs args) { FillConnections(cbConnection, data); };
            data.ResultEvent += new SelectorData.ResultHandler(data_ResultEvent);
            data.ConnectionNotificationEvent += delegate(object sender, ConnectionNotificationEventArgs args)
            {
                // Without a warning the box returns to the normal window colour and its tooltip is
                // cleared.
                cbConnection.BackColor = args.Warning ? Color.Khaki : SystemColors.Window;
                toolTip.SetToolTip(cbConnection, args.Warning ? Translate("NoMatch", "No heat exchanger article has this connection together with the other chosen connections") : string.Empty);
            };

            FillNND(cbNND, data);
            FillConnections(cbConnection, data);
            cbNND.SelectionChangeCommitted += new EventHandler(cbNND_SelectionChangeCommitted);
            cbConnection.SelectionChangeCommitted += new EventHandler(cbConnection_SelectionChangeCommitted);

            tlpSelectors.Controls.Add(lblPort, 0, row);
            tlpSelectors.Controls.Add(cbNND, 1, row);
            tlpSelectors.Controls.Add(cbConnection, 2, row);
            tlpSelectors.Controls.Add(lblPressureDrop, 3, row);
            tlpSelectors.Controls.Add(lblVelocity, 4, row);
        }

        private void FillNND(ComboBox cbNND, SelectorData data)
        {
            cbNND.Items.Clear();
            foreach (NND nnd in data.NNDList)
                cbNND.Items.Add(nnd);
            // An empty diameter list leaves the box empty, and the connections are not updated
            // from it.
            if (cbNND.Items.Count > 0)
            {
                cbNND.SelectedIndex = 0;
                // A single diameter is offered alone and counts as chosen.
                data.UpdateConnections(cbNND, ((NND)cbNND.Items[0]).Size);
            }
        }

        private void FillConnections(ComboBox cbConnection, SelectorData data)
        {
            // Clearing the source first makes the box rebind even when the selector hands back the
            // same list object. Display and value members are set while unbound so the new list
            // binds once, with the right columns.
            cbConnection.DataSource = null;
            cbConnection.DisplayMember = "Denomination";
            cbConnection.ValueMember = "ArtNo";
            cbConnection.DataSource = data.Connections;
        }

        private void cbNND_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cbNND = (ComboBox)sender;
            SelectorData data = (SelectorData)cbNND.Tag;
            data.UpdateConnections(cbNND, ((NND)cbNND.SelectedItem).Size);
            // A new diameter changes the articles on offer, so the chosen connection and its
            // result no longer apply and are dropped.
            data.ResetConnectionData();
            ClearResult(data);
        }

        private void cbConnection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cbConnection = (ComboBox)sender;
            SelectConnection((SelectorData)cbConnection.Tag, (DataRowView)cbConnection.SelectedItem);
        }

        /// <summary>
        /// Chooses the connection article of the row on the port and calculates the port when its
        /// selection is complete; the default row ("Select a connection") clears the port.
        /// </summary>
        internal void SelectConnection(SelectorData data, DataRowView row)
        {
            // The old figures are cleared first, so both a reset and a failed calculation leave
            // the row empty rather than showing the previous article's values.
            ClearResult(data);
            if (row == null || row["ArtNo"].ToString() == "0")
            {
                data.ResetConnectionData();
                return;
            }
            // The row's dimensions and article are set before Calculate, so it works on this row's
            // choice.
            data.SetConnectionDim(row);
            data.Connection = row["ArtNo"].ToString();
            data.Calculate();
        }

        private void data_ResultEvent(object sender, EventArgs args)
        {
            SelectorData data = (SelectorData)sender;
            Label[] labels;
            // Selectors from an earlier layout keep this handler attached but are no longer in the
            // dictionary, so their results are ignored here.
            if (m_ResultLabels.TryGetValue(data, out labels))
            {
                labels[0].Text = data.PressureDropFormated;
                labels[1].Text = data.VelocityFormated;
            }
        }

        private void ClearResult(SelectorData data)
        {
            Label[] labels;
            if (m_ResultLabels.TryGetValue(data, out labels))
            {
                labels[0].Text = string.Empty;
                labels[1].Text = string.Empty;
            }
        }

        #endregion

        #region Event handlers

        private void cbMaterial_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The filter is set before UpdateData so the refresh uses the new material.
            m_ImpactData.UpdateMaterialFilter((string)cbMaterial.SelectedItem);
            m_ImpactData.UpdateData();
        }

        private void cbPressure_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The filter is set before UpdateData so the refresh uses the new pressure class.
            m_ImpactData.UpdatePressureFilter((string)cbPressure.SelectedItem);
            m_ImpactData.UpdateData();
        }

        private void cbLayout_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (twoPhaseFlowMap.Visible)
            {
                // This runs before CreateSelectors replaces m_Selectors, because only the old
                // selectors still know which ports have points on the map.
                foreach (SelectorData data in m_Selectors)
                    twoPhaseFlowMap.RemovePlotData(Utils.PortToString(data.Port));
                twoPhaseFlowMap.UpdateGraph();
            }
            CreateSelectors((string)cbLayout.SelectedItem);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            m_Parent.PrintCalculation(true);
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Printout values and selector data exist only after a successful load. On failure the
            // control closed before creating any.
            if (m_ImpactData != null && m_ImpactData.State == IMPACTDATA_STATE.OK)
            {
                m_ImpactData.RestoreAndCleanupAdditionalValues();
                m_ImpactData.ClearConnectionSelectorData();
            }
        }

        #endregion

        private static string Translate(string key, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionImpact." + key, Properties.Settings.Default.WorkingLanguage, defaultText);
        }

        private void InitializeComponent()
        {
            toolTip = new ToolTip();
            lblHeader = new Label();
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            lblHeader.Margin = new Padding(3, 6, 20, 3);

            cbMaterial = new ComboBox();
            cbMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPressure = new ComboBox();
            cbPressure.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLayout = new ComboBox();
            cbLayout.DropDownStyle = ComboBoxStyle.DropDownList;
            cbLayout.Width = 160;
            btnPrint = new Button();
            btnPrint.Text = Translate("Print", "Print");
            btnPrint.Image = Properties.Resources.Print;
            btnPrint.ImageAlign = ContentAlignment.MiddleLeft;
            btnPrint.TextAlign = ContentAlignment.MiddleRight;
            btnPrint.Width = 80;
            btnPrint.Click += new EventHandler(btnPrint_Click);

            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.AutoSize = true;
            top.Controls.Add(lblHeader);
            top.Controls.Add(NewLabel(Translate("Material", "Material")));
            top.Controls.Add(cbMaterial);
            top.Controls.Add(NewLabel(Translate("Pressure", "Pressure")));
            top.Controls.Add(cbPressure);
            top.Controls.Add(NewLabel(Translate("Layout", "Connection layout")));
            top.Controls.Add(cbLayout);
            top.Controls.Add(btnPrint);

            tlpSelectors = new TableLayoutPanel();
            tlpSelectors.Dock = DockStyle.Fill;
            tlpSelectors.AutoScroll = true;
            tlpSelectors.ColumnCount = 5;
            for (int c = 0; c < 5; c++)
                tlpSelectors.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            connectionWarnings = new ConnectionWarnings();
            connectionWarnings.Dock = DockStyle.Fill;
            twoPhaseFlowMap = new TwoPhaseFlowMap();
            twoPhaseFlowMap.Dock = DockStyle.Right;
            twoPhaseFlowMap.Width = 300;

            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 220;
            bottom.Controls.Add(connectionWarnings);
            bottom.Controls.Add(twoPhaseFlowMap);

            this.Controls.Add(tlpSelectors);
            this.Controls.Add(bottom);
            this.Controls.Add(top);
            this.Name = "ConnectionImpact";
            this.Size = new Size(800, 600);
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Margin = new Padding(10, 8, 3, 3);
            return label;
        }
    }
}
