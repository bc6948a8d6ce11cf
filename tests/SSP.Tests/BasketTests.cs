using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.Properties;
using SELDALIX.SSP.UserControls;
using SELDALIX.SSP.UserControls.ProductSelector;
using SELDALIX.SSP.Utilities.ProductBasket;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    /// <summary>
    /// The product basket. Each test keeps its basket files in a folder of its own
    /// (Settings.SDFDataPath) and starts from empty product data.
    /// </summary>
    public class BasketTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly string m_SavedPath = Settings.Default.SDFDataPath;
        private readonly AddingProductToPBSetting m_SavedAdding = Settings.Default.AddingProductToBasketSetting;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "SSPBasket" + Guid.NewGuid().ToString("N"));
        private SinglePhase m_Calculation;
        private MainForm m_Form;

        public BasketTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Directory.CreateDirectory(m_Folder);
            Settings.Default.SDFDataPath = m_Folder;
            Settings.Default.AddingProductToBasketSetting = AddingProductToPBSetting.Appending;
            Calculation_Basket.ProductData = new ProductData();
            ProductBasketDataBase.ClearSDFTable();
            // The health check worker Program.Main makes before the main window (its timer runs it).
            if (Program.WebServiceHealth == null)
            {
                Program.WebServiceHealth = new System.ComponentModel.BackgroundWorker();
                Program.WebServiceHealth.DoWork += Program.WebServiceHealth_DoWork;
            }
        }

        public void Dispose()
        {
            if (m_Form != null)
            {
                foreach (Form child in m_Form.MdiChildren)
                {
                    if (child.Controls.Count > 0 && child.Controls[0] is CalculationBase)
                        ((CalculationBase)child.Controls[0]).TabClosing();
                }
                m_Form.Dispose();
                MainForm.ActiveCalculation = null;
                MainForm.m_MainForm = null;
            }
            Settings.Default.SDFDataPath = m_SavedPath;
            Settings.Default.AddingProductToBasketSetting = m_SavedAdding;
            Directory.Delete(m_Folder, true);
        }

        private string BasketFile
        {
            get { return Path.Combine(m_Folder, Settings.Default.ProductBasketFileName); }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Private).GetValue(owner);
        }

        private static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        /// <summary>
        /// A Single Phase design on model B25T (article 25-0001, B*25T*H*SC*M*1P*S), with the data
        /// the result screen gives a result and the product data a selected result sets.
        /// </summary>
        private CalculationResult CalculatedResult()
        {
            m_Calculation = new SinglePhase();
            QuickStart.Load(WaterOn(102), m_Calculation);
            m_Calculation.Calculate();
            CalculationResult result = m_Calculation.Results[0];
            result.UserData = new HeatExchangerData("B", "25T", "H", "SC", "M", "1P", "S");

            ProductData data = Calculation_Basket.ProductData;
            data.ProdSelCalcResult = result;
            data.ExXPC = "B*25T*H*SC*M*1P*S";
            data.HEDisplayName = result.HeatExchanger.Alias;
            data.DisplayName = "Single Phase";
            data.CalculationMethod = result.CalculationMethod;
            data.CalculationInputs = m_Calculation.InputValues;
            return result;
        }

        /// <summary>A Single Phase design quickstart, water on both sides, on the given model.</summary>
        private static string WaterOn(int model)
        {
            string fluid = "<Fluid index=\"{0}\"><Id>1</Id><Name>Water</Name><Gas>False</Gas><Pressure>0</Pressure><Concentration>0</Concentration></Fluid>";
            return "<SSP><Quickstart name=\"Water\" origin=\"Single Phase\" module=\"SELDALIX.SSP.SinglePhase\"><CalculationType>Design</CalculationType>" +
                string.Format(fluid, 0) + string.Format(fluid, 1) + "<HeatExchangers><HeatExchanger>" + model + "</HeatExchanger></HeatExchangers>" +
                "<InputValue name=\"InTemp1\">80</InputValue><InputValue name=\"OutTemp1\">60</InputValue><InputValue name=\"Flow1\">0.5</InputValue>" +
                "<InputValue name=\"InTemp2\">20</InputValue><InputValue name=\"OutTemp2\">50</InputValue></Quickstart></SSP>";
        }

        /// <summary>Runs the message loop until done() or the time is up.</summary>
        private static void Pump(Func<bool> done, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action while a timer answers the windows it opens: message boxes are closed, or
        /// answered Yes when yes is set (their captions are returned), other modal forms go to answer.
        /// </summary>
        private static List<string> Answering(Action action, Action<Form> answer = null, bool yes = false)
        {
            List<string> captions = new List<string>();
            HashSet<Form> answered = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !answered.Contains(f)).ToList())
                    {
                        answered.Add(form);
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            captions.Add(form.Text);
                            Button button = yes ? form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Yes") : null;
                            if (button != null)
                                button.PerformClick();
                            else
                                form.Close();
                        }
                        else if (answer != null && form.Modal)
                            answer(form);
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        /// <summary>
        /// The main window (licensed for Single Phase) with a Single Phase design on the given model
        /// opened and calculated in a tab.
        /// </summary>
        private Calculation CalculatedInMainWindow(int model)
        {
            StartMainWindow();
            Assert.True(m_Form.OpenQuickStartCalculation("SELDALIX.SSP.SinglePhase", WaterOn(model), CALCULATIONINTERFACETYPE.ICALCULATION));
            Calculation tab = (Calculation)m_Form.GetActiveCalculation();
            tab.Calculate();
            return tab;
        }

        private void StartMainWindow(string feature = "SINGLEPHASE")
        {
            License license = new License();
            license.Features.Add(feature);
            Splash splash = new Splash();
            splash.Show();
            Answering(() =>
            {
                m_Form = new MainForm(license, splash);
                m_Form.Show();
                Pump(() => !m_Form.Updater.IsBusy);
            });
        }

        /// <summary>The quote's HTML preview (there is no Word here), deleted so that a test reads the one it makes.</summary>
        private static string DeletedPreview()
        {
            string preview = Path.Combine(Path.GetTempPath(), "TempSSPWordML", "Preview.html");
            if (File.Exists(preview))
                File.Delete(preview);
            return preview;
        }

        /// <summary>
        /// Fills in the quote dialog for "Customer AB" and clicks OK once the timer's tick is over, so
        /// that a message box the quote opens is answered too.
        /// </summary>
        private static void QuoteForCustomer(Form dialog)
        {
            dialog.BeginInvoke((Action)delegate
            {
                Field<TextBox>(dialog, "tbCustomer").Text = "Customer AB";
                Click(dialog, "btnOk_Click");
            });
        }

        private XmlElement ExportToBasket(CalculationResult result)
        {
            Calculation_Basket.ProductData.ProdSelDataSet = Database.GetDatabase().Products;
            Calculation_Basket.ProductData.ExBasicArtNo = "25-0001";
            return ProductExport.GetInstance().ExportToProductBasket(null, result, null, "Single Phase");
        }

        // A calculated result added to the basket is written to the basket file and shows
        // in the Product Browser's basket, selected as the result just added.
        [Fact]
        public void ExportedResultShowsInTheBasket()
        {
            CalculationResult result = CalculatedResult();

            Assert.NotNull(ExportToBasket(result));

            Calculation_Basket basket = new Calculation_Basket();
            basket.SelectCalculatedResult();
            Assert.Equal(1, basket.tvgvProducts.Rows.Count);
            Assert.Equal("25-0001", basket.tvgvProducts.CurrentRow.Cells["ArtNo"].Value);
            Assert.Equal("B25T", ((XmlElement)ProductBasketDataBase.GetProduct(0)).GetAttribute("BPHE"));
            XmlDocument sdf = new XmlDocument();
            sdf.Load(Path.Combine(m_Folder, Settings.Default.SDFDataFileName));
            Assert.Equal("25-0001", sdf.SelectSingleNode("//CBE/ArtNo").InnerText);
        }

        // A double-click on the status bar's bin asks first; answered No the basket stays,
        // answered Yes it is emptied and the browser then shows no product.
        [Fact]
        public void ClearingEmptiesTheBasketWhenConfirmed()
        {
            ExportToBasket(CalculatedResult());
            StartMainWindow();
            Action clear = () => m_Form.GetType().GetMethod("ClearBasket_DoubleClick", Private).Invoke(m_Form, new object[] { m_Form, EventArgs.Empty });

            Answering(clear);
            Assert.True(File.Exists(BasketFile));
            Answering(clear, yes: true);

            Assert.False(File.Exists(BasketFile));
            Assert.Equal(0, ProductBasketDataBase.ReadPBSdfData().Rows.Count);
            Assert.Equal(0, new Calculation_Basket().tvgvProducts.Rows.Count);
        }

        // The product selector lists the articles that fit the result, selects the first with
        // its accessories, and OK adds it to the basket with them.
        [Fact]
        public void ProductSelectorAddsTheChosenArticleWithItsAccessories()
        {
            CalculationResult result = CalculatedResult();
            Calculation_Basket.ProductData.SelWarehouse = "Unspecified";
            Calculation_Basket.ProductData.ExNoOfPlates[0] = Convert.ToInt32(result.OutputValues["Plates"].Value);

            using (ProductSelect select = new ProductSelect())
            {
                select.LoadData(result);
                Assert.Equal(1, select.AvailableResults);

                Click(select.calculation_ProdSel1, "btnOk_Click");

                Assert.Equal(DialogResult.OK, select.DialogResult);
                Assert.Equal("0", select.CurrentlyAddedProduct.GetAttribute("ProductIndex"));
            }
            System.Data.DataRow product = ProductBasketDataBase.ReadPBSdfData().Rows[0];
            Assert.Equal("25-0001", product["ArtNo"]);
            Assert.Equal("3002/D-3002/Both", product["AddArtNo1"]);
        }

        // A stock row of the article without an available quantity still lists the article,
        // in that warehouse, with the grey stock mark.
        [Fact]
        public void ProductSelectorListsAnArticleWhoseStockHasNoQuantity()
        {
            CalculationResult result = CalculatedResult();
            int plates = Convert.ToInt32(result.OutputValues["Plates"].Value);
            Calculation_Basket.ProductData.SelWarehouse = "Unspecified";
            Calculation_Basket.ProductData.ExNoOfPlates[0] = plates;
            System.Data.DataTable stock = Database.GetDatabase().Products.Tables["CPN_by_WHS"];
            System.Data.DataRow noQuantity = stock.Rows.Add(1, "25-0001", "B*25T*H*SC*M*1P*S", "1P", plates, plates, DBNull.Value);
            try
            {
                using (ProductSelect select = new ProductSelect())
                {
                    Assert.Empty(Answering(() => select.LoadData(result)));

                    System.Data.DataRow listed = Field<Calculation_Articles>(select.calculation_ProdSel1, "calculation_Articles1").tblBaseArtNoData.Rows[0];
                    Assert.Equal(new object[] { "25-0001", "CEW", "grey" }, new[] { listed["BaseArtNo"], listed["WAREHOUSE_SHORT"], listed["StocksColor"] });
                }
            }
            finally
            {
                stock.Rows.Remove(noQuantity);
            }
        }

        // In "not appending" mode a product added to the basket replaces what it held.
        [Fact]
        public void NotAppendingModeReplacesTheBasket()
        {
            CalculationResult result = CalculatedResult();
            ExportToBasket(result);
            Settings.Default.AddingProductToBasketSetting = AddingProductToPBSetting.NotAppending;

            ExportToBasket(result);

            Assert.Equal(1, ProductBasketDataBase.ReadPBSdfData().Rows.Count);
        }

        // A product deleted in the Product Browser leaves the basket file when the browser
        // closes, and the product data the browser changed is put back.
        [Fact]
        public void BrowserWritesDeletionOnCloseAndRestoresProductData()
        {
            CalculationResult result = CalculatedResult();
            ExportToBasket(result);
            ExportToBasket(result);
            ProductBasketDataBase.ReadPBSdfData();

            using (Products products = new Products())
            {
                Click(products, "Products_Load");
                Calculation_Basket basket = Field<Calculation_Basket>(products, "calculation_Basket1");
                basket.SelectFirstArticle();
                Click(basket, "btnDelete_Click");
                Assert.Equal(1, basket.tvgvProducts.Rows.Count);
                Calculation_Basket.ProductData.ExBasicArtNo = "changed in the browser";

                products.GetType().GetMethod("Products_FormClosed", Private).Invoke(products, new object[] { products, null });
            }

            Assert.Equal("25-0001", Calculation_Basket.ProductData.ExBasicArtNo);
            System.Data.DataTable basketData = ProductBasketDataBase.ReadPBSdfData();
            Assert.Equal(1, basketData.Rows.Count);
            Assert.Equal(1, basketData.Rows[0]["ProductIndex"]);
        }

        // The basket's quote button starts the quote of the selected product.
        [Fact]
        public void BasketStartsTheQuoteOfTheSelectedProduct()
        {
            CalculationResult result = CalculatedResult();
            ExportToBasket(result);
            ExportToBasket(result);
            Calculation_Basket basket = new Calculation_Basket();
            basket.SelectCalculatedResult();
            int quoted = -1;
            basket.StartQuote += delegate(object sender, EventArgs e, int productIndex) { quoted = productIndex; };

            Click(basket, "btnQuote_Click");

            Assert.Equal(1, quoted);
        }

        // Error path: a basket file that can't be read is discarded, and the basket reads empty.
        [Fact]
        public void UnreadableBasketFileIsDiscarded()
        {
            File.WriteAllText(BasketFile, "<PRODUCTBASKET><Product><CBE><NoSuchColumn>1</NoSuchColumn></CBE></Product></PRODUCTBASKET>");

            ProductBasketDataBase.ReadPBSdfData();

            Assert.False(File.Exists(BasketFile));
            Assert.Equal(0, ProductBasketDataBase.SDFData.Rows.Count);
        }

        // Error path: reading back a two-stage or radiator entry whose index the basket doesn't
        // hold gives no result and leaves the basket file as it was.
        [Fact]
        public void ResultOfAnEntryNotInTheBasketLeavesTheBasket()
        {
            ExportToBasket(CalculatedResult());
            Calculation_Basket.ProductData.ProductIndex = "1";
            foreach (BPHEType type in new[] { BPHEType.TwoStage, BPHEType.Radiator })
            {
                Calculation_Basket.ProductData.BPHEUnitType = type;

                Assert.Null(MainForm.GetCalcResultFromProductBasket());

                Assert.Equal("B25T", ((XmlElement)ProductBasketDataBase.GetProduct(0)).GetAttribute("BPHE"));
            }
        }

        // Error path: clearing the basket before its data is loaded, with a basket file
        // that can't be read, discards the file and leaves an empty basket.
        [Fact]
        public void ClearingBeforeLoadingDiscardsAnUnreadableBasketFile()
        {
            File.WriteAllText(BasketFile, "<PRODUCTBASKET><Product><CBE><NoSuchColumn>1</NoSuchColumn></CBE></Product></PRODUCTBASKET>");
            ProductBasketDataBase.SDFData = null;

            ProductBasketDataBase.ClearSDFTable();

            Assert.False(File.Exists(BasketFile));
            Assert.Equal(0, ProductBasketDataBase.SDFData.Rows.Count);
        }

        // The quote dialog hands the customer data to the quote (OnQuoteCreate) and keeps the
        // header for the next quote, without its blank lines.
        [Fact]
        public void QuoteDialogOkGivesTheQuoteContentAndRemembersTheHeaderWithoutBlankLines()
        {
            string header = Settings.Default.HeaderTextQuote, footer = Settings.Default.FooterTextQuote, logo = Settings.Default.UserLogoQuote;
            try
            {
                using (QuoteDialog dialog = new QuoteDialog())
                {
                    QuoteContent content = null;
                    dialog.OnQuoteCreate += delegate(object sender, QuoteContent cont) { content = cont; };
                    Field<TextBox>(dialog, "tbCustomer").Text = "Customer AB";
                    Field<TextBox>(dialog, "tbReference").Text = "Ref 42";
                    Field<RichTextBox>(dialog, "rtbHeader").Text = "Line 1\n\nLine 2\n\n";

                    Click(dialog, "btnOk_Click");

                    Assert.NotNull(content);
                    Assert.Equal("Customer AB", content.Customer);
                    Assert.Equal("Ref 42", content.Reference);
                    Assert.Equal("Line 1\nLine 2", content.HeaderText);
                    Assert.Equal("Line 1\nLine 2", Settings.Default.HeaderTextQuote);
                }
            }
            finally
            {
                Settings.Default.HeaderTextQuote = header;
                Settings.Default.FooterTextQuote = footer;
                Settings.Default.UserLogoQuote = logo;
                Settings.Default.SDFDataPath = m_SavedPath;
                Settings.Default.Save();
            }
        }

        // From the main window: the toolbar Quote opens the product selector on the result,
        // then the quote dialog; the quote written from its answers (WordML, shown as Preview.html
        // without Word) holds the customer and the chosen article with its plate count.
        [Fact]
        public void ToolbarQuoteWritesTheQuoteOfTheChosenArticleForTheCustomer()
        {
            CalculatedInMainWindow(102);
            string preview = DeletedPreview();

            Answering(() => Field<ToolStripItem>(m_Form, "tsbTheQuote").PerformClick(), form =>
            {
                if (form is ProductSelect)
                    Click(((ProductSelect)form).calculation_ProdSel1, "btnOk_Click");
                else
                    QuoteForCustomer(form);
            });

            string quote = File.ReadAllText(preview);
            Assert.Contains("Customer AB", quote);
            Assert.Matches(@"Art No : 25-0001\d{3}", quote);
        }

        // Error path: a basket entry added from a result has no article yet, so the
        // browser's Quote first opens the product selector to choose one; cancelled, no quote is made.
        [Fact]
        public void QuoteOfABasketEntryWithoutArticleAsksForOneAndCancelledMakesNoQuote()
        {
            Calculation tab = CalculatedInMainWindow(102);
            List<string> opened = new List<string>();

            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                opened.Add(form.GetType().Name);
                if (form is Products)
                    form.BeginInvoke((Action)delegate
                    {
                        Click(Field<Calculation_Basket>(form, "calculation_Basket1"), "btnQuote_Click");
                        form.Close();
                    });
                else
                    form.Close();
            });

            Assert.Equal("null", ProductBasketDataBase.ReadPBSdfData().Rows[0]["ArtNo"]);
            Assert.Equal(new[] { "Products", "ProductSelect" }, opened);
        }

        // From the browser: a basket entry added from a result without an article gets one in
        // the product selector the browser's Quote opens; the entry then holds the article's product
        // code, material and ratings, the quote prints them as the quote of a new entry of that article
        // does, and the browser lists the article.
        [Fact]
        public void BrowserQuoteOfAnEntryWithoutArticlePrintsTheChosenArticle()
        {
            Calculation tab = CalculatedInMainWindow(102);
            string preview = DeletedPreview();
            object listed = null;

            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                if (form is Products)
                    form.BeginInvoke((Action)delegate
                    {
                        Calculation_Basket basket = Field<Calculation_Basket>(form, "calculation_Basket1");
                        Click(basket, "btnQuote_Click");
                        listed = basket.tvgvProducts.CurrentRow.Cells["ArtNo"].Value;
                        form.Close();
                    });
                else if (form is ProductSelect)
                    Click(((ProductSelect)form).calculation_ProdSel1, "btnOk_Click");
                else
                    QuoteForCustomer(form);
            });

            System.Data.DataRow entry = ProductBasketDataBase.ReadPBSdfData().Rows[0];
            Assert.Equal(new object[] { "AISI 316", "31", "45", "225" }, new[] { "PlateMaterial", "MaxWorkPress", "TestPress", "MaxWorkTemp" }.Select(c => entry[c]));
            string quote = TextOf(File.ReadAllText(preview));
            Assert.Contains("Heat exchanger : 25THMx8/1P-SC-S", quote);
            Assert.Contains("Plate material AISI 316 Max operating pressure bar 31 Test pressure bar 45 Max working temperature ºC 225", quote);
            Assert.Equal("25-0001", listed);
        }

        // From the main window: the result's "Add to basket" adds it to the basket and opens
        // the Product Browser on it, the newest entry.
        [Fact]
        public void AddToBasketFromTheResultOpensTheBrowserOnTheAddedResult()
        {
            ExportToBasket(CalculatedResult());
            Calculation tab = CalculatedInMainWindow(102);
            int rows = -1, selected = -1;

            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                Calculation_Basket basket = Field<Calculation_Basket>(form, "calculation_Basket1");
                rows = basket.tvgvProducts.Rows.Count;
                selected = basket.tvgvProducts.CurrentRow.Index;
                form.Close();
            });

            Assert.Equal(2, rows);
            Assert.Equal(1, selected);
            Assert.Equal(2, ProductBasketDataBase.ReadPBSdfData().Rows.Count);
        }

        // Short version (Settings.QuoteShortVersion): the Single Phase quote is written in
        // its short layout, which joins the pressure ratings in one row and leaves the customer out;
        // the two-stage short version, given the same product and answers, writes its quote too.
        [Fact]
        public void ShortVersionQuoteIsWrittenWhenTheSettingIsOn()
        {
            CalculatedInMainWindow(102);
            string preview = DeletedPreview();
            XmlElement product = null;
            QuoteDialog dialog = null;
            string twoStageQuote = null;
            Settings.Default.QuoteShortVersion = true;
            try
            {
                Answering(() => Field<ToolStripItem>(m_Form, "tsbTheQuote").PerformClick(), form =>
                {
                    if (form is ProductSelect)
                        Click(((ProductSelect)form).calculation_ProdSel1, "btnOk_Click");
                    else if (form is QuoteDialog)
                    {
                        dialog = (QuoteDialog)form;
                        product = (XmlElement)dialog.xmlCurrentProductData.Clone();
                        QuoteForCustomer(form);
                    }
                    else
                        form.Close();
                });
                string quote = File.ReadAllText(preview);
                Assert.Contains("Max operating pressure//Test pressure", quote);
                Assert.DoesNotContain("Customer AB", quote);

                DeletedPreview();
                Answering(() => Record.Exception(() => typeof(MainForm).GetMethod("CreateTwoStageShortVersionQuote", Private)
                    .Invoke(m_Form, new object[] { product, Field<QuoteContent>(dialog, "content"), dialog.Ariclenumber, dialog.Denomination })));
                Assert.True(File.Exists(preview));
                twoStageQuote = File.ReadAllText(preview);
            }
            finally
            {
                // The quote dialog saves the settings, this one with them.
                Settings.Default.QuoteShortVersion = false;
                Settings.Default.Save();
            }

            Assert.Contains("Max operating pressure//Test pressure", twoStageQuote);
        }

        // Two-stage version: a Two Stage system added to the basket from its result goes in
        // as one system of two products, and the browser's Quote writes the two-stage quote of both
        // heat exchangers for the customer.
        [Fact]
        public void TwoStageSystemFromTheBasketGetsTheTwoStageQuote()
        {
            ApplicationCalculation tab = ApplicationInMainWindow("TWOSTAGEAPPLICATION", "Two Stage", "SELDALIX.SSP.TwoStageApplication");
            string preview = DeletedPreview();

            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                if (form is Products)
                    form.BeginInvoke((Action)delegate
                    {
                        Click(Field<Calculation_Basket>(form, "calculation_Basket1"), "btnQuote_Click");
                        form.Close();
                    });
                else if (form is QuoteDialog)
                    QuoteForCustomer(form);
                else
                    form.Close();
            });

            Assert.Equal(2, ProductBasketDataBase.ReadPBSdfData().Rows.Count);
            string quote = File.ReadAllText(preview);
            Assert.Contains("Customer AB", quote);
            Assert.Contains("B25T/2S", quote);
            Assert.Contains("+/-1", quote);
        }

        // Two-stage version: the quote prints the quote dialog's comments as typed, braces
        // too, and the basket file holds each of the system's products with its plate material,
        // its whole product code and its ratings.
        [Fact]
        public void TwoStageQuotePrintsCommentsWithBracesAndTheBasketKeepsThePlateMaterials()
        {
            ApplicationCalculation tab = ApplicationInMainWindow("TWOSTAGEAPPLICATION", "Two Stage", "SELDALIX.SSP.TwoStageApplication");
            string preview = DeletedPreview();

            List<string> boxes = Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                if (form is Products)
                    form.BeginInvoke((Action)delegate
                    {
                        Click(Field<Calculation_Basket>(form, "calculation_Basket1"), "btnQuote_Click");
                        form.Close();
                    });
                else if (form is QuoteDialog)
                {
                    Field<RichTextBox>(form, "rtbComments").Text = "Deliver {week 12}";
                    QuoteForCustomer(form);
                }
                else
                    form.Close();
            });

            Assert.Empty(boxes);
            Assert.Contains("Comments : Deliver {week 12}", TextOf(File.ReadAllText(preview)));
            XmlDocument basket = new XmlDocument();
            basket.Load(BasketFile);
            List<XmlElement> products = basket.SelectNodes("PRODUCTBASKET/System/Product").Cast<XmlElement>().ToList();
            Assert.Equal(new[] { "AISI 316", "AISI 316" }, products.Select(p => p.SelectSingleNode("MiscData/Material")?.InnerText));
            Assert.Equal(new[] { "B*10T*H*SC*M*1P*S", "B*25T*H*SC*M*1P*S" }, products.Select(p => p.GetAttribute("XPC")));
            Assert.Equal(new[] { "31", "31" }, products.Select(p => p.SelectSingleNode("MiscData/MaxOpPressure")?.InnerText));
            // The two-stage unit's reference temperatures and channels of each stage, as its result
            // has them, and the densities at them (water is denser in the cooler pre-stage).
            foreach (string name in new[] { "RefTemp1_AfterStage", "RefTemp2_AfterStage", "RefTemp1_PreStage", "RefTemp2_PreStage", "Channels1_PreStage", "Channels2_PreStage" })
                Assert.Equal(products[1].SelectSingleNode("CalculatedData/" + name + "/@SIValue").Value, products[1].SelectSingleNode("MiscData/" + name).InnerText);
            foreach (string fluid in new[] { "1", "2" })
                Assert.True(double.Parse(products[1]["MiscData"]["Density" + fluid + "_PreStage"].InnerText) > double.Parse(products[1]["MiscData"]["Density" + fluid + "_AfterStage"].InnerText));
        }

        // The drawing order of a basket entry ("Order drawing..." in the browser): the dialog steps
        // through the system's products (radiator, then two-stage unit), and OK gives the chosen
        // CAD format.
        [Fact]
        public void DrawingOrderStepsThroughTheSystemsProducts()
        {
            ApplicationCalculation tab = ApplicationInMainWindow("TWOSTAGEAPPLICATION", "Two Stage", "SELDALIX.SSP.TwoStageApplication");
            List<string> articles = new List<string>();
            string format = null;

            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form =>
            {
                if (form is Products)
                    form.BeginInvoke((Action)delegate
                    {
                        try
                        {
                            Click(Field<Calculation_Basket>(form, "calculation_Basket1"), "btnOrderDrawing_Click");
                        }
                        catch (TargetInvocationException)
                        {
                            // No mail program under Mono: the mail to the drawing office can't open.
                        }
                        form.Close();
                    });
                else if (form is MailOrderDrawing)
                {
                    articles.Add(Field<TextBox>(form, "tbArticle").Text);
                    Click(form, "btnForward_Click");
                    articles.Add(Field<TextBox>(form, "tbArticle").Text);
                    Field<CheckBox>(form, "cbxDXF").Checked = true;
                    Field<Button>(form, "btnOk").PerformClick();
                    format = ((MailOrderDrawing)form).CadFormat;
                }
                else
                    form.Close();
            });

            Assert.Equal(2, articles.Count);
            Assert.Contains("10THM", articles[0]);
            Assert.Contains("25THM", articles[1]);
            Assert.Equal("dxf", format);
        }

        // A Two Stage system's two-stage unit, read back from the basket as the product selector
        // reads a system's product, gives the result stored for it (its empty values too); in a
        // basket whose outputs stand in another order (Flow1 after DP1), the outputs that still
        // stand in their place are read back as stored.
        [Fact]
        public void TwoStageUnitReadBackFromTheBasketGivesItsStoredResult()
        {
            ApplicationCalculation tab = ApplicationInMainWindow("TWOSTAGEAPPLICATION", "Two Stage", "SELDALIX.SSP.TwoStageApplication");
            Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form => form.Close());
            XmlDocument basket = new XmlDocument();
            basket.Load(BasketFile);
            XmlNode stored = basket.SelectSingleNode("PRODUCTBASKET/System/Product[2]/CalculatedData");
            Calculation_Basket.ProductData.ProductIndex = basket.SelectSingleNode("PRODUCTBASKET/System/@ProductIndex").Value;
            Calculation_Basket.ProductData.BPHEUnitType = BPHEType.TwoStage;

            ApplicationResult result = MainForm.GetCalcResultFromProductBaskets();

            Assert.Equal(double.Parse(stored["Plates"].InnerText), result.OutputValues["Plates"].SIValue);
            Assert.Equal(double.Parse(stored["InTemp2"].InnerText), result.OutputValues["InTemp2"].SIValue);
            Assert.Null(result.OutputValues["Channels12"].SIValue);

            stored.InsertAfter(stored["Flow1"], stored["DP1"]);
            basket.Save(BasketFile);
            result = MainForm.GetCalcResultFromProductBaskets();

            Assert.Null(result.OutputValues["Flow1"]);
            Assert.Equal(double.Parse(stored["InTemp2"].InnerText), result.OutputValues["InTemp2"].SIValue);
            Assert.Equal(double.Parse(stored["Plates"].InnerText), result.OutputValues["Plates"].SIValue);
        }

        // An Air Dryer system (its models carry no automatic-performance setting, and both of its
        // components are B10T) is added beside what the basket held, each of its products with
        // its own CBE block.
        [Fact]
        public void AirDryerSystemIsAddedBesideWhatTheBasketHeld()
        {
            ExportToBasket(CalculatedResult());
            ApplicationCalculation tab = ApplicationInMainWindow("AIRDRYERAPPLICATION", "Air Dryer", "SELDALIX.SSP.AirDryerApplication");

            List<string> boxes = Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form => form.Close());

            Assert.Empty(boxes);
            Assert.Equal(3, ProductBasketDataBase.ReadPBSdfData().Rows.Count);
            XmlDocument basket = new XmlDocument();
            basket.Load(BasketFile);
            foreach (XmlElement product in basket.SelectNodes("PRODUCTBASKET/System/Product"))
                Assert.Equal(new[] { product.SelectSingleNode("CalculatedData/Plates").InnerText }, product.SelectNodes("CBE/Plates1").Cast<XmlNode>().Select(n => n.InnerText));
            // Each product carries the inputs of its own component.
            Assert.Equal(new[] { "RefToAir", "AirToAir" }.Select(c => ((ApplicationBPHEComponent)((IApplicationInput)tab.CalculationData).ApplicationComponents[c]).Inputs.Cast<SSPValue>().Select(v => v.Name)),
                basket.SelectNodes("PRODUCTBASKET/System/Product").Cast<XmlNode>().Select(p => p.SelectNodes("InputData/*").Cast<XmlNode>().Select(n => n.Name)));
        }

        // District Energy: a component row chosen with a left click and then right-clicked for its
        // menu's "Add to basket" is added to the basket.
        [Fact]
        public void DistrictEnergyComponentIsAddedFromItsRowMenu()
        {
            ApplicationCalculation tab = ApplicationInMainWindow("DISTRICTENERGYAPPLICATION", "District Energy", "SELDALIX.SSP.DistrictEnergyApplication");
            DataGridView grid = (DataGridView)tab.Controls.Find("treeGridViewResults", true)[0];
            grid.GetType().GetMethod("ExpandNode", Private).Invoke(grid, new object[] { grid.Rows[0] });
            foreach (MouseButtons button in new[] { MouseButtons.Left, MouseButtons.Right })
                tab.calculation_Result1.GetType().GetMethod("treeGridViewResults_CellMouseClick", Private).Invoke(tab.calculation_Result1,
                    new object[] { grid, new DataGridViewCellMouseEventArgs(1, 1, 1, 1, new MouseEventArgs(button, 1, 1, 1, 0)) });

            List<string> boxes = Answering(() => Click(tab.calculation_Result1, "tsmiAddToBasket_Click"), form => form.Close());

            Assert.Empty(boxes);
            Assert.Equal(new object[] { "B*25T*H*SC*M*1P*S" }, ProductBasketDataBase.ReadPBSdfData().Rows.Cast<System.Data.DataRow>().Select(r => r["Type"]));
        }

        /// <summary>The main window (licensed for the application) with the application's default quickstart calculated in a tab.</summary>
        private ApplicationCalculation ApplicationInMainWindow(string licence, string quickstart, string calculation)
        {
            StartMainWindow(licence);
            XmlDocument quickstarts = new XmlDocument();
            quickstarts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Default Quickstarts.xml"));
            string application = "<SSP>" + quickstarts.SelectSingleNode("SSP/QuickstartApp[@name='" + quickstart + "']").OuterXml + "</SSP>";
            Assert.True(m_Form.OpenQuickStartCalculation(calculation, application, CALCULATIONINTERFACETYPE.IAPPLICATION));
            ApplicationCalculation tab = (ApplicationCalculation)m_Form.GetActiveCalculation();
            tab.Calculate();
            return tab;
        }

        // From the main window: the status bar's "Appending" drop-down sets whether products
        // added to the basket are appended, and shows the choice.
        [Fact]
        public void AppendingDropDownSetsTheBasketMode()
        {
            StartMainWindow();
            ToolStripDropDownButton mode = Field<ToolStripDropDownButton>(m_Form, "AddProductOption");

            mode.DropDownItems.Cast<ToolStripItem>().First(item => item.Text == "NotAppending").PerformClick();

            Assert.Equal(AddingProductToPBSetting.NotAppending, Settings.Default.AddingProductToBasketSetting);
            Assert.Equal("NotAppending", mode.Text);
        }

        /// <summary>
        /// Quotes what start quotes (OK in the product selector, the quote dialog for "Customer AB")
        /// and gives the quote's text, its tags left out.
        /// </summary>
        private static string QuoteText(Action start)
        {
            string preview = DeletedPreview();
            Answering(start, form =>
            {
                if (form is ProductSelect)
                    Click(((ProductSelect)form).calculation_ProdSel1, "btnOk_Click");
                else
                    QuoteForCustomer(form);
            });
            return TextOf(File.ReadAllText(preview));
        }

        private void ToolbarQuote()
        {
            Field<ToolStripItem>(m_Form, "tsbTheQuote").PerformClick();
        }

        private static string TextOf(string html)
        {
            return Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), @"\s+", " ");
        }

        // After a delete: with the basket's first entry deleted in the browser, its rows'
        // positions are no longer their ProductIndex values; the toolbar quote still prints the
        // product just chosen (B10T), not the entry whose ProductIndex is its position (B25T).
        [Fact]
        public void ToolbarQuoteAfterADeleteInTheBrowserQuotesTheChosenProduct()
        {
            CalculationResult result = CalculatedResult();
            ExportToBasket(result);
            ExportToBasket(result);
            CalculatedInMainWindow(101);
            Answering(() => Field<ToolStripItem>(m_Form, "tsbProductBrows").PerformClick(), form => form.BeginInvoke((Action)delegate
            {
                Calculation_Basket basket = Field<Calculation_Basket>(form, "calculation_Basket1");
                basket.SelectFirstArticle();
                Click(basket, "btnDelete_Click");
                form.Close();
            }));

            Assert.Contains("Heat exchanger : 10THMx", QuoteText(ToolbarQuote));
        }

        // Normal quote of a result (its row's Quote): the sketch's Dimensions group prints
        // its A-F rows, once, and the Totals group keeps its heading.
        [Fact]
        public void NormalQuotePrintsTheDimensionRows()
        {
            Calculation tab = CalculatedInMainWindow(102);

            string quote = QuoteText(() => Click(tab.calculation_Result1, "tsmiQuote_Click"));

            Assert.Contains("TOTALS", quote);
            Assert.Contains("DIMENSIONS A mm 526 +/-1 B mm 119 +/-1 C mm 470 +/-1 D mm 63.0 +/-1 F mm 28.7 +/-3%", quote);
            Assert.Equal(quote.IndexOf(" A mm "), quote.LastIndexOf(" A mm "));
        }

        // The quote's connection locations list each side's own ports, as the product
        // selector draws the layout F1,F3/F4,F2 (side 1 on F1 and F3, side 2 on F4 and F2).
        [Fact]
        public void QuoteConnectionLocationsListEachSidesPorts()
        {
            CalculatedInMainWindow(102);

            Assert.Contains("Connection locations in/out F1,F3 F4,F2", QuoteText(ToolbarQuote));
        }

        // In the product selector, once the second article (10-0002) is chosen, the first
        // one's fixed accessory 3001 is offered unticked, a click on its box ticks it, and OK adds it.
        [Fact]
        public void AccessoryFixedForTheFirstArticleCanBeTickedForTheSecond()
        {
            CalculatedInMainWindow(101);

            Answering(() => Field<ToolStripItem>(m_Form, "tsbProductSelector").PerformClick(), form => form.BeginInvoke((Action)delegate
            {
                Calculation_ProdSel panel = ((ProductSelect)form).calculation_ProdSel1;
                Calculation_Articles articles = Field<Calculation_Articles>(panel, "calculation_Articles1");
                DataGridView grid = Field<DataGridView>(articles, "dgvAN");
                DataGridViewRow second = grid.Rows.Cast<DataGridViewRow>().First(r => "10-0002".Equals(r.Cells["BaseArtNo"].Value));
                grid.CurrentCell = second.Cells["BaseArtNo"];
                articles.GetType().GetMethod("gvProductSelector_CellClick", Private).Invoke(articles, new object[] { grid, new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, second.Index) });
                DataGridView accessories = articles.calculation_Accessories1.dgvAcc;
                DataGridViewRow insulation = accessories.Rows.Cast<DataGridViewRow>().First(r => r.Tag == null && "3001".Equals(r.Cells[1].Value));
                accessories.CurrentCell = insulation.Cells[0];
                typeof(DataGridView).GetMethod("OnCellMouseClick", Private).Invoke(accessories,
                    new object[] { new DataGridViewCellMouseEventArgs(0, insulation.Index, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
                Click(panel, "btnOk_Click");
            }));

            Assert.Equal("3001/D-3001/Both", ProductBasketDataBase.ReadPBSdfData().Rows[0]["AddArtNo1"]);
        }
    }
}
