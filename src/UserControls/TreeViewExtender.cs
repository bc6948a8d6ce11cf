/*
 * Adds drag-and-drop rearranging of nodes to any TreeView through designer-visible extender
 * properties, without moving nodes itself: it only raises TreeNodeDrag, TreeNodeDragOver and
 * TreeNodeDrop, so subscribers perform the move or copy. Turning AllowRearrange on hooks the
 * tree's mouse and drag events. ItemDrag renders the node into a drag image and runs DoDragDrop.
 * DragOver then moves that image, picks an effect and vetoes invalid targets, and DragDrop reports
 * the final target. Two timers cooperate with DragOver: one expands a hovered node, the other
 * scrolls near the tree's edges. Drag state lives in single fields shared by every tree this
 * component extends.
 */
namespace SELDALIX.SSP.UserControls {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;


    /// <summary>
    /// Each ProvideProperty name must match a public Get/Set method pair below so the designer can
    /// show and persist the property on every TreeView.
    /// </summary>
    [ProvideProperty("DefaultRearrangeEffect", typeof(TreeView))]
    [ProvideProperty("AllowRearrange", typeof(TreeView))]
    [ProvideProperty("AutoExpand", typeof(TreeView))]
    internal class TreeViewExtender : Component, IExtenderProvider {

        /// <summary>
        /// A tree's presence in this list is the AllowRearrange value, so the default false needs
        /// no entry.
        /// </summary>
        ArrayList m_AllowRearrange = new ArrayList();
        ArrayList m_AutoExpand = new ArrayList();
        /// <summary>
        /// Only non-Move defaults are kept; a missing key means Move, which keeps designer
        /// serialization at the DefaultValue.
        /// </summary>
        Hashtable m_DefaultDragDropEffects = new Hashtable();
        /// <summary>
        /// Set at ItemDrag and read by the other handlers and the scroll timer; it is not cleared
        /// after the drop.
        /// </summary>
        TreeNode m_DragNode;
        /// <summary>
        /// Rebuilt on every drag to hold exactly one bitmap, used as index 0 in
        /// ImageList_BeginDrag.
        /// </summary>
        ImageList m_DragImageList = new ImageList();
        Timer m_ExpandTimer = new Timer();
        /// <summary>
        /// The node last hovered in DragOver, kept so selection only changes when the cursor
        /// reaches a different node, and read by the expand timer.
        /// </summary>
        TreeNode m_DropNode;
        Timer m_ScrollTimer = new Timer();
        /// <summary>
        /// Screen position of the last mouse press, used to place the drag image hotspot.
        /// </summary>
        Point m_StartDrag;




        /// <summary>
        /// The comctl32 image-list drag functions draw a floating image over the window,
        /// independent of the OLE drag cursor.
        /// </summary>
        [DllImport("comctl32.dll")]
        static extern bool InitCommonControls();


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern bool ImageList_BeginDrag(IntPtr himlTrack, int iTrack, int dxHotspot, int dyHotspot);


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern bool ImageList_DragMove(int x, int y);


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern void ImageList_EndDrag();


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern bool ImageList_DragEnter(IntPtr hwndLock, int x, int y);


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern bool ImageList_DragLeave(IntPtr hwndLock);


        [DllImport("comctl32.dll", CharSet=CharSet.Auto)]
        static extern bool ImageList_DragShowNolock(bool fShow);


        public TreeViewExtender() {

            InitCommonControls();
            // A node must be hovered 2000 ms before it auto-expands; scrolling advances one row
            // every 200 ms while the drag is inside the tree.
            m_ExpandTimer.Interval = 2000;
            m_ExpandTimer.Tick += new EventHandler(this.m_ExpandTimer_Tick);
            m_ScrollTimer.Interval = 200;
            m_ScrollTimer.Tick += new EventHandler(this.m_ScrollTimer_Tick);
        }

        public event TreeNodeDragDelegate TreeNodeDrag;

        public event TreeNodeDragOverDelegate TreeNodeDragOver;

        public event TreeNodeDropDelegate TreeNodeDrop;

        public bool CanExtend(object extendee) {
            return (extendee is TreeView);
        }


