// Part of the cloud API server stand-in: the fire calls of 005_SellaNex (events, notes, counters,
// panel commands, audio, STIPA tests, test reports, templates and check lists, the FA100 over REST,
// maps and snapshots), answered from a fire-panel model the server keeps per device in memory and
// from the stand-in FA100 device itself (its event log, real-time status, options, layout and LCD).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using PipeStudio;

namespace Cloud
{
    public sealed partial class Server
    {
        const int DEVPROGRAMMING = 50, DEVCODEINSTALLER = 52, DEVBADMODEL = 60, DEVNOMAPS = 68, DEVNOONVIF = 70, DEVUNSUPPORTEDMODEL = 94;
        const uint OPTIONS = 0x80001000, SOLUTION = 0x80198000, LCD = 0x1FFF0000;
        const int AUDIO_ZONES = 8;
        // EventClass and FireEventGroup of the API
        const int MISC = 0, ALARMS = 1, FAULTS = 2, CLOUD = 4, EVAC = 5;
        const int G_ALARM = 0, G_FAULT = 1, G_INFO = 2, G_TEST = 4, G_DISABLE = 5, G_EARLYWARNING = 7, G_GENERIC = 8, G_EVAC = 9;
        const string CROCKFORD = "0123456789ABCDEFGHJKMNPQRSTVWXYZ";
        static readonly string[] CUSTOM_TYPES = { "CUSTOM", "TRAINING", "NONCOMPLIANCE", "EVACUATIONTEST", "CLOUDMAINTENANCE" };
        static readonly string[] REPORT_TYPES = { "CUSTOM", "COMMISSIONING", "MAINTENANCE" };
        static readonly string[] EMERGENCY = { "AUDIO_EVACUATION", "AUDIO_ALERT", "AUDIO_STAFF_ALERT" };
        static readonly Dictionary<int, string> SAVE_EVENTS = new Dictionary<int, string> { [214] = "SILENCE", [215] = "SILENCE_RESTORE", [231] = "REARM", [234] = "SILENCE_BUZZER" };

        sealed class FireEvent
        {
            public ulong Seq, Device;
            public string Ulid, Type, Category, Description, Key;
            public DateTime Date;
            public int Class, Group;
            public uint? Point, Zone;
            public int? ObjectType;
            public bool Active, Signed, Cmd, Evac, New = true;
            public uint[] AudioZones;
            public readonly List<JObject> Notes = new List<JObject>();
        }

        /// <summary>
        /// The fire-panel side of one device: objects (key panel/item/address -> flags 1 excluded,
        /// 2 active, 4 test, 8 LED), audio settings, zone levels and routes, point bindings.
        /// </summary>
        sealed class Panel
        {
            public long DeviceEvents = -1;
            public int FanRpm;
            public JObject Report;
            public readonly Dictionary<string, int> Objects = new Dictionary<string, int>();
            public readonly Dictionary<string, JObject> Audio = new Dictionary<string, JObject>();
            public readonly Dictionary<uint, int> Levels = new Dictionary<uint, int>();
            public readonly Dictionary<uint, uint> Routes = new Dictionary<uint, uint>();
            public readonly Dictionary<uint, uint> Bindings = new Dictionary<uint, uint>();   // point -> detector 1|2
        }

        /// <summary>
        /// A stored item: STIPA test, test report or check list (with its files).
        /// </summary>
        sealed class Record
        {
            public ulong Id, Device;
            public string User, Kind;
            public DateTime Created, Date;
            public JObject Json;
            public List<KeyValuePair<string, byte[]>> Files;
        }

        readonly object fire = new object();
        readonly List<FireEvent> events = new List<FireEvent>();
        readonly Dictionary<ulong, Panel> panels = new Dictionary<ulong, Panel>();
        readonly List<Record> records = new List<Record>();
        ulong lastSeq, lastRecord;

        partial void ServeFire(Session s, Device d, string method, JObject p, ref JObject reply)
        {
            if (reply != null)
                return;
            try
            {
                lock (fire)
                    reply = Fire(s, d, method, p);
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException)
            {
                reply = Reply(RPCCONNERROR, "Device link failed: " + ex.Message);
            }
        }

