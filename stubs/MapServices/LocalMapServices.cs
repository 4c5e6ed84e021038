// Stand-in for the web services the Map 3D jobs call: an ArcGIS image service (its information and exportImage as JSON, the
// exported images as blank JPEG tiles of the size asked, over HTTPS) and a WMS server (GetCapabilities), on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace MapServices
{
    public class LocalMapServices : IDisposable
    {
        private static X509Certificate2 certificate;
        private readonly TcpListener http;
        private readonly TcpListener https;
        private readonly int maxRequests;
        private int requests;

        // listens on the port given (0: any free one) and on a free one for HTTPS; answers at most maxRequests requests
        public LocalMapServices(int port = 0, int maxRequests = 200)
        {
            this.maxRequests = maxRequests;
            if (certificate == null)
            {
                string folder = Path.GetDirectoryName(typeof(LocalMapServices).Assembly.Location);
                certificate = new X509Certificate2(Path.Combine(folder, "localhost.pfx"), "localhost", X509KeyStorageFlags.Exportable);
                Trust(Path.Combine(folder, "localhost.crt"));
            }
            http = Listen(port, false);
            https = Listen(0, true);
        }

        // the image services by name: the others answer an error
        public List<string> ImageServices { get; } = new List<string> { "Imagery" };
        public double PixelSize { get; set; } = 1;
        public int MaxImageSize { get; set; } = 100;
        public int Wkid { get; set; } = 3857;
        public double[] Extent { get; set; } = { 0, 0, 100000, 100000 };
        public List<string> CoordinateSystems { get; } = new List<string> { "EPSG:3857", "EPSG:4326", "EPSG:26916" };

        public string Url => "http://127.0.0.1:" + ((IPEndPoint)http.LocalEndpoint).Port;
        public string SecureUrl => "https://127.0.0.1:" + ((IPEndPoint)https.LocalEndpoint).Port;

        // the paths and queries asked, in order
        public List<string> Requests { get; } = new List<string>();

        // the user trusts the local server's certificate (for 127.0.0.1), as cert-sync --user puts it in Mono's store: its file
        // named by the hash of its subject (openssl x509 -hash)
        private static void Trust(string certificateFile)
        {
            string trusted = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "new-certs", "Trust");
            Directory.CreateDirectory(trusted);
            File.Copy(certificateFile, Path.Combine(trusted, "88d0bdcb.0"), true);
        }

        private TcpListener Listen(int port, bool secure)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Accept(listener, secure)) { IsBackground = true }.Start();
            return listener;
        }

        private void Accept(TcpListener listener, bool secure)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Serve(client, secure)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client, bool secure)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    if (secure)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine() ?? "";
                    // Headers are skipped and no request body is read, so only parameters in the
                    // query string count; the form fields of a POST are never seen, though ArcGIS
                    // accepts them.
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string target = requestLine.Split(' ').Skip(1).FirstOrDefault() ?? "/";
                    bool allowed;
                    lock (Requests)
                    {
                        Requests.Add(target);
                        // Once the count passes maxRequests, every request gets 503 from this
                        // stub, whatever it asks for.
                        allowed = ++requests <= maxRequests;
                    }
                    string contentType;
                    byte[] body = allowed ? Answer(target, out contentType) : Text("Too many requests", "text/plain", out contentType);
                    int status = !allowed ? 503 : body == null ? 404 : 200;
                    body = body ?? Text("Not found", "text/plain", out contentType);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + contentType
                        + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                    stream.Flush();
                }
                catch (Exception)
                {
                }
            }
        }

        private static byte[] Text(string text, string type, out string contentType)
        {
            contentType = type;
            return Encoding.UTF8.GetBytes(text);
        }

        // the answer built from the request: null when nothing is there
        private byte[] Answer(string target, out string contentType)
        {
            string path = Uri.UnescapeDataString(target.Split('?')[0]);
            Dictionary<string, string> query = (target.Contains("?") ? target.Substring(target.IndexOf('?') + 1) : "").Split('&')
                .Where(p => p.Length > 0).Select(p => p.Split(new[] { '=' }, 2))
                .GroupBy(p => p[0].ToLowerInvariant()).ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.First().Length > 1 ? g.First()[1] : ""));
            string[] parts = path.Trim('/').Split('/');
            contentType = "application/json";
            // Any second path segment is accepted here, where ArcGIS serves these under
            // /arcgis/rest/services; a service placed inside a folder does not match this pattern
            // and gets 404.
            if (parts.Length >= 5 && parts[0] == "arcgis" && parts[2] == "services" && parts[4] == "ImageServer")
            {
                if (!ImageServices.Contains(parts[3]))
                {
                    return Text("{\"error\":{\"code\":400,\"message\":\"Unable to complete operation.\",\"details\":[\"Service " + parts[3] + "/ImageServer not found\"]}}", contentType, out contentType);
                }
                // Image service operations other than exportImage, such as identify, get 404 in
                // this stub instead of an answer.
                return parts.Length == 5 ? Text(ServiceInfo(parts[3]), contentType, out contentType)
                    : parts.Length == 6 && parts[5] == "exportImage" ? Text(ExportImage(query), contentType, out contentType) : null;
            }
            if (parts.Length == 2 && parts[0] == "output" && parts[1].EndsWith(".jpg", StringComparison.Ordinal))
            {
                int[] size = parts[1].Substring(0, parts[1].Length - 4).Split('x').Select(int.Parse).ToArray();
                contentType = "image/jpeg";
                return BlankTile(size[0], size[1]);
            }
            // Only GetCapabilities is answered, on any path whose first segment is wms; GetMap
            // gets 404 even though the capabilities document advertises it.
            if (parts[0] == "wms" && query.TryGetValue("request", out string request) && request.Equals("GetCapabilities", StringComparison.OrdinalIgnoreCase))
            {
                return Text(Capabilities(), "text/xml", out contentType);
            }
            return null;
        }

        private string ServiceInfo(string name) => string.Format(CultureInfo.InvariantCulture,
            "{{\"currentVersion\":10.91,\"serviceDescription\":\"{0} of this machine\",\"name\":\"{0}\",\"description\":\"\",\"extent\":{{\"xmin\":{1},\"ymin\":{2},\"xmax\":{3},\"ymax\":{4},\"spatialReference\":{{\"wkid\":{5},\"latestWkid\":{5}}}}},"
            + "\"pixelSizeX\":{6},\"pixelSizeY\":{6},\"bandCount\":3,\"pixelType\":\"U8\",\"maxImageHeight\":{7},\"maxImageWidth\":{7},\"copyrightText\":\"Local test imagery\"}}",
            name, Extent[0], Extent[1], Extent[2], Extent[3], Wkid, PixelSize, MaxImageSize);

        // the image of the box asked, at the size asked: its address (over HTTPS, as the services give it) and extent
        private string ExportImage(Dictionary<string, string> query)
        {
            // The query's f and format are ignored, so exportImage always answers JSON, even for
            // f=image, where ArcGIS sends the image itself; the extent is echoed exactly as asked,
            // where ArcGIS may widen it to the image's proportions, and scale is fixed at 0.
            double[] box = query["bbox"].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            int[] size = query.TryGetValue("size", out string sizes) && sizes.Length > 0 ? sizes.Split(',').Select(int.Parse).ToArray() : new[] { 400, 400 };
            return string.Format(CultureInfo.InvariantCulture,
                "{{\"href\":\"{0}/output/{1}x{2}.jpg\",\"width\":{1},\"height\":{2},\"extent\":{{\"xmin\":{3},\"ymin\":{4},\"xmax\":{5},\"ymax\":{6},\"spatialReference\":{{\"wkid\":{7},\"latestWkid\":{7}}}}},\"scale\":0}}",
                SecureUrl, size[0], size[1], box[0], box[1], box[2], box[3], Wkid);
        }

        private static byte[] BlankTile(int width, int height)
        {
            using (Bitmap tile = new Bitmap(width, height))
            using (MemoryStream data = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(tile))
                {
                    graphics.Clear(Color.White);
                }
                tile.Save(data, ImageFormat.Jpeg);
                return data.ToArray();
            }
        }

        private string Capabilities() =>
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<WMS_Capabilities version=\"1.3.0\" xmlns=\"http://www.opengis.net/wms\">\n"
            + "<Service><Name>WMS</Name><Title>Local aerial imagery</Title><Abstract>Aerial imagery of this machine</Abstract></Service>\n"
            + "<Capability><Request><GetMap><Format>image/jpeg</Format></GetMap></Request>\n<Layer><Title>Aerial</Title><Abstract>Aerial imagery layers</Abstract>\n"
            + string.Concat(CoordinateSystems.Select(c => "<CRS>" + c + "</CRS>\n"))
            + "<Layer queryable=\"0\"><Name>0</Name><Title>Aerial imagery</Title></Layer>\n</Layer>\n</Capability>\n</WMS_Capabilities>\n";

        public void Dispose()
        {
            http.Stop();
            https.Stop();
        }
    }

    internal static class Program
    {
        // MapServices.exe [port] [requests]: serves until Enter, or for good when there is no input (the settings point at port 8480)
        private static void Main(string[] args)
        {
            using (LocalMapServices services = new LocalMapServices(args.Length > 0 ? int.Parse(args[0]) : 8480, args.Length > 1 ? int.Parse(args[1]) : 10000))
            {
                Console.WriteLine("Serving on " + services.Url + " and " + services.SecureUrl + "; Enter stops.");
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
