// Stand-in for the Unity engine (UnityEngine): the player loop and the host's side of it. The example and the tests
// use the public members here to register and load levels, step frames, move and press the pointer, mark assets,
// give animators their states and set the seed, the prefs file and the tilt. Everything a player would see or hear
// is printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public const float DeltaTime = 1f / 60f;
        public static Action<string> Output = Console.WriteLine;

        internal static int frame;
        internal static string levelName = "";
        internal static List<Transform> roots = new List<Transform>();
        static List<GameObject> all = new List<GameObject>();
        static List<Object> toDestroy = new List<Object>();
        static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static Dictionary<string, int> layers = new Dictionary<string, int>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;
        static bool building;

        // ---- host calls ----
        public static void RegisterLevel(string name, Action build) { levels[name] = build; }
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in all.ToList()) if (!go.destroyed && go.tr.par == null) DestroyNow(go);
            pressed = downReceiver = mouseTarget = dragTarget = null;
            clickTarget = null;
            levelName = name;
            Print("[level] " + name);
            building = true;
            try { levels[name](); }
            finally { building = false; }
            foreach (Component c in SceneObjects().SelectMany(go => go.comps).OrderBy(c => c.id).ToList()) Awake(c);
        }
        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void Wait(float seconds) { Step((int)Math.Round(seconds / DeltaTime)); }
        public static void MovePointer(Vector2 world) { Input.pointer = Camera.main.WorldToScreenPoint(world); }
        public static void Press() { Input.pressed = true; }
        public static void Release() { Input.pressed = false; }
        public static Vector2 PointerWorld { get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); } }
        public static void MarkAsset(GameObject go) { go.asset = true; version++; }
        public static void Seed(int seed) { Random.rng = new System.Random(seed); }
        public static void PrefsFile(string path) { PlayerPrefs.Open(path); }
        public static void Tilt(float x) { Input.tilt = new Vector3(x, 0, 0); }
        /// <summary>Gives an animator what its controller asset would: a state's length, the state after it and its events.</summary>
        public static void State(Animator animator, string state, float length, string next = null, params (float time, string method)[] events)
        {
            var s = new Animator.State { length = length, next = next };
            foreach (var e in events) s.events.Add(new KeyValuePair<float, string>(e.time, e.method));
            animator.states[state] = s;
        }
        /// <summary>The scene's objects in hierarchy order, inactive ones too when asked (assets left out).</summary>
        public static IEnumerable<GameObject> Scene(bool includeInactive = false)
        {
            if (!includeInactive) return SceneObjects();
            return roots.ToList().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).Where(g => !g.IsAsset && !g.destroyed).ToList();
        }
        public static string StateOf(Animator animator) { return animator.current; }
        public static IEnumerable<Collider2D> CollidersOf(GameObject go) { return go.comps.OfType<Collider2D>(); }
        public static string Path(Transform t) { return t.par == null ? t.name : Path(t.par) + "/" + t.name; }

        // ---- engine internals ----
        internal static void Print(string line) { Output(line); }
        internal static void Exception(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
        internal static int Layer(string name)
        {
            int l;
            if (!layers.TryGetValue(name, out l)) layers[name] = l = 8 + layers.Count;
            return l;
        }
        internal static void Register(GameObject go) { all.Add(go); roots.Add(go.tr); version++; }

        /// <summary>Active scene objects in hierarchy order (assets and inactive branches left out).</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            if (cachedAt == version) return cached;
            var list = new List<GameObject>();
            foreach (Transform r in roots.ToList()) Walk(r, list);
            cachedAt = version;
            return cached = list;
        }
        /// <summary>Bumped by every change to the hierarchy, activity or assets, so that the scene's list can be kept.</summary>
        internal static int version;
        static int cachedAt = -1;
        static List<GameObject> cached;
        static void Walk(Transform t, List<GameObject> list)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || !go.active || go.asset) return;
            list.Add(go);
            foreach (Transform c in t.children.ToList()) Walk(c, list);
        }
        internal static IEnumerable<Collider2D> Colliders()
        {
            return Components<Collider2D>().Where(c => c.enabled);
        }
        static Dictionary<Type, KeyValuePair<int, object>> byType = new Dictionary<Type, KeyValuePair<int, object>>();
        /// <summary>The scene's components of a type, in hierarchy order (kept while the scene is unchanged).</summary>
        internal static List<T> Components<T>()
        {
            KeyValuePair<int, object> kept;
            if (byType.TryGetValue(typeof(T), out kept) && kept.Key == version) return (List<T>)kept.Value;
            var list = SceneObjects().SelectMany(g => g.comps.OfType<T>()).ToList();
            byType[typeof(T)] = new KeyValuePair<int, object>(version, list);
            return list;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            return methods[(type, name)] = m;
        }
        /// <summary>Calls a message on one component, by name, private ones too.</summary>
        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null || m.GetParameters().Length != args.Length) return null;
            try { return m.Invoke(c, args); }
            catch (Exception e) { Exception(e); return null; }
        }
        /// <summary>Sends a message to every behaviour of an object.</summary>
        internal static void Send(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour b in go.comps.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && !go.destroyed) Call(b, name, args);
        }

        internal static void Added(Component c)
        {
            Serialize(c);
            if (!building && !c.gameObject.IsAsset && c.gameObject.activeInHierarchy) Awake(c);
        }
        /// <summary>Like Unity's serializer, gives a new script's unset serialized fields their empty values.</summary>
        static void Serialize(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                        f.SetValue(c, Activator.CreateInstance(ft));
                }
        }
        static void Awake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (c is MonoBehaviour) Call(c, "Awake");
        }
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || go.IsAsset) return;
            if (!now)
                foreach (MonoBehaviour b in go.tr.GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
            else if (!building)
                AwakeBranch(go.tr);
        }
        /// <summary>Awakes the components of an active branch that have not been awoken yet.</summary>
        static void AwakeBranch(Transform root)
        {
            var list = new List<GameObject>();
            Walk(root, list);
            foreach (GameObject g in list) foreach (Component c in g.comps.ToList()) Awake(c);
        }

        internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            version++;
            GameObject go = o as GameObject;
            if (go == null && o is Transform) go = ((Transform)o).gameObject;
            if (go != null)
            {
                foreach (Transform child in go.tr.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.comps.ToList()) Remove(c);
                go.destroyed = true;
                if (go.tr.par != null) go.tr.par.children.Remove(go.tr); else roots.Remove(go.tr);
                all.Remove(go);
            }
            else if (o is Component)
            {
                Remove((Component)o);
                ((Component)o).gameObject.comps.Remove((Component)o);
            }
            else o.destroyed = true;
        }
        static void Remove(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                b.StopAllCoroutines();
                b.invokes.Clear();
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void RequestLevel(string name)
        {
            if (levels.ContainsKey(name)) pendingLevel = name;
            else Print("Error: level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is GameObject ? (GameObject)(Object)original : ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Transform.changes++;
            copy.tr.lp = source.tr.position;
            copy.tr.lrot = source.tr.rotation.ez;
            copy.tr.ls = source.tr.lossyScale;
            if (parent != null) copy.tr.SetParent(parent, false);
            if (!building && copy.activeInHierarchy) AwakeBranch(copy.tr);
            return (T)map[original];
        }
        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.tr is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.active = source.active;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.tr] = copy.tr;
            foreach (Component c in source.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.tr.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.tr.SetParent(copy.tr, false);
            }
            return copy;
        }
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (from is Transform && f.Name != "lp" && f.Name != "lrot" && f.Name != "ls" && f.Name != "size") continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (v is Object && map.TryGetValue(v, out mapped)) return mapped;
            if (v is Array)
            {
                var a = (Array)v;
                var copy = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is System.Collections.IList && v.GetType().IsGenericType)
            {
                var copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (System.Collections.IList)v) copy.Add(CopyValue(e, map));
                return copy;
            }
            if (v is Events.UnityEvent)
            {
                var copy = (Events.UnityEvent)Activator.CreateInstance(v.GetType());
                foreach (Events.UnityAction a in ((Events.UnityEvent)v).listeners)
                    copy.listeners.Add(a.Target != null && map.ContainsKey(a.Target)
                        ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), map[a.Target], a.Method)
                        : a);
                return copy;
            }
            return v;
        }

        // ---- the frame ----
        static Vector2 lastPointer;
        static bool wasPressed, uiPress, dragging;
        static GameObject mouseTarget, pressed, downReceiver, dragTarget;
        static UI.Button clickTarget;

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Components<MonoBehaviour>();
        }
        static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && !c.gameObject.IsAsset; }

        static void Frame()
        {
            frame++;
            for (int pass = 0; pass < 5; pass++)
            {
                var starting = Behaviours().Where(b => b.awoken && !b.started && b.enabled).ToList();
                if (starting.Count == 0) break;
                foreach (MonoBehaviour b in starting)
                {
                    if (b.started || !Live(b)) continue;
                    b.started = true;
                    object r = Call(b, "Start");
                    if (r is System.Collections.IEnumerator) b.StartCoroutine((System.Collections.IEnumerator)r);
                }
            }
            Physics2D.Step(DeltaTime);
            Pointer();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled && Live(b)) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                foreach (Coroutine co in b.coroutines.ToList()) if (co.Ready && Live(b)) co.Step();
                foreach (var inv in b.invokes.ToList())
                {
                    if (Time.time < inv.Value - 1e-4f || !b.invokes.Contains(inv) || b.destroyed) continue;
                    b.invokes.Remove(inv);
                    Call(b, inv.Key);
                }
            }
            foreach (GameObject g in SceneObjects())
                foreach (Component c in g.comps.ToList())
                {
                    if (c is Animator && ((Animator)c).enabled && !c.destroyed) ((Animator)c).Advance(DeltaTime);
                    if (c is AudioSource) ((AudioSource)c).Announce();
                }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.enabled && Live(b)) Call(b, "LateUpdate");
            Camera cam = Camera.main;
            if (cam != null)
                foreach (Renderer r in Components<Renderer>())
                {
                    if (!r.gameObject.comps.OfType<MonoBehaviour>().Any(b => Method(b.GetType(), "OnBecameVisible") != null || Method(b.GetType(), "OnBecameInvisible") != null)) continue;
                    bool seen = r.enabled && cam.Sees(r.bounds);
                    if (seen == r.visible) continue;
                    r.visible = seen;
                    Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible");
                }
            while (toDestroy.Count > 0)
            {
                Object o = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevel(level);
            }
        }

        static void Pointer()
        {
            Vector2 at = Input.pointer;
            var data = new PointerEventData(EventSystem.current) { position = at };
            if (Input.pressed && !wasPressed)
            {
                UI.Graphic hit = EventSystem.UIHits(at).FirstOrDefault();
                uiPress = hit != null;
                dragging = false;
                if (uiPress)
                {
                    pressed = hit.gameObject;
                    downReceiver = Execute<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
                    clickTarget = hit.GetComponentInParent<UI.Button>();
                    dragTarget = null;
                    for (Transform t = pressed.tr; t != null && dragTarget == null; t = t.par)
                        if (Handlers<IBeginDragHandler>(t.gameObject).Count + Handlers<IDragHandler>(t.gameObject).Count + Handlers<IEndDragHandler>(t.gameObject).Count > 0)
                            dragTarget = t.gameObject;
                }
                else
                {
                    Camera cam = Camera.main;
                    RaycastHit2D world = cam == null ? new RaycastHit2D() : Physics2D.RaycastAll(cam.ScreenToWorldPoint(at), Vector2.zero, 0f).FirstOrDefault();
                    mouseTarget = null;
                    if (world.collider != null)
                    {
                        Rigidbody2D body = world.collider.attachedRigidbody;
                        mouseTarget = body != null ? body.gameObject : world.collider.gameObject;
                        Send(mouseTarget, "OnMouseDown");
                    }
                }
            }
            else if (Input.pressed && wasPressed)
            {
                if (uiPress && dragTarget != null && at != lastPointer)
                {
                    if (!dragging)
                    {
                        dragging = true;
                        Execute<IBeginDragHandler>(dragTarget, h => h.OnBeginDrag(data), false);
                    }
                    Execute<IDragHandler>(dragTarget, h => h.OnDrag(data), false);
                }
                else if (!uiPress && mouseTarget != null) Send(mouseTarget, "OnMouseDrag");
            }
            else if (!Input.pressed && wasPressed)
            {
                if (uiPress)
                {
                    if (downReceiver != null) foreach (var h in Handlers<IPointerUpHandler>(downReceiver)) h.OnPointerUp(data);
                    if (dragging && dragTarget != null) Execute<IEndDragHandler>(dragTarget, h => h.OnEndDrag(data), false);
                    UI.Graphic over = EventSystem.UIHits(at).FirstOrDefault();
                    UI.Button release = over == null ? null : over.GetComponentInParent<UI.Button>();
                    if (clickTarget != null && release == clickTarget && clickTarget.interactable && clickTarget.enabled && Live(clickTarget))
                        clickTarget.onClick.Invoke();
                }
                else if (mouseTarget != null) Send(mouseTarget, "OnMouseUp");
                pressed = downReceiver = mouseTarget = dragTarget = null;
                clickTarget = null;
            }
            wasPressed = Input.pressed;
            lastPointer = at;
        }
        static List<T> Handlers<T>(GameObject go)
        {
            return go.comps.OfType<T>().Where(h => !(h is Behaviour) || (((Behaviour)(object)h).enabled && Live((Component)(object)h))).ToList();
        }
        /// <summary>Sends a UI event to the first object from the hit upward that handles it (or to that object only); returns it.</summary>
        static GameObject Execute<T>(GameObject from, Action<T> act, bool upward = true)
        {
            for (Transform t = from.tr; t != null && (upward || t == from.tr); t = t.par)
            {
                var hs = Handlers<T>(t.gameObject);
                if (hs.Count == 0) continue;
                foreach (T h in hs)
                {
                    try { act(h); } catch (Exception e) { Exception(e); }
                }
                return t.gameObject;
            }
            return null;
        }
    }
}
