using System;

namespace SELDALIX.SSP.UserControls.ConnImpact
{
    /// <summary>
    /// Raised when the <see cref="ConnectionImpactForm">Connection Impact form</see> has closed.
    /// </summary>
    public delegate void OnConnectionImpactClosed(object sender);

    /// <summary>
    /// OK when the impact data (articles, connections, layouts) loaded, otherwise ERROR with a message.
    /// </summary>
    public enum IMPACTDATA_STATE
    {
        OK,
        ERROR
    }

    /// <summary>
    /// OK when a port selector has its data, port, portlet and side, otherwise ERROR with a message.
    /// </summary>
    public enum SELECTORSTATE
    {
        OK,
        ERROR
    }

    /// <summary>
    /// A connection article chosen (or cleared, with an empty article number) on a port.
    /// </summary>
    public class ConnectionSelectedEventArgs : EventArgs
    {
        private string m_ArticleNr;
        private PORT m_Port;

        public ConnectionSelectedEventArgs(string articleNr, PORT port)
        {
            m_ArticleNr = articleNr;
            m_Port = port;
        }

        public string ArticleNr
        {
            get { return m_ArticleNr; }
        }

        public PORT Port
        {
            get { return m_Port; }
        }
    }

    /// <summary>
    /// Tells a port selector whether its connection fits together with the other ports' connections.
    /// </summary>
    public class ConnectionNotificationEventArgs : EventArgs
    {
        private bool m_Warning;

        public ConnectionNotificationEventArgs(bool warning)
        {
            m_Warning = warning;
        }

        public bool Warning
        {
            get { return m_Warning; }
        }
    }
}

namespace SELDALIX.SSP
{
    using SELDALIX.SSP.UserControls.ConnImpact;

    /// <summary>
    /// The selector of a port with the connection article chosen on it, kept for validating the ports together.
    /// </summary>
    public struct ConnectionEventStruct
    {
        private SelectorData m_Data;
        private string m_ArticleNr;

        public ConnectionEventStruct(SelectorData data, ConnectionSelectedEventArgs e)
        {
            m_Data = data;
            m_ArticleNr = e.ArticleNr;
        }

        public SelectorData Data
        {
            get { return m_Data; }
        }

        public string ArticleNr
        {
            get { return m_ArticleNr; }
        }
    }
}
