using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace SELDALIX.SSP.UserControls
{
    #region MDITab ToolStrip Button
    /// <summary>
    /// Represent a Tab used by the MDITabStrip
    /// </summary>
    [
    ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class MDITabStripButton : ToolStripButton
    {
        #region delegates

        /// <summary>
        /// Delegate for on right click event.
        /// </summary>
        public delegate void OnRightClickTabHandler(object sender, System.EventArgs e);

        #endregion

        #region privates

        /// <summary>
        /// Backing delegates for the events below. Each stays null until a handler is added, which
        /// is why the raise sites test for null before invoking.
        /// </summary>
        private OnRightClickTabHandler OnRightClickTabEvent;
        private EventHandler OnTabClosingEvent;
        private EventHandler OnTabClosedEvent;
        private EventHandler OnTabActivatedEvent;

        private Form m_MdiChild; //Form represented by the Tab
        /// <summary>
        /// Starts as the item's Font at construction; SelectedFont falls back to Font only if this
        /// is later set to null.
        /// </summary>
        private Font m_SelectedFont; //Cached Tab font when Tab is selected, also used to calculate the size of the Tab

        /// <summary>
        /// Swapped between the default and hover close glyphs by the mouse handlers. It is drawn
        /// only while this tab is selected.
        /// </summary>
        public Image buttonImg = Properties.Resources.TabCloseDefaultX;

        #endregion

        #region color publics

        private Color m_HotTextColor = Control.DefaultForeColor; //Text color when tab is hot
        private Color m_SelectedTextColor = Control.DefaultForeColor; //Text color when tab is selected

        #endregion

        #region constructors

        /// <summary>
        /// Create a new MDI tab strip
        /// </summary>
        public MDITabStripButton()
        {
            InitButton();
        }

        /// <summary>
        /// Create a MDI Tab strip with a displayed form
        /// </summary>
        /// <param name="mdiChild"></param>
        public MDITabStripButton(Form mdiChild)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }

        /// <summary>
        /// Create a MDI tab strip with an image and a displayed form
        /// </summary>
        /// <param name="image">The image to show</param>
        /// <param name="mdiChild">The form to show.</param>
        public MDITabStripButton(Image image, Form mdiChild)
            : base(image)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }

        /// <summary>
        /// Create a MDI Tab strip with text and a displayed form
        /// </summary>
        /// <param name="text">The text to show.</param>
        /// <param name="mdiChild">The form to show.</param>
        public MDITabStripButton(string text, Form mdiChild)
            : base(text)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }

        /// <summary>
        /// Create a MDI Tab strip with a text, an image, and a displayed form
        /// </summary>
        /// <param name="text">The text to show.</param>
        /// <param name="image">The image to show.</param>
        /// <param name="mdiChild">The form to show.</param>
        public MDITabStripButton(string text, Image image, Form mdiChild)
            : base(text, image)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }

        /// <summary>
        /// Create a MDI Tab strip with a text, an image, and a displayed form
        /// </summary>
        /// <param name="text">The text to show.</param>
        /// <param name="image">The image to show.</param>
        /// <param name="mdiChild">The form to show.</param>
        public MDITabStripButton(string Text, Image Image, EventHandler Handler, Form mdiChild)
            : base(Text, Image, Handler)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }

        /// <summary>
        /// Create a MDI Tab strip with a text, an image, and a displayed form
        /// </summary>
        /// <param name="text">The text to show.</param>
        /// <param name="image">The image to show.</param>
        /// <param name="mdiChild">The form to show.</param>
        public MDITabStripButton(string Text, Image Image, EventHandler Handler, String name, Form mdiChild)
            : base(Text, Image, Handler, name)
        {
            InitButton();
            SetMdiChild(mdiChild);
        }
        #endregion

        #region events

        /// <summary>
        /// Occurs when Tab is right clicked.
        /// </summary>
        public event OnRightClickTabHandler OnRightClickTab { add { OnRightClickTabEvent = (OnRightClickTabHandler)
  Delegate.Combine(OnRightClickTabEvent, value); } remove { OnRightClickTabEvent = (OnRightClickTabHandler)
  Delegate.Remove(OnRightClickTabEvent, value); } }

        /// <summary>
        /// Occurs before tab is closing, this event is executed when user click Tab close button.
        /// </summary>
        public event EventHandler OnTabClosing { add { OnTabClosingEvent = (EventHandler)Delegate.Combine
  (OnTabClosingEvent, value); } remove { OnTabClosingEvent = (EventHandler)Delegate.Remove(OnTabClosingEvent, value); } }

        /// <summary>
        /// Occurs after tab is closed.
        /// </summary>
        public event EventHandler OnTabClosed { add { OnTabClosedEvent = (EventHandler)Delegate.Combine(OnTabClosedEvent,
  value); } remove { OnTabClosedEvent = (EventHandler)Delegate.Remove(OnTabClosedEvent, value); } }

        /// <summary>
        /// Occurs when tab is selected/activated.
        /// </summary>
        public event EventHandler OnTabSelected { add { OnTabActivatedEvent = (EventHandler)Delegate.Combine(OnTabActivatedEvent,
  value); } remove { OnTabActivatedEvent = (EventHandler)Delegate.Remove(OnTabActivatedEvent, value); } }

        #endregion

        #region Methods
        /// <summary>
        /// Init the button
        /// </summary>
        private void InitButton()
        {
            m_SelectedFont = this.Font;
        }

        /// <summary>
        /// Set the mdi child
        /// </summary>
        /// <param name="f"></param>
        private void SetMdiChild(Form f)
        {
            // With a null form the tab stays unbound: GetMdiChild returns null, so clicking or
            // closing touches no form.
            if (f == null)
            {
                return;
            }
            // Unhook the previous form first so it no longer retitles, selects or removes this
            // tab. Removing by a new delegate works because delegates compare by target and
            // method.
            if (m_MdiChild != null)
            {
                m_MdiChild.Activated -= new EventHandler(FormActivated);
                m_MdiChild.HandleDestroyed -= new EventHandler(FormHandleDestroyed);
                m_MdiChild.TextChanged -= new EventHandler(FormTextChanged);
            }
            m_MdiChild = f;


            // A title over 19 characters becomes its first 17 plus "..", 19 in all. A 25-character
            // title shows as 19; one of exactly 19 shows unchanged.
            if (f.Text.Length > 19)
            {
                this.Text = f.Text.Substring(0, 17) + "..";
            }
            else
            {
                this.Text = f.Text;
            }
            f.Activated += new EventHandler(FormActivated);
            f.HandleDestroyed += new EventHandler(FormHandleDestroyed);
            f.TextChanged += new EventHandler(FormTextChanged);

            // AutoSize is off so the tab keeps the fixed 140 x 25 below whatever the title.
            // Left-aligned text keeps the title clear of the close glyph painted at the right
            // edge.
            this.AutoSize = false;
            this.TextAlign = ContentAlignment.MiddleLeft;

            this.Size = new Size(140, 25);
            // The tooltip always carries the full, untruncated title.
            this.ToolTipText = f.Text;
        }

        /// <summary>
        /// Associated Form activated handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormActivated(System.Object sender, System.EventArgs e)
        {
            // Activating the form by any means, not only through this tab, makes this tab the
            // strip's selection. Nothing happens while the tab is outside an MDITabStrip.
            MDITabStrip mStrip = this.Owner as MDITabStrip;
            if (mStrip != null)
            {
                mStrip.SelectedTab = this;
            }
        }

        /// <summary>
        /// Associated Form text change handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormTextChanged(System.Object sender, System.EventArgs e)
        {
            Form f = sender as Form;
            if (f.Text.Length > 19)
            {
                // Here a title over 19 characters becomes its first 18 plus "...", 21 in all. A
                // 25-character retitle shows as 21 characters.
                this.Text = f.Text.Substring(0, 18) + "...";
            }
            else
            {
                this.Text = f.Text;
            }
            this.ToolTipText = f.Text;
        }

        /// <summary>
        /// Associated Form destroyed handling
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormHandleDestroyed(System.Object sender, System.EventArgs e)
        {
            // Unhook all three handlers so the destroyed form holds no reference to this tab, then
            // drop the tab from its strip. Owner must still be set at this point.
            Form f = sender as Form;
            f.Activated -= new EventHandler(FormActivated);
            f.TextChanged -= new EventHandler(FormTextChanged);
            f.HandleDestroyed -= new EventHandler(FormHandleDestroyed);
            this.Owner.Items.Remove(this);
        }

        /// <summary>
        /// Close and Dispose the associated form
        /// </summary>
        private void CloseTab()
        {
            // Order: the closing event fires first, even when no form is bound. Then the form is
            // closed and disposed, and the closed event fires only if a form existed.
            Form mdi = GetMdiChild();
            if (OnTabClosingEvent != null)
            {
                OnTabClosingEvent(this, new System.EventArgs());
            }
            if (mdi != null)
            {
                mdi.Close();
                mdi.Dispose();
                if (OnTabClosedEvent != null)
                {
                    OnTabClosedEvent(this, new System.EventArgs());
                }
            }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Override Paint event to draw close button.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The close glyph sits 20 px in from the content's right edge and 3 px down.
            // OnMouseDown and OnMouseMove hit-test the same point, so change all three together.
            if
              (IsSelected)
            {
                Point location = new Point(this.ContentRectangle.Left + this.ContentRectangle.Width - 20, this.ContentRectangle.Top + 3);
                e.Graphics.DrawImage(buttonImg, location);

            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Restore the default glyph so a hover image does not linger after the pointer leaves.
            buttonImg = Properties.Resources.TabCloseDefaultX;
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        /// <summary>
        /// Override mouse down to allow right click and button close detection.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Same glyph position as OnPaint, with a 16 x 16 box. The comparisons are inclusive,
            // so the hit area is 17 px each way. With ContentRectangle at Left 0 and Width 140, it
            // spans x 120 to 136.
            Point location = new Point(this.ContentRectangle.Left + this.ContentRectangle.Width - 20, this.ContentRectangle.Top + 3);
            int width = 16;
            int height = 16;
            // A right-click on the selected tab raises OnRightClickTab. On any other tab it clears
            // the strip's context menu, which requires Parent to be the MDITabStrip.
            if (e.Button == MouseButtons.Right)
            {
                if (IsSelected)
                {
                    if (OnRightClickTabEvent != null)
                    {
                        OnRightClickTabEvent(this, e);
                    }
                }
                else
                {
                    (((MDITabStrip)this.Parent).ContextMenuStrip) = null;
                }
            }

            // Closing happens on mouse down, before any click. Only the selected tab closes, so
            // pressing the glyph area of an unselected tab does not close it.
            if
              ((e.X >= location.X && e.X <= location.X + width) // Press X close button.
              && (e.Y >= location.Y && e.Y <= location.Y + height) && IsSelected)
            {
                CloseTab();
            }
        }

        protected override void OnMouseMove(MouseEventArgs mea)
        {
            base.OnMouseMove(mea);

            // The hover glyph is chosen even when the tab is unselected, but it only becomes
            // visible once the tab is selected and painted.
            Point location = new Point(this.ContentRectangle.Left + this.ContentRectangle.Width - 20, this.ContentRectangle.Top + 3);
            int width = 16;
            int height = 16;

            if
              ((mea.X >= location.X && mea.X <= location.X + width) // Press X close button.
              && (mea.Y >= location.Y && mea.Y <= location.Y + height))
            {
                buttonImg = Properties.Resources.TabCloseHover;
            }
            else
            {
                buttonImg = Properties.Resources.TabCloseDefaultX;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Click event, make selected, show form, handle MDI (the ugly way).
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // The owning form must be a MainForm, or the cast throws. All steps below run before
            // the FormFreezer is disposed.
            using (new FormFreezer((MainForm)Owner.FindForm(), true))
            {
                base.OnClick(e);
                Form mdi = GetMdiChild();
                if (mdi != null)
                {
                    mdi.Activate();
                    // Every MDI child other than the activated one must have at least one control,
                    // because Controls[0] is hidden on each.
                    foreach (Form f in ((MainForm)Owner.FindForm()).MdiChildren)
                    {
                        if (mdi != f)
                        {
                            f.Controls[0].Visible = false;
                        }
                    }
                    // OnTabSelected fires only when a form is bound. A click on an unbound tab
                    // raises no event.
                    if (OnTabActivatedEvent != null)
                    {
                        OnTabActivatedEvent(this, new System.EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Get the preferred size.
        /// </summary>
        /// <param name="constrainingSize"></param>
        /// <returns></returns>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            Size preferredSize = base.GetPreferredSize(constrainingSize);
            // A vertical strip adds 3 px of width and 10 of height. A base 140 x 25 becomes 143 x
            // 35.
            if (this.Owner != null && this.Owner.Orientation == Orientation.Vertical)
            {
                preferredSize.Width += 3;
                preferredSize.Height += 10;
            }

            return preferredSize;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Tab padding, forced to zero.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                // Zero margin lets adjacent tabs sit edge to edge.
                return new Padding(0);
            }
        }

        /// <summary>
        /// Browse ability override (hide from designer)
        /// </summary>
        [
        Browsable(false)]
        public new Padding Margin
        {
            get
            {
                return base.Margin;
            }
            // The assignment is ignored, so Margin always stays DefaultMargin.
            set
            {
            }
        }

        /// <summary>
        /// Browsable ability override (hide from designer)
        /// </summary>
        [
        Browsable(false)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            // Padding assignments are ignored as well.
            set
            {
            }
        }

        /// <summary>
        /// Text color when Tab is "hot".
        /// </summary>
        [
        Category("Appearance"),
        Description("Text color when TabButton is highlighted")]
        public Color HotTextColor
        {
            get
            {
                return m_HotTextColor;
            }
            set
            {
                m_HotTextColor = value;
            }
        }

        /// <summary>
        /// Text color when Tab is selected.
        /// </summary>
        [
        Category("Appearance"),
        Description("Text color when TabButton is selected")]
        public Color SelectedTextColor
        {
            get
            {
                return m_SelectedTextColor;
            }
            set
            {
                m_SelectedTextColor = value;
            }
        }

        /// <summary>
        /// Font for the Tab when selected, used to calculate the size of the Tab.
        /// </summary>
        [
        Category("Appearance"),
        Description("Font when TabButton is selected")]
        public Font SelectedFont
        {
            get
            {
                if (m_SelectedFont != null)
                {
                    return m_SelectedFont;
                }
                return this.Font;
            }
            set
            {
                m_SelectedFont = value;
            }
        }

        /// <summary>
        /// Same as IsSelected, the "Checked" property is only here for 
        /// compatibility with Checked collection or other VS property related things.
        /// </summary>
        [
        DefaultValue(false),
        Browsable(false)
        ]
        public new bool Checked
        {
            get
            {
                return IsSelected;
            }
            // Checked only mirrors IsSelected, and assigning it has no effect.
            set
            {
                return;
            }
        }

        /// <summary>
        /// Flag indicating if this Tab is selected. 
        /// Setting this property to "true" will select this Tab.
        /// </summary>
        [
        Browsable(false)]
        public bool IsSelected
        {
            get
            {
                MDITabStrip mStrip = this.Owner as MDITabStrip;
                if (mStrip != null && this == mStrip.SelectedTab)
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Deselecting is not possible through this property. A tab loses selection only
                // when the strip selects another one.
                if (value == false)
                {
                    return;
                }
                MDITabStrip mStrip = this.Owner as MDITabStrip;
                if (mStrip == null)
                {
                    return;
                }
                mStrip.SelectedTab = this;
            }
        }

        /// <summary>
        /// Assure correct Owner type is use.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnOwnerChanged(EventArgs e)
        {
            // Any owner other than MDITabStrip throws, and it does so before base.OnOwnerChanged,
            // so OwnerChanged handlers are not raised for it.
            if (this.Owner != null && !(this.Owner is MDITabStrip))
            {
                throw new Exception("Cannot add TabStripButton to " + this.Owner.GetType().Name);
            }
            base.OnOwnerChanged(e);
        }

        /// <summary>
        /// Flag to know is the Tab is selected... By any means.
        /// </summary>
        [
        Browsable(false)
        ]
        public bool IsSelectedTab
        {
            get
            {
                MDITabStrip mStrip = this.Owner as MDITabStrip;
                // This gives the same result as IsSelected, since neither class here overrides
                // Equals.
                if (mStrip != null && this.Equals(mStrip.SelectedTab))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region accessors
        public Form GetMdiChild()
        {
            // Returns null when the tab was built without a form or with a null one.
            return m_MdiChild;
        }
        #endregion
    }
    #endregion

    #region MDITab New Button
    /// <summary>
    /// Represent a Tab used by the MDITabStrip to create a new tab, this is like a "new Tab" button.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class MDITabNewButton : ToolStripButton
    {
        #region Privates

        private EventHandler OnNewEvent;
        private Image buttonImg = Properties.Resources.addnewcalc;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a new MDItab new button
        /// </summary>
        public MDITabNewButton()
        {
            // A fixed 25 x 25 matches the height of the 140 x 25 tabs.
            this.AutoSize = false;
            this.Size = new Size(25, 25);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs the button (the last tab) is selected/clicked.
        /// </summary>
        public event EventHandler OnNew { add { OnNewEvent = (EventHandler)Delegate.Combine(OnNewEvent, value); } remove 
  { OnNewEvent = (EventHandler)Delegate.Remove(OnNewEvent, value); } }


        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The image is drawn 3 px in and 5 px down, over whatever the base painted.
            e.Graphics.DrawImage(buttonImg, new Point(3, 5));
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The hover image is shown while the pointer is over the button, and OnMouseLeave
            // restores the normal one.
            buttonImg = Properties.Resources.addnewcalc_hover;
            base.OnMouseEnter(e);
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            buttonImg = Properties.Resources.addnewcalc;
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        /// <summary>
        /// Tab padding, forced to zero.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get
            {
                return new Padding(0);
            }
        }

        /// <summary>
        /// Browse ability override (hide from designer)
        /// </summary>
        [Browsable(false)]
        public new Padding Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
            }
        }

        /// <summary>
        /// Browsable ability override (hide from designer)
        /// </summary>
        [
        Browsable(false)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
            }
        }


        /// <summary>
        /// Assure correct Owner type is use.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnOwnerChanged(EventArgs e)
        {
            if (this.Owner != null && !(this.Owner is MDITabStrip))
            {
                // This matches MDITabStripButton: the button may only live on an MDITabStrip.
                throw new Exception("Cannot add TabStripButton to " + this.Owner.GetType().Name);
            }
            base.OnOwnerChanged(e);
        }
        #endregion
    }
    #endregion  

    #region TabStripButton
    /// <summary>
    /// The tab button the designer places on tab strips; it is an MDITabStripButton.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class TabStripButton : MDITabStripButton
    {
    }
    #endregion

    #region MDITab Renderer
    /// <summary>
    /// Paints an MDITabStrip: the strip itself as the chosen RenderMode does (System or
    /// Professional), and each MDITabStripButton as a tab. The selected tab is drawn raised in the
    /// window colour with its SelectedFont and SelectedTextColor, a hot tab with HotTextColor.
    /// Mirrored turns the tabs upside down for strips at the bottom; UseVS draws them with the
    /// system's visual styles where those are available.
    /// </summary>
    public class MDITabStripRenderer : ToolStripRenderer
    {
        private ToolStripRenderMode m_RenderMode = ToolStripRenderMode.System;
        private ToolStripRenderer m_StripRenderer = new ToolStripSystemRenderer();
        private bool m_UseVS = Application.RenderWithVisualStyles;
        private bool m_Mirrored;

        public ToolStripRenderMode RenderMode
        {
            get { return m_RenderMode; }
            set
            {
                m_RenderMode = value;
                if (value == ToolStripRenderMode.Professional)
                {
                    m_StripRenderer = new ToolStripProfessionalRenderer();
                }
                else if (value == ToolStripRenderMode.ManagerRenderMode)
                {
                    m_StripRenderer = ToolStripManager.Renderer;
                }
                else
                {
                    m_StripRenderer = new ToolStripSystemRenderer();
                }
            }
        }

        public bool UseVS
        {
            get { return m_UseVS; }
            set { m_UseVS = value; }
        }

        public bool Mirrored
        {
            get { return m_Mirrored; }
            set { m_Mirrored = value; }
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            m_StripRenderer.DrawToolStripBackground(e);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            m_StripRenderer.DrawToolStripBorder(e);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            MDITabStripButton tab = e.Item as MDITabStripButton;
            if (tab == null)
            {
                m_StripRenderer.DrawButtonBackground(e);
                return;
            }

            Rectangle bounds = new Rectangle(Point.Empty, tab.Size);
            if (!tab.IsSelected)
            {
                // Unselected tabs sit 2 px lower (higher when mirrored) than the selected one.
                bounds = new Rectangle(bounds.X, m_Mirrored ? 0 : 2, bounds.Width, bounds.Height - 2);
            }

            if (m_UseVS && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
            {
                System.Windows.Forms.VisualStyles.VisualStyleElement element = tab.IsSelected
                    ? System.Windows.Forms.VisualStyles.VisualStyleElement.Tab.TabItem.Pressed
                    : (tab.Selected ? System.Windows.Forms.VisualStyles.VisualStyleElement.Tab.TabItem.Hot
                                    : System.Windows.Forms.VisualStyles.VisualStyleElement.Tab.TabItem.Normal);
                if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(element))
                {
                    System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(element);
                    if (m_Mirrored)
                    {
                        using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
                        {
                            using (Graphics g = Graphics.FromImage(bitmap))
                            {
                                renderer.DrawBackground(g, new Rectangle(Point.Empty, bounds.Size));
                            }
                            bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);
                            e.Graphics.DrawImage(bitmap, bounds.Location);
                        }
                    }
                    else
                    {
                        renderer.DrawBackground(e.Graphics, bounds);
                    }
                    return;
                }
            }

            Color fill = tab.IsSelected ? SystemColors.Window : (tab.Selected ? SystemColors.ControlLightLight : SystemColors.Control);
            using (Brush brush = new SolidBrush(fill))
            {
                e.Graphics.FillRectangle(brush, bounds);
            }
            int open = m_Mirrored ? bounds.Top : bounds.Bottom - 1;
            int closed = m_Mirrored ? bounds.Bottom - 1 : bounds.Top;
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, open, bounds.Left, closed);
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, closed, bounds.Right - 1, closed);
            e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 1, closed, bounds.Right - 1, open);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            MDITabStripButton tab = e.Item as MDITabStripButton;
            if (tab != null)
            {
                if (tab.IsSelected)
                {
                    e.TextFont = tab.SelectedFont;
                    e.TextColor = tab.SelectedTextColor;
                }
                else if (tab.Selected)
                {
                    e.TextColor = tab.HotTextColor;
                }
            }
            m_StripRenderer.DrawItemText(e);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            m_StripRenderer.DrawItemImage(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            m_StripRenderer.DrawSeparator(e);
        }
    }
    #endregion
}
