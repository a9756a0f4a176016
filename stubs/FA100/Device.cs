// Stand-in for the FA100 detector's own state: memory (unique ID, options, layout, event ring,
// datalog rings, LCD frame buffer), the programming session, its clock, two detector heads whose
// readings move over time and a small LCD menu driven by the four remote keys. Option offsets
// (PINs, thresholds, labels) come from the same mapping XML PipeStudio embeds.
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using PipeStudio;

namespace FA100
{
    class Device
    {
        const uint UID = 0x80000000, OPTIONS = 0x80001000, SOLUTION = 0x80198000, EVENTS = 0x80A00000, LCD = 0x1FFF0000;
        static readonly uint[] LOG_AREA = { 0x80C00000, 0x80E00000 };
        const int LOG_BLOCKS = 8, LOG_BLOCK = 0x1000, EVENT_BLOCKS = 4, EVENT_BLOCK = 0x2000, LOG_SECONDS = 10, REC = 98, IO = 72;
        const byte OK = 0x00, CLOSED = 0xFB, NOT_SUPPORTED = 0xFE, INVALID_PIN = 0xFF;
        const byte WHO_USER = 12, WHO_INSTALLER = 13, WHO_CPU = 14, CLS_ALARM = 0, CLS_FAULT = 1, CLS_GENERIC = 2, NO_DETAIL = 0xFF;
        // status bit -> event id (RT_EVENTS_ID), class
        static readonly int[,] BIT_EVENTS = { { 0, 0, CLS_ALARM }, { 1, 1, CLS_ALARM }, { 2, 2, CLS_ALARM }, { 6, 7, CLS_FAULT }, { 9, 8, CLS_FAULT }, { 10, 9, CLS_FAULT }, { 13, 3, CLS_ALARM } };
        static readonly string[] MENU = { "EVENTS", "DETECTOR 1", "DETECTOR 2", "INFO" };
        const string FONT_CHARS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ:.%-/>+";
        const string FONT = "75557262277174771317557117471774757711227575775717257556565634443655567464774644345535575572227111525565544447577556555525552656442556365655342167222255557555525577555255552227124702020000025124500700112444212402720";
        const string FACTORY = "header.language=0;header.pin@0=000000;header.pin@6=111111;options.fanRPM=2500;options.mainsFaultDelay=60;" +
            "options.flags:autoAlarmRestore=1;options.flags:enabled=1;options.flags:buttonsTone=1;options.deviceLabel=FA100;" +
            "wifi.ipaddress=127.0.0.1;wifi.netmask=255.0.0.0;wifi.ssid=FA100_$;wifi.modbusPort=502;wifi.mode=2;wifi.channel=1;" +
            "wifi.timezone=1;wifi.flags:sntpEnable=1;wifi.flags:dhcpEnable=1";
        const string DETECTOR = "detector.pipeDiameter=21;detector.mDetector=667;detector.class=2;detector.holes=15;detector.nomFlow=5000;" +
            "detector.alarmDelay=15;detector.warningThr=70;detector.customThr=150;detector.dataloggerThr=70;detector.highFlowThr=15;" +
            "detector.lowFlowThr=-15;detector.temperatureThr=60;detector.customLabel=CUSTOM";

        class Opt { public string Format; public int Size, Bit, Address; }
        class Head { public double puff, target; public ushort status; public byte scv, blue, contam; public sbyte temp; public ushort flow; }

        readonly Dictionary<string, Opt> map = new Dictionary<string, Opt>();
        readonly byte[] uid = new byte[12], options, solution = new byte[0x400000], events = new byte[EVENT_BLOCKS * EVENT_BLOCK], lcd = new byte[1536];
        readonly byte[][] logs = { new byte[LOG_BLOCKS * LOG_BLOCK], new byte[LOG_BLOCKS * LOG_BLOCK] };
        readonly bool[,] logAlarm = new bool[2, LOG_BLOCKS];
        readonly long[] logCount = new long[2];
        readonly Head[] heads = { new Head(), new Head() };
        readonly Random rnd = new Random(7);
        readonly uint serial;
        readonly long boot;
        long eventCount, clockOffset, nextLog;
        readonly int[] raised = new int[2];
        bool programming;
        public static int Detectors = 1;   // heads enabled from the factory (--detectors)
        ushort fanRpm = 2500;
        int screen = -2, item;

