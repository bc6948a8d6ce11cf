/*
 * Turns a calculation result or a quote element into a WordprocessingML report file and opens it
 * for the user. Each report method builds a ReportWML and names its file from a calculation or
 * display name plus the digits from DateTimeNow. The file goes in the folder from
 * TemporaryFolderPath, and its path is added to a static list shared by all instances before the
 * file is saved. The viewer is then picked from registry versions: Word 11 or later, else WordView
 * 8 or later, else CreatePreview converts the file to Preview.html through XSLT.xslt and the shell
 * opens that. Preview and Print show an HTML file inside the container form's WebBrowser, and
 * Print needs Preview to have run first.
 */
using Microsoft.Win32;
using SELDALIX.SSP.Dialogs;
using SELDALIX.SSP.Utilities;
using SELDALIX.SSP.WMLPrintPreview;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
namespace SELDALIX.SSP
{
    public class PrintPreviewWML
    {
        /// <summary>
        /// Lowest Word major version, as parsed by GetWordVersion, that opens the report directly;
        /// below it the WordView or HTML path is taken.
        /// </summary>
        internal static int MIN_WORD_VERSION = 11;
        /// <summary>
        /// Lowest WordView version used when Word is older than MIN_WORD_VERSION; when both are too
        /// old, the report is shown as HTML.
        /// </summary>
        internal static int MIN_WORDVIEW_VERSION = 8;
        /// <summary>
        /// Form that receives the WebBrowser made by Preview; only the one-argument constructor
        /// sets it.
        /// </summary>
        private Form ContainerForm;
        /// <summary>
        /// Created by Preview and used by Print, so Print has no browser until Preview has run.
        /// </summary>
        private WebBrowser webBrowser;
        private string m_XmlFileName;
        public string m_HTMLFileName;
        public static int iFileCounter = 0;
        private ReportWML m_report;
        /// <summary>
        /// Static, so every instance adds its report paths to one list; each report method also
        /// creates it when null, because the parameterless constructor does not.
        /// </summary>
        private static SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList wmlFileArrayList;
        public string XmlFileName
        {
            get
            { return m_XmlFileName; }
            set
            { m_XmlFileName = value; }

        }
        public string HTMLFileName
        {
            get
            { return m_HTMLFileName; }
            set
            { m_HTMLFileName = value; }
        }

        public PrintPreviewWML(Form ParentForm)
        {
            // Keeps the parent form for Preview and makes sure the shared file list exists before
            // any report is made.
            ContainerForm = ParentForm;
            if (wmlFileArrayList == null)
                wmlFileArrayList = new SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList();
        }

        /// <summary>
        /// Leaves ContainerForm and the browser null, so an instance made this way can produce
        /// reports but cannot use Preview or Print.
        /// </summary>
        public PrintPreviewWML()
        {

        }
        public void Preview()
        {


            // HTMLFileName must name a file already in the temp folder, for example one written by
            // CreatePreview.
            string htmlfile = this.TemporaryFolderPath() + "\\" + m_HTMLFileName;
            webBrowser = new System.Windows.Forms.WebBrowser();
            webBrowser.Name = "wbPrintoutPreview";
            webBrowser.Location = new System.Drawing.Point(20, 10);
            webBrowser.Height = 900;
            webBrowser.Width = 750;
            webBrowser.ScrollBarsEnabled = true;
            // The Uri constructor needs an absolute path; if TemporaryFolderPath returned empty,
            // htmlfile is relative and this throws UriFormatException.
            webBrowser.Navigate(new Uri(htmlfile));
            // The browser gets a fixed 750 by 900 size at (20, 10) and does not follow the form's
            // size.
            ContainerForm.Controls.Add(webBrowser);
            webBrowser.Visible = true;

        }


        public void Print()
        {

            // Opens the browser's own print preview dialog for the page that Preview loaded.
            webBrowser.ShowPrintPreviewDialog();
        }

