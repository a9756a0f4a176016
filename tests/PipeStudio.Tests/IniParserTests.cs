/*
 * Each test instance gets its own temporary ini path, which Dispose deletes. The tests check that
 * a missing file reads as empty. They also check that pre-existing and newly added settings read
 * back through a fresh parser, with a missing key or section giving null.
 */
using System;
using System.IO;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    public class IniParserTests : IDisposable
    {
        static IniParserTests() => TestHost.Prepare();

        private readonly string path = Path.Combine(Path.GetTempPath(), "ps_ini_" + Guid.NewGuid().ToString("N") + ".ini");

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void MissingFileReadsAsEmpty()
        {
            var ini = new IniParser(path, true);

            Assert.Null(ini.GetSetting("SETTINGS", "LANG"));
            Assert.Null(ini.GetEncryptedSetting("SETTINGS", "TOKEN"));
        }

        [Fact]
        public void SavedSettingsReadBackAndMissingKeyIsNull()
        {
            File.WriteAllText(path, "; comment\n[DESIGNER]\nTIME = 1.156\nA_DIA=2;2.5;3\n");
            var ini = new IniParser(path, true);
            ini.AddSetting("SETTINGS", "LANG", "1");
            ini.SaveSettings();

            // A second parser reads the saved file, so the values come from disk.
            var again = new IniParser(path, true);
            Assert.Equal("1.156", again.GetSetting("DESIGNER", "TIME"));
            Assert.Equal("2;2.5;3", again.GetSetting("DESIGNER", "A_DIA"));
            Assert.Equal("1", again.GetSetting("SETTINGS", "LANG"));
            Assert.Null(again.GetSetting("DESIGNER", "PASCAL"));
            Assert.Null(again.GetSetting("CURVE", "TIME"));
        }
    }
}
