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

        /// <summary>
        /// The tab shown comes to the front with its content: in tab mode the main window hides the
        /// content of every other tab (MDITabStripButton.OnClick, TDI_Tabs_Click).
        /// </summary>
        protected override void OnActivated(System.EventArgs e)
        {
            if (Controls.Count > 0)
                Controls[0].Visible = true;
            base.OnActivated(e);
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

        /// <summary>Prints the selected result in the printout language of the status bar (as the quotes do).</summary>
        public void CreatePrintout()
        {
            if (Calculation == null)
                return;
            SetPrintoutLanguage(SettingsTools.DefaultPrintoutLanguage);
            Calculation.CreatePrintout(m_TotalFooter);
        }

        /// <summary>Prints the part printItem (All, Technical, Dimensions, Totals, Weighted Load) in the language culture.</summary>
        public void CreatePrintout(string culture, string printItem)
        {
            if (Calculation == null)
                return;
            SetPrintoutLanguage(culture);
            Calculation.CreatePrintout(m_TotalFooter, printItem);
        }

        private void SetPrintoutLanguage(string culture)
        {
            for (int i = 0; i < Calculation.PrintOuts.Count; i++)
                Calculation.PrintOuts[i].Language = culture;
        }
    }
}
