// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, behaviours, coroutines and attributes,
// with Unity's rules (a destroyed object equals null, messages called by name, Destroy at the end of the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public int GetInstanceID() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Host.Clone(original, null);
            Transform t = clone is GameObject ? ((GameObject)(Object)clone).transform : ((Component)(Object)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }
        public static void Destroy(Object obj) { if (obj != null) Host.DestroyLater(obj); }
        public static void DestroyImmediate(Object obj) { if (obj != null) Host.DestroyNow(obj); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Components<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, asset;
        internal Transform tr;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            tr.gameObject = this;
            comps.Add(tr);
            Host.Register(this);
            foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }

        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        internal bool IsAsset { get { return asset || (tr.parent != null && tr.parent.gameObject.IsAsset); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Host.version++;
            Host.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.type != null && GetComponent(rc.type) == null) AddComponent(rc.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            Host.version++;
            Host.Added(c);
            return c;
        }
        public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
        internal Component GetComponent(Type t) { return comps.FirstOrDefault(c => t.IsInstanceOfType(c)); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.SceneObjects().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, started;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.tr; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.comps.OfType<T>());
            foreach (Transform child in t.children.ToList()) Collect(child, includeInactive, found);
        }
        public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.comps.OfType<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
        [NonSerialized] internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        }
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = this, name = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(string methodName) { foreach (var co in coroutines.Where(c => c.name == methodName).ToList()) co.Stop(); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() { foreach (var co in coroutines.ToList()) co.Stop(); }

        public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
    }

    public sealed class Coroutine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string name;
        internal float waitUntil;
        internal int readyFrame;
        internal bool done;

        internal bool Ready { get { return !done && Host.frame >= readyFrame && Time.time >= waitUntil - 1e-4f; } }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Exception(e); Stop(); return; }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                if (top.Current is IEnumerator) { stack.Push((IEnumerator)top.Current); continue; }
                readyFrame = Host.frame + 1;
                var wait = top.Current as WaitForSeconds;
                waitUntil = wait != null ? Time.time + wait.seconds : 0f;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }
}
