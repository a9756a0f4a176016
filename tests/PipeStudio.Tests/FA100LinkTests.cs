/*
 * Tests the sensor's network link against a local FA100 process. Each test starts the device,
 * points an R_Sensor at its loopback port, and checks one of these: version reads, PIN validation,
 * programming reads and writes, or pipe-tree transfers. A write is checked by reading back through
 * a second R_Sensor from the same device, so the written state lives in that process only for its
 * using block. Tests that write a tree add it to the global solution first and remove it
 * afterwards, so the floor's tree list is left as they found it. One more test reads the loaded
 * mapping's scheme version through reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using devDept.Geometry;
using PipeStudio;
using Xunit;

namespace PipeStudio.Tests
{
    /// <summary>
    /// Starts the stand-in FA100 (stubs/FA100, copied beside the tests) on a free loopback port;
    /// its sensors reach it over Wi-Fi/TCP at 127.0.0.1.
    /// </summary>
    public sealed class FA100Device : IDisposable
    {
        /// <summary>
        /// Lives only for the using block of one test; Dispose ends it.
        /// </summary>
        readonly Process process;
        /// <summary>
        /// The port the device reports on its first output line; Sensor() copies it into each new
        /// R_Sensor.
        /// </summary>
        public readonly int Port;

        /// <summary>
        /// scheme goes to the device's command line; the tests use 1, the default 2 and 3 to get
        /// devices on different mappings.
        /// </summary>
        public FA100Device(int scheme = 2)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FA100.exe");
            // The device is given port 0 and prints the port it actually uses, which the
            // constructor reads back below.
            string args = "--port 0 --minutes 10 --scheme " + scheme;
            // Under Mono the exe is started through the mono launcher, with the quoted exe path as
            // its first argument; finding the Mono.Runtime type tells which runtime is running.
            bool mono = Type.GetType("Mono.Runtime") != null;
            // Standard output is redirected so the port line can be read, and .NET allows that
            // only with UseShellExecute false.
            process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the device writes its first line; if the process ends first, ReadLine
            // gives null and the parse below throws.
            string line = process.StandardOutput.ReadLine();
            Port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
        }

        public R_Sensor Sensor()
        {
            // A new object on each call, which lets a test read back through a sensor that took no
            // part in the write.
            return new R_Sensor { i_connectionKind = PipeEnum.ConnectionKind.WifiIp, i_ip = new[] { 127, 0, 0, 1 }, i_port = Port };
        }

        public void Dispose()
        {
            // Only a device still running is killed; one that already exited is just disposed.
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
        }
    }

    public class FA100LinkTests
    {
        // "1" + the installer PIN the device holds from the factory
        const string PIN = "1111111";

        /// <summary>
        /// Runs TestHost.Prepare once, before any test here touches the program's globals.
        /// </summary>
        static FA100LinkTests() => TestHost.Prepare();

        /// <summary>
        /// The FA100 root gets two pipes, 4 units along -Y from outlet 0 and 6 along +Y from outlet
        /// 1; the write test counts these two pipes after reading back.
        /// </summary>
        static T_PipeTree TwoBranchTree()
        {
            var root = new T_SensorMachine(new Point3D(0, 0, 0), PipeEnum.NodeType.N_SENSOR_FA100);
            root.next[0] = new T_Pipe(root.out_position[0], root.out_position[0] + new Point3D(0, -4, 0));
            root.next[1] = new T_Pipe(root.out_position[1], root.out_position[1] + new Point3D(0, 6, 0));
            return new T_PipeTree(root);
        }

        [Fact]
        public void Connect_ReadsVersionAndSerialOfDevice()
        {
            using (var device = new FA100Device())
            {
                R_Sensor sensor = device.Sensor();
                // GET_Version returns true on success and fills the firmware and serial fields
                // checked below.
                Assert.True(sensor.GET_Version());
                Assert.Equal("1305", sensor.s_frimware);
                Assert.Equal("00A1B2C3", sensor.s_serial);
            }
        }

        [Fact]
        public void ReadProgramming_FillsSensorDetectorsAndIO()
        {
            using (var device = new FA100Device())
            {
                // Layout import is off for this read, and the old image file is deleted so the
                // size check at the end sees only what this read wrote.
                RAM_Globale.Instance.i_read_layout = false;
                File.Delete(PipeStatic.FOLDER_DOC_DIR + @"\prg_read.bin");
                R_Sensor sensor = device.Sensor();
                // Cleared so that the "FA100" label checked below can only come from the device.
                sensor.s_label = "";
                Assert.True(sensor.GET_PIN_VALIDATION(PIN));
                Assert.True(sensor.GET_ReadSensore(PIN));
                Assert.Equal("FA100", sensor.s_label.TrimEnd('\0'));
                Assert.Equal(device.Port, sensor.s_wifi_listeningPort);
                Assert.True(sensor.i_detectors[0].s_enabled);
                Assert.False(sensor.i_detectors[1].s_enabled);
                Assert.Equal("00a1c2c3", sensor.i_detectors[0].s_serial);
                Assert.Equal("RELAY 2", sensor.i_rele[1].s_label);
                Assert.Equal(26000, sensor.i_nac[0].s_threshold2);
                // The read leaves the raw programming image in the documents folder; the test
                // checks it exists with this length.
                Assert.Equal(1412, new FileInfo(PipeStatic.FOLDER_DOC_DIR + @"\prg_read.bin").Length);
            }
        }

        [Fact]
        public void WriteProgramming_IsReadBackOnAFreshSolution()
        {
            using (var device = new FA100Device())
            {
                R_Sensor sensor = device.Sensor();
                sensor.s_label = "HALL 3";
                // New PINs. The read-back below then needs "1777777", the leading "1" of PIN
                // followed by the new installer PIN, while the old PIN fails.
                sensor.s_userPin = "424242";
                sensor.s_installerPin = "777777";
                sensor.i_detectors[0].s_warningThr = 55;
                sensor.i_detectors[1].s_enabled = true;
                sensor.i_detectors[1].s_label = "ROOM B";
                sensor.i_rele[0].s_label = "SIREN";
                T_PipeTree tree = TwoBranchTree();
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Add(tree);
                // The sensor refers to its tree by root ID, so the tree must be in the solution
                // when SET_WriteSensor runs.
                sensor.i_tree_id = tree.root.ID;
                Assert.True(sensor.GET_PIN_VALIDATION(PIN));
                Assert.True(sensor.SET_WriteSensor(PIN));

                // Removed before reading back, so a tree found afterwards must have come from the
                // device.
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Remove(tree);
                RAM_Globale.Instance.i_read_layout = true;
                R_Sensor back = device.Sensor();
                Assert.False(back.GET_PIN_VALIDATION(PIN));
                Assert.True(back.GET_ReadSensore("1777777"));
                Assert.Equal("HALL 3", back.s_label.TrimEnd('\0'));
                Assert.Equal("424242", back.s_userPin);
                // One write gives programming version 1; the untouched device in the wrong-PIN
                // test reports 0.
                Assert.Equal(1u, back.s_programming_version);
                Assert.Equal(55, back.i_detectors[0].s_warningThr);
                Assert.True(back.i_detectors[1].s_enabled);
                Assert.Equal("ROOM B", back.i_detectors[1].s_label.TrimEnd('\0'));
                Assert.Equal("SIREN", back.i_rele[0].s_label);
                Assert.Equal(tree.root.ID, back.i_tree_id);
                T_PipeTree read = RAM_Globale.Instance.Solution.Design.GET_Tree_By_ID(back.i_tree_id);
                Assert.Equal(2, read.root.next.Count(n => n is T_Pipe));
                // The imported tree is removed so later tests start with the floor as before.
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Remove(read);
            }
        }

        [Fact]
        public void ReadLayout_ImportsTheTreeOfTheDevice()
        {
            using (var device = new FA100Device())
            {
                T_PipeTree tree = TwoBranchTree();
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Add(tree);
                R_Sensor sensor = device.Sensor();
                sensor.i_tree_id = tree.root.ID;
                Assert.True(sensor.GET_PIN_VALIDATION(PIN));
                // SET_WriteSolution and GET_ReadTree take the PIN as ASCII bytes, not as a string.
                Assert.True(sensor.SET_WriteSolution(System.Text.Encoding.ASCII.GetBytes(PIN)));
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Remove(tree);

                R_Sensor other = device.Sensor();
                Assert.True(other.GET_PIN_VALIDATION(PIN));
                Assert.True(other.GET_ReadTree(System.Text.Encoding.ASCII.GetBytes(PIN)));
                Assert.Equal(tree.root.ID, other.i_tree_id);
                RAM_Globale.Instance.Solution.Design.r_Floor[0].r_Tree.Remove(RAM_Globale.Instance.Solution.Design.GET_Tree_By_ID(other.i_tree_id));
            }
        }

        [Fact]
        public void WrongPin_IsRefusedAndNothingIsWritten()
        {
            using (var device = new FA100Device())
            {
                R_Sensor sensor = device.Sensor();
                sensor.s_label = "NOT WRITTEN";
                // A refused PIN makes both validation and the write return false; the read with
                // the right PIN then shows the factory label and version 0, so nothing reached the
                // device.
                Assert.False(sensor.GET_PIN_VALIDATION("1123456"));
                Assert.False(sensor.SET_WriteSensor("1123456"));

                RAM_Globale.Instance.i_read_layout = false;
                R_Sensor back = device.Sensor();
                Assert.True(back.GET_ReadSensore(PIN));
                Assert.Equal("FA100", back.s_label.TrimEnd('\0'));
                Assert.Equal(0u, back.s_programming_version);
            }
        }

        [Fact]
        public void ReadAndWrite_OfAScheme1Device_UseItsMapping()
        {
            using (var device = new FA100Device(1))
            {
                RAM_Globale.Instance.i_read_layout = false;
                R_Sensor sensor = device.Sensor();
                Assert.True(sensor.GET_ReadSensore(PIN));
                // A scheme-1 device reports header version 1 and its own default labels.
                Assert.Equal(1u, sensor.s_header_schema_version);
                Assert.Equal("DETECTOR 1", sensor.i_detectors[0].s_label.TrimEnd('\0'));
                Assert.Equal("I/O 1", sensor.i_nac[0].s_label);

                sensor.i_nac[1].s_label = "DOOR";
                Assert.True(sensor.GET_PIN_VALIDATION(PIN));
                // Writes one NAC label and reads it back through the same mapping; the untouched
                // detector threshold reads back as 70.
                Assert.True(sensor.SET_WriteSensor(PIN));
                R_Sensor back = device.Sensor();
                Assert.True(back.GET_ReadSensore(PIN));
                Assert.Equal("DOOR", back.i_nac[1].s_label);
                Assert.Equal(70, back.i_detectors[0].s_warningThr);
            }

            // A device on a scheme newer than 2 keeps the rev2 layout.
            using (var device = new FA100Device(3))
            {
                // A scheme-3 device reports 3 but its labels come out as with scheme 2.
                R_Sensor sensor = device.Sensor();
                Assert.True(sensor.GET_ReadSensore(PIN));
                Assert.Equal(3u, sensor.s_header_schema_version);
                Assert.Equal("I/O 1", sensor.i_nac[0].s_label);
            }
        }

        [Fact]
        public void LoadedMapping_ReportsItsSchemeVersion()
        {
            var options = new ProgOptions();
            // The method is non-public, so it is reached through reflection. It returns a byte,
            // and the expected value is cast to byte because Assert.Equal compares the boxed
            // objects, and a boxed int would not equal a boxed byte.
            object scheme = typeof(ProgOptions).GetMethod("GetCurrentSchemeVersionSafe", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(options, null);
            Assert.Equal((byte)2, scheme);
        }
    }
}
