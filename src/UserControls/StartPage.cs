/*
 * Builds a start page of clickable quickstart links laid out in a grid and lets the user start,
 * rename, copy or delete them by raising events to the host. CreatePage is the entry point:
 * ResetPage clears counters and old controls, SetQuickstarts places rows into the row collection,
 * and then labels are positioned, wired and added, and the control's height is set. Layout state
 * lives in the shared fields ColumnCounter, RowCounter and rows, so these steps must run in that
 * order. A Tools menu forwards its commands to the MainForm that hosts the page's parent form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELDALIX.SSP;
using SELDALIX.SSP.Properties;
using System.Text.RegularExpressions;

namespace SELDALIX.SSP.UserControls
{
    public class StartPage : UserControl
    {
        /// <summary>
        /// Default quickstarts keyed by display name, grouped and placed under the Calculations
        /// header by SetQuickstarts.
        /// </summary>
        private List<KeyValuePair<string, MainForm.QuickStartHelper>> m_QuickStartList;
        /// <summary>
        /// Saved calculations; when non-empty, SetSavedCalculations adds only a header for them.
        /// </summary>
        private List<KeyValuePair<string, MainForm.QuickStartHelper>> m_SavedCalcs;

        /// <summary>
        /// Application quickstarts; a non-empty list makes SetQuickstarts add the Applications
        /// section.
        /// </summary>
        private List<KeyValuePair<string, MainForm.QuickStartHelper>> m_QuickStartAppList;
        private List<KeyValuePair<string, MainForm.QuickStartHelper>> m_SavedAppCalcs;
        
        /// <summary>
        /// Current grid column, 1 to 3, of the next row placed; wraps to 1 when a group pushes it
        /// past 3.
        /// </summary>
        int ColumnCounter;
        /// <summary>
        /// Grid row index for the next RowOnPage; ResetPage sets it to StartRow before each layout.
        /// </summary>
        int RowCounter;
        /// <summary>
        /// First grid row of the page; ResetPage forces values of 0 or less back to 1.
        /// </summary>
        int StartRow = 1;
        /// <summary>
        /// The inline rename box currently shown over a hidden label, if any.
        /// </summary>
        private TextBox EditBox;
        /// <summary>
        /// Row model of the page; stays null until the first SetQuickstarts call creates it.
        /// </summary>
        private RowCollectionOnPage rows;

        public event OnStartQuickstartHandler OnStartQuickstart;
        public event OnRenameQuickstartHandler OnRenameQuickstart;
        public event OnDeleteQuickstartHandler OnDeleteQuickstart;
        public event OnCopyQuickstartHandler OnCopyQuickstart;
        public event OnStartPageResizeHandler OnStartPageResize;

        internal List<KeyValuePair<string, MainForm.QuickStartHelper>> QuickStartList
        {
            get { return m_QuickStartList; }
            set { m_QuickStartList = value; }
        } 

        internal List<KeyValuePair<string, MainForm.QuickStartHelper>> QuickStartAppList
        {
            get { return m_QuickStartAppList; }
            set { m_QuickStartAppList = value; }
        }

        /// <summary>
        /// Left pixel edge of header text as computed by the row collection; 0 before the page has
        /// been built once.
        /// </summary>
        internal int HeaderTextStartLeft
        {
            get
            {
                if (rows == null)
                    return 0;
                else
                    return rows.HeaderTextLeft;
            }
        }
        
        internal List<KeyValuePair<string, MainForm.QuickStartHelper>> SavedCalcs
        {
            get { return m_SavedCalcs; }
            set { m_SavedCalcs = value; }
        }

        internal List<KeyValuePair<string, MainForm.QuickStartHelper>> SavedAppCalcs
        {
            get { return m_SavedAppCalcs; }
            set { m_SavedAppCalcs = value; }
        }

        public StartPage()
        {
            InitializeComponent();
            // Double buffering with UserPaint and AllPaintingInWmPaint keeps repeated rebuilds
            // from flickering; ResizeRedraw is off because StartPage_Resize rebuilds the page
            // itself.
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.UpdateStyles();
        }

        /// <summary>
        /// Fills rows with the Calculations header, one column per default group, then the
        /// Applications section. It relies on ResetPage having set ColumnCounter to 1 and
        /// RowCounter to StartRow.
        /// </summary>
        private void SetQuickstarts()
        {
            if (rows != null) { rows.Clear(); }
            else { rows = new RowCollectionOnPage(); }
            
            //Add QuickStarts
            rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.UserControls.StartPage.Header.Calculations", Settings.Default.WorkingLanguage, "Calculations"), null, RowCounter, ColumnCounter, TextTypes.HEADER, this.Width, false));
            // Group columns start two rows below the header; BackupRow holds that top row so each
            // new column can go back to it.
            int BackupRow = RowCounter = RowCounter + 2;

            //Group all quickstarts under appropriate headers
            List<List<KeyValuePair<string, MainForm.QuickStartHelper>>> AllDefQS = GroupAllDefaultQuickstarts(m_QuickStartList);
            // Both groupings are built up front because the Applications section below walks the
            // default groups again.
            List<List<KeyValuePair<string, MainForm.QuickStartHelper>>> AllDefQSApps = GroupAllDefaultQuickstartApps(m_QuickStartAppList);

            //Create default quickstarts
            foreach (List<KeyValuePair<string, MainForm.QuickStartHelper>> group in AllDefQS)
            {
                foreach (KeyValuePair<string, MainForm.QuickStartHelper> QS in group)
                {
                    // These three keys are skipped here and placed in the Applications section,
                    // but their group still takes a column because ColumnCounter advances after
                    // every group.
                    if (QS.Key.Equals("Condenser Heat Pump") || QS.Key.Equals("Evaporator Heat Pump") || QS.Key.Equals("AHRI Selection")) { /*These quickstarts are placed under Applications instead of Calculations*/ continue; }

                    // The translation key is the entry key without spaces, e.g. "Condenser Heat
                    // Pump" gives "SELDALIX.SSP.UserControls.StartPage.CondenserHeatPump". The raw
                    // key is the fallback text.
                    string qs = "SELDALIX.SSP.UserControls.StartPage." + QS.Key.Replace(" ", "");
                    rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate(qs, Settings.Default.WorkingLanguage, QS.Key), QS.Value, RowCounter, ColumnCounter, TextTypes.NORMAL, this.Width, false));
                    RowCounter++;
                }
                // Each group fills one column. Example with header at row 1: groups of 2, 3 and 1
                // entries fill column 1 rows 3-4, column 2 rows 3-5 and column 3 row 3; after the
                // third group the column becomes 4, so layout drops two rows below rows.LargestRow
                // and restarts at column 1.
                ColumnCounter++;
                if (ColumnCounter > 3)
                {
                    // LargestRow is raised by two as well, so the next band also starts there and
                    // leaves a blank row as a gap.
                    rows.LargestRow = rows.LargestRow + 2;
                    RowCounter = rows.LargestRow;
                    BackupRow = rows.LargestRow;
                    ColumnCounter = 1;
                }
                else
                    RowCounter = BackupRow;
            }

            //Create default quickstarts under Applications
            if (m_QuickStartAppList.Count != 0)
            {
                // The Applications header goes two rows below the lowest row used so far, back in
                // column 1.
                RowCounter = rows.LargestRow + 2;
                ColumnCounter = 1;

                rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.UserControls.StartPage.Header.Applications", Settings.Default.WorkingLanguage, "Applications"), null, RowCounter, ColumnCounter, TextTypes.HEADER, this.Width, false));
                RowCounter = RowCounter + 2;

                // A second pass over the default groups picks out the three keys skipped above and
                // stacks them in column 1 under the Applications header.
                foreach (List<KeyValuePair<string, MainForm.QuickStartHelper>> group in AllDefQS)
                {
                    foreach (KeyValuePair<string, MainForm.QuickStartHelper> QS in group)
                    {
                        if (QS.Key.Equals("Condenser Heat Pump") || QS.Key.Equals("Evaporator Heat Pump") || QS.Key.Equals("AHRI Selection")) { /*These quickstarts are placed under Applications instead of Calculations*/ 
                            ColumnCounter = 1;
                            string qs = "SELDALIX.SSP.UserControls.StartPage." + QS.Key.Replace(" ", "");
                            rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate(qs, Settings.Default.WorkingLanguage, QS.Key), QS.Value, RowCounter, ColumnCounter, TextTypes.NORMAL, this.Width, false));
                            RowCounter++;
                        }
                    }
                }

                // Each application group is appended from the current RowCounter, below the moved
                // default entries, using the same translation key scheme.
                foreach (List<KeyValuePair<string, MainForm.QuickStartHelper>> group in AllDefQSApps)
                {
                    foreach (KeyValuePair<string, MainForm.QuickStartHelper> QS in group)
                    {
                        string qs = "SELDALIX.SSP.UserControls.StartPage." + QS.Key.Replace(" ", "");
                        rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate(qs, Settings.Default.WorkingLanguage, QS.Key), QS.Value, RowCounter, ColumnCounter, TextTypes.NORMAL, this.Width, false));
                        RowCounter++;
                    }

                    ColumnCounter = ColumnCounter++;
                    if (ColumnCounter > 3)
                    {
                        rows.LargestRow = rows.LargestRow + 2;
                        RowCounter = rows.LargestRow;
                        BackupRow = rows.LargestRow;
                        ColumnCounter = 1;
                    }
                }
            }
            
            // Pixel positions come from the column count and width, so they must be recomputed
            // whenever rows are added.
            rows.DetermineContentPosition(this.Width);
        }

        /// <summary>
        /// Adds only the saved calculations header, two rows below the lowest used row in column 1;
        /// a null or empty list adds nothing.
        /// </summary>
        private void SetSavedCalculations()
        {
            if (m_SavedCalcs == null || m_SavedCalcs.Count == 0) { }
            else
            {
                //Add savedcalcs
                rows.LargestRow = rows.LargestRow + 2;
                RowCounter = rows.LargestRow;
                ColumnCounter = 1;
                rows.SetRow(new RowOnPage(SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.UserControls.StartPage.OpenSaved.HeaderText", Settings.Default.WorkingLanguage, "Open saved calculation"), null, RowCounter, ColumnCounter, TextTypes.HEADER, this.Width, false));
                RowCounter += 2;
            }
        }

        /// <summary>
        /// Rebuilds the whole page. Positions are computed before labels are added, and the height
        /// is set last from the final pixel position.
        /// </summary>
        internal void CreatePage()
        {
            RefreshDataInPage();
            if (rows != null)
            {
                rows.DetermineContentPosition(this.Width);
                AddRowsToStartPage();
                ResizeStartPage();
            }
        }
        
        /// <summary>
        /// Height follows content while width is kept. A changed height raises Resize again, so
        /// StartPage_Resize runs CreatePage another time.
        /// </summary>
        private void ResizeStartPage() { this.Size = new Size(this.Size.Width, this.rows.LastPixelPosition);}

        private void AddRowsToStartPage()
        {
            foreach (RowOnPage Page in rows.RowCollection)
            {
                // Each label's Tag points back to its row, which is how the hover, click and menu
                // handlers find the row.
                Page.label.Tag = Page; 

                // Headers have a null Helper, so they get no click, hover or menu handlers and
                // stay plain text.
                if (Page.Helper != null)
                {
                    Page.label.MouseClick += new MouseEventHandler(label_MouseClick);
                    Page.label.MouseEnter += new EventHandler(label_MouseEnter);
                    Page.label.MouseLeave += new EventHandler(label_MouseLeave);
                    Page.OnCopyQuickstart += new RowOnPage.OnCopyQuickstartHandler(row_OnCopyQuickstart);
                    Page.OnDeleteQuickstart += new RowOnPage.OnDeleteQuickstartHandler(row_OnDeleteQuickstart);
                    Page.OnRenameQuickstart += new RowOnPage.OnRenameQuickstartHandler(row_OnRenameQuickstart);
                }
                    // Every row's label is added, headers included.
                    this.Controls.Add(Page.label);
            }
        }

        private void row_OnRenameQuickstart(object sender, EventArgs e)
        {
            // Expects the menu item's Tag to hold its RowOnPage.
            RowOnPage row = (RowOnPage)((ToolStripDropDownItem)sender).Tag;
            // The label is hidden and a borderless TextBox with the same font is laid over it, so
            // editing looks like it happens in place.
            row.label.Visible = false;
            EditBox = new TextBox();
            EditBox.Tag = row;
            EditBox.Left = row.label.Left + 5;
            EditBox.Top = row.label.Top;
            EditBox.Height += 5;
            EditBox.BackColor = Color.White;
            EditBox.Font = row.label.Font;
            EditBox.Text = row.Text;
            EditBox.BorderStyle = BorderStyle.None;
            EditBox.BringToFront();
            EditBox.KeyPress += new KeyPressEventHandler(EditBox_KeyPress);
            EditBox.LostFocus += new EventHandler(EditBox_LostFocus);
            this.Controls.Add(EditBox);
            // Focus and SelectAll let typing replace the whole name at once; LostFocus later
            // cancels the edit.
            EditBox.Focus();
            EditBox.SelectAll();
        }

        /// <summary>
        /// Leaving the box cancels the edit: the label is shown again with its old text and the box
        /// is removed.
        /// </summary>
        private void EditBox_LostFocus(object sender, EventArgs e)
        {
            ((RowOnPage)((TextBox)sender).Tag).label.Visible = true;
            this.Controls.Remove((TextBox)sender);
        }

        private void EditBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter commits; other keys go on to the TextBox as normal typing.
            if (e.KeyChar == (char)13) //Enter
            {
                // The host gets the row's text before the edit and then the typed text, so the
                // event must be raised before row.Text is overwritten below. An empty entry raises
                // no event.
                if (OnRenameQuickstart != null && !string.IsNullOrEmpty(((TextBox)sender).Text))
                    OnRenameQuickstart(sender, e, ((RowOnPage)EditBox.Tag).Text, ((TextBox)sender).Text);

                ((RowOnPage)EditBox.Tag).Text = ((TextBox)sender).Text;
                ((RowOnPage)((TextBox)sender).Tag).label.Visible = true;
                this.Controls.Remove((TextBox)sender);
            }
        }

        /// <summary>
        /// Asks the host to delete the quickstart named by the row's text; rows with empty text
        /// raise nothing.
        /// </summary>
        private void row_OnDeleteQuickstart(object sender, EventArgs e)
        {
            RowOnPage row = (RowOnPage)((ToolStripDropDownItem)sender).Tag;
            if (OnDeleteQuickstart != null && !string.IsNullOrEmpty(row.Text))
                OnDeleteQuickstart(sender, e, row.Text);
        }

        /// <summary>
        /// Asks the host to copy the quickstart named by the row's text; rows with empty text raise
        /// nothing.
        /// </summary>
        private void row_OnCopyQuickstart(object sender, EventArgs e)
        {
            RowOnPage row = (RowOnPage)((ToolStripDropDownItem)sender).Tag;
            if (OnCopyQuickstart != null && !string.IsNullOrEmpty(row.Text))
                OnCopyQuickstart(sender, e, row.Text);
        }

        /// <summary>
        /// Hovering underlines the label and leaving restores regular style, giving a link-like
        /// cue. A new Font is built from the current one each time.
        /// </summary>
        void label_MouseLeave(object sender, EventArgs e)
        {
            ((RowOnPage)((AntiAliasingLabel.AntiAliasingLabel)sender).Tag).label.Font = new Font(((RowOnPage)((AntiAliasingLabel.AntiAliasingLabel)sender).Tag).label.Font, FontStyle.Regular);
        }

        void label_MouseEnter(object sender, EventArgs e)
        {
            ((RowOnPage)((AntiAliasingLabel.AntiAliasingLabel)sender).Tag).label.Font = new Font(((RowOnPage)((AntiAliasingLabel.AntiAliasingLabel)sender).Tag).label.Font, FontStyle.Underline);
        }
        
        /// <summary>
        /// Only a left click starts a quickstart; the row's Helper is passed as the sender.
        /// </summary>
        void label_MouseClick(object sender, MouseEventArgs e)
        {
            if (OnStartQuickstart != null && e.Button == MouseButtons.Left)
                OnStartQuickstart(((RowOnPage)((AntiAliasingLabel.AntiAliasingLabel)sender).Tag).Helper, e);
        }

        /// <summary>
        /// Splits default quickstarts into groups by matching each fixed token against the helper's
        /// Class. The order of the calls sets the column order on the page.
        /// </summary>
        private List<List<KeyValuePair<string, MainForm.QuickStartHelper>>>GroupAllDefaultQuickstarts(List<KeyValuePair<string, MainForm.QuickStartHelper>> QuickStartList)
        {
            var AllGroups = new List<List<KeyValuePair<string, MainForm.QuickStartHelper>>>();
            AddStandardCalcGroup(AllGroups, QuickStartList, "Single");
            AddStandardCalcGroup(AllGroups, QuickStartList, "Condenser");
            AddStandardCalcGroup(AllGroups, QuickStartList, "Evaporator");
            AddStandardCalcGroup(AllGroups, QuickStartList, "Cascade");
            AddStandardCalcGroup(AllGroups, QuickStartList, "TwoStage");
            AddStandardCalcGroup(AllGroups, QuickStartList, "AHRI");
            return AllGroups;
        }

        /// <summary>
        /// Same grouping for application quickstarts, with tokens ending in App.
        /// </summary>
        private List<List<KeyValuePair<string, MainForm.QuickStartHelper>>> GroupAllDefaultQuickstartApps(List<KeyValuePair<string, MainForm.QuickStartHelper>> QuickStartAppList)
        {
            var AllGroups = new List<List<KeyValuePair<string, MainForm.QuickStartHelper>>>();
            AddStandardCalcGroup(AllGroups, QuickStartAppList, "TwoStageApp");
            AddStandardCalcGroup(AllGroups, QuickStartAppList, "AirDryerApp");
            AddStandardCalcGroup(AllGroups, QuickStartAppList, "DistrictEnergyApp");
            return AllGroups;
        }

        /// <summary>
        /// Collects the entries whose Class contains Calc as a substring. An entry whose class
        /// holds two tokens, such as both Condenser and Evaporator, would land in both groups.
        /// </summary>
        private void AddStandardCalcGroup(List<List<KeyValuePair<string, MainForm.QuickStartHelper>>> AllGroups, List<KeyValuePair<string, MainForm.QuickStartHelper>> theList, string Calc)
        {
            var theGroup = new List<KeyValuePair<string, MainForm.QuickStartHelper>>();
            for (int i = 0; i < theList.Count; i++)
            {
                var QS = theList[i];
                if (QS.Value.Class.Contains(Calc))
                    theGroup.Add(theList[i]);

                // The Evaporator group also takes the entry whose Class is exactly
                // SELDALIX.SSP.PreHeater, since that name does not contain the token.
                if (Calc.Equals("Evaporator"))
                {
                    if (theList[i].Value.Class.Equals("SELDALIX.SSP.PreHeater"))
                        theGroup.Add(theList[i]);
                }
            }
            // Empty groups are dropped, so a missing class does not leave a blank column; kept
            // groups are sorted by key with string.CompareTo.
            if(theGroup.Count != 0)
            {
                theGroup.Sort(delegate(KeyValuePair<string, MainForm.QuickStartHelper> p1, KeyValuePair<string, MainForm.QuickStartHelper> p2) { return p1.Key.CompareTo(p2.Key); });
                AllGroups.Add(theGroup);
            }
        }

        /// <summary>
        /// Resets layout state and fills rows again; it does not add controls, which CreatePage
        /// does after it.
        /// </summary>
        internal void RefreshDataInPage()
        {
                ResetPage();
                SetQuickstarts();
        }

        /// <summary>
        /// Restores the layout counters and empties the row list and LargestRow, keeping the rows
        /// object itself.
        /// </summary>
        private void ResetPage()
        {
            ColumnCounter = 1;
            if (rows != null)
                rows.RowCollection = new List<RowOnPage>();
            if (StartRow <= 0)
                StartRow = 1;
            RowCounter = StartRow;
            if (rows != null) { this.rows.LargestRow = 0; }
            // Walks the controls from last to index 1, removing all but ToolStripEx controls.
            // Index 0 is never visited, and a page with one control is left alone.
            int i = (this.Controls.Count - 1);
            if (i > 0)
            do
            {
                if (this.Controls[i] is ToolStripEx)
                {

                }
                else
                {
                    this.Controls.RemoveAt(i);
                }
                i--;
            } while (i > 0);
        }

        #region menuToolstrip

        #region events
        public delegate void OnStartQuickstartHandler(object sender, EventArgs e);
        /// <summary>
        /// At the call in EditBox_KeyPress the third argument is the row's text before the edit and
        /// the fourth is the typed text.
        /// </summary>
        public delegate void OnRenameQuickstartHandler(object sender, EventArgs e, string NewText, string OldText);
        public delegate void OnDeleteQuickstartHandler(object sender, EventArgs e, string QuickstartToDelete);
        public delegate void OnCopyQuickstartHandler(object sender, EventArgs e, string QuickStartToCopy);
        public delegate void OnStartPageResizeHandler(object sender, EventArgs e);
        #endregion

        /// <summary>
        /// Clicking empty page space takes focus, which also ends an open rename through its
        /// LostFocus handler.
        /// </summary>
        private void StartPage_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// The menu handlers reach MainForm through two ParentForm steps, which requires this
        /// control to sit on a form whose ParentForm is the MainForm.
        /// </summary>
        private void tsmiFluidEditor_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).FluidEditor();
        }

        private void tsmiFluidProperties_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).FluidProperties();
        }

        private void tsmiMultiCalc_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).MultiCalc();
        }

        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).UnitConverter();
        }

        private void tsmiSettings_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).SettingsArea();
        }

        private void tsmiCheckforUpdates_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).CheckForUpdates();
        }

        private void tsmiHelp_Click(object sender, EventArgs e)
        {
            // Opens the help document through the shell with Process.Start.
            System.Diagnostics.Process.Start("http://help.example/sspg7help.pdf");
        }

        private void tsmiAboutSSP_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).About();
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so the host receives the new
        /// state; both items are then set so exactly one is checked.
        /// </summary>
        private void tsmiTabs_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).TDI_Tabs_Click(tsmiTabs.Checked);
            tsmiTabs.Checked = true;
            tsmiCascade.Checked = false;
        }

        /// <summary>
        /// Mirror of tsmiTabs_Click, with the Cascade item left checked.
        /// </summary>
        private void tsmiCascade_Click(object sender, EventArgs e)
        {
            ((MainForm)this.ParentForm.ParentForm).MDI_Cascade_Click(tsmiCascade.Checked);
            tsmiTabs.Checked = false;
            tsmiCascade.Checked = true;
        }

        /// <summary>
        /// Nothing is built until at least one quickstart list is assigned; after that every resize
        /// rebuilds the page for the new width.
        /// </summary>
        private void StartPage_Resize(object sender, EventArgs e)
        {
            if (m_QuickStartList == null && m_QuickStartAppList == null) {  }
            else
                CreatePage();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container, which owns cmSavedCalcs; base.Dispose then disposes
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cmSavedCalcs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.kalleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new ToolStripEx();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiFluidEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFluidProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMultiCalc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiTabs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckforUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutSSP = new System.Windows.Forms.ToolStripMenuItem();
            this.cmSavedCalcs.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cmSavedCalcs
            // 
            this.cmSavedCalcs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kalleToolStripMenuItem});
            this.cmSavedCalcs.Name = "cmSavedCalcs";
            this.cmSavedCalcs.Size = new System.Drawing.Size(100, 26);
            // 
            // kalleToolStripMenuItem
            // 
            this.kalleToolStripMenuItem.Name = "kalleToolStripMenuItem";
            this.kalleToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
            this.kalleToolStripMenuItem.Text = "Kalle";
            // 
            // toolStripMain
            // 
            this.toolStripMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolStripMain.AutoSize = false;
            this.toolStripMain.BackColor = System.Drawing.Color.Transparent;
            this.toolStripMain.BottomBorderColor1 = System.Drawing.Color.White;
            this.toolStripMain.BottomBorderColor2 = System.Drawing.Color.White;
            this.toolStripMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4});
            this.toolStripMain.Location = new System.Drawing.Point(508, 0);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Padding = new System.Windows.Forms.Padding(4, 2, 6, 0);
            this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMain.Size = new System.Drawing.Size(78, 34);
            this.toolStripMain.TabIndex = 40;
            this.toolStripMain.Text = "toolStrip1";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripMenuItem4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFluidEditor,
            this.tsmiFluidProperties,
            this.tsmiMultiCalc,
            this.toolStripMenuItem8,
            this.toolStripSeparator1,
            this.tsmiTabs,
            this.tsmiCascade,
            this.toolStripSeparator2,
            this.tsmiSettings,
            this.tsmiCheckforUpdates,
            this.tsmiHelp,
            this.tsmiAboutSSP});
            this.toolStripMenuItem4.ForeColor = System.Drawing.Color.Black;
            this.toolStripMenuItem4.Image = global::SELDALIX.SSP.Properties.Resources.Tools16x16;
            this.toolStripMenuItem4.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.toolStripMenuItem4.Size = new System.Drawing.Size(31, 29);
            this.toolStripMenuItem4.Text = "Tool&s";
            this.toolStripMenuItem4.Visible = false;
            // 
            // tsmiFluidEditor
            // 
            this.tsmiFluidEditor.Image = global::SELDALIX.SSP.Properties.Resources.createfluid;
            this.tsmiFluidEditor.Name = "tsmiFluidEditor";
            this.tsmiFluidEditor.Size = new System.Drawing.Size(170, 22);
            this.tsmiFluidEditor.Text = "Fluid Editor";
            this.tsmiFluidEditor.Click += new System.EventHandler(this.tsmiFluidEditor_Click);
            // 
            // tsmiFluidProperties
            // 
            this.tsmiFluidProperties.Image = global::SELDALIX.SSP.Properties.Resources.potion2;
            this.tsmiFluidProperties.Name = "tsmiFluidProperties";
            this.tsmiFluidProperties.Size = new System.Drawing.Size(170, 22);
            this.tsmiFluidProperties.Text = "Fluid Properties";
            this.tsmiFluidProperties.Click += new System.EventHandler(this.tsmiFluidProperties_Click);
            // 
            // tsmiMultiCalc
            // 
            this.tsmiMultiCalc.Image = global::SELDALIX.SSP.Properties.Resources.i28;
            this.tsmiMultiCalc.Name = "tsmiMultiCalc";
            this.tsmiMultiCalc.Size = new System.Drawing.Size(170, 22);
            this.tsmiMultiCalc.Text = SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.MainForm.tsmiMultiCalc.Text", Settings.Default.WorkingLanguage, "Multicalc");
            this.tsmiMultiCalc.Click += new System.EventHandler(this.tsmiMultiCalc_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Image = global::SELDALIX.SSP.Properties.Resources.Calculator;
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(170, 22);
            this.toolStripMenuItem8.Text = "&Unit converter";
            this.toolStripMenuItem8.Visible = false;
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // tsmiTabs
            // 
            this.tsmiTabs.Checked = true;
            this.tsmiTabs.CheckOnClick = true;
            this.tsmiTabs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiTabs.Name = "tsmiTabs";
            this.tsmiTabs.Size = new System.Drawing.Size(170, 22);
            this.tsmiTabs.Text = "Tabs";
            this.tsmiTabs.Visible = false;
            this.tsmiTabs.Click += new System.EventHandler(this.tsmiTabs_Click);
            // 
            // tsmiCascade
            // 
            this.tsmiCascade.CheckOnClick = true;
            this.tsmiCascade.Name = "tsmiCascade";
            this.tsmiCascade.Size = new System.Drawing.Size(170, 22);
            this.tsmiCascade.Text = "Windows";
            this.tsmiCascade.Visible = false;
            this.tsmiCascade.Click += new System.EventHandler(this.tsmiCascade_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Image = global::SELDALIX.SSP.Properties.Resources.Settings16x16;
            this.tsmiSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(170, 22);
            this.tsmiSettings.Text = "&Settings";
            this.tsmiSettings.Click += new System.EventHandler(this.tsmiSettings_Click);
            // 
            // tsmiCheckforUpdates
            // 
            this.tsmiCheckforUpdates.Name = "tsmiCheckforUpdates";
            this.tsmiCheckforUpdates.Size = new System.Drawing.Size(170, 22);
            this.tsmiCheckforUpdates.Text = "Check for updates";
            this.tsmiCheckforUpdates.Click += new System.EventHandler(this.tsmiCheckforUpdates_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(170, 22);
            this.tsmiHelp.Text = SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.MainForm.tsmiHelp.Text", Settings.Default.WorkingLanguage, "Help");
            this.tsmiHelp.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiAboutSSP
            // 
            this.tsmiAboutSSP.Name = "tsmiAboutSSP";
            this.tsmiAboutSSP.Size = new System.Drawing.Size(170, 22);
            this.tsmiAboutSSP.Text = SELDALIX.SSP.FormTranslator.Translate("SELDALIX.SSP.About", Settings.Default.WorkingLanguage, "About");
            this.tsmiAboutSSP.Click += new System.EventHandler(this.tsmiAboutSSP_Click);
            // 
            // StartPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Controls.Add(this.toolStripMain);
            this.DoubleBuffered = true;
            this.Name = "StartPage";
            this.Size = new System.Drawing.Size(586, 499);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StartPage_MouseDown);
            this.Resize += new System.EventHandler(this.StartPage_Resize);
            this.cmSavedCalcs.ResumeLayout(false);
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ContextMenuStrip cmSavedCalcs;
        private System.Windows.Forms.ToolStripMenuItem kalleToolStripMenuItem;
        /// <summary>
        /// Public so the host can reach it; ResetPage keeps ToolStripEx controls, so this strip
        /// survives every rebuild.
        /// </summary>
        public ToolStripEx toolStripMain;
        /// <summary>
        /// Tools drop-down holding the menu items below; InitializeComponent sets it to not
        /// visible.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem tsmiFluidEditor;
        private System.Windows.Forms.ToolStripMenuItem tsmiFluidProperties;
        private System.Windows.Forms.ToolStripMenuItem tsmiMultiCalc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Tabs and Cascade act as a pair of exclusive choices through their Click handlers.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem tsmiTabs;
        private System.Windows.Forms.ToolStripMenuItem tsmiCascade;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiCheckforUpdates;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiAboutSSP;
        #endregion
    }
}
