/*
 * Runs the fire calls of the cloud API client against a server started for each test and the
 * device process that the class fixture starts once. Each test begins with SignedIn, which starts
 * the server, keeps it for Dispose to stop, and returns a client logged in with the fixture's
 * account. Most calls return a tuple whose first item is a header that converts to bool, and the
 * asserts print its ErrMsg on failure. WriteLayout puts a pipe tree into the device's memory so
 * the layout and maps tests have something to render.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SellaNex;
using SellaNex.Data;
using Xunit;

/// <summary>
/// The fire purposes of ITalmenexAPI against the stand-in server and device.
/// </summary>
public sealed class FireCallsTests : IClassFixture<CloudFixture>, IDisposable
{
    /// <summary>
    /// The id under which the fixture's server registers the device process it started.
    /// </summary>
    const ulong DEVICE = CloudFixture.DEVICE;
    /// <summary>
    /// The pin the device accepts as the installer pin, as FA100OverRest checks; the operations
    /// below that need a pin pass it.
    /// </summary>
    const string PIN = "111111";
    readonly CloudFixture fixture;
    Cloud.Server server;

    public FireCallsTests(CloudFixture fixture)
    {
        this.fixture = fixture;
    }

    public void Dispose() => server?.Stop();

    TalmenexAPI SignedIn()
    {
        server = fixture.StartServer();
        string url = "http://127.0.0.1:" + server.Port;
        var api = new TalmenexAPI(url + "/rest", "ws://127.0.0.1:1/ws", url + "/data", url + "/push", CloudContext.FIRE, name: "FA Studio");
        // The second item of the sign-in result is not used; only the header's success matters
        // here.
        var (header, _) = api.InitAPI(CloudFixture.USER, CloudFixture.PASSWORD, "FAStudio-fire", "test", "info", "FAStudio", "1.0", "mono");
        Assert.True(header, header.ErrMsg);
        return api;
    }

    /// <summary>
    /// Code page 28591 maps each byte to exactly one char, so markers in binary replies such as
    /// "%PDF" or "PK" can be searched as text.
    /// </summary>
    static string Text(Stream s) => new StreamReader(s, Encoding.GetEncoding(28591)).ReadToEnd();

    /// <summary>
    /// Writes a pipe tree into the device's layout area in a programming session, through the
    /// FA100 calls over REST.
    /// </summary>
    static void WriteLayout(TalmenexAPI api)
    {
        // The tree is JSON with $type entries naming the program's pipe tree types, stored as
        // UTF-16; the layout test later finds its type and item names in the rendered SVG.
        byte[] tree = Encoding.Unicode.GetBytes("{\"$type\":\"PipeStudio.T_PipeTree, PipeStudio\",\"i_name\":\"Plant A\",\"i_pipes\":{\"$type\":\"System.Collections.Generic.List`1[[PipeStudio.T_Pipe, PipeStudio]], mscorlib\",\"$values\":[{\"$type\":\"PipeStudio.T_Pipe, PipeStudio\",\"i_name\":\"Pipe 1\"}]}}");
        var head = new byte[64];
        // The 64-byte header holds only the tree's byte length at offset 20, with the rest left
        // zero; BitConverter's bytes are reversed, which gives big-endian order on a little-endian
        // host.
        BitConverter.GetBytes(tree.Length).Reverse().ToArray().CopyTo(head, 20);
        // Memory writes are made inside a programming session that is opened and closed with the
        // pin.
        Assert.Equal(FSD_OperationResponseStatus.OK, api.FA100PerformOperation(DEVICE, FSD_Operation.PROGRAMMING_START, PIN).Item2);
        // The tree goes 0x40 bytes after the header's address, right behind the 64 header bytes.
        foreach (var (address, data) in new[] { (0x80198000u, head), (0x80198040u, tree) })
        {
            // The write payload is the 4-byte address, then a 2-byte length, then the data, with
            // each number in BitConverter's host byte order.
            var (h, reply) = api.FA100SendCommand(DEVICE, FSD_Address.CPU, FSD_CommandType.WRITE_MEMORY,
                BitConverter.GetBytes(address).Concat(BitConverter.GetBytes((ushort)data.Length)).Concat(data).ToArray());
            Assert.True(h, h.ErrMsg);
            // The test requires the first reply byte to be zero for each write.
            Assert.Equal(0, reply[0]);
        }
        Assert.Equal(FSD_OperationResponseStatus.OK, api.FA100PerformOperation(DEVICE, FSD_Operation.PROGRAMMING_END, PIN).Item2);
    }

    [Fact]
    public void FireEventsNotesCountersAndCommands()
    {
        var api = SignedIn();
        // A status poll leads the device to report events, among them a system restart dated
        // before now.
        Assert.True(api.Fire_RequestPoll(DEVICE, PollType.STATUS_UPDATE));
        var (eh, polled) = api.GetFireDeviceEvents(DEVICE, false, limit: 1000);
        Assert.True(eh, eh.ErrMsg);
        Assert.Contains(polled, e => e.Type == "EV_SYSTEM_RESTART" && e.EventDate < DateTime.Now);

        Assert.True(api.CreateCustomDeviceEvent(DEVICE, EventType.CUSTOM, "Smoke test floor 2", "all heads checked"));
        // Reverse order with a limit of 1 gives the newest event, which is the custom event just
        // created.
        FireDeviceEvent custom = api.GetFireDeviceEvents(DEVICE, false, reverse: true, limit: 1).Item2.Single();
        Assert.Equal("Smoke test floor 2", custom.Description);
        Assert.True(custom.HasNotes);
        Assert.Equal("all heads checked", api.GetDeviceEventNotes_WithULID(custom.Id).Item2.Single().Note);
        // The two note calls differ only in text and flag; the returned count is 1 with the flag
        // true and 0 with it false.
        Assert.Equal(1u, api.AddDeviceEventNote_WithULID(DEVICE, "signed off", true, new[] { custom.Id }).Item2);
        Assert.Equal(0u, api.AddDeviceEventNote_WithULID(DEVICE, "again", false, new[] { custom.Id }).Item2);
        // Reading from a start id leaves out the event with that id.
        Assert.DoesNotContain(api.GetFireDeviceEvents_WithULIDStartId(DEVICE, false, startId: polled[0].Id).Item2, e => e.Id == polled[0].Id);

        // an excluded zone is an active disablement
        Assert.True(api.FireSetObjectStatus(DEVICE, 0, FireItem.ZONE, 3, FireObjectOperation.EXCLUSION, FireObjectValue.EXCLUDE).Item2);
        Assert.Equal(1u, api.CountActiveEvents(new[] { DEVICE }).Item2.Disable);
        Assert.True(api.FireSaveEvent(DEVICE, SaveEventType.RESET).Item2);
        Assert.True(api.FireSetCoil(DEVICE, 2));

        // Before the reset, the device's cloud counter is zero; after ResetCounters, the alarm,
        // fault and test counters together add up to zero.
        Assert.True(api.Fire_CountNewDeviceEvents(DEVICE).Item2.Single().CloudCounter == 0);
        Assert.True(api.ResetCounters(DEVICE));
        var (ch, counters) = api.Fire_CountNewEvents();
        Assert.True(ch, ch.ErrMsg);
        Assert.Equal(0u, counters.AlarmCounter + counters.FaultCounter + counters.TestCounter);

        var (ph, point) = api.FireReadPointRealTime(DEVICE, 0, 1);
        Assert.True(ph, ph.ErrMsg);
        Assert.True(point.PAV > 0);
    }

    [Fact]
    public void FireAudioSettingsZonesAndStipaTests()
    {
        var api = SignedIn();
        var wh = api.FireWriteAudioSettings(DEVICE, 0, FireItem.AUDIO_AMP, 2, AudioSettingsType.EMERGENCY, 80, 1, 2, 3, localAudio: true);
        Assert.True(wh, wh.ErrMsg);
        // Assigns audio channels 1 and 2 to amplifier 2, which the read below returns as its
        // zones, together with volume 80 and the local audio flags.
        Assert.True(api.FireAudioChannelRequest(DEVICE, 0, 2, new uint[] { 1, 2 }, ACROperation.SET).done);
        var (rh, settings) = api.FireReadAudioSettings(DEVICE, 0, FireItem.AUDIO_AMP, 2, AudioSettingsType.EMERGENCY);
        Assert.True(rh, rh.ErrMsg);
        Assert.Equal(80, settings.Settings.Volume);
        Assert.Equal(new[] { 1, 2 }, settings.Zones);
        Assert.True(settings.LocalEnabled && settings.LocalConfigured);

        Assert.True(api.FireSetAudioObjectStatus(DEVICE, FireItem.AUDIO_ZONE, 4, FireObjectOperation.EXCLUSION, FireObjectValue.EXCLUDE).Item2);
        // The first call puts zone 1 at evacuation, so the second call, for zones 1 and 2, reports
        // zone 1 as already at that level and zone 2 as OK; results are compared by name.
        Assert.True(api.FireAudioZonesToEmergency(DEVICE, null, EmergencyLevel.EVACUATION, new uint[] { 1 }).retVal);
        var (zh, result) = api.FireAudioZonesToEmergency(DEVICE, null, EmergencyLevel.EVACUATION, new uint[] { 1, 2 });
        Assert.True(zh, zh.ErrMsg);
        Assert.Equal(new[] { EmergencyResult.ALREADY_AT_LEVEL, EmergencyResult.OK }.Select(r => r.ToString()), new uint[] { 1, 2 }.Select(z => result[z].ToString()));
        Assert.True(api.FireReadAmpDiagnostics(DEVICE, 0, 2).ampDiagnostics.BoosterCurrent > 40);
        Assert.True(api.FireAudioEvacStipa(DEVICE, 0, 2, new uint[] { 1 }).done);

        var record = new StipaRecord { AudioZoneId = 1, Name = "Hall", StipaIndex = 0.62f, CreationDate = DateTime.Now };
        var (ch, ids) = api.CreateStipaTest(DEVICE, new[] { record });
        Assert.True(ch, ch.ErrMsg);
        StipaRecord stored = api.GetStipaTests(DEVICE, false).records.Single();
        Assert.Equal((ids[0], "Hall", 0.62f, false), (stored.Id, stored.Name, stored.StipaIndex, stored.Readonly));
        // Id 999 is not a stored test, so the delete reports it as invalid while still removing
        // the real one, leaving the list empty.
        Assert.Equal(new[] { 999 }, api.DeleteStipaTests(new[] { ids[0], 999ul }).result.Invalid);
        Assert.Empty(api.GetStipaTests(DEVICE, false).records);
    }

    [Fact]
    public void ReportsTemplatesAndCheckLists()
    {
        var api = SignedIn();
        Assert.True(api.RequestReport(DEVICE));
        // The PDF report must start with the "%PDF" marker, and the XLS report must carry
        // per-detector text.
        Assert.StartsWith("%PDF", Text(api.GetMaintenanceReport(DEVICE, FileType.PDF).report));
        Assert.Contains("Detector 1 ScvPercent", Text(api.GetMaintenanceReport(DEVICE, FileType.XLS).report));

        var (ch, id) = api.CreateTestReport(DEVICE, "{\"Detector1\":{\"Smoke\":12}}", "Commissioning A", "first start", ReportType.FA100_COMMISSIONING, DateTime.Now);
        Assert.True(ch, ch.ErrMsg);
        GenericReport listed = api.GetTestReports(DEVICE).Item2.Single();
        Assert.Equal((id, ReportType.FA100_COMMISSIONING), (listed.Id, listed.ReportType));
        // The report's JSON data is stored and read back as nested entries, so Detector1's Smoke
        // value comes back as 12.
        Assert.Equal(12, (int)api.GetTestReport(id).report.Data["Detector1"]["Smoke"]);
        Assert.Contains("Commissioning A", Text(api.PrintTestReport(id).report));
        Assert.True(api.DeleteTestReport(id));

        var (th, templates) = api.ListFireDocTemplates_WithPath();
        Assert.True(th, th.ErrMsg);
        // Templates are grouped by folder; the path joins the folder with the first template name
        // that starts with MAINTENANCE.
        string path = "FA100/" + templates["FA100"].First(t => t.StartsWith("MAINTENANCE"));
        Assert.Contains("FA100 MAINTENANCE report", Text(api.GetFireDocTemplate_WithPath(path).template));

        // A checklist is uploaded as a stream with a file name; the download must return the same
        // bytes, including 250, which is above the ASCII range.
        var (uh, listId) = api.UploadDeviceCheckList(DEVICE, DateTime.Now.AddDays(-7), DateTime.Now, "Weekly", new[] { ((Stream)new MemoryStream(new byte[] { 1, 2, 250 }), "week.bin") });
        Assert.True(uh, uh.ErrMsg);
        Assert.Equal("Weekly", api.ListDeviceCheckLists(DEVICE, TestReportTypes.FA100).Item2.Single(l => l.Id == listId).Description);
        var content = new MemoryStream();
        api.GetDeviceCheckList(listId).content.CopyTo(content);
        Assert.Equal(new byte[] { 1, 2, 250 }, content.ToArray());
    }

    [Fact]
    public void FA100OverRest()
    {
        var api = SignedIn();
        // Verifying the pin tells the installer pin apart from a wrong one.
        Assert.Equal(FSD_OperationResponseStatus.INSTALLER_PIN_OK, api.FA100PerformOperation(DEVICE, FSD_Operation.VERIFY_PIN, PIN).Item2);
        Assert.Equal(FSD_OperationResponseStatus.INVALID_PIN, api.FA100PerformOperation(DEVICE, FSD_Operation.VERIFY_PIN, "999999").Item2);

        Assert.True(api.FA100SetFanSpeed(DEVICE, 3000));
        var (sh, status) = api.FA100ReadStatus(DEVICE);
        Assert.True(sh, sh.ErrMsg);
        Assert.Equal(3000, status.FanRPM);
        // Detector 0 reports airflow above 10, while detector 1 reports none.
        Assert.True(status.Detectors[0].Flow > 10 && status.Detectors[1].Flow == 0);

        var (rh, config) = api.FA100ReadConfiguration(DEVICE);
        Assert.True(rh, rh.ErrMsg);
        // Writing the configuration back with the flag true and then false must leave what is read
        // back unchanged.
        Assert.True(api.FA100WriteConfiguration(DEVICE, config, PIN, true));
        Assert.True(api.FA100WriteConfiguration(DEVICE, config, PIN, false));
        Assert.Equal(config, api.FA100ReadConfiguration(DEVICE).Item2);

        WriteLayout(api);
        var (lh, layout) = api.FA100GetLayout(DEVICE);
        Assert.True(lh, lh.ErrMsg);
        string svg = Text(layout);
        // The device renders the tree written by WriteLayout as SVG, naming each item's type
        // followed by its name.
        Assert.Contains("T_PipeTree Plant A", svg);
        Assert.Contains("T_Pipe Pipe 1", svg);

        // Binds point DEVICE * 100 + 1, which is 701 for device 7, to point 200; while bound,
        // point 200 can be read in real time, and deleteBindings then removes the same pair.
        Assert.True(api.FA100BindPoints(new[] { new[] { DEVICE * 100 + 1, 200ul } }));
        Assert.True(api.FireReadPointRealTime(DEVICE, 0, 200).Item1);
        Assert.True(api.FA100BindPoints(deleteBindings: new[] { new[] { DEVICE * 100 + 1, 200ul } }));
    }

    [Fact]
    public void VideoMapsAndSnapshot()
    {
        var api = SignedIn();
        WriteLayout(api);
        var (mh, maps) = api.GetDeviceMaps(DEVICE);
        Assert.True(mh, mh.ErrMsg);
        // The maps come as a zip, which starts with "PK" and names layout.svg in its listing; the
        // layout must be written first.
        string zip = Text(maps);
        Assert.StartsWith("PK", zip);
        Assert.Contains("layout.svg", zip);

        var (sh, snapshot) = api.RequestSnapshot(DEVICE);
        Assert.True(sh, sh.ErrMsg);
        var bmp = new MemoryStream();
        snapshot.CopyTo(bmp);
        Assert.Equal((byte)'B', bmp.ToArray()[0]);
        // The snapshot is a bitmap starting with 'B', and its total length must equal 62 + 1536
        // bytes.
        Assert.Equal(62 + 1536, bmp.Length);
    }
}
