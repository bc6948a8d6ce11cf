/*
 * Lets the user switch on a weighted part-load condition, choose one of three preset weighting
 * schemes or enter custom weights, and checks that the four weights add up to 1. Four load rows
 * (100, 75, 50, 25 %) and four weight rows are held in two SSPValueCollections whose items are
 * bound to the text boxes. Choosing a preset rewrites the collections and binds them to the boxes
 * again. Value changes run through tbUnitWeighting_OnValueChange, which recomputes the sum, sets
 * IsInputValid and colours the sum box. Owners read the eight values through
 * SSPPartLoadValuCollection and react to three events for checkbox, preset and weight changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ESEERPartLoad
{
    /// <summary>
    /// Each delegate passes only the control itself as sender, so subscribers read the new state
    /// back through the public properties.
    /// </summary>
    public delegate void useLoadWeightConditionDelegate(object sender);
    public delegate void WeightingValueDelegate(object sender);
    public delegate void LoadWeightTypeConditionDelegate(object sender);

    public class PartLoadRating : UserControl
    {
        #region SSPValueCollection for loads and Weightings
        /// <summary>
        /// Items 0 to 3 line up with tbUnitLoad1 to tbUnitLoad4 and with the same indexes in
        /// LoadValues.
        /// </summary>
        private SSPValueCollection sspLoadCollection;
        /// <summary>
        /// Items 0 to 3 line up with tbUnitWeighting1 to tbUnitWeighting4 and with the same indexes
        /// in each weighting preset.
        /// </summary>
        private SSPValueCollection sspWeightingCollection;
        private SSPValueCollection m_SSPPartLoadValuCollection = new SSPValueCollection();

        public SSPValueCollection SSPPartLoadValuCollection
        {
            get
            {
                // The collection is rebuilt on every read, so each call yields eight items in
                // fixed order: the four loads first (indexes 0 to 3), then the four weightings
                // (indexes 4 to 7).
                m_SSPPartLoadValuCollection = new SSPValueCollection();
                foreach (SSPValue loadValue in sspLoadCollection)
                {
                    m_SSPPartLoadValuCollection.Add(loadValue);
                }
                foreach (SSPValue weightingValue in sspWeightingCollection)
                {
                    m_SSPPartLoadValuCollection.Add(weightingValue);
                }
                return m_SSPPartLoadValuCollection;
            }
        }
        #endregion

        #region Predefined Weighting values
        /// <summary>
        /// Each preset holds four weights for the rows of LoadValues, and each preset sums to 1.
        /// For example, 0.03 + 0.33 + 0.41 + 0.23 = 1.00, so a preset passes the sum check as soon
        /// as it is applied.
        /// </summary>
        Nullable<double>[] ESEERWeightingValues = new Nullable<double>[] { 0.03, 0.33, 0.41, 0.23 };
        Nullable<double>[] IPLVWeightingValues = new Nullable<double>[] { 0.01, 0.42, 0.45, 0.12 };
        Nullable<double>[] UserDefinedWeightingValues = new Nullable<double>[] { 1, 0, 0, 0 };
        /// <summary>
        /// These load percentages are written back with every preset, and the load boxes stay
        /// disabled in every code path, so they are never edited here.
        /// </summary>
        Nullable<double>[] LoadValues = new Nullable<double>[] { 100, 75, 50, 25 };
        Nullable<double>[] GB50189WeightingValues = new Nullable<double>[] { 0.02, 0.42, 0.46, 0.10 };
        #endregion

        #region Delecate Event
        /// <summary>
        /// onUseLoadWeightConditionCheckboxChecked is raised only when the checkbox becomes
        /// checked. onWeightingValueChanged is raised on box edits and on checkbox toggles.
        /// onLoadWeightTypeChanged is raised when a radio button becomes selected while the
        /// checkbox is checked.
        /// </summary>
        public event useLoadWeightConditionDelegate onUseLoadWeightConditionCheckboxChecked;
        public event WeightingValueDelegate onWeightingValueChanged;
        public event LoadWeightTypeConditionDelegate onLoadWeightTypeChanged;
        #endregion

        #region Property

        /// <summary>
        /// Assigning Checked goes through ckbxUseLoadWeightedCondition_CheckedChanged when the
        /// value actually changes, so the presets, enabling and events all follow as if the user
        /// had clicked.
        /// </summary>
        public bool LoadWeightedConditionEnabled
        {
            set
            {
                ckbxUseLoadWeightedCondition.Checked = value;
            }
        }

        /// <summary>
        /// Starts true and is only updated by tbUnitWeighting_OnValueChange.
        /// </summary>
        private bool m_IsInputValid = true;
        public bool IsInputValid
        {
            get { return m_IsInputValid; }
        }

        public bool IsLoadWeightConditionChecked
        {
            get { return ckbxUseLoadWeightedCondition.Checked; }
        }
        
        /// <summary>
        /// These are nullable additions, so a single empty weight makes the whole sum null. The sum
        /// check then treats that as invalid while the condition is checked.
        /// </summary>
        public Nullable<Double> SumWeightValue
        {
            get
            {
                return tbUnitWeighting1.Value.Value + tbUnitWeighting2.Value.Value
                    + tbUnitWeighting3.Value.Value + tbUnitWeighting4.Value.Value;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here. The collections must exist before the preset fills them and binds
        /// them to the boxes. The checkbox starts unchecked, so the final call disables the radio
        /// buttons, and the first sum check finds the input valid.
        /// </summary>
        public PartLoadRating()
            : base()
        {
           
            InitializeComponent();

            SetTextboxWithUnitWidth(50);
            SetUnitTextBoxControlToReadOnly(true, false);

            CreateSSPValueCollectionForLoadAndWeighting();

            SetSSPValueCollection_LoadAndWeightingValues(LoadValues, ESEERWeightingValues);
            SetUnitTextBoxControlToReadOnly(true, true); //making textbox readonly which was set in above method but necessary after intialization

            SetWeightingOptions(ckbxUseLoadWeightedCondition.Checked);
        }
        #endregion

        /// <summary>
        /// The sum box is not included, so it keeps its designer width of 40.
        /// </summary>
        private void SetTextboxWithUnitWidth(int width)
        {
            tbUnitLoad1.Width = width;
            tbUnitLoad2.Width = width;
            tbUnitLoad3.Width = width;
            tbUnitLoad4.Width = width;
            tbUnitWeighting1.Width = width;
            tbUnitWeighting2.Width = width;
            tbUnitWeighting3.Width = width;
            tbUnitWeighting4.Width = width;
        }

        #region Private Methods
        private void CreateSSPValueCollectionForLoadAndWeighting()
        {
            #region Load
            sspLoadCollection = new SSPValueCollection();
            // The load items carry the Percentage unit group's default unit, while the weighting
            // items below have no unit because weights are plain fractions.
            sspLoadCollection.Add(new SSPValue("LoadStandard", 70, "LoadStandard", string.Empty, null, "Enter standard load here", Units.AllUnitGroups["Percentage"].DefaultUnit, typeof(TextBoxWithUnit).Name, true,13));
            sspLoadCollection.Add(new SSPValue("PartLoad1", 70, "PartLoad1", string.Empty, null, "Enter part load setting 1 here", Units.AllUnitGroups["Percentage"].DefaultUnit, typeof(TextBoxWithUnit).Name, true,13));
            sspLoadCollection.Add(new SSPValue("PartLoad2", 70, "PartLoad2", string.Empty, null, "Enter part load setting 2 here", Units.AllUnitGroups["Percentage"].DefaultUnit, typeof(TextBoxWithUnit).Name, true,13));
            sspLoadCollection.Add(new SSPValue("PartLoad3", 70, "PartLoad3", string.Empty, null, "Enter part load setting 3 here", Units.AllUnitGroups["Percentage"].DefaultUnit, typeof(TextBoxWithUnit).Name, true,13));
            #endregion

            #region Weighting
            sspWeightingCollection = new SSPValueCollection();
            sspWeightingCollection.Add(new SSPValue("wtStandard", 70, "wtStandard", string.Empty, null, "Weight 1", null, typeof(TextBoxWithUnit).Name, false,13));
            sspWeightingCollection.Add(new SSPValue("wtPartLoad1", 70, "wtPartLoad1", string.Empty, null, "Weight 2", null, typeof(TextBoxWithUnit).Name, false,13));
            sspWeightingCollection.Add(new SSPValue("wtPartLoad2", 70, "wtPartLoad2", string.Empty, null, "Weight 3", null, typeof(TextBoxWithUnit).Name, false,13));
            sspWeightingCollection.Add(new SSPValue("wtPartLoad3", 70, "wtPartLoad3", string.Empty, null, "Weight 4", null, typeof(TextBoxWithUnit).Name, false,13));
            #endregion
        }

        /// <summary>
        /// Both arrays need at least four entries. Values are stored in the SSPValue items first,
        /// and the boxes are then bound to those same items.
        /// </summary>
        private void SetSSPValueCollection_LoadAndWeightingValues(Nullable<double>[] LoadValues, Nullable<double>[] WeightingValues)
        {
            #region SSPValue Collection
            sspLoadCollection[0].Value = LoadValues[0];
            sspLoadCollection[1].Value = LoadValues[1];
            sspLoadCollection[2].Value = LoadValues[2];
            sspLoadCollection[3].Value = LoadValues[3];

            sspWeightingCollection[0].Value = WeightingValues[0];
            sspWeightingCollection[1].Value = WeightingValues[1];
            sspWeightingCollection[2].Value = WeightingValues[2];
            sspWeightingCollection[3].Value = WeightingValues[3];
            #endregion

            #region TextBox With Unit Value

            // Each box is cleared before being bound again because the same collection item is
            // assigned on every call. Clearing it first means the box always receives a value that
            // differs from what it already holds.
            tbUnitLoad1.Value = null;
            tbUnitLoad1.Value = sspLoadCollection[0];
            tbUnitLoad2.Value = null;
            tbUnitLoad2.Value = sspLoadCollection[1];
            tbUnitLoad3.Value = null;
            tbUnitLoad3.Value = sspLoadCollection[2];
            tbUnitLoad4.Value = null;
            tbUnitLoad4.Value = sspLoadCollection[3];

            tbUnitWeighting1.Value = null;
            tbUnitWeighting1.Value = sspWeightingCollection[0];
            tbUnitWeighting2.Value = null;
            tbUnitWeighting2.Value = sspWeightingCollection[1];
            tbUnitWeighting3.Value = null;
            tbUnitWeighting3.Value = sspWeightingCollection[2];
            tbUnitWeighting4.Value = null;
            tbUnitWeighting4.Value = sspWeightingCollection[3];
            #endregion

            //Sum of Weighting values
            tbUnitWeighting_OnValueChange(null, new EventArgs());
        }

        /// <summary>
        /// Uses Enabled rather than ReadOnly, so a locked box is also greyed out and cannot take
        /// focus.
        /// </summary>
        private void SetUnitTextBoxControlToReadOnly(bool IsUnitLoadReadOnly, bool IsUnitWeightingReadOnly)
        {
            tbUnitLoad1.Enabled = !IsUnitLoadReadOnly;
            tbUnitLoad2.Enabled = !IsUnitLoadReadOnly;
            tbUnitLoad3.Enabled = !IsUnitLoadReadOnly;
            tbUnitLoad4.Enabled = !IsUnitLoadReadOnly;

            tbUnitWeighting1.Enabled = !IsUnitWeightingReadOnly;
            tbUnitWeighting2.Enabled = !IsUnitWeightingReadOnly;
            tbUnitWeighting3.Enabled = !IsUnitWeightingReadOnly;
            tbUnitWeighting4.Enabled = !IsUnitWeightingReadOnly;
            
        }
        #endregion

        #region Event Handler
        private void rdbtnWeighting_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button being cleared and for the one being
            // selected. The Checked test keeps only the newly selected one, and nothing happens
            // while the condition checkbox is off.
            if (ckbxUseLoadWeightedCondition.Checked && (sender as RadioButton).Checked)
            {
                // The Tag strings set in InitializeComponent must match these case labels exactly.
                // An unmatched tag changes no values but still raises onLoadWeightTypeChanged.
                string selectedWeightingOption = (sender as RadioButton).Tag.ToString();
                switch (selectedWeightingOption)
                {
                    case "ESEER":
                        {
                            SetSSPValueCollection_LoadAndWeightingValues(LoadValues, ESEERWeightingValues);
                            SetUnitTextBoxControlToReadOnly(true, true); //making textbox readonly which is set in above method but necessary for each selection of radiobutton
                        }
                        break;
                    case "IPLV":
                        {
                            SetSSPValueCollection_LoadAndWeightingValues(LoadValues, IPLVWeightingValues);
                            SetUnitTextBoxControlToReadOnly(true, true);
                        }
                        break;
                    case "UserDefined":
                        {
                            // UserDefined keeps whatever weights are currently shown and only
                            // unlocks the weighting boxes for editing.
                            SetUnitTextBoxControlToReadOnly(true, false);
                        }
                        break;
                    case "GB50189-2005":
                        {
                            SetSSPValueCollection_LoadAndWeightingValues(LoadValues, GB50189WeightingValues);
                            SetUnitTextBoxControlToReadOnly(true, true);
                        }
                        break;
                }

                onLoadWeightTypeChanged(this);
            }
        }

        /// <summary>
        /// The load boxes are wired to this handler too, so any box edit runs the check. Math.Round
        /// to 15 digits absorbs floating-point noise: for example, a sum of 0.9999999999999999
        /// rounds to 1 and passes. While the condition is unchecked, the input always counts as
        /// valid whatever the sum is.
        /// </summary>
        private void tbUnitWeighting_OnValueChange(object sender, EventArgs e)
        {
            tbUnitSum.TextValue = System.Convert.ToString(SumWeightValue);
            if ((!SumWeightValue.HasValue || Math.Round(SumWeightValue.Value, 15) != 1) && (ckbxUseLoadWeightedCondition.Checked))
            {
                m_IsInputValid = false;
                tbUnitSum.Alarm = Color.LightCoral;
                tbUnitSum.ToolTipWarning = @"Weighting should sum up to 1";
            }
            else if ((SumWeightValue != 1) && (!ckbxUseLoadWeightedCondition.Checked))
            {
                m_IsInputValid = true;
                tbUnitSum.Alarm = Color.LightGray;
                tbUnitSum.ToolTipWarning = string.Empty;
            }
            else
            {
                m_IsInputValid = true;
                tbUnitSum.Alarm = Color.LightGray;
                tbUnitSum.ToolTipWarning = string.Empty;
            }

            if (sender != null) onWeightingValueChanged(this);
        }

        private void ckbxUseLoadWeightedCondition_CheckedChanged(object sender, EventArgs e)
        {
            // The sender here is the checkbox, not null, so the call below also raises
            // onWeightingValueChanged. It re-validates against the new checkbox state before the
            // preset is reapplied.
            SetWeightingOptions(ckbxUseLoadWeightedCondition.Checked);

            tbUnitWeighting_OnValueChange(sender, new EventArgs()); //To display error message
            if (ckbxUseLoadWeightedCondition.Checked)
            {
                // Re-checking the box restores the selected preset's values, discarding any edits.
                // The UserDefined branch keeps the current values and only unlocks the weighting
                // boxes.
                Nullable<double>[] currentWeightingValues = ESEERWeightingValues;

                if (rdbtnWeightingESEER.Checked)
                {
                    currentWeightingValues = ESEERWeightingValues;
                    SetUnitTextBoxControlToReadOnly(true, true);
                    SetSSPValueCollection_LoadAndWeightingValues(LoadValues, currentWeightingValues);
                }
                else if (rdbtnWeightingIPLV.Checked)
                {
                    currentWeightingValues = IPLVWeightingValues;
                    SetUnitTextBoxControlToReadOnly(true, true);
                    SetSSPValueCollection_LoadAndWeightingValues(LoadValues, currentWeightingValues);
                }
                else if (rbtnWeightingGB50189.Checked)
                {
                    currentWeightingValues = GB50189WeightingValues;
                    SetUnitTextBoxControlToReadOnly(true, true);
                    SetSSPValueCollection_LoadAndWeightingValues(LoadValues, currentWeightingValues);
                }
                else
                {
                    SetUnitTextBoxControlToReadOnly(true, false);
                }

                onUseLoadWeightConditionCheckboxChecked(this);
            }
            else
            {
                // When the condition is switched off, every box is locked, but the last values
                // stay in the collections.
                SetUnitTextBoxControlToReadOnly(true, true);
            }
        }

        /// <summary>
        /// Turns all four preset radio buttons on or off together with the condition checkbox.
        /// </summary>
        private void SetWeightingOptions(bool bEnable)
        {
            rdbtnWeightingESEER.Enabled = bEnable;
            rdbtnWeightingIPLV.Enabled = bEnable;
            rdbtnWeightingUserDefined.Enabled = bEnable;
            rbtnWeightingGB50189.Enabled = bEnable;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Holds designer-created components so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tblLytPnlESEER;
        private System.Windows.Forms.CheckBox ckbxUseLoadWeightedCondition;
        private System.Windows.Forms.FlowLayoutPanel flpnlWeightingTypes;
        public System.Windows.Forms.RadioButton rdbtnWeightingESEER;
        public System.Windows.Forms.RadioButton rdbtnWeightingIPLV;
        public System.Windows.Forms.RadioButton rdbtnWeightingUserDefined;
        public System.Windows.Forms.TableLayoutPanel tblLytPnlWeightLoad;
        private TextBoxWithUnit tbUnitWeighting1;
        private System.Windows.Forms.Label lblWeight;
        private System.Windows.Forms.Label lblLoad;
        private TextBoxWithUnit tbUnitLoad1;
        private TextBoxWithUnit tbUnitLoad2;
        private TextBoxWithUnit tbUnitLoad3;
        private TextBoxWithUnit tbUnitLoad4;
        private TextBoxWithUnit tbUnitWeighting2;
        private TextBoxWithUnit tbUnitWeighting3;
        private TextBoxWithUnit tbUnitWeighting4;
        private TextBoxWithUnit tbUnitSum;
        private System.Windows.Forms.Label lblWeightSumCaption;
        public System.Windows.Forms.RadioButton rbtnWeightingGB50189;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the checkbox and preset radio buttons sit in the outer table, and the
        /// load and weight grid sits below them. ESEER starts selected and the checkbox starts
        /// unchecked. Every weight and load box is wired to tbUnitWeighting_OnValueChange, while
        /// the sum box is disabled and has no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tblLytPnlESEER = new System.Windows.Forms.TableLayoutPanel();
            this.flpnlWeightingTypes = new System.Windows.Forms.FlowLayoutPanel();
            this.rdbtnWeightingESEER = new System.Windows.Forms.RadioButton();
            this.rdbtnWeightingIPLV = new System.Windows.Forms.RadioButton();
            this.rdbtnWeightingUserDefined = new System.Windows.Forms.RadioButton();
            this.ckbxUseLoadWeightedCondition = new System.Windows.Forms.CheckBox();
            this.tblLytPnlWeightLoad = new System.Windows.Forms.TableLayoutPanel();
            this.lblWeight = new System.Windows.Forms.Label();
            this.lblLoad = new System.Windows.Forms.Label();
            this.lblWeightSumCaption = new System.Windows.Forms.Label();
            this.tbUnitWeighting1 = new TextBoxWithUnit();
            this.tbUnitLoad1 = new TextBoxWithUnit();
            this.tbUnitLoad2 = new TextBoxWithUnit();
            this.tbUnitLoad3 = new TextBoxWithUnit();
            this.tbUnitLoad4 = new TextBoxWithUnit();
            this.tbUnitWeighting2 = new TextBoxWithUnit();
            this.tbUnitWeighting3 = new TextBoxWithUnit();
            this.tbUnitWeighting4 = new TextBoxWithUnit();
            this.tbUnitSum = new TextBoxWithUnit();
            this.rbtnWeightingGB50189 = new System.Windows.Forms.RadioButton();
            this.tblLytPnlESEER.SuspendLayout();
            this.flpnlWeightingTypes.SuspendLayout();
            this.tblLytPnlWeightLoad.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblLytPnlESEER
            // 
            this.tblLytPnlESEER.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblLytPnlESEER.ColumnCount = 2;
            this.tblLytPnlESEER.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tblLytPnlESEER.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLytPnlESEER.Controls.Add(this.flpnlWeightingTypes, 0, 1);
            this.tblLytPnlESEER.Controls.Add(this.ckbxUseLoadWeightedCondition, 0, 0);
            this.tblLytPnlESEER.Controls.Add(this.tblLytPnlWeightLoad, 1, 2);
            this.tblLytPnlESEER.Location = new System.Drawing.Point(0, 0);
            this.tblLytPnlESEER.Name = "tblLytPnlESEER";
            this.tblLytPnlESEER.RowCount = 3;
            this.tblLytPnlESEER.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlESEER.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlESEER.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblLytPnlESEER.Size = new System.Drawing.Size(230, 230);
            this.tblLytPnlESEER.TabIndex = 2;
            // 
            // flpnlWeightingTypes
            // 
            this.flpnlWeightingTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblLytPnlESEER.SetColumnSpan(this.flpnlWeightingTypes, 2);
            this.flpnlWeightingTypes.Controls.Add(this.rdbtnWeightingESEER);
            this.flpnlWeightingTypes.Controls.Add(this.rdbtnWeightingIPLV);
            this.flpnlWeightingTypes.Controls.Add(this.rbtnWeightingGB50189);
            this.flpnlWeightingTypes.Controls.Add(this.rdbtnWeightingUserDefined);
            this.flpnlWeightingTypes.Location = new System.Drawing.Point(3, 28);
            this.flpnlWeightingTypes.Name = "flpnlWeightingTypes";
            this.flpnlWeightingTypes.Size = new System.Drawing.Size(224, 19);
            this.flpnlWeightingTypes.TabIndex = 7;
            // 
            // rdbtnWeightingESEER
            // 
            this.rdbtnWeightingESEER.AutoSize = true;
            this.rdbtnWeightingESEER.Checked = true;
            this.rdbtnWeightingESEER.Location = new System.Drawing.Point(3, 3);
            this.rdbtnWeightingESEER.Name = "rdbtnWeightingESEER";
            this.rdbtnWeightingESEER.Size = new System.Drawing.Size(61, 17);
            this.rdbtnWeightingESEER.TabIndex = 4;
            this.rdbtnWeightingESEER.TabStop = true;
            this.rdbtnWeightingESEER.Tag = "ESEER";
            this.rdbtnWeightingESEER.Text = FormTranslator.Translate("ESEER", Properties.Settings.Default.WorkingLanguage, "ESEER");
            this.rdbtnWeightingESEER.UseVisualStyleBackColor = true;
            this.rdbtnWeightingESEER.CheckedChanged += new System.EventHandler(this.rdbtnWeighting_CheckedChanged);
            // 
            // rdbtnWeightingIPLV
            // 
            this.rdbtnWeightingIPLV.AutoSize = true;
            this.rdbtnWeightingIPLV.Location = new System.Drawing.Point(70, 3);
            this.rdbtnWeightingIPLV.Name = "rdbtnWeightingIPLV";
            this.rdbtnWeightingIPLV.Size = new System.Drawing.Size(48, 17);
            this.rdbtnWeightingIPLV.TabIndex = 5;
            this.rdbtnWeightingIPLV.Tag = "IPLV";
            this.rdbtnWeightingIPLV.Text = FormTranslator.Translate("IPLV", Properties.Settings.Default.WorkingLanguage, "IPLV");
            this.rdbtnWeightingIPLV.UseVisualStyleBackColor = true;
            this.rdbtnWeightingIPLV.CheckedChanged += new System.EventHandler(this.rdbtnWeighting_CheckedChanged);
            // 
            // rdbtnWeightingUserDefined
            // 
            this.rdbtnWeightingUserDefined.AutoSize = true;
            this.rdbtnWeightingUserDefined.Location = new System.Drawing.Point(124, 3);
            this.rdbtnWeightingUserDefined.Name = "rdbtnWeightingUserDefined";
            this.rdbtnWeightingUserDefined.Size = new System.Drawing.Size(87, 17);
            this.rdbtnWeightingUserDefined.TabIndex = 6;
            this.rdbtnWeightingUserDefined.TabStop = true;
            this.rdbtnWeightingUserDefined.Tag = "UserDefined";
            this.rdbtnWeightingUserDefined.Text = FormTranslator.Translate("UserDefined", Properties.Settings.Default.WorkingLanguage, "User Defined");
            this.rdbtnWeightingUserDefined.UseVisualStyleBackColor = true;
            this.rdbtnWeightingUserDefined.CheckedChanged += new System.EventHandler(this.rdbtnWeighting_CheckedChanged);
            // 
            // rbtnWeightingGB50189
            // 
            this.rbtnWeightingGB50189.AutoSize = true;
            this.rbtnWeightingGB50189.Location = new System.Drawing.Point(217, 3);
            this.rbtnWeightingGB50189.Name = "rbtnWeightingGB50189";
            this.rbtnWeightingGB50189.Size = new System.Drawing.Size(97, 17);
            this.rbtnWeightingGB50189.TabIndex = 7;
            this.rbtnWeightingGB50189.TabStop = true;
            this.rbtnWeightingGB50189.Tag = "GB50189-2005";
            this.rbtnWeightingGB50189.Text = "GB50189-2005";
            this.rbtnWeightingGB50189.UseVisualStyleBackColor = true;
            this.rbtnWeightingGB50189.CheckedChanged += new System.EventHandler(this.rdbtnWeighting_CheckedChanged);
            // 
            // ckbxUseLoadWeightedCondition
            // 
            this.ckbxUseLoadWeightedCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ckbxUseLoadWeightedCondition.AutoSize = true;
            this.ckbxUseLoadWeightedCondition.Checked = false;
            this.ckbxUseLoadWeightedCondition.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tblLytPnlESEER.SetColumnSpan(this.ckbxUseLoadWeightedCondition, 2);
            this.ckbxUseLoadWeightedCondition.Location = new System.Drawing.Point(3, 5);
            this.ckbxUseLoadWeightedCondition.Name = "ckbxUseLoadWeightedCondition";
            this.ckbxUseLoadWeightedCondition.Size = new System.Drawing.Size(224, 17);
            this.ckbxUseLoadWeightedCondition.TabIndex = 0;
            this.ckbxUseLoadWeightedCondition.Text = FormTranslator.Translate("LoadWeightedCondition", Properties.Settings.Default.WorkingLanguage, "Weighted Load condition");
            this.ckbxUseLoadWeightedCondition.UseVisualStyleBackColor = true;
            this.ckbxUseLoadWeightedCondition.CheckedChanged += new System.EventHandler(this.ckbxUseLoadWeightedCondition_CheckedChanged);
            // 
            // tblLytPnlWeightLoad
            // 
            this.tblLytPnlWeightLoad.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tblLytPnlWeightLoad.ColumnCount = 2;
            this.tblLytPnlWeightLoad.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLytPnlWeightLoad.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitWeighting1, 1, 1);
            this.tblLytPnlWeightLoad.Controls.Add(this.lblWeight, 1, 0);
            this.tblLytPnlWeightLoad.Controls.Add(this.lblLoad, 0, 0);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitLoad1, 0, 1);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitLoad2, 0, 2);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitLoad3, 0, 3);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitLoad4, 0, 4);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitWeighting2, 1, 2);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitWeighting3, 1, 3);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitWeighting4, 1, 4);
            this.tblLytPnlWeightLoad.Controls.Add(this.tbUnitSum, 1, 5);
            this.tblLytPnlWeightLoad.Controls.Add(this.lblWeightSumCaption, 0, 5);
            this.tblLytPnlWeightLoad.Location = new System.Drawing.Point(29, 53);
            this.tblLytPnlWeightLoad.Name = "tblLytPnlWeightLoad";
            this.tblLytPnlWeightLoad.RowCount = 6;
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblLytPnlWeightLoad.Size = new System.Drawing.Size(133, 164);
            this.tblLytPnlWeightLoad.TabIndex = 8;
            // 
            // lblWeight
            // 
            this.lblWeight.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblWeight.AutoSize = true;
            this.lblWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWeight.Location = new System.Drawing.Point(74, 4);
            this.lblWeight.Margin = new System.Windows.Forms.Padding(3);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Padding = new System.Windows.Forms.Padding(5);
            this.lblWeight.Size = new System.Drawing.Size(51, 23);
            this.lblWeight.TabIndex = 1;
            this.lblWeight.Text = FormTranslator.Translate("Weight", Properties.Settings.Default.WorkingLanguage, "Weight");
            // 
            // lblLoad
            // 
            this.lblLoad.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblLoad.AutoSize = true;
            this.lblLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoad.Location = new System.Drawing.Point(4, 4);
            this.lblLoad.Margin = new System.Windows.Forms.Padding(3);
            this.lblLoad.Name = "lblLoad";
            this.lblLoad.Padding = new System.Windows.Forms.Padding(5);
            this.lblLoad.Size = new System.Drawing.Size(58, 23);
            this.lblLoad.TabIndex = 0;
            this.lblLoad.Text = "Load (%)";
            // 
            // lblWeightSumCaption
            // 
            this.lblWeightSumCaption.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblWeightSumCaption.AutoSize = true;
            this.lblWeightSumCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWeightSumCaption.Location = new System.Drawing.Point(35, 143);
            this.lblWeightSumCaption.Name = "lblWeightSumCaption";
            this.lblWeightSumCaption.Size = new System.Drawing.Size(28, 13);
            this.lblWeightSumCaption.TabIndex = 6;
            this.lblWeightSumCaption.Text = FormTranslator.Translate("Sum", Properties.Settings.Default.WorkingLanguage, "Sum");
            // 
            // tbUnitWeighting1
            // 
            this.tbUnitWeighting1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitWeighting1.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitWeighting1.Location = new System.Drawing.Point(79, 35);
            this.tbUnitWeighting1.Name = "tbUnitWeighting1";
            this.tbUnitWeighting1.ReadOnly = false;
            this.tbUnitWeighting1.Size = new System.Drawing.Size(40, 19);
            this.tbUnitWeighting1.SSPFont = null;
            this.tbUnitWeighting1.TabIndex = 16;
            this.tbUnitWeighting1.UnitLabelWidth = 0;
            this.tbUnitWeighting1.UnitReadOnly = false;
            this.tbUnitWeighting1.Value = null;
            this.tbUnitWeighting1.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitLoad1
            // 
            this.tbUnitLoad1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitLoad1.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitLoad1.Location = new System.Drawing.Point(14, 35);
            this.tbUnitLoad1.Name = "tbUnitLoad1";
            this.tbUnitLoad1.ReadOnly = false;
            this.tbUnitLoad1.Size = new System.Drawing.Size(39, 19);
            this.tbUnitLoad1.SSPFont = null;
            this.tbUnitLoad1.TabIndex = 8;
            this.tbUnitLoad1.UnitLabelWidth = 0;
            this.tbUnitLoad1.UnitReadOnly = true;
            this.tbUnitLoad1.Value = null;
            this.tbUnitLoad1.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitLoad2
            // 
            this.tbUnitLoad2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitLoad2.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitLoad2.Location = new System.Drawing.Point(14, 61);
            this.tbUnitLoad2.Name = "tbUnitLoad2";
            this.tbUnitLoad2.ReadOnly = false;
            this.tbUnitLoad2.Size = new System.Drawing.Size(39, 19);
            this.tbUnitLoad2.SSPFont = null;
            this.tbUnitLoad2.TabIndex = 9;
            this.tbUnitLoad2.UnitLabelWidth = 0;
            this.tbUnitLoad2.UnitReadOnly = false;
            this.tbUnitLoad2.Value = null;
            this.tbUnitLoad2.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitLoad3
            // 
            this.tbUnitLoad3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitLoad3.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitLoad3.Location = new System.Drawing.Point(14, 87);
            this.tbUnitLoad3.Name = "tbUnitLoad3";
            this.tbUnitLoad3.ReadOnly = false;
            this.tbUnitLoad3.Size = new System.Drawing.Size(39, 19);
            this.tbUnitLoad3.SSPFont = null;
            this.tbUnitLoad3.TabIndex = 10;
            this.tbUnitLoad3.UnitLabelWidth = 0;
            this.tbUnitLoad3.UnitReadOnly = false;
            this.tbUnitLoad3.Value = null;
            this.tbUnitLoad3.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitLoad4
            // 
            this.tbUnitLoad4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitLoad4.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitLoad4.Location = new System.Drawing.Point(14, 113);
            this.tbUnitLoad4.Name = "tbUnitLoad4";
            this.tbUnitLoad4.ReadOnly = false;
            this.tbUnitLoad4.Size = new System.Drawing.Size(39, 19);
            this.tbUnitLoad4.SSPFont = null;
            this.tbUnitLoad4.TabIndex = 11;
            this.tbUnitLoad4.UnitLabelWidth = 0;
            this.tbUnitLoad4.UnitReadOnly = false;
            this.tbUnitLoad4.Value = null;
            this.tbUnitLoad4.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitWeighting2
            // 
            this.tbUnitWeighting2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitWeighting2.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitWeighting2.Location = new System.Drawing.Point(79, 61);
            this.tbUnitWeighting2.Name = "tbUnitWeighting2";
            this.tbUnitWeighting2.ReadOnly = false;
            this.tbUnitWeighting2.Size = new System.Drawing.Size(40, 19);
            this.tbUnitWeighting2.SSPFont = null;
            this.tbUnitWeighting2.TabIndex = 13;
            this.tbUnitWeighting2.UnitLabelWidth = 0;
            this.tbUnitWeighting2.UnitReadOnly = false;
            this.tbUnitWeighting2.Value = null;
            this.tbUnitWeighting2.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitWeighting3
            // 
            this.tbUnitWeighting3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitWeighting3.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitWeighting3.Location = new System.Drawing.Point(79, 87);
            this.tbUnitWeighting3.Name = "tbUnitWeighting3";
            this.tbUnitWeighting3.ReadOnly = false;
            this.tbUnitWeighting3.Size = new System.Drawing.Size(40, 19);
            this.tbUnitWeighting3.SSPFont = null;
            this.tbUnitWeighting3.TabIndex = 14;
            this.tbUnitWeighting3.UnitLabelWidth = 0;
            this.tbUnitWeighting3.UnitReadOnly = false;
            this.tbUnitWeighting3.Value = null;
            this.tbUnitWeighting3.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitWeighting4
            // 
            this.tbUnitWeighting4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitWeighting4.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitWeighting4.Location = new System.Drawing.Point(79, 113);
            this.tbUnitWeighting4.Name = "tbUnitWeighting4";
            this.tbUnitWeighting4.ReadOnly = false;
            this.tbUnitWeighting4.Size = new System.Drawing.Size(40, 19);
            this.tbUnitWeighting4.SSPFont = null;
            this.tbUnitWeighting4.TabIndex = 15;
            this.tbUnitWeighting4.UnitLabelWidth = 0;
            this.tbUnitWeighting4.UnitReadOnly = false;
            this.tbUnitWeighting4.Value = null;
            this.tbUnitWeighting4.OnValueChange += new TextBoxWithUnit.OnValueChanged(this.tbUnitWeighting_OnValueChange);
            // 
            // tbUnitSum
            // 
            this.tbUnitSum.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tbUnitSum.BackColor = System.Drawing.Color.Transparent;
            this.tbUnitSum.Enabled = false;
            this.tbUnitSum.Location = new System.Drawing.Point(79, 140);
            this.tbUnitSum.Name = "tbUnitSum";
            this.tbUnitSum.ReadOnly = false;
            this.tbUnitSum.Size = new System.Drawing.Size(40, 19);
            this.tbUnitSum.SSPFont = null;
            this.tbUnitSum.TabIndex = 17;
            this.tbUnitSum.UnitLabelWidth = 0;
            this.tbUnitSum.UnitReadOnly = false;
            this.tbUnitSum.Value = null;
            // 
            // PartLoadRating
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.tblLytPnlESEER);
            this.Name = "PartLoadRating";
            this.Size = new System.Drawing.Size(230, 230);
            this.tblLytPnlESEER.ResumeLayout(false);
            this.tblLytPnlESEER.PerformLayout();
            this.flpnlWeightingTypes.ResumeLayout(false);
            this.flpnlWeightingTypes.PerformLayout();
            this.tblLytPnlWeightLoad.ResumeLayout(false);
            this.tblLytPnlWeightLoad.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
