using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls.ExpandableGridView;
using SELDALIX.SSP.UserControls.ProductSelector;
using SELDALIX.SSP.Utilities.ProductBasket;

namespace SELDALIX.SSP.UserControls
{
    /// <summary>
    /// The product basket as the Product Browser shows it: one row per basket entry (a system's
    /// products below it) and the miscellaneous accessories. An entry's article can be chosen in the
    /// product selector, the entry deleted (written when the browser closes), quoted, or its
    /// drawing ordered. Also holds the product data the product selector, basket export and quotes
    /// share.
    /// </summary>
    public class Calculation_Basket : UserControl
    {
        public delegate void OnChangeInProductsHandler(object sender, EventArgs e);
        public event OnChangeInProductsHandler OnChangeInProducts;
        /// <summary>
        /// The handler receives the ProductIndex of the selected entry, not its row index.
        /// </summary>
        public delegate void StartQuoteHandler(object sender, EventArgs e, int ProductIndex);
        public event StartQuoteHandler StartQuote;

        /// <summary>
        /// These are static, so every instance, the product selector, basket export and quotes all
        /// share one copy.
        /// </summary>
        private static ProductData m_ProductData = new ProductData();
        private static ProductData m_ProductDataBackup;
        private static SystemData m_SystemData = new SystemData();

        private string m_Email;
        /// <summary>
        /// -1 means no selection is waiting to be re-applied.
        /// </summary>
        private int m_SelectedOnShow = -1;

        public TreeGridView tvgvProducts;
        public TreeGridView tvgvAccessories;
        private Label lblProducts;
        private Label lblAccessories;
        private FlowLayoutPanel pButtons;
        private Button btnSelectArticle;
        private Button btnDelete;
        private Button btnQuote;
        private Button btnOrderDrawing;

        public Calculation_Basket()
        {
            InitializeComponent();
            LoadBasket();
            // Mono's grid moves the current cell to the first row when its form is created, so
            // the entry SelectCalculatedResult chose is selected again once the grid shows.
            tvgvProducts.VisibleChanged += delegate
            {
                // The basket may have been reloaded with fewer rows since, hence the bounds check.
                // Resetting to -1 makes the re-selection happen on one show only.
                if (m_SelectedOnShow >= 0 && m_SelectedOnShow < tvgvProducts.Rows.Count)
                    tvgvProducts.CurrentCell = tvgvProducts.Rows[m_SelectedOnShow].Cells[0];
                m_SelectedOnShow = -1;
            };
        }

        /// <summary>
        /// The product the product selector, basket export and quotes work on.
        /// </summary>
        internal static ProductData ProductData
        {
            get { return m_ProductData; }
            set { m_ProductData = value; }
        }

        /// <summary>
        /// ProductData as it was when the Product Browser opened.
        /// </summary>
        internal static ProductData ProductDataBackup
        {
            get { return m_ProductDataBackup; }
            set { m_ProductDataBackup = value; }
        }

        /// <summary>
        /// The products of the system (application) result being exported or quoted.
        /// </summary>
        internal static SystemData SystemData
        {
            get { return m_SystemData; }
            set { m_SystemData = value; }
        }

        /// <summary>
        /// The user's e-mail address, to which ordered drawings go.
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// Reads the basket again and selects its newest entry, the result just added.
        /// </summary>
        public void SelectCalculatedResult()
        {
            ProductBasketDataBase.ReadPBSdfData();
            LoadBasket();
            int newest = -1;
            foreach (TreeGridNode node in tvgvProducts.Nodes)
            {
                // This keeps the top-level node with the highest ProductIndex. For indexes 3, 7
                // and 5, the node of 7 is chosen.
                if (newest < 0 || ProductIndexOf(node) > ProductIndexOf(tvgvProducts.GetNodeForRow(newest)))
                    newest = node.Index;
            }
            if (newest >= 0)
                tvgvProducts.CurrentCell = tvgvProducts.Rows[newest].Cells[0];
            // The choice is kept so the VisibleChanged handler can set it again after the grid
            // resets its current cell.
            m_SelectedOnShow = newest;
        }

