using System;
using System.Drawing;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Attribute for filter objects. The description contains names and desriptions of filters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    class FilterDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Creates a new filter description object.
        /// </summary>
        /// <param name="name">Name of filter.</param>
        /// <param name="description">Description of filter.</param>
        /// <param name="settingspage">True to show the filter on the settings page.</param>
        public FilterDescriptionAttribute(string name, string description, bool settingspage)
        {
            // This overload leaves IconName and Icon null.
            this.m_Name = name;
            this.m_Description = description;
            this.m_SettingsPage = settingspage;
        }

        /// <summary>
        /// Creates a new filter description object.
        /// </summary>
        /// <param name="name">Name of filter.</param>
        /// <param name="description">Description of filter.</param>
        /// <param name="iconName">Icon name of filter.</param>
        /// <param name="settingspage">True to show the filter on the settings page.</param>
        public FilterDescriptionAttribute(string name, string description, string iconName, bool settingspage)
        {
            this.m_Name = name;
            this.m_Description = description;
            this.m_SettingsPage = settingspage;

            // Loads the icon from the project resources by name, using the resource culture. A
            // name with no matching resource leaves Icon null. A resource that is not a Bitmap
            // makes the cast throw, and because this runs in the constructor, reading the
            // attribute then fails.
            this.m_IconName = iconName;
            this.m_Icon = (System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject(iconName, Properties.Resources.Culture);
        }

        string m_Name;
        string m_Description;
        string m_IconName;
        Image m_Icon;
        bool m_SettingsPage;

        /// <summary>
        /// Filter name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Filter description.
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// Filter icon.
        /// </summary>
        public Image Icon
        {
            get { return m_Icon; }
        }

        /// <summary>
        /// Filter icon name.
        /// </summary>
        public string IconName
        {
            get { return m_IconName; }
        }

        /// <summary>
        /// Determines if the filter has a settings page or not.
        /// </summary>
        public bool SettingsPage
        {
            get { return m_SettingsPage; }
        }
    }
}
