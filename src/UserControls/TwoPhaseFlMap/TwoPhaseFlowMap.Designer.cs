using SELDALIX.SSP.UserControls.ConnImpact;
using SELDALIX.SSP.User_Interface.SSPZedGraph;

namespace SELDALIX.SSP.UserControls.TwoPhaseFlMap {
    partial class TwoPhaseFlowMap {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {

            this.components = new System.ComponentModel.Container();
            this.TwoPhaseFlowMapToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.zedGraphControl1 = new SSPZedGraphControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblComment = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TwoPhaseFlowMapToolTip
            // 
            this.TwoPhaseFlowMapToolTip.AutoPopDelay = 10000;
            this.TwoPhaseFlowMapToolTip.InitialDelay = 500;
            this.TwoPhaseFlowMapToolTip.ReshowDelay = 100;
            this.TwoPhaseFlowMapToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.TwoPhaseFlowMapToolTip.ToolTipTitle = "Mouse navigation commands";
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.BackColor = System.Drawing.SystemColors.Control;
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Location = new System.Drawing.Point(3, 3);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new System.Drawing.Size(315, 261);
            this.zedGraphControl1.TabIndex = 1;
            this.TwoPhaseFlowMapToolTip.SetToolTip(this.zedGraphControl1, "Mouse wheel: Zoom in to graph.\r\nLeft klick mouse and drag: Zoom in to an area of " +
                    "the graph. \r\nCtrl+left klick(hold) mouse: Pan around in the graph.\r\nRight klick" +
                    " mouse button: Undo zoom/pan.");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.zedGraphControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblComment, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(27, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(321, 281);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblComment.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComment.Location = new System.Drawing.Point(3, 267);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(315, 14);
            this.lblComment.TabIndex = 2;
            this.lblComment.Text = "SELDALIX recommend Froth and Bubble flow";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TwoPhaseFlowMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TwoPhaseFlowMap";
            this.Size = new System.Drawing.Size(377, 296);
            this.Load += new System.EventHandler(this.TwoPhaseFlowMap_Load);
            this.Resize += new System.EventHandler(this.TwoPhaseFlowMap_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ToolTip TwoPhaseFlowMapToolTip;
        private SSPZedGraphControl zedGraphControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblComment;
    }
}
