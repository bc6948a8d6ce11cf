using System.Drawing;
using System.Windows.Forms;

namespace SELDALIX.SSP.ErrorHandling
{
    /// <summary>
    /// The dialog ErrHandler shows after an unhandled error: it says that the error was logged
    /// and reported, and shows the error's text.
    /// </summary>
    public class ErrorReporting : Form
    {
        private readonly Label message;

        /// <summary>The dialog with the caller's own message in place of the general one.</summary>
        public ErrorReporting(string customMessage, string exceptionText) : this(exceptionText)
        {
            message.Text = customMessage;
        }

        public ErrorReporting(string exceptionText)
        {
            string language = Properties.Settings.Default.WorkingLanguage;
            Text = FormTranslator.Translate("SELDALIX.SSP.ErrorHandling.ErrorReporting.Text", language, "Error");
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new Size(520, 320);

            message = new Label
            {
                Text = FormTranslator.Translate("SELDALIX.SSP.ErrorHandling.ErrorReporting.Message", language,
                    "An error has occurred. It has been logged and reported to SELDALIX. Please save your work; restart SSP if it does not work as expected."),
                Dock = DockStyle.Top,
                Height = 48,
                Padding = new Padding(8)
            };
            TextBox details = new TextBox
            {
                Text = exceptionText,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

            Controls.Add(details);
            Controls.Add(message);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
