using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    internal class RowOnPage
    {
        #region event handlers
        public delegate void OnCopyQuickstartHandler(object sender, EventArgs e);
        public event OnCopyQuickstartHandler OnCopyQuickstart;

        public delegate void OnRenameQuickstartHandler(object sender, EventArgs e);
        public event OnRenameQuickstartHandler OnRenameQuickstart;

        public delegate void OnDeleteQuickstartHandler(object sender, EventArgs e);
        public event OnDeleteQuickstartHandler OnDeleteQuickstart;
        #endregion

        #region fonts
        /// <summary>
        /// the normal font applies to all texts that will be read from file. Font point size can be any from 9-18 but the line length is limited for this app.
        /// </summary>
        private Font normalFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
        private Font headerFont = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
        private Font packageFont = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular);
        #endregion
        #region class attributes
        private AntiAliasingLabel.AntiAliasingLabel m_label;
        private int mRowNumber;
        private int mColumn;
        private string mText;
        /// <summary>
        /// used for the key up eventhandler
        /// </summary>
        private MainForm.QuickStartHelper mHelper;
        /// <summary>
        /// holds the necessary height of the label, determined by the fact that the content may have need for multiple lines of text
        /// </summary>
        private int mLabelHeight;
        #endregion
        #region class properties
        internal Label label
        {
            get { return m_label; }
        }
        internal int RowNumber
        {
            get { return mRowNumber; }
            set { mRowNumber = value; }
        }
        internal int LabelHeight
        {
            get { return mLabelHeight; }
            set { mLabelHeight = value; }
        }
        internal string Text
        {
            get { return mText; }
            set { mText = value; }
        }
        internal int Column
        {
            get { return mColumn; }
            set { mColumn = value; }
        }
        internal MainForm.QuickStartHelper Helper
        {
            get { return mHelper; }
            set { mHelper = value; }
        }
        #endregion
        #region class methods
        /// <summary>
        /// The label is one fifth of ParentWidth wide, matching the column width in
        /// RowCollectionOnPage. Its height and LabelHeight come from the wrapped text.
        /// </summary>
        internal RowOnPage(string Text, MainForm.QuickStartHelper helper, int Row, int Column, TextTypes TextType, int ParentWidth, bool ContextMenu)
        {
            mRowNumber = Row;
            mText = Text;
            mColumn = Column;
            mHelper = helper;

            //create the required label with the required text and properties
            m_label = new AntiAliasingLabel.AntiAliasingLabel();
            m_label.BackColor = System.Drawing.Color.Transparent;
            //Helps AntiAliasingLabel choose the best rendering setting
            m_label.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Gives row first, then column, e.g. row 3, column 2 is "3label2".
            m_label.Name = string.Format("{0}{1}{2}", Row.ToString(), "label", Column.ToString());
            m_label.AutoSize = false;
            //each group label is 1/5 of scrpanel width.

            //check for height requirements
            int NoOfRows = NumberOfTextRows((ParentWidth / 5), Text, headerFont);

            // Multiplies the label's height before any font or text is set, not the measured line
            // height.
            m_label.Size = new Size(ParentWidth / 5, m_label.Size.Height * NoOfRows);

            //this applies to multiple rows. It will align proper without this value but just aligns in middle of row. Left alignment looks better.
            m_label.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom);
            m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            if (ContextMenu)
            {
                // Each item's Tag holds this row, so a handler can get the row back from the
                // sender.
                m_label.ContextMenuStrip = BuildContextMenuForCalc(this);
            }

            switch (TextType)
            {
                case TextTypes.HEADER:
                    m_label.Font = headerFont;
                    m_label.ForeColor = System.Drawing.Color.Black;
                    break;
                case TextTypes.NORMAL:
                    m_label.Font = normalFont;
                    m_label.ForeColor = System.Drawing.Color.Black;
                    break;
                case TextTypes.PACKAGE:
                    m_label.Font = packageFont;
                    m_label.ForeColor = System.Drawing.Color.LightGray;
                    break;
            }

            m_label.Text = Text;
        }

        /// <summary>
        /// Lines = ceiling of the single-line text width over the column width. For example, 450 px
        /// of text in a 200 px column gives 3 lines, and LabelHeight = 3 * line height + 11.
        /// </summary>
        private int NumberOfTextRows(int ColumnWidth, string Text, Font usedfont) 
        {
            int TwoExtraLines = 11;
            double noOfLines;

            Size dimensions = TextRenderer.MeasureText(Text, usedfont);
            // A ColumnWidth of 0 (ParentWidth below 5) counts as a single line. Convert.ToInt16
            // throws OverflowException for results above 32767.
            noOfLines = ColumnWidth > 0 ? Math.Ceiling((dimensions.Width) / Convert.ToDouble(ColumnWidth)) : 1;

            //Determine also the label height required in order to be able to present the label text properly
            mLabelHeight = Convert.ToInt16(noOfLines * TextRenderer.MeasureText(Text, usedfont).Height) + TwoExtraLines;

            return Convert.ToInt16(noOfLines);
        }
        #region context menus

        private ContextMenuStrip BuildContextMenuForCalc(RowOnPage thisrow)
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            ToolStripMenuItem copyItem = new ToolStripMenuItem("Copy");
            copyItem.Tag = thisrow;
            copyItem.Click += new EventHandler(lblCopy_Click);
            contextMenu.Items.Add(copyItem);

            ToolStripMenuItem renameItem = new ToolStripMenuItem("Rename");
            renameItem.Tag = thisrow;
            renameItem.Click += new EventHandler(lblRename_Click);
            contextMenu.Items.Add(renameItem);

            ToolStripMenuItem deleteItem = new ToolStripMenuItem("Delete");
            deleteItem.Tag = thisrow;
            deleteItem.Click += new EventHandler(lblDelete_Click);
            contextMenu.Items.Add(deleteItem);

            return contextMenu;

        }

        /// <summary>
        /// The sender passed on is the menu item, not this row; the row is in the item's Tag.
        /// </summary>
        private void lblDelete_Click(object sender, EventArgs e)
        {
            if (OnDeleteQuickstart != null)
            {
                OnDeleteQuickstart(sender, e);
            }
        }

        private void lblRename_Click(object sender, EventArgs e)
        {
            if (OnRenameQuickstart != null)
            {
                OnRenameQuickstart(sender, e);
            }
        }

        private void lblCopy_Click(object sender, EventArgs e)
        {
            //This calls the handler associated with the event
            if (OnCopyQuickstart != null)
            {
                OnCopyQuickstart(sender, e);
            }
        }
        #endregion
        #endregion
    }
}
