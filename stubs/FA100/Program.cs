// Stand-in for the FA100 aspirating smoke detector (controller, address 9, with detector heads 1
// and 2): it answers PipeStudio's SerialCommunication with the framing of
// 004_PipeStudio/src/FA100Frame.cs over TCP on 127.0.0.1 only. The USB path is a pty joined to
// the same port by socat. Bounded: a few clients at once, a run time limit, fixed-size rings.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PipeStudio;

namespace FA100
{
    static class Program
    {
        const int MAX_CLIENTS = 8;
        static int clients;

        static int Main(string[] args)
        {
            int port = 3060, scheme = 2, minutes = 480;
            uint serial = 0x00A1B2C3;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--scheme": scheme = int.Parse(args[i + 1]); break;
                    case "--minutes": minutes = int.Parse(args[i + 1]); break;
                    case "--serial": serial = Convert.ToUInt32(args[i + 1], 16); break;
                    case "--detectors": Device.Detectors = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("usage: FA100.exe [--port 3060] [--scheme 1|2] [--minutes 480] [--serial hex] [--detectors 1|2]"); return 2;
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var device = new Device(scheme, serial, (ushort)port);
            Console.WriteLine("FA100 stand-in listening on 127.0.0.1:" + port);
            new Thread(() => { Thread.Sleep(TimeSpan.FromMinutes(minutes)); Environment.Exit(0); }) { IsBackground = true }.Start();
            // A console line "<detector 1|2> <status bit 0-13>" raises or clears that fault/alarm bit.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] w = line.Split(' ');
                    int d, bit;
                    if (w.Length == 2 && int.TryParse(w[0], out d) && int.TryParse(w[1], out bit) && d >= 1 && d <= 2 && bit >= 0 && bit <= 13)
                        device.Raise(d - 1, bit);
                }
            }) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                if (Interlocked.Increment(ref clients) > MAX_CLIENTS)
                {
                    Interlocked.Decrement(ref clients);
                    client.Close();
                    continue;
                }
                new Thread(() => Serve(device, client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(Device device, TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    while (true)
                    {
                        byte address, command;
                        byte[] payload = FA100Frame.Decode(stream, FA100Frame.REQUEST, out address, out command);
                        byte[] reply;
                        byte status = device.Handle(address, command, payload, out reply);
                        byte[] frame = FA100Frame.EncodeReply(address, command, status, reply);
                        stream.Write(frame, 0, frame.Length);
                    }
                }
            }
            catch (Exception) { }
            finally { Interlocked.Decrement(ref clients); }
        }
    }
}
