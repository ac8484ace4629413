// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Destroyed objects equal null, as Unity's do; the life cycle itself is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object obj) { Engine.GameObjectOf(obj).transform.root.gameObject.keepOnLoad = true; }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.components.OfType<T>().FirstOrDefault(c => c && (c as Component).gameObject.activeInHierarchy);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, notifiedActive;
        bool active = true;
        public Transform transform { get; internal set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
            Engine.Refresh(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); Engine.components.Add(c); }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; Engine.Refresh(this); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.FixUp(c, 0);
            if (notifiedActive) Engine.Wake(c);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
        /// <summary>
        /// Compares the strings only, so a tag that is not defined gives false here; Unity reports
        /// an error for a tag not defined in the Tag Manager.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }
        public void SendMessage(string method) { SendMessage(method, new object[0]); }
        public void SendMessage(string method, object value) { SendMessage(method, new[] { value }); }
        void SendMessage(string method, object[] value)
        {
            if (!components.OfType<MonoBehaviour>().ToList().Select(m => Engine.Message(m, method, value)).ToList().Any(r => r))
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.TrimStart('/').Split('/');
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Engine.PathEndsWith(o.transform, parts, path.StartsWith("/")));
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == t); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        /// <summary>
        /// Walks up through parents whether or not they are active; Unity's GetComponentInParent
        /// skips components on inactive GameObjects by default.
        /// </summary>
        public T GetComponentInParent<T>() { Transform t = transform; while (t != null && t.GetComponent<T>() == null) t = t.parent; return t == null ? default(T) : t.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; if (awoken && gameObject.activeInHierarchy) Engine.Message(this, value ? "OnEnable" : "OnDisable"); }
        }
        internal bool awoken, started;
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The returned Coroutine is a fresh empty object with no link to the routine, unlike
        /// Unity's, which identifies the running coroutine.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { Engine.Run(new Engine.Routine { owner = this, it = routine }); return new Coroutine(); }
        public void Invoke(string method, float time) { InvokeRepeating(method, time, 0); }
        public void InvokeRepeating(string method, float time, float repeatRate)
        {
            Engine.routines.Add(new Engine.Routine { owner = this, invoke = method, wake = Time.time + time, rate = repeatRate, frame = -1 });
        }
        public void CancelInvoke() { Engine.routines.RemoveAll(r => r.owner == (object)this && r.invoke != null); }
    }

    public sealed class Coroutine { }
}
