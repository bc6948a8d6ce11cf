namespace SELDALIX.SSP
{
	partial class SetPhase
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.RadioButton rbLiquid;
		private System.Windows.Forms.RadioButton rbGas;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox tbPressure;
		private System.Windows.Forms.Label lblPressureSuffix;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox gpGasProperties;
		private FormTranslator formTranslator1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELDALIX.SSP.SetPhase));
			this.rbLiquid = new System.Windows.Forms.RadioButton();
			this.rbGas = new System.Windows.Forms.RadioButton();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbPressure = new System.Windows.Forms.TextBox();
			this.lblPressureSuffix = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gpGasProperties = new System.Windows.Forms.GroupBox();
			this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
			this.gpGasProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
			this.SuspendLayout();
			// 
			// rbLiquid
			// 
			this.rbLiquid.AutoSize = true;
			this.rbLiquid.Checked = true;
			this.rbLiquid.Location = new System.Drawing.Point(12, 12);
			this.rbLiquid.Name = "rbLiquid";
			this.rbLiquid.Size = new System.Drawing.Size(53, 17);
			this.rbLiquid.TabIndex = 0;
			this.rbLiquid.TabStop = true;
			this.rbLiquid.Text = "Liquid";
			this.rbLiquid.UseVisualStyleBackColor = true;
			// 
			// rbGas
			// 
			this.rbGas.AutoSize = true;
			this.rbGas.Location = new System.Drawing.Point(12, 35);
			this.rbGas.Name = "rbGas";
			this.rbGas.Size = new System.Drawing.Size(44, 17);
			this.rbGas.TabIndex = 1;
			this.rbGas.Text = "Gas";
			this.rbGas.UseVisualStyleBackColor = true;
			this.rbGas.CheckedChanged += new System.EventHandler(this.rbGas_CheckedChanged);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(236, 124);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 4;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbPressure
			// 
			this.tbPressure.Location = new System.Drawing.Point(106, 24);
			this.tbPressure.Name = "tbPressure";
			this.tbPressure.Size = new System.Drawing.Size(40, 20);
			this.tbPressure.TabIndex = 5;
			this.tbPressure.Text = "50";
			this.tbPressure.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPressure_KeyPress);
			// 
			// lblPressureSuffix
			// 
			this.lblPressureSuffix.AutoSize = true;
			this.lblPressureSuffix.BackColor = System.Drawing.Color.Transparent;
			this.lblPressureSuffix.Location = new System.Drawing.Point(150, 27);
			this.lblPressureSuffix.Name = "lblPressureSuffix";
			this.lblPressureSuffix.Size = new System.Drawing.Size(67, 13);
			this.lblPressureSuffix.TabIndex = 4;
			this.lblPressureSuffix.Text = "bar (0.1 - 50)";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(5, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = FormTranslator.Translate("SELDALIX.SSP.AbsolutePressure", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage,"Absolute pressure:");
			// 
			// gpGasProperties
			// 
			this.gpGasProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.gpGasProperties.Controls.Add(this.tbPressure);
			this.gpGasProperties.Controls.Add(this.label1);
			this.gpGasProperties.Controls.Add(this.lblPressureSuffix);
			this.gpGasProperties.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gpGasProperties.Location = new System.Drawing.Point(12, 58);
			this.gpGasProperties.Name = "gpGasProperties";
			this.gpGasProperties.Size = new System.Drawing.Size(299, 60);
			this.gpGasProperties.TabIndex = 7;
			this.gpGasProperties.TabStop = false;
			this.gpGasProperties.Text = "Gas properties";
			// 
			// formTranslator1
			// 
			this.formTranslator1.Namespace = "SELDALIX.SSP.SetPhase";
			// 
			// SetPhase
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(323, 152);
			this.Controls.Add(this.gpGasProperties);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.rbGas);
			this.Controls.Add(this.rbLiquid);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetPhase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set phase";
			this.gpGasProperties.ResumeLayout(false);
			this.gpGasProperties.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
