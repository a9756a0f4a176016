/*
 * Computes the CRC-32 with a 256-entry lookup table built once when the class is first used.
 */
namespace PipeStudio
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) over len bytes of data starting at
    /// offset.
    /// </summary>
    public static class Crc
    {
        private static readonly uint[] table = BuildTable();

        /// <summary>
        /// Each entry is one byte value passed through eight reflected polynomial steps.
        /// </summary>
        private static uint[] BuildTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        /// <summary>
        /// Reads data[offset] through data[offset + len - 1], so offset + len must not exceed
        /// data.Length.
        /// </summary>
        public static uint Crc32(byte[] data, uint len, uint offset = 0)
        {
            uint crc = 0xFFFFFFFF;
            for (uint i = offset; i < offset + len; i++)
                crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFF;
        }
    }
}
