using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PipeStudio
{
    /// <summary>
    /// INI file held in memory: "[SECTION]" lines open a section, "KEY=VALUE" lines fill it, lines
    /// starting with ';' or '#' are comments. A missing file reads as empty. AddSetting changes the
    /// memory copy only; SaveSettings writes every section back (comments are not kept).
    /// </summary>
    public class IniParser
    {
        private readonly string iniFilePath;
        private readonly StringComparer comparer;
        private readonly Dictionary<string, Dictionary<string, string>> sections;

        public IniParser(string iniPath, bool ignoreCase)
        {
            iniFilePath = iniPath;
            comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
            sections = new Dictionary<string, Dictionary<string, string>>(comparer);

            if (!File.Exists(iniPath))
                return;

            Dictionary<string, string> current = null;
            foreach (string raw in File.ReadAllLines(iniPath))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                    continue;

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!sections.TryGetValue(name, out current))
                    {
                        current = new Dictionary<string, string>(comparer);
                        sections.Add(name, current);
                    }
                    continue;
                }

                // Only the first '=' splits, so a value may itself contain '='. Lines outside any
                // section are ignored.
                int eq = line.IndexOf('=');
                if (eq > 0 && current != null)
                    current[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>
        /// Null when the section or the key is missing.
        /// </summary>
        public string GetSetting(string sectionName, string settingName)
        {
            if (sections.TryGetValue(sectionName, out var section) && section.TryGetValue(settingName, out var value))
                return value;
            return null;
        }

        public void AddSetting(string sectionName, string settingName, string settingValue)
        {
            if (!sections.TryGetValue(sectionName, out var section))
            {
                section = new Dictionary<string, string>(comparer);
                sections.Add(sectionName, section);
            }
            section[settingName] = settingValue ?? "";
        }

        public void SaveSettings()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var section in sections)
            {
                sb.AppendLine("[" + section.Key + "]");
                foreach (var setting in section.Value)
                    sb.AppendLine(setting.Key + "=" + setting.Value);
                sb.AppendLine();
            }
            File.WriteAllText(iniFilePath, sb.ToString());
        }

        /// <summary>
        /// Decodes a value written by AddEncryptedSetting; null or empty when the key is missing or
        /// empty.
        /// </summary>
        public string GetEncryptedSetting(string sectionName, string settingName)
        {
            string stored = GetSetting(sectionName, settingName);
            if (string.IsNullOrEmpty(stored))
                return stored;

            byte[] data = Convert.FromBase64String(stored);
            byte[] iv = null;
            XTEA.DecryptCBC(data, data, (uint)data.Length, EncryptionKey(), ref iv);
            int pad = data[data.Length - 1];
            return Encoding.UTF8.GetString(data, 0, data.Length - pad);
        }

        /// <summary>
        /// Stores the value XTEA-encrypted (CBC, key from PipeStatic.IniEncryptionKey) as Base64.
        /// The UTF-8 text is padded to whole 8-byte blocks, each pad byte holding the pad length.
        /// </summary>
        public void AddEncryptedSetting(string sectionName, string settingName, string settingValue)
        {
            byte[] text = Encoding.UTF8.GetBytes(settingValue ?? "");
            int pad = XTEA.blockSize - text.Length % XTEA.blockSize;
            byte[] data = new byte[text.Length + pad];
            text.CopyTo(data, 0);
            for (int i = text.Length; i < data.Length; i++)
                data[i] = (byte)pad;

            byte[] iv = null;
            XTEA.EncryptCBC(data, data, (uint)data.Length, EncryptionKey(), ref iv);
            AddSetting(sectionName, settingName, Convert.ToBase64String(data));
        }

        private static uint[] EncryptionKey()
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(PipeStatic.IniEncryptionKey));
                uint[] key = new uint[4];
                for (int i = 0; i < 4; i++)
                    key[i] = BitConverter.ToUInt32(hash, i * 4);
                return key;
            }
        }
    }
}
