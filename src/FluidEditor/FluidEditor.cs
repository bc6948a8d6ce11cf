/*
 * Main editor window that hosts a FluidEditorCtrl filling its client area and asks the user to
 * confirm before it closes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALIX.SSP.FluidEditor
{
	/// <summary>
	/// FluidEditor GUI.
	/// </summary>
	internal class FluidEditor : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private SELDALIX.SSP.FluidEditor.FluidEditorCtrl fluidEditorCtrl11;
        private SELDALIX.SSP.FormTranslator formTranslator1;

		public FluidEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Any answer other than Yes cancels the close, so the form stays open.
		/// </summary>
		private void FluidEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Yes is the default button, so pressing Enter confirms the close; the question text
            // comes from FormTranslator in the working language.
            DialogResult result = MessageBox.Show(FormTranslator.Translate(@"SELDALIX.SSP.Fluids.CloseFluidEditor", Properties.Settings.Default.WorkingLanguage, "Do you want to close the Fluid Editor ?"), @"SSP Fluid Editor", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes) 
			{
				e.Cancel = false;
			}
			else
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The editor control is a child in Controls, so the base Dispose releases it; components
		/// only holds the translator.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluidEditor));
            this.fluidEditorCtrl11 = new SELDALIX.SSP.FluidEditor.FluidEditorCtrl();
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // fluidEditorCtrl11
            // 
            this.fluidEditorCtrl11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fluidEditorCtrl11.Location = new System.Drawing.Point(0, 0);
            this.fluidEditorCtrl11.Name = "fluidEditorCtrl11";
            this.fluidEditorCtrl11.Size = new System.Drawing.Size(756, 713);
            this.fluidEditorCtrl11.TabIndex = 0;
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.FluidEditor.FluidEditor";
            // 
            // FluidEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 713);
            this.Controls.Add(this.fluidEditorCtrl11);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(637, 726);
            this.Name = "FluidEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SSP-FluidEditor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FluidEditor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
