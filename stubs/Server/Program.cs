// Stand-in for the app's content server: `dotnet run --project stubs/Server -- DATA_DIR PORT`.
using System;
using System.Threading;

namespace Server
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2 || !int.TryParse(args[1], out int port))
            {
                Console.Error.WriteLine("usage: Server DATA_DIR PORT");
                return 2;
            }
            var server = new StubServer(args[0], port);
            server.Start();
            Console.WriteLine("listening on " + server.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
