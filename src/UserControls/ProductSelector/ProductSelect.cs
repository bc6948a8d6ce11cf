/*
 * Provides a fixed-size "Product Selector" dialog whose client area is filled by one
 * Calculation_ProdSel control. Its properties and LoadData overloads pass reads, writes and load
 * requests straight through to that control. The control is created only in InitializeComponent,
 * which the constructor skips when DesignMode is true, so every member here relies on that call
 * having run.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace SELDALIX.SSP.UserControls.ProductSelector
{
    public class ProductSelect : Form
    {
        private short m_RowInBasket = 0;
        private System.ComponentModel.IContainer components;
        internal Calculation_ProdSel calculation_ProdSel1;

        public ProductSelect()
        {
            if (!DesignMode) InitializeComponent();
        }

        public Int32 AvailableResults
        {
            get { return this.calculation_ProdSel1.AvailableResult; }
        }

        public Int32 RowInBasket
        {
            get { return this.calculation_ProdSel1.RowInBasket; }
            set { this.calculation_ProdSel1.RowInBasket = value; }
        }

        public Int32 RowInSDFData
        {
            get { return this.calculation_ProdSel1.RowInSDFData; }
            set { this.calculation_ProdSel1.RowInSDFData = value; }
        }

        public XmlElement CurrentlyAddedProduct
        {
            get { return this.calculation_ProdSel1.CurrentlyAddedProduct; }
        }

        /// <summary>
        /// Loads by product index alone, so no unit type is passed to the inner control.
        /// </summary>
        internal void LoadData(Int32 ProductIndex)
        {
            calculation_ProdSel1.LoadData(ProductIndex);
        }

        internal void LoadData(Object SelectedProductBasketTag)
        {
            // The tag must be a string array, or the cast throws. Element 0 is parsed as the
            // product index. The unit type is two-stage only when a third element equals
            // "TwoStage", so {"3","x"} loads index 3 as single-pass.
            String[] SelectObj = (String[])SelectedProductBasketTag;
            BPHEUnitType unitType = BPHEUnitType.Default;
            unitType = SelectObj.Length > 2 && SelectObj[2] == "TwoStage" ? BPHEUnitType.BPHE_TwoStage : BPHEUnitType.BPHE_SinglePass;
            calculation_ProdSel1.LoadData(Convert.ToInt32(SelectObj[0]), unitType);
        }

        internal void LoadData(CalculationResult calresult)
        {
            calculation_ProdSel1.LoadData(calresult);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container only for explicit disposal, never from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductSelect));
            this.calculation_ProdSel1 = new Calculation_ProdSel();
            this.SuspendLayout();

            // 
            // Calculation_ProdSel1
            // 
            this.calculation_ProdSel1.AvailableResult = ((int)(0));
            this.calculation_ProdSel1.BackColor = System.Drawing.Color.Transparent;
            this.calculation_ProdSel1.Dock = DockStyle.Fill;
            this.calculation_ProdSel1.Location = new System.Drawing.Point(0, 0);
            this.calculation_ProdSel1.MaximumSize = new Size(990, 563);
            this.calculation_ProdSel1.MinimumSize = new Size(990, 563);
            this.calculation_ProdSel1.Name = "calculation_ProdSel1";
            this.calculation_ProdSel1.RowInBasket = ((int)(0));
            this.calculation_ProdSel1.RowInSDFData = -1;
            this.calculation_ProdSel1.Size = new System.Drawing.Size(990, 563);
            this.calculation_ProdSel1.TabIndex = 0;
            // 
            // ProductSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(989, 557);
            this.Controls.Add(this.calculation_ProdSel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1005, 595);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1005, 595);
            this.Name = "ProductSelect";
            this.ShowInTaskbar = false;
            this.Text = "Product Selector";            this.ResumeLayout(false);
        }
        #endregion
    }
}
