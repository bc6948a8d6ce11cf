/*
 * Fills a label's background with a two-colour linear gradient taken from a GradientFill object,
 * and repaints when that object reports a change or is replaced. The gradient is rebuilt from the
 * current colours and client size on each background paint.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SELDALIX.SSP.PropertyTypes;

namespace SELDALIX.SSP.UserControls
{
	/// <summary>
	/// An extended label control that includes a background gradient.
	/// </summary>
   public class GradientLabel : System.Windows.Forms.Label
   {
		
		private Brush m_backgroundGradientBrush;

		/// <summary>
		/// Default gradient runs vertically from ButtonHighlight to ControlLight.
		/// </summary>
		private GradientFill m_backgroundGradient = 
			new GradientFill(
				Color.FromKnownColor(KnownColor.ButtonHighlight),
				Color.FromKnownColor(KnownColor.ControlLight),
				LinearGradientMode.Vertical);

		/// <summary>
		/// Keeps the delegate that is subscribed to GradientChanged, so that exact instance can be
		/// removed later.
		/// </summary>
		private System.EventHandler handlerBackgroundGradientChanged; 

		public GradientLabel()
		{
			handlerBackgroundGradientChanged = new System.EventHandler(BackgroundGradientChanged);
			m_backgroundGradient.GradientChanged += handlerBackgroundGradientChanged;
		}

		public GradientLabel(GradientFill gradientfill)
		{
			m_backgroundGradient = gradientfill;
		}

		public GradientLabel(string text)
		{
			this.Text = text;
		}
		
		public GradientLabel(string text, GradientFill gradientfill)
		{
			this.Text = text;
			m_backgroundGradient = gradientfill;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_backgroundGradientBrush != null)
				m_backgroundGradientBrush.Dispose();
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Content visibility makes the designer serialize the GradientFill's own properties rather
		/// than replace the object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GradientFill BackgroundGradient
		{
			get { return m_backgroundGradient; }
			set
			{
				m_backgroundGradient = value;
				if(handlerBackgroundGradientChanged != null)
					m_backgroundGradient.GradientChanged -= handlerBackgroundGradientChanged;
				handlerBackgroundGradientChanged = new System.EventHandler(BackgroundGradientChanged);				
				m_backgroundGradient.GradientChanged += handlerBackgroundGradientChanged;
				// The cached brush holds the old colours, so it is disposed and cleared;
				// BackgroundGradientBrush rebuilds it when next read.
				if (m_backgroundGradientBrush != null)
					m_backgroundGradientBrush.Dispose();
				m_backgroundGradientBrush = null;
				Invalidate();
			}
		}

		/// <summary>
		/// Creates the brush on first use and caches it, sized to ClientRectangle as it was at
		/// creation time.
		/// </summary>
		private Brush BackgroundGradientBrush
		{
			get
			{
				if (m_backgroundGradientBrush == null)
					m_backgroundGradientBrush = new LinearGradientBrush(
						ClientRectangle, 
						m_backgroundGradient.ColorA, m_backgroundGradient.ColorB, 
						m_backgroundGradient.GradientFillStyle);
				return m_backgroundGradientBrush;
			}
		}

		/// <summary>
		/// Runs on GradientChanged: it drops the cached brush and requests a repaint so the new
		/// colours appear.
		/// </summary>
		private void BackgroundGradientChanged(object sender, System.EventArgs e)
		{
			if(m_backgroundGradientBrush != null)
				m_backgroundGradientBrush.Dispose();
			m_backgroundGradientBrush = null;
			Invalidate();
		}
		
		/// <summary>
		/// Builds a new brush on every paint and disposes it afterwards, so the fill always matches
		/// the current size and colours whatever the cached brush holds.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
            LinearGradientBrush LinGradBrush = new LinearGradientBrush(this.ClientRectangle, m_backgroundGradient.ColorA, m_backgroundGradient.ColorB, m_backgroundGradient.GradientFillStyle);

            e.Graphics.FillRectangle(LinGradBrush, ClientRectangle);
            LinGradBrush.Dispose();
        }


    }
}
