/*
 * A dialog that displays rows of a product table one at a time, each shown as article number,
 * description and plate count, and lets the user edit a note per row and pick CAD formats. The
 * table passed to the constructor is kept by reference, so note edits land in the caller's table.
 * ListPosition is the shared cursor: the back and forward handlers first store tbNote into the
 * current row's "Note" column, then move the cursor and call UpdateProduct to redraw. CadFormat is
 * only set when OK is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace SELDALIX.SSP.Dialogs
{
    public class MailOrderDrawing : Form
    {
        /// <summary>
        /// The caller's table, edited in place; the constructor reads Rows[0], so it needs at least
        /// one row.
        /// </summary>
        DataTable m_dtSelectedProducts;
        /// <summary>
        /// Index of the displayed row, kept between 0 and Rows.Count - 1 by the back and forward
        /// handlers.
        /// </summary>
        int ListPosition;      

        private IContainer components;
        private Label lblArticleAndDenom;
        private TextBox tbArticle;
        private TextBox tbMail;
        private Label lblMail;
        private Label label3;
        private Button btnOk;
        private Button btnCancel;
        private CheckBox cbxSTEP;
        private CheckBox cbxDXF;
        private Button btnBack;
        private Button btnForward;
        private Button btnApplyToAll;
        private TextBox tbNote;
        private Label label1;
        private FormTranslator formTranslator1;
  
        public string CadFormat
        {
            get { return mCadFormat; }
            set { mCadFormat = value; }
        }
        /// <summary>
        /// The setter also copies the value into the read-only display box tbMail.
        /// </summary>
        public string MailAdress
        {
            get { return mMailAdress; }
            set 
            { 
                mMailAdress = value; 
                tbMail.Text = value;
            }
        }
        private string mMailAdress = "";
        private string mCadFormat = "";
             
        public MailOrderDrawing(DataTable SelProductForOrderDraw,string email)
        {           
            InitializeComponent();
            //Get selected products for mail order
            m_dtSelectedProducts = SelProductForOrderDraw;

            // Rows that share the first row's ProductIndex; more than one match is the only case
            // in the constructor that can reach the staged format below.
            DataRow[] row = m_dtSelectedProducts.Select("ProductIndex='" + m_dtSelectedProducts.Rows[0]["ProductIndex"].ToString() + "'");

            string plates;

            // Compares with the text "null"; a DBNull value converts to "", so only a literal
            // "null" takes the single-count text below.
            if (row.Length > 1 && !row[0]["CBEGroup"].ToString().Equals("null"))
            {
                // A description containing "/2S" shows two plate counts, e.g. ArtNo "A1",
                // after-stage 10, pre-stage 5 gives "A1 <desc> [Plates=10x5]".
                if (!row[0]["ArtDesc"].ToString().Contains("/2S"))
                {
                    plates = String.Format("{0} {1} [Plates={2}]",
                                           m_dtSelectedProducts.Rows[0]["ArtNo"].ToString(),
                                           m_dtSelectedProducts.Rows[0]["ArtDesc"].ToString(),
                                           m_dtSelectedProducts.Rows[0]["Plates1"].ToString());

                    tbArticle.Text = plates;
                }else
                {
                    plates = String.Format("{0} {1} [Plates={2}x{3}]",
                                           m_dtSelectedProducts.Rows[0]["ArtNo"].ToString(),
                                           m_dtSelectedProducts.Rows[0]["ArtDesc"].ToString(),
                                           m_dtSelectedProducts.Rows[0]["Plates1_AfterStage"].ToString(),
                                           m_dtSelectedProducts.Rows[0]["Plates1_PreStage"].ToString());

                    tbArticle.Text = plates;
                }
            }
            else
            {
                plates = String.Format("{0} {1} [Plates={2}]",
                                       m_dtSelectedProducts.Rows[0]["ArtNo"].ToString(),
                                       m_dtSelectedProducts.Rows[0]["ArtDesc"].ToString(),
                                       m_dtSelectedProducts.Rows[0]["Plates1"].ToString());

                tbArticle.Text = plates;
            }
            
           
            // The view starts on row 0, so there is nothing to go back to.
            btnBack.Enabled = false;

            if (SelProductForOrderDraw.Rows.Count < 2)
                btnForward.Enabled = false;

            // Copying one note to every row only makes sense with two or more rows.
            if (SelProductForOrderDraw.Rows.Count > 1)
                btnApplyToAll.Enabled = true;
            else
                btnApplyToAll.Enabled = false;

            ListPosition = 0;
            // Only here is the "Note" column checked; the navigation and leave handlers write to
            // it without checking.
            if (m_dtSelectedProducts.Columns.Contains("Note"))
                tbNote.Text = m_dtSelectedProducts.Rows[0]["Note"].ToString();
            MailAdress = email;
          
        }

        /// <summary>
        /// btnOk carries DialogResult.OK, so the form closes after this runs. Both boxes give
        /// "step/dxf"; with neither checked mCadFormat keeps its earlier value, "" unless set
        /// through CadFormat.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) 
        {
            if (cbxDXF.Checked && cbxSTEP.Checked) 
            {
                mCadFormat = "step/dxf";
            }            
            else 
            {
                if (cbxDXF.Checked)
                    mCadFormat = "dxf";

                if (cbxSTEP.Checked)
                    mCadFormat = "step";
            }
          
        }

        private void btnBack_Click(object sender, EventArgs e)
        {

            // Stores the note before the cursor moves, so the edit stays with the row it was typed
            // for.
            m_dtSelectedProducts.Rows[ListPosition]["Note"] = tbNote.Text;

            // At row 0 nothing moves; the button is just disabled and the same row is redrawn.
            if (ListPosition != 0)
            {
                --ListPosition;
                btnForward.Enabled = true;

                if (ListPosition == 0)
                    btnBack.Enabled = false;

            }
            else
                btnBack.Enabled = false;

            UpdateProduct();

        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            m_dtSelectedProducts.Rows[ListPosition]["Note"] = tbNote.Text;

            // Example with 3 rows: at position 1 a click moves to 2, which is the last index, so
            // forward is disabled.
            if (ListPosition != m_dtSelectedProducts.Rows.Count - 1)
            {
                ++ListPosition;
                btnBack.Enabled = true;

                if (ListPosition == m_dtSelectedProducts.Rows.Count - 1)
                    btnForward.Enabled = false;

            }
            else
                btnForward.Enabled = false;

            UpdateProduct();
        }

        /// <summary>
        /// Redraws the row at ListPosition. Unlike the constructor it does not check for other rows
        /// sharing the ProductIndex, so any row whose CBEGroup text is not "null" can take the
        /// staged format.
        /// </summary>
        private void UpdateProduct()
        {
            string plates;

            DataRow row = m_dtSelectedProducts.Rows[ListPosition];

            tbNote.Text = row["Note"].ToString();

            if (!row["CBEGroup"].ToString().Equals("null"))
            {
                if (!row["ArtDesc"].ToString().Contains("/2S"))
                {
                    plates = String.Format("{0} {1} [Plates={2}]",
                                           row["ArtNo"].ToString(),
                                           row["ArtDesc"].ToString(),
                                           row["Plates1"].ToString());
                    tbArticle.Text = plates;
                }else
                {
                    plates = String.Format("{0} {1} [Plates={2}x{3}]",
                                           row["ArtNo"].ToString(),
                                           row["ArtDesc"].ToString(),
                                           row["Plates1_AfterStage"].ToString(),
                                           row["Plates1_PreStage"].ToString());
                    tbArticle.Text = plates;
                }
            }
            else
            {
                plates = String.Format("{0} {1} [Plates={2}]",
                                       row["ArtNo"].ToString(),
                                       row["ArtDesc"].ToString(),
                                       row["Plates1"].ToString());
                tbArticle.Text = plates;
            }
            
        }

        /// <summary>
        /// Copies the note stored in the current row, not the text box directly; it relies on
        /// tbNote_Leave having written the box into the row.
        /// </summary>
        private void btnApplyToAll_Click(object sender, EventArgs e)
        {
            string note = m_dtSelectedProducts.Rows[ListPosition]["Note"].ToString();

            for (int i = 0; i < m_dtSelectedProducts.Rows.Count; i++)
            {
                m_dtSelectedProducts.Rows[i]["Note"] = note;
            }
        }

        /// <summary>
        /// Keeps the row's note in step with the box whenever focus leaves it.
        /// </summary>
        private void tbNote_Leave(object sender, EventArgs e)
        {
            m_dtSelectedProducts.Rows[ListPosition]["Note"] = tbNote.Text;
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
        /// Builds the controls; SetTranslate(true) marks the controls whose text formTranslator1
        /// translates, and btnOk and btnCancel are also the form's Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblArticleAndDenom = new Label();
            this.tbArticle = new TextBox();
            this.tbMail = new TextBox();
            this.lblMail = new Label();
            this.label3 = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.cbxSTEP = new CheckBox();
            this.cbxDXF = new CheckBox();
            this.btnBack = new Button();
            this.btnForward = new Button();
            this.btnApplyToAll = new Button();
            this.tbNote = new TextBox();
            this.label1 = new Label();
            this.formTranslator1 = new FormTranslator(this.components);
            ((ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblArticleAndDenom
            // 
            this.lblArticleAndDenom.AutoSize = true;
            this.lblArticleAndDenom.BackColor = Color.Transparent;
            this.lblArticleAndDenom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblArticleAndDenom.Location = new Point(12, 12);
            this.lblArticleAndDenom.Name = "lblArticleAndDenom";
            this.lblArticleAndDenom.Size = new Size(43, 13);
            this.lblArticleAndDenom.TabIndex = 0;
            this.lblArticleAndDenom.Text = "Article";
            this.formTranslator1.SetTranslate(this.lblArticleAndDenom, true);
            // 
            // tbArticle
            // 
            this.tbArticle.Location = new Point(12, 30);
            this.tbArticle.Name = "tbArticle";
            this.tbArticle.ReadOnly = true;
            this.tbArticle.Size = new Size(400, 20);
            this.tbArticle.TabIndex = 1;
            this.formTranslator1.SetTranslate(this.tbArticle, false);
            // 
            // tbMail
            // 
            this.tbMail.Enabled = false;
            this.tbMail.Location = new Point(12, 147);
            this.tbMail.Name = "tbMail";
            this.tbMail.Size = new Size(400, 20);
            this.tbMail.TabIndex = 5;
            this.tbMail.Text = "drawings@orders.example";
            this.formTranslator1.SetTranslate(this.tbMail, false);
            // 
            // lblMail
            // 
            this.lblMail.AutoSize = true;
            this.lblMail.BackColor = Color.Transparent;
            this.lblMail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblMail.Location = new Point(12, 129);
            this.lblMail.Name = "lblMail";
            this.lblMail.Size = new Size(71, 13);
            this.lblMail.TabIndex = 4;
            this.lblMail.Text = "Mail adress";
            this.formTranslator1.SetTranslate(this.lblMail, true);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(12, 199);
            this.label3.Name = "label3";
            this.label3.Size = new Size(94, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Order CAD files";
            this.formTranslator1.SetTranslate(this.label3, true);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Transparent;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(241, 268);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(83, 22);
            this.btnOk.TabIndex = 14;
            this.btnOk.Text = "Ok";
            this.formTranslator1.SetTranslate(this.btnOk, true);
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(330, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(83, 22);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.formTranslator1.SetTranslate(this.btnCancel, true);
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // cbxSTEP
            // 
            this.cbxSTEP.AutoSize = true;
            this.cbxSTEP.BackColor = Color.Transparent;
            this.cbxSTEP.Location = new Point(12, 225);
            this.cbxSTEP.Name = "cbxSTEP";
            this.cbxSTEP.Size = new Size(54, 17);
            this.cbxSTEP.TabIndex = 15;
            this.cbxSTEP.Text = "STEP";
            this.formTranslator1.SetTranslate(this.cbxSTEP, false);
            this.cbxSTEP.UseVisualStyleBackColor = false;
            // 
            // cbxDXF
            // 
            this.cbxDXF.AutoSize = true;
            this.cbxDXF.BackColor = Color.Transparent;
            this.cbxDXF.Location = new Point(12, 248);
            this.cbxDXF.Name = "cbxDXF";
            this.cbxDXF.Size = new Size(47, 17);
            this.cbxDXF.TabIndex = 16;
            this.cbxDXF.Text = "DXF";
            this.formTranslator1.SetTranslate(this.cbxDXF, false);
            this.cbxDXF.UseVisualStyleBackColor = false;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = Color.Transparent;
            this.btnBack.Image = global::SELDALIX.SSP.Properties.Resources.DoubleArrowLeft;
            this.btnBack.Location = new Point(262, 102);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(25, 22);
            this.btnBack.TabIndex = 17;
            this.formTranslator1.SetTranslate(this.btnBack, false);
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnForward
            // 
            this.btnForward.BackColor = Color.Transparent;
            this.btnForward.Image = global::SELDALIX.SSP.Properties.Resources.DoubleArrowRight;
            this.btnForward.Location = new Point(293, 102);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new Size(25, 22);
            this.btnForward.TabIndex = 18;
            this.formTranslator1.SetTranslate(this.btnForward, false);
            this.btnForward.UseVisualStyleBackColor = false;
            this.btnForward.Click += new EventHandler(this.btnForward_Click);
            // 
            // btnApplyToAll
            // 
            this.btnApplyToAll.BackColor = Color.Transparent;
            this.btnApplyToAll.Location = new Point(324, 102);
            this.btnApplyToAll.Name = "btnApplyToAll";
            this.btnApplyToAll.Size = new Size(87, 22);
            this.btnApplyToAll.TabIndex = 19;
            this.btnApplyToAll.Text = "Apply to all";
            this.formTranslator1.SetTranslate(this.btnApplyToAll, true);
            this.btnApplyToAll.UseVisualStyleBackColor = false;
            this.btnApplyToAll.Click += new EventHandler(this.btnApplyToAll_Click);
            // 
            // tbNote
            // 
            this.tbNote.Location = new Point(11, 70);
            this.tbNote.Name = "tbNote";
            this.tbNote.Size = new Size(400, 20);
            this.tbNote.TabIndex = 21;
            this.formTranslator1.SetTranslate(this.tbNote, false);
            this.tbNote.Leave += new EventHandler(this.tbNote_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(11, 52);
            this.label1.Name = "label1";
            this.label1.Size = new Size(34, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Note";
            this.formTranslator1.SetTranslate(this.label1, true);
            // 
            // formTranslator1
            // 
            this.formTranslator1.Namespace = "SELDALIX.SSP.Dialogs.MailOrderDrawing";
            // 
            // MailOrderDrawing
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(423, 299);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnApplyToAll);
            this.Controls.Add(this.btnForward);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.cbxDXF);
            this.Controls.Add(this.cbxSTEP);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbMail);
            this.Controls.Add(this.lblMail);
            this.Controls.Add(this.tbArticle);
            this.Controls.Add(this.lblArticleAndDenom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailOrderDrawing";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Order Drawing";
            this.formTranslator1.SetTranslate(this, true);
            ((ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
