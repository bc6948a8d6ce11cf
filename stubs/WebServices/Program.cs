// Stand-in for the vendor's SOAP web services that the program's proxies call: Licensing.asmx
// (src/SSPWebServices_Licensing), Updating.asmx (src/SSPWebServices_Updating) and ErrorReporting.asmx
// (src/SSPWebServices_ErrorReporting). One HTTP server on
// 127.0.0.1 answers SOAP 1.1 as those proxies expect:
//   Licensing       refuses every licence request: GetWebServiceHealth is true, GetDate the server's date, every
//                   licence, registration or notification request false or empty (no licence);
//                   SendMailToSeldalix(Key, From, Body, subject): the feedback mail, appended to the log file.
//   Updating        GetFileHash(fileName): MD5 of that file in the data folder, 32 lower-case hex digits;
//                   GetFile(fileName): the file's bytes (base64).
//   ErrorReporting  ReportErrorWithEmail(exception, email): appended to the log file.
// Usage: mono WebServices.exe [port (8765)] [data folder (beside the exe)] [log file (WebServices.log
// beside the exe)]. It stops on a signal, or by itself when the process that started it ends.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebServices
{
    public static class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static string dataFolder, logFile;
        static readonly object logLock = new object();

        public static void Main(string[] args)
        {
            string exeFolder = AppDomain.CurrentDomain.BaseDirectory;
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            HttpListener listener = Start(port, args.Length > 1 ? args[1] : exeFolder,
                args.Length > 2 ? args[2] : Path.Combine(exeFolder, "WebServices.log"));
            Console.WriteLine("Web service stand-in listening on http://127.0.0.1:{0}/", port);
            // The parent's end shows as a new parent id (the orphan is adopted); checked each second.
            int parent = ParentId();
            while (parent == 0 || ParentId() == parent)
                Thread.Sleep(1000);
            listener.Stop();
        }

        static int ParentId()
        {
            if (!File.Exists("/proc/self/stat"))
                return 0;
            string stat = File.ReadAllText("/proc/self/stat");
            return int.Parse(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
        }

        /// <summary>Starts serving on 127.0.0.1:port on background threads; Stop() the listener to end.</summary>
        public static HttpListener Start(int port, string data, string log)
        {
            dataFolder = data;
            logFile = log;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Handle(HttpListenerContext context)
        {
            string body;
            try
            {
                var request = new XmlDocument();
                request.XmlResolver = null;
                request.Load(context.Request.InputStream);
                var names = new XmlNamespaceManager(request.NameTable);
                names.AddNamespace("soap", SoapNs);
                var call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
                body = Answer(Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath), call);
                context.Response.StatusCode = 200;
            }
            catch (Exception ex)
            {
                body = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + Escape(ex.Message) + "</faultstring></soap:Fault>";
                context.Response.StatusCode = 500;
            }
            byte[] reply = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + SoapNs
                + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + body + "</soap:Body></soap:Envelope>");
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }

        /// <summary>The body of the reply to one call of one service. Wrapped calls are answered in the
        /// request's namespace as &lt;opResponse&gt;&lt;opResult&gt;; an unknown call is a fault.</summary>
        static string Answer(string service, XmlElement call)
        {
            string op = call.LocalName;
            switch (service + "." + op)
            {
                case "Licensing.GetWebServiceHealth":
                    return Wrapped(call, "true");
                case "Licensing.GetDate":
                    return Wrapped(call, XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                case "Licensing.SendMailToSeldalix":
                    Log("Mail from " + Param(call, "From") + " (licence " + Param(call, "Key") + "): " + Param(call, "subject"), Param(call, "Body"));
                    return Wrapped(call, "true");
                case "Licensing.UpdateLicenseXml":
                    return Wrapped(call, "false");
                case "Licensing.ApplyForLicense2":
                case "Licensing.GetLicenseDetailsFromFootprint":
                case "Licensing.CheckLicense":
                case "Licensing.UpdateLicenseDetails":
                case "Licensing.GetXmlDetails":
                    return Wrapped(call, "");
                case "Updating.GetFileHash":
                    using (var md5 = MD5.Create())
                        return Wrapped(call, BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(DataFile(call)))).Replace("-", "").ToLowerInvariant());
                case "Updating.GetFile":
                    return Wrapped(call, Convert.ToBase64String(File.ReadAllBytes(DataFile(call))));
                case "ErrorReporting.ReportErrorWithEmail":
                    Log("Error report from " + Param(call, "email"), Param(call, "exception"));
                    return Wrapped(call, null);
            }
            throw new InvalidOperationException("No operation " + op + " in " + service);
        }

        static string Wrapped(XmlElement call, string result)
        {
            string op = call.LocalName;
            return "<" + op + "Response xmlns=\"" + call.NamespaceURI + "\">"
                + (result == null ? "" : "<" + op + "Result>" + Escape(result) + "</" + op + "Result>")
                + "</" + op + "Response>";
        }

        static string Param(XmlElement call, string name)
        {
            foreach (XmlNode node in call.ChildNodes)
                if (node.LocalName == name)
                    return node.InnerText;
            return "";
        }

        /// <summary>The named file of the data folder; a path in the name is ignored.</summary>
        static string DataFile(XmlElement call)
        {
            return Path.Combine(dataFolder, Path.GetFileName(Param(call, "fileName")));
        }

        static void Log(string title, string text)
        {
            lock (logLock)
                File.AppendAllText(logFile, "=== " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + title + Environment.NewLine + text + Environment.NewLine);
        }

        static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
    }
}