        /*
            This method creates an HTML file frm .XML file
        */
        public void CreatePreview(string filename)
        {

            //Generating output files from input file
            string xml, xsl, html;
            // sheet storages.
            xsl = Application.StartupPath + "\\XSLT.xslt";
            // The input path is passed to the transform as given and is also kept in XmlFileName.
            xml = filename;
            XmlFileName = filename;

            // HTMLFileName must be set beforehand; as a bare name, the output lands in whatever
            // directory is current during Transform.
            html = m_HTMLFileName;
            //Performing transformation using .NET framework API.
            XslCompiledTransform xslt = new System.Xml.Xsl.XslCompiledTransform();
            // XsltSettings(false, true) turns off the document() function and turns on embedded
            // script blocks in the stylesheet.
            xslt.Load(xsl, new XsltSettings(false, true), null);
            string FolderName = Directory.GetCurrentDirectory();
            // The current directory is switched to the temp folder so the relative output name
            // resolves there, e.g. Preview.html becomes a file inside TempSSPWordML; this setting
            // is process-wide.
            Directory.SetCurrentDirectory(this.TemporaryFolderPath());
            //transforming file
            //Input file-->XsltSheet-->Output File
            xslt.Transform(xml, html);
            // Puts back the directory saved before the switch, so the rest of the application sees
            // the same current directory as before.
            Directory.SetCurrentDirectory(FolderName);
        }

        public string TemporaryFolderPath()
        {
            // Path.GetTempPath already ends in a separator, so plain concatenation gives the
            // folder path; the returned path also ends in a separator, which callers rely on when
            // they append a bare file name.
            string TempPath = string.Empty;
            try
            {
                TempPath = Path.GetTempPath();
                if (!Directory.Exists(TempPath + "TempSSPWordML"))
                {
                    Directory.CreateDirectory(TempPath + "TempSSPWordML" + "\\");
                }
                return TempPath + "TempSSPWordML" + "\\";
            }
            catch (System.Exception ex)
            {
                // On any failure a translated message is shown and an empty string is returned;
                // report methods check for that and keep the bare file name.
                MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.ErrorUnableToRetrieveTEMPDirectoryPath", SELDALIX.SSP.Properties.Settings.Default.WorkingLanguage, "Error:Unable to retrieve TEMP directory path.") + ex.Message);
                return string.Empty;
            }
        }


        ~PrintPreviewWML()
        {

        }

        /*
            This function calls the ReportWML class for creating the WMl file 
            for the result class coming from type Application Result

        */
        public void PreviewReport(object result, PrintOut printout, bool totalFooter)
        {

            String strDate = DateTimeNow();
            m_report = new ReportWML(result, printout, totalFooter);

            string strCalculationType = string.Empty;
            // An ApplicationResult is named through GetApplicationCalculationType; any other
            // object is cast to CalculationResult, so passing another type throws
            // InvalidCastException here.
            if (result is ApplicationResult)
                strCalculationType = GetApplicationCalculationType(result);
            else
                strCalculationType = ((CalculationResult)result).CalculationMethod;

            // The type and the DateTimeNow digits are joined with no separator, followed by .xml.
            m_report.WMLFileName = strCalculationType + strDate + ".xml";

            #region Initializing the WMLFile name path and set it to the report class
            // TemporaryFolderPath is called twice; the first call creates the folder when it is
            // missing.
            if (this.TemporaryFolderPath() != string.Empty)
                m_report.WMLFileName = this.TemporaryFolderPath() + m_report.WMLFileName;
            #endregion
            #region add generated .xml file to the list so that they can be deleted when SSP exits
            if (wmlFileArrayList == null)
                wmlFileArrayList = new SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList();
            // The full path is recorded in the shared list before the file is written.
            wmlFileArrayList.Add(m_report.WMLFileName);
            #endregion
            #region sets the Image location and  creates the WML Layout and prints the printout WML layout
            // ImagePath is a relative path while Image_Logo carries the embedded bitmap; both are
            // set before CreateDefaultWmlLayout builds the layout.
            m_report.ImagePath = ".\\SELDALIXLogo_Red.png";
            m_report.Image_Logo = Properties.Resources.SELDALIXLogo_Red;
            m_report.CreateDefaultWmlLayout();
            // Application results use the two-stage document builder with the type label; plain
            // calculation results use the language document builder.
            if (result is ApplicationResult)
                m_report.CreatePrintoutDocument2S(totalFooter, strCalculationType);
            else
                m_report.CreateLanguagePrintoutDocument(totalFooter);
            // Runs before any viewer is started, and each viewer opens WMLFileName by path.
            m_report.SaveAndClose();
            #endregion
            #region Invoking the .XML file in Word or WordView if above 2003


            // Example: Word registered as version 12 meets the minimum of 11, and the else branch
            // opens winword; with no Word registered, GetWordVersion gives 0 and WordView is
            // tried.
            if (GetWordVersion() < MIN_WORD_VERSION)
            {
                RegistryKey rk2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Wordview.document");
                if (GetWordViewVersion() < MIN_WORDVIEW_VERSION)
                {
                    // The HTML fallback always uses this one name, so each new fallback preview
                    // overwrites the previous one in the temp folder.
                    this.m_HTMLFileName = "Preview.html";
                    CreatePreview(m_report.WMLFileName);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.EnableRaisingEvents = false;
                    // The path is quoted so spaces in the temp path survive; the .html file itself
                    // is started rather than a browser executable.
                    p.StartInfo.FileName = "\"" + this.TemporaryFolderPath() + this.m_HTMLFileName + "\"";
                    p.Start();
                }
                else
                {

                    // WordView is started by executable name with the quoted report path as its
                    // only argument.
                    System.Diagnostics.Process.Start("WORDVIEW.EXE", ("\"" + m_report.WMLFileName + "\""));
                    rk2.Close();
                }
            }
            else
            {
                // Word is started by executable name with the quoted report path as its argument.
                System.Diagnostics.Process.Start("winword.EXE", ("\"" + m_report.WMLFileName + "\""));
            }
            #endregion
        }

