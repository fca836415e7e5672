// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform. Rotation is about z only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 lp;
        internal float lrot;
        internal Vector3 ls = Vector3.one;
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        static Vector3 Rotate(Vector3 v, float deg)
        {
            double r = deg * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = lp + Rotate(new Vector3(p.x * ls.x, p.y * ls.y, p.z * ls.z), lrot);
            return par == null ? local : par.TransformPoint(local);
        }
        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 inParent = par == null ? w : par.InverseTransformPoint(w);
            Vector3 d = Rotate(new Vector3(inParent.x - lp.x, inParent.y - lp.y, inParent.z - lp.z), -lrot);
            return new Vector3(Div(d.x, ls.x), Div(d.y, ls.y), Div(d.z, ls.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        float WorldAngle { get { return lrot + (par == null ? 0 : par.WorldAngle); } }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = par == null ? Vector3.one : par.lossyScale;
                return new Vector3(s.x * ls.x, s.y * ls.y, s.z * ls.z);
            }
        }
        public Quaternion rotation
        {
            get { return Quaternion.Euler(0, 0, WorldAngle); }
            set { lrot = Mathf.Repeat360(value.ez - (par == null ? 0 : par.WorldAngle)); }
        }
        public Quaternion localRotation { get { return Quaternion.Euler(0, 0, lrot); } set { lrot = value.ez; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            float angle = WorldAngle;
            bool was = gameObject.activeInHierarchy;
            if (par != null) par.children.Remove(this); else Host.roots.Remove(this);
            par = p;
            if (p != null) p.children.Add(this); else Host.roots.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                lrot = Mathf.Repeat360(angle - (p == null ? 0 : p.WorldAngle));
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy) Host.ActiveChanged(gameObject, was);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
        public Vector3 TransformDirection(Vector3 direction) { return Rotate(direction, WorldAngle); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        internal Vector2 size = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }

        /// <summary>The rect in world units: centred on the position, sized by sizeDelta times the lossy scale.</summary>
        internal bool Contains(Vector2 world)
        {
            Vector3 c = position, s = lossyScale;
            return Math.Abs(world.x - c.x) <= Math.Abs(size.x * s.x) / 2 && Math.Abs(world.y - c.y) <= Math.Abs(size.y * s.y) / 2;
        }
    }
}
