// Stand-in for the Unity engine (UnityEngine): the orthographic camera, sprites and their renderers, animators,
// audio and particles. Nothing is drawn or heard: the host prints what a player would see or hear.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float farClipPlane { get; set; } = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        static Camera mainCamera;
        static int foundAt = -1;
        public static Camera main
        {
            get
            {
                if (foundAt == Host.version && mainCamera != null && mainCamera.tag == "MainCamera") return mainCamera;
                var cams = Host.SceneObjects().SelectMany(g => g.comps.OfType<Camera>()).ToList();
                foundAt = Host.version;
                return mainCamera = cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        internal Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, 0);
        }
        internal bool Sees(Bounds b)
        {
            Vector3 c = transform.position;
            float w = orthographicSize * aspect, h = orthographicSize;
            return b.max.x >= c.x - w && b.min.x <= c.x + w && b.max.y >= c.y - h && b.min.y <= c.y + h;
        }
    }

    public sealed class Sprite : Object
    {
        internal float width, height;
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(width, height, 0)); } }
        /// <summary>A blank placeholder sprite of the given size in world units, centred on its pivot.</summary>
        public static Sprite Create(string name, float width = 1f, float height = 1f)
        {
            return new Sprite { name = name, width = width, height = height };
        }
        /// <summary>A sprite over a rect of a texture, at 100 pixels a unit (the textures are blank).</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create("", rect.width / 100f, rect.height / 100f); }
    }

    public sealed class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public struct Rect
    {
        internal float width, height;
        public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
    }

    public sealed class Material : Object
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
    }

    public class Renderer : Component
    {
        internal bool on = true;
        internal string layerName = "Default";
        internal int order;
        [NonSerialized] internal Material mat;
        [NonSerialized] internal bool visible;
        public bool enabled { get { return on; } set { on = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Material material { get { return mat ?? (mat = new Material()); } }
        public string sortingLayerName { get { return layerName; } set { layerName = value; } }
        public int sortingOrder { get { return order; } set { order = value; } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        internal Sprite spr;
        internal Color col = Color.white;
        public Sprite sprite { get { return spr; } set { spr = value; } }
        public Color color { get { return col; } set { col = value; } }
        public override Bounds bounds
        {
            get
            {
                if (spr == null) return base.bounds;
                var corners = new[] { new Vector3(-1, -1), new Vector3(1, -1), new Vector3(1, 1), new Vector3(-1, 1) }
                    .Select(c => transform.TransformPoint(new Vector3(c.x * spr.width / 2, c.y * spr.height / 2, 0))).ToList();
                float x0 = corners.Min(c => c.x), x1 = corners.Max(c => c.x), y0 = corners.Min(c => c.y), y1 = corners.Max(c => c.y);
                return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        internal class State { internal float length; internal string next; internal List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>(); }
        internal Dictionary<string, State> states = new Dictionary<string, State>();
        [NonSerialized] internal string current = "Default";
        [NonSerialized] internal float time;
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) { if (!string.IsNullOrEmpty(stateName) && stateName != current) Enter(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = current }; }
        public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
        public void SetBool(string name, bool value) { bools[name] = value; }

        void Enter(string stateName)
        {
            current = stateName;
            time = 0;
            Host.Print("[anim] " + name + ": " + stateName);
            Advance(0f, true);
        }
        /// <summary>Moves the state on by dt: fires its events and goes to the state that follows when it ends.</summary>
        internal void Advance(float dt, bool fromStart = false)
        {
            State s;
            if (!states.TryGetValue(current, out s)) return;
            float before = time;
            time += dt;
            string at = current;
            foreach (var e in s.events.ToList())
                if ((e.Key > before || (fromStart && e.Key <= 0)) && e.Key <= time && current == at && !destroyed)
                    Host.Send(gameObject, e.Value);
            if (current == at && s.next != null && time >= s.length && !destroyed) Enter(s.next);
        }
    }

    public sealed class AudioClip : Object
    {
        internal float length = 1f;
        public AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public float spatialBlend;
        [NonSerialized] internal bool playing, announced;
        [NonSerialized] internal float startAt;
        public bool isPlaying { get { return playing && (loop || clip == null || Time.time < startAt + clip.length); } }
        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            playing = true;
            announced = false;
            startAt = Time.time + delay;
            Announce();
        }
        public void Stop() { playing = false; }
        internal void Announce()
        {
            if (!playing || announced || Time.time < startAt - 1e-4f) return;
            announced = true;
            if (!mute && clip != null && clip.name != "") Host.Print("[sound] " + clip.name);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration { get; set; } = 1f;
        [NonSerialized] internal bool playing;
        [NonSerialized] float startAt;
        public bool isPlaying { get { return playing && Time.time < startAt + duration; } }
        public void Play() { playing = true; startAt = Time.time; Host.Print("[particles] " + name); }
        public void Stop() { playing = false; }
    }
}
