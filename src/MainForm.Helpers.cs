/*
 * Holds static state shared by the main form and the small nested types it uses. Its helper
 * classes share an abstract base that stores an XML string. It also defines a grid cell that
 * paints one text across a run of columns, and a grid that turns column dragging on or off on each
 * mouse press. The enums and delegates are declarations only, with no behaviour of their own.
 */
#region ************                    Ussing Directives    ************

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Security.Principal;

#endregion


namespace SELDALIX.SSP
{
    using SELDALIX.SSP.UserControls;
    using SELDALIX.SSP.DataGridViewInput;
    using System.Web;

    internal partial class MainForm : Form
    {
        private static DataTable dtArtAndResult = new DataTable("ArtAndResult");
        private static int siNumberOfChildren = 0;
        private static DataTable dtAccessoriesDetails = new DataTable();
        private static Dictionary<string, CalculationNameInfo> m_CalculationNameInfoDictionary = new Dictionary<string, CalculationNameInfo>();
        /// <summary>
        /// Static, so one value is shared by every MainForm instance; it starts null, so readers
        /// must check it before use.
        /// </summary>
        public static UserControls.CalculationBase ActiveCalculation = null;      
        internal static CalculationResult calcResult = new CalculationResult();
        internal static bool IsCmdLineFileTriggered = false;

        #region ************                 Exposed Types           ************

        /// <summary>
        /// Base for the helper types; it only carries an XML string, and the property adds no
        /// checks, so reading or writing m_XML directly behaves the same as using XML.
        /// </summary>
        internal abstract class SSPHelperClass
        {
            internal string m_XML;
            public string XML
            {
                get
                {
                    return m_XML;
                }
                set
                {
                    m_XML = value;
                }
            }
        }


        internal class QuickStartHelper : SSPHelperClass
        {
            private string m_Class;
            private CALCULATIONINTERFACETYPE m_CalcInterfaceType;

            /// <summary>
            /// Leaves Class and XML null and Type at the enum's default value.
            /// </summary>
            public QuickStartHelper()
            {
            }

            /// <summary>
            /// Class and XML are set through their properties and the type through its field; none
            /// of the three values is checked.
            /// </summary>
            public QuickStartHelper(string calculationClass, string xml, CALCULATIONINTERFACETYPE type)
            {
                Class = calculationClass;
                XML = xml;
                m_CalcInterfaceType = type;
            }

            public string Class
            {
                get
                {
                    return m_Class;
                }
                set
                {
                    m_Class = value;
                }
            }
            public CALCULATIONINTERFACETYPE Type
            {
                get { return m_CalcInterfaceType; }
                set { m_CalcInterfaceType = value; }
            }
        }

        /// <summary>
        /// Adds nothing to the base, so it carries only the XML string.
        /// </summary>
        private class HeatExchangerHelper : SSPHelperClass
        {
        }

        private class FluidHelper : SSPHelperClass
        {
            public FluidHelper()
            {

            }
            /// <summary>
            /// Stores the given XML unchanged; null is accepted.
            /// </summary>
            public FluidHelper(string xml)
            {
                XML = xml;
            }
        }

        /// <summary>
        /// Like HeatExchangerHelper, it adds no members of its own.
        /// </summary>
        private class CalculationHelper : SSPHelperClass
        {

        }

        #endregion

        #region ************                     Structures          ************

        private enum MySSPSystemFolders
        {
            Quickstarts,
            Exchangers,
            Fluids,
            Calculations,
        }
        private enum FlowType
        {
            CrossFlow,
            CounterCurrent,
            CoCurrent
        }

        #endregion

        #region ************                     Delegates           ************

        private delegate void UpdaterDelegate();
        private delegate void UpdaterInvoker();
        private delegate void UpdaterSetStatusTextDelegate(string status);
        public delegate void FilterCheckHandler(object sender, EventArgs e, bool bChecked);
        #endregion
    }

