/*
 * Draws two temperature profiles over gray axes with hatch marks: a primary curve in red and a
 * secondary curve in blue, each with a direction arrow. Plot either lays raw temperature arrays
 * out along a synthetic x scale or takes ready-made points. Both versions store the points in
 * m_Prim and m_Sec and call Invalidate, so the drawing happens in OnPaint. OnPaint fits the
 * bounding box of both curves into the padded client area through ConvertPoint, which DrawArrow
 * also uses. When either curve is missing or has fewer than two points, only the axes and hatches
 * are drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;

namespace SELDALIX.SSP.UserControls
{
  public class TemperatureGraph : UserControl
  {
    // Constructor
    public TemperatureGraph()
    {
      InitializeComponent();
    }
    
    /// <summary>
    /// Curve points in data units, with X the synthetic position built by Plot and Y the
    /// temperature; null or fewer than two points makes OnPaint draw axes only.
    /// </summary>
    private PointF[] m_Prim;
    private PointF[] m_Sec;
    /// <summary>
    /// Kept for OnPaint, which inverts the secondary arrow when this is false.
    /// </summary>
    private bool m_CoCurrent;
    private bool mCaseCalc;
    private IContainer components;

    public bool CaseCalc
    {
        get { return mCaseCalc; }
        set { this.mCaseCalc = value; }
    }

    /// <summary>
    /// Builds x positions from the sample order: the first value sits at 0, each later sample
    /// advances x by 1, and a value equal to its predecessor first jumps x by 7 more, stretching
    /// flat runs; for prim {50, 40, 40, 30} the points are (0,50), (1,40), (9,40), (10,30), while a
    /// two-value array gets x 0 and 10.
    /// </summary>
    public void Plot(float[] prim, float[] sec, bool coCurrent)
    {
        if (prim.Length < 2)
        {
            m_Prim = null;
        }
        else if (prim.Length == 2)
        {
            m_Prim = new PointF[2];
            m_Prim[0] = new PointF(0, prim[0]);
            m_Prim[1] = new PointF(10, prim[1]);
        }
        else
        {
            m_Prim = new PointF[prim.Length];
            m_Prim[0] = new PointF(0, prim[0]);
            float x = 1;

            for (int i = 1; i < prim.Length; i++)
            {
                if (prim[i - 1] == prim[i]) { x += 7; }
                m_Prim[i] = new PointF(x, prim[i]);
                x++;
            }
        }

        // The secondary array gets the same layout, but when not co-current it is read back to
        // front, so m_Sec[0] holds the last value of sec.
        if (sec.Length < 2)
        {
            m_Sec = null;
        }
        else if (sec.Length == 2)
        {
            // Set direction
            if (coCurrent)
            {
                m_Sec = new PointF[2];
                m_Sec[0] = new PointF(0, sec[0]);
                m_Sec[1] = new PointF(10, sec[1]);
            }
            else
            {
                m_Sec = new PointF[2];
                m_Sec[0] = new PointF(0, sec[1]);
                m_Sec[1] = new PointF(10, sec[0]);
            }
        }
        else
        {
            // Set direction
            if (coCurrent)
            {
                m_Sec = new PointF[sec.Length];
                m_Sec[0] = new PointF(0, sec[0]);
                float x = 1;
                for (int i = 1; i < sec.Length; i++)
                {
                    if (sec[i - 1] == sec[i]) { x += 7; }
                    m_Sec[i] = new PointF(x, sec[i]);
                    x++;
                }
            }
            else
            {
                m_Sec = new PointF[sec.Length];
                m_Sec[0] = new PointF(0, sec[sec.Length - 1]);
                float x = 1;
                // Walks sec backwards; each value is compared with the one after it in sec, which
                // is the one placed just before it in m_Sec.
                for (int i = (sec.Length - 2); i >= 0; i--)
                {
                    if (sec[i + 1] == sec[i]) { x += 7; }
                    m_Sec[sec.Length - 1 - i] = new PointF(x, sec[i]);
                    x++;
                } 
            }
        }

        // n is how much further in x the secondary curve reaches than the primary; it is zero when
        // either curve is missing.
        float n = (m_Prim != null && m_Sec != null) ? m_Sec[m_Sec.Length - 1].X - m_Prim[m_Prim.Length - 1].X : 0;
        // Stretches the shorter curve so both end at the same x: from the first gap wider than 1
        // onward (a flat run, or the 0-to-10 step of a two-value curve), every later point moves
        // right by n; for prim ending at 10 and sec at 17, n = 7 and the tail of prim now ends at
        // 17, while a curve with no such gap is left unchanged.
        if (n > 0)
        {
            bool isFirst = false;
            for (int i = 0; i < m_Prim.Length - 1; i++)
            {
                if (isFirst || m_Prim[i + 1].X - m_Prim[i].X > 1)
                {
                    m_Prim[i + 1].X += n;
                    isFirst = true;
                }
            }

        }
        else if (n < 0)
        {
            // The same stretch applied to the secondary curve; subtracting a negative n moves its
            // points right.
            bool isFirst = false;
            for (int i = 0; i < m_Sec.Length - 1; i++)
            {
                if (isFirst || m_Sec[i + 1].X - m_Sec[i].X > 1)
                {
                    m_Sec[i + 1].X -= n;
                    isFirst = true;
                }
            }

        }

        m_CoCurrent = coCurrent;

        // Redraw the graph
        Invalidate();
    }

    /// <summary>
    /// Takes precomputed points as they are; the arrays are kept by reference, so later changes by
    /// the caller show up at the next repaint.
    /// </summary>
    public void Plot(PointF[] prim, PointF[] sec, bool coCurrent)
    {
        m_Prim = prim;
        m_Sec = sec;
        m_CoCurrent = coCurrent;

        Invalidate();
    }

    /// <summary>
    /// Length in pixels of each arrowhead barb.
    /// </summary>
    private float m_ArrowLength = 16;
    [DefaultValue(16)]
    public float ArrowLength
    {
        get { return m_ArrowLength; }
        set { m_ArrowLength = value; }
    }

    /// <summary>
    /// Angle in degrees between each barb and the curve; DrawArrow converts it to radians.
    /// </summary>
    private float m_ArrowAngle = 25;
    [DefaultValue(25)]
    public float ArrowAngle
    {
        get { return m_ArrowAngle; }
        set { m_ArrowAngle = value; }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

      if (m_Prim != null && m_Sec != null && m_Prim.Length > 1 && m_Sec.Length > 1)
      {
        // Bounding box of both curves in data units; else-if is enough because a value below min
        // cannot also exceed max when both started from the same point.
        PointF min = new PointF(m_Prim[0].X, m_Prim[0].Y);
        PointF max = new PointF(m_Prim[0].X, m_Prim[0].Y);

        
        for (int i = 1; i < m_Prim.Length; i++)
        {
          if (min.X > m_Prim[i].X)
            min.X = m_Prim[i].X;
          else if (max.X < m_Prim[i].X)
            max.X = m_Prim[i].X;

          if (min.Y > m_Prim[i].Y)
            min.Y = m_Prim[i].Y;
          else if (max.Y < m_Prim[i].Y)
            max.Y = m_Prim[i].Y;
        }

        for (int i = 0; i < m_Sec.Length; i++)
        {
          if (min.X > m_Sec[i].X)
            min.X = m_Sec[i].X;
          else if (max.X < m_Sec[i].X)
            max.X = m_Sec[i].X;

          if (min.Y > m_Sec[i].Y)
            min.Y = m_Sec[i].Y;
          else if (max.Y < m_Sec[i].Y)
            max.Y = m_Sec[i].Y;
        }

        RectangleF currentRect = new RectangleF(min.X, min.Y, max.X - min.X, max.Y - min.Y);
        // The plot area is the client area inset by Padding; ConvertPoint maps currentRect onto
        // it.
        RectangleF windowRect = new RectangleF(
          ClientRectangle.X + Padding.Left, ClientRectangle.Y + Padding.Top,
          ClientRectangle.Width - Padding.Horizontal, ClientRectangle.Height - Padding.Vertical);

        e.Graphics.SmoothingMode = SmoothingMode.None;
        e.Graphics.PixelOffsetMode = PixelOffsetMode.None;

        //Draw coordinate system
        Pen pen = new Pen(Color.Gray, 2.0F);
        // Both axes sit 5 pixels outside the plot area: the y axis left of Padding.Left, and the x
        // axis offset from the bottom by Padding.Left.
        pen.StartCap = LineCap.Round;
        pen.EndCap = LineCap.ArrowAnchor;

        //y
        e.Graphics.DrawLine(pen, new Point(Padding.Left - 5, Height - 5), new Point(Padding.Left - 5, 5));

        //x
        e.Graphics.DrawLine(pen, new Point(5, Height - Padding.Left + 5), new Point(Width - 5, Height - Padding.Left + 5));
        pen.Dispose();

        //draw hatches
        pen = new Pen(Color.Gray, 1f);
        //y
        float interval;
        // Height is an int, so this division truncates: the default height of 244 gives a spacing
        // of 11, and the x hatches reuse this height-based spacing.
        interval = (Height - 10) / 20;
        for (float i = 20; i < (Height - 20); i += interval)
        {
            e.Graphics.DrawLine(pen, new PointF(Padding.Left - 8, i), new PointF(Padding.Left, i));
        }

        //x
        for (float i = 20; i < (Width - 20); i += interval)
        {
            e.Graphics.DrawLine(pen, new PointF(i, Height - Padding.Left), new PointF(i, Height - Padding.Left + 8));
        }

        // Axes and hatches were drawn unsmoothed; the curves and arrows are antialiased.
        e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
        e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

        // Draw the two curves
        Pen pen1 = new Pen(Color.Red, 2.0F);
        for (int i = 1; i < m_Prim.Length; i++)
        {
            e.Graphics.DrawLine(pen1, ConvertPoint(m_Prim[i - 1], currentRect, windowRect), ConvertPoint(m_Prim[i], currentRect, windowRect));
        }
        // The arrow sits on the middle segment, between points Length/2 - 1 and Length/2; for four
        // points that is the segment from point 1 to point 2.
        DrawArrow(e.Graphics, m_Prim[m_Prim.Length / 2 - 1], m_Prim[m_Prim.Length / 2], m_Prim[0], currentRect, windowRect, pen1, false);

        Pen pen2 = new Pen(Color.Blue, 2.0F);
        for (int i = 1; i < m_Sec.Length; i++)
        {
            e.Graphics.DrawLine(pen2, ConvertPoint(m_Sec[i - 1], currentRect, windowRect), ConvertPoint(m_Sec[i], currentRect, windowRect));
        }
        // A counter-current secondary was stored reversed, so its arrow is inverted and points
        // right to left, from the first value of sec towards its last.
        DrawArrow(e.Graphics, m_Sec[m_Sec.Length / 2 - 1], m_Sec[m_Sec.Length / 2], m_Sec[0], currentRect, windowRect, pen2, !m_CoCurrent);

            if (mCaseCalc) { return; }

      }
      else
      {
        //Draw coordinate system
        Pen pen = new Pen(Color.Gray, 3.0F);
        // Without two complete curves, only the axes (drawn with a 3-pixel pen) and the hatches
        // are drawn.
        pen.StartCap = LineCap.Round;
        pen.EndCap = LineCap.ArrowAnchor;

        //y
        e.Graphics.DrawLine(pen, new Point(Padding.Left - 5, Height - 5), new Point(Padding.Left - 5, 5));

        //x
        e.Graphics.DrawLine(pen, new Point(5, Height - Padding.Left + 5), new Point(Width - 5, Height - Padding.Left + 5));
        pen.Dispose();

        //draw hatches
        pen = new Pen(Color.Gray, 1f);
        //y
        float interval;
        interval = (Height - 10) / 20;
        for (float i = 20; i < (Height - 20); i += interval)
        {
            e.Graphics.DrawLine(pen, new PointF(Padding.Left - 8, i), new PointF(Padding.Left, i));
        }

        //x
        for (float i = 20; i < (Width - 20); i += interval)
        {
            e.Graphics.DrawLine(pen, new PointF(i, Height - Padding.Left), new PointF(i, Height - Padding.Left + 8));
        }

      }

    }

    /// <summary>
    /// Linear map from data units to pixels, with Y flipped so higher temperatures draw higher;
    /// with data Y from 20 to 80 and a plot area of top 10 and height 200, Y 80 maps to 10 and Y 20
    /// maps to 210.
    /// </summary>
    private PointF ConvertPoint(PointF source, RectangleF sourceRect, RectangleF destRect)
    {
      return new PointF(
        (source.X - sourceRect.X) * destRect.Width / sourceRect.Width + destRect.X,
        destRect.Height - (source.Y - sourceRect.Y) * destRect.Height / sourceRect.Height + destRect.Y);
    }

    /// <summary>
    /// Works in pixel space on the segment from a to b, placing the arrowhead near its midpoint.
    /// </summary>
    private void DrawArrow(
      Graphics g, PointF a, PointF b, PointF c,
      RectangleF sourceRect, RectangleF destRect, Pen pen, bool inverted)
    {
      PointF a_ = ConvertPoint(a, sourceRect, destRect);
      PointF b_ = ConvertPoint(b, sourceRect, destRect);
      PointF c_ = ConvertPoint(c, sourceRect, destRect);

      float d_y = b_.Y - a_.Y;
      float d_x = b_.X - a_.X;
      // k and d are the slope and intercept of the line through a_ and b_; they put the tip on
      // that line.
      float k = d_y / d_x;
      float d = a_.Y - k * a_.X;

      // alpha is the direction of the segment; adding pi when inverted flips which way the barbs
      // open.
      float alpha = (float)(Math.Atan(d_y / d_x) + (inverted ? Math.PI : 0));
      float beta = (float)(Math.PI / 180 * m_ArrowAngle);

      // m is the horizontal offset from a_ to the tip: half the segment length plus or minus half
      // the barb length projected onto the line, times cos(alpha) to turn it into an x distance.
      float n = a_.X;
      float m;
      if (inverted)
      {
        m = (float)Math.Abs((Math.Sqrt(d_y * d_y + d_x * d_x) - m_ArrowLength * Math.Cos(beta)) / 2 * Math.Cos(alpha));
      }
      else
      {
        m = (float)Math.Abs((Math.Sqrt(d_y * d_y + d_x * d_x) + m_ArrowLength * Math.Cos(beta)) / 2 * Math.Cos(alpha));
      }


      // p is the y of the tip on the line at x = n + m.
      float p = (m + n) * k + d;

      // Each barb runs back from the tip by ArrowLength, at alpha minus beta and at alpha plus
      // beta.
      g.DrawLine(pen,
         m + n, p,
        (float)(m + n - Math.Cos(alpha - beta) * m_ArrowLength),
        (float)(p - Math.Sin(alpha - beta) * m_ArrowLength));
      g.DrawLine(pen,
        m + n, p,
        (float)(m + n - Math.Cos(alpha + beta) * m_ArrowLength),
        (float)(p - Math.Sin(alpha + beta) * m_ArrowLength));
    }

    /// <summary>
    /// Clearing both curves makes OnPaint fall back to drawing the axes only.
    /// </summary>
    internal void DrawEmptyGraph()
    {
        m_Prim = null;
        m_Sec = null;
        Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The 10-pixel Padding sets the inset that OnPaint uses for the plot area; double buffering
    /// avoids flicker on repaint.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.Transparent;
        this.DoubleBuffered = true;
        this.Name = "TemperatureGraph";
        this.Padding = new Padding(10);
        this.Size = new Size(300, 244);
        this.ResumeLayout(false);
    }
  }
}
