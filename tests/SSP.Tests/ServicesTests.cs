using System.IO;
using System.Net;
using System.Net.Sockets;
using SELDALIX.SSP.SSPWebServices_Licensing;
using Xunit;

namespace SELDALIX.SSP.Tests
{
    public class ServicesTests
    {
        // Program.Main asks the licence service through its proxy (Licensing.cs) whether it is up, and
        // Program.Apply asks it for the licence of this machine's footprint and applies for one. The
        // stand-in server is up and refuses: no licence details and an empty licence Id.
        [Fact]
        public void LicenceServiceIsUpAndRefusesEveryLicence()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener server = WebServices.Program.Start(port, Path.GetTempPath(), Path.Combine(Path.GetTempPath(), "ssp-services-test.log"));
            try
            {
                using (var licensing = new Licensing())
                {
                    licensing.Url = "http://127.0.0.1:" + port + "/Licensing.asmx";
                    Assert.True(licensing.GetWebServiceHealth());
                    Assert.Equal("", licensing.GetLicenseDetailsFromFootprint("footprint"));
                    Assert.Equal("", licensing.ApplyForLicense2("<SSPLicense><Email>user@example.com</Email></SSPLicense>"));
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
