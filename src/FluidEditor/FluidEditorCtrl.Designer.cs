namespace SELDALIX.SSP.FluidEditor
{
    partial class FluidEditorCtrl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluidEditorCtrl));
            this.gbBasic = new System.Windows.Forms.GroupBox();
            this.pnlAdvanced = new System.Windows.Forms.Panel();
            this.tbGroup = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.tbCondensedStrFormula = new System.Windows.Forms.TextBox();
            this.tbCASNumber = new System.Windows.Forms.TextBox();
            this.lblCondStructuralFormula = new System.Windows.Forms.Label();
            this.lblCASNumber = new System.Windows.Forms.Label();
            this.tbCommonName = new System.Windows.Forms.TextBox();
            this.lblCommonName = new System.Windows.Forms.Label();
            this.tbChemicalName = new System.Windows.Forms.TextBox();
            this.lblChemicalName = new System.Windows.Forms.Label();
            this.tbChemicalForm = new System.Windows.Forms.TextBox();
            this.lblChemicalForm = new System.Windows.Forms.Label();
            this.tbFluidName = new System.Windows.Forms.TextBox();
            this.lblReference = new System.Windows.Forms.Label();
            this.tbReference = new System.Windows.Forms.TextBox();
            this.tbApprovedBy = new System.Windows.Forms.TextBox();
            this.lblFluidName = new System.Windows.Forms.Label();
            this.lblApprovedBy = new System.Windows.Forms.Label();
            this.gbAdvanced = new System.Windows.Forms.GroupBox();
            this.gbViscosity = new System.Windows.Forms.GroupBox();
            this.rbKinematic = new System.Windows.Forms.RadioButton();
            this.rbDynamic = new System.Windows.Forms.RadioButton();
            this.lblViscosity = new System.Windows.Forms.Label();
            this.gbGenInfo = new System.Windows.Forms.GroupBox();
            this.tbCriticalPressure = new System.Windows.Forms.TextBox();
            this.tbCriticalTemp = new System.Windows.Forms.TextBox();
            this.tbMolWeight = new System.Windows.Forms.TextBox();
            this.lblUnitCriticalPressure = new System.Windows.Forms.Label();
            this.lblCriticalPressure = new System.Windows.Forms.Label();
            this.lblUnitCriticalTemp = new System.Windows.Forms.Label();
            this.lblCriticalTemperatur = new System.Windows.Forms.Label();
            this.lblUnitMolWeight = new System.Windows.Forms.Label();
            this.lblMolecularWeight = new System.Windows.Forms.Label();
            this.gbTempGlide = new System.Windows.Forms.GroupBox();
            this.lblPhaseChangeWithinTempInterval = new System.Windows.Forms.Label();
            this.lblPhaseChangeAtConstantTemp = new System.Windows.Forms.Label();
            this.rbWithTempGlide = new System.Windows.Forms.RadioButton();
            this.rbWithoutTempGlide = new System.Windows.Forms.RadioButton();
            this.gbVelocity = new System.Windows.Forms.GroupBox();
            this.tbVaporMaxVelocity = new System.Windows.Forms.TextBox();
            this.lblUnitVaporMaxVelocity = new System.Windows.Forms.Label();
            this.lblVaporMaxVelocity = new System.Windows.Forms.Label();
            this.lblUnitVaporWarnVelocity = new System.Windows.Forms.Label();
            this.tbLiqMaxVelocity = new System.Windows.Forms.TextBox();
            this.lblLiquidMaxVelocity = new System.Windows.Forms.Label();
            this.lblUnitLiqMaxVelocity = new System.Windows.Forms.Label();
            this.tbVaporWarnVelocity = new System.Windows.Forms.TextBox();
            this.lblUnitLiqWarnVelocity = new System.Windows.Forms.Label();
            this.lblVaporWarningVelocity = new System.Windows.Forms.Label();
            this.tbLiqWarnVelocity = new System.Windows.Forms.TextBox();
            this.lblLiquidWarningVelocity = new System.Windows.Forms.Label();
            this.gbFluidType = new System.Windows.Forms.GroupBox();
            this.rbSingle = new System.Windows.Forms.RadioButton();
            this.rbTwoPhase = new System.Windows.Forms.RadioButton();
            this.lblFluidType = new System.Windows.Forms.Label();
            this.gvFluid = new System.Windows.Forms.DataGridView();
            this.FluidcontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipFluidEditor = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripFluidEditor = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.plotToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.createFluidToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.optionalInputsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteFluidtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.gbBasic.SuspendLayout();
            this.pnlAdvanced.SuspendLayout();
            this.gbAdvanced.SuspendLayout();
            this.gbViscosity.SuspendLayout();
            this.gbGenInfo.SuspendLayout();
            this.gbTempGlide.SuspendLayout();
            this.gbVelocity.SuspendLayout();
            this.gbFluidType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFluid)).BeginInit();
            this.FluidcontextMenuStrip.SuspendLayout();
            this.toolStripFluidEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbBasic
            // 
            this.gbBasic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBasic.Controls.Add(this.pnlAdvanced);
            this.gbBasic.Controls.Add(this.tbFluidName);
            this.gbBasic.Controls.Add(this.lblReference);
            this.gbBasic.Controls.Add(this.tbReference);
            this.gbBasic.Controls.Add(this.tbApprovedBy);
            this.gbBasic.Controls.Add(this.lblFluidName);
            this.gbBasic.Controls.Add(this.lblApprovedBy);
            this.gbBasic.Location = new System.Drawing.Point(2, 25);
            this.gbBasic.Name = "gbBasic";
            this.gbBasic.Size = new System.Drawing.Size(743, 178);
            this.gbBasic.TabIndex = 108;
            this.gbBasic.TabStop = false;
            // 
            // pnlAdvanced
            // 
            this.pnlAdvanced.Controls.Add(this.tbGroup);
            this.pnlAdvanced.Controls.Add(this.lblGroup);
            this.pnlAdvanced.Controls.Add(this.tbCondensedStrFormula);
            this.pnlAdvanced.Controls.Add(this.tbCASNumber);
            this.pnlAdvanced.Controls.Add(this.lblCondStructuralFormula);
            this.pnlAdvanced.Controls.Add(this.lblCASNumber);
            this.pnlAdvanced.Controls.Add(this.tbCommonName);
            this.pnlAdvanced.Controls.Add(this.lblCommonName);
            this.pnlAdvanced.Controls.Add(this.tbChemicalName);
            this.pnlAdvanced.Controls.Add(this.lblChemicalName);
            this.pnlAdvanced.Controls.Add(this.tbChemicalForm);
            this.pnlAdvanced.Controls.Add(this.lblChemicalForm);
            this.pnlAdvanced.Location = new System.Drawing.Point(305, 19);
            this.pnlAdvanced.Name = "pnlAdvanced";
            this.pnlAdvanced.Size = new System.Drawing.Size(432, 155);
            this.pnlAdvanced.TabIndex = 110;
            this.pnlAdvanced.Visible = false;
            // 
            // tbGroup
            // 
            this.tbGroup.Location = new System.Drawing.Point(292, 108);
            this.tbGroup.Name = "tbGroup";
            this.tbGroup.Size = new System.Drawing.Size(139, 20);
            this.tbGroup.TabIndex = 8;
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroup.Location = new System.Drawing.Point(17, 112);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(45, 13);
            this.lblGroup.TabIndex = 136;
            this.lblGroup.Text = "Group:";
            // 
            // tbCondensedStrFormula
            // 
            this.tbCondensedStrFormula.Location = new System.Drawing.Point(292, 82);
            this.tbCondensedStrFormula.Name = "tbCondensedStrFormula";
            this.tbCondensedStrFormula.Size = new System.Drawing.Size(139, 20);
            this.tbCondensedStrFormula.TabIndex = 7;
            // 
            // tbCASNumber
            // 
            this.tbCASNumber.Location = new System.Drawing.Point(292, 134);
            this.tbCASNumber.Name = "tbCASNumber";
            this.tbCASNumber.Size = new System.Drawing.Size(139, 20);
            this.tbCASNumber.TabIndex = 9;
            // 
            // lblCondStructuralFormula
            // 
            this.lblCondStructuralFormula.AutoSize = true;
            this.lblCondStructuralFormula.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCondStructuralFormula.Location = new System.Drawing.Point(16, 86);
            this.lblCondStructuralFormula.Name = "lblCondStructuralFormula";
            this.lblCondStructuralFormula.Size = new System.Drawing.Size(151, 13);
            this.lblCondStructuralFormula.TabIndex = 134;
            this.lblCondStructuralFormula.Text = "Cond. Structural Formula:";
            // 
            // lblCASNumber
            // 
            this.lblCASNumber.AutoSize = true;
            this.lblCASNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCASNumber.Location = new System.Drawing.Point(18, 138);
            this.lblCASNumber.Name = "lblCASNumber";
            this.lblCASNumber.Size = new System.Drawing.Size(82, 13);
            this.lblCASNumber.TabIndex = 106;
            this.lblCASNumber.Text = "CAS Number:";
            // 
            // tbCommonName
            // 
            this.tbCommonName.Location = new System.Drawing.Point(292, 30);
            this.tbCommonName.Name = "tbCommonName";
            this.tbCommonName.Size = new System.Drawing.Size(139, 20);
            this.tbCommonName.TabIndex = 5;
            // 
            // lblCommonName
            // 
            this.lblCommonName.AutoSize = true;
            this.lblCommonName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonName.Location = new System.Drawing.Point(15, 34);
            this.lblCommonName.Name = "lblCommonName";
            this.lblCommonName.Size = new System.Drawing.Size(94, 13);
            this.lblCommonName.TabIndex = 132;
            this.lblCommonName.Text = "Common Name:";
            // 
            // tbChemicalName
            // 
            this.tbChemicalName.Location = new System.Drawing.Point(292, 56);
            this.tbChemicalName.Name = "tbChemicalName";
            this.tbChemicalName.Size = new System.Drawing.Size(139, 20);
            this.tbChemicalName.TabIndex = 6;
            // 
            // lblChemicalName
            // 
            this.lblChemicalName.AutoSize = true;
            this.lblChemicalName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChemicalName.Location = new System.Drawing.Point(16, 60);
            this.lblChemicalName.Name = "lblChemicalName";
            this.lblChemicalName.Size = new System.Drawing.Size(98, 13);
            this.lblChemicalName.TabIndex = 130;
            this.lblChemicalName.Text = "Chemical Name:";
            // 
            // tbChemicalForm
            // 
            this.tbChemicalForm.Location = new System.Drawing.Point(292, 4);
            this.tbChemicalForm.Name = "tbChemicalForm";
            this.tbChemicalForm.Size = new System.Drawing.Size(139, 20);
            this.tbChemicalForm.TabIndex = 4;
            // 
            // lblChemicalForm
            // 
            this.lblChemicalForm.AutoSize = true;
            this.lblChemicalForm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblChemicalForm.Location = new System.Drawing.Point(14, 8);
            this.lblChemicalForm.Name = "lblChemicalForm";
            this.lblChemicalForm.Size = new System.Drawing.Size(93, 13);
            this.lblChemicalForm.TabIndex = 126;
            this.lblChemicalForm.Text = "Chemical Form:";
            // 
            // tbFluidName
            // 
            this.tbFluidName.Location = new System.Drawing.Point(165, 24);
            this.tbFluidName.Name = "tbFluidName";
            this.tbFluidName.Size = new System.Drawing.Size(139, 20);
            this.tbFluidName.TabIndex = 1;
            this.tbFluidName.Validated += new System.EventHandler(this.tbFluidName_Validated);
            // 
            // lblReference
            // 
            this.lblReference.AutoSize = true;
            this.lblReference.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReference.Location = new System.Drawing.Point(6, 54);
            this.lblReference.Name = "lblReference";
            this.lblReference.Size = new System.Drawing.Size(70, 13);
            this.lblReference.TabIndex = 100;
            this.lblReference.Text = "Reference:";
            // 
            // tbReference
            // 
            this.tbReference.Location = new System.Drawing.Point(165, 50);
            this.tbReference.Name = "tbReference";
            this.tbReference.Size = new System.Drawing.Size(139, 20);
            this.tbReference.TabIndex = 2;
            this.tbReference.Validated += new System.EventHandler(this.tbReference_Validated);
            // 
            // tbApprovedBy
            // 
            this.tbApprovedBy.Location = new System.Drawing.Point(165, 76);
            this.tbApprovedBy.Name = "tbApprovedBy";
            this.tbApprovedBy.Size = new System.Drawing.Size(139, 20);
            this.tbApprovedBy.TabIndex = 3;
            this.tbApprovedBy.Validated += new System.EventHandler(this.tbApprovedBy_Validated);
            // 
            // lblFluidName
            // 
            this.lblFluidName.AutoSize = true;
            this.lblFluidName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFluidName.Location = new System.Drawing.Point(6, 28);
            this.lblFluidName.Name = "lblFluidName";
            this.lblFluidName.Size = new System.Drawing.Size(74, 13);
            this.lblFluidName.TabIndex = 102;
            this.lblFluidName.Text = "Fluid Name:";
            // 
            // lblApprovedBy
            // 
            this.lblApprovedBy.AutoSize = true;
            this.lblApprovedBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblApprovedBy.Location = new System.Drawing.Point(6, 78);
            this.lblApprovedBy.Name = "lblApprovedBy";
            this.lblApprovedBy.Size = new System.Drawing.Size(83, 13);
            this.lblApprovedBy.TabIndex = 104;
            this.lblApprovedBy.Text = "Approved By:";
            // 
            // gbAdvanced
            // 
            this.gbAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbAdvanced.Controls.Add(this.gbViscosity);
            this.gbAdvanced.Controls.Add(this.lblViscosity);
            this.gbAdvanced.Controls.Add(this.gbGenInfo);
            this.gbAdvanced.Controls.Add(this.gbTempGlide);
            this.gbAdvanced.Controls.Add(this.gbVelocity);
            this.gbAdvanced.Controls.Add(this.gbFluidType);
            this.gbAdvanced.Controls.Add(this.lblFluidType);
            this.gbAdvanced.Location = new System.Drawing.Point(2, 202);
            this.gbAdvanced.Name = "gbAdvanced";
            this.gbAdvanced.Size = new System.Drawing.Size(743, 196);
            this.gbAdvanced.TabIndex = 109;
            this.gbAdvanced.TabStop = false;
            // 
            // gbViscosity
            // 
            this.gbViscosity.Controls.Add(this.rbKinematic);
            this.gbViscosity.Controls.Add(this.rbDynamic);
            this.gbViscosity.Location = new System.Drawing.Point(471, 7);
            this.gbViscosity.Name = "gbViscosity";
            this.gbViscosity.Size = new System.Drawing.Size(153, 30);
            this.gbViscosity.TabIndex = 193;
            this.gbViscosity.TabStop = false;
            // 
            // rbKinematic
            // 
            this.rbKinematic.AutoSize = true;
            this.rbKinematic.Location = new System.Drawing.Point(79, 9);
            this.rbKinematic.Name = "rbKinematic";
            this.rbKinematic.Size = new System.Drawing.Size(71, 17);
            this.rbKinematic.TabIndex = 1;
            this.rbKinematic.TabStop = true;
            this.rbKinematic.Text = "Kinematic";
            this.rbKinematic.UseVisualStyleBackColor = true;
            this.rbKinematic.CheckedChanged += new System.EventHandler(this.rbKinematic_CheckedChanged);
            // 
            // rbDynamic
            // 
            this.rbDynamic.AutoSize = true;
            this.rbDynamic.Checked = true;
            this.rbDynamic.Location = new System.Drawing.Point(7, 9);
            this.rbDynamic.Name = "rbDynamic";
            this.rbDynamic.Size = new System.Drawing.Size(66, 17);
            this.rbDynamic.TabIndex = 0;
            this.rbDynamic.TabStop = true;
            this.rbDynamic.Text = "Dynamic";
            this.rbDynamic.UseVisualStyleBackColor = true;
            this.rbDynamic.CheckedChanged += new System.EventHandler(this.rbDynamic_CheckedChanged);
            // 
            // lblViscosity
            // 
            this.lblViscosity.AutoSize = true;
            this.lblViscosity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblViscosity.Location = new System.Drawing.Point(323, 19);
            this.lblViscosity.Name = "lblViscosity";
            this.lblViscosity.Size = new System.Drawing.Size(61, 13);
            this.lblViscosity.TabIndex = 192;
            this.lblViscosity.Text = "Viscosity:";
            // 
            // gbGenInfo
            // 
            this.gbGenInfo.Controls.Add(this.tbCriticalPressure);
            this.gbGenInfo.Controls.Add(this.tbCriticalTemp);
            this.gbGenInfo.Controls.Add(this.tbMolWeight);
            this.gbGenInfo.Controls.Add(this.lblUnitCriticalPressure);
            this.gbGenInfo.Controls.Add(this.lblCriticalPressure);
            this.gbGenInfo.Controls.Add(this.lblUnitCriticalTemp);
            this.gbGenInfo.Controls.Add(this.lblCriticalTemperatur);
            this.gbGenInfo.Controls.Add(this.lblUnitMolWeight);
            this.gbGenInfo.Controls.Add(this.lblMolecularWeight);
            this.gbGenInfo.Location = new System.Drawing.Point(3, 39);
            this.gbGenInfo.Name = "gbGenInfo";
            this.gbGenInfo.Size = new System.Drawing.Size(314, 79);
            this.gbGenInfo.TabIndex = 191;
            this.gbGenInfo.TabStop = false;
            // 
            // tbCriticalPressure
            // 
            this.tbCriticalPressure.Location = new System.Drawing.Point(206, 55);
            this.tbCriticalPressure.Name = "tbCriticalPressure";
            this.tbCriticalPressure.Size = new System.Drawing.Size(57, 20);
            this.tbCriticalPressure.TabIndex = 12;
            this.tbCriticalPressure.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCriticalPressure_KeyPress);
            this.tbCriticalPressure.Validated += new System.EventHandler(this.tbCriticalPressure_Validated);
            // 
            // tbCriticalTemp
            // 
            this.tbCriticalTemp.Location = new System.Drawing.Point(206, 33);
            this.tbCriticalTemp.Name = "tbCriticalTemp";
            this.tbCriticalTemp.Size = new System.Drawing.Size(57, 20);
            this.tbCriticalTemp.TabIndex = 11;
            this.tbCriticalTemp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCriticalTemp_KeyPress);
            this.tbCriticalTemp.Validated += new System.EventHandler(this.tbCriticalTemp_Validated);
            // 
            // tbMolWeight
            // 
            this.tbMolWeight.Location = new System.Drawing.Point(206, 11);
            this.tbMolWeight.Name = "tbMolWeight";
            this.tbMolWeight.Size = new System.Drawing.Size(57, 20);
            this.tbMolWeight.TabIndex = 10;
            this.tbMolWeight.TextChanged += new System.EventHandler(this.tbMolWeight_TextChanged);
            this.tbMolWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMolWeight_KeyPress);
            this.tbMolWeight.Validated += new System.EventHandler(this.tbMolWeight_Validated);
            // 
            // lblUnitCriticalPressure
            // 
            this.lblUnitCriticalPressure.AutoSize = true;
            this.lblUnitCriticalPressure.Location = new System.Drawing.Point(267, 59);
            this.lblUnitCriticalPressure.Name = "lblUnitCriticalPressure";
            this.lblUnitCriticalPressure.Size = new System.Drawing.Size(34, 13);
            this.lblUnitCriticalPressure.TabIndex = 193;
            this.lblUnitCriticalPressure.Text = "bar(a)";
            // 
            // lblCriticalPressure
            // 
            this.lblCriticalPressure.AutoSize = true;
            this.lblCriticalPressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCriticalPressure.Location = new System.Drawing.Point(3, 59);
            this.lblCriticalPressure.Name = "lblCriticalPressure";
            this.lblCriticalPressure.Size = new System.Drawing.Size(103, 13);
            this.lblCriticalPressure.TabIndex = 192;
            this.lblCriticalPressure.Text = "Critical Pressure:";
            // 
            // lblUnitCriticalTemp
            // 
            this.lblUnitCriticalTemp.AutoSize = true;
            this.lblUnitCriticalTemp.Location = new System.Drawing.Point(267, 37);
            this.lblUnitCriticalTemp.Name = "lblUnitCriticalTemp";
            this.lblUnitCriticalTemp.Size = new System.Drawing.Size(18, 13);
            this.lblUnitCriticalTemp.TabIndex = 191;
            this.lblUnitCriticalTemp.Text = "°C";
            // 
            // lblCriticalTemperatur
            // 
            this.lblCriticalTemperatur.AutoSize = true;
            this.lblCriticalTemperatur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCriticalTemperatur.Location = new System.Drawing.Point(3, 37);
            this.lblCriticalTemperatur.Name = "lblCriticalTemperatur";
            this.lblCriticalTemperatur.Size = new System.Drawing.Size(125, 13);
            this.lblCriticalTemperatur.TabIndex = 190;
            this.lblCriticalTemperatur.Text = "Critical Temperature:";
            // 
            // lblUnitMolWeight
            // 
            this.lblUnitMolWeight.AutoSize = true;
            this.lblUnitMolWeight.Location = new System.Drawing.Point(267, 15);
            this.lblUnitMolWeight.Name = "lblUnitMolWeight";
            this.lblUnitMolWeight.Size = new System.Drawing.Size(34, 13);
            this.lblUnitMolWeight.TabIndex = 189;
            this.lblUnitMolWeight.Text = "g/mol";
            // 
            // lblMolecularWeight
            // 
            this.lblMolecularWeight.AutoSize = true;
            this.lblMolecularWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMolecularWeight.Location = new System.Drawing.Point(3, 15);
            this.lblMolecularWeight.Name = "lblMolecularWeight";
            this.lblMolecularWeight.Size = new System.Drawing.Size(110, 13);
            this.lblMolecularWeight.TabIndex = 188;
            this.lblMolecularWeight.Text = "Molecular Weight:";
            // 
            // gbTempGlide
            // 
            this.gbTempGlide.Controls.Add(this.lblPhaseChangeWithinTempInterval);
            this.gbTempGlide.Controls.Add(this.lblPhaseChangeAtConstantTemp);
            this.gbTempGlide.Controls.Add(this.rbWithTempGlide);
            this.gbTempGlide.Controls.Add(this.rbWithoutTempGlide);
            this.gbTempGlide.Location = new System.Drawing.Point(3, 113);
            this.gbTempGlide.Name = "gbTempGlide";
            this.gbTempGlide.Size = new System.Drawing.Size(314, 79);
            this.gbTempGlide.TabIndex = 190;
            this.gbTempGlide.TabStop = false;
            // 
            // lblPhaseChangeWithinTempInterval
            // 
            this.lblPhaseChangeWithinTempInterval.AutoSize = true;
            this.lblPhaseChangeWithinTempInterval.Location = new System.Drawing.Point(22, 61);
            this.lblPhaseChangeWithinTempInterval.Name = "lblPhaseChangeWithinTempInterval";
            this.lblPhaseChangeWithinTempInterval.Size = new System.Drawing.Size(179, 13);
            this.lblPhaseChangeWithinTempInterval.TabIndex = 182;
            this.lblPhaseChangeWithinTempInterval.Text = "(Phase-Change within temp. interval)";
            // 
            // lblPhaseChangeAtConstantTemp
            // 
            this.lblPhaseChangeAtConstantTemp.AutoSize = true;
            this.lblPhaseChangeAtConstantTemp.Location = new System.Drawing.Point(24, 28);
            this.lblPhaseChangeAtConstantTemp.Name = "lblPhaseChangeAtConstantTemp";
            this.lblPhaseChangeAtConstantTemp.Size = new System.Drawing.Size(168, 13);
            this.lblPhaseChangeAtConstantTemp.TabIndex = 181;
            this.lblPhaseChangeAtConstantTemp.Text = "(Phase-Change at constant temp.)";
            // 
            // rbWithTempGlide
            // 
            this.rbWithTempGlide.AutoSize = true;
            this.rbWithTempGlide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbWithTempGlide.Location = new System.Drawing.Point(10, 43);
            this.rbWithTempGlide.Name = "rbWithTempGlide";
            this.rbWithTempGlide.Size = new System.Drawing.Size(159, 17);
            this.rbWithTempGlide.TabIndex = 180;
            this.rbWithTempGlide.Text = "With Temperature Glide";
            this.rbWithTempGlide.UseVisualStyleBackColor = true;
            this.rbWithTempGlide.CheckedChanged += new System.EventHandler(this.rbWithTempGlide_CheckedChanged);
            // 
            // rbWithoutTempGlide
            // 
            this.rbWithoutTempGlide.AutoSize = true;
            this.rbWithoutTempGlide.Checked = true;
            this.rbWithoutTempGlide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbWithoutTempGlide.Location = new System.Drawing.Point(10, 12);
            this.rbWithoutTempGlide.Name = "rbWithoutTempGlide";
            this.rbWithoutTempGlide.Size = new System.Drawing.Size(149, 17);
            this.rbWithoutTempGlide.TabIndex = 179;
            this.rbWithoutTempGlide.TabStop = true;
            this.rbWithoutTempGlide.Text = "No Temperature Glide";
            this.rbWithoutTempGlide.UseVisualStyleBackColor = true;
            this.rbWithoutTempGlide.CheckedChanged += new System.EventHandler(this.rbWithoutTempGlide_CheckedChanged);
            // 
            // gbVelocity
            // 
            this.gbVelocity.Controls.Add(this.tbVaporMaxVelocity);
            this.gbVelocity.Controls.Add(this.lblUnitVaporMaxVelocity);
            this.gbVelocity.Controls.Add(this.lblVaporMaxVelocity);
            this.gbVelocity.Controls.Add(this.lblUnitVaporWarnVelocity);
            this.gbVelocity.Controls.Add(this.tbLiqMaxVelocity);
            this.gbVelocity.Controls.Add(this.lblLiquidMaxVelocity);
            this.gbVelocity.Controls.Add(this.lblUnitLiqMaxVelocity);
            this.gbVelocity.Controls.Add(this.tbVaporWarnVelocity);
            this.gbVelocity.Controls.Add(this.lblUnitLiqWarnVelocity);
            this.gbVelocity.Controls.Add(this.lblVaporWarningVelocity);
            this.gbVelocity.Controls.Add(this.tbLiqWarnVelocity);
            this.gbVelocity.Controls.Add(this.lblLiquidWarningVelocity);
            this.gbVelocity.Location = new System.Drawing.Point(319, 39);
            this.gbVelocity.Name = "gbVelocity";
            this.gbVelocity.Size = new System.Drawing.Size(418, 153);
            this.gbVelocity.TabIndex = 112;
            this.gbVelocity.TabStop = false;
            // 
            // tbVaporMaxVelocity
            // 
            this.tbVaporMaxVelocity.Location = new System.Drawing.Point(280, 111);
            this.tbVaporMaxVelocity.Name = "tbVaporMaxVelocity";
            this.tbVaporMaxVelocity.Size = new System.Drawing.Size(57, 20);
            this.tbVaporMaxVelocity.TabIndex = 16;
            this.tbVaporMaxVelocity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVaporMaxVelocity_KeyPress);
            // 
            // lblUnitVaporMaxVelocity
            // 
            this.lblUnitVaporMaxVelocity.AutoSize = true;
            this.lblUnitVaporMaxVelocity.Location = new System.Drawing.Point(339, 114);
            this.lblUnitVaporMaxVelocity.Name = "lblUnitVaporMaxVelocity";
            this.lblUnitVaporMaxVelocity.Size = new System.Drawing.Size(37, 13);
            this.lblUnitVaporMaxVelocity.TabIndex = 166;
            this.lblUnitVaporMaxVelocity.Text = "m/sec";
            // 
            // lblVaporMaxVelocity
            // 
            this.lblVaporMaxVelocity.AutoSize = true;
            this.lblVaporMaxVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVaporMaxVelocity.Location = new System.Drawing.Point(5, 115);
            this.lblVaporMaxVelocity.Name = "lblVaporMaxVelocity";
            this.lblVaporMaxVelocity.Size = new System.Drawing.Size(120, 13);
            this.lblVaporMaxVelocity.TabIndex = 161;
            this.lblVaporMaxVelocity.Text = "Vapor Max Velocity:";
            // 
            // lblUnitVaporWarnVelocity
            // 
            this.lblUnitVaporWarnVelocity.AutoSize = true;
            this.lblUnitVaporWarnVelocity.Location = new System.Drawing.Point(339, 88);
            this.lblUnitVaporWarnVelocity.Name = "lblUnitVaporWarnVelocity";
            this.lblUnitVaporWarnVelocity.Size = new System.Drawing.Size(37, 13);
            this.lblUnitVaporWarnVelocity.TabIndex = 165;
            this.lblUnitVaporWarnVelocity.Text = "m/sec";
            // 
            // tbLiqMaxVelocity
            // 
            this.tbLiqMaxVelocity.Location = new System.Drawing.Point(280, 59);
            this.tbLiqMaxVelocity.Name = "tbLiqMaxVelocity";
            this.tbLiqMaxVelocity.Size = new System.Drawing.Size(57, 20);
            this.tbLiqMaxVelocity.TabIndex = 14;
            this.tbLiqMaxVelocity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbLiqMaxVelocity_KeyPress);
            // 
            // lblLiquidMaxVelocity
            // 
            this.lblLiquidMaxVelocity.AutoSize = true;
            this.lblLiquidMaxVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLiquidMaxVelocity.Location = new System.Drawing.Point(5, 63);
            this.lblLiquidMaxVelocity.Name = "lblLiquidMaxVelocity";
            this.lblLiquidMaxVelocity.Size = new System.Drawing.Size(121, 13);
            this.lblLiquidMaxVelocity.TabIndex = 159;
            this.lblLiquidMaxVelocity.Text = "Liquid Max Velocity:";
            // 
            // lblUnitLiqMaxVelocity
            // 
            this.lblUnitLiqMaxVelocity.AutoSize = true;
            this.lblUnitLiqMaxVelocity.Location = new System.Drawing.Point(339, 62);
            this.lblUnitLiqMaxVelocity.Name = "lblUnitLiqMaxVelocity";
            this.lblUnitLiqMaxVelocity.Size = new System.Drawing.Size(37, 13);
            this.lblUnitLiqMaxVelocity.TabIndex = 164;
            this.lblUnitLiqMaxVelocity.Text = "m/sec";
            // 
            // tbVaporWarnVelocity
            // 
            this.tbVaporWarnVelocity.Location = new System.Drawing.Point(280, 85);
            this.tbVaporWarnVelocity.Name = "tbVaporWarnVelocity";
            this.tbVaporWarnVelocity.Size = new System.Drawing.Size(57, 20);
            this.tbVaporWarnVelocity.TabIndex = 15;
            this.tbVaporWarnVelocity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbVaporWarnVelocity_KeyPress);
            // 
            // lblUnitLiqWarnVelocity
            // 
            this.lblUnitLiqWarnVelocity.AutoSize = true;
            this.lblUnitLiqWarnVelocity.Location = new System.Drawing.Point(339, 36);
            this.lblUnitLiqWarnVelocity.Name = "lblUnitLiqWarnVelocity";
            this.lblUnitLiqWarnVelocity.Size = new System.Drawing.Size(37, 13);
            this.lblUnitLiqWarnVelocity.TabIndex = 163;
            this.lblUnitLiqWarnVelocity.Text = "m/sec";
            // 
            // lblVaporWarningVelocity
            // 
            this.lblVaporWarningVelocity.AutoSize = true;
            this.lblVaporWarningVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVaporWarningVelocity.Location = new System.Drawing.Point(5, 89);
            this.lblVaporWarningVelocity.Name = "lblVaporWarningVelocity";
            this.lblVaporWarningVelocity.Size = new System.Drawing.Size(144, 13);
            this.lblVaporWarningVelocity.TabIndex = 157;
            this.lblVaporWarningVelocity.Text = "Vapor Warning Velocity:";
            // 
            // tbLiqWarnVelocity
            // 
            this.tbLiqWarnVelocity.Location = new System.Drawing.Point(280, 32);
            this.tbLiqWarnVelocity.Name = "tbLiqWarnVelocity";
            this.tbLiqWarnVelocity.Size = new System.Drawing.Size(57, 20);
            this.tbLiqWarnVelocity.TabIndex = 13;
            this.tbLiqWarnVelocity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbLiqWarnVelocity_KeyPress);
            // 
            // lblLiquidWarningVelocity
            // 
            this.lblLiquidWarningVelocity.AutoSize = true;
            this.lblLiquidWarningVelocity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLiquidWarningVelocity.Location = new System.Drawing.Point(5, 35);
            this.lblLiquidWarningVelocity.Name = "lblLiquidWarningVelocity";
            this.lblLiquidWarningVelocity.Size = new System.Drawing.Size(145, 13);
            this.lblLiquidWarningVelocity.TabIndex = 155;
            this.lblLiquidWarningVelocity.Text = "Liquid Warning Velocity:";
            // 
            // gbFluidType
            // 
            this.gbFluidType.Controls.Add(this.rbSingle);
            this.gbFluidType.Controls.Add(this.rbTwoPhase);
            this.gbFluidType.Location = new System.Drawing.Point(134, 7);
            this.gbFluidType.Name = "gbFluidType";
            this.gbFluidType.Size = new System.Drawing.Size(181, 30);
            this.gbFluidType.TabIndex = 103;
            this.gbFluidType.TabStop = false;
            // 
            // rbSingle
            // 
            this.rbSingle.AutoSize = true;
            this.rbSingle.Checked = true;
            this.rbSingle.Location = new System.Drawing.Point(5, 11);
            this.rbSingle.Name = "rbSingle";
            this.rbSingle.Size = new System.Drawing.Size(87, 17);
            this.rbSingle.TabIndex = 12;
            this.rbSingle.TabStop = true;
            this.rbSingle.Text = "Single Phase";
            this.rbSingle.UseVisualStyleBackColor = true;
            this.rbSingle.CheckedChanged += new System.EventHandler(this.rbSingle_CheckedChanged);
            // 
            // rbTwoPhase
            // 
            this.rbTwoPhase.AutoSize = true;
            this.rbTwoPhase.Location = new System.Drawing.Point(98, 11);
            this.rbTwoPhase.Name = "rbTwoPhase";
            this.rbTwoPhase.Size = new System.Drawing.Size(79, 17);
            this.rbTwoPhase.TabIndex = 13;
            this.rbTwoPhase.TabStop = true;
            this.rbTwoPhase.Text = "Two Phase";
            this.rbTwoPhase.UseVisualStyleBackColor = true;
            this.rbTwoPhase.CheckedChanged += new System.EventHandler(this.rbTwoPhase_CheckedChanged);
            // 
            // lblFluidType
            // 
            this.lblFluidType.AutoSize = true;
            this.lblFluidType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFluidType.Location = new System.Drawing.Point(5, 19);
            this.lblFluidType.Name = "lblFluidType";
            this.lblFluidType.Size = new System.Drawing.Size(70, 13);
            this.lblFluidType.TabIndex = 102;
            this.lblFluidType.Text = "Fluid Type:";
            // 
            // gvFluid
            // 
            this.gvFluid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvFluid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.gvFluid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvFluid.ContextMenuStrip = this.FluidcontextMenuStrip;
            this.gvFluid.Location = new System.Drawing.Point(0, 408);
            this.gvFluid.Name = "gvFluid";
            this.gvFluid.Size = new System.Drawing.Size(748, 282);
            this.gvFluid.TabIndex = 110;
            this.gvFluid.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvFluid_CellLeave);
            this.gvFluid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gvFluid_DataError);
            this.gvFluid.BindingContextChanged += new System.EventHandler(this.gvFluid_BindingContextChanged);
            this.gvFluid.Click += new System.EventHandler(this.gvFluid_Click);
            this.gvFluid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvFluid_KeyDown);
            this.gvFluid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvFluid_KeyPress);
            // 
            // FluidcontextMenuStrip
            // 
            this.FluidcontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuCopy,
            this.toolStripMenuPaste});
            this.FluidcontextMenuStrip.Name = "FluidcontextMenuStrip";
            this.FluidcontextMenuStrip.Size = new System.Drawing.Size(103, 48);
            // 
            // toolStripMenuCopy
            // 
            this.toolStripMenuCopy.Name = "toolStripMenuCopy";
            this.toolStripMenuCopy.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuCopy.Text = "Copy";
            this.toolStripMenuCopy.Click += new System.EventHandler(this.toolStripMenuCopy_Click);
            // 
            // toolStripMenuPaste
            // 
            this.toolStripMenuPaste.Name = "toolStripMenuPaste";
            this.toolStripMenuPaste.Size = new System.Drawing.Size(102, 22);
            this.toolStripMenuPaste.Text = "Paste";
            this.toolStripMenuPaste.Click += new System.EventHandler(this.toolStripMenuPaste_Click);
            // 
            // toolStripFluidEditor
            // 
            this.toolStripFluidEditor.AllowItemReorder = true;
            this.toolStripFluidEditor.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFluidEditor.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator,
            this.plotToolStripButton,
            this.createFluidToolStripButton,
            this.toolStripSeparator2,
            this.optionalInputsToolStripButton,
            this.toolStripSeparator1,
            this.deleteFluidtoolStripButton,
            this.helpToolStripButton});
            this.toolStripFluidEditor.Location = new System.Drawing.Point(0, 1);
            this.toolStripFluidEditor.Name = "toolStripFluidEditor";
            this.toolStripFluidEditor.Size = new System.Drawing.Size(214, 25);
            this.toolStripFluidEditor.TabIndex = 114;
            this.toolStripFluidEditor.Text = "toolStrip1";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.AutoToolTip = false;
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripButton.Image")));
            this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.newToolStripButton.Text = "&New";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click_1);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.AutoToolTip = false;
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripButton.Image")));
            this.openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.openToolStripButton.Text = "&Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.AutoToolTip = false;
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.ToolTipText = "Save User Data";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // plotToolStripButton
            // 
            this.plotToolStripButton.AccessibleName = "PlotTest";
            this.plotToolStripButton.AutoToolTip = false;
            this.plotToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.plotToolStripButton.Image = global::SELDALIX.SSP.Properties.Resources.plot;
            this.plotToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.plotToolStripButton.Name = "plotToolStripButton";
            this.plotToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.plotToolStripButton.Text = "Plot";
            this.plotToolStripButton.ToolTipText = "Plot data";
            this.plotToolStripButton.Click += new System.EventHandler(this.plotToolStripButton_Click);
            // 
            // createFluidToolStripButton
            // 
            this.createFluidToolStripButton.AutoToolTip = false;
            this.createFluidToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createFluidToolStripButton.Image = global::SELDALIX.SSP.Properties.Resources.ExportToSSP;
            this.createFluidToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createFluidToolStripButton.Name = "createFluidToolStripButton";
            this.createFluidToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.createFluidToolStripButton.Text = "Export";
            this.createFluidToolStripButton.ToolTipText = "Export Fluid To SSP\r\n\r\n";
            this.createFluidToolStripButton.Click += new System.EventHandler(this.createFluidToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // optionalInputsToolStripButton
            // 
            this.optionalInputsToolStripButton.AutoToolTip = false;
            this.optionalInputsToolStripButton.CheckOnClick = true;
            this.optionalInputsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optionalInputsToolStripButton.Image = global::SELDALIX.SSP.Properties.Resources.OptInputs;
            this.optionalInputsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optionalInputsToolStripButton.Name = "optionalInputsToolStripButton";
            this.optionalInputsToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.optionalInputsToolStripButton.Text = "toolStripButton1";
            this.optionalInputsToolStripButton.ToolTipText = "Show/Hide optional inputs";
            this.optionalInputsToolStripButton.Click += new System.EventHandler(this.optionalInputsToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // deleteFluidtoolStripButton
            // 
            this.deleteFluidtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteFluidtoolStripButton.Image = global::SELDALIX.SSP.Properties.Resources.Del;
            this.deleteFluidtoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteFluidtoolStripButton.Name = "deleteFluidtoolStripButton";
            this.deleteFluidtoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.deleteFluidtoolStripButton.Text = "Delete fluid ";
            this.deleteFluidtoolStripButton.ToolTipText = "Delete fluid ";
            this.deleteFluidtoolStripButton.Click += new System.EventHandler(this.deleteFluidtoolStripButton_Click);
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.AutoToolTip = false;
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripButton.Image")));
            this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.helpToolStripButton.Text = "He&lp";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // FluidEditorCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbAdvanced);
            this.Controls.Add(this.toolStripFluidEditor);
            this.Controls.Add(this.gvFluid);
            this.Controls.Add(this.gbBasic);
            this.Name = "FluidEditorCtrl";
            this.Size = new System.Drawing.Size(748, 690);
            this.Load += new System.EventHandler(this.FluidEditorCtrl_Load);
            this.gbBasic.ResumeLayout(false);
            this.gbBasic.PerformLayout();
            this.pnlAdvanced.ResumeLayout(false);
            this.pnlAdvanced.PerformLayout();
            this.gbAdvanced.ResumeLayout(false);
            this.gbAdvanced.PerformLayout();
            this.gbViscosity.ResumeLayout(false);
            this.gbViscosity.PerformLayout();
            this.gbGenInfo.ResumeLayout(false);
            this.gbGenInfo.PerformLayout();
            this.gbTempGlide.ResumeLayout(false);
            this.gbTempGlide.PerformLayout();
            this.gbVelocity.ResumeLayout(false);
            this.gbVelocity.PerformLayout();
            this.gbFluidType.ResumeLayout(false);
            this.gbFluidType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFluid)).EndInit();
            this.FluidcontextMenuStrip.ResumeLayout(false);
            this.toolStripFluidEditor.ResumeLayout(false);
            this.toolStripFluidEditor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
