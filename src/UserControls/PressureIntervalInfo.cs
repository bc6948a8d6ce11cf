using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// The line in the filter drop-down that states the maximum working pressure interval.
    /// </summary>
    public class PressureIntervalInfo : UserControl
    {
        internal Label lblPressureIntervalText;

        public PressureIntervalInfo()
        {
            lblPressureIntervalText = new Label();
            lblPressureIntervalText.Name = "lblPressureIntervalText";
            lblPressureIntervalText.AutoSize = false;
            lblPressureIntervalText.Dock = DockStyle.Fill;
            lblPressureIntervalText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Controls.Add(lblPressureIntervalText);
            Name = "PressureIntervalInfo";
        }
    }
}
