/*
 * Drives the composed Bing finder against a local HttpListener that a process-wide proxy routes it
 * to. The test checks how the option values turn into query parameters. It then answers with a
 * hand-made XML page and checks that the totals are read back.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AlbumArtOrganizer.ImageFinder;
using Xunit;
using Bing = AlbumArtOrganizer.Plugins.Bing.Model;

namespace AlbumArtOrganizer.Tests
{
    public class BingImageFinderTests
    {
        [Fact]
        public async Task FindImagesAsksTheServiceAndReadsTheResultsPage()
        {
            IImageFinder finder = PluginJoiningTests.Compose().GetExportedValues<IImageFinder>().Single(f => f.Name == "Bing");
            finder.Options.OfType<Bing.OptionSearchFormatString>().Single().Value = "{0} {1}";
            finder.Options.OfType<Bing.OptionSafeSearch>().Single().Value = "Strict";
            finder.Options.OfType<Bing.OptionImageSize>().Single().Value = "Medium";

            // Binding to port 0 lets the system pick a free port. Stopping the listener releases
            // that port so the HttpListener below can claim it.
            var freePort = new TcpListener(IPAddress.Loopback, 0);
            freePort.Start();
            int port = ((IPEndPoint)freePort.LocalEndpoint).Port;
            freePort.Stop();

            // The finder names the real service's host; the proxy brings its request here.
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
            listener.Start();
            // The default proxy is process-wide, so the old one is kept here and restored in the
            // finally block, where it cannot leak into other tests.
            IWebProxy defaultProxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://localhost:" + port);
            try
            {
                // FindImages blocks until the listener replies, so it runs on another task.
                // WhenAny returns as soon as a request arrives or the search ends early, for
                // example by throwing, and the assertion then reports that exception.
                Task<IImageFinderResults> search = Task.Run(() => finder.FindImages("Low", "Things We Lost"));
                Task<HttpListenerContext> request = listener.GetContextAsync();
                await Task.WhenAny(request, search);
                Assert.True(request.IsCompleted, "no request reached the service: " + search.Exception);

                HttpListenerContext context = await request;
                Assert.Equal("/xml.aspx", context.Request.Url.AbsolutePath);
                var query = context.Request.QueryString;
                Assert.Equal("Low Things We Lost", query["Query"]);
                Assert.Equal("Strict", query["Adult"]);
                Assert.Equal("Size:Medium", query["Image.Filters"]);
                // No option sets these values, so 25 and 0 are the finder's own page size and its
                // first-page offset.
                Assert.Equal("25", query["Image.Count"]);
                Assert.Equal("0", query["Image.Offset"]);

                // An empty Results list with Total 60 is enough to show that the finder reads
                // Total and Offset from the mms namespace.
                byte[] body = Encoding.UTF8.GetBytes(
                    "<SearchResponse xmlns:mms=\"http://schemas.microsoft.com/LiveSearch/2008/04/XML/multimedia\">" +
                    "<mms:Image><mms:Total>60</mms:Total><mms:Offset>0</mms:Offset><mms:Results /></mms:Image></SearchResponse>");
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();

                IImageFinderResults results = await search;
                Assert.Equal(60, results.TotalResultsCount);
                Assert.Equal(0, results.Offset);
            }
            finally
            {
                WebRequest.DefaultWebProxy = defaultProxy;
                listener.Close();
            }
        }
    }
}
