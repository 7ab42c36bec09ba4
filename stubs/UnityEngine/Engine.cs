// The stand-in's own entry (not Unity's API): boots the game's start-up methods and runs frames with a chosen
// step of time, doing the engine's part of the life cycle: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/
// OnDestroy, coroutines, Invoke, the physics step's trigger contacts, deferred Destroy, scene loads, cloning and
// blank placeholders for unassigned inspector fields. An exception a script callback throws is logged, and the
// frame goes on, as in Unity.
using System;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static bool booted;
        static float fixedClock;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal class PendingInvoke
        {
            internal readonly string method; internal float due; internal readonly float repeat;
            internal PendingInvoke(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
        }

        /// <summary>Starts the game as Unity would: the BeforeSceneLoad start-up methods, scene 0 of the build, then the
        /// other [RuntimeInitializeOnLoadMethod] methods of the loaded assemblies.</summary>
        public static void Boot()
        {
            if (booted) return;
            booted = true;
            var methods = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => new { m, a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() })
                .Where(x => x.a != null).ToList();
            foreach (var x in methods.Where(x => x.a.loadType == RuntimeInitializeLoadType.BeforeSceneLoad)) Safely(() => x.m.Invoke(null, null));
            SceneManager.Load(SceneManager.sceneCountInBuildSettings > 0 ? SceneManager.NameOf(0) : "");
            foreach (var x in methods.Where(x => x.a.loadType != RuntimeInitializeLoadType.BeforeSceneLoad)) Safely(() => x.m.Invoke(null, null));
        }

        /// <summary>Ends every object and resets time, scenes and the boot flag, for a fresh start in tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); pendingDestroy.Clear();
            Time.Reset(); SceneManager.Reset(); PlayerPrefs.Reload(); Animator.Reset();
            booted = false;
        }

        /// <summary>Runs frames for the given seconds of real time, one frame per step.</summary>
        public static void Run(float seconds, float step = 1f / 30f)
        {
            // Frames are counted by adding steps with a 1e-5 margin. Run(1f) at the default 1/30 s
            // gives 30 frames, where float drift could leave t just under 1 and add a 31st.
            for (float t = 0; t < seconds - 1e-5f; t += step) Step(step);
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    object r = CallLifecycle(mb, "Start", null);
                    if (r is IEnumerator e) StartCoroutine(mb, e, null);
                }
            // Unlike Unity, there is no maximumDeltaTime cap. One 1 s step with fixedDeltaTime
            // 0.02 runs 50 FixedUpdate and physics steps in that frame, and a fixedDeltaTime of
            // zero or less runs none.
            for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0; fixedClock -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour mb in behaviours.ToList())
                    if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallLifecycle(mb, "FixedUpdate", null);
                Physics2D.Simulate();
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallLifecycle(mb, "Update", null);
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.destroyed) continue;
                foreach (PendingInvoke inv in mb.invokes.ToList())
                {
                    if (mb.destroyed || !mb.invokes.Contains(inv) || inv.due > Time.time) continue;
                    if (inv.repeat < 0) mb.invokes.Remove(inv); else inv.due += Math.Max(inv.repeat, 1e-4f);
                    if (mb.gameObject.activeInHierarchy || inv.repeat < 0) CallByName(mb, inv.method, null);
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToList())
                foreach (Coroutine co in mb.coroutines.ToList()) Advance(mb, co);
            Animator.UpdateAll(Time.deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) CallLifecycle(mb, "LateUpdate", null);
            foreach (MonoBehaviour mb in behaviours) mb.coroutines.RemoveAll(c => c.done || c.stopped);
            foreach (var d in pendingDestroy.ToList())
                if (d.Value <= Time.time) { pendingDestroy.Remove(d); if (!d.Key.destroyed) DestroyNow(d.Key); }
            Input.EndFrame();
            SceneManager.ProcessPending();
        }

        /// <summary>Tells every live script that the application lost or got focus, or paused, as a phone would.</summary>
        public static void SendApplicationEvent(string method, bool value)
        {
            foreach (MonoBehaviour mb in behaviours.ToList()) if (!mb.destroyed && mb.awoken) CallLifecycle(mb, method, value);
        }

        internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static void Register(GameObject go) { go.sceneHandle = SceneManager.ActiveHandle; objects.Add(go); }

        /// <summary>Runs a script callback as Unity does: an exception it throws is logged and the frame goes on.</summary>
        public static void Safely(Action call)
        {
            try { call(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        /// <summary>Raises an event to each of its handlers in turn, each as a script callback.</summary>
        internal static void Raise<T>(T handlers, Action<T> call) where T : Delegate
        {
            if (handlers != null) foreach (T h in handlers.GetInvocationList()) Safely(() => call(h));
        }

        // ---- life cycle ----
        internal static object CallLifecycle(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return null; }
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            // The search covers the script's own classes up to MonoBehaviour and takes the first
            // method of that name with at most one parameter; the result, even a miss, is cached
            // per type and name.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (!c.gameObject.isAsset && c.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            // Inspector references left unassigned get blank placeholder objects before Awake,
            // where Unity leaves them null.
            Placeholders.Fill(mb);
            CallLifecycle(mb, "Awake", null);
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) { mb.enableCalled = true; CallLifecycle(mb, "OnEnable", null); }
        }

        internal static void EnabledChanged(MonoBehaviour mb, bool value)
        {
            if (!mb.awoken) { Awaken(mb); return; }
            if (value && !mb.enableCalled) { mb.enableCalled = true; CallLifecycle(mb, "OnEnable", null); }
            else if (!value && mb.enableCalled) { mb.enableCalled = false; CallLifecycle(mb, "OnDisable", null); }
        }

        internal static void ActivationChanged(GameObject root, bool active)
        {
            foreach (GameObject go in Subtree(root, true).ToList())
            {
                if (go.destroyed || go.activeInHierarchy != active) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (active)
                    {
                        if (!mb.awoken) Awaken(mb);
                        else if (mb.enabled && !mb.enableCalled) { mb.enableCalled = true; CallLifecycle(mb, "OnEnable", null); }
                    }
                    else
                    {
                        foreach (Coroutine co in mb.coroutines) co.stopped = true;
                        if (mb.enableCalled) { mb.enableCalled = false; CallLifecycle(mb, "OnDisable", null); }
                    }
                }
            }
        }

        /// <summary>The object, its children, and the blank placeholders standing in for their inspector references.</summary>
        internal static IEnumerable<GameObject> Subtree(GameObject go, bool withPlaceholders)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Subtree(child.gameObject, withPlaceholders)) yield return g;
            if (withPlaceholders && go.placeholders != null)
                foreach (GameObject p in go.placeholders.ToList())
                    foreach (GameObject g in Subtree(p, true)) yield return g;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { routine = routine, methodName = methodName };
            co.stack.Push(routine);
            if (!mb.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); co.done = true; return co; }
            mb.coroutines.Add(co);
            Advance(mb, co);
            return co;
        }

        static void Advance(MonoBehaviour mb, Coroutine co)
        {
            // A coroutine advances at most once per frame, so one started in this frame's Start or
            // Update is not stepped again by the coroutine pass.
            if (co.lastFrame == Time.frameCount || co.done) return;
            co.lastFrame = Time.frameCount;
            while (true)
            {
                if (co.stopped || mb.destroyed) { co.done = true; return; }
                if (Time.time < co.resumeTime || Time.realtimeSinceStartup < co.resumeRealtime) return;
                if (co.waitingOn is Coroutine inner && !inner.done && !inner.stopped) return;
                if (co.waitingOn is AsyncOperation op && !op.isDone) return;
                co.waitingOn = null;
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds w) { co.resumeTime = Time.time + w.seconds; return; }
                if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (current is Coroutine || current is AsyncOperation) { co.waitingOn = current; return; }
                return;
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.placeholderOwner != null) go.placeholderOwner.placeholders?.Remove(go);
                var all = Subtree(go, true).ToList();
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.enableCalled) { mb.enableCalled = false; CallLifecycle(mb, "OnDisable", null); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToList()) EndComponent(c);
                foreach (GameObject g in all) { g.destroyed = true; objects.Remove(g); }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform ends its whole GameObject here; Unity refuses and logs an
                // error instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb && mb.enableCalled) { mb.enableCalled = false; CallLifecycle(mb, "OnDisable", null); }
                EndComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) CallLifecycle(mb, "OnDestroy", null);
                mb.invokes.Clear();
                foreach (Coroutine co in mb.coroutines) co.stopped = true;
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- cloning ----
        internal static GameObject CloneHierarchy(GameObject source, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneObject(source, map, null);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            Transform t = clone.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) t.position = position.Value;
            else if (parent == null || worldStays) t.position = source.transform.position;
            if (rotation.HasValue) t.rotation = rotation.Value;
            else if (parent == null || worldStays) t.rotation = source.transform.rotation;
            foreach (GameObject g in Subtree(clone, true).ToList())
                foreach (Component c in g.components.ToList())
                    if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (clone.activeInHierarchy) ActivationChanged(clone, true);
            return clone;
        }

        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map, GameObject owner)
        {
            var go = new GameObject(src.name, false)
            {
                tag = src.tag, layer = src.layer, isBlank = src.isBlank, placeholderDepth = src.placeholderDepth,
                activeSelfFlag = src.activeSelfFlag,
            };
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            var rt = (RectTransform)go.transform; var srt = (RectTransform)src.transform;
            rt.sizeDelta = srt.sizeDelta; rt.pivot = srt.pivot; rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.go = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            if (owner != null) { go.placeholderOwner = owner; (owner.placeholders ??= new List<GameObject>()).Add(go); }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneObject(child.gameObject, map, null);
                cc.transform.SetParentRaw(go.transform);
            }
            if (src.placeholders != null)
                foreach (GameObject p in src.placeholders) CloneObject(p, map, go);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engineType = src.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields and fields JsonUtility.IsSerialized rejects are skipped for
                    // game scripts, so those fields keep the clone's constructor values.
                    // Engine-assembly components copy every field.
                    if (f.IsInitOnly && !engineType) continue;
                    if (!engineType && !JsonUtility.IsSerialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Beyond six nested levels, the value is shared with the source rather than copied.
            if (depth > 6) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            Type type = v.GetType();
            if (v is IList list && type.IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object e in list) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            // Event fields come back as fresh empty instances, so listeners set in the inspector
            // are lost on the clone; Unity's Instantiate keeps persistent listeners.
            if (type.Namespace == "UnityEngine.Events") return Activator.CreateInstance(type);
            // Delegates, other value types and classes not marked Serializable are shared between
            // source and clone as they stand.
            if (type.IsValueType || v is Delegate || !type.IsSerializable) return v;
            object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
