// Part of the cloud API server stand-in: the library's calls of the account (user info, clients,
// one-time passwords, device binding, privacy and documents), customers, calendar, sound
// preferences and avatars, devices and installations (device info, SIMs and IMEIs), cloud storage
// (configurations, files, directories), the FTP folder tree of each device, push notifications,
// and the live events sent over the WebSocket endpoint ws://127.0.0.1:WSPORT/ws (a plain TCP listener
// of its own, as Mono's HttpListener cannot switch to WebSocket). All answered from the server's state.
using System;
using System.Collections.Generic;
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
        const int USERBINDERROR = 23, USERUNBINDERROR = 24, PUSHUSERNOTFOUND = 30;
        // Privacy revision in force, and the storage quota of each kind (configurations, files).
        const int PRIVACY = 2, QUOTA = 20 << 20;
        const string API_VERSION = "1.0";
        // Methods served at /data besides the Direct ones.
        static readonly string[] DATA_METHODS = { "ListConfigurations", "ListFiles", "SaveConfiguration", "SaveFile", "UploadDeviceCheckList" };
        static readonly string[] USER_FIXED = { "Id", "Username", "Role_Id", "Privacy", "PrivacyDate", "AvatarTimestamp" };
        static readonly string[] NOTICE_KINDS = { "alarm", "disable", "earlywarning", "fault", "generic", "management", "supervisory", "gas", "info", "test", "cloud", "calendar", "evac" };
        static readonly string[] PLATFORMS = { "android", "ios" };

        /// <summary>A reply sent as it is, with its own content type, instead of JSON.</summary>
        sealed class Binary { public byte[] Bytes; public string Type; }
        /// <summary>The file parts of a multipart request (file name, content).</summary>
        sealed class Uploads : List<KeyValuePair<string, byte[]>> { }

        sealed class Account
        {
            public JObject Info;
            public readonly Dictionary<ulong, JObject> Customers = new Dictionary<ulong, JObject>(), Calendar = new Dictionary<ulong, JObject>();
            public readonly Dictionary<ulong, byte[]> Avatars = new Dictionary<ulong, byte[]>();
            public readonly Dictionary<string, DateTime> Otps = new Dictionary<string, DateTime>();
            public readonly HashSet<ulong> Accepted = new HashSet<ulong>();
            public readonly HashSet<string> Dirs = new HashSet<string>();
            public readonly List<Notice> Notices = new List<Notice>();
            public JArray Sounds = new JArray();
            public JObject Settings = new JObject(NOTICE_KINDS.Select(k => new JProperty(k, 1)));
        }
        sealed class Notice { public ulong Id; public DateTime Created; public string Title, Content; public byte[] Image; public readonly bool[] Read = new bool[2]; }
        sealed class StoredFile
        {
            public ulong Id, DeviceId, Area;
            public string Owner, Kind, Path, Name, Info, Key;
            public byte[] Data;
            public bool Shared, Drive, UserVisible;
            public DateTime Created, Modified;
        }
        sealed class Peer { public TcpClient Tcp; public Session Session; }

        readonly object library = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<ulong, List<string>> bound = new Dictionary<ulong, List<string>>();
        readonly Dictionary<ulong, string> pendingBinds = new Dictionary<ulong, string>();
        readonly Dictionary<ulong, JObject> deviceInfo = new Dictionary<ulong, JObject>();
        readonly Dictionary<ulong, ulong> deviceCustomer = new Dictionary<ulong, ulong>();
        readonly Dictionary<ulong, SortedDictionary<string, DateTime>> ftpTrees = new Dictionary<ulong, SortedDictionary<string, DateTime>>();
        readonly List<JObject> sims = new List<JObject>();
        readonly HashSet<string> imeis = new HashSet<string>();
        readonly List<StoredFile> files = new List<StoredFile>();
        readonly List<JObject> documents = new List<JObject>();
        readonly Dictionary<string, byte[]> downloads = new Dictionary<string, byte[]>();
        readonly List<Peer> peers = new List<Peer>();
        ulong lastId;
        bool monitoring;
        TcpListener wsListener;

        /// <summary>The port of the WebSocket endpoint (--ws-port; 0 takes a free one).</summary>
        public int WsPort { get; private set; }

        partial void ServeLibrary(Session s, Device d, string method, JObject p, ref JObject reply)
        {
            lock (library)
                reply = Library(s, d, method, p);
        }

        JObject Library(Session s, Device d, string method, JObject p)
        {
            Account a = AccountOf(s.User);
            ulong id = (ulong?)p["Id"] ?? 0;
            switch (method)
            {
                // Session and account
                case "GetUserInfo": return Reply(NOERROR, "", a.Info);
                case "SetUserInfo":
                    foreach (JProperty f in p.Properties().Where(x => !USER_FIXED.Contains(x.Name)))
                        a.Info[f.Name] = f.Value;
                    return Reply(NOERROR, "");
                case "GetUserRegisteredClients":
                    lock (sessions)
                        return Reply(NOERROR, "", new JArray(sessions.Values.Where(x => x.User == s.User).OrderBy(x => x.Created).Select((x, i) => new JObject
                        {
                            ["Id"] = i + 1, ["ClientName"] = x.Name, ["ClientInfo"] = x.Info, ["CreatedAt"] = Time(x.Created),
                        })));
                case "GetAPIVersion":
                    return Reply(NOERROR, "", new JObject
                    {
                        ["version"] = API_VERSION, ["date"] = Time(System.IO.File.GetLastWriteTimeUtc(typeof(Server).Assembly.Location)),
                        ["privacy"] = PRIVACY, ["privacyUrl"] = documents[0]["URL"], ["termsUrl"] = documents[1]["URL"],
                    });
                case "AuthenticateUser":
                    // a JWT (HS256) for the account, signed with its password, valid for 10 minutes
                    string user = (string)p["Username"] ?? "";
                    if (!passwords.TryGetValue(user, out string password))
                        return Reply(NOUSER, "Account does not exist");
                    if (password != (string)p["Password"])
                        return Reply(AUTHFAILED, "Authentication failed: wrong password");
                    string signed = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + Base64Url(Encoding.UTF8.GetBytes(new JObject
                    {
                        ["sub"] = user, ["exp"] = (long)(DateTime.UtcNow.AddMinutes(10) - EPOCH).TotalSeconds,
                    }.ToString(Formatting.None)));
                    using (var mac = new HMACSHA256(Encoding.UTF8.GetBytes(password)))
                        return Reply(NOERROR, "", signed + "." + Base64Url(mac.ComputeHash(Encoding.ASCII.GetBytes(signed))));
                case "AuthenticateToken": return Jwt((string)p["JWT"] ?? "");
                case "CreateOTP":
                    string otp = RandomInt(1000000).ToString("D6");
                    a.Otps[otp] = DateTime.UtcNow.AddMinutes(10);
                    return Reply(NOERROR, "", new JObject { ["OTP"] = otp, ["ts"] = Time(DateTime.UtcNow), ["expire"] = Time(a.Otps[otp]) });
                case "BindOTPImmediate":
                    d = devices.FirstOrDefault(x => x.Serial == (string)p["Serial"]);
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device serial");
                    if (!a.Otps.TryGetValue((string)p["OTP"] ?? "", out DateTime expiry) || expiry < DateTime.UtcNow)
                        return Reply(USERBINDERROR, "One-time password not valid");
                    a.Otps.Remove((string)p["OTP"]);
                    bool hasUsers = Bound(d).Count > 0;
                    if (!Bound(d).Contains(s.User))
                        Bound(d).Add(s.User);
                    return Reply(NOERROR, "", new JObject { ["HasUsers"] = hasUsers });
                case "BindUserBegin":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    user = (string)p["Username"] ?? "";
                    if (!passwords.ContainsKey(user))
                        return Reply(NOUSER, "Account does not exist");
                    pendingBinds[d.Id] = user;
                    return Reply(NOERROR, "");
                case "BindUserComplete":
                    if (d == null || !pendingBinds.TryGetValue(d.Id, out user))
                        return Reply(USERBINDERROR, "No binding begun on the device");
                    pendingBinds.Remove(d.Id);
                    if ((int?)p["Cancel"] != 1 && !Bound(d).Contains(user))
                        Bound(d).Add(user);
                    return Reply(NOERROR, "");
                case "UnbindUser":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    return Bound(d).Remove(s.User) ? Reply(NOERROR, "") : Reply(USERUNBINDERROR, "Not bound to the device");
                case "GetDeviceUsers":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    return Reply(NOERROR, "", new JArray(Bound(d).Select((u, i) =>
                    {
                        JObject ui = AccountOf(u).Info;
                        return new JObject { ["Id"] = ui["Id"], ["Firstname"] = ui["Firstname"], ["Lastname"] = ui["Lastname"], ["Email"] = ui["Email"], ["Role"] = ui["Role_Id"], ["Master"] = i == 0 ? 1 : 0 };
                    })));
                case "SetUserPrivacy":
                    int revision = (int?)p["Privacy"] ?? -1;
                    if (revision < 0 || revision > PRIVACY)
                        return Reply(BADPARAMETER, "No privacy revision " + revision);
                    a.Info["Privacy"] = revision;
                    a.Info["PrivacyDate"] = Time(DateTime.UtcNow);
                    return Reply(NOERROR, "");
                case "GetDocuments":
                    string context = (string)p["Context"];
                    return Reply(NOERROR, "", new JArray(documents
                        .Where(x => (context == null || (string)x["Category"] == context) && ((int?)p["IncludeAccepted"] == 1 || !a.Accepted.Contains((ulong)x["Id"])))
                        .Select(x => new JObject(x) { ["Accepted"] = a.Accepted.Contains((ulong)x["Id"]) ? 1 : 0 })));
                case "AcceptDocuments":
                    if (!(p["DocumentIds"] is JArray ids))
                        return Reply(MISSINGPARAMETER, "DocumentIds is missing");
                    if (ids.Any(x => !documents.Any(doc => (ulong)doc["Id"] == (ulong)x)))
                        return Reply(BADPARAMETER, "Unknown document");
                    a.Accepted.UnionWith(ids.Select(x => (ulong)x));
                    return Reply(NOERROR, "");
                case "ResetDocuments":
                    a.Accepted.Clear();
                    return Reply(NOERROR, "");

                // Customers, calendar, sound preferences, avatars
                case "GetCustomers":
                    ulong? customer = (ulong?)p["CustomerId"];
                    if (customer != null && !a.Customers.ContainsKey(customer.Value))
                        return Reply(BADPARAMETER, "Unknown customer");
                    return Reply(NOERROR, "", new JArray(a.Customers.Values.Where(c => customer == null || (ulong)c["Id"] == customer)));
                case "SetCustomer":
                    id = (ulong?)p["CustomerId"] ?? 0;
                    if (id != 0 && !a.Customers.ContainsKey(id))
                        return Reply(BADPARAMETER, "Unknown customer");
                    if (id == 0)
                        id = ++lastId;
                    a.Customers[id] = new JObject(p) { ["CustomerId"] = id, ["Id"] = id, ["AvatarTimestamp"] = a.Customers.TryGetValue(id, out JObject old) ? old["AvatarTimestamp"] : null };
                    return Reply(NOERROR, "", id);
                case "DeleteCustomer":
                    id = (ulong?)p["CustomerId"] ?? 0;
                    if (!a.Customers.Remove(id))
                        return Reply(BADPARAMETER, "Unknown customer");
                    a.Avatars.Remove(id);
                    foreach (ulong device in deviceCustomer.Where(x => x.Value == id).Select(x => x.Key).ToList())
                        deviceCustomer.Remove(device);
                    return Reply(NOERROR, "");
                case "SetCustomerDevice":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    if (!a.Customers.ContainsKey((ulong?)p["CustomerId"] ?? 0))
                        return Reply(BADPARAMETER, "Unknown customer");
                    deviceCustomer[d.Id] = (ulong)p["CustomerId"];
                    return Reply(NOERROR, "");
                case "GetCalendarEvents":
                    DateTime from = (DateTime?)p["StartDate"] ?? DateTime.MinValue, to = (DateTime?)p["EndDate"] ?? DateTime.MaxValue;
                    string search = (string)p["Search"];
                    return Reply(NOERROR, "", new JArray(a.Calendar.Values.Where(e => ((DateTime?)e["EndDate"] ?? (DateTime)e["StartDate"]) >= from && (DateTime)e["StartDate"] <= to
                        && (search == null || ((string)e["Title"] + " " + e["Description"]).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0))));
                case "SetCalendarEvent":
                    if (id != 0 && !a.Calendar.ContainsKey(id))
                        return Reply(BADPARAMETER, "Unknown calendar event");
                    if (p["StartDate"]?.Type != JTokenType.Date)
                        return Reply(MISSINGPARAMETER, "StartDate is missing");
                    if ((ulong?)p["DeviceId"] is ulong dev && dev != 0 && !devices.Any(x => x.Id == dev))
                        return Reply(DEVUNKNOWN, "Unknown device");
                    var ev = new JObject(p) { ["Id"] = id == 0 ? ++lastId : id, ["OwnerId"] = a.Info["Id"], ["ModifiedAt"] = Time(DateTime.UtcNow) };
                    ev["CalendarEventId"] = ev["Id"];
                    ev["CreatedAt"] = id == 0 ? ev["ModifiedAt"] : a.Calendar[id]["CreatedAt"];
                    a.Calendar[(ulong)ev["Id"]] = ev;
                    return Reply(NOERROR, "", ev["Id"]);
                case "DeleteCalendarEvent":
                    return a.Calendar.Remove((ulong?)p["CalendarEventId"] ?? 0) ? Reply(NOERROR, "") : Reply(BADPARAMETER, "Unknown calendar event");
                case "GetSoundPrefs": return Reply(NOERROR, "", a.Sounds);
                case "SetSoundPrefs":
                    if (!(p["Sounds"] is JArray sounds))
                        return Reply(MISSINGPARAMETER, "Sounds is missing");
                    a.Sounds = sounds;
                    return Reply(NOERROR, "");
                case "GetAvatar":
                case "SetAvatar":
                case "DeleteAvatar":
                    return Avatar(a, method, (ulong?)p["CustomerId"], p);

                // Devices and installations
                case "GetDevices":
                case "GetFireDevices":
                    return Reply(NOERROR, "", new JArray(devices.Select(DeviceJson)));
                case "GetDevicesExtended":
                    List<ulong> only = (p["DeviceIds"] as JArray)?.Select(x => (ulong)x).ToList();
                    var list = new JObject(devices.Where(x => only == null || only.Contains(x.Id)).Select(x => new JProperty(x.Id.ToString(), DeviceJson(x))));
                    // the high half of Status carries the privacy revision in force
                    return Reply(PRIVACY << 16, "", new JObject { ["Devices"] = list });
                case "GetFSD": return d == null ? Reply(DEVUNKNOWN, "Unknown device") : Reply(NOERROR, "", Fsd(d));
                case "SetDeviceInfo":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    d.Name = (string)p["Name"] ?? d.Name;
                    JObject info = DeviceInfo(d);
                    foreach (var f in new[] { "Language", "Address", "Locality", "Lat", "Lng" })
                        if (p[f] != null && p[f].Type != JTokenType.Null)
                            info[f] = p[f];
                    Broadcast("EVENT", WsData(d, "UPDATE", "MONITOR", false));
                    return Reply(NOERROR, "");
                case "SimList":
                    return Reply(NOERROR, "", new JArray(Sims().Select(x => new JObject(x) { ["ImeiOk"] = imeis.Contains((string)x["Imei"]) ? 1 : 0 })));
                case "SimSetInfo":
                case "SimAcceptContract":
                case "SimCancelContract":
                case "SimBindInstaller":
                case "SimBindOwner":
                case "SimCancelBindOwner":
                    JObject sim = Sims().FirstOrDefault(x => (string)x["Iccid"] == (string)p["Iccid"]);
                    return sim == null ? Reply(BADPARAMETER, "Unknown ICCID") : Sim(a, sim, method, p);
                case "RegisterImei":
                    if (string.IsNullOrEmpty((string)p["Imei"]))
                        return Reply(MISSINGPARAMETER, "Imei is missing");
                    imeis.Add((string)p["Imei"]);
                    return Reply(NOERROR, "");

                // Cloud storage
                case "ListConfigurations":
                case "ListFiles":
                    return ListStorage(s, method == "ListFiles" ? "file" : "conf", p);
                case "SaveConfiguration":
                case "SaveFile":
                    return Save(s, method == "SaveFile" ? "file" : "conf", p);
                case "GetConfiguration":
                case "GetFile":
                case "RenameConfiguration":
                case "RenameFile":
                case "MoveConfiguration":
                case "MoveFile":
                case "DeleteConfiguration":
                case "DeleteFile":
                    string kind = method.EndsWith("File") ? "file" : "conf";
                    StoredFile file = files.FirstOrDefault(x => x.Id == id && x.Kind == kind && (x.Owner == s.User || x.Shared));
                    return file == null ? Reply(BADPARAMETER, "No such file") : Stored(a, file, method.Substring(0, method.Length - (kind == "file" ? 4 : 13)), p);
                case "GetConfigurationQuotaUsage":
                case "GetFileQuotaUsage":
                    kind = method == "GetFileQuotaUsage" ? "file" : "conf";
                    return Reply(NOERROR, "", new JObject { ["QuotaAssigned"] = QUOTA, ["QuotaUsed"] = Used(s.User, kind), ["BackupQuota"] = a.Info["BackupQuota"] });
                case "NewDirectory":
                case "RenameDirectory":
                case "DeleteDirectory":
                    return Directory(a, s.User, method, Area(p), Normalize((string)p["Path"]), (string)p["NewName"]);

                // Device FTP
                case "FtpListDir":
                case "FtpMakeDir":
                case "FtpDeleteDir":
                case "FtpRename":
                case "FtpShellCmd":
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device");
                    if (!Reachable(d))
                        return Reply(RPCCONNERROR, "Device not reachable");
                    return Ftp(d, method, p);

                // Push and notifications
                case "TestPush":
                    lock (sessions)
                        lock (pushTokens)
                            if (!sessions.Values.Any(x => x.User == s.User && pushTokens.ContainsValue(x.ClientId)))
                                return Reply(PUSHUSERNOTFOUND, "No push token active for the user");
                    Notify(a, (string)p["Title"], (string)p["Body"], null);
                    badge++;
                    return Reply(NOERROR, "");
                case "GetUserNotifications":
                case "GetUserNotificationCounters":
                case "SetUserNotificationRead":
                case "GetUserNotificationImage":
                    return Notices(a, method, p);
                case "GetNotificationSettings": return Reply(NOERROR, "", new JObject { ["Settings"] = a.Settings });
                case "SetNotificationSettings":
                    if (!(p["Settings"] is JObject settings))
                        return Reply(MISSINGPARAMETER, "Settings is missing");
                    foreach (JProperty f in settings.Properties().Where(x => NOTICE_KINDS.Contains(x.Name)))
                        a.Settings[f.Name] = (int)f.Value != 0 ? 1 : 0;
                    return Reply(NOERROR, "");

                // Live events
                case "PostWSMessage":
                    string category = (string)p["Category"];
                    if (category != "intrusion-to-all" && category != "notification-to-all")
                        return Reply(BADPARAMETER, "Unknown category " + category);
                    if (category == "notification-to-all")
                    {
                        JObject posted = JsonConvert.DeserializeObject((string)p["Data"] ?? "null") as JObject ?? new JObject();
                        foreach (string u in passwords.Keys)
                            Notify(AccountOf(u), (string)posted["Title"] ?? category, (string)p["Data"], (string)posted["Image"]);
                    }
                    Broadcast("EVENT", new JObject { ["Type"] = "USER", ["Category"] = "MONITOR", ["EventDate"] = Time(DateTime.UtcNow), ["Data"] = p["Data"], ["Info"] = a.Info.ToString(Formatting.None) }, s);
                    return Reply(NOERROR, "");
                default: return null;
            }
        }

        /// <summary>
        /// A device event created by a call of the fire purposes is sent to the live-event peers.
        /// </summary>
        partial void Announce(Session s, Device d, string method, JObject p, JObject reply)
        {
            if (d != null && method == "CreateCustomDeviceEvent" && (int)reply["Status"] == NOERROR)
            {
                JObject data = WsData(d, "STD", "MONITOR", false);
                data["Class"] = p["EventType"];
                data["Info"] = p["Text"];
                data["DeviceEvent_Id"] = (string)reply["Data"];
                Broadcast("EVENT", data);
            }
        }

        Account AccountOf(string user)
        {
            if (!accounts.TryGetValue(user, out Account a))
            {
                if (documents.Count == 0)
                    foreach (var (name, title) in new[] { ("privacy", "Privacy policy"), ("terms", "Terms of service") })
                    {
                        downloads[name] = Encoding.UTF8.GetBytes(title + ", revision " + PRIVACY + "\n");
                        documents.Add(new JObject
                        {
                            ["Id"] = documents.Count + 1, ["CategoryId"] = documents.Count + 1, ["Category"] = name, ["Version"] = PRIVACY, ["Title"] = title,
                            ["DocDate"] = Time(DateTime.UtcNow.Date), ["URL"] = "http://127.0.0.1:" + Port + "/files/" + name, ["Acceptable"] = 1,
                        });
                    }
                int n = passwords.Keys.ToList().IndexOf(user) + 1;
                accounts[user] = a = new Account
                {
                    Info = new JObject
                    {
                        ["Id"] = n, ["Username"] = user, ["Email"] = user, ["Language"] = "en", ["Role_Id"] = 2, ["Enabled"] = true, ["Verified"] = true,
                        ["BackupQuota"] = QUOTA, ["Privacy"] = 0, ["PrivacyDate"] = null, ["AvatarTimestamp"] = null,
                    },
                };
            }
            return a;
        }

        /// <summary>The users bound to the device; at first every account of the server.</summary>
        List<string> Bound(Device d)
        {
            if (!bound.TryGetValue(d.Id, out List<string> users))
                bound[d.Id] = users = passwords.Keys.ToList();
            return users;
        }

        /// <summary>A reply whose bytes are sent as they are, with that content type, instead of JSON.</summary>
        static JObject Reply(byte[] bytes, string type)
        {
            var r = Reply(NOERROR, "");
            r.AddAnnotation(new Binary { Bytes = bytes, Type = type });
            return r;
        }

        static string Time(DateTime t) => t.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);

        int RandomInt(int below)
        {
            var b = new byte[4];
            lock (random)
                random.GetBytes(b);
            return (int)(BitConverter.ToUInt32(b, 0) % below);
        }

        static string Base64Url(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        static byte[] FromBase64Url(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }

        /// <summary>
        /// A JWT (HS256) whose "sub" names an account and which is signed with that account's password.
        /// </summary>
        JObject Jwt(string jwt)
        {
            string[] part = jwt.Split('.');
            if (part.Length != 3)
                return Reply(BADPARAMETER, "Not a JWT");
            JObject claims;
            try { claims = JObject.Parse(Encoding.UTF8.GetString(FromBase64Url(part[1]))); }
            catch (Exception) { return Reply(BADPARAMETER, "Not a JWT"); }
            string user = (string)claims["sub"] ?? "";
            if (!passwords.TryGetValue(user, out string password))
                return Reply(NOUSER, "Account does not exist");
            using (var mac = new HMACSHA256(Encoding.UTF8.GetBytes(password)))
                if (Convert.ToBase64String(mac.ComputeHash(Encoding.ASCII.GetBytes(part[0] + "." + part[1]))) != Convert.ToBase64String(FromBase64Url(part[2])))
                    return Reply(AUTHFAILED, "JWT signature not valid");
            if ((long?)claims["exp"] < (long)(DateTime.UtcNow - EPOCH).TotalSeconds)
                return Reply(AUTHFAILED, "JWT expired");
            JObject info = AccountOf(user).Info;
            return Reply(NOERROR, "", new JObject
            {
                ["Id"] = info["Id"], ["Firstname"] = info["Firstname"], ["Lastname"] = info["Lastname"], ["Company"] = info["Company"], ["Email"] = info["Email"],
                ["Language"] = info["Language"], ["Role"] = info["Role_Id"], ["Brand"] = info["Brand"], ["Redirect"] = claims["redirect"],
            });
        }

        JObject Avatar(Account a, string method, ulong? customer, JObject p)
        {
            ulong key = customer ?? 0;
            JObject owner = customer == null ? a.Info : a.Customers.TryGetValue(key, out JObject c) ? c : null;
            if (owner == null)
                return Reply(BADPARAMETER, "Unknown customer");
            if (method == "SetAvatar")
            {
                Uploads parts = p.Root.Annotation<Uploads>();
                if (parts == null || parts.Count == 0)
                    return Reply(MISSINGPARAMETER, "The image is missing");
                a.Avatars[key] = parts[0].Value;
                owner["AvatarTimestamp"] = Time(DateTime.UtcNow);
                return Reply(NOERROR, "", owner["AvatarTimestamp"]);
            }
            if (!a.Avatars.TryGetValue(key, out byte[] image))
                return Reply(BADPARAMETER, "No avatar");
            if (method == "DeleteAvatar")
            {
                a.Avatars.Remove(key);
                owner["AvatarTimestamp"] = null;
                return Reply(NOERROR, "");
            }
            // the thumbnail and the full image are the image as it was uploaded
            return Reply(image, "image/jpeg");
        }

        JObject DeviceInfo(Device d)
        {
            if (!deviceInfo.TryGetValue(d.Id, out JObject info))
                deviceInfo[d.Id] = info = new JObject { ["Language"] = "en", ["Timezone"] = "UTC" };
            return info;
        }

        JObject DeviceJson(Device d)
        {
            var j = new JObject(DeviceInfo(d))
            {
                ["Id"] = d.Id, ["DeviceId"] = d.Id, ["Name"] = d.Name, ["SerialNumber"] = d.Serial, ["ModelFamily"] = "FA100",
                ["NetworkStatus"] = Reachable(d) ? 4 : 1, ["Enabled"] = 1,
            };
            if (deviceCustomer.TryGetValue(d.Id, out ulong customer))
                j["CustomerId"] = customer;
            return j;
        }

        /// <summary>
        /// The device as the cloud knows it, with the firmware versions of the controller and of its
        /// two detectors read from the device when it answers.
        /// </summary>
        JObject Fsd(Device d)
        {
            JObject j = DeviceJson(d);
            j["LANConnected"] = (int)j["NetworkStatus"] == 4 ? 1 : 0;
            j["LANIPAddress"] = d.Host;
            if ((int)j["NetworkStatus"] != 4)
                return j;
            var detectors = new JArray();
            try
            {
                using (var tcp = Connect(d))
                    foreach (byte address in new byte[] { CPU, 0xD1, 0xD2 })
                    {
                        byte[] v = Exchange(tcp.GetStream(), address, FA100Frame.GET_VERSION, new byte[0]);
                        string version = v[0] == 0 && v.Length >= 10 ? string.Join(".", v.Skip(6).Take(4)) : null;
                        if (address == CPU)
                            j["FwVersion"] = version;
                        else
                            detectors.Add(new JObject { ["Id"] = address & 0x0F, ["Enabled"] = version != null ? 1 : 0, ["LogicalAddress"] = address & 0x0F, ["FwVersion"] = version });
                    }
                j["Detectors"] = detectors;
                j["ConnDate"] = Time(DateTime.UtcNow);
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is System.Net.Sockets.SocketException) { }
            return j;
        }

        /// <summary>The SIM of each device's modem; its ICCID and IMEI are made from the device serial.</summary>
        List<JObject> Sims()
        {
            foreach (Device d in devices.Where(d => !sims.Any(x => (ulong)x["Device_Id"] == d.Id)))
            {
                ulong n = ulong.TryParse(d.Serial, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong hex) ? hex : (ulong)d.Serial.GetHashCode();
                sims.Add(new JObject
                {
                    ["Id"] = sims.Count + 1, ["Iccid"] = "8939" + (n % 1000000000000000).ToString("D15"), ["Name"] = d.Name, ["State"] = "ACTIVE",
                    ["ContractState"] = "PENDING", ["Imei"] = "35" + (n % 10000000000000).ToString("D13"), ["Device_Id"] = d.Id, ["Context"] = "fire", ["CreatedAt"] = Time(DateTime.UtcNow),
                });
            }
            return sims;
        }

        JObject Sim(Account a, JObject sim, string method, JObject p)
        {
            switch (method)
            {
                case "SimSetInfo": sim["Name"] = p["Name"]; break;
                case "SimAcceptContract":
                    sim["ContractState"] = "ACCEPTED";
                    sim["StartDate"] = Time(DateTime.UtcNow);
                    sim["ExpirationDate"] = Time(DateTime.UtcNow.AddYears(1));
                    break;
                case "SimCancelContract":
                    sim["ContractState"] = "CANCELLED";
                    sim["CancellationDate"] = Time(DateTime.UtcNow);
                    break;
                case "SimBindInstaller": sim["Installer_Id"] = a.Info["Id"]; break;
                case "SimBindOwner":
                    string owner = (int?)p["BindToSelf"] == 1 ? (string)a.Info["Username"] : (string)p["Username"] ?? "";
                    if (!passwords.ContainsKey(owner))
                        return Reply(NOUSER, "Account does not exist");
                    if ((int?)p["BindToSelf"] == 1)
                    {
                        sim["Owner_Id"] = a.Info["Id"];
                        sim["Owner_Username"] = owner;
                    }
                    else
                    {
                        sim["PendingState"] = "OWNER";
                        sim["PendingReason"] = owner;
                        sim["InviteDate"] = Time(DateTime.UtcNow);
                    }
                    break;
                case "SimCancelBindOwner":
                    foreach (var f in new[] { "Owner_Id", "Owner_Username", "PendingState", "PendingReason", "InviteDate" })
                        sim[f] = null;
                    break;
            }
            sim["ModifiedAt"] = Time(DateTime.UtcNow);
            return Reply(NOERROR, "");
        }

        /// <summary>
        /// An absolute path of "/"-separated names, with "." and ".." resolved ("/" for the root,
        /// null when it climbs above the root).
        /// </summary>
        static string Normalize(string path)
        {
            var names = new List<string>();
            foreach (string name in (path ?? "/").Split('/'))
                if (name == "..")
                {
                    if (names.Count == 0)
                        return null;
                    names.RemoveAt(names.Count - 1);
                }
                else if (name != "" && name != ".")
                    names.Add(name);
            return "/" + string.Join("/", names);
        }

        static string Parent(string path) => path.LastIndexOf('/') == 0 ? "/" : path.Substring(0, path.LastIndexOf('/'));

        /// <summary>The storage area: the device's one when Drive is set, else the account's (0).</summary>
        static ulong Area(JObject p) => (int?)p["Drive"] == 1 ? (ulong?)p["DeviceId"] ?? 0 : 0;

        static bool DirExists(Account a, ulong area, string path) => path == "/" || a.Dirs.Contains(area + ":" + path);

        long Used(string user, string kind) => files.Where(f => f.Owner == user && f.Kind == kind).Sum(f => (long)f.Data.Length);

        JObject FileJson(StoredFile f) => new JObject
        {
            ["Id"] = f.Id, ["CreatedAt"] = Time(f.Created), ["ModifiedAt"] = Time(f.Modified), ["Path"] = f.Path, ["Name"] = f.Name, ["Info"] = f.Info,
            ["DataLength"] = f.Data.Length, ["Shared"] = f.Shared ? 1 : 0, ["DeviceId"] = f.DeviceId, ["Drive"] = f.Drive ? 1 : 0,
            ["UserVisible"] = f.UserVisible ? 1 : 0, ["Url"] = "http://127.0.0.1:" + Port + "/files/" + f.Key,
        };

        /// <summary>
        /// Mode 0 answers the files of the folder; mode 1 the files and the names of its sub-folders.
        /// </summary>
        JObject ListStorage(Session s, string kind, JObject p)
        {
            Account a = AccountOf(s.User);
            ulong area = Area(p);
            string path = Normalize((string)p["Path"]), search = (string)p["Search"];
            if (path == null || !DirExists(a, area, path))
                return Reply(BADPARAMETER, "No folder " + p["Path"]);
            List<ulong> ids = (p["Ids"] as JArray)?.Select(x => (ulong)x).ToList();
            int shared = (int?)p["Shared"] ?? -1, visible = (int?)p["UserVisible"] ?? -1;
            ulong device = (ulong?)p["DeviceId"] ?? 0;
            var list = new JArray(files.Where(f => f.Kind == kind && (f.Owner == s.User || f.Shared) && f.Area == area && (ids != null ? ids.Contains(f.Id) : f.Path == path)
                && (search == null || f.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0) && (shared < 0 || f.Shared == (shared == 1))
                && (visible < 0 || f.UserVisible == (visible == 1)) && (device == 0 || f.DeviceId == device)).OrderBy(f => f.Name).Select(FileJson));
            if ((int?)p["Mode"] != 1)
                return Reply(NOERROR, "", list);
            string prefix = area + ":" + (path == "/" ? "" : path) + "/";
            var dirs = new JArray(a.Dirs.Where(x => x.StartsWith(prefix) && x.IndexOf('/', prefix.Length) < 0).Select(x => x.Substring(prefix.Length)).OrderBy(x => x));
            return Reply(NOERROR, "", new JObject { ["Files"] = list, ["Directories"] = dirs });
        }

        JObject Save(Session s, string kind, JObject p)
        {
            Account a = AccountOf(s.User);
            ulong area = Area(p);
            string path = Normalize((string)p["Path"]), name = (string)p["Name"];
            Uploads parts = p.Root.Annotation<Uploads>();
            if (string.IsNullOrEmpty(name) || parts == null || parts.Count == 0)
                return Reply(MISSINGPARAMETER, "The name or the file is missing");
            if (path == null || !DirExists(a, area, path))
                return Reply(BADPARAMETER, "No folder " + p["Path"]);
            StoredFile f = files.FirstOrDefault(x => x.Owner == s.User && x.Kind == kind && x.Area == area && x.Path == path && x.Name == name);
            if (f == null)
                files.Add(f = new StoredFile { Id = ++lastId, Owner = s.User, Kind = kind, Area = area, Path = path, Name = name, Key = NewId(), Created = DateTime.UtcNow });
            f.Data = parts[0].Value;
            f.Info = (string)p["Info"];
            f.DeviceId = (ulong?)p["DeviceId"] ?? 0;
            f.Shared = (int?)p["Shared"] == 1;
            f.Drive = (int?)p["Drive"] == 1;
            f.UserVisible = (int?)p["UserVisible"] == 1;
            f.Modified = DateTime.UtcNow;
            return Reply(NOERROR, "", f.Id);
        }

        /// <summary>
        /// Get (mode 1: a configuration comes in the reply, a file through its download link; mode 2:
        /// its head), Rename, Move or Delete of a stored file.
        /// </summary>
        JObject Stored(Account a, StoredFile f, string verb, JObject p)
        {
            switch (verb)
            {
                case "Get":
                    if ((int?)p["Mode"] == 2)
                        return Reply(NOERROR, "", FileJson(f));
                    if ((int?)p["Mode"] != 1)
                        return Reply(BADPARAMETER, "Mode must be 1 or 2");
                    if (f.Kind == "file")
                        return Reply(NOERROR, "", FileJson(f)["Url"]);
                    return Reply(f.Data, "application/octet-stream");
                case "Rename":
                    string name = (string)p["NewName"];
                    if (name != null)
                        f.Name = name.Substring(name.LastIndexOf('/') + 1);
                    f.Info = (string)p["NewInfo"] ?? f.Info;
                    break;
                case "Move":
                    string path = p["NewPath"]?.Type == JTokenType.String ? Normalize((string)p["NewPath"]) : f.Path;
                    if (path == null || !DirExists(a, f.Area, path))
                        return Reply(BADPARAMETER, "No folder " + p["NewPath"]);
                    f.Path = path;
                    break;
                case "Delete":
                    files.Remove(f);
                    return Reply(NOERROR, "");
            }
            f.Modified = DateTime.UtcNow;
            return Reply(NOERROR, "");
        }

        JObject Download(string key)
        {
            lock (library)
            {
                byte[] bytes = files.FirstOrDefault(f => f.Key == key)?.Data;
                if (bytes == null && !downloads.TryGetValue(key, out bytes))
                    return Reply(BADPARAMETER, "No such file");
                return Reply(bytes, "application/octet-stream");
            }
        }

        JObject Directory(Account a, string user, string method, ulong area, string path, string newName)
        {
            if (path == null || path == "/")
                return Reply(BADPARAMETER, "Not a folder path");
            bool exists = DirExists(a, area, path);
            if (method == "NewDirectory")
            {
                if (exists || !DirExists(a, area, Parent(path)))
                    return Reply(BADPARAMETER, exists ? "Folder exists" : "No parent folder");
                a.Dirs.Add(area + ":" + path);
                return Reply(NOERROR, "");
            }
            if (!exists)
                return Reply(BADPARAMETER, "No folder " + path);
            Func<string, bool> under = x => x == path || x.StartsWith(path + "/");
            if (method == "DeleteDirectory")
            {
                if (a.Dirs.Any(x => x.StartsWith(area + ":" + path + "/")) || files.Any(f => f.Owner == user && f.Area == area && under(f.Path)))
                    return Reply(BADPARAMETER, "Folder not empty");
                a.Dirs.Remove(area + ":" + path);
                return Reply(NOERROR, "");
            }
            string target = newName == null || newName.Contains("/") ? null : Normalize(Parent(path) + "/" + newName);
            if (target == null || target == path || DirExists(a, area, target))
                return Reply(BADPARAMETER, "Bad new name " + newName);
            foreach (string dir in a.Dirs.Where(x => x.StartsWith(area + ":") && under(x.Substring(x.IndexOf(':') + 1))).ToList())
            {
                a.Dirs.Remove(dir);
                a.Dirs.Add(area + ":" + target + dir.Substring(dir.IndexOf(':') + 1 + path.Length));
            }
            foreach (StoredFile f in files.Where(f => f.Owner == user && f.Area == area && under(f.Path)))
                f.Path = target + f.Path.Substring(path.Length);
            return Reply(NOERROR, "");
        }

        /// <summary>
        /// The device's folder tree (folder path -> date): list, make, delete and rename folders, and a
        /// shell with ls, mkdir, rmdir, mv and pwd over the same tree.
        /// </summary>
        JObject Ftp(Device d, string method, JObject p)
        {
            if (!ftpTrees.TryGetValue(d.Id, out SortedDictionary<string, DateTime> tree))
                ftpTrees[d.Id] = tree = new SortedDictionary<string, DateTime> { ["/"] = DateTime.UtcNow };
            string path = Normalize((string)p["Path"]);
            switch (method)
            {
                case "FtpListDir":
                    if (path == null || !tree.ContainsKey(path))
                        return Reply(BADPARAMETER, "No folder " + p["Path"]);
                    return Reply(NOERROR, "", new JArray(tree.Where(x => x.Key != "/" && Parent(x.Key) == path).Select(x => new JObject
                    {
                        ["User"] = "root", ["Group"] = "root", ["Size"] = 4096, ["Name"] = x.Key.Substring(x.Key.LastIndexOf('/') + 1),
                        ["Date"] = Time(x.Value), ["Permissions"] = "drwxr-xr-x", ["Type"] = "D",
                    })));
                case "FtpMakeDir": return Reply(NOERROR, "", FtpMake(tree, path));
                case "FtpDeleteDir": return Reply(NOERROR, "", FtpRemove(tree, path));
                case "FtpRename": return Reply(NOERROR, "", FtpMove(tree, path, Normalize((string)p["NewPath"])));
            }
            string[] cmd = ((string)p["Cmd"] ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string arg = cmd.Length > 1 ? Normalize(cmd[1]) : "/", output;
            switch (cmd.FirstOrDefault())
            {
                // In this stub pwd always gives "/", because the shell keeps no working directory
                // and has no cd, so any relative path in the later commands is normalized from the
                // root. A POSIX shell's pwd prints the current working directory instead.
                case "pwd": output = "/"; break;
                // In this stub, ls takes only a folder path as its first word and lists just the
                // names of the sub-folders, one per line. An option such as -l is normalized as a
                // path like "/-l" and so gives the error line, whereas POSIX ls accepts options
                // and also lists files.
                case "ls":
                    output = arg != null && tree.ContainsKey(arg)
                        ? string.Join("\r\n", tree.Keys.Where(k => k != "/" && Parent(k) == arg).Select(k => k.Substring(k.LastIndexOf('/') + 1)))
                        : "ls: " + cmd[1] + ": No such file or directory";
                    break;
                case "mkdir": output = cmd.Length == 2 && FtpMake(tree, arg) ? "" : "mkdir: cannot create directory"; break;
                case "rmdir": output = cmd.Length == 2 && FtpRemove(tree, arg) ? "" : "rmdir: cannot remove directory"; break;
                // In this stub, mv moves only folders of the device tree, together with everything
                // under them, because the tree holds no files. POSIX mv moves files as well.
                case "mv": output = cmd.Length == 3 && FtpMove(tree, arg, Normalize(cmd[2])) ? "" : "mv: cannot move"; break;
                default: output = "sh: " + cmd.FirstOrDefault() + ": not found"; break;
            }
            return Reply(NOERROR, "", output == "" ? "" : output + "\r\n");
        }

        static bool FtpMake(SortedDictionary<string, DateTime> tree, string path)
        {
            if (path == null || tree.ContainsKey(path) || !tree.ContainsKey(Parent(path)))
                return false;
            tree[path] = DateTime.UtcNow;
            return true;
        }

        static bool FtpRemove(SortedDictionary<string, DateTime> tree, string path)
        {
            return path != null && path != "/" && !tree.Keys.Any(k => k.StartsWith(path + "/")) && tree.Remove(path);
        }

        static bool FtpMove(SortedDictionary<string, DateTime> tree, string from, string to)
        {
            if (from == null || from == "/" || to == null || !tree.ContainsKey(from) || tree.ContainsKey(to) || !tree.ContainsKey(Parent(to)) || to.StartsWith(from + "/"))
                return false;
            foreach (string k in tree.Keys.Where(k => k == from || k.StartsWith(from + "/")).ToList())
            {
                tree[to + k.Substring(from.Length)] = tree[k];
                tree.Remove(k);
            }
            return true;
        }

        void Notify(Account a, string title, string content, string image)
        {
            a.Notices.Add(new Notice
            {
                Id = ++lastId, Created = DateTime.UtcNow, Title = title, Content = content,
                Image = string.IsNullOrEmpty(image) ? null : Convert.FromBase64String(image),
            });
        }

        /// <summary>The user's notifications, read or not on each platform (android, ios).</summary>
        JObject Notices(Account a, string method, JObject p)
        {
            if (method == "GetUserNotificationCounters")
                return Reply(NOERROR, "", new JObject { ["counter_android"] = a.Notices.Count(n => !n.Read[0]), ["counter_ios"] = a.Notices.Count(n => !n.Read[1]) });
            if (method == "GetUserNotificationImage")
            {
                Notice n = a.Notices.FirstOrDefault(x => x.Id == ((ulong?)p["NotificationId"] ?? 0));
                return n?.Image == null ? Reply(BADPARAMETER, "No such notification image")
                    : Reply(NOERROR, "", new JObject { ["Image"] = Convert.ToBase64String(n.Image), ["ImageExpires"] = Time(DateTime.UtcNow.AddHours(1)) });
            }
            int platform = Array.IndexOf(PLATFORMS, (string)p["Platform"]);
            if (platform < 0)
                return Reply(BADPARAMETER, "Platform must be android or ios");
            DateTime from = (DateTime?)p["StartDate"] ?? DateTime.MinValue, to = (DateTime?)p["EndDate"] ?? DateTime.MaxValue;
            bool reverse = (int?)p["Reverse"] == 1;
            ulong start = (ulong?)p["StartId"] ?? (reverse ? ulong.MaxValue : 0), end = (ulong?)p["EndId"] ?? ulong.MaxValue;
            IEnumerable<Notice> range = a.Notices.Where(n => n.Created >= from.ToUniversalTime() && n.Created <= to.ToUniversalTime());
            if (method == "SetUserNotificationRead")
            {
                foreach (Notice n in range.Where(n => n.Id >= start && n.Id <= end))
                    n.Read[platform] = true;
                return Reply(NOERROR, "");
            }
            range = reverse ? range.Where(n => n.Id < start).Reverse() : range.Where(n => n.Id > start);
            return Reply(NOERROR, "", new JArray(range.Where(n => (int?)p["Read"] == 1 || !n.Read[platform]).Take((int?)p["Limit"] ?? 50).Select(n => new JObject
            {
                ["Id"] = n.Id, ["CreatedAt"] = Time(n.Created), ["Title"] = n.Title, ["ContentType"] = "text/plain", ["Content"] = n.Content,
                ["Read"] = n.Read[platform] ? 1 : 0, ["HasImage"] = n.Image != null ? 1 : 0,
            })));
        }

        /// <summary>The file parts (those with a file name) of a multipart/form-data body.</summary>
        static Uploads FileParts(string contentType, byte[] body)
        {
            var parts = new Uploads();
            Match m = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
            if (!m.Success)
                return parts;
            byte[] boundary = Encoding.ASCII.GetBytes("--" + m.Groups[1].Value);
            var latin = Encoding.GetEncoding(28591);
            string text = latin.GetString(body);
            string[] pieces = text.Split(new[] { latin.GetString(boundary) }, StringSplitOptions.None);
            foreach (string piece in pieces)
            {
                int split = piece.IndexOf("\r\n\r\n");
                if (split < 0)
                    continue;
                Match name = Regex.Match(piece.Substring(0, split), "filename\\*?=\"?([^\";\r\n]*)");
                if (name.Success && piece.EndsWith("\r\n"))
                    parts.Add(new KeyValuePair<string, byte[]>(name.Groups[1].Value, latin.GetBytes(piece.Substring(split + 4, piece.Length - split - 6))));
            }
            return parts;
        }

        /// <summary>Listens for WebSocket peers at ws://127.0.0.1:WsPort/ws, each served on its own thread.</summary>
        void StartSockets()
        {
            wsListener = new TcpListener(IPAddress.Loopback, WsPort);
            wsListener.Start();
            WsPort = ((IPEndPoint)wsListener.LocalEndpoint).Port;
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient tcp;
                    try { tcp = wsListener.AcceptTcpClient(); }
                    catch (Exception) { break; }
                    new Thread(() => ServeSocket(tcp)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void StopSockets()
        {
            wsListener?.Stop();
            lock (peers)
                foreach (Peer peer in peers)
                    peer.Tcp.Close();
        }

        /// <summary>
        /// A live-event peer: the handshake (GET /ws?req={Token, ClientId} of a valid session, else
        /// 401), then its frames: "@" keep-alives are answered, close and ping are answered, other text
        /// is passed to the other peers; the peer gets the EVENT and ALERT frames of the devices its
        /// user is bound to.
        /// </summary>
        void ServeSocket(TcpClient tcp)
        {
            var peer = new Peer { Tcp = tcp };
            try
            {
                NetworkStream stream = tcp.GetStream();
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int c = stream.ReadByte();
                    if (c < 0)
                        return;
                    head.Append((char)c);
                }
                Match get = Regex.Match(head.ToString(), "^GET /ws\\?req=([^ ]*) ");
                Match key = Regex.Match(head.ToString(), "Sec-WebSocket-Key: *([^\r]+)", RegexOptions.IgnoreCase);
                JObject req = null;
                try { req = get.Success ? JObject.Parse(HttpUtility.UrlDecode(get.Groups[1].Value)) : null; }
                catch (JsonException) { }
                lock (sessions)
                    if (req != null && sessions.TryGetValue((string)req["Token"] ?? "", out Session found) && found.ClientId == (string)req["ClientId"] && found.Expiry > DateTime.UtcNow)
                        peer.Session = found;
                bool accepted = peer.Session != null && key.Success;
                string answer = !accepted ? "HTTP/1.1 401 Unauthorized\r\nContent-Length: 0\r\n\r\n"
                    : "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: "
                        + Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key.Groups[1].Value.Trim() + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11"))) + "\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(answer);
                stream.Write(bytes, 0, bytes.Length);
                if (!accepted)
                    return;
                lock (peers)
                    peers.Add(peer);
                WatchDevices();
                var message = new List<byte>();
                while (true)
                {
                    byte[] frame = ReadExactly(stream, 2);
                    long length = frame[1] & 0x7F;
                    if (length >= 126)
                        length = ReadExactly(stream, length == 126 ? 2 : 8).Aggregate(0L, (n, x) => n << 8 | x);
                    byte[] mask = (frame[1] & 0x80) != 0 ? ReadExactly(stream, 4) : new byte[4];
                    byte[] payload = ReadExactly(stream, (int)length);
                    for (int i = 0; i < payload.Length; i++)
                        payload[i] ^= mask[i % 4];
                    int opcode = frame[0] & 0x0F;
                    if (opcode == 8)
                    {
                        Send(peer, payload, 8);
                        return;
                    }
                    if (opcode == 9)
                        Send(peer, payload, 10);
                    // text, binary and their continuations make up a message until the FIN bit
                    if (opcode > 2)
                        continue;
                    message.AddRange(payload);
                    if ((frame[0] & 0x80) == 0)
                        continue;
                    string text = Encoding.UTF8.GetString(message.ToArray());
                    message.Clear();
                    if (text == "@")
                        Send(peer, "@");
                    else
                        lock (peers)
                            foreach (Peer other in peers.Where(x => x != peer))
                                Send(other, text);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException) { }
            finally
            {
                lock (peers)
                    peers.Remove(peer);
                tcp.Close();
            }
        }

        static byte[] ReadExactly(NetworkStream stream, int n)
        {
            var b = new byte[n];
            for (int done = 0, read; done < n; done += read)
                if ((read = stream.Read(b, done, n - done)) <= 0)
                    throw new IOException("peer closed");
            return b;
        }

        static void Send(Peer peer, string text) => Send(peer, Encoding.UTF8.GetBytes(text), 1);

        /// <summary>Sends one unmasked frame (FIN set) of that opcode.</summary>
        static void Send(Peer peer, byte[] payload, int opcode)
        {
            var frame = new List<byte> { (byte)(0x80 | opcode) };
            if (payload.Length < 126)
                frame.Add((byte)payload.Length);
            else
                frame.AddRange(new byte[] { 126, (byte)(payload.Length >> 8), (byte)payload.Length });
            frame.AddRange(payload);
            lock (peer)
                try { peer.Tcp.GetStream().Write(frame.ToArray(), 0, frame.Count); }
                catch (Exception ex) when (ex is IOException || ex is InvalidOperationException || ex is ObjectDisposedException) { }
        }

        JObject WsData(Device d, string type, string category, bool restore) => new JObject
        {
            ["Device_Id"] = d.Id, ["Type"] = type, ["Category"] = category, ["IsRestore"] = restore, ["EventDate"] = Time(DateTime.UtcNow),
            ["Connection"] = Reachable(d) ? 4 : 1,
        };

        /// <summary>
        /// Sends a frame to the peers (not to the client that caused it); a frame about a device goes
        /// only to the peers whose user is bound to it.
        /// </summary>
        void Broadcast(string type, JObject data, Session from = null)
        {
            string frame = new JObject { ["Type"] = type, ["ts"] = Time(DateTime.UtcNow), ["Data"] = data }.ToString(Formatting.None);
            Device d = devices.FirstOrDefault(x => x.Id == ((ulong?)data["Device_Id"] ?? 0));
            List<string> users;
            lock (library)
                users = d == null ? null : Bound(d).ToList();
            List<Peer> to;
            lock (peers)
                to = peers.Where(x => (from == null || x.Session.ClientId != from.ClientId || x.Session.User != from.User) && (users == null || users.Contains(x.Session.User))).ToList();
            foreach (Peer peer in to)
                Send(peer, frame);
        }

        /// <summary>
        /// While peers are connected, checks each second whether each device answers, and sends an
        /// ALERT (NET, MISSING, restored or not) when that changes.
        /// </summary>
        void WatchDevices()
        {
            lock (peers)
            {
                if (monitoring)
                    return;
                monitoring = true;
            }
            new Thread(() =>
            {
                var online = new Dictionary<ulong, bool>();
                while (listener.IsListening)
                {
                    bool any;
                    lock (peers)
                        any = peers.Count > 0;
                    if (!any)
                        online.Clear();
                    else
                        foreach (Device d in devices.ToList())
                        {
                            bool up = Reachable(d);
                            if (online.TryGetValue(d.Id, out bool was) && was != up)
                                Broadcast("ALERT", WsData(d, "NET", "MISSING", up));
                            online[d.Id] = up;
                        }
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
