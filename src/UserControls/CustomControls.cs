using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;

using Microsoft.Win32;
using System.Xml.XPath;

namespace SELDALIX.SSP.UserControls
{
  public class TabWithClose : System.Windows.Forms.TabControl // To get the close button on the tabpage
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ImageList imageList1;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabWithClose));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "crossactive");
      this.imageList1.Images.SetKeyName(1, "crosspassive");
      // 
      // TabWithClose
      // 
      this.ResumeLayout(false);

    }//end of the initialize component
  }//end of the tab with close button class

  public class ToolStripEx : ToolStrip
  {
    //member variables
    private Color _bottomBorderColor1 = Color.Transparent;
    private Color _bottomBorderColor2 = Color.Transparent;

    [Browsable(true)]
    [DefaultValue("Transparent")]
    public Color BottomBorderColor1
    {
      get { return _bottomBorderColor1; }
      set 
      {
        _bottomBorderColor1 = value;
        //to refresh any event of any control we get the invalidate event to get refreshed by the updated.
        this.Invalidate();
      }
    }
    [DefaultValue("Transparent")]
    [Browsable(true)]
    public Color BottomBorderColor2
    {
      get { return _bottomBorderColor2; }
      set
      {
        _bottomBorderColor2 = value;
        this.Invalidate();
      }
    }

    protected override void OnPaint(PaintEventArgs e) 
    {
      base.OnPaint(e);
      SolidBrush b = new SolidBrush(BottomBorderColor1);//Brush to make the solid border.
      Pen c = new Pen(b);//Pen only provides the ability to draw a border (note the DrawLine method in the next line).
      // The two lines form a two-pixel border on the bottom two rows, drawn after base.OnPaint so
      // they sit on top of the normal toolbar painting. For Height 25, colour 1 goes on row 23 and
      // colour 2 on row 24.
      e.Graphics.DrawLine(c, 0, this.Height - 2, this.Width, this.Height - 2);//This line will be drawn at one pixel above the bottom of the toolbar.
      b.Dispose();//This is to get rid of objects from the heap that are no longer needed.
      b = new SolidBrush(BottomBorderColor2);//Reuse brush for second color; to make the second color border in the toolstrip.
      // Drawing to Width rather than Width - 1 is harmless because GDI+ clips to the control.
      e.Graphics.DrawLine(new Pen(b), 0, this.Height - 1, this.Width, this.Height - 1);//The second line is drawn at the bottom of the toolbar. With the first line slightly above this line, we have two lines of different colors with no space between them.
      b.Dispose();//This is to get rid of objects from the heap that are no longer needed.
    }//end of onpaint function; paints the outline of the custom bottom colored toolbar.
  }//end of the toolstripex.

  //toool strip split button with bool CHECKED
  public class ToolStripSplitButtonEx : ToolStripSplitButton
  {
    
    private bool bSelected;//the check in the drop down menu item
    /// <summary>
    /// CheckedChanged is raised only when the value actually changes. Assigning the current value
    /// again raises nothing.
    /// </summary>
    public bool Checked { get { return bSelected; } set { if (bSelected != value) { bSelected = value; if (CheckedChanged != null) { CheckedChanged(this, new EventArgs()); } } } }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      // The check state and image flip only while Pressed is false. In every case the button still
      // repaints.
      if (this.Pressed == false)
      {
        if (this.Checked)
        {
          // Checked is set before the image, so CheckedChanged handlers still see the previous
          // image.
          this.Checked = false;
          this.Image = SELDALIX.SSP.Properties.Resources.CheckBoxGreen_Unchecked;
        }
        else
        {
          this.Checked = true;
          this.Image = SELDALIX.SSP.Properties.Resources.CheckBoxGreen_Checked;
        }
      }
      this.Invalidate();
    }
    /// <summary>
    /// Event that is raised when the Checked property has changed.
    /// </summary>
    public event EventHandler CheckedChanged;
  }// end of button split button.

  /// <summary>
  /// Created to Toggle the Toolstrip button status
  /// </summary>
  public class ToolStripSplitButtonToggle : ToolStripSplitButton
  {
    public event EventHandler ToggledChanged;
    
    #region M_variables

    private bool	m_bToggel				= false;

    private Image	m_ToggledImage			= null;

    #endregion

    #region Properties

    [Browsable(true), Description("Property to get and set toggle mode.")]
    public bool Toggled
    {
      get { return m_bToggel; }
      set
      {
        if(m_bToggel != value)
        {
          m_bToggel = value;

          if(ToggledChanged != null)
          {
            ToggledChanged(this, new EventArgs());
          }
        }
      }
    }

    [Browsable(true), Description("Property to set the image to use when button is in toggled mode.")]
    public Image ToggledImage
    {
      get{ return m_ToggledImage; }
      set{ m_ToggledImage = value; }
    }

    private Image m_DefaultImage = null;
    [Browsable(true), Description("Property to set the image to use when button is in toggled mode.")]
    public Image DefaultImage
    {
      get { return m_DefaultImage; }
      set { m_DefaultImage = value; }
    }

    #endregion

    #region Control specific behaviour
    public void ResetToggle()
    {
      // This writes the field directly, so ToggledChanged is not raised. Only a button click
      // raises it.
      m_bToggel = false;
      // A null image leaves whatever image the button currently shows.
      if (m_DefaultImage != null)
      {
        this.Image = m_DefaultImage;
      }
      this.Invalidate();
    }
    public void SetToggle()
    {
      m_bToggel = true;
      if (m_ToggledImage != null)
      {
        this.Image = m_ToggledImage;
      }
      this.Invalidate();
    }
    public void SetToggleState(bool active)
    {
      if (active == true)
      {
        SetToggle();
      }
      else
      {
        ResetToggle();
      }
    }
    #endregion

    #region Inherited Methods
    protected override void OnDropDownOpened(EventArgs e)
    {
      base.OnDropDownOpened(e);
    }

    protected override void OnButtonClick(EventArgs e)
    {
      base.OnButtonClick(e);
      
      // The button only toggles while Pressed is false. The drop-down part is handled by the base
      // class.
      if(this.Pressed == false)
      {
        if(this.Toggled)
        {
          if (m_DefaultImage != null)
          {
            this.Image = m_DefaultImage;
          }
          // Here the image is swapped before Toggled, so ToggledChanged handlers already see the
          // new image.
          this.Toggled = false;
        }
        else
        {
          if (m_ToggledImage != null)
          {
            this.Image = m_ToggledImage;
          }
          this.Toggled = true;
        }
      }
      this.Invalidate();
    }
    #endregion
  }//end of the ToolStripSplitButtonToggle

    /// <summary>
    /// Custom split button class that allows to add any control in the drop-down.
    /// </summary>
  public class ToolStripSplitButtonCustom : ToolStripSplitButtonToggle
  {
    #region Member Variables

    private Control m_ContentObject = null;     // Control that is displayed in the drop-down.
    private ToolStripControlHost m_ContentHost = null;
    private ToolStripDropDown m_DropDown = null;
    /// <summary>
    /// This 100 x 100 size stays in use only until content is assigned.
    /// </summary>
    private Size m_SizeDropDown = new Size(100, 100);

    private bool m_bDropDownOpen = false;

    #endregion


    #region Properties

    public Control ContentObject
    {
      get{ return m_ContentObject; }
      set
      {
        // Only the first non-null assignment takes effect. Later assignments are ignored, and
        // assigning null leaves the property open for a later control.
        if(m_ContentObject == null)
        {
          m_ContentObject = value;
          AddContentToDropDown();
        }
      }
    }
    [Browsable(true), Description("Property to set the size of the dropdown.")]
    public Size SizeDropDown
    {
      get { return m_SizeDropDown; }
      set { m_SizeDropDown = value; }
    }

    [Browsable(false)]
    public bool IsDropDownOpen
    {
      get { return m_bDropDownOpen; }
    }

    public void CloseDropDown()
    {
      DropDown.Close();
    }

    #endregion


    #region Private Methods

    public void SetDropDownLocation(Point location)
    {
      if (DropDown != null)
      {
        // This only moves the drop-down and keeps its current width and height.
        DropDown.SetBounds(location.X, location.Y, DropDown.Width, DropDown.Height);
      }
    }

    private void AddContentToDropDown()
    {
      if(m_ContentObject != null && m_ContentHost == null && m_DropDown == null)
      {

        // Initialize the content host.
        m_ContentHost = new ToolStripControlHost(m_ContentObject);
        m_ContentHost.AutoSize = true;
        m_ContentHost.Size = m_ContentObject.Size;
        // SizeDropDown is overwritten with the content's size, so any value set before this point
        // is lost.
        m_SizeDropDown = m_ContentObject.Size;
        

        // Initialize the drop down and add the content host
        m_DropDown = new ToolStripDropDown();
        m_DropDown.Items.Add(m_ContentHost);
        // With AutoClose off, clicking outside does not close the drop-down. It stays open until
        // it is closed explicitly, for example through CloseDropDown.
        m_DropDown.AutoClose = false;
        m_DropDown.BackColor = m_ContentObject.BackColor;
        // This replaces the base drop-down, so items added to the old DropDown are no longer
        // shown.
        this.DropDown = m_DropDown;
      }
    }
    #endregion


    #region Inherited Methods
    protected override void OnDropDownOpened(EventArgs e)
    {
      // The flag follows the open and close events, so it reflects the drop-down's real state
      // rather than button clicks.
      m_bDropDownOpen = true;
      base.OnDropDownOpened(e);
    }

    protected override void OnDropDownClosed(EventArgs e)
    {
      m_bDropDownOpen = false;
      base.OnDropDownClosed(e);
    }
    #endregion

  }//end of the custom split button

  /* Use a custom ToolStripRenderer that only draws an arrow. */
    class MyRender : ToolStripRenderer
    {
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderSplitButtonBackground(e);
            ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;

            DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, splitButton, splitButton.DropDownButtonBounds, SystemColors.ControlText, ArrowDirection.Down));
        }
    }//end of custom render