        [DefaultValue(false)]
        public bool GetAllowRearrange(TreeView extendee) {
            return m_AllowRearrange.Contains(extendee);
        }


        public void SetAllowRearrange(TreeView extendee, bool value) {
            // Handlers are attached or detached only when membership actually changes, so setting
            // true twice never subscribes twice.
            if (!value && m_AllowRearrange.Contains(extendee)) {
                m_AllowRearrange.Remove(extendee);
                RemoveRearrange(extendee);
            } else if (value && !m_AllowRearrange.Contains(extendee)) {
                m_AllowRearrange.Add(extendee);
                AddRearrange(extendee);
            }
        }


        [DefaultValue(DragDropEffects.Move)]
        public DragDropEffects GetDefaultRearrangeEffect(TreeView extendee) {
            if (m_DefaultDragDropEffects.ContainsKey(extendee)) {
                return (DragDropEffects) m_DefaultDragDropEffects[extendee];
            } else {
                return DragDropEffects.Move;
            }
        }


        public void SetDefaultRearrangeEffect(TreeView extendee, DragDropEffects value) {
            // Storing Move is avoided so the getter's fallback and DefaultValue agree; every other
            // effect is stored per tree.
            if (value == DragDropEffects.Move && m_DefaultDragDropEffects.ContainsKey(extendee)) {
                m_DefaultDragDropEffects.Remove(extendee);
            } else {
                m_DefaultDragDropEffects[extendee] = value;
            }
        }



        [DefaultValue(false)]
        public bool GetAutoExpand(TreeView extendee) {
            return m_AutoExpand.Contains(extendee);
        }


        public void SetAutoExpand(TreeView extendee, bool value) {
            if (!value && m_AutoExpand.Contains(extendee)) {
                m_AutoExpand.Remove(extendee);
            } else if (value && !m_AutoExpand.Contains(extendee)) {
                m_AutoExpand.Add(extendee);
            }
        }


        void AddRearrange(TreeView extendee) {
            // Without AllowDrop the tree raises none of the DragEnter, DragOver or DragDrop events
            // hooked here.
            extendee.AllowDrop = true;
            extendee.MouseDown += new MouseEventHandler(this.extendee_MouseDown);
            extendee.ItemDrag += new ItemDragEventHandler(this.extendee_ItemDrag);
            extendee.DragOver += new DragEventHandler(this.extendee_DragOver);
            extendee.DragDrop += new DragEventHandler(this.extendee_DragDrop);
            extendee.DragEnter += new DragEventHandler(this.extendee_DragEnter);
            extendee.DragLeave += new EventHandler(this.extendee_DragLeave);
        }


        void RemoveRearrange(TreeView extendee) {
            // Removing with a new delegate works because delegate equality compares target and
            // method.
            extendee.DragLeave -= new EventHandler(this.extendee_DragLeave);
            extendee.DragEnter -= new DragEventHandler(this.extendee_DragEnter);
            extendee.DragDrop -= new DragEventHandler(this.extendee_DragDrop);
            extendee.DragOver -= new DragEventHandler(this.extendee_DragOver);
            extendee.ItemDrag -= new ItemDragEventHandler(this.extendee_ItemDrag);
            extendee.MouseDown -= new MouseEventHandler(this.extendee_MouseDown);
            extendee.AllowDrop = false;
        }


        void extendee_MouseDown(object sender, MouseEventArgs e) {
            // Captured in screen coordinates at the press, before ItemDrag fires after the mouse
            // has moved, so the hotspot reflects where the user grabbed the node.
            m_StartDrag = Control.MousePosition;
        }


