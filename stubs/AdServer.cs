// Stand-in for the cross-promotion ad server (not rebuilt): it listens on this machine and answers the banner
// request with "banner-vg-LINK-vg-IMAGE", the image with a blank placeholder, and the link with givelink=1 with
// the address to open. Its links name the host that was asked, so they come back through the same proxy.
namespace Ads
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;

    public static class AdServer
    {
        // Returns the address to use as the WWW_PROXY setting.
        public static string Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    using (var client = listener.AcceptTcpClient())
                        try { Answer(client.GetStream()); }
                        catch (Exception) { }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        static void Answer(Stream stream)
        {
            var reader = new StreamReader(stream);
            var target = reader.ReadLine().Split(' ')[1];
            string line, host = "";
            while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
            var uri = new Uri(target.StartsWith("/") ? "http://" + host + target : target);
            var site = "http://" + uri.Authority;
            var banner = System.Web.HttpUtility.ParseQueryString(uri.Query)["s"];
            byte[] body = null;
            if (uri.AbsolutePath == "/md.request.php")
                body = Encoding.UTF8.GetBytes("banner-vg-" + site + "/click.php?s=" + banner + "-vg-" + site + "/banner.png");
            else if (uri.AbsolutePath == "/click.php" && uri.Query.Contains("givelink=1"))
                body = Encoding.UTF8.GetBytes(site + "/app.php?s=" + banner);
            else if (uri.AbsolutePath == "/banner.png")
                body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "banner.png"));
            var head = body == null ? "404 Not Found" : "200 OK";
            body = body ?? new byte[0];
            var header = Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(header, 0, header.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
