using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SELDALIX.SSP.Properties;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Multicalc: batch calculations. A workbook (Excel XML) holds one case per row of the calculation's
    /// "Indata" sheet, laid out as the Excel input export writes it; each case is calculated from the
    /// calculation's quickstart values with the row's inputs, and its results (or why it failed) are
    /// written to the "Outdata" sheet of the output workbook.
    /// </summary>
    internal class Multicalc : Form
    {
        private static bool s_IsBkgrndBusy;

        private SortedList<string, MainForm.QuickStartHelper> m_QuickStarts = new SortedList<string, MainForm.QuickStartHelper>();
        private ToolStrip toolStrip;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton calculateToolStripButton;
        private ComboBox cbCalculation;
        private TextBox tbInput;
        private TextBox tbOutput;
        private CheckBox chkAllResults;
        private ProgressBar progressBar;
        private ListBox lbLog;
        private BackgroundWorker worker;

        public Multicalc()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True while a batch runs in the background; the product browser waits for it.
        /// </summary>
        public static bool IsBkgrndBusy
        {
            get { return s_IsBkgrndBusy; }
        }

        /// <summary>
        /// The calculations offered: the licensed quickstarts of single calculations.
        /// </summary>
        public void AddQuickstarts(SortedList<string, MainForm.QuickStartHelper> quickStarts)
        {
            foreach (KeyValuePair<string, MainForm.QuickStartHelper> quickStart in quickStarts)
            {
                // Only single-calculation quickstarts are offered.
                if (quickStart.Value.Type != CALCULATIONINTERFACETYPE.ICALCULATION)
                    continue;
                m_QuickStarts[quickStart.Key] = quickStart.Value;
                cbCalculation.Items.Add(quickStart.Key);
            }
            if (cbCalculation.Items.Count > 0)
                cbCalculation.SelectedIndex = 0;
        }

        /// <summary>
        /// A calculation of the quickstart, with the quickstart's values.
        /// </summary>
        internal ICalculation CreateCalculation(string quickStart)
        {
            MainForm.QuickStartHelper helper = m_QuickStarts[quickStart];
            ICalculation calc = Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(helper.Class)) as ICalculation;
            QuickStart.Load(helper.XML, calc);
            return calc;
        }

        /// <summary>
        /// A workbook with the calculation's Indata sheet: its headers and units, and the quickstart's
        /// values as the first case.
        /// </summary>
        internal ExcelXml CreateInputWorkbook(string quickStart)
        {
            ExcelXml excelXml = new ExcelXml();
            new ExcelXmlMethods().ExportInputToExcelXml(CreateCalculation(quickStart), ref excelXml);
            return excelXml;
        }

        /// <summary>
        /// Calculates every case of the input workbook and writes them to the output workbook: the results
        /// (all of them, or the first) of a case that calculates, the reason for a case that does not.
        /// Returns the number of cases calculated.
        /// </summary>
        internal int CalculateCases(string quickStart, ExcelXml input, ExcelXml output, bool allResults, BackgroundWorker progress)
        {
            ExcelXmlMethods methods = new ExcelXmlMethods();
            ICalculation first = CreateCalculation(quickStart);
            // The columns to export are read once, from settings keyed by the calculation's type
            // name, and apply to every case.
            methods.ColumnsToExport = SettingsTools.GetExcelColumnsFromSettings(first.GetType().Name);
            // This must match the sheet name that the input export gives, or the workbook is
            // rejected.
            string sheetName = string.Format("{0} Indata", Utilities.Utils.GetCalculationDisplayName(first.Name));
            if (!input.Worksheets.ContainsKey(sheetName))
                throw new InvalidDataException(string.Format(Translate("NoSheet", "The workbook has no sheet \"{0}\"."), sheetName));

            int rows = input.Worksheets[sheetName].Rows.Count;
            int calculated = 0;
            // Rows 0 and 1 hold the headers and units that the input export writes, so cases start
            // at row 2, and case numbers are row - 1 (row 2 is case 1). A workbook with no rows
            // past the units calculates nothing and returns 0.
            for (int row = 2; row < rows; row++)
            {
                // Each case gets a new calculation, loaded with the quickstart's values, so no
                // input or result carries over from the previous case.
                ICalculation calc = CreateCalculation(quickStart);
                string failure = null;
                if (!methods.GetInputFromExcelXml(calc, input, row))
                {
                    failure = string.Format(Translate("InputNotRead", "Case {0}: the input could not be read"), row - 1);
                }
                else
                {
                    try
                    {
                        calc.Calculate();
                        // A calculation that finishes with no results counts as a failed case.
                        if (calc.Results.Count == 0)
                            failure = string.Format(Translate("NoResult", "Case {0}: no heat exchanger fulfils the input"), row - 1);
                    }
                    catch (Exception ex)
                    {
                        // A throwing case is recorded with its message, and the remaining cases
                        // still run.
                        failure = string.Format("{0} {1}: {2}", Translate("Case", "Case"), row - 1, ex.Message);
                    }
                }

                if (failure == null)
                {
                    methods.ExportOutputToExcelXml_MultiCalc(calc, ref output, 0, allResults);
                    calculated++;
                }
                else
                {
                    methods.ExportOutputCalculationFailure(calc, ref output, row, failure);
                }
                if (progress != null)
                    progress.ReportProgress(100 * (row - 1) / Math.Max(1, rows - 2), failure);
            }
            return calculated;
        }

        #region Event handlers

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            if (cbCalculation.SelectedItem == null)
                return;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "XML Spreadsheet (*.xml)|*.xml";
            dialog.FileName = "Multicalc input.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                File.WriteAllText(dialog.FileName, CreateInputWorkbook((string)cbCalculation.SelectedItem).Xml);
                tbInput.Text = dialog.FileName;
            }
        }

        private void openToolStripButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML Spreadsheet (*.xml)|*.xml";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                tbInput.Text = dialog.FileName;
                // The default output file sits next to the input, for example "cases.xml" → "cases
                // results.xml".
                tbOutput.Text = Path.Combine(Path.GetDirectoryName(dialog.FileName), Path.GetFileNameWithoutExtension(dialog.FileName) + " results.xml");
            }
        }

        private void calculateToolStripButton_Click(object sender, EventArgs e)
        {
            // Calling RunWorkerAsync while the worker is still running throws, so a second click
            // during a batch is ignored.
            if (s_IsBkgrndBusy || cbCalculation.SelectedItem == null || !File.Exists(tbInput.Text) || tbOutput.Text.Length == 0)
                return;
            // The flag is set on the UI thread before the batch starts. It is cleared in
            // RunWorkerCompleted, which also runs when DoWork throws.
            s_IsBkgrndBusy = true;
            calculateToolStripButton.Enabled = false;
            lbLog.Items.Clear();
            progressBar.Value = 0;
            // The control values are captured here because DoWork runs off the UI thread. DoWork
            // reads them back by these positions.
            worker.RunWorkerAsync(new object[] { cbCalculation.SelectedItem, tbInput.Text, tbOutput.Text, chkAllResults.Checked });
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            // An existing output workbook is added to, not replaced.
            ExcelXml output = File.Exists((string)args[2]) ? new ExcelXml(File.ReadAllText((string)args[2])) : new ExcelXml();
            int calculated = CalculateCases((string)args[0], new ExcelXml(File.ReadAllText((string)args[1])), output, (bool)args[3], worker);
            // The output file is written only after every case is done. If an exception occurs
            // earlier, the file stays unchanged, and the error shows up in the completion handler.
            File.WriteAllText((string)args[2], output.Xml);
            e.Result = calculated;
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws above its maximum of 100, so the value is capped.
            progressBar.Value = Math.Min(100, e.ProgressPercentage);
            if (e.UserState != null)
                lbLog.Items.Add(e.UserState);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            s_IsBkgrndBusy = false;
            calculateToolStripButton.Enabled = true;
            if (e.Error != null)
                lbLog.Items.Add(e.Error.Message);
            else
                lbLog.Items.Add(string.Format(Translate("Done", "{0} cases calculated, written to {1}"), e.Result, tbOutput.Text));
        }

        #endregion

        private static string Translate(string key, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.Multicalc." + key, Settings.Default.WorkingLanguage, defaultText);
        }

        private void InitializeComponent()
        {
            newToolStripButton = new ToolStripButton(Translate("newToolStripButton.Text", "&New"), Resources.New16x16, newToolStripButton_Click);
            newToolStripButton.ToolTipText = Translate("NewToolTip", "Write an input workbook for the calculation");
            openToolStripButton = new ToolStripButton(Translate("openToolStripButton.Text", "&Open"), Resources.Open16x16, openToolStripButton_Click);
            calculateToolStripButton = new ToolStripButton(Translate("calculateToolStripButton.Text", "&Calculate"), Resources.Calculator, calculateToolStripButton_Click);
            toolStrip = new ToolStrip(newToolStripButton, openToolStripButton, calculateToolStripButton);

            cbCalculation = new ComboBox();
            cbCalculation.DropDownStyle = ComboBoxStyle.DropDownList;
            cbCalculation.Width = 260;
            tbInput = new TextBox();
            tbInput.Width = 420;
            tbOutput = new TextBox();
            tbOutput.Width = 420;
            chkAllResults = new CheckBox();
            chkAllResults.Text = Translate("AllResults", "All results of each case");
            chkAllResults.AutoSize = true;

            TableLayoutPanel inputs = new TableLayoutPanel();
            inputs.Dock = DockStyle.Top;
            inputs.AutoSize = true;
            inputs.ColumnCount = 2;
            inputs.Controls.Add(NewLabel(Translate("Calculation", "Calculation")), 0, 0);
            inputs.Controls.Add(cbCalculation, 1, 0);
            inputs.Controls.Add(NewLabel(Translate("Input", "Input workbook")), 0, 1);
            inputs.Controls.Add(tbInput, 1, 1);
            inputs.Controls.Add(NewLabel(Translate("Output", "Output workbook")), 0, 2);
            inputs.Controls.Add(tbOutput, 1, 2);
            inputs.Controls.Add(chkAllResults, 1, 3);

            progressBar = new ProgressBar();
            progressBar.Dock = DockStyle.Top;
            lbLog = new ListBox();
            lbLog.Dock = DockStyle.Fill;

            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

            Controls.Add(lbLog);
            Controls.Add(progressBar);
            Controls.Add(inputs);
            Controls.Add(toolStrip);
            Text = Translate("Title", "Multicalc");
            Name = "Multicalc";
            ClientSize = new Size(600, 360);
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            return label;
        }
    }
}
