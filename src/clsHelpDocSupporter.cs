using System.IO;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Help for a warning of a result or for an input of a calculation screen: the help document
    /// beside the program opened at the keyword, or the online help when the document is missing.
    /// </summary>
    internal class clsHelpDocSupporter
    {
        internal const string HelpFileName = "SSPG7HelpDoc.chm";

        /// <summary>
        /// key is a warning code followed by "@" (a result's warning) or the name of the input
        /// control last pressed; the keyword looked up is the key without the "@".
        /// </summary>
        public void ReadWarningXML(string key)
        {
            string helpFile = Path.Combine(Application.StartupPath, HelpFileName);
            if (File.Exists(helpFile) && new FileInfo(helpFile).Length > 0)
            {
                Help.ShowHelp(null, helpFile, HelpNavigator.KeywordIndex, key.TrimEnd('@'));
            }
            else
            {
                System.Diagnostics.Process.Start(Properties.Settings.Default.OnlinePDFHelp);
            }
        }
    }
}
