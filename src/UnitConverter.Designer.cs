namespace SELDALIX.SSP {
    partial class UnitConverter {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbUnitGroups;
        private System.Windows.Forms.TextBox tbInput;
        private System.Windows.Forms.ComboBox cbFromUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.ComboBox cbToUnit;
        private FormTranslator formTranslator1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.cbUnitGroups = new System.Windows.Forms.ComboBox();
            this.tbInput = new System.Windows.Forms.TextBox();
            this.cbFromUnit = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.cbToUnit = new System.Windows.Forms.ComboBox();
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Unit group:";
            this.formTranslator1.SetTranslate(this.label1, true);
            // 
            // cbUnitGroups
            // 
            this.cbUnitGroups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnitGroups.FormattingEnabled = true;
            this.cbUnitGroups.Location = new System.Drawing.Point(77, 12);
            this.cbUnitGroups.Name = "cbUnitGroups";
            this.cbUnitGroups.Size = new System.Drawing.Size(150, 21);
            this.cbUnitGroups.TabIndex = 1;
            this.formTranslator1.SetTranslate(this.cbUnitGroups, false);
            this.cbUnitGroups.SelectedIndexChanged += new System.EventHandler(this.cbUnitGroups_SelectedIndexChanged);
            // 
            // tbInput
            // 
            this.tbInput.Location = new System.Drawing.Point(15, 39);
            this.tbInput.Name = "tbInput";
            this.tbInput.Size = new System.Drawing.Size(56, 20);
            this.tbInput.TabIndex = 2;
            this.tbInput.Text = "1";
            this.tbInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.formTranslator1.SetTranslate(this.tbInput, false);
            this.tbInput.TextChanged += new System.EventHandler(this.tbInput_TextChanged);
            // 
            // cbFromUnit
            // 
            this.cbFromUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFromUnit.FormattingEnabled = true;
            this.cbFromUnit.Location = new System.Drawing.Point(77, 39);
            this.cbFromUnit.Name = "cbFromUnit";
            this.cbFromUnit.Size = new System.Drawing.Size(100, 21);
            this.cbFromUnit.TabIndex = 3;
            this.formTranslator1.SetTranslate(this.cbFromUnit, false);
            this.cbFromUnit.SelectedIndexChanged += new System.EventHandler(this.Unit_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(183, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "=";
            this.formTranslator1.SetTranslate(this.label2, false);
            // 
            // lblResult
            // 
            this.lblResult.Location = new System.Drawing.Point(202, 42);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(56, 13);
            this.lblResult.TabIndex = 5;
            this.lblResult.Text = "1";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.formTranslator1.SetTranslate(this.lblResult, false);
            // 
            // cbToUnit
            // 
            this.cbToUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToUnit.FormattingEnabled = true;
            this.cbToUnit.Location = new System.Drawing.Point(264, 39);
            this.cbToUnit.Name = "cbToUnit";
            this.cbToUnit.Size = new System.Drawing.Size(100, 21);
            this.cbToUnit.TabIndex = 6;
            this.formTranslator1.SetTranslate(this.cbToUnit, false);
            this.cbToUnit.SelectedIndexChanged += new System.EventHandler(this.Unit_SelectedIndexChanged);
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.UnitConverter";
            // 
            // UnitConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 72);
            this.Controls.Add(this.cbToUnit);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbFromUnit);
            this.Controls.Add(this.tbInput);
            this.Controls.Add(this.cbUnitGroups);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "UnitConverter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = global::SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.Text.UnitConverter", global::SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Unit Converter");
            this.formTranslator1.SetTranslate(this, true);
            this.Load += new System.EventHandler(this.UnitConverter_Load);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		
		#endregion
    }
}
