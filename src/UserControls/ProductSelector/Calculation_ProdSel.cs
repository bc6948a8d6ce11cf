using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.Utilities.ProductBasket;

namespace SELDALIX.SSP.UserControls.ProductSelector
{
    /// <summary>
    /// The product selector panel: the articles that fit a product (Calculation_Articles, with its
    /// ports) and their accessories. It works on the basket's shared ProductData. Loaded for a
    /// calculated result, OK adds the chosen article to the product basket; loaded for a basket
    /// entry, OK writes the chosen article into that entry.
    /// </summary>
    public class Calculation_ProdSel : UserControl
    {
        private Calculation_Articles calculation_Articles1;
        private Calculation_Accessories calculation_Accessories1;
        private FlowLayoutPanel pButtons;
        private Button btnOk;
        private Button btnCancel;

        private int m_AvailableResult;
        private int m_RowInBasket;
        private int m_RowInSDFData = -1;
        private XmlElement m_CurrentlyAddedProduct;
        /// <summary>
        /// The basket entry's row being edited, or null when a calculated result is loaded.
        /// </summary>
        private DataRow m_SelProductSDF;

        public Calculation_ProdSel()
        {
            InitializeComponent();
            Calculation_Articles.OnArtNoSelected += new Calculation_Articles.OnArtNoSelectedHandler(calculation_Articles1_OnArtNoSelected);
        }

        /// <summary>
        /// Number of articles found by the last load.
        /// </summary>
        public int AvailableResult
        {
            get { return m_AvailableResult; }
            set { m_AvailableResult = value; }
        }

        /// <summary>
        /// ProductIndex of the basket entry the last OK added or wrote.
        /// </summary>
        public int RowInBasket
        {
            get { return m_RowInBasket; }
            set { m_RowInBasket = value; }
        }

        /// <summary>
        /// ProductIndex of the basket entry being edited (-1: none).
        /// </summary>
        public int RowInSDFData
        {
            get { return m_RowInSDFData; }
            set { m_RowInSDFData = value; }
        }

        /// <summary>
        /// The basket's Product (or System) element the last OK added or wrote.
        /// </summary>
        public XmlElement CurrentlyAddedProduct
        {
            get { return m_CurrentlyAddedProduct; }
        }

        /// <summary>
        /// Loads the articles for a calculated result. ProductData's filters (Sel...) and plate count
        /// must be set.
        /// </summary>
        internal void LoadData(CalculationResult calcResult)
        {
            Calculation_Basket.ProductData.ProdSelCalcResult = calcResult;
            Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
            Calculation_Basket.ProductData.MaxAllowedNoOfPlates = calcResult.HeatExchanger.MaxPlates;
            if (Calculation_Basket.ProductData.ExXPC == null)
                Calculation_Basket.ProductData.ExXPC = ((HeatExchangerData)calcResult.UserData).Xpc;
            m_SelProductSDF = null;
            calculation_Articles1.LoadData(GetFilterQuery(), null);
            m_AvailableResult = calculation_Articles1.NrOfRows;
        }

        internal void LoadData(int ProductIndex)
        {
            LoadData(ProductIndex, BPHEUnitType.BPHE_SinglePass);
        }

        /// <summary>
        /// Loads the articles for a basket entry; of a system, the two-stage unit is its second
        /// product. The entry's article is selected.
        /// </summary>
        internal void LoadData(int ProductIndex, BPHEUnitType unitType)
        {
            DataRow[] rows = ProductBasketDataBase.SDFData.Select("ProductIndex='" + ProductIndex + "'");
            m_SelProductSDF = unitType == BPHEUnitType.BPHE_TwoStage && rows.Length > 1 ? rows[1] : rows[0];
            m_RowInSDFData = ProductIndex;

            XmlElement product = (XmlElement)ProductBasketDataBase.GetProduct(ProductIndex);
            XmlElement heatExchanger = (XmlElement)product.SelectSingleNode(".//General/HeatExchanger");
            ProductData data = Calculation_Basket.ProductData;
            data.ProductIndex = ProductIndex.ToString();
            data.ProdSelCalcResult = null;
            data.ProdSelDataSet = Database.GetDatabase().Products;
            data.HEDisplayName = product.GetAttribute("BPHE");
            data.CalculationMethod = product.GetAttribute("CalculationMethod");
            data.CalculationType = product.GetAttribute("CalculationType");
            data.DisplayName = product.GetAttribute("DisplayName");
            data.MaxAllowedNoOfPlates = heatExchanger != null && heatExchanger.HasAttribute("MaxPlates") ? Convert.ToInt32(heatExchanger.GetAttribute("MaxPlates")) : int.MaxValue;
            data.ExXPC = m_SelProductSDF["Type"].ToString();
            data.ExNoOfPlates[0] = Convert.ToInt32(m_SelProductSDF["Plates1"]);
            data.SelWarehouse = m_SelProductSDF["Warehouse"].ToString();

            calculation_Articles1.LoadData(GetFilterQuery(), m_SelProductSDF);
            m_AvailableResult = calculation_Articles1.NrOfRows;
        }

        /// <summary>
        /// The article filter (BaseArticleNumbers_c) from ProductData's XPC selection. "All" and
        /// unset parts match every article.
        /// </summary>
        private static string GetFilterQuery()
        {
            ProductData data = Calculation_Basket.ProductData;
            return string.Format("XpcClass LIKE '{0}*' And XpcType LIKE '{1}*' And XpcSize LIKE '{2}*' And XpcMaterial LIKE '{3}*' " +
                "And XpcSubtype LIKE '{4}*' And XpcExecution LIKE '{5}*' And XpcPressure LIKE '{6}*' ",
                data.SelClass, data.SelType, data.SelSize, data.SelMaterial, data.SelSubType, data.SelExecution, data.SelPressure);
        }

