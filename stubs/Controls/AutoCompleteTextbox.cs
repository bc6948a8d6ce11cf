// Stands in for the outside "AutoCompleteTextbox" control (a TextBox that lists matching
// suggestions under itself while the user types), which no package registry serves. Written from
// its one caller, src/FluidTextBox.cs: only the members it uses. Its callers name no namespace.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Once the user has typed MinTypedCharacters characters, the entries of AutoCompleteList that
/// contain the text (those starting with it first) are listed under the box, popupLocation pixels
/// lower. Up and Down move through them, Enter or a click takes one, Escape closes the list.
/// IsKeyPressed tells that the user typed (or took a suggestion) since the owner last cleared it.
/// </summary>
public class AutoCompleteTextbox : TextBox
{
    private List<string> m_AutoCompleteList = new List<string>();
    private bool m_CaseSensitive;
    private int m_MinTypedCharacters = 1;
    private bool m_IsKeyPressed;
    private int m_PopupLocation;
    private bool m_Typing;
    private readonly ListBox m_SuggestionList = new ListBox();

    public AutoCompleteTextbox()
    {
        m_SuggestionList.Visible = false;
        m_SuggestionList.IntegralHeight = false;
        m_SuggestionList.TabStop = false;
        m_SuggestionList.Click += new EventHandler(SuggestionList_Click);
    }

    public List<string> AutoCompleteList
    {
        get { return m_AutoCompleteList; }
        set { m_AutoCompleteList = value ?? new List<string>(); }
    }

    public bool CaseSensitive
    {
        get { return m_CaseSensitive; }
        set { m_CaseSensitive = value; }
    }

    public int MinTypedCharacters
    {
        get { return m_MinTypedCharacters; }
        set { m_MinTypedCharacters = value; }
    }

    public bool IsKeyPressed
    {
        get { return m_IsKeyPressed; }
        set { m_IsKeyPressed = value; }
    }

    public int popupLocation
    {
        get { return m_PopupLocation; }
        set { m_PopupLocation = value; }
    }

    /// <summary>
    /// The highlighted suggestion, -1 for none.
    /// </summary>
    public int SelectedIndex
    {
        get { return m_SuggestionList.SelectedIndex; }
        set { m_SuggestionList.SelectedIndex = value; }
    }

    public void HideSuggestionListBox()
    {
        m_SuggestionList.Visible = false;
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        m_IsKeyPressed = true;
        m_Typing = true;
        base.OnKeyPress(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (m_SuggestionList.Visible)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    SelectedIndex = Math.Min(SelectedIndex + 1, m_SuggestionList.Items.Count - 1);
                    e.Handled = true;
                    break;
                case Keys.Up:
                    SelectedIndex = Math.Max(SelectedIndex - 1, 0);
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    if (SelectedIndex >= 0)
                    {
                        TakeSuggestion();
                        e.SuppressKeyPress = true;
                        e.Handled = true;
                    }
                    break;
                case Keys.Escape:
                    HideSuggestionListBox();
                    e.Handled = true;
                    break;
            }
        }
        if (e.KeyCode == Keys.Delete)
        {
            m_IsKeyPressed = true;
            m_Typing = true;
        }
        base.OnKeyDown(e);
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        if (m_Typing)
        {
            m_Typing = false;
            ShowSuggestions();
        }
    }

    private void ShowSuggestions()
    {
        StringComparison comparison = m_CaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase;
        List<string> matches = new List<string>();
        if (Text.Length >= m_MinTypedCharacters && Text.Length > 0)
        {
            matches.AddRange(m_AutoCompleteList.FindAll(s => s.StartsWith(Text, comparison)));
            matches.AddRange(m_AutoCompleteList.FindAll(s => s.IndexOf(Text, comparison) > 0 && !matches.Contains(s)));
        }
        Control host = FindForm() ?? TopLevelControl;
        if (matches.Count == 0 || host == null || Parent == null)
        {
            HideSuggestionListBox();
            return;
        }

        m_SuggestionList.Items.Clear();
        m_SuggestionList.Items.AddRange(matches.ToArray());
        if (m_SuggestionList.Parent != host)
        {
            host.Controls.Add(m_SuggestionList);
        }
        Point location = host.PointToClient(Parent.PointToScreen(new Point(Left, Bottom + m_PopupLocation)));
        m_SuggestionList.Bounds = new Rectangle(location, new Size(Math.Max(Width, 150), m_SuggestionList.ItemHeight * Math.Min(matches.Count, 8) + 4));
        m_SuggestionList.Visible = true;
        m_SuggestionList.BringToFront();
    }

    private void TakeSuggestion()
    {
        string suggestion = (string)m_SuggestionList.SelectedItem;
        HideSuggestionListBox();
        m_IsKeyPressed = true;
        Text = suggestion;
        SelectionStart = Text.Length;
    }

    private void SuggestionList_Click(object sender, EventArgs e)
    {
        if (SelectedIndex >= 0)
        {
            TakeSuggestion();
            Focus();
        }
    }
}
