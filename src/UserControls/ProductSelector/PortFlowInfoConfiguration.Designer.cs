namespace SELDALIX.SSP.UserControls.ProductSelector
{
    partial class PortFlowInfoConfiguration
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
            this.lblModelName = new System.Windows.Forms.Label();
            this.lblBackSide = new System.Windows.Forms.Label();
            this.lblFrontSide = new System.Windows.Forms.Label();
            this.FlowConfigBackSide = new SELDALIX.SSP.UserControls.ProductSelector.FlowConfig();
            this.FlowConfigFrontSide = new SELDALIX.SSP.UserControls.ProductSelector.FlowConfig();
            this.SuspendLayout();
            // 
            // lblModelName
            // 
            this.lblModelName.AutoSize = true;
            this.lblModelName.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
            this.lblModelName.Location = new System.Drawing.Point(141, 10);
            this.lblModelName.Name = "lblModelName";
            this.lblModelName.Size = new System.Drawing.Size(0, 18);
            this.lblModelName.TabIndex = 4;
            // 
            // lblBackSide
            // 
            this.lblBackSide.AutoSize = true;
            this.lblBackSide.BackColor = global::System.Drawing.Color.LightGray;
            this.lblBackSide.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            this.lblBackSide.Location = new System.Drawing.Point(262, 275);
            this.lblBackSide.Name = "lblBackSide";
            this.lblBackSide.Size = new System.Drawing.Size(62, 15);
            this.lblBackSide.TabIndex = 20;
            this.lblBackSide.Text = "Back Side";
            // 
            // lblFrontSide
            // 
            this.lblFrontSide.AutoSize = true;
            this.lblFrontSide.BackColor = global::System.Drawing.Color.LightGray;
            this.lblFrontSide.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            this.lblFrontSide.Location = new System.Drawing.Point(68, 275);
            this.lblFrontSide.Name = "lblFrontSide";
            this.lblFrontSide.Size = new System.Drawing.Size(63, 15);
            this.lblFrontSide.TabIndex = 21;
            this.lblFrontSide.Text = "Front Side";
            // 
            // FlowConfigBackSide
            // 
            this.FlowConfigBackSide.BackColor = global::System.Drawing.Color.Transparent;
            this.FlowConfigBackSide.Location = new System.Drawing.Point(196, 40);
            this.FlowConfigBackSide.Name = "FlowConfigBackSide";
            this.FlowConfigBackSide.Size = new System.Drawing.Size(189, 260);
            this.FlowConfigBackSide.TabIndex = 19;
            // 
            // FlowConfigFrontSide
            // 
            this.FlowConfigFrontSide.BackColor = global::System.Drawing.Color.Transparent;
            this.FlowConfigFrontSide.Location = new System.Drawing.Point(3, 40);
            this.FlowConfigFrontSide.Name = "FlowConfigFrontSide";
            this.FlowConfigFrontSide.Size = new System.Drawing.Size(189, 260);
            this.FlowConfigFrontSide.TabIndex = 18;
            // 
            // PortFlowInfoConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblFrontSide);
            this.Controls.Add(this.lblBackSide);
            this.Controls.Add(this.FlowConfigBackSide);
            this.Controls.Add(this.FlowConfigFrontSide);
            this.Controls.Add(this.lblModelName);
            this.Name = "PortFlowInfoConfiguration";
            this.Size = new System.Drawing.Size(389, 318);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private System.Windows.Forms.Label lblModelName;
        private FlowConfig FlowConfigFrontSide;
        private FlowConfig FlowConfigBackSide;
        private System.Windows.Forms.Label lblBackSide;
        private System.Windows.Forms.Label lblFrontSide;
    }
}
