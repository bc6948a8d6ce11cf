/*
 * Lists the articles that fit the current product basket data, one row per article and warehouse
 * stock entry, and shows the selected article's ports in a connection grid and a flow diagram.
 * LoadData calls LoadProductSelectorData, which filters base articles by the caller's query,
 * license status, plate count and warehouse, joins stock rows, binds the result to dgvAN and then
 * assigns SelBasicArtNo. That setter runs SetSelectedProductData, which writes the article's
 * attributes into the static ProductData, fills the connection grid via SetConnectionData and then
 * feeds the flow control via SetFlowConfigurationInformation, which reads what SetConnectionData
 * wrote. A row click repeats the selection, redraws the radio marks and raises OnArticleChanged.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Collections;
using System.Threading;
using System.Text;
using System.Linq;

using SELDALIX.SSP.Utilities;

using SELDALIX.DataGridViewWithDetails;
#endregion

namespace SELDALIX.SSP {
	/// <summary>
	/// Description of Calculation_Articles.
	/// </summary>
	public class Calculation_Articles : UserControl
	{
		#pragma warning disable 167
		private bool m_bItemAllAdded = false;
		/// <summary>
		/// Signature of the static OnArtNoSelected event; the SelBasicArtNo setter passes the grid
		/// row at RowSelected and always false for AddToBasket.
		/// </summary>
		public delegate void OnArtNoSelectedHandler(object sender, EventArgs e,
		                                            DataGridViewRow SelectedRow, bool AddToBasket);
		/// <summary>
		/// Static, so one handler list is shared by every instance; it is raised only when
		/// SelBasicArtNo is set to a non-empty value while dgvAN has rows.
		/// </summary>
		public static event OnArtNoSelectedHandler OnArtNoSelected;
		/// <summary>
		/// Raised by a row click with a null row, false, a null product row, the accessory table
		/// filtered for the clicked article and that article number.
		/// </summary>
		public event OnArticleChangedHandler OnArticleChanged;
		public delegate void OnArticleChangedHandler(object sender, EventArgs e,
		                                             DataGridViewRow SelectedRow, bool AddToBasket, DataRow SelProductSDF, DataTable ArticleAccessories, string articleNumber);
		
		private enum Sorted
		{
			None,
			Asc,
			Des,
		}
		
		#region Sorting In stock
		
		/// <summary>
		/// NewSelectedArtNo takes the clicked or matched article; a row click copies it into
		/// OldSelectedArtNo right after the selection is applied.
		/// </summary>
		private String OldSelectedArtNo;
		private String NewSelectedArtNo;
		/// <summary>
		/// Index of the last clicked row; LoadData resets it to 0, the SelBasicArtNo setter passes
		/// Rows[RowSelected] with its event, and DrawAllRadiobuttons(false) marks only this row.
		/// </summary>
		private int RowSelected;
		/// <summary>
		/// Direction flag for the stock column sort: false makes the next header click sort
		/// descending, true ascending; a row click resets it to false.
		/// </summary>
		private bool SortingInStock;
		
		#endregion Sorting In stock
		
		/// <summary>
		/// The article grid; AddEmptyDatagrid replaces it with a new instance, so handlers and
		/// columns belong to whichever grid was created last.
		/// </summary>
		private DataGridView dgvAN;
		/// <summary>
		/// Basket row given to the last LoadProductSelectorData call;
		/// SetFlowConfigurationInformation reads its temperatures when there is no product selector
		/// calculation result.
		/// </summary>
		private System.Data.DataRow drcolSelSDFRowFromPB;
		public bool bIsArtFrozen;
		
		/// <summary>
		/// Port configurations for the flow display, keyed by port combinations such as F1,P2 or
		/// F1/F3, with every entry removed that names a port the current article lacks.
		/// </summary>
		private static Dictionary<string, SELDALIX.SSP.UserControls.ConnImpact.Utils.PortConfiguration[]> cPortConfigInfoForPS
		{
			get {
				// Recomputed on every read. Configurations come from the product selector result,
				// or from the product basket when there is none. Single units use the single basket
				// result, all others the plural one.
				Dictionary<string, SELDALIX.SSP.UserControls.ConnImpact.Utils.PortConfiguration[]> dicPortConfigInfo = null;
				if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult != null)
				{
					dicPortConfigInfo = SELDALIX.SSP.UserControls.ConnImpact.Utils.GetConnectionInfo(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult);
				}
				else
				{
					if(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.BPHEUnitType == BPHEType.Single)
					{
						dicPortConfigInfo = SELDALIX.SSP.UserControls.ConnImpact.Utils.GetConnectionInfo(MainForm.GetCalcResultFromProductBasket());
					}
					else
					{
						dicPortConfigInfo = SELDALIX.SSP.UserControls.ConnImpact.Utils.GetConnectionInfo(MainForm.GetCalcResultFromProductBaskets());
					}
				}
				// FValue and PValue are written by SetConnectionData, which runs before
				// SetFlowConfigurationInformation reads this property, so they describe the
				// article just selected.
				string[] FValues = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.FValue;
				string[] PValues = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.PValue;
				// Collects the names of ports whose value is not the text null; for FValues
				// {"a","null","b"} the list gets F1 and F3. An empty string is not the text null,
				// so it still counts.
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				for (int i = 0; i < FValues.Length; i++) {
					if (FValues[i] != "null")
						arr.Add(string.Format("F{0}", i + 1));
				}
				for (int j = 0; j < PValues.Length; j++) {
					if (PValues[j] != "null")
						arr.Add(string.Format("P{0}", j + 1));
				}
				// Keys are split on comma and slash; a key is dropped when any of its ports is
				// missing. With ports F1, F2 and P1 present, "F1,P3" is dropped and "F1/F2" is
				// kept.
				ArrayList arrPC = new ArrayList();
				if (dicPortConfigInfo != null && dicPortConfigInfo.Count != 0)
				{
					foreach (KeyValuePair<string, SELDALIX.SSP.UserControls.ConnImpact.Utils.PortConfiguration[]> pc in dicPortConfigInfo)
					{
						string key = pc.Key;
						string[] ports = key.Split(new char[] { ',', '/' });
						foreach (string p in ports)
						{
							if (!arr.Contains(p))
							{
								arrPC.Add(key);
								break;
							}
						}
					}
					// Removal happens after the scan because changing a Dictionary while
					// enumerating it throws InvalidOperationException.
					foreach (string con in arrPC)
					{
						dicPortConfigInfo.Remove(con);
					}
				}
				// Can be null when GetConnectionInfo returns null; the result is rebuilt on every
				// read, so each read repeats the lookup and the filtering.
				return dicPortConfigInfo;
			}
		}

		private System.Data.DataTable m_tblBaseArtNoData = new System.Data.DataTable();
		/// <summary>
		/// Font used only by GetMaxSize to measure text.
		/// </summary>
		private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25F);
		private System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
		
		private bool bJoinedTbCreated = false;
		private System.Data.DataTable m_dtJoined = new System.Data.DataTable();

		#region Datatable/column definition
		
		private System.Data.DataTable
            m_tblFilterAccessoriesData = new System.Data.DataTable(),
            m_tblTempSelectedAcc = new System.Data.DataTable(),
            m_tblTempAvailableAcc = new System.Data.DataTable(),
            m_tblBaseArtNoDataAcc = new System.Data.DataTable(),
            m_tblQuickSelectData = new System.Data.DataTable();
		
		/// <summary>
		/// The only public column; it belongs to the table built in the constructor, which
		/// LoadProductSelectorData later replaces with a copy, so after a load it is no longer a
		/// column of tblBaseArtNoData.
		/// </summary>
		public System.Data.DataColumn m_cnBaseArtNo = new System.Data.DataColumn("BaseArtNo", typeof(string));
		
		/// <summary>
		/// Column definitions for the grid table; the constructor adds them in the order the
		/// ItemArray literals in LoadProductSelectorData fill them, so an added or moved column
		/// must change both places.
		/// </summary>
		private System.Data.DataColumn
            m_cnSelect = new System.Data.DataColumn("Select", typeof(bool)),
            m_cnDenomination = new System.Data.DataColumn("Denomination", typeof(string)),
            m_cnNoPlates = new System.Data.DataColumn("NoPlates", typeof(string)),
            m_cnXpcPressure = new System.Data.DataColumn("XpcPressure", typeof(string)),
            m_cnWAREHOUSE_SHORT = new System.Data.DataColumn("WAREHOUSE_SHORT", typeof(string)),
            m_cnStocksColor = new System.Data.DataColumn("StocksColor", typeof(string)),
            m_cnU_QTY_AVAILImg = new System.Data.DataColumn("U_QTY_AVAILImg", typeof(System.Drawing.Bitmap)),
            m_cnF1 = new System.Data.DataColumn("F1", typeof(string)),
            m_cnF2 = new System.Data.DataColumn("F2", typeof(string)),
            m_cnF3 = new System.Data.DataColumn("F3", typeof(string)),
            m_cnF4 = new System.Data.DataColumn("F4", typeof(string)),
            m_cnF5 = new System.Data.DataColumn("F5", typeof(string)),
            m_cnF6 = new System.Data.DataColumn("F6", typeof(string)),
            m_cnP1 = new System.Data.DataColumn("P1", typeof(string)),
            m_cnP2 = new System.Data.DataColumn("P2", typeof(string)),
            m_cnP3 = new System.Data.DataColumn("P3", typeof(string)),
            m_cnP4 = new System.Data.DataColumn("P4", typeof(string)),
            m_cnP5 = new System.Data.DataColumn("P5", typeof(string)),
            m_cnP6 = new System.Data.DataColumn("P6", typeof(string)),
            m_cnClass = new System.Data.DataColumn("Class", typeof(string)),
            m_cnType  = new System.Data.DataColumn("Type", typeof(string)),
            m_cnSubType = new System.Data.DataColumn("SubType", typeof(string)),
            m_cnSize = new System.Data.DataColumn("Size", typeof(string)),
            m_cnExecution = new System.Data.DataColumn("Execution", typeof(string)),
            m_cnMaterial = new System.Data.DataColumn("Material", typeof(string)),
            m_cnPressure = new System.Data.DataColumn("Pressure", typeof(string)),
            m_cnFactory = new System.Data.DataColumn("Factory", typeof(string)),
            m_cnWarehouse = new System.Data.DataColumn("Warehouse", typeof(string));
		#endregion
		
		private string m_sMainQuery = string.Empty;
		private string m_strSelectButton = string.Empty;

		private string m_sSelBasicArtNo = string.Empty;
		private static string m_SelectedBasicArtNo = string.Empty;
		private static string m_SelectedWarehouse = string.Empty;
		private string m_sDatagridCon = string.Empty;
		private string selectArticleNo = string.Empty;
		private string UniqueFileName = "";
		private string sFilename = "";
		private int m_NrOfRows;
		private System.Windows.Forms.Timer m_popUpTimer;

		/// <summary>
		/// Row and highlight styles, filled in by LoadData each time it runs.
		/// </summary>
		DataGridViewCellStyle styleHighlighted = new DataGridViewCellStyle();
		DataGridViewCellStyle styleBlue = new DataGridViewCellStyle();
		DataGridViewCellStyle styleWhite = new DataGridViewCellStyle();
		
		/// <summary>
		/// Constructor
		/// </summary>
		public Calculation_Articles()
		{
			// Must run first: AddEmptyDatagrid adds the grid to pContentArticles and
			// InitializeConnectionDataGrid fills dgvConnectionData, and both controls are created
			// here.
			InitializeComponent();
			if (!DesignMode) //Don't draw at designtime
			{
				//Create empty datagrid
				AddEmptyDatagrid();

				//Create datatable
				m_tblBaseArtNoData = new System.Data.DataTable("AllFilteredData");
				// Twenty-eight columns, Select first and Factory last; index 1 is BaseArtNo, 5 the
				// warehouse and 6 the stock colour, positions that the duplicate handling in
				// LoadProductSelectorData reads through ItemArray.
				m_tblBaseArtNoData.Columns.AddRange(new System.Data.DataColumn[]{m_cnSelect, m_cnBaseArtNo,
                    m_cnDenomination, m_cnNoPlates, m_cnXpcPressure, m_cnWAREHOUSE_SHORT, m_cnStocksColor, m_cnU_QTY_AVAILImg,
                    m_cnF1, m_cnF2, m_cnF3, m_cnF4,m_cnF5,m_cnF6, m_cnP1, m_cnP2, m_cnP3, m_cnP4, m_cnP5, m_cnP6, m_cnClass, m_cnType,
                    m_cnSize, m_cnSubType, m_cnExecution, m_cnMaterial, m_cnPressure, m_cnFactory});
				
				
				// Gives the connection grid its 13 columns and four blank rows, which
				// SetConnectionData later overwrites cell by cell.
				InitializeConnectionDataGrid();
			}
		}
		
		/// <summary>
		/// Adds a new datagrid view.
		/// </summary>
		private void AddEmptyDatagrid()
		{
			// Clearing the panel first keeps a single article grid in it; ClearData calls this
			// too, so any reference held to the old dgvAN no longer points at the displayed grid.
			dgvAN = CreateCBEGrid();            
			dgvAN.Dock = DockStyle.Fill;
			dgvAN.ScrollBars = ScrollBars.Both;

			pContentArticles.Controls.Clear();

			pContentArticles.Controls.Add(dgvAN);
		}

		/// <summary>
		/// Gets or sets the currently selected CBE article number
		/// </summary>
		public string SelBasicArtNo
		{
			get
			{
				return m_sSelBasicArtNo;
			}
			set
			{
				// The field is set before SetSelectedProductData runs because that method reads
				// m_sSelBasicArtNo rather than the incoming value.
				m_sSelBasicArtNo = value;
				SetSelectedProductData();

				// An empty value still clears the display through SetSelectedProductData but
				// raises no event; the row passed is whatever RowSelected holds, which is 0 right
				// after LoadData.
				if(value != "")
				{
					EventArgs args = new EventArgs();

					if (OnArtNoSelected != null && dgvAN.Rows.Count > 0)
					{
						OnArtNoSelected(this, args, dgvAN.Rows[RowSelected] , false);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the currently selected CBE article number
		/// </summary>
		public static string SelectedBasicArtNo
		{
			// Static and therefore shared by every instance of the control.
			get
			{
				return m_SelectedBasicArtNo;
			}
			set
			{
				m_SelectedBasicArtNo = value;
			}
		}

		/// <summary>
		/// Gets or sets the currently selected Warehouse
		/// </summary>
		public static string SelectedWarehouse
		{
			// Static; a row click and LoadProductSelectorData write it, turning the placeholder
			// warehouse NL into Unspecified.
			get
			{
				return m_SelectedWarehouse;
			}
			set
			{
				m_SelectedWarehouse = value;
			}
		}
		
		/// <summary>
		/// Show or Hide warehouse data.
		/// </summary>
		public bool ViewWarehouseData
		{
			// Keys are grid column names, so the plate count column is found as Plates even though
			// it binds NoPlates; a name with no column makes the indexer return null and the
			// assignment throw NullReferenceException.
			set
			{
				this.dgvAN.Columns["Plates"].Visible              = value;
				this.dgvAN.Columns["WAREHOUSE_SHORT"].Visible   = value;
				this.dgvAN.Columns["U_QTY_AVAILImg"].Visible    = value;
			}
		}
		/// <summary>
		/// Gets the datatable containing data for the grid
		/// </summary>
		public System.Data.DataTable tblBaseArtNoData
		{
			// Returns the current table object; LoadProductSelectorData swaps in a new one on
			// every load, so a caller must read this again after loading.
			get{return m_tblBaseArtNoData;}
		}

		/// <summary>
		/// Gets nr of rows in Product Selector table
		/// </summary>
		public int NrOfRows
		{
			get{return m_NrOfRows;}
		}
		#region Product Slector Grid
		
		/// <summary>
		/// Builds the article grid with fixed columns bound by DataPropertyName; columns such as
		/// Class, Material and Factory are not created here, and LoadProductSelectorData reaches
		/// them by name after binding.
		/// </summary>
		private DataGridView CreateCBEGrid()
		{
			FlickerFreeDataGridView flickerFreeDataGridView1 = new FlickerFreeDataGridView();

			DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
			
			columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultStyle.BackColor = Color.White;
			defaultStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			defaultStyle.ForeColor = Color.Black;
			defaultStyle.SelectionBackColor = SystemColors.Highlight;
			defaultStyle.SelectionForeColor = SystemColors.HighlightText;
			defaultStyle.WrapMode = DataGridViewTriState.False;
			rowStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			rowStyle.BackColor = Color.White;
			rowStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			rowStyle.SelectionBackColor = SystemColors.Highlight;
			rowStyle.SelectionForeColor = SystemColors.HighlightText;
			rowStyle.WrapMode = DataGridViewTriState.False;
			
			flickerFreeDataGridView1.Name = "dgvAN";
			flickerFreeDataGridView1.Dock = DockStyle.Fill;
			flickerFreeDataGridView1.AllowUserToAddRows = false;
			flickerFreeDataGridView1.AllowUserToDeleteRows = false;
			flickerFreeDataGridView1.AllowUserToOrderColumns = true;
			flickerFreeDataGridView1.AllowUserToResizeColumns = true;
			flickerFreeDataGridView1.AllowUserToResizeRows = false;
			flickerFreeDataGridView1.BackColor = Color.FromArgb(241,245,248);
			flickerFreeDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			flickerFreeDataGridView1.BackgroundColor = SystemColors.Window;
			flickerFreeDataGridView1.BorderStyle = BorderStyle.None;
			flickerFreeDataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			flickerFreeDataGridView1.GridColor = Color.WhiteSmoke;
			flickerFreeDataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			flickerFreeDataGridView1.ColumnHeadersHeight = 18;
			flickerFreeDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			flickerFreeDataGridView1.Location = new Point(3, 45);
			flickerFreeDataGridView1.MultiSelect = false;
			// The grid itself stays editable while each column is ReadOnly; Select values are
			// changed only in code.
			flickerFreeDataGridView1.ReadOnly = false;
			flickerFreeDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			flickerFreeDataGridView1.TabIndex = 93;
			flickerFreeDataGridView1.RowHeadersVisible = false;
			flickerFreeDataGridView1.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
			flickerFreeDataGridView1.DefaultCellStyle = defaultStyle;

			// Bound to the Select data column but drawn as a radio button by
			// gvProductSelectorMain_CellPainting.
			DataGridViewCheckBoxColumn dcSelect = new DataGridViewCheckBoxColumn();
			dcSelect.Name = "Select";
			dcSelect.HeaderText = "";
			dcSelect.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcSelect.ToolTip",Properties.Settings.Default.WorkingLanguage, "Selected article");
			dcSelect.DataPropertyName = "Select";
			dcSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dcSelect.Width = 20;
			dcSelect.ReadOnly = true;
			// Freezing a column freezes every column to its left as well, so Select and BaseArtNo
			// must stay the first two columns to remain fixed during horizontal scrolling.
			dcSelect.Frozen = true;
			dcSelect.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcSelect);

			DataGridViewTextBoxColumn dcArtNo = new DataGridViewTextBoxColumn();
			dcArtNo.Name = "BaseArtNo";
			dcArtNo.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcArtNo.HeaderText", Properties.Settings.Default.WorkingLanguage, "CBE Art. No");
			dcArtNo.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcArtNo.ToolTip", Properties.Settings.Default.WorkingLanguage, "CBE Article Number");
			dcArtNo.DataPropertyName = "BaseArtNo";
			dcArtNo.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			dcArtNo.ReadOnly = true;
			dcArtNo.Frozen = true;
			dcArtNo.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcArtNo);

			DataGridViewTextBoxColumn dcDenomination = new DataGridViewTextBoxColumn();
			dcDenomination.Name = "Denomination";
			dcDenomination.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcDenomination.HeaderText", Properties.Settings.Default.WorkingLanguage, "Denomination");
			dcDenomination.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcDenomination.ToolTip", Properties.Settings.Default.WorkingLanguage, "Denomination");
			dcDenomination.DataPropertyName = "Denomination";
			dcDenomination.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcDenomination.ReadOnly = true;
			dcDenomination.Width = 190;
			dcDenomination.MinimumWidth = 190;
			dcDenomination.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcDenomination);

            DataGridViewTextBoxColumn dcNoPlates = new DataGridViewTextBoxColumn();
            dcNoPlates.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPlates.HeaderText",Properties.Settings.Default.WorkingLanguage,"Plates");
			// The grid name is Plates while the data column is NoPlates; ViewWarehouseData,
			// UpdateHeaderTexts and SetDisplayColumnOrder use the grid name.
			dcNoPlates.Name = "Plates";
			dcNoPlates.DataPropertyName = "NoPlates";
			dcNoPlates.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcNoPlates.Width = 45;
            dcNoPlates.MinimumWidth = 45;
			dcNoPlates.ReadOnly = true;
			dcNoPlates.Visible = true;
			dcNoPlates.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcNoPlates);
			
			DataGridViewTextBoxColumn dcXpcPres = new DataGridViewTextBoxColumn();
			// Named Pressure but bound to the XpcPressure data column; lookups by name must use
			// Pressure.
			dcXpcPres.Name = "Pressure";
			dcXpcPres.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPressure.HeaderText", Properties.Settings.Default.WorkingLanguage, "Pressure");
			dcXpcPres.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPressure.ToolTip", Properties.Settings.Default.WorkingLanguage, "Pressure");
			dcXpcPres.DataPropertyName = "XpcPressure";
			dcXpcPres.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcXpcPres.Width = 40;
			dcXpcPres.MinimumWidth = 40;
			dcXpcPres.ReadOnly = true;
			dcXpcPres.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcXpcPres);			

			DataGridViewTextBoxColumn dcWareHouse = new DataGridViewTextBoxColumn();
			dcWareHouse.Name = "WAREHOUSE_SHORT";
			dcWareHouse.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcWareHouse.HeaderText", Properties.Settings.Default.WorkingLanguage, "WHS");
			dcWareHouse.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcWareHouse.ToolTip", Properties.Settings.Default.WorkingLanguage, "Warehouse");
			dcWareHouse.DataPropertyName = "WAREHOUSE_SHORT";
			dcWareHouse.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcWareHouse.Width = 45;
			dcWareHouse.MinimumWidth = 45;
			dcWareHouse.ReadOnly = true;
			dcWareHouse.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcWareHouse);
			
			// Shows the stock bitmap placed in each row; sorting on it goes through the hidden
			// StocksColor text in gvProductSelector_ColumnHeaderMouseClick.
			DataGridViewImageColumn dcStocksImg = new DataGridViewImageColumn();
			dcStocksImg.HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcStocksImg.HeaderText", Properties.Settings.Default.WorkingLanguage, "Stock");
			dcStocksImg.Name = "U_QTY_AVAILImg";
			dcStocksImg.DataPropertyName = "U_QTY_AVAILImg";
			dcStocksImg.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcStocksImg.Width = 45;
			dcStocksImg.MinimumWidth = 45;
			dcStocksImg.ReadOnly = true;
			dcStocksImg.Visible = true;
			dcStocksImg.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(dcStocksImg);
			
			// Hidden text column holding green or grey; it is the sort key for the stock column
			// and the source of its tooltip text.
			DataGridViewTextBoxColumn tbStockColor = new DataGridViewTextBoxColumn();
			tbStockColor.HeaderText = "StocksColor";
			tbStockColor.Name = "StocksColor";
			tbStockColor.DataPropertyName = "StocksColor";
			tbStockColor.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
			dcStocksImg.Width = 45;
			dcStocksImg.MinimumWidth = 45;
			tbStockColor.ReadOnly = true;
			tbStockColor.Visible = false;
			tbStockColor.SortMode = DataGridViewColumnSortMode.Automatic;
			flickerFreeDataGridView1.Columns.Add(tbStockColor);
			
			// Hidden port columns F1 to F6 and P1 to P6 carry each row's connection article
			// numbers for the Denomination tooltip built by GetConnTooltip.
			DataGridViewTextBoxColumn tbF1 = new DataGridViewTextBoxColumn();
            tbF1.Name = "F1";
            tbF1.DataPropertyName = "F1";
            tbF1.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF1);
			
			DataGridViewTextBoxColumn tbF2 = new DataGridViewTextBoxColumn();
            tbF2.Name = "F2";
            tbF2.DataPropertyName = "F2";
            tbF2.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF2);
			
			DataGridViewTextBoxColumn tbF3 = new DataGridViewTextBoxColumn();
            tbF3.Name = "F3";
            tbF3.DataPropertyName = "F3";
            tbF3.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF3);
			
			DataGridViewTextBoxColumn tbF4 = new DataGridViewTextBoxColumn();
            tbF4.Name = "F4";
            tbF4.DataPropertyName = "F4";
            tbF4.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF4);
			
			DataGridViewTextBoxColumn tbF5 = new DataGridViewTextBoxColumn();
            tbF5.Name = "F5";
            tbF5.DataPropertyName = "F5";
            tbF5.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF5);
			
			DataGridViewTextBoxColumn tbF6 = new DataGridViewTextBoxColumn();
            tbF6.Name = "F6";
            tbF6.DataPropertyName = "F6";
            tbF6.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbF6);

			DataGridViewTextBoxColumn tbP1 = new DataGridViewTextBoxColumn();
            tbP1.Name = "P1";
            tbP1.DataPropertyName = "P1";
            tbP1.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP1);
			
			DataGridViewTextBoxColumn tbP2 = new DataGridViewTextBoxColumn();
            tbP2.Name = "P2";
            tbP2.DataPropertyName = "P2";
            tbP2.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP2);
			
			DataGridViewTextBoxColumn tbP3 = new DataGridViewTextBoxColumn();
            tbP3.Name = "P3";
            tbP3.DataPropertyName = "P3";
            tbP3.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP3);
			
			DataGridViewTextBoxColumn tbP4 = new DataGridViewTextBoxColumn();
            tbP4.Name = "P4";
            tbP4.DataPropertyName = "P4";
            tbP4.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP4);
			
			DataGridViewTextBoxColumn tbP5 = new DataGridViewTextBoxColumn();
            tbP5.Name = "P5";
            tbP5.DataPropertyName = "P5";
            tbP5.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP5);
			
			DataGridViewTextBoxColumn tbP6 = new DataGridViewTextBoxColumn();
            tbP6.Name = "P6";
            tbP6.DataPropertyName = "P6";
            tbP6.Visible = false;
			flickerFreeDataGridView1.Columns.Add(tbP6);
			
			flickerFreeDataGridView1.Dock = DockStyle.Fill;
			// Handlers are wired to this new grid instance, so a grid recreated by
			// AddEmptyDatagrid gets its own set.
			flickerFreeDataGridView1.CellClick += new DataGridViewCellEventHandler(this.gvProductSelector_CellClick);
			flickerFreeDataGridView1.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.gvProductSelector_EditingControlShowing);
			flickerFreeDataGridView1.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.gvProductSelectorTemp_CellToolTipTextNeeded);
			flickerFreeDataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.gvProductSelector_ColumnHeaderMouseClick);
			flickerFreeDataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(this.gvProductSelectorMain_CellPainting);
			flickerFreeDataGridView1.Sorted += new EventHandler(this.gvProductSelectorMain_Sorted);
			flickerFreeDataGridView1.ContextMenuStrip = null;
			flickerFreeDataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.gvProductSelectorMain_CellFormatting);
			return flickerFreeDataGridView1;
		}
		#endregion
			
		#region Connection Data Grid
		/// <summary>
		/// Initializes and creates new column for the ports connection dataGridView
		/// </summary>
		private void InitializeConnectionDataGrid()
		{
			// Column 0 holds the row label; the loops then add F1 to F6 at indexes 1 to 6 and P1
			// to P6 at 7 to 12, the same slot order SetConnectionData uses.
			DataGridViewTextBoxColumn colPortInfo = new DataGridViewTextBoxColumn();
			colPortInfo.Name = "PortInfo";
			colPortInfo.HeaderText = "Port";
			colPortInfo.ToolTipText = "Port";
			colPortInfo.DataPropertyName = "PortInfo";
			colPortInfo.SortMode = DataGridViewColumnSortMode.NotSortable;
			colPortInfo.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			colPortInfo.DefaultCellStyle = new DataGridViewCellStyle{
				BackColor = SystemColors.Control,
				Font = new Font("Tahoma", 8f, FontStyle.Bold),
				ForeColor = SystemColors.WindowText

			};
			
			dgvConnectionData.Columns.Add(colPortInfo);
			
			// Pass 1 adds the F columns and pass 2 the P columns.
			for (int i = 1; i <= 2; i++)
			{
				string Type = i == 2 ? "P" : "F";
				for (int j = 1; j <= 6; j++)
				{
					colPortInfo = new DataGridViewTextBoxColumn();
					colPortInfo.Name = string.Format("{0}{1}" , Type, j);
					colPortInfo.HeaderText = string.Format("{0}{1}", Type, j);
					colPortInfo.ToolTipText = "Port";
					colPortInfo.DataPropertyName = string.Format("{0}{1}", Type, j);
					colPortInfo.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
					colPortInfo.ReadOnly = true;
					colPortInfo.Frozen = false;
					colPortInfo.SortMode = DataGridViewColumnSortMode.NotSortable;
					dgvConnectionData.Columns.Add(colPortInfo);
				}
			}
			
			// Four rows, later labelled article number, denomination, height and material; each
			// gets 13 blanks, one per column.
			for (int i = 1; i <= 4; i++)
			{
				dgvConnectionData.Rows.Add(new string[] { "", "", "", "", "", "", "", "", "", "", "", "", "" });
			}
			
			dgvConnectionData.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle{
				Font = new System.Drawing.Font("Tahoma", 8f, FontStyle.Bold),
				ForeColor = SystemColors.WindowText

			};
		}
		#endregion
			
		#region Grid cell event
		
		/// <summary>
		/// Product Selector gird data property cell formatting (This will be used to show tooltip in "Denomination" column for Connections)
		/// </summary>
		void gvProductSelectorMain_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Runs whenever a Denomination cell is formatted, so the tooltip follows the row's
			// hidden F and P values; null or empty denominations keep their previous tooltip.
			if (e.ColumnIndex == dgvAN.Columns["Denomination"].Index && e.Value != null)
			{
				DataGridViewCell cell = dgvAN.Rows[e.RowIndex].Cells[e.ColumnIndex];
				if(!e.Value.Equals(""))
				{
				    cell.ToolTipText = this.GetConnTooltip(e.RowIndex);
				}
			}
		}
		
		/// <summary>
		/// Gets connection Tooltip information
		/// </summary>
		/// <param name="RowIndex">current Product selector row index.</param>
		/// <returns>returns Connection tooltip text.</returns>
		private string GetConnTooltip(int RowIndex)
		{
			// Builds an F line and a P line of six values each from the row's hidden port cells,
			// writing 0 for an empty port; with P1 holding 123 and the rest empty, the P values
			// read 123 | 0 | 0 | 0 | 0 | 0.
			string F1_Line = "";
			string P1_Line = "";
			
			string FConnectionLineData = "F1 | F2 | F3 | F4 | F5 | F6   ";
			string PConnectionLineData = "P1 | P2 | P3 | P4 | P5 | P6   ";

			for (int i = 1; i < 7; i++) {                
				// The port cells are filled with ToString results in LoadProductSelectorData, so
				// they hold text and an empty port shows as an empty string.
				if(!(dgvAN["P"+i, RowIndex].Value.ToString().Equals("")))
				{
					P1_Line = P1_Line + dgvAN["P"+i, RowIndex].Value.ToString() + " | ";
				}
				else
				{
					P1_Line += "0 | ";
				}
				if(!(dgvAN["F"+i, RowIndex].Value.ToString().Equals("")))
				{
					F1_Line = F1_Line + dgvAN["F"+i, RowIndex].Value.ToString() + " | ";
				}
				else
				{
					F1_Line += "0 | ";
				}
			}
			
			P1_Line = P1_Line.TrimEnd(new char[]{'|'});
			F1_Line = F1_Line.TrimEnd(new char[]{'|'});
			// The carriage return splits the tooltip into an F line followed by a P line.
			string TooltipText = FConnectionLineData + F1_Line + "\r" + PConnectionLineData + P1_Line;
			return TooltipText;
		}
		
		/// <summary>
		/// Event will be fired when user sorts any column
		/// </summary>
		void gvProductSelectorMain_Sorted(object sender, EventArgs e)
		{
			// Repaints the control so the radio marks are drawn for the new row order.
			this.Refresh();
		}
		
		/// <summary>
		/// Used to Draw readiobuttons
		/// </summary>
        void gvProductSelectorMain_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only body cells of the Select column are custom drawn; header cells, with a row
            // index of -1, keep the default painting.
            if(e.ColumnIndex == dgvAN.Columns["Select"].Index && e.RowIndex >= 0)
            {
                System.Windows.Forms.VisualStyles.RadioButtonState RDB;
                RDB = System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedNormal;
                if (Convert.ToBoolean(dgvAN["Select", e.RowIndex].Value))
                {
                    RDB = System.Windows.Forms.VisualStyles.RadioButtonState.CheckedNormal;
                }

                e.PaintBackground(e.ClipBounds, true);

                System.Drawing.Rectangle CheckRectangle = new System.Drawing.Rectangle();
                CheckRectangle.Width = 14;
                CheckRectangle.Height = 14;
                // Centres the 14 by 14 mark; in a cell 20 wide and 22 high at the origin, X is (20
                // - 14) / 2 = 3 and Y is (22 - 14) / 2 = 4.
                CheckRectangle.X = e.CellBounds.X + (e.CellBounds.Width - CheckRectangle.Width) / 2;
                CheckRectangle.Y = e.CellBounds.Y + (e.CellBounds.Height - CheckRectangle.Height) / 2;
                System.Windows.Forms.RadioButtonRenderer.DrawRadioButton(e.Graphics, new System.Drawing.Point(CheckRectangle.X, CheckRectangle.Y), RDB);
                // Handled stops the grid from drawing its own check box over the radio button.
                e.Handled = true;
            }
		}
		
		/// <summary>
		/// Get max length of ArrayList values.
		/// </summary>
		/// <param name="TextCollection">ArrayList</param>
		/// <returns>Max length</returns>
		private int GetMaxSizeOfAll(string[] TextCollection)
		{
			// Returns the widest measured width in pixels, or 0 for an empty array.
			int MaxSize = 0;
			foreach (string v in TextCollection)
			{
				Size Sz1 = GetMaxSize(v);
				if (Sz1.Width > MaxSize)
				{
					MaxSize = GetMaxSize(v).Width;
				}
			}
			return MaxSize;
		}

		/// <summary>
		/// Get size using drawstring function
		/// </summary>
		/// <param name="StringToMeasure">string</param>
		/// <returns>Size</returns>
		private Size GetMaxSize(string StringToMeasure)
		{
			// Measures with m_TextFont on a Graphics taken from the control's handle, so the
			// handle is created if it does not exist yet; an empty string measures as 0 by 0.
			Size Sz = new Size();
			SizeF SF = new SizeF();

			System.Drawing.Graphics g;
			g = System.Drawing.Graphics.FromHwnd(this.Handle);
			if (StringToMeasure.Length > 0)
			{
				SF = g.MeasureString(StringToMeasure, m_TextFont);
			}
			// Convert.ToInt16 rounds half to even, so 45.5 becomes 46 and 44.5 becomes 44, and it
			// throws OverflowException above 32767.
			Sz.Height = (int)Convert.ToInt16(SF.Height);
			Sz.Width = (int)Convert.ToInt16(SF.Width);

			return Sz;
		}

		/// <summary>
		/// Min max value of the collection
		/// </summary>
		/// <param name="Height">ArraList</param>
		/// <returns>string[]</returns>
		private string[] MinMaxValue(ArrayList Height)
		{
			// Sorts the caller's list in place with the default comparer, so string values compare
			// as text: for {"9","10"} the minimum is "10" and the maximum "9". An empty list gives
			// "0" and "0".
			string[] Values = new string[2];
			if (Height.Count != 0)
			{
				Height.Sort();
				Values[0] = Height[0].ToString();
				Values[1] = Height[Height.Count - 1].ToString();
			}
			else
			{
				Values[0] = "0";
				Values[1] = "0";
			}
			return Values;
		}

		/// <summary>
		/// Return true if any letters are present.
		/// </summary>
		/// <param name="TextToTest"></param>
		/// <returns></returns>
		private bool NoNumbersPresent(string TextToTest)
		{
			// The class [a-z|A-Z] matches any ASCII letter and also the | character, so "12a" and
			// "1|2" return true while "123" returns false.
			Regex RgEx = new Regex("[a-z|A-Z]");
			if (RgEx.IsMatch(TextToTest))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Return true if the value parses as an integer.
		/// </summary>
		/// <param name="LastValue"></param>
		/// <returns></returns>
		private bool IsNumeric(string LastValue)
		{
			// int.Parse uses the current culture and allows surrounding spaces and a sign, so "12"
			// and " -5 " give true while "12.5", "", null and values beyond Int32 range end in the
			// catch and give false.
			try
			{
				int IsNumeric = int.Parse(LastValue);
				return (true);
			}
			catch (Exception Ex)
			{
				string ErrorMessage = Ex.Message;
				return (false);
			}
		}

		/// <summary>
		/// Allows only number to be entered to the dataGridView
		/// </summary>
		private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			// char.IsDigit accepts any Unicode decimal digit, not only 0 to 9; every other key is
			// swallowed.
			if (!char.IsDigit(e.KeyChar))
				e.Handled = true;
		}

		#endregion
		#region "LoadData methods"

		/// <summary>
		/// Load the data.
		/// </summary>
		/// <param name="FilterQuery">Query string to filter the data.</param>
		public void LoadData(string FilterQuery, DataRow SelProductSDF)
		{
			// Retranslates headers, resets RowSelected to 0 and stores the row count;
			// LoadProductSelectorData catches its own errors and returns 0, so this catch mostly
			// sees failures from the header and style steps.
			try
			{
                UpdateHeaderTexts();
				//Create text highlighter for the cell style.
				styleHighlighted.BackColor = System.Drawing.SystemColors.Highlight;

				//Create text style for rows
				styleBlue.BackColor = Color.FromArgb(241,245,248);
				styleWhite.BackColor = Color.FromArgb(255,255,255);

				Cursor CurrentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;

				RowSelected = 0;
				m_popUpTimer = new System.Windows.Forms.Timer();

				//Load the dat into the productselector
				m_NrOfRows = LoadProductSelectorData(FilterQuery, SelProductSDF);
				Cursor.Current = CurrentCursor;
			}
			catch (Exception Ex)
			{
				MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorLoad",Properties.Settings.Default.WorkingLanguage,"Error : Load") +"\n" +Ex.Message);
			}
		}

        /// <summary>
        /// Reapplies the translated texts for the current WorkingLanguage, so a language change
        /// shows on the next load; grid names such as Plates and Pressure are used here, not data
        /// column names.
        /// </summary>
        private void UpdateHeaderTexts()
        {
            dgvAN.Columns["BaseArtNo"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcArtNo.HeaderText", Properties.Settings.Default.WorkingLanguage, "CBE Art. No");
            dgvAN.Columns["BaseArtNo"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcArtNo.ToolTip", Properties.Settings.Default.WorkingLanguage, "CBE Article Number");
            dgvAN.Columns["Denomination"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcDenomination.HeaderText", Properties.Settings.Default.WorkingLanguage, "Denomination");
            dgvAN.Columns["Denomination"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcDenomination.ToolTip", Properties.Settings.Default.WorkingLanguage, "Denomination");
            dgvAN.Columns["Plates"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPlates.HeaderText", Properties.Settings.Default.WorkingLanguage, "Plates");
            dgvAN.Columns["Plates"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPlates.ToolTip", Properties.Settings.Default.WorkingLanguage, "Plates");
            dgvAN.Columns["Pressure"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPressure.HeaderText", Properties.Settings.Default.WorkingLanguage, "Pressure");
            dgvAN.Columns["Pressure"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcPressure.ToolTip", Properties.Settings.Default.WorkingLanguage, "Pressure");
            dgvAN.Columns["WAREHOUSE_SHORT"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcWareHouse.HeaderText", Properties.Settings.Default.WorkingLanguage, "WHS");
            dgvAN.Columns["WAREHOUSE_SHORT"].ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcWareHouse.ToolTip", Properties.Settings.Default.WorkingLanguage, "Warehouse");
            dgvAN.Columns["U_QTY_AVAILImg"].HeaderText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.dcStocksImg.HeaderText", Properties.Settings.Default.WorkingLanguage, "Stock");
        }

		/// <summary>
		/// Reset the data Table
		/// </summary>
		public void Reset()
		{
			// Clears only the article grid rows; ProductData, the connection grid and the flow
			// display keep their values.
			this.dgvAN.Rows.Clear();
		}
		/// <summary>
		/// Select First row only once.
		/// </summary>
		/// <param name="SelProductSDF"></param>
		/// <param name="e"></param>
		public DataGridViewRow FirstRow(DataRow SelProductSDF, EventArgs e)
		{
			// Picks and marks the row to select. With a basket row, its column 3 article is
			// matched against each grid row's BaseArtNo, or the only row is taken when the grid
			// has one. Without one, the clicked row from a DataGridViewCellEventArgs or else row 0
			// is used. Any exception returns null.
			try
			{
				DataGridViewRow FirstSelectedRow = null;

                if(SelProductSDF != null)
				{
                    // The text null in ArtNo means the basket row has no article, so nothing is
                    // marked and null is returned.
                    if (!SelProductSDF["ArtNo"].ToString().Equals("null") && dgvAN.Rows.Count != 0)
                    {
                        foreach (DataGridViewRow dgr in dgvAN.Rows)
						{
							// Cells[0] and Cells[1] are Select and BaseArtNo by creation order,
							// which DisplayIndex changes do not alter; rows after the match are
							// left untouched because the loop breaks.
							dgr.Cells[0].Value = false;
                            if (dgr.Cells[1].Value.Equals(SelProductSDF[3].ToString()))
							{
								OldSelectedArtNo = NewSelectedArtNo = SelProductSDF[3].ToString();
								dgr.Cells["Select"].Value = true;
								dgr.Cells["Select"].Tag = true;
								FirstSelectedRow = dgr;
								dgr.Cells["Select"].Selected = true;
								break;
							}
                            else if (dgvAN.Rows.Count == 1)
                            {
                                OldSelectedArtNo = NewSelectedArtNo = SelProductSDF[3].ToString();
                                dgr.Cells["Select"].Value = true;
                                dgr.Cells["Select"].Tag = true;
                                FirstSelectedRow = dgr;
                                dgr.Cells["Select"].Selected = true;
                                break;
                            }
						}
					}
				}
				else
				{
					if (dgvAN.Rows.Count != 0)
					{
						// The type test is exact, so an argument of a class derived from
						// DataGridViewCellEventArgs, such as DataGridViewCellMouseEventArgs, falls
						// through to row 0.
						if (e != null && e.GetType().Equals(typeof(DataGridViewCellEventArgs)))
						{
							dgvAN["Select", ((DataGridViewCellEventArgs)e).RowIndex].Value = true;
							dgvAN["Select", ((DataGridViewCellEventArgs)e).RowIndex].Tag = true;
							dgvAN["Select", ((DataGridViewCellEventArgs)e).RowIndex].Selected = true;
							FirstSelectedRow = dgvAN.Rows[((DataGridViewCellEventArgs)e).RowIndex];
						}
						else
						{
							dgvAN["Select", 0].Value = true;
							dgvAN["Select", 0].Tag = true;
							dgvAN.Rows[0].Cells["Select"].Selected = true;
							FirstSelectedRow = dgvAN.Rows[0];
						}
					}
				}
				return FirstSelectedRow;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the Information for the warehouse
		/// </summary>
		private void gvProductSelectorTemp_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			// Sets tooltips per cell for the stock image column, keyed by the row's hidden
			// StocksColor text, and for the warehouse column.
			if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "U_QTY_AVAILImg" && e.RowIndex != -1)
			{
				string stockcolor = ((DataGridView)sender).Rows[e.RowIndex].Cells["StocksColor"].Value.ToString();
				switch (stockcolor)
				{
					case "Green":
						e.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.StockColorGreen.ToolTip",Properties.Settings.Default.WorkingLanguage,"In stock");
						break;

					case "Grey" :
						e.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.StockColorGray.ToolTip",Properties.Settings.Default.WorkingLanguage,"Not in stock");
						break;

					case "Yellow":
						e.ToolTipText = FormTranslator.Translate("SELDALIX.SSP.Calculation_Articles.StockColorYellow.ToolTip",Properties.Settings.Default.WorkingLanguage,"Out of stock");
						break;
				}
			}
								
			//Set tooltip text for warehouse column
			if (((DataGridView)sender).Columns[e.ColumnIndex].Name == "WAREHOUSE_SHORT" && e.RowIndex != -1)
			{
				string warehouseName = ((DataGridView)sender).Rows[e.RowIndex].Cells["WAREHOUSE_SHORT"].Value.ToString();
				// NL is the short name LoadProductSelectorData writes when a stock row's warehouse
				// number has no entry in the warehouse table.
				if (warehouseName.Equals("NL"))
				{
					e.ToolTipText = "Not Listed";
				}
			}
		}

		/// <summary>
		/// Displays row information when clicking on a cell
		/// </summary>
		private void gvProductSelector_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Row index -1 is the header and column index -1 the row header; both are ignored.
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
			{
				// NewSelectedArtNo and RowSelected are set before SelBasicArtNo because its setter
				// raises OnArtNoSelected with Rows[RowSelected] and recomputes ProductData and the
				// connection grid for the new article.
				NewSelectedArtNo = dgvAN["BaseArtNo", e.RowIndex].Value.ToString();
				RowSelected = e.RowIndex;
				this.SelBasicArtNo = NewSelectedArtNo;
				String ColumnName = dgvAN.Columns[e.ColumnIndex].Name;
				
				// The row's warehouse overwrites the static SelectedWarehouse seen by every
				// instance.
				SelectedWarehouse = dgvAN["WAREHOUSE_SHORT", e.RowIndex].Value.ToString();
				if (SelectedWarehouse == "NL")//for unspecified warehouse, article will be NL
				{
					SelectedWarehouse = "Unspecified";
				}
				
				// Marks only the row at RowSelected and clears the rest, then the stock sort
				// restarts at descending.
				this.DrawAllRadiobuttons(false);
				this.SortingInStock = false;
				//To make sure that sorting works between Articles.
				OldSelectedArtNo = NewSelectedArtNo;
				this.portFlowInfoConfiguration1.FlowInfoConfiguration();
				// Accessories come from the full table and the clicked article number; the event
				// passes null for the row and product row, so handlers must rely on the article
				// number and accessory table.
				DataTable ArticleAccessoriesData = ProductSelectorAccessories.FilterAccessoriesOptionBasedOnArticle(m_tblBaseArtNoData, NewSelectedArtNo);
				if (OnArticleChanged != null)
				{
					OnArticleChanged(sender, e, null, false, null, ArticleAccessoriesData,NewSelectedArtNo);
				}
			}
		}

		/// <summary>
		/// DataGrid Sorting.
		/// </summary>
		private void gvProductSelector_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				// Only the stock image column gets custom handling; it is sorted through the
				// hidden StocksColor text because the column itself holds bitmaps.
				if (dgvAN.Columns["Select"].Index != e.ColumnIndex)
				{
					string CurrentColumnName = dgvAN.Columns[e.ColumnIndex].Name;
					if (CurrentColumnName == "U_QTY_AVAILImg")
					{
						if (this.SortingInStock)
						{
							dgvAN.Sort(dgvAN.Columns["StocksColor"], System.ComponentModel.ListSortDirection.Ascending);
							this.SortingInStock = false;
						}
						else
						{
							// Descending text order puts grey before green, since y sorts after e,
							// so the first click lists rows not in stock first.
							dgvAN.Sort(dgvAN.Columns["StocksColor"], System.ComponentModel.ListSortDirection.Descending);
							this.SortingInStock = true;
						}
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorArticleSorting",Properties.Settings.Default.WorkingLanguage,"Error:  Articles Sorting") + Ex.Message);
			}
		}

		private void dgvAN_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.ColumnIndex != 0)
				e.Cancel = true;
		}

		#endregion
		
		/// <summary>
		/// Add a rept control to validte qty field
		/// </summary>
		private void gvProductSelector_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Acts only for a column named Qty; it seeds the editor with 1 and attaches
			// tb_KeyPress so only digits can be typed.
			DataGridView dgv = (DataGridView)sender;
			if (dgv.Columns[dgv.CurrentCell.ColumnIndex].Name == "Qty")
			{
				if (e.Control is TextBox)
				{
					TextBox tb = e.Control as TextBox;
					tb.Text = "1";
					tb.KeyPress += new KeyPressEventHandler(this.tb_KeyPress);
				}
			}
		}
		#region CBE Article data(test db) Load data

		/// <summary>
		/// LoadProductSelectorData
		/// </summary>
		/// <param name="strFilterQuery"></param>
		/// <returns></returns>
		public int LoadProductSelectorData(string strFilterQuery, DataRow dtSDFRow)
		{
			// Rebuilds m_tblBaseArtNoData and returns its row count, or 0 on an early exit or any
			// caught error. The steps are: filter base articles, build a plate and warehouse
			// filter for stock rows, add one row per stock entry, remove duplicates, bind, and
			// finally assign SelBasicArtNo.
			try
			{
				// The grid is still bound to this table object from the previous load, so clearing
				// it empties the grid even when the method returns early below.
				this.m_tblBaseArtNoData.Rows.Clear();
				drcolSelSDFRowFromPB = dtSDFRow;
				//Exit if no where no previous information regarding where ever it is released in the PB
				if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExXPC == null)
					return 0;
				Cursor CurrentCursor = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				
				//no datatable should be disposed, since the XSD will break, when used next time
				DataSet dtsBaseArticleData = Database.GetDatabase().Products;
				DataTable dtCBEMeas = dtsBaseArticleData.Tables["CBEMeas"];
				DataTable dtCPN_BY_WHS = dtsBaseArticleData.Tables["CPN_BY_WHS"];
				DataTable dtBaseArticleNumbers = dtsBaseArticleData.Tables["BaseArticleNumbers_c"];
				DataTable dtWHS = dtsBaseArticleData.Tables["WarehouseNames"];
				DataTable dtConnData = dtsBaseArticleData.Tables["Connections"];
				DataTable dtICBPHE = dtsBaseArticleData.Tables["ICBPHE"];
				
				DataView dCPN_BY_WHS = new DataView();
				dCPN_BY_WHS.Table = dtCPN_BY_WHS;
				DataView dBaseArticleNumbers = new DataView();
				dBaseArticleNumbers.Table = dtBaseArticleNumbers;
				string SortExpression = "BaseArtNo ASC";
				DataView dWHS = new DataView();
				dWHS.Table = dtWHS;
				// Blank short names are filtered out, then each warehouse number maps to its short
				// name in a list sorted by number; a repeated number makes Add throw, which the
				// outer catch turns into a message and a return of 0.
				dWHS.RowFilter = "WAREHOUSE_SHORT<>''";
				dtWHS = dWHS.ToTable();
				SortedList<int, string> arrIndexValue = new SortedList<int, string>();
				for (int i = 0; i < dtWHS.Rows.Count; i++)
				{
					arrIndexValue.Add(Convert.ToInt16(dtWHS.Rows[i]["WAREHOUSE_NBR"]), Convert.ToString(dtWHS.Rows[i]["WAREHOUSE_SHORT"]));
				}

				DataView dICBPHE = new DataView();
				dICBPHE.Table = dtICBPHE;

				// Removes every occurrence of All, including inside longer text, so a filter of
				// Type='All' becomes Type=''.
				strFilterQuery = strFilterQuery.Replace("All" ,"");

				// Without the ALLOWCLOSEDGROUNDED feature, articles with status D or E are
				// excluded by extending the filter.
				bool allowAllSubstituts = License.CurrentLicense().Features.Contains("ALLOWCLOSEDGROUNDED");
				if (!allowAllSubstituts)
				{
					if (string.IsNullOrEmpty(strFilterQuery))
					{
						strFilterQuery = "Status<>'D' And Status<>'E'";
					}
					else
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder(strFilterQuery);
						sb.Append("And Status<>'D' And Status<>'E'");
						strFilterQuery = sb.ToString();
					}
				}

				// The view is filtered and sorted by BaseArtNo and then copied, so the shared data
				// set table is left unchanged.
				dBaseArticleNumbers.RowFilter = strFilterQuery;
				dBaseArticleNumbers.Sort = SortExpression;
				dtBaseArticleNumbers = dBaseArticleNumbers.ToTable();

				System.Text.StringBuilder sbWhereCondition = new System.Text.StringBuilder();

				// Only the first entry of ExNoOfPlates is used; a value of 20 starts the stock
				// filter as (Plates='20').
				int tempNOP = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExNoOfPlates[0];
				int maxClickNOP = Convert.ToInt32(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.MaxAllowedNoOfPlates);
				sbWhereCondition.Append("(Plates='" +tempNOP.ToString()+"')");

				string selWarehouse = string.Empty;
				if (dtSDFRow != null)
				{
					selWarehouse = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelWarehouse;
				}
				else
				{
					selWarehouse = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelWarehouse;
				}
				// The block runs only for a non-null warehouse; with null the stock filter holds
				// just the plate condition.
				if (selWarehouse != null || "Standard".Equals(selWarehouse))
				{
					// All builds an OR list over every known warehouse number, opened by And ( and
					// closed after the last entry: for numbers 1 and 3 the filter becomes
					// (Plates='20') And (WAREHOUSE_NBR='1'  Or WAREHOUSE_NBR='3' ).
					if (selWarehouse.Equals("All"))
					{
						System.Text.StringBuilder sbCondition = new System.Text.StringBuilder();
						foreach (KeyValuePair<int, string> entry in arrIndexValue)
						{
							sbCondition.Append("WAREHOUSE_NBR='" + entry.Key.ToString() + "' ");
							if (arrIndexValue.IndexOfValue(entry.Value) < arrIndexValue.Count - 1)
							{
								sbCondition.Append(" Or ");
							}
							else
							{
								sbCondition.Append(")");
							}
						}
						if (!string.IsNullOrEmpty(sbWhereCondition.ToString()))
						{
							sbWhereCondition.Append(" And (");
						}
						sbWhereCondition.Append(sbCondition);
					}
					else
					{
						// Empty, Unspecified and Standard leave the warehouse unrestricted; the
						// appended builder is empty.
						if (string.IsNullOrEmpty(selWarehouse) || selWarehouse.Equals("Unspecified") || selWarehouse.ToString().Equals("Standard"))
						{
							System.Text.StringBuilder sbCondition = new System.Text.StringBuilder();
							sbWhereCondition.Append(sbCondition);
						}
						else
						{
							// A named warehouse is turned into its number, and from here
							// selWarehouse holds that number as text; for a map holding 2 named XY
							// and a selection of XY the filter gains And WAREHOUSE_NBR='2'. An
							// unknown name gives IndexOfValue -1, and Keys[-1] throws into the
							// outer catch.
							int key = arrIndexValue.Keys[arrIndexValue.IndexOfValue(selWarehouse)];
						    selWarehouse = key.ToString();
							if (!string.IsNullOrEmpty(sbWhereCondition.ToString()))
							{
								sbWhereCondition.Append(" And ");
							}
							sbWhereCondition.Append("WAREHOUSE_NBR='" + selWarehouse + "' ");
						}
					}
				}

				// Stock rows are filtered and ordered by warehouse number, article and plates
				// before the per-article lookups.
				dCPN_BY_WHS.RowFilter = sbWhereCondition.ToString();
				dCPN_BY_WHS.Sort = "WAREHOUSE_NBR ASC, ArtNo ASC, NoPlates ASC";
				dtCPN_BY_WHS = dCPN_BY_WHS.ToTable();

				string sWareHouse = "";

                // One bitmap copy per stock state is made per load, and every row added below
                // shares these instances.
                System.Drawing.Bitmap objstockimggreenind = new System.Drawing.Bitmap(this.imgProductSelector.Images["Stock_Green.png"]);
                System.Drawing.Bitmap objstockimgredind = new System.Drawing.Bitmap(this.imgProductSelector.Images["Stock_Yellow.png"]);
                System.Drawing.Bitmap objstockimgblueind = new System.Drawing.Bitmap(this.imgProductSelector.Images["Stock_Grey.png"]);
                string stockColor = string.Empty;
                // When the first plate count is above MaxAllowedNoOfPlates no article is added,
                // yet the empty table is still bound and the selection reset below.
                if (tempNOP <= maxClickNOP)
                {
                    foreach (DataRow drBase in dtBaseArticleNumbers.Rows)
                    {
                        // An article is kept only if its XPC appears in CBEMeas and the requested
                        // plate count does not exceed that entry's MaxNOP.
                        string strArtFilterQuery = string.Format("XPC = '{0}'", drBase["XPC"]);
                        if (SELDALIX.SSP.Utilities.Utils.CheckIfRecordExists(dtCBEMeas, strArtFilterQuery) == true)
                        {
                            int MaxNop = GetMaxNOPForArticle(dtCBEMeas, strArtFilterQuery);
                            if (tempNOP <= MaxNop)
                            {
                                // SelType is the value ProductData holds now;
                                // SetSelectedProductData overwrites it only when an article is
                                // selected after this loop. For types containing IC the article
                                // must appear in ICBPHE; Sort is set because DataView.Find
                                // searches on the sort key.
                                if(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelType.Contains("IC"))
                                {
                                    dICBPHE.Sort = "ArtNo";
                                    int myIndex = dICBPHE.Find(drBase["BaseArtNo"]);
                                    if (myIndex < 0)
                                        continue;
                                    int noOfPlates = -1;
                                    // TryParse writes 0 when Plates is not an integer, so such an
                                    // article passes the plate check.
                                    Int32.TryParse(dICBPHE[myIndex]["Plates"].ToString(), out noOfPlates);
                                    if ((myIndex < 0) || 
                                        (noOfPlates > SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.MaxAllowedNoOfPlates))
                                        continue;
                                }
                                // All stock rows of this article left after the warehouse filter;
                                // each one may add a grid row.
                                DataRow[] stockValues = dtCPN_BY_WHS.Select("ArtNo='" + drBase["BaseArtNo"].ToString() + "' ");
                                string BaseArtNo_TEMP = drBase["BaseArtNo"].ToString();

                                foreach (DataRow drStock in stockValues)
                                {
                                    System.Drawing.Bitmap objstockimg;
                                    // Green needs a non-empty quantity above 0; null, DBNull,
                                    // empty or zero quantities give grey, and Convert.ToInt16
                                    // throws beyond its range.
                                    if (drStock["U_QTY_AVAIL"] != null && drStock["U_QTY_AVAIL"] != DBNull.Value && !drStock["U_QTY_AVAIL"].Equals("") && Convert.ToInt16(drStock["U_QTY_AVAIL"]) > 0)
                                    {
                                        objstockimg = objstockimggreenind;
                                        stockColor = "green";
                                    }
                                    else
                                    {
                                        objstockimg = objstockimgblueind;
                                        stockColor = "grey";
                                    }
                                    
                                    // Warehouse numbers missing from the name map are shown as NL.
                                    if (arrIndexValue.ContainsKey(Convert.ToInt16(drStock["WAREHOUSE_NBR"])))
                                    {
                                        sWareHouse = arrIndexValue.Values[arrIndexValue.IndexOfKey(Convert.ToInt16(drStock["WAREHOUSE_NBR"]))].ToString();
                                    }
                                    else
                                    {
                                        sWareHouse = "NL";
                                    }
                                    DataRow drex = m_tblBaseArtNoData.NewRow();
                                    drex.ItemArray = new object[]
							        {
							                false,
							                drBase["BaseArtNo"].ToString(),
							                drBase["Denomination"].ToString(),
							                drStock["NoPlates"].ToString(), 
							                drBase["XpcPressure"].ToString(),
							                sWareHouse,
							                stockColor,
                                            objstockimg,
                                            drBase["F1"].ToString(),
							                drBase["F2"].ToString(),
							                drBase["F3"].ToString(),
							                drBase["F4"].ToString(),
							                drBase["F5"].ToString(),
							                drBase["F6"].ToString(),									                            
							                drBase["P1"].ToString(),
							                drBase["P2"].ToString(),
							                drBase["P3"].ToString(),
							                drBase["P4"].ToString(),
							                drBase["P5"].ToString(),
							                drBase["P6"].ToString(),
							                drBase["XpcClass"].ToString(),
							                drBase["XpcType"].ToString(),
							                drBase["XpcSize"].ToString(),
							                drBase["XpcSubType"].ToString(),
							                drBase["XpcExecution"].ToString(),
							                drBase["XpcMaterial"].ToString(),
							                drBase["XpcPressure"].ToString(),
                                            drBase["Factory"].ToString()
							        };

                                    // Rows with a named warehouse, or the article's only stock
                                    // row, are always added. An NL row is added when no row yet
                                    // holds the article; otherwise it replaces an existing NL grey
                                    // row of the same article only if it is green. So NL stock
                                    // rows with quantities 0 then 5 end as one green row, and 5
                                    // then 0 also as one green row.
                                    if (sWareHouse != "NL" || stockValues.Length == 1)
                                    {
                                        m_tblBaseArtNoData.Rows.Add(drex);
                                    }
                                    else if (this.CheckifArticleExists(m_tblBaseArtNoData, drex))
                                    {
                                        m_tblBaseArtNoData.Rows.Add(drex);
                                    }
                                    else
                                    {
                                        for (int x = 0; x < m_tblBaseArtNoData.Rows.Count; x++)
                                        {
                                            // Item positions 1, 5 and 6 are BaseArtNo, warehouse
                                            // and stock colour in the column order set by the
                                            // constructor.
                                            if (m_tblBaseArtNoData.Rows[x].ItemArray[1].ToString() == drex.ItemArray[1].ToString() && m_tblBaseArtNoData.Rows[x].ItemArray[5].ToString() == "NL" && m_tblBaseArtNoData.Rows[x].ItemArray[6].ToString() == "grey" && drex.ItemArray[6].ToString() == "green")
                                            {
                                                m_tblBaseArtNoData.Rows.Remove(m_tblBaseArtNoData.Rows[x]);
                                                m_tblBaseArtNoData.Rows.Add(drex);
                                            }
                                        }

                                    }
                                }
                                // Articles without any stock row get a placeholder NL grey row
                                // with the requested plate count, but only when the selection is
                                // Unspecified and the type contains no Q.
                                if (stockValues.Length == 0)
                                {
								    DataRow drex;
                                    if ("Unspecified".Equals(selWarehouse) && !drBase["XpcType"].ToString().Contains("Q"))
                                    {
                                        drex = m_tblBaseArtNoData.NewRow();

                                        drex.ItemArray = new object[] { false, drBase["BaseArtNo"].ToString(), drBase["Denomination"].ToString(), tempNOP.ToString(), drBase["XpcPressure"].ToString(), "NL", "grey", objstockimgblueind, drBase["F1"].ToString(), drBase["F2"].ToString(), drBase["F3"].ToString(), drBase["F4"].ToString(), drBase["F5"].ToString(), drBase["F6"].ToString(), drBase["P1"].ToString(), drBase["P2"].ToString(), drBase["P3"].ToString(), drBase["P4"].ToString(), drBase["P5"].ToString(), drBase["P6"].ToString(), drBase["XpcClass"].ToString(), drBase["XpcType"].ToString(), drBase["XpcSize"].ToString(), drBase["XpcSubType"].ToString(), drBase["XpcExecution"].ToString(), drBase["XpcMaterial"].ToString(), drBase["XpcPressure"].ToString(), drBase["Factory"].ToString() };
                                        m_tblBaseArtNoData.Rows.Add(drex);
                                    }
                                }
                            }
                        }
                    }
                }
                DataView dataView = new DataView();
				dataView.Table = m_tblBaseArtNoData;
				// NoPlates is a string column, so the sort is textual: 8 comes after 10.
				dataView.Sort = "NoPlates ASC,BaseArtNo ASC";
                // ToTable with distinct true drops rows equal in all listed columns and returns a
                // new table object; the name Subtype still finds SubType because DataTable column
                // lookup falls back to a case-insensitive match.
                m_tblBaseArtNoData = dataView.ToTable(true, new string[] 
			    { 
				    "Select",
				    "BaseArtNo",
				    "Denomination",
				    "NoPlates", 
				    "XpcPressure",
				    "WAREHOUSE_SHORT",
                    "StocksColor",
                    "U_QTY_AVAILImg",
				    "F1",
				    "F2",
				    "F3",
				    "F4",
				    "F5",
				    "F6",									                            
				    "P1",
				    "P2",
				    "P3",
				    "P4",
				    "P5",
				    "P6",									                            
				    "Class", 
				    "Type", 
				    "Size",  
                    "Subtype",
				    "Execution", 
				    "Material",  
				    "Pressure",
                    "Factory"
			    });
                // Binds the new table; the Class to Factory columns looked up below must exist on
                // the grid after this step.
                this.dgvAN.DataSource = m_tblBaseArtNoData;

                this.SetDisplayColumnOrder(this.dgvAN);
                //set tooltips for Stock column and StocksColor
                this.SetUpToolTipTextForStockStatus();
				//hide invisible columns
				this.dgvAN.Columns["Class"].Visible = false;
				this.dgvAN.Columns["Size"].Visible = false;
				this.dgvAN.Columns["Type"].Visible = false;
				this.dgvAN.Columns["SubType"].Visible = false;
				
				this.dgvAN.Columns["Material"].Visible = true;
			    this.dgvAN.Columns["Material"].AutoSizeMode=System.Windows.Forms.DataGridViewAutoSizeColumnMode.NotSet;
			    this.dgvAN.Columns["Material"].Width=50;
			    this.dgvAN.Columns["Material"].MinimumWidth=50;				
			    this.dgvAN.Columns["Factory"].Visible = false;
				this.dgvAN.Columns["Execution"].Visible = false;
				this.dgvAN.Columns["Pressure"].Visible = false;
				// Removes the grid's default current-row highlight; the radio marks come from the
				// Select values set through SelBasicArtNo.
				this.dgvAN.ClearSelection();
				Cursor.Current = CurrentCursor;
				this.dgvAN.Refresh();
                // With a basket row, column 3 decides the selection: the text null picks the first
                // table row, any other value is selected together with the row's Warehouse. Each
                // SelBasicArtNo assignment runs SetSelectedProductData and may raise
                // OnArtNoSelected.
                if (dtSDFRow != null)
                {
                    if (dtSDFRow[3].Equals("null"))
                    {
                        if (dgvAN.Rows.Count > 0)
                        {
                            SelBasicArtNo = m_tblBaseArtNoData.Rows[0]["BaseArtNo"].ToString();
                        }
                        else
                        {
                            SelBasicArtNo = "";
                        }
                    }
                    else
                    {
                        SelBasicArtNo = dtSDFRow[3].ToString();
                        SelectedWarehouse = dtSDFRow["Warehouse"].ToString();
                    }
                }
                // Without a basket row the first table row and its warehouse are selected; an
                // empty result assigns an empty article, which makes SetSelectedProductData
                // replace dgvAN with a new empty grid.
                if (dtSDFRow == null)
                {
                    if (dgvAN.Rows.Count > 0)
                    {
                        SelBasicArtNo = m_tblBaseArtNoData.Rows[0]["BaseArtNo"].ToString();
                        SelectedWarehouse = m_tblBaseArtNoData.Rows[0]["WAREHOUSE_SHORT"].ToString();
                        if(SelectedWarehouse=="NL")//for unspecified warehouse, article will be NL
                        {
                            SelectedWarehouse = "Unspecified";
                        }
                    }
                    else
                    {
                        SelBasicArtNo = "";
                    }
                }
                // The count is taken after duplicates were removed.
                return m_tblBaseArtNoData.Rows.Count;
			}
			catch (Exception Ex)
			{
				MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.Error.LoadProductSelectore",Properties.Settings.Default.WorkingLanguage,"Error LoadProductSelectorData : ") + Ex.Message);
				return 0;
			}
		}
		
		/// <summary>
		/// Check if Article already exists in the product selector
		/// </summary>
		/// <param name="table">Filtered Product selector table</param>
		/// <param name="row">New/ String DataRow</param>
		/// <returns>True /false</returns>
		private bool CheckifArticleExists(DataTable table, DataRow row)
		{
			// Returns true when no row's article number contains the new one, so true means the
			// article is not yet listed. The test is a substring match: an existing 12345 makes
			// 234 count as present.
			bool val = true;

			foreach (DataRow dr in table.Rows)
			{
				if (dr.ItemArray[1].ToString().Contains(row.ItemArray[1].ToString()))
				{
					val = false;
				}
			}
			return val;
		}

		/// <summary>
		/// Returns the max plate nos. for given article.
		/// </summary>
		/// <param name="dtCBEMeas"></param>
		/// <param name="strFilterQuery"></param>
		/// <returns></returns>
		private int GetMaxNOPForArticle(DataTable dtCBEMeas, string strFilterQuery)
		{
			// Filters the table's shared DefaultView and leaves the filter set; it reads MaxNOP
			// from the first match, so callers check with CheckIfRecordExists first, since no
			// match makes Rows[0] throw.
			DataView dv_ArtCount = dtCBEMeas.DefaultView;
			dv_ArtCount.RowFilter = strFilterQuery;
			return Convert.ToInt32(dv_ArtCount.ToTable().Rows[0]["MaxNOP"]);
		}

		/// <summary>
		/// Show tooltip balloon for stock legend.
		/// </summary>
		private void SetUpToolTipTextForStockStatus()
		{
			// Gives the stock image cells a fixed English tooltip by their StocksColor text; runs
			// once per load, after binding.
			for (int i = 0; i < this.dgvAN.Rows.Count; i++)
			{
                if (dgvAN["StocksColor", i].Value.ToString() == "green")
				{
					this.dgvAN["U_QTY_AVAILImg", i].ToolTipText = "In stock";
				}
				else if (dgvAN["StocksColor", i].Value.ToString() == "grey")
				{
					this.dgvAN["U_QTY_AVAILImg", i].ToolTipText = "Not in stock";
				}
			}
		}

		/// <summary>
		/// Builds the raw query for articles in Product Selector.
		/// </summary>
		/// <param name="dtBaseArt">DataTable of Product Selector articles.</param>
		/// <returns>Returns the Raw  in processable format</returns>
		private string GetRawQueryForArticlesInPS(DataTable dtBaseArt)
		{
			// Builds a template such as Select=0# AND BaseArtNo=1# with one placeholder per
			// column. The image column gets no clause but still advances the index, so for Select,
			// BaseArtNo, U_QTY_AVAILImg, F1 the template ends in F1=3#, matching ItemArray
			// positions.
			StringBuilder sbQuery = new StringBuilder();
			int colIndex = 0;

			foreach (DataColumn dtCol in dtBaseArt.Columns)
			{
				if (dtCol.ColumnName == "U_QTY_AVAILImg")
				{
					colIndex++;
				}
				else
				{
					if (sbQuery.Length == 0)
					{
						sbQuery.Append(dtCol.ColumnName + "=" + colIndex.ToString() + "#");
					}
					else
					{
						sbQuery.Append(" AND " + dtCol.ColumnName + "=" + colIndex.ToString() + "#");
					}
					colIndex++;
				}
			}
			return sbQuery.ToString();
		}

		/// <summary>
		/// Check whether the current article is already present in the Product Selector table.
		/// </summary>
		/// <param name="m_tblBaseArtNoData">The Product Selector table containing the filtered articles from the current filter option.</param>
		/// <param name="drex">The DataRow that has to be added to the table.</param>
		/// <param name="RawQuery">A raw query used to replace the "#" after the parameter by actual parameter name</param>
		/// <returns>True if article already exists, false if not.</returns>
		private bool IsArticleAlreadyExists(DataTable m_tblBaseArtNoData, DataRow drex, string RawQuery)
		{
			// Fills each placeholder from the row's ItemArray, unquoted for booleans and quoted
			// otherwise, then selects matching rows. The trailing # keeps =1# from matching inside
			// =11#, so replacement order does not matter.
			string TempQuery = RawQuery;

			for (int i = 0; i < drex.ItemArray.Length; i++)
			{
				string ReplaceValue = "=" + i.ToString() + "#";
				// Bitmaps are skipped because their index has no placeholder in the template.
				if (drex.ItemArray[i].GetType().ToString() == "System.Drawing.Bitmap")
				{
					continue;
				}
				else if (drex.ItemArray[i].GetType().ToString() == "System.Boolean")
				{
					TempQuery = TempQuery.Replace(ReplaceValue, "=" + drex.ItemArray[i].ToString());
				}
				else if (drex.ItemArray[i].GetType().ToString() == "System.String")
				{
					TempQuery = TempQuery.Replace(ReplaceValue, "='" + drex.ItemArray[i].ToString() + "'");
				}
				else
				{
					TempQuery = TempQuery.Replace(ReplaceValue, "='" + drex.ItemArray[i].ToString() + "'");
				}
			}
			DataRow[] articleCheck = m_tblBaseArtNoData.Select(TempQuery);
			if (articleCheck.Length > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Remove the duplicate rows
		/// </summary>
		/// <param name="dTable">Datatable</param>
		/// <param name="colName">ColumnName</param>
		public DataTable RemoveDuplicateRows(DataTable dTable, string colName)
		{
			// Keeps the first row for each value of colName and removes later ones; removal waits
			// until after the scan because the row collection cannot change while being
			// enumerated. The same table object is returned.
			System.Collections.Hashtable hTable = new System.Collections.Hashtable();
			System.Collections.ArrayList duplicateList = new System.Collections.ArrayList();

			foreach (DataRow drow in dTable.Rows)
			{
				if (hTable.Contains(drow[colName]))
					duplicateList.Add(drow);
				else
					hTable.Add(drow[colName], string.Empty);
			}
			foreach (DataRow dRow in duplicateList)
			{
				dTable.Rows.Remove(dRow);
			}
			return dTable;
		}


		/// <summary>
		/// Set Display Column Order for Datagrid
		/// </summary>
		private void SetDisplayColumnOrder(DataGridView dgv)
        {
                // Positions go by grid column name; the stock image is placed at 6 before the
                // hidden StocksColor at 7.
                dgv.Columns["Select"].DisplayIndex = 0;
                dgv.Columns["BaseArtNo"].DisplayIndex = 1;
                dgv.Columns["Denomination"].DisplayIndex = 2;
                dgv.Columns["Plates"].DisplayIndex = 3;
                dgv.Columns["Pressure"].DisplayIndex = 4;
                dgv.Columns["WAREHOUSE_SHORT"].DisplayIndex = 5;
                dgv.Columns["StocksColor"].DisplayIndex = 7;
                dgv.Columns["U_QTY_AVAILImg"].DisplayIndex = 6;
                dgv.Columns["F1"].DisplayIndex = 8;
                dgv.Columns["F2"].DisplayIndex = 9;
                dgv.Columns["F3"].DisplayIndex = 10;
                dgv.Columns["F4"].DisplayIndex = 11;
                dgv.Columns["F5"].DisplayIndex = 12;
                dgv.Columns["F6"].DisplayIndex = 13;
                dgv.Columns["P1"].DisplayIndex = 14;
                dgv.Columns["P2"].DisplayIndex = 15;
                dgv.Columns["P3"].DisplayIndex = 16;
                dgv.Columns["P4"].DisplayIndex = 17;
                dgv.Columns["P5"].DisplayIndex = 18;
                dgv.Columns["P6"].DisplayIndex = 19;
                dgv.Columns["Class"].DisplayIndex = 20;
                dgv.Columns["Type"].DisplayIndex = 21;
                dgv.Columns["Size"].DisplayIndex = 23;
                dgv.Columns["SubType"].DisplayIndex = 22;
                dgv.Columns["Execution"].DisplayIndex = 24;
                dgv.Columns["Material"].DisplayIndex = 25;
                dgv.Columns["Factory"].DisplayIndex = 26;
        }

		/// <summary>
		/// Gets the parent calculation flow.
		/// </summary>
		/// <returns>Flow</returns>
		private SELDALIX.SSP.UserControls.CalculationBase GetParentCalculationFlow()
		{
			// Walks up the parent chain and returns the nearest CalculationBase, or null when
			// there is none.
			Control c = Parent;

			while (c != null && !(c is SELDALIX.SSP.UserControls.CalculationBase))
			{
				c = c.Parent;
			}

			return c as SELDALIX.SSP.UserControls.CalculationBase;
		}

		#endregion

		/// <summary>
		/// Get CBE Article details from Product selector table and set the values to Product Data.
		/// </summary>
		private void SetSelectedProductData()
		{
			// A non-empty article updates the calculation result's ArtNo and ProductData, fills
			// the connection grid and flow display and marks the Select cell. An empty one resets
			// the flow display, replaces the article grid and blanks the connection values.
			if (m_sSelBasicArtNo != string.Empty)
			{
				//set CBE Calculation Result user data's article info
				if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult != null &&
					(HeatExchangerData)SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.UserData != null)
				{
					((HeatExchangerData)SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.UserData).ArtNo = m_sSelBasicArtNo;
				}
				
				DataTable dtBaseArt = Database.GetDatabase().Products.Tables["BaseArticleNumbers_c"];
				// The article must exist in BaseArticleNumbers_c; an empty match makes drArt[0]
				// throw IndexOutOfRangeException, and this method has no catch of its own.
				DataRow[] drArt = dtBaseArt.Select("BaseArtNo='" + m_sSelBasicArtNo + "'");

				string XpcClass = drArt[0]["XpcClass"].ToString();
				string XpcSize = drArt[0]["XpcSize"].ToString();
				string XpcType = drArt[0]["XpcType"].ToString();
				string XpcSubType = drArt[0]["XpcSubType"].ToString();
				string XpcExecution = drArt[0]["XpcExecution"].ToString();
				string XpcMaterial = drArt[0]["XpcMaterial"].ToString();
				string XpcPressure = drArt[0]["XpcPressure"].ToString();
				
				// ProductData is shared with the basket; SelType written here is what the IC check
				// in LoadProductSelectorData reads on the next load.
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExDenom = drArt[0]["Denomination"].ToString();
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelMaterial = drArt[0]["XpcMaterial"].ToString();
				
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelClass = XpcClass;
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelSize = XpcSize;
				
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelType = XpcType;
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelSubType = XpcSubType;
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelExecution =XpcExecution;
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelMaterial = XpcMaterial;
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.SelPressure  = XpcPressure ;
				
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExBasicArtNo = m_sSelBasicArtNo.Trim();
				
				// Seven parts joined by * in the order class, type, size, material, subtype,
				// execution, pressure, for example c*t*s*m*st*e*p; LoadProductSelectorData returns
				// early while this is null.
				SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExXPC = string.Format("{0}*{1}*{2}*{3}*{4}*{5}*{6}",
                                                                            XpcClass, XpcType, XpcSize, XpcMaterial, XpcSubType, XpcExecution, XpcPressure);

				if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelDataSet == null)
				{
					// Falls back to the database's Products data set when none was stored before.
					SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
				}

                //Set info about connection ports for bottom display
                DataTable tblConns = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelDataSet.Tables["Connections"];
                // SetConnectionData must come first: it writes FValue and PValue, which
                // cPortConfigInfoForPS reads, and the connection grid row whose denominations
                // SetFlowConfigurationInformation copies.
                SetConnectionData(drArt, tblConns);

                SetFlowConfigurationInformation(drArt);

                // Marks the first grid row with this article; other rows keep their Select value,
                // which DrawAllRadiobuttons sets on a click.
                foreach (DataGridViewRow dgr in this.dgvAN.Rows)
                {
                    if (dgr.Cells[1].Value.Equals(m_sSelBasicArtNo))
                    {
                        dgr.Cells["Select"].Value = true;
                        dgr.Cells["Select"].Tag = true;
                        break;
                    }
                }
                // A single row is always marked, whatever its article.
                if (this.dgvAN.Rows.Count == 1)
                {
                    this.dgvAN.Rows[0].Cells["Select"].Value = true;
                    this.dgvAN.Rows[0].Cells["Select"].Tag = true;
                }
            }
            else
            {                
                portFlowInfoConfiguration1.HEModelName = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.HEDisplayName;
                ClearData();
                       
                this.portFlowInfoConfiguration1.ResetAllPortInfo();

                // Blanks columns 1 to 12 of the four rows, keeping the row labels in column 0;
                // DefaultNewRowValue restores each cell's empty value.
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 1; j <= 12; j++)
                    {
                        dgvConnectionData.Rows[i].Cells[j].Selected = false;
                        dgvConnectionData.Rows[i].Cells[j].Style.SelectionBackColor = System.Drawing.Color.White;
                        dgvConnectionData.Rows[i].Cells[j].Style.SelectionForeColor = System.Drawing.Color.Black; 
                        dgvConnectionData.Rows[i].Cells[j].Value = dgvConnectionData.Rows[i].Cells[j].DefaultNewRowValue;
                    }
                }
                dgvConnectionData[0, 0].Selected = false;
            }
        }

        /// <summary>
        /// Set the Flow Information for Each Row Selected in Product Selector
        /// </summary>
        /// <param name="dr"></param>
        private void SetFlowConfigurationInformation(DataRow[] dr)
        {
            // The flow control's static dictionary is refreshed from cPortConfigInfoForPS, which
            // filters by the ports SetConnectionData just wrote.
            SELDALIX.SSP.UserControls.ProductSelector.PortFlowInfoConfiguration.dicPortConfigInfoForPS = cPortConfigInfoForPS;
            this.SetCurrentArticleAvailablePorts(dr[0]);

            // With a product selector result, model, method, dual type, flow direction, port
            // switch and temperatures come from it; otherwise from ProductData and the remembered
            // basket row.
            if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult != null)
            {
                portFlowInfoConfiguration1.HEModelName = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.HEDisplayName;
                portFlowInfoConfiguration1.CalculationType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.CalculationMethod.ToUpper();
                portFlowInfoConfiguration1.DualType = this.GetDualTypeFromCalculationResult();
                portFlowInfoConfiguration1.IsCounterCurrent = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.CounterCurrent;
                // When channels 0 and 2 have different names the result's PortSwitched is used as
                // is; otherwise it counts only if the heat exchanger allows switching. Channels
                // must hold at least three entries.
                if (SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.Channels[0].ChannelName != null &&
                    !SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.Channels[0].ChannelName.Equals(
                    SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.Channels[2].ChannelName))
                {
                    portFlowInfoConfiguration1.IsPortSwitch = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.PortSwitched;
                }
                else
                {
                    portFlowInfoConfiguration1.IsPortSwitch = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.PortSwitchAllowed ? SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.PortSwitched : false;
                }

                portFlowInfoConfiguration1.ISCrossFlow = SELDALIX.SSP.Utilities.HelpFunctions.CrossConnected.GetCrossFlowStatus(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.Alias, SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.ModelID);

                // Formatted values and unit names come from the result's InTemp1, InTemp2,
                // OutTemp1 and OutTemp2 outputs.
                portFlowInfoConfiguration1.Side1InLetTemp = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["InTemp1"].FormattedValue;
                portFlowInfoConfiguration1.Side2InLetTemp = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["InTemp2"].FormattedValue;
                portFlowInfoConfiguration1.Side1OutLetTemp = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["OutTemp1"].FormattedValue;
                portFlowInfoConfiguration1.Side2OutLetTemp = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["OutTemp2"].FormattedValue;

                portFlowInfoConfiguration1.Side1InLetUnitType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["InTemp1"].Unit.Name;
                portFlowInfoConfiguration1.Side1OutLetUnitType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["OutTemp1"].Unit.Name;
                portFlowInfoConfiguration1.Side2InLetUnitType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["InTemp2"].Unit.Name;
                portFlowInfoConfiguration1.Side2OutLetUnitType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.OutputValues["OutTemp2"].Unit.Name;
            }
            else
            {
                this.portFlowInfoConfiguration1.HEModelName = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.HEDisplayName;
                this.portFlowInfoConfiguration1.CalculationType = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.CalculationMethod.ToUpper();
                DataRow curdatarow = this.drcolSelSDFRowFromPB;
                // Without a basket row the temperatures and units keep the values from the
                // previous call; DualType is also left unchanged on this path.
                if (curdatarow != null)
                {
                    this.portFlowInfoConfiguration1.Side1InLetTemp = curdatarow["InTemp1"].ToString();
                    this.portFlowInfoConfiguration1.Side2InLetTemp = curdatarow["InTemp2"].ToString();
                    this.portFlowInfoConfiguration1.Side1OutLetTemp = curdatarow["OutTemp1"].ToString();
                    this.portFlowInfoConfiguration1.Side2OutLetTemp = curdatarow["OutTemp2"].ToString();
                    this.portFlowInfoConfiguration1.Side1InLetUnitType = curdatarow["InTemp1Unit"].ToString();
                    this.portFlowInfoConfiguration1.Side1OutLetUnitType = curdatarow["OutTemp1Unit"].ToString();
                    this.portFlowInfoConfiguration1.Side2InLetUnitType = curdatarow["InTemp2Unit"].ToString();
                    this.portFlowInfoConfiguration1.Side2OutLetUnitType = curdatarow["OutTemp2Unit"].ToString();
                }
                // The basket stores co-current, so the flag is inverted for IsCounterCurrent.
                portFlowInfoConfiguration1.IsCounterCurrent = !SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.CoCurrent;
                portFlowInfoConfiguration1.IsPortSwitch = SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.PortSwitched;

            }
			
            // F side labels: F1 top left, F2 top right, F3 bottom left, F4 bottom right, F6 dual
            // up, F5 dual down. The P side mirrors left and right, with P1 top right and P2 top
            // left.
            this.portFlowInfoConfiguration1.LabelFSideTopLeft = dr[0]["F1"].ToString();
            this.portFlowInfoConfiguration1.LabelFSideTopRight = dr[0]["F2"].ToString();
            this.portFlowInfoConfiguration1.LabelFSideBottomLeft = dr[0]["F3"].ToString();
            this.portFlowInfoConfiguration1.LabelFSideBottomRight = dr[0]["F4"].ToString();
            this.portFlowInfoConfiguration1.LabelFSideDualUp = dr[0]["F6"].ToString();
            this.portFlowInfoConfiguration1.LabelFSideDualDown = dr[0]["F5"].ToString();

            this.portFlowInfoConfiguration1.LabelPSideTopRight = dr[0]["P1"].ToString();
            this.portFlowInfoConfiguration1.LabelPSideTopLeft = dr[0]["P2"].ToString();
            this.portFlowInfoConfiguration1.LabelPSideBottomRight = dr[0]["P3"].ToString();
            this.portFlowInfoConfiguration1.LabelPSideBottomLeft = dr[0]["P4"].ToString();
            this.portFlowInfoConfiguration1.LabelPSideDualUp = dr[0]["P6"].ToString();
            this.portFlowInfoConfiguration1.LabelPSideDualDown = dr[0]["P5"].ToString();

            // Row 1 of the connection grid holds the short descriptions filled by
            // SetConnectionData; the column names F1 to P6 are those InitializeConnectionDataGrid
            // created.
            this.portFlowInfoConfiguration1.F1Denomination = this.dgvConnectionData.Rows[1].Cells["F1"].Value.ToString();
            this.portFlowInfoConfiguration1.F2Denomination = this.dgvConnectionData.Rows[1].Cells["F2"].Value.ToString();
            this.portFlowInfoConfiguration1.F3Denomination = this.dgvConnectionData.Rows[1].Cells["F3"].Value.ToString();
            this.portFlowInfoConfiguration1.F4Denomination = this.dgvConnectionData.Rows[1].Cells["F4"].Value.ToString();
            this.portFlowInfoConfiguration1.F5Denomination = this.dgvConnectionData.Rows[1].Cells["F5"].Value.ToString();
            this.portFlowInfoConfiguration1.F6Denomination = this.dgvConnectionData.Rows[1].Cells["F6"].Value.ToString();
            this.portFlowInfoConfiguration1.P1Denomination = this.dgvConnectionData.Rows[1].Cells["P1"].Value.ToString();
            this.portFlowInfoConfiguration1.P2Denomination = this.dgvConnectionData.Rows[1].Cells["P2"].Value.ToString();
            this.portFlowInfoConfiguration1.P3Denomination = this.dgvConnectionData.Rows[1].Cells["P3"].Value.ToString();
            this.portFlowInfoConfiguration1.P4Denomination = this.dgvConnectionData.Rows[1].Cells["P4"].Value.ToString();
            this.portFlowInfoConfiguration1.P5Denomination = this.dgvConnectionData.Rows[1].Cells["P5"].Value.ToString();
            this.portFlowInfoConfiguration1.P6Denomination = this.dgvConnectionData.Rows[1].Cells["P6"].Value.ToString();
            // Redraws the flow display once every property is set.
            this.portFlowInfoConfiguration1.FlowInfoConfiguration();
        }
		
		/// <summary>
		/// Gets the Dual type from the current CBE calculation result.
		/// </summary>
		/// <returns>Dual type</returns>
		private SELDALIX.SSP.Filters.StandardSizes.DualTypes GetDualTypeFromCalculationResult()
		{
            // Dual only when a product selector result exists and its CBE model has the Dual flag;
            // None otherwise, including when there is no result.
            SELDALIX.SSP.Filters.StandardSizes.DualTypes dualType = SELDALIX.SSP.Filters.StandardSizes.DualTypes.None;
			
			if(SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult != null && SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ProdSelCalcResult.HeatExchanger.CBE.Dual)
			{
                dualType = SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual;
			}
			
			return dualType;
		}

        /// <summary>
        /// Gets the Dual type from the PB BPHE calcResult.
        /// </summary>
        /// <param name="bCBEdualType">True if the HeatExchanger CBE model dual flag is set.</param>
        /// <returns>Dual type</returns>
        private SELDALIX.SSP.Filters.StandardSizes.DualTypes GetDualTypeFromPBCalcResult (bool bCBEdualType)
        {
            // Maps the passed flag to Dual or None.
            SELDALIX.SSP.Filters.StandardSizes.DualTypes dualType = SELDALIX.SSP.Filters.StandardSizes.DualTypes.None;

            if (bCBEdualType)
            {
                dualType = SELDALIX.SSP.Filters.StandardSizes.DualTypes.Dual;
            }

            return dualType;
        }
		
		/// <summary>
		/// Sets the current articles available ports.
		/// </summary>
		/// <param name="drSelectedArticle"></param>
		private void SetCurrentArticleAvailablePorts(DataRow drSelectedArticle)
		{
			// Collects ports whose text is non-empty; DBNull gives an empty string, so a row with
			// F1 = x and F2 empty yields just F1.
			List<string> availablePorts = new List<string>();

            if (drSelectedArticle["F1"] != null && drSelectedArticle["F1"].ToString().Length > 0)
                availablePorts.Add("F1");

            if (drSelectedArticle["F2"] != null && drSelectedArticle["F2"].ToString().Length > 0)
                availablePorts.Add("F2");

            if (drSelectedArticle["F3"] != null && drSelectedArticle["F3"].ToString().Length > 0)
                availablePorts.Add("F3");

            if (drSelectedArticle["F4"] != null && drSelectedArticle["F4"].ToString().Length > 0)
                availablePorts.Add("F4");

            if (drSelectedArticle["F5"] != null && drSelectedArticle["F5"].ToString().Length > 0)
                availablePorts.Add("F5");

            if (drSelectedArticle["F6"] != null && drSelectedArticle["F6"].ToString().Length > 0)
                availablePorts.Add("F6");

            if (drSelectedArticle["P1"] != null && drSelectedArticle["P1"].ToString().Length > 0)
                availablePorts.Add("P1");

            if (drSelectedArticle["P2"] != null && drSelectedArticle["P2"].ToString().Length > 0)
                availablePorts.Add("P2");

            if (drSelectedArticle["P3"] != null && drSelectedArticle["P3"].ToString().Length > 0)
                availablePorts.Add("P3");

            if (drSelectedArticle["P4"] != null && drSelectedArticle["P4"].ToString().Length > 0)
                availablePorts.Add("P4");

            if (drSelectedArticle["P5"] != null && drSelectedArticle["P5"].ToString().Length > 0)
                availablePorts.Add("P5");

            if (drSelectedArticle["P6"] != null && drSelectedArticle["P6"].ToString().Length > 0)
                availablePorts.Add("P6");
			
			portFlowInfoConfiguration1.PortsAvailableForCurrentArt = availablePorts;
		}
		
		/// <summary>
		/// Function for merging port configuration information for the current CBE article.
		/// </summary>
		/// <param name="sPortValue"></param>
		/// <returns></returns>
		private string MergePortConfigValue(string sPortValue)
		{
			// Prefixes a colon and space to non-empty text: 12 becomes ": 12" and an empty string
			// stays empty.
			string sTemp = sPortValue.Trim();
			if (sPortValue.Length > 0)
			{
				sTemp = ": " + sPortValue;
			}
			return sTemp;
		}

		/// <summary>
		/// Sets the connections tables values.
		/// </summary>
		private void SetConnectionData(DataRow[] dr, DataTable conns)
		{
			// Twelve slots per detail: indexes 0 to 5 hold F1 to F6 and 6 to 11 hold P1 to P6,
			// matching connection grid columns 1 to 12.
			string[] artnosF = { "", "", "", "", "", "", "", "", "", "", "", "" };
			string[] shortDescsF = { "", "", "", "", "", "", "", "", "", "", "", "" };
			string[] heightsF = { "", "", "", "", "", "", "", "", "", "", "", "" };
			string[] materialsF = { "", "", "", "", "", "", "", "", "", "", "", "" };

			DataRow[] conn;

			string[] fValues = new string[6];
			string[] pValues = new string[6];
			string[] fDenominations = new string[6];
			string[] pDenominations = new string[6];

			// initialize the table where we configure the ports
			int j = 0;
			// Pass 1 reads the F ports and pass 2 the P ports, while j runs across all twelve
			// slots.
			for (int i = 1; i <= 2; i++)
			{
				string Type = i == 1 ? "F" : "P";
				for (int y = 1; y <= 6; y++)
				{
					string val = dr[0][Type + y.ToString()].ToString();

					artnosF[j] = val;
					if (Type == "F")
					{
						fValues[y - 1] = val;
					}
					else
					{
						pValues[y - 1] = val;
					}

					// Only values that parse as integers are looked up in Connections; any other
					// text is shown as the article number with no further details.
					if (!string.IsNullOrEmpty(val) && this.IsNumeric(val))
					{
						conn = conns.Select("ArtNo='" + val + "'");
						if (conn.Length > 0 && conn[0].ItemArray.Length > 0)
						{
							shortDescsF[j] = conn[0]["ShortDesc"].ToString();
							if (Type == "F")
							{
								fDenominations[y - 1] = conn[0]["Denomination"].ToString();
							}
							else
							{
								pDenominations[y - 1] = conn[0]["Denomination"].ToString();
							}
							// Material codes S4, SS and CS become display texts; any other code
							// leaves the cell empty.
							switch (conn[0]["Material"].ToString())
							{
								case "S4":
									materialsF[j] = "304";
									break;
								case "SS":
									materialsF[j] = "316";
									break;
								case "CS":
									materialsF[j] = "Carbon Steel";
									break;
							}

							heightsF[j] = conn[0]["Height"].ToString();
						}
					}
					j++;
				}
			}

			// FValue and PValue keep the raw port values for cPortConfigInfoForPS; FDesc and PDesc
			// keep the full Denomination, while the grid shows ShortDesc.
			SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.FValue = fValues;
			SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.PValue = pValues;
			SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.FDesc = fDenominations;
			SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.PDesc = pDenominations;

			// initialize the table where we populate the values
			DataTable tblTemp = new DataTable();
			DataColumn dc = new DataColumn("PortInfo", System.Type.GetType("System.String"));      
			tblTemp.Columns.Add(dc);            
			for (int i = 1; i <= 2; i++)
			{
				string Type = i == 1 ? "F" : "P";
				for (int y = 1; y <= 6; y++)
				{
					dc = new DataColumn(Type + y, System.Type.GetType("System.String"));
					tblTemp.Columns.Add(dc);
				}
			}
			
			int m = 0;
			for (int k = 0; k < 4; k++)
			{
				DataRow drNew = tblTemp.NewRow();
				for (int l = 0; l < 13; l++)
				{
					switch (m)
					{
						case 0:
							if (l == 0)
							{
								// Only the first label is translated; the others are fixed texts.
								drNew[l] = FormTranslator.Translate("SELDALIX.SSP.Text.ArtNo",Properties.Settings.Default.WorkingLanguage,"Art. No.");
							}
							else								
							{
								drNew[l] = artnosF[l - 1];
							}
							break;
						case 1:
							if (l == 0)
								drNew[l] = "Denomination";
							else
								drNew[l] = shortDescsF[l - 1];
							break;
						case 2:
							if (l == 0)
								drNew[l] = "Height (mm)";
							else
								drNew[l] = heightsF[l - 1];
							break;
						case 3:
							if (l == 0)
								drNew[l] = "Material";
							else
								drNew[l] = materialsF[l - 1];
							break;
					}
				}
				
				tblTemp.Rows.Add(drNew);
				m = m + 1;
			}
            
			// Copies by position into the grid, using each value as its tooltip; cell tooltips
			// show only while the control is enabled.
			for (int a = 0; a < 4; a++)
			{
				for (int b = 0; b <= 12; b++)
				{
					dgvConnectionData.Rows[a].Cells[b].Value = tblTemp.Rows[a][b].ToString();
					dgvConnectionData.ShowCellToolTips = this.Enabled;
					dgvConnectionData.Rows[a].Cells[b].ToolTipText = tblTemp.Rows[a][b].ToString();
				}
			}
			dgvConnectionData.ReadOnly = true;
			
			// Styles the top-left label cell so it keeps the label look when selected.
			dgvConnectionData[0, 0].Style = new DataGridViewCellStyle{ 
				SelectionBackColor = SystemColors.Control, 
				SelectionForeColor = Color.Black,
				BackColor = SystemColors.Control, 
				Font = new Font("Tahoma", 8f, FontStyle.Bold),
				ForeColor = Color.Black
			};
		}

		#region CBE Article Related Methods

		/// <summary>
		/// from the data rows we generate the string to show in the estimated costs form
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		private string GetDescriptionFromXPC(DataRow[] dr)
		{
			// Builds type, size and subtype, then /, execution, -, material or SC when empty, -,
			// pressure or S when empty. With type T, size 10 and every other field empty the
			// result is T10/-SC-S.
			StringBuilder sbDescription = new StringBuilder();
			sbDescription.Append(dr[0]["XpcType"].ToString());
			sbDescription.Append(dr[0]["XpcSize"].ToString());
			sbDescription.Append(dr[0]["XpcSubType"].ToString());
			sbDescription.Append("/");
			if (dr[0]["XpcExecution"].ToString().Length > 0)
			{
				sbDescription.Append(dr[0]["XpcExecution"].ToString());
			}
			sbDescription.Append("-");
			
			if (dr[0]["XpcMaterial"].ToString().Length > 0)
			{
				sbDescription.Append(dr[0]["XpcMaterial"].ToString());
			}
			else
			{
				sbDescription.Append("SC");
			}
			sbDescription.Append("-");
			
			if (dr[0]["XpcPressure"].ToString().Length > 0)
			{
				sbDescription.Append(dr[0]["XpcPressure"].ToString());
			}
			else
			{
				sbDescription.Append("S");
			}

			return sbDescription.ToString();
		}

		#endregion

		internal void ClearData()
        {
            // Unbinds and then replaces the grid, so the control shows a fresh empty grid and
            // dgvAN points at the new instance.
            dgvAN.DataSource = null;
            AddEmptyDatagrid();
            dgvAN.Refresh();
        }

        private void Calculation_Articles_Layout(object sender, LayoutEventArgs e)
        {

        }

		/// <summary>
		/// With false, only the row at RowSelected is marked; with true, every row whose BaseArtNo
		/// equals m_sSelBasicArtNo is marked and selected, so several warehouse rows of one article
		/// can all show a mark. Tag mirrors Value in both paths.
		/// </summary>
		private void DrawAllRadiobuttons(bool preSelected)
		{
			if (dgvAN.Rows.Count != 0)
			{
                for (int i = 0; i < this.dgvAN.Rows.Count; i++)
                {
                    if (!preSelected)
                    {
                        if (i == RowSelected)
                        {
                            dgvAN["Select", i].Value = true;
                            dgvAN["Select", i].Tag = true;
                        }
                        else
                        {
                            dgvAN["Select", i].Value = false;
                            dgvAN["Select", i].Tag = false;
                        }
                    }
                    else {
                        foreach (DataGridViewRow dgr in this.dgvAN.Rows)
					    {
                            if (dgr.Cells["BaseArtNo"].Value.ToString().Equals(m_sSelBasicArtNo))
						    {
                                dgvAN["Select", dgr.Index].Value = true;
                                dgvAN["Select", dgr.Index].Tag = true;
							    dgr.Selected = true;
						    }
						    else
						    {
                                dgvAN["Select", dgr.Index].Value = false;
                                dgvAN["Select", dgr.Index].Tag = false;
                            }
					    }
                    }
				}
				dgvAN.Refresh();
			}
		}

		private void listView1_Resize(object sender, EventArgs e)
		{

		}


        #region Designer Code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imgProductSelector;
		private System.Windows.Forms.ContextMenuStrip ExportMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private FormTranslator formTranslator1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel pContentArticles;
		private System.Windows.Forms.DataGridView dgvConnectionData;
		private SELDALIX.SSP.UserControls.ProductSelector.PortFlowInfoConfiguration portFlowInfoConfiguration1;
		public Calculation_Accessories calculation_Accessories1;

		/// <summary>
		/// Cleanup code
		/// </summary>
		/// <remarks>
		/// Release any used memmory or resource here please
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			// components owns the image list, menu strip and translator created in
			// InitializeComponent; child controls are disposed by the base call.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Calculation_Articles));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.imgProductSelector = new System.Windows.Forms.ImageList(this.components);
			this.ExportMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.portFlowInfoConfiguration1 = new SELDALIX.SSP.UserControls.ProductSelector.PortFlowInfoConfiguration();
			this.pContentArticles = new System.Windows.Forms.Panel();
			this.dgvConnectionData = new System.Windows.Forms.DataGridView();
			this.formTranslator1 = new FormTranslator(this.components);
			this.calculation_Accessories1 = new Calculation_Accessories();
			this.ExportMenuStrip.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvConnectionData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
			this.SuspendLayout();
			// 
			// imgProductSelector
			// 
			this.imgProductSelector.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgProductSelector.ImageStream")));
			this.imgProductSelector.TransparentColor = System.Drawing.Color.Transparent;
			this.imgProductSelector.Images.SetKeyName(0, "Stock_Green.png");
			this.imgProductSelector.Images.SetKeyName(1, "Stock_Grey.png");
			this.imgProductSelector.Images.SetKeyName(2, "Stock_Yellow.png");
			// 
			// ExportMenuStrip
			// 
			this.ExportMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1});
			this.ExportMenuStrip.Name = "columnsMenuStrip";
			this.ExportMenuStrip.Size = new System.Drawing.Size(145, 26);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
			this.toolStripMenuItem1.Text = "Export to SDF";
			this.formTranslator1.SetTranslate(this.toolStripMenuItem1, true);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 59F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41F));
			this.tableLayoutPanel1.Controls.Add(this.portFlowInfoConfiguration1, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.pContentArticles, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.dgvConnectionData, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(960, 411);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// portFlowInfoConfiguration1
			// 
			this.portFlowInfoConfiguration1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.portFlowInfoConfiguration1.CalculationType = null;
			SELDALIX.SSP.UserControls.ProductSelector.PortFlowInfoConfiguration.dicPortConfigInfoForPS = null;
			this.portFlowInfoConfiguration1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.portFlowInfoConfiguration1.DualType = SELDALIX.SSP.Filters.StandardSizes.DualTypes.None;
			this.portFlowInfoConfiguration1.F1Denomination = null;
			this.portFlowInfoConfiguration1.F2Denomination = null;
			this.portFlowInfoConfiguration1.F3Denomination = null;
			this.portFlowInfoConfiguration1.F4Denomination = null;
			this.portFlowInfoConfiguration1.F5Denomination = null;
			this.portFlowInfoConfiguration1.F6Denomination = null;
			this.portFlowInfoConfiguration1.HEModelName = null;
			this.portFlowInfoConfiguration1.IsCounterCurrent = false;
			this.portFlowInfoConfiguration1.ISCrossFlow = false;
			this.portFlowInfoConfiguration1.IsPortSwitch = false;
			this.portFlowInfoConfiguration1.LabelFSideBottomLeft = null;
			this.portFlowInfoConfiguration1.LabelFSideBottomRight = null;
			this.portFlowInfoConfiguration1.LabelFSideDualDown = null;
			this.portFlowInfoConfiguration1.LabelFSideDualUp = null;
			this.portFlowInfoConfiguration1.LabelFSideTopLeft = null;
			this.portFlowInfoConfiguration1.LabelFSideTopRight = null;
			this.portFlowInfoConfiguration1.LabelPSideBottomLeft = null;
			this.portFlowInfoConfiguration1.LabelPSideBottomRight = null;
			this.portFlowInfoConfiguration1.LabelPSideDualDown = null;
			this.portFlowInfoConfiguration1.LabelPSideDualUp = null;
			this.portFlowInfoConfiguration1.LabelPSideTopLeft = null;
			this.portFlowInfoConfiguration1.LabelPSideTopRight = null;
			this.portFlowInfoConfiguration1.Location = new System.Drawing.Point(569, 3);
			this.portFlowInfoConfiguration1.Name = "portFlowInfoConfiguration1";
			this.portFlowInfoConfiguration1.P1Denomination = null;
			this.portFlowInfoConfiguration1.P2Denomination = null;
			this.portFlowInfoConfiguration1.P3Denomination = null;
			this.portFlowInfoConfiguration1.P4Denomination = null;
			this.portFlowInfoConfiguration1.P5Denomination = null;
			this.portFlowInfoConfiguration1.P6Denomination = null;
			this.portFlowInfoConfiguration1.PortsAvailableForCurrentArt = null;
			this.portFlowInfoConfiguration1.Side1InLetTemp = null;
			this.portFlowInfoConfiguration1.Side1InLetUnitType = null;
			this.portFlowInfoConfiguration1.Side1OutLetTemp = null;
			this.portFlowInfoConfiguration1.Side1OutLetUnitType = null;
			this.portFlowInfoConfiguration1.Side2InLetTemp = null;
			this.portFlowInfoConfiguration1.Side2InLetUnitType = null;
			this.portFlowInfoConfiguration1.Side2OutLetTemp = null;
			this.portFlowInfoConfiguration1.Side2OutLetUnitType = null;
			this.portFlowInfoConfiguration1.Size = new System.Drawing.Size(388, 302);
			this.portFlowInfoConfiguration1.TabIndex = 7;
			// 
			// pContentArticles
			// 
			this.pContentArticles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pContentArticles.Location = new System.Drawing.Point(3, 3);
			this.pContentArticles.MaximumSize = new System.Drawing.Size(600, 0);
			this.pContentArticles.MinimumSize = new System.Drawing.Size(500, 0);
			this.pContentArticles.Name = "pContentArticles";
			this.pContentArticles.Size = new System.Drawing.Size(560, 302);
			this.pContentArticles.TabIndex = 3;
			// 
			// dgvConnectionData
			// 
			this.dgvConnectionData.AllowUserToAddRows = false;
			this.dgvConnectionData.AllowUserToDeleteRows = false;
			this.dgvConnectionData.AllowUserToResizeColumns = false;
			this.dgvConnectionData.AllowUserToResizeRows = false;
			this.dgvConnectionData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvConnectionData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dgvConnectionData.BackgroundColor = System.Drawing.SystemColors.ControlLight;
			this.dgvConnectionData.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvConnectionData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvConnectionData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.tableLayoutPanel1.SetColumnSpan(this.dgvConnectionData, 2);
			this.dgvConnectionData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvConnectionData.GridColor = System.Drawing.SystemColors.ControlLight;
			this.dgvConnectionData.Location = new System.Drawing.Point(3, 311);
			this.dgvConnectionData.MultiSelect = false;
			this.dgvConnectionData.Name = "dgvConnectionData";
			this.dgvConnectionData.ReadOnly = true;
			this.dgvConnectionData.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dgvConnectionData.RowHeadersVisible = false;
			this.dgvConnectionData.RowHeadersWidth = 100;
			this.dgvConnectionData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvConnectionData.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.dgvConnectionData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
			this.dgvConnectionData.ShowEditingIcon = false;
			this.dgvConnectionData.Size = new System.Drawing.Size(954, 97);
			this.dgvConnectionData.TabIndex = 5;
			this.formTranslator1.SetTranslate(this.dgvConnectionData, true);
			// 
			// formTranslator1
			// 
			this.formTranslator1.Namespace = "SELDALIX.SSP.Calculation_Articles";
			// 
			// calculation_Accessories1
			// 
			this.calculation_Accessories1.BackColor = System.Drawing.Color.Transparent;
			this.calculation_Accessories1.Location = new System.Drawing.Point(0, 0);
			this.calculation_Accessories1.Name = "calculation_Accessories1";
			this.calculation_Accessories1.SelectedListMiscAcc = null;
			this.calculation_Accessories1.Size = new System.Drawing.Size(691, 325);
			this.calculation_Accessories1.TabIndex = 0;
			// 
			// Calculation_Articles
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "Calculation_Articles";
			this.Size = new System.Drawing.Size(960, 411);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.Calculation_Articles_Layout);
			this.ExportMenuStrip.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvConnectionData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}//class

}//namespace
