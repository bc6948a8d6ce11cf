/*
 * Paints the control's background as a linear gradient from a start colour to an end colour at a
 * set angle, and can frame it with a one-pixel border.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
	internal class GradientBar : ScrollableControl
	{
		public GradientBar()
		{
		}
		
		Color m_StartColor = Color.FromArgb(175,233,176);
		Color m_EndColor = Color.FromArgb(255,255,255);
		Color m_BorderColor = Color.FromArgb(189,202,234);
		/// <summary>
		/// Gradient direction in degrees, measured clockwise from the x axis, as
		/// LinearGradientBrush expects.
		/// </summary>
		float m_Angle;
		bool m_ShowBorder;
		
		#region "Properties"

		public bool ShowBorder
		{
			get{ return m_ShowBorder; }
			set{ m_ShowBorder=value; }
		}

		public float Angle {
			set { m_Angle = value; Invalidate(); }
			get { return m_Angle; }
		}
		
		public Color EndColor {
			set { m_EndColor = value; Invalidate(); }
			get { return m_EndColor; }
		}
		
		public Color StartColor {
			set { m_StartColor = value; Invalidate(); }
			get { return m_StartColor; }
		}
		
		public Color BorderColor
		{
			set{ m_BorderColor = value; }
			get{ return m_BorderColor; }
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{			
			// LinearGradientBrush throws for a rectangle of zero width or height, so the catch
			// means a collapsed control just paints nothing.
			try
			{
				Rectangle rect;
				
				if(m_ShowBorder)
				{
					Rectangle r = ClientRectangle;
					// DrawRectangle covers one pixel past the given size, so a 100x20 client needs
					// a 99x19 rectangle to keep the outline inside.
					rect = new Rectangle(r.Location, new Size(ClientRectangle.Width-1, ClientRectangle.Height-1));
					e.Graphics.DrawRectangle(new Pen(m_BorderColor), rect);
					// Shrinks each side by one pixel, so a 100x20 client gets a 98x18 fill at
					// (1,1) that leaves the border visible.
					rect = Rectangle.Inflate(ClientRectangle, -1, -1);
				}
				else
					rect = this.ClientRectangle;
				
				System.Drawing.Drawing2D.LinearGradientBrush   LinGrBrush   =  
					new  System.Drawing.Drawing2D.LinearGradientBrush(rect, m_StartColor, m_EndColor,m_Angle);

				e.Graphics.FillRectangle(LinGrBrush, rect);
			}
			catch {}
		}
		
	}

}
