using System;
using System.Windows.Forms;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.DataGridViewInput;

namespace SELDALIX.SSP.UserControls
{
    internal partial class Calculation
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calculation));
            this.panelCalculationWrapper = new System.Windows.Forms.Panel();
            this.pRightPanel = new System.Windows.Forms.Panel();
            this.pResultContainer = new System.Windows.Forms.Panel();
            this.pBottom = new System.Windows.Forms.Panel();
            this.pTechData = new System.Windows.Forms.Panel();
            this.flatTabControl1 = new SELDALIX.SSP.UserControls.FlatTabControl.FlatTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.wbTechdata = new System.Windows.Forms.WebBrowser();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.wbDimdata = new System.Windows.Forms.WebBrowser();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.wbExtradata = new System.Windows.Forms.WebBrowser();
            this.pWarnings = new System.Windows.Forms.Panel();
            this.dgvWarnings = new SELDALIX.SSP.DataGridViewInput.DataGridViewInputs();
            this.cPic = new System.Windows.Forms.DataGridViewImageColumn();
            this.cWarningText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sHorizontal = new SplitterEx();
            this.pTop = new System.Windows.Forms.Panel();
            this.pCalcRes = new System.Windows.Forms.Panel();
            this.pResult = new System.Windows.Forms.Panel();
            this.calculation_Result1 = new Calculation_Result();
            this.sVertical = new SplitterEx();
            this.pInputs = new System.Windows.Forms.Panel();
            this.panelInputsContainer = new System.Windows.Forms.Panel();
            this.calculation_Input_21 = new Calculation_Input();
            this.tslResults = new System.Windows.Forms.ToolStripLabel();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.formTranslator1 = new FormTranslator(this.components);
            this.panelCalculationWrapper.SuspendLayout();
            this.pRightPanel.SuspendLayout();
            this.pResultContainer.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.pTechData.SuspendLayout();
            this.flatTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.pWarnings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).BeginInit();
            this.pTop.SuspendLayout();
            this.pCalcRes.SuspendLayout();
            this.pResult.SuspendLayout();
            this.pInputs.SuspendLayout();
            this.panelInputsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelCalculationWrapper
            // 
            this.panelCalculationWrapper.BackColor = System.Drawing.Color.White;
            this.panelCalculationWrapper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelCalculationWrapper.Controls.Add(this.pRightPanel);
            this.panelCalculationWrapper.Controls.Add(this.sVertical);
            this.panelCalculationWrapper.Controls.Add(this.pInputs);
            this.panelCalculationWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCalculationWrapper.Location = new System.Drawing.Point(0, 0);
            this.panelCalculationWrapper.Name = "panelCalculationWrapper";
            this.panelCalculationWrapper.Size = new System.Drawing.Size(837, 675);
            this.panelCalculationWrapper.TabIndex = 13;
            // 
            // pRightPanel
            // 
            this.pRightPanel.Controls.Add(this.pResultContainer);
            this.pRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pRightPanel.Location = new System.Drawing.Point(363, 0);
            this.pRightPanel.Name = "pRightPanel";
            this.pRightPanel.Size = new System.Drawing.Size(474, 675);
            this.pRightPanel.TabIndex = 16;
            // 
            // pResultContainer
            // 
            this.pResultContainer.BackColor = System.Drawing.Color.White;
            this.pResultContainer.Controls.Add(this.pBottom);
            this.pResultContainer.Controls.Add(this.sHorizontal);
            this.pResultContainer.Controls.Add(this.pTop);
            this.pResultContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pResultContainer.Location = new System.Drawing.Point(0, 0);
            this.pResultContainer.Name = "pResultContainer";
            this.pResultContainer.Size = new System.Drawing.Size(474, 675);
            this.pResultContainer.TabIndex = 15;
            // 
            // pBottom
            // 
            this.pBottom.BackColor = System.Drawing.Color.White;
            this.pBottom.Controls.Add(this.pTechData);
            this.pBottom.Controls.Add(this.pWarnings);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBottom.Location = new System.Drawing.Point(0, 173);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(474, 502);
            this.pBottom.TabIndex = 16;
            // 
            // pTechData
            // 
            this.pTechData.BackColor = System.Drawing.Color.White;
            this.pTechData.Controls.Add(this.flatTabControl1);
            this.pTechData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTechData.Location = new System.Drawing.Point(0, 25);
            this.pTechData.Name = "pTechData";
            this.pTechData.Size = new System.Drawing.Size(474, 477);
            this.pTechData.TabIndex = 13;
            // 
            // flatTabControl1
            // 
            this.flatTabControl1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.flatTabControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.flatTabControl1.Controls.Add(this.tabPage1);
            this.flatTabControl1.Controls.Add(this.tabPage2);
            this.flatTabControl1.Controls.Add(this.tabPage3);
            this.flatTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flatTabControl1.Location = new System.Drawing.Point(0, 0);
            this.flatTabControl1.myBackColor = System.Drawing.Color.White;
            this.flatTabControl1.Name = "flatTabControl1";
            this.flatTabControl1.SelectedIndex = 0;
            this.flatTabControl1.Size = new System.Drawing.Size(474, 477);
            this.flatTabControl1.TabIndex = 1;
            this.formTranslator1.SetTranslate(this.flatTabControl1, true);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.wbTechdata);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(474, 454);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Technical Data";
            // 
            // wbTechdata
            // 
            this.wbTechdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbTechdata.IsWebBrowserContextMenuEnabled = false;
            this.wbTechdata.Location = new System.Drawing.Point(0, 0);
            this.wbTechdata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbTechdata.Name = "wbTechdata";
            this.wbTechdata.ScriptErrorsSuppressed = true;
            this.wbTechdata.Size = new System.Drawing.Size(474, 454);
            this.wbTechdata.TabIndex = 0;
            this.wbTechdata.WebBrowserShortcutsEnabled = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.White;
            this.tabPage2.Controls.Add(this.wbDimdata);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(474, 73);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Dimensional Data";
            // 
            // wbDimdata
            // 
            this.wbDimdata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbDimdata.IsWebBrowserContextMenuEnabled = false;
            this.wbDimdata.Location = new System.Drawing.Point(0, 0);
            this.wbDimdata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbDimdata.Name = "wbDimdata";
            this.wbDimdata.ScriptErrorsSuppressed = true;
            this.wbDimdata.Size = new System.Drawing.Size(474, 73);
            this.wbDimdata.TabIndex = 1;
            this.wbDimdata.WebBrowserShortcutsEnabled = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.White;
            this.tabPage3.Controls.Add(this.wbExtradata);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(474, 73);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Totals";
            // 
            // wbExtradata
            // 
            this.wbExtradata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbExtradata.IsWebBrowserContextMenuEnabled = false;
            this.wbExtradata.Location = new System.Drawing.Point(0, 0);
            this.wbExtradata.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbExtradata.Name = "wbExtradata";
            this.wbExtradata.ScriptErrorsSuppressed = true;
            this.wbExtradata.Size = new System.Drawing.Size(474, 73);
            this.wbExtradata.TabIndex = 1;
            this.wbExtradata.WebBrowserShortcutsEnabled = false;
            // 
            // pWarnings
            // 
            this.pWarnings.BackColor = System.Drawing.Color.Silver;
            this.pWarnings.Controls.Add(this.dgvWarnings);
            this.pWarnings.Dock = System.Windows.Forms.DockStyle.Top;
            this.pWarnings.Location = new System.Drawing.Point(0, 0);
            this.pWarnings.Name = "pWarnings";
            this.pWarnings.Size = new System.Drawing.Size(474, 25);
            this.pWarnings.TabIndex = 11;
            this.pWarnings.Visible = false;
            // 
            // dgvWarnings
            // 
            this.dgvWarnings.AllowUserToAddRows = false;
            this.dgvWarnings.AllowUserToDeleteRows = false;
            this.dgvWarnings.AllowUserToResizeColumns = false;
            this.dgvWarnings.AllowUserToResizeRows = false;
            this.dgvWarnings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvWarnings.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvWarnings.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvWarnings.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvWarnings.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWarnings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvWarnings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWarnings.ColumnHeadersVisible = false;
            this.dgvWarnings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cPic,
            this.cWarningText});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Red;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWarnings.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWarnings.GridColor = System.Drawing.Color.WhiteSmoke;
            this.dgvWarnings.Location = new System.Drawing.Point(0, 0);
            this.dgvWarnings.MultiSelect = false;
            this.dgvWarnings.Name = "dgvWarnings";
            this.dgvWarnings.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWarnings.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvWarnings.RowHeadersVisible = false;
            this.dgvWarnings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvWarnings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvWarnings.ShowCellErrors = false;
            this.dgvWarnings.ShowEditingIcon = false;
            this.dgvWarnings.ShowRowErrors = false;
            this.dgvWarnings.Size = new System.Drawing.Size(474, 25);
            this.dgvWarnings.TabIndex = 26;
            this.formTranslator1.SetTranslate(this.dgvWarnings, true);
            this.dgvWarnings.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWarnings_CellClick);
            this.dgvWarnings.MouseHover += new System.EventHandler(this.dgvWarnings_MouseHover);
            // 
            // cPic
            // 
            this.cPic.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cPic.HeaderText = "";
            this.cPic.Name = "cPic";
            this.cPic.ReadOnly = true;
            this.cPic.Width = 20;
            // 
            // cWarningText
            // 
            this.cWarningText.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cWarningText.HeaderText = "";
            this.cWarningText.Name = "cWarningText";
            this.cWarningText.ReadOnly = true;
            // 
            // sHorizontal
            // 
            this.sHorizontal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(186)))), ((int)(((byte)(192)))));
            this.sHorizontal.Dock = System.Windows.Forms.DockStyle.Top;
            this.sHorizontal.Location = new System.Drawing.Point(0, 172);
            this.sHorizontal.Name = "sHorizontal";
            this.sHorizontal.Size = new System.Drawing.Size(474, 1);
            this.sHorizontal.TabIndex = 17;
            this.sHorizontal.TabStop = false;
            this.formTranslator1.SetTranslate(this.sHorizontal, true);
            // 
            // pTop
            // 
            this.pTop.BackColor = System.Drawing.Color.Silver;
            this.pTop.Controls.Add(this.pCalcRes);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(474, 172);
            this.pTop.TabIndex = 15;
            // 
            // pCalcRes
            // 
            this.pCalcRes.BackColor = System.Drawing.Color.Transparent;
            this.pCalcRes.Controls.Add(this.pResult);
            this.pCalcRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pCalcRes.Location = new System.Drawing.Point(0, 0);
            this.pCalcRes.Name = "pCalcRes";
            this.pCalcRes.Size = new System.Drawing.Size(474, 172);
            this.pCalcRes.TabIndex = 12;
            // 
            // pResult
            // 
            this.pResult.Controls.Add(this.calculation_Result1);
            this.pResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pResult.Location = new System.Drawing.Point(0, 0);
            this.pResult.Name = "pResult";
            this.pResult.Size = new System.Drawing.Size(474, 172);
            this.pResult.TabIndex = 13;
            // 
            // calculation_Result1
            // 
            this.calculation_Result1.BackColor = System.Drawing.Color.Transparent;
            this.calculation_Result1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.calculation_Result1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.calculation_Result1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calculation_Result1.Location = new System.Drawing.Point(0, 0);
            this.calculation_Result1.Margin = new System.Windows.Forms.Padding(0);
            this.calculation_Result1.Name = "calculation_Result1";
            this.calculation_Result1.ShowParallel = false;
            this.calculation_Result1.Size = new System.Drawing.Size(474, 172);
            this.calculation_Result1.TabIndex = 3;
            this.calculation_Result1.Tag = "";
            this.calculation_Result1.OnQuoteCreate += new Calculation_Result.OnQuoteCreateHandler(this.calculation_Result1_OnQuoteCreate);
            this.calculation_Result1.OnAddToBasket += new Calculation_Result.OnAddToBasketHandler(this.calculation_Result1_OnAddToBasket);
            // 
            // sVertical
            // 
            this.sVertical.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(186)))), ((int)(((byte)(192)))));
            this.sVertical.Location = new System.Drawing.Point(362, 0);
            this.sVertical.Name = "sVertical";
            this.sVertical.Size = new System.Drawing.Size(1, 675);
            this.sVertical.TabIndex = 14;
            this.sVertical.TabStop = false;
            this.formTranslator1.SetTranslate(this.sVertical, true);
            // 
            // pInputs
            // 
            this.pInputs.Controls.Add(this.panelInputsContainer);
            this.pInputs.Dock = System.Windows.Forms.DockStyle.Left;
            this.pInputs.Location = new System.Drawing.Point(0, 0);
            this.pInputs.Name = "pInputs";
            this.pInputs.Size = new System.Drawing.Size(362, 675);
            this.pInputs.TabIndex = 11;
            // 
            // panelInputsContainer
            // 
            this.panelInputsContainer.BackColor = System.Drawing.Color.Silver;
            this.panelInputsContainer.Controls.Add(this.calculation_Input_21);
            this.panelInputsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInputsContainer.Location = new System.Drawing.Point(0, 0);
            this.panelInputsContainer.Name = "panelInputsContainer";
            this.panelInputsContainer.Size = new System.Drawing.Size(362, 675);
            this.panelInputsContainer.TabIndex = 9;
            // 
            // calculation_Input_21
            // 
            this.calculation_Input_21.AutoSize = true;
            this.calculation_Input_21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.calculation_Input_21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.calculation_Input_21.Location = new System.Drawing.Point(0, 0);
            this.calculation_Input_21.MinSize = new System.Drawing.Size(0, 0);
            this.calculation_Input_21.Name = "calculation_Input_21";
            this.calculation_Input_21.Padding = new System.Windows.Forms.Padding(1);
            this.calculation_Input_21.Size = new System.Drawing.Size(362, 675);
            this.calculation_Input_21.TabIndex = 7;
            // 
            // tslResults
            // 
            this.tslResults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslResults.ForeColor = System.Drawing.Color.DimGray;
            this.tslResults.Name = "tslResults";
            this.tslResults.Size = new System.Drawing.Size(49, 21);
            this.tslResults.Text = "Results";
            this.formTranslator1.SetTranslate(this.tslResults, true);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.formTranslator1.SetTranslate(this.printPreviewDialog1, true);
            this.printPreviewDialog1.Visible = false;
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.UserControls.CalculationMethod";
            // 
            // Calculation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelCalculationWrapper);
            this.Name = "Calculation";
            this.Size = new System.Drawing.Size(837, 675);
            this.panelCalculationWrapper.ResumeLayout(false);
            this.pRightPanel.ResumeLayout(false);
            this.pResultContainer.ResumeLayout(false);
            this.pBottom.ResumeLayout(false);
            this.pTechData.ResumeLayout(false);
            this.flatTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.pWarnings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWarnings)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pCalcRes.ResumeLayout(false);
            this.pResult.ResumeLayout(false);
            this.pInputs.ResumeLayout(false);
            this.panelInputsContainer.ResumeLayout(false);
            this.panelInputsContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelCalculationWrapper;
        private System.Windows.Forms.Panel panelInputsContainer;
        internal Calculation_Input calculation_Input_21;
        private FormTranslator formTranslator1;
        internal Calculation_Result calculation_Result1;
        private System.Windows.Forms.Panel pWarnings;
        private System.Windows.Forms.Panel pResult;
        private SplitterEx sVertical;
        private System.Windows.Forms.Panel pTechData;
        private System.Windows.Forms.Panel pCalcRes;
        private System.Windows.Forms.Panel pInputs;
        private System.Windows.Forms.Panel pRightPanel;
        private System.Windows.Forms.WebBrowser wbTechdata;
        private System.Windows.Forms.ToolStripLabel tslResults;
        private System.Windows.Forms.Panel pResultContainer;
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Panel pBottom;
        private SplitterEx sHorizontal;
        private SELDALIX.SSP.DataGridViewInput.DataGridViewInputs dgvWarnings;
        private System.Windows.Forms.DataGridViewImageColumn cPic;
        private System.Windows.Forms.DataGridViewTextBoxColumn cWarningText;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private SELDALIX.SSP.UserControls.FlatTabControl.FlatTabControl flatTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.WebBrowser wbDimdata;
        private System.Windows.Forms.WebBrowser wbExtradata;
    }
}
