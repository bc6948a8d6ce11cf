// Stand-in for the SSP.Engine calculation engine (product database), which the program loads with
// Assembly.Load("SSP.Engine") and which can't be had here. Only what the program calls.
// The data is one file, ps.bin beside the assembly: a DataSet written as XML with its schema, holding the
// product tables, the fluid tables and the printout and warning translations.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Xml;
using global::SSP.Fluids;

namespace SELDALIX.SSP
{
    public class Database
    {
        public const string FileName = "ps.bin";
        private const string ServiceNamespace = "http://webservices.example/sspg7";
        private static Database s_Database;

        public static Database GetDatabase()
        {
            if (s_Database == null)
            {
                s_Database = new Database();
                s_Database.ForceLoadDatabases();
            }
            return s_Database;
        }

        /// <summary>The folder of the data files, ending with a separator.</summary>
        public string DatabasePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        public DataSet Products;
        public DataSet Data;
        public FluidDataBase FluidDataBase;
        /// <summary>Language (culture name) → key → text.</summary>
        public Dictionary<string, Dictionary<string, string>> PrintoutTranslations;
        public Dictionary<string, Dictionary<string, string>> WarningsTranslations;
        /// <summary>Language → font the printouts of that language use.</summary>
        public Dictionary<string, string> PrintoutFonts;
        /// <summary>Language → column of the fluid table Language with the fluid names in it.</summary>
        public Dictionary<string, string> PrintoutFluidLanguages;

        /// <summary>Reads the data file again and rebuilds what comes from it.</summary>
        public void ForceLoadDatabases()
        {
            DataSet data = new DataSet();
            data.ReadXml(DatabasePath + FileName, XmlReadMode.ReadSchema);
            Products = data;
            Data = data;
            FluidDataBase = new FluidDataBase(data);
            PrintoutTranslations = ReadTranslations(data.Tables["PrintoutTranslations"]);
            WarningsTranslations = ReadTranslations(data.Tables["WarningsTranslations"]);
            PrintoutFonts = new Dictionary<string, string>();
            PrintoutFluidLanguages = new Dictionary<string, string>();
            foreach (DataRow row in data.Tables["Languages"].Rows)
            {
                PrintoutFonts[(string)row["Culture"]] = (string)row["Font"];
                PrintoutFluidLanguages[(string)row["Culture"]] = (string)row["FluidColumn"];
            }
            HeatExchangers.Reset();
        }

        /// <summary>A table of Key and one column per language; an empty cell is a key missing in that language.</summary>
        private static Dictionary<string, Dictionary<string, string>> ReadTranslations(DataTable table)
        {
            Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>();
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName == "Key")
                    continue;
                Dictionary<string, string> texts = new Dictionary<string, string>();
                foreach (DataRow row in table.Rows)
                    if (row[column] is string)
                        texts[(string)row["Key"]] = (string)row[column];
                translations[column.ColumnName] = texts;
            }
            return translations;
        }

        /// <summary>
        /// Fetches the data file from the update service when its hash (md5, hex) differs from the local
        /// file's, then reloads. The file comes from the service's GetFile operation (SOAP 1.1, base64).
        /// </summary>
        public void UpdateDatabases(string serviceUrl, IWebProxy proxy, string md5)
        {
            if (string.IsNullOrEmpty(md5) || string.Equals(md5, FileHash(DatabasePath + FileName), StringComparison.OrdinalIgnoreCase))
                return;
            using (WebClient client = new WebClient())
            {
                client.Proxy = proxy;
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"" + ServiceNamespace + "/GetFile\"";
                string reply = client.UploadString(serviceUrl, string.Format(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                    "<soap:Body><GetFile xmlns=\"{0}\"><fileName>{1}</fileName></GetFile></soap:Body></soap:Envelope>", ServiceNamespace, FileName));
                XmlDocument answer = new XmlDocument();
                answer.XmlResolver = null;
                answer.LoadXml(reply);
                byte[] file = Convert.FromBase64String(answer.GetElementsByTagName("GetFileResult", ServiceNamespace)[0].InnerText);
                if (!string.Equals(md5, Hex(MD5.Create().ComputeHash(file)), StringComparison.OrdinalIgnoreCase))
                    return;
                File.WriteAllBytes(DatabasePath + FileName, file);
            }
            ForceLoadDatabases();
        }

        private static string FileHash(string path)
        {
            if (!File.Exists(path))
                return string.Empty;
            using (MD5 md5 = MD5.Create())
                return Hex(md5.ComputeHash(File.ReadAllBytes(path)));
        }

        private static string Hex(byte[] bytes) { return BitConverter.ToString(bytes).Replace("-", string.Empty); }
    }
}