        JObject Fire(Session s, Device d, string method, JObject p)
        {
            bool hasDevice = p["DeviceId"] != null && p["DeviceId"].Type != JTokenType.Null;
            Panel panel = d == null ? null : PanelOf(d);
            switch (method)
            {
                case "GetDeviceEvents": case "CountActiveEvents": case "CountNewDeviceEvents": case "ResetCounters":
                    var targets = p["DeviceIds"] is JArray ids ? devices.Where(x => ids.Any(i => (ulong)i == x.Id)).ToList()
                        : hasDevice ? new List<Device> { d } : devices;
                    if (targets.Contains(null))
                        return Reply(DEVUNKNOWN, "Unknown device");
                    return Events(method, targets.Select(x => x.Id).ToList(), p);
                case "CountNewEvents": return Reply(NOERROR, "", Counters(events, null));
                case "GetDeviceEventNotes":
                    FireEvent noted = Find(p["EventId"]);
                    return noted == null ? Reply(BADPARAMETER, "Unknown event") : Reply(NOERROR, "", new JArray(noted.Notes));
                case "ListFireDocTemplates":
                    if ((int?)p["AsObject"] == 1)
                        return Reply(NOERROR, "", new JObject { ["FA100"] = new JArray(REPORT_TYPES.Select(t => t + ".pdf")) });
                    return Reply(NOERROR, "", new JArray(REPORT_TYPES.Select(t => t + ".pdf")));
                case "GetFireDocTemplate":
                    string template = (string)p["Template"] ?? "";
                    if ((int?)p["Mode"] == 2 && template.StartsWith("FA100/"))
                        template = template.Substring(6);
                    else if ((int?)p["Mode"] == 2)
                        template = "";
                    string form = REPORT_TYPES.FirstOrDefault(t => t + ".pdf" == template);
                    if (form == null)
                        return Reply(BADPARAMETER, "No template " + p["Template"]);
                    return Send(p, Pdf(new[] { "FA100 " + form + " report", "" }.Concat(new[] { "Device", "Serial number", "Date", "Technician" }
                        .Concat(Enumerable.Range(1, 2).SelectMany(n => new[] { "Detector " + n + " smoke %", "Detector " + n + " flow l/min", "Detector " + n + " alarm test" }))
                        .Select(f => f + ": ______________________"))), "application/pdf");
                case "GetTestReport": case "DeleteTestReport": case "PrintTestReport":
                    Record report = records.FirstOrDefault(r => r.Kind == "report" && r.Id == ((ulong?)p["ReportId"] ?? 0));
                    if (report == null)
                        return Reply(BADPARAMETER, "Unknown report");
                    if (method == "GetTestReport")
                        return Reply(NOERROR, "", Json(report, s));
                    if (method == "PrintTestReport")
                        return Send(p, Pdf(new[] { (string)report.Json["Name"], "", "Type: " + report.Json["Type"] + " " + report.Json["SubType"],
                            "Description: " + report.Json["Description"], "Date: " + report.Date.ToString("u"), "" }
                            .Concat(((JObject)report.Json["Data"]).Descendants().OfType<JValue>().Select(v => v.Path + ": " + v))), "application/pdf");
                    records.Remove(report);
                    return Reply(NOERROR, "");
                case "DeleteStipaTests":
                    var invalid = new JArray();
                    var locked = new JArray();
                    foreach (JToken id in p["TestIds"] as JArray ?? new JArray())
                    {
                        Record r = records.FirstOrDefault(x => x.Kind == "stipa" && x.Id == (ulong)id);
                        if (r == null)
                            invalid.Add(id);
                        else if (r.User != s.User)
                            locked.Add(id);
                        else
                            records.Remove(r);
                    }
                    return Reply(NOERROR, "", new JObject { ["Invalid"] = invalid, ["Readonly"] = locked });
                case "GetDeviceCheckList":
                    Record list = records.FirstOrDefault(r => r.Kind == "checklist" && r.Id == ((ulong?)p["CheckListId"] ?? 0));
                    if (list == null)
                        return Reply(BADPARAMETER, "Unknown check list");
                    if (list.Files.Count == 1)
                        return Send(p, list.Files[0].Value, list.Files[0].Key.EndsWith(".pdf") ? "application/pdf" : "application/octet-stream");
                    return Send(p, Zip(list.Files), "application/zip");
                case "FA100BindPoints":
                    return BindPoints(p);
            }
            if (!hasDevice)
                return null;
            if (d == null)
                return Reply(DEVUNKNOWN, "Unknown device");
            switch (method)
            {
                case "FireSaveEvent":
                    string command;
                    if (!SAVE_EVENTS.TryGetValue((int?)p["EventId"] ?? 0, out command))
                        return Reply(BADPARAMETER, "Unknown command " + p["EventId"]);
                    if (command == "REARM")
                    {
                        foreach (FireEvent e in events.Where(e => e.Device == d.Id && e.Active && e.Group != G_DISABLE))
                            e.Active = false;
                        panel.Levels.Clear();
                    }
                    Log(d, new FireEvent { Type = command, Category = command, Description = command.Replace('_', ' ') + " from the cloud", Class = MISC, Group = G_GENERIC, Cmd = true });
                    return Reply(NOERROR, "", true);
                case "AddDeviceEventNote":
                    List<FireEvent> chosen = p["EventIds"] is JArray eventIds ? eventIds.Select(Find).Where(e => e != null && e.Device == d.Id).ToList()
                        : events.Where(e => e.Device == d.Id && !(e.Date < (DateTime?)p["FromDate"]) && !(e.Date > (DateTime?)p["ToDate"])).ToList();
                    chosen.RemoveAll(e => e.Signed && (int?)p["IncludeSigned"] != 1);
                    foreach (FireEvent e in chosen)
                        Note(e, s, (string)p["Text"], (int?)p["Sign"] == 1);
                    return Reply(NOERROR, "", (uint)chosen.Count);
                case "CreateCustomDeviceEvent":
                    int type = ((int?)p["EventType"] ?? 0) - 256;
                    if (type < 0 || type >= CUSTOM_TYPES.Length || string.IsNullOrEmpty((string)p["Text"]))
                        return Reply(BADPARAMETER, "EventType must be 256-260 and Text given");
                    FireEvent custom = Log(d, new FireEvent
                    {
                        Type = CUSTOM_TYPES[type], Category = "CUSTOMER", Description = (string)p["Text"],
                        Class = type == 3 ? EVAC : type == 4 ? CLOUD : MISC, Group = type == 3 ? G_EVAC : G_INFO, Evac = type == 3,
                        Signed = (int?)p["Signed"] == 1,
                    });
                    if (!string.IsNullOrEmpty((string)p["Note"]))
                        Note(custom, s, (string)p["Note"], custom.Signed);
                    return Reply(NOERROR, "", custom.Ulid);
                case "RequestPoll":
                    if (!new[] { 1, 2, 7, 0x10, 0x11, 18 }.Contains((int?)p["Type"] ?? 0))
                        return Reply(BADPARAMETER, "Unknown poll type " + p["Type"]);
                    return Poll(d, panel);
                case "FireSetObjectStatus": case "FireSetAudioObjectStatus":
                    return SetObject(d, panel, method == "FireSetAudioObjectStatus", p);
                case "FireSetCoil":
                    int coil = (int?)p["Coil"] ?? -1;
                    if (coil < 0)
                        return Reply(BADPARAMETER, "Coil must be 0 or more");
                    Log(d, new FireEvent { Type = "AUDIO_PLAY", Category = "AUDIO_PLAY", Description = "Source " + coil + " played (hot start)", Class = MISC, Group = G_GENERIC, Cmd = true });
                    return Reply(NOERROR, "");
                case "FireReadPointScale": case "FireReadPointRealTime":
                    uint address = (uint?)p["Address"] ?? 0, detector;
                    if (!panel.Bindings.TryGetValue(address, out detector))
                        detector = address;
                    if (detector < 1 || detector > 2)
                        return Reply(BADPARAMETER, "No point at address " + address);
                    if (method == "FireReadPointScale")
                        return Reply(NOERROR, "", new JObject { ["scale"] = 255, ["factor"] = 1, ["digits"] = 0, ["unit"] = "%" });
                    byte[] rt = Ask(d, FA100Frame.READ_REAL_TIME_STATUS, new byte[0]);
                    int at = 1 + (int)(detector - 1) * 10, status = BitConverter.ToUInt16(rt, at);
                    int flags = Flags(panel, (int?)p["PanelId"] ?? 0, 0x84, address);
                    return Reply(NOERROR, "", new JObject
                    {
                        ["PAV"] = rt[at + 4], ["Active"] = (flags & 2) != 0, ["On"] = BitConverter.ToUInt16(rt, at + 8) != 0,
                        ["Disabled"] = (flags & 1) != 0, ["ZoneDisabled"] = false, ["LEDOn"] = (flags & 8) != 0 || (status & 1) != 0,
                        ["Alarm"] = (status & 1) != 0, ["EarlyWarning"] = (status & 2) != 0, ["Fault"] = (status & 0x0E78) != 0, ["Dirt"] = rt[at + 6],
                    });
                case "FireReadMicroPointConfig": case "FireReadMicroPointRealTime":
                    return Reply(DEVUNSUPPORTEDMODEL, "An FA100 has no microPoint loop");
                case "FireWriteAudioSettings":
                    int volume = (int?)p["Volume"] ?? 0;
                    panel.Audio[AudioKey(p)] = new JObject
                    {
                        ["Settings"] = new JObject { ["Volume"] = volume, ["Treble"] = p["Treble"], ["Mid"] = p["Mid"], ["Bass"] = p["Bass"] },
                        ["Flags"] = ((int?)p["Local"] == 1 ? 1 : 0) | 2, ["Bypass"] = p["Bypass"],
                    };
                    return Reply(NOERROR, "");
                case "FireReadAudioSettings":
                    JObject audio;
                    if (!panel.Audio.TryGetValue(AudioKey(p), out audio))
                        audio = new JObject { ["Settings"] = new JObject { ["Volume"] = 0, ["Treble"] = 0, ["Mid"] = 0, ["Bass"] = 0 }, ["Flags"] = 0 };
                    uint source = (uint?)p["Address"] ?? 0;
                    return Reply(NOERROR, "", new JObject
                    {
                        ["Settings"] = audio["Settings"], ["Flags"] = audio["Flags"],
                        ["Zones"] = new JArray(panel.Routes.Where(r => r.Value == source).Select(r => r.Key).OrderBy(z => z)),
                    });
                case "FireReadAmpDiagnostics":
                    uint amp = (uint?)p["Address"] ?? 0;
                    JObject emergency;
                    int level = panel.Audio.TryGetValue(((int?)p["PanelId"] ?? 0) + "/" + 0x9A + "/" + amp + "/0", out emergency) ? (int)emergency["Settings"]["Volume"] : 0;
                    int current = 40 + panel.Routes.Count(r => r.Value == amp && panel.Levels.ContainsKey(r.Key)) * level * 4;
                    return Reply(NOERROR, "", new JObject
                    {
                        ["BoosterTemperature"] = 25 + current / 80, ["Channel1Temperature"] = 25 + current / 100, ["Channel2Temperature"] = 25 + current / 120,
                        ["LineResistance"] = 8000 + 500 * (int)amp, ["BoosterCurrent"] = current, ["PowerSupply"] = 27600 - current * 2,
                    });
                case "FireAudioEvacStipa": case "FireAudioZonesToEmergency": case "FireAudioChannelRequest":
                    uint[] zones = (p["Zones"] as JArray ?? new JArray()).Select(z => (uint)z).ToArray();
                    if (zones.Length == 0 || zones.Any(z => z < 1 || z > AUDIO_ZONES))
                        return Reply(BADPARAMETER, "Zones must be 1-" + AUDIO_ZONES);
                    return Audio(d, panel, method, zones, p);
                case "CreateStipaTest":
                    var created = new JArray();
                    foreach (JObject test in (p["Tests"] as JArray ?? new JArray()).OfType<JObject>())
                    {
                        if (((uint?)test["AudioZoneId"] ?? 0) < 1 || (uint)test["AudioZoneId"] > AUDIO_ZONES)
                            return Reply(BADPARAMETER, "AudioZoneId must be 1-" + AUDIO_ZONES);
                        created.Add(Store(s, d, "stipa", test, (DateTime?)test["CreationDate"]).Id);
                    }
                    return Reply(NOERROR, "", created);
                case "GetStipaTests": case "GetTestReports":
                    string kind = method == "GetStipaTests" ? "stipa" : "report";
                    DateTime from = kind == "stipa" ? DateTime.MinValue : ((DateTime?)p["StartDate"])?.ToUniversalTime() ?? DateTime.UtcNow.AddDays(-1);
                    DateTime to = kind == "stipa" ? DateTime.MaxValue : ((DateTime?)p["EndDate"])?.ToUniversalTime() ?? DateTime.UtcNow;
                    var found = records.Where(r => r.Kind == kind && r.Device == d.Id && r.Date >= from && r.Date <= to
                        && ((int?)p["Readonly"] ?? -1) is int ro && (ro < 0 || (ro == 1) == (r.User != s.User))
                        && (p["Type"] == null || p["Type"].Type == JTokenType.Null || ((string)r.Json["Type"] == (string)p["Type"] && (string)r.Json["SubType"] == (string)p["SubType"])))
                        .OrderBy(r => r.Date).ThenBy(r => r.Id).ToList();
                    if ((int?)p["Reverse"] == 1)
                        found.Reverse();
                    return Reply(NOERROR, "", new JArray(found.Select(r => Json(r, s))));
                case "CreateTestReport":
                    if ((string)p["Type"] != "FA100" || !REPORT_TYPES.Contains((string)p["SubType"]) || !(p["Report"] is JObject))
                        return Reply(BADPARAMETER, "Type FA100 with a known SubType and a Report object are required");
                    var body = new JObject { ["Name"] = p["Name"], ["Description"] = p["Description"], ["Type"] = p["Type"], ["SubType"] = p["SubType"], ["LinkedItemId"] = p["LinkedItemUId"], ["Data"] = p["Report"] };
                    return Reply(NOERROR, "", Store(s, d, "report", body, (DateTime?)p["CreationDate"]).Id);
                case "UploadDeviceCheckList":
                    Uploads files = p.Root.Annotation<Uploads>();
                    if (files == null || files.Count == 0)
                        return Reply(MISSINGPARAMETER, "No file in the check list");
                    Record upload = Store(s, d, "checklist", new JObject
                    {
                        ["StartDate"] = p["FromDate"], ["EndDate"] = p["ToDate"], ["Description"] = p["Description"], ["Type"] = new JArray("FA100"),
                    }, null);
                    upload.Files = files;
                    return Reply(NOERROR, "", upload.Id);
                case "ListDeviceCheckLists":
                    string[] wanted = (p["Type"] as JArray ?? new JArray()).Select(t => (string)t).ToArray();
                    return Reply(NOERROR, "", new JArray(records.Where(r => r.Kind == "checklist" && r.Device == d.Id).Where(r =>
                    {
                        string[] has = r.Json["Type"].Select(t => (string)t).ToArray();
                        return wanted.Length == 0 || ((int?)p["All"] == 1 ? wanted.All(has.Contains) : wanted.Any(has.Contains));
                    }).Select(r => Json(r, s))));
                case "RequestReport":
                    byte[] now = Ask(d, FA100Frame.READ_REAL_TIME_STATUS, new byte[0]);
                    panel.Report = new JObject { ["Date"] = DateTime.UtcNow.ToString("u"), ["Detectors"] = new JArray(Enumerable.Range(0, 2).Select(n => Detector(now, 1 + n * 10))) };
                    Log(d, new FireEvent { Type = "MAINTENANCE", Category = "MAINTENANCE", Description = "Maintenance report requested", Class = CLOUD, Group = G_INFO });
                    return Reply(NOERROR, "");
                case "GetMaintenanceReport":
                    if (panel.Report == null)
                        return Reply(BADPARAMETER, "No report requested for the device");
                    var rows = new List<string[]> { new[] { "Maintenance report", d.Name }, new[] { "Serial number", d.Serial }, new[] { "Read at", (string)panel.Report["Date"] } };
                    int n1 = 0;
                    foreach (JObject det in panel.Report["Detectors"])
                    {
                        n1++;
                        rows.AddRange(det.Properties().Select(x => new[] { "Detector " + n1 + " " + x.Name, x.Value.ToString() }));
                    }
                    rows.Add(new[] { "Active events", events.Count(e => e.Device == d.Id && e.Active).ToString() });
                    rows.AddRange(records.Where(r => r.Kind == "report" && r.Device == d.Id).Select(r => new[] { "Test report " + r.Json["SubType"], r.Date.ToString("u") + " " + r.Json["Name"] }));
                    if ((string)p["Type"] == "xls")
                        return Send(p, Xls(rows), "application/vnd.ms-excel");
                    return Send(p, Pdf(rows.Select(r => r[0] + ": " + r[1])), "application/pdf");
                case "FA100ReadStatus":
                    byte[] st = Ask(d, FA100Frame.READ_REAL_TIME_STATUS, new byte[0]);
                    return Reply(NOERROR, "", new JObject
                    {
                        ["GeneralStatus"] = 0, ["Detector1Status"] = BitConverter.ToUInt16(st, 1), ["Detector2Status"] = BitConverter.ToUInt16(st, 11),
                        ["FanRPM"] = panel.FanRpm, ["Detectors"] = new JArray(Detector(st, 1), Detector(st, 11)),
                    });
                case "FA100PerformOperation":
                    int op = (int?)p["Operation"] ?? -1;
                    if (op < 0 || op > 22)
                        return Reply(BADPARAMETER, "Unknown operation");
                    return Reply(NOERROR, "", (int)Ask(d, FA100Frame.PERFORM_OPERATION, Operation(op, (string)p["PIN"]))[0]);
                case "FA100SetFanSpeed":
                    int rpm = (int?)p["RPM"] ?? -1;
                    if (rpm < 0 || rpm > ushort.MaxValue)
                        return Reply(BADPARAMETER, "RPM out of range");
                    if (Ask(d, FA100Frame.DEBUG_SET_FAN_SPEED, BitConverter.GetBytes((ushort)rpm))[0] != 0)
                        return Reply(DEVBADRESPONSE, "Fan speed refused by the device");
                    panel.FanRpm = rpm;
                    return Reply(NOERROR, "");
                case "FA100ReadConfiguration":
                    using (TcpClient tcp = Connect(d))
                    {
                        byte[] head = ReadMemory(tcp.GetStream(), OPTIONS, 12);
                        byte[] options = ReadMemory(tcp.GetStream(), OPTIONS, (int)BitConverter.ToUInt32(head, 8));
                        string json = new JObject { ["SchemeVersion"] = head[5], ["Options"] = Convert.ToBase64String(options) }.ToString(Newtonsoft.Json.Formatting.None);
                        return Reply(NOERROR, "", Convert.ToBase64String(Encoding.UTF8.GetBytes(json)));
                    }
                case "FA100WriteConfiguration":
                    return WriteConfiguration(d, p);
                case "FA100GetLayout":
                    JToken tree = Layout(d);
                    return tree == null ? Reply(DEVNOMAPS, "The device holds no layout") : Send(p, Svg(tree), "image/svg+xml");
                case "GetDeviceMaps":
                    JToken plan = Layout(d);
                    if (plan == null)
                        return Reply(DEVNOMAPS, "The device holds no maps");
                    return Send(p, Zip(new[] { new KeyValuePair<string, byte[]>("layout.svg", Svg(plan)) }), "application/zip");
                case "RequestSnapshot":
                    if (new[] { "IpAddress", "Port", "Camera", "Preset" }.Any(k => p[k] != null && p[k].Type != JTokenType.Null))
                        return Reply(DEVBADMODEL, "An FA100 has no camera");
                    using (TcpClient tcp = Connect(d))
                        return Send(p, Bmp(ReadMemory(tcp.GetStream(), LCD, 1536)), "image/bmp");
                case "GetDeviceOnvif":
                    return Reply(DEVNOONVIF, "An FA100 has no ONVIF media");
            }
            return null;
        }

