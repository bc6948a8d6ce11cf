using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.ErrorHandling;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    partial class PressureFlowGraphControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PressureFlowGraphControl));
            this.tblLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tsGraph = new System.Windows.Forms.ToolStrip();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tscmbBxPlot = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.ZedGraphControl = new SELDALIX.SSP.User_Interface.SSPZedGraph.SSPZedGraphControl();
            this.lblPlotInfo = new System.Windows.Forms.Label();
            this.tblLayout.SuspendLayout();
            this.tsGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblLayout
            // 
            this.tblLayout.ColumnCount = 1;
            this.tblLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 422F));
            this.tblLayout.Controls.Add(this.tsGraph, 0, 0);
            this.tblLayout.Controls.Add(this.ZedGraphControl, 0, 1);
            this.tblLayout.Controls.Add(this.lblPlotInfo, 0, 2);
            this.tblLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayout.Location = new System.Drawing.Point(0, 0);
            this.tblLayout.Name = "tblLayout";
            this.tblLayout.RowCount = 3;
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tblLayout.Size = new System.Drawing.Size(420, 451);
            this.tblLayout.TabIndex = 0;
            // 
            // tsGraph
            // 
            this.tsGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tsGraph.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbCopy,
            this.tsbSaveAs,
            this.tsbPrint,
            this.toolStripSeparator1,
            this.tscmbBxPlot,
            this.toolStripSeparator2,
            this.tsbZoomOut,
            this.tsbRestore});
            this.tsGraph.Location = new System.Drawing.Point(0, 0);
            this.tsGraph.Name = "tsGraph";
            this.tsGraph.Size = new System.Drawing.Size(422, 30);
            this.tsGraph.TabIndex = 0;
            this.tsGraph.Text = "toolStrip1";
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = global::SELDALIX.SSP.Properties.Resources.copy;
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 27);
            this.tsbCopy.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Copy", Settings.Default.WorkingLanguage, "Copy");
            this.tsbCopy.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Text.CopyGraphToClipboard", Settings.Default.WorkingLanguage, "Copy graph to clipboard");
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveAs.Image = global::SELDALIX.SSP.Properties.Resources.Save;
            this.tsbSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Size = new System.Drawing.Size(23, 27);
            this.tsbSaveAs.Text = "Save As";
            this.tsbSaveAs.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Text.SaveGraphAs", Settings.Default.WorkingLanguage, "Save graph As");
            this.tsbSaveAs.Click += new System.EventHandler(this.tsbSaveAs_Click);
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPrint.Image = global::SELDALIX.SSP.Properties.Resources.Print;
            this.tsbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Size = new System.Drawing.Size(23, 27);
            this.tsbPrint.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Print", Settings.Default.WorkingLanguage, "Print");
            this.tsbPrint.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Text.PrintGraph", Settings.Default.WorkingLanguage, "Print graph");
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // tscmbBxPlot
            // 
            this.tscmbBxPlot.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.tscmbBxPlot.Name = "tscmbBxPlot";
            this.tscmbBxPlot.Size = new System.Drawing.Size(150, 30);
            this.tscmbBxPlot.SelectedIndexChanged += new System.EventHandler(this.tscmbBxPlot_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 30);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tsbZoomOut.Image")));
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(66, 27);
            this.tsbZoomOut.Text = "Zoom Out";
            this.tsbZoomOut.Visible = false;
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // tsbRestore
            // 
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRestore.Image = global::SELDALIX.SSP.Properties.Resources.Restore;
            this.tsbRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Size = new System.Drawing.Size(23, 27);
            this.tsbRestore.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Restore", Settings.Default.WorkingLanguage, "Restore");
            this.tsbRestore.ToolTipText = "Set scale to default";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // ZedGraphControl
            // 
            this.ZedGraphControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ZedGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ZedGraphControl.Location = new System.Drawing.Point(3, 33);
            this.ZedGraphControl.Name = "ZedGraphControl";
            this.ZedGraphControl.ScrollGrace = 0D;
            this.ZedGraphControl.ScrollMaxX = 0D;
            this.ZedGraphControl.ScrollMaxY = 0D;
            this.ZedGraphControl.ScrollMaxY2 = 0D;
            this.ZedGraphControl.ScrollMinX = 0D;
            this.ZedGraphControl.ScrollMinY = 0D;
            this.ZedGraphControl.ScrollMinY2 = 0D;
            this.ZedGraphControl.Size = new System.Drawing.Size(416, 388);
            this.ZedGraphControl.TabIndex = 1;
            // 
            // lblPlotInfo
            // 
            this.lblPlotInfo.AutoSize = true;
            this.lblPlotInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPlotInfo.Location = new System.Drawing.Point(3, 424);
            this.lblPlotInfo.Name = "lblPlotInfo";
            this.lblPlotInfo.Size = new System.Drawing.Size(416, 27);
            this.lblPlotInfo.TabIndex = 2;
            // 
            // PressureFlowGraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tblLayout);
            this.Name = "PressureFlowGraphControl";
            this.Size = new System.Drawing.Size(420, 451);
            this.tblLayout.ResumeLayout(false);
            this.tblLayout.PerformLayout();
            this.tsGraph.ResumeLayout(false);
            this.tsGraph.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblLayout;
        private SELDALIX.SSP.User_Interface.SSPZedGraph.SSPZedGraphControl ZedGraphControl;
        private System.Windows.Forms.ToolStrip tsGraph;
        private System.Windows.Forms.ToolStripButton tsbCopy;
        private System.Windows.Forms.ToolStripButton tsbSaveAs;
        private System.Windows.Forms.ToolStripButton tsbPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox tscmbBxPlot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.Label lblPlotInfo;
    }
}
