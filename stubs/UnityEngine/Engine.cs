// Stand-in for what the Unity player does for the scripts: the life cycle (fix-up, Awake, OnEnable,
// Start, Update...), invokes and coroutines, Destroy at the end of a frame, Instantiate, scene loading.
// The host (example/) calls Reset, RegisterScene, SetField and Frame; nothing here draws or simulates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public string invoke; public float wake, rate; public int frame; public bool endOfFrame; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> destroyQueue = new List<Object>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static AsyncOperation loading;
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        /// <summary>A fresh, empty world (the tests start each from one).</summary>
        public static void Reset()
        {
            objects.Clear(); components.Clear(); routines.Clear(); destroyQueue.Clear(); scenes.Clear();
            loading = null; RenderTexture.active = null;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            PlayerPrefs.values = null;
        }

        /// <summary>Registers the code that builds the scene loaded under that name.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Sets a serialized field by name, private [SerializeField] ones included, as a scene file does.</summary>
        public static void SetField(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, All);
                if (f != null) { f.SetValue(target, value); return; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            if (loading != null) StepLoading();
            foreach (MonoBehaviour m in Live()) if (!m.started) { m.started = true; Message(m, "Start"); }
            // Coroutines and invokes resume here, before FixedUpdate and Update, whereas Unity
            // resumes yield null and WaitForSeconds coroutines after Update.
            RunRoutines(false);
            // Each Frame calls FixedUpdate exactly once, whatever the frame length; Unity runs
            // FixedUpdate zero or more times a frame on its own fixed timestep.
            foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (MonoBehaviour m in Live())
                {
                    if (!m.started) { m.started = true; Message(m, "Start"); }
                    if (m.isActiveAndEnabled) Message(m, step);
                }
            RunRoutines(true);
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static List<MonoBehaviour> Live() { return components.OfType<MonoBehaviour>().Where(m => m.awoken && m.isActiveAndEnabled).ToList(); }

        static void StepLoading()
        {
            AsyncOperation op = loading;
            // Progress climbs a fixed 0.1 each frame, so a load takes about ten frames whatever
            // the scene; in Unity progress follows the actual loading.
            op.progress = Mathf.Min(1f, op.progress + 0.1f);
            if (op.progress < 1f) return;
            loading = null;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(root);
            scenes[op.sceneName]();
            op.isDone = true;
        }

        internal static GameObject GameObjectOf(Object o) { return o is Component ? ((Component)o).gameObject : (GameObject)o; }

        internal static bool PathEndsWith(Transform t, string[] parts, bool fromRoot)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != parts[i]) return false;
            return !fromRoot || t == null;
        }

        // ---- messages ----
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Calls a message method by name, whatever its access; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Message(Component c, string name, params object[] args)
        {
            string key = c.GetType().FullName + "." + name + "/" + args.Length;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != typeof(Behaviour) && t != null; t = t.BaseType)
                    m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return false;
            object r;
            try { r = m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return true; }
            if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            return true;
        }

        // ---- activation, fix-up and destruction ----
        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now != go.notifiedActive)
            {
                go.notifiedActive = now;
                foreach (Component c in go.components.ToList())
                {
                    if (!now) { Sleep(c); continue; }
                    Wake(c);
                    if (!go.notifiedActive) return;
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || c.destroyed) return;
            if (!b.awoken)
            {
                FixUp(c, 0);
                b.awoken = true;
                Message(b, "Awake");
            }
            if (b.enabled && c.gameObject.activeInHierarchy) Message(b, "OnEnable");
        }

        static void Sleep(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.awoken && b.enabled) Message(b, "OnDisable");
            routines.RemoveAll(r => r.owner == (object)c && r.it != null);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c.gameObject.activeInHierarchy) Sleep(c);
                Message(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
                return;
            }
            if (go.activeInHierarchy) { go.SetActive(false); }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour && ((Behaviour)c).awoken) Message(c, "OnDestroy");
                c.destroyed = true;
                components.Remove(c);
                routines.RemoveAll(r => r.owner == (object)c);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                && !(f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All)) if (IsSerialized(f)) yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(t);
        }

        /// <summary>What Unity's deserialization gives (to a scene's objects, active or not, and to clones):
        /// null events, arrays and [Serializable] objects become new ones.</summary>
        internal static void FixUp(object target, int depth)
        {
            // Nesting stops past depth 7 here, so deeper [Serializable] fields can stay null,
            // while Unity's serializer goes down to depth 10.
            if (depth > 7 || target is UnityEventBase) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (f.FieldType.IsArray) v = Array.CreateInstance(f.FieldType.GetElementType(), 0);
                    else if (IsSerializableClass(f.FieldType)) v = Activator.CreateInstance(f.FieldType, true);
                    if (v != null) f.SetValue(target, v);
                }
                if (v is Array && IsSerializableClass(f.FieldType.GetElementType()))
                {
                    Array a = (Array)v;
                    for (int i = 0; i < a.Length; i++)
                    {
                        if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(a.GetType().GetElementType(), true), i);
                        FixUp(a.GetValue(i), depth + 1);
                    }
                }
                else if (v != null && IsSerializableClass(v.GetType())) FixUp(v, depth + 1);
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = GameObjectOf(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                        f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map, 0));
            // The root clone is always activated, even when the original was inactive; Unity's
            // Instantiate keeps the original's active state.
            copy.SetActive(true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActive(false);
            go.tag = source.tag;
            go.transform.CopyFrom(source.transform);
            if (parent != null) go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, go.transform, map);
                if (child.gameObject.activeSelf) cc.SetActive(true);
            }
            return go;
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 7) return v;
            Object o = v as Object;
            if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            UnityEventBase e = v as UnityEventBase;
            if (e != null) return e.CloneWith(x => (Object)Copy(x, map, 0));
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (!IsSerializableClass(v.GetType())) return v;
            object copy = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in SerializedFields(v.GetType())) f.SetValue(copy, Copy(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // ---- invokes and coroutines ----
        internal static void Run(Routine r)
        {
            if (!r.it.MoveNext()) return;
            object y = r.it.Current;
            r.frame = Time.frameCount;
            r.endOfFrame = y is WaitForEndOfFrame;
            r.wake = Time.time + (y is WaitForSeconds ? ((WaitForSeconds)y).seconds : 0);
            routines.Add(r);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.endOfFrame != endOfFrame || Time.time < r.wake || r.frame > Time.frameCount || (!endOfFrame && r.frame == Time.frameCount)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) continue;
                if (r.invoke == null) { routines.Remove(r); Run(r); continue; }
                if (r.rate > 0) r.wake += r.rate; else routines.Remove(r);
                Message(r.owner, r.invoke);
            }
        }
    }
}
