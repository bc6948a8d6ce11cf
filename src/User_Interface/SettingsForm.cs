using System;
using System.Globalization;
using System.Windows.Forms;

namespace SELDALIX.SSP.User_Interface
{
    /// <summary>
    /// The options page: units, printout languages, working language, the product basket's data
    /// folder (SDF data), the Excel export file and whether the warehouse filter is set
    /// automatically. Apply writes the choices through SettingsTools, which tells the open
    /// calculations and the main window.
    /// </summary>
    public class SettingsForm : UserControl
    {
        public delegate void FilterChangedOnCheckboxClick(object sender, EventArgs e);

        /// <summary>The warehouse-filter check box was clicked (its setting is already written).</summary>
        public static event FilterChangedOnCheckboxClick OnFilterChanged;

        /// <summary>Apply changed the product basket's data folder.</summary>
        public static event EventHandler OnSDFPathChange;

        /// <summary>Apply changed the working language.</summary>
        public static event EventHandler OnWorkingLanguageChange;

        private readonly ComboBox cbUnits = List();
        private readonly ComboBox cbPrintoutLanguage = List();
        private readonly ComboBox cbSecondaryLanguage = List();
        private readonly ComboBox cbWorkingLanguage = List();
        private readonly TextBox tbSDFDataPath = new TextBox { Width = 300 };
        private readonly TextBox tbExcelPath = new TextBox { Width = 300 };
        private readonly CheckBox chkWarehouseFilter = new CheckBox { AutoSize = true };

        public SettingsForm()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            foreach (MeasuringSystem ms in Enum.GetValues(typeof(MeasuringSystem)))
            {
                if (ms.CompareTo(MeasuringSystem.Auto) < 0)
                    cbUnits.Items.Add(ms);
            }
            cbUnits.SelectedItem = SettingsTools.DefaultMeasuringSystem;

            cbSecondaryLanguage.Items.Add(new Language(string.Empty));
            foreach (string culture in Database.GetDatabase().PrintoutTranslations.Keys)
            {
                cbPrintoutLanguage.Items.Add(new Language(culture));
                cbSecondaryLanguage.Items.Add(new Language(culture));
                cbWorkingLanguage.Items.Add(new Language(culture));
            }
            Select(cbPrintoutLanguage, SettingsTools.DefaultPrintoutLanguage);
            Select(cbSecondaryLanguage, SettingsTools.SecondaryPrintoutLanguage);
            Select(cbWorkingLanguage, Properties.Settings.Default.WorkingLanguage);

            tbSDFDataPath.Text = Properties.Settings.Default.SDFDataPath;
            tbExcelPath.Text = SettingsTools.ExcelPathFull;
            chkWarehouseFilter.Text = T("chkWarehouseFilter", "Set the warehouse filter automatically");
            chkWarehouseFilter.Checked = Properties.Settings.Default.SetWarehouseFilterAutomatically;
            chkWarehouseFilter.Click += chkWarehouseFilter_Click;

