using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SELDALIX.DataGridViewWithDetails
{
	/// <summary>
	/// The detailsrow which is displayed when details will be expanded
	/// </summary>
	internal class DataGridViewDetailsRow : DataGridViewRow
	{
		/// <summary>
		/// Set through the Detail property, which also sizes the row; the parameterless constructor
		/// leaves it null, and painting and height queries then throw.
		/// </summary>
		private Panel m_Detail;

		public DataGridViewDetailsRow()
		{
			this.ReadOnly = true;
			this.Resizable = DataGridViewTriState.False;
		}

		public DataGridViewDetailsRow(Panel detail)
		{
			this.ReadOnly = true;
			this.Resizable = DataGridViewTriState.False;
			this.Detail = detail;
		}


		/// <summary>
		/// Gets or sets the Panel which will be displayed as details
		/// </summary>
		public Panel Detail
		{
			get 
			{
				return m_Detail;
			}
			set 
			{
				m_Detail = value;
				// The extra pixel leaves room for the grid line drawn along the bottom edge in
				// PaintCells; a null panel throws here.
				this.Height = m_Detail.Height + 1;
			}
		}

		public override object Clone ()
		{
			DataGridViewDetailsRow row = base.Clone() as DataGridViewDetailsRow;
			// The clone shares the same Panel instance rather than a copy, so both rows draw the
			// same control.
			row.Detail = m_Detail;
			return row;
		}

		public override int GetPreferredHeight (int rowIndex, DataGridViewAutoSizeRowMode autoSizeRowMode, bool fixedWidth)
		{
			// Height will be defined by the detail panel
			return m_Detail.Height;
		}


		protected override void PaintCells (Graphics graphics, Rectangle clipBounds, Rectangle rowBounds, int rowIndex, DataGridViewElementStates rowState, bool isFirstDisplayedRow, bool isLastVisibleRow, DataGridViewPaintParts paintParts)
		{
			// The panel starts just right of the row header; without headers it is inset by 2
			// pixels.
			int detailsLeft = this.DataGridView.RowHeadersVisible ? this.DataGridView.RowHeadersWidth + 1 : 2;


			// resize detail-Pael to proper size, then draw it onto the screen
			m_Detail.Width = this.GetDataGridViewWidth() - 1;
			Bitmap bmp = new Bitmap(m_Detail.Width, m_Detail.Height); 
			Graphics g = Graphics.FromImage(bmp);
			g.FillRectangle(Brushes.White, 0, 0, bmp.Width, bmp.Height);
			m_Detail.DrawToBitmap(bmp, new Rectangle(0, 0, m_Detail.Width, m_Detail.Height));
			graphics.DrawImage(bmp, detailsLeft, rowBounds.Top);
			g.Dispose();
			
			// Draws the bottom and right borders so the snapshot lines up with the grid lines of
			// the neighbouring cells.
			graphics.DrawLines(new Pen(this.DataGridView.GridColor), 
				new Point[] {
								new Point(detailsLeft, rowBounds.Bottom - 1), 
								new Point(detailsLeft + bmp.Width, rowBounds.Bottom - 1), 
								new Point(detailsLeft + bmp.Width, rowBounds.Top)
							});
			bmp.Dispose();

		}

		protected override void PaintHeader (Graphics graphics, Rectangle clipBounds, Rectangle rowBounds, int rowIndex, DataGridViewElementStates rowState, bool isFirstDisplayedRow, bool isLastVisibleRow, DataGridViewPaintParts paintParts)
		{
			// Blanks the header cell so the details row shows no row header or selection arrow.
			graphics.FillRectangle(new SolidBrush(this.DataGridView.BackgroundColor), 
				rowBounds.Left,  rowBounds.Top, 
				this.DataGridView.RowHeadersWidth, rowBounds.Height);
		}


		/// <summary>
		/// Gets the DataGridView's complete width (either visible or invisible)
		/// </summary>
		/// <returns></returns>
		private int GetDataGridViewWidth()
		{
			int width=0;

			if (this.DataGridView != null)
			{
				// Hidden columns are skipped, so the panel matches only the visible width,
				// including columns scrolled out of view.
				for (int c = 0; c < this.DataGridView.Columns.Count; c++)
				{
					DataGridViewColumn column = this.DataGridView.Columns[c];

					if (column.Visible)
					{
						width = width + column.Width;
					}
				}
			}

			return width;
		}
	}

	/// <summary>
	/// A data row that shows an expand/collapse glyph and, when expanded, inserts a
	/// DataGridViewDetailsRow directly below itself.
	/// </summary>
	internal class DataGridViewRowWithDetails : DataGridViewRow
	{
		/// <summary>
		/// Hashtable of registered DataGridViews
		/// </summary>
		private static Hashtable m_DataGridViews = new Hashtable();

		/// <summary>
		/// The Details-Panel to be shown when Expanded
		/// </summary>
		private Panel m_DetailPanel;

		/// <summary>
		/// Is the Details-Panel expanded?
		/// </summary>
		private bool m_Expanded;

		/// <summary>
		/// DataGridView which owns this row
		/// </summary>
		private DataGridView m_DataGridView;

		/// <summary>
		/// region where the expand/collapse glyph lives within the row
		/// </summary>
		private Rectangle m_GlyphRect;

		/// <summary>
		/// Detail-Row which displays the expansion-panel
		/// </summary>
		private DataGridViewDetailsRow m_DetailsRow;

		private System.Windows.Forms.VisualStyles.VisualStyleRenderer rOpen = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened);
		private System.Windows.Forms.VisualStyles.VisualStyleRenderer rClosed = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Closed);

		/// <summary>
		/// Constructs an empty DataGridViewRowWithDetails
		/// </summary>
		public DataGridViewRowWithDetails()
		{
			
		}


		/// <summary>
		/// Gets or sets the Detail-Panel
		/// </summary>
		public Panel DetailPanel
		{
			get 
			{
				return m_DetailPanel;
			}
			set 
			{
				m_DetailPanel = value;
			}
		}

		/// <summary>
		/// Gets or sets wether the Details should be expanded or closed
		/// </summary>
		public bool Expanded
		{
			get 
			{
				return m_Expanded;
			}
			set 
			{
				if (value == true)
					ShowDetails();
				else
					HideDetails();
			}
		}



		protected override void Paint (Graphics graphics, Rectangle clipBounds, Rectangle rowBounds, int rowIndex, DataGridViewElementStates rowState, bool isFirstDisplayedRow, bool isLastVisibleRow)
		{
			// Under 24 pixels of row header there is no room for the 10-pixel glyph, so it moves
			// into cell 0 and that cell gets 20 pixels of left padding.
			if ((this.m_DetailPanel != null) && (!this.DataGridView.RowHeadersVisible || (this.DataGridView.RowHeadersWidth < 24)))
			{
				// Cell0 needs some padding to the left to display the collapse/expand glyph
				Cells[0].Style.Padding = new Padding(20, 0, 0, 0);
			}
			else
				Cells[0].Style.Padding = new Padding(0);

			// Let the base class do it's stuff
			base.Paint (graphics, clipBounds, rowBounds, rowIndex, rowState, isFirstDisplayedRow, isLastVisibleRow);

			// if the row needs it's glyph to be painted
			if (this.m_DetailPanel != null)
			{
				// either in the empty header.....
				if (this.DataGridView.RowHeadersVisible && (this.DataGridView.RowHeadersWidth >= 24))
				{
					// With the default 41-pixel header width the glyph spans x 24 to 34, centred
					// vertically on the row.
					m_GlyphRect = new Rectangle(this.DataGridView.RowHeadersWidth - 17, (rowBounds.Top + rowBounds.Bottom)/2 - 5, 10, 10);
				}
					// or in Cell 0
				else
					m_GlyphRect = new Rectangle(rowBounds.Left + 7, (rowBounds.Top + rowBounds.Bottom)/2 - 5, 10, 10);


				// draw the glyph itself
				if (m_Expanded)
					rOpen.DrawBackground(graphics, m_GlyphRect);
				else
					rClosed.DrawBackground(graphics, m_GlyphRect);
			}
			else
				m_GlyphRect = new Rectangle();

		}

		protected override void OnDataGridViewChanged ()
		{
			// The lock guards the shared static table, because all rows of every grid share the
			// registration counts.
			lock (m_DataGridViews)
			{
				if (m_DataGridView != null)
				{
					// Takes this row's registration off its previous grid, so a row moved between
					// grids is counted on only one of them.
					UnregisterDataGridView(m_DataGridView);
				}

				m_DataGridView = this.DataGridView;
				RegisterDataGridView(m_DataGridView);
			}
			base.OnDataGridViewChanged ();
		}


		/// <summary>
		/// Registers a DataGridView. Used for registering multiple Panels
		/// </summary>
		/// <param name="dataGridView">Owner of this row</param>
		private void RegisterDataGridView(DataGridView dataGridView)
		{
			if (dataGridView != null)
			{
				// if the DataGridView is already known, increment it's registration-counter
				if (m_DataGridViews.Contains(dataGridView))
				{
					// The count tracks how many rows use one grid, so only one CellClick handler
					// is attached per grid no matter how many rows exist.
					int registrationCount = (int) m_DataGridViews[dataGridView];
					m_DataGridViews[dataGridView] = registrationCount + 1;
				}
				else
				{
					// add a CellClick handler
					dataGridView.CellClick += new DataGridViewCellEventHandler(m_DataGridView_CellClick);

					// initial registration-counter = 1
					m_DataGridViews.Add(dataGridView, 1);
				}
			}
		}

		/// <summary>
		/// Unregisters a DataGridView. Used for registering multiple Panels
		/// </summary>
		/// <param name="dataGridView">Owner of this row</param>
		private void UnregisterDataGridView(DataGridView dataGridView)
		{
			if (m_DataGridViews.Contains(dataGridView))
			{

				int registrationCount = (int) m_DataGridViews[dataGridView];
				// The handler is detached only when the count reaches zero; an unbalanced
				// unregister would leave a count that never reaches zero.
				m_DataGridViews[dataGridView] = registrationCount - 1;

				// if we removed the last TreeViewDetailRow
				if ((int) m_DataGridViews[dataGridView] == 0)
				{
					// Remove CellClick handler from DataGridView
					dataGridView.CellClick -= new DataGridViewCellEventHandler(m_DataGridView_CellClick);

					// Remove the DataGridView from internal Hashtable
					m_DataGridViews.Remove(dataGridView);
				}
			}
		}

		/// <summary>
		/// Handles CellClicked-events of the Owner DataGridView
		/// </summary>
		private static void m_DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{

			// ignore error conditions
			if (e.RowIndex < 0)
				return;

			DataGridView dataGridView = sender as DataGridView;

			// ignore error conditions
			if (dataGridView == null)
				return;

			// The cursor position is read at handling time and converted to grid coordinates so it
			// can be compared with m_GlyphRect, which Paint sets in the same coordinates.
			DataGridViewRow clickedRow = dataGridView.Rows[e.RowIndex] as DataGridViewRowWithDetails;

			// just handle rows of class DataGridViewRowWithDetails
			if (clickedRow != null)
			{
				((DataGridViewRowWithDetails)clickedRow).RowClicked(dataGridView.PointToClient(Cursor.Position));
			}
		}

		/// <summary>
		/// Actually handles CellClicked-events
		/// </summary>
		internal void RowClicked(Point mousePos)
		{
			// only if the user clicked onto the expand/collapse zone will we expand/collapse the Detail-Panel
			if (m_GlyphRect.Contains(mousePos))
			{
				// A click outside the glyph rectangle does nothing; before the first paint the
				// rectangle is empty and every click is ignored.
				if (m_Expanded)
					this.HideDetails();
				else
					this.ShowDetails();
			}
		}


		/// <summary>
		/// Adds (if required) a DataGridViewDetailsRow an displays it
		/// </summary>
		private void ShowDetails()
		{
			if (m_DetailPanel != null)
			{
				// A details row already directly below is reused rather than duplicated, so
				// calling ShowDetails twice inserts only one.
				int index = this.DataGridView.Rows.IndexOf(this)+1;

				if (index >= this.DataGridView.Rows.Count || 
					this.DataGridView.Rows[index] as DataGridViewDetailsRow == null)
				{
					m_DetailsRow = new DataGridViewDetailsRow(m_DetailPanel);
					this.DataGridView.Rows.Insert(this.DataGridView.Rows.IndexOf(this)+1, m_DetailsRow);
				}
			}

			// Set even without a panel, so Expanded can be true while nothing is shown.
			m_Expanded = true;
		}

		
		/// <summary>
		/// Removes a DataGridViewDetailsRow an hides it
		/// </summary>
		private void HideDetails()
		{
			// Removes the DataGridViewDetailsRow from DataGridView.Rows
			int index = this.DataGridView.Rows.IndexOf(this)+1;

			// Only a DataGridViewDetailsRow directly below is removed, so an ordinary neighbour
			// row is never deleted.
			if (index < this.DataGridView.Rows.Count && 
				this.DataGridView.Rows[index] as DataGridViewDetailsRow != null)
			{
				this.DataGridView.Rows.RemoveAt(index);
			}

			m_DetailsRow = null;


			m_Expanded = false;
		}
	}

	public class FlickerFreeDataGridView : DataGridView
	{
		public FlickerFreeDataGridView()
		{
		}
	}
}
