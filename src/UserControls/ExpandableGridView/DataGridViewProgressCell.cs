using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ExpandableGridView
{
    /// <summary>
    /// A cell that shows its numeric value as a bar, full width at MaxValue. MaxValue is shared by
    /// all progress cells.
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        private static int m_MaxValue = 1;

        public static int MaxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            double number;
            if (m_MaxValue > 0 && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number > 0)
            {
                int width = (int)((cellBounds.Width - 6) * Math.Min(number, m_MaxValue) / m_MaxValue);
                graphics.FillRectangle(Brushes.SteelBlue, cellBounds.X + 3, cellBounds.Y + 4, width, cellBounds.Height - 9);
            }
        }
    }
}
