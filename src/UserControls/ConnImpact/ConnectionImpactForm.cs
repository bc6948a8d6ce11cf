using System;
using System.Drawing;


using SELDALIX.SSP.Properties;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// A form that contains a <see cref="ConnectionImpact">Connection Impact</see> user control
    /// </summary>
    public class ConnectionImpactForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ConnectionImpact connectionImpact;
        private bool windowInitialized;
        public bool m_ConnArticlesAvailable;

        #region Event delegates
        private OnConnectionImpactClosed ConnImpactClosed;
        #endregion

        /// <summary>
        /// Create a new ConnectionImpactForm.
        /// </summary>
        internal ConnectionImpactForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Create a new ConnectionImpactForm.
        /// </summary>
        /// <param name="result">Calculation result selected from main grid</param>
        /// <param name="calc">Associated Calculation of the result</param>
        /// <param name="parent">Parent form i.e. MainForm</param>
        internal ConnectionImpactForm(CalculationResult result, CalculationBase calc, MainForm parent)
        {
            InitializeComponent();

            #region Restore window size & state
            // Start from a known state. Both values are overwritten below, depending on whether
            // the saved bounds can be reused.
            WindowState = System.Windows.Forms.FormWindowState.Normal;
            StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            // Saved bounds are reused only when they are set and still overlap some monitor's
            // working area. A window saved on a monitor that is no longer attached therefore does
            // not open off-screen.
            if (Settings.Default.ConnectionImpact_WindowSize != System.Drawing.Rectangle.Empty && IsVisibleOnAnyScreen(Settings.Default.ConnectionImpact_WindowSize))
            {
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                DesktopBounds = Settings.Default.ConnectionImpact_WindowSize;
                // The state is applied after the bounds, so a maximized window keeps the saved
                // normal bounds as its restore size.
                WindowState = Settings.Default.ConnectionImpact_WindowState;
            }
            else
            {
                // The saved position is unusable, so Windows picks the location, but the saved
                // size is kept if there is one.
                StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
                if (Settings.Default.ConnectionImpact_WindowSize != System.Drawing.Rectangle.Empty)
                    this.Size = Settings.Default.ConnectionImpact_WindowSize.Size;
            }
            // Until this flag is set, TrackWindowState ignores resize and move. This keeps the
            // 800x600 size from InitializeComponent and the restore steps above from overwriting
            // the saved bounds.
            windowInitialized = true;
            #endregion

            //Load Connection impact UI
            connectionImpact = new ConnectionImpact(result, calc, parent);
            connectionImpact.Dock = DockStyle.Fill;
            this.Controls.Add(connectionImpact);

            //Migration - Bug Fixed: already registered event within control, now join with form closing event
            connectionImpact.ConnectClosingEventWithForm();

            // When ExecuteClose is set, the Load handler also closes the form before it is shown.
            if (connectionImpact.ExecuteClose)
                m_ConnArticlesAvailable = false;
            else
                m_ConnArticlesAvailable = true;
        }

        /// <summary>
        /// Returns true if the given rectangle lays partially or perfectly on one of the current pc monitors
        /// </summary>
        /// <param name="rect">The rectangle to evaluate.</param>
        /// <returns>True if the given rectangle is on one of the available monitors, otherwise false</returns>
        private bool IsVisibleOnAnyScreen(System.Drawing.Rectangle rect)
        {
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                // Any partial overlap counts. WorkingArea excludes the taskbar.
                if (screen.WorkingArea.IntersectsWith(rect))
                {
                    return true;
                }
            }

            return false;
        }

        #region Events Handler
        /// <summary>
        /// handles the FormClosed event of the <see cref="ConnectionImpactForm">ConnectionImpactForm</see> control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs">FormClosedEventArgs</see> instance containing the event data.</param>
        private void ConnectionImpactForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            base.OnClosed(e);
            // Minimized is stored as Normal, so the next open never starts minimized. The bounds
            // were already recorded by TrackWindowState.
            switch (this.WindowState)
            {
                case FormWindowState.Normal:
                case FormWindowState.Maximized:
                    Settings.Default.ConnectionImpact_WindowState = this.WindowState;
                    break;
                case FormWindowState.Minimized:
                default:
                    Settings.Default.ConnectionImpact_WindowState = FormWindowState.Normal;
                    break;
            }

            // Persists both the state and the bounds tracked during resize and move.
            Settings.Default.Save();
            // Subscribers are notified before the hosted control is disposed.
            if (this.ConnImpactClosed != null)
                ConnImpactClosed.Invoke(new object());

            connectionImpact.Dispose();
        }

        /// <summary>
        /// handles the FormClosing event of the <see cref="ConnectionImpactForm">ConnectionImpactForm</see> control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs">FormClosingEventArgs</see> instance containing the event data.</param>
        private void ConnectionImpactForm_FormClosing(object sender, FormClosingEventArgs e)
        { }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            TrackWindowState();
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            TrackWindowState();
        }

        private void TrackWindowState()
        {
            if (!windowInitialized)
            {
                return;
            }

            // Only normal bounds are recorded. Maximized or minimized bounds would otherwise
            // replace the restore size.
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.ConnectionImpact_WindowSize = this.DesktopBounds;
            }

        }
        #endregion

        /// <summary>
        /// handles the Load event of the <see cref="ConnectionImpact">Connection impact form</see> control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs">EventArgs</see> instance containing the event data.</param>
        private void ConnectionImpactForm_Load(object sender, EventArgs e)
        {
            if (connectionImpact.ExecuteClose)
                this.Close();
        }

        /// <summary>
        /// Gets or sets ArticlesChecked.
        /// </summary>
        /// <value>True if articles are checked and valid. False if not</value>
        public bool ArticlesChecked { get { return m_ConnArticlesAvailable; } set { m_ConnArticlesAvailable = value; } }

        #region Component Designer generated code

        #region Event library
        /// <summary>
        /// Raised when the <see cref="ConnectionImpact">Connection Impact</see> has closed
        /// </summary>
        public event OnConnectionImpactClosed CallCalcResultRowSelectedEvent
        {
            // Adds the handler without a lock. Combine builds a new delegate, and CompareExchange
            // stores it only if the field still holds the one that was read. Otherwise the loop
            // retries with the newer value.
            add
            {
                OnConnectionImpactClosed oldHandler;
                OnConnectionImpactClosed currentHandler = this.ConnImpactClosed;

                do
                {
                    oldHandler = currentHandler;
                    OnConnectionImpactClosed newHandler = (OnConnectionImpactClosed)System.Delegate.Combine(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.ConnImpactClosed, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
            // Uses the same retry loop as add, but with Remove. Removing a handler that was never
            // added leaves the field unchanged.
            remove
            {
                OnConnectionImpactClosed oldHandler;
                OnConnectionImpactClosed currentHandler = this.ConnImpactClosed;

                do
                {
                    oldHandler = currentHandler;
                    OnConnectionImpactClosed newHandler = (OnConnectionImpactClosed)System.Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.ConnImpactClosed, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Initialize the ConnectioImpactForm.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionImpactForm));
            
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 480);

            this.Name = "ConnectionImpactForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Impact";
            
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectionImpactForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConnectionImpactForm_FormClosed);
            this.Load += new System.EventHandler(this.ConnectionImpactForm_Load);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
