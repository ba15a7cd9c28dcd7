// Stand-in for the Unity engine: scenes. Scenes are not written: loading one makes a new, empty scene
// (a single load first destroys the root objects not kept by DontDestroyOnLoad), unloading one destroys
// its root objects, and the sceneLoaded/sceneUnloaded/activeSceneChanged events are raised. The async
// forms do their work at the start of the next frame, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }
    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    // The scene list of the build settings, by build index (the start scene first). A scene loaded by a
    // name not in the list has build index -1.
    public static class SceneBuildSettings
    {
        public static readonly List<string> Scenes = new List<string> { "SplashScene" };
        internal static int IndexOf(string name) => Scenes.IndexOf(name);
        /// <summary>
        /// A build index past the end of the list is filled with a made-up name here and loads as
        /// an empty scene; Unity logs an error for an index that is not in the build settings and
        /// loads nothing.
        /// </summary>
        internal static string NameOf(int index)
        {
            if (index < 0) throw new ArgumentException("Invalid build index " + index);
            while (Scenes.Count <= index) Scenes.Add("Scene" + Scenes.Count);
            return Scenes[index];
        }
    }

    public struct Scene : IEquatable<Scene>
    {
        internal int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }

        private SceneManager.Info Info => SceneManager.Known(m_Handle);
        public int handle => m_Handle;
        public string name => Info?.name;
        /// <summary>
        /// The path is built from the scene name under a fixed folder; Unity gives the real asset
        /// path of the scene.
        /// </summary>
        public string path => Info == null ? "" : "Assets/Scenes/" + Info.name + ".unity";
        public int buildIndex => Info?.buildIndex ?? -1;
        public bool isLoaded => Info?.loaded ?? false;
        /// <summary>
        /// This is always false here; in the editor Unity reports true once a scene has unsaved
        /// changes.
        /// </summary>
        public bool isDirty => false;
        public int rootCount => GetRootGameObjects().Length;
        public bool IsValid() => Info?.loaded ?? false;
        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return GameObject.Roots().Where(g => g.sceneHandle == h && !g.keepOnLoad).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public static bool operator ==(Scene lhs, Scene rhs) => lhs.m_Handle == rhs.m_Handle;
        public static bool operator !=(Scene lhs, Scene rhs) => lhs.m_Handle != rhs.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static class SceneManager
    {
        internal sealed class Info
        {
            public int handle;
            public string name;
            public int buildIndex;
            public bool loaded;
        }

        private sealed class SceneOperation : AsyncOperation
        {
            public Func<bool> Work;
            public bool Started;
            public override float progress => isDone ? 1f : Started ? 0.9f : 0f;
        }

        private static readonly List<Info> scenes = new List<Info> { new Info { handle = 1, name = SceneBuildSettings.NameOf(0), buildIndex = 0, loaded = true } };
        private static readonly List<SceneOperation> pending = new List<SceneOperation>();
        private static int nextHandle = 2;
        private static bool hooked;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static Info Known(int handle) => scenes.FirstOrDefault(s => s.handle == handle);
        internal static Info Find(int handle) => scenes.FirstOrDefault(s => s.handle == handle && s.loaded);

        public static int sceneCount => scenes.Count(s => s.loaded);
        public static int sceneCountInBuildSettings => SceneBuildSettings.Scenes.Count;
        public static Scene GetActiveScene() => new Scene(SceneHandles.Active);
        public static Scene GetSceneAt(int index)
        {
            List<Info> list = scenes.Where(s => s.loaded).ToList();
            if (index < 0 || index >= list.Count) throw new ArgumentException("Invalid scene index " + index);
            return new Scene(list[index].handle);
        }
        public static Scene GetSceneByName(string name) =>
            new Scene(scenes.FirstOrDefault(s => s.loaded && (s.name == name || name != null && name.EndsWith("/" + s.name)))?.handle ?? 0);
        public static Scene GetSceneByBuildIndex(int buildIndex) =>
            new Scene(scenes.FirstOrDefault(s => s.loaded && s.buildIndex == buildIndex)?.handle ?? 0);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.IsValid()) throw new ArgumentException("SceneManager.SetActiveScene failed; invalid scene");
            int old = SceneHandles.Active;
            if (old == scene.handle) return true;
            SceneHandles.Active = scene.handle;
            activeSceneChanged?.Invoke(new Scene(old), scene);
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The load happens at once in this stub; Unity's LoadScene finishes in the next frame, so
        /// the old scene's objects are still there until then.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(SceneName(sceneName), mode);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Load(SceneBuildSettings.NameOf(sceneBuildIndex), mode);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            string name = SceneName(sceneName);
            return Queue(() => { Load(name, mode); return true; });
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) =>
            LoadSceneAsync(SceneBuildSettings.NameOf(sceneBuildIndex), mode);

        // Gives null, as Unity does, when the scene is not loaded or is the only one loaded.
        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene, UnloadSceneOptions.None);
        /// <summary>
        /// options is not used here, so UnloadAllEmbeddedSceneObjects has no effect.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options)
        {
            if (!scene.IsValid() || sceneCount <= 1) return null;
            int handle = scene.handle;
            return Queue(() => { Unload(handle); return true; });
        }

        // Moves the source scene's root objects into the destination scene and unloads the source.
        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            if (!sourceScene.IsValid() || !destinationScene.IsValid() || sourceScene == destinationScene)
                throw new ArgumentException("MergeScenes: source and destination must be two different loaded scenes");
            foreach (GameObject g in GameObject.Roots().Where(g => g.sceneHandle == sourceScene.handle)) g.sceneHandle = destinationScene.handle;
            Unload(sourceScene.handle);
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (!scene.IsValid()) throw new ArgumentException("MoveGameObjectToScene: invalid scene");
            if (go.transform.parent != null) throw new ArgumentException("Gameobject is not a root in a scene");
            go.sceneHandle = scene.handle;
            go.keepOnLoad = false;
        }

        private static string SceneName(string sceneName)
        {
            if (string.IsNullOrEmpty(sceneName)) throw new ArgumentException("Scene name is empty");
            string name = sceneName.Split('/').Last();
            return name.EndsWith(".unity") ? name.Substring(0, name.Length - 6) : name;
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            var info = new Info { handle = nextHandle++, name = name, buildIndex = SceneBuildSettings.IndexOf(name), loaded = true };
            if (mode == LoadSceneMode.Single)
            {
                Scene old = GetActiveScene();
                foreach (GameObject g in GameObject.Roots().Where(g => !g.keepOnLoad)) Object.DestroyImmediate(g);
                foreach (Info s in scenes.Where(s => s.loaded).ToList())
                {
                    s.loaded = false;
                    sceneUnloaded?.Invoke(new Scene(s.handle));
                }
                scenes.Add(info);
                SceneHandles.Active = info.handle;
                activeSceneChanged?.Invoke(old, new Scene(info.handle));
            }
            else scenes.Add(info);
            sceneLoaded?.Invoke(new Scene(info.handle), mode);
        }

        private static void Unload(int handle)
        {
            Info info = Find(handle);
            if (info == null) return;
            foreach (GameObject g in GameObject.Roots().Where(g => g.sceneHandle == handle && !g.keepOnLoad)) Object.DestroyImmediate(g);
            info.loaded = false;
            if (SceneHandles.Active == handle)
            {
                Info next = scenes.FirstOrDefault(s => s.loaded);
                if (next != null)
                {
                    SceneHandles.Active = next.handle;
                    activeSceneChanged?.Invoke(new Scene(handle), new Scene(next.handle));
                }
            }
            sceneUnloaded?.Invoke(new Scene(handle));
        }

        // An async scene operation runs at the start of a later frame (once allowSceneActivation holds).
        private static AsyncOperation Queue(Func<bool> work)
        {
            var op = new SceneOperation { Work = work };
            pending.Add(op);
            if (!hooked) { hooked = true; EngineLoop.BeforeFrame += RunPending; }
            return op;
        }

        private static void RunPending()
        {
            foreach (SceneOperation op in pending.ToArray())
            {
                op.Started = true;
                if (!op.allowSceneActivation) continue;
                pending.Remove(op);
                op.Work();
                op.Complete();
            }
        }
    }
}
