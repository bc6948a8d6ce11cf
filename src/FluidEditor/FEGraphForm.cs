/*
 * A window that fills itself with a FluidEditorGraph built from the given plot items and data. If
 * building the graph throws, the error is shown in a message box and the form still opens, only
 * without the graph.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALIX.SSP.FluidEditor
{
	internal class FEGraphForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private FormTranslator formTranslator1;

		public FEGraphForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Designer setup runs first, so the graph is added after the translator and layout exist.
		/// </summary>
		public FEGraphForm(string[] PlotItems, ArrayList UDFPlotData, FluidEditorCtrl.UDFInfo udfInfo)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			try
			{
				// Dock fill makes the graph resize with the window.
				FluidEditorGraph TempPlot = new FluidEditorGraph(PlotItems, UDFPlotData, udfInfo);
				TempPlot.Dock = DockStyle.Fill;
				this.Controls.Add(TempPlot);
			}
			catch(Exception ex)
			{
				// The message box caption is looked up through FormTranslator in the working
				// language, and the error text itself is shown as given.
				MessageBox.Show( "Error: FEGraphForm\n" + ex.Message, FormTranslator.Translate(@"SELDALIX.SSP.Fluids.FluidEditor", Properties.Settings.Default.WorkingLanguage, @"Fluid Editor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Disposing components also releases the translator, which was created inside that
		/// container.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FEGraphForm));
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.FluidEditor.FEGraphForm";
            // 
            // FEGraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 534);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FEGraphForm";
            this.Text = "Plotting";
            this.formTranslator1.SetTranslate(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
