/*
 * Exercises the client API end to end against a local server that CloudFixture starts. Each fact
 * signs in with the fixture's credentials, drives one group of calls, and checks both the reply
 * headers and the state that a later read reports back. The server is created lazily by the first
 * sign-in and shared by every sign-in in that test instance. Dispose stops it, and because xUnit
 * builds a new instance per fact, each fact runs against a server it started itself. The last
 * facts check the reply plumbing: binary streams, downloaded data URLs, error replies, blocking
 * calls on a context that never runs posted work, and timeouts that apply to one request only.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SellaNex;
using SellaNex.Data;
using Xunit;

/// <summary>
/// One test per purpose of ITalmenexAPI served by the library helpers of the stand-in server
/// (account, customers, devices, storage, FTP, push, live events), plus the reply paths they rest on.
/// </summary>
public sealed class LibraryCallsTests : IClassFixture<CloudFixture>, IDisposable
{
    const string USER = CloudFixture.USER, PASSWORD = CloudFixture.PASSWORD;
    /// <summary>
    /// DEAD is the second device id that the fixture's server lists after DEVICE, in that order, as
    /// DevicesInstallationsSimsAndImeis asserts.
    /// </summary>
    const ulong DEVICE = CloudFixture.DEVICE, DEAD = 8;
    readonly CloudFixture fixture;
    /// <summary>
    /// Stays null until SignIn or the live-events fact assigns it; Dispose stops whichever server
    /// ended up here.
    /// </summary>
    Cloud.Server server;

    public LibraryCallsTests(CloudFixture fixture)
    {
        this.fixture = fixture;
    }

    public void Dispose() => server?.Stop();

    /// <summary>
    /// The client name separates registrations, so one fact can sign in twice (listener and poster)
    /// against the same server.
    /// </summary>
    TalmenexAPI SignIn(string client = "lib-test")
    {
        // Because of ??=, a server already stored in the field is reused, which is how the
        // live-events fact gets its own device list.
        server ??= fixture.StartServer();
        string url = "http://127.0.0.1:" + server.Port;
        var api = new TalmenexAPI(url + "/rest", "ws://127.0.0.1:" + server.WsPort + "/ws", url + "/data", url + "/push", CloudContext.FIRE);
        var (header, _) = api.InitAPI(USER, PASSWORD, client, "test client", "info", "FAStudio", "1.0", "mono");
        // ReplyHeader is used as a bool here, and ErrMsg becomes the failure message.
        Assert.True(header, header.ErrMsg);
        return api;
    }

    [Fact]
    public void SessionAndAccount()
    {
        var api = SignIn();
        var user = api.GetUserInfo().Item2;
        Assert.Equal(USER, user.Username);
        user.Firstname = "Ada";
        Assert.True(api.SetUserInfo(user));
        Assert.Equal("Ada", api.GetUserInfo().Item2.Firstname);
        Assert.Equal("test client", api.GetUserRegisteredClients().Item2.Single().ClientName);
        // The privacy value 2 matches the revision that GetPrivacyRevision returns in the devices
        // fact.
        Assert.Equal(2, api.GetAPIVersion().Item2.privacy);

        string jwt = api.AuthenticateUser(USER, PASSWORD).Item2;
        Assert.Equal("Ada", api.AuthenticateToken(jwt).Item2.Firstname);

        // unbound from the device, the user binds again with a one-time password
        Assert.True(api.UnbindUser(DEVICE));
        // The serial is the one that DEVICE is given in the device spec, and hasUsers is false
        // because the only user was just unbound.
        var (bh, hasUsers) = api.BindOTPImmediate("00A1B2C3", api.CreateOTP().Item2.OTP);
        Assert.True(bh, bh.ErrMsg);
        Assert.False(hasUsers);

        var documents = api.GetDocuments().Item2;
        Assert.Equal(2, documents.Length);
        // Accepting the first of the two documents leaves only the second pending, which the next
        // line checks by id.
        Assert.True(api.AcceptDocuments(new[] { documents[0].Id }));
        Assert.Equal(documents[1].Id, api.GetDocuments().Item2.Single().Id);
    }

    [Fact]
    public void CustomersCalendarSoundsAndAvatars()
    {
        var api = SignIn();
        var (ch, id) = api.SetCustomer(new Customer { Firstname = "Mario", Email = "mario@example.com" });
        Assert.True(ch, ch.ErrMsg);
        Assert.Equal("Mario", api.GetCustomers(id).Item2.Single().Firstname);
        Assert.True(api.SetCustomerDevice(DEVICE, id));
        Assert.True(api.SetAvatar(new MemoryStream(new byte[] { 0xFF, 0xD8, 1, 2 }), id).Item1);
        Assert.NotNull(api.GetCustomers(id).Item2.Single().AvatarTimestamp);
        Assert.True(api.DeleteAvatar(id));
        Assert.True(api.DeleteCustomer(id));
        // GetCustomers with no id lists every customer, so an empty result shows the deleted one
        // was the only customer.
        Assert.Empty(api.GetCustomers().Item2);

        var start = DateTime.UtcNow.AddDays(1);
        var (eh, eventId) = api.SetCalendarEvent(new CalendarEvent { Title = "Yearly check", StartDate = start, EndDate = start.AddHours(2), DeviceId = DEVICE });
        Assert.True(eh, eh.ErrMsg);
        // The window runs from now until a day after the event's start, and the test expects the
        // lowercase filter to match the event's title.
        Assert.Equal(eventId, api.GetCalendarEvents(DateTime.UtcNow, start.AddDays(1), "yearly").Item2.Single().CalendarEventId);
        Assert.True(api.DeleteCalendarEvent(eventId));
        Assert.Empty(api.GetCalendarEvents().Item2);

        Assert.True(api.SetSoundPrefs(new[] { new SoundPref { Sound = "bell", Device = DEVICE, Type = "alarm" } }));
        Assert.Equal("bell", api.GetSoundPrefs().Item2.Single().Sound);
    }

    [Fact]
    public void DevicesInstallationsSimsAndImeis()
    {
        var api = SignIn();
        // Assert.Equal compares the sequences in order, so the device order is part of the
        // expectation.
        Assert.Equal(new[] { DEVICE, DEAD }, api.GetDevices().Item2.Select(d => d.Id));
        var (xh, systems) = api.Fire_GetDevicesExtended(FireDeviceFilter.INFO_DEVICE);
        Assert.True(xh, xh.ErrMsg);
        Assert.True(systems.Single(d => d.Id == DEVICE).IsOnline);
        Assert.Equal(2, api.GetPrivacyRevision().Item2);
        var (fh, fsd) = api.GetFSD(DEVICE);
        Assert.True(fh, fh.ErrMsg);
        Assert.Equal("1.3.0.5", fsd.FwVersion);
        Assert.True(fsd.LANConnected);

        // The new name is read back through GetInstallation rather than GetDevices.
        Assert.True(api.SetDeviceInfo(DEVICE, "Lab 2", address: "Via Roma 1, Biella", latitude: 45.56f, longitude: 8.05f));
        Assert.Equal("Lab 2", api.GetInstallation().Item2.FSD.Single(d => d.Id == DEVICE).Name);
        Assert.Equal(USER, api.GetDeviceUsers(DEVICE).Item2.Single().Email);

        // Before RegisterImei the SIM's IMEI is not marked as valid; after both calls the same SIM
        // reports ImeiOk and an ACCEPTED contract.
        var sim = api.SimList().Item2.Single(s => s.Device_Id == DEVICE);
        Assert.False(sim.ImeiOk);
        Assert.True(api.RegisterImei(sim.Imei));
        Assert.True(api.SimAcceptContract(sim.Iccid));
        sim = api.SimList().Item2.Single(s => s.Device_Id == DEVICE);
        Assert.True(sim.ImeiOk);
        Assert.Equal("ACCEPTED", sim.ContractState);
    }

    [Fact]
    public void StorageKeepsFilesAndFolders()
    {
        var api = SignIn();
        Assert.True(api.NewDirectory("/plants"));
        var (sh, id) = api.SaveConfiguration(new MemoryStream(Encoding.ASCII.GetBytes("config")), "lab.cfg", "first", "/plants");
        Assert.True(sh, sh.ErrMsg);
        Assert.Equal(id, api.ListConfigurations("/plants").Item2.Single().Id);
        Assert.Equal(new[] { "plants" }, api.ListConfigurationsFSInfo("/").Item2.Directories);
        // The quota counts stored bytes: the ASCII text "config" is 6 bytes.
        Assert.Equal(6u, api.GetConfigurationQuotaUsage().Item2.QuotaUsed);

        // The new name is given without a path, and the folder is later deleted by its new path
        // "/sites".
        Assert.True(api.RenameDirectory("/plants", "sites"));
        // Passing null for the info leaves it as "first", as the tuple check below shows.
        Assert.True(api.RenameConfiguration(id, "lab2.cfg", null));
        Assert.True(api.MoveConfiguration(id, "/"));
        var head = api.GetConfigurationInfo(id).Item2;
        Assert.Equal(("/", "lab2.cfg", "first"), (head.Path, head.Name, head.Info));
        Assert.True(api.DeleteDirectory("/sites"));
        Assert.True(api.DeleteConfiguration(id));
        Assert.Empty(api.ListConfigurations().Item2);

        var (fh, file) = api.SaveFile(new MemoryStream(new byte[10]), "notes.txt", "", "/");
        Assert.True(fh, fh.ErrMsg);
        Assert.Equal("notes.txt", api.ListFilesFSInfo("/").Item2.Files.Single().Name);
        Assert.True(api.DeleteFile(file));
        // Once the 10-byte file is deleted, file quota usage returns to 0.
        Assert.Equal(0u, api.GetFileQuotaUsage().Item2.QuotaUsed);
    }

    [Fact]
    public void DeviceFtpKeepsAFolderTree()
    {
        var api = SignIn();
        Assert.True(api.FtpMakeDir(DEVICE, "/logs").Item2);
        Assert.True(api.FtpRename(DEVICE, "/logs", "/old").Item2);
        var entry = api.FtpListDir(DEVICE, "/").Item2.Single();
        Assert.Equal(("old", FTPObjectType.DIRECTORY), (entry.Name, entry.Type));
        // A successful shell mkdir produces empty output, and ls then prints each entry followed
        // by CRLF.
        Assert.Equal("", api.FtpShellCmd(DEVICE, "mkdir /old/2026").Item2);
        Assert.Equal("2026\r\n", api.FtpShellCmd(DEVICE, "ls /old").Item2);
    }

    [Fact]
    public void PushAndNotifications()
    {
        var api = SignIn();
        Assert.True(api.ActivatePush("push-token-2", DeviceType.IOS));
        Assert.True(api.TestPush("Test", "hello"));
        Assert.Equal("Test", api.GetUserNotifications(DeviceType.IOS).notes.Single().Title);
        Assert.True(api.SetUserNotificationRead(DeviceType.IOS));
        var counters = api.GetUserNotificationCounters().counters;
        // Marking the iOS notes as read zeroes only the iOS counter, while the Android counter
        // stays at 1.
        Assert.Equal((1, 0), (counters.AndroidCounter, counters.iOSCounter));
        Assert.Empty(api.GetUserNotifications(DeviceType.IOS).notes);
        Assert.True(api.ResetPushBadge());
        Assert.True(api.DeactivatePush("push-token-2", DeviceType.IOS));

        var settings = api.GetNotificationSettings().settings;
        Assert.True(settings.Alarm);
        settings.Test = false;
        Assert.True(api.SetNotificationSettings(settings));
        Assert.False(api.GetNotificationSettings().settings.Test);
    }

    [Fact]
    public void LiveEventsArriveOverTheWebSocket()
    {
        // a third device whose port the test closes, so that its status changes
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // Port 0 lets the server pick free ports. Device 9 points at the probe's port, and DEVICE
        // points at the fixture's device port. Because the server is stored in the field, SignIn
        // reuses it and Dispose stops it.
        server = Cloud.Server.Start(new[] { "--port", "0", "--user", USER + ":" + PASSWORD,
            "--device", DEVICE + ",Lab FA100,00A1B2C3,127.0.0.1:" + fixture.DevicePort, "--device", "9,Probe,00000009,127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port });
        var listener = SignIn("listener");
        // Frames arrive on the WebSocket's thread, and the collection hands them to the test
        // thread through TryTake with a timeout.
        var frames = new BlockingCollection<WSResponse>();
        listener.OnWSResponse += frames.Add;
        bool dropped = false;
        listener.OnWSAbruptDisconnection += () => dropped = true;
        Assert.True(listener.WSOpenConnection().GetAwaiter().GetResult());

        var poster = SignIn("poster");
        // The post from one session must reach the other session's socket as a USER event.
        Assert.True(poster.PostWSMessage("notification-to-all", new { Title = "Drill", Image = Convert.ToBase64String(new byte[] { 1, 2 }) }));
        Assert.True(frames.TryTake(out WSResponse posted, 5000));
        Assert.Equal((WSResponseType.EVENT, WSDataType.USER), (posted.Type, posted.Data.Type));
        Assert.Contains("Drill", posted.Data.Data);
        Assert.True(poster.CreateCustomDeviceEvent(DEVICE, EventType.TRAINING, "Drill done"));
        Assert.True(frames.TryTake(out WSResponse created, 5000));
        Assert.Equal((WSResponseType.EVENT, WSDataType.STD, DEVICE, "Drill done"), (created.Type, created.Data.Type, created.Data.Device_Id, created.Data.Info));
        var note = listener.GetUserNotifications(DeviceType.ANDROID).notes.Single();
        // The posted image round-trips: the notification stores it, and GetUserNotificationImage
        // returns the same bytes as base64.
        Assert.Equal(new byte[] { 1, 2 }, Convert.FromBase64String(listener.GetUserNotificationImage(note.Id).image.Image));

        Thread.Sleep(1500);
        // Closing the probe's listener is what changes device 9's status; the next frame must be a
        // NET alert for device 9 with Connection 1.
        probe.Stop();
        Assert.True(frames.TryTake(out WSResponse alert, 5000));
        Assert.Equal((WSResponseType.ALERT, WSDataType.NET, 9UL, 1), (alert.Type, alert.Data.Type, alert.Data.Device_Id, alert.Data.Connection));

        server.Stop();
        // Polls for up to 50 × 100 ms = 5 s for the abrupt-disconnection handler to run after the
        // server stops.
        for (int i = 0; i < 50 && !dropped; i++)
            Thread.Sleep(100);
        Assert.True(dropped);
    }

    /// <summary>
    /// Asserts success first, then copies the whole reply stream into a byte array so that it can
    /// be compared with the uploaded content.
    /// </summary>
    static byte[] Content((ReplyHeader header, Stream stream) reply)
    {
        Assert.True(reply.header, reply.header.ErrMsg);
        var read = new MemoryStream();
        reply.stream.CopyTo(read);
        return read.ToArray();
    }

    [Fact]
    public void BinaryReplyIsReadAsTheStream()
    {
        var api = SignIn();
        var image = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0x10, 0x80, 0x81 };
        Assert.True(api.SetAvatar(new MemoryStream(image)).Item1);
        // The FULL avatar must come back byte for byte as uploaded.
        Assert.Equal(image, Content(api.GetAvatar(ImageType.FULL)));
    }

    [Fact]
    public void DataUrlIsDownloaded()
    {
        var api = SignIn();
        // The cast wraps past 255, so the bytes run 0..255 and then 0..43 (i = 256 gives 0, i =
        // 299 gives 43).
        var content = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
        ulong id = api.SaveFile(new MemoryStream(content), "log.bin", "", "/").Item2;
        Assert.Equal(content, Content(api.GetFile(id)));
    }

    [Fact]
    public void ErrorReplyIsReportedWithoutData()
    {
        var api = SignIn();
        string logged = null;
        api.OnAPIError += m => logged = m;
        // Id 99 names no customer, so the reply carries BADPARAMETER with null data, and
        // OnAPIError receives a message naming the call and the code.
        var (header, customers) = api.GetCustomers(99);
        Assert.Equal(ErrorCode.BADPARAMETER, header.StatusCode);
        Assert.Null(customers);
        Assert.Contains("GetCustomers/BADPARAMETER", logged);
    }

    /// <summary>
    /// Discards every posted callback, so any continuation that waits to resume on this context
    /// would never run.
    /// </summary>
    sealed class BusyThreadContext : SynchronizationContext
    {
        // like a UI thread blocked in a call: what is posted to it does not run
        public override void Post(SendOrPostCallback d, object state) { }
    }

    [Fact]
    public void BlockingCallReturnsOnASingleThreadedContext()
    {
        var api = SignIn();
        ReplyHeader accepted = default;
        // AcceptDocuments runs on a thread whose context swallows posts; if its internal wait
        // resumed on that context, the thread would hang, and Join's 10 s bound would fail the
        // fact.
        var caller = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new BusyThreadContext());
            accepted = api.AcceptDocuments(new ulong[0]);
        }) { IsBackground = true };
        caller.Start();
        Assert.True(caller.Join(10000));
        Assert.True(accepted, accepted.ErrMsg);
    }

    [Fact]
    public void ShortTimeoutCancelsOnlyItsOwnRequest()
    {
        // The listener is started but never answers, so requests to it stay pending until their
        // own timeouts cancel them.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
        var api = new TalmenexAPI(url, url, url, url, CloudContext.FIRE);
        // The two requests share one client but carry different timeouts: the 0.2 one must fail
        // with a cancellation, while the 10 one is still pending half a second later.
        var longer = api.HttpRequestAsync(url, HttpMethod.Get, alternativeTimeout: 10);
        var shorter = api.HttpRequestAsync(url, HttpMethod.Get, alternativeTimeout: 0.2);
        Assert.ThrowsAny<OperationCanceledException>(() => shorter.GetAwaiter().GetResult());
        Thread.Sleep(500);
        Assert.False(longer.IsCompleted);
        // Disposing the API ends the still-pending longer request before the listener stops.
        api.Dispose();
        silent.Stop();
    }
}