            Button btnSDFDataPath = new Button { Text = "...", AutoSize = true };
            btnSDFDataPath.Click += delegate
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog { SelectedPath = tbSDFDataPath.Text })
                {
                    if (fbd.ShowDialog(this) == DialogResult.OK)
                        tbSDFDataPath.Text = fbd.SelectedPath;
                }
            };
            Button btnExcelPath = new Button { Text = "...", AutoSize = true };
            btnExcelPath.Click += delegate
            {
                using (SaveFileDialog sfd = new SaveFileDialog { Filter = "XML file (*.xml)|*.xml", FileName = tbExcelPath.Text, OverwritePrompt = false })
                {
                    if (sfd.ShowDialog(this) == DialogResult.OK)
                        tbExcelPath.Text = sfd.FileName;
                }
            };

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            AddRow(table, T("Units", "Units:"), cbUnits, null);
            AddRow(table, T("PrintoutLanguage", "Printout language:"), cbPrintoutLanguage, null);
            AddRow(table, T("SecondaryPrintoutLanguage", "Second printout language:"), cbSecondaryLanguage, null);
            AddRow(table, T("WorkingLanguage", "Working language:"), cbWorkingLanguage, null);
            AddRow(table, T("SDFDataPath", "Product basket folder:"), tbSDFDataPath, btnSDFDataPath);
            AddRow(table, T("ExcelPath", "Excel export file:"), tbExcelPath, btnExcelPath);
            table.Controls.Add(chkWarehouseFilter);
            table.SetColumnSpan(chkWarehouseFilter, 3);
            Controls.Add(table);
        }

        /// <summary>Writes the choices; settings that changed tell their listeners.</summary>
        public void Apply()
        {
            if (cbUnits.SelectedItem != null && (MeasuringSystem)cbUnits.SelectedItem != SettingsTools.DefaultMeasuringSystem)
                SettingsTools.DefaultMeasuringSystem = (MeasuringSystem)cbUnits.SelectedItem;
            if (cbPrintoutLanguage.SelectedItem != null && ((Language)cbPrintoutLanguage.SelectedItem).Culture != SettingsTools.DefaultPrintoutLanguage)
                SettingsTools.DefaultPrintoutLanguage = ((Language)cbPrintoutLanguage.SelectedItem).Culture;
            if (cbSecondaryLanguage.SelectedItem != null)
                SettingsTools.SecondaryPrintoutLanguage = ((Language)cbSecondaryLanguage.SelectedItem).Culture;
            if (cbWorkingLanguage.SelectedItem != null && ((Language)cbWorkingLanguage.SelectedItem).Culture != Properties.Settings.Default.WorkingLanguage)
            {
                Properties.Settings.Default.WorkingLanguage = ((Language)cbWorkingLanguage.SelectedItem).Culture;
                if (OnWorkingLanguageChange != null)
                    OnWorkingLanguageChange(this, EventArgs.Empty);
            }
            if (tbExcelPath.Text != SettingsTools.ExcelPathFull)
                SettingsTools.ExcelPathFull = tbExcelPath.Text;
            if (tbSDFDataPath.Text != Properties.Settings.Default.SDFDataPath)
            {
                Properties.Settings.Default.SDFDataPath = tbSDFDataPath.Text;
                if (OnSDFPathChange != null)
                    OnSDFPathChange(this, EventArgs.Empty);
            }
        }

        private void chkWarehouseFilter_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.SetWarehouseFilterAutomatically = chkWarehouseFilter.Checked;
            if (OnFilterChanged != null)
                OnFilterChanged(this, e);
        }

        private static ComboBox List()
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        }

        private static void Select(ComboBox box, string culture)
        {
            foreach (object item in box.Items)
            {
                if (((Language)item).Culture == (culture ?? string.Empty))
                    box.SelectedItem = item;
            }
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control, Control button)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
            table.Controls.Add(button ?? new Label());
        }

        private static string T(string name, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.User_Interface.SettingsForm." + name, Properties.Settings.Default.WorkingLanguage, defaultText);
        }

        /// <summary>A language of the lists: its culture name, shown by its own name.</summary>
        private class Language
        {
            public readonly string Culture;

            public Language(string culture)
            {
                Culture = culture;
            }

            public override string ToString()
            {
                if (Culture.Length == 0)
                    return string.Empty;
                try
                {
                    CultureInfo info = new CultureInfo(Culture);
                    return info.TextInfo.ToTitleCase(info.NativeName);
                }
                catch (ArgumentException)
                {
                    return Culture;
                }
            }
        }
    }

    /// <summary>The options dialog (Tools ▸ Options): the options page with OK and Cancel.</summary>
    public class OptionsMain : Form
    {
        public OptionsMain()
        {
            Text = FormTranslator.Translate("SELDALIX.SSP.User_Interface.OptionsMain.Text", Properties.Settings.Default.WorkingLanguage, "Options");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            SettingsForm settings = new SettingsForm { Dock = DockStyle.Top };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            Button btnCancel = new Button { Text = FormTranslator.Translate("SELDALIX.SSP.Text.Cancel", Properties.Settings.Default.WorkingLanguage, "Cancel"), DialogResult = DialogResult.Cancel, AutoSize = true };
            btnOk.Click += delegate
            {
                settings.Apply();
                Properties.Settings.Default.Save();
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(8) };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(settings);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
