/*
 * Talks to FA100 devices over one link kept in static fields. SetCommunication records the channel
 * settings. Every command passes through Exchange, which opens the link on first use, sends one
 * encoded request frame, decodes the reply and splits off its leading status byte. Most public
 * members go through TryExchange and turn any exception into a failure value, while the block-list
 * members and the block readers built on ReadMemory let an IOException escape. The gate lock
 * covers a whole request and its reply, so frames from different threads never interleave on the
 * wire.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;
using NLog;

namespace PipeStudio
{
    /// <summary>
    /// The FA100 link: USB serial (SerialPort on the sensor's COM port), Wi-Fi (TCP to the sensor's
    /// IP and port) or the cloud (each command relayed by PipeCloud.FA100SendCommand, whose reply
    /// data is the status byte followed by the payload). Frames and payloads: FA100Frame.
    /// The settings are sticky: ClosePort closes the link and the next call reopens it with the
    /// last SetCommunication. One lock serialises the display timer and the pool threads.
    /// Transport failures give the failure value of each member (0, false, RESULT_TIMEOUT); the
    /// members that return lists or block contents throw IOException instead.
    /// </summary>
    internal static class SerialCommunication
    {
        public enum CommChannel { CHANNEL_USB, CHANNEL_WIFI, CHANNEL_CLOUD }

        public const byte CMD_OPEN = 0;
        public const byte CMD_FLASH_ERASE = 1;
        public const byte CMD_CLOSE = 2;

        /// <summary>
        /// Status codes are the first byte of each reply body. RESULT_TIMEOUT is also set locally
        /// by TryExchange when no reply arrived at all.
        /// </summary>
        public const byte RESULT_OK = 0x00;
        public const byte RESULT_TOO_MANY_BLOCKS = 0x03;
        public const byte RESULT_TIMEOUT = 0xF0;
        public const byte RESULT_BUSY = 0xFD;
        public const byte RESULT_INVALID_PIN = 0xFF;

        /// <summary>
        /// "1" + the default installer PIN, sent with the remote keys.
        /// </summary>
        public static byte[] debugInstallerPIN = Encoding.ASCII.GetBytes("1111111");

        /// <summary>
        /// Used both as the TCP connect wait in Open and as the read and write timeout on the
        /// opened stream.
        /// </summary>
        const int TIMEOUT_MS = 3000;
        const int BAUD_RATE = 115200;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Guards the link fields and every request/reply pair. Close must only run while it is
        /// held.
        /// </summary>
        private static readonly object gate = new object();
        private static CommChannel channel = CommChannel.CHANNEL_USB;
        private static string comPort = "";
        private static string ipAddress = "";
        private static ushort ipPort;
        private static ulong cloudDeviceId;
        /// <summary>
        /// At most one of serialPort and tcpClient is set. A null stream means the link is closed,
        /// and the next Exchange reopens it from the stored settings.
        /// </summary>
        private static SerialPort serialPort;
        private static TcpClient tcpClient;
        private static Stream stream;

        /// <summary>
        /// Keeps the channel for the next calls; ClosePort does not forget it.
        /// </summary>
        public static void SetCommunication(CommChannel ch, string com, string ip = "", ushort port = 0, ulong cloudId = 0)
        {
            lock (gate)
            {
                // The link is closed only when some setting actually changed, so repeating the
                // same call keeps an open connection.
                if (ch != channel || com != comPort || ip != ipAddress || port != ipPort || cloudId != cloudDeviceId)
                    Close();
                channel = ch;
                comPort = com;
                ipAddress = ip;
                ipPort = port;
                cloudDeviceId = cloudId;
            }
        }

        public static CommChannel GetCurrentChannel() => channel;

        public static ulong GetCloudDeviceId() => cloudDeviceId;

        public static void ClosePort()
        {
            lock (gate)
                Close();
        }

        private static void Close()
        {
            // The stream is disposed before the port or client that owns it. Nulling all three
            // afterwards is what makes the next Exchange call Open again.
            stream?.Dispose();
            serialPort?.Dispose();
            tcpClient?.Close();
            stream = null;
            serialPort = null;
            tcpClient = null;
        }

        private static void Open()
        {
            // The cloud channel never reaches here, because Exchange handles it without a stream.
            // Every channel other than Wi-Fi opens the serial port.
            if (channel == CommChannel.CHANNEL_WIFI)
            {
                tcpClient = new TcpClient();
                // If the connect does not finish within TIMEOUT_MS, the IOException leaves
                // tcpClient set. Exchange's catch then calls Close, which disposes it.
                if (!tcpClient.ConnectAsync(ipAddress, ipPort).Wait(TIMEOUT_MS))
                    throw new IOException("FA100 not reached at " + ipAddress + ":" + ipPort);
                stream = tcpClient.GetStream();
            }
            else
            {
                serialPort = new SerialPort(comPort, BAUD_RATE, Parity.None, 8, StopBits.One);
                try
                {
                    serialPort.Open();
                    stream = serialPort.BaseStream;
                }
                catch (IOException) when (File.Exists(comPort))
                {
                    // A pseudo-terminal (e.g. socat's, standing in for the cable) has no modem
                    // lines, which Mono's SerialPort sets on open; it is then used as a file.
                    stream = new FileStream(comPort, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
            }
            // The FileStream fallback may not support timeouts, and setting them there would
            // throw.
            if (stream.CanTimeout)
            {
                stream.ReadTimeout = TIMEOUT_MS;
                stream.WriteTimeout = TIMEOUT_MS;
            }
        }

        /// <summary>
        /// One request and its reply; returns the reply payload and its status. Throws on a
        /// transport failure (and then closes the link).
        /// </summary>
        private static byte[] Exchange(ComAddress address, byte command, byte[] payload, out byte status)
        {
            // Places the device address in the low bits under a fixed 0xD0 high nibble. For
            // example, an address value of 1 gives 0xD1.
            byte addr = (byte)(0xD0 | (int)address);
            lock (gate)
            {
                byte[] body;
                if (channel == CommChannel.CHANNEL_CLOUD)
                {
                    var res = PipeCloud.Instance.FA100SendCommand(cloudDeviceId, addr, command, payload);
                    body = res.respData;
                    // A relay reply must carry at least the status byte, because body[0] is read
                    // below.
                    if (!res.header || body == null || body.Length == 0)
                        throw new IOException("FA100 cloud relay failed");
                }
                else
                {
                    try
                    {
                        if (stream == null)
                            Open();
                        byte[] frame = FA100Frame.Encode(FA100Frame.REQUEST, addr, command, payload);
                        stream.Write(frame, 0, frame.Length);
                        stream.Flush();
                        byte replyAddr, replyCommand;
                        body = FA100Frame.Decode(stream, FA100Frame.REPLY, out replyAddr, out replyCommand);
                        // The reply must echo the request's address and command and hold a status
                        // byte. Anything else is treated as a lost frame.
                        if (replyAddr != addr || replyCommand != command || body.Length == 0)
                            throw new IOException("FA100 reply out of step");
                    }
                    catch
                    {
                        // Closing on any failure drops the link, along with any unread bytes in
                        // it, so the next request starts on a fresh connection instead of reading
                        // a stale reply.
                        Close();
                        throw;
                    }
                }
                // The body is split into the status byte and the remaining payload. A body of just
                // one byte yields an empty payload.
                status = body[0];
                byte[] data = new byte[body.Length - 1];
                Buffer.BlockCopy(body, 1, data, 0, data.Length);
                return data;
            }
        }

        /// <summary>
        /// Exchange that logs a transport failure and returns null with RESULT_TIMEOUT.
        /// </summary>
        private static byte[] TryExchange(ComAddress address, byte command, byte[] payload, out byte status)
        {
            try
            {
                return Exchange(address, command, payload, out status);
            }
            catch (Exception ex)
            {
                // Every exception, not only I/O ones, is logged and reported as RESULT_TIMEOUT
                // with null data, so callers test both the data and the status.
                logger.Warn("FA100 command " + command + ": " + ex.Message);
                status = RESULT_TIMEOUT;
                return null;
            }
        }

        private static byte[] Concat(params byte[][] parts)
        {
            // Joins the parts in argument order.
            var all = new List<byte>();
            foreach (byte[] part in parts)
                all.AddRange(part);
            return all.ToArray();
        }

        private static byte[] MemoryRequest(uint deviceAddress, ushort length)
        {
            // Sends 4 address bytes and then 2 length bytes in BitConverter's byte order. For
            // example, address 0x1000 and length 0x400 give 00 10 00 00 00 04 on a little-endian
            // host.
            return Concat(BitConverter.GetBytes(deviceAddress), BitConverter.GetBytes(length));
        }

        public static int GetVersion(ComAddress address, out byte moduleId, out byte[] boot, out byte[] firmware, out byte hardware, out byte model)
        {
            byte status;
            byte[] data = TryExchange(address, FA100Frame.GET_VERSION, new byte[0], out status);
            // The reply layout is module id at byte 0, boot at 1–4, firmware at 5–8, hardware at 9
            // and model at 10. Replies shorter than 11 bytes count as failures.
            bool ok = data != null && status == RESULT_OK && data.Length >= 11;
            moduleId = ok ? data[0] : (byte)0;
            // boot and firmware are always fresh 4-byte arrays, left all zero when the read fails.
            boot = new byte[4];
            firmware = new byte[4];
            if (ok)
            {
                Array.Copy(data, 1, boot, 0, 4);
                Array.Copy(data, 5, firmware, 0, 4);
            }
            hardware = ok ? data[9] : (byte)0;
            model = ok ? data[10] : (byte)0;
            return ok ? data.Length : 0;
        }

        public static byte PerformOperation(ComAddress address, byte operation, byte[] pin)
        {
            byte status;
            // The payload is the operation byte followed by the PIN bytes, or the operation byte
            // alone when pin is null. The status comes back unchanged, including RESULT_TIMEOUT on
            // a transport failure.
            TryExchange(address, FA100Frame.PERFORM_OPERATION, Concat(new[] { operation }, pin ?? new byte[0]), out status);
            return status;
        }

        public static int ReadMemory(ComAddress address, ref byte[] buffer, uint bufferOffset, uint deviceAddress, ushort length)
        {
            byte status;
            byte[] data = TryExchange(address, FA100Frame.READ_MEMORY, MemoryRequest(deviceAddress, length), out status);
            if (data == null || status != RESULT_OK)
                return 0;
            // The copy is clipped to the space left in buffer, but the full payload length is
            // still returned. For example, with a 100-byte buffer, offset 90 and 16 bytes
            // received, 10 bytes are copied and 16 is returned.
            Buffer.BlockCopy(data, 0, buffer, (int)bufferOffset, Math.Min(data.Length, buffer.Length - (int)bufferOffset));
            return data.Length;
        }

        public static bool WriteMemory(ComAddress address, ref byte[] buffer, uint bufferOffset, uint deviceAddress, ushort length)
        {
            byte[] data = new byte[length];
            // Exactly length bytes are taken from buffer at bufferOffset and sent after the
            // address and length header.
            Buffer.BlockCopy(buffer, (int)bufferOffset, data, 0, length);
            byte status;
            return TryExchange(address, FA100Frame.WRITE_MEMORY, Concat(MemoryRequest(deviceAddress, length), data), out status) != null && status == RESULT_OK;
        }

        public static bool SetDateTime(ComAddress address, uint unixSeconds)
        {
            byte status;
            return TryExchange(address, FA100Frame.SET_DATETIME, BitConverter.GetBytes(unixSeconds), out status) != null && status == RESULT_OK;
        }

        public static int ReadRealTimeStatus(ComAddress address, ref RealTimeStatus[] status)
        {
            byte result;
            byte[] data = TryExchange(address, FA100Frame.READ_REAL_TIME_STATUS, new byte[0], out result);
            if (data == null || result != RESULT_OK)
                return 0;
            // Each status record is 10 bytes, and a trailing partial record is ignored. For
            // example, a 25-byte reply into a 4-slot array fills 2 entries.
            int n = Math.Min(status.Length, data.Length / 10);
            for (int i = 0; i < n; i++)
            {
                int o = i * 10;
                status[i].status = BitConverter.ToUInt16(data, o);
                status[i].alarmThr = BitConverter.ToUInt16(data, o + 2);
                status[i].scvPercent = data[o + 4];
                status[i].blueRatio = data[o + 5];
                status[i].contamPercent = data[o + 6];
                // The temperature byte is read as signed, so 0xFF becomes -1.
                status[i].temperature = (sbyte)data[o + 7];
                status[i].flow = BitConverter.ToUInt16(data, o + 8);
            }
            return n;
        }

        /// <summary>
        /// Block list reply: n x { id u16, flag u8, address u32 }.
        /// </summary>
        private static byte[] BlockList(ComAddress address, byte command, byte[] payload)
        {
            byte status;
            // Uses Exchange directly, so transport failures reach the caller as exceptions rather
            // than as a RESULT_TIMEOUT status.
            byte[] data = Exchange(address, command, payload, out status);
            if (status != RESULT_OK)
                throw new IOException("FA100 block list refused: " + status);
            return data;
        }

        public static List<EventBlockStatus> ReadEventsBlock(ComAddress address)
        {
            byte[] data = BlockList(address, FA100Frame.GET_EVENT_LOG_INFO, new byte[0]);
            var list = new List<EventBlockStatus>();
            // Entries are 7 bytes each: ID in bytes 0–1, flag in byte 2 and address in bytes 3–6.
            // For example, 23 bytes give 3 entries, and the 2 leftover bytes are skipped.
            for (int o = 0; o + 7 <= data.Length; o += 7)
                list.Add(new EventBlockStatus { ID = BitConverter.ToUInt16(data, o), isEmpty = data[o + 2] != 0, address = BitConverter.ToUInt32(data, o + 3) });
            return list;
        }

        public static List<LogBlockStatus> ReadDetectorBlock(ComAddress address, uint areaAddress)
        {
            byte[] data = BlockList(address, FA100Frame.READ_DETECTOR_DATALOG, BitConverter.GetBytes(areaAddress));
            var list = new List<LogBlockStatus>();
            for (int o = 0; o + 7 <= data.Length; o += 7)
                list.Add(new LogBlockStatus { ID = BitConverter.ToUInt16(data, o), haveAllarm = data[o + 2] != 0, address = BitConverter.ToUInt32(data, o + 3) });
            return list;
        }

        /// <summary>
        /// Reads a whole event or datalog block from the controller's memory, 0x400 bytes at a time.
        /// </summary>
        private static byte[] ReadBlock(uint blockAddress, int length)
        {
            byte[] block = new byte[length];
            // Reads the block in chunks of at most 0x400 bytes. For example, a length of 0x900
            // takes three reads: 0x400, 0x400 and 0x100. A chunk that returns any other byte count
            // aborts the whole block.
            for (int done = 0; done < length; done += 0x400)
            {
                ushort n = (ushort)Math.Min(0x400, length - done);
                if (ReadMemory(ComAddress.COM_ADDRESS_CONTROLLER, ref block, (uint)done, blockAddress + (uint)done, n) != n)
                    throw new IOException("FA100 block read failed at 0x" + (blockAddress + done).ToString("X8"));
            }
            return block;
        }

        private static bool RecordEnd(byte[] block, int offset)
        {
            // A record whose first 4 bytes are all zero or all ones ends the list.
            uint ts = BitConverter.ToUInt32(block, offset);
            return ts == 0 || ts == 0xFFFFFFFF;
        }

        public static int ReadEvents(uint blockAddress, ref Events[] events)
        {
            byte[] block = ReadBlock(blockAddress, FA100Frame.EVENTS_PER_BLOCK * FA100Frame.EVENT_SIZE);
            int n = 0;
            // Stops at whichever comes first: the events array is full, the block has no whole
            // record left, or an end marker is found. The return value is the number of records
            // filled.
            for (int o = 0; n < events.Length && o + FA100Frame.EVENT_SIZE <= block.Length && !RecordEnd(block, o); o += FA100Frame.EVENT_SIZE, n++)
                events[n] = new Events { timestamp = BitConverter.ToUInt32(block, o), who = block[o + 4], type = block[o + 5], cls = block[o + 6], id = block[o + 7], detail = block[o + 8], futureUse = block[o + 9] };
            return n;
        }

        public static int ReadDetectorLog(uint blockAddress, ref Logs[] logs)
        {
            byte[] block = ReadBlock(blockAddress, FA100Frame.LOGS_PER_BLOCK * FA100Frame.LOG_SIZE);
            int n = 0;
            for (int o = 0; n < logs.Length && o + FA100Frame.LOG_SIZE <= block.Length && !RecordEnd(block, o); o += FA100Frame.LOG_SIZE, n++)
                logs[n] = new Logs
                {
                    timestamp = BitConverter.ToUInt32(block, o),
                    status = BitConverter.ToUInt16(block, o + 4),
                    alarmThr = BitConverter.ToUInt16(block, o + 6),
                    scvPercent = block[o + 8],
                    blueRatio = block[o + 9],
                    contamPercent = block[o + 10],
                    temperature = (sbyte)block[o + 11],
                    flow = BitConverter.ToUInt16(block, o + 12)
                };
            return n;
        }

        public static int ReadDetectorAteParams(ComAddress address, ref AteParams ateParams)
        {
            byte status;
            byte[] data = TryExchange(address, FA100Frame.READ_DETECTOR_ATE_PARAMS, new byte[0], out status);
            // Only the serial number in the first 4 bytes is decoded. The return value is the
            // payload length, or 0 on any failure.
            if (data == null || status != RESULT_OK || data.Length < 4)
                return 0;
            ateParams.serial = BitConverter.ToUInt32(data, 0);
            return data.Length;
        }

        public static int DebugSetFanSpeed(ushort rpm)
        {
            byte status;
            // Always addresses the controller. Returns 1 only when the reply arrives with
            // RESULT_OK, otherwise 0.
            return TryExchange(ComAddress.COM_ADDRESS_CONTROLLER, FA100Frame.DEBUG_SET_FAN_SPEED, BitConverter.GetBytes(rpm), out status) != null && status == RESULT_OK ? 1 : 0;
        }
    }
}
