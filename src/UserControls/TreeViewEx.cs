/*
 * Tree view that double-buffers its painting, skips background erasing and shows a hand cursor
 * once a node is hovered.
 */
using System;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    public class TreeViewEx : TreeView
    {
        private const int WM_ERASEBKGND = 0x14;

        #region Constructor
        /// <summary>
        /// default constructor
        /// </summary>
        public TreeViewEx()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
        }
        #endregion
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Reporting the erase as handled without drawing avoids the flash before the
            // double-buffered paint.
            if (m.Msg == WM_ERASEBKGND)
            {
                m.Result = IntPtr.Zero;
                return;
            }
            base.WndProc(ref m);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.NodeMouseHover += new System.Windows.Forms.TreeNodeMouseHoverEventHandler(this.TreeViewEx_NodeMouseHover);
            this.ResumeLayout(false);

        }

        private void TreeViewEx_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
            // Set on hover; nothing here changes the cursor back.
            this.Cursor = Cursors.Hand;
        }
    }
}
