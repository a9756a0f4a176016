// Part of the cloud API server stand-in: accounts with passwords, tokens with an expiry, the FA100
// devices of the installation, direct handles, and the relay of FA100 commands and datalogs to the
// stand-in device with the framing of 004_PipeStudio/src/FA100Frame.cs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PipeStudio;

namespace Cloud
{
    public sealed partial class Server
    {
        // The API's error codes (SellaNex ErrorCode).
        const int NOERROR = 0, BADVERB = 1, BADMETHOD = 2, MISSINGPARAMETER = 3, BADPARAMETER = 4, EXCEPTION = 6,
            BADURL = 11, NOUSER = 16, AUTHFAILED = 17, INVALIDTOKEN = 19, TOKENEXPIRED = 27, RPCCONNERROR = 32,
            DEVUNKNOWN = 48, DEVBADRESPONSE = 59, DEVBADHANDLE = 62;
        const byte CPU = 0xD9;
        // Datalog areas of detector 1 and 2 in the device memory.
        static readonly uint[] LOG_AREAS = { 0x80C00000, 0x80E00000 };
        static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        sealed class Session { public string User, ClientId, Token, Name, Info; public DateTime Expiry, Created; }
        sealed class Device { public ulong Id; public string Name, Serial, Host; public int Port; }
        sealed class Link { public string User, ClientId; public Device Device; public TcpClient Tcp; }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
        readonly List<Device> devices = new List<Device>();
        readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        readonly Dictionary<string, Link> handles = new Dictionary<string, Link>();
        readonly Dictionary<string, string> pushTokens = new Dictionary<string, string>();
        readonly RandomNumberGenerator random = RandomNumberGenerator.Create();
        TimeSpan ttl = TimeSpan.FromHours(1);
        uint badge;

        public int Port { get; private set; } = 8780;
        public int Minutes { get; private set; } = 480;
        public int OpenHandles { get { lock (handles) return handles.Count; } }

