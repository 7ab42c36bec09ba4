// Stand-in for UnityEngine.JsonUtility, handing on to Newtonsoft.Json with Unity's field rules: public and
// [SerializeField] fields of serializable types, no properties, no engine-object references, no dictionaries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        /// <summary>
        /// Null fields are written as JSON null when saving, unlike Unity, which writes a null
        /// string as "" and a null serializable-class field as an object of default values; the
        /// stub fills such nulls in only when reading, through FillNulls.
        /// </summary>
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
        };

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object result = JsonConvert.DeserializeObject(json, type, settings);
            FillNulls(result, 0);
            return result;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            FillNulls(objectToOverwrite, 0);
        }

        /// <summary>As Unity's loader: a serialized string left out is "", a list or array empty, a serializable class a new one.</summary>
        static void FillNulls(object obj, int depth)
        {
            if (obj == null || depth > 7 || obj is string || obj.GetType().IsPrimitive) return;
            if (obj is System.Collections.IList list) { foreach (object e in list) FillNulls(e, depth + 1); return; }
            for (Type t = obj.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                    object v = f.GetValue(obj);
                    if (v == null)
                    {
                        Type ft = f.FieldType;
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(ft);
                        if (v == null) continue;
                        f.SetValue(obj, v);
                    }
                    FillNulls(v, depth + 1);
                }
        }

        /// <summary>Whether Unity's serializer would keep this field.</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine")) return true;
            return t.IsSerializable;
        }
        static bool IsElement(Type t) { return !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t); }

        class UnityFieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var chain = new List<Type>();
                // Fields whose type is an engine object, or an array or list of them, are left out
                // of the JSON altogether, unlike Unity, which writes such references as instance
                // IDs.
                for (Type t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) chain.Insert(0, t);
                foreach (Type t in chain)
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType) && !IsObjectList(f.FieldType)));
                return members;
            }
            static bool IsObjectList(Type t)
            {
                Type e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
                return e != null && typeof(Object).IsAssignableFrom(e);
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true; p.Writable = true;
                return p;
            }
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface)
                    c.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                c.OverrideCreator = null;
                return c;
            }
        }
    }
}
