/*
 * A fixed-size product browser form that wraps a single Calculation_Basket control docked to fill
 * it. It re-raises the basket's change and quote events to its own subscribers and passes Email
 * and selection calls straight through to the basket. On Load it backs up the basket's static
 * ProductData; on close it writes the basket database to its file and then puts ProductData back
 * from that backup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Forms;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.Utilities.ProductBasket;

namespace SELDALIX.SSP.Dialogs
{
    /// <summary>
    /// Form Product
    /// </summary>
    public class Products : Form
    {
        public delegate void OnChangeInProductsHandler(object sender, EventArgs e);
        public event OnChangeInProductsHandler OnChangeInProducts;
        //-----Start quote-----
        public delegate void StartQuoteHandler(object sender, EventArgs e, int ProductIndex);
        public event StartQuoteHandler StartQuote;

        private IContainer components;
        private FormTranslator formTranslator1;
        private Calculation_Basket calculation_Basket1;

        private Font m_TextFont = new Font("Microsoft Sans Serif", 8.25f);

        private XmlDocument xmlDoc = new XmlDocument();

        /// <summary>
        /// Constructor.
        /// </summary>
        public Products()
        {
            // The control setup and event hookups run only outside design mode.
            if (!DesignMode)
            {
                InitializeComponent();
                calculation_Basket1.OnChangeInProducts += new SELDALIX.SSP.UserControls.Calculation_Basket.OnChangeInProductsHandler(calculation_Basket1_OnChangeInProducts);
                calculation_Basket1.StartQuote += new SELDALIX.SSP.UserControls.Calculation_Basket.StartQuoteHandler(calculation_Basket1_StartQuote);
            }
        }

        /// <summary>
        /// Passes on the basket's own sender and product index unchanged.
        /// </summary>
        private void calculation_Basket1_StartQuote(object sender, EventArgs e, int ProductIndex)
        {
            if (StartQuote != null)
            {
                StartQuote(sender, e, ProductIndex);
            }
        }

        /// <summary>
        /// Select the calculated result 
        /// </summary>
        public void SelectQuotedResult()
        {
            calculation_Basket1.SelectCalculatedResult();
        }

        

        /// <summary>
        /// Unlike StartQuote, this re-raises with the form as sender.
        /// </summary>
        void calculation_Basket1_OnChangeInProducts(object sender, EventArgs e)
        {
            if (OnChangeInProducts != null)
            {
                OnChangeInProducts(this, e);
            }
        }

        /// <summary>
        /// The editor email
        /// </summary>
        public string Email
        {
            get { return calculation_Basket1.Email; }
            set { calculation_Basket1.Email = value; }
        }

        /// <summary>
        /// Set cursor on the first article
        /// </summary>
        internal void SelectFirstArticle()
        {
            calculation_Basket1.SelectFirstArticle();
        }


        private void Products_Load(object sender, EventArgs e)
        {
            //Save product data
            Calculation_Basket.ProductDataBackup = Utils.DeepCopy(Calculation_Basket.ProductData);
            // These two members are shared by reference after the deep copy, so backup and live
            // data point to the same objects for them.
            Calculation_Basket.ProductDataBackup.ProdSelDataSet = Calculation_Basket.ProductData.ProdSelDataSet;
            Calculation_Basket.ProductDataBackup.ProdSelCalcResult = Calculation_Basket.ProductData.ProdSelCalcResult;

            //Secret label title
            this.Text += "  (" + Settings.Default.SDFDataPath + ")";
        }

        /// <summary>
        /// The basket database is written first; ProductData is then rebuilt from the backup, with
        /// the same two members again shared by reference.
        /// </summary>
        private void Products_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save product basket DB in sdf file
            ProductBasketDataBase.WriteSDFData();
            //Restore product data
            Calculation_Basket.ProductData = Utils.DeepCopy(Calculation_Basket.ProductDataBackup);
            Calculation_Basket.ProductData.ProdSelDataSet = Calculation_Basket.ProductDataBackup.ProdSelDataSet;
            Calculation_Basket.ProductData.ProdSelCalcResult = Calculation_Basket.ProductDataBackup.ProdSelCalcResult;
        }

        /// <summary>
        /// Static handle returned by GetActiveProductForm; a static field starts out null.
        /// </summary>
        internal static Products m_Product;

        /// <summary>
        /// Returns the active form for the calculation.
        /// </summary>
        /// <returns>A form</returns>
        public static Form GetActiveProductForm()
        {
            return m_Product;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Equal minimum and maximum sizes keep the form at one size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Products));
            this.formTranslator1 = new FormTranslator(this.components);
            this.calculation_Basket1 = new Calculation_Basket();
            ((ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.Dialogs.Products";
            // 
            // calculation_Basket1
            // 
            this.calculation_Basket1.BackColor = Color.Transparent;
            this.calculation_Basket1.Dock = DockStyle.Fill;
            this.calculation_Basket1.Email = null;
            this.calculation_Basket1.Location = new Point(0, 0);
            this.calculation_Basket1.Name = "calculation_Basket1";
            this.calculation_Basket1.Size = new Size(657, 545);
            this.calculation_Basket1.TabIndex = 0;
            // 
            // Products
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(695, 675);
            this.MaximumSize = new Size(717, 705);
            this.MinimumSize = new Size(717, 705);
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Controls.Add(this.calculation_Basket1);
            this.DoubleBuffered = true;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Products";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Product Browser";
            this.formTranslator1.SetTranslate(this, true);
            this.Load += new EventHandler(this.Products_Load);
            this.FormClosed += new FormClosedEventHandler(this.Products_FormClosed);
            ((ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