        /// <summary>
        /// Puts the cursor on the first entry.
        /// </summary>
        public void SelectFirstArticle()
        {
            if (tvgvProducts.Rows.Count > 0)
                tvgvProducts.CurrentCell = tvgvProducts.Rows[0].Cells[0];
        }

        /// <summary>
        /// Fills the grids from the basket data (ProductBasketDataBase.SDFData and NAAccessData);
        /// entries the user deleted are left out. A row's Tag is { ProductIndex, CBEGroup, unit },
        /// unit "TwoStage" for a system's second product, else "Default".
        /// </summary>
        private void LoadBasket()
        {
            DataTable products = new DataTable("Products");
            DataColumn product = products.Columns.Add("Product", typeof(string));
            product.ExtendedProperties["ColumnType"] = "TreeColumn";
            product.Caption = Translate("Product", "Product");
            products.Columns.Add("ArtNo", typeof(string)).Caption = Translate("ArtNo", "Art. No");
            products.Columns.Add("Plates", typeof(string)).Caption = Translate("Plates", "Plates");
            products.Columns.Add("Quantity", typeof(string)).Caption = Translate("Quantity", "Quantity");
            products.Columns.Add("ID", typeof(string));
            products.Columns.Add("ParentID", typeof(string));
            products.Columns.Add("Tag", typeof(object));

            int productInSystem = 0;
            foreach (DataRow row in ProductBasketDataBase.SDFData.Rows)
            {
                // Deleted entries remain in SDFData until it is written, so they are only hidden
                // here.
                if (row["UserAction"].ToString() == "Delete")
                    continue;
                string index = row["ProductIndex"].ToString();
                string group = row["CBEGroup"].ToString();
                // The basket stores "null" for a missing article number, and it is shown blank.
                string artNo = row["ArtNo"].ToString() == "null" ? string.Empty : row["ArtNo"].ToString();
                // Group "null" marks a single product. It gets one top-level row whose ID and
                // ParentID are both its ProductIndex.
                if (group == "null")
                {
                    products.Rows.Add(row["ArtDesc"], artNo, row["Plates1"], row["Quantity"], index, index, new string[] { index, group, "Default" });
                    continue;
                }
                // A system's first row adds a header row holding the group name and
                // System_Quantity. productInSystem resets only here, so the rows of one system
                // must follow each other in SDFData.
                if (products.Select("ID = '" + index + "'").Length == 0)
                {
                    products.Rows.Add(group, string.Empty, string.Empty, row["System_Quantity"], index, index, new string[] { index, group, "Default" });
                    productInSystem = 0;
                }
                // Product rows get IDs index/n under the header. For index 4 that is "4", then
                // "4/0" and "4/1", and only "4/1" is tagged TwoStage.
                products.Rows.Add(row["ArtDesc"], artNo, row["Plates1"], row["Quantity"], index + "/" + productInSystem, index,
                    new string[] { index, group, productInSystem == 0 ? "Default" : "TwoStage" });
                productInSystem++;
            }
            // Clearing first lets each reload build the columns anew from the table.
            tvgvProducts.Columns.Clear();
            tvgvProducts.LoadDataTable(products);
            // ID and ParentID only build the tree and are not for display.
            tvgvProducts.Columns["ID"].Visible = false;
            tvgvProducts.Columns["ParentID"].Visible = false;

            DataTable accessories = new DataTable("Accessories");
            accessories.Columns.Add("cArtNoAcc", typeof(string)).Caption = Translate("ArtNo", "Art. No");
            accessories.Columns.Add("cDenominationAcc", typeof(string)).Caption = Translate("Denomination", "Denomination");
            accessories.Columns.Add("cQuantityAcc", typeof(string)).Caption = Translate("Quantity", "Quantity");
            foreach (DataRow row in ProductBasketDataBase.NAAccessData.Rows)
                accessories.Rows.Add(row["AccessArticleNo"], row["Denomination"], row["Quantity"]);
            tvgvAccessories.Columns.Clear();
            tvgvAccessories.LoadDataTable(accessories);
        }

