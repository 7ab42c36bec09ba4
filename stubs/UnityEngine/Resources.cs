// Stand-in for UnityEngine.Resources and TextAsset: reads src/Resources/<path> (copied beside the game's build):
// <path>.json is a ScriptableObject ("m_Script" names its class) or a prefab ("components"), <path>.txt a TextAsset;
// any other .json (e.g. {} for a sprite or atlas) is a blank placeholder of the type asked for. A missing asset is null.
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
                // Asked for as a plain Object, a .json file in Resources comes back from Unity as
                // a TextAsset; this stub gives a blank GameObject named after the file, and it
                // returns a TextAsset only when TextAsset itself is the type asked for.
                if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(Path.GetFileName(path), true) { isBlank = true };
                if (!typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type)) return (Object)Activator.CreateInstance(type, true);
            }
            return null;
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
        /// <summary>
        /// Unity frees assets nothing refers to and returns an AsyncOperation; this stub frees
        /// nothing and returns nothing, so every asset Load has cached stays cached.
        /// </summary>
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
            if (parent == null) Link(go, json);
            return go;
        }

        /// <summary>A component's "refs": {"field": "path"}, or a list of paths: "." is the prefab, "A/B" a child of it,
        /// "@Dir/Name" an asset or prefab in Resources; the field gets the object, its Transform or the component of its type.</summary>
        static void Link(GameObject root, JObject json, GameObject go = null)
        {
            go = go ?? root;
            int i = 0;
            foreach (JObject c in json["components"] ?? new JArray())
            {
                Component comp = go.components.Where(x => !(x is Transform)).ElementAtOrDefault(i++);
                if (c["refs"] == null || comp == null) continue;
                foreach (JProperty p in ((JObject)c["refs"]).Properties())
                {
                    System.Reflection.FieldInfo f = null;
                    for (Type t = comp.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(p.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
                    Type ft = f.FieldType, et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : ft;
                    var values = (p.Value is JArray a ? a.Select(v => (string)v) : new[] { (string)p.Value }).Select(path =>
                    {
                        if (path.StartsWith("@") && !typeof(Component).IsAssignableFrom(et) && et != typeof(GameObject)) return Resources.Load(path.Substring(1), et);
                        GameObject target = path.StartsWith("@") ? Resources.Load<GameObject>(path.Substring(1)) : path == "." ? root : root.transform.Find(path).gameObject;
                        return et == typeof(GameObject) ? (object)target : typeof(Transform).IsAssignableFrom(et) ? target.transform : target.GetComponent(et);
                    }).ToList();
                    if (ft.IsArray) { Array arr = Array.CreateInstance(et, values.Count); for (int k = 0; k < values.Count; k++) arr.SetValue(values[k], k); f.SetValue(comp, arr); }
                    else if (ft != et) { var list = (System.Collections.IList)Activator.CreateInstance(ft); values.ForEach(v => list.Add(v)); f.SetValue(comp, list); }
                    else f.SetValue(comp, values[0]);
                }
            }
            int n = 0;
            foreach (JObject child in json["children"] ?? new JArray()) Link(root, child, go.transform.GetChild(n++).gameObject);
        }
        static Type FindType(string name) { return Resources.FindType(name) ?? Resources.FindType("UnityEngine." + name) ?? Resources.FindType("UnityEngine.UI." + name); }
    }
}
