using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IxvoRa.Class;
using Server;
using UnityEngine;
using WelvoZa.NetWork;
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

        private static bool started;

        /// <summary>
        /// The parts of the program that the area tests rest on, made once, as ApplicationInit.Init and
        /// the launcher start (LormeroWindowsController) make them; the scene objects they find by name.
        /// </summary>
        public static void StartApp()
        {
            foreach (string canvas in new[] { "UICanvas", "HeadCanvas", "DialogCanvas" })
                if (GameObject.Find(canvas) == null) new GameObject(canvas, typeof(RectTransform), typeof(Canvas));
            foreach (Type t in new[] { typeof(MessageCenter), typeof(TimerManager) })
                if (UnityEngine.Object.FindObjectOfType(t) == null) new GameObject(t.Name, t);
            if (started) return;
            started = true;
            ZalteRia.Info.InitSDK(ZalteRia.APPType.VRMarket, MGVRRouter.GetCurrentVREnviroment());
            SingletonSuperMono<SQLManager>.Create();
            SQLManager.Instance.InitSQL();
            SingletonSuperMono<AccountManager>.Create();
            SDKEnvironment.Instance.Init();
            Singleton<BusinessManager>.Instance.Init();
            Singleton<WindowManager>.Instance.Init(ApplicationInit.UIroot);
            StartScene.ToastPrefab(); // the prefab parts Toast.SetText finds, as the start example gives them
            Singleton<FileDownloadManager>.Instance.Init();
            RunUntil(() => SingletonSuperMono<NetWorkManager>.Instance.IsNetConnect);
        }

        public static T Business<T>(BusinessName name) where T : BusinessBase =>
            Singleton<BusinessManager>.Instance.GetBusiness<T>(name);

        /// <summary>Makes the server answer PATH with this body.</summary>
        public static void Serve(string path, string body)
        {
            string file = Path.Combine(ServerDir, path.TrimStart('/') + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, body);
        }

        /// <summary>
        /// As RunUntil, with frames 2 ms apart: for answers that the code's own worker threads bring
        /// in real time while timers tick on frame time.
        /// </summary>
        public static void RunUntilAnswered(Func<bool> condition, int maxFrames = 3000) =>
            RunUntil(() => { System.Threading.Thread.Sleep(2); return condition(); }, maxFrames);

        /// <summary>Runs frames until the condition holds; fails the test when it never does.</summary>
        public static void RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            Assert.True(EngineLoop.RunUntil(condition, maxFrames), "condition not reached within " + maxFrames + " frames");
        }
    }
}