#region Toolstrip Button Renderer Custom
  public class ToolStripSplitButtonClean : ToolStripSplitButton
  {
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

    }
  }

  public class ToolStripDropDownButtonCustom : ToolStripDropDownButton
  {
    #region Member Variables

    private Control m_ContentObject = null;     // Control that is displayed in the drop-down.
    private System.Drawing.Size m_SizeDropDown = new System.Drawing.Size(100, 100);
    ToolStripControlHost contentHost = null;
    ToolStripDropDown dropDown = null;

    #endregion
    public Control ContentObject
    {
      get { return m_ContentObject; }
      set
      {
        if (m_ContentObject == null)
        {
          m_ContentObject = value;
          AddContentToDropDown();
        }
      }
    }
    [Browsable(true), Description("Property to set the size of the dropdown.")]
    public System.Drawing.Size SizeDropDown
    {
      get { return m_SizeDropDown; }
      set { m_SizeDropDown = value; }
    }

    private void AddContentToDropDown()
    {
      if (m_ContentObject != null && contentHost == null && dropDown == null)
      {
        // Initialize the content host.
        contentHost = new ToolStripControlHost(m_ContentObject);
        // With AutoSize off, the host keeps the SizeDropDown value read here. Set SizeDropDown
        // before ContentObject, because later changes do not resize the host.
        contentHost.AutoSize = false;
        contentHost.Size = m_SizeDropDown;

        // Initialize the drop down and add the content host
        dropDown = new ToolStripDropDown();
        dropDown.Items.Add(contentHost);
        this.DropDown = dropDown;
      }
    }
    protected override void OnClick(EventArgs e)
    {
      base.OnClick(e);
    }
  }//end of the custom dropdown button

  /* Use a custom ToolStripRenderer that only draws an arrow. */
  class CleanRenderer : ToolStripRenderer
  {
    protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
    {
      base.OnRenderSplitButtonBackground(e);
      ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;
      // DrawArrow goes through OnRenderArrow below, so the arrow appears as the SingleArrowDown
      // image rather than a drawn glyph.
      DrawArrow(new ToolStripArrowRenderEventArgs(e.Graphics, splitButton, splitButton.DropDownButtonBounds, SystemColors.ControlText, ArrowDirection.Down));
    }
    protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
    {
      // Arrows of other items are drawn by the base renderer. For a ToolStripSplitButton, the
      // position comes from the split button's drop-down part, not from e.ArrowRectangle.
      ToolStripSplitButton splitButton = e.Item as ToolStripSplitButton;
      if (splitButton == null)
      {
        base.OnRenderArrow(e);
        return;
      }
      Rectangle r = splitButton.DropDownButtonBounds;
      // Only the location is used because the image is drawn unscaled. For drop-down bounds at
      // (60, 0), the image is drawn at (56, 3).
      r.Offset(-4, 3);
      e.Graphics.DrawImageUnscaled(Properties.Resources.SingleArrowDown, r);
    }
    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
    {
      base.OnRenderMenuItemBackground(e);

      // This fill comes after the base call, so any highlight the base draws is covered and menu
      // item backgrounds always come out white.
      e.Graphics.FillRectangle(System.Drawing.Brushes.White, e.Graphics.ClipBounds);
    }
    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
    {
      // The colour must be set before the base call, because the base draws with e.TextColor.
      e.TextColor = Color.Red;
      base.OnRenderItemText(e);
    }
  }//end of the member class
#endregion

}//end of the namespace
