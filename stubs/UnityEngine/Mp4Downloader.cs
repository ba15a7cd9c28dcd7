// Replacement for the Android bridge's downloader com.zalrero.miguutils.Mp4Downloader: DownloadFile fetches the URL
// (to GAME_SERVER, as every request) into PATH.temp on a worker, then moves it to PATH; it reports to the listener
// set by SetDownloadCallbackListener (OnDownloadProgress(path, sofar, total), OnFileDownloadComplete(path),
// OnDownloadError(path)) on the player's main thread. PauseDownLoad/CancelDownLoad stop a transfer; GetSpeed is KB/s.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal static class Mp4Downloader
    {
        internal const string ClassName = "com.zalrero.miguutils.Mp4Downloader";
        private static readonly HttpClient client = new HttpClient();
        private static readonly ConcurrentDictionary<int, CancellationTokenSource> running = new ConcurrentDictionary<int, CancellationTokenSource>();
        private static readonly ConcurrentDictionary<int, int> speeds = new ConcurrentDictionary<int, int>();
        private static AndroidJavaProxy listener;
        private static int lastId;

        internal static object CallStatic(string method, object[] args)
        {
            switch (method)
            {
                case "SetDownloadCallbackListener": listener = args[0] as AndroidJavaProxy; return null;
                case "DownloadFile": return Download((string)args[0], (string)args[1]);
                case "PauseDownLoad":
                case "CancelDownLoad":
                    if (running.TryRemove((int)args[0], out CancellationTokenSource cancel)) cancel.Cancel();
                    return null;
                case "GetSpeed": return speeds.TryGetValue((int)args[0], out int speed) ? speed : 0;
                default: return null;
            }
        }

        private static int Download(string url, string path)
        {
            int id = Interlocked.Increment(ref lastId);
            var cancel = running[id] = new CancellationTokenSource();
            Task.Run(async () =>
            {
                string temp = path + ".temp";
                try
                {
                    using HttpResponseMessage answer = await client.GetAsync(Networking.UnityWebRequest.Target(url), HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                    answer.EnsureSuccessStatusCode();
                    long total = answer.Content.Headers.ContentLength ?? -1, sofar = 0;
                    var clock = System.Diagnostics.Stopwatch.StartNew();
                    using (Stream from = await answer.Content.ReadAsStreamAsync(cancel.Token))
                    using (var to = new FileStream(temp, FileMode.Create))
                    {
                        var buffer = new byte[64 * 1024];
                        for (int n; (n = await from.ReadAsync(buffer, cancel.Token)) > 0;)
                        {
                            await to.WriteAsync(buffer.AsMemory(0, n), cancel.Token);
                            sofar += n;
                            speeds[id] = (int)(sofar / 1024 / Math.Max(clock.Elapsed.TotalSeconds, 0.001));
                            Tell("OnDownloadProgress", path, (int)sofar, (int)(total < 0 ? sofar : total));
                        }
                    }
                    File.Move(temp, path, true);
                    Tell("OnFileDownloadComplete", path);
                }
                catch (OperationCanceledException) when (cancel.IsCancellationRequested) { }
                catch (Exception)
                {
                    Tell("OnDownloadError", path);
                }
                finally
                {
                    running.TryRemove(id, out _);
                }
            });
            return id;
        }

        private static void Tell(string method, params object[] args)
        {
            AndroidJavaProxy to = listener;
            if (to != null) EngineLoop.Post(() => to.Invoke(method, args));
        }
    }
}
