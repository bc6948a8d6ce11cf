/*
 * Builds and runs the input pane for an application calculation. Assigning a calculation rebuilds
 * everything: texts are translated, caption and unit widths are measured, and a top-down flow
 * panel is filled with group boxes (fluids, one per component, then system or part-load inputs).
 * Each group box holds a table whose controls are named "group_value". Handlers split those names
 * back into group and value to write edits into the SSPValues. Most edits, focus changes and
 * clicks end in ValidateInputs, which colours faulty inputs and enables or disables Calculate.
 * Calculate runs the calculation, sorts and trims its results and reports them through OnResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SELDALIX.SSP.AntiAliasingLabel;
using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.Filters;
using SELDALIX.SSP.UserControls.ESEERPartLoad;

namespace SELDALIX.SSP.UserControls
{
    public partial class ApplicationCalculation_Input : UserControl
    {
        /// <summary>
        /// The calculation being edited. It is set only through the Calculation property, and
        /// nearly every handler dereferences it, so none of them may run before a calculation has
        /// been assigned.
        /// </summary>
        private IApplication m_Calculation = null;
        /// <summary>
        /// Unit label width in pixels. DrawGui replaces the default 60 with the widest measured
        /// unit name, rounded up. The table builders use it for the last column, and text boxes use
        /// it for their unit part.
        /// </summary>
        private int m_UnitLabelWidth = 60;
        /// <summary>
        /// Number of input columns used in the width arithmetic. In the default branch of DrawGui
        /// it only grows, up to the largest InputColumns.Count of any heat exchanger component, and
        /// it is not reset there, so it can keep a larger count from an earlier build.
        /// </summary>
        private int m_ColumnCount = 1;
        /// <summary>
        /// Width of the first table column, which holds the row captions; it is set from the widest
        /// measured input text.
        /// </summary>
        private int m_TextColumnWidth = 0;
        /// <summary>
        /// Width of one value column. DrawGui sets it to 50; createDualTextbox raises it to 120
        /// only around its call to RelocateDualTextBox and then sets it back to 50.
        /// </summary>
        private int m_ColumnWidth = 0;
        /// <summary>
        /// Row height, never below 24. DrawGui derives it from the tallest measured text. The heat
        /// exchanger overload of CreateRow then overwrites it with each created control's height,
        /// floored at 24, so rows and group heights built afterwards use the latest value.
        /// </summary>
        private int m_RowHeight;
        /// <summary>
        /// Font for every created caption and input. The same font is used for measuring, so
        /// measured widths match what is drawn.
        /// </summary>
        private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25F);
        /// <summary>
        /// Created afresh in each DrawGui and placed in the lower split panel. ValidateInputs and
        /// Calculate switch its Enabled state, which needs the button to exist, so both depend on
        /// DrawGui having run.
        /// </summary>
        private Button btnCalculate;
        /// <summary>
        /// Minimum size reported through MinSize. The width comes from the column arithmetic in
        /// DrawGui plus the scrollbar width, and the height from the flow panel of groups.
        /// </summary>
        private Size m_MinSize = new Size();
        private ContextMenu contextMenuForDGVColumn = new ContextMenu();
        private ArrayList DifferentRows = new ArrayList();
        /// <summary>
        /// Left margin in pixels that every Relocate method adds to the x position it computes.
        /// </summary>
        private int xStartOffset = 10;
        /// <summary>
        /// Index of the SSPValue that last started a table row. CreateRow puts a value with the
        /// same Index as its predecessor on the predecessor's row instead of opening a new one, so
        /// consecutive values sharing an Index end up side by side.
        /// </summary>
        private int m_lastIndex = -1;
        /// <summary>
        /// Name of the last control the user pressed a mouse button on; the Help menu item passes
        /// it to the help lookup.
        /// </summary>
        private string strHelpKey = string.Empty;
        /// <summary>
        /// Whether the upper panel's vertical scrollbar was visible at the previous Resize, so that
        /// panelFlowTop's width changes only when that visibility actually flips.
        /// </summary>
        private bool m_bPreviousVisibleScrollState;
        private ExchangerTextBox tbExchanger;
        public ApplicationCalculation_Input()
        {
            // Painting styles are set before the controls are created, so the pane is drawn
            // double-buffered and repainted on resize; UpdateStyles reapplies the flags.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();
            InitializeComponent();
        }

        /// <summary>
        /// Size the pane needs. DrawGui computes it and recomputes at least its height on every
        /// rebuild with components; the setter lets a caller replace it in between.
        /// </summary>
        public Size MinSize
        {
            get { return m_MinSize; }
            set { m_MinSize = value; }
        }

        /// <summary>
        /// Write-only. Assigning any value, even the same object again, runs DrawGui; when the
        /// calculation has components, all earlier inputs, radios and the button are discarded and
        /// rebuilt.
        /// </summary>
        internal IApplication Calculation
        {
            set
            {
                m_Calculation = value;
                DrawGui();
            }

        } 
        
        /// <summary>
        /// Running y coordinate for controls placed by absolute Location rather than by a table
        /// cell, such as the part-load control, dual boxes and flow-type radios. DrawGui resets it
        /// to 5 before building.
        /// </summary>
        private int verticalPosition;
        /// <summary>
        /// Running tab counter. DrawGui restarts it at 0. The calculation-type radios and fluid
        /// boxes take consecutive values, and table controls get TabOrder plus their SSPValue's own
        /// TabIndex.
        /// </summary>
        private int TabOrder;
        private int tabMax;
        /// <summary>
        /// Placement record kept in a control's Tag. Column is the index of the control's input
        /// column, or -1 to centre it across all columns. The Relocate methods cast Tag to this
        /// type, so any control passed to them must carry one.
        /// </summary>
        private class RelocationData
        {
            private ElementTypes m_ElementType;
            /// <summary>
            /// -1 means no column; the Relocate methods then centre the control instead of placing
            /// it in a column.
            /// </summary>
            private int m_Column = -1;
            public RelocationData() { }

            public RelocationData(int column, ElementTypes elementType)
            {
                Column = column;
                ElementType = elementType;
            }

            public int Column
            {
                get { return m_Column; }
                set { m_Column = value; }
            }

            public ElementTypes ElementType
            {
                get { return m_ElementType; }
                set { m_ElementType = value; }
            }
        }

        /// <summary>
        /// Kind of element stored beside the column index in a RelocationData tag.
        /// </summary>
        private enum ElementTypes
        {
            ColumnLabel,
            TextBoxWithUnit ,
            CheckBox,
            /// <summary>
            /// Flip Control says yes or no
            /// </summary>
            ChannelFlip,
            PartLoadRating,
            DualTextBox
        }

        /// <summary>
        /// The ChannelFlip made last by CreateChannelFlip; the district branch of
        /// radBtn_CheckedChanged sets its flipper position.
        /// </summary>
        private ChannelFlip flip;
        /// <summary>
        /// True while Calculate is running the calculation. ValidateInputsandCalculateButton
        /// reports invalid input while it is set, so validation triggered by the DoEvents calls
        /// inside Calculate keeps the button disabled.
        /// </summary>
        private bool m_IsCalculating = false;

        /// <summary>
        /// Rebuilds the whole pane from m_Calculation. Both branches follow the same order: measure
        /// text and unit widths, compute column widths and MinSize, clear the old controls, add one
        /// radio per calculation type, add the groups, add the Calculate button, then check the
        /// radio of the current calculation type, which triggers validation. The district energy
        /// type gets a fixed layout with one load component and a part-load group. Every other type
        /// gets a group per component and a system group.
        /// </summary>
        private void DrawGui()
        {
            // Must come first. CreateHeatexchanger registers each exchanger box with
            // Dictionary.Add, which throws on a duplicate name, and a rebuild recreates boxes with
            // the same names.
            m_ExchangerTextBoxDictionary.Clear();

            // Translate calculation object
            TranslateCalculationClass(m_Calculation);


            // Without components nothing is cleared or built; only the split layout below is
            // recomputed.
            if (this.m_Calculation.ApplicationComponents.Count > 0)
            {
                // Layout is suspended while the many controls are added, and resumed before the
                // calculation-type radio is checked.
                this.SuspendLayout();
                // The branch is chosen by the runtime type's full name. Only the exact district
                // energy type takes the first path; all other types, including any subclass of it,
                // take the default path.
                string cn = this.m_Calculation.GetType().FullName;
                switch (cn)
                {
                    case "SELDALIX.SSP.DistrictEnergyApplication":
                        // The district layout needs a component stored under the key StandardLoad;
                        // the cast throws if that entry is not a heat exchanger component.
                        ApplicationBPHEComponent appcomp = (ApplicationBPHEComponent)m_Calculation.ApplicationComponents["StandardLoad"];
                        
                        SSPValueCollection sspValueCollection = appcomp.Inputs.SortedOnIndex;
                        ColumnCollection inputColumns = appcomp.InputColumns.SortedOnIndex;
                        SizeF maxSize = GetMaxTextSizeOfComponents();
                        // Widths are rounded up so the longest text fits. For example, a caption
                        // measuring 118.3 by 13 pixels gives a text column of 119 and, since 13 is
                        // below 24, a row height of 24.
                        m_TextColumnWidth = (int)Math.Ceiling(maxSize.Width);
                        m_RowHeight = maxSize.Height > 24 ? (int)maxSize.Height : 24;
                        m_ColumnCount = inputColumns.Count;
                        m_ColumnWidth = 50;
                        maxSize = GetMaxUnitSize();
                        m_UnitLabelWidth = (int)Math.Ceiling(maxSize.Width);
                        // Minimum width is the value columns plus the caption and unit columns.
                        // With three columns of 50, a caption width of 119 and a unit width of 40,
                        // that is 150 + 159 = 309.
                        m_MinSize = new Size(m_ColumnWidth * m_ColumnCount + (m_TextColumnWidth + m_UnitLabelWidth), 0);
                        // The scrollbar width is added to m_MinSize and the result is assigned to
                        // Width; with a 17-pixel scrollbar both become 326. The second addition
                        // below applies to m_MinSize only, giving 343.
                        Width = m_MinSize.Width += SystemInformation.VerticalScrollBarWidth;
                        verticalPosition = 5;
                        // The flow panel is emptied and panelFlowTop is re-added, so it stays the
                        // first item of the top-down flow, above the groups.
                        this.flowLPGroupInputs.Controls.Clear();
                        this.flowLPGroupInputs.Controls.Add(this.panelFlowTop);
                        this.pInputsTop.Controls.Clear();
                        this.scInputs.Panel2.Controls.Clear();
                        
                        m_MinSize.Width += SystemInformation.VerticalScrollBarWidth;
                        TabOrder = 0;

                        // One radio per calculation type. Its name, "radBtn" plus the type text,
                        // is how the switch below finds it again. Its Tag carries the
                        // CalculationType that radBtn_CheckedChanged writes back into the
                        // calculation.
                        for (int i = 0; i < this.m_Calculation.CalculationTypes.Count; i++)
                        {
                            RadioButton radBtn = new RadioButton();
                            radBtn.Font = m_TextFont;
                            radBtn.Name = "radBtn" + this.m_Calculation.CalculationTypes[i].Text;
                            StringBuilder sb = new StringBuilder();
                            sb.Append("SELDALIX.SSP.ApplicationCalculation_Input.");
                            sb.Append(this.m_Calculation.CalculationTypes[i].Text);
                            // The translation key is the fixed prefix plus the type text; the
                            // untranslated type text is the fallback.
                            radBtn.Text = FormTranslator.Translate(sb.ToString(), Properties.Settings.Default.WorkingLanguage, this.m_Calculation.CalculationTypes[i].Text);
                            radBtn.Tag = this.m_Calculation.CalculationTypes[i];
                            radBtn.CheckedChanged += new EventHandler(radBtn_CheckedChanged);
                            radBtn.MouseDown += new MouseEventHandler(radBtn_MouseDown);
                            radBtn.AutoSize = true;
                            radBtn.TabIndex = TabOrder;
                            TabOrder++;
                            this.pInputsTop.Controls.Add(radBtn);
                        }
                        // Centres the radio strip horizontally. The single-int Point constructor
                        // takes x from the low 16 bits and y from the high 16 bits, so a
                        // non-negative offset under 65536 lands on y 0.
                        this.pInputsTop.Location = new System.Drawing.Point((this.Width - this.pInputsTop.Width) / 2);

                        flowLPGroupInputs.TabIndex = 300;
                        // Group order in the flow is fluids, then the StandardLoad heat exchanger,
                        // then part-load rating.
                        flowLPGroupInputs.Controls.Add(CreateFluidGroup(this.m_Calculation.FluidInputs));
                        flowLPGroupInputs.Controls.Add(CreateBpheGroup(appcomp));

                        flowLPGroupInputs.Controls.Add(CreatePartLoadRatingGroup());

                        btnCalculate = new Button();
                        btnCalculate.Name = "btnCalculate";
                        btnCalculate.Size = new Size(140, 27);
                        // The ampersand in front of the translated caption makes its first
                        // character the keyboard access key.
                        btnCalculate.Text = "&";
                        btnCalculate.Text += FormTranslator.Translate("SELDALIX.SSP.Calculation_Input.Calculate", Properties.Settings.Default.WorkingLanguage, "Calculate");

                        btnCalculate.MouseDown += new MouseEventHandler(btnCalculate_MouseDown);
                        btnCalculate.Click += new EventHandler(btnCalculate_Click);
                        // Places the button relative to the text column. With Width 326 and a text
                        // column of 119, the left edge is (326 - 119) / 2 + 119 - 140 - 15 = 103 +
                        // 119 - 155 = 67 after integer division.
                        btnCalculate.Location = new System.Drawing.Point((this.Width -
                            this.m_TextColumnWidth) / 2 + this.m_TextColumnWidth - btnCalculate.Width - 15, 0);
                        btnCalculate.UseVisualStyleBackColor = true;
                        TabOrder++;
                        btnCalculate.TabIndex = TabOrder;
                        scInputs.Panel2.Controls.Add(btnCalculate);
                        // Direct call that sets the button's first enabled state; no sender is
                        // needed because the handler only calls ValidateInputs.
                        tbu_Validating(null, new CancelEventArgs());

                        this.ResumeLayout();
                        // Checking the matching radio raises radBtn_CheckedChanged, which stores
                        // the type again and validates. A type text other than these three leaves
                        // every radio unchecked. If a named radio is missing from the strip, the
                        // assignment throws.
                        switch (this.m_Calculation.CalculationType.Text)
                        {
                            case "Design":
                                ((RadioButton)this.pInputsTop.Controls["radBtnDesign"]).Checked = true;
                                break;
                            case "Performance":
                                ((RadioButton)this.pInputsTop.Controls["radBtnPerformance"]).Checked = true;
                                break;
                            case "Rating":
                                ((RadioButton)this.pInputsTop.Controls["radBtnRating"]).Checked = true;
                                break;
                        }
                        break;
                    default:
                        // Default layout for every other calculation type. Measuring works as
                        // above, but the column count comes from the widest heat exchanger
                        // component.
                        verticalPosition = 5;
                        maxSize = GetMaxTextSizeOfComponents();
                        m_TextColumnWidth = (int)Math.Ceiling(maxSize.Width);
                        m_RowHeight = maxSize.Height > 24 ? (int)maxSize.Height : 24;
                        m_ColumnWidth = 50;
                        maxSize = GetMaxUnitSize();
                        m_UnitLabelWidth = (int)Math.Ceiling(maxSize.Width);
                        flowLPGroupInputs.Controls.Clear();
                        flowLPGroupInputs.Controls.Add(this.panelFlowTop);
                        pInputsTop.Controls.Clear();
                        scInputs.Panel2.Controls.Clear();

                        // m_ColumnCount becomes the largest InputColumns.Count among the heat
                        // exchanger components; other components do not affect it.
                        foreach (KeyValuePair<string, ApplicationComponent> comp in m_Calculation.ApplicationComponents)
                        {
                            if (comp.Value is ApplicationBPHEComponent)
                            {
                                appcomp = comp.Value as ApplicationBPHEComponent;
                                inputColumns = appcomp.InputColumns;
                                if (m_ColumnCount < inputColumns.Count)
                                {
                                    m_ColumnCount = inputColumns.Count;
                                }
                            }
                            else if (comp.Value is ApplicationNonBPHEComponent)
                            {
                            }
                        }
                        // Only two- and three-column layouts set a new minimum width; for other
                        // counts m_MinSize keeps its previous width. Two columns of 50 with
                        // caption 119 and unit 40 give 100 + 209 = 309; three give (50 + 40) * 3 +
                        // 159 = 429.
                        if (m_ColumnCount == 2)
                        {
                            m_MinSize = new Size(m_ColumnWidth * m_ColumnCount + (m_TextColumnWidth +
                                m_UnitLabelWidth + this.m_ColumnWidth), 0);
                        }
                        else if (m_ColumnCount == 3)
                        {
                            m_MinSize = new Size((m_ColumnWidth + m_UnitLabelWidth) *
                                m_ColumnCount + (m_TextColumnWidth + m_UnitLabelWidth), 0);
                        }

                        // Adds room for the upper panel's vertical scrollbar.
                        m_MinSize.Width += SystemInformation.VerticalScrollBarWidth;
                        TabOrder = 0;

                        for (int i = 0; i < this.m_Calculation.CalculationTypes.Count; i++)
                        {
                            RadioButton radBtn = new RadioButton();
                            radBtn.Font = m_TextFont;
                            radBtn.Name = "radBtn" + this.m_Calculation.CalculationTypes[i].Text;
                            StringBuilder sb = new StringBuilder();
                            sb.Append("SELDALIX.SSP.ApplicationCalculation_Input.");
                            sb.Append(this.m_Calculation.CalculationTypes[i].Text);
                            radBtn.Text = FormTranslator.Translate(sb.ToString(), Properties.Settings.Default.WorkingLanguage, this.m_Calculation.CalculationTypes[i].Text);
                            radBtn.MouseDown += new MouseEventHandler(radBtn_MouseDown);
                            radBtn.Tag = this.m_Calculation.CalculationTypes[i];
                            radBtn.CheckedChanged += new EventHandler(radBtn_CheckedChanged);
                            radBtn.AutoSize = true;
                            radBtn.TabIndex = TabOrder;
                            TabOrder++;
                            this.pInputsTop.Controls.Add(radBtn);
                        }
                        this.pInputsTop.Location = new System.Drawing.Point((this.Width - this.pInputsTop.Width) / 2);
                        flowLPGroupInputs.TabIndex = 300;
                        flowLPGroupInputs.Controls.Add(CreateFluidGroup(m_Calculation.FluidInputs));
                        // One group per component, in the dictionary's enumeration order. Heat
                        // exchanger components get the column table and other components the fixed
                        // five-column table; the system inputs follow last.
                        foreach (KeyValuePair<string, ApplicationComponent> comp in m_Calculation.ApplicationComponents)
                        {
                            if (comp.Value is ApplicationBPHEComponent)
                            {
                                ApplicationBPHEComponent bpheComponent = comp.Value as ApplicationBPHEComponent;
                                flowLPGroupInputs.Controls.Add(CreateBpheGroup(bpheComponent));
                            }
                            else if (comp.Value is ApplicationNonBPHEComponent)
                            {
                                ApplicationNonBPHEComponent nonBpheComponent = comp.Value as ApplicationNonBPHEComponent;
                                flowLPGroupInputs.Controls.Add(CreateNonBpheGroup(nonBpheComponent));
                            }
                        }
                        flowLPGroupInputs.Controls.Add(CreateSystemGroup(this.m_Calculation));
                        btnCalculate = new Button();
                        btnCalculate.Name = "btnCalculate";
                        btnCalculate.Size = new Size(140, 27);
                        btnCalculate.Text = "&";
                        btnCalculate.Text += FormTranslator.Translate("SELDALIX.SSP.ApplicationCalculation_Input.Calculate", Properties.Settings.Default.WorkingLanguage, "Calculate");
                        btnCalculate.Click += new EventHandler(btnCalculate_Click);
                        // Centred in the pane and anchored only to the top, so horizontal resizing
                        // keeps it centred instead of pinning it to an edge.
                        btnCalculate.Location = new System.Drawing.Point((this.Width - btnCalculate.Width) / 2, 0);
                        btnCalculate.Anchor = AnchorStyles.Top;
                        btnCalculate.UseVisualStyleBackColor = true;
                        btnCalculate.MouseDown += new MouseEventHandler(btnCalculate_MouseDown);
                        TabOrder++;
                        btnCalculate.TabIndex = TabOrder;
                        scInputs.Panel2.Controls.Add(btnCalculate);

                        this.ResumeLayout();
                        switch (this.m_Calculation.CalculationType.Text)
                        {
                            case "Design":
                                ((RadioButton)this.pInputsTop.Controls["radBtnDesign"]).Checked = true;
                                break;
                            case "Performance":
                                ((RadioButton)this.pInputsTop.Controls["radBtnPerformance"]).Checked = true;
                                break;
                            case "Rating":
                                ((RadioButton)this.pInputsTop.Controls["radBtnRating"]).Checked = true;
                                break;
                        }
                        break;
                }
                // The height of the input groups, which ApplicationCalculation gives the input
                // pane (with a margin) when the calculation is set.
                m_MinSize.Height = flowLPGroupInputs.Height;
            }
            // Runs in every case and places the splitter for the new group height.
            setControlLayout();
        }

        /// <summary>
        /// Signature for handlers that create a report, carrying the report type as text.
        /// </summary>
        public delegate void OnCreateReportHandler(object sender, EventArgs e, string ReportType);

        /// <summary>
        /// Any mouse button press makes the Calculate button the subject of the Help menu item.
        /// </summary>
        private void btnCalculate_MouseDown(object sender, MouseEventArgs e)
        {
            strHelpKey = btnCalculate.Name;
        }

        /// <summary>
        /// Pressing a calculation-type radio makes its name the help key, as for the button.
        /// </summary>
        private void radBtn_MouseDown(object sender, MouseEventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            strHelpKey = radio.Name;
        }
       
        /// <summary>
        /// Builds the part-load group for the district layout. The PartLoadRating control is placed
        /// by absolute Location inside an untitled group box, and its three change events are
        /// wired. Its current values are pushed into the calculation at once, so the inputs hold
        /// them before any user edit.
        /// </summary>
        private Control CreatePartLoadRatingGroup()
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = "PartLoadRatingGroup"; 
            groupBox.Text = string.Empty;
            // Set Grow and Dock:
            groupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            // Moves the running y position down by half a row minus 6; with a 24-pixel row it
            // grows by 6, from 5 to 11.
            verticalPosition += (m_RowHeight / 2) - 6;
            PartLoadRating partLoadRating = new PartLoadRating();
            partLoadRating.AutoSize = false;
            partLoadRating.Font = m_TextFont;
            partLoadRating.Name = "PartLoadRating";
            partLoadRating.Location = new System.Drawing.Point(xStartOffset, verticalPosition);
            // As wide as the whole pane and 250 high. The group box is then made 20 pixels taller
            // than the control, 270 for this height.
            partLoadRating.Size = new System.Drawing.Size(this.Width, 250);
            partLoadRating.onUseLoadWeightConditionCheckboxChecked += new useLoadWeightConditionDelegate(partLoadRating_onUseLoadWeightConditionCheckboxChecked);
            partLoadRating.onWeightingValueChanged += new WeightingValueDelegate(partLoadRating_onWeightingValueChanged);
            partLoadRating.onLoadWeightTypeChanged += new LoadWeightTypeConditionDelegate(partLoadRating_onLoadWeightTypeChanged);
            SetParLoadConditionsValues(partLoadRating);
            groupBox.Height = partLoadRating.Height + 20;
            groupBox.Controls.Add(partLoadRating);

            return groupBox;
        }

        /// <summary>
        /// Static, so it is shared by every instance of this pane. It is true after
        /// SetParLoadConditionsValues has run with load weighting checked.
        /// </summary>
        public static bool bIsWeightedLoadCondition = false;
        /// <summary>
        /// Static text of the weighting radio that was checked at the last weighted update. It
        /// keeps its old value when weighting is off or none of the four radios is checked.
        /// </summary>
        public static string strPartLoadType = String.Empty;

        /// <summary>
        /// A change of weighting type is written through whether or not the control's inputs are
        /// valid, unlike the other two events.
        /// </summary>
        void partLoadRating_onLoadWeightTypeChanged(object sender)
        {
            PartLoadRating partLoadRating = (PartLoadRating)sender;
            SetParLoadConditionsValues(partLoadRating);
        }

        /// <summary>
        /// Validates first so the button state follows the edit, then writes the values only if the
        /// control reports them valid.
        /// </summary>
        void partLoadRating_onWeightingValueChanged(object sender)
        {
            ValidateInputs();
            if (((PartLoadRating)sender).IsInputValid == true)
            {
                SetParLoadConditionsValues((PartLoadRating)sender);
            }
        }


        /// <summary>
        /// Toggling the weighting checkbox is written through only when the control reports valid
        /// input; otherwise the calculation keeps its previous part-load values.
        /// </summary>
        void partLoadRating_onUseLoadWeightConditionCheckboxChecked(object sender)
        {
            if (((PartLoadRating)sender).IsInputValid == true)
            {
                SetParLoadConditionsValues((PartLoadRating)sender);
            }
        }

        /// <summary>
        /// Copies the part-load settings into the calculation's input values, looking each of the
        /// nine keys up by name. Both branches copy the four loads. With weighting on, the four
        /// weights are copied too; with weighting off, they are forced to 1, 0, 0, 0, so only the
        /// standard load carries weight.
        /// </summary>
        private void SetParLoadConditionsValues(PartLoadRating partLoadRating)
        {
            if (partLoadRating.IsLoadWeightConditionChecked == true)
            {
                // The first checked of the four weighting radios sets strPartLoadType; the radio's
                // display text is stored.
                if (partLoadRating.rdbtnWeightingESEER.Checked == true)
                {
                    strPartLoadType = partLoadRating.rdbtnWeightingESEER.Text;
                }
                else if (partLoadRating.rdbtnWeightingIPLV.Checked == true)
                {
                    strPartLoadType = partLoadRating.rdbtnWeightingIPLV.Text;
                }
                else if (partLoadRating.rdbtnWeightingUserDefined.Checked == true)
                {
                    strPartLoadType = partLoadRating.rdbtnWeightingUserDefined.Text;
                }
                else if (partLoadRating.rbtnWeightingGB50189.Checked == true)
                {
                    strPartLoadType = partLoadRating.rbtnWeightingGB50189.Text;
                }
                
                bIsWeightedLoadCondition = true;

                m_Calculation.InputValues["LoadStandard"].Value = partLoadRating.SSPPartLoadValuCollection["LoadStandard"].Value;
                m_Calculation.InputValues["PartLoad1"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad1"].Value;
                m_Calculation.InputValues["PartLoad2"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad2"].Value;
                m_Calculation.InputValues["PartLoad3"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad3"].Value;

                m_Calculation.InputValues["wtStandard"].Value = partLoadRating.SSPPartLoadValuCollection["wtStandard"].Value;
                m_Calculation.InputValues["wtPartLoad1"].Value = partLoadRating.SSPPartLoadValuCollection["wtPartLoad1"].Value;
                m_Calculation.InputValues["wtPartLoad2"].Value = partLoadRating.SSPPartLoadValuCollection["wtPartLoad2"].Value;
                m_Calculation.InputValues["wtPartLoad3"].Value = partLoadRating.SSPPartLoadValuCollection["wtPartLoad3"].Value;
            }
            else
            {
                bIsWeightedLoadCondition = false;

                m_Calculation.InputValues["LoadStandard"].Value = partLoadRating.SSPPartLoadValuCollection["LoadStandard"].Value;
                m_Calculation.InputValues["PartLoad1"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad1"].Value;
                m_Calculation.InputValues["PartLoad2"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad2"].Value;
                m_Calculation.InputValues["PartLoad3"].Value = partLoadRating.SSPPartLoadValuCollection["PartLoad3"].Value;

                m_Calculation.InputValues["wtStandard"].Value = 1;
                m_Calculation.InputValues["wtPartLoad1"].Value = 0;
                m_Calculation.InputValues["wtPartLoad2"].Value = 0;
                m_Calculation.InputValues["wtPartLoad3"].Value = 0;
            }
            // Stores the weighting switch as the numeric input IsWeightedCalculation: 1 when
            // checked, 0 otherwise.
            m_Calculation.InputValues["IsWeightedCalculation"].Value = partLoadRating.IsLoadWeightConditionChecked == true ? 1 : 0;
        }

        private void chkFlip_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raised whenever a text box reports a change of its input unit; tbu_OnInputUnitChange
        /// forwards sender, arguments and the affected value unchanged.
        /// </summary>
        public event OnInputUnitChangeHandler OnInputUnitChange;
        public delegate void OnInputUnitChangeHandler(object sender, EventArgs e, SSPValue value);

        /// <summary>
        /// ClearResult is true when Calculate found no result and false when results are present.
        /// </summary>
        public delegate void OnResultEventHandler(object sender, EventArgs e, bool ClearResult);
        public event OnResultEventHandler OnResult;

        /// <summary>
        /// Handles an edit in a dual box. The component name is the part of the box name before the
        /// first underscore, so Radiator_Chan11 gives Radiator. If that group holds the Chan11 or
        /// Chan21 box and its first value has both a maximum and a value, both halves are rebound
        /// to the calculation's current values: Chan11 with Chan12, Chan21 with Chan22. Validation
        /// follows, and any exception is shown in a message box with its stack trace.
        /// </summary>
        private void tbd_OnValueChange(object sender, EventArgs e) 
        {
            try
            {
                DualTextBox dt = (DualTextBox)sender;
                SSPValue val1 = dt.Value1;
                SSPValue val2 = dt.Value2;

                string strComponentName = dt.Name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries)[0];


                // Only the first value's name selects the case, so an edit in either half of a box
                // is handled under Chan11 or Chan21.
                switch (val1.Name)
                {
                    case "Chan11":

                        if (GetControlFromGroupByName(strComponentName, "Chan11") != null)
                        {
                            if (((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan11")).Value1.Max != null)
                            {
                                if (((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan11")).Value1.Value != null)
                                {
                                    ((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan11")).Value1 = ApplicationMethods.GetSSPValue(strComponentName, "Chan11", m_Calculation);
                                    ((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan11")).Value2 = ApplicationMethods.GetSSPValue(strComponentName, "Chan12", m_Calculation);
                                }
                            }
                        }
                        break;

                    case "Chan21":

                        if (GetControlFromGroupByName(strComponentName, "Chan21") != null)
                        {
                            if (((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan21")).Value1.Max != null)
                            {
                                if (((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan21")).Value1.Value != null)
                                {
                                    ((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan21")).Value1 = ApplicationMethods.GetSSPValue(strComponentName, "Chan21", m_Calculation);
                                    ((DualTextBox)GetControlFromGroupByName(strComponentName, "Chan21")).Value2 = ApplicationMethods.GetSSPValue(strComponentName, "Chan22", m_Calculation);
                                }
                            }
                        }
                        break;
                }
                
                ValidateInputs();
            } 
            catch (Exception Ex)
            {
                MessageBox.Show("Error : "  + Ex.Message + "     " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Variant of tbd_OnValueChange. It looks the dual box up by its own name in the radio
        /// strip pInputsTop and rebinds it from the calculation's top-level InputValues rather than
        /// from the component.
        /// </summary>
        private void tbd_OnValueChange_old(object sender, EventArgs e)
        {
            try
            {
                DualTextBox dt = (DualTextBox)sender;
                SSPValue val1 = dt.Value1;
                SSPValue val2 = dt.Value2;
   
                switch (val1.Name)
                {
                    case "Chan11":

                        if (pInputsTop.Controls[dt.Name] != null)
                        {
                            if (((DualTextBox)pInputsTop.Controls[dt.Name]).Value1.Max != null)
                            {
                                if (((DualTextBox)pInputsTop.Controls[((DualTextBox)sender).Name]).Value1.Value != null)
                                {
                                    ((DualTextBox)pInputsTop.Controls[dt.Name]).Value1 = m_Calculation.InputValues["Chan11"];
                                    ((DualTextBox)pInputsTop.Controls[dt.Name]).Value2 = m_Calculation.InputValues["Chan12"];
                                }
                            }
                        }
                        break;

                    case "Chan21":

                        if (pInputsTop.Controls[((DualTextBox)sender).Name] != null)
                        {
                            if (((DualTextBox)pInputsTop.Controls[dt.Name]).Value1.Max != null)
                            {
                                if (((DualTextBox)pInputsTop.Controls[((DualTextBox)sender).Name]).Value1.Value != null)
                                {
                                    ((DualTextBox)pInputsTop.Controls[dt.Name]).Value1 = m_Calculation.InputValues["Chan21"];
                                    ((DualTextBox)pInputsTop.Controls[dt.Name]).Value2 = m_Calculation.InputValues["Chan22"];
                                }
                            }
                        }

                        break;
                }
                ValidateInputs();
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error : " + Ex.Message + "     " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Measures the input texts of the component stored under LoadStandard, plus the caption
        /// Fluids, and returns the widest width and tallest height found. Width and height may come
        /// from different texts.
        /// </summary>
        private SizeF GetMaxTextSize()
        {
            SizeF maxSize = new SizeF();

            Graphics g = Graphics.FromHwnd(this.Handle);
            ApplicationBPHEComponent appcomp = (ApplicationBPHEComponent)m_Calculation.ApplicationComponents["LoadStandard"];
            for (int i = 0; i < appcomp.Inputs.Count; i++)
            {
                if (appcomp.Inputs[i].Text.Length > 0)
                {
                    SizeF size = g.MeasureString(appcomp.Inputs[i].Text, m_TextFont);
                    if (size.Width > maxSize.Width)
                    {
                        maxSize.Width = size.Width;
                    }
                    if (size.Height > maxSize.Height)
                    {
                        maxSize.Height = size.Height;
                    }
                }
            }

            // The fluid group caption is measured too, so the text column is never narrower than
            // that caption.
            SizeF systemGroupLabelSize = g.MeasureString("Fluids", m_TextFont);
            if (systemGroupLabelSize.Width > maxSize.Width)
            {
                maxSize.Width = systemGroupLabelSize.Width;
            }
            if (systemGroupLabelSize.Height > maxSize.Height)
            {
                maxSize.Height = systemGroupLabelSize.Height;
            }

            return maxSize;
        }

        /// <summary>
        /// Centres a column header over its value part. With column 1, column width 50, caption
        /// width 119, unit width 20 and a label 30 wide: 50 + 119 + (50 - 20 - 30) / 2 = 169, plus
        /// the 10-pixel margin gives x 179.
        /// </summary>
        private void RelocateColumnHeaderLabel(Label lbl, int top, int unitWidth)
        {
            if (lbl != null)
            {
                int left = 0;
                left = (((RelocationData)lbl.Tag).Column * m_ColumnWidth) +
                                m_TextColumnWidth + ((m_ColumnWidth - unitWidth - lbl.Width) / 2);
                lbl.Location = new Point((left + xStartOffset), top);
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }
        }


        /// <summary>
        /// Places a text box in its column, or for column -1 at the centre of the columns. With
        /// three columns of 50 and a caption width of 119, the centre is (50 * 2) / 2 + 119 + 10 =
        /// 179. The box is one column wide and 26 high.
        /// </summary>
        private void RelocateTextBoxWithUnit(TextBoxWithUnit tbu)
        {
            if (tbu != null)
            {
                if (((RelocationData)tbu.Tag).Column >= 0)
                {
                    tbu.Left = (m_ColumnWidth * ((RelocationData)tbu.Tag).Column) + m_TextColumnWidth + xStartOffset;
                }
                else
                {
                    tbu.Left = (((m_ColumnWidth * (m_ColumnCount - 1)) / 2) + m_TextColumnWidth + xStartOffset);
                }
                tbu.Size = new Size(m_ColumnWidth, 26);
            }
        }

        /// <summary>
        /// Same placement as RelocateTextBoxWithUnit, but half a column wide. createDualTextbox
        /// calls it with the column width raised to 120, which yields a 60-pixel box, e.g. at x 0 +
        /// 119 + 10 = 129 for column 0.
        /// </summary>
        private void RelocateDualTextBox(DualTextBox tbd)
        {
            if (tbd != null)
            {
                if (((RelocationData)tbd.Tag).Column >= 0)
                {
                    tbd.Left = (m_ColumnWidth * ((RelocationData)tbd.Tag).Column) + m_TextColumnWidth + xStartOffset;
                }
                else
                {
                    tbd.Left = (((m_ColumnWidth * (m_ColumnCount - 1)) / 2) + m_TextColumnWidth + xStartOffset);
                }
                tbd.Size = new Size(m_ColumnWidth / 2, 26);
            }
        }

        /// <summary>
        /// Centres a checkbox in its column using a fixed 60 for the unit part. For column 1, width
        /// 50, caption 119 and a 15-pixel box: 50 + 119 + (50 - 60 - 15) / 2 = 169 - 12 = 157,
        /// since integer division truncates toward zero; plus 10 gives 167. The size uses the
        /// measured unit width instead: 50 - 40 + 1 by 24 - 10, that is 11 by 14.
        /// </summary>
        private void RelocateCheckBox(CheckBox chk)
        {
            if (chk != null)
            {
                if (((RelocationData)chk.Tag).Column >= 0)
                {
                    int left = 0;
                    left = (((RelocationData)chk.Tag).Column * m_ColumnWidth) +
                                    m_TextColumnWidth + ((m_ColumnWidth - 60 - chk.Width) / 2);
                    chk.Left = left + xStartOffset;
                }
                else
                {
                    chk.Left = ((m_ColumnWidth * (m_ColumnCount - 1)) / 2) + m_TextColumnWidth + xStartOffset + 1;
                }
                chk.Size = new Size(m_ColumnWidth - m_UnitLabelWidth+1, m_RowHeight - 10);
            }
        }

        /// <summary>
        /// Radio-button counterpart of RelocateCheckBox, with the same arithmetic.
        /// </summary>
        private void RelocateRadio(RadioButton chk)
        {
            if (chk != null)
            {
                if (((RelocationData)chk.Tag).Column >= 0)
                {
                    int left = 0;
                    left = (((RelocationData)chk.Tag).Column * m_ColumnWidth) +
                                    m_TextColumnWidth + ((m_ColumnWidth - 60 - chk.Width) / 2);
                    chk.Left = left + xStartOffset;
                }
                else
                {
                    chk.Left = ((m_ColumnWidth * (m_ColumnCount - 1)) / 2) + m_TextColumnWidth + xStartOffset + 1;
                }
                chk.Size = new Size(m_ColumnWidth - m_UnitLabelWidth + 1, m_RowHeight - 10);
            }
        }

        /// <summary>
        /// Fluid boxes span all value columns minus the unit width plus 2: three columns of 50 and
        /// a unit width of 40 give 112 by 21.
        /// </summary>
        private void RelocateFluids(FluidTextBox fluidTextBox)
        {
            if (fluidTextBox != null)
            {
                fluidTextBox.Size = new Size((m_ColumnWidth * m_ColumnCount) - m_UnitLabelWidth + 2, 21);
            }
        }

        /// <summary>
        /// Same width rule as RelocateFluids, applied to an exchanger box.
        /// </summary>
        private void RelocateCBE(SELDALIX.SSP.Exchangers.ExchangerTextBox CBETextBox)
        {
            if (CBETextBox != null)
            {
                CBETextBox.Size = new Size((m_ColumnWidth * m_ColumnCount) - m_UnitLabelWidth + 2, 21);
            }
        }

        /// <summary>
        /// Column placement as in RelocateTextBoxWithUnit; the part-load control is sized to one
        /// column by 26 pixels.
        /// </summary>
        private void RelocatePartLoadRating(PartLoadRating plr)
        {
            if (plr != null)
            {
                if (((RelocationData)plr.Tag).Column >= 0)
                {
                    plr.Left = (m_ColumnWidth * ((RelocationData)plr.Tag).Column) + m_TextColumnWidth + xStartOffset;
                }
                else
                {
                    plr.Left = (((m_ColumnWidth * (m_ColumnCount - 1)) / 2) + m_TextColumnWidth + xStartOffset);
                }
                plr.Size = new Size(m_ColumnWidth, 26);
            }
        }

        /// <summary>
        /// Channel flip width is all value columns minus the unit width and 32: 150 - 40 - 32 = 78
        /// for three columns of 50.
        /// </summary>
        private void RelocateFlip(ChannelFlip cfl)
        {
            if (cfl != null)
            {
                cfl.Size = new Size((m_ColumnWidth * m_ColumnCount) - m_UnitLabelWidth - 32, 21);
            }
        }

        /// <summary>
        /// Group box named FluidGroup. Its height comes from CreateFluidTable: one caption row plus
        /// one row per fluid.
        /// </summary>
        private Control CreateFluidGroup(FluidInputCollection fluidInputCollection)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = "FluidGroup";
            groupBox.Text = "Fluids";
            // Set Grow and Dock:
            groupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);

            int groupHeight = 0;
            TableLayoutPanelEX newTable = CreateFluidTable(fluidInputCollection, out groupHeight);
            groupBox.Height = groupHeight;
            groupBox.Controls.Add(newTable);

            return groupBox;
        }

        /// <summary>
        /// Two-column table of fluid caption and fluid combo box. groupHeight starts at one row, as
        /// room for the group caption, and grows by one row per fluid: two fluids at 24 pixels give
        /// 72.
        /// </summary>
        private TableLayoutPanelEX CreateFluidTable(FluidInputCollection fluidInputCollection, out int groupHeight)
        {
            groupHeight = m_RowHeight;
            TableLayoutPanelEX newTable = new TableLayoutPanelEX();
            newTable.Dock = DockStyle.Fill;
            newTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

            newTable.ColumnCount = 2;
            int numberofFluids = fluidInputCollection.Count;
            // test if calculation is air dryer, in that case only one fluidinputs has to be created
            if (m_Calculation.Name.Equals("Air Dryer Application"))
                numberofFluids = 1;
                   
            foreach (ColumnStyle columnstyle in newTable.ColumnStyles)
            {
                columnstyle.SizeType = SizeType.Absolute;
                columnstyle.Width = m_TextColumnWidth;
            }

            for (int i = 0; i < numberofFluids; i++)
            {
                // Assume fluids always goes on row 0:
                Label lbl = new Label();
                lbl.AutoSize = false;
                lbl.Font = m_TextFont;
                lbl.Name = fluidInputCollection[i].Name;
                lbl.Size = new Size(m_TextColumnWidth, m_RowHeight);
                lbl.Text = fluidInputCollection[i].Text;
                lbl.MouseDown += new MouseEventHandler(lbl_MouseDown);
                lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                lbl.Dock = DockStyle.Left;
                lbl.MouseDown += new MouseEventHandler(lbl_MouseDown);
                // Each combo box is bound to its FluidInput, offers every fluid in
                // Fluids.AllComboFluids and validates on Leave. Its name is the input name plus
                // Textbox.
                FluidTextBox fti = new FluidTextBox(fluidInputCollection[i]);
                fti.Name = fluidInputCollection[i].Name + "Textbox";
                // Set Anchoring and Dockstyle (note the parent is a TableLayoutPanelEX control):
                fti.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
                fti.Dock = DockStyle.Fill;
                fti.Margin = new Padding(1, 3, 3, 3);
                fti.AvailableFluids = Fluids.AllComboFluids;
                fti.IsComboBox = true;
                fti.Leave += new EventHandler(textBox_Leave);
                fti.TabIndex = TabOrder;
                // A zero width in MaximumSize means no width limit, so the box fills its cell
                // horizontally but never grows above 21 pixels.
                fti.MaximumSize = new Size(0, 21);
                TabOrder++;
                newTable.Controls.Add(lbl);
                newTable.SetColumn(lbl, 0);
                newTable.Controls.Add(fti);
                newTable.SetColumn(fti, 1);
                // Each fluid adds a row and an absolute row style of the current row height.
                newTable.RowCount++;
                newTable.RowStyles.Add(new RowStyle(SizeType.Absolute, m_RowHeight));
                groupHeight += m_RowHeight;
            }
            return newTable;
        }

        /// <summary>
        /// Group box named after the component. The validation code looks groups up by the key
        /// under which the component sits in ApplicationComponents, so that key must match this
        /// name. RefToAir and AirToAir get translated captions; other components show their raw
        /// name.
        /// </summary>
        private Control CreateBpheGroup(ApplicationBPHEComponent bpheComponent)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = bpheComponent.ComponentName;
            groupBox.Text = bpheComponent.ComponentName == "RefToAir" ? FormTranslator.Translate("SELDALIX.SSP.Text.Refrigrant", Properties.Settings.Default.WorkingLanguage, "Refrigirant") : bpheComponent.ComponentName == "AirToAir" ? FormTranslator.Translate("SELDALIX.SSP.Text.Air", Properties.Settings.Default.WorkingLanguage, "Air") : bpheComponent.ComponentName;
            // Set Grow and Dock:
            groupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            
            int groupHeight = 0;
            TableLayoutPanelEX newTable = CreateBPHETable(bpheComponent, out groupHeight);
            groupBox.Height = groupHeight;
            groupBox.Controls.Add(newTable);
            return groupBox;
        }

        /// <summary>
        /// A component that is no heat exchanger: its inputs in rows of text, value and unit,
        /// laid out as the system group.
        /// </summary>
        private Control CreateNonBpheGroup(ApplicationNonBPHEComponent nonBpheComponent)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = nonBpheComponent.ComponentName;
            groupBox.Text = nonBpheComponent.ComponentName;
            groupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);

            TableLayoutPanelEX newTable = new TableLayoutPanelEX();
            newTable.Dock = DockStyle.Fill;
            newTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            // Five fixed columns: caption, three value columns and unit, for example 119, 50, 50,
            // 50 and 40 pixels wide.
            newTable.ColumnCount = 5;
            for (int column = 0; column < newTable.ColumnCount; column++)
            {
                newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, column == 0 ? m_TextColumnWidth : column == newTable.ColumnCount - 1 ? m_UnitLabelWidth : m_ColumnWidth));
            }
            SSPValueCollection sspValues = nonBpheComponent.Inputs.SortedOnIndex;
            for (int i = 0; i < sspValues.Count; i++)
            {
                CreateRow(newTable, sspValues[i], nonBpheComponent.ComponentName);
            }
            // Height is one row per table row plus one row for the caption: four rows of 24 give
            // 120.
            groupBox.Height = newTable.RowCount * m_RowHeight + (m_RowHeight);
            groupBox.Controls.Add(newTable);
            return groupBox;
        }

        /// <summary>
        /// Builds the column table for a heat exchanger component: a caption column, one column per
        /// input column, one extra column and a unit column. A header row follows, then one entry
        /// per input in Index order. Two input columns thus give five columns, for example 119, 50,
        /// 50, 50 and 40 pixels wide.
        /// </summary>
        private TableLayoutPanelEX CreateBPHETable(ApplicationBPHEComponent bpheComponent, out int groupHeight)
        {
            SSPValueCollection sspValues = bpheComponent.Inputs.SortedOnIndex;
            ColumnCollection inputColumns = bpheComponent.InputColumns.SortedOnIndex;
            groupHeight = 0;
            TableLayoutPanelEX newTable = new TableLayoutPanelEX();
            newTable.Dock = DockStyle.Fill;
            newTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            newTable.ColumnCount = bpheComponent.InputColumns.Count + 3;

            for (int column = 0; column < newTable.ColumnCount; column++)
            {
                if (column == 0)
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_TextColumnWidth));
                }
                else if (column == (newTable.ColumnCount - 1))
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_UnitLabelWidth));
                }
                else
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_ColumnWidth));
                }
            }
            CreateColumnLableRow(newTable, bpheComponent);
            for (int i = 0; i < sspValues.Count; i++)
            {
                CreateRow(newTable, sspValues[i], bpheComponent);
            }

            // Group height allows one extra row for the group caption: five rows of 24 give 144.
            groupHeight = newTable.RowCount * m_RowHeight + (m_RowHeight);
            return newTable;
        }

        /// <summary>
        /// System group for the calculation's own inputs. Controls inside are named
        /// System_&lt;value&gt;, and System is the group name chk_CheckedChanged then passes to
        /// ApplicationMethods.GetSSPValue.
        /// </summary>
        private Control CreateSystemGroup(IApplication calculation)
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Name = "System";
            groupBox.Text = FormTranslator.Translate("SELDALIX.SSP.Text.System", Properties.Settings.Default.WorkingLanguage, "System");
            
            groupBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            int groupHeight = 0;
            TableLayoutPanelEX newTable = CreateSystemTable(calculation, out groupHeight);
            groupBox.Height = groupHeight;
            groupBox.Controls.Add(newTable);
            return groupBox;
        }

        /// <summary>
        /// Reads m_Calculation directly. Without input columns, the table gets the five-column
        /// shape used for other components; with them, it gets one column per input column plus
        /// three.
        /// </summary>
        private TableLayoutPanelEX CreateSystemTable(IApplication calculation, out int groupHeight)
        {
            SSPValueCollection sspValues = m_Calculation.InputValues.SortedOnIndex;
            groupHeight = 0;
            TableLayoutPanelEX newTable = new TableLayoutPanelEX();
            newTable.Dock = DockStyle.Fill;
            newTable.GrowStyle = TableLayoutPanelGrowStyle.AddRows;

            if (m_Calculation.InputColumns.Count == 0)
            {
                newTable.ColumnCount = 5;
            }
            else
            {
                newTable.ColumnCount = m_Calculation.InputColumns.Count + 3;
            }

            for (int column = 0; column < newTable.ColumnCount; column++)
            {
                if (column == 0)
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_TextColumnWidth));
                }
                else if (column == (newTable.ColumnCount - 1))
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_UnitLabelWidth));
                }
                else
                {
                    newTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, m_ColumnWidth));
                }
            }
            for (int i = 0; i < sspValues.Count; i++)
            {
                CreateRow(newTable, sspValues[i], "System");
            }
            groupHeight = newTable.RowCount * m_RowHeight + (m_RowHeight);
            return newTable;
        }

        /// <summary>
        /// Header row for a heat exchanger table: one link label per input column, black in all
        /// link states so it reads as plain text. Each label is named
        /// &lt;component&gt;_&lt;column&gt;_Lbl so lbl_MouseHover can split the column name back
        /// out. All labels go into the current last row and span two cells, the value and its unit;
        /// the row is counted once after the loop.
        /// </summary>
        private void CreateColumnLableRow(TableLayoutPanelEX newTable, ApplicationBPHEComponent bpheComponent)
        {
            AntiAliasingLinkLabel newLabel = null;
            AntiAliasingLinkLabel aal = new AntiAliasingLinkLabel(false);
            foreach (Column column in bpheComponent.InputColumns)
            {
                newLabel = new AntiAliasingLinkLabel(false);
                newLabel.Font = m_TextFont;
                newLabel.MouseDown += new MouseEventHandler(lbl_MouseDown);
                newLabel.Name = GetControlName(bpheComponent.ComponentName, column.Name) + "_Lbl";
                newLabel.Text = column.Text;
                
                newLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                newLabel.Dock = DockStyle.Left;
                newLabel.AutoSize = true;
                newLabel.ForeColor = Color.Black;
                newLabel.LinkColor = Color.Black;
                newLabel.VisitedLinkColor = Color.Black;
                // Hover handlers are attached only for columns that have a tooltip text, so only
                // those show the channel description.
                if (!column.TooltipText.Equals(string.Empty))
                {
                    newLabel.MouseHover += new EventHandler(lbl_MouseHover);
                    newLabel.MouseLeave += new EventHandler(lbl_MouseLeave);
                    newLabel.LinkBehavior = LinkBehavior.HoverUnderline;
                }
                newLabel.LinkBehavior = LinkBehavior.NeverUnderline;
                newLabel.ActiveLinkColor = Color.Black;
                // The cell column comes from the column's Index through GetColumnIndex.
                newTable.Controls.Add(newLabel, GetColumnIndex(column), newTable.RowCount);
                newTable.RowStyles.Add(new RowStyle(SizeType.Absolute, m_RowHeight));
                newTable.SetColumnSpan(newLabel, 2);
            }
            newTable.RowCount++;
        }

        /// <summary>
        /// Adds one input to a heat exchanger table. A value whose Index differs from the previous
        /// one opens a new row, with its caption in column 0; a value with the same Index goes into
        /// the previous row. Example: Indexes 5, 5, 6 with RowCount 1 put the first two controls in
        /// row 1 and the third in row 2. A value with empty Text gets no caption and does not
        /// advance RowCount.
        /// </summary>
        private void CreateRow(TableLayoutPanelEX newTable, SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            Control lblControl = null;
            int newRowHeight = newTable.RowCount;
            if (sSPValue.Index != m_lastIndex)
            {
                m_lastIndex = sSPValue.Index;
                lblControl = CreateControlLable(newTable, sSPValue, ((ApplicationComponent)component).ComponentName);
                if (lblControl != null)
                {
                    newTable.Controls.Add(lblControl, 0, newTable.RowCount);
                    newTable.RowCount++;
                    newTable.RowStyles.Add(new RowStyle(SizeType.Absolute, m_RowHeight));
                }
            }
            else
            {
                newRowHeight = newTable.RowCount - 1;
            }

            Control control = CreateControl(newTable, sSPValue, component);

            if (control != null)
            {
                // The row takes the created control's height, at least 24, and m_RowHeight keeps
                // that value for later rows and group heights.
                m_RowHeight = control.Height > 24 ? control.Height : 24;
                newTable.RowStyles[newRowHeight].Height = m_RowHeight;
                // Cell column and span come from the value's Column and ControlType; for example,
                // a text box with unit spans two cells.
                newTable.Controls.Add(control, GetColumnIndex(sSPValue), newRowHeight);
                newTable.SetColumnSpan(control, GetColumnSpan(sSPValue));
            }
        }

        /// <summary>
        /// Same row rule as the heat exchanger overload, for system and other component tables, but
        /// without adjusting the row height to the control.
        /// </summary>
        private void CreateRow(TableLayoutPanelEX newTable, SSPValue sSPValue, string componentName)
        {
            Control lblControl = null;
            int newRowHeight = newTable.RowCount;
            if (sSPValue.Index != m_lastIndex)
            {
                m_lastIndex = sSPValue.Index;
                lblControl = CreateControlLable(newTable, sSPValue, componentName);
                if (lblControl != null)
                {
                    newTable.Controls.Add(lblControl, 0, newTable.RowCount);
                    newTable.RowCount++;
                    newTable.RowStyles.Add(new RowStyle(SizeType.Absolute, m_RowHeight));
                }
            }
            else
            {
                newRowHeight = newTable.RowCount - 1;
            }

            Control entityControl = CreateControl(newTable, sSPValue, componentName);
            if (entityControl != null)
            {
                newTable.Controls.Add(entityControl, GetColumnIndex(sSPValue), newRowHeight);
                newTable.SetColumnSpan(entityControl, GetColumnSpan(sSPValue));
            }
        }

        /// <summary>
        /// Caption label for a value, named &lt;component&gt;_&lt;value&gt;_Lbl. It is null when
        /// the value has no text, in which case the callers add no caption and no row.
        /// </summary>
        private Control CreateControlLable(TableLayoutPanelEX newTable, SSPValue sSPValue, string componentName)
        {
            Label lblControl = null;

            if (sSPValue.Text.Length > 0)
            {
                lblControl = new Label();
                lblControl.AutoSize = true;
                lblControl.Font = m_TextFont;
                lblControl.Name = GetControlName(componentName, sSPValue.Name) + "_Lbl";
                lblControl.Text = sSPValue.Text;
                lblControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                lblControl.Dock = DockStyle.Left;
                lblControl.MouseDown += new MouseEventHandler(lbl_MouseDown);
            }
            return lblControl;
        }

        /// <summary>
        /// Picks the input control for a heat exchanger value by its ControlType string.
        /// ChannelFlip values start as a plain checkbox; radBtn_CheckedChanged replaces the Channel
        /// control according to the calculation type. A DualTextBox is built only for Chan11 and
        /// Chan21; Chan12 and Chan22 return null because they appear as the second half of those
        /// boxes. Unknown types also return null, leaving only the caption.
        /// </summary>
        private Control CreateControl(TableLayoutPanelEX newTable, SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            Control retCtrl = null;
            switch (sSPValue.ControlType)
            {
                case "TextBoxWithUnit":
                        retCtrl = CreateTextBoxWithUnit(sSPValue, ((ApplicationComponent)component).ComponentName);
                        break;
                
                case "CheckBox":
                        retCtrl = CreateCheckBox(sSPValue, ((ApplicationComponent)component).ComponentName);
                        break;

                case "ChannelFlip":
                    retCtrl = CreateCheckBox(sSPValue, ((ApplicationComponent)component).ComponentName);
                    break;
                case "HeatExchanger":
                    retCtrl = CreateHeatexchanger(sSPValue, component);
                    break;
               
                case "DualTextBox":
                        if (sSPValue.Name.Equals("Chan11") || sSPValue.Name.Equals("Chan21"))
                            retCtrl = createDualTextbox(sSPValue, component);
                        break;
                default :
                        break;            
            }

            return retCtrl;
        }

        /// <summary>
        /// Builds a two-part box for Chan11 with Chan12, or Chan21 with Chan22, taking the partner
        /// value from the component's inputs. The outer box and its first inner box share the name
        /// &lt;component&gt;_Chan11 (or Chan21); the second inner box is named after the partner
        /// value. Name lookups search only the table's direct children, so
        /// GetControlFromGroupByName finds the outer box.
        /// </summary>
        private Control createDualTextbox(SSPValue sSPValue, ApplicationBPHEComponent component) 
        {
            DualTextBox dual = null;
            ColumnCollection inputColumns = component.InputColumns.SortedOnIndex;
            dual = new DualTextBox();
            dual.OnValueChange +=new DualTextBox.OnValueChanged(tbd_OnValueChange);
            dual.Name = GetControlName(((ApplicationComponent)component).ComponentName, sSPValue.Name);
            dual.Location = new Point(m_TextColumnWidth + xStartOffset, verticalPosition);

            // The column index is the value's position among the component's sorted input columns,
            // or -1 when the value has no column.
            dual.Tag = new RelocationData(sSPValue.Column != null ? inputColumns.IndexOf(sSPValue.Column) : -1, ElementTypes.DualTextBox);
            switch (sSPValue.Name)
            {
                case "Chan11":
                    dual.Controls[0].Name = GetControlName(((ApplicationComponent)component).ComponentName, sSPValue.Name);
                    dual.Value1 = sSPValue;
                    dual.Controls[1].Name = GetControlName(((ApplicationComponent)component).ComponentName, component.Inputs["Chan12"].Name);
                    dual.Value2 = component.Inputs["Chan12"];
                    break;
                case "Chan21":
                        dual.Controls[0].Name = GetControlName(((ApplicationComponent)component).ComponentName, sSPValue.Name);
                        dual.Value1 = sSPValue;
                        dual.Controls[1].Name = GetControlName(((ApplicationComponent)component).ComponentName, component.Inputs["Chan22"].Name);
                        dual.Value2 = component.Inputs["Chan22"];
                        break;
            }

            // The column width is raised only for this relocation, giving the box 120 / 2 = 60
            // pixels, and is then set back to 50, the value DrawGui uses.
            m_ColumnWidth = 120;
            RelocateDualTextBox(dual);
            m_ColumnWidth = 50;

            return dual;
        }

        /// <summary>
        /// Variant that names the box after the value name without its last character: Chan11 gives
        /// tbdValueChan1, with inner boxes tbValueChan11 and tbValueChan12.
        /// </summary>
        private Control createDualTextbox_Old(SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            DualTextBox dual = null;
            ColumnCollection inputColumns = component.InputColumns.SortedOnIndex;
            dual = new DualTextBox();
            dual.OnValueChange += new DualTextBox.OnValueChanged(tbd_OnValueChange);
            dual.Name = string.Format("tbdValue{0}",sSPValue.Name.Substring(0, sSPValue.Name.Length - 1));
            dual.Location = new Point(m_TextColumnWidth + xStartOffset, verticalPosition);

            dual.Tag = new RelocationData(sSPValue.Column != null ? inputColumns.IndexOf(sSPValue.Column) : -1, ElementTypes.DualTextBox);
            switch (sSPValue.Name)
            {
                case "Chan11":
                    dual.Controls[0].Name = string.Format("tbValue{0}", sSPValue.Name);
                    dual.Value1 = sSPValue;
                    dual.Controls[1].Name = string.Format("tbValue{0}", component.Inputs["Chan12"].Name);
                    dual.Value2 = component.Inputs["Chan12"];
                    break;
                case "Chan21":
                    dual.Controls[0].Name = string.Format("tbValue{0}", sSPValue.Name);
                    dual.Value1 = sSPValue;
                    dual.Controls[1].Name = string.Format("tbValue{0}", component.Inputs["Chan22"].Name);
                    dual.Value2 = component.Inputs["Chan22"];
                    break;
            }

            m_ColumnWidth = 120;
            RelocateDualTextBox(dual);
            m_ColumnWidth = 50;

            return dual;
        }
        /// <summary>
        /// Control choice for system and non-heat-exchanger inputs. Only text boxes with units and
        /// checkboxes are built; DualCheckBox and any other type yield no control.
        /// </summary>
        private Control CreateControl(TableLayoutPanelEX newTable, SSPValue sSPValue, string componentName)
        {
            Control retCtrl = null;
            switch (sSPValue.ControlType)
            {
                case "DualCheckBox":
                    break;
                case "TextBoxWithUnit":
                        retCtrl = CreateTextBoxWithUnit(sSPValue, componentName);
                        break;
                case "CheckBox":
                    retCtrl = CreateCheckBox(sSPValue, componentName);
                    break;
            }

            return retCtrl;
        }

        /// <summary>
        /// Exchanger selection box that fills its cell. It is registered by name in
        /// m_ExchangerTextBoxDictionary and subscribed to the component's HeatExchangersUpdated
        /// event, so the box refreshes when the component's exchanger list changes. Closing its
        /// popup or pressing Enter validates.
        /// </summary>
        private Control CreateHeatexchanger(SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            ExchangerTextBox eb = new ExchangerTextBox(component.HeatExchangers, component.ValidHeatExchangers);
            eb.Name = GetControlName(((ApplicationComponent)component).ComponentName, sSPValue.Name);

            eb.Dock = DockStyle.Fill;
            eb.Margin = new Padding(1, 2, 1, 2);
            // Don't do set auto - size property because this will not refresh when a new heat exchanger is added
            eb.TabIndex = TabOrder + sSPValue.TabIndex;
            eb.Leave += new EventHandler(textBox_Leave);
            eb.PopupClosed += new EventHandler(m_ExchangerTextBox_OnPopupClose);
            eb.KeyDown += new KeyEventHandler(m_ExchangerTextBox_KeyDown);
            m_ExchangerTextBoxDictionary.Add(eb.Name, eb);

            component.HeatExchangersUpdated += new EventHandler(eb.OnUpdateHeatexchangers);
            return eb;
        }

        /// <summary>
        /// Enter in an exchanger box validates at once, without waiting for focus to leave.
        /// </summary>
        private void m_ExchangerTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ValidateInputs();
            }
        }

        /// <summary>
        /// Exchanger boxes by control name; the dictionary is cleared at the start of every
        /// DrawGui.
        /// </summary>
        private Dictionary<string, ExchangerTextBox> m_ExchangerTextBoxDictionary = new Dictionary<string,ExchangerTextBox>();

        private void m_ExchangerTextBox_OnPopupClose(object sender, EventArgs e)
        {
            ValidateInputs();
        }

        /// <summary>
        /// Creates the flip control for a Channel value, together with the plates, passes and
        /// exchanger list it shows, and keeps it in the flip field. Its tab position follows the
        /// same TabOrder-plus-TabIndex rule as other inputs.
        /// </summary>
        private Control CreateChannelFlip(string componentName, SSPValue sSPValue, SSPValue sSpValuePlates, SSPValue sSpValuePasses, 
                                          HeatExchangerCollection heatexchangers)
        {
            flip = new ChannelFlip(sSPValue, sSpValuePlates, sSpValuePasses, heatexchangers);
            flip.Name = GetControlName(componentName, sSPValue.Name);
            flip.Dock = DockStyle.Fill;
            flip.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            flip.TabIndex = TabOrder + sSPValue.TabIndex;
            
            flip.Visible = true;
            flip.Enabled = true;
            return flip;
        }

        /// <summary>
        /// Adds a flow-type caption and two radios, counter current and co current, each spanning
        /// three cells on consecutive rows. With RowCount n, the caption and first radio go to row
        /// n and the second radio to row n + 1, leaving RowCount at n + 2. A value above 0 checks
        /// co current; anything else checks counter current.
        /// </summary>
        private void CreateRadioButton(TableLayoutPanelEX newTable, SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            int newRowHeight = newTable.RowCount;

            System.Windows.Forms.Label lblControl = new System.Windows.Forms.Label();
            lblControl.AutoSize = false;
            lblControl.MouseDown += new MouseEventHandler(lbl_MouseDown);
            lblControl.Font = m_TextFont;
            lblControl.Name = "lblValue" + sSPValue.Name;
            lblControl.Location = new Point(xStartOffset, verticalPosition);
            lblControl.Size = new Size(m_TextColumnWidth, m_RowHeight - 10);
            lblControl.Text = FormTranslator.Translate("SELDALIX.SSP.TwoStage.Flowtype.Text", Properties.Settings.Default.WorkingLanguage, "Flow type");
            lblControl.TextAlign = ContentAlignment.MiddleLeft;
            newTable.Controls.Add(lblControl, 0, newRowHeight);

            RadioButton rb = new RadioButton();
            rb.Name = "rbCounterCurrent";
            rb.Text = FormTranslator.Translate("SELDALIX.SSP.TwoStage.CounterCurrent.Text", Properties.Settings.Default.WorkingLanguage, "Counter Current");
            rb.AutoSize = false;
            rb.Location = new Point(m_TextColumnWidth + xStartOffset, verticalPosition);
            rb.Font = m_TextFont;
            TabOrder++;
            rb.TabIndex = TabOrder;
            rb.CheckedChanged += new EventHandler(CoCurrentRB_CheckedChanged);
            // Checked is set on each radio after its handler is attached, so whichever radio
            // starts checked writes its state into the calculation through
            // CoCurrentRB_CheckedChanged.
            rb.Checked = sSPValue.Value > 0 ? false : true;
            newTable.Controls.Add(rb, 1, newRowHeight);
            newTable.SetColumnSpan(rb, 3);

            verticalPosition += m_RowHeight;

            RadioButton rb2 = new RadioButton();
            rb2.Name = "rbCoCurrent";
            rb2.Text = FormTranslator.Translate("SELDALIX.SSP.TwoStage.CoCurrent.Text", Properties.Settings.Default.WorkingLanguage, "Co Current");
            rb2.AutoSize = false;
            rb2.Location = new Point(m_TextColumnWidth + xStartOffset, verticalPosition);
            rb2.Font = m_TextFont;
            TabOrder++;
            rb2.TabIndex = TabOrder;
            rb2.CheckedChanged += new EventHandler(CoCurrentRB_CheckedChanged);

            newTable.RowCount++;

            newRowHeight = newTable.RowCount;
            newTable.RowCount++;

            rb2.Checked = sSPValue.Value > 0 ? true : false;
            newTable.Controls.Add(rb2, 1, newRowHeight);
            newTable.SetColumnSpan(rb2, 3);
        }

        /// <summary>
        /// Writes 1 into the Radiator component's CoCurrent value when the event comes from the
        /// co-current radio, and 0 otherwise. It keys on the sender's name only, not on its Checked
        /// state, so the event of a radio being unchecked also writes.
        /// </summary>
        private void CoCurrentRB_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            SSPValue shellside = ApplicationMethods.GetSSPValue("Radiator", "CoCurrent", m_Calculation);

            if (rb.Name == "rbCoCurrent")
            {
                shellside.SIValue = 1;
                shellside.Value = 1;
            }
            else
            {
                shellside.SIValue = 0;
                shellside.Value = 0;
            }
        }

        /// <summary>
        /// Centred checkbox for a 0/1 value, named &lt;component&gt;_&lt;value&gt;. A Value above 0
        /// checks it; a null or non-positive Value leaves it unchecked. Enter moves focus on like
        /// Tab.
        /// </summary>
        private Control CreateCheckBox(SSPValue sSPValue, string componentName)
        {
            CheckBox chk = null;

            chk = new CheckBox();
            chk.Name = GetControlName(componentName, sSPValue.Name);
            chk.Text = "";
            chk.CheckAlign = ContentAlignment.MiddleCenter;
            chk.AutoSize = true;
            chk.Dock = DockStyle.Fill;
            chk.Font = m_TextFont;
            chk.TabIndex = TabOrder + sSPValue.TabIndex;
            chk.KeyPress += new KeyPressEventHandler(EnterAndTabHandler);
            chk.CheckedChanged += new EventHandler(chk_CheckedChanged);
            // Set after the handler is attached. Only a change from the default unchecked state
            // raises CheckedChanged, so a Value above 0 makes chk_CheckedChanged write 1 back,
            // while an unchecked box writes nothing. SetCheckboxInitialValue covers that case for
            // Channel.
            chk.Checked = sSPValue.Value > 0 ? true : false;

            return chk;
        }

        /// <summary>
        /// Text box with unit, bound to the value. Disabled values become read-only and are skipped
        /// by Tab. Value edits, unit changes and Validating are each routed to their own handler.
        /// </summary>
        private Control CreateTextBoxWithUnit(SSPValue sSPValue, string componentName)
        {
            TextBoxWithUnitDynamic tbu = new TextBoxWithUnitDynamic();
            
            tbu.Name = GetControlName(componentName, sSPValue.Name);
            tbu.UnitLabelWidth = m_UnitLabelWidth;

            tbu.ValueInputWidth = m_ColumnWidth;
            tbu.Value = sSPValue;
            tbu.TabIndex = TabOrder + sSPValue.TabIndex;
            tbu.ReadOnly = sSPValue.Disabled;
            tbu.TabStop = !sSPValue.Disabled;
            tbu.Dock = DockStyle.Left;
            tbu.Margin = new Padding(1, 2, 1, 1);
            tbu.OnValueChange += new TextBoxWithUnitDynamic.OnValueChanged(tbu_OnValueChange);
            tbu.OnInputUnitChange += new TextBoxWithUnitDynamic.OnInputUnitChangeHandler(tbu_OnInputUnitChange);
            tbu.Validating += new CancelEventHandler(tbu_Validating);
            return tbu;
        }


        private ToolTip SetupTooltipForColumnLable(Control ctrl, string tootipText)
        {
            //Setup a tooltip for the column labels, this is used for giving additional description about a channel

            ToolTip toolTip = new ToolTip();
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ToolTipTitle = "Channel description.";
            toolTip.SetToolTip(ctrl, tootipText);
            return toolTip;
        }

        /// <summary>
        /// Cells a control spans: 3 for the exchanger box and for a Channel value placed in a
        /// column, as the flip control is; 2 for a text box with unit or a dual box (value plus
        /// unit); 1 otherwise.
        /// </summary>
        private int GetColumnSpan(SSPValue sSPValue)
        {
            int columnSpan = 1;
            if (sSPValue.ControlType == "HeatExchanger" || (sSPValue.Name == "Channel" && sSPValue.Column != null))
            {
                columnSpan = 3;
            }
            else if (sSPValue.ControlType == "TextBoxWithUnit"  || sSPValue.ControlType == "DualTextBox")
            {
                columnSpan = 2;
            }
            return columnSpan;
        }

        /// <summary>
        /// Cell column for a value without an input column: 1 for the exchanger box, 2 for
        /// everything else. Values with a column use the column's mapping.
        /// </summary>
        private int GetColumnIndex(SSPValue sSPValue)
        {
            int columnIndex = 0;
            if (sSPValue.Column == null)
            {
                if (sSPValue.ControlType == "HeatExchanger")
                {
                    columnIndex = 1;
                }
                else
                {
                    columnIndex = 2;
                }
            }
            else
            {
                columnIndex = GetColumnIndex(sSPValue.Column);
            }
            return columnIndex;
        }

        /// <summary>
        /// Maps a column's Index to a table column: 10 to 1, 15 to 2, 20 to 3. A null column gives
        /// 2; any other Index gives 0, the caption column.
        /// </summary>
        private int GetColumnIndex(Column column)
        {
            int columnIndex = 0;
            if (column == null)
            {
                columnIndex = 2;
            }
            else
            {
                if (column.Index == 10)
                {
                    columnIndex = 1;
                }
                else if (column.Index == 15)
                {
                    columnIndex = 2;
                }
                else if (column.Index == 20)
                {
                    columnIndex = 3;
                }
            }
            return columnIndex;
        }

        /// <summary>
        /// Control names join group and value with an underscore, so Radiator and Plates give
        /// Radiator_Plates. The reverse helpers split on every underscore, so names containing one
        /// would not split back into the same parts.
        /// </summary>
        private string GetControlName(string groupName, string sspValueName)
        {
            return (string.Format("{0}_{1}", groupName, sspValueName));
        }

        /// <summary>
        /// Passes unit changes up to any subscribers of OnInputUnitChange.
        /// </summary>
        private void tbu_OnInputUnitChange(object sender, EventArgs e, SSPValue value)
        {
            if (OnInputUnitChange != null)
            {
                OnInputUnitChange(sender, e, value);
            }
        }

        /// <summary>
        /// Clamps an entered value to its maximum by rewriting the text: 120 against a maximum of
        /// 100 is rewritten as 100. Values without a maximum or without a value are left alone.
        /// After validating, the Radiator group's Channel control, if it is a ChannelFlip, is
        /// refreshed with the current plates, passes and exchanger list. Exceptions are shown in a
        /// message box.
        /// </summary>
        private void tbu_OnValueChange(object sender, EventArgs e)
        {
            try
            {
                SSPValue val = ((TextBoxWithUnitDynamic)sender).Value; 
                if (((TextBoxWithUnitDynamic)sender).Value.Max.HasValue)
                {
                    if (((TextBoxWithUnitDynamic)sender).Value.Value.HasValue)
                    {
                        if ((double)((TextBoxWithUnitDynamic)sender).Value.Value > (double)((TextBoxWithUnitDynamic)sender).Value.Max)
                        {
                            ((TextBoxWithUnitDynamic)sender).TextValue = ((TextBoxWithUnitDynamic)sender).Value.Max.Value.ToString();
                        }
                    }
                }

                ValidateInputs();
                // Update channelFlip with new numbers of plates and passes
                Control cFlip = this.GetControlFromGroupByName("Radiator", "Channel");
                if (cFlip != null)
                {
                    ChannelFlip channelFlip = cFlip as ChannelFlip;
                    if (channelFlip != null)
                    {
                        channelFlip.Plates = ApplicationMethods.GetSSPValue("Radiator", "Plates", this.m_Calculation);
                        channelFlip.Passes = ApplicationMethods.GetSSPValue("Radiator", "Passes", this.m_Calculation);
                        channelFlip.HeatExchangers = ((ApplicationBPHEComponent)m_Calculation.ApplicationComponents["Radiator"]).HeatExchangers;
                    }
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show("Error : " + Ex.Message + "     " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Never sets Cancel, so focus always moves on; the event is used only to revalidate.
        /// </summary>
        private void tbu_Validating(object sender, CancelEventArgs e)
        {
            ValidateInputs();
        }

        private void EnterAndTabHandler(object sender, KeyPressEventArgs e)
        {
            // e.KeyChar == (char)13 could be replaced by e.keyCode== keys.Enter
            if (e.KeyChar == (char)13)
            {
                // SendKeys with {tab} moves focus to the next control in tab order, so Enter
                // behaves like Tab.
                SendKeys.Send("{tab}");
            }
        }

        /// <summary>
        /// Leaving a fluid or exchanger box revalidates.
        /// </summary>
        private void textBox_Leave(object sender, EventArgs e)
        {
            ValidateInputs();
        }
        
        /// <summary>
        /// Group part of a control name, the text before the first underscore: Radiator_Channel_Lbl
        /// gives Radiator.
        /// </summary>
        private string GetGroupNameFromControl(Control ctrl)
        {
            char[] delimiterChars = {'_'};
            string[] words = ctrl.Name.Split(delimiterChars);
            return (words[0]);
        }

        /// <summary>
        /// Value part of a control name, the text between the first and second underscore:
        /// Radiator_Channel_Lbl gives Channel. A name without an underscore makes index 1 out of
        /// range.
        /// </summary>
        private string GetSSPValueNameFromControl(Control ctrl)
        {
            char[] delimiterChars = { '_' };
            string[] words = ctrl.Name.Split(delimiterChars);
            return (words[1]);
        }

        /// <summary>
        /// Finds a control by composite name among the direct children of the group's table.
        /// Controls nested inside others, such as the inner boxes of a dual box, are not searched.
        /// Returns null if the group or the control is not there.
        /// </summary>
        private Control GetControlFromGroupByName(string groupName, string sspValueName)
        {
            Control ctrl = null;
            TableLayoutPanelEX newTable = GetTableByGroupName(groupName);
            if (newTable != null)
            {
                string strControlName = GetControlName(groupName, sspValueName);
                ctrl = newTable.Controls[strControlName];
            }
            return ctrl;
        }

        /// <summary>
        /// Returns the table that is the first child of the group box with that name. It returns
        /// null for an empty name, an unknown group, or a group whose first child is not a table,
        /// as in the part-load group.
        /// </summary>
        private TableLayoutPanelEX GetTableByGroupName(string groupName)
        {
            if (groupName != string.Empty)
            {
                Control groupboxCtrl = flowLPGroupInputs.Controls[groupName];
                if (groupboxCtrl != null && groupboxCtrl is GroupBox && groupboxCtrl.Name == groupName)
                {
                    TableLayoutPanelEX newTable = groupboxCtrl.Controls[0] as TableLayoutPanelEX;
                    if (newTable != null)
                    {
                        return newTable;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the group's Channel control and returns the cell it occupied, so a replacement
        /// can take its place. If no such control exists, the default position, row 0 and column 0,
        /// comes back.
        /// </summary>
        private TableLayoutPanelCellPosition RemoveChannelControl(TableLayoutPanelEX table, string groupName)
        {
            TableLayoutPanelCellPosition pos = new TableLayoutPanelCellPosition();
            
            if (table != null && groupName != String.Empty)
            {
                string controlName = groupName + "_Channel";
                if (table.Controls.ContainsKey(controlName))
                {
                    pos = table.GetPositionFromControl(table.Controls[table.Controls.IndexOfKey(controlName)]);
                    table.Controls.RemoveByKey(controlName);
                }
            }
            return pos;
        }

        /// <summary>
        /// Switches every exchanger box in the group tables between showing all exchangers or not,
        /// and rewrites each box's text from its tree view.
        /// </summary>
        private void ShowAllExchangers(bool bShowAll)
        {
            foreach (Control ctrl in flowLPGroupInputs.Controls)
            {
                if (ctrl is GroupBox)
                {
                    TableLayoutPanelEX newTable = ctrl.Controls[0] as TableLayoutPanelEX;

                    foreach (Control c in newTable.Controls)
                    {
                        if (c is ExchangerTextBox)
                        {
                            ((ExchangerTextBox)c).ShowAllExchangersInTextField = bShowAll;
                            ((ExchangerTextBox)c).UpdateTextFromTreeView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs chk_CheckedChanged once for a checkbox, so its current state reaches the
        /// calculation even when setting Checked raised no event. The group's table must exist.
        /// </summary>
        private void SetCheckboxInitialValue(string groupName, string sspValueName)
        {
            TableLayoutPanelEX table = GetTableByGroupName(groupName);
            string strControlName = GetControlName(groupName, sspValueName);

            Control ctrl = table.Controls[strControlName];
            if (ctrl != null && ctrl is CheckBox)
            {
                chk_CheckedChanged(ctrl as CheckBox, new EventArgs());
            }
        }

        /// <summary>
        /// Replaces texts on the calculation's own objects with translations. Keys are the
        /// calculation's full type name followed by the input name and the property, e.g.
        /// &lt;type&gt;.Plates.Text. Component inputs and columns are also keyed by component name,
        /// e.g. &lt;type&gt;.Radiator.Plates.ShortText. The current text is the fallback, so
        /// missing translations keep what was there.
        /// </summary>
        private void TranslateCalculationClass(IApplication calc)
        {
            string calcClass = calc.GetType().ToString();
            string language = Properties.Settings.Default.WorkingLanguage;

            //Fluids
            for (int i = 0; i < calc.FluidInputs.Count; i++)
            {
                calc.FluidInputs[i].Text = FormTranslator.Translate(string.Format("{0}.{1}.Text", calcClass, calc.FluidInputs[i].Name), language, calc.FluidInputs[i].Text);
            }
            //Other values
            for (int i = 0; i < calc.InputValues.Count; i++)
            {
                calc.InputValues[i].Text = FormTranslator.Translate(string.Format("{0}.{1}.Text", calcClass, calc.InputValues[i].Name), language, calc.InputValues[i].Text);
                calc.InputValues[i].ToolTipText = FormTranslator.Translate(string.Format("{0}.{1}.ToolTipText", calcClass, calc.InputValues[i].Name), language, calc.InputValues[i].ToolTipText);
            }


            foreach (KeyValuePair<string, ApplicationComponent> KVP in calc.ApplicationComponents)
            {
                if (KVP.Value is ApplicationBPHEComponent)
                {
                    ApplicationBPHEComponent appbphecomp = KVP.Value as ApplicationBPHEComponent;

                    //Especially for bphecomponent there could be translatiuons from xml file
                    for (int i = 0; i < appbphecomp.InputColumns.Count; i++)
                    {
                        appbphecomp.InputColumns[i].Text = FormTranslator.Translate(string.Format("{0}.{1}.{2}.Text", calcClass, appbphecomp.ComponentName, appbphecomp.InputColumns[i].Name), language, appbphecomp.InputColumns[i].Text);
                        appbphecomp.InputColumns[i].TooltipText = FormTranslator.Translate(string.Format("{0}.{1}.{2}.ToolTipText", calcClass, appbphecomp.ComponentName, appbphecomp.InputColumns[i].Name), language, appbphecomp.InputColumns[i].TooltipText);
                    }

                    for (int i = 0; i < appbphecomp.Inputs.Count; i++)
                    {
                        appbphecomp.Inputs[i].Text = FormTranslator.Translate(string.Format("{0}.{1}.{2}.Text", calcClass, appbphecomp.ComponentName, appbphecomp.Inputs[i].Name), language, appbphecomp.Inputs[i].Text);
                        appbphecomp.Inputs[i].ToolTipText = FormTranslator.Translate(string.Format("{0}.{1}.{2}.ToolTipText", calcClass, appbphecomp.ComponentName, appbphecomp.Inputs[i].Name), language, appbphecomp.Inputs[i].ToolTipText);
                        appbphecomp.Inputs[i].ShortText = FormTranslator.Translate(string.Format("{0}.{1}.{2}.ShortText", calcClass, appbphecomp.ComponentName, appbphecomp.Inputs[i].Name), language, appbphecomp.Inputs[i].ShortText);
                    }
                }
                else if (KVP.Value is ApplicationNonBPHEComponent)
                {
                    //No texts yet for non BPHEcomponents
                }
            }
        }

        /// <summary>
        /// Positions the splitter between the groups and the button panel. buttonHeight is the
        /// button panel's minimum plus the splitter; with the default splitter width of 4 that is
        /// 30 + 4 = 34. The cases are chosen by calculation Name, whereas DrawGui chooses by type
        /// name.
        /// </summary>
        private void setControlLayout()
        {
            int buttonHeight = this.scInputs.Panel2MinSize + this.scInputs.SplitterWidth;

            if (m_Calculation != null)
            {
                switch (this.m_Calculation.Name)
                {
                    case "District Energy Application":
                        // District layout: the splitter goes at the pane height plus the top
                        // wrapper height minus the current button panel height, and the button
                        // panel stays fixed while resizing.
                        scInputs.SplitterDistance = (this.Height + panelTopWrapper.Height) - scInputs.Panel2.Height;
                        scInputs.FixedPanel = FixedPanel.Panel2;
                        break;
                    case "Air Dryer Application":
                        scInputs.SplitterDistance = (this.Height + panelTopWrapper.Height) - buttonHeight;
                        scInputs.FixedPanel = FixedPanel.Panel2;
                        break;
                    default:
                        // If groups, top wrapper and button panel do not all fit, the splitter
                        // goes to the bottom and the upper panel scrolls: height 500, wrapper 3
                        // and groups 480 give 517 > 500, so the splitter sits at 503 - 34 = 469.
                        // Otherwise the button sits right under the groups: groups of 400 give 437
                        // <= 500 and a splitter at 403.
                        if (this.flowLPGroupInputs.Height + this.panelTopWrapper.Height + buttonHeight > this.Height)
                        {
                            scInputs.SplitterDistance = (this.Height + panelTopWrapper.Height) - buttonHeight;
                            scInputs.FixedPanel = FixedPanel.Panel2;
                        }
                        else
                        {
                            scInputs.SplitterDistance = flowLPGroupInputs.Height + panelTopWrapper.Height;
                            scInputs.FixedPanel = FixedPanel.Panel1;
                        }
                        break;
                }
       
            }
        }


        /// <summary>
        /// Sets the Calculate button from all inputs. The district type checks the part-load
        /// control, which is invalid only while weighting is on, and the StandardLoad component;
        /// every other type checks each component. The &amp;= operator always evaluates its right
        /// side, so every component is visited and has its error colours refreshed even after one
        /// has failed.
        /// </summary>
        private void ValidateInputs()
        {
            bool InputValid = true;
            string cn = this.m_Calculation.GetType().FullName;
            switch (cn)
            {
                case "SELDALIX.SSP.DistrictEnergyApplication":
                    ApplicationBPHEComponent appcomp = (ApplicationBPHEComponent)m_Calculation.ApplicationComponents["StandardLoad"];
                    // Controls.Find with true searches all nested controls, which is needed
                    // because the part-load control sits inside its group box.
                    Control[] pc = this.Controls.Find("PartLoadRating", true);
                    if (pc.Length > 0)
                    {
                        PartLoadRating partLoadRating = (PartLoadRating)pc[0];
                        if (partLoadRating.IsInputValid == false && partLoadRating.IsLoadWeightConditionChecked == true)
                        {
                            InputValid = false;
                        }
                    }
                    InputValid &= ValidateInputsandCalculateButton(appcomp.ComponentName);
                    break;
                default:

                    foreach (KeyValuePair<string, ApplicationComponent> comp in m_Calculation.ApplicationComponents)
                    {
                        InputValid &= ValidateInputsandCalculateButton(comp.Key);
                    }

                    break;
            }
            if (!InputValid)
            {
                btnCalculate.Enabled = false;
            }
            else
            {
                btnCalculate.Enabled = true;
            }
        }

        /// <summary>
        /// Validates one component and updates its controls; non-heat-exchanger components always
        /// count as valid. For a heat exchanger component it combines the component's own check,
        /// the per-input error marks, missing fluids, the exchanger warning and m_IsCalculating.
        /// The group must contain a control named &lt;group&gt;_Heatexchanger, which gets the
        /// warning colour and tooltip.
        /// </summary>
        private bool ValidateInputsandCalculateButton(string groupName)
        {
            bool bIsInputWithError = false;
            bool isFluidError = false;
            ApplicationBPHEComponent bpheComponent = null;
            bool InputValid = true;
            
            ApplicationComponent appcomp = m_Calculation.ApplicationComponents[groupName];
            if (appcomp is ApplicationBPHEComponent)
            {
                bpheComponent = appcomp as ApplicationBPHEComponent; 
                // The warning text is captured before it may change and is put back after the
                // warning flag is forced on below.
                string warningText = bpheComponent.HeatExchangers.WarningText;
                InputValid &= bpheComponent.ValidateInputInstance();
                bIsInputWithError = SetErrorToolTipForControls(groupName, bpheComponent.Inputs);
                foreach (FluidInput fi in m_Calculation.FluidInputs)
                {
                    if (fi.Fluid == null)
                    {
                        isFluidError = true;
                        break;
                    }
                }
                ExchangerTextBox HeatExchanger = this.GetControlFromGroupByName(groupName, "Heatexchanger") as ExchangerTextBox;
                // No valid exchanger, or an empty list, always counts as a warning.
                if (!bpheComponent.HeatExchangers.ValidExchangers || bpheComponent.HeatExchangers.Count < 1)
                {
                    bpheComponent.HeatExchangers.Warning = true;
                    HeatExchanger.BackColor = Color.LightCoral;
                    bpheComponent.HeatExchangers.WarningText = warningText;
                }
                if (bpheComponent.HeatExchangers.Warning)
                {
                    HeatExchanger.BackColor = Color.LightCoral;
                    HeatExchanger.ToolTipWarning = bpheComponent.HeatExchangers.WarningText;
                }
                else
                {
                    HeatExchanger.ToolTipWarning = "";
                    HeatExchanger.BackColor = SystemColors.Window;
                }

                #region Channel enabled
                // For Performance, the Channel control is enabled unless the calculation uses one
                // exchanger whose first entry forbids port switching; with one exchanger and an
                // empty list it stays enabled.
                if (m_Calculation.CalculationType.Text.Equals("Performance"))
                {
                    Control Ctrl = GetControlFromGroupByName(groupName, "Channel");
                    if (bpheComponent.Inputs["Channel"] != null || Ctrl != null)
                    {
                        Ctrl.Enabled = (!m_Calculation.OneHeatExchanger) ? true :
                            bpheComponent.HeatExchangers.Count > 0 ? bpheComponent.HeatExchangers[0].PortSwitchAllowed : true;

                    }
                }
                #endregion

                #region District specific checker bphe
                // District Performance and Rating with one exchanger: the SingleMix calculation
                // method disables the plates box and the Channel control and enables both dual
                // boxes. Any other method enables plates and disables the dual boxes.
                if (m_Calculation.Name == "District Energy Application" &&
                   (m_Calculation.CalculationType.Text.Equals("Performance") ||
                    m_Calculation.CalculationType.Text.Equals("Rating")))
                {
                    if (m_Calculation.OneHeatExchanger && bpheComponent.HeatExchangers.Count > 0)
                    {
                        bool bIsSingleMix = bpheComponent.HeatExchangers[0].CalcMethod == "SingleMix" ? true : false;
                        Control prm = GetControlFromGroupByName(groupName, "Plates");
                        if (bpheComponent.Inputs["Plates"] != null || prm != null)
                        {
                            prm.Enabled = !bIsSingleMix;
                        }

                        string[] Side = { "Chan11", "Chan21" };
                        for (int i = 0; i < Side.Length; i++)
                        {
                            Control Ctrl = GetControlFromGroupByName(groupName, Side[i]);
                            if (bpheComponent.Inputs[Side[i]] != null || Ctrl != null)
                            {
                                Ctrl.Enabled = bIsSingleMix;
                            }
                        }

                        if (bIsSingleMix)
                        {
                            Control Ctrl = GetControlFromGroupByName(groupName, "Channel");
                            Ctrl.Enabled = false;
                        }
                    }
                }
                // District Design enables plates, both dual boxes and the Channel control.
                if (m_Calculation.Name == "District Energy Application" &&
                    m_Calculation.CalculationType.Text.Equals("Design"))
                {
                    Control prm = GetControlFromGroupByName(groupName, "Plates");
                    if (bpheComponent.Inputs["Plates"] != null || prm != null)
                    {
                        prm.Enabled = true;
                    }

                    string[] Side = { "Chan11", "Chan21" };
                    for (int i = 0; i < Side.Length; i++)
                    {
                        Control Ctrl = GetControlFromGroupByName(groupName, Side[i]);
                        if (bpheComponent.Inputs[Side[i]] != null || Ctrl != null)
                        {
                            Ctrl.Enabled = true;
                        }
                    }
                    Control Ctrl2 = GetControlFromGroupByName(groupName, "Channel");
                    Ctrl2.Enabled = true;
                }
                #endregion

                // Any single reason, including a running calculation, makes the component invalid.
                if (m_IsCalculating || !InputValid ||
                         bIsInputWithError || isFluidError ||
                         bpheComponent.HeatExchangers.Warning)
                {
                    InputValid = false;
                }
                else
                {
                    InputValid = true;
                }
            }

            return InputValid;
        }

        /// <summary>
        /// Single-group variant that sets the button state itself rather than returning it. It
        /// always enables the Channel control and does not look at the calculation type.
        /// </summary>
        private void ValidateInputs(string groupName)
        {
            
                bool bIsInputWithError = false;
                bool isFluidError = false;
                ApplicationBPHEComponent bpheComponent = null;
                bool InputValid = true;

                ApplicationComponent appcomp = m_Calculation.ApplicationComponents[groupName];
                if (appcomp is ApplicationBPHEComponent)
                {
                    bpheComponent = appcomp as ApplicationBPHEComponent; 
                    string warningText = bpheComponent.HeatExchangers.WarningText;
                    InputValid &= bpheComponent.ValidateInputInstance();
                    bIsInputWithError = SetErrorToolTipForControls(groupName, bpheComponent.Inputs);
                    foreach (FluidInput fi in m_Calculation.FluidInputs)
                    {
                        if (fi.Fluid == null)
                        {
                            isFluidError = true;
                            break;
                        }
                    }
                    ExchangerTextBox HeatExchanger = this.GetControlFromGroupByName(groupName, "Heatexchanger") as ExchangerTextBox;
                    if (!bpheComponent.HeatExchangers.ValidExchangers || bpheComponent.HeatExchangers.Count < 1)
                    {
                        bpheComponent.HeatExchangers.Warning = true;
                        HeatExchanger.BackColor = Color.LightCoral;
                        bpheComponent.HeatExchangers.WarningText = warningText;
                    }
                    if (bpheComponent.HeatExchangers.Warning)
                    {
                        HeatExchanger.BackColor = Color.LightCoral;
                        HeatExchanger.ToolTipWarning = bpheComponent.HeatExchangers.WarningText;
                    }
                    else
                    {
                        HeatExchanger.ToolTipWarning = "";
                        HeatExchanger.BackColor = SystemColors.Window;
                    }

                    #region Channel enabled
                    Control Ctrl = GetControlFromGroupByName(groupName, "Channel");
                    if (bpheComponent.Inputs["Channel"] != null || Ctrl != null)
                    {
                        Ctrl.Enabled = true;
                    }
                    #endregion

                    if (m_IsCalculating || !InputValid ||
                             bIsInputWithError || isFluidError ||
                             bpheComponent.HeatExchangers.Warning)
                    {
                        btnCalculate.Enabled = false;
                    }
                    else
                    {
                        btnCalculate.Enabled = true;
                    }
                }
            
        }


        /// <summary>
        /// Marks inputs that have validation messages and clears the marks of the others. It
        /// returns true if any input in the collection has a message, whether or not a control was
        /// found for it. For each faulty value the tooltip starts with a translated header built
        /// from the first message's operation and count, then lists the translated names of the
        /// possible inputs. Names are comma separated and not repeated, and the first follows the
        /// header's closing ": " directly, e.g. "...: A, B". A value with only an extra message
        /// shows that message.
        /// </summary>
        private bool SetErrorToolTipForControls(string groupName, SSPValueCollection sspValues)
        {
            // 'isInputWithError' has been written to accomodate both channelflip and individual fluid side ports while keeping the 
            // method an universal one 
            
            bool isInputWithError = false;
            
            string calculationFullName = this.m_Calculation.GetType().ToString();
            string language = Properties.Settings.Default.WorkingLanguage;

            Control ctrl = null;

            string tooltip = string.Empty;
            string validationMessage = string.Empty;
            foreach (SSPValue sspValue in sspValues)
            {
                if (sspValue.ValidationMsgList.Count > 0 || sspValue.ExtraValidationMessage != string.Empty)
                {
                    foreach (ValidationMessage vm in sspValue.ValidationMsgList)
                    {

                        // Only the first message of a value supplies the header; later messages
                        // add their input names to the same list.
                        if (tooltip.Equals(string.Empty))
                        {
                            // The fallback header is the operation name, the count and "of the
                            // following inputs: "; the Amin operation uses a key ending in From.
                            tooltip =
                                string.Format(
                                    FormTranslator.Translate(
                                        string.Format("{0}.CheckInputs.{1}Values{2}", calculationFullName, vm.ValidationOperation.ToString(),
                                                      vm.ValidationOperation == ValidationMessage.Operation.Amin ? "From" : string.Empty),
                                                      language, 
                                                      string.Format("{0} {1} of the following inputs: ", vm.ValidationOperation.ToString(), vm.NoOfValues)), vm.NoOfValues);
                        }
                        
                        foreach (SSPValue possibleInput in vm.PossibleInputs)
                        {
                            validationMessage = string.Format("{0}",
                                FormTranslator.Translate(string.Format("{0}.{1}.Text", calculationFullName, possibleInput.Name), language, possibleInput.Text));

                            // The Contains test skips a name already present anywhere in the
                            // tooltip, including inside the header.
                            if (tooltip.Contains(validationMessage) == false)
                            {
                                if (tooltip.EndsWith(": "))
                                {
                                    tooltip += string.Empty;
                                }
                                else
                                {
                                    tooltip += ", ";
                                }
                                tooltip += validationMessage;
                            }
                        }
                    }

                    if (tooltip.Equals(string.Empty))
                    {
                        tooltip = sspValue.ExtraValidationMessage;
                    }
                    #region Set error background color
                    // Because we cannot check on the name of the object = dualtextbox
                    // We have to do it on the name of the Sspvalue
                    if (sspValue.Name == "Chan11" || sspValue.Name == "Chan12")
                    {
                        // Chan11 and Chan12 share the dual box named after Chan11; Chan21 and
                        // Chan22 share the one named after Chan21.
                        ctrl = this.GetControlFromGroupByName(groupName, "Chan11");
                    }
                    else if (sspValue.Name == "Chan21" || sspValue.Name == "Chan22")
                    {
                        ctrl = this.GetControlFromGroupByName(groupName, "Chan21");
                    }
                    else
                    {
                        ctrl = GetControlFromGroupByName(groupName, sspValue.Name);
                    }
                    if (ctrl != null && ctrl is DualTextBox)
                    {
                        if (ctrl != null)
                        {
                            // The first value of a pair colours the first half of the dual box;
                            // the partner value colours the second half.
                            if (sspValue.Name == "Chan11" || sspValue.Name == "Chan21")
                            {
                                ((DualTextBox)ctrl).Alarm1 = Color.LightCoral;
                                ((DualTextBox)ctrl).ToolTipWarning1 = tooltip;
                            }
                            else
                            {
                                ((DualTextBox)ctrl).Alarm2 = Color.LightCoral;
                                ((DualTextBox)ctrl).ToolTipWarning2 = tooltip;
                            }
                        }
                    }
                    else if (ctrl != null && ctrl is TextBoxWithUnitDynamic)
                    {
                        ((TextBoxWithUnitDynamic)ctrl).Alarm = Color.LightCoral;
                        ((TextBoxWithUnitDynamic)ctrl).ToolTipWarning = tooltip;
                    }
                    // Counts as an error even when no matching control exists.
                    isInputWithError = true;
                    #endregion
                    // Reset so the next faulty value starts its own tooltip.
                    tooltip = string.Empty;
                }
                else
                {
                    // Same mapping to dual boxes as above, for values without any message.
                    if (sspValue.Name == "Chan11" || sspValue.Name == "Chan12")
                    {
                        ctrl = this.GetControlFromGroupByName(groupName, "Chan11");
                    }
                    else if (sspValue.Name == "Chan21" || sspValue.Name == "Chan22")
                    {
                        ctrl = this.GetControlFromGroupByName(groupName, "Chan21");
                    }
                    else
                    {
                        ctrl = GetControlFromGroupByName(groupName, sspValue.Name);
                    }

                    if (ctrl != null && ctrl is DualTextBox)
                    {
                        if (ctrl != null)
                        {
                            // Ok this is where the colors will be reset if the inputs are corrected
                            if (sspValue.Name == "Chan11" || sspValue.Name == "Chan21")
                            {
                                ((DualTextBox)ctrl).Alarm1 = SystemColors.Window;
                                ((DualTextBox)ctrl).ToolTipWarning1 = "";
                            }
                            else
                            {
                                ((DualTextBox)ctrl).Alarm2 = SystemColors.Window;
                                ((DualTextBox)ctrl).ToolTipWarning2 = "";
                            }
                        }
                    }
                    else if (ctrl != null && ctrl is TextBoxWithUnitDynamic)
                    {
                        ((TextBoxWithUnitDynamic)ctrl).Alarm = SystemColors.Window;
                        ((TextBoxWithUnitDynamic)ctrl).ToolTipWarning = "";
                    }
                }
            }
            return isInputWithError;
        }

        /// <summary>
        /// Widest and tallest caption over the calculation's own inputs and the inputs of all heat
        /// exchanger components. Width and height are maximised separately, so they may come from
        /// different texts.
        /// </summary>
        private SizeF GetMaxTextSizeOfComponents()
        {
            SizeF maxSize = new SizeF();

            maxSize = GetMaxTextSize(m_Calculation.InputValues);

            foreach (KeyValuePair<string, ApplicationComponent> kvp in m_Calculation.ApplicationComponents)
            {
                SizeF bpheSize = new SizeF();
                if (kvp.Value is ApplicationBPHEComponent)
                {
                    bpheSize = GetMaxTextSize((kvp.Value as ApplicationBPHEComponent).Inputs);

                    if (bpheSize.Width > maxSize.Width)
                    {
                        maxSize.Width = bpheSize.Width;
                    }
                    if (bpheSize.Height > maxSize.Height)
                    {
                        maxSize.Height = bpheSize.Height;
                    }
                }
            }
            return maxSize;
        }

        /// <summary>
        /// Measures each non-empty text with m_TextFont; an empty collection gives 0 by 0. Reading
        /// Handle creates the window handle if it does not exist yet, so measuring works before the
        /// pane is shown.
        /// </summary>
        private SizeF GetMaxTextSize(SSPValueCollection col)
        {
            SizeF maxSize = new SizeF();

            Graphics g = Graphics.FromHwnd(this.Handle);
            for (int i = 0; i < col.Count; i++)
            {
                if (col[i].Text.Length > 0)
                {
                    SizeF size = g.MeasureString(col[i].Text, m_TextFont);
                    if (size.Width > maxSize.Width)
                    {
                        maxSize.Width = size.Width;
                    }
                    if (size.Height > maxSize.Height)
                    {
                        maxSize.Height = size.Height;
                    }
                }
            }
            return maxSize;
        }

        /// <summary>
        /// Widest and tallest unit name over Units.AllUnits; this sets the unit column width.
        /// </summary>
        private SizeF GetMaxUnitSize()
        {
            SizeF maxSize = new SizeF();

            Graphics g = Graphics.FromHwnd(this.Handle);
            for (int i = 0; i < Units.AllUnits.Count; i++)
            {
                if (Units.AllUnits[i].Name.Length > 0)
                {
                    SizeF size = g.MeasureString(Units.AllUnits[i].Name, m_TextFont);
                    if (size.Width > maxSize.Width)
                    {
                        maxSize.Width = size.Width;
                    }
                    if (size.Height > maxSize.Height)
                    {
                        maxSize.Height = size.Height;
                    }
                }
            }
            return maxSize;
        }

        /// <summary>
        /// Runs the calculation and publishes its results. While it runs, the button is disabled,
        /// m_IsCalculating is set and the wait cursor is shown. Afterwards results are sorted and
        /// trimmed, each component result gets a HeatExchangerData user-data object, and filter
        /// settings are applied. OnResult is raised with ClearResult false when results exist, or
        /// true after a no-solution message. A design-parameter exception is shown to the user; any
        /// other exception is logged through ErrorHandling.
        /// </summary>
        internal void Calculate()
        {            
            try
            {
                m_IsCalculating = true;
                btnCalculate.Enabled = false;
                try
                {
                        // DoEvents lets the wait cursor appear before the blocking calculation
                        // starts.
                        System.Windows.Forms.Application.UseWaitCursor = true;
                        System.Windows.Forms.Application.DoEvents();
                        m_Calculation.Calculate();

                    // The processing or changing of the results from the underlying calculations should first be done:
                    LimitResults(m_Calculation);

                    // Update XPC collected from Refrigerant side when doing an AIR2AIR - And in case of hydro to air, update the hybrid factory supply text
                    foreach (ApplicationResult AR in m_Calculation.Results)
                    {
                        foreach (CalculationResult CR in AR.ComponentCalculationResults)
                        {
                            // A new user-data object per result. Non-empty Xpc strings are copied
                            // from the exchanger, Warehouse and Factory are carried over from
                            // earlier user data, and the result itself is linked back.
                            HeatExchangerData UD = new HeatExchangerData();
                            if (CR.HeatExchanger.XpcClass != null && CR.HeatExchanger.XpcClass.Length > 0) UD.XpcClass = CR.HeatExchanger.XpcClass;
                            if (CR.HeatExchanger.XpcType != null && CR.HeatExchanger.XpcType.Length > 0) UD.XpcType = CR.HeatExchanger.XpcType;
                            if (CR.HeatExchanger.XpcSize != null && CR.HeatExchanger.XpcSize.Length > 0) UD.XpcSize = CR.HeatExchanger.XpcSize;
                            if (CR.HeatExchanger.XpcMaterial != null && CR.HeatExchanger.XpcMaterial.Length > 0) UD.XpcMaterial = CR.HeatExchanger.XpcMaterial;
                            if (CR.HeatExchanger.XpcSubtype != null && CR.HeatExchanger.XpcSubtype.Length > 0) UD.XpcSubtype = CR.HeatExchanger.XpcSubtype;
                            if (CR.HeatExchanger.XpcPressure != null && CR.HeatExchanger.XpcPressure.Length > 0) UD.XpcPressure = CR.HeatExchanger.XpcPressure;
                            // Applies only to TwoStageApplication results whose exchanger alias
                            // contains /2S and whose AutoPerformance is set. AutoPerformance takes
                            // the value of the calculation's first input, and IncludeFlowRadiator
                            // takes the CoupleRadiator input of the Two-Stage component.
                            if (CR.HeatExchanger.AutoPerformance != null && m_Calculation.GetType().Name.Equals("TwoStageApplication")) { if (CR.HeatExchanger.Alias.Contains("/2S")) { CR.HeatExchanger.AutoPerformance = ((TwoStageApplication)m_Calculation).InputValues[0].Value; CR.HeatExchanger.IncludeFlowRadiator = ((ApplicationBPHEComponent)((TwoStageApplication)m_Calculation).ApplicationComponents["Two-Stage"]).Inputs["CoupleRadiator"].Value; } }
                            // Passes is truncated from the SI value to int, so 3.0 gives 3; a null
                            // SI value gives null.
                            if (CR.OutputValues != null) { UD.Passes = CR.OutputValues["Passes"].SIValue == null ? (int?)null : (int)(double)CR.OutputValues["Passes"].SIValue; }
                            UD.XpcExecution = CR.HeatExchanger.XpcExecution;
                            // Earlier user data must be a HeatExchangerData for the cast to
                            // succeed.
                            UD.Warehouse = CR.UserData != null ? ((HeatExchangerData)CR.UserData).Warehouse : null;
                            UD.Factory = CR.UserData != null ? ((HeatExchangerData)CR.UserData).Factory : null;
                            UD.CalculationResult = CR;
                            CR.UserData = UD;
                        }
                    }

                    // Filters run after the exchanger values are copied, so a non-empty filter
                    // setting overrides them.
                    AssignXpcForResultsFromFilter();
                }
                catch (DesignIncorrectParametersException Exc)
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ParameterAreNotCorrectForADesignCalculation", Properties.Settings.Default.WorkingLanguage, "Parameters are not correct for a design calculation") + "! " + Exc.Message);
                }
                finally
                {
                    // Restored even when the calculation throws, so the cursor and flag do not
                    // stay set.
                    System.Windows.Forms.Application.UseWaitCursor = false;
                    System.Windows.Forms.Application.DoEvents();
                    m_IsCalculating = false;
                }
                // An empty result list, including after a caught design exception, gives the
                // no-solution message and raises OnResult with ClearResult true.
                if (m_Calculation.Results.Count > 0)
                {
                    EventArgs e = new EventArgs();
                    OnResult(this, e, false);
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.NoSolutionFound", Properties.Settings.Default.WorkingLanguage, "No solution found") + "!");
                    EventArgs e = new EventArgs();
                    OnResult(this, e, true);
                }

                btnCalculate.Enabled = true;
            }
            catch (Exception Exc)
            {
                ErrorHandling.ErrHandler.LogError(Exc);
            }
        }

        /// <summary>
        /// Sort key for results: the PF output as PriceFactor, plus, for district results, the
        /// exchanger alias and the number of parallel units.
        /// </summary>
        internal class ResultSortingKey
        {
            public double PriceFactor;
            public int ParallelUnits;
            public string HeatExchanger;
            public ResultSortingKey(double priceFactor) { PriceFactor = priceFactor; }
            public ResultSortingKey(string heatExchanger, int parallelUnits, double priceFactor)
            {
                HeatExchanger = heatExchanger;
                ParallelUnits = parallelUnits;
                PriceFactor = priceFactor;
            }
        }

        /// <summary>
        /// Keys that both have an alias are ordered by parallel units ascending, then PriceFactor
        /// ascending, then alias; keys without an alias are ordered only by PriceFactor. For (A, 1,
        /// 0.9), (B, 1, 0.8) and (C, 2, 0.5) the order is B, A, C. The PriceFactor step returns the
        /// sign of the difference, 1 or -1.
        /// </summary>
        private class ResultCompare : System.Collections.Generic.IComparer<ResultSortingKey>
        {
            public int Compare(ResultSortingKey x, ResultSortingKey y)
            {
                if (x.HeatExchanger != null && y.HeatExchanger != null)
                {
                    if (x.ParallelUnits == y.ParallelUnits)
                    {
                        if (x.PriceFactor == y.PriceFactor)
                        {
                            // Equal units and PriceFactor fall back to the alias. Identical alias,
                            // units and PriceFactor give 0, which SortedList treats as a duplicate
                            // key, so Add throws.
                            return (x.HeatExchanger.CompareTo(y.HeatExchanger));
                        }
                        else
                        {
                            return (int)Math.Round((x.PriceFactor - y.PriceFactor) / Math.Abs(x.PriceFactor - y.PriceFactor));
                        }
                    }
                    else
                    {
                        return x.ParallelUnits - y.ParallelUnits;
                    }
                }
                else
                {
                    return (int)Math.Round((x.PriceFactor - y.PriceFactor) / Math.Abs(x.PriceFactor - y.PriceFactor));
                }
            }
        }

        /// <summary>
        /// Keeps only the best NumberOfResults results in ResultCompare order. District results are
        /// also written back in that order. For other types the order only decides which results to
        /// remove, and Results keeps its own order. Example: a limit of 2 with five results keeps
        /// the first two in sorted order and removes three; a limit of 0 or below removes all.
        /// </summary>
        private void LimitResults(IApplication calculation)
        {
            System.Collections.Generic.SortedList<ResultSortingKey, ApplicationResult> sortedOutput = new System.Collections.Generic.SortedList<ResultSortingKey, ApplicationResult>(new ResultCompare());
            int limit = Properties.Settings.Default.NumberOfResults;
            string cn = this.m_Calculation.GetType().FullName;
            switch (cn)
            {
                case "SELDALIX.SSP.DistrictEnergyApplication":

                    foreach (ApplicationResult res in m_Calculation.Results)
                    {
                        sortedOutput.Add(new ResultSortingKey(
                            res.ComponentCalculationResults[0].HeatExchanger.Alias,
                            (int)(res.ComponentCalculationResults[0].OutputValues["ParallelUnits"].SIValue.Value),
                            (double)res.ComponentCalculationResults[0].OutputValues["PF"].SIValue.Value
                            ), res);
                    }
                    // Update the real list after sorting:
                    if (m_Calculation.Results.Count > 0 && sortedOutput.Count > 0)
                    {
                        // The list is refilled from the sorted pairs only when both contain
                        // entries.
                        m_Calculation.Results.Clear();
                        foreach (KeyValuePair<ResultSortingKey, ApplicationResult> kvp in sortedOutput)
                        {
                            m_Calculation.Results.Add(kvp.Value);
                        }
                    }
                    break;

                default:
                    foreach (ApplicationResult res in m_Calculation.Results)
                    {
                        sortedOutput.Add(new ResultSortingKey((double)res.OutputValues["PF"].SIValue.Value), res);
                    }
                    break;
            }
            // Counts the limit down over the sorted pairs and removes every result after it is
            // used up. Removal touches Results, not sortedOutput, so the enumeration continues.
            foreach (KeyValuePair<ResultSortingKey, ApplicationResult> kvp in sortedOutput)
            {
                if (limit > 0)
                {
                    limit--;
                }
                else
                {
                    m_Calculation.Results.Remove(kvp.Value);
                }
            }
        }

        /// <summary>
        /// Walks up the parent chain to the nearest CalculationBase, or returns null if none
        /// encloses this pane.
        /// </summary>
        private CalculationBase GetParentCalculationFlow()
        {
            Control parent = this.Parent;
            while (parent != null && ((parent as CalculationBase) == null))
            {
                parent = parent.Parent;
            }

            return parent as CalculationBase;
        }
 

        /// <summary>
        /// True when every message equals the first non-empty one seen: x, x gives true; x, y gives
        /// false; an empty dictionary gives false.
        /// </summary>
        private bool AllHasSameMessage(System.Collections.Generic.Dictionary<HeatExchanger, string> messages)
        {
            string lastMsg = string.Empty;
            if (messages.Count == 0) return false;
            foreach (KeyValuePair<HeatExchanger, string> KVP in messages)
            {
                if (lastMsg.Length == 0) lastMsg = KVP.Value;
                else if (lastMsg != KVP.Value) return false;
            }
            return true;
        }

        /// <summary>
        /// Applies every IFilterXPC filter to every component result in filter order, so a later
        /// filter's non-empty settings overwrite an earlier one's. Nothing happens without filters,
        /// and an exception ends the pass without a message.
        /// </summary>
        internal void AssignXpcForResultsFromFilter()
        {
            try
            {
                if (m_Calculation.Filters.Count <= 0) return;
                foreach (ApplicationResult AR in m_Calculation.Results)
                {
                    foreach (CalculationResult CR in AR.ComponentCalculationResults)
                    {
                        for (int i = 0; i < m_Calculation.Filters.Count; i++)
                        {
                            if (m_Calculation.Filters[i] is IFilterXPC) AssignXpcFromFilter(CR, (IFilterXPC)(m_Calculation.Filters[i]));
                        }
                    }
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Copies each non-empty filter setting into the result's HeatExchangerData and leaves the
        /// other fields as they are. UserData must already hold that type, as it does after
        /// Calculate.
        /// </summary>
        internal void AssignXpcFromFilter(CalculationResult cr, IFilterXPC filterXPC)
        {
            if (filterXPC.XpcClass != null && filterXPC.XpcClass.Length > 0) ((HeatExchangerData)cr.UserData).XpcClass = filterXPC.XpcClass;
            if (filterXPC.XpcType != null && filterXPC.XpcType.Length > 0) ((HeatExchangerData)cr.UserData).XpcType = filterXPC.XpcType;
            if (filterXPC.XpcSize != null && filterXPC.XpcSize.Length > 0) ((HeatExchangerData)cr.UserData).XpcSize = filterXPC.XpcSize;
            if (filterXPC.XpcMaterial != null && filterXPC.XpcMaterial.Length > 0) ((HeatExchangerData)cr.UserData).XpcMaterial = filterXPC.XpcMaterial;
            if (filterXPC.XpcSubtype != null && filterXPC.XpcSubtype.Length > 0) ((HeatExchangerData)cr.UserData).XpcSubtype = filterXPC.XpcSubtype;
            if (filterXPC.XpcExecution != null && filterXPC.XpcExecution.Length > 0) ((HeatExchangerData)cr.UserData).XpcExecution = filterXPC.XpcExecution;
            if (filterXPC.XpcPressure != null && filterXPC.XpcPressure.Length > 0) ((HeatExchangerData)cr.UserData).XpcPressure = filterXPC.XpcPressure;
            if (filterXPC.Factory != null && filterXPC.Factory.Length > 0) ((HeatExchangerData)cr.UserData).Factory = filterXPC.Factory;
            if (filterXPC.Warehouse != null && filterXPC.Warehouse.Length > 0) ((HeatExchangerData)cr.UserData).Warehouse = filterXPC.Warehouse;
        }

        /// <summary>
        /// Puts the caption and the control in the current last row, then counts the row and
        /// advances TabOrder by tabMax plus one.
        /// </summary>
        private void CreateChannelRow(TableLayoutPanelEX newTable, SSPValue sSPValue, ApplicationBPHEComponent component)
        {
            Control lblControl = null;
            lblControl = CreateControlLable(newTable, sSPValue, ((ApplicationComponent)component).ComponentName);
            if (lblControl != null)
            {
                newTable.Controls.Add(lblControl, 0, newTable.RowCount);
            }

            Control control = CreateControl(newTable, sSPValue, component);
            if (control != null)
            {
                newTable.Controls.Add(control, GetColumnIndex(sSPValue), newTable.RowCount);
                newTable.SetColumnSpan(control, GetColumnSpan(sSPValue));
            }

            newTable.RowCount++;
            TabOrder += (tabMax + 1);
        }

        /// <summary>
        /// Converts a percentage column width to pixels over the space left by the first and last
        /// columns. For a table 400 wide with a first column of 119 and a last of 40, 241 pixels
        /// remain; a 25 percent column gives 60.25, rounded up to 61.
        /// </summary>
        public int GetColumnWidthInPixels(TableLayoutPanelEX table, int column)
        {
            int firstColumnWidth = (int)(Math.Ceiling(table.ColumnStyles[0].Width));
            int lastColumnWidth = (int)(Math.Ceiling(table.ColumnStyles[table.ColumnCount - 1].Width));
            int tableWidth = table.Width;
            float remainingPixels = tableWidth - (firstColumnWidth + lastColumnWidth);
            float scalePercentage = table.ColumnStyles[column].Width;
            float percentToPixel = scalePercentage * 0.01f;
            int pixelWidthOfColumn = (int)Math.Ceiling(percentToPixel * remainingPixels);
            return pixelWidthOfColumn;
        }

        /// <summary>
        /// Gives every text box with a unit in this cell column, across all component groups, the
        /// same unit label width.
        /// </summary>
        private void SetMaxUnitWidthForColumn(int column, int width)
        {
            foreach (KeyValuePair<string, ApplicationComponent> kvp in m_Calculation.ApplicationComponents)
            {
                string groupName = kvp.Key;
                Control groupboxCtrl = flowLPGroupInputs.Controls[groupName];
                if (groupboxCtrl != null)
                {
                    foreach (Control c in groupboxCtrl.Controls)
                    {
                        if (c is TableLayoutPanelEX)
                        {
                            TableLayoutPanelEX newTable = c as TableLayoutPanelEX;
                            foreach (Control ctrl in newTable.Controls)
                            {
                                if (ctrl is TextBoxWithUnitDynamic)
                                {
                                    TextBoxWithUnitDynamic txtBoxUnit = ctrl as TextBoxWithUnitDynamic;
                                    TableLayoutPanelCellPosition pos = newTable.GetCellPosition(txtBoxUnit);
                                    if (pos.Column == column && txtBoxUnit.HasUnit == true)
                                    {
                                        txtBoxUnit.UnitLabelWidth = width;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each table and each column from 1 on, the widest unit label in that table is applied
        /// to that column in every group. Tables are processed in component order, so the last
        /// table's maximum wins: 40 in table A and 30 in table B leave 30 in both.
        /// </summary>
        private void SetUnitWidthForAllTables()
        {
            foreach (KeyValuePair<string, ApplicationComponent> kvp in m_Calculation.ApplicationComponents)
            {
                string groupName = kvp.Key;
                Control groupboxCtrl = flowLPGroupInputs.Controls[groupName];
                if (groupboxCtrl != null)
                {
                    foreach (Control c in groupboxCtrl.Controls)
                    {
                        if (c is TableLayoutPanelEX)
                        {
                            TableLayoutPanelEX newTable = c as TableLayoutPanelEX;
                            for (int i = 1; i < newTable.ColumnCount; i++)
                            {
                                int maxWidth = GetMaxUnitWidthForColumn(newTable, i);
                                SetMaxUnitWidthForColumn(i, maxWidth);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Widest unit label in this cell column over all component groups.
        /// </summary>
        private int GetMaxUnitWidthForColumn(int column)
        {
            int maxWidth = 0;
            foreach (KeyValuePair<string, ApplicationComponent> kvp in m_Calculation.ApplicationComponents)
            {
                string groupName = kvp.Key;
                Control groupboxCtrl = flowLPGroupInputs.Controls[groupName];
                if (groupboxCtrl != null)
                {
                    foreach (Control c in groupboxCtrl.Controls)
                    {
                        if (c is TableLayoutPanelEX)
                        {
                            TableLayoutPanelEX newTable = c as TableLayoutPanelEX;
                            foreach (Control ctrl in newTable.Controls)
                            {
                                if (ctrl is TextBoxWithUnitDynamic)
                                {
                                    TextBoxWithUnitDynamic txtBoxUnit = ctrl as TextBoxWithUnitDynamic;
                                    TableLayoutPanelCellPosition pos = newTable.GetCellPosition(txtBoxUnit);
                                    if (pos.Column == column && maxWidth < txtBoxUnit.UnitLabelWidth)
                                    {
                                        maxWidth = txtBoxUnit.UnitLabelWidth;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return maxWidth;
        }

        /// <summary>
        /// Widest unit label in one column of one table; 0 if there is none.
        /// </summary>
        private int GetMaxUnitWidthForColumn(TableLayoutPanelEX table, int column)
        {
            int maxWidth = 0;
            foreach (Control ctrl in table.Controls)
            {
                if (ctrl is TextBoxWithUnitDynamic)
                {
                    TextBoxWithUnitDynamic txtBoxUnit = ctrl as TextBoxWithUnitDynamic;
                    TableLayoutPanelCellPosition pos = table.GetCellPosition(txtBoxUnit);
                    if (pos.Column == column && maxWidth < txtBoxUnit.UnitLabelWidth)
                    {
                        maxWidth = txtBoxUnit.UnitLabelWidth;
                    }
                }
            }
            return maxWidth;
        }

        /// <summary>
        /// Writes a checkbox state into the SSPValue named by the control; the group and value are
        /// split out of the control name and looked up through ApplicationMethods. Checked gives 1;
        /// unchecked gives 0, except for Channel, which uses -1. Both SIValue and Value are
        /// written.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;
            string sspValueName = GetSSPValueNameFromControl(ctrl);
            SSPValue sspValue = ApplicationMethods.GetSSPValue(GetGroupNameFromControl(ctrl), sspValueName, m_Calculation);
            if (sspValue != null)
            {
                if (sspValueName != "Channel")
                {
                    if (((CheckBox)sender).CheckState == CheckState.Checked)
                    {
                        sspValue.SIValue = 1;
                        sspValue.Value = 1;
                    }    
                    else
                    {
                        sspValue.SIValue = 0;
                        sspValue.Value = 0;
                    }
                }
                else
                {
                    if (((CheckBox)sender).CheckState == CheckState.Checked)
                    {
                        sspValue.SIValue = 1;
                        sspValue.Value = 1;
                    }
                    else
                    {
                        sspValue.SIValue = -1;
                        sspValue.Value = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Also runs for the radio being unchecked, but acts only for the checked one. It stores
        /// the radio's CalculationType, adjusts the port switch controls for the new type and
        /// validates. The branch is chosen by m_Calculation.ToString(), not by GetType().FullName
        /// as in DrawGui.
        /// </summary>
        private void radBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                m_Calculation.CalculationType = ((RadioButton)sender).Tag as CalculationType;
                string cn = m_Calculation.ToString();
                switch (cn)
                {
                    case "SELDALIX.SSP.DistrictEnergyApplication":
                        if (m_Calculation.CalculationType.Text.Equals("Performance") || m_Calculation.CalculationType.Text.Equals("Rating"))
                        {
                            // Performance and Rating show the flip label and flip control and hide
                            // the design checkbox, its label and the Auto pair; Design does the
                            // opposite. Each control is looked up by fixed name directly in the
                            // flow panel.
                            if (flowLPGroupInputs.Controls.ContainsKey("lblChannelFlip"))
                            {
                                flowLPGroupInputs.Controls["lblChannelFlip"].Visible = true;
                                flip.FlipperPosRight = true;
                                flowLPGroupInputs.Controls["cfFlip"].Visible = true;
                                flowLPGroupInputs.Controls["lblChannelFlipDesign"].Visible = false;
                                flowLPGroupInputs.Controls["chkChannelFlipDesign"].Visible = false;
                                if (flowLPGroupInputs.Controls["chkAuto"] != null && flowLPGroupInputs.Controls["lblAuto"] != null)
                                {
                                    flowLPGroupInputs.Controls["chkAuto"].Visible = false;
                                    flowLPGroupInputs.Controls["lblAuto"].Visible = false;
                                }
                            }
                        }
                        else
                        {
                            if (flowLPGroupInputs.Controls.ContainsKey("lblChannelFlip"))
                            {
                                flowLPGroupInputs.Controls["lblChannelFlip"].Visible = false;
                            }
                            if (flowLPGroupInputs.Controls.ContainsKey("cfFlip"))
                            {
                                flowLPGroupInputs.Controls["cfFlip"].Visible = false;
                            }
                            if (flowLPGroupInputs.Controls.ContainsKey("lblChannelFlipDesign"))
                            {
                                flowLPGroupInputs.Controls["lblChannelFlipDesign"].Visible = true;
                            }
                            if (flowLPGroupInputs.Controls.ContainsKey("chkChannelFlipDesign"))
                            {
                                flowLPGroupInputs.Controls["chkChannelFlipDesign"].Visible = true;
                            }
                            if (flowLPGroupInputs.Controls["chkAuto"] != null && flowLPGroupInputs.Controls["lblAuto"] != null)
                            {
                                flowLPGroupInputs.Controls["chkAuto"].Visible = true;
                                flowLPGroupInputs.Controls["lblAuto"].Visible = true;
                            }
                        }
                        ValidateInputs();
                        break;
                    default:
                        // Other types rebuild each heat exchanger group's Channel control in
                        // place: the old control is removed, and the new one takes its cell row.
                        foreach (KeyValuePair<string, ApplicationComponent> comp in m_Calculation.ApplicationComponents)
                        {
                            string groupName = comp.Key;
                            TableLayoutPanelEX table = GetTableByGroupName(groupName);
                            table.SuspendLayout();
                            ApplicationBPHEComponent bpheComponent = null;
                            SSPValue channelValue = ApplicationMethods.GetSSPValue(groupName, "Channel", m_Calculation);
                            if (table != null && channelValue != null && comp.Value is ApplicationBPHEComponent)
                            {
                                Label channelLabel = GetControlFromGroupByName(groupName, "Channel_Lbl") as Label;
                                bpheComponent = comp.Value as ApplicationBPHEComponent;
                                TableLayoutPanelCellPosition pos = RemoveChannelControl(table, groupName);
                                // For Performance and Rating, the Channel value gets the Side1
                                // column, so GetColumnIndex places it by that column's Index and
                                // GetColumnSpan gives it 3 cells; the caption becomes Port switch.
                                if (m_Calculation.CalculationType.Text.Equals("Performance") || m_Calculation.CalculationType.Text.Equals("Rating"))
                                {
                                    channelValue.Column = bpheComponent.InputColumns["Side1"];
                                    channelLabel.Text = "Port switch";
                                    Control flipControl = CreateChannelFlip(bpheComponent.ComponentName, channelValue, bpheComponent.Inputs["Plates"], bpheComponent.Inputs["Passes"], bpheComponent.HeatExchangers);
                                    table.Controls.Add(flipControl, GetColumnIndex(channelValue), pos.Row);
                                    table.SetColumnSpan(flipControl, GetColumnSpan(channelValue));
                                }
                                else
                                {
                                    // In Design, without a column, the checkbox goes to cell
                                    // column 2 with a span of 1 and the caption Allow port switch.
                                    // Its state is written at once, since an unchecked box raises
                                    // no event.
                                    channelValue.Column = null;
                                    channelLabel.Text = "Allow port switch";
                                    Control checkBox = CreateCheckBox(channelValue, bpheComponent.ComponentName);
                                    table.Controls.Add(checkBox, GetColumnIndex(channelValue), pos.Row);
                                    table.SetColumnSpan(checkBox, GetColumnSpan(channelValue));
                                    SetCheckboxInitialValue(groupName, "Channel");
                                }
                            }
                            table.ResumeLayout();
                        }
                        break;
                }
                // Validation after either branch; the district branch has already validated once.
                ValidateInputs();
            }
        }

        /// <summary>
        /// Runs the calculation when the button is clicked.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            Calculate();
        }

        #region MouseDown, Leave or Hover events
        
        /// <summary>
        /// Remembers the label as the help subject and revalidates.
        /// </summary>
        private void lbl_MouseDown(object sender, MouseEventArgs e)
        {
            Label lbl = sender as Label;
            strHelpKey = lbl.Name;
            ValidateInputs();
        }

        /// <summary>
        /// For a heat exchanger header, shows the column's tooltip text and dims the link colour.
        /// The component comes from the group part of the label name, and the column from its
        /// second part.
        /// </summary>
        private void lbl_MouseHover(object sender, EventArgs e)
        {
            AntiAliasingLinkLabel lbl = sender as AntiAliasingLinkLabel;
            ApplicationComponent appcomp = m_Calculation.ApplicationComponents[GetGroupNameFromControl(lbl)];
            if (appcomp != null && appcomp is ApplicationBPHEComponent)
            {
                SetupTooltipForColumnLable(lbl, 
                    (appcomp as ApplicationBPHEComponent).InputColumns[GetSSPValueNameFromControl(lbl)].TooltipText);
            }
            else if (appcomp != null && appcomp is ApplicationNonBPHEComponent)
            {
                lbl.ActiveLinkColor = Color.DimGray;
            }
            lbl.LinkColor = Color.DimGray;
        }

        /// <summary>
        /// Restores the black colours set when the header was created.
        /// </summary>
        private void lbl_MouseLeave(object sender, EventArgs e)
        {
            AntiAliasingLinkLabel lbl = sender as AntiAliasingLinkLabel;
            lbl.LinkColor = Color.Black;
            lbl.ActiveLinkColor = Color.Black;
        }
        #endregion


        #region Resizing the window and the controls

        /// <summary>
        /// Adjusts panelFlowTop only when the upper panel's scrollbar appears or disappears. With a
        /// 437-wide panel and a 17-pixel scrollbar it becomes 420 when the scrollbar appears and
        /// 437 - 15 + 17 = 439 when it disappears. The split layout is recomputed on every resize.
        /// </summary>
        private void Calculation_Input_2_Resize(object sender, EventArgs e)
        {
            if (scInputs.Panel1.VerticalScroll.Visible && !m_bPreviousVisibleScrollState)
            {
                // Update panelfloptop width
                panelFlowTop.Width = scInputs.Panel1.Width - SystemInformation.VerticalScrollBarWidth;
                m_bPreviousVisibleScrollState = true;
            }
            else if (!scInputs.Panel1.VerticalScroll.Visible && m_bPreviousVisibleScrollState)
            {
                // Update panelfloptop width
                panelFlowTop.Width = scInputs.Panel1.Width - 15 + SystemInformation.VerticalScrollBarWidth;
                m_bPreviousVisibleScrollState = false;
            }
            this.setControlLayout();
        }

        #endregion

        /// <summary>
        /// Wired by the designer to Click and Leave of both split panels.
        /// </summary>
        private void validateInputs(object sender, EventArgs e)
        {
            ValidateInputs();
        }



        /// <summary>
        /// Opens the help for the last pressed control by its name, then revalidates.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsHelpDocSupporter helpdocs = new clsHelpDocSupporter();
            helpdocs.ReadWarningXML(strHelpKey);
            ValidateInputs();
        }
            

       
    }
}
