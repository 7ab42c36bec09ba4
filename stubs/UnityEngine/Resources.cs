// Stand-in for UnityEngine.Resources and TextAsset: reads src/Resources/<path> (copied beside the game's build):
// <path>.json is a ScriptableObject ("m_Script" names its class) or a prefab ("components"), <path>.txt a TextAsset;
// sprites, atlases, materials and prefabs with no data are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder the resources are read from: GAME_RESOURCES, else Resources beside the game's assembly.</summary>
        public static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "Resources") : dir;
            }
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            path = path.Replace('\\', '/');
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object result = Read(path, type);
            if (result != null) { result.name = Path.GetFileName(path); cache[key] = result; }
            return result;
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(Root, path);
            if (File.Exists(file + ".txt") && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(file + ".txt"));
            if (File.Exists(file + ".json"))
            {
                JObject json = JObject.Parse(File.ReadAllText(file + ".json"));
                if (json["components"] != null && type.IsAssignableFrom(typeof(GameObject))) return Prefabs.Build(json, null);
                Type soType = json["m_Script"] != null ? FindType((string)json["m_Script"]) : type;
                if (soType != null && typeof(ScriptableObject).IsAssignableFrom(soType) && type.IsAssignableFrom(soType))
                {
                    ScriptableObject so = ScriptableObject.CreateInstance(soType);
                    JsonUtility.FromJsonOverwrite(json.ToString(), so);
                    return so;
                }
                if (type == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file + ".json"));
            }
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), true) { isBlank = true };
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(TextAsset) || type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
            return (Object)Activator.CreateInstance(type, true);
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path.Replace('\\', '/'));
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
                .Select(n => Load<T>(path.TrimEnd('/') + "/" + n)).Where(o => o != null).ToArray();
        }
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Builds a prefab asset from its plain JSON: name, tag, layer, active, components [{type, fields}], children.</summary>
    static class Prefabs
    {
        internal static GameObject Build(JObject json, Transform parent)
        {
            var go = new GameObject((string)json["name"] ?? "Prefab", true);
            if (json["tag"] != null) go.tag = (string)json["tag"];
            if (json["layer"] != null) go.layer = (int)json["layer"];
            if (json["active"] != null) go.activeSelfFlag = (bool)json["active"];
            if (json["blank"] != null) go.isBlank = (bool)json["blank"];
            if (json["position"] != null) go.transform.localPosition = JsonUtility.FromJson<Vector3>(json["position"].ToString());
            if (json["scale"] != null) go.transform.localScale = JsonUtility.FromJson<Vector3>(json["scale"].ToString());
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (JObject c in json["components"] ?? new JArray())
            {
                Type t = FindType((string)c["type"]);
                if (t == null) { Debug.LogError("Prefab component type not found: " + c["type"]); continue; }
                Component comp = go.AddComponent(t);
                if (c["fields"] != null) JsonUtility.FromJsonOverwrite(c["fields"].ToString(), comp);
                if (c["enabled"] != null && comp is Behaviour b) b.enabled = (bool)c["enabled"];
            }
            foreach (JObject child in json["children"] ?? new JArray()) Build(child, go.transform);
            return go;
        }
        static Type FindType(string name) { return Resources.FindType(name) ?? Resources.FindType("UnityEngine." + name) ?? Resources.FindType("UnityEngine.UI." + name); }
    }
}
