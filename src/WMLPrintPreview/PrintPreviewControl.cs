/*
 * Hosts a WebBrowser, docked to fill the control, that shows a report after converting it to HTML.
 * Preview runs the external nxslt2 tool from the startup folder with XSLT.xslt, writes the HTML
 * into the TempSSPWordML temp folder, waits for the tool to exit and then navigates to the result.
 * Print opens the browser's print preview for that page.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using SELDALIX.SSP;
namespace SELDALIX.SSP.WMLPrintPreview
{
    class PrintPreviewControl : System.Windows.Forms.UserControl
    {

        private string m_XmlFileName;
        private string m_HTMLFileName;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser browserPreview;
        /// <summary>
        /// Component attached under the WMLPrintPreview.PrintPreviewControl namespace and disposed
        /// with the container.
        /// </summary>
        private SELDALIX.SSP.FormTranslator formTranslator1;

        public PrintPreviewControl()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Deletes this control's HTML file from the TempSSPWordML folder, leaving other files in
        /// the folder alone, and writes any failure to the debug output.
        /// </summary>
        ~PrintPreviewControl()
        {
            try
            {
                if (!string.IsNullOrEmpty(m_HTMLFileName) && !Path.IsPathRooted(m_HTMLFileName))
                    File.Delete(Path.Combine(Path.Combine(Path.GetTempPath(), "TempSSPWordML"), m_HTMLFileName));
            }
            catch (System.Exception ex)
            {
             Debug.WriteLine("Error: Unable to delete the temporary file \n" + ex.Message);
            }
        }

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

        public int WebHeight
        {
            // Client height of the docked browser, so it follows the control's current size.
            get { return this.browserPreview.ClientSize.Height; }
        }

        public void Preview(string WMLfilepath)
        {


            string xslt2 = Application.StartupPath + "\\nxslt2"; ;
            string xml = WMLfilepath;

            string xsl = Application.StartupPath + "\\XSLT.xslt";
            // With no name set, the HTML name is the input file name with its last extension swapped,
            // e.g. Report.xml becomes Report.html.
            if (m_HTMLFileName == null || m_HTMLFileName == string.Empty)
                m_HTMLFileName = string.Format("{0}.html", Path.GetFileNameWithoutExtension(WMLfilepath));

            string html = m_HTMLFileName;
            // Arguments are the quoted input, the stylesheet and -o with the output name; the
            // output is a bare name, so it lands in the working directory set next.
            ProcessStartInfo startInfo = new ProcessStartInfo(string.Format("{0}", xslt2), string.Format("\"{0}\" \"{1}\" -o \"{2}\"", xml, xsl, html));
            startInfo.WorkingDirectory = this.TemporaryFolderPath() + "\\";
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            Process p = Process.Start(startInfo);
            // Blocks the calling thread until the tool exits, so the HTML file is written before
            // navigation.
            p.WaitForExit();
            string htmlfile = TemporaryFolderPath() + "\\" + m_HTMLFileName;
            // With an empty folder path from TemporaryFolderPath, htmlfile is relative and the Uri
            // constructor throws.
            browserPreview.Navigate(new Uri(htmlfile));


        }
        public void Print()
        {

            browserPreview.ShowPrintPreviewDialog();
        }

        /*
        creates Temperory folder under windows 
        */
        private string TemporaryFolderPath()
        {

            // Unlike the version in PrintPreviewWML, the returned path has no trailing separator,
            // so callers here append one, and on failure the message shown is not translated.
            string TempPath = string.Empty;
            try
            {
                TempPath = Path.GetTempPath();
                if (!Directory.Exists(TempPath + "TempSSPWordML"))
                {
                    Directory.CreateDirectory(TempPath + "TempSSPWordML");
                }
                return TempPath + "TempSSPWordML";
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error:Unable to retrieve TEMP directory path." + ex.Message);
                return string.Empty;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.browserPreview = new System.Windows.Forms.WebBrowser();
            this.formTranslator1 = new SELDALIX.SSP.FormTranslator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).BeginInit();
            this.SuspendLayout();
            // browserPreview
            this.browserPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserPreview.Location = new System.Drawing.Point(0, 0);
            this.browserPreview.MinimumSize = new System.Drawing.Size(20, 20);
            this.browserPreview.Name = "browserPreview";
            this.browserPreview.Size = new System.Drawing.Size(396, 294);
            this.browserPreview.TabIndex = 0;
            // formTranslator1
            this.formTranslator1.Namespace = "WMLPrintPreview.PrintPreviewControl";
            // PrintPreviewControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browserPreview);
            this.Name = "PrintPreviewControl";
            this.Size = new System.Drawing.Size(396, 294);
            ((System.ComponentModel.ISupportInitialize)(this.formTranslator1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