        /// <summary>
        /// A newly selected article offers its accessories; the entry's own are preselected.
        /// </summary>
        private void calculation_Articles1_OnArtNoSelected(object sender, EventArgs e, DataGridViewRow SelectedRow, bool AddToBasket)
        {
            if (sender != calculation_Articles1)
                return;
            string artNo = Calculation_Basket.ProductData.ExBasicArtNo;
            calculation_Accessories1.LoadAvailableAccessoriesData(m_SelProductSDF, null,
                ProductSelectorAccessories.FilterAccessoriesOptionBasedOnArticle(calculation_Articles1.tblBaseArtNoData, artNo), artNo);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            ProductData data = Calculation_Basket.ProductData;
            if (m_SelProductSDF == null)
            {
                m_CurrentlyAddedProduct = ProductExport.GetInstance().ExportToProductBasket(this, data.ProdSelCalcResult, data.ExtraDataForQuote, data.DisplayName);
                if (m_CurrentlyAddedProduct == null)
                    return;
                m_RowInBasket = Convert.ToInt32(m_CurrentlyAddedProduct.GetAttribute("ProductIndex"));
            }
            else
            {
                DataRow row = m_SelProductSDF;
                row["ArtNo"] = data.ExBasicArtNo;
                row["ArtDesc"] = data.Description;
                row["Get_Description"] = data.ExDenom;
                row["Type"] = data.ExXPC;
                row["Warehouse"] = Calculation_Articles.SelectedWarehouse;
                for (int i = 0; i < 6; i++)
                {
                    row["F" + (i + 1)] = data.FValue[i] ?? "null";
                    row["P" + (i + 1)] = data.PValue[i] ?? "null";
                    row["F" + (i + 1) + "Desc"] = data.FDesc[i] ?? "null";
                    row["P" + (i + 1) + "Desc"] = data.PDesc[i] ?? "null";
                }
                DataTable accessories = data.ExAccessories;
                for (int i = 1; i <= 10; i++)
                {
                    row["AddArtNo" + i] = accessories != null && i <= accessories.Rows.Count
                        ? string.Format("{0}/{1}/{2}", accessories.Rows[i - 1]["ArtNo"], accessories.Rows[i - 1]["Drawing"], accessories.Rows[i - 1]["Side"])
                        : "null";
                }
                row["UserAction"] = "Edit";
                ProductExport.GetInstance().CompleteProductInBasket(row, m_RowInSDFData,
                    Array.IndexOf(ProductBasketDataBase.SDFData.Select("ProductIndex='" + m_RowInSDFData + "'"), row));
                m_RowInBasket = m_RowInSDFData;
                m_CurrentlyAddedProduct = (XmlElement)ProductBasketDataBase.GetProduct(m_RowInSDFData);
            }
            ParentForm.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            ParentForm.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Calculation_Articles.OnArtNoSelected -= new Calculation_Articles.OnArtNoSelectedHandler(calculation_Articles1_OnArtNoSelected);
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.calculation_Articles1 = new Calculation_Articles();
            this.calculation_Accessories1 = this.calculation_Articles1.calculation_Accessories1;
            this.pButtons = new FlowLayoutPanel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.pButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // calculation_Articles1
            // 
            this.calculation_Articles1.Dock = DockStyle.Top;
            this.calculation_Articles1.Name = "calculation_Articles1";
            this.calculation_Articles1.Size = new Size(990, 411);
            // 
            // calculation_Accessories1
            // 
            this.calculation_Accessories1.Dock = DockStyle.Fill;
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.btnCancel);
            this.pButtons.Controls.Add(this.btnOk);
            this.pButtons.Dock = DockStyle.Bottom;
            this.pButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pButtons.Name = "pButtons";
            this.pButtons.Size = new Size(990, 32);
            // 
            // btnOk
            // 
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(100, 23);
            this.btnOk.Text = FormTranslator.Translate("SELDALIX.SSP.UserControls.Calculation_ProdSel.btnOk", Settings.Default.WorkingLanguage, "Add to basket");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(100, 23);
            this.btnCancel.Text = FormTranslator.Translate("SELDALIX.SSP.UserControls.Calculation_ProdSel.btnCancel", Settings.Default.WorkingLanguage, "Cancel");
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // Calculation_ProdSel
            // 
            this.Controls.Add(this.calculation_Accessories1);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.calculation_Articles1);
            this.Name = "Calculation_ProdSel";
            this.Size = new Size(990, 563);
            this.pButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

namespace SELDALIX.SSP
{
    /// <summary>
    /// Accessory options of the product selector's articles.
    /// </summary>
    internal static class ProductSelectorAccessories
    {
        /// <summary>
        /// The accessories configured for a listed article (Accessories rows whose BasicArtNo is
        /// the article), one per row in the column Options. Empty when the article is not listed.
        /// </summary>
        internal static DataTable FilterAccessoriesOptionBasedOnArticle(DataTable articles, string artNo)
        {
            DataTable options = new DataTable("AccessoriesOptions");
            options.Columns.Add("Options", typeof(string));
            if (articles.Select("BaseArtNo = '" + artNo + "'").Length == 0)
                return options;
            foreach (DataRow accessory in Database.GetDatabase().Products.Tables["Accessories"].Select("BasicArtNo = '" + artNo + "'"))
                options.Rows.Add(accessory["ArtNo"].ToString());
            return options;
        }
    }
}
