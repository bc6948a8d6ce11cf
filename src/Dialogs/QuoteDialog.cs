/*
 * Collects the customer, pricing, logo, header and footer details for a quote in a modal form.
 * Building the form loads the saved logo path and header and footer texts from the application
 * settings. The logo buttons change the picture box and UserSelectedPicture together, and the
 * header buttons change the header box. On Ok the header and customer address are trimmed, header,
 * footer and logo choice are saved back to settings, and every field is packed into a
 * QuoteContent. The form then closes and passes that content to OnQuoteCreate subscribers.
 */
using SELDALIX.SSP.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace SELDALIX.SSP.Dialogs
{
	public class QuoteDialog : Form
	{
		public delegate void OnQuoteCreateHandler(object sender, QuoteContent cont);
		/// <summary>
		/// Backing delegate for OnQuoteCreate; it stays null until a handler subscribes.
		/// </summary>
		private QuoteDialog.OnQuoteCreateHandler OnQuoteCreateEvent;
		private QuoteContent content;
		/// <summary>
		/// Holds the logo choice as text: an empty string means the built-in logo resource,
		/// "&lt;None&gt;" means no logo, and any other value is the path of a file the user picked.
		/// </summary>
		private string UserSelectedPicture;
		private XmlElement m_xmlCurrentProductData;
		private string[] m_Ariclenumber;
		private string[] m_Denomination;
		private string[] m_ArticleNo2S;
		private string[] m_Denomination2S;
		private IContainer components;
		private Panel pQuoteSettings;
		private Button btnOk;
		private Button btnCancel;
		private TabControl tcQuote;
		private TabPage tpGeneral;
		private TabPage tpExtra;
		private GroupBox gbComments;
		private Button bUseFile;
		private Button bClearContent;
		private RichTextBox rtbComments;
		private GroupBox gbMiscellaneous;
		private TableLayoutPanel tlpMisc;
		private Label lCalcPrice;
		private Label lDelivtime;
		private Label lPacking;
		private TextBox tbCalcPrice;
		private TextBox tbDeliveryTime;
		private TextBox tbPacking;
		private GroupBox gbCustomer;
		private TableLayoutPanel tlpCustomer;
		private Label lCustomer;
		private Label lCustomerAddress;
		private Label lRef;
		private Label lOurRef;
		private TextBox tbCustomer;
		private TextBox tbReference;
		private TextBox tbOurRef;
		private GroupBox gbFooter;
		private RichTextBox rtbFooter;
		private GroupBox gbHeader;
		private GroupBox gbTextHeader;
		private RichTextBox rtbHeader;
		private GroupBox groupBox1;
		private Button bSetSeldalixLogo;
		private PictureBox pbLogo;
		private Button bChange;
		private Button bClearHeaderLogo;
		private RichTextBox rtbCustomerAddress;
		private Button btnCustom;
		private Button btnDefault;
		private Label lblAllowedCharacters;
		/// <summary>
		/// Subscribing and unsubscribing need no lock: each accessor reads the delegate, builds the
		/// combined or reduced delegate and swaps it in with CompareExchange. If another thread
		/// changed the field in between, the swap fails and the loop retries with the newer value.
		/// </summary>
		public event QuoteDialog.OnQuoteCreateHandler OnQuoteCreate
		{
			add
			{
				QuoteDialog.OnQuoteCreateHandler onQuoteCreateHandler = this.OnQuoteCreateEvent;
				QuoteDialog.OnQuoteCreateHandler onQuoteCreateHandler2;
				do
				{
					onQuoteCreateHandler2 = onQuoteCreateHandler;
					QuoteDialog.OnQuoteCreateHandler value2 = (QuoteDialog.OnQuoteCreateHandler)Delegate.Combine(onQuoteCreateHandler2, value);
					onQuoteCreateHandler = Interlocked.CompareExchange<QuoteDialog.OnQuoteCreateHandler>(ref this.OnQuoteCreateEvent, value2, onQuoteCreateHandler2);
				}
				while (onQuoteCreateHandler != onQuoteCreateHandler2);
			}
			remove
			{
				QuoteDialog.OnQuoteCreateHandler onQuoteCreateHandler = this.OnQuoteCreateEvent;
				QuoteDialog.OnQuoteCreateHandler onQuoteCreateHandler2;
				do
				{
					onQuoteCreateHandler2 = onQuoteCreateHandler;
					QuoteDialog.OnQuoteCreateHandler value2 = (QuoteDialog.OnQuoteCreateHandler)Delegate.Remove(onQuoteCreateHandler2, value);
					onQuoteCreateHandler = Interlocked.CompareExchange<QuoteDialog.OnQuoteCreateHandler>(ref this.OnQuoteCreateEvent, value2, onQuoteCreateHandler2);
				}
				while (onQuoteCreateHandler != onQuoteCreateHandler2);
			}
		}
		public XmlElement xmlCurrentProductData
		{
			get
			{
				return this.m_xmlCurrentProductData;
			}
		}
		public string[] Ariclenumber
		{
			get
			{
				return this.m_Ariclenumber;
			}
		}
		public string[] Denomination
		{
			get
			{
				return this.m_Denomination;
			}
		}
		public string[] AricleNo2S
		{
			get
			{
				return this.m_ArticleNo2S;
			}
		}
		public string[] Denomination2S
		{
			get
			{
				return this.m_Denomination2S;
			}
		}
		public QuoteDialog()
		{
			this.InitializeComponent();
			this.FillQuoteInputForm();
		}
		/// <summary>
		/// Both overloads chain to the parameterless constructor, so controls are created and
		/// filled from settings before the product data is stored.
		/// </summary>
		public QuoteDialog(XmlElement xmlProductData) : this()
		{
			this.m_xmlCurrentProductData = xmlProductData;
		}
		public QuoteDialog(XmlElement xmlProductData, string[] strArticle, string[] strDenomination, string[] strArticle2S, string[] strDenomination2S) : this()
		{
			this.m_xmlCurrentProductData = xmlProductData;
			this.m_Ariclenumber = strArticle;
			this.m_Denomination = strDenomination;
			this.m_ArticleNo2S = strArticle2S;
			this.m_Denomination2S = strDenomination2S;
		}
		/// <summary>
		/// Only the logo load is guarded: if the saved file can't be read, a translated message is
		/// shown. The header and footer texts are still loaded after the catch.
		/// </summary>
		private void FillQuoteInputForm()
		{
			try
			{
				// Uses the saved path only if it is non-null, non-empty and names an existing
				// file. Otherwise the built-in logo is shown and the choice is reset to the empty
				// string.
				if (Settings.Default.UserLogoQuote != null && !Settings.Default.UserLogoQuote.Equals("") && File.Exists(Settings.Default.UserLogoQuote))
				{
					this.pbLogo.Image = Image.FromFile(Settings.Default.UserLogoQuote);
					this.UserSelectedPicture = Settings.Default.UserLogoQuote;
				}
				else
				{
					this.pbLogo.Image = Resources.SELDALIXLogo_Red;
					this.UserSelectedPicture = "";
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.ProblemsReadingSpecifiedLogo", Settings.Default.WorkingLanguage, "Problems reading specified logo, please reselect logo image file !"));
			}
			this.rtbHeader.Text = Settings.Default.HeaderTextQuote;
			this.rtbFooter.Text = Settings.Default.FooterTextQuote;
		}
		/// <summary>
		/// Order matters: text is normalised before it is saved, settings are saved before the form
		/// closes, and subscribers run last, receiving the content after Close.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Strips trailing line feeds one at a time, so "A\nB\n\n" becomes "A\nB".
			while (this.rtbHeader.Text.EndsWith("\n"))
			{
				this.rtbHeader.Text = this.rtbHeader.Text.Substring(0, this.rtbHeader.Text.Length - 1);
			}
			// With Multiline, this removes every whitespace-only line together with its line
			// break, so "A\n\nB" becomes "A\nB".
			this.rtbHeader.Text = Regex.Replace(this.rtbHeader.Text, "^\\s*$(\\n|\\r|\\r\\n)", "", RegexOptions.Multiline);
			Settings.Default.HeaderTextQuote = this.rtbHeader.Text;
			Settings.Default.FooterTextQuote = this.rtbFooter.Text;
			Settings.Default.UserLogoQuote = this.UserSelectedPicture;
			Settings.Default.Save();
			while (this.rtbCustomerAddress.Text.EndsWith("\n"))
			{
				this.rtbCustomerAddress.Text = this.rtbCustomerAddress.Text.Substring(0, this.rtbCustomerAddress.Text.Length - 1);
			}
			this.rtbCustomerAddress.Text = Regex.Replace(this.rtbCustomerAddress.Text, "^\\s*$(\\n|\\r|\\r\\n)", "", RegexOptions.Multiline);
			// The content receives the normalised header and address and the current logo choice:
			// empty, "<None>" or a file path.
			this.content = new QuoteContent(this.tbCustomer.Text, this.tbReference.Text, this.tbOurRef.Text, this.tbCalcPrice.Text, this.tbDeliveryTime.Text, this.tbPacking.Text, this.rtbComments.Text, this.UserSelectedPicture, this.rtbHeader.Text, this.rtbFooter.Text, this.rtbCustomerAddress.Text);
			this.Close();
			// With no subscribers the content is built but passed to no one; the dialog still
			// closes.
			if (this.OnQuoteCreateEvent != null)
			{
				this.OnQuoteCreateEvent(this, this.content);
			}
		}
		private void bSetSeldalixLogo_Click(object sender, EventArgs e)
		{
			this.pbLogo.Image = Resources.SELDALIXLogo_Red;
			this.UserSelectedPicture = "";
		}
		private void bChange_Click(object sender, EventArgs e)
		{
			// The file picker opens in the user's Pictures folder and accepts a single BMP, JPG,
			// GIF or PNG file.
			string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = "Image Files(*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
				openFileDialog.InitialDirectory = folderPath;
				openFileDialog.Title = "Select a new header logo";
				openFileDialog.Multiselect = false;
				DialogResult dialogResult = openFileDialog.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
                    this.UserSelectedPicture = openFileDialog.FileName;
					this.pbLogo.Image = Image.FromFile(openFileDialog.FileName);
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.ProblemsReadingSpecifiedFile", Settings.Default.WorkingLanguage, "Problems reading specified file, please reselect logo image file !"));
			}
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Sets the "&lt;None&gt;" marker, which btnOk_Click saves to settings as the logo choice.
		/// </summary>
		private void bClearHeaderLogo_Click(object sender, EventArgs e)
		{
			this.pbLogo.Image = null;
			this.UserSelectedPicture = "<None>";
		}
		private void bUseFile_Click(object sender, EventArgs e)
		{
		}
		private void bClearContent_Click(object sender, EventArgs e)
		{
		}
		private void btnDefault_Click(object sender, EventArgs e)
		{
			this.rtbHeader.Text = "SELDALIX International AB \r\nBox 100, Example Street 1\r\nSE-000 00 Exampletown, Sweden\r\nwww.seldalix.example";
		}
		/// <summary>
		/// Wired to the Custom button in InitializeComponent; it empties the header so the user can
		/// type their own.
		/// </summary>
		private void btnChange_Click(object sender, EventArgs e)
		{
			this.rtbHeader.Text = string.Empty;
		}
		/// <summary>
		/// Disposes the designer component container before the base form releases its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(QuoteDialog));
			this.pQuoteSettings = new Panel();
			this.tcQuote = new TabControl();
			this.tpGeneral = new TabPage();
			this.lblAllowedCharacters = new Label();
			this.gbComments = new GroupBox();
			this.bUseFile = new Button();
			this.bClearContent = new Button();
			this.rtbComments = new RichTextBox();
			this.gbMiscellaneous = new GroupBox();
			this.tlpMisc = new TableLayoutPanel();
			this.lCalcPrice = new Label();
			this.lDelivtime = new Label();
			this.lPacking = new Label();
			this.tbCalcPrice = new TextBox();
			this.tbDeliveryTime = new TextBox();
			this.tbPacking = new TextBox();
			this.gbCustomer = new GroupBox();
			this.tlpCustomer = new TableLayoutPanel();
			this.lRef = new Label();
			this.lOurRef = new Label();
			this.tbCustomer = new TextBox();
			this.rtbCustomerAddress = new RichTextBox();
			this.tbReference = new TextBox();
			this.tbOurRef = new TextBox();
			this.lCustomer = new Label();
			this.lCustomerAddress = new Label();
			this.tpExtra = new TabPage();
			this.gbFooter = new GroupBox();
			this.rtbFooter = new RichTextBox();
			this.gbHeader = new GroupBox();
			this.gbTextHeader = new GroupBox();
			this.btnCustom = new Button();
			this.btnDefault = new Button();
			this.rtbHeader = new RichTextBox();
			this.groupBox1 = new GroupBox();
			this.bSetSeldalixLogo = new Button();
			this.pbLogo = new PictureBox();
			this.bChange = new Button();
			this.bClearHeaderLogo = new Button();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.pQuoteSettings.SuspendLayout();
			this.tcQuote.SuspendLayout();
			this.tpGeneral.SuspendLayout();
			this.gbComments.SuspendLayout();
			this.gbMiscellaneous.SuspendLayout();
			this.tlpMisc.SuspendLayout();
			this.gbCustomer.SuspendLayout();
			this.tlpCustomer.SuspendLayout();
			this.tpExtra.SuspendLayout();
			this.gbFooter.SuspendLayout();
			this.gbHeader.SuspendLayout();
			this.gbTextHeader.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)this.pbLogo).BeginInit();
			base.SuspendLayout();
			this.pQuoteSettings.BackColor = SystemColors.Window;
			this.pQuoteSettings.Controls.Add(this.tcQuote);
			this.pQuoteSettings.Controls.Add(this.btnOk);
			this.pQuoteSettings.Controls.Add(this.btnCancel);
			this.pQuoteSettings.Dock = DockStyle.Fill;
			this.pQuoteSettings.Location = new Point(0, 0);
			this.pQuoteSettings.Name = "pQuoteSettings";
			this.pQuoteSettings.Padding = new Padding(6);
			this.pQuoteSettings.Size = new Size(507, 519);
			this.pQuoteSettings.TabIndex = 0;
			this.tcQuote.Controls.Add(this.tpGeneral);
			this.tcQuote.Controls.Add(this.tpExtra);
			this.tcQuote.Dock = DockStyle.Top;
			this.tcQuote.Location = new Point(6, 6);
			this.tcQuote.Name = "tcQuote";
			this.tcQuote.SelectedIndex = 0;
			this.tcQuote.Size = new Size(495, 456);
			this.tcQuote.TabIndex = 17;
			this.tpGeneral.Controls.Add(this.lblAllowedCharacters);
			this.tpGeneral.Controls.Add(this.gbComments);
			this.tpGeneral.Controls.Add(this.gbMiscellaneous);
			this.tpGeneral.Controls.Add(this.gbCustomer);
			this.tpGeneral.Location = new Point(4, 22);
			this.tpGeneral.Name = "tpGeneral";
			this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tpGeneral.Size = new Size(487, 430);
			this.tpGeneral.TabIndex = 0;
			this.tpGeneral.Text = "General";
			this.tpGeneral.UseVisualStyleBackColor = true;
			this.lblAllowedCharacters.AutoSize = true;
			this.lblAllowedCharacters.Location = new Point(87, 98);
			this.lblAllowedCharacters.Name = "lblAllowedCharacters";
			this.lblAllowedCharacters.Size = new Size(143, 13);
			this.lblAllowedCharacters.TabIndex = 24;
			this.lblAllowedCharacters.Text = string.Format("({0})", FormTranslator.Translate("SELDALIX.SSP.Message.MaximumOf200Characters", Settings.Default.WorkingLanguage, "Maximum of 200 characters"));
			this.gbComments.Controls.Add(this.bUseFile);
			this.gbComments.Controls.Add(this.bClearContent);
			this.gbComments.Controls.Add(this.rtbComments);
			this.gbComments.Dock = DockStyle.Top;
			this.gbComments.Location = new Point(3, 301);
			this.gbComments.Name = "gbComments";
			this.gbComments.Size = new Size(481, 128);
			this.gbComments.TabIndex = 23;
			this.gbComments.TabStop = false;
			this.gbComments.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Comments", Settings.Default.WorkingLanguage, "Comments");
			this.bUseFile.BackColor = Color.Transparent;
			this.bUseFile.Enabled = false;
			this.bUseFile.Location = new Point(300, 88);
			this.bUseFile.Name = "bUseFile";
			this.bUseFile.Size = new Size(83, 22);
			this.bUseFile.TabIndex = 18;
			this.bUseFile.Text = "&Use file";
			this.bUseFile.UseVisualStyleBackColor = false;
			this.bUseFile.Click += new EventHandler(this.bUseFile_Click);
			this.bClearContent.BackColor = Color.Transparent;
			this.bClearContent.Enabled = false;
			this.bClearContent.Location = new Point(392, 88);
			this.bClearContent.Name = "bClearContent";
			this.bClearContent.Size = new Size(83, 22);
			this.bClearContent.TabIndex = 17;
			this.bClearContent.Text = "C&lear";
			this.bClearContent.UseVisualStyleBackColor = false;
			this.bClearContent.Click += new EventHandler(this.bClearContent_Click);
			this.rtbComments.Location = new Point(9, 19);
			this.rtbComments.Name = "rtbComments";
			this.rtbComments.Size = new Size(475, 63);
			this.rtbComments.TabIndex = 6;
			this.rtbComments.Text = "";
			this.gbMiscellaneous.Controls.Add(this.tlpMisc);
			this.gbMiscellaneous.Dock = DockStyle.Top;
			this.gbMiscellaneous.Location = new Point(3, 187);
			this.gbMiscellaneous.Name = "gbMiscellaneous";
			this.gbMiscellaneous.Size = new Size(481, 114);
			this.gbMiscellaneous.TabIndex = 22;
			this.gbMiscellaneous.TabStop = false;
			this.gbMiscellaneous.Text = "Miscellaneous";
			this.tlpMisc.ColumnCount = 2;
			this.tlpMisc.ColumnStyles.Add(new ColumnStyle());
			this.tlpMisc.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tlpMisc.Controls.Add(this.lCalcPrice, 0, 1);
			this.tlpMisc.Controls.Add(this.lDelivtime, 0, 2);
			this.tlpMisc.Controls.Add(this.lPacking, 0, 3);
			this.tlpMisc.Controls.Add(this.tbCalcPrice, 1, 1);
			this.tlpMisc.Controls.Add(this.tbDeliveryTime, 1, 2);
			this.tlpMisc.Controls.Add(this.tbPacking, 1, 3);
			this.tlpMisc.Dock = DockStyle.Fill;
			this.tlpMisc.Location = new Point(3, 16);
			this.tlpMisc.Name = "tlpMisc";
			this.tlpMisc.RowCount = 5;
			this.tlpMisc.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
			this.tlpMisc.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
			this.tlpMisc.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
			this.tlpMisc.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
			this.tlpMisc.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
			this.tlpMisc.Size = new Size(475, 95);
			this.tlpMisc.TabIndex = 1;
			this.lCalcPrice.Anchor = AnchorStyles.Left;
			this.lCalcPrice.AutoSize = true;
			this.lCalcPrice.Location = new Point(3, 16);
			this.lCalcPrice.Name = "lCalcPrice";
			this.lCalcPrice.Size = new Size(83, 13);
			this.lCalcPrice.TabIndex = 1;
			this.lCalcPrice.Text = FormTranslator.Translate("SELDALIX.SSP.Text.CalculatedPrice", Settings.Default.WorkingLanguage, "Calculated price");
			this.lDelivtime.Anchor = AnchorStyles.Left;
			this.lDelivtime.AutoSize = true;
			this.lDelivtime.Location = new Point(3, 41);
			this.lDelivtime.Name = "lDelivtime";
			this.lDelivtime.Size = new Size(67, 13);
			this.lDelivtime.TabIndex = 2;
			this.lDelivtime.Text = FormTranslator.Translate("SELDALIX.SSP.Text.DeliveryTime", Settings.Default.WorkingLanguage, "Delivery time");
			this.lPacking.Anchor = AnchorStyles.Left;
			this.lPacking.AutoSize = true;
			this.lPacking.Location = new Point(3, 66);
			this.lPacking.Name = "lPacking";
			this.lPacking.Size = new Size(46, 13);
			this.lPacking.TabIndex = 3;
			this.lPacking.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Packing", Settings.Default.WorkingLanguage, "Packing");
			this.tbCalcPrice.Location = new Point(92, 13);
			this.tbCalcPrice.MaxLength = 60;
			this.tbCalcPrice.Name = "tbCalcPrice";
			this.tbCalcPrice.Size = new Size(380, 20);
			this.tbCalcPrice.TabIndex = 4;
			this.tbDeliveryTime.Location = new Point(92, 38);
			this.tbDeliveryTime.MaxLength = 60;
			this.tbDeliveryTime.Name = "tbDeliveryTime";
			this.tbDeliveryTime.Size = new Size(380, 20);
			this.tbDeliveryTime.TabIndex = 5;
			this.tbPacking.Location = new Point(92, 63);
			this.tbPacking.MaxLength = 60;
			this.tbPacking.Name = "tbPacking";
			this.tbPacking.Size = new Size(380, 20);
			this.tbPacking.TabIndex = 6;
			this.gbCustomer.Controls.Add(this.tlpCustomer);
			this.gbCustomer.Dock = DockStyle.Top;
			this.gbCustomer.Location = new Point(3, 3);
			this.gbCustomer.Name = "gbCustomer";
			this.gbCustomer.Size = new Size(481, 184);
			this.gbCustomer.TabIndex = 21;
			this.gbCustomer.TabStop = false;
			this.gbCustomer.Text = "Customer";
			this.tlpCustomer.ColumnCount = 2;
			this.tlpCustomer.ColumnStyles.Add(new ColumnStyle());
			this.tlpCustomer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.tlpCustomer.Controls.Add(this.lRef, 0, 3);
			this.tlpCustomer.Controls.Add(this.lOurRef, 0, 4);
			this.tlpCustomer.Controls.Add(this.tbCustomer, 1, 1);
			this.tlpCustomer.Controls.Add(this.rtbCustomerAddress, 1, 2);
			this.tlpCustomer.Controls.Add(this.tbReference, 1, 3);
			this.tlpCustomer.Controls.Add(this.tbOurRef, 1, 4);
			this.tlpCustomer.Controls.Add(this.lCustomer, 0, 1);
			this.tlpCustomer.Controls.Add(this.lCustomerAddress, 0, 2);
			this.tlpCustomer.Location = new Point(3, 16);
			this.tlpCustomer.Name = "tlpCustomer";
			this.tlpCustomer.RowCount = 6;
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 10f));
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 58f));
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 26f));
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 26f));
			this.tlpCustomer.RowStyles.Add(new RowStyle(SizeType.Absolute, 8f));
			this.tlpCustomer.Size = new Size(484, 162);
			this.tlpCustomer.TabIndex = 0;
			this.lRef.Anchor = AnchorStyles.Left;
			this.lRef.AutoSize = true;
			this.lRef.Location = new Point(3, 101);
			this.lRef.Name = "lRef";
			this.lRef.Size = new Size(57, 13);
			this.lRef.TabIndex = 3;
			this.lRef.Text = "Reference";
			this.lOurRef.Anchor = AnchorStyles.Left;
			this.lOurRef.AutoSize = true;
			this.lOurRef.Location = new Point(3, 127);
			this.lOurRef.Name = "lOurRef";
			this.lOurRef.Size = new Size(72, 13);
			this.lOurRef.TabIndex = 4;
			this.lOurRef.Text = FormTranslator.Translate("SELDALIX.SSP.Text.OurReference", Settings.Default.WorkingLanguage, "Our reference");
			this.tbCustomer.Location = new Point(81, 13);
			this.tbCustomer.MaxLength = 60;
			this.tbCustomer.Name = "tbCustomer";
			this.tbCustomer.Size = new Size(390, 20);
			this.tbCustomer.TabIndex = 0;
			this.rtbCustomerAddress.Location = new Point(81, 40);
			this.rtbCustomerAddress.MaxLength = 200;
			this.rtbCustomerAddress.Name = "rtbCustomerAddress";
			this.rtbCustomerAddress.Size = new Size(390, 36);
			this.rtbCustomerAddress.TabIndex = 6;
			this.rtbCustomerAddress.Text = "";
			this.tbReference.Location = new Point(81, 98);
			this.tbReference.MaxLength = 60;
			this.tbReference.Name = "tbReference";
			this.tbReference.Size = new Size(390, 20);
			this.tbReference.TabIndex = 6;
			this.tbOurRef.Location = new Point(81, 124);
			this.tbOurRef.MaxLength = 60;
			this.tbOurRef.Name = "tbOurRef";
			this.tbOurRef.Size = new Size(390, 20);
			this.tbOurRef.TabIndex = 7;
			this.lCustomer.Anchor = AnchorStyles.Left;
			this.lCustomer.AutoSize = true;
			this.lCustomer.Location = new Point(3, 17);
			this.lCustomer.Name = "lCustomer";
			this.lCustomer.Size = new Size(51, 13);
			this.lCustomer.TabIndex = 1;
			this.lCustomer.Text = "Customer";
			this.lCustomerAddress.Anchor = AnchorStyles.Left;
			this.lCustomerAddress.AutoSize = true;
			this.lCustomerAddress.Location = new Point(3, 59);
			this.lCustomerAddress.Name = "lCustomerAddress";
			this.lCustomerAddress.Size = new Size(45, 13);
			this.lCustomerAddress.TabIndex = 2;
			this.lCustomerAddress.Text = "Address";
			this.tpExtra.Controls.Add(this.gbFooter);
			this.tpExtra.Controls.Add(this.gbHeader);
			this.tpExtra.Location = new Point(4, 22);
			this.tpExtra.Name = "tpExtra";
			this.tpExtra.Padding = new System.Windows.Forms.Padding(3);
			this.tpExtra.Size = new Size(487, 430);
			this.tpExtra.TabIndex = 1;
			this.tpExtra.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Extra", Settings.Default.WorkingLanguage, "Extra");
			this.tpExtra.UseVisualStyleBackColor = true;
			this.gbFooter.Controls.Add(this.rtbFooter);
			this.gbFooter.Dock = DockStyle.Top;
			this.gbFooter.Location = new Point(3, 261);
			this.gbFooter.Name = "gbFooter";
			this.gbFooter.Size = new Size(481, 82);
			this.gbFooter.TabIndex = 27;
			this.gbFooter.TabStop = false;
			this.gbFooter.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Footer", Settings.Default.WorkingLanguage, "Footer");
			this.rtbFooter.Location = new Point(19, 14);
			this.rtbFooter.Name = "rtbFooter";
			this.rtbFooter.Size = new Size(453, 38);
			this.rtbFooter.TabIndex = 2;
			this.rtbFooter.Text = "";
			this.gbHeader.Controls.Add(this.gbTextHeader);
			this.gbHeader.Controls.Add(this.groupBox1);
			this.gbHeader.Dock = DockStyle.Top;
			this.gbHeader.Location = new Point(3, 3);
			this.gbHeader.Name = "gbHeader";
			this.gbHeader.Padding = new System.Windows.Forms.Padding(6);
			this.gbHeader.Size = new Size(481, 258);
			this.gbHeader.TabIndex = 26;
			this.gbHeader.TabStop = false;
			this.gbHeader.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Header", Settings.Default.WorkingLanguage, "Header");
			this.gbTextHeader.Controls.Add(this.btnCustom);
			this.gbTextHeader.Controls.Add(this.btnDefault);
			this.gbTextHeader.Controls.Add(this.rtbHeader);
			this.gbTextHeader.Dock = DockStyle.Fill;
			this.gbTextHeader.Location = new Point(6, 158);
			this.gbTextHeader.Name = "gbTextHeader";
			this.gbTextHeader.Size = new Size(469, 94);
			this.gbTextHeader.TabIndex = 20;
			this.gbTextHeader.TabStop = false;
			this.gbTextHeader.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Text", Settings.Default.WorkingLanguage, "Text");
			this.btnCustom.Location = new Point(379, 53);
			this.btnCustom.Name = "btnCustom";
			this.btnCustom.Size = new Size(84, 23);
			this.btnCustom.TabIndex = 3;
			this.btnCustom.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Custom", Settings.Default.WorkingLanguage, "Custom");
			this.btnCustom.UseVisualStyleBackColor = true;
			this.btnCustom.Click += new EventHandler(this.btnChange_Click);
			this.btnDefault.Location = new Point(379, 24);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new Size(83, 23);
			this.btnDefault.TabIndex = 2;
			this.btnDefault.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Default", Settings.Default.WorkingLanguage, "Default");
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
			this.rtbHeader.Location = new Point(12, 19);
			this.rtbHeader.MaxLength = 250;
			this.rtbHeader.Name = "rtbHeader";
			this.rtbHeader.Size = new Size(300, 57);
			this.rtbHeader.TabIndex = 1;
			this.rtbHeader.Text = "";
			this.groupBox1.Controls.Add(this.bSetSeldalixLogo);
			this.groupBox1.Controls.Add(this.pbLogo);
			this.groupBox1.Controls.Add(this.bChange);
			this.groupBox1.Controls.Add(this.bClearHeaderLogo);
			this.groupBox1.Dock = DockStyle.Top;
			this.groupBox1.Location = new Point(6, 19);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(469, 139);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = FormTranslator.Translate("SELDALIX.SSP.Text.Logo", Settings.Default.WorkingLanguage, "Logo");
			this.bSetSeldalixLogo.BackColor = Color.Transparent;
			this.bSetSeldalixLogo.Location = new Point(382, 20);
			this.bSetSeldalixLogo.Name = "bSetSeldalixLogo";
			this.bSetSeldalixLogo.Size = new Size(83, 22);
			this.bSetSeldalixLogo.TabIndex = 20;
			this.bSetSeldalixLogo.Text = "&Seldalix";
			this.bSetSeldalixLogo.UseVisualStyleBackColor = false;
			this.bSetSeldalixLogo.Click += new EventHandler(this.bSetSeldalixLogo_Click);
			this.pbLogo.BorderStyle = BorderStyle.FixedSingle;
			this.pbLogo.Location = new Point(12, 19);
			this.pbLogo.Name = "pbLogo";
			this.pbLogo.Size = new Size(300, 104);
			this.pbLogo.TabIndex = 19;
			this.pbLogo.TabStop = false;
			this.bChange.BackColor = Color.Transparent;
			this.bChange.Location = new Point(382, 48);
			this.bChange.Name = "bChange";
			this.bChange.Size = new Size(83, 22);
			this.bChange.TabIndex = 18;
			this.bChange.Text = "&Change";
			this.bChange.UseVisualStyleBackColor = false;
			this.bChange.Click += new EventHandler(this.bChange_Click);
			this.bClearHeaderLogo.BackColor = Color.Transparent;
			this.bClearHeaderLogo.Location = new Point(382, 76);
			this.bClearHeaderLogo.Name = "bClearHeaderLogo";
			this.bClearHeaderLogo.Size = new Size(83, 22);
			this.bClearHeaderLogo.TabIndex = 17;
			this.bClearHeaderLogo.Text = "Cl&ear";
			this.bClearHeaderLogo.UseVisualStyleBackColor = false;
			this.bClearHeaderLogo.Click += new EventHandler(this.bClearHeaderLogo_Click);
			this.btnOk.BackColor = Color.Transparent;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new Point(313, 483);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(83, 22);
			this.btnOk.TabIndex = 16;
			this.btnOk.Text = "&Ok";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.BackColor = Color.Transparent;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(405, 483);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(83, 22);
			this.btnCancel.TabIndex = 15;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(507, 519);
			base.Controls.Add(this.pQuoteSettings);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "QuoteDialog";
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			this.Text = "Quote";
			this.pQuoteSettings.ResumeLayout(false);
			this.tcQuote.ResumeLayout(false);
			this.tpGeneral.ResumeLayout(false);
			this.tpGeneral.PerformLayout();
			this.gbComments.ResumeLayout(false);
			this.gbMiscellaneous.ResumeLayout(false);
			this.tlpMisc.ResumeLayout(false);
			this.tlpMisc.PerformLayout();
			this.gbCustomer.ResumeLayout(false);
			this.tlpCustomer.ResumeLayout(false);
			this.tlpCustomer.PerformLayout();
			this.tpExtra.ResumeLayout(false);
			this.gbFooter.ResumeLayout(false);
			this.gbHeader.ResumeLayout(false);
			this.gbTextHeader.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((ISupportInitialize)this.pbLogo).EndInit();
			base.ResumeLayout(false);
		}
	}
}
