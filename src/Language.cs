/*
 * Serializable holder for a numeric language ID, set through either constructor or the property.
 */
using System;
using System.Windows.Forms;


namespace SELDALIX.SSP
{
	[Serializable()]
	internal class Language
	{
		private int m_ID;

		public int ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		public Language()
		{
		}

		public Language(int id)
		{
			m_ID = id;
		}
	}
}