        Panel PanelOf(Device d)
        {
            Panel panel;
            if (!panels.TryGetValue(d.Id, out panel))
                panels[d.Id] = panel = new Panel();
            return panel;
        }

        FireEvent Log(Device d, FireEvent e)
        {
            e.Seq = ++lastSeq;
            e.Device = d.Id;
            if (e.Date == default(DateTime))
                e.Date = DateTime.UtcNow;
            e.Ulid = Ulid(e.Date);
            events.Add(e);
            return e;
        }

        /// <summary>
        /// The event of that id: a ULID, or the number of the event.
        /// </summary>
        FireEvent Find(JToken id)
        {
            string text = (string)id;
            return events.FirstOrDefault(e => e.Ulid == text || e.Seq.ToString() == text);
        }

        void Note(FireEvent e, Session s, string text, bool sign)
        {
            e.Notes.Add(new JObject
            {
                ["NoteDate"] = DateTime.UtcNow.ToString("o"), ["Note"] = text, ["Signed"] = sign ? 1 : 0,
                ["UserId"] = passwords.Keys.ToList().IndexOf(s.User) + 1, ["Firstname"] = s.User.Split('@')[0], ["Lastname"] = "",
            });
            e.Signed |= sign;
        }

        string Ulid(DateTime t)
        {
            var b = new byte[16];
            var r = new byte[10];
            lock (random)
                random.GetBytes(r);
            long ms = (long)(t - EPOCH).TotalMilliseconds;
            for (int i = 0; i < 6; i++)
                b[i] = (byte)(ms >> (40 - 8 * i));
            Buffer.BlockCopy(r, 0, b, 6, 10);
            var text = new StringBuilder();
            for (int c = 0; c < 26; c++)
            {
                int v = 0;
                for (int k = 0; k < 5; k++)
                {
                    int bit = c * 5 + k - 2;
                    v = v << 1 | (bit >= 0 && (b[bit / 8] >> (7 - bit % 8) & 1) != 0 ? 1 : 0);
                }
                text.Append(CROCKFORD[v]);
            }
            return text.ToString();
        }

