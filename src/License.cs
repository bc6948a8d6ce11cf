using System;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SELDALIX.SSP
{
    /// <summary>What CheckLicense found.</summary>
    public enum LicenseStatus
    {
        Valid,
        Demo,
        Expired,
        DemoExpired,
        Invalid
    }

    /// <summary>What Download did with the licence the licence server sent.</summary>
    public enum LicenseDownloadResult
    {
        CheckOk,
        LicenseUpdated,
        LicenseEmpty,
        RegistrationCanceled
    }

    /// <summary>
    /// The user's licence: the registration details, the machine it was issued for (footprint),
    /// its expiry date, and the packages and features it unlocks. It is kept in License.xml in
    /// the user's data folder.
    /// Packages and features are taken from a licence only when it carries the vendor's signature.
    /// Licences are signed by the vendor's licence server, and the vendor's key is not part of
    /// this program's source, so no signature verifies here: every licence read is a demo licence
    /// with no packages and no features.
    /// </summary>
    public class License
    {
        private StringCollection m_Packages = new StringCollection();
        private StringCollection m_Features = new StringCollection();

        public License()
        {
            Id = string.Empty;
            Name = string.Empty;
            Company = string.Empty;
            Email = string.Empty;
            Country = string.Empty;
            Footprint = string.Empty;
            ExpieryDate = DateTime.MinValue;
        }

        /// <summary>The licence of this user and machine, read from License.xml.</summary>
        public static License CurrentLicense()
        {
            License license = new License();
            license.GetUserLicense();
            return license;
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.LocalUserAppDataPath, "License.xml"); }
        }

        #region Registration details

        /// <summary>The licence's id at the licence server; empty until the server gives one.</summary>
        public string Id { get; set; }

        public string Name { get; set; }

        public string Company { get; set; }

        public string Email { get; set; }

        public string Country { get; set; }

        /// <summary>True while the licence server waits for the user to confirm the e-mail address.</summary>
        public bool EmailNotVerified { get; set; }

        #endregion

        #region What the licence unlocks

        public StringCollection Packages
        {
            get { return m_Packages; }
        }

        public StringCollection Features
        {
            get { return m_Features; }
        }

        public DateTime ExpieryDate { get; set; }

        /// <summary>True when the licence read carries the vendor's valid signature.</summary>
        public bool Signature { get; set; }

        public bool IsDemo
        {
            get { return !Signature; }
        }

        /// <summary>Whether CheckLicense compares the licence's footprint with this machine's.</summary>
        public bool CheckFootprints { get; set; }

        public LicenseStatus ActiveStatus { get; set; }

        #endregion

        #region Footprint

        /// <summary>The footprint of the machine the licence was issued for.</summary>
        public string Footprint { get; set; }

        /// <summary>This machine's footprint: a hash of the machine's and the user's names.</summary>
        public string CurrentFootprint
        {
            get
            {
                return Hash(string.Format("{0}|{1}|{2}|{3}", Environment.MachineName, Environment.UserDomainName,
                    Environment.UserName, Environment.ProcessorCount));
            }
        }

        /// <summary>The licence's footprint as it is sent to the licence server.</summary>
        public string EncryptedFootprint
        {
            get { return Hash(Footprint); }
        }

        private static string Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        #endregion

        public LicenseStatus CheckLicense()
        {
            if (CheckFootprints && Footprint.Length > 0 && Footprint != CurrentFootprint)
            {
                return LicenseStatus.Invalid;
            }
            if (IsDemo)
            {
                return ExpieryDate < DateTime.Now ? LicenseStatus.DemoExpired : LicenseStatus.Demo;
            }
            return ExpieryDate < DateTime.Now ? LicenseStatus.Expired : LicenseStatus.Valid;
        }

        /// <summary>Reads the licence from License.xml; with no file it stays a new demo licence.</summary>
        public void GetUserLicense()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    GetUserLicense(File.ReadAllText(FilePath));
                }
                catch (XmlException)
                {
                    // A damaged file leaves a demo licence; registering again writes a new one.
                }
            }
        }

        /// <summary>Reads the licence from its XML (License.xml, or the licence server's reply).</summary>
        public void GetUserLicense(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            Id = Text(doc, "Id");
            Name = Text(doc, "Name");
            Company = Text(doc, "Company");
            Email = Text(doc, "Email");
            Country = Text(doc, "Country");
            Footprint = Text(doc, "Footprint");
            EmailNotVerified = Text(doc, "EmailNotVerified") == "true";
            DateTime expiry;
            ExpieryDate = DateTime.TryParse(Text(doc, "ExpieryDate"), System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.None, out expiry) ? expiry : DateTime.MinValue;

            m_Packages.Clear();
            m_Features.Clear();
            Signature = SignatureVerifies(doc);
            if (Signature)
            {
                foreach (XmlNode node in doc.SelectNodes("SSPLicense/Packages/Package"))
                {
                    m_Packages.Add(node.InnerText);
                }
                foreach (XmlNode node in doc.SelectNodes("SSPLicense/Features/Feature"))
                {
                    m_Features.Add(node.InnerText);
                }
            }
        }

        /// <summary>
        /// Whether the licence carries the vendor's valid signature. The key to check it with is the
        /// vendor's and is not in this source, so no licence verifies.
        /// </summary>
        private static bool SignatureVerifies(XmlDocument doc)
        {
            return false;
        }

        private static string Text(XmlDocument doc, string name)
        {
            XmlNode node = doc.SelectSingleNode("SSPLicense/" + name);
            return node == null ? string.Empty : node.InnerText;
        }

        /// <summary>
        /// Takes the licence the licence server sent. An empty reply means the server holds no
        /// licence for this user. A licence would be taken only with the vendor's valid signature
        /// (see SignatureVerifies), so any other reply leaves this licence as it is.
        /// </summary>
        public LicenseDownloadResult Download(string licenseXml)
        {
            if (string.IsNullOrEmpty(licenseXml))
            {
                return LicenseDownloadResult.LicenseEmpty;
            }
            return LicenseDownloadResult.CheckOk;
        }

        /// <summary>The licence as XML, as Save writes it (the registration details, no signature).</summary>
        public string Xml
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                {
                    w.WriteStartElement("SSPLicense");
                    w.WriteElementString("Id", Id);
                    w.WriteElementString("Name", Name);
                    w.WriteElementString("Company", Company);
                    w.WriteElementString("Email", Email);
                    w.WriteElementString("Country", Country);
                    w.WriteElementString("Footprint", Footprint);
                    w.WriteElementString("ExpieryDate", ExpieryDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    w.WriteElementString("EmailNotVerified", EmailNotVerified ? "true" : "false");
                    w.WriteEndElement();
                }
                return sb.ToString();
            }
        }

        /// <summary>Writes the licence to License.xml.</summary>
        public void Save()
        {
            File.WriteAllText(FilePath, Xml);
        }
    }
}
