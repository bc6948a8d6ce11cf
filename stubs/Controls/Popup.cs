// Stands in for the outside library "PopupControl" (a ToolStripDropDown that pops up any control
// under another one), which no package registry serves. Written from its callers in src/
// (FluidTextBox, Exchangers/ExchangerTextBox): only the members they use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PopupControl
{
    /// <summary>
    /// A drop-down showing one control. Show(control) opens it under that control. When
    /// Resizable, the edge strips at its right and bottom drag its size between MinimumSize and
    /// MaximumSize. With FocusOnOpen the content takes the focus when it opens.
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private const int GripSize = 6;

        private readonly Control m_Content;
        private readonly ToolStripControlHost m_Host;
        private bool m_Resizable;
        private bool m_FocusOnOpen = true;
        private bool m_Resizing;
        private Point m_ResizeStart;
        private Size m_SizeAtResizeStart;

        public Popup(Control content)
        {
            m_Content = content;
            AutoSize = false;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Padding = Padding.Empty;
            m_Host = new ToolStripControlHost(content);
            m_Host.AutoSize = false;
            m_Host.Margin = Padding.Empty;
            m_Host.Padding = Padding.Empty;
            Items.Add(m_Host);
            Size = content.Size;
        }

        public bool Resizable
        {
            get { return m_Resizable; }
            set { m_Resizable = value; LayoutContent(); }
        }

        public bool FocusOnOpen
        {
            get { return m_FocusOnOpen; }
            set { m_FocusOnOpen = value; }
        }

        public void Show(Control control)
        {
            Show(control, control.ClientRectangle);
        }

        /// <summary>
        /// Opens the popup under area, given in control's client coordinates.
        /// </summary>
        public void Show(Control control, Rectangle area)
        {
            LayoutContent();
            Show(control, new Point(area.Left, area.Bottom));
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            if (m_FocusOnOpen)
            {
                m_Content.Focus();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutContent();
        }

        private void LayoutContent()
        {
            if (m_Host == null)
            {
                return;
            }
            int grip = m_Resizable ? GripSize : 0;
            m_Host.Size = new Size(Math.Max(Width - grip, 0), Math.Max(Height - grip, 0));
        }

        private bool OnGrip(Point point)
        {
            return m_Resizable && (point.X >= Width - GripSize || point.Y >= Height - GripSize);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && OnGrip(e.Location))
            {
                m_Resizing = true;
                m_ResizeStart = Control.MousePosition;
                m_SizeAtResizeStart = Size;
                Capture = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_Resizing)
            {
                Point now = Control.MousePosition;
                Size = new Size(m_SizeAtResizeStart.Width + now.X - m_ResizeStart.X,
                                m_SizeAtResizeStart.Height + now.Y - m_ResizeStart.Y);
            }
            Cursor = m_Resizing || OnGrip(e.Location) ? Cursors.SizeNWSE : Cursors.Default;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_Resizing)
            {
                m_Resizing = false;
                Capture = false;
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Resizable)
            {
                ControlPaint.DrawSizeGrip(e.Graphics, BackColor, Width - 12, Height - 12, 12, 12);
            }
        }
    }
}
