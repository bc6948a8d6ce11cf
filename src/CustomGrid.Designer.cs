namespace SELDALIX.SSP
{
    partial class CustomGrid
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomGrid));
            this.tsDataGridView = new System.Windows.Forms.ToolStrip();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbPaste = new System.Windows.Forms.ToolStripButton();
            this.btnRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbClearAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCalcRange = new System.Windows.Forms.ToolStripButton();
            this.tsbExcelExport = new System.Windows.Forms.ToolStripButton();
            this.dgvRange = new System.Windows.Forms.DataGridView();
            this.cmsGridRange = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmicopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmicopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmipaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiclear = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDataGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRange)).BeginInit();
            this.cmsGridRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsDataGridView
            // 
            this.tsDataGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCopy,
            this.tsbPaste,
            this.btnRestore,
            this.tsbClearAll,
            this.toolStripSeparator1,
            this.tsbCalcRange,
            this.tsbExcelExport});
            this.tsDataGridView.Location = new System.Drawing.Point(0, 0);
            this.tsDataGridView.Name = "tsDataGridView";
            this.tsDataGridView.Size = new System.Drawing.Size(331, 25);
            this.tsDataGridView.TabIndex = 0;
            this.tsDataGridView.Text = "DataGridToolStrip";
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbCopy.Image")));
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 22);
            this.tsbCopy.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Copy", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Copy");
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPaste.Image = global::SELDALIX.SSP.Properties.Resources.Paste;
            this.tsbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Size = new System.Drawing.Size(23, 22);
            this.tsbPaste.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Paste", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Paste");
            this.tsbPaste.Click += new System.EventHandler(this.tsbPaste_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRestore.Image = global::SELDALIX.SSP.Properties.Resources.Restore;
            this.btnRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(23, 22);
            this.btnRestore.Text = FormTranslator.Translate("SELDALIX.SSP.Text.RestoreGridToDefault", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Restore grid to default");
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // tsbClearAll
            // 
            this.tsbClearAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbClearAll.Image = global::SELDALIX.SSP.Properties.Resources.delete_16x16;
            this.tsbClearAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbClearAll.Name = "tsbClearAll";
            this.tsbClearAll.Size = new System.Drawing.Size(23, 22);
            this.tsbClearAll.Text = "ClearAll";
            this.tsbClearAll.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Text.ClearGrid", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Clear grid");
            this.tsbClearAll.Click += new System.EventHandler(this.tsbClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbCalcRange
            // 
            this.tsbCalcRange.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tsbCalcRange.Image = global::SELDALIX.SSP.Properties.Resources.Calculator;
            this.tsbCalcRange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCalcRange.Name = "tsbCalcRange";
            this.tsbCalcRange.Size = new System.Drawing.Size(168, 22);
            this.tsbCalcRange.Text = "Calculate and Plot Nominal dp";
            this.tsbCalcRange.Click += new System.EventHandler(this.tsbCalcRange_Click);
            //
            // tsbExcelExport
            //
            this.tsbExcelExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExcelExport.Image = ((System.Drawing.Image)(resources.GetObject("tsbExcelExport.Image")));
            this.tsbExcelExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExcelExport.Name = "tsbExcelExport";
            this.tsbExcelExport.Size = new System.Drawing.Size(23, 22);
            this.tsbExcelExport.Text = "toolStripButton1";
            this.tsbExcelExport.ToolTipText = "Export to excel";
            this.tsbExcelExport.Visible = false;
            // 
            // dgvRange
            // 
            this.dgvRange.AllowUserToAddRows = false;
            this.dgvRange.AllowUserToDeleteRows = false;
            this.dgvRange.AllowUserToResizeColumns = false;
            this.dgvRange.AllowUserToResizeRows = false;
            this.dgvRange.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRange.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvRange.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvRange.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvRange.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRange.ContextMenuStrip = this.cmsGridRange;
            this.dgvRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRange.Location = new System.Drawing.Point(0, 25);
            this.dgvRange.Name = "dgvRange";
            this.dgvRange.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvRange.RowHeadersVisible = false;
            this.dgvRange.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvRange.Size = new System.Drawing.Size(331, 183);
            this.dgvRange.TabIndex = 1;
            this.dgvRange.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRange_CellClick);
            this.dgvRange.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvRange_CellLeave);
            this.dgvRange.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvRange_CellValidating);
            this.dgvRange.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRange_ColumnHeaderMouseClick);
            this.dgvRange.Sorted += new System.EventHandler(this.dgvRange_Sorted);
            this.dgvRange.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvRange_KeyDown);
            this.dgvRange.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgvRange_KeyPress);
            // 
            // cmsGridRange
            // 
            this.cmsGridRange.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmicopy,
            this.tsmicopyAll,
            this.tsmipaste,
            this.tsmiclear});
            this.cmsGridRange.Name = "cmsGridRange";
            this.cmsGridRange.Size = new System.Drawing.Size(153, 114);
            // 
            // tsmicopy
            // 
            this.tsmicopy.Name = "tsmicopy";
            this.tsmicopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmicopy.Size = new System.Drawing.Size(152, 22);
            this.tsmicopy.Text = FormTranslator.Translate("SELDALIX.SSP.Text.CIPCheck", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "CIP Check");
            this.tsmicopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // tsmicopyAll
            // 
            this.tsmicopyAll.Name = "tsmicopyAll";
            this.tsmicopyAll.Size = new System.Drawing.Size(152, 22);
            this.tsmicopyAll.Text = "Copy All";
            this.tsmicopyAll.Click += new System.EventHandler(this.tsmicopyAll_Click);
            // 
            // tsmipaste
            // 
            this.tsmipaste.Name = "tsmipaste";
            this.tsmipaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.tsmipaste.Size = new System.Drawing.Size(152, 22);
            this.tsmipaste.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Paste", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Paste");
            this.tsmipaste.Click += new System.EventHandler(this.tsmipaste_Click);
            //
            // tsmiclear
            //
            this.tsmiclear.Name = "tsmiclear";
            this.tsmiclear.Size = new System.Drawing.Size(152, 22);
            this.tsmiclear.Text = FormTranslator.Translate("Clear", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Clear");
            this.tsmiclear.Click += new System.EventHandler(this.tsmiclear_Click);
            // 
            // CustomGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.dgvRange);
            this.Controls.Add(this.tsDataGridView);
            this.Name = "CustomGrid";
            this.Size = new System.Drawing.Size(331, 208);
            this.tsDataGridView.ResumeLayout(false);
            this.tsDataGridView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRange)).EndInit();
            this.cmsGridRange.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.ToolStrip tsDataGridView;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.ToolStripButton tsbPaste;
        public System.Windows.Forms.DataGridView dgvRange;
        private System.Windows.Forms.ContextMenuStrip cmsGridRange;
        private System.Windows.Forms.ToolStripMenuItem tsmicopy;
        private System.Windows.Forms.ToolStripMenuItem tsmicopyAll;
        private System.Windows.Forms.ToolStripMenuItem tsmipaste;
        private System.Windows.Forms.ToolStripButton btnRestore;
        private System.Windows.Forms.ToolStripButton tsbCalcRange;
        private System.Windows.Forms.ToolStripButton tsbExcelExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbClearAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiclear;
    }
}
