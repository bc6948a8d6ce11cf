namespace SELDALIX.SSP.UserControls.ConnImpact
{
    partial class ConnectionWarnings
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle headerCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.warningGridView = new System.Windows.Forms.DataGridView();
            this.type = new System.Windows.Forms.DataGridViewImageColumn();
            this.port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.message = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.WarningToolStrip = new System.Windows.Forms.ToolStrip();
            this.tsButtonError = new System.Windows.Forms.ToolStripButton();
            this.tsButtonWarning = new System.Windows.Forms.ToolStripButton();
            this.tsButtonInformation = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.warningGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.WarningToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // warningGridView
            // 
            this.warningGridView.AllowUserToAddRows = false;
            this.warningGridView.AllowUserToDeleteRows = false;
            this.warningGridView.AllowUserToResizeRows = false;
            this.warningGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            headerCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = System.Drawing.SystemColors.Control;
            headerCellStyle.Font = new System.Drawing.Font("Tahoma", 9.75F);
            headerCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            headerCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            headerCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.warningGridView.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.warningGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.warningGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.type,
            this.port,
            this.message});
            this.warningGridView.Cursor = System.Windows.Forms.Cursors.Arrow;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.warningGridView.DefaultCellStyle = defaultCellStyle;
            this.warningGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.warningGridView.Location = new System.Drawing.Point(0, 25);
            this.warningGridView.Margin = new System.Windows.Forms.Padding(0);
            this.warningGridView.Name = "warningGridView";
            this.warningGridView.ReadOnly = true;
            this.warningGridView.RowTemplate.ReadOnly = true;
            this.warningGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.warningGridView.Size = new System.Drawing.Size(555, 170);
            this.warningGridView.TabIndex = 0;
            // 
            // type
            // 
            this.type.HeaderText = "Type";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.Width = 40;
            // 
            // port
            // 
            this.port.HeaderText = "Port";
            this.port.Name = "port";
            this.port.ReadOnly = true;
            this.port.Width = 50;
            // 
            // message
            // 
            this.message.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.message.HeaderText = "Message";
            this.message.Name = "message";
            this.message.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.warningGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.WarningToolStrip, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(555, 195);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // WarningToolStrip
            // 
            this.WarningToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.WarningToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsButtonError,
            this.tsButtonWarning,
            this.tsButtonInformation});
            this.WarningToolStrip.Location = new System.Drawing.Point(0, 0);
            this.WarningToolStrip.Name = "WarningToolStrip";
            this.WarningToolStrip.Size = new System.Drawing.Size(555, 25);
            this.WarningToolStrip.TabIndex = 1;
            this.WarningToolStrip.Text = "toolStrip1";
            // 
            // tsButtonError
            // 
            this.tsButtonError.Checked = global::SELDALIX.SSP.Properties.Settings.Default.ConnectionImpact_WarningsFilter_Error;
            this.tsButtonError.CheckOnClick = true;
            this.tsButtonError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsButtonError.Image = global::SELDALIX.SSP.Properties.Resources.error;
            this.tsButtonError.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonError.Name = "tsButtonError";
            this.tsButtonError.Size = new System.Drawing.Size(52, 22);
            this.tsButtonError.Text = "Error";
            this.tsButtonError.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // tsButtonWarning
            // 
            this.tsButtonWarning.Checked = global::SELDALIX.SSP.Properties.Settings.Default.ConnectionImpact_WarningsFilter_Warning;
            this.tsButtonWarning.CheckOnClick = true;
            this.tsButtonWarning.Image = global::SELDALIX.SSP.Properties.Resources.warning_16x16;
            this.tsButtonWarning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonWarning.Name = "tsButtonWarning";
            this.tsButtonWarning.Size = new System.Drawing.Size(72, 22);
            this.tsButtonWarning.Text = "Warning";
            this.tsButtonWarning.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // tsButtonInformation
            // 
            this.tsButtonInformation.Checked = global::SELDALIX.SSP.Properties.Settings.Default.ConnectionImpact_WarningsFilter_Information;
            this.tsButtonInformation.CheckOnClick = true;
            this.tsButtonInformation.Image = global::SELDALIX.SSP.Properties.Resources.info;
            this.tsButtonInformation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsButtonInformation.Name = "tsButtonInformation";
            this.tsButtonInformation.Size = new System.Drawing.Size(90, 22);
            this.tsButtonInformation.Text = "Information";
            this.tsButtonInformation.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "Type";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 21;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Port";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 50;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "Message";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // ConnectionWarnings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ConnectionWarnings";
            this.Size = new System.Drawing.Size(555, 195);
            ((System.ComponentModel.ISupportInitialize)(this.warningGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.WarningToolStrip.ResumeLayout(false);
            this.WarningToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView warningGridView;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewImageColumn type;
        private System.Windows.Forms.DataGridViewTextBoxColumn port;
        private System.Windows.Forms.DataGridViewTextBoxColumn message;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolStrip WarningToolStrip;
        private System.Windows.Forms.ToolStripButton tsButtonError;
        private System.Windows.Forms.ToolStripButton tsButtonWarning;
        private System.Windows.Forms.ToolStripButton tsButtonInformation;
    }
}
