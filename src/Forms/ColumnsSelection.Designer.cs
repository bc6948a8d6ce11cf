
namespace SELDALIX.SSP.Forms
{
    partial class ColumnsSelection
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblCalcType = new System.Windows.Forms.Label();
            this.cmbBxCalcType = new System.Windows.Forms.ComboBox();
            this.btnSaveAndClose = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblAvailable = new System.Windows.Forms.Label();
            this.lstBxSelectedValues = new System.Windows.Forms.ListBox();
            this.lstBxAvailableValues = new System.Windows.Forms.ListBox();
            this.AddRemoveButtonPanel = new System.Windows.Forms.Panel();
            this.orderButtonPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.okAndCancelTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.AddRemoveButtonPanel.SuspendLayout();
            this.orderButtonPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.okAndCancelTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = global::SELDALIX.SSP.Properties.Resources.Arrow_down;
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDown.Location = new System.Drawing.Point(5, 47);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(35, 42);
            this.btnDown.TabIndex = 17;
            this.toolTip.SetToolTip(this.btnDown, "Click to move down.");
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = global::SELDALIX.SSP.Properties.Resources.Arrow_up;
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUp.Location = new System.Drawing.Point(5, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(35, 42);
            this.btnUp.TabIndex = 16;
            this.toolTip.SetToolTip(this.btnUp, "Click to move up.");
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackgroundImage = global::SELDALIX.SSP.Properties.Resources.Arrow_left;
            this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnRemove.Location = new System.Drawing.Point(3, 47);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(42, 32);
            this.btnRemove.TabIndex = 14;
            this.toolTip.SetToolTip(this.btnRemove, "Click to remove from to the selected list");
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackgroundImage = global::SELDALIX.SSP.Properties.Resources.Arrow_right;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdd.Location = new System.Drawing.Point(3, 13);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(42, 32);
            this.btnAdd.TabIndex = 13;
            this.toolTip.SetToolTip(this.btnAdd, "Click to add to the selected list");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblCalcType
            // 
            this.lblCalcType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCalcType.AutoSize = true;
            this.lblCalcType.Location = new System.Drawing.Point(4, 0);
            this.lblCalcType.Margin = new System.Windows.Forms.Padding(0);
            this.lblCalcType.Name = "lblCalcType";
            this.lblCalcType.Size = new System.Drawing.Size(89, 25);
            this.lblCalcType.TabIndex = 11;
            this.lblCalcType.Text = FormTranslator.Translate("SELDALIX.SSP.Text.CalculationType", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Calculation Type : ");
            // 
            // cmbBxCalcType
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cmbBxCalcType, 3);
            this.cmbBxCalcType.FormattingEnabled = true;
            this.cmbBxCalcType.Location = new System.Drawing.Point(99, 3);
            this.cmbBxCalcType.Name = "cmbBxCalcType";
            this.cmbBxCalcType.Size = new System.Drawing.Size(214, 21);
            this.cmbBxCalcType.TabIndex = 12;
            this.cmbBxCalcType.SelectedIndexChanged += new System.EventHandler(this.cmbBxCalcType_SelectedIndexChanged);
            // 
            // btnSaveAndClose
            // 
            this.btnSaveAndClose.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAndClose.Location = new System.Drawing.Point(147, 3);
            this.btnSaveAndClose.Name = "btnSaveAndClose";
            this.btnSaveAndClose.Size = new System.Drawing.Size(79, 23);
            this.btnSaveAndClose.TabIndex = 20;
            this.btnSaveAndClose.Text = FormTranslator.Translate("SELDALIX.SSP.Text.SaveAndClose", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Save && Close");
            this.btnSaveAndClose.UseVisualStyleBackColor = true;
            this.btnSaveAndClose.Click += new System.EventHandler(this.btnSaveAndClose_Click);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(187, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Selected :";
            // 
            // lblAvailable
            // 
            this.lblAvailable.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new System.Drawing.Point(3, 28);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(56, 13);
            this.lblAvailable.TabIndex = 18;
            this.lblAvailable.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Available", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Available :");
            // 
            // lstBxSelectedValues
            // 
            this.lstBxSelectedValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBxSelectedValues.FormattingEnabled = true;
            this.lstBxSelectedValues.Location = new System.Drawing.Point(187, 48);
            this.lstBxSelectedValues.Name = "lstBxSelectedValues";
            this.tableLayoutPanel1.SetRowSpan(this.lstBxSelectedValues, 3);
            this.lstBxSelectedValues.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxSelectedValues.Size = new System.Drawing.Size(127, 376);
            this.lstBxSelectedValues.TabIndex = 15;
            this.lstBxSelectedValues.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBxSelectedValues_MouseMove);
            // 
            // lstBxAvailableValues
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lstBxAvailableValues, 2);
            this.lstBxAvailableValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstBxAvailableValues.FormattingEnabled = true;
            this.lstBxAvailableValues.Location = new System.Drawing.Point(3, 48);
            this.lstBxAvailableValues.Name = "lstBxAvailableValues";
            this.tableLayoutPanel1.SetRowSpan(this.lstBxAvailableValues, 3);
            this.lstBxAvailableValues.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBxAvailableValues.Size = new System.Drawing.Size(126, 376);
            this.lstBxAvailableValues.TabIndex = 10;
            this.lstBxAvailableValues.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstBxAvailableValues_MouseMove);
            // 
            // AddRemoveButtonPanel
            // 
            this.AddRemoveButtonPanel.Controls.Add(this.btnAdd);
            this.AddRemoveButtonPanel.Controls.Add(this.btnRemove);
            this.AddRemoveButtonPanel.Location = new System.Drawing.Point(135, 189);
            this.AddRemoveButtonPanel.Name = "AddRemoveButtonPanel";
            this.AddRemoveButtonPanel.Size = new System.Drawing.Size(46, 94);
            this.AddRemoveButtonPanel.TabIndex = 24;
            // 
            // orderButtonPanel
            // 
            this.orderButtonPanel.Controls.Add(this.btnUp);
            this.orderButtonPanel.Controls.Add(this.btnDown);
            this.orderButtonPanel.Location = new System.Drawing.Point(320, 189);
            this.orderButtonPanel.Name = "orderButtonPanel";
            this.orderButtonPanel.Size = new System.Drawing.Size(46, 94);
            this.orderButtonPanel.TabIndex = 25;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.20072F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.62007F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel1.Controls.Add(this.lstBxAvailableValues, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblAvailable, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lstBxSelectedValues, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.okAndCancelTableLayoutPanel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.AddRemoveButtonPanel, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.orderButtonPanel, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbBxCalcType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCalcType, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(384, 462);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // okAndCancelTableLayoutPanel
            // 
            this.okAndCancelTableLayoutPanel.ColumnCount = 5;
            this.tableLayoutPanel1.SetColumnSpan(this.okAndCancelTableLayoutPanel, 5);
            this.okAndCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.54264F));
            this.okAndCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.75466F));
            this.okAndCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.7313F));
            this.okAndCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.42878F));
            this.okAndCancelTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.54263F));
            this.okAndCancelTableLayoutPanel.Controls.Add(this.btnCancel, 3, 0);
            this.okAndCancelTableLayoutPanel.Controls.Add(this.btnSave, 1, 0);
            this.okAndCancelTableLayoutPanel.Controls.Add(this.btnSaveAndClose, 2, 0);
            this.okAndCancelTableLayoutPanel.Controls.Add(this.btnRestore, 4, 0);
            this.okAndCancelTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.okAndCancelTableLayoutPanel.Location = new System.Drawing.Point(3, 430);
            this.okAndCancelTableLayoutPanel.Name = "okAndCancelTableLayoutPanel";
            this.okAndCancelTableLayoutPanel.RowCount = 1;
            this.okAndCancelTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.okAndCancelTableLayoutPanel.Size = new System.Drawing.Size(378, 29);
            this.okAndCancelTableLayoutPanel.TabIndex = 29;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(232, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(69, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(72, 23);
            this.btnSave.TabIndex = 22;
            this.btnSave.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Save", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Save");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(313, 3);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(62, 23);
            this.btnRestore.TabIndex = 23;
            this.btnRestore.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Restore", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Restore");
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // ColumnsSelection
            // 
            this.AcceptButton = this.btnSaveAndClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 462);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 500);
            this.Name = "ColumnsSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Columns Selection";
            this.Load += new System.EventHandler(this.ColumnsSelection_Load);
            this.AddRemoveButtonPanel.ResumeLayout(false);
            this.orderButtonPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.okAndCancelTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblCalcType;
        private System.Windows.Forms.ComboBox cmbBxCalcType;
        private System.Windows.Forms.Button btnSaveAndClose;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblAvailable;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.ListBox lstBxSelectedValues;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstBxAvailableValues;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel okAndCancelTableLayoutPanel;
        private System.Windows.Forms.Panel AddRemoveButtonPanel;
        private System.Windows.Forms.Panel orderButtonPanel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnRestore;
    }
}