        public string GetApplicationCalculationType(object appres)
        {
            // Maps an ApplicationResult to a label: more than two component results give District
            // Energy Application, otherwise the first component's method decides, with Evaporator
            // giving AirDryer and anything else TwoStage. Example: two components, the first with
            // method Evaporator, give AirDryer. Any other object gives an empty string, and a
            // result with no components throws when element 0 is read.
            string result = string.Empty;

            if (appres is ApplicationResult)
            {
                if (((ApplicationResult)appres).ComponentCalculationResults.Count > 2)
                    result = "District Energy Application";
                else
                {
                    if (((ApplicationResult)appres).ComponentCalculationResults[0].CalculationMethod.Equals("Evaporator"))
                        result = "AirDryer";

                    else
                        result = "TwoStage";
                }
            }
            return result;
        }
        /*
            This function calls the ReportWML class for creating the WMl file 
            for the result class coming from type Calculation Result

        */
        public void PreviewReport(CalculationResult result, PrintOut printout, bool totalFooter, string calculationName)
        {
            String strDate = DateTimeNow();
            m_report = new ReportWML(result, printout, totalFooter);

            // Looks up the type named by printout.Name in the SSP.Engine assembly and creates an
            // instance; if the type is not found, GetType returns null and CreateInstance throws
            // before any file is written.
            ICalculation strCalculation = (ICalculation)Activator.CreateInstance(Assembly.Load("SSP.Engine").GetType(printout.Name));

            // The name starts with the display name from Utils.GetCalculationDisplayName for
            // calculationName, not with the calculation method.
            m_report.WMLFileName = string.Format("{0}{1}", Utils.GetCalculationDisplayName(calculationName), strDate + ".xml");

            #region Initializing the WMLFile name path and set it to the report class
            if (this.TemporaryFolderPath() != string.Empty)
                m_report.WMLFileName = this.TemporaryFolderPath() + m_report.WMLFileName;
            #endregion
            #region add generated .xml file to the list so that they can be deleted when SSP exits
            if (wmlFileArrayList == null)
                wmlFileArrayList = new SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList();
            wmlFileArrayList.Add(m_report.WMLFileName);
            #endregion
            #region sets the Image location and  creates the WML Layout and prints the printout WML layout
            m_report.ImagePath = ".\\SELDALIXLogo_Red.png";
            m_report.Image_Logo = Properties.Resources.SELDALIXLogo_Red;
            m_report.CreateDefaultWmlLayout();
            // Single-stage results always use CreatePrintoutDocument, passing the heading
            // description and the result's calculation type text.
            m_report.CreatePrintoutDocument(totalFooter, m_report.Heading.sDescription, result.CalculationType.Text);
            m_report.SaveAndClose();
            #endregion
            #region Invoking the .XML file in Word or WordView if above 2003


           // Same viewer choice as the other PreviewReport overload: Word, then WordView, then the
           // HTML fallback.
           if (GetWordVersion() < MIN_WORD_VERSION)
            {
                RegistryKey rk2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Wordview.document");
                if (GetWordViewVersion() < MIN_WORDVIEW_VERSION)
                {
                    this.m_HTMLFileName = "Preview.html";
                    CreatePreview(m_report.WMLFileName);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.EnableRaisingEvents = false;
                    p.StartInfo.FileName = "\"" + this.TemporaryFolderPath() + this.m_HTMLFileName + "\"";
                    p.Start();
                }
                else
                {

                    System.Diagnostics.Process.Start("WORDVIEW.EXE", ("\"" + m_report.WMLFileName + "\""));
                    rk2.Close();
                }
            }
            else
            {
                System.Diagnostics.Process.Start("winword.EXE", ("\"" + m_report.WMLFileName + "\""));
            }
            #endregion


        }


