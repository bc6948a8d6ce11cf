using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Contains the <see cref="FilterDropDownButtons2.CloseClick">close</see> 
    /// and <see cref="FilterDropDownButtons2.SaveFilterClick">save</see> buttons
    /// for a <see cref="FilterDropDownContainer"/> control or for <see cref="ConnImpact.ConnectionImpactForm">Connection Impact form</see> button.
    /// </summary>
    public class FilterDropDownButtons2 : UserControl
    {
        /// <summary>
        /// Owns both ToolTips, so disposing it in Dispose releases them as well.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.ToolTip SaveFilterToolTip;
        private System.Windows.Forms.ToolTip CloseToolTip;

        /// <summary>
        /// Create a new FilterDropDownButtons2.
        /// </summary>
        public FilterDropDownButtons2()
        {
            // The save caption is translated into Settings.Default.WorkingLanguage through
            // FormTranslator, while the close caption and both tooltips are fixed text.
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the <see cref="SaveButton"/> is clicked on.
        /// </summary>
        public event EventHandler SaveFilterClick;

        /// <summary>
        /// Occurs when the <see cref="CloseButton"/> is clicked on.
        /// </summary>
        public event EventHandler CloseClick;

        /// <summary>
        /// Trigger the save filter event.
        /// </summary>
        /// <param name="sender">The save button.</param>
        /// <param name="e">The EventArgs for this event.</param>
        private void btnSaveFilter_Click(object sender, EventArgs e)
        {
            // Without subscribers the click does nothing. The sender passed on is this control,
            // not the button.
            if (SaveFilterClick != null)
                this.SaveFilterClick(this, new EventArgs());
        }

        /// <summary>
        /// Trigger the close event.
        /// </summary>
        /// <param name="sender">The close button.</param>
        /// <param name="e">The EventArgs for this event.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // As with save, nothing happens without subscribers, and the sender is this control.
            if (this.CloseClick != null)
                this.CloseClick(this, System.EventArgs.Empty);
        }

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

        #region Component Designer generated code
        /// <summary>
        /// Initialize the FilterDropDownButtons2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SaveButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SaveFilterToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.CloseToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();

            this.SaveButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.SaveButton.Location = new System.Drawing.Point(0, 0);
            this.SaveButton.MinimumSize = new System.Drawing.Size(125, 23);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(125, 23);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = string.Format("&{0}", FormTranslator.Translate("SELDALIX.SSP.Text.SaveAsDefaultFilter", Settings.Default.WorkingLanguage, "Save as default filter"));
            this.SaveFilterToolTip.SetToolTip(this.SaveButton, "Save filter settings as default preference.");
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.btnSaveFilter_Click);

            this.CloseButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.CloseButton.Location = new System.Drawing.Point(164, 0);
            this.CloseButton.MinimumSize = new System.Drawing.Size(75, 23);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "&Close";
            this.CloseToolTip.SetToolTip(this.CloseButton, "Close the popup.");
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.btnClose_Click);

            this.SaveFilterToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.SaveFilterToolTip.ToolTipTitle = "Filter settings";

            this.CloseToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.CloseToolTip.ToolTipTitle = "Filter settings";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.SaveButton);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 6, 0);
            this.MinimumSize = new System.Drawing.Size(239, 23);
            this.Name = "FilterDropDownButtons2";
            this.Size = new System.Drawing.Size(239, 23);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
