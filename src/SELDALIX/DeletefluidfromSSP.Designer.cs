namespace SELDALIX
{
    partial class DeletefluidfromSSP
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDelete = new System.Windows.Forms.Button();
            this.listviewDeleteFluid = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.Availablefluidslabel = new System.Windows.Forms.Label();
            this.SelectallFluidsCheckbox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(296, 383);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // listviewDeleteFluid
            // 
            this.listviewDeleteFluid.CheckBoxes = true;
            this.listviewDeleteFluid.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listviewDeleteFluid.Location = new System.Drawing.Point(1, 0);
            this.listviewDeleteFluid.Name = "listviewDeleteFluid";
            this.listviewDeleteFluid.Size = new System.Drawing.Size(387, 377);
            this.listviewDeleteFluid.TabIndex = 5;
            this.listviewDeleteFluid.UseCompatibleStateImageBehavior = false;
            this.listviewDeleteFluid.View = System.Windows.Forms.View.Details;
            this.listviewDeleteFluid.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listviewDeleteFluid_ItemCheck);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "       Select All Fluids";
            this.columnHeader1.Width = 1000;
            // 
            // Availablefluidslabel
            // 
            this.Availablefluidslabel.AutoSize = true;
            this.Availablefluidslabel.Location = new System.Drawing.Point(12, 388);
            this.Availablefluidslabel.Name = "Availablefluidslabel";
            this.Availablefluidslabel.Size = new System.Drawing.Size(100, 13);
            this.Availablefluidslabel.TabIndex = 6;
            this.Availablefluidslabel.Text = "Available user fluids";
            // 
            // SelectallFluidsCheckbox
            // 
            this.SelectallFluidsCheckbox.AutoSize = true;
            this.SelectallFluidsCheckbox.Location = new System.Drawing.Point(8, 8);
            this.SelectallFluidsCheckbox.Name = "SelectallFluidsCheckbox";
            this.SelectallFluidsCheckbox.Size = new System.Drawing.Size(15, 14);
            this.SelectallFluidsCheckbox.TabIndex = 7;
            this.SelectallFluidsCheckbox.UseVisualStyleBackColor = true;
            this.SelectallFluidsCheckbox.CheckedChanged += new System.EventHandler(this.SelectallFluidsCheckbox_CheckedChanged_1);
            // 
            // DeletefluidfromSSP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(383, 414);
            this.Controls.Add(this.SelectallFluidsCheckbox);
            this.Controls.Add(this.Availablefluidslabel);
            this.Controls.Add(this.listviewDeleteFluid);
            this.Controls.Add(this.btnDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeletefluidfromSSP";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete My Fluid";
            this.Load += new System.EventHandler(this.DeletefluidfromSSP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ListView listviewDeleteFluid;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label Availablefluidslabel;
        private System.Windows.Forms.CheckBox SelectallFluidsCheckbox;
    }
}
