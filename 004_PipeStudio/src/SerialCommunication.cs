using System;
using System.Collections.Generic;

namespace PipeStudio
{
    /// <summary>
    /// The FA100 link (USB serial, Wi-Fi TCP or the cloud relay). Only the channel settings are
    /// kept here so far; every exchange with the device is still to be written by the device-link
    /// issue and throws NotImplementedException until then. The codes below are the ones the
    /// callers test (ProgOptions, R_Sensor, ucDisplay); 2 is the installer-PIN answer.
    /// </summary>
    internal static class SerialCommunication
    {
        public enum CommChannel { CHANNEL_USB, CHANNEL_WIFI, CHANNEL_CLOUD }

        public const byte CMD_OPEN = 0;
        public const byte CMD_FLASH_ERASE = 1;
        public const byte CMD_CLOSE = 2;

        public const byte RESULT_OK = 0x00;
        public const byte RESULT_TOO_MANY_BLOCKS = 0x03;
        public const byte RESULT_TIMEOUT = 0xF0;
        public const byte RESULT_BUSY = 0xFD;
        public const byte RESULT_INVALID_PIN = 0xFF;

        public static byte[] debugInstallerPIN = new byte[0];

        private static CommChannel channel = CommChannel.CHANNEL_USB;
        private static string comPort = "";
        private static string ipAddress = "";
        private static ushort ipPort;
        private static ulong cloudDeviceId;

        /// <summary>
        /// Keeps the channel for the next calls; ClosePort does not forget it.
        /// </summary>
        public static void SetCommunication(CommChannel ch, string com, string ip = "", ushort port = 0, ulong cloudId = 0)
        {
            channel = ch;
            comPort = com;
            ipAddress = ip;
            ipPort = port;
            cloudDeviceId = cloudId;
        }

        public static CommChannel GetCurrentChannel() => channel;

        public static ulong GetCloudDeviceId() => cloudDeviceId;

        /// <summary>
        /// Nothing is opened yet, so there is nothing to close.
        /// </summary>
        public static void ClosePort()
        {
        }

        private static NotImplementedException NotWritten() => new NotImplementedException("FA100 link not written yet");

        public static int GetVersion(ComAddress address, out byte moduleId, out byte[] boot, out byte[] firmware, out byte hardware, out byte model) => throw NotWritten();

        public static byte PerformOperation(ComAddress address, byte operation, byte[] pin) => throw NotWritten();

        public static int ReadMemory(ComAddress address, ref byte[] buffer, uint bufferOffset, uint deviceAddress, ushort length) => throw NotWritten();

        public static bool WriteMemory(ComAddress address, ref byte[] buffer, uint bufferOffset, uint deviceAddress, ushort length) => throw NotWritten();

        public static bool SetDateTime(ComAddress address, uint unixSeconds) => throw NotWritten();

        public static int ReadRealTimeStatus(ComAddress address, ref RealTimeStatus[] status) => throw NotWritten();

        public static List<EventBlockStatus> ReadEventsBlock(ComAddress address) => throw NotWritten();

        public static int ReadEvents(uint blockAddress, ref Events[] events) => throw NotWritten();

        public static List<LogBlockStatus> ReadDetectorBlock(ComAddress address, uint areaAddress) => throw NotWritten();

        public static int ReadDetectorLog(uint blockAddress, ref Logs[] logs) => throw NotWritten();

        public static int ReadDetectorAteParams(ComAddress address, ref AteParams ateParams) => throw NotWritten();

        public static int DebugSetFanSpeed(ushort rpm) => throw NotWritten();
    }
}