        void extendee_ItemDrag(object sender, ItemDragEventArgs e) {
            TreeView tv = sender as TreeView;
            m_DragNode = (TreeNode) e.Item;

            TreeNodeDragEventArgs ea = new TreeNodeDragEventArgs(m_DragNode);

            if (TreeNodeDrag != null)
                TreeNodeDrag(tv, ea);

            // A TreeNodeDrag subscriber can set Abort to cancel the drag before anything is shown.
            if (!ea.Abort) {
                tv.SelectedNode = m_DragNode;

                m_DragImageList.Images.Clear();
                // Width is node width plus indent, capped at 256; a node 120 px wide with indent
                // 19 gives 139 px.
                m_DragImageList.ImageSize = new Size(Math.Min(m_DragNode.Bounds.Size.Width + tv.Indent, 256),
                    m_DragNode.Bounds.Height);
                Rectangle r = m_DragNode.Bounds;
                Bitmap bmp = new Bitmap(r.Width + tv.Indent, m_DragNode.Bounds.Height);
                Graphics gfx = Graphics.FromImage(bmp);
                Image icon = null;
                // The icon is looked up by ImageKey first, then by ImageIndex only when that index
                // is inside the list.
                if (tv.ImageList != null) {
                    icon = tv.ImageList.Images[m_DragNode.ImageKey];
                    if (icon == null && m_DragNode.ImageIndex >= 0 &&
                        m_DragNode.ImageIndex < tv.ImageList.Images.Count)
                        icon = tv.ImageList.Images[m_DragNode.ImageIndex];
                }
                if (icon != null)
                    gfx.DrawImage(icon, 0, 0);
                // Text starts at x = Indent, leaving the strip left of it for the icon drawn at
                // 0,0.
                gfx.DrawString(m_DragNode.Text, tv.Font, new SolidBrush(
                    tv.ForeColor), tv.Indent, 1.0f);
                m_DragImageList.Images.Add(bmp);

                Point p = tv.PointToClient(m_StartDrag);
                // The hotspot is the press point's offset inside the image: pressing at client x
                // 50 on a node whose text starts at 40 with indent 19 gives dx = 50 + 19 - 40 =
                // 29.
                int dx = p.X + tv.Indent - m_DragNode.Bounds.Left;
                int dy = p.Y - m_DragNode.Bounds.Top;

                if (ImageList_BeginDrag(m_DragImageList.Handle, 0, dx, dy)) {
                    // DoDragDrop blocks until drop or cancel, so EndDrag runs afterwards; the
                    // bitmap is only the data payload, and the node travels via m_DragNode.
                    tv.DoDragDrop(bmp, DragDropEffects.Move | DragDropEffects.Copy);
                    ImageList_EndDrag();
                }
            }
        }


        void extendee_DragOver(object sender, DragEventArgs e) {
            TreeView tv = sender as TreeView;

            // e.X and e.Y are screen coordinates; they are turned into the parent's client space,
            // then offset by the tree's position.
            Point p2 = tv.Parent.PointToClient(new Point(e.X, e.Y));
            ImageList_DragMove(p2.X - tv.Left, p2.Y - tv.Top);

            Point formP = tv.PointToClient(new Point(e.X, e.Y));
            TreeNode tn = tv.GetNodeAt(formP);

            if (tn == null) {
                e.Effect = DragDropEffects.None;
            } else {
                // Shift wins over Control, so both held gives Move; DragDrop uses the same order
                // and must stay in step.
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
                    e.Effect = DragDropEffects.Move;
                } else if ((Control.ModifierKeys & Keys.Control) == Keys.Control) {
                    e.Effect = DragDropEffects.Copy;
                } else if (m_DefaultDragDropEffects.ContainsKey(tv)) {
                    e.Effect = (DragDropEffects) m_DefaultDragDropEffects[tv];
                } else {
                    e.Effect = DragDropEffects.Move;
                }

                if (m_DropNode != tn) {
                    // The drag image is hidden while the selection repaints so the repaint does
                    // not draw over it.
                    ImageList_DragShowNolock(false);
                    tv.SelectedNode = tn;
                    ImageList_DragShowNolock(true);
                    m_DropNode = tn;
                }

                // Walks up the target's ancestors; dragging A over A/B/C finds C.Parent = B, then
                // B.Parent = A, and forbids dropping a node into its own subtree.
                for (TreeNode parentnode = tn; parentnode.Parent != null;
                parentnode = parentnode.Parent) {
                    if (parentnode.Parent == m_DragNode) {
                        e.Effect = DragDropEffects.None;
                    }
                }
                // Dropping onto the node's current parent would leave the tree unchanged, so it is
                // refused.
                if (m_DragNode == null || m_DragNode.Parent == m_DropNode) {
                    e.Effect = DragDropEffects.None;
                }

                if (e.Effect != DragDropEffects.None) {
                    TreeNodeDragOverEventArgs ea = new TreeNodeDragOverEventArgs(m_DragNode, tn, e.Effect);

                    if (TreeNodeDragOver != null)
                        TreeNodeDragOver(tv, ea);

                    // A DragOver subscriber's Abort turns the target invalid; otherwise a
                    // collapsed hovered node arms the expand timer when AutoExpand is on.
                    if (ea.Abort) {
                        e.Effect = DragDropEffects.None;
                    } else if (!m_DropNode.IsExpanded && m_AutoExpand.Contains(tv)) {
                        m_ExpandTimer.Start();
                    }
                }
            }
        }


