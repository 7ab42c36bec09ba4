// Stand-in for UnityEngine.SceneManagement: loading a scene ends the active scene's objects except those kept by
// DontDestroyOnLoad, makes the new scene active and raises sceneLoaded. The scene list of the build is read from
// Resources/EditorBuildSettings.txt (one scene name a line), as Unity's build settings would give it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handleValue;
        internal string sceneName;
        public string name { get { return sceneName; } }
        public int handle { get { return handleValue; } }
        public int buildIndex { get { return SceneManager.IndexOf(sceneName); } }
        public bool isLoaded { get { return handleValue != 0; } }
        public bool IsValid() { return handleValue != 0; }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public GameObject[] GetRootGameObjects()
        {
            int h = handleValue;
            return Engine.LiveObjects().Where(g => g.transform.parent == null && g.placeholderOwner == null && g.sceneHandle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.handleValue == b.handleValue; }
        public static bool operator !=(Scene a, Scene b) { return a.handleValue != b.handleValue; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return handleValue; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal const int DontDestroyHandle = -1;
        static Scene active;
        static int nextHandle = 1;
        static string pending;
        static AsyncOperation pendingOp;
        static List<string> buildScenes;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static int ActiveHandle { get { return active.handleValue == 0 ? (active = NewScene("")).handleValue : active.handleValue; } }
        public static int sceneCountInBuildSettings { get { return BuildScenes.Count; } }

        static List<string> BuildScenes
        {
            get
            {
                if (buildScenes == null)
                {
                    string path = Path.Combine(Resources.Root, "EditorBuildSettings.txt");
                    buildScenes = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToList() : new List<string>();
                }
                return buildScenes;
            }
        }
        internal static int IndexOf(string name) { return BuildScenes.IndexOf(name); }
        internal static string NameOf(int index) { return BuildScenes[index]; }

        internal static void Reset() { active = default(Scene); pending = null; pendingOp = null; sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }

        static Scene NewScene(string name) { return new Scene { handleValue = nextHandle++, sceneName = name }; }

        public static Scene GetActiveScene() { return active.handleValue == 0 ? (active = NewScene("")) : active; }
        /// <summary>
        /// This stub finds only the active scene; Unity searches every loaded scene. An unmatched
        /// name gives an invalid Scene in both.
        /// </summary>
        public static Scene GetSceneByName(string name) { return active.sceneName == name ? active : default(Scene); }
        internal static Scene SceneOf(GameObject go)
        {
            GameObject root = go.transform.root.gameObject;
            while (root.placeholderOwner != null) root = root.placeholderOwner.transform.root.gameObject;
            if (root.sceneHandle == DontDestroyHandle) return new Scene { handleValue = DontDestroyHandle, sceneName = "DontDestroyOnLoad" };
            return root.sceneHandle == active.handleValue ? active : new Scene { handleValue = root.sceneHandle, sceneName = "" };
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(BuildScenes[sceneBuildIndex]); }
        /// <summary>
        /// The mode is ignored, so an Additive load still ends the active scene's objects, and
        /// sceneLoaded always reports Single. Unity keeps the current scene for Additive. Any name
        /// is also accepted here, while Unity refuses a scene that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { pending = sceneName; pendingOp = null; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(BuildScenes[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pending = sceneName;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        /// <summary>Loads a pending scene at the end of a frame, as Unity does.</summary>
        internal static void ProcessPending()
        {
            if (pending == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
            string name = pending; AsyncOperation op = pendingOp;
            pending = null; pendingOp = null;
            Load(name);
            op?.Finish();
        }

        /// <summary>Loads a scene now: the stand-in's own entry, used at start-up.</summary>
        public static void Load(string name)
        {
            Scene old = active;
            foreach (GameObject go in Engine.LiveObjects().ToList())
                if (go.transform.parent == null && go.placeholderOwner == null && go.sceneHandle != DontDestroyHandle && !go.destroyed)
                    Engine.DestroyNow(go);
            active = NewScene(name);
            if (old.handleValue != 0) Engine.Raise(sceneUnloaded, h => h(old));
            Engine.Raise(activeSceneChanged, h => h(old, active));
            Debug.Log("Scene loaded: " + name);
            Engine.Raise(sceneLoaded, h => h(active, LoadSceneMode.Single));
        }
    }
}

