using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Translates the program's texts into the user's language from the translation tables of the
    /// engine's database. A key with no translation in that language gives the default text.
    /// On a form, the components marked with SetTranslate get their texts translated when the
    /// form's initialisation ends (EndInit), under the keys Namespace.Name.Text (a grid's columns:
    /// Namespace.ColumnName.HeaderText).
    /// </summary>
    public class FormTranslator : Component, ISupportInitialize
    {
        private readonly List<object> m_Translated = new List<object>();

        public FormTranslator()
        {
        }

        public FormTranslator(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>The first part of the keys of the texts this translator translates.</summary>
        public string Namespace { get; set; }

        public static string Translate(string key, string language, string defaultText)
        {
            return Lookup(key, language, defaultText);
        }

        public static string PrintoutTranslate(string key, string language, string defaultText)
        {
            return Lookup(key, language, defaultText);
        }

        private static string Lookup(string key, string language, string defaultText)
        {
            Dictionary<string, string> translations;
            string text;
            if (language != null && Database.GetDatabase().PrintoutTranslations.TryGetValue(language, out translations)
                && translations.TryGetValue(key, out text) && !string.IsNullOrEmpty(text))
            {
                return text;
            }
            return defaultText;
        }

        /// <summary>Marks a control or tool-strip item whose texts are to be translated.</summary>
        public void SetTranslate(object component, bool translate)
        {
            m_Translated.Remove(component);
            if (translate)
            {
                m_Translated.Add(component);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            string language = Properties.Settings.Default.WorkingLanguage;
            foreach (object component in m_Translated)
            {
                if (component is DataGridView)
                {
                    foreach (DataGridViewColumn column in ((DataGridView)component).Columns)
                    {
                        column.HeaderText = Translate(Namespace + "." + column.Name + ".HeaderText", language, column.HeaderText);
                    }
                }
                else if (component is Control)
                {
                    Control control = (Control)component;
                    control.Text = Translate(Namespace + "." + control.Name + ".Text", language, control.Text);
                }
                else if (component is ToolStripItem)
                {
                    ToolStripItem item = (ToolStripItem)component;
                    item.Text = Translate(Namespace + "." + item.Name + ".Text", language, item.Text);
                }
            }
        }
    }
}
