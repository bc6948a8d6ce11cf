/*
 * Shows a read-only text value with a unit label to its right, both vertically centred in the
 * control. The Value, Unit and SSPFont setters ignore null and copy what they get into the inner
 * TextBox and Label. RenderControl does the layout and runs from the constructor, from the
 * WidthTextBox setter and on every Resize.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;

namespace SELDALIX.SSP.UserControls
{
  public class TextBoxWithUnitPassive : UserControl
  {
    public TextBoxWithUnitPassive()
    {
        InitializeComponent();
        RenderControl();
    }

    #region Layout


    /// <summary>
    /// Adjust the positions of textbox and label to the size of the control
    /// </summary>
    public void RenderControl()
    {
        // Integer halves of the spare height centre each child; at the default height of 26, a
        // 20-pixel text box sits at y 3.
        int spaceTextBoxLabel = (Height - tbValue.Height) / 2;
        int spaceValueUnit = (Height - lblUnit.Height) / 2;

        // mWidthTextBox starts at 0, so until WidthTextBox is set this gives the text box a width
        // of 0.
        tbValue.Width = mWidthTextBox;

        // Place the control
        tbValue.Location = new Point(0, spaceTextBoxLabel);
        // The label follows the text box after a 2-pixel gap.
        lblUnit.Location = new Point(tbValue.Width + 2, spaceValueUnit);
        lblUnit.TextAlign = ContentAlignment.MiddleLeft;
    }

    #endregion

    private Font mFont;
    
    private string mValue;
    private string mUnit;
    private int mWidthTextBox;

    private IContainer components;
    private TextBox tbValue;
    private Label lblUnit;
    private Color cNotEnabled = Color.LightGray;
    private ToolTip ttWarning = new ToolTip();
    

    #region properties


    public Font SSPFont
    {
        get { return mFont; }
        set
        {
            if (value != null)
            {
                mFont = value;
                tbValue.Font = value;
                lblUnit.Font = value;
            }
        }
    }

    public int WidthTextBox
    {
        get { return mWidthTextBox; }
        set

        {
            // Zero falls back to 50 pixels, and the new width takes effect through RenderControl.
            if (value != 0)
            {
                mWidthTextBox = value;
            }
            else
            {
                mWidthTextBox = 50;
            }

            RenderControl();
        }
    }

    public string Value
    {
        get
        {
            return mValue;
        }
        set
        {
            if (value != null)
            {
                mValue = value;
                tbValue.Text = mValue;
            }
        }
    }

    public string Unit
    {
        get { return mUnit; }
        set { if (value != null) { mUnit = value; lblUnit.Text = mUnit; } }
    }

    public int UnitLabelWidth
    {
        get { return lblUnit.Width; }
        set { lblUnit.Width = value;
              // The text box width becomes the label's left edge plus 6; the next RenderControl
              // call resets it to WidthTextBox.
              tbValue.Width = lblUnit.Left - 9 + 15; }
    }

    #endregion

    /// <summary>
    /// Re-centres the children whenever the control's size changes; this handler is wired up in
    /// InitializeComponent.
    /// </summary>
    void TextBoxWithUnitPassive_Resize(object sender, EventArgs e)
    {
        RenderControl();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.tbValue = new TextBox();
        this.lblUnit = new Label();
        this.SuspendLayout();
        // 
        // tbValue
        // 
        this.tbValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.tbValue.BackColor = Color.White;
        this.tbValue.BorderStyle = BorderStyle.FixedSingle;
        this.tbValue.CausesValidation = false;
        this.tbValue.Location = new Point(3, 3);
        this.tbValue.Name = "tbValue";
        this.tbValue.ReadOnly = true;
        this.tbValue.Size = new Size(100, 20);
        this.tbValue.TabIndex = 5;
        this.tbValue.Text = "Value";
        // 
        // lblUnit
        // 
        this.lblUnit.AutoSize = true;
        this.lblUnit.ForeColor = SystemColors.WindowText;
        this.lblUnit.Location = new Point(111, 7);
        this.lblUnit.Name = "lblUnit";
        this.lblUnit.Size = new Size(35, 13);
        this.lblUnit.TabIndex = 4;
        this.lblUnit.Text = "label1";
        this.lblUnit.TextAlign = ContentAlignment.MiddleRight;
        // 
        // TextBoxWithUnitPassive
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.Controls.Add(this.tbValue);
        this.Controls.Add(this.lblUnit);
        this.Name = "TextBoxWithUnitPassive";
        this.Size = new Size(174, 26);
        this.Resize += new EventHandler(this.TextBoxWithUnitPassive_Resize);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

  }
}
