/*
 * Keeps one port's connection selection: the nozzle neck diameter choices, a connection table view
 * filtered by the chosen diameter, and the chosen connection's article number and dimension.
 * UpdateState checks that data, port, portlet and side are present and sets State to OK or ERROR
 * with a translated message. Calculate passes the whole object to ConnectionCalculator, keeps the
 * result, registers its warnings for the port and raises result events. The formatted and flow-map
 * properties read from that result. Throughout, -1 and "" mean "not selected", and ResetData or
 * ResetConnectionData return the fields to those values.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using SSP.Engine;
using SELDALIX.SSP.UserControls.ConnImpact;
using SELDALIX.SSP.UserControls.TwoPhaseFlMap;


namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Summary description for SelectorData.
    /// </summary>
    public class SelectorData
    {
        #region Private Data Members

        /// <summary>
        /// Receives this whole object in Calculate, so it reads the current selections through the
        /// public properties.
        /// </summary>
        ConnectionCalculator m_Calculator;

        /// <summary>
        /// A private copy of the list passed in, so later changes to the caller's list do not reach
        /// it.
        /// </summary>
        private ArrayList m_NNDList;
        /// <summary>
        /// UpdateConnections filters this view by diameter. The Connections setter replaces it with
        /// the caller's own view, without copying it.
        /// </summary>
        private DataView m_ConnectionView;

        /// <summary>
        /// -1 for the diameter and dimension and "" for the article number mean "nothing chosen".
        /// OkToCalculate refuses to run while any of them holds that value.
        /// </summary>
        private double m_selectedNND = -1;
        private string m_ConnectionArtNr = "";
        private double m_ConnectionDim = -1;
        private PORT m_port;

        /// <summary>
        /// Changed only by UpdateState and SetState. It is never set back to OK without every check
        /// in UpdateState passing.
        /// </summary>
        SELECTORSTATE m_State;
        string m_ErrorMessage = "";

        bool m_bWarning;
        private PORTLET m_Portlet;
        private SIDE m_Side;

        /// <summary>
        /// Null until Calculate gets a result from the calculator, and set back to null by
        /// ResetData and ResetConnectionData.
        /// </summary>
        OutputConnectionType m_Result;
        ConnectionWarningData m_WarningData;

        private enum ERRORSTATES
        {
            NONE = 0,
            NODATA = 1,
            NOPORT = 2,
            NOPORTLET = 3,
            NOSIDE = 4
        }

        #endregion

        #region Construction and Initialization
        /// <summary>
        /// No table or list is supplied here, so UpdateState stops at the first check and leaves
        /// State at ERROR with the "No data found" message.
        /// </summary>
        public SelectorData() //constructor initializes data
        {
            UpdateState();
        }
        /// <summary>
        /// The view wraps the table with no row filter. UpdateState then validates the copied list
        /// and the port configuration in one pass.
        /// </summary>
        public SelectorData(ArrayList nndData, DataTable connectionTable, Utils.PortConfiguration portConf, ConnectionCalculator calc, ConnectionWarningData warningdata)
        {
            m_NNDList = new ArrayList(nndData);
            m_ConnectionView = new DataView(connectionTable);
            m_port = portConf.Port;
            m_Portlet = portConf.Portlet;
            m_Side = portConf.Side;
            m_Calculator = calc;
            m_WarningData = warningdata;
            UpdateState();
        }
        #endregion

        #region Public Properties
        public ArrayList NNDList
        {
            get { return m_NNDList; }
            // The list is copied before UpdateState runs, so the new contents decide the state.
            // NNDDataChangedEvent is then raised.
            set
            {
                if (m_NNDList != null)
                    m_NNDList.Clear();
                m_NNDList = new ArrayList(value);
                UpdateState();
                OnNNDDataChanged();

            }
        }

        public DataView Connections
        {
            get { return m_ConnectionView; }
            set
            {
                // The new view is checked at once. An empty or null view moves State to ERROR
                // before ConnectionDataChangedEvent is raised.
                m_ConnectionView = value;
                UpdateState();
                OnConnectionDataChanged();
            }
        }

        public double NND
        {
            get { return m_selectedNND; }
            set { m_selectedNND = value; }
        }

        public string Connection
        {
            get { return m_ConnectionArtNr; }
            set
            {
                // "0" is stored as "", the "no selection" value. Either way
                // ConnectionSelectedEvent is raised with the stored value and the current port,
                // even when clearing.
                if (value == "0")
                {

                    m_ConnectionArtNr = "";
                }
                else
                {
                    m_ConnectionArtNr = value;
                }
                // for Connection Impact - start
                OnConnectionSelected(m_ConnectionArtNr, m_port);
                // for Connection Impact - end
            }

        }

        public double ConnectionDim
        {
            get { return m_ConnectionDim; }
            set { m_ConnectionDim = value; }
        }

        public PORT Port
        {
            get { return m_port; }
            // Only this setter and the list and view setters re-run UpdateState. Setting Portlet
            // or Side alone leaves State as it was until one of these is set again.
            set { m_port = value; UpdateState(); }
        }

        public string PortName
        {
            get { return GetPortNameAsString(); }
        }

        public SELECTORSTATE State
        {
            get { return m_State; }
        }
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public bool Warning
        {
            get { return m_bWarning; }
            set { m_bWarning = value; }
        }
        public double PressureDrop
        {
            get { return m_Result.ConnectionPressureDrop; }
        }

        public string PressureDropFormated
        {
            // Depends on m_Result from a completed Calculate. The SI pressure drop is converted to
            // the default pressure unit of the configured measuring system, and the unit name is
            // appended after a space.
            get
            {
                SSPValue sspValue = new SSPValue();
                if (SELDALIX.SSP.Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
                {
                    sspValue.Unit = Units.AllUnitGroups["Pressure"].MetricDefault;
                }
                else
                {
                    sspValue.Unit = Units.AllUnitGroups["Pressure"].USDefault; ;
                }

                sspValue.SIValue = PressureDrop;
                return sspValue.FormattedValue + " " + sspValue.Unit.Name;
            }
        }

        public double Velocity
        {
            get { return m_Result.ConnectionVelocity; }
        }

        public string VelocityFormated
        {
            get
            {
                // Works like PressureDropFormated, but uses the velocity unit group and the
                // velocity from the last result.
                SSPValue sspValue = new SSPValue();
                if (SELDALIX.SSP.Properties.Settings.Default.DefaultMeasuringSystem == MeasuringSystem.Metric)
                {
                    sspValue.Unit = Units.AllUnitGroups["Velocity"].MetricDefault;
                }
                else
                {
                    sspValue.Unit = Units.AllUnitGroups["Velocity"].USDefault;
                }

                sspValue.SIValue = Velocity;
                return sspValue.FormattedValue + " " + sspValue.Unit.Name;
            }
        }

        public PORTLET Portlet
        {
            get { return m_Portlet; }
            set { m_Portlet = value; }
        }

        public SIDE Side
        {
            get { return m_Side; }
            set { m_Side = value; }
        }

        public bool OkToCalculate
        {
            // True only when validation passed and the diameter, article number and dimension are
            // all chosen. All four conditions are always evaluated.
            get { if ((m_State == SELECTORSTATE.OK) & (NND != -1) & (Connection != "") & (ConnectionDim != -1)) { return true; } else { return false; } }

        }
        public bool OkToPrint
        {
            // The short-circuit && checks m_Result for null before PressureDrop reads it. A result
            // with zero or negative pressure drop is not printable.
            get { if ((m_State == SELECTORSTATE.OK) && (NND != -1) && (Connection != "") && (ConnectionDim != -1) && (m_Result != null) && (PressureDrop > 0))
            { return true; }
            else { return false; }
            }

        }

        public double VoidFraction
        {
            get
            {
                // Returns -1 when the result has no flow regime information. The same -1 is then
                // passed to the two-phase flow map event.
                if (m_Result.HasFlowRegimeInfo)
                {
                    return m_Result.Void_Fraction;
                }
                else
                    return -1;
            }
        }

        public double FlowRegime
        {
            get
            {
                if (m_Result.HasFlowRegimeInfo)
                {
                    return m_Result.FlowRegimeParameter;
                }
                else
                    return -1;
            }
        }
        #endregion Public Properties

        #region Private Methods

        private string GetPortNameAsString()
        {
            string port = "";
            // The port text with a trailing colon, used as a label.
            port = Utils.PortToString(m_port) + ":";
            return port;
        }

        /// <summary>
        /// Error cases force State to ERROR and set the message. NONE clears only the message, so
        /// UpdateState must set OK itself afterwards.
        /// </summary>
        private void SetState(ERRORSTATES state)
        {
            switch (state)
            {
                case ERRORSTATES.NONE:
                    {
                        m_ErrorMessage = "";
                        break;
                    }
                case ERRORSTATES.NODATA:
                    {
                        m_State = SELECTORSTATE.ERROR;
                        m_ErrorMessage = FormTranslator.Translate("SELDALIX.SSP.Text.NoDataFound", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "No data found") + " !";
                        break;
                    }
                case ERRORSTATES.NOPORT:
                    {
                        m_State = SELECTORSTATE.ERROR;
                        m_ErrorMessage = FormTranslator.Translate("SELDALIX.SSP.Text.PortIsNotSet", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Port is not set !");
                        break;
                    }
                case ERRORSTATES.NOPORTLET:
                    {
                        m_State = SELECTORSTATE.ERROR;
                        m_ErrorMessage = FormTranslator.Translate("SELDALIX.SSP.Text.PortletInletOutletIsNotSet", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Portlet (inlet/outlet) is not set!");
                        break;
                    }
                case ERRORSTATES.NOSIDE:
                    {
                        m_State = SELECTORSTATE.ERROR;
                        m_ErrorMessage = "Side is not set!";
                        break;
                    }
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure wins. For example, an empty
        /// diameter list with PORT.None reports "No data found", not "Port is not set".
        /// </summary>
        private void UpdateState()
        {
            if (m_ConnectionView == null || m_ConnectionView.Count == 0)
            {
                SetState(ERRORSTATES.NODATA);
                return;
            }
            if (m_NNDList == null || m_NNDList.Count == 0)
            {
                SetState(ERRORSTATES.NODATA);
                return;
            }
            if (m_port == PORT.None)
            {
                SetState(ERRORSTATES.NOPORT);
                return;
            }
            if (m_Portlet == PORTLET.None)
            {
                SetState(ERRORSTATES.NOPORTLET);
                return;
            }
            if (m_Side == SIDE.None)
            {
                SetState(ERRORSTATES.NOSIDE);
                return;
            }

            // The message is cleared first and State is then raised to OK. This is the only path
            // to OK.
            SetState(ERRORSTATES.NONE);
            m_State = SELECTORSTATE.OK;
        }
        #endregion

        #region Public Methods

        public void SetConnectionDim(DataRowView row)
        {
            // Reads the DIM5 column with the invariant culture, allowing only a sign and a decimal
            // point. "12.5" gives 12.5, while "1,200" or an empty cell fails and stores -1.
            if (!double.TryParse(row.Row["DIM5"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out m_ConnectionDim)) m_ConnectionDim = -1;
        }

        public double GetMinConnectionDim()
        {
            // The smaller of the chosen diameter and the connection dimension. If either is still
            // -1, the result is -1.
            return Math.Min(m_selectedNND, m_ConnectionDim);
        }

        /// <summary>
        /// Clears all three selections and drops the result. The two-phase flow map is told to
        /// remove this port's entry only if it has a subscriber. Registered warnings are left in
        /// place.
        /// </summary>
        public void ResetData()
        {
            m_selectedNND = -1;
            m_ConnectionDim = -1;
            m_ConnectionArtNr = "";
            if (TwoPhaseFlowMapRemoveResultEvent != null)
                OnTwoPhaseFlowMapRemoveResult(this.Port);
            m_Result = null;
        }

        /// <summary>
        /// Unlike ResetData, this keeps the chosen diameter and removes this port's warnings. Going
        /// through the Connection setter also raises ConnectionSelectedEvent with "".
        /// </summary>
        public void ResetConnectionData()
        {
            this.ConnectionDim = -1;
            this.Connection = "";
            m_Result = null;
            m_WarningData.RemoveWarnings(Port);
            if (TwoPhaseFlowMapRemoveResultEvent != null)
                OnTwoPhaseFlowMapRemoveResult(this.Port);
        }

        public void UpdateConnections(ComboBox combobox, double selectednnd)
        {
            // When the state is not OK, nothing changes, including the stored diameter.
            if (this.State == SELECTORSTATE.OK)
            {
                this.NND = selectednnd;
                if (selectednnd == -1)
                {
                    m_ConnectionView.RowFilter = "";
                }
                else
                {
                    // Keeps rows whose diameter equals the selection plus rows marked -1. For
                    // example, 50 gives "NozzleNeckDiameter IN(50,-1)".
                    m_ConnectionView.RowFilter = "NozzleNeckDiameter IN(" + selectednnd.ToString() + ",-1)";
                }
            }
        }

        /// <summary>
        /// If the calculator returns null, the earlier warnings for this port stay and no events
        /// are raised.
        /// </summary>
        public void Calculate()
        {
            if (this.OkToCalculate)
            {
                m_Result = m_Calculator.Calculate(this);
                // Add warnings for this port
                if (m_Result != null)
                {
                    // Warnings are registered before OnResult, so ResultEvent handlers can already
                    // see them.
                    m_WarningData.AddWarnings(this.Port, m_Result.ConnectionWarnings);
                    OnResult();
                    if (TwoPhaseFlowMapResultEvent != null)
                        OnTwoPhaseFlowMap(Port, VoidFraction, FlowRegime);
                }

            }
            // OkToCalculate is evaluated again here. When the selection is incomplete, any
            // warnings left from an earlier run for this port are removed.
            if (!OkToCalculate)
            {
                m_WarningData.RemoveWarnings(this.Port);
            }
        }
        #endregion

        #region ElementEvents
        #region ConnectionNotificationEvent
        public delegate void ConnectionNotificationHandler(object sender, ConnectionNotificationEventArgs args);
        public event ConnectionNotificationHandler ConnectionNotificationEvent;

        /// <summary>
        /// Warning is updated before handlers run, so they read the new value from the sender.
        /// </summary>
        public void OnConnectionNotification(bool warning)
        {
            ConnectionNotificationEventArgs args = new ConnectionNotificationEventArgs(warning);
            Warning = warning;
            this.ConnectionNotificationEvent(this, args);
        }

        #endregion ConnectionNotificationEvent

        #region ConnectionSelectedEvent
        public delegate void ConnectionSelectedHandler(object sender, ConnectionSelectedEventArgs args);
        public event ConnectionSelectedHandler ConnectionSelectedEvent;

        /// <summary>
        /// Raised from the Connection setter with the stored article number, after "0" has been
        /// turned into "".
        /// </summary>
        public void OnConnectionSelected(string connArtNr, PORT port)
        {
            ConnectionSelectedEventArgs args = new ConnectionSelectedEventArgs(connArtNr, port);
            ConnectionSelectedEvent(this, args);
        }

        #endregion ConnectionSelectedEvent

        #region NNDDataChangedEvent
        public delegate void NNDDataChangedHandler(object sender, EventArgs args);
        public event NNDDataChangedHandler NNDDataChangedEvent;

        /// <summary>
        /// Raised by the NNDList setter after the new list has been validated.
        /// </summary>
        public void OnNNDDataChanged()
        {
            EventArgs args = EventArgs.Empty;
            NNDDataChangedEvent(this, args);
        }
        #endregion NNDDataChangedEvent

        #region ConnectionDataChangedEvent
        public delegate void ConnectionDataChangedHandler(object sender, EventArgs args);
        public event ConnectionDataChangedHandler ConnectionDataChangedEvent;

        /// <summary>
        /// Raised by the Connections setter after the new view has been validated.
        /// </summary>
        public void OnConnectionDataChanged()
        {
            EventArgs args = EventArgs.Empty;
            ConnectionDataChangedEvent(this, args);

        }
        #endregion ConnectionDataChangedEvent

        #region NewCalculationEvent
        public delegate void ResultHandler(object sender, EventArgs args);
        public event ResultHandler ResultEvent;

        /// <summary>
        /// Raised by Calculate after a non-null result has been stored and its warnings added.
        /// </summary>
        public void OnResult()
        {
            EventArgs args = EventArgs.Empty;
            ResultEvent(this, args);

        }
        #endregion NewCalculationEvent
        #region TwoPhase Flow Map Event
        public delegate void TwoPhaseFlowMapResultHandler(object sender, TwoPhaseFlowMapEventArgs args);
        public event TwoPhaseFlowMapResultHandler TwoPhaseFlowMapResultEvent;
        /// <summary>
        /// Sends the port together with the void fraction and flow regime values, either of which
        /// may be -1.
        /// </summary>
        public void OnTwoPhaseFlowMap(PORT port, double voidfraction, double flowregime)
        {
            TwoPhaseFlowMapEventArgs args;
            args = new TwoPhaseFlowMapEventArgs(port, voidfraction, flowregime);
            TwoPhaseFlowMapResultEvent(this, args);
        }
        #endregion TwoPhase Flow Map Event
        #region Remove TwoPhase Flow Map Event
        public delegate void TwoPhaseFlowMapRemoveResultHandler(object sender, PORT port);
        public event TwoPhaseFlowMapRemoveResultHandler TwoPhaseFlowMapRemoveResultEvent;
        /// <summary>
        /// Called from ResetData and ResetConnectionData only after they confirm a handler is
        /// attached.
        /// </summary>
        public void OnTwoPhaseFlowMapRemoveResult(PORT port)
        {
            TwoPhaseFlowMapRemoveResultEvent(this, port);
        }
        #endregion Remove TwoPhase Flow Map Event
        #endregion ElementsEvents
    }
}