        internal void QuoteReportOE(XmlElement result, PrintOut printout, QuoteExtraData ExtraData, SELDALIX.SSP.Dialogs.QuoteContent content)
        {

            String strDate = DateTimeNow();
            // Builds a quote report from an XML result element, using the quote extra data and
            // content settings.
            m_report = new ReportWML(result, printout, ExtraData, content);

            // The file name comes from the element's CalculationMethod attribute plus the
            // timestamp digits.
            m_report.WMLFileName = result.GetAttribute("CalculationMethod") + strDate + ".xml";

            #region Initializing the WMLFile name path and set it to the report class
            if (this.TemporaryFolderPath() != string.Empty)
                m_report.WMLFileName = this.TemporaryFolderPath() + m_report.WMLFileName;
            #endregion
            #region add generated .xml file to the list so that they can be deleted when SSP exits
            if (wmlFileArrayList == null)
                wmlFileArrayList = new SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList();
            wmlFileArrayList.Add(m_report.WMLFileName);
            #endregion
            #region sets the Image location and  creates the WML Layout and prints the printout WML layout
            m_report.ImagePath = ".\\SELDALIXLogo_Red.png";
            m_report.Image_Logo = Properties.Resources.SELDALIXLogo_Red;
            m_report.CreateDefaultWmlLayout();
            // Only the default layout is built before saving; unlike the other report methods, no
            // printout document step runs here.
            m_report.SaveAndClose();
            #endregion
            #region Invoking the .XML file in Word or WordView if above 2003


            if (GetWordVersion() < MIN_WORD_VERSION)
            {
                RegistryKey rk2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Wordview.document");
                if (GetWordViewVersion() < MIN_WORDVIEW_VERSION)
                {
                    this.m_HTMLFileName = "Preview.html";
                    CreatePreview(m_report.WMLFileName);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.EnableRaisingEvents = false;
                    p.StartInfo.FileName = "\"" + this.TemporaryFolderPath() + this.m_HTMLFileName + "\"";
                    p.Start();
                }
                else
                {

                    System.Diagnostics.Process.Start("WORDVIEW.EXE", ("\"" + m_report.WMLFileName + "\""));
                    rk2.Close();
                }
            }
            else
            {
                System.Diagnostics.Process.Start("winword.EXE", ("\"" + m_report.WMLFileName + "\""));
            }
            #endregion


        }

        internal void QuoteReport(XmlElement result, PrintOut printout, QuoteExtraData ExtraData, SELDALIX.SSP.Dialogs.QuoteContent content, string[] strArticleNo, string[] strDenomination, string[] strArticleNo2S, string[] strDenomination2S, string displayName)
        {

            String strDate = DateTimeNow();
            m_report = new ReportWML(result, printout, ExtraData, content);
            // A root element named System marks a two-stage application, which gets a fixed file
            // name prefix; any other element is named from its DisplayName attribute.
            if (result.Name.Equals("System"))
                m_report.WMLFileName = "TwoStageApplication" + strDate + ".xml";
            else
                m_report.WMLFileName = result.GetAttribute("DisplayName") + strDate + ".xml";


            #region Initializing the WMLFile name path and set it to the report class
            if (this.TemporaryFolderPath() != string.Empty)
                m_report.WMLFileName = this.TemporaryFolderPath() + m_report.WMLFileName;
            #endregion

            #region add generated .xml file to the list so that they can be deleted when SSP exits
            if (wmlFileArrayList == null)
                wmlFileArrayList = new SELDALIX.SSP.WMLPrintPreview.WMLFileArrayList();
            wmlFileArrayList.Add(m_report.WMLFileName);
            #endregion
            #region sets the Image location and  creates the WML Layout and prints the printout WML layout
            m_report.ImagePath = ".\\SELDALIXLogo_Red.png";
            m_report.Image_Logo = Properties.Resources.SELDALIXLogo_Red;
            m_report.CreateDefaultWmlLayout();

            // The two-stage builder takes both sets of article numbers and denominations, while
            // the other builder takes one set plus the basic article number and product data.
            if (result.Name.Equals("System"))
                m_report.CreatePrintoutDocument2S(content, strArticleNo, strDenomination, strArticleNo2S, strDenomination2S, displayName);
            else
                m_report.CreatePrintoutDocument(content, SELDALIX.SSP.UserControls.Calculation_Basket.ProductData.ExBasicArtNo, strArticleNo, strDenomination, displayName, SELDALIX.SSP.UserControls.Calculation_Basket.ProductData);

            m_report.SaveAndClose();
            #endregion
            #region Invoking the .XML file in Word or WordView if above 2003


            if (GetWordVersion() < MIN_WORD_VERSION)
            {
                RegistryKey rk2 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Wordview.document");
                if (GetWordViewVersion() < MIN_WORDVIEW_VERSION)
                {
                    this.m_HTMLFileName = "Preview.html";
                    CreatePreview(m_report.WMLFileName);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.EnableRaisingEvents = false;
                    p.StartInfo.FileName = "\"" + this.TemporaryFolderPath() + this.m_HTMLFileName + "\"";
                    p.Start();
                }
                else
                {

                    System.Diagnostics.Process.Start("WORDVIEW.EXE", ("\"" + m_report.WMLFileName + "\""));
                    rk2.Close();
                }
            }
            else
            {
                System.Diagnostics.Process.Start("winword.EXE", ("\"" + m_report.WMLFileName + "\""));
            }
            #endregion


        }