        /// <summary>
        /// GetDeviceEvents, CountActiveEvents, CountNewDeviceEvents and ResetCounters over the events
        /// of the target devices.
        /// </summary>
        JObject Events(string method, List<ulong> targets, JObject p)
        {
            var chosen = events.Where(e => targets.Contains(e.Device));
            if (method == "CountNewDeviceEvents")
                return Reply(NOERROR, "", new JArray(targets.Select(id => Counters(chosen.Where(e => e.Device == id), (uint)id))));
            if (method == "ResetCounters")
            {
                foreach (FireEvent e in chosen.Where(e => p["Class"] == null || p["Class"].Type == JTokenType.Null || e.Class == (int)p["Class"]))
                    e.New = false;
                return Reply(NOERROR, "");
            }
            DateTime? start = ((DateTime?)p["StartDate"])?.ToUniversalTime(), end = ((DateTime?)p["EndDate"])?.ToUniversalTime();
            int cls = (int?)p["Class"] ?? -1, group = (int?)p["Group"] ?? -1;
            chosen = chosen.Where(e => !(e.Date < start) && !(e.Date > end) && (cls < 0 || e.Class == cls) && (group < 0 || e.Group == group)
                && Match(p["Signable"], !e.Signed && (e.Class == ALARMS || e.Class == FAULTS)) && Match(p["Evac"], e.Evac));
            if (p["StartId"] != null && p["StartId"].Type != JTokenType.Null)
            {
                FireEvent first = Find(p["StartId"]);
                if (first == null)
                    return Reply(BADPARAMETER, "Unknown StartId");
                chosen = chosen.Where(e => (int?)p["Reverse"] == 1 ? e.Seq < first.Seq : e.Seq > first.Seq);
            }
            if (method == "CountActiveEvents")
                return Reply(NOERROR, "", new JArray(Enumerable.Range(0, 10).Select(g => chosen.Count(e => e.Active && e.Group == g))));
            chosen = chosen.Where(e => ((int?)p["Active"] != 1 || e.Active) && Match(p["Signed"], e.Signed) && Match(p["Notes"], e.Notes.Count > 0) && Match(p["Cmd"], e.Cmd));
            chosen = (int?)p["Reverse"] == 1 ? chosen.OrderByDescending(e => e.Seq) : chosen.OrderBy(e => e.Seq);
            return Reply(NOERROR, "", new JArray(chosen.Take((int?)p["Limit"] ?? 100).Select(e => new JObject
            {
                ["Id"] = e.Ulid, ["DeviceId"] = e.Device, ["EventDate"] = e.Date.ToString("o"), ["EventLocalDate"] = e.Date.ToLocalTime().ToString("o"),
                ["Type"] = e.Type, ["Category"] = e.Category, ["Description"] = e.Description, ["Class"] = e.Class, ["Register"] = 1, ["Group"] = e.Group,
                ["External"] = 0, ["Panel"] = 0, ["Point"] = e.Point, ["Zone"] = e.Zone, ["ObjectType"] = e.ObjectType, ["HasNotes"] = e.Notes.Count > 0,
                ["Signed"] = e.Signed, ["DeviceName"] = devices.First(x => x.Id == e.Device).Name, ["Evac"] = e.Evac ? 1 : 0,
                ["AudioZones"] = e.AudioZones == null ? null : new JArray(e.AudioZones),
            })));
        }

