namespace SELDALIX.SSP {
    partial class MainForm {
        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the form
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.translator = new FormTranslator(components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblLicense = new System.Windows.Forms.ToolStripStatusLabel();
            this.MeasureSystem = new System.Windows.Forms.ToolStripDropDownButton();
            this.PrintOutLang = new System.Windows.Forms.ToolStripDropDownButton();
            this.EmptyLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslIFSStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.EmptyLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.AddProductOption = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripDropDownFeedBackMail = new System.Windows.Forms.ToolStripDropDownButton();
            this.ClearBasket = new System.Windows.Forms.ToolStripDropDownButton();
            this.tslblNetworkImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerUpdateAlert = new System.Windows.Forms.Timer(this.components);
            this.timerRegularUpdates = new System.Windows.Forms.Timer(this.components);
            this.timerWebServiceHealth = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pexToolsMain = new SELDALIX.SSP.UserControls.PanelEx();
            this.tsexMain = new SELDALIX.SSP.UserControls.ToolStripEx();
            this.tssbFile = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tssbTools = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiPressuredrop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMultiCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFluidProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFluidEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiColumnSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResultPreviewColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExcelExportColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.calculationSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allCalculationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tslpResetThisCalculation = new System.Windows.Forms.ToolStripMenuItem();
            this.tslpFilterSettingAllCalculations = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitButtonPrints = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSplitButtonTables = new System.Windows.Forms.ToolStripSplitButton();
            this.exportTheSelectedResult = new System.Windows.Forms.ToolStripMenuItem();
            this.exportAllTheResults = new System.Windows.Forms.ToolStripMenuItem();
            this.columnSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonFilters = new System.Windows.Forms.ToolStripButton();
            this.toolStripSplitButtonCustomFilters = new SELDALIX.SSP.UserControls.ToolStripSplitButtonCustom();
            this.tsbProductBrows = new System.Windows.Forms.ToolStripButton();
            this.tsbProductSelector = new System.Windows.Forms.ToolStripButton();
            this.tsbTheQuote = new System.Windows.Forms.ToolStripButton();
            this.tsbConnectionImpact = new System.Windows.Forms.ToolStripButton();
            this.tsbMulticalc = new System.Windows.Forms.ToolStripButton();
            this.tssbHelp = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiLicRegistration = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckforUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutSSP = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mdiTabStrip1 = new SELDALIX.SSP.UserControls.MDITabStrip();
            this.panelEx1 = new SELDALIX.SSP.UserControls.PanelEx();
            this.mdiTabStripButton1 = new SELDALIX.SSP.UserControls.MDITabStripButton();
            this.tabStripButton1 = new SELDALIX.SSP.UserControls.TabStripButton();

            this.Updater = new System.ComponentModel.BackgroundWorker();

            this.statusStrip1.SuspendLayout();
            this.pexToolsMain.SuspendLayout();
            this.tsexMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.translator)).BeginInit();
            this.SuspendLayout();
            // 
            // Updater
            // 
            this.Updater.WorkerReportsProgress = true;
            this.Updater.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Updater_DoWork);
            this.Updater.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Updater_RunWorkerCompleted);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblLicense,
            this.MeasureSystem,
            this.PrintOutLang,
            this.EmptyLabel1,
            this.tsslIFSStatusLabel,
            this.EmptyLabel2,
            this.StatusBar,
            this.AddProductOption,
            this.toolStripDropDownFeedBackMail,
            this.ClearBasket,
            this.tslblNetworkImage});
            this.statusStrip1.Location = new System.Drawing.Point(0, 682);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(1008, 22);
            this.statusStrip1.TabIndex = 36;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            // 
            // lblLicense
            // 
            this.lblLicense.BackColor = System.Drawing.Color.Transparent;
            this.lblLicense.Name = "lblLicense";
            this.translator.SetTranslate(this.lblLicense, true);
            this.lblLicense.Size = new System.Drawing.Size(49, 17);
            this.lblLicense.Text = "License:";
            // 
            // MeasureSystem
            // 
            this.MeasureSystem.BackColor = System.Drawing.Color.Transparent;
            this.MeasureSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MeasureSystem.Image = ((System.Drawing.Image)(resources.GetObject("MeasureSystem.Image")));
            this.MeasureSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MeasureSystem.Name = "MeasureSystem";
            this.translator.SetTranslate(this.MeasureSystem, true);
            this.MeasureSystem.Size = new System.Drawing.Size(53, 20);
            this.MeasureSystem.Text = "Units :";
            // 
            // PrintOutLang
            // 
            this.PrintOutLang.BackColor = System.Drawing.Color.Transparent;
            this.PrintOutLang.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.PrintOutLang.Image = ((System.Drawing.Image)(resources.GetObject("PrintOutLang.Image")));
            this.PrintOutLang.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PrintOutLang.Name = "PrintOutLang";
            this.translator.SetTranslate(this.PrintOutLang, true);
            this.PrintOutLang.Size = new System.Drawing.Size(118, 20);
            this.PrintOutLang.Text = "Printout Language";
            // 
            // EmptyLabel1
            // 
            this.EmptyLabel1.Name = "EmptyLabel1";
            this.translator.SetTranslate(this.EmptyLabel1, true);
            this.EmptyLabel1.Size = new System.Drawing.Size(118, 17);
            this.EmptyLabel1.Text = "toolStripStatusLabel1";
            this.EmptyLabel1.Visible = false;

            // 
            // tsslIFSStatusLabel
            // 
            this.tsslIFSStatusLabel.ForeColor = System.Drawing.Color.Blue;
            this.translator.SetTranslate(this.tsslIFSStatusLabel, true);
            this.tsslIFSStatusLabel.Name = "tsslIFSStatusLabel";
            this.tsslIFSStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // EmptyLabel2
            // 
            this.EmptyLabel2.Name = "EmptyLabel2";
            this.translator.SetTranslate(this.EmptyLabel2, true);
            this.EmptyLabel2.Size = new System.Drawing.Size(118, 17);
            this.EmptyLabel2.Text = "toolStripStatusLabel3";
            this.EmptyLabel2.Visible = false;
            // 
            // StatusBar
            // 
            this.StatusBar.BackColor = System.Drawing.Color.Transparent;
            this.StatusBar.Name = "StatusBar";
            this.translator.SetTranslate(this.StatusBar, true);
            this.StatusBar.Size = new System.Drawing.Size(367, 17);
            this.StatusBar.Spring = true;
            // 
            // AddProductOption
            // 
            this.AddProductOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddProductOption.Image = ((System.Drawing.Image)(resources.GetObject("AddProductOption.Image")));
            this.AddProductOption.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.translator.SetTranslate(this.AddProductOption, true);
            this.AddProductOption.Name = "AddProductOption";
            this.AddProductOption.Size = new System.Drawing.Size(79, 20);
            this.AddProductOption.Text = "Appending";
            this.AddProductOption.ToolTipText = "Appending/Not appending the product to the SDF file.";
            this.AddProductOption.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.AddProductOption_DropDownItemClicked);
            // 
            // toolStripDropDownFeedBackMail
            // 
            this.toolStripDropDownFeedBackMail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownFeedBackMail.DoubleClickEnabled = true;
            this.toolStripDropDownFeedBackMail.Image = global::SELDALIX.SSP.Properties.Resources.email1;
            this.toolStripDropDownFeedBackMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownFeedBackMail.Name = "toolStripDropDownFeedBackMail";
            this.toolStripDropDownFeedBackMail.ShowDropDownArrow = false;
            this.translator.SetTranslate(this.toolStripDropDownFeedBackMail, true);
            this.toolStripDropDownFeedBackMail.Size = new System.Drawing.Size(20, 20);
            this.toolStripDropDownFeedBackMail.Text = "Give Feedback";
            this.toolStripDropDownFeedBackMail.ToolTipText = "Give Feedback.";
            this.toolStripDropDownFeedBackMail.Click += new System.EventHandler(this.toolStripDropDownFeedBackMail_Click);
            // 
            // ClearBasket
            // 
            this.ClearBasket.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ClearBasket.DoubleClickEnabled = true;
            this.ClearBasket.Image = global::SELDALIX.SSP.Properties.Resources.Del;
            this.ClearBasket.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ClearBasket.Name = "ClearBasket";
            this.translator.SetTranslate(this.ClearBasket, true);
            this.ClearBasket.ShowDropDownArrow = false;
            this.ClearBasket.Size = new System.Drawing.Size(20, 20);
            this.ClearBasket.Text = "Clear Basket";
            this.ClearBasket.ToolTipText = "Clear SDF Data.";
            this.ClearBasket.DoubleClick += new System.EventHandler(this.ClearBasket_DoubleClick);
            // 
            // tslblNetworkImage
            // 
            this.tslblNetworkImage.AutoSize = false;
            this.tslblNetworkImage.BackColor = System.Drawing.Color.Transparent;
            this.tslblNetworkImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tslblNetworkImage.Image = global::SELDALIX.SSP.Properties.Resources.ConStat_Grey;
            this.tslblNetworkImage.Name = "tslblNetworkImage";
            this.translator.SetTranslate(this.tslblNetworkImage, true);
            this.tslblNetworkImage.Size = new System.Drawing.Size(20, 17);
            // 
            // timerUpdateAlert
            // 
            this.timerUpdateAlert.Interval = 1000;
            this.timerUpdateAlert.Tick += new System.EventHandler(this.timerUpdateAlert_Tick);
            // 
            // timerRegularUpdates
            // 
            this.timerRegularUpdates.Enabled = true;
            this.timerRegularUpdates.Interval = 3600000;
            this.timerRegularUpdates.Tick += new System.EventHandler(this.timerRegularUpdates_Tick);
            // 
            // timerWebServiceHealth
            // 
            this.timerWebServiceHealth.Enabled = true;
            this.timerWebServiceHealth.Interval = 10000;
            this.timerWebServiceHealth.Tick += new System.EventHandler(this.timerWebServiceHealth_Tick);
            // 
            // pexToolsMain
            // 
            this.pexToolsMain.BackColor = System.Drawing.Color.FromArgb(124, 145, 145);
            this.pexToolsMain.CleanVerticalGradient = true;
            this.pexToolsMain.Controls.Add(this.tsexMain);
            this.pexToolsMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.pexToolsMain.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.pexToolsMain.Location = new System.Drawing.Point(0, 25);
            this.pexToolsMain.LowerGradientEndColor = System.Drawing.Color.FromArgb(248, 248, 248);
            this.pexToolsMain.LowerGradientStartColor = System.Drawing.Color.FromArgb(235, 235, 236);
            this.pexToolsMain.Name = "pexToolsMain";
            this.pexToolsMain.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.pexToolsMain.Size = new System.Drawing.Size(1008, 35);
            this.pexToolsMain.TabIndex = 50;
            this.pexToolsMain.UpperGradientEndColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.pexToolsMain.UpperGradientStartColor = System.Drawing.Color.FromArgb(246, 246, 246);
            // 
            // tsexMain
            // 
            this.tsexMain.AutoSize = false;
            this.tsexMain.BackColor = System.Drawing.Color.Transparent;
            this.tsexMain.BottomBorderColor1 = System.Drawing.Color.FromArgb(224, 224, 224);
            this.tsexMain.BottomBorderColor2 = System.Drawing.Color.FromArgb(223, 223, 223);
            this.tsexMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsexMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssbFile,
            this.tssbTools,
            this.toolStripSplitButtonPrints,
            this.toolStripSplitButtonTables,
            this.toolStripButtonFilters,
            this.toolStripSplitButtonCustomFilters,
            this.tsbProductBrows,
            this.tsbProductSelector,
            this.tsbTheQuote,
            this.tsbConnectionImpact,
            this.tsbMulticalc,
            this.tssbHelp});
            this.tsexMain.Location = new System.Drawing.Point(0, 0);
            this.tsexMain.Name = "tsexMain";
            this.tsexMain.Padding = new System.Windows.Forms.Padding(4, 2, 6, 0);
            this.tsexMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsexMain.Size = new System.Drawing.Size(1008, 34);
            this.tsexMain.TabIndex = 39;
            this.tsexMain.Text = "toolStrip1";
            this.tsexMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsexMain_ItemClicked);
            // 
            // tssbFile
            // 
            this.tssbFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiOpen,
            this.tsmiSave,
            this.tsmiClose});
            this.tssbFile.Image = global::SELDALIX.SSP.Properties.Resources.New16x16;
            this.tssbFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbFile.Name = "tssbFile";
            this.translator.SetTranslate(this.tssbFile, true);
            this.tssbFile.Size = new System.Drawing.Size(57, 29);
            this.tssbFile.Text = "File";
            // 
            // tsmiNew
            // 
            this.tsmiNew.Image = global::SELDALIX.SSP.Properties.Resources.New16x16;
            this.tsmiNew.Name = "tsmiNew";
            this.translator.SetTranslate(this.tsmiNew, true);
            this.tsmiNew.Size = new System.Drawing.Size(103, 22);
            this.tsmiNew.Text = "New";
            this.tsmiNew.Click += new System.EventHandler(this.tsmiNew_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Image = global::SELDALIX.SSP.Properties.Resources.Open16x16;
            this.tsmiOpen.Name = "tsmiOpen";
            this.translator.SetTranslate(this.tsmiOpen, true);
            this.tsmiOpen.Size = new System.Drawing.Size(103, 22);
            this.tsmiOpen.Text = "Open";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Image = global::SELDALIX.SSP.Properties.Resources.Save16x16;
            this.tsmiSave.Name = "tsmiSave";
            this.translator.SetTranslate(this.tsmiSave, true);
            this.tsmiSave.Size = new System.Drawing.Size(103, 22);
            this.tsmiSave.Text = "Save";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // tsmiClose
            // 
            this.tsmiClose.Image = global::SELDALIX.SSP.Properties.Resources.CloseButton;
            this.tsmiClose.Name = "tsmiClose";
            this.translator.SetTranslate(this.tsmiClose, true);
            this.tsmiClose.Size = new System.Drawing.Size(103, 22);
            this.tsmiClose.Text = "Exit";
            this.tsmiClose.Click += new System.EventHandler(this.tsmiClose_Click);
            // 
            // tssbTools
            // 
            this.tssbTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPressuredrop,
            this.tsmiMultiCalc,
            this.tsmiFluidProperties,
            this.tsmiFluidEditor,
            this.tsmiColumnSettings,
            this.calculationSettingsToolStripMenuItem,
            this.filterSettingsToolStripMenuItem,
            this.tsmiOptions});
            this.tssbTools.Image = global::SELDALIX.SSP.Properties.Resources.Tools16x16;
            this.tssbTools.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbTools.Name = "tssbTools";
            this.translator.SetTranslate(this.tssbTools, true);
            this.tssbTools.Size = new System.Drawing.Size(68, 29);
            this.tssbTools.Text = "Tools";
            // 
            // tsmiPressuredrop
            // 
            this.tsmiPressuredrop.Image = global::SELDALIX.SSP.Properties.Resources.Pressure;
            this.tsmiPressuredrop.Name = "tsmiPressuredrop";
            this.translator.SetTranslate(this.tsmiPressuredrop, true);
            this.tsmiPressuredrop.Size = new System.Drawing.Size(206, 22);
            this.tsmiPressuredrop.Text = "Pressure Drop/CIP Check";
            this.tsmiPressuredrop.Click += new System.EventHandler(this.tsmiPressuredrop_Click);
            // 
            // tsmiMultiCalc
            // 
            this.tsmiMultiCalc.Image = global::SELDALIX.SSP.Properties.Resources.i28;
            this.tsmiMultiCalc.Name = "tsmiMultiCalc";
            this.translator.SetTranslate(this.tsmiMultiCalc, true);
            this.tsmiMultiCalc.Size = new System.Drawing.Size(206, 22);
            this.tsmiMultiCalc.Text = "Multicalc";
            this.tsmiMultiCalc.Visible = false;
            this.tsmiMultiCalc.Click += new System.EventHandler(this.tsmiMultiCalc_Click);
            // 
            // tsmiFluidProperties
            // 
            this.tsmiFluidProperties.Image = global::SELDALIX.SSP.Properties.Resources.potion2;
            this.tsmiFluidProperties.Name = "tsmiFluidProperties";
            this.translator.SetTranslate(this.tsmiFluidProperties, true);
            this.tsmiFluidProperties.Size = new System.Drawing.Size(206, 22);
            this.tsmiFluidProperties.Text = "Fluid Properties";
            this.tsmiFluidProperties.Click += new System.EventHandler(this.tsmiFluidProperties_Click);
            // 
            // tsmiFluidEditor
            // 
            this.tsmiFluidEditor.Image = ((System.Drawing.Image)(resources.GetObject("tsmiFluidEditor.Image")));
            this.tsmiFluidEditor.Name = "tsmiFluidEditor";
            this.translator.SetTranslate(this.tsmiFluidEditor, true);
            this.tsmiFluidEditor.Size = new System.Drawing.Size(206, 22);
            this.tsmiFluidEditor.Text = "Fluid Editor";
            this.tsmiFluidEditor.Click += new System.EventHandler(this.tsmiFluidEditor_Click);
            // 
            // tsmiColumnSettings
            // 
            this.tsmiColumnSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResultPreviewColumns,
            this.tsmiExcelExportColumns});
            this.tsmiColumnSettings.Image = ((System.Drawing.Image)(resources.GetObject("tsmiColumnSettings.Image")));
            this.tsmiColumnSettings.Name = "tsmiColumnSettings";
            this.translator.SetTranslate(this.tsmiColumnSettings, true);
            this.tsmiColumnSettings.Size = new System.Drawing.Size(206, 22);
            this.tsmiColumnSettings.Text = "Column Settings";
            // 
            // tsmiResultPreviewColumns
            // 
            this.tsmiResultPreviewColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiResultPreviewColumns.Name = "tsmiResultPreviewColumns";
            this.translator.SetTranslate(this.tsmiResultPreviewColumns, true);
            this.tsmiResultPreviewColumns.Size = new System.Drawing.Size(183, 22);
            this.tsmiResultPreviewColumns.Text = "Result preview";
            this.tsmiResultPreviewColumns.Click += new System.EventHandler(this.tsmiResultPreviewColumns_Click);
            // 
            // tsmiExcelExportColumns
            // 
            this.tsmiExcelExportColumns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiExcelExportColumns.Name = "tsmiExcelExportColumns";
            this.translator.SetTranslate(this.tsmiExcelExportColumns, true);
            this.tsmiExcelExportColumns.Size = new System.Drawing.Size(183, 22);
            this.tsmiExcelExportColumns.Text = "Table and MultiCalc ";
            this.tsmiExcelExportColumns.Click += new System.EventHandler(this.tsmiExcelExportColumns_Click);
            // 
            // calculationSettingsToolStripMenuItem
            // 
            this.calculationSettingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setAsDefaultToolStripMenuItem,
            this.reaseToolStripMenuItem});
            this.calculationSettingsToolStripMenuItem.Image = global::SELDALIX.SSP.Properties.Resources.InputSettings;
            this.calculationSettingsToolStripMenuItem.Name = "calculationSettingsToolStripMenuItem";
            this.translator.SetTranslate(this.calculationSettingsToolStripMenuItem, true);
            this.calculationSettingsToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.calculationSettingsToolStripMenuItem.Text = "Calculation Settings";
            // 
            // setAsDefaultToolStripMenuItem
            // 
            this.setAsDefaultToolStripMenuItem.Enabled = false;
            this.setAsDefaultToolStripMenuItem.Name = "setAsDefaultToolStripMenuItem";
            this.translator.SetTranslate(this.setAsDefaultToolStripMenuItem, true);
            this.setAsDefaultToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.setAsDefaultToolStripMenuItem.Text = "Set as Default";
            this.setAsDefaultToolStripMenuItem.Click += new System.EventHandler(this.setCalculationAsDefault_Click);
            // 
            // reaseToolStripMenuItem
            // 
            this.reaseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reToolStripMenuItem,
            this.allCalculationToolStripMenuItem});
            this.reaseToolStripMenuItem.Name = "reaseToolStripMenuItem";
            this.translator.SetTranslate(this.reaseToolStripMenuItem, true);
            this.reaseToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.reaseToolStripMenuItem.Text = "Reset";
            // 
            // reToolStripMenuItem
            // 
            this.reToolStripMenuItem.Enabled = false;
            this.reToolStripMenuItem.Name = "reToolStripMenuItem";
            this.translator.SetTranslate(this.reToolStripMenuItem, true);
            this.reToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.reToolStripMenuItem.Text = "This Calculation";
            this.reToolStripMenuItem.Click += new System.EventHandler(this.resetSpecificCalculationAsDefault_Click);
            // 
            // allCalculationToolStripMenuItem
            // 
            this.allCalculationToolStripMenuItem.Name = "allCalculationToolStripMenuItem";
            this.translator.SetTranslate(this.allCalculationToolStripMenuItem, true);
            this.allCalculationToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.allCalculationToolStripMenuItem.Text = "All Calculations";
            this.allCalculationToolStripMenuItem.Click += new System.EventHandler(this.resetAllCalculationAsDefault_Click);
            // 
            // filterSettingsToolStripMenuItem
            // 
            this.filterSettingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslpResetThisCalculation,
            this.tslpFilterSettingAllCalculations});
            this.filterSettingsToolStripMenuItem.Image = global::SELDALIX.SSP.Properties.Resources.Filter16x16;
            this.filterSettingsToolStripMenuItem.Name = "filterSettingsToolStripMenuItem";
            this.translator.SetTranslate(this.filterSettingsToolStripMenuItem, true);
            this.filterSettingsToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.filterSettingsToolStripMenuItem.Text = "Reset Filter";
            // 
            // tslpResetThisCalculation
            // 
            this.tslpResetThisCalculation.Enabled = false;
            this.tslpResetThisCalculation.Name = "tslpResetThisCalculation";
            this.translator.SetTranslate(this.tslpResetThisCalculation, true);
            this.tslpResetThisCalculation.Size = new System.Drawing.Size(159, 22);
            this.tslpResetThisCalculation.Text = "This Calculation";
            this.tslpResetThisCalculation.Click += new System.EventHandler(this.thisCalculationFilterSettings_Click);
            // 
            // tslpFilterSettingAllCalculations
            // 
            this.tslpFilterSettingAllCalculations.Name = "tslpFilterSettingAllCalculations";
            this.translator.SetTranslate(this.tslpFilterSettingAllCalculations, true);
            this.tslpFilterSettingAllCalculations.Size = new System.Drawing.Size(159, 22);
            this.tslpFilterSettingAllCalculations.Text = "All Calculations";
            this.tslpFilterSettingAllCalculations.Click += new System.EventHandler(this.FilterAllCalculationsItem_Click);
            // 
            // tsmiOptions
            // 
            this.tsmiOptions.Image = global::SELDALIX.SSP.Properties.Resources.Settings;
            this.tsmiOptions.Name = "tsmiOptions";
            this.translator.SetTranslate(this.tsmiOptions, true);
            this.tsmiOptions.Size = new System.Drawing.Size(206, 22);
            this.tsmiOptions.Text = "Options";
            this.tsmiOptions.Click += new System.EventHandler(this.tsmiOptions_Click);
            // 
            // toolStripSplitButtonPrints
            // 
            this.toolStripSplitButtonPrints.DropDownButtonWidth = 14;
            this.toolStripSplitButtonPrints.Image = global::SELDALIX.SSP.Properties.Resources.Print16x16;
            this.toolStripSplitButtonPrints.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripSplitButtonPrints.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonPrints.Name = "toolStripSplitButtonPrints";            
            this.translator.SetTranslate(this.toolStripSplitButtonPrints, true);
            this.toolStripSplitButtonPrints.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripSplitButtonPrints.Size = new System.Drawing.Size(87, 29);
            this.toolStripSplitButtonPrints.Text = "&Printout";
            this.toolStripSplitButtonPrints.ButtonClick += new System.EventHandler(this.toolStripSplitButtonPrint_ButtonClick);
            // 
            // toolStripSplitButtonTables
            // 
            this.toolStripSplitButtonTables.DropDownButtonWidth = 14;
            this.toolStripSplitButtonTables.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTheSelectedResult,
            this.exportAllTheResults,
            this.columnSettingsToolStripMenuItem});
            this.toolStripSplitButtonTables.Image = global::SELDALIX.SSP.Properties.Resources.Table16x16;
            this.toolStripSplitButtonTables.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripSplitButtonTables.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonTables.Name = "toolStripSplitButtonTables";
            this.translator.SetTranslate(this.toolStripSplitButtonTables, true);
            this.toolStripSplitButtonTables.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripSplitButtonTables.Size = new System.Drawing.Size(73, 29);
            this.toolStripSplitButtonTables.Text = "&Table";
            this.toolStripSplitButtonTables.ToolTipText = "Export selected result to Excel";
            this.toolStripSplitButtonTables.ButtonClick += new System.EventHandler(this.toolStripSplitButtonTable_ButtonClick);
            // 
            // exportTheSelectedResult
            // 
            this.exportTheSelectedResult.Name = "exportTheSelectedResult";
            this.translator.SetTranslate(this.exportTheSelectedResult, true);
            this.exportTheSelectedResult.Size = new System.Drawing.Size(185, 22);
            this.exportTheSelectedResult.Text = "Export selected result";
            this.exportTheSelectedResult.Click += new System.EventHandler(this.exportSelectedResult_Click);
            // 
            // exportAllTheResults
            // 
            this.exportAllTheResults.Name = "exportAllTheResults";
            this.translator.SetTranslate(this.exportAllTheResults, true);
            this.exportAllTheResults.Size = new System.Drawing.Size(185, 22);
            this.exportAllTheResults.Text = "Export all results";
            this.exportAllTheResults.Click += new System.EventHandler(this.exportAllResults_Click);
            // 
            // columnSettingsToolStripMenuItem
            // 
            this.columnSettingsToolStripMenuItem.Name = "columnSettingsToolStripMenuItem";
            this.translator.SetTranslate(this.columnSettingsToolStripMenuItem, true);
            this.columnSettingsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.columnSettingsToolStripMenuItem.Text = "Column Settings";
            this.columnSettingsToolStripMenuItem.Visible = false;
            this.columnSettingsToolStripMenuItem.Click += new System.EventHandler(this.columnSettingsToolStripMenuItem_Click);
            // 
            // toolStripButtonFilters
            // 
            this.toolStripButtonFilters.Enabled = false;
            this.toolStripButtonFilters.Image = global::SELDALIX.SSP.Properties.Resources.Filter16x16;
            this.toolStripButtonFilters.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripButtonFilters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilters.Name = "toolStripButtonFilters";
            this.translator.SetTranslate(this.toolStripButtonFilters, true);
            this.toolStripButtonFilters.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripButtonFilters.Size = new System.Drawing.Size(55, 29);
            this.toolStripButtonFilters.Text = "&Filter";
            this.toolStripButtonFilters.Visible = false;
            this.toolStripButtonFilters.Click += new System.EventHandler(this.toolStripButtonFilter_Click);
            // 
            // toolStripSplitButtonCustomFilters
            // 
            this.toolStripSplitButtonCustomFilters.ContentObject = null;
            this.toolStripSplitButtonCustomFilters.DefaultImage = global::SELDALIX.SSP.Properties.Resources.Filter16x16;
            this.toolStripSplitButtonCustomFilters.DropDownButtonWidth = 20;
            this.toolStripSplitButtonCustomFilters.Enabled = false;
            this.toolStripSplitButtonCustomFilters.Image = global::SELDALIX.SSP.Properties.Resources.Filter16x16;
            this.toolStripSplitButtonCustomFilters.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitButtonCustomFilters.Name = "toolStripSplitButtonCustomFilters";
            this.translator.SetTranslate(this.toolStripSplitButtonCustomFilters, true);
            this.toolStripSplitButtonCustomFilters.Size = new System.Drawing.Size(74, 29);
            this.toolStripSplitButtonCustomFilters.SizeDropDown = new System.Drawing.Size(200, 93);
            this.toolStripSplitButtonCustomFilters.Text = "&Filter";
            this.toolStripSplitButtonCustomFilters.Toggled = false;
            this.toolStripSplitButtonCustomFilters.ToggledImage = global::SELDALIX.SSP.Properties.Resources.FilterRed16x16;
            this.toolStripSplitButtonCustomFilters.ToolTipText = "Filter the results";
            this.toolStripSplitButtonCustomFilters.ToggledChanged += new System.EventHandler(this.toolStripSplitButtonCustomFilter_ToggledChanged);
            this.toolStripSplitButtonCustomFilters.DropDownClosed += new System.EventHandler(this.toolStripSplitButtonCustomFilter_DropDownClosed);
            // 
            // tsbProductBrows
            // 
            this.tsbProductBrows.Image = global::SELDALIX.SSP.Properties.Resources.ProductBrowser16x16;
            this.tsbProductBrows.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbProductBrows.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProductBrows.Name = "tsbProductBrows";
            this.translator.SetTranslate(this.tsbProductBrows, true);
            this.tsbProductBrows.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tsbProductBrows.Size = new System.Drawing.Size(116, 29);
            this.tsbProductBrows.Text = "Product Browser";
            this.tsbProductBrows.Click += new System.EventHandler(this.tsbProductBrowser_Click);
            // 
            // tsbProductSelector
            // 
            this.tsbProductSelector.Enabled = false;
            this.tsbProductSelector.Image = global::SELDALIX.SSP.Properties.Resources.ProductSelector16x16;
            this.tsbProductSelector.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbProductSelector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbProductSelector.Name = "tsbProductSelector";
            this.translator.SetTranslate(this.tsbProductSelector, true);
            this.tsbProductSelector.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tsbProductSelector.Size = new System.Drawing.Size(116, 29);
            this.tsbProductSelector.Text = "Product Selector";
            this.tsbProductSelector.Click += new System.EventHandler(this.tsbProductSelector_Click);
            // 
            // tsbTheQuote
            // 
            this.tsbTheQuote.Enabled = false;
            this.tsbTheQuote.Image = global::SELDALIX.SSP.Properties.Resources.Quote16x16;
            this.tsbTheQuote.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbTheQuote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTheQuote.Name = "tsbTheQuote";
            this.translator.SetTranslate(this.tsbTheQuote, true);
            this.tsbTheQuote.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.tsbTheQuote.Size = new System.Drawing.Size(62, 29);
            this.tsbTheQuote.Text = "&Quote";
            this.tsbTheQuote.Click += new System.EventHandler(this.tsbQuote_Click);
            // 
            // tsbConnectionImpact
            // 
            this.tsbConnectionImpact.Enabled = false;
            this.tsbConnectionImpact.Image = global::SELDALIX.SSP.Properties.Resources.ConnectionImpact;
            this.tsbConnectionImpact.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbConnectionImpact.Name = "tsbConnectionImpact";
            this.translator.SetTranslate(this.tsbConnectionImpact, true);
            this.tsbConnectionImpact.Size = new System.Drawing.Size(129, 29);
            this.tsbConnectionImpact.Text = "Connection Impact";
            this.tsbConnectionImpact.Visible = false;
            this.tsbConnectionImpact.Click += new System.EventHandler(this.tsbConnectionImpact_Click);
            // 
            // tsbMulticalc
            // 
            this.tsbMulticalc.Image = global::SELDALIX.SSP.Properties.Resources.i28;
            this.tsbMulticalc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMulticalc.Name = "tsbMulticalc";
            this.translator.SetTranslate(this.tsbMulticalc, true);
            this.tsbMulticalc.Size = new System.Drawing.Size(76, 29);
            this.tsbMulticalc.Text = "Multicalc";
            this.tsbMulticalc.Click += new System.EventHandler(this.tsbMulticalc_Click);
            // 
            // tssbHelp
            // 
            this.tssbHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLicRegistration,
            this.tsmiCheckforUpdates,
            this.tsmiAboutSSP,
            this.tsmiHelp});
            this.tssbHelp.Image = global::SELDALIX.SSP.Properties.Resources.Help;
            this.tssbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbHelp.Name = "tssbHelp";
            this.translator.SetTranslate(this.tssbHelp, true);
            this.tssbHelp.Size = new System.Drawing.Size(SET_FEATURE_ON_THREAD_INTERNET, 29);
            this.tssbHelp.Text = "Help";
            this.tssbHelp.ToolTipText = "Help (shortcut key: F1)";
            // 
            // tsmiLicRegistration
            // 
            this.tsmiLicRegistration.Image = global::SELDALIX.SSP.Properties.Resources.keys;
            this.tsmiLicRegistration.Name = "tsmiLicRegistration";
            this.translator.SetTranslate(this.tsmiLicRegistration, true);
            this.tsmiLicRegistration.Size = new System.Drawing.Size(202, 22);
            this.tsmiLicRegistration.Text = "License and Registration";
            this.tsmiLicRegistration.Click += new System.EventHandler(this.tsmiLicRegistration_Click);
            // 
            // tsmiCheckforUpdates
            // 
            this.tsmiCheckforUpdates.Image = global::SELDALIX.SSP.Properties.Resources.SSP24x24;
            this.tsmiCheckforUpdates.Name = "tsmiCheckforUpdates";
            this.translator.SetTranslate(this.tsmiCheckforUpdates, true);
            this.tsmiCheckforUpdates.Size = new System.Drawing.Size(202, 22);
            this.tsmiCheckforUpdates.Text = "Check for updates";
            this.tsmiCheckforUpdates.Click += new System.EventHandler(this.tsmiCheckforUpdates_Click);
            // 
            // tsmiAboutSSP
            // 
            this.tsmiAboutSSP.Image = global::SELDALIX.SSP.Properties.Resources.SSP24x24;
            this.tsmiAboutSSP.Name = "tsmiAboutSSP";
            this.translator.SetTranslate(this.tsmiAboutSSP, true);
            this.tsmiAboutSSP.Size = new System.Drawing.Size(202, 22);
            this.tsmiAboutSSP.Text = "About SSP";
            this.tsmiAboutSSP.Click += new System.EventHandler(this.tsmiAboutSSP_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.Image = global::SELDALIX.SSP.Properties.Resources.Manual;
            this.tsmiHelp.Name = "tsmiHelp";
            this.translator.SetTranslate(this.tsmiHelp, true);
            this.tsmiHelp.ShowShortcutKeys = false;
            this.tsmiHelp.Size = new System.Drawing.Size(202, 22);
            this.tsmiHelp.Text = "View Help";
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // mdiTabStrip1
            // 
            this.mdiTabStrip1.BackColor = System.Drawing.Color.FromArgb(229, 229, 230);
            this.mdiTabStrip1.FlipButtons = false;
            this.mdiTabStrip1.Location = new System.Drawing.Point(0, 0);
            this.mdiTabStrip1.Name = "mdiTabStrip1";
            this.mdiTabStrip1.RenderStyle = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.mdiTabStrip1.SelectedTab = null;
            this.mdiTabStrip1.Size = new System.Drawing.Size(1008, 25);
            this.mdiTabStrip1.TabIndex = 43;
            this.mdiTabStrip1.Text = "mdiTabStrip1";
            this.mdiTabStrip1.UseVisualStyles = false;
            this.mdiTabStrip1.OnTabClosing += new System.EventHandler(this.mdiTabStrip1_OnTabClosing);
            this.mdiTabStrip1.OnTabClosed += new System.EventHandler(this.mdiTabStrip1_OnTabClosed_1);
            this.mdiTabStrip1.OnTabSelected += new System.EventHandler(this.mdiTabStrip1_OnTabSelected);
            this.mdiTabStrip1.AddNewTab += new System.EventHandler(this.mdiTabStrip1_AddNewTab);
            this.mdiTabStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mdiTabStrip1_ItemClicked);
            // 
            // panelEx1
            // 
            this.panelEx1.AutoSize = true;
            this.panelEx1.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.panelEx1.CleanVerticalGradient = false;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.LowerGradientEndColor = System.Drawing.Color.FromArgb(230, 230, 231);
            this.panelEx1.LowerGradientStartColor = System.Drawing.Color.FromArgb(219, 219, 221);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(1008, 0);
            this.panelEx1.TabIndex = 45;
            this.panelEx1.UpperGradientEndColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.panelEx1.UpperGradientStartColor = System.Drawing.Color.FromArgb(240, 240, 240);
            // 
            // mdiTabStripButton1
            // 
            this.mdiTabStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mdiTabStripButton1.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.mdiTabStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("mdiTabStripButton1.Image")));
            this.mdiTabStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mdiTabStripButton1.IsSelected = false;
            this.mdiTabStripButton1.Margin = new System.Windows.Forms.Padding(0);
            this.mdiTabStripButton1.Name = "mdiTabStripButton1";
            this.translator.SetTranslate(this.mdiTabStripButton1, true);
            this.mdiTabStripButton1.Padding = new System.Windows.Forms.Padding(0);
            this.mdiTabStripButton1.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.mdiTabStripButton1.SelectedTextColor = System.Drawing.SystemColors.ControlText;
            this.mdiTabStripButton1.Size = new System.Drawing.Size(23, 23);
            this.mdiTabStripButton1.Text = "mdiTabStripButton1";
            // 
            // tabStripButton1
            // 
            this.tabStripButton1.HotTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("tabStripButton1.Image")));
            this.tabStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tabStripButton1.IsSelected = false;
            this.tabStripButton1.Margin = new System.Windows.Forms.Padding(0);
            this.tabStripButton1.Name = "tabStripButton1";
            this.translator.SetTranslate(this.tabStripButton1, true);
            this.tabStripButton1.Padding = new System.Windows.Forms.Padding(0);
            this.tabStripButton1.SelectedFont = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.tabStripButton1.SelectedTextColor = System.Drawing.SystemColors.ControlText;
            this.tabStripButton1.Size = new System.Drawing.Size(23, 23);
            this.tabStripButton1.Text = "tabStripButton1";
            // 
            // MainForm
            // 
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1008, 704);
            this.Controls.Add(this.pexToolsMain);
            this.Controls.Add(this.mdiTabStrip1);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.statusStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "MainForm";
            this.translator.Namespace = "SELDALIX.SSP.MainForm";
            this.translator.SetTranslate(this, true);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SSP G7";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.Click += new System.EventHandler(this.MainForm_Click);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pexToolsMain.ResumeLayout(false);
            this.tsexMain.ResumeLayout(false);
            this.tsexMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.translator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