        /*
            formates the current time in string
        */
        private string DateTimeNow()
        {
            // Builds a digit string of year, month, day, hour, minute, second and millisecond,
            // each after the year padded to two digits. Example: 9:05:03 and 7 ms give 09, 05, 03
            // and 07, while 123 ms stays 123, so the string is 16 or 17 characters long.
            string strYear, strMonth, strDay, strHour, strMinute, strSecond, strMillisecond;
            strYear = System.DateTime.Now.Date.Year.ToString();
            strMonth = System.DateTime.Now.Month.ToString();
            if (strMonth.Length < 2)
                strMonth = "0" + strMonth;

            strDay = System.DateTime.Now.Day.ToString();
            if (strDay.Length < 2)
                strDay = "0" + strDay;

            strHour = System.DateTime.Now.Hour.ToString();
            if (strHour.Length < 2)
                strHour = "0" + strHour;

            strMinute = System.DateTime.Now.Minute.ToString();
            if (strMinute.Length < 2)
                strMinute = "0" + strMinute;

            strSecond = System.DateTime.Now.Second.ToString();
            if (strSecond.Length < 2)
                strSecond = "0" + strSecond;

            strMillisecond = System.DateTime.Now.Millisecond.ToString();
            if (strMillisecond.Length < 2)
                strMillisecond = "0" + strMillisecond;

            string strDateTime = string.Format("{0}{1}{2}{3}{4}{5}{6}", strYear, strMonth, strDay, strHour, strMinute, strSecond, strMillisecond); ;

            return strDateTime;
        }

        public static int GetWordVersion()
        {
            int version = 0;
            // Reads the default value of the CurVer subkey under the Word.Application ProgID in
            // HKEY_CLASSES_ROOT and parses the text after its last dot. Example:
            // Word.Application.12 gives 12.
            RegistryKey rk1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Word.Application");
            if (rk1 != null)
            {
                RegistryKey rk2 = rk1.OpenSubKey("CurVer");
                if (rk2 != null)
                {
                    string curVer = (string)rk2.GetValue(null);
                    // TryParse leaves version at 0 when the suffix is not a number, and a missing
                    // key also leaves 0, so either reads as Word not being installed.
                    int.TryParse(curVer.Substring(curVer.LastIndexOf('.') + 1), out version);
                    rk2.Close();
                }
                rk1.Close();
            }
            return version;
        }
        public static int GetWordViewVersion()
        {
            // Works like GetWordVersion for the Wordview.Document ProgID, and its result is
            // compared with MIN_WORDVIEW_VERSION.
            int version = 0;
            RegistryKey rk1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Wordview.Document");
            if (rk1 != null)
            {
                RegistryKey rk2 = rk1.OpenSubKey("CurVer");
                if (rk2 != null)
                {
                    string curVer = (string)rk2.GetValue(null);
                    int.TryParse(curVer.Substring(curVer.LastIndexOf('.') + 1), out version);
                    rk2.Close();
                }
                rk1.Close();
            }
            return version;
        }
    }
}
