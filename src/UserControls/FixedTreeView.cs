using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// A TreeView whose check boxes stay in step with Checked: the native control toggles a
    /// check box shown on a double-click without raising AfterCheck, so a double-click on a check
    /// box is dropped (its first click has already toggled it).
    /// </summary>
    public class FixedTreeView : TreeView
    {
        private const int WM_LBUTTONDBLCLK = 0x203;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_LBUTTONDBLCLK && CheckBoxes)
            {
                long lParam = m.LParam.ToInt64();
                Point point = new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
                if (HitTest(point).Location == TreeViewHitTestLocations.StateImage)
                {
                    m.Result = IntPtr.Zero;
                    return;
                }
            }
            base.WndProc(ref m);
        }
    }
}
