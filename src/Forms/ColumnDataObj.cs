/*
 * Holds one column's key, display text, short text and selected flag, and reports each change to
 * the flag through one static event shared by every instance.
 */
namespace SELDALIX.SSP.Forms
{
	public class ColumnDataObj
	{
		private bool m_Selected;
		private string m_Key;
		private string m_Text;
        private string m_ShortTextVersion;

        public delegate void OnPropertyChanged(object sender);
        /// <summary>
        /// Handlers must use the sender to tell which column changed, since all instances raise
        /// this event.
        /// </summary>
        public static event OnPropertyChanged OnSelectedStateChanged;
		
		public ColumnDataObj(string thisKey, string thisText, string thisShortTextVersion, bool thisChecked)
		{
			m_Key = thisKey;
			m_Selected = thisChecked;
			m_Text = thisText;
            m_ShortTextVersion = thisShortTextVersion;
        }

		public string Key
		{
			get { return m_Key; }
            set { m_Key = value; }
		}

		public bool Selected
		{
            get { return m_Selected; }
            set 
            { 
                // Raised on every set, even if the value is unchanged; the constructor writes the
                // field directly, so construction raises nothing.
                m_Selected = value; 
                if(OnSelectedStateChanged!=null)
                    OnSelectedStateChanged(this);
            }
		}

		public string Text
		{
            get { return m_Text; }
            set { m_Text = value; }
		}
        public string ShortTextVersion
        {
            get { return m_ShortTextVersion; }
            set { m_ShortTextVersion = value; }
        }
	}
}
