using System;
using System.Reflection;
using System.Windows.Forms;
using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.Properties;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class BasketTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        // Job 24: the quote dialog hands the customer data to the quote (OnQuoteCreate) and keeps the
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

                    typeof(QuoteDialog).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { dialog, EventArgs.Empty });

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
                Settings.Default.Save();
            }
        }
    }
}