        public Device(int scheme, uint serial, ushort port)
        {
            string name = scheme == 1 ? "ProgrOptionsMapping.xml" : "ProgrOptionsMapping_rev2.xml";
            XElement root = XElement.Load(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
            foreach (XElement e in root.Elements("option"))
                map.Add((string)e.Attribute("name"), new Opt { Format = (string)e.Attribute("format"), Size = (int)e.Attribute("size"), Bit = (int)e.Attribute("bit"), Address = Convert.ToInt32((string)e.Attribute("address"), 16) });
            // a 4 KiB flash page: the options, then erased bytes
            int size = (int)root.Element("optionsSize");
            options = new byte[0x1000];
            for (int i = size; i < options.Length; i++) options[i] = 0xFF;
            this.serial = serial;
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)serial)).CopyTo(uid, 0);
            for (int i = 4; i < 12; i++) uid[i] = (byte)(serial >> (i % 4 * 8) ^ i * 37);

            Factory(FACTORY, 0);
            Set("header.schemeVersion", 0, scheme.ToString());
            Set("header.size", 0, size.ToString());
            Set("wifi.listeningPort", 0, port.ToString());
            if (scheme >= 2) Factory("cloud.faultDelay=60;cloud.timeSync=1", 0);
            for (int d = 0; d < 2; d++)
                Factory(DETECTOR + ";detector.flags:enabled=" + (d < Detectors ? 1 : 0) + ";detector.detectorLabel=DETECTOR " + (d + 1), d * REC);
            for (int n = 0; n < 10; n++)
                Factory(n < 4 ? "tbio.thresholds@0=15000;tbio.thresholds@2=26000;tbio.thresholds@4=44000;tbio.attribs:pullup=1;tbio.attribs:polarity=1;tbio.label=I/O " + (n + 1)
                              : "tbio.attribs:direction=1;tbio.attribs:polarity=1;tbio.label=RELAY " + (n - 3), n * IO);
            BitConverter.GetBytes(Crc.Crc32(options, (uint)size - 4, 4)).CopyTo(options, 0);

