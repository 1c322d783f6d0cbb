// Stand-in for the Renraro server: serves SOAP ExecuteQuery (EC API and PQL) and the image and file services on 127.0.0.1.
// Usage: RenraroServer [port (8099)] [data file (stubs/data/renraro.xml)]
using System;
using System.IO;
using System.Threading;

namespace RenraroServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
            string dataPath = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine("stubs", "data", "renraro.xml"));
            using (var server = new RenraroStandIn(port, dataPath))
            {
                Console.WriteLine($"Renraro stand-in listening on {server.BaseUrl} with data {dataPath}");
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
                stop.Wait();
            }
        }
    }
}
