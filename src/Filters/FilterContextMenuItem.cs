using System.Drawing;

namespace SELDALIX.SSP.Filters
{
    /// <summary>
    /// Immutable holder for one filter context menu entry. Each value is set only by the
    /// constructor and can only be read afterwards.
    /// </summary>
    public class FilterContextMenuItem
    {
        /// <summary>
        /// Creates a new filter context menu item.
        /// </summary>
        /// <param name="name">Name of item.</param>
        /// <param name="icon">Picture of the item.</param>
        /// <param name="text">Menu item text</param>
        /// <param name="description">Item description.</param>
        public FilterContextMenuItem(string name, Image icon, string text, string description)
        {
            
            // No checks are made here, so any argument, including null, is kept and returned as
            // given.
            this.m_Name = name;
            this.m_Icon = icon;
            this.m_Text = text;
            this.m_Description = description;
        }

        string m_Name;
        string m_Text;
        string m_Description;
        Image m_Icon;

        public string Description
        {
            get { return m_Description; }
        }

        public string Text
        {
            get { return m_Text; }
        }

        public string Name
        {
            get { return m_Name; }
        }

        public Image Icon
        {
            get { return m_Icon; }
        }
    }
}
