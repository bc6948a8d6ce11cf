/*
 * Makes the label's text flash from black to bright red and back to black after Glow is called. A
 * timer ticking every 50 ms moves a shared brightness counter and repaints the label. OnPaint then
 * uses that counter as the red channel of ForeColor.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace SELDALIX.SSP.UserControls.StatusStripGlowLabel
{
    public class StatusStripGlowLabel : ToolStripStatusLabel
    {

        private const int GlowUpDelta = 20;
        private const int GlowDownDelta = 8;

        private float FontSize = 9;

        private int iGlowMax;
        private bool GlowDirectionUp;
        private int iGlowingCount;
        private bool Ready;
        private Timer timer=new Timer();
        public void Glow()
        {
            iGlowingCount = 0;
            iGlowMax = 255;
            GlowDirectionUp = true;
            Ready = false;

            // Removing the handler before adding it keeps only one handler when Glow is called
            // again mid-animation, so each tick moves the counter only once.
            timer.Tick -= new EventHandler(timer_Tick);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Interval = 50;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (!Ready)
            {
                if (GlowDirectionUp)
                {
                    // Rising by 20 reaches the 255 cap after 13 ticks (260 is clamped to 255),
                    // then falling by 8 reaches 0 after 32 more ticks.
                    iGlowingCount = iGlowingCount + GlowUpDelta;
                    if (iGlowingCount >= iGlowMax)
                    {
                        iGlowingCount = iGlowMax;
                        GlowDirectionUp = false;
                    }
                }
                else
                {
                    iGlowingCount = iGlowingCount - GlowDownDelta;
                    if (iGlowingCount <= 0)
                    {
                        iGlowingCount = 0;
                        Ready = true;
                    }
                }
            }
            else
            {
                // The tick after the counter reaches zero stops the timer.
                timer.Stop();
            }
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            this.ForeColor = System.Drawing.Color.FromArgb(iGlowingCount, 0, 0);
        }

    }
}
