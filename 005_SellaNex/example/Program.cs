using System;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using SellaNex;
using SellaNex.Data;

// Signs in to a cloud API server (the stand-in in stubs/Cloud) and makes one call of each purpose
// of the library, printing what came back.
// Arguments: server URL (http://127.0.0.1:8780), WebSocket URL (ws://127.0.0.1:8781/ws), user, password,
// device id (1).
class Program
{
    static void Show(string purpose, ReplyHeader header, object data = null)
    {
        Console.WriteLine(purpose + ": " + header.StatusCode + (header ? "" : " (" + header.ErrMsg + ")")
            + (data == null ? "" : " " + JsonConvert.SerializeObject(data)));
    }

    static string Read(Stream s)
    {
        if (s == null)
            return null;
        var bytes = new MemoryStream();
        s.CopyTo(bytes);
        return bytes.Length + " bytes";
    }

    static int Main(string[] args)
    {
        string url = args.Length > 0 ? args[0].TrimEnd('/') : "http://127.0.0.1:8780";
        string ws = args.Length > 1 ? args[1] : "ws://127.0.0.1:8781/ws";
        string user = args.Length > 2 ? args[2] : "installer@example.com", password = args.Length > 3 ? args[3] : "Secret-1";
        ulong device = args.Length > 4 ? ulong.Parse(args[4]) : 1;
        var api = new TalmenexAPI(url + "/rest", ws, url + "/data", url + "/push", CloudContext.FIRE, name: "SellaNex example");
        var listener = new TalmenexAPI(url + "/rest", ws, url + "/data", url + "/push", CloudContext.FIRE, name: "SellaNex example");
        var (signIn, registration) = api.InitAPI(user, password, "sellanex-example", "example", Environment.MachineName, "SellaNexExample", "1.0", Environment.OSVersion.Platform.ToString());
        Show("Sign in", signIn, registration.Token == null ? null : "token " + registration.Token.Substring(0, 6) + "...");
        if (!signIn)
            return 1;

        // 12. live events: a second client of the same user listens to what the calls below post
        listener.InitAPI(user, password, "sellanex-example-listener", "example listener", Environment.MachineName, "SellaNexExample", "1.0", Environment.OSVersion.Platform.ToString());
        listener.OnWSResponse += r => Console.WriteLine("  live " + r.Type + ": " + r.Data.Type + " " + r.Data.Category + " device " + r.Data.Device_Id + " " + r.Data.Data);
        Console.WriteLine("12. WSOpenConnection: " + listener.WSOpenConnection().GetAwaiter().GetResult());

        // 1. session and account
        var (uh, info) = api.GetUserInfo();
        Show("1. GetUserInfo", uh, new { info?.Username, info?.Privacy });
        // 2. customers, calendar, sound preferences, avatars
        var (ch, customer) = api.SetCustomer(new Customer { Firstname = "Mario", Lastname = "Rossi", Email = "mario.rossi@example.com" });
        Show("2. SetCustomer", ch, customer);
        // 3. devices and installations
        var (fh, fsd) = api.GetFSD(device);
        Show("3. GetFSD", fh, fsd == null ? null : new { fsd.Name, fsd.SerialNumber, fsd.FwVersion, fsd.IsOnline });
        // 4. cloud storage
        var (sh, file) = api.SaveFile(new MemoryStream(Encoding.UTF8.GetBytes("plant notes")), "notes.txt", "example", "/");
        Show("4. SaveFile", sh, file);
        var (gh, content) = api.GetFile(file);
        Show("4. GetFile", gh, Read(content));
        // 5. device FTP
        var (mh, made) = api.FtpMakeDir(device, "/example");
        Show("5. FtpMakeDir", mh, made);
        var (lh, entries) = api.FtpListDir(device, "/");
        Show("5. FtpListDir", lh, entries);
        // 6. push and notifications
        Show("6. ActivatePush", api.ActivatePush("example-push-token", DeviceType.ANDROID));
        Show("6. TestPush", api.TestPush("Example", "a test notification"));
        var (nh, counters) = api.GetUserNotificationCounters();
        Show("6. GetUserNotificationCounters", nh, counters);

        // 7. fire system events and commands: the device's event log taken in by a poll
        Show("7. RequestPoll", api.Fire_RequestPoll(device, PollType.STATUS_UPDATE));
        var (eh, events) = api.GetFireDeviceEvents(device, false, reverse: true, limit: 1);
        Show("7. GetFireDeviceEvents", eh, events?.Length > 0 ? events[0].EventDate + " " + events[0].Description : null);
        // 8. fire audio
        var (ah, zones) = api.FireAudioZonesToEmergency(device, null, EmergencyLevel.EVACUATION, new uint[] { 1, 2 });
        Show("8. FireAudioZonesToEmergency", ah, zones);
        // 9. reports and documents
        Show("9. RequestReport", api.RequestReport(device));
        var (rh, report) = api.GetMaintenanceReport(device, FileType.PDF);
        Show("9. GetMaintenanceReport", rh, Read(report));
        // 10. FA100 over REST
        var (th, status) = api.FA100ReadStatus(device);
        Show("10. FA100ReadStatus", th, status?.Detectors);
        // 11. video: the device's LCD as a picture
        var (vh, snapshot) = api.RequestSnapshot(device);
        Show("11. RequestSnapshot", vh, Read(snapshot));

        // 12. live events: a message posted to all, received on the WebSocket opened above
        Show("12. PostWSMessage", api.PostWSMessage("intrusion-to-all", new { Text = "hello from the example" }));
        Thread.Sleep(1000);
        listener.WSCloseConnection().GetAwaiter().GetResult();
        listener.UnregisterClient();
        Show("Sign out", api.UnregisterClient());
        return 0;
    }
}