        static bool Match(JToken tristate, bool value)
        {
            int t = (int?)tristate ?? -1;
            return t < 0 || (t == 1) == value;
        }

        /// <summary>
        /// New-event counters: 0 test, 1 alarm, 2 fault, 3 maintenance, 4 cloud, 5 evacuation.
        /// </summary>
        static JObject Counters(IEnumerable<FireEvent> chosen, uint? device)
        {
            var c = new int[6];
            foreach (FireEvent e in chosen.Where(e => e.New))
            {
                int i = e.Type == "CLOUDMAINTENANCE" ? 3 : e.Evac ? 5 : e.Group == G_TEST ? 0 : e.Group == G_ALARM ? 1 : e.Group == G_FAULT ? 2 : e.Class == CLOUD ? 4 : -1;
                if (i >= 0)
                    c[i]++;
            }
            var o = new JObject { ["DeviceId"] = device };
            for (int i = 0; i < 6; i++)
                o["counter_" + i] = c[i];
            return o;
        }

        /// <summary>
        /// Reads the device's event log and takes in the events not seen yet; a restore (type 0)
        /// ends the matching active event.
        /// </summary>
        JObject Poll(Device d, Panel panel)
        {
            using (TcpClient tcp = Connect(d))
            {
                NetworkStream stream = tcp.GetStream();
                byte[] list = Exchange(stream, CPU, FA100Frame.GET_EVENT_LOG_INFO, new byte[0]);
                if (list[0] != 0)
                    return Reply(DEVBADRESPONSE, "Event log refused by the device (" + list[0] + ")");
                var blocks = Enumerable.Range(0, (list.Length - 1) / 7)
                    .Where(i => list[3 + i * 7] == 0)
                    .Select(i => new { Id = BitConverter.ToUInt16(list, 1 + i * 7), Address = BitConverter.ToUInt32(list, 4 + i * 7) })
                    .OrderBy(b => b.Id).ToList();
                foreach (var b in blocks)
                {
                    byte[] block = ReadMemory(stream, b.Address, FA100Frame.EVENTS_PER_BLOCK * FA100Frame.EVENT_SIZE);
                    for (int r = 0; r < FA100Frame.EVENTS_PER_BLOCK; r++)
                    {
                        int at = r * FA100Frame.EVENT_SIZE;
                        uint ts = BitConverter.ToUInt32(block, at);
                        long ord = (long)b.Id * FA100Frame.EVENTS_PER_BLOCK + r;
                        if (ts == 0 || ts == 0xFFFFFFFF)
                            break;
                        if (ord <= panel.DeviceEvents)
                            continue;
                        panel.DeviceEvents = ord;
                        Take(d, panel, EPOCH.AddSeconds(ts), block[at + 4], block[at + 5], block[at + 6], block[at + 7], block[at + 8]);
                    }
                }
            }
            return Reply(NOERROR, "");
        }

