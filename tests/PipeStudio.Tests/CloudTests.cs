/*
 * Exercises sign-in, session restore, the device channel, the data log and sign-out through
 * PipeCloud against a local server that the shared fixture starts. Each test instance points
 * PipeStatic.FILE_LOCAL_SETTINGS_DIR at its own temporary ini. SignedIn then starts the server,
 * writes endpoints for its port into that ini, and logs in a freshly constructed PipeCloud.
 * Dispose reverses this: it logs out PipeCloud.Instance, stops the server, restores the saved path
 * and deletes the ini. Tests that go through R_Sensor, real-time or logger code log in
 * PipeCloud.Instance as well.
 */
extern alias CloudStub;
using Cloud = CloudStub::Cloud;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace PipeStudio.Tests
{
    /// <summary>
    /// The cloud jobs through PipeCloud, against the stand-in cloud server and device. settings.ini
    /// is a temporary file whose [SETTINGS] REST/DATA/WS/PUSH point at the server; a new PipeCloud
    /// stands for a new start of the program.
    /// </summary>
    public class CloudTests : IClassFixture<CloudFixture>, IDisposable
    {
        static CloudTests() => TestHost.Prepare();

        const ulong DEVICE = CloudFixture.DEVICE;
        const int CONTROLLER = 0xD0 | 9, GET_VERSION = 1;
        readonly CloudFixture fixture;
        /// <summary>
        /// Read when the instance is built, before the constructor overwrites the static path, so
        /// Dispose can put the old path back.
        /// </summary>
        readonly string savedIni = PipeStatic.FILE_LOCAL_SETTINGS_DIR;
        /// <summary>
        /// A new GUID for each test instance, so no two tests share a settings file.
        /// </summary>
        readonly string ini = Path.Combine(Path.GetTempPath(), "ps_cloud_" + Guid.NewGuid().ToString("N") + ".ini");
        Cloud.Server server;

        public CloudTests(CloudFixture fixture)
        {
            this.fixture = fixture;
            PipeStatic.FILE_LOCAL_SETTINGS_DIR = ini;
        }

        public void Dispose()
        {
            // Waited on synchronously because Dispose cannot await; it signs out the singleton,
            // not the objects made by Start.
            PipeCloud.Instance.LogoutAsync().Wait();
            server?.Stop();
            PipeStatic.FILE_LOCAL_SETTINGS_DIR = savedIni;
            File.Delete(ini);
        }

        /// <summary>
        /// The true argument lets Activator use the non-public constructor, giving a new instance
        /// with no session in memory.
        /// </summary>
        static PipeCloud Start() => (PipeCloud)Activator.CreateInstance(typeof(PipeCloud), true);

        async Task<PipeCloud> SignedIn(double ttlSeconds = 3600)
        {
            server = fixture.StartServer(ttlSeconds);
            string url = "http://127.0.0.1:" + server.Port;
            // Written before the PipeCloud is created: HTTP URLs for REST, DATA and PUSH, and the
            // ws scheme for WS, all on the server's port.
            File.WriteAllText(ini, "[SETTINGS]\nREST=" + url + "/rest\nDATA=" + url + "/data\nWS=ws://127.0.0.1:" + server.Port + "/ws\nPUSH=" + url + "/push\n");
            PipeCloud cloud = Start();
            Assert.True(await cloud.LoginAsync(CloudFixture.USER, CloudFixture.PASSWORD));
            return cloud;
        }

        string StoredToken() => new IniParser(ini, true).GetEncryptedSetting("SETTINGS", "TOKEN");

        [Fact]
        public async Task SignIn_StoresTheSessionEncrypted_WrongPasswordIsRefused()
        {
            PipeCloud cloud = await SignedIn();
            Assert.True(cloud.HasValidToken);
            Assert.Equal(CloudFixture.USER, new IniParser(ini, true).GetSetting("SETTINGS", "USER"));
            // The raw file text must not contain the decrypted token, so the token is not stored
            // in plain form.
            Assert.DoesNotContain(StoredToken(), File.ReadAllText(ini));

            Assert.False(await cloud.LoginAsync(CloudFixture.USER, "wrong"));
            Assert.False(cloud.HasValidToken);
        }

        [Fact]
        public async Task Restart_RestoresTheStoredSession_RenewingAnExpiredToken()
        {
            // A token lifetime of 1 s and a sleep of 1.5 s leave the stored token expired before
            // the first restore.
            await SignedIn(1);
            Thread.Sleep(1500);
            Assert.True(await Start().TryInitFromStoredTokenAsync());
            // A second fresh instance restores again from the same ini after the first instance's
            // restore.
            PipeCloud restarted = Start();
            Assert.True(await restarted.TryInitFromStoredTokenAsync());
            var devices = await restarted.GetFsdDevicesAsync();
            Assert.True(devices.Single(d => d.Id == DEVICE).IsOnline);
            Assert.False(devices.Single(d => d.Id == 8).IsOnline);
        }

        [Fact]
        public async Task Sensor_PinCheckAndRealTimeRunOverTheCloudChannel()
        {
            await SignedIn();
            Assert.True(await PipeCloud.Instance.LoginAsync(CloudFixture.USER, CloudFixture.PASSWORD));
            var sensor = new R_Sensor { i_connectionKind = PipeEnum.ConnectionKind.Cloud, i_cloud_device_id = DEVICE };
            Assert.True(sensor.GET_PIN_VALIDATION("1111111"));

            PipeFunction.CreateWorkingFolders();
            var realTime = new PipeRealTime();
            var tick = new ManualResetEventSlim();
            realTime.AggiornaDati += (s, e) => tick.Set();
            realTime.Read();
            Assert.True(await Task.Run(() => tick.Wait(10000)));
            realTime.Stop();
            Assert.True(realTime.V_FLOW[0].Count > 0);
        }

        [Fact]
        public async Task Datalog_IsDownloadedOnTheLoggerPath()
        {
            await SignedIn();
            Assert.True(await PipeCloud.Instance.LoginAsync(CloudFixture.USER, CloudFixture.PASSWORD));
            Assert.True(new R_Sensor { i_connectionKind = PipeEnum.ConnectionKind.Cloud, i_cloud_device_id = DEVICE }.GET_Version());

            var logs = new PipeLoggerNew().ReadSyncLogRawBlocks(0)[0].Records;
            Assert.NotEmpty(logs);
            Assert.True(logs[0].timestamp < logs[logs.Count - 1].timestamp);
        }

        [Fact]
        public async Task SignOut_EndsTheSessionAndItsHandles()
        {
            PipeCloud cloud = await SignedIn();
            // One command opens exactly one handle on the server, and logout must close it.
            Assert.True(cloud.FA100SendCommand(DEVICE, CONTROLLER, GET_VERSION, null).header);
            Assert.Equal(1, server.OpenHandles);

            await cloud.LogoutAsync();
            Assert.Equal(0, server.OpenHandles);
            Assert.False(cloud.HasValidToken);
            Assert.Equal("", new IniParser(ini, true).GetSetting("SETTINGS", "TOKEN"));
        }
    }
}
