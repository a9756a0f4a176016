// Stand-in for the cloud API server (the REST, DATA and PUSH endpoints that 005_SellaNex calls): a
// console program serving http://127.0.0.1:PORT/rest, /data and /push from its own state,
// relaying FA100 commands to the stand-in device (stubs/FA100) over TCP.
using System;
using System.Threading;

namespace Cloud
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Server server;
            try
            {
                server = Server.Start(args);
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine("usage: Cloud.exe [--port 8780] [--user name:password]... [--device id,name,serial,host:port]... [--ws-port 0] [--ttl seconds] [--minutes 480]");
                return 2;
            }
            Console.WriteLine("Cloud stand-in listening on http://127.0.0.1:" + server.Port + "/ (rest, data, push), ws://127.0.0.1:" + server.WsPort + "/ws");
            Thread.Sleep(TimeSpan.FromMinutes(server.Minutes));
            server.Stop();
            return 0;
        }
    }
}