        void Take(Device d, Panel panel, DateTime date, byte who, byte type, byte cls, byte id, byte detail)
        {
            string key = who + "/" + id;
            if (cls != (byte)PipeEnum.RT_EVENTS_CLS.Generic && type == 0)
            {
                foreach (FireEvent e in events.Where(e => e.Device == d.Id && e.Key == key && e.Active))
                    e.Active = false;
                return;
            }
            var ev = (PipeEnum.RT_EVENTS_ID)id;
            bool alarm = cls == (byte)PipeEnum.RT_EVENTS_CLS.Alarm, fault = cls == (byte)PipeEnum.RT_EVENTS_CLS.Fault;
            uint? point = null;
            if (who <= 1)
                point = panel.Bindings.Where(x => x.Value == who + 1u).Select(x => (uint?)x.Key).FirstOrDefault() ?? who + 1u;
            Log(d, new FireEvent
            {
                Date = date, Key = key, Type = ev.ToString(),
                Category = alarm ? (ev == PipeEnum.RT_EVENTS_ID.EV_WARNING ? "PREALARM" : ev == PipeEnum.RT_EVENTS_ID.EV_HIGH_TEMPERATURE ? "HEAT_ALARM" : "SMOKE_ALARM") : fault ? "FAULT" : "MAINTENANCE",
                Description = ev.ToString().Substring(3).Replace('_', ' ') + " " + (PipeEnum.RT_EVENTS_WHO)who + (detail == 0xFF ? "" : " " + (PipeEnum.RT_EVENTS_DETAIL)detail),
                Class = alarm ? ALARMS : fault ? FAULTS : MISC,
                Group = alarm ? (ev == PipeEnum.RT_EVENTS_ID.EV_WARNING ? G_EARLYWARNING : G_ALARM) : fault ? G_FAULT : G_GENERIC,
                Active = alarm || fault, Point = point, ObjectType = point == null ? (int?)null : 0x84,
            });
        }

        int Flags(Panel panel, int panelId, int item, uint address)
        {
            int flags;
            return panel.Objects.TryGetValue(panelId + "/" + item + "/" + address, out flags) ? flags : 0;
        }

        /// <summary>
        /// Exclusion (operation 0, 3), activation or zone test (1) and LED (2) of a panel object.
        /// </summary>
        JObject SetObject(Device d, Panel panel, bool audio, JObject p)
        {
            int item = (int?)p["Item"] ?? 0, op = (int?)p["Operation"] ?? -1, value = (int?)p["Value"] ?? -1, panelId = (int?)p["PanelId"] ?? 0;
            uint address = (uint?)p["Address"] ?? 0;
            if (item < 0x80 || item > 0xA3 || audio != item >= 0x96 || op < 0 || op > 3)
                return Reply(BADPARAMETER, "Unknown object or operation");
            string key = panelId + "/" + item + "/" + address, what = (audio ? "Audio " : "") + (item == 0x81 || item == 0x97 ? "zone " : "object ") + address;
            int flags = Flags(panel, panelId, item, address), bit = op == 0 || op == 3 ? 1 : op == 2 ? 8 : item == 0x81 ? 4 : 2;
            bool on = op == 1 && item == 0x81 ? value == 1 : op == 1 ? value == 1 || value == 3 : value != 0;
            panel.Objects[key] = on ? flags | bit : flags & ~bit;
            if (bit == 1 || bit == 4)
            {
                foreach (FireEvent e in events.Where(e => e.Device == d.Id && e.Key == key + "/" + bit && e.Active))
                    e.Active = false;
                if (on)
                    Log(d, new FireEvent
                    {
                        Key = key + "/" + bit, Type = bit == 1 ? "DISABLE" : "TEST", Category = bit == 1 ? "DISABLE" : "TEST_START", Active = true,
                        Description = what + (bit == 1 ? " disabled" : " under test"), Class = MISC, Group = bit == 1 ? G_DISABLE : G_TEST,
                        Zone = item == 0x81 || item == 0x97 ? address : (uint?)null, Point = item == 0x84 ? address : (uint?)null, ObjectType = item,
                    });
            }
            return Reply(NOERROR, "", true);
        }

        static string AudioKey(JObject p)
        {
            return ((int?)p["PanelId"] ?? 0) + "/" + ((int?)p["Item"] ?? 0) + "/" + ((uint?)p["Address"] ?? 0) + "/" + ((int?)p["SettingsType"] ?? 0);
        }