        /// <summary>
        /// Starts serving http://127.0.0.1:PORT/ (port 0 takes a free one); the arguments are those
        /// of the console program.
        /// </summary>
        public static Server Start(string[] args)
        {
            var s = new Server();
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i + 1 == args.Length)
                    throw new ArgumentException("missing value after " + args[i]);
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--port": s.Port = int.Parse(value); break;
                    case "--minutes": s.Minutes = int.Parse(value); break;
                    case "--ws-port": s.WsPort = int.Parse(value); break;
                    case "--ttl": s.ttl = TimeSpan.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture)); break;
                    case "--user":
                        int colon = value.IndexOf(':');
                        if (colon < 1)
                            throw new ArgumentException("--user name:password");
                        s.passwords[value.Substring(0, colon)] = value.Substring(colon + 1);
                        break;
                    case "--device":
                        string[] f = value.Split(',');
                        int sep = f.Length == 4 ? f[3].LastIndexOf(':') : -1;
                        if (sep < 1)
                            throw new ArgumentException("--device id,name,serial,host:port");
                        s.devices.Add(new Device { Id = ulong.Parse(f[0]), Name = f[1], Serial = f[2], Host = f[3].Substring(0, sep), Port = int.Parse(f[3].Substring(sep + 1)) });
                        break;
                    default: throw new ArgumentException("unknown argument " + args[i]);
                }
            }
            if (s.devices.Count == 0)
                s.devices.Add(new Device { Id = 1, Name = "FA100", Serial = "00A1B2C3", Host = "127.0.0.1", Port = 3060 });
            if (s.Port == 0)
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                s.Port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            s.listener.Prefixes.Add("http://127.0.0.1:" + s.Port + "/");
            s.listener.Start();
            new Thread(s.Accept) { IsBackground = true }.Start();
            s.StartSockets();
            return s;
        }

        public void Stop()
        {
            listener.Close();
            StopSockets();
            lock (handles)
            {
                foreach (Link l in handles.Values)
                    l.Tcp?.Close();
                handles.Clear();
            }
        }

        void Accept()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            JObject reply;
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/'), method = path;
            try
            {
                var raw = new MemoryStream();
                ctx.Request.InputStream.CopyTo(raw);
                string body = Encoding.UTF8.GetString(raw.ToArray());
                if (path.StartsWith("/push/"))
                    reply = Push(path.Substring(6), ctx.Request.HttpMethod, HttpUtility.ParseQueryString(body));
                else if (path.StartsWith("/files/"))
                    reply = Download(path.Substring(7));
                else
                {
                    string req = ctx.Request.QueryString["req"] ?? FormField(ctx.Request.ContentType, body, "req");
                    JObject request = req == null ? null : JObject.Parse(req);
                    request?.AddAnnotation(FileParts(ctx.Request.ContentType, raw.ToArray()));
                    method += " " + request?["Method"];
                    reply = request == null ? Reply(MISSINGPARAMETER, "req is missing") : Call(path, request);
                }
            }
            catch (Exception ex)
            {
                reply = Reply(EXCEPTION, ex.Message);
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + method + ": " + (reply["Status"] ?? reply["status"]));
            Binary binary = reply.Annotation<Binary>();
            byte[] bytes = binary?.Bytes ?? Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            ctx.Response.ContentType = binary?.Type ?? "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static string FormField(string contentType, string body, string name)
        {
            Match m = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
            if (!m.Success)
                return null;
            foreach (string part in body.Split(new[] { "--" + m.Groups[1].Value }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                if (split > 0 && Regex.IsMatch(part.Substring(0, split), "name=\"?" + name + "\"?(;|\r|$)"))
                    return part.Substring(split + 4).TrimEnd('\r', '\n');
            }
            return null;
        }

        static JObject Reply(int status, string message, JToken data = null)
        {
            var r = new JObject { ["Status"] = status, ["ErrMsg"] = message, ["ts"] = DateTime.UtcNow.ToString("o") };
            if (data != null)
                r["Data"] = data;
            return r;
        }

        // Lowercase hex, so a lowercased copy of a token or handle still matches.
        string NewId()
        {
            var b = new byte[24];
            lock (random)
                random.GetBytes(b);
            return BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
        }

        JObject Call(string path, JObject req)
        {
            string method = (string)req["Method"] ?? "";
            JObject p = req["Params"] as JObject ?? new JObject();
            if (path != "/rest" && path != "/data")
                return Reply(BADURL, "No endpoint at " + path);
            if (path == "/rest" ? method.StartsWith("Direct") : !method.StartsWith("Direct") && !DATA_METHODS.Contains(method))
                return Reply(BADMETHOD, method + " is not served at " + path);
            if (method == "RegisterClient")
                return Register(p, (string)p["ClientId"] ?? (string)req["ClientId"]);

            Session s;
            lock (sessions)
            {
                if (!sessions.TryGetValue((string)req["Token"] ?? "", out s) || s.ClientId != (string)req["ClientId"])
                    return Reply(INVALIDTOKEN, "Invalid token");
                // Renewal extends the token it issued, expired or not, so a stored token stays valid.
                if (method == "RenewToken")
                {
                    s.Expiry = DateTime.UtcNow + ttl;
                    return Reply(NOERROR, "", new JObject { ["Token"] = s.Token, ["TTL"] = (uint)ttl.TotalSeconds });
                }
                if (s.Expiry < DateTime.UtcNow)
                    return Reply(TOKENEXPIRED, "Token expired");
                if (method == "UnregisterClient")
                {
                    // the client's handles end with its session
                    while (Handle(s, null, true) is Link l)
                        lock (l)
                            l.Tcp?.Close();
                    sessions.Remove(s.Token);
                    return Reply(NOERROR, "");
                }
            }

            Device d = devices.FirstOrDefault(x => x.Id == ((ulong?)p["DeviceId"] ?? 0));
            switch (method)
            {
                case "Authenticate": return Reply(NOERROR, "", Registration(s));
                case "GetInstallation": return Reply(NOERROR, "", Installation(s, p));
                case "DirectOpen": return d == null ? Reply(DEVUNKNOWN, "Unknown device") : DirectOpen(s, d);
                case "DirectClose":
                    Link closed = Handle(s, (string)p["Handle"], true);
                    if (closed == null)
                        return Reply(DEVBADHANDLE, "Invalid handle");
                    lock (closed)
                        closed.Tcp?.Close();
                    return Reply(NOERROR, "");
                case "DirectCloseAllHandles":
                    while (Handle(s, null, true) is Link l)
                        lock (l)
                            l.Tcp?.Close();
                    return Reply(NOERROR, "");
                case "DirectFA100SendCommand":
                    Link link = Handle(s, (string)p["Handle"], false);
                    if (link == null)
                        return Reply(DEVBADHANDLE, "Invalid handle");
                    lock (link)
                        return Relay(link, p);
                case "FA100SendCommand":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    var once = new Link { Device = d };
                    try { return Relay(once, p); }
                    finally { once.Tcp?.Close(); }
                case "FA100GetDatalog": return d == null ? Reply(DEVUNKNOWN, "Unknown device") : Datalog(d, p);
                default:
                    JObject served = null;
                    ServeLibrary(s, d, method, p, ref served);
                    ServeFire(s, d, method, p, ref served);
                    if (served != null)
                        Announce(s, d, method, p, served);
                    return served ?? Reply(BADMETHOD, "Unknown method " + method);
            }
        }

        // The purposes of the library's other calls, each group in its own file.
        partial void ServeLibrary(Session s, Device d, string method, JObject p, ref JObject reply);
        partial void ServeFire(Session s, Device d, string method, JObject p, ref JObject reply);
        partial void Announce(Session s, Device d, string method, JObject p, JObject reply);

        JObject Register(JObject p, string clientId)
        {
            string user = (string)p["Username"] ?? "", password;
            if (!passwords.TryGetValue(user, out password))
                return Reply(NOUSER, "Account does not exist");
            if (password != (string)p["Password"])
                return Reply(AUTHFAILED, "Authentication failed: wrong password");
            if (string.IsNullOrEmpty(clientId))
                return Reply(MISSINGPARAMETER, "ClientId is missing");
            var s = new Session { User = user, ClientId = clientId, Token = NewId(), Expiry = DateTime.UtcNow + ttl,
                Name = (string)p["ClientName"], Info = (string)p["ClientInfo"], Created = DateTime.UtcNow };
            lock (sessions)
            {
                foreach (Session old in sessions.Values.Where(o => o.User == user && o.ClientId == clientId).ToList())
                    sessions.Remove(old.Token);
                sessions[s.Token] = s;
            }
            return Reply(NOERROR, "", Registration(s));
        }

        JObject Registration(Session s)
        {
            return new JObject { ["Username"] = s.User, ["Email"] = s.User, ["Enabled"] = true, ["Token"] = s.Token, ["TTL"] = (uint)ttl.TotalSeconds };
        }

        JObject Installation(Session s, JObject p)
        {
            List<ulong> ids = (p["DeviceIds"] as JArray)?.Select(t => (ulong)t).ToList();
            var fsd = new JArray(devices.Where(d => ids == null || ids.Contains(d.Id)).Select(d => new JObject
            {
                ["Id"] = d.Id,
                ["Name"] = d.Name,
                ["SerialNumber"] = d.Serial,
                ["ModelFamily"] = "FA100",
                ["NetworkStatus"] = Reachable(d) ? 4 : 1,
            }));
            return new JObject { ["Id"] = 1, ["Name"] = s.User, ["FCP"] = new JArray(), ["FSD"] = fsd };
        }

        static bool Reachable(Device d)
        {
            try
            {
                using (Connect(d))
                    return true;
            }
            catch (Exception) { return false; }
        }

        static TcpClient Connect(Device d)
        {
            return new TcpClient(d.Host, d.Port) { ReceiveTimeout = 15000, SendTimeout = 15000 };
        }

        JObject DirectOpen(Session s, Device d)
        {
            TcpClient tcp;
            try { tcp = Connect(d); }
            catch (SocketException ex) { return Reply(RPCCONNERROR, "Device not reachable: " + ex.Message); }
            string handle = NewId();
            lock (handles)
                handles[handle] = new Link { User = s.User, ClientId = s.ClientId, Device = d, Tcp = tcp };
            return Reply(NOERROR, "", handle);
        }

        /// <summary>
        /// The session's handle of that name (any of its handles when handle is null), or null.
        /// </summary>
        Link Handle(Session s, string handle, bool remove)
        {
            lock (handles)
            {
                string key = handles.Keys.FirstOrDefault(k => (handle == null || k == handle) && handles[k].User == s.User && handles[k].ClientId == s.ClientId);
                if (key == null)
                    return null;
                Link l = handles[key];
                if (remove)
                    handles.Remove(key);
                return l;
            }
        }

        /// <summary>
        /// Sends {Address, Command, Data} to the device and answers its reply body (status byte, then
        /// payload) in base64. A link that the device has dropped is opened again once.
        /// </summary>
        static JObject Relay(Link l, JObject p)
        {
            byte address = (byte)(int)p["Address"], command = (byte)(int)p["Command"];
            byte[] payload = Convert.FromBase64String((string)p["Data"] ?? "");
            if (address != 0xD1 && address != 0xD2 && address != CPU)
                return Reply(BADPARAMETER, "Address must be 0xD1, 0xD2 or 0xD9");
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    if (l.Tcp == null)
                        l.Tcp = Connect(l.Device);
                    return Reply(NOERROR, "", Convert.ToBase64String(Exchange(l.Tcp.GetStream(), address, command, payload)));
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is InvalidOperationException)
                {
                    l.Tcp?.Close();
                    l.Tcp = null;
                    if (attempt > 0)
                        return Reply(RPCCONNERROR, "Device link failed: " + ex.Message);
                }
            }
        }

        static byte[] Exchange(NetworkStream stream, byte address, byte command, byte[] payload)
        {
            byte[] frame = FA100Frame.Encode(FA100Frame.REQUEST, address, command, payload);
            stream.Write(frame, 0, frame.Length);
            byte a, c;
            byte[] body = FA100Frame.Decode(stream, FA100Frame.REPLY, out a, out c);
            if (a != address || c != command || body.Length == 0)
                throw new IOException("FA100 reply to another command");
            return body;
        }

        static byte[] ReadMemory(NetworkStream stream, uint address, int length)
        {
            var data = new byte[length];
            for (int done = 0; done < length; done += 0x400)
            {
                ushort n = (ushort)Math.Min(0x400, length - done);
                var req = new byte[6];
                BitConverter.GetBytes(address + (uint)done).CopyTo(req, 0);
                BitConverter.GetBytes(n).CopyTo(req, 4);
                byte[] body = Exchange(stream, CPU, FA100Frame.READ_MEMORY, req);
                if (body[0] != 0 || body.Length - 1 < n)
                    throw new IOException("FA100 memory read refused");
                Buffer.BlockCopy(body, 1, data, done, n);
            }
            return data;
        }

        /// <summary>
        /// Reads the detector's datalog blocks from the device and answers the 14-byte records
        /// after LastId (ids: block id * records per block + index) within the dates, at most Limit.
        /// </summary>
        static JObject Datalog(Device d, JObject p)
        {
            int detector = (int?)p["DetectorId"] ?? -1;
            if (detector < 0 || detector >= LOG_AREAS.Length)
                return Reply(BADPARAMETER, "DetectorId must be 0 or 1");
            uint limit = (uint?)p["Limit"] ?? 0;
            string lastId = (string)p["LastId"];
            long after = long.TryParse(lastId, out long parsed) ? parsed : -1;
            DateTime? start = ((DateTime?)p["StartDate"])?.ToUniversalTime(), end = ((DateTime?)p["EndDate"])?.ToUniversalTime();
            var records = new MemoryStream();
            int count = 0, alarms = 0;
            try
            {
                using (TcpClient tcp = Connect(d))
                {
                    NetworkStream stream = tcp.GetStream();
                    byte[] list = Exchange(stream, CPU, FA100Frame.READ_DETECTOR_DATALOG, BitConverter.GetBytes(LOG_AREAS[detector]));
                    if (list[0] != 0)
                        return Reply(DEVBADRESPONSE, "Datalog refused by the device (" + list[0] + ")");
                    var blocks = Enumerable.Range(0, (list.Length - 1) / 7)
                        .Select(i => new { Id = BitConverter.ToUInt16(list, 1 + i * 7), Address = BitConverter.ToUInt32(list, 4 + i * 7) })
                        .OrderBy(b => b.Id);
                    foreach (var b in blocks)
                    {
                        byte[] block = ReadMemory(stream, b.Address, FA100Frame.LOGS_PER_BLOCK * FA100Frame.LOG_SIZE);
                        for (int r = 0; r < FA100Frame.LOGS_PER_BLOCK && (limit == 0 || count < limit); r++)
                        {
                            int at = r * FA100Frame.LOG_SIZE;
                            uint ts = BitConverter.ToUInt32(block, at);
                            if (ts == 0 || ts == 0xFFFFFFFF)
                                break;
                            long id = (long)b.Id * FA100Frame.LOGS_PER_BLOCK + r;
                            DateTime time = EPOCH.AddSeconds(ts);
                            if (id <= after || time < start || time > end)
                                continue;
                            records.Write(block, at, FA100Frame.LOG_SIZE);
                            count++;
                            lastId = id.ToString();
                            if ((BitConverter.ToUInt16(block, at + 4) & 1) != 0)
                                alarms++;
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException)
            {
                return Reply(RPCCONNERROR, "Device link failed: " + ex.Message);
            }
            return Reply(NOERROR, "", new JObject
            {
                ["NumBlocks"] = count,
                ["NumEvents"] = alarms,
                ["LastId"] = lastId,
                ["DataLen"] = records.Length,
                ["Data"] = Convert.ToBase64String(records.ToArray()),
            });
        }

        /// <summary>
        /// PUSH endpoint: activate (a form with the client id and token as credentials; empty ones
        /// deactivate the push token), setbadge (a form with badge) and resetbadge.
        /// </summary>
        JObject Push(string method, string verb, NameValueCollection form)
        {
            int status = NOERROR;
            string message = "";
            if (method == "resetbadge")
                badge = 0;
            else if (method != "activate" && method != "setbadge")
                status = BADMETHOD;
            else if (verb != "POST")
                status = BADVERB;
            else if (method == "setbadge")
                status = uint.TryParse(form["badge"], out badge) ? NOERROR : MISSINGPARAMETER;
            else if (string.IsNullOrEmpty(form["token"]))
                status = MISSINGPARAMETER;
            else if (string.IsNullOrEmpty(form["username"]))
                lock (pushTokens)
                    pushTokens.Remove(form["token"]);
            else
            {
                Session s;
                lock (sessions)
                    if (!sessions.TryGetValue(form["password"] ?? "", out s) || s.ClientId != form["username"])
                        status = INVALIDTOKEN;
                if (status == NOERROR)
                    lock (pushTokens)
                        pushTokens[form["token"]] = form["username"];
            }
            if (status != NOERROR)
                message = method + " refused (" + status + ")";
            return new JObject { ["status"] = status, ["errmsg"] = message, ["ts"] = DateTime.UtcNow.ToString("o") };
        }
    }
}
