/*
 * Shows a connection's warnings in a grid, filtered by three toolbar toggle buttons for errors,
 * warnings and information. Data is attached through SetConnectionWarningData, which subscribes to
 * the data's WarningEvent, and each time that event fires the grid is rebuilt from the data's
 * per-port warning lists. Toggling any filter button also triggers a rebuild. The constructor
 * translates column headers and button labels into the working language from the settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELDALIX.SSP;
using System.Drawing;
using SSP.Engine;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    public partial class ConnectionWarnings : UserControl
    {
        /// <summary>
        /// Stays null until SetConnectionWarningData is called, and while it is null a rebuild only
        /// clears the grid.
        /// </summary>
        private ConnectionWarningData m_WarningData;

        public ConnectionWarnings()
        {
            InitializeComponent();

            // Must run after InitializeComponent, since that creates the columns and buttons;
            // columns are looked up by their Name values "type", "port" and "message".
            String language = SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage;

            warningGridView.Columns["type"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Type", language, "Type");
            warningGridView.Columns["port"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Port", language, "Port");
            warningGridView.Columns["message"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Message", language, "Message");

            tsButtonError.Text = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Error", language, "Error");
            tsButtonWarning.Text = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Warning", language, "Warning");
            tsButtonInformation.Text = FormTranslator.Translate("SELDALIX.SSP.UserControls.ConnImpact.ConnectionWarningsUI.Information", language, "Information");
        }

        /// <summary>
        /// The setter raises CheckedChanged when the value changes, which rebuilds the grid.
        /// </summary>
        public bool ErrorFilterChecked
        {
            get
            {
                return tsButtonError.Checked;
            }
            set
            {
                tsButtonError.Checked = value;
            }
        }

        public bool WarningFilterChecked
        {
            get
            {
                return tsButtonWarning.Checked;
            }
            set
            {
                tsButtonWarning.Checked = value;
            }
        }

        public bool InformationFilterChecked
        {
            get
            {
                return tsButtonInformation.Checked;
            }
            set
            {
                tsButtonInformation.Checked = value;
            }
        }

        public ConnectionWarningData GetConnetionWarningData()
        {
            return m_WarningData;
        }

        /// <summary>
        /// data must not be null, since its event is subscribed at once; the grid is not refilled
        /// until WarningEvent fires or a filter button changes.
        /// </summary>
        public void SetConnectionWarningData(ConnectionWarningData data)
        {
            m_WarningData = data;
            m_WarningData.WarningEvent += new ConnectionWarningData.WarningHandler(warningData_WarningEvent);            
        }

        /// <summary>
        /// Clears and refills the whole grid; layout is suspended so adding each row does not
        /// trigger a new layout pass.
        /// </summary>
        public void warningData_WarningEvent(object sender, EventArgs args)
        {
            warningGridView.SuspendLayout();
            ClearGridFromWarnings();
            Image icon = null;
            if (m_WarningData != null)
            {
                Dictionary<PORT, List<ConnectionWarning>> warnings = m_WarningData.Warnings;

                foreach (KeyValuePair<PORT, List<ConnectionWarning>> keyValue in warnings)
                {
                    foreach (ConnectionWarning warning in keyValue.Value)
                    {
                        // The information check comes last, so it wins: IsCriticalError=true with
                        // IsInformation=true gets the info icon.
                        if (warning.IsCriticalError && !warning.IsInformation)
                        {
                            icon = Properties.Resources.error;
                        }
                        if (!warning.IsCriticalError && !warning.IsInformation)
                        {
                            icon = Properties.Resources.warning_16x16;
                        }
                        if (warning.IsInformation)
                        {
                            icon = Properties.Resources.info;
                        }

                        // Uses the same three-way split as the icon choice, so a warning shows
                        // only when the button for its own category is checked.
                        if (((warning.IsCriticalError && !warning.IsInformation) && (tsButtonError.Checked)) ||
                            ((!warning.IsCriticalError && !warning.IsInformation) && (tsButtonWarning.Checked)) ||
                            ((warning.IsInformation) && (tsButtonInformation.Checked))
                           )
                        {
                            // Rows.Add returns the new row's index; values fill the type, port and
                            // message columns in order, and the recommendation becomes the tooltip
                            // on the message cell.
                            int row = this.warningGridView.Rows.Add(icon, Utils.PortToString(keyValue.Key), warning.Message);
                            this.warningGridView.Rows[row].Cells[2].ToolTipText = warning.Recommendation;
                        }
                    }
                }
            }
            warningGridView.ResumeLayout();
            this.Invalidate();
        }

        public void ClearGridFromWarnings()
        {
            if (warningGridView.Rows.Count > 0)
            {
                warningGridView.Rows.Clear();
            }
        }

        /// <summary>
        /// Shared by all three buttons. Unchecking Error sets it back to checked, which raises this
        /// handler again and rebuilds inside that nested call before this call rebuilds once more,
        /// so error rows stay visible.
        /// </summary>
        private void CheckedChanged(object sender, EventArgs e)
        {
            if (tsButtonError.Checked == false)
                tsButtonError.Checked = true;
            warningData_WarningEvent(sender, new EventArgs());
        }
    }
}