        /// <summary>
        /// STIPA fail message, zones to an emergency level, and audio channel requests (routes of a
        /// source to zones).
        /// </summary>
        JObject Audio(Device d, Panel panel, string method, uint[] zones, JObject p)
        {
            if (method == "FireAudioEvacStipa")
            {
                Log(d, new FireEvent { Type = "AUDIO_EVACUATION", Category = "AUDIO_EVACUATION", Description = "STIPA fail message", Class = EVAC, Group = G_EVAC, Evac = true, AudioZones = zones });
                return Reply(NOERROR, "", true);
            }
            if (method == "FireAudioZonesToEmergency")
            {
                int level = (int?)p["Level"] ?? -1;
                if (level < 0 || level > 2)
                    return Reply(BADPARAMETER, "Level must be 0-2");
                var result = new JObject();
                foreach (uint z in zones)
                {
                    int now;
                    result[z.ToString()] = panel.Levels.TryGetValue(z, out now) && now == level ? 1 : 0;
                    if ((int)result[z.ToString()] == 0)
                        panel.Levels[z] = level;
                }
                uint[] moved = zones.Where(z => (int)result[z.ToString()] == 0).ToArray();
                if (moved.Length > 0)
                    Log(d, new FireEvent { Type = EMERGENCY[level], Category = EMERGENCY[level], Description = EMERGENCY[level].Substring(6).Replace('_', ' ') + " zones " + string.Join(",", moved), Class = EVAC, Group = G_EVAC, Evac = true, Active = true, AudioZones = moved });
                return Reply(NOERROR, "", result);
            }
            uint source = (uint?)p["SourceId"] ?? 0;
            int operation = (int?)p["Operation"] ?? -1;
            if (operation < 0 || operation > 3)
                return Reply(BADPARAMETER, "Operation must be 0-3");
            foreach (uint z in operation == 3 ? panel.Routes.Where(r => r.Value == source).Select(r => r.Key).ToArray() : zones)
                if (operation <= 1)
                    panel.Routes[z] = source;
                else if (panel.Routes.ContainsKey(z) && panel.Routes[z] == source)
                    panel.Routes.Remove(z);
            return Reply(NOERROR, "", true);
        }

        Record Store(Session s, Device d, string kind, JObject json, DateTime? date)
        {
            var r = new Record { Id = ++lastRecord, Device = d.Id, User = s.User, Kind = kind, Created = DateTime.UtcNow, Json = json };
            r.Date = date?.ToUniversalTime() ?? r.Created;
            records.Add(r);
            return r;
        }

        /// <summary>
        /// The record as the API shows it to that user (items of other users are read-only).
        /// </summary>
        JObject Json(Record r, Session s)
        {
            var o = new JObject();
            o.Merge(r.Json);
            o["Id"] = r.Id;
            o["CreatedAt"] = r.Created.ToString("o");
            o["UserId"] = passwords.Keys.ToList().IndexOf(r.User) + 1;
            o["Readonly"] = r.User == s.User ? 0 : 1;
            if (r.Kind != "checklist")
                o["CreationDate"] = r.Date.ToString("o");
            return o;
        }

        static JObject Detector(byte[] st, int at)
        {
            return new JObject
            {
                ["Status"] = BitConverter.ToUInt16(st, at), ["AlarmThr"] = BitConverter.ToUInt16(st, at + 2), ["ScvPercent"] = st[at + 4], ["BlueRatio"] = st[at + 5],
                ["ContamPercent"] = st[at + 6], ["Temperature"] = (sbyte)st[at + 7] / 2.0, ["Flow"] = BitConverter.ToUInt16(st, at + 8) / 100.0,
            };
        }

        static byte[] Ask(Device d, byte command, byte[] payload)
        {
            using (TcpClient tcp = Connect(d))
                return Exchange(tcp.GetStream(), CPU, command, payload);
        }

        /// <summary>
        /// PERFORM_OPERATION payload: the operation, then "1" and the installer PIN in ASCII.
        /// </summary>
        static byte[] Operation(int op, string pin)
        {
            return new[] { (byte)op }.Concat(Encoding.ASCII.GetBytes("1" + pin)).ToArray();
        }

        /// <summary>
        /// FA100 detector UIds are device id * 100 + detector (1, 2); each pair binds or unbinds a
        /// panel point to that detector.
        /// </summary>
        JObject BindPoints(JObject p)
        {
            foreach (string op in new[] { "Del", "Add" })
                foreach (JArray pair in (p[op] as JArray ?? new JArray()).OfType<JArray>())
                {
                    ulong uid = pair.Count == 2 ? (ulong)pair[0] : 0;
                    uint point = pair.Count == 2 ? (uint)pair[1] : 0, detector = (uint)(uid % 100);
                    Device d = devices.FirstOrDefault(x => x.Id == uid / 100);
                    if (d == null)
                        return Reply(DEVUNKNOWN, "Unknown device of detector " + uid);
                    if (detector < 1 || detector > 2 || point < 3)
                        return Reply(BADPARAMETER, "Detector 1-2 and a point from 3 are required");
                    Panel panel = PanelOf(d);
                    uint bound;
                    if (op == "Add")
                        panel.Bindings[point] = detector;
                    else if (panel.Bindings.TryGetValue(point, out bound) && bound == detector)
                        panel.Bindings.Remove(point);
                    else
                        return Reply(BADPARAMETER, "Point " + point + " is not bound to detector " + uid);
                }
            return Reply(NOERROR, "");
        }

