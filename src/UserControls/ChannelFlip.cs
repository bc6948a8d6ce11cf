using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// The port switch of the Performance and Rating inputs. It shows the channels per pass of
    /// each side (the plates less one, split between the sides and over the passes; with an odd
    /// count one side has one more) and a flipper between them. Clicking it switches the ports:
    /// the sides trade their channel counts and the Channel value becomes 1; back in the right
    /// position it is -1. A single selected exchanger that does not allow a port switch keeps the
    /// flipper where it is.
    /// </summary>
    public class ChannelFlip : Control
    {
        private readonly SSPValue m_Channel;
        private SSPValue m_Plates;
        private SSPValue m_Passes;
        private HeatExchangerCollection m_HeatExchangers;

        public ChannelFlip(SSPValue channel, SSPValue plates, SSPValue passes, HeatExchangerCollection heatExchangers)
        {
            m_Channel = channel;
            m_Plates = plates;
            m_Passes = passes;
            m_HeatExchangers = heatExchangers;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Cursor = Cursors.Hand;
        }

        public SSPValue Plates
        {
            get { return m_Plates; }
            set { m_Plates = value; Invalidate(); }
        }

        public SSPValue Passes
        {
            get { return m_Passes; }
            set { m_Passes = value; Invalidate(); }
        }

        public HeatExchangerCollection HeatExchangers
        {
            get { return m_HeatExchangers; }
            set { m_HeatExchangers = value; }
        }

        /// <summary>
        /// True (ports not switched, Channel -1) when the flipper is on the right.
        /// </summary>
        public bool FlipperPosRight
        {
            get { return ValueOf(m_Channel) != 1; }
            set
            {
                m_Channel.Value = value ? -1 : 1;
                m_Channel.SIValue = m_Channel.Value;
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (m_HeatExchangers != null && m_HeatExchangers.Count == 1 && !m_HeatExchangers[0].PortSwitchAllowed)
            {
                return;
            }
            FlipperPosRight = !FlipperPosRight;
        }

        private static int ValueOf(SSPValue value)
        {
            return value != null && value.Value != null ? (int)Math.Round(Convert.ToDouble(value.Value)) : 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Enabled ? SystemColors.Window : SystemColors.Control);

            int channels = Math.Max(ValueOf(m_Plates) - 1, 0);
            int passes = Math.Max(ValueOf(m_Passes), 1);
            int more = (channels + 1) / 2 / passes;
            int fewer = channels / 2 / passes;
            int left = FlipperPosRight ? more : fewer;
            int right = FlipperPosRight ? fewer : more;

            Rectangle leftText = new Rectangle(0, 0, Width / 2 - 20, Height);
            Rectangle rightText = new Rectangle(Width / 2 + 20, 0, Width / 2 - 20, Height);
            Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, left.ToString(), Font, leftText, textColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            TextRenderer.DrawText(e.Graphics, right.ToString(), Font, rightText, textColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);

            Rectangle track = new Rectangle(Width / 2 - 16, Height / 2 - 6, 32, 12);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, track);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, track);
            Rectangle knob = new Rectangle(FlipperPosRight ? track.Right - 14 : track.Left, track.Top - 2, 14, 16);
            e.Graphics.FillRectangle(Enabled ? SystemBrushes.Highlight : SystemBrushes.ControlDark, knob);
        }
    }
}
