/*
 * Holds one logged runtime event and resolves its text from one of two static tables chosen by the
 * type flag, falling back to the id name. Also holds a discovered network device's address, port
 * and 4-byte serial, with discovery constants, and formats it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace PipeStudio
{
    #region EVENTS
    public struct EventsLog
    {
        public DateTime timestamp;
        public PipeEnum.RT_EVENTS_WHO who;
        public bool type;
        public PipeEnum.RT_EVENTS_CLS cls;
        public PipeEnum.RT_EVENTS_ID id;
        public PipeEnum.RT_EVENTS_DETAIL detail;
        public byte futureUse;


        // Returns the message text for an event.
        public string msg
        {
            get
            {
                string temp;

                // True reads LoggerTrueString and false reads LoggerFalseString, both keyed by id.
                if (type ? (PipeStatic.LoggerTrueString.TryGetValue(id, out temp)) :
                           (PipeStatic.LoggerFalseString.TryGetValue(id, out temp)))
                {
                    // An entry that is found but null or empty is treated like a missing one.
                    if (!string.IsNullOrEmpty(temp))
                    {
                        return temp;
                    }
                }
                
                // When there is NO custom message, return the ID as a string.
                return id.ToString();
            }
        }
    }

    #endregion

    #region IP_DEVICE
    internal class IpDevice
    {
        public System.Net.IPAddress Address;
        public ushort Port;
        public byte[] Serial;

        public const int DISCOVERY_UDP_PORT = 56123;
        public const int DISCOVERY_PACKET_LEN = 16;
        public const string DISCOVERY_SIGNATURE = "FA_100";
        public const int DISCOVERY_SIGN_LEN = 6;

        // ==============
        // === Methods ===
        // ==============

        public IpDevice(System.Net.IPAddress address, ushort port, uint serial)
        {
            Address = address;
            Port = port;
            Serial = new byte[4];
            // BitConverter uses the host byte order, so on a little-endian machine serial
            // 0x12345678 is stored as 78 56 34 12.
            BitConverter.GetBytes(serial).CopyTo(Serial, 0);
        }

        public override string ToString()
        {
            // Bytes print in array order as two hex digits each, so that example prints
            // "78563412".
            return
                 Address.ToString()  + ":" + Port.ToString()  +
                "    s/n: " +
                Serial[0].ToString("X2") + Serial[1].ToString("X2") + Serial[2].ToString("X2") + Serial[3].ToString("X2");
        }
    };
    #endregion IP_DEVICE
}
