/*
 * Tests the update dialog against a local HTTP server that answers only requests for Assembly.txt
 * under the given prefix, serving a chosen version line followed by a change-description line.
 * Each check gets a fresh loopback port, constructs the dialog and reads its info text. The server
 * is closed afterwards.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Assembly.Tests
{
    public class UpdatesFormTests
    {
        private static int FreePort()
        {
            // Port 0 makes the system assign a free port; stopping the listener releases it so
            // HttpListener can bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Serves the given first line as Assembly.txt and gives the dialog's text for version 1.2.0.0.
        /// </summary>
        private static string CheckAgainst(string served)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/Aktualizacje/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            // Only one request is answered.
            server.BeginGetContext(ar =>
            {
                HttpListenerContext c = server.EndGetContext(ar);
                byte[] body = Encoding.ASCII.GetBytes(served + "\r\nopis zmian\r\n");
                if (c.Request.Url.AbsolutePath == "/Aktualizacje/Assembly.txt") c.Response.OutputStream.Write(body, 0, body.Length);
                else c.Response.StatusCode = 404;
                c.Response.Close();
            }, null);
            try
            {
                // The text is read straight after construction, so the dialog must finish its
                // check inside the constructor; finally closes the server even if that throws.
                return new UpdatesForm("Assembly", "1.2.0.0", url).info.Text;
            }
            finally
            {
                server.Close();
            }
        }

        [Fact]
        public void ANewerVersionIsReportedWithTheShopAddress()
        {
            string text = CheckAgainst("1.10.0.0");
            Assert.Contains("nowa wersja programu: 1.10.0.0", text);
            Assert.Contains(Program.VersionLink, text);
        }

        [Fact]
        public void TheSameOrAnOlderVersionIsUpToDate()
        {
            Assert.StartsWith("Program jest aktualny", CheckAgainst("1.2.0.0"));
            Assert.StartsWith("Program jest aktualny", CheckAgainst("1.1.9.9"));
        }

        [Fact]
        public void AStoppedServerCannotBeReached()
        {
            // Nothing listens on the freed port, so the connection fails.
            string text = new UpdatesForm("Assembly", "1.2.0.0", "http://127.0.0.1:" + FreePort() + "/Aktualizacje/").info.Text;
            Assert.StartsWith("Nie można połączyć się z serwerem aktualizacji", text);
        }
    }
}