        private static int ProductIndexOf(DataGridViewRow row)
        {
            // The Tag must be the string[] LoadBasket set, with a numeric ProductIndex first. Any
            // other content makes the conversion throw.
            return Convert.ToInt32(((string[])row.Tag)[0]);
        }

        private static string Translate(string name, string defaultText)
        {
            return FormTranslator.Translate("SELDALIX.SSP.UserControls.Calculation_Basket." + name, Settings.Default.WorkingLanguage, defaultText);
        }

        private void ChangeInProducts()
        {
            // The grid is reloaded before the event is raised, so handlers see the changed basket.
            LoadBasket();
            if (OnChangeInProducts != null)
                OnChangeInProducts(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the product selector on the selected entry (a system's product, or a system's first).
        /// </summary>
        private void btnSelectArticle_Click(object sender, EventArgs e)
        {
            if (tvgvProducts.CurrentRow == null)
                return;
            using (ProductSelect productSelect = new ProductSelect())
            {
                // The Tag carries ProductIndex, CBEGroup and unit, which tell the selector which
                // product of a system to edit.
                productSelect.LoadData(tvgvProducts.CurrentRow.Tag);
                productSelect.StartPosition = FormStartPosition.CenterParent;
                if (productSelect.ShowDialog(this) == DialogResult.OK)
                    ChangeInProducts();
            }
        }

        /// <summary>
        /// Marks the selected entry (a whole system) deleted; the basket file loses it when the
        /// browser closes (ProductBasketDataBase.WriteSDFData).
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (tvgvProducts.CurrentRow == null)
                return;
            // Every row with the entry's ProductIndex is marked, so deleting any product of a
            // system deletes the whole system.
            foreach (DataRow row in ProductBasketDataBase.SDFData.Select("ProductIndex='" + ProductIndexOf(tvgvProducts.CurrentRow) + "'"))
                row["UserAction"] = "Delete";
            ChangeInProducts();
        }

        private void btnQuote_Click(object sender, EventArgs e)
        {
            if (tvgvProducts.CurrentRow == null)
            {
                MessageBox.Show(Translate("NoProductSelected", "Select a product in the basket first."), "Quote", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // ChangeInProducts rebuilds the grid, so the row position is remembered and restored
            // if it still exists.
            int selected = tvgvProducts.CurrentRow.Index;
            if (StartQuote != null)
                StartQuote(this, e, ProductIndexOf(tvgvProducts.CurrentRow));
            // The quote may have had the product selector complete the entry's article.
            ChangeInProducts();
            if (selected < tvgvProducts.Rows.Count)
                tvgvProducts.CurrentCell = tvgvProducts.Rows[selected].Cells[0];
        }

        /// <summary>
        /// Asks for the drawings of the selected entry (a system: all its products) and opens a mail
        /// to the drawing office with the order.
        /// </summary>
        private void btnOrderDrawing_Click(object sender, EventArgs e)
        {
            if (tvgvProducts.CurrentRow == null)
                return;
            // Clone copies the schema without rows. The extra Note column is printed on each line
            // of the mail.
            DataTable order = ProductBasketDataBase.SDFData.Clone();
            order.Columns.Add("Note", typeof(string));
            foreach (DataRow row in ProductBasketDataBase.SDFData.Select("ProductIndex='" + ProductIndexOf(tvgvProducts.CurrentRow) + "'"))
                order.ImportRow(row);
            using (MailOrderDrawing mailOrder = new MailOrderDrawing(order, m_Email))
            {
                // Cancelling the dialog sends nothing.
                if (mailOrder.ShowDialog(this) != DialogResult.OK)
                    return;
                StringBuilder body = new StringBuilder();
                body.AppendFormat("Drawings ({0}) to: {1}\r\n", mailOrder.CadFormat, mailOrder.MailAdress);
                foreach (DataRow row in order.Rows)
                    body.AppendFormat("{0} {1} [Plates={2}] {3}\r\n", row["ArtNo"], row["ArtDesc"], row["Plates1"], row["Note"]);
                // Subject and body are escaped so spaces and line breaks survive inside the mailto
                // URI, which is handed to the default mail program.
                Process.Start(string.Format("mailto:drawings@orders.example?subject={0}&body={1}",
                    Uri.EscapeDataString("Drawing order"), Uri.EscapeDataString(body.ToString())));
            }
        }

        private void InitializeComponent()
        {
            this.lblProducts = new Label();
            this.tvgvProducts = new TreeGridView();
            this.lblAccessories = new Label();
            this.tvgvAccessories = new TreeGridView();
            this.pButtons = new FlowLayoutPanel();
            this.btnSelectArticle = new Button();
            this.btnDelete = new Button();
            this.btnQuote = new Button();
            this.btnOrderDrawing = new Button();
            this.SuspendLayout();
            // 
            // lblProducts
            // 
            this.lblProducts.Dock = DockStyle.Top;
            this.lblProducts.Height = 20;
            this.lblProducts.Text = Translate("lblProducts", "Products");
            // 
            // tvgvProducts
            // 
            this.tvgvProducts.AllowUserToAddRows = false;
            this.tvgvProducts.AllowUserToDeleteRows = false;
            this.tvgvProducts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.tvgvProducts.BackgroundColor = SystemColors.Window;
            this.tvgvProducts.Dock = DockStyle.Fill;
            this.tvgvProducts.MultiSelect = false;
            this.tvgvProducts.Name = "tvgvProducts";
            this.tvgvProducts.ReadOnly = true;
            this.tvgvProducts.RowHeadersVisible = false;
            this.tvgvProducts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // lblAccessories
            // 
            this.lblAccessories.Dock = DockStyle.Bottom;
            this.lblAccessories.Height = 20;
            this.lblAccessories.Text = Translate("lblAccessories", "Miscellaneous accessories");
            // 
            // tvgvAccessories
            // 
            this.tvgvAccessories.AllowUserToAddRows = false;
            this.tvgvAccessories.AllowUserToDeleteRows = false;
            this.tvgvAccessories.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.tvgvAccessories.BackgroundColor = SystemColors.Window;
            this.tvgvAccessories.Dock = DockStyle.Bottom;
            this.tvgvAccessories.Height = 130;
            this.tvgvAccessories.Name = "tvgvAccessories";
            this.tvgvAccessories.ReadOnly = true;
            this.tvgvAccessories.RowHeadersVisible = false;
            // 
            // pButtons
            // 
            this.pButtons.Controls.AddRange(new Control[] { this.btnOrderDrawing, this.btnQuote, this.btnDelete, this.btnSelectArticle });
            this.pButtons.Dock = DockStyle.Bottom;
            this.pButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pButtons.Height = 32;
            this.pButtons.Name = "pButtons";
            // 
            // buttons
            // 
            this.btnSelectArticle.Size = new Size(110, 23);
            this.btnSelectArticle.Text = Translate("btnSelectArticle", "Select article...");
            this.btnSelectArticle.Click += new EventHandler(this.btnSelectArticle_Click);
            this.btnDelete.Size = new Size(110, 23);
            this.btnDelete.Text = Translate("btnDelete", "Delete");
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnQuote.Size = new Size(110, 23);
            this.btnQuote.Text = Translate("btnQuote", "Quote...");
            this.btnQuote.Click += new EventHandler(this.btnQuote_Click);
            this.btnOrderDrawing.Size = new Size(110, 23);
            this.btnOrderDrawing.Text = Translate("btnOrderDrawing", "Order drawing...");
            this.btnOrderDrawing.Click += new EventHandler(this.btnOrderDrawing_Click);
            // 
            // Calculation_Basket
            // 
            this.Controls.Add(this.tvgvProducts);
            this.Controls.Add(this.lblProducts);
            this.Controls.Add(this.lblAccessories);
            this.Controls.Add(this.tvgvAccessories);
            this.Controls.Add(this.pButtons);
            this.Name = "Calculation_Basket";
            this.Size = new Size(657, 545);
            this.ResumeLayout(false);
        }
    }
}
