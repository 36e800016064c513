// Stand-in for the device's syslog web service: a small HTTP server on 127.0.0.1 that serves a
// folder of log files, one log per file and one entry per line (time stamp, a tab, the message).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Host
{
    public class DeviceService : IDisposable
    {
        private readonly string _folder;
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Serves folder on the given port, or on a free one when port is 0.
        /// </summary>
        public DeviceService(string folder, int port = 0)
        {
            _folder = folder;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Address = new Uri("http://127.0.0.1:" + port + "/");
            _listener.Prefixes.Add(Address.ToString());
            _listener.Start();
            Task.Run(Serve);
        }

        public Uri Address { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // closed
                }
                try
                {
                    Answer(context);
                }
                catch (Exception)
                {
                    context.Response.Abort();
                }
            }
        }

        /// <summary>
        /// /syslogWebService/log lists the logs; /syslogWebService/log/ID?limit=N gives a log's
        /// newest N entries; /syslogWebService/log/ID/download gives its file. Repeated slashes
        /// count as one. An unknown log answers 404 with a Reason-Phrase header.
        /// </summary>
        private void Answer(HttpListenerContext context)
        {
            string[] path = context.Request.RawUrl.Split('?')[0].Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            HttpListenerResponse response = context.Response;
            string body = null;
            if (path.Length >= 2 && path[0] == "syslogWebService" && path[1] == "log")
            {
                string file = path.Length > 2 ? Directory.GetFiles(_folder).FirstOrDefault(f => LogId(f) == path[2]) : null;
                if (path.Length == 2)
                {
                    body = new XElement("LogNames", Directory.GetFiles(_folder).OrderBy(f => f).Select(f =>
                        new XElement("Log", new XElement("Name", Path.GetFileNameWithoutExtension(f)), new XElement("URI", LogId(f))))).ToString();
                }
                else if (file != null && path.Length == 3)
                {
                    body = Entries(file, context.Request.QueryString["limit"]);
                }
                else if (file != null && path.Length == 4 && path[3] == "download")
                {
                    body = File.ReadAllText(file);
                }
            }
            if (body == null)
            {
                response.StatusCode = 404;
                response.Headers["Reason-Phrase"] = "No such log on the device";
                body = "";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string LogId(string file)
        {
            return Uri.EscapeDataString(Path.GetFileName(file));
        }

        private static string Entries(string file, string limit)
        {
            string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
            int count = limit == null ? lines.Length : Math.Min(int.Parse(limit), lines.Length);
            return new XElement("Log", lines.Skip(lines.Length - count).Select(line =>
            {
                string[] fields = line.Split(new[] { '\t' }, 2);
                return new XElement("LogEntry",
                    new XElement("TimeStamp", fields[0]),
                    new XElement("Message", fields.Length > 1 ? fields[1] : ""));
            })).ToString();
        }
    }
}
