using System;

namespace PipeStudio
{
    /// <summary>
    /// XTEA Encryption Algorithm
    /// </summary>
    public class XTEA
    {
        /// <summary>
        /// Block cipher's block size in bytes
        /// </summary>
        public const int blockSize = 8;

        private const int rounds = 32;
        private const uint delta = 0x9E3779B9;

        /// <summary>
        /// Encrypts data block
        /// </summary>
        /// <param name="input">Input block of 64 bits (two 32-bit words)</param>
        /// <param name="output">Output block of 64 bits</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        public static void EncryptBlock(uint[] input, uint[] output, uint[] key)
        {
            uint v0, v1;
            uint sum, i;
            v0 = input[0]; v1 = input[1];

            sum = 0;

            for (i = 0; i < rounds; i++)
            {
                // Arithmetic wraps modulo 2^32 under the default unchecked context; key word is
                // chosen by the low two bits of sum.
                v0 += ((((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]));
                sum += delta;
                // The key index for v1 uses bits 11-12 of sum, after the delta step, so the two
                // half-rounds use different key words.
                v1 += ((((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]));
            }

            output[0] = v0; output[1] = v1;
        }

        /// <summary>
        /// Decrypts data block
        /// </summary>
        /// <param name="input">Input block of 64 bits (two 32-bit words)</param>
        /// <param name="output">Output block of 64 bits</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        public static void DecryptBlock(uint[] input, uint[] output, uint[] key)
        {
            uint v0, v1;
            uint sum, i;

            v0 = input[0]; v1 = input[1];
            // 0xC6EF3720 is delta * 32 truncated to 32 bits, the value sum holds after the 32
            // encryption rounds; it must track rounds and delta or decryption will not invert
            // encryption.
            sum = 0xC6EF3720;
            /* now decrypt */
            for (i = 0; i < rounds; i++)
            {
                // Undoes the encryption steps in reverse order: v1 first using the sum before the
                // delta step, then v0 with the decremented sum.
                v1 -= ((((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]));
                sum -= delta;
                v0 -= ((((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]));
            }

            output[0] = v0; output[1] = v1;
        }

        /// <summary>
        /// Encryption in ECB mode
        /// </summary>
        /// <param name="input">Simple text</param>
        /// <param name="output">Encrypted text</param>
        /// <param name="len">Length of input in bytes</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        public static void EncryptECB(byte[] input, byte[] output, uint len, uint[] key)
        {
            int i;
            uint[] v = new uint[2];

            // Only whole 8-byte blocks are processed; trailing bytes when len is not a multiple of
            // 8 are left untouched in output, and len 0 does nothing.
            for (i = 0; i < len / 8; i++)
            {
                // BitConverter uses machine byte order, so ciphertext is only portable between
                // platforms of the same endianness.
                v[0] = BitConverter.ToUInt32(input, i * 8);
                v[1] = BitConverter.ToUInt32(input, i * 8 + 4);
                // Input and output may be the same array because both words are read before any
                // write.
                EncryptBlock(v, v, key);
                BitConverter.GetBytes(v[0]).CopyTo(output, i * 8);
                BitConverter.GetBytes(v[1]).CopyTo(output, i * 8 + 4);
            }
        }

        /// <summary>
        /// Decryption in ECB mode
        /// </summary>
        /// <param name="input">Encrypted text</param>
        /// <param name="output">Simple text</param>
        /// <param name="len">Length of input in bytes</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        public static void DecryptECB(byte[] input, byte[] output, uint len, uint[] key)
        {
            int i;
            uint[] v = new uint[2];

            for (i = 0; i < len / 8; i++)
            {
                v[0] = BitConverter.ToUInt32(input, i * 8);
                v[1] = BitConverter.ToUInt32(input, i * 8 + 4);
                DecryptBlock(v, v, key);
                BitConverter.GetBytes(v[0]).CopyTo(output, i * 8);
                BitConverter.GetBytes(v[1]).CopyTo(output, i * 8 + 4);
            }
        }

        /// <summary>
        /// Encryption in CBC mode
        /// </summary>
        /// <param name="input">Simple text</param>
        /// <param name="output">Encrypted text</param>
        /// <param name="len">Length of input in bytes</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        /// <param name="iv">Array of 64 bits (two 32-bit words)</param>
        public static void EncryptCBC(byte[] input, byte[] output, uint len, uint[] key, ref byte[] iv)
        {
            int i;
            uint[] v = new uint[2];
            uint iv0 = 0, iv1 = 0;

            // A null iv acts as an all-zero start vector and nothing is written back.
            if (iv != null)
            {
                iv0 = BitConverter.ToUInt32(iv, 0);
                iv1 = BitConverter.ToUInt32(iv, 4);
            }

            for (i = 0; i < len / 8; i++)
            {
                v[0] = BitConverter.ToUInt32(input, i * 8) ^ iv0;
                v[1] = BitConverter.ToUInt32(input, i * 8 + 4) ^ iv1;
                EncryptBlock(v, v, key);
                // The ciphertext block becomes the chaining value for the next block.
                iv0 = v[0];
                iv1 = v[1];

                BitConverter.GetBytes(v[0]).CopyTo(output, i * 8);
                BitConverter.GetBytes(v[1]).CopyTo(output, i * 8 + 4);
            }

            // Writing the last ciphertext block back into iv lets a following call continue the
            // same chain across buffers.
            if (iv != null)
            {
                BitConverter.GetBytes(iv0).CopyTo(iv, 0);
                BitConverter.GetBytes(iv1).CopyTo(iv, 4);
            }

        }

        /// <summary>
        /// Decryption in CBC mode
        /// </summary>
        /// <param name="input">Encrypted text</param>
        /// <param name="output">Simple text</param>
        /// <param name="len">Length of input in bytes</param>
        /// <param name="key">Array of 128 bits (four 32-bit words)</param>
        /// <param name="iv">Array of 64 bits (two 32-bit words)</param>
        public static void DecryptCBC(byte[] input, byte[] output, uint len, uint[] key, ref byte[] iv)
        {
            int i;
            uint[] v = new uint[2];
            uint ivv0, ivv1, tmp0, tmp1;
            ivv0 = ivv1 = 0;

            if (iv != null)
            {
                ivv0 = BitConverter.ToUInt32(iv, 0);
                ivv1 = BitConverter.ToUInt32(iv, 4);
            }

            for (i = 0; i < len / 8; i++)
            {
                v[0] = BitConverter.ToUInt32(input, i * 8);
                v[1] = BitConverter.ToUInt32(input, i * 8 + 4);
                // The ciphertext is saved before decryption because v is overwritten in place and
                // output may alias input; it is the chaining value for the next block.
                tmp0 = v[0];
                tmp1 = v[1];
                DecryptBlock(v, v, key);
                BitConverter.GetBytes(v[0] ^ ivv0).CopyTo(output, i * 8);
                BitConverter.GetBytes(v[1] ^ ivv1).CopyTo(output, i * 8 + 4);
                ivv0 = tmp0;
                ivv1 = tmp1;
            }

            // The last ciphertext block is stored so the next call can continue the chain,
            // mirroring EncryptCBC.
            if (iv != null)
            {
                BitConverter.GetBytes(ivv0).CopyTo(iv, 0);
                BitConverter.GetBytes(ivv1).CopyTo(iv, 4);
            }
        }
    }
}
