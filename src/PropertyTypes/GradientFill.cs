using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELDALIX.SSP.PropertyTypes
{
    /// <summary>
    /// Two colours and a direction for a linear gradient. GradientChanged is raised whenever one of
    /// them changes.
    /// </summary>
    public class GradientFill
    {
        private Color m_ColorA;
        private Color m_ColorB;
        private LinearGradientMode m_GradientFillStyle;

        public event EventHandler GradientChanged;

        /// <summary>
        /// Both colours are white and the direction is vertical, so a fresh fill draws plain white
        /// whatever its direction.
        /// </summary>
        public GradientFill() : this(Color.White, Color.White, LinearGradientMode.Vertical)
        {
        }

        public GradientFill(Color colorA, Color colorB, LinearGradientMode gradientFillStyle)
        {
            m_ColorA = colorA;
            m_ColorB = colorB;
            m_GradientFillStyle = gradientFillStyle;
        }

        public Color ColorA
        {
            get { return m_ColorA; }
            // Every set raises GradientChanged, even when the new value equals the old one. The
            // constructors never raise it.
            set { m_ColorA = value; OnGradientChanged(); }
        }

        public Color ColorB
        {
            get { return m_ColorB; }
            set { m_ColorB = value; OnGradientChanged(); }
        }

        public LinearGradientMode GradientFillStyle
        {
            get { return m_GradientFillStyle; }
            set { m_GradientFillStyle = value; OnGradientChanged(); }
        }

        /// <summary>
        /// The gradient direction as an angle in degrees, as ZedGraph's Fill takes it.
        /// </summary>
        public float GradientFillStyleToFloat()
        {
            // Horizontal gives 0, ForwardDiagonal 45 and BackwardDiagonal 135. Vertical and any
            // value outside the enum fall to the default, 90.
            switch (m_GradientFillStyle)
            {
                case LinearGradientMode.Horizontal:
                    return 0f;
                case LinearGradientMode.ForwardDiagonal:
                    return 45f;
                case LinearGradientMode.BackwardDiagonal:
                    return 135f;
                default:
                    return 90f;
            }
        }

        private void OnGradientChanged()
        {
            if (GradientChanged != null)
            {
                GradientChanged(this, EventArgs.Empty);
            }
        }
    }
}
