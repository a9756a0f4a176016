/*
 * Plain property bag pairing a date and version with a CRC value and a data length.
 */
using System;

namespace PipeStudio
{
    public class HeaderInfo
    {
        public DateTime Date { set; get; }
        public string Version { get; set; }
        public uint Crc { get; set; }
        public uint DataLength { get; set; }
    }
}
