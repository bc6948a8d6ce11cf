using System.Windows.Forms;
using SELDALIX.SSP.UserControls.ConnImpact;

namespace SELDALIX.SSP.UserControls.FunctionalUtilities.ConnectionImpact
{
    /// <summary>
    /// Where Connection Impact was started from: the calculation tab, or the product browser (whose
    /// printout then comes from the product basket's result).
    /// </summary>
    public enum ConnectionImpactCaller
    {
        Default,
        ProductBrowser
    }

    /// <summary>
    /// Opens the Connection Impact window for a result and prints what it shows. One instance serves the
    /// program; the window open last is the one printed.
    /// </summary>
    internal class ConnectionImpactWrapper
    {
        public static ConnectionImpactCaller m_ConnectionImpactCaller = ConnectionImpactCaller.Default;

        private static ConnectionImpactWrapper s_Instance;
        private ConnectionImpactForm m_Form;

        /// <summary>
        /// The wrapper listens to the main window's Connection Impact button from its creation on.
        /// </summary>
        private ConnectionImpactWrapper()
        {
            MainForm.onConnectionImpactLoadClicked += new ConnectionImpactLoadHandler(ShowConnectionImpact);
        }

        public static ConnectionImpactWrapper InstanceConnectionImpactWrapper
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new ConnectionImpactWrapper();
                return s_Instance;
            }
        }

        /// <summary>
        /// The open Connection Impact window, or null.
        /// </summary>
        internal ConnectionImpactForm Form
        {
            get { return m_Form; }
        }

        /// <summary>
        /// Opens Connection Impact for the result of the calculation. A window is not shown when the result
        /// has no connection articles.
        /// </summary>
        public void ShowConnectionImpact(ConnectionImpactCaller caller, CalculationResult result, CalculationBase calc, MainForm parent)
        {
            m_ConnectionImpactCaller = caller;
            if (m_Form != null && !m_Form.IsDisposed)
                m_Form.Close();
            m_Form = new ConnectionImpactForm(result, calc, parent);
            m_Form.CallCalcResultRowSelectedEvent += delegate(object sender) { m_Form = null; };
            if (m_Form.ArticlesChecked)
                m_Form.Show(parent);
            else
                m_Form.Dispose();
        }

        /// <summary>
        /// Prints the calculation of the open Connection Impact window with its connections.
        /// </summary>
        public static void CreatePrintout()
        {
            ConnectionImpactForm form = InstanceConnectionImpactWrapper.m_Form;
            if (form == null || form.IsDisposed)
                return;
            foreach (Control control in form.Controls)
            {
                ConnImpact.ConnectionImpact impact = control as ConnImpact.ConnectionImpact;
                if (impact != null)
                    impact.CreatePrintout();
            }
        }
    }
}
