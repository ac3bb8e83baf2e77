// Stand-in for Unity's Transform and RectTransform (see README): parent, children in sibling order, Find,
// local and world position/rotation/scale. Every GameObject here carries a RectTransform, as UI objects do.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        Vector3 Lossy => par is null ? ls : Vector3.Scale(par.Lossy, ls);
        public Quaternion rotation
        {
            get => par is null ? lr : par.rotation * lr;
            set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => par is null ? lp : par.position + par.rotation * Vector3.Scale(par.Lossy, lp);
            set => lp = par is null ? value : Div(Quaternion.Inverse(par.rotation) * (value - par.position), par.Lossy);
        }
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public Vector3 up => rotation * Vector3.up;
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        internal Transform Root => par is null ? this : par.Root;
        public Transform parent { get => par; set => SetParent(value); }
        // Keeps the world position, rotation and scale, as Unity's SetParent(p) does.
        public void SetParent(Transform p)
        {
            if (ReferenceEquals(p, par)) return;
            for (var a = p; a is not null; a = a.par) if (a == this) return;
            Vector3 wp = position, ws = Lossy; Quaternion wr = rotation;
            if (par is null) PlayerLoop.roots.Remove(go); else par.kids.Remove(this);
            par = p;
            if (p is not null) p.kids.Add(this); else if (!go.asset) PlayerLoop.roots.Add(go);
            rotation = wr; position = wp; ls = p is null ? ws : Div(ws, p.Lossy);
            PlayerLoop.Refresh(go);
        }

        public int childCount => kids.Count;
        public Transform GetChild(int index)
        {
            while (go.ph && index >= kids.Count) MakeChild("Child" + kids.Count);
            if (index < 0 || index >= kids.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return kids[index];
        }
        // "a/b/c" below this transform; on a placeholder a missing child is made
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
                if ((t = t.kids.Find(k => k.name == part) ?? (t.go.ph ? t.MakeChild(part) : null)) is null) return null;
            return t;
        }
        internal Transform MakeChild(string name) { var g = new GameObject(name, this, true); PlayerLoop.Refresh(g); return g.tr; }

        public int GetSiblingIndex() => par is null ? PlayerLoop.roots.IndexOf(go) : par.kids.IndexOf(this);
        public void SetAsFirstSibling() => Sibling(0);
        public void SetAsLastSibling() => Sibling(int.MaxValue);
        void Sibling(int i) { if (par is null) Move(PlayerLoop.roots, go, i); else Move(par.kids, this, i); }
        static void Move<T>(List<T> l, T x, int i) { if (l.Remove(x)) l.Insert(Math.Min(i, l.Count), x); }

        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// The rect is always the sizeDelta around the pivot, since there are no anchors here. In
        /// Unity the size also gains the parent's size times the anchor spread, so the two match
        /// only when a RectTransform's anchors coincide.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
