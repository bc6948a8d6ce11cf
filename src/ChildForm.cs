using System.Windows.Forms;
using SELDALIX.SSP.UserControls;

namespace SELDALIX.SSP
{
    /// <summary>A calculation that can print its selected result.</summary>
    internal interface ICanPrint
    {
        void CreatePrintout();
    }

    /// <summary>
    /// The MDI child (tab) of the main window: it holds a start page or one calculation screen
    /// (a CalculationBase as its first control) and prints that calculation's selected result.
    /// </summary>
    internal class ChildForm : Form, ICanPrint
    {
        private bool m_TotalFooter = true;

        public ChildForm(MainForm mainForm)
        {
            Icon = mainForm.Icon;
            ShowIcon = false;
        }

        /// <summary>Whether a printout ends with the footer of the result's totals.</summary>
        public bool TotalFooter
        {
            get { return m_TotalFooter; }
            set { m_TotalFooter = value; }
        }

        private CalculationBase Calculation
        {
            get { return Controls.Count > 0 ? Controls[0] as CalculationBase : null; }
        }

        public void CreatePrintout()
        {
            if (Calculation != null)
                Calculation.CreatePrintout(m_TotalFooter);
        }

        /// <summary>Prints the part printItem (All, Technical, Dimensions, Totals, Weighted Load) in the language culture.</summary>
        public void CreatePrintout(string culture, string printItem)
        {
            if (Calculation == null)
                return;
            for (int i = 0; i < Calculation.PrintOuts.Count; i++)
                Calculation.PrintOuts[i].Language = culture;
            Calculation.CreatePrintout(m_TotalFooter, printItem);
        }
    }
}
