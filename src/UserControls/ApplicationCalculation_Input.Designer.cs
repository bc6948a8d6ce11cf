using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using SELDALIX.SSP.Exchangers;
using SELDALIX.SSP.UserControls.ESEERPartLoad;

namespace SELDALIX.SSP.UserControls
{
    partial class ApplicationCalculation_Input
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationCalculation_Input));
            this.inputErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ilFluidIcons = new System.Windows.Forms.ImageList(this.components);
            this.pInputsTop = new System.Windows.Forms.FlowLayoutPanel();
            this.scInputs = new System.Windows.Forms.SplitContainer();
            this.flowLPGroupInputs = new System.Windows.Forms.FlowLayoutPanel();
            this.panelFlowTop = new System.Windows.Forms.Panel();
            this.panelTopWrapper = new System.Windows.Forms.Panel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.inputErrorProvider)).BeginInit();
            this.scInputs.Panel1.SuspendLayout();
            this.scInputs.SuspendLayout();
            this.flowLPGroupInputs.SuspendLayout();
            this.panelTopWrapper.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputErrorProvider
            // 
            this.inputErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.inputErrorProvider.ContainerControl = this;
            this.inputErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("inputErrorProvider.Icon")));
            // 
            // ilFluidIcons
            // 
            this.ilFluidIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilFluidIcons.ImageStream")));
            this.ilFluidIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilFluidIcons.Images.SetKeyName(0, "Fluid");
            this.ilFluidIcons.Images.SetKeyName(1, "FluidFamily");
            this.ilFluidIcons.Images.SetKeyName(2, "");
            this.ilFluidIcons.Images.SetKeyName(3, "");
            this.ilFluidIcons.Images.SetKeyName(4, "");
            this.ilFluidIcons.Images.SetKeyName(5, "");
            this.ilFluidIcons.Images.SetKeyName(6, "");
            this.ilFluidIcons.Images.SetKeyName(7, "");
            this.ilFluidIcons.Images.SetKeyName(8, "");
            this.ilFluidIcons.Images.SetKeyName(9, "");
            this.ilFluidIcons.Images.SetKeyName(10, "");
            this.ilFluidIcons.Images.SetKeyName(11, "");
            this.ilFluidIcons.Images.SetKeyName(12, "");
            this.ilFluidIcons.Images.SetKeyName(13, "");
            this.ilFluidIcons.Images.SetKeyName(14, "");
            this.ilFluidIcons.Images.SetKeyName(15, "");
            this.ilFluidIcons.Images.SetKeyName(16, "");
            this.ilFluidIcons.Images.SetKeyName(17, "");
            this.ilFluidIcons.Images.SetKeyName(18, "");
            // 
            // pInputsTop
            // 
            this.pInputsTop.AutoSize = true;
            this.pInputsTop.BackColor = System.Drawing.Color.Transparent;
            this.pInputsTop.Location = new System.Drawing.Point(223, 0);
            this.pInputsTop.Name = "pInputsTop";
            this.pInputsTop.Size = new System.Drawing.Size(20, 0);
            this.pInputsTop.TabIndex = 1;
            this.pInputsTop.WrapContents = false;
            // 
            // scInputs
            // 
            this.scInputs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scInputs.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.scInputs.IsSplitterFixed = true;
            this.scInputs.Location = new System.Drawing.Point(0, 0);
            this.scInputs.Name = "scInputs";
            this.scInputs.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scInputs.Panel1
            // 
            this.scInputs.Panel1.AutoScroll = true;
            this.scInputs.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.scInputs.Panel1.Controls.Add(this.flowLPGroupInputs);
            this.scInputs.Panel1.Controls.Add(this.panelTopWrapper);
            this.scInputs.Panel1.Click += new System.EventHandler(this.validateInputs);
            this.scInputs.Panel1.Leave += new System.EventHandler(this.validateInputs);
            // 
            // scInputs.Panel2
            // 
            this.scInputs.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.scInputs.Panel2.Click += new System.EventHandler(this.validateInputs);
            this.scInputs.Panel2.Leave += new System.EventHandler(this.validateInputs);
            this.scInputs.Panel2MinSize = 30;
            this.scInputs.Size = new System.Drawing.Size(437, 500);
            this.scInputs.SplitterDistance = 466;
            this.scInputs.TabIndex = 2;
            // 
            // flowLPGroupInputs
            // 
            this.flowLPGroupInputs.AutoSize = true;
            this.flowLPGroupInputs.Controls.Add(this.panelFlowTop);
            this.flowLPGroupInputs.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLPGroupInputs.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLPGroupInputs.Location = new System.Drawing.Point(0, 3);
            this.flowLPGroupInputs.Name = "flowLPGroupInputs";
            this.flowLPGroupInputs.Size = new System.Drawing.Size(437, 0);
            this.flowLPGroupInputs.TabIndex = 4;
            this.flowLPGroupInputs.WrapContents = false;
            // 
            // panelFlowTop
            // 
            this.panelFlowTop.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelFlowTop.Location = new System.Drawing.Point(0, 0);
            this.panelFlowTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelFlowTop.Name = "panelFlowTop";
            this.panelFlowTop.Size = new System.Drawing.Size(200, 0);
            this.panelFlowTop.TabIndex = 0;
            // 
            // panelTopWrapper
            // 
            this.panelTopWrapper.AutoSize = true;
            this.panelTopWrapper.Controls.Add(this.pInputsTop);
            this.panelTopWrapper.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopWrapper.Location = new System.Drawing.Point(0, 0);
            this.panelTopWrapper.Name = "panelTopWrapper";
            this.panelTopWrapper.Size = new System.Drawing.Size(437, 3);
            this.panelTopWrapper.TabIndex = 3;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem1.Text = "Technical Data";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem2.Text = "Dimensions";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem3.Text = "Quotation";
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.UserControls.ApplicationCalculation_Input";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(153, 48);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // ApplicationCalculation_Input
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.Controls.Add(this.scInputs);
            this.DoubleBuffered = true;
            this.Name = "ApplicationCalculation_Input";
            this.Size = new System.Drawing.Size(437, 500);
            this.Resize += new System.EventHandler(this.Calculation_Input_2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.inputErrorProvider)).EndInit();
            this.scInputs.Panel1.ResumeLayout(false);
            this.scInputs.Panel1.PerformLayout();
            this.scInputs.ResumeLayout(false);
            this.flowLPGroupInputs.ResumeLayout(false);
            this.panelTopWrapper.ResumeLayout(false);
            this.panelTopWrapper.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ErrorProvider inputErrorProvider;
        private System.Windows.Forms.ImageList ilFluidIcons;
        private FlowLayoutPanel pInputsTop;
        private SplitContainer scInputs;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private Panel panelTopWrapper;
        private FormTranslator formTranslator1;
        private FlowLayoutPanel flowLPGroupInputs;
        private Panel panelFlowTop;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem helpToolStripMenuItem;

    }
}
