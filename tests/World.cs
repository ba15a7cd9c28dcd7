using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The world the tests run in: GAME_DATA in a temp folder, and the content server stand-in
    /// started in-process with GAME_SERVER pointing at it. The engine's player loop runs frames.
    /// </summary>
    public static class World
    {
        public static readonly string DataDir;
        public static readonly string ServerDir;
        public static readonly StubServer Server;

        static World()
        {
            string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            DataDir = Directory.CreateDirectory(Path.Combine(root, "data")).FullName;
            ServerDir = Directory.CreateDirectory(Path.Combine(root, "server")).FullName;
            Environment.SetEnvironmentVariable("GAME_DATA", DataDir);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new StubServer(ServerDir, port);
            Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        }

        /// <summary>Makes the server answer PATH with this body.</summary>
        public static void Serve(string path, string body)
        {
            string file = Path.Combine(ServerDir, path.TrimStart('/') + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, body);
        }

        /// <summary>Runs frames until the condition holds; fails the test when it never does.</summary>
        public static void RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            Assert.True(EngineLoop.RunUntil(condition, maxFrames), "condition not reached within " + maxFrames + " frames");
        }
    }
}
