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

        /// <summary>Counts every change to any transform; a transform's world matrix is kept while it is unchanged.</summary>
        internal static int changes;
        [NonSerialized] int cachedAt = -1;
        [NonSerialized] float ma, mb, mc, md, tx, ty, sz, tz;

        static Vector3 Rotate(Vector3 v, float deg)
        {
            double r = deg * Math.PI / 180.0, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        /// <summary>The local-to-world matrix: x,y by a 2x2 matrix and a translation, z by a scale and an offset.</summary>
        void World()
        {
            if (cachedAt == changes) return;
            double r = lrot * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            float la = c * ls.x, lb = -s * ls.y, lc = s * ls.x, ld = c * ls.y;
            if (par == null) { ma = la; mb = lb; mc = lc; md = ld; tx = lp.x; ty = lp.y; sz = ls.z; tz = lp.z; }
            else
            {
                par.World();
                ma = par.ma * la + par.mb * lc; mb = par.ma * lb + par.mb * ld;
                mc = par.mc * la + par.md * lc; md = par.mc * lb + par.md * ld;
                tx = par.ma * lp.x + par.mb * lp.y + par.tx; ty = par.mc * lp.x + par.md * lp.y + par.ty;
                sz = par.sz * ls.z; tz = par.sz * lp.z + par.tz;
            }
            cachedAt = changes;
        }
        internal Vector3 TransformPoint(Vector3 p)
        {
            World();
            return new Vector3(ma * p.x + mb * p.y + tx, mc * p.x + md * p.y + ty, sz * p.z + tz);
        }
        internal Vector3 InverseTransformPoint(Vector3 w)
        {
            World();
            float det = ma * md - mb * mc, x = w.x - tx, y = w.y - ty;
            if (det == 0) return Vector3.zero;
            return new Vector3((md * x - mb * y) / det, (ma * y - mc * x) / det, Div(w.z - tz, sz));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        float WorldAngle { get { return lrot + (par == null ? 0 : par.WorldAngle); } }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); changes++; }
        }
        public Vector3 localPosition { get { return lp; } set { lp = value; changes++; } }
        public Vector3 localScale { get { return ls; } set { ls = value; changes++; } }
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
            set { lrot = Mathf.Repeat360(value.ez - (par == null ? 0 : par.WorldAngle)); changes++; }
        }
        public Quaternion localRotation { get { return Quaternion.Euler(0, 0, lrot); } set { lrot = value.ez; changes++; } }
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
            changes++;
            if (p != null) p.children.Add(this); else Host.roots.Add(this);
            Host.version++;
            if (worldPositionStays)
            {
                position = pos;
                lrot = Mathf.Repeat360(angle - (p == null ? 0 : p.WorldAngle));
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                changes++;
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
