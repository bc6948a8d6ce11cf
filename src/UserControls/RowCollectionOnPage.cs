using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// Defines a collection of label rows.
    /// </summary>
    internal class RowCollectionOnPage
    {
        #region class attributes
        /// <summary>
        /// vertical position on page for the first line. I choose 30 because it is a bit below the TabStrip control at top of each page.
        /// </summary>
        private int OffsetAll = 30;
        /// <summary>
        /// holds a handle to all the rows in this collection
        /// </summary>
        private List<RowOnPage> mRowCollection = new List<RowOnPage>();
        /// <summary>
        /// the width of the parent container that holds the rows. Defaults to 100
        /// </summary>
        private int m_WidthOfParent = 100;
        /// <summary>
        /// holds the number of the last row added to collection. Used by parent to get the next row number if required.
        /// </summary>
        private int mLargestRow;
        /// <summary>
        /// calculatd and holds the actual column width of the parent container. Helps to align children proper
        /// </summary>
        private int ColumnWidth;
        /// <summary>
        /// used to compensate for a scrolled container
        /// </summary>
        private int m_OffsetForScrollCompensation;
        /// <summary>
        /// holds the absolute left value for the columns. This is neede bu the FlowLinesPAnel when there are lines to left of the columns. Like split tags.
        /// </summary>
        private int mHeaderTextLeft;
        #endregion
        #region class properties
        /// <summary>
        /// property set/get for the row collection
        /// </summary>
        internal List<RowOnPage> RowCollection
        {
            get { return mRowCollection; }
            set { mRowCollection = value; }
        }

        /// <summary>
        /// Approximate bottom of the stacked rows. It is the Top of the lowest label plus 30, one
        /// default row height, not that label's real bottom. An empty collection gives 30.
        /// </summary>
        internal int LastPixelPosition
        {
            get 
            {
                int topPosition = 0;
                //calculate the lowest position of y value to determine where the balance of the page is.
                foreach (RowOnPage row in mRowCollection)
                {
                    if (row.label.Top > topPosition) 
                    {
                        topPosition = row.label.Top;
                    }
                }
                return topPosition+30;
            }
        }

        internal int LargestRow 
        {
            get { return mLargestRow; }
            set { mLargestRow = value; }
        }

        internal int LocalColumnWidth 
        {
            get { return ColumnWidth; }
        }
        internal int HeaderTextLeft 
        {
            get { return mHeaderTextLeft; }
        }
        internal int OffsetForScrollCompensation 
        {
            set { m_OffsetForScrollCompensation = value; }
        }
        #endregion
        #region class methods
        /// <summary>
        /// Rows may be added in any order. LargestRow keeps the highest row number seen so the
        /// parent can number the next row.
        /// </summary>
        internal void SetRow(RowOnPage row)
        {
            mRowCollection.Add(row);
            if (mLargestRow < row.RowNumber)
            {
                mLargestRow = row.RowNumber;
            }
        }

        internal void DetermineContentPosition(int CurrentWidth)
        {
            m_WidthOfParent = CurrentWidth;
            // The page is split into fifths and columns 1 to 3 use fifths 1 to 3. For example,
            // width 1000 gives 200, so column 2 starts at x = 400 plus the scroll offset.
            ColumnWidth = m_WidthOfParent / 5;
            //keep track of the y positions of each column individually
            int Column1Top = 0; int Column2Top = 30; int Column3Top = 30;
            // Each column tracks its last placed row number on its own. The start value of 1 means
            // a first row numbered 1 or 2 gets no gap.
            int LargestRow = 1; int LargestRow2 = 1; int LargestRow3 = 1;
            int extraOffset;
            foreach (RowOnPage row in mRowCollection)
            {
                row.label.TextAlign = ContentAlignment.MiddleLeft;
                // Overwritten on every pass, so HeaderTextLeft ends up as the left of the last row
                // in the collection.
                mHeaderTextLeft = (row.Column * ColumnWidth) + m_OffsetForScrollCompensation;
                row.label.Left = mHeaderTextLeft;
                //once row is sized based on content with multiple lines, the next lalel need to be set accordingly
                //this uses rows beyond the 'next' value to set the y pos.
                extraOffset = 0;
                // A column other than 1 to 3 gets a Left but keeps its current Top.
                switch (row.Column)
                {
                    case 1:
                        if (LargestRow < row.RowNumber - 1)
                        {
                            // Each skipped row number adds a blank 30 px slot. For example, last
                            // row 2 and this row 5 gives (5 - 2 - 1) * 30 = 60 px. The gap is also
                            // added to the running top, so later rows stay below it. Rows must
                            // come in ascending row order within a column for this to hold.
                            extraOffset = (row.RowNumber - LargestRow - 1) * 30;
                        }
                        row.label.Top = Column1Top + OffsetAll + extraOffset;
                        Column1Top += row.LabelHeight + extraOffset;
                        LargestRow = row.RowNumber;
                        break;
                    case 2:
                        if (LargestRow2 < row.RowNumber - 1)
                        {
                            extraOffset = (row.RowNumber - LargestRow2 - 1) * 30;
                        }
                        row.label.Top = Column2Top + OffsetAll + extraOffset;
                        Column2Top += row.LabelHeight + extraOffset;
                        LargestRow2 = row.RowNumber;
                        break;
                    case 3:
                        if (LargestRow3 < row.RowNumber - 1)
                        {
                            extraOffset = (row.RowNumber - LargestRow3 - 1) * 30;
                        }
                        row.label.Top = Column3Top + OffsetAll + extraOffset;
                        Column3Top += row.LabelHeight + extraOffset;
                        LargestRow3 = row.RowNumber;
                        break;
                }

            }

        }
        /// <summary>
        /// clear the list content
        /// </summary>
        internal void Clear() 
        {
            // The setter of RowCollection can store null.
            if (mRowCollection != null) 
            {
                mRowCollection.Clear();
            }
        }
        #endregion

    }
}
