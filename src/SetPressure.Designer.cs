namespace SELDALIX.SSP
{
	partial class SetPressure
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblPressureSuffix;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.TextBox tbPressure;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELDALIX.SSP.SetPressure));
			this.lblPressureSuffix = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			this.tbPressure = new System.Windows.Forms.TextBox();
			this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPressureSuffix
			// 
			this.lblPressureSuffix.AutoSize = true;
			this.lblPressureSuffix.BackColor = System.Drawing.Color.Transparent;
			this.lblPressureSuffix.Location = new System.Drawing.Point(155, 16);
			this.lblPressureSuffix.Name = "lblPressureSuffix";
			this.lblPressureSuffix.Size = new System.Drawing.Size(67, 13);
			this.lblPressureSuffix.TabIndex = 5;
			this.lblPressureSuffix.Text = "bar (0.1 - 50)";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(12, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Absolute pressure:";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(147, 49);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 7;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// tbPressure
			// 
			this.tbPressure.Location = new System.Drawing.Point(112, 13);
			this.tbPressure.Name = "tbPressure";
			this.tbPressure.Size = new System.Drawing.Size(40, 20);
			this.tbPressure.TabIndex = 3;
			this.tbPressure.Text = "50";
			this.tbPressure.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbPressure.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPressure_KeyPress);
			// 
			// formTranslator1
			// 
			this.formTranslator1.Namespace = "SELDALIX.SSP.SetPressure";
			// 
			// SetPressure
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(320, 84);
			this.Controls.Add(this.tbPressure);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lblPressureSuffix);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetPressure";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set pressure";
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
