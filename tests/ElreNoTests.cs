/*
 * Checks FinstatClient.GetCompany against a local HTTP server started from FinstatServer.Program.
 * The server serves the companies listed in companies.xml beside the test binaries and knows the
 * key pair "key" and "secret". Every test starts its own server on a fresh port and closes it in
 * Dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using ElreNo;
using Xunit;

namespace Tests
{
    public class ElreNoTests : IDisposable
    {
        private readonly HttpListener server;
        private readonly string url;

        public ElreNoTests()
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped at once
            // so that the server can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = FinstatServer.Program.Start(port, "key", "secret",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "companies.xml"));
            url = "http://127.0.0.1:" + port + "/";
        }

        public void Dispose() => server.Close();

        [Fact]
        public void GetCompany_ReturnsTheCompanyFieldByField()
        {
            var x = XElement.Parse(new FinstatClient().GetCompany("87654321", url, "key", "secret", "1", "test"));
            Assert.Equal("FinstatResult", x.Name.LocalName);
            Assert.Equal("Modra Tlaciaren a.s.", (string)x.Element("Name"));
            Assert.Equal("Dunajska", (string)x.Element("Street"));
            Assert.Equal("7A", (string)x.Element("StreetNumber"));
            Assert.Equal("Bratislava", (string)x.Element("City"));
            Assert.Equal("81108", (string)x.Element("ZipCode"));
            Assert.Equal("Slovensko", (string)x.Element("Country"));
            Assert.Equal("2021987654", (string)x.Element("Dic"));
            // An empty IcDPH element is expected, not a missing one; casting a missing element to
            // string gives null, which would fail this check.
            Assert.Equal("", (string)x.Element("IcDPH"));
            Assert.Equal("87654321", (string)x.Element("Ico"));
        }

        /// <summary>
        /// One case asks for an id the server does not know, the other signs with the wrong private
        /// key; both must come back wrapped in an Error element rather than throw.
        /// </summary>
        [Theory]
        [InlineData("99999999", "secret")]
        [InlineData("12345678", "wrong")]
        public void GetCompany_GivesAnErrorElement(string ico, string privateKey)
        {
            string result = new FinstatClient().GetCompany(ico, url, "key", privateKey, "1", "test");
            Assert.StartsWith("<Error>", result);
            Assert.EndsWith("</Error>", result);
        }
    }
}
