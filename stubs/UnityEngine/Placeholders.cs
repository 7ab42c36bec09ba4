// Stand-in for the scene and prefab data Unity would load: each unassigned inspector field of an engine-object
// type gets a blank placeholder, a null array or list an empty one and a null string "".
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Placeholders
    {
        const int MaxScriptDepth = 2;

        internal static void Fill(MonoBehaviour mb)
        {
            Type type = mb.GetType();
            GameObject owner = mb.gameObject;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !JsonUtility.IsSerialized(f) || f.GetValue(mb) != null) continue;
                    object value = Make(f, owner);
                    if (value != null) f.SetValue(mb, value);
                }
        }

        static object Make(FieldInfo f, GameObject owner)
        {
            Type ft = f.FieldType;
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (!typeof(Object).IsAssignableFrom(ft))
                return ft.IsClass && ft.IsSerializable && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : null;
            if (f.IsDefined(typeof(HideInInspector), true)) return null;
            if (ft == typeof(GameObject)) return Blank(f.Name, owner);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract) return null;
                bool script = ft.Assembly != typeof(Object).Assembly;
                // A script-type component field on an object already two placeholders deep stays
                // null, as Unity leaves any unassigned reference.
                if (script && owner.placeholderDepth >= MaxScriptDepth) return null;
                GameObject go = Blank(f.Name, owner);
                if (typeof(Transform).IsAssignableFrom(ft)) return go.transform;
                return go.AddComponent(ft);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(ft) || ft == typeof(TextAsset) || ft.IsAbstract) return null;
            if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            // Other engine asset types with a parameterless constructor get a fresh instance named
            // after the field; Unity would leave these null.
            var asset = (Object)Activator.CreateInstance(ft, true);
            asset.name = f.Name;
            return asset;
        }

        /// <summary>A blank GameObject standing for a scene object or prefab whose contents are unknown.</summary>
        internal static GameObject Blank(string name, GameObject owner)
        {
            var go = new GameObject(name) { isBlank = true, placeholderDepth = owner.placeholderDepth + 1 };
            go.placeholderOwner = owner;
            (owner.placeholders ??= new List<GameObject>()).Add(go);
            return go;
        }
    }
}
