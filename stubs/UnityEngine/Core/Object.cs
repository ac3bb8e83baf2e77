// Stand-in for Unity's Object, GameObject, Component, Behaviour and inspector attributes (see README).
// Destroyed objects compare equal to null; components live on a GameObject whose first component is its
// (Rect)Transform. Placeholders (see Prefabs.cs) make missing children and components when asked for them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name = "";
        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Prefabs.Clone(original);
        public static void Destroy(Object obj, float t = 0f) => PlayerLoop.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            // This marks the top root of the hierarchy, so a child object, or a component on a
            // child, keeps its whole tree. Unity applies DontDestroyOnLoad only to root objects
            // and logs a warning for any other object.
            if (g is not null) g.tr.Root.go.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object =>
            PlayerLoop.RootObjects().SelectMany(r => r.Below(false)).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal readonly Transform tr;
        // self: activeSelf; live: active in the scene (kept equal to activeInHierarchy by PlayerLoop.Refresh);
        // asset: a template root outside the scene; ph: a placeholder; keep: DontDestroyOnLoad
        internal bool self = true, live, asset, ph, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null, false) => PlayerLoop.Refresh(this);
        internal GameObject(string name, Transform parent, bool placeholder, bool asset = false)
        {
            this.name = name; ph = placeholder; this.asset = asset;
            comps.Add(tr = new RectTransform { go = this });
            if (parent is not null) { tr.par = parent; parent.kids.Add(tr); }
            else if (!asset) PlayerLoop.roots.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag. Unity throws when a tag is set that is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => self;
        public bool activeInHierarchy => live;
        public void SetActive(bool value) { if (self != value) { self = value; PlayerLoop.Refresh(this); } }
        // active by its own and its parents' flags, also inside a template
        internal bool On => self && !destroyed && (tr.par is null || tr.par.go.On);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return tr;
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (Own(r.m_Type0) is null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m) PlayerLoop.behaviours.Add(m);
            if (ph) Prefabs.Fill(c);
            if (c is MonoBehaviour b) PlayerLoop.Sync(b);
            return c;
        }

        Component Own(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => Own(type) ?? (ph && Prefabs.CanAdd(type) ? AddComponent(type) : null);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (var c in Below(includeInactive)) if (c is T t) return t;
            return ph ? GetComponent<T>() : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().ToArray();

        // this object and everything under it, in hierarchy order; without inactive ones unless asked
        internal IEnumerable<GameObject> Tree(bool inactive = true, bool top = true)
        {
            if (!inactive && !(top ? On : self)) yield break;
            yield return this;
            foreach (var k in tr.kids.ToArray()) foreach (var g in k.go.Tree(inactive, false)) yield return g;
        }
        internal IEnumerable<Component> Below(bool inactive) => Tree(inactive).SelectMany(g => g.comps.ToArray());
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m) PlayerLoop.Sync(m); }
        }
        public bool isActiveAndEnabled => m_Enabled && go.live;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; } }
}
