// Stand-in for the two image search services that the Bing and Google finders ask, which no longer
// exist: a small HTTP server that answers both request forms by their path, whatever host the
// request names, so the program reaches it through a proxy setting. Its results are the .jpg and
// .png files of one folder whose name holds a word of the query. See the README's stand-ins section.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace SearchService
{
    /// <summary>
    /// Unlike the real services, which searched the web, this server answers only from one local
    /// folder. A query matches files by name, Total counts those matches, and every image and
    /// thumbnail URL points back to this server's /images/ path on localhost. Requests are handled
    /// one at a time on the main loop, and any exception is answered with a 500.
    /// </summary>
    internal static class Program
    {
        private static readonly XNamespace Mms = "http://schemas.microsoft.com/LiveSearch/2008/04/XML/multimedia";

        private static string _folder;
        private static int _port;

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: SearchService <image folder> [port]");
                return 2;
            }

            _folder = Path.GetFullPath(args[0]);
            _port = args.Length > 1 ? int.Parse(args[1]) : 8080;

            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://*:{0}/", _port));
            listener.Start();
            Console.WriteLine("Serving the images of {0} on port {1}.", _folder, _port);

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context.Request.Url.AbsolutePath, context.Request.QueryString, context.Response);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("{0}: {1}", context.Request.Url, ex.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(string path, NameValueCollection query, HttpListenerResponse response)
        {
            if (path.EndsWith("/xml.aspx"))
            {
                // Bing form: paged by Image.Count and Image.Offset.
                List<string> files = Find(query["Query"]);
                int count = int.Parse(query["Image.Count"] ?? "10");
                int offset = int.Parse(query["Image.Offset"] ?? "0");
                var document = new XElement("SearchResponse",
                    new XAttribute(XNamespace.Xmlns + "mms", Mms),
                    new XElement(Mms + "Image",
                        new XElement(Mms + "Total", files.Count),
                        new XElement(Mms + "Offset", offset),
                        new XElement(Mms + "Results", files.Skip(offset).Take(count).Select(file =>
                        {
                            int[] size = PixelSize(file);
                            return new XElement(Mms + "ImageResult",
                                new XElement(Mms + "MediaUrl", ImageUrl(file)),
                                new XElement(Mms + "Width", size[0]),
                                new XElement(Mms + "Height", size[1]),
                                new XElement(Mms + "Thumbnail", new XElement(Mms + "Url", ImageUrl(file))));
                        }))));
                Write(response, "text/xml", Encoding.UTF8.GetBytes(document.ToString()));
            }
            else if (path.EndsWith("/search/images"))
            {
                // Google form: rsz=large gives 8 results from start, else 4; sizes are strings.
                int count = query["rsz"] == "large" ? 8 : 4;
                int start = int.Parse(query["start"] ?? "0");
                var results = Find(query["q"]).Skip(start).Take(count).Select(file =>
                {
                    int[] size = PixelSize(file);
                    return new { tbUrl = ImageUrl(file), unescapedUrl = ImageUrl(file), width = size[0].ToString(), height = size[1].ToString() };
                }).ToArray();
                string json = new JavaScriptSerializer().Serialize(new { responseData = new { results = results } });
                Write(response, "application/json", Encoding.UTF8.GetBytes(json));
            }
            else if (path.StartsWith("/images/"))
            {
                string file = Path.Combine(_folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring("/images/".Length))));
                if (!IsImage(file) || !File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                Write(response, file.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "image/jpeg", File.ReadAllBytes(file));
            }
            else
            {
                response.StatusCode = 404;
            }
        }

        /// <summary>
        /// The folder's images whose file name contains a word of the query, ignoring case, quotes
        /// and the word "cover".
        /// </summary>
        private static List<string> Find(string query)
        {
            string[] words = (query ?? "").Replace("\"", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(word => !word.Equals("cover", StringComparison.OrdinalIgnoreCase)).ToArray();
            return Directory.GetFiles(_folder).Where(IsImage).OrderBy(file => file)
                .Where(file => words.Any(word => Path.GetFileName(file).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0))
                .ToList();
        }

        private static bool IsImage(string file)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            return extension == ".jpg" || extension == ".png";
        }

        private static string ImageUrl(string file)
        {
            return string.Format("http://localhost:{0}/images/{1}", _port, Uri.EscapeDataString(Path.GetFileName(file)));
        }

        private static int[] PixelSize(string file)
        {
            using (var image = System.Drawing.Image.FromFile(file))
            {
                return new[] { image.Width, image.Height };
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
