namespace SELDALIX.SSP.UserControls.ProductSelector
{
    partial class PortDetail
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
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipPortInfo = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.picFlowType = new System.Windows.Forms.PictureBox();
            this.lblFluidInfo = new System.Windows.Forms.Label();
            this.lblArticleVal = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFlowType)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.picFlowType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblFluidInfo, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblArticleVal, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(73, 62);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // picFlowType
            // 
            this.picFlowType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picFlowType.Image = global::SELDALIX.SSP.Properties.Resources.Port;
            this.picFlowType.Location = new System.Drawing.Point(3, 3);
            this.picFlowType.Name = "picFlowType";
            this.picFlowType.Size = new System.Drawing.Size(25, 25);
            this.picFlowType.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picFlowType.TabIndex = 0;
            this.picFlowType.TabStop = false;
            // 
            // lblFluidInfo
            // 
            this.lblFluidInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFluidInfo.AutoSize = true;
            this.lblFluidInfo.Font = new System.Drawing.Font("Arial", 8F);
            this.lblFluidInfo.Location = new System.Drawing.Point(3, 31);
            this.lblFluidInfo.Name = "lblFluidInfo";
            this.lblFluidInfo.Size = new System.Drawing.Size(25, 14);
            this.lblFluidInfo.TabIndex = 2;
            // 
            // lblArticleVal
            // 
            this.lblArticleVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblArticleVal.AutoSize = true;
            this.lblArticleVal.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblArticleVal.Location = new System.Drawing.Point(3, 45);
            this.lblArticleVal.Name = "lblArticleVal";
            this.lblArticleVal.Size = new System.Drawing.Size(25, 14);
            this.lblArticleVal.TabIndex = 1;
            // 
            // PortDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PortDetail";
            this.Size = new System.Drawing.Size(73, 62);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFlowType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipPortInfo;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox picFlowType;
        private System.Windows.Forms.Label lblFluidInfo;
        private System.Windows.Forms.Label lblArticleVal;
    }
}
