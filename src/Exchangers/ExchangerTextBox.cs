/*
 * Provides a composite control for choosing heat exchangers in two ways: typing
 * semicolon-separated names into a borderless text box, or checking nodes in a tree shown in a
 * popup under a custom-painted drop-down button. The tree is built from the ModelFamily and Models
 * tables and filtered to the valid collection. Its check state is the hub both ways sync through:
 * the AfterCheck handler adds and removes exchangers in the selected collection,
 * UpdateTreeViewFromText re-checks nodes whose text matches typed entries, and
 * UpdateTextFromTreeView writes checked nodes back as text. Keystrokes first pass through KeyDown,
 * which sets flags that the following TextChanged reads to decide whether to re-validate and show
 * suggestions. Validation results are stored as Warning, WarningText and ValidExchangers on the
 * selected collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PopupControl;
using SELDALIX.SSP.User_Interface.PopupControl;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Exchangers;
using System.Data;

namespace SELDALIX.SSP.Exchangers
{
    internal class ExchangerTextBox : UserControl
    {
        /// <summary>
        /// Suggestion pool, filled from tree node texts by UpdateAutoCompleteSourceFromNodes and
        /// read by SugestAutoComplete; each text is added at most once.
        /// </summary>
        private AutoCompleteStringCollection m_AutoCompleteCustomSource = new AutoCompleteStringCollection();
        /// <summary>
        /// Separator between entries. The caret-token logic searches for this character and
        /// UpdateTreeViewFromText splits on ';', while UpdateTextFromNodes writes entries joined by
        /// "; ".
        /// </summary>
        private char m_AutoCompleteDelimiter = ';';
        private List<string> m_SelectedItems = new List<string>();
        /// <summary>
        /// Set by DoAutoComplete to the text between the start of the current entry and the caret
        /// at the moment suggestions were shown.
        /// </summary>
        private string m_TypedText = string.Empty;
        /// <summary>
        /// Selected exchangers. AfterCheck adds and removes leaf exchangers here, the warning flags
        /// are written onto it, and OnUpdateHeatexchangers can replace it.
        /// </summary>
        private HeatExchangerCollection m_Heatexchangers;
        /// <summary>
        /// Exchangers allowed in the tree: model rows whose id is not contained are never added,
        /// and existing exchanger leaves no longer contained are pruned.
        /// </summary>
        private HeatExchangerCollection m_ValidHeatexchangers;
        /// <summary>
        /// Read by UpdateTextFromNodes: false writes a checked family as one entry, true writes its
        /// leaves instead.
        /// </summary>
        private bool m_ShowAllExchangersInTextField;
        /// <summary>
        /// Node keys ("F" plus the family id) of families flagged ExcludeFromAutoComplete; such a
        /// family and its whole subtree give no suggestions.
        /// </summary>
        private List<string> m_ExcludeFromAutoComplete = new List<string>();

        /// <summary>
        /// Both collections are assigned before anything else because SetupTreeView builds the tree
        /// and applies check marks from them. InitializeComponent must run before the setup
        /// methods, since they attach handlers to tbExchanger and give the tree the ilXerIcons
        /// list.
        /// </summary>
        public ExchangerTextBox(HeatExchangerCollection heatexchangers, HeatExchangerCollection validHeatexchangers)
        {
            m_Heatexchangers = heatexchangers;
            m_ValidHeatexchangers = validHeatexchangers;

            // User painting with double buffering lets OnPaintBackground and OnPaint draw the
            // border and button without flicker; ResizeRedraw is needed because every shape is
            // computed from ClientRectangle.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();

            InitializeComponent();

            SetupCustomPainting();
            SetupTreeView();
            SetupAutoComplete();
        }

        /// <summary>
        /// Changing this does not refresh the text by itself; it takes effect on the next
        /// UpdateTextFromTreeView.
        /// </summary>
        internal bool ShowAllExchangersInTextField
        {
            get { return m_ShowAllExchangersInTextField; }
            set { m_ShowAllExchangersInTextField = value; }
        }

        /// <summary>
        /// Rebuilds the tree starting at the root families (ParentID 0). Existing nodes are found
        /// by key and reused, so their check state survives. The exclusion list is cleared first
        /// because the rebuild refills it, and the suggestion pool is rebuilt last so it matches
        /// the sorted tree.
        /// </summary>
        internal void UpdateHeatExchangerList()
        {
            m_AutoCompleteCustomSource.Clear();
            m_ExcludeFromAutoComplete.Clear();
            UpdateHeatExchangersByParentId(m_DropDownTreeView.Nodes, 0, false);
            m_DropDownTreeView.Sort();
            UpdateAutoCompleteSource();
        }

        /// <summary>
        /// Clearing first means texts of nodes pruned from the tree drop out of the suggestions.
        /// </summary>
        private void UpdateAutoCompleteSource()
        {
            m_AutoCompleteCustomSource.Clear();
            UpdateAutoCompleteSourceFromNodes(m_DropDownTreeView.Nodes);
        }

        /// <summary>
        /// Depth-first walk. Recursion sits inside the exclusion test, so an excluded family hides
        /// all its descendants; for example, if family F3 is excluded, neither its name nor its
        /// leaves are offered unless the same text occurs under another family.
        /// </summary>
        private void UpdateAutoCompleteSourceFromNodes(TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (!m_ExcludeFromAutoComplete.Contains(nodes[i].Name))
                {
                    if (!m_AutoCompleteCustomSource.Contains(nodes[i].Text))
                    {
                        m_AutoCompleteCustomSource.Add(nodes[i].Text);
                    }
                    if (nodes[i].Nodes.Count > 0)
                    {
                        this.UpdateAutoCompleteSourceFromNodes(nodes[i].Nodes);
                    }
                }
            }
        }

        /// <summary>
        /// Warnings are cleared first because the text rebuilt here comes straight from checked
        /// nodes, so every entry will match a node again.
        /// </summary>
        internal void UpdateTextFromTreeView()
        {
            this.ClearHeatExchangerWarnings();
            StringBuilder str = new StringBuilder();
            UpdateTextFromNodes(m_DropDownTreeView.Nodes, str);
            tbExchanger.Text = str.ToString();
        }
        
        /// <summary>
        /// Example: family "A" checked with leaves "A1" and "A2", plus a checked leaf "B1" under an
        /// unchecked family. With the flag false this gives "A; B1"; with it true it gives "A1; A2;
        /// B1". Unchecked nodes fall into the else branch and are searched, so checked leaves under
        /// unchecked families still appear.
        /// </summary>
        private void UpdateTextFromNodes(TreeNodeCollection nodes, StringBuilder text)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Checked &&
                    (nodes[i].Nodes.Count == 0 || !m_ShowAllExchangersInTextField))
                {
                    if (text.Length > 0)
                    {
                        text.Append("; ");
                    }
                    text.Append(nodes[i].Text);
                }
                else
                {
                    this.UpdateTextFromNodes(nodes[i].Nodes, text);
                }
            }
        }
        
        /// <summary>
        /// Marks the selection valid again; UpdateTreeViewFromText calls this and then sets the
        /// warning anew if an entry fails to match.
        /// </summary>
        private void ClearHeatExchangerWarnings()
        {
            m_Heatexchangers.Warning = false;
            m_Heatexchangers.WarningText = "";
            m_Heatexchangers.ValidExchangers = true;            
        }
        
        /// <summary>
        /// True from the moment the text box gains focus until the first mouse move or mouse up; it
        /// lets a click that focuses the box select all text, while a drag keeps the normal
        /// selection.
        /// </summary>
        private bool m_Entering = false;

        private void tbExchanger_Enter(object sender, System.EventArgs e) {
            m_Entering = true;
        }

        private void tbExchanger_MouseMove(object sender, MouseEventArgs e) {
            m_Entering = false;
        }
        
        /// <summary>
        /// Selects everything only if no mouse move came between Enter and this mouse up, i.e. the
        /// focusing click was a plain click.
        /// </summary>
        private void tbExchanger_MouseUp(object sender, MouseEventArgs e) {
            if (m_Entering) {
                tbExchanger.SelectAll();
            } 
            m_Entering = false;
        }

        #region Add AutoComplete Functionality

        /// <summary>
        /// The setter re-checks the tree and re-validates straight away. The TextChanged handler
        /// does nothing for this assignment unless a keystroke has left m_HandleTextChanges set.
        /// </summary>
        public override string Text
        {
            get
            {
                return tbExchanger.Text;
            }
            set
            {
                tbExchanger.Text = value;
                this.UpdateTreeViewFromText();
            }
        }
        /// <summary>
        /// Builds the suggestion list and hosts it in a Popup, then attaches the text box handlers
        /// that drive typing. The list is owner-drawn with fixed 19-pixel rows.
        /// </summary>
        private void SetupAutoComplete()
        {
            m_AutoCompletePopupListBox = new System.Windows.Forms.ListBox();
            this.m_AutoCompletePopupListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_AutoCompletePopupListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_AutoCompletePopupListBox.ItemHeight = 19;
            this.m_AutoCompletePopupListBox.Font = new System.Drawing.Font("Segoe UI", 9.0F);
            this.m_AutoCompletePopupListBox.IntegralHeight = false;
            this.m_AutoCompletePopupListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.AutoCompletePopupListBox_DrawItem);
            this.m_AutoCompletePopupListBox.SelectedIndexChanged += new System.EventHandler(this.AutoCompletePopupListBox_SelectedIndexChanged);
            this.m_AutoCompletePopupListBox.Click += new System.EventHandler(this.AutoCompletePopupListBox_Click);
            m_AutoCompletePopupWindow = new Popup(this.m_AutoCompletePopupListBox);
            // FocusOnOpen false keeps keyboard focus in the text box while the list is shown, so
            // typing continues there. AutoClose false means the popup stays open until one of the
            // handlers here calls Close.
            this.m_AutoCompletePopupWindow.FocusOnOpen = false;
            this.m_AutoCompletePopupWindow.AutoClose = false;
            this.m_AutoCompletePopupWindow.Resizable = false;
            // Keys that still reach the popup are forwarded to the text box by
            // PopupWindow_KeyPress.
            this.m_AutoCompletePopupWindow.KeyPress += new KeyPressEventHandler(PopupWindow_KeyPress);
            this.tbExchanger.KeyDown += new KeyEventHandler(tbExchanger_KeyDown);
            this.tbExchanger.Leave += new EventHandler(tbExchanger_Leave);
            this.tbExchanger.TextChanged += new EventHandler(tbExchanger_TextChanged);
        }

        private void SetAutoCompleteSource()
        {
            m_AutoCompleteCustomSource.Clear();
            for (int i = 0; i < m_ValidHeatexchangers.Count; i++)
            {
                if (!m_AutoCompleteCustomSource.Contains(m_ValidHeatexchangers[i].Alias))
                {
                    m_AutoCompleteCustomSource.Add(m_ValidHeatexchangers[i].Alias);
                }
            }
        }

        /// <summary>
        /// Returns matches for the typed fragment, ignoring case under the current culture. Prefix
        /// matches come first, then entries that only contain the fragment, each group in sorted
        /// order and without duplicates. Example: fragment "ab" with pool {"XAB", "Abc", "Dab"}
        /// sorts to "Abc", "Dab", "XAB"; the prefix pass gives "Abc", the contains pass adds "Dab"
        /// and "XAB". A blank fragment gives an empty list, which makes the caller close the popup.
        /// </summary>
        private List<string> SugestAutoComplete(string value)
        {
            if (value.Trim().Length == 0)
            {
                return new List<string>();
            }
            // A sorted copy is used so the shared pool keeps its own order.
            ArrayList context = new ArrayList(this.m_AutoCompleteCustomSource);
            List<string> list2 = new List<string>();
            context.Sort();
            for (int i = 0; i < context.Count; i++)
            {
                string text = context[i] as string;
                if ((text != null) && text.StartsWith(value, StringComparison.CurrentCultureIgnoreCase))
                {
                    list2.Add(text);
                }
            }
            for (int j = 0; j < context.Count; j++)
            {
                string text2 = context[j] as string;
                if ((text2 != null) && ((text2.IndexOf(value, 0, StringComparison.CurrentCultureIgnoreCase) != -1) && !list2.Contains(text2)))
                {
                    list2.Add(text2);
                }
            }
            return list2;
        }

        /// <summary>
        /// Remembers the fragment between wordStart and currentPos, refills the list, sizes the
        /// popup to the text box width and shows it beneath this control.
        /// </summary>
        void DoAutoComplete(TextBox textBox, int wordStart, int currentPos, List<string> sugestedWords, bool addSugestionToTextBox)
        {
            int length = currentPos - wordStart;
            m_TypedText = textBox.Text.Substring(wordStart, length);
            this.m_AutoCompletePopupListBox.Items.Clear();
            this.m_AutoCompletePopupListBox.Items.AddRange(sugestedWords.ToArray());
            this.m_AutoCompletePopupWindow.Width = textBox.Width;
            this.m_AutoCompletePopupWindow.Show(this);
            
        }

        private bool TextInTreeView(string text, TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Checked && nodes[i].Text.Equals(text))
                {
                    return true;
                }
                else
                {
                    if (TextInTreeView(text, nodes[i].Nodes))
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// Rebuilds check state from the typed text: clears every mark, splits on ';', trims each
        /// entry and checks the first node with a case-insensitive text match. Each check or
        /// uncheck fires AfterCheck, which updates the selected collection and cascades to children
        /// and parents. Any entry without a match marks the selection invalid; for example, "A1;
        /// ;B2" yields the entries "A1", "" and "B2", and the empty one fails.
        /// </summary>
        private void UpdateTreeViewFromText()
        {
            ClearAllCheckMarks(m_DropDownTreeView.Nodes);
            ClearHeatExchangerWarnings();
            string[] items = this.tbExchanger.Text.Split(';');
            bool exchangerNotChecked = false;
            for (int i = 0; i < items.Length; i++)
            {
                if (!this.SelectNodeWithText(this.m_DropDownTreeView.Nodes, items[i].Trim()))
                {
                    exchangerNotChecked = true;
                }
            }

            // Splitting an empty text yields one empty entry; this test also marks an empty field
            // invalid.
            if (this.tbExchanger.Text == string.Empty)
            {
                exchangerNotChecked = true;
            }

            // The warning text is looked up in the working language, with the given English string
            // as fallback.
            if (exchangerNotChecked)
            {
                m_Heatexchangers.ValidExchangers = false;
                m_Heatexchangers.Warning = true;
                m_Heatexchangers.WarningText = FormTranslator.Translate(
                    "SELDALIX.SSP.Message.HeatExchangersAreNotValidPleaseChange",
                    SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage,
                    "Heatexchangers are not valid, please change !");
            } 
        }

        /// <summary>
        /// Recurses only into unchecked nodes. A checked node is just unchecked, and AfterCheck
        /// then clears its children when all of them were checked, which checking a family always
        /// brings about.
        /// </summary>
        private void ClearAllCheckMarks(TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Checked)
                {
                    nodes[i].Checked = false;
                }
                else
                {
                    this.ClearAllCheckMarks(nodes[i].Nodes);
                }
            }
        }

        /// <summary>
        /// Depth-first, stopping at the first match, so when two nodes share a text only the first
        /// found in tree order is checked. Upper-casing both sides makes "a1" match a node "A1".
        /// </summary>
        private bool SelectNodeWithText(TreeNodeCollection nodes, string text)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Text.ToUpperInvariant().Equals(text.ToUpperInvariant()))
                {
                    nodes[i].Checked = true;
                    return true;
                }
                else
                {
                    if (this.SelectNodeWithText(nodes[i].Nodes, text))
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// Replaces the entry under the caret with the clicked suggestion and selects it. Example:
        /// text "A1; B2x; C3" with the caret at 7 gives start 3, moved past the space to 4, and end
        /// 7 (the next ';'), so "B2x" is replaced and "A1; B20; C3" results if "B20" was clicked.
        /// The popup is closed and the text re-validated.
        /// </summary>
        private void AutoCompletePopupListBox_Click(object sender, EventArgs e)
        {

            if (m_AutoCompletePopupListBox.SelectedItem != null)
            {
                // While this flag is set, the next SelectedIndexChanged that has a selected item
                // only clears the flag instead of rewriting the text.
                m_ListBoxClicked = true;
                int stringPos = tbExchanger.SelectionStart;
                // Start of the current entry: just after the last delimiter before the caret, or 0
                // at the start of the text.
                int startIndex = stringPos == 0 ? 0 : tbExchanger.Text.LastIndexOf(m_AutoCompleteDelimiter, stringPos - 1) + 1;
                int endIndex = tbExchanger.Text.IndexOf(m_AutoCompleteDelimiter, stringPos);

                while (startIndex < tbExchanger.Text.Length && tbExchanger.Text[startIndex] == ' ')
                {
                    startIndex++;
                }

                if (endIndex == -1)
                {
                    endIndex = tbExchanger.Text.Length;
                }

                // Trailing spaces are trimmed, but the end never moves left of the caret.
                while (endIndex > stringPos && tbExchanger.Text[endIndex - 1] == ' ')
                {
                    endIndex--;
                }

                this.tbExchanger.Text = string.Format("{0}{1}{2}",
                    this.tbExchanger.Text.Substring(0, startIndex),
                    (string)m_AutoCompletePopupListBox.SelectedItem,
                    this.tbExchanger.Text.Substring(endIndex));
                this.tbExchanger.SelectionStart = startIndex;
                this.tbExchanger.SelectionLength = ((string)m_AutoCompletePopupListBox.SelectedItem).Length;
                m_AutoCompletePopupWindow.Close();
                UpdateTreeViewFromText();                
            }
        }

        /// <summary>
        /// Fires when the arrow keys move the list selection. It puts the highlighted suggestion in
        /// place of the current entry and leaves the caret after it. The next arrow press therefore
        /// finds the suggestion just inserted as the current entry and replaces it again. KeyDown
        /// has cleared m_HandleTextChanges, so these text changes do not reopen or refill the list.
        /// </summary>
        private void AutoCompletePopupListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_AutoCompletePopupListBox.SelectedItem != null)
            {
                if (!m_ListBoxClicked)
                {
                    // Entry bounds are found the same way as in the click handler: back to the
                    // previous delimiter, forward to the next, with spaces trimmed.
                    int stringPos = tbExchanger.SelectionStart;
                    int startIndex = stringPos == 0 ? 0 : tbExchanger.Text.LastIndexOf(m_AutoCompleteDelimiter, stringPos - 1) + 1;
                    int endIndex = this.tbExchanger.Text.IndexOf(m_AutoCompleteDelimiter, stringPos);

                    while (startIndex < tbExchanger.Text.Length && tbExchanger.Text[startIndex] == ' ')
                    {
                        startIndex++;
                    }

                    if (endIndex == -1)
                    {
                        endIndex = tbExchanger.Text.Length;
                    }

                    while (endIndex > stringPos && tbExchanger.Text[endIndex - 1] == ' ')
                    {
                        endIndex--;
                    }

                    if (m_AutoCompletePopupListBox.SelectedIndex == -1)                 
                    {
                        this.tbExchanger.Text = string.Format("{0}{1}{2}",
                            this.tbExchanger.Text.Substring(0, startIndex),
                            m_TypedText,
                            this.tbExchanger.Text.Substring(endIndex));
                        this.tbExchanger.SelectionStart = startIndex + m_TypedText.Length;
                    }
                    else
                    {
                        this.tbExchanger.Text = string.Format("{0}{1}{2}",
                            this.tbExchanger.Text.Substring(0, startIndex),
                            (string)m_AutoCompletePopupListBox.SelectedItem,
                            this.tbExchanger.Text.Substring(endIndex));
                        this.tbExchanger.SelectionStart = startIndex + ((string)m_AutoCompletePopupListBox.SelectedItem).Length;
                    }
                    UpdateTreeViewFromText();
                }
                else
                {
                    m_ListBoxClicked = false;
                }

            }
        }

        /// <summary>
        /// The background comes from e.BackColor, which the framework gives the highlight color for
        /// a selected row; the text is drawn white on a selected row and black otherwise.
        /// </summary>
        private void AutoCompletePopupListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(e.BackColor), e.Bounds);
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.DrawString(m_AutoCompletePopupListBox.Items[e.Index].ToString(), e.Font, Brushes.White, e.Bounds, StringFormat.GenericDefault);
            }
            else
            {
                e.Graphics.DrawString(m_AutoCompletePopupListBox.Items[e.Index].ToString(), e.Font, Brushes.Black, e.Bounds, StringFormat.GenericDefault);
            }
        }

        /// <summary>
        /// Inserts the typed character in place of the text box selection and sets
        /// m_HandleTextChanges, so the resulting TextChanged refreshes the suggestions just as a
        /// key typed in the box would.
        /// </summary>
        private void PopupWindow_KeyPress(object sender, KeyPressEventArgs e)
        {
            m_HandleTextChanges = true;
            tbExchanger.SelectedText = e.KeyChar.ToString();
            e.Handled = true;
        }

        /// <summary>
        /// Rewrites the text in normalized form from the tree only when the selection is valid; if
        /// it is invalid, the user's text stays so it can be corrected.
        /// </summary>
        private void tbExchanger_Leave(object sender, EventArgs e)
        {
            //Hack: to avoid updating the treeview before updating model.
            if (!m_Heatexchangers.Warning)
            {
                UpdateTextFromTreeView();
            }
        }

        /// <summary>
        /// Sets the flags the next TextChanged reads: m_HandleTextChanges decides whether
        /// suggestion handling runs, m_AddSugestionToTextBox is handed on to DoAutoComplete. Arrow
        /// and Return keys are handled here and change the text only through the list selection.
        /// </summary>
        private void tbExchanger_KeyDown(object sender, KeyEventArgs e)
        {
            int index;
            switch (e.KeyCode)
            {
                case Keys.Delete:
                case Keys.Back:
                    // Deleting still refreshes the suggestions and the validation.
                    m_HandleTextChanges = true;
                    m_AddSugestionToTextBox = false;
                    return;
                case Keys.Down:
                    m_HandleTextChanges = false;
                    m_AddSugestionToTextBox = false;
                    // Down cycles through the list with -1 (no selection) between last and first.
                    // Example with 3 items: 0, 1, 2, -1, 0. At -1 the list has no selected item,
                    // so SelectedIndexChanged leaves the text alone.
                    index = this.m_AutoCompletePopupListBox.SelectedIndex + 1;
                    if (index == this.m_AutoCompletePopupListBox.Items.Count)
                    {
                        index = -1;
                    }
                    this.m_AutoCompletePopupListBox.SelectedIndex = index;
                    e.Handled = true;
                    return;
                case Keys.Return:
                    // With the list open, Return accepts the current text and validates it;
                    // otherwise it sends Tab, moving focus to the next control.
                    if (this.m_AutoCompletePopupWindow.Visible)
                    {
                        m_AutoCompletePopupWindow.Close();
                        UpdateTreeViewFromText();

                        e.Handled = true;
                    }
                    else
                    {
                        SendKeys.Send("\t");
                        e.Handled = true;
                    }
                    return;
                case Keys.Up:
                    m_HandleTextChanges = false;
                    m_AddSugestionToTextBox = false;
                    // Up mirrors Down: from 0 it goes to -1, and from -1 the value -2 wraps to the
                    // last item. Example with 3 items: -1, 2, 1, 0, -1.
                    index = this.m_AutoCompletePopupListBox.SelectedIndex - 1;
                    if (index == -2)
                    {
                        index = this.m_AutoCompletePopupListBox.Items.Count - 1;
                    }
                    this.m_AutoCompletePopupListBox.SelectedIndex = index;
                    e.Handled = true;
                    return;

                case Keys.Left:
                    m_HandleTextChanges = false;
                    m_AddSugestionToTextBox = false;
                    // Looks at the character left of the caret or of the selection end, skipping
                    // spaces; if it is the delimiter, the caret is about to leave the current
                    // entry, so the list closes. Example: "A1; B2" with the caret at 4 checks 3
                    // (space), then 2 (';'), and closes the popup. Index 0 is never tested.
                    int stringPos = tbExchanger.SelectionStart + tbExchanger.SelectionLength - 1;
                    while (stringPos > 0 && tbExchanger.Text[stringPos] == ' ')
                    {
                        stringPos--;
                    }
                    if (stringPos > 0 && tbExchanger.Text[stringPos] == m_AutoCompleteDelimiter)
                    {
                        m_AutoCompletePopupWindow.Close();
                    }
                    break;

                case Keys.Right:
                    m_HandleTextChanges = false;
                    m_AddSugestionToTextBox = false;
                    // Same idea to the right: skips spaces from the caret or selection end and
                    // closes the list if the next character is the delimiter.
                    int stringPos2 = tbExchanger.SelectionStart + tbExchanger.SelectionLength;
                    while (stringPos2 < tbExchanger.Text.Length && tbExchanger.Text[stringPos2] == ' ')
                    {
                        stringPos2++;
                    }
                    if (stringPos2 < tbExchanger.Text.Length && tbExchanger.Text[stringPos2] == m_AutoCompleteDelimiter)
                    {
                        m_AutoCompletePopupWindow.Close();
                    }
                    break;

                default:
                    // Any other key, modifier keys included, counts as typing.
                    m_HandleTextChanges = true;
                    m_AddSugestionToTextBox = true;
                    break;


            }
        }


        /// <summary>
        /// Runs only after a key set the flag, and resets it at once, so later assignments to the
        /// text, such as those in the list handlers or UpdateTextFromTreeView, skip this work
        /// unless a key sets it again. It finds the entry around the caret, re-validates the tree
        /// and updates the list.
        /// </summary>
        private void tbExchanger_TextChanged(object sender, EventArgs e)
        {
            if (m_HandleTextChanges)
            {
                m_HandleTextChanges = false;
                int stringPos = tbExchanger.SelectionStart;
                // Entry bounds: start after the previous delimiter (spaces skipped), end at the
                // next delimiter or the end of the text (spaces trimmed, but never left of the
                // caret).
                int startIndex = stringPos == 0 ? 0 : tbExchanger.Text.LastIndexOf(m_AutoCompleteDelimiter, stringPos - 1) + 1;
                int endIndex = tbExchanger.Text.IndexOf(m_AutoCompleteDelimiter, stringPos);

                while (startIndex < tbExchanger.Text.Length && tbExchanger.Text[startIndex] == ' ')
                {
                    startIndex++;
                }

                if (endIndex == -1)
                {
                    endIndex = tbExchanger.Text.Length;
                }

                while (endIndex > stringPos && tbExchanger.Text[endIndex - 1] == ' ')
                {
                    endIndex--;
                }
                UpdateTreeViewFromText();

                // Suggestions change only when the caret sits at the end of the entry; with the
                // caret inside "B2x" the end stays beyond the caret and the popup is left as it
                // is. Example: "A1; " with the caret at 4 gives start 4 and end 4, an empty
                // fragment, no suggestions, and the popup closes.
                if (endIndex == stringPos) //If caret are at the end disregarding delimiters and spaces
                {
                    string wordStartingWithCurrentWordStart = tbExchanger.Text.Substring(startIndex, endIndex - startIndex);
                    List<string> sugests = SugestAutoComplete(wordStartingWithCurrentWordStart);
                    if (sugests.Count > 0)
                    {
                        DoAutoComplete(tbExchanger, startIndex, stringPos, sugests, m_AddSugestionToTextBox);
                    }
                    else
                    {
                        m_AutoCompletePopupWindow.Close();
                    }
                }
                UpdateTreeViewFromText();
            }
        }

        /// <summary>
        /// Set by KeyDown to true for plain typing and false for deletion and arrow keys; passed on
        /// to DoAutoComplete.
        /// </summary>
        private bool m_AddSugestionToTextBox = false;
        /// <summary>
        /// Gate for tbExchanger_TextChanged: set by KeyDown and PopupWindow_KeyPress, cleared by
        /// TextChanged itself.
        /// </summary>
        private bool m_HandleTextChanges = false;
        /// <summary>
        /// Set by a list click so the next SelectedIndexChanged with a selected item does not
        /// rewrite the text again.
        /// </summary>
        private bool m_ListBoxClicked = false; 

        #endregion

        private Popup m_AutoCompletePopupWindow;
        private ListBox m_AutoCompletePopupListBox;
        
        #region Add TreeView Functionality
        /// <summary>
        /// Popup hosting TreeViewProperties, which wraps the tree; shown by ShowDropDownTreeView.
        /// </summary>
        private Popup m_TreeViewPopupWindow;
        /// <summary>
        /// Tree of families and exchanger leaves. Family nodes carry their Sort number as an int
        /// Tag, exchanger leaves carry the HeatExchanger, and node names are "F" or "H" plus the
        /// id.
        /// </summary>
        private UserControls.FixedTreeView m_DropDownTreeView;
        /// <summary>
        /// Toggle state of the drop-down button: set when the tree popup is opened from the button,
        /// cleared when it is closed from the button, when the control loses focus, or when the
        /// text box is clicked.
        /// </summary>
        private bool m_bPopupOpen;
        private TreeViewProperties m_TreeViewProperties;

        /// <summary>
        /// Initializes the TreeView
        /// </summary>
        private void SetupTreeView()
        {
            m_DropDownTreeView = new FixedTreeView();
            m_TreeViewProperties = new TreeViewProperties(this.m_DropDownTreeView);
            // The sorter is in place before the tree is filled, so Sort in UpdateHeatExchangerList
            // orders families by their database sort number.
            this.m_DropDownTreeView.TreeViewNodeSorter = new HeatExchangerNodeSorter();
            this.m_DropDownTreeView.CheckBoxes = true;
            m_DropDownTreeView.ImageList = this.ilXerIcons;
            m_DropDownTreeView.ShowNodeToolTips = true;
            // AfterCheck keeps the selected collection, the parent and child check marks and, when
            // the text box is not focused, the text in step with the tree.
            m_DropDownTreeView.AfterCheck += new TreeViewEventHandler(m_DropDownTreeView_AfterCheck);
            m_TreeViewPopupWindow = new Popup(m_TreeViewProperties);
            m_TreeViewPopupWindow.Resizable = true;
            m_TreeViewPopupWindow.Closed += new ToolStripDropDownClosedEventHandler(m_TreeViewPopupWindow_Closed);
            tbExchanger.Click += new EventHandler(tbExchanger_Click);
            this.Leave += new EventHandler(ExchangerTextBox_Leave);
            // The tree must be filled before the check marks are applied from the selected
            // collection, since only existing nodes can be checked.
            this.UpdateHeatExchangerList();
            this.UpdateCheckmarksFromCollection();
        }

        /// <summary>
        /// Orders sibling nodes. Two root nodes where at least one is not an exchanger are compared
        /// by sort number when both have one; every other pair is compared by text. Example: two
        /// root families tagged 2 and 5 give 2 - 5 = -3, so the family tagged 2 comes first
        /// whatever the names are.
        /// </summary>
        private class HeatExchangerNodeSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                // Anything that is not a TreeNode compares as equal.
                TreeNode tx = x as TreeNode;
                TreeNode ty = y as TreeNode;

                if (tx == null || ty == null)
                    return 0;

                HeatExchanger hx = tx.Tag as HeatExchanger;
                HeatExchanger hy = ty.Tag as HeatExchanger;
                // when we need to compare family node with exhanger
                if(hx == null || hy == null)
                {
                    // Sort numbers are taken from HeatExchanger.Sort for an exchanger and from an
                    // int Tag for a family; a node with neither leaves its value empty and the
                    // pair falls back to text order.
                    if(tx.Level == 0 && ty.Level == 0)
                    {
                        /*Get node sorting in respect to
                         * the sorting column within the database. 
                         */
                        int? sortX = null;
                        int? sortY = null;
                        if(hx != null) 
                            sortX = hx.Sort;
                        else if(tx.Tag is int)
                            sortX = (int) tx.Tag;

                        if(hy != null) 
                            sortY = hy.Sort;
                        else if(ty.Tag is int)
                            sortY = (int)ty.Tag;

                        if(sortX.HasValue && sortY.HasValue)
                            return sortX.Value - sortY.Value;
                    }
                    return String.Compare(tx.Text, ty.Text);
                }
                    
                // Two exchangers are compared by alias text at any level.
                return String.Compare(tx.Text, ty.Text);
            }
        }
        
        /// <summary>
        /// Sets m_Pressed so the button paints as pressed, then opens the tree under the control.
        /// The popup is at least 50 pixels wider than the control and 295 pixels high, and at most
        /// as large as the space right and below the control inside the top-level window. Example:
        /// control at (100, 200) in an 800 x 600 client area with height 20 gives a maximum of 700
        /// x 380.
        /// </summary>
        private void ShowDropDownTreeView()
        {
            // Show custom TreeView popup
            m_Pressed = true;
            Invalidate();

            // The control's origin converted to the top-level window's client coordinates, so the
            // available space is measured within that window.
            Point parentControlTopLevelPosition = this.TopLevelControl.PointToClient(this.PointToScreen(new Point(0, 0)));
            int availableWidth = this.TopLevelControl.ClientRectangle.Width - parentControlTopLevelPosition.X;

            int availableHeight = this.TopLevelControl.ClientRectangle.Height - parentControlTopLevelPosition.Y - this.Height;

            this.m_TreeViewPopupWindow.MinimumSize = new Size(this.Size.Width + 50, 295);
            this.m_TreeViewPopupWindow.MaximumSize = new Size(availableWidth, availableHeight);
            this.m_TreeViewPopupWindow.Size = new Size(this.Size.Width + 50, 295);
            this.m_TreeViewPopupWindow.Show(this, this.ClientRectangle);
        }

        /// <summary>
        /// Checks direct children only; a node with no children yields true, which makes
        /// SetChildNodesChecked a no-op when a leaf is unchecked.
        /// </summary>
        private bool AllChildNodesChecked(TreeNode node)
        {
            for (Int32 count = 0; count < node.Nodes.Count; count++)
            {
                if (!node.Nodes[count].Checked)
                    // This child node is not checked
                    return false;
            }
            // All child nodes are checked      
            return true;
        }
        
        /// <summary>
        /// Fills one level of the tree for a database parent id and recurses into families. First
        /// it merges family rows (key "F" + id) and recurses into each, then prunes exchanger
        /// leaves no longer valid, then merges exchanger rows (key "H" + id) from Models, ordered
        /// by Sort. Existing nodes are kept and updated, so check state survives a refresh.
        /// </summary>
        private void UpdateHeatExchangersByParentId(TreeNodeCollection nodes, int parentId, bool expand)
        {
            // Rows of ModelFamily whose ParentID equals this level's id, ordered by Sort, current
            // rows only.
            DataView HeatExchangerFamilies = new DataView(
                Database.GetDatabase().Data.Tables["ModelFamily"],
                String.Format("ParentID = {0}", parentId), 
                "Sort ASC", 
                DataViewRowState.CurrentRows);

            for (int count = 0; count < HeatExchangerFamilies.Count; count++)
            {
                // Any exception while handling a family row leaves that row out and continues with
                // the next row.
                try
                {
                    // Node keys combine a type letter with the database id, so families and
                    // exchangers with the same numeric id never collide.
                    string nodeKey = string.Format("F{0}", (int)HeatExchangerFamilies[count]["ModelFamilyID"]);
                    TreeNode node = null;
                    if (nodes.ContainsKey(nodeKey))
                    {
                        
                        node = nodes[nodeKey];
                    }
                    else
                    {
                        node = new TreeNode(HeatExchangerFamilies[count]["ModelFamilyName"].ToString());
                        node.Name = nodeKey;
                        // A new family keeps its Sort number as its Tag so HeatExchangerNodeSorter
                        // can order root families.
                        node.Tag = (int)HeatExchangerFamilies[count]["Sort"];
                    }

                    // A DBNull or non-bool value counts as not excluded.
                    if (HeatExchangerFamilies[count]["ExcludeFromAutoComplete"] is bool && ((bool)HeatExchangerFamilies[count]["ExcludeFromAutoComplete"]))
                    {
                        m_ExcludeFromAutoComplete.Add(nodeKey);
                    }


                    /*
                     *  Update children. This call will also 
                     *  verify and prune sub trees.
                     */
                    UpdateHeatExchangersByParentId(
                        node.Nodes,
                        (int)HeatExchangerFamilies[count]["ModelFamilyID"],
                        false);
                     


                    //Remove empty folders
                    if (node.Nodes.Count == 0)
                    {
                        // The recursive call above has already pruned this family's subtree, so a
                        // family whose exchangers all became invalid ends up empty and is removed
                        // here; a new family with no children is never added.
                        if (nodes.ContainsKey(nodeKey))
                        {
                            nodes.Remove(node);
                        }
                    }
                    else
                    {
                        if (!nodes.ContainsKey(nodeKey))
                        {
                            nodes.Add(node);
                        }

                        // A family added under a checked parent starts checked, which fires
                        // AfterCheck for it.
                        if (node.Parent != null)
                        {
                            node.Checked = node.Parent.Checked;
                        }
                    }

                }
                catch (Exception)
                {
                }

            }

            // Prune all exchanger leaves by checking validity.
            for(var i = nodes.Count-1; i >= 0; i--)
            {
                // Runs backwards so RemoveAt does not shift nodes that have not been visited yet.
                // Only exchanger leaves are tested here; families were dealt with above.
                if (nodes[i].Tag is HeatExchanger &&
                    !m_ValidHeatexchangers.Contains((HeatExchanger)nodes[i].Tag))
                {
                    nodes.RemoveAt(i);
                }
            }

            // Same query on the Models table: exchanger rows directly under this parent.
            HeatExchangerFamilies = new DataView(
                Database.GetDatabase().Data.Tables["Models"],
                String.Format("ParentID = {0}", parentId),
                "Sort ASC",
                DataViewRowState.CurrentRows);

            for (int count = 0; count < HeatExchangerFamilies.Count; count++)
            {
                int exchangerId = (int)HeatExchangerFamilies[count]["ModelID"];

                // Models not in the valid collection get no node at all.
                if (m_ValidHeatexchangers.Contains(exchangerId))
                {
                    string nodeKey = string.Format("H{0}", exchangerId);
                    HeatExchanger heatExchanger = HeatExchangers.AllHeatExchangers.GetHeatExchangerById(exchangerId);

                    // Add new nodes
                    if (!nodes.ContainsKey(nodeKey))
                    {
                        // New leaves show the exchanger alias, get an icon by restriction, and
                        // inherit the parent's check state, which fires AfterCheck and adds them
                        // to the selected collection if the family is checked.
                        TreeNode node = new TreeNode(heatExchanger.Alias);
                        node.Name = nodeKey;
                        node.Tag = heatExchanger;
                        if (m_ValidHeatexchangers.IsRestricted(heatExchanger))
                        {
                            ColorRestrictedHeatExchangerNode(node);
                        }
                        else
                        {
                            ColorNormalHeatExchangerNode(node);
                        }
                        nodes.Add(node);
                        if (node.Parent != null)
                        {
                            node.Checked = node.Parent.Checked;
                        }

                    }
                    // Update existing nodes
                    else
                    {
                        // Existing leaves only get their icon and tooltip refreshed, since the
                        // restriction may have changed.
                        if (m_ValidHeatexchangers.IsRestricted(heatExchanger))
                        {
                            ColorRestrictedHeatExchangerNode(nodes[nodeKey]);
                        }
                        else
                        {
                            ColorNormalHeatExchangerNode(nodes[nodeKey]);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Clears any restriction tooltip and uses the "BPHE" image key set in InitializeComponent.
        /// </summary>
        private void ColorNormalHeatExchangerNode(TreeNode node)
        {
            node.ToolTipText = string.Empty;
            node.ImageKey = "BPHE";
            node.SelectedImageKey = "BPHE";
        }

        /// <summary>
        /// Node tooltips are shown because ShowNodeToolTips is set; the message is looked up in the
        /// working language and a period is appended.
        /// </summary>
        private void ColorRestrictedHeatExchangerNode(TreeNode node)
        {
            node.ToolTipText = FormTranslator.Translate(
                "SELDALIX.SSP.Message.HeatExchangerOnlyAvailableToUsersWithSuperuserOrR&D",
                SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage,
                "This heat exchanger is only available to users with Superuser or R&D license") + ".";
            node.ImageKey = "Restricted";
            node.SelectedImageKey = "Restricted";
        }
        /// <summary>
        /// Makes the exchanger leaf check marks match membership in the selected collection; family
        /// marks follow through the AfterCheck cascade.
        /// </summary>
        internal void UpdateCheckmarksFromCollection()
        {
            UpdateCheckmarksFromCollection(m_DropDownTreeView.Nodes);
        }
        /// <summary>
        /// Only exchanger leaves whose mark disagrees with membership are toggled; recursion covers
        /// every node, families included.
        /// </summary>
        private void UpdateCheckmarksFromCollection(TreeNodeCollection nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].Tag is HeatExchanger &&
                nodes[i].Checked != m_Heatexchangers.Contains((HeatExchanger)nodes[i].Tag))
                {
                    nodes[i].Checked = !nodes[i].Checked;
                }
                UpdateCheckmarksFromCollection(nodes[i].Nodes);
            }
        }

        #region Delegates

        /// <summary>
        /// Handler for an update event. If the sender is an ICalculation, both collections are
        /// replaced by its own; then the tree is rebuilt, marks are applied and the text is
        /// rewritten. That order matters: marks need the rebuilt nodes, and the text is built from
        /// the marks.
        /// </summary>
        public void OnUpdateHeatexchangers(object sender, EventArgs e)
        {                
            if (this != null)
            {
                if (sender is ICalculation)
                {
                    ICalculation calc = sender as ICalculation;
                    m_ValidHeatexchangers = calc.ValidHeatExchangers;
                    m_Heatexchangers = calc.HeatExchangers;
                }
                UpdateHeatExchangerList();
                UpdateCheckmarksFromCollection();
                UpdateTextFromTreeView();      
            }          
        }
        
        #endregion

        /// <summary>
        /// Closes both popups when focus leaves the whole control, and resets the tree toggle so
        /// the next button click opens it.
        /// </summary>
        private void ExchangerTextBox_Leave(object sender, EventArgs e)
        {
            if (m_bPopupOpen)
            {
                m_bPopupOpen = false;
                m_TreeViewPopupWindow.Close();
            }
            if (m_AutoCompletePopupWindow.Visible)
            {
                m_AutoCompletePopupWindow.Close();
            }

        }

        /// <summary>
        /// Clears the pressed look and notifies PopupClosed subscribers after the tree popup
        /// closes, however it was closed.
        /// </summary>
        private void m_TreeViewPopupWindow_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            m_Pressed = false;
            Invalidate();

            if (m_PopupClosedEvent != null)
            {
                m_PopupClosedEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clearing the toggle makes the next drop-down button click open the tree rather than try
        /// to close it.
        /// </summary>
        private void tbExchanger_Click(Object sender, EventArgs e)
        {
            if (m_bPopupOpen)
            {
                m_bPopupOpen = false;
            }
        }

        /// <summary>
        /// Keeps the tree consistent and mirrors leaves into the selected collection. Checking a
        /// node checks its direct children, and each child's own AfterCheck continues further down;
        /// it also checks the parent once all siblings are checked. Unchecking clears children only
        /// if all of them were checked, and always unchecks a checked parent. Example: family F
        /// with A and B checked; unchecking A unchecks F, and in F's AfterCheck A is already
        /// unchecked, so B stays checked.
        /// </summary>
        private void m_DropDownTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                SetChildNodesChecked(e.Node, true);
                if (e.Node.Parent != null)
                {
                    if (!e.Node.Parent.Checked && AllChildNodesChecked(e.Node.Parent))
                    {
                        e.Node.Parent.Checked = true;
                    }
                }
            }
            else
            {
                if (AllChildNodesChecked(e.Node))
                {
                    SetChildNodesChecked(e.Node, false);
                }
                if (e.Node.Parent != null)
                {
                    if (e.Node.Parent.Checked)
                    {
                        e.Node.Parent.Checked = false;
                    }
                }
            }
            // Only leaves that carry a HeatExchanger change the selected collection; the Contains
            // tests stop duplicate adds and removal of absent items.
            if (e.Node.Tag is HeatExchanger)
            {
                if (e.Node.Checked)
                {
                    if (!m_Heatexchangers.Contains((HeatExchanger)e.Node.Tag))
                    {
                        m_Heatexchangers.Add((HeatExchanger)e.Node.Tag);
                    }
                }
                else
                {
                    if (m_Heatexchangers.Contains((HeatExchanger)e.Node.Tag))
                    {
                        m_Heatexchangers.Remove((HeatExchanger)e.Node.Tag);
                    }
                }
            }

            // While the user is typing, the text is not rewritten from the tree, so their input is
            // not overwritten as UpdateTreeViewFromText re-checks nodes.
            if (!this.tbExchanger.Focused)
            {
                UpdateTextFromTreeView();
            }
        }

        /// <summary>
        /// Sets direct children only and only where the value differs; each change fires
        /// AfterCheck, which carries it further down the tree.
        /// </summary>
        private void SetChildNodesChecked(TreeNode node, bool value)
        {
            for (Int32 count = 0; count < node.Nodes.Count; count++)
            {
                if (node.Nodes[count].Checked != value)
                {
                    node.Nodes[count].Checked = value;
                }
            }
        }

        #endregion

        #region Custom painting

        /// <summary>
        /// True while the tree popup is shown; OnPaint then draws the pressed button.
        /// </summary>
        private bool m_Pressed;
        /// <summary>
        /// Whether the last paint drew a hot or pressed button; CustomCombo_MouseMove compares it
        /// with the cursor position to repaint only on a change.
        /// </summary>
        private bool m_Hover;
        /// <summary>
        /// Also sets the inner text box's color so it blends with the background painted by
        /// OnPaintBackground.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                tbExchanger.BackColor = value;
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Gates the drawing of the drop-down button in OnPaint; nothing in this class changes it.
        /// </summary>
        private bool m_IsComboBox = true;

        /// <summary>
        /// A non-empty value becomes the text box tooltip with a 500 ms automatic delay; an empty
        /// string removes every tooltip set through ttWarning.
        /// </summary>
        public string ToolTipWarning
        {
            set
            {
                if (!value.Equals(""))
                {
                    ttWarning.SetToolTip(this.tbExchanger, value);
                    ttWarning.AutomaticDelay = 500;
                }
                else if (ttWarning != null)
                {
                    ttWarning.RemoveAll();
                }
            }
        }

        /// <summary>
        /// This methods eventually lets us highlight the exchanger textbox if hover or focus.
        /// </summary>
        private void SetupCustomPainting()
        {
            // The border colors depend on focus and on whether the cursor is over the control, so
            // each of these events triggers a repaint.
            this.tbExchanger.MouseLeave += new EventHandler(DetectHoverChange);
            this.tbExchanger.Leave += new EventHandler(DetectHoverChange);
            this.tbExchanger.Enter += new EventHandler(DetectHoverChange);
            this.tbExchanger.MouseEnter += new EventHandler(DetectHoverChange);
            this.MouseLeave += new EventHandler(DetectHoverChange);
            this.Click += new EventHandler(ExchangerTextBox_Click);
            this.MouseMove += new MouseEventHandler(CustomCombo_MouseMove);
            this.MouseEnter += new EventHandler(DetectHoverChange);
        }
        /// <summary>
        /// Fills the background, then draws one of three borders: with visual styles and IsVista
        /// true, a pixel-drawn rounded border; with visual styles otherwise, a one-pixel rectangle;
        /// without visual styles, a sunken 3D border.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draw background
            e.Graphics.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            // Draw border
            if (System.Windows.Forms.Application.RenderWithVisualStyles)
            {
                // The idle color set is used when neither the control nor the text box has focus
                // and the cursor is outside Bounds. Bounds is in parent coordinates, which is why
                // the cursor is converted with Parent.PointToClient.
                if (IsVista())
                {
                    Brush br1, br2, tl2, tl3;
                    Pen p1, p2, p3;
                    if (!Focused && !tbExchanger.Focused && !Bounds.Contains(Parent.PointToClient(Cursor.Position)))
                    {
                        br1 = new SolidBrush(Color.FromArgb(214, 215, 217));
                        br2 = new SolidBrush(Color.FromArgb(187, 189, 194));
                        p1 = new Pen(Color.FromArgb(171, 173, 179));
                        p2 = new Pen(Color.FromArgb(226, 227, 234));
                        tl2 = new SolidBrush(Color.FromArgb(235, 235, 238));
                        p3 = new Pen(Color.FromArgb(227, 233, 239));
                        tl3 = new SolidBrush(Color.FromArgb(233, 236, 240));
                    }
                    else
                    {
                        br1 = new SolidBrush(Color.FromArgb(183, 206, 222));
                        br2 = new SolidBrush(Color.FromArgb(119, 169, 203));
                        p1 = new Pen(Color.FromArgb(87, 148, 191));
                        p2 = new Pen(Color.FromArgb(197, 218, 237));
                        tl2 = new SolidBrush(Color.FromArgb(224, 232, 239));
                        p3 = new Pen(Color.FromArgb(199, 226, 241));
                        tl3 = new SolidBrush(Color.FromArgb(211, 230, 242));
                    }
                    // Top edge: two single pixels at each end drawn with separate brushes to round
                    // the corners, and a line between them. The sides, bottom edge and inner
                    // corner pixels follow.
                    e.Graphics.FillRectangle(br1, ClientRectangle.Left, ClientRectangle.Top, 1, 1); // Topline 1
                    e.Graphics.FillRectangle(br2, ClientRectangle.Left + 1, ClientRectangle.Top, 1, 1); // Topline 1
                    e.Graphics.DrawLine(p1, ClientRectangle.Left + 2, ClientRectangle.Top, ClientRectangle.Right - 3, ClientRectangle.Top); // Topline 1
                    e.Graphics.FillRectangle(br2, ClientRectangle.Right - 2, ClientRectangle.Top, 1, 1); // Topline 1
                    e.Graphics.FillRectangle(br1, ClientRectangle.Right - 1, ClientRectangle.Top, 1, 1); // Topline 1
                    e.Graphics.DrawLine(p2, ClientRectangle.Left, ClientRectangle.Top + 1, ClientRectangle.Left, ClientRectangle.Bottom - 2); // Left vertical
                    e.Graphics.DrawLine(p2, ClientRectangle.Right - 1, ClientRectangle.Top + 1, ClientRectangle.Right - 1, ClientRectangle.Bottom - 2); // Right vertical
                    e.Graphics.FillRectangle(tl2, ClientRectangle.Left, ClientRectangle.Bottom - 1, 1, 1);
                    e.Graphics.DrawLine(p3, ClientRectangle.Left + 1, ClientRectangle.Bottom - 1, ClientRectangle.Right - 2, ClientRectangle.Bottom - 1);
                    e.Graphics.FillRectangle(tl2, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1, 1, 1);
                    e.Graphics.FillRectangle(tl3, ClientRectangle.Left + 1, ClientRectangle.Top + 1, 1, 1);
                    e.Graphics.FillRectangle(tl3, ClientRectangle.Right - 2, ClientRectangle.Top + 1, 1, 1);
                    e.Graphics.FillRectangle(tl3, ClientRectangle.Left + 1, ClientRectangle.Bottom - 2, 1, 1);
                    e.Graphics.FillRectangle(tl3, ClientRectangle.Right - 2, ClientRectangle.Bottom - 2, 1, 1);
                }
                else
                {
                    e.Graphics.DrawRectangle(new Pen(Color.FromArgb(123, 158, 189)), ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }
            else
            {
                // Four nested rectangles draw the sunken border, and the rest is filled with
                // BackColor. Example for a 186 x 20 control: (0,0,185,19), then 184 x 18, then
                // (1,1) 183 x 17, then 182 x 16, and the fill is at (2,2,182,16).
                Rectangle r = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLightLight), r);
                r.Width -= 1;
                r.Height -= 1;
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), r);
                r.Width -= 1;
                r.Height -= 1;
                r.Offset(1, 1);
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLight), r);
                r.Width -= 1;
                r.Height -= 1;
                e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDarkDark), r);
                r.Offset(1, 1);
                e.Graphics.FillRectangle(new SolidBrush(BackColor), r);
            }
        }

        /// <summary>
        /// Draws the drop-down button over the right edge. Its rectangle and style depend on the
        /// same visual-style and IsVista tests as the border, and the pressed, hot or normal look
        /// is chosen from m_Pressed and the cursor position. m_Hover is reset when neither pressed
        /// nor hot is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_IsComboBox)
            {
                Rectangle rectComboboxButton;
                // Draw custom combobox button
                if (System.Windows.Forms.Application.RenderWithVisualStyles)
                {
                    if (IsVista())
                    {
                        // In this path only the pressed and hot states paint a button face; the
                        // normal state shows just the arrow on the background.
                        rectComboboxButton = new Rectangle(ClientRectangle.Right - 17, ClientRectangle.Top, 16, ClientRectangle.Height - 1);

                        // If mouse pressed paint visual styles pressed button
                        if (m_Pressed)
                        {
                            PaintPressedVistaButton(e, rectComboboxButton);
                        }
                        // If mouse over control paint visual styles hot button
                        else if (rectComboboxButton.Contains(PointToClient(Cursor.Position)))
                        {
                            PaintHotVistaButton(e, rectComboboxButton);
                        }
                        else
                        {
                            m_Hover = false;
                        }

                        // Draw arrow in button
                        int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2;
                        // Centers a 7 x 4 arrow in the button. Example: width 16 and height 19
                        // give x = left + 4 + 1 = left + 5 and y = top + 7 + 0 = top + 7.
                        int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2;
                        e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
                    }
                    else
                    {
                        // The themed drop-down button is drawn inset by 2 pixels from the top and
                        // 3 from the bottom.
                        rectComboboxButton = new Rectangle(ClientRectangle.Right - 17, ClientRectangle.Top + 2, 15, ClientRectangle.Height - 5);

                        if (m_Pressed)
                        {
                            PaintPressedXPButton(e, rectComboboxButton);
                        }
                        else if (rectComboboxButton.Contains(PointToClient(Cursor.Position)))
                        {
                            PaintHotXPButton(e, rectComboboxButton);
                        }
                        else
                        {
                            m_Hover = false;
                            PaintNormalXPButton(e, rectComboboxButton);
                        }
                    }
                }
                else
                {
                    // Without visual styles, the hot state also draws the normal button.
                    rectComboboxButton = new Rectangle(ClientRectangle.Right - 20, ClientRectangle.Top + 2, 17, ClientRectangle.Height - 5);

                    // If mouse pressed paint standard (non visual styles) button
                    if (m_Pressed)
                    {
                        PaintPressedStandardButton(e, rectComboboxButton);
                    }
                    // If mouse not pressed paint standard (non visual styles) button
                    else if (rectComboboxButton.Contains(PointToClient(Cursor.Position)))
                    {
                        PaintNormalStandardButton(e, rectComboboxButton);
                    }
                    else
                    {
                        m_Hover = false;
                        PaintNormalStandardButton(e, rectComboboxButton);
                    }
                }
            }
        }

        /// <summary>
        /// Raised 3D frame of four nested rectangles, a face fill, then the centered arrow.
        /// </summary>
        private void PaintNormalStandardButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            Rectangle rDropDown = new Rectangle(rectComboboxButton.X, rectComboboxButton.Y, rectComboboxButton.Width, rectComboboxButton.Height);
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDarkDark), rDropDown);
            rDropDown.Width -= 1;
            rDropDown.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLight), rDropDown);
            rDropDown.Width -= 1;
            rDropDown.Height -= 1;
            rDropDown.Offset(1, 1);
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), rDropDown);
            rDropDown.Width -= 1;
            rDropDown.Height -= 1;
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlLightLight), rDropDown);
            rDropDown.Offset(1, 1);
            e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), rDropDown);

            int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2;
            int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2;
            e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        /// <summary>
        /// Flat dark frame with the face and arrow shifted one pixel right and down, so the button
        /// looks pushed in.
        /// </summary>
        private void PaintPressedStandardButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            Rectangle rDropDown = new Rectangle(rectComboboxButton.X, rectComboboxButton.Y, rectComboboxButton.Width, rectComboboxButton.Height);
            e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), rDropDown);
            rDropDown.Width -= 1;
            rDropDown.Height -= 1;
            rDropDown.Offset(1, 1);
            e.Graphics.FillRectangle(new SolidBrush(SystemColors.Control), rDropDown);

            // The trailing + 1 is the one-pixel press offset.
            int x = rectComboboxButton.Left + (rectComboboxButton.Width - 7) / 2 + (rectComboboxButton.Width + 1) % 2 + 1;
            int y = rectComboboxButton.Top + (rectComboboxButton.Height - 4) / 2 + (rectComboboxButton.Height + 1) % 2 + 1;
            e.Graphics.FillPolygon(new SolidBrush(Color.Black), new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        /// <summary>
        /// These three draw the themed combo box drop-down button in its pressed, normal and hot
        /// states; they are reached only when visual styles are on.
        /// </summary>
        private void PaintPressedXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer r = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Pressed);
            r.DrawBackground(e.Graphics, rectComboboxButton);
        }

        private void PaintNormalXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer r = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Normal);
            r.DrawBackground(e.Graphics, rectComboboxButton);
        }

        private void PaintHotXPButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            VisualStyleRenderer r = new VisualStyleRenderer(VisualStyleElement.ComboBox.DropDownButton.Hot);
            r.DrawBackground(e.Graphics, rectComboboxButton);
        }

        /// <summary>
        /// Sets m_Hover, then draws a framed white face with two vertical gradient halves and
        /// single-pixel corner shading. The return value is the rectangle passed in.
        /// </summary>
        private Rectangle PaintHotVistaButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            m_Hover = true;
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(60, 127, 177)), rectComboboxButton);
            e.Graphics.FillRectangle(new SolidBrush(Color.White), rectComboboxButton.X + 1, rectComboboxButton.Y + 1, (rectComboboxButton.Width - 1), rectComboboxButton.Height - 1);

            Rectangle fill1 = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            Rectangle screen1 = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Y + 2, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill1, Color.FromArgb(234, 246, 253), Color.FromArgb(217, 240, 252), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen1);

            Rectangle fill2 = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height - rectComboboxButton.Height / 2 - 1);
            Rectangle screen2 = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Height / 2, rectComboboxButton.Width - 3, rectComboboxButton.Height - rectComboboxButton.Height / 2 - 1);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill2, Color.FromArgb(190, 230, 253), Color.FromArgb(167, 217, 245), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen2);

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(98, 145, 180)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(183, 206, 222)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(106, 157, 195)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(130, 168, 195)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(112, 160, 196)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(129, 168, 196)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(138, 175, 199)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(224, 232, 239)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom, 1, 1));
            return rectComboboxButton;
        }

        /// <summary>
        /// Like the hot button, but with a darker frame and two gradient layers, an outer one and
        /// an inset inner one, in each half.
        /// </summary>
        private Rectangle PaintPressedVistaButton(PaintEventArgs e, Rectangle rectComboboxButton)
        {
            m_Hover = true;
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(44, 98, 139)), rectComboboxButton);

            Rectangle fill1 = new Rectangle(0, 0, rectComboboxButton.Width - 1, rectComboboxButton.Height / 2);
            Rectangle screen1 = new Rectangle(rectComboboxButton.X + 1, rectComboboxButton.Y + 1, rectComboboxButton.Width - 1, rectComboboxButton.Height / 2);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill1, Color.FromArgb(158, 176, 186), Color.FromArgb(154, 186, 203), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen1);

            Rectangle fill2 = new Rectangle(0, 0, rectComboboxButton.Width - 1, rectComboboxButton.Height - rectComboboxButton.Height / 2);
            Rectangle screen2 = new Rectangle(rectComboboxButton.X + 1, rectComboboxButton.Height / 2, rectComboboxButton.Width - 1, rectComboboxButton.Height - rectComboboxButton.Height / 2);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill2, Color.FromArgb(120, 170, 197), Color.FromArgb(85, 146, 181), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen2);

            Rectangle fill3 = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            Rectangle screen3 = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Y + 2, rectComboboxButton.Width - 3, rectComboboxButton.Height / 2 - 1);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill3, Color.FromArgb(229, 244, 252), Color.FromArgb(196, 229, 246), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen3);

            Rectangle fill4 = new Rectangle(0, 0, rectComboboxButton.Width - 3, rectComboboxButton.Height - rectComboboxButton.Height / 2 - 1);
            Rectangle screen4 = new Rectangle(rectComboboxButton.X + 2, rectComboboxButton.Height / 2, rectComboboxButton.Width - 3, rectComboboxButton.Height - rectComboboxButton.Height / 2 - 1);
            e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(fill4, Color.FromArgb(152, 209, 239), Color.FromArgb(109, 182, 221), System.Drawing.Drawing2D.LinearGradientMode.Vertical), screen4);

            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(65, 102, 129)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(147, 166, 182)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(63, 91, 111)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(101, 131, 152)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Top + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(87, 122, 148)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(111, 146, 172)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom + 1, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(125, 161, 185)), new Rectangle(rectComboboxButton.Right - 1, rectComboboxButton.Bottom, 1, 1));
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(218, 228, 237)), new Rectangle(rectComboboxButton.Right, rectComboboxButton.Bottom, 1, 1));
            return rectComboboxButton;
        }

        /// <summary>
        /// True only when the operating system's major version number is 6.
        /// </summary>
        private bool IsVista()
        {
            return Environment.OSVersion.Version.Major == 6;
        }

        /// <summary>
        /// Repaints so the border and button pick up the new focus or hover state.
        /// </summary>
        private void DetectHoverChange(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Repaints only when the cursor crosses the button edge, i.e. when being inside no longer
        /// matches m_Hover, and not on every move.
        /// </summary>
        private void CustomCombo_MouseMove(object sender, MouseEventArgs e)
        {
            Rectangle rectComboboxButton = new Rectangle(ClientRectangle.Right - 17, ClientRectangle.Top, 16, ClientRectangle.Height - 1);
            if (rectComboboxButton.Contains(PointToClient(Cursor.Position)) != m_Hover)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Clicks on the text box go to the text box, so this fires for clicks on the control's own
        /// surface. The button area starts at Right - 17 (169 for the 186-pixel default), beyond
        /// the text box, which ends at 167 and keeps that gap as it is anchored left and right. A
        /// click on the button closes the suggestion list first and then toggles the tree popup.
        /// </summary>
        private void ExchangerTextBox_Click(Object sender, EventArgs e)
        {
            Rectangle dropDownButtonRectangle = new Rectangle(ClientRectangle.Right - 17, ClientRectangle.Top, 16, ClientRectangle.Height - 1);
            if (dropDownButtonRectangle.Contains(PointToClient(Cursor.Position)))
            {
                if (m_AutoCompletePopupWindow.Visible)
                {
                    m_AutoCompletePopupWindow.Close();
                }
                if (!m_bPopupOpen)
                {
                    m_bPopupOpen = true;
                    ShowDropDownTreeView();
                }
                else
                {
                    m_TreeViewPopupWindow.Close();
                    m_bPopupOpen = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Owns the image list so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The inner text box the user types into; it is borderless because this control paints the
        /// border.
        /// </summary>
        private System.Windows.Forms.TextBox tbExchanger;
        private System.Windows.Forms.ImageList ilXerIcons;

        /// <summary>
        /// Creates the text box and the image list with the three image keys the tree nodes use
        /// ("FluidFamily", "Restricted", "BPHE"), and sets the default 186 x 20 size and the Window
        /// background.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExchangerTextBox));
            this.tbExchanger = new System.Windows.Forms.TextBox();
            this.ilXerIcons = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tbExchanger
            // 
            this.tbExchanger.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExchanger.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbExchanger.Location = new System.Drawing.Point(3, 4);
            this.tbExchanger.Name = "tbExchanger";
            this.tbExchanger.Size = new System.Drawing.Size(164, 13);
            this.tbExchanger.TabIndex = 0;
            this.tbExchanger.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbExchanger_MouseMove);
            this.tbExchanger.Enter += new System.EventHandler(this.tbExchanger_Enter);
            this.tbExchanger.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tbExchanger_MouseUp);
            // 
            // ilXerIcons
            // 
            this.ilXerIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilXerIcons.ImageStream")));
            this.ilXerIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.ilXerIcons.Images.SetKeyName(0, "FluidFamily");
            this.ilXerIcons.Images.SetKeyName(1, "Restricted");
            this.ilXerIcons.Images.SetKeyName(2, "BPHE");
            // 
            // ExchangerTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tbExchanger);
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Name = "ExchangerTextBox";
            this.Size = new System.Drawing.Size(186, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Trigger dynamic help

        /// <summary>
        /// Raised by m_TreeViewPopupWindow_Closed each time the tree popup closes.
        /// </summary>
        private event EventHandler m_PopupClosedEvent;
        private ToolTip ttWarning = new ToolTip();

        /// <summary>
        /// Public access to m_PopupClosedEvent; subscribers are called with this control as sender
        /// after the tree popup has closed.
        /// </summary>
        public event EventHandler PopupClosed
        {
            add
            {
                this.m_PopupClosedEvent += value;
            }
            remove
            {
                this.m_PopupClosedEvent -= value;
            }
        }
        #endregion

    }
}
