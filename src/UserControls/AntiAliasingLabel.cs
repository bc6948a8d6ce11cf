using System.Drawing.Text;
using System.Windows.Forms;

namespace SELDALIX.SSP.AntiAliasingLabel
{
    /// <summary>
    /// A Label drawn through GDI+ with the chosen TextRenderingHint.
    /// </summary>
    public class AntiAliasingLabel : Label
    {
        private TextRenderingHint m_TextRenderingHint = TextRenderingHint.AntiAlias;

        public AntiAliasingLabel()
        {
            UseCompatibleTextRendering = true;
        }

        public TextRenderingHint TextRenderingHint
        {
            get { return m_TextRenderingHint; }
            set { m_TextRenderingHint = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = m_TextRenderingHint;
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// A LinkLabel that draws anti-aliased when it renders through GDI+ (useCompatibleTextRendering).
    /// </summary>
    public class AntiAliasingLinkLabel : LinkLabel
    {
        public AntiAliasingLinkLabel(bool useCompatibleTextRendering)
        {
            UseCompatibleTextRendering = useCompatibleTextRendering;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            base.OnPaint(e);
        }
    }
}