        void extendee_DragDrop(object sender, DragEventArgs e) {
            TreeView tv = sender as TreeView;

            // The floating image is removed before TreeNodeDrop handlers run and possibly rebuild
            // the tree.
            ImageList_DragLeave(tv.Handle);
            Point formP = tv.PointToClient(new Point(e.X, e.Y));
            TreeNode tn = tv.GetNodeAt(formP);

            // Dropping a node on itself raises nothing.
            if (m_DragNode != tn) {
                DragDropEffects de;

                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
                    de = DragDropEffects.Move;
                } else if ((Control.ModifierKeys & Keys.Control) == Keys.Control) {
                    de = DragDropEffects.Copy;
                } else if (m_DefaultDragDropEffects.ContainsKey(tv)) {
                    de = (DragDropEffects) m_DefaultDragDropEffects[tv];
                } else {
                    de = DragDropEffects.Move;
                }

                if (TreeNodeDrop != null)
                    TreeNodeDrop(tv, new TreeNodeDropEventArgs(m_DragNode, tn, de));
            }
            // Edge scrolling ends with the drop, as it does in DragLeave.
            m_ScrollTimer.Enabled = false;
        }


        void extendee_DragEnter(object sender, DragEventArgs e) {
            TreeView tv = sender as TreeView;
            ImageList_DragEnter(tv.Handle, e.X - tv.Left, e.Y - tv.Top);
            // Scrolling is enabled only while a drag is inside the tree.
            m_ScrollTimer.Enabled = true;
        }


        void extendee_DragLeave(object sender, EventArgs e) {
            TreeView tv = sender as TreeView;
            ImageList_DragLeave(tv.Handle);
            m_ScrollTimer.Enabled = false;
        }


        void m_ExpandTimer_Tick(object sender, EventArgs e) {
            // Stopped first so the timer fires once per arming.
            m_ExpandTimer.Stop();
            // Expands only if the node is still in a tree, the cursor is still over that same
            // node, and AutoExpand is still set for that tree.
            if (m_DropNode != null && m_DropNode.TreeView != null &&
            m_DropNode == m_DropNode.TreeView.GetNodeAt(
            m_DropNode.TreeView.PointToClient(Cursor.Position)) &&
            m_AutoExpand.Contains(m_DropNode.TreeView)) {
                m_DropNode.Expand();
                m_DropNode.TreeView.Invalidate();
            }
        }


        void m_ScrollTimer_Tick(object sender, EventArgs e) {
            // Scrolls the tree the drag started in, found through the dragged node.
            if (m_DragNode != null && m_DragNode.TreeView != null) {
                Point pt = m_DragNode.TreeView.PointToClient(Control.MousePosition);
                TreeNode target = m_DragNode.TreeView.GetNodeAt(pt);

                if (target == null) {
                    return;
                }
                // The top and bottom 30 px act as scroll bands; in a tree 300 px high, y > 270
                // reveals the next visible node each tick, about five rows per second.
                if (pt.Y < 30) {
                    if (target.PrevVisibleNode != null) {
                        target = target.PrevVisibleNode;
                        ImageList_DragShowNolock(false);
                        target.EnsureVisible();
                        m_DragNode.TreeView.Refresh();
                        ImageList_DragShowNolock(true);
                    }
                } else if (pt.Y > m_DragNode.TreeView.Size.Height - 30) {
                    if (target.NextVisibleNode != null) {
                        target = target.NextVisibleNode;
                        ImageList_DragShowNolock(false);
                        target.EnsureVisible();
                        m_DragNode.TreeView.Refresh();
                        ImageList_DragShowNolock(true);
                    }
                }
            }
        }
    }
}
