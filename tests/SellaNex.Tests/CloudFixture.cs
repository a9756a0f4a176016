#if CLOUD_ALIAS
extern alias CloudStub;
using Cloud = CloudStub::Cloud;
#endif
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

/// <summary>
/// Starts the stand-in device (FA100.exe, beside the tests) once per test class; StartServer starts
/// a stand-in cloud server on a free loopback port, with one account and that device as DEVICE.
/// </summary>
public sealed class CloudFixture : IDisposable
{
    public const string USER = "installer@example.com", PASSWORD = "Secret-1";
    public const ulong DEVICE = 7;
    public readonly Process Device;
    public readonly int DevicePort;

    public CloudFixture() : this("")
    {
    }

    /// <summary>The stand-in device with more arguments, e.g. "--detectors 2" (not public: xunit wants one public constructor).</summary>
    internal CloudFixture(string more)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FA100.exe");
        string args = "--port 0 --minutes 10 " + more;
        bool mono = Type.GetType("Mono.Runtime") != null;
        Device = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
            // a line "<detector> <status bit>" raises or clears a fault/alarm in the device
            RedirectStandardInput = true,
        });
        string line = Device.StandardOutput.ReadLine();
        DevicePort = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
    }

    public Cloud.Server StartServer(double ttlSeconds = 3600)
    {
        return Cloud.Server.Start(new[] { "--port", "0", "--user", USER + ":" + PASSWORD, "--ttl", ttlSeconds.ToString(CultureInfo.InvariantCulture),
            "--device", DEVICE + ",Lab FA100,00A1B2C3,127.0.0.1:" + DevicePort, "--device", "8,Spare FA100,00D4E5F6,127.0.0.1:1" });
    }

    public void Dispose()
    {
        if (!Device.HasExited)
            Device.Kill();
    }
}