            boot = Now() - 3600;
            nextLog = boot;
            Event(boot, WHO_CPU, 1, CLS_GENERIC, 25, 2);   // EV_SYSTEM_RESTART, POWER_ON
        }

        public byte Handle(byte address, byte command, byte[] p, out byte[] reply)
        {
            lock (this)
            {
                reply = new byte[0];
                Advance();
                int off;
                switch (command)
                {
                    case FA100Frame.GET_VERSION:
                        reply = new byte[] { (byte)(address & 0x0F), 1, 0, 0, 2, 1, 3, 0, 5, 0, 0 };
                        return OK;
                    case FA100Frame.READ_MEMORY:
                        {
                            int n = BitConverter.ToUInt16(p, 4);
                            byte[] mem = Region(BitConverter.ToUInt32(p, 0), n, false, out off);
                            if (mem == null || n > 0x400) return NOT_SUPPORTED;
                            if (mem == lcd) Render();
                            reply = new byte[n];
                            Buffer.BlockCopy(mem, off, reply, 0, n);
                            return OK;
                        }
                    case FA100Frame.WRITE_MEMORY:
                        {
                            int n = BitConverter.ToUInt16(p, 4);
                            byte[] mem = Region(BitConverter.ToUInt32(p, 0), n, true, out off);
                            if (mem == null || n > 0x400 || p.Length != 6 + n) return NOT_SUPPORTED;
                            if (!programming) return CLOSED;
                            Buffer.BlockCopy(p, 6, mem, off, n);
                            return OK;
                        }
                    case FA100Frame.PERFORM_OPERATION:
                        return Operation(p[0], p);
                    case FA100Frame.GET_EVENT_LOG_INFO:
                        reply = Blocks(eventCount, FA100Frame.EVENTS_PER_BLOCK, EVENT_BLOCKS, EVENT_BLOCK, EVENTS, null, 0, true);
                        return OK;
                    case FA100Frame.SET_DATETIME:
                        clockOffset += BitConverter.ToUInt32(p, 0) - Now();
                        nextLog = Math.Min(nextLog, Now() + LOG_SECONDS);
                        Event(Now(), WHO_INSTALLER, 1, CLS_GENERIC, 28, NO_DETAIL);   // EV_SET_DATETIME
                        return OK;
                    case FA100Frame.READ_REAL_TIME_STATUS:
                        reply = new byte[20];
                        for (int d = 0; d < 2; d++)
                        {
                            Head h = heads[d];
                            byte scv = (byte)(h.status == 0 && h.flow == 0 ? 0 : Math.Min(255, h.scv + rnd.Next(2)));
                            Record(reply, d * 10, h.status, scv, h);
                        }
                        return OK;
                    case FA100Frame.READ_DETECTOR_ATE_PARAMS:
                        if ((address & 0x0F) < 1 || (address & 0x0F) > 2) return NOT_SUPPORTED;
                        reply = BitConverter.GetBytes(serial + 0x1000u * (uint)(address & 0x0F));
                        return OK;
                    case FA100Frame.READ_DETECTOR_DATALOG:
                        {
                            int d = Array.IndexOf(LOG_AREA, BitConverter.ToUInt32(p, 0));
                            if (d < 0) return NOT_SUPPORTED;
                            reply = Blocks(logCount[d], FA100Frame.LOGS_PER_BLOCK, LOG_BLOCKS, LOG_BLOCK, LOG_AREA[d], logAlarm, d, false);
                            return OK;
                        }
                    case FA100Frame.DEBUG_SET_FAN_SPEED:
                        fanRpm = BitConverter.ToUInt16(p, 0);
                        return OK;
                }
                return NOT_SUPPORTED;
            }
        }

        byte Operation(byte op, byte[] p)
        {
            byte pin = CheckPin(p);
            switch (op)
            {
                case 0:     // verify PIN / open the programming session
                    Event(Now(), p.Length > 1 && p[1] == '1' ? WHO_INSTALLER : WHO_USER, 1, CLS_GENERIC, (byte)(pin == INVALID_PIN ? 32 : 31), NO_DETAIL);
                    return pin;
                case 1:     // programming start (never wipes the options)
                    if (pin != 2) return INVALID_PIN;
                    programming = true;
                    return OK;
                case 2:     // programming end
                    if (!programming) return CLOSED;
                    programming = false;
                    Event(Now(), WHO_INSTALLER, 1, CLS_GENERIC, 29, NO_DETAIL);   // EV_PROGRAMMING
                    return OK;
                case 15: screen = screen >= 0 ? -1 : -2; return OK;
                case 16: if (screen == -1) item = (item + MENU.Length - 1) % MENU.Length; return OK;
                case 17: if (screen == -1) item = (item + 1) % MENU.Length; return OK;
                case 18: screen = screen == -2 ? -1 : screen == -1 ? item : screen; return OK;
            }
            return NOT_SUPPORTED;
        }

        /// <summary>
        /// "1" + installer PIN gives 2, "0" + user PIN gives 1, anything else INVALID_PIN.
        /// </summary>
        byte CheckPin(byte[] p)
        {
            if (p.Length != 8) return INVALID_PIN;
            string pin = Encoding.ASCII.GetString(p, 2, 6);
            if (p[1] == '1' && pin == Text("header.pin", 6)) return 2;
            if (p[1] == '0' && pin == Text("header.pin", 0)) return 1;
            return INVALID_PIN;
        }

        byte[] Region(uint address, int length, bool write, out int offset)
        {
            uint[] bases = { OPTIONS, SOLUTION, UID, EVENTS, LOG_AREA[0], LOG_AREA[1], LCD };
            byte[][] mems = { options, solution, uid, events, logs[0], logs[1], lcd };
            for (int i = 0; i < bases.Length && (!write || i < 2); i++)
                if (address >= bases[i] && address - bases[i] + (ulong)length <= (ulong)mems[i].Length)
                {
                    offset = (int)(address - bases[i]);
                    return mems[i];
                }
            offset = 0;
            return null;
        }

        /// <summary>
        /// Block list of a ring: n x { id u16, flag u8, address u32 }. For events the flag is
        /// "empty" and every slot is listed; for a datalog it is "has an alarm" and only used
        /// slots are.
        /// </summary>
        byte[] Blocks(long count, int perBlock, int slots, int stride, uint area, bool[,] alarm, int d, bool listEmpty)
        {
            long total = (count + perBlock - 1) / perBlock;
            var list = new List<byte>();
            for (int s = 0; s < slots; s++)
            {
                long k = total - 1 - ((total - 1 - s) % slots + slots) % slots;
                bool used = k >= 0;
                if (!used && !listEmpty) continue;
                list.AddRange(BitConverter.GetBytes((ushort)(used ? k : s)));
                list.Add((byte)(alarm != null ? (alarm[d, s] ? 1 : 0) : (used ? 0 : 1)));
                list.AddRange(BitConverter.GetBytes(area + (uint)(s * stride)));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Raises (or, a second time, clears) status bit 0-13 of head d from the console; the next
        /// request steps the model at once, so the bit, its event and its log record follow.
        /// </summary>
        public void Raise(int d, int bit)
        {
            lock (this)
            {
                raised[d] ^= 1 << bit;
                nextLog = Math.Min(nextLog, Now());
            }
        }

        long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + clockOffset;
        }

        /// <summary>
        /// Runs the detector model up to the current time, one step (and datalog record) every
        /// LOG_SECONDS; at most 2000 steps are caught up at once.
        /// </summary>
        void Advance()
        {
            long now = Now();
            nextLog = Math.Max(nextLog, now - 2000L * LOG_SECONDS);
            for (; nextLog <= now; nextLog += LOG_SECONDS)
                for (int d = 0; d < 2; d++)
                    Step(d, nextLog);
        }

        void Step(int d, long t)
        {
            Head h = heads[d];
            int rec = d * REC;
            if (!Flag("detector.flags:enabled", rec))
            {
                h.status = 0; h.scv = h.blue = h.contam = 0; h.temp = 0; h.flow = 0;
                return;
            }
            if (rnd.NextDouble() < 0.005)
                h.target = 40 + rnd.Next(120);
            h.target *= 0.97;
            h.puff += (h.target - h.puff) * 0.4;
            double scv = 6 + h.puff + rnd.NextDouble() * 4;
            double nom = Num("detector.nomFlow", rec);
            double flow = nom * (1 + 0.06 * Math.Sin(t / 900.0 + d) + 0.01 * (rnd.NextDouble() - 0.5));
            double temp = 22 + 3 * Math.Sin(t / 7200.0) + rnd.NextDouble() * 0.5;
            h.contam = (byte)Math.Min(100, 5 + (t - boot) / 3600);

            int s = raised[d];
            if (scv >= 100) s |= 1;
            if (scv >= Num("detector.warningThr", rec)) s |= 1 << 1;
            if (scv >= Num("detector.customThr", rec)) s |= 1 << 2;
            if (h.contam >= 90) s |= 1 << 6;
            if (flow > nom * (1 + Num("detector.highFlowThr", rec) / 100.0)) s |= 1 << 9;
            if (flow < nom * (1 + Num("detector.lowFlowThr", rec) / 100.0)) s |= 1 << 10;
            if (temp >= Num("detector.temperatureThr", rec)) s |= 1 << 13;
            for (int i = 0; i < BIT_EVENTS.GetLength(0); i++)
                if (((s ^ h.status) & (1 << BIT_EVENTS[i, 0])) != 0)
                    Event(t, (byte)d, (byte)((s >> BIT_EVENTS[i, 0]) & 1), (byte)BIT_EVENTS[i, 2], (byte)BIT_EVENTS[i, 1], NO_DETAIL);
            h.status = (ushort)s;
            h.scv = (byte)Math.Min(255, scv);
            h.blue = (byte)(h.puff > 10 ? 70 + rnd.Next(10) : 40 + rnd.Next(10));
            h.flow = (ushort)flow;
            h.temp = (sbyte)Math.Round(temp * 2);

            long n = logCount[d]++;
            int block = (int)(n / FA100Frame.LOGS_PER_BLOCK % LOG_BLOCKS), slot = (int)(n % FA100Frame.LOGS_PER_BLOCK);
            if (slot == 0)
            {
                Array.Clear(logs[d], block * LOG_BLOCK, LOG_BLOCK);
                logAlarm[d, block] = false;
            }
            logAlarm[d, block] |= (s & 1) != 0;
            int o = block * LOG_BLOCK + slot * FA100Frame.LOG_SIZE;
            BitConverter.GetBytes((uint)t).CopyTo(logs[d], o);
            Record(logs[d], o + 4, h.status, h.scv, h);
        }

        static void Record(byte[] buf, int o, ushort status, byte scv, Head h)
        {
            BitConverter.GetBytes(status).CopyTo(buf, o);
            BitConverter.GetBytes((ushort)100).CopyTo(buf, o + 2);
            buf[o + 4] = scv;
            buf[o + 5] = h.blue;
            buf[o + 6] = h.contam;
            buf[o + 7] = (byte)h.temp;
            BitConverter.GetBytes(h.flow).CopyTo(buf, o + 8);
        }

        void Event(long t, byte who, byte type, byte cls, byte id, byte detail)
        {
            long n = eventCount++;
            int block = (int)(n / FA100Frame.EVENTS_PER_BLOCK % EVENT_BLOCKS), slot = (int)(n % FA100Frame.EVENTS_PER_BLOCK);
            if (slot == 0)
                Array.Clear(events, block * EVENT_BLOCK, EVENT_BLOCK);
            int o = block * EVENT_BLOCK + slot * FA100Frame.EVENT_SIZE;
            BitConverter.GetBytes((uint)t).CopyTo(events, o);
            events[o + 4] = who; events[o + 5] = type; events[o + 6] = cls; events[o + 7] = id; events[o + 8] = detail; events[o + 9] = 0;
        }

        #region options
        void Factory(string values, int offset)
        {
            foreach (string pair in values.Split(';'))
            {
                string[] kv = pair.Split('='), key = kv[0].Split('@');
                Set(key[0], offset + (key.Length > 1 ? int.Parse(key[1]) : 0), kv[1]);
            }
        }

        void Set(string key, int offset, string value)
        {
            Opt o = map[key];
            int a = o.Address + offset;
            if (o.Format == "BOOL")
            {
                a += o.Bit >> 3;
                options[a] = (byte)(value == "1" ? options[a] | 1 << (o.Bit & 7) : options[a] & ~(1 << (o.Bit & 7)));
            }
            else if (o.Format == "ASCII_STRING")
            {
                Array.Clear(options, a, o.Size);
                Encoding.ASCII.GetBytes(value).CopyTo(options, a);
            }
            else if (o.Format == "IPV4")
                IPAddress.Parse(value).GetAddressBytes().CopyTo(options, a);
            else
                for (int i = 0; i < o.Size; i++)
                    options[a + i] = (byte)(long.Parse(value) >> (8 * i));
        }

        long Num(string key, int offset)
        {
            Opt o = map[key];
            long v = 0;
            for (int i = o.Size - 1; i >= 0; i--)
                v = (v << 8) | options[o.Address + offset + i];
            int shift = 64 - 8 * o.Size;
            return o.Format == "NUM_INT" ? (v << shift) >> shift : v;
        }

        bool Flag(string key, int offset)
        {
            Opt o = map[key];
            return (options[o.Address + offset + (o.Bit >> 3)] & (1 << (o.Bit & 7))) != 0;
        }

        string Text(string key, int offset)
        {
            Opt o = map[key];
            return Encoding.ASCII.GetString(options, o.Address + offset, o.Size).Split('\0')[0];
        }
        #endregion

        #region LCD
        /// <summary>
        /// Draws the current screen into the 192x64 frame buffer (8 pages of 192 column bytes,
        /// bit 0 at the top): home, the menu, or one of its pages.
        /// </summary>
        void Render()
        {
            Array.Clear(lcd, 0, lcd.Length);
            var lines = new List<string>();
            if (screen == -2)
            {
                lines.Add(Text("options.deviceLabel", 0));
                lines.Add(DateTimeOffset.FromUnixTimeSeconds(Now()).UtcDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                for (int d = 0; d < 2; d++)
                    lines.Add("D" + (d + 1) + (Flag("detector.flags:enabled", d * REC) ? " " + heads[d].scv + "% " + State(heads[d].status) : " OFF"));
                lines.Add(programming ? "PROGRAMMING" : "OK: MENU");
            }
            else if (screen == -1)
            {
                lines.Add("MENU");
                for (int i = 0; i < MENU.Length; i++)
                    lines.Add((i == item ? ">" : " ") + MENU[i]);
            }
            else if (screen == 0)
            {
                lines.Add("EVENTS " + eventCount);
                for (long n = eventCount - 1; n >= 0 && n >= eventCount - 4; n--)
                {
                    int o = (int)(n / FA100Frame.EVENTS_PER_BLOCK % EVENT_BLOCKS) * EVENT_BLOCK + (int)(n % FA100Frame.EVENTS_PER_BLOCK) * FA100Frame.EVENT_SIZE;
                    lines.Add(DateTimeOffset.FromUnixTimeSeconds(BitConverter.ToUInt32(events, o)).UtcDateTime.ToString("HH:mm:ss") + " E" + events[o + 7] + " W" + events[o + 4] + (events[o + 5] != 0 ? " +" : " -"));
                }
            }
            else if (screen <= 2)
            {
                Head h = heads[screen - 1];
                lines.Add(Text("detector.detectorLabel", (screen - 1) * REC));
                lines.Add("SMOKE " + h.scv + "%  CONT " + h.contam + "%");
                lines.Add("FLOW " + (h.flow / 100.0).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " L/MIN");
                lines.Add("TEMP " + (h.temp / 2.0).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " C");
                lines.Add(State(h.status));
            }
            else
            {
                lines.Add("FW 1.3.0.5  BOOT 1.0.0.2");
                lines.Add("SERIAL " + serial.ToString("X8"));
                lines.Add("PROGRAMMING " + Num("header.programmingVersion", 0));
                lines.Add("FAN " + fanRpm + " RPM");
            }
            for (int l = 0; l < lines.Count && l < 5; l++)
                Draw(lines[l].ToUpperInvariant(), 1 + 13 * l);
        }

        static string State(ushort status)
        {
            return (status & 1) != 0 ? "ALARM" : (status & 0x2E78) != 0 ? "FAULT" : (status & 6) != 0 ? "WARNING" : "NORMAL";
        }

        /// <summary>
        /// 3x5 font drawn at twice its size: 8 pixels per character, 24 per line.
        /// </summary>
        void Draw(string s, int y)
        {
            for (int c = 0; c < s.Length && c < 24; c++)
            {
                int g = FONT_CHARS.IndexOf(s[c]);
                for (int r = 0; g >= 0 && r < 5; r++)
                    for (int col = 0; col < 3; col++)
                        if (((FONT[g * 5 + r] - '0') >> (2 - col) & 1) != 0)
                            for (int k = 0; k < 4; k++)
                            {
                                int px = c * 8 + col * 2 + (k & 1), py = y + r * 2 + (k >> 1);
                                lcd[(py >> 3) * 192 + px] |= (byte)(1 << (py & 7));
                            }
            }
        }
        #endregion
    }
}
