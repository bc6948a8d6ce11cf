/*
 * Shows one tab button per MDI child of its containing form. When the handle is created, the strip
 * subscribes to the form's MdiChildActivate event. On each activation AddMdiChild finds or creates
 * the tab for the active child, selects it and keeps a single "new tab" button at the end of the
 * strip. Events raised by tab buttons come out again as the strip's own events. Painting goes
 * through a private renderer, whose settings are reached through RenderStyle, UseVisualStyles and
 * FlipButtons. Right-clicking a tab shows a Copy menu that raises OnCopy.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// This is the class which is used to display the tab control.
    /// </summary>
    public partial class MDITabStrip : System.Windows.Forms.ToolStrip
    {
        public delegate void OnCopyHandler(object sender, EventArgs e);
        public event OnCopyHandler OnCopy;
        public event EventHandler OnTabClosing;
        public event EventHandler OnTabClosed;
        public event EventHandler OnTabSelected;
        public event EventHandler AddNewTab;




        protected MDITabStripButton mySelTab = null;
        /// <summary>
        /// Designer verb whose handler adds a tab button, but only while the strip is sited in
        /// design mode.
        /// </summary>
        private System.ComponentModel.Design.DesignerVerb insPage;

        /// <summary>
        /// The strip's only renderer; the Renderer setter puts this same instance back whatever
        /// value it is given.
        /// </summary>
        private MDITabStripRenderer myRenderer = new MDITabStripRenderer();
        private MDITabStripButton m_SelectedTab = null;
        private bool bHover;

        private System.Windows.Forms.ToolStripMenuItem Copy;
        private System.Windows.Forms.ContextMenuStrip contextTab;

        public MDITabStrip()
            : base()
        {
            InitControl();
        }

        public MDITabStrip(params MDITabStripButton[] buttons)
            : base(buttons)
        {
            InitControl();
        }



        /// <summary>
        /// This function is used to initialise the control.
        /// </summary>
        protected void InitControl()
        {
            base.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            // Assigned through base because the new Renderer setter ignores its value.
            base.Renderer = myRenderer;
            myRenderer.RenderMode = RenderStyle;

            insPage = new System.ComponentModel.Design.DesignerVerb("Insert tab page",
                new System.EventHandler(this.OnInsertPageClicked));

        }

        protected void OnInsertPageClicked(object sender, System.EventArgs e)
        {
            System.ComponentModel.ISite site = Site;

            // The new button is added to the designer container before Text is set, so Text takes
            // whatever Name it has once added.
            if ((site != null) && (site.DesignMode))
            {
                System.ComponentModel.IContainer container = site.Container;
                if (container != null)
                {
                    MDITabStripButton tabPage = new MDITabStripButton();
                    container.Add(tabPage);
                    tabPage.Text = tabPage.Name;
                }
            }
        }
        /// <summary>
        /// External renderers cannot replace the private one, because its setter discards the
        /// value.
        /// </summary>
        public new ToolStripRenderer Renderer
        {
            get
            {
                return myRenderer;
            }
            set
            {
                base.Renderer = myRenderer;
            }
        }

        public new ToolStripLayoutStyle LayoutStyle
        {
            get
            {
                return base.LayoutStyle;
            }
            set
            {
                // The three stack variants all become StackWithOverflow, and Table and Flow pass
                // through. Any other value also falls back to StackWithOverflow, so
                // VerticalStackWithOverflow is stored as StackWithOverflow.
                switch (value)
                {
                    case ToolStripLayoutStyle.StackWithOverflow:
                    case ToolStripLayoutStyle.HorizontalStackWithOverflow:
                    case ToolStripLayoutStyle.VerticalStackWithOverflow:
                        base.LayoutStyle = ToolStripLayoutStyle.StackWithOverflow;
                        break;
                    case ToolStripLayoutStyle.Table:
                        base.LayoutStyle = ToolStripLayoutStyle.Table;
                        break;
                    case ToolStripLayoutStyle.Flow:
                        base.LayoutStyle = ToolStripLayoutStyle.Flow;
                        break;
                    default:
                        base.LayoutStyle = ToolStripLayoutStyle.StackWithOverflow;
                        break;
                }
            }
        }

        /// <summary>
        /// Specifies changes TabStrip appearance. To change RenderMode you should use RenderStyle property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Obsolete("Use RenderStyle instead")]
        public new ToolStripRenderMode RenderMode
        {
            // The getter reports the base mode, while the setter forwards to RenderStyle, which
            // changes the renderer's mode.
            get
            {
                return base.RenderMode;
            }
            set
            {
                RenderStyle = value;
            }
        }

        /// <summary>
        /// Specifies changes TabStrip appearance. To change RenderMode you should use RenderStyle property.
        /// </summary>
        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Description("Gets or sets render style for TabStrip. You should use this property instead of RenderMode.")]
        public ToolStripRenderMode RenderStyle
        {
            get
            {
                return myRenderer.RenderMode;
            }
            set
            {
                myRenderer.RenderMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Padding is always empty, and the public setter below discards any assigned value.
        /// </summary>
        protected override Padding DefaultPadding
        {
            get
            {
                return Padding.Empty;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public new Padding Padding
        {
            get
            {
                return DefaultPadding;
            }
            set
            {
            }
        }

        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Description("Specifies if TabStrip should use system visual styles for painting items")]
        public bool UseVisualStyles
        {
            get
            {
                return myRenderer.UseVS;
            }
            set
            {
                // Stored on the renderer; Invalidate repaints the strip with the new setting.
                myRenderer.UseVS = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance"),
        System.ComponentModel.Description("Specifies if TabButtons should be drawn flipped (for right- and bottom-aligned TabStrips)")]
        public bool FlipButtons
        {
            get
            {
                return myRenderer.Mirrored;
            }
            set
            {
                myRenderer.Mirrored = value;
                Invalidate();
            }
        }

        /// <summary>
        /// This function is used to add the item to the Tab control. This function is called when an item has been
        /// added to the control. 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnItemAdded(ToolStripItemEventArgs e)
        {
            // ToolStrip sets the item's Owner to this strip before this runs, so the SelectedTab
            // setter accepts the new tab. The handlers below are then attached to that tab.
            base.OnItemAdded(e);
            if (e.Item is MDITabStripButton)
            {
                SelectedTab = (e.Item as MDITabStripButton);
                SelectedTab.OnRightClickTab += new MDITabStripButton.OnRightClickTabHandler(m_SelectedTab_OnRightClickTab);
                SelectedTab.OnTabClosed += new EventHandler(SelectedTab_OnTabClosed);
                SelectedTab.OnTabSelected += new EventHandler(SelectedTab_OnTabSelected);
                SelectedTab.OnTabClosing += new EventHandler(SelectedTab_OnTabClosing);
            }
        }

        private void SelectedTab_OnTabSelected(object sender, EventArgs e)
        {
            // A selection event is forwarded only when its sender is the current selected tab;
            // events from any other tab are dropped.
            if (SelectedTab.Equals(sender as MDITabStripButton))
            {
                if (OnTabSelected != null)
                {
                    OnTabSelected(sender, e);
                }
            }
        }

        private void SelectedTab_OnTabClosed(object sender, EventArgs e)
        {
            // Closed and closing events from any tab are forwarded unconditionally, keeping the
            // tab as the sender.
            if (OnTabClosed != null)
            {
                OnTabClosed(sender, e);
            }
        }

        private void SelectedTab_OnTabClosing(object sender, EventArgs e)
        {
            if (OnTabClosing != null)
            {
                OnTabClosing(sender, e);
            }
        }

        /// <summary>
        /// Overridable factory for the tab created for a newly seen MDI child.
        /// </summary>
        protected virtual MDITabStripButton CreateMdiButton(Form f)
        {
            return new MDITabStripButton(f);
        }

        private void FormMdiChildActivate(object sender, System.EventArgs e)
        {
            // Sender is the MDI container. Its ActiveMdiChild can be null when the last child
            // closes; AddMdiChild then does nothing, but OnFormMdiChildActivate still receives
            // null.
            Form f = sender as Form;
            AddMdiChild(f.ActiveMdiChild);
            OnFormMdiChildActivate(f.ActiveMdiChild);
        }

        protected virtual void OnFormMdiChildActivate(Form activeForm)
        {
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            Form f = FindForm();
            // The subscription lasts as long as the handle, and is only made when the form that
            // holds the strip is an MDI container.
            if (f != null && f.IsMdiContainer)
            {
                f.MdiChildActivate += new EventHandler(FormMdiChildActivate);
            }
        }

        protected override void OnHandleDestroyed(System.EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // remove event handler
            Form f = FindForm();
            if (f != null && f.IsMdiContainer)
            {
                // Removing a new delegate works because delegates compare equal when they have the
                // same target and method.
                f.MdiChildActivate -= new EventHandler(FormMdiChildActivate);
            }
        }


        [System.ComponentModel.Browsable(false)]
        public MDITabStripButton SelectedTab
        {
            get
            {
                return m_SelectedTab;
            }
            set
            {
                // Null values and buttons owned by another strip are ignored. Reselecting the
                // current tab returns early, with no repaint and no click event.
                if (value == null || !this.Equals(value.Owner))
                {
                    return;
                }

                if (value.Equals(m_SelectedTab)) return;

                m_SelectedTab = value;

                foreach (ToolStripItem item in Items)
                {
                    if (item is MDITabStripButton)
                    {
                        MDITabStripButton tabItem = item as MDITabStripButton;

                        // Every tab's font is reset to the strip's font on each selection change.
                        tabItem.Font = this.Font;
                    }
                }
                Invalidate();
                // Raises ItemClicked as if the tab had been clicked, so ItemClicked subscribers
                // also see programmatic selections.
                OnItemClicked(new ToolStripItemClickedEventArgs(value));
            }
        }

        /// <summary>
        /// This function is called on a right click of the mouse.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SelectedTab_OnRightClickTab(object sender, System.EventArgs e)
        {
            // Parent is cast to MainForm. When the active child is named "start", the strip's
            // context menu is cleared and no menu appears. Otherwise a fresh menu holding one Copy
            // item is built on every right-click.
            if (!((MainForm)Parent).ActiveMdiChild.Name.Equals("start"))
            {
                Copy = new System.Windows.Forms.ToolStripMenuItem();

                Copy.Size = new System.Drawing.Size(152, 22);
                Copy.Text = "Copy";

                Copy.Click += new System.EventHandler(Copy_Click);

                contextTab = new System.Windows.Forms.ContextMenuStrip();

                this.ContextMenuStrip = null;

                contextTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Copy });
                contextTab.Size = new System.Drawing.Size(153, 48);

                this.ContextMenuStrip = contextTab;
                // MousePosition is in screen coordinates, which is what this Show overload
                // expects.
                this.ContextMenuStrip.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
            else
            {
                this.ContextMenuStrip = null;
            }
        }


        private void Copy_Click(object sender, EventArgs e)
        {
            if (OnCopy != null)
            {
                // Raised with the strip as sender, not the tab that was right-clicked.
                OnCopy(this, e);
            }
        }

        /// <summary>
        /// Linear scan that returns the first tab whose MDI child equals the form. It returns null
        /// for a null form or when nothing matches.
        /// </summary>
        public MDITabStripButton FindTab(Form f)
        {
            if (f != null)
            {
                foreach (ToolStripItem item in Items)
                {
                    if (item is MDITabStripButton)
                    {
                        MDITabStripButton tabItem = item as MDITabStripButton;
                        if (f.Equals(tabItem.GetMdiChild()))
                        {
                            return tabItem;
                        }
                    }
                }
            }
            return null;
        }

        public bool ContainsMdiChild(Form f)
        {
            if (f == null)
            {
                return false;
            }
            foreach (ToolStripItem item in Items)
            {
                MDITabStripButton tabItem = item as MDITabStripButton;
                if (tabItem != null && f.Equals(tabItem.GetMdiChild()))
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// AddMdiChild to the control. If the Mdi Child Form exists, then the 
		/// control is selected.
		/// </summary>
		/// <param name="f">Form to be added to the control.</param>
        public void AddMdiChild(Form f)
        {
            if (f != null)
            {
                // The tab is looked up first so that an already listed child is only reselected,
                // not duplicated.
                MDITabStripButton newTabItem = FindTab(f);
                MDITabNewButton newTabButton = new MDITabNewButton();
                newTabButton.Click += new EventHandler(tnb_Click);
                newTabButton.Name = "newbutton";
                if (newTabItem != null)
                {
                    SelectedTab = newTabItem;
                }
                else
                {
                    newTabItem = CreateMdiButton(f);
                    Items.Add(newTabItem);
                    // OnItemAdded has already selected this tab during Items.Add, so this
                    // assignment returns at the equality check.
                    SelectedTab = newTabItem;
                    // Moves the new-tab button to the end. Example: [A, newbutton] plus tab B
                    // gives [A, newbutton, B]; index 1 is removed and the button re-added, giving
                    // [A, B, newbutton]. For the first tab, Count - 2 is -1, so only the button is
                    // appended.
                    if (Items.Count - 2 >= 0 && Items[Items.Count - 2].Name.Equals("newbutton"))
                    {
                        Items.Remove(Items[Items.Count - 2]);
                    }
                    Items.Add(newTabButton);
                }
            }
        }


        /// <summary>
        /// Raises AddNewTab with the new-tab button as sender.
        /// </summary>
        private void tnb_Click(object sender, EventArgs e)
        {
            if (AddNewTab != null)
            {
                AddNewTab(sender, e);
            }
        }
    }
}