    /// <summary>
    /// Each cell from LeftColumn to RightColumn paints the leftmost cell's value, shifted left so
    /// the pieces line up as one continuous text across the whole run.
    /// </summary>
    public class DataGridViewHMergedCell : DataGridViewTextBoxCell
    {
        private int m_nLeftColumn;
        private int m_nRightColumn;
        public int LeftColumn
        {
            get { return m_nLeftColumn; }
            set { m_nLeftColumn = value; }
        }
        public int RightColumn
        {
            get { return m_nRightColumn; }
            set { m_nRightColumn = value; }
        }
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            try
            {
                int nColIndex = this.ColumnIndex;
                Pen SelectedPen = new Pen(Brushes.Black);
                SolidBrush brBackground = new SolidBrush(Color.White);
                // base.Paint is never called, so this white fill and the WhiteSmoke line on the
                // bottom edge replace the default background, borders and selection look.
                graphics.FillRectangle(brBackground, cellBounds);
                graphics.DrawLine(new Pen(new SolidBrush(Color.WhiteSmoke)),
                    cellBounds.Left, cellBounds.Bottom - 1, cellBounds.Right, cellBounds.Bottom - 1);
                int nWidthTotal = 0;
                for (int nColumn = m_nLeftColumn; nColumn <= m_nRightColumn; nColumn++)
                {
                    nWidthTotal += this.OwningRow.Cells[nColumn].Size.Width;
                }

                // Adds up the widths of the columns to the left of this cell within the run. For
                // example, with columns 2 to 4 at widths 50, 60 and 70, the cell in column 4 gets
                // 110, so its text starts 110 pixels to the left, where column 2 begins.
                int nWidthPartial = 0;
                for (int nColumn = m_nLeftColumn; nColumn < this.ColumnIndex; nColumn++)
                {
                    nWidthPartial += this.OwningRow.Cells[nColumn].Size.Width;
                }
                string MyString = "";

                // The text always comes from the leftmost cell; a null value paints as an empty
                // string.
                if (this.OwningRow.Cells[m_nLeftColumn].Value != null)
                {
                    MyString = this.OwningRow.Cells[m_nLeftColumn].Value.ToString();
                }

                TextFormatFlags TFF = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;

                // The text is drawn 11 pixels below the cell's top in the row's default font; the
                // cellStyle argument is not used.
                TextRenderer.DrawText(graphics, MyString, this.OwningRow.DefaultCellStyle.Font, new Point(cellBounds.Left - nWidthPartial, cellBounds.Top + 11),
                    Color.Black, Color.White, TFF);
            }
            catch (Exception k)
            {
                // Any failure, such as LeftColumn or RightColumn outside the row's cells, is only
                // written to the trace, so the cell may be left partly painted.
                Trace.WriteLine(k.ToString());
            }
        }
    }

    namespace DataGridViewInput
    {
        internal class DataGridViewInputs : DataGridView
        {
            public DataGridViewInputs() : base()
            { 
                this.AllowUserToOrderColumns = false; 
            }

            /// <summary>
            /// Sets the reorder flag before base.OnMouseDown runs, so the base handling of this
            /// press sees the new value. A press on the column named FillColumn blocks dragging. A
            /// press anywhere else, including a hit index of -1, allows it.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                DataGridView.HitTestInfo hit = this.HitTest(e.X, e.Y);

                // With no rows, dragging is allowed even on FillColumn.
                if (this.RowCount == 0)
                {
                    this.AllowUserToOrderColumns = true;
                } 
                else if ((hit.ColumnIndex >= 0)
                    && (this.Columns.Count > hit.ColumnIndex)
                    && this.Columns[hit.ColumnIndex].Name.Equals("FillColumn"))
                {
                    this.AllowUserToOrderColumns = false;
                }
                else
                {
                    this.AllowUserToOrderColumns = true;
                }
                base.OnMouseDown(e);
            }



            /// <summary>
            /// Only forwards to the base, as OnSorted below does.
            /// </summary>
            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
            }

            protected override void OnSorted(EventArgs e)
            {
                base.OnSorted(e);
            }
        }
    }
}