        /// <summary>
        /// Config: base64 of {"SchemeVersion", "Options": base64 of the options area}, checked
        /// against the device's scheme and its own size field, written in a programming session.
        /// </summary>
        JObject WriteConfiguration(Device d, JObject p)
        {
            byte[] options;
            int scheme;
            try
            {
                JObject config = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)p["Config"] ?? "")));
                options = Convert.FromBase64String((string)config["Options"]);
                scheme = (int)config["SchemeVersion"];
            }
            catch (Exception ex) when (ex is FormatException || ex is Newtonsoft.Json.JsonException || ex is ArgumentException)
            {
                return Reply(BADPARAMETER, "Config is not a base64 JSON configuration");
            }
            using (TcpClient tcp = Connect(d))
            {
                NetworkStream stream = tcp.GetStream();
                byte[] head = ReadMemory(stream, OPTIONS, 12);
                if (options.Length < 12 || BitConverter.ToUInt32(options, 8) != options.Length || options[5] != head[5] || scheme != head[5])
                    return Reply(BADPARAMETER, "The configuration does not fit the device (scheme " + head[5] + ")");
                if (Exchange(stream, CPU, FA100Frame.PERFORM_OPERATION, Operation(0, (string)p["PIN"]))[0] != 2)
                    return Reply(DEVCODEINSTALLER, "Invalid installer code");
                if ((int?)p["Dryrun"] == 1)
                    return Reply(NOERROR, "");
                if (Exchange(stream, CPU, FA100Frame.PERFORM_OPERATION, Operation(1, (string)p["PIN"]))[0] != 0)
                    return Reply(DEVPROGRAMMING, "Programming session refused");
                for (int done = 0; done < options.Length; done += 0x400)
                {
                    int n = Math.Min(0x400, options.Length - done);
                    byte[] req = BitConverter.GetBytes(OPTIONS + (uint)done).Concat(BitConverter.GetBytes((ushort)n)).Concat(options.Skip(done).Take(n)).ToArray();
                    if (Exchange(stream, CPU, FA100Frame.WRITE_MEMORY, req)[0] != 0)
                        return Reply(DEVBADRESPONSE, "Write refused by the device");
                }
                Exchange(stream, CPU, FA100Frame.PERFORM_OPERATION, Operation(2, (string)p["PIN"]));
            }
            return Reply(NOERROR, "");
        }

        /// <summary>
        /// The pipe tree the device holds (64-byte header with the data length big-endian at 20,
        /// then UTF-16LE JSON), or null when it holds none.
        /// </summary>
        static JToken Layout(Device d)
        {
            using (TcpClient tcp = Connect(d))
            {
                byte[] head = ReadMemory(tcp.GetStream(), SOLUTION, 64);
                uint length = (uint)(head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23]);
                if (length == 0 || length == 0xFFFFFFFF || length > 0x3FFFC0)
                    return null;
                return JToken.Parse(Encoding.Unicode.GetString(ReadMemory(tcp.GetStream(), SOLUTION + 64, (int)length)));
            }
        }

        /// <summary>
        /// An outline of the pipe tree: one line per typed object, indented by depth.
        /// </summary>
        static byte[] Svg(JToken tree)
        {
            var lines = new List<KeyValuePair<int, string>>();
            Outline(tree, 0, lines);
            XNamespace ns = "http://www.w3.org/2000/svg";
            var svg = new XElement(ns + "svg", new XAttribute("width", 800), new XAttribute("height", 20 * lines.Count + 20),
                lines.Select((l, i) => new XElement(ns + "text", new XAttribute("x", 10 + 20 * l.Key), new XAttribute("y", 20 * i + 20),
                    new XAttribute("font-family", "sans-serif"), new XAttribute("font-size", 14), l.Value)));
            return Encoding.UTF8.GetBytes(svg.ToString());
        }

        static void Outline(JToken t, int depth, List<KeyValuePair<int, string>> lines)
        {
            if (lines.Count > 500)
                return;
            if (t is JObject o)
            {
                string type = (string)o["$type"];
                if (type != null && o["$values"] == null)
                {
                    type = type.Split(',')[0];
                    JProperty name = o.Properties().FirstOrDefault(x => x.Value.Type == JTokenType.String && x.Name.ToLowerInvariant().Contains("name"));
                    lines.Add(new KeyValuePair<int, string>(depth++, type.Substring(type.LastIndexOf('.') + 1) + (name == null ? "" : " " + name.Value)));
                }
                foreach (JProperty x in o.Properties())
                    Outline(x.Value, depth, lines);
            }
            else if (t is JArray a)
                foreach (JToken x in a)
                    Outline(x, depth, lines);
        }

        /// <summary>
        /// A binary reply: a download URL in Data when the call asks Mode 1, else the bytes.
        /// </summary>
        JObject Send(JObject p, byte[] bytes, string type)
        {
            var reply = Reply(NOERROR, "");
            if ((int?)p["Mode"] == 1)
            {
                string id = NewId();
                lock (library)
                    downloads[id] = bytes;
                reply["Data"] = "http://127.0.0.1:" + Port + "/files/" + id;
            }
            else
                reply.AddAnnotation(new Binary { Bytes = bytes, Type = type });
            return reply;
        }

        static byte[] Pdf(IEnumerable<string> lines)
        {
            var text = new StringBuilder("BT /F1 10 Tf 14 TL 50 800 Td");
            foreach (string l in lines.Take(55))
                text.Append(" (" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            text.Append(" ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1 + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets)
                pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.GetEncoding(28591).GetBytes(pdf.ToString());
        }

        /// <summary>
        /// A SpreadsheetML workbook (which Excel opens as .xls), one row per label and value.
        /// </summary>
        static byte[] Xls(IEnumerable<string[]> rows)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var book = new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss),
                new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Report"), new XElement(ss + "Table",
                    rows.Select(r => new XElement(ss + "Row", r.Select(c => new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", "String"), c))))))));
            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>\n" + book);
        }

        /// <summary>
        /// The 192x64 LCD frame buffer (8 pages of 192 column bytes, bit 0 on top) as a 1-bit BMP.
        /// </summary>
        static byte[] Bmp(byte[] lcd)
        {
            const int W = 192, H = 64, ROW = W / 8;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            w.Write((ushort)0x4D42); w.Write(62 + ROW * H); w.Write(0); w.Write(62);
            w.Write(40); w.Write(W); w.Write(H); w.Write((ushort)1); w.Write((ushort)1); w.Write(0); w.Write(ROW * H); w.Write(2835); w.Write(2835); w.Write(2); w.Write(0);
            w.Write(0x00FFFFFF); w.Write(0);
            var pixels = new byte[ROW * H];
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                    if ((lcd[y / 8 * W + x] >> (y % 8) & 1) != 0)
                        pixels[(H - 1 - y) * ROW + x / 8] |= (byte)(0x80 >> (x % 8));
            w.Write(pixels);
            return ms.ToArray();
        }

        static byte[] Zip(IEnumerable<KeyValuePair<string, byte[]>> files)
        {
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (var f in files)
                    using (Stream e = zip.CreateEntry(f.Key).Open())
                        e.Write(f.Value, 0, f.Value.Length);
            return ms.ToArray();
        }
    }
}
