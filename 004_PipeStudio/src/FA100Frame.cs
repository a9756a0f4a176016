using System;
using System.IO;

namespace PipeStudio
{
    /// <summary>
    /// Byte framing of the FA100 link, used by SerialCommunication and by the stand-in device
    /// (stubs/FA100, which compiles this file too). Both ends are ours.
    /// Request: 0xA5 | len u16 LE | address | command | payload | CRC-16/CCITT u16 LE
    /// Reply:   0x5A | len u16 LE | address | command | status | payload | CRC-16/CCITT u16 LE
    /// len counts the bytes from address to the end of the payload; the CRC (init 0xFFFF,
    /// polynomial 0x1021) covers the same bytes. Numbers inside payloads are little-endian.
    /// Payloads (request -> reply after the status byte):
    ///   GET_VERSION           -> moduleId, boot[4], firmware[4], hardware, model
    ///   READ_MEMORY           address u32, length u16 -> data[length]
    ///   WRITE_MEMORY          address u32, length u16, data -> (none)
    ///   PERFORM_OPERATION     operation, PIN bytes -> (none; the status is the result)
    ///   GET_EVENT_LOG_INFO    -> n x { id u16, empty u8, address u32 }
    ///   SET_DATETIME          unix seconds u32 -> (none)
    ///   READ_REAL_TIME_STATUS -> 2 x { status u16, alarmThr u16, scv, blue, contam, temp s8, flow u16 }
    ///   READ_DETECTOR_ATE_PARAMS (address of the detector) -> serial u32
    ///   READ_DETECTOR_DATALOG area address u32 -> n x { id u16, haveAlarm u8, address u32 }
    ///   DEBUG_SET_FAN_SPEED   rpm u16 -> (none)
    /// Event and datalog blocks are then read with READ_MEMORY: an event is 10 bytes
    /// { timestamp u32, who, type, cls, id, detail, futureUse }, a datalog record 14 bytes
    /// { timestamp u32, status u16, alarmThr u16, scv, blue, contam, temp s8, flow u16 };
    /// a timestamp of 0 or 0xFFFFFFFF ends the block.
    /// </summary>
    public static class FA100Frame
    {
        public const byte REQUEST = 0xA5;
        public const byte REPLY = 0x5A;
        public const int MAX_LEN = 0x1000;

        public const byte GET_VERSION = 1;
        public const byte READ_MEMORY = 2;
        public const byte WRITE_MEMORY = 3;
        public const byte PERFORM_OPERATION = 4;
        public const byte GET_EVENT_LOG_INFO = 5;
        public const byte SET_DATETIME = 6;
        public const byte READ_REAL_TIME_STATUS = 7;
        public const byte READ_DETECTOR_ATE_PARAMS = 33;
        public const byte READ_DETECTOR_DATALOG = 37;
        public const byte DEBUG_SET_FAN_SPEED = 96;

        public const int EVENT_SIZE = 10;
        public const int EVENTS_PER_BLOCK = 511;
        public const int LOG_SIZE = 14;
        public const int LOGS_PER_BLOCK = 291;

        /// <summary>
        /// Builds a frame. For a reply, body starts with the status byte.
        /// </summary>
        public static byte[] Encode(byte start, byte address, byte command, byte[] body)
        {
            int len = 2 + body.Length;
            if (len > MAX_LEN)
                throw new ArgumentException("FA100 frame too long");
            byte[] frame = new byte[len + 5];
            frame[0] = start;
            frame[1] = (byte)len;
            frame[2] = (byte)(len >> 8);
            frame[3] = address;
            frame[4] = command;
            Buffer.BlockCopy(body, 0, frame, 5, body.Length);
            ushort crc = Crc16(frame, 3, len);
            frame[len + 3] = (byte)crc;
            frame[len + 4] = (byte)(crc >> 8);
            return frame;
        }

        public static byte[] EncodeReply(byte address, byte command, byte status, byte[] payload)
        {
            byte[] body = new byte[1 + payload.Length];
            body[0] = status;
            Buffer.BlockCopy(payload, 0, body, 1, payload.Length);
            return Encode(REPLY, address, command, body);
        }

        /// <summary>
        /// Reads one frame that begins with start, skipping any bytes before it, and returns its
        /// body (for a reply: status then payload). Throws IOException at end of stream or on a
        /// bad length or CRC.
        /// </summary>
        public static byte[] Decode(Stream stream, byte start, out byte address, out byte command)
        {
            int b;
            do
            {
                b = stream.ReadByte();
                if (b < 0)
                    throw new EndOfStreamException("FA100 link closed");
            } while (b != start);
            byte[] head = ReadExactly(stream, 2);
            int len = head[0] | (head[1] << 8);
            if (len < 2 || len > MAX_LEN)
                throw new IOException("FA100 frame length " + len);
            byte[] rest = ReadExactly(stream, len + 2);
            if (Crc16(rest, 0, len) != (ushort)(rest[len] | (rest[len + 1] << 8)))
                throw new IOException("FA100 frame CRC error");
            address = rest[0];
            command = rest[1];
            byte[] body = new byte[len - 2];
            Buffer.BlockCopy(rest, 2, body, 0, body.Length);
            return body;
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = stream.Read(buf, got, count - got);
                if (n <= 0)
                    throw new EndOfStreamException("FA100 link closed");
                got += n;
            }
            return buf;
        }

        public static ushort Crc16(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int k = 0; k < 8; k++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
