// Stand-in for Unity's Resources, AssetBundle, AssetBundleManifest and prefab instancing (see README).
//
// No prefab or art exists here. Art loaded by path (Sprite, Texture, AudioClip, ...) is a blank placeholder named by
// the path's last part; a TextAsset reads <ResourcesFolder>/<path>(.txt|.json|.bytes) when that file exists.
// A prefab loaded by path is a placeholder template (outside the scene, never run) named by the path's last part,
// carrying the game's MonoBehaviour of that name if there is one. Instantiate makes the live copy. On a placeholder
// and its copies, Transform.Find of a missing child and GetChild past the end make placeholder children, and
// GetComponent of a missing component adds it. A serialized field (public or [SerializeField]) of the game's
// components that no method of the game ever stores to was set in the prefab's inspector, so it is filled: a
// GameObject/Transform field with the child named after the field, another component type with the nearest one on
// the object or its parents, else with that component on the child named after the field; an art field with a blank
// asset. Serialized strings, arrays and lists are never null, as after Unity loads a prefab.
//
// What a placeholder can't guess comes from the prefab's view file, <ResourcesFolder>/<path>.txt (for an
// AssetBundle, the asset name), read when the prefab is loaded. One command a line; '#' starts a comment line:
//   child PATH [N]             N (default 1) new children named by PATH's last part, under the rest of PATH
//   hide PATH                  SetActive(false)
//   add PATH TYPE              AddComponent by class name (the game's, else UnityEngine's)
//   set PATH TYPE.MEMBER VALUE...  sets a field or property of the TYPE component on PATH (added if missing)
//   call PATH TYPE.METHOD [VALUE...]  an inspector call: PATH's Button.onClick (or the UnityEvent onClick of a game
//                              component on PATH) calls METHOD(VALUE...) of the nearest TYPE component on PATH or its parents
// PATH is a '/' path of child names below the prefab root, '.' the root itself; missing objects on it are made.
// VALUE is a number, true/false, an enum name, text (a string takes the rest of the line), @PATH for the object
// at PATH (for a component member: that object's component of the member's type), an art asset's name (a blank
// Sprite, Texture ... of that name), or x,y[,z] for a Vector2/Vector3 (e.g. a Transform's localPosition). An array or List member takes each VALUE as one element. "Double quotes" keep
// a word with spaces together. Only serialized fields (and the state of UnityEngine's components) are copied by
// Instantiate, as in Unity.
//
// A stand-in AssetBundle file is text: its AssetBundleManifest has one line per bundle, "name dependency..." (a
// bundle's hash is that line);
// a TextAsset in it is the whole file; a GameObject in it is a placeholder prefab as above.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> folderType = new Dictionary<string, Type>();
        static string Folder(string path) => path.Substring(0, Math.Max(0, path.LastIndexOf('/')));

        // untyped: the type last loaded from the same folder, else a texture (an image's main asset)
        public static Object Load(string path) => Load(path, folderType.GetValueOrDefault(Folder(path), typeof(Texture2D)));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        /// <summary>
        /// Unity's LoadAll returns every asset of that type at the path; this stub returns only the
        /// single placeholder that Load&lt;T&gt; makes.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new[] { Load<T>(path) };
        static Object Load(string path, Type type)
        {
            folderType[Folder(path)] = type;
            // A path with no asset gives null in Unity; here a placeholder is made instead, so a
            // wrong path still loads.
            if (!cache.TryGetValue((path, type), out var o) || !o) cache[(path, type)] = o = Prefabs.Asset(path, type);
            return o;
        }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> open = new List<AssetBundle>();
        byte[] data;
        readonly List<Object> loaded = new List<Object>();

        /// <summary>
        /// Unity returns null when a bundle with the same content is already loaded; this stub
        /// opens another copy on every call.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null;
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null) return null;
            var b = new AssetBundle { data = binary };
            open.Add(b);
            return b;
        }
        /// <summary>
        /// Unity gives null for a name the bundle does not hold; this stub never checks the name
        /// and always returns an asset.
        /// </summary>
        public T LoadAsset<T>(string name) where T : Object
        {
            Object o = typeof(T) == typeof(TextAsset) ? new TextAsset(data)
                : typeof(T) == typeof(AssetBundleManifest) ? new AssetBundleManifest(Encoding.UTF8.GetString(data))
                : Prefabs.Asset(name, typeof(T));
            o.name = name;
            loaded.Add(o);
            return (T)o;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) loaded.ForEach(o => o.destroyed = true);
            destroyed = true;
            open.Remove(this);
        }
        public static void UnloadAllAssetBundles(bool unloadAllObjects) { foreach (var b in open.ToArray()) b.Unload(unloadAllObjects); }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> deps = new Dictionary<string, string[]>();
        readonly Dictionary<string, Hash128> hashes = new Dictionary<string, Hash128>();
        internal AssetBundleManifest(string text)
        {
            foreach (var line in text.Split('\n'))
            {
                var w = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length > 0) { deps[w[0]] = w.Skip(1).ToArray(); hashes[w[0]] = new Hash128(string.Join(" ", w)); }
            }
        }
        public Hash128 GetAssetBundleHash(string assetBundleName) => hashes.GetValueOrDefault(assetBundleName);
        public string[] GetAllAssetBundles() => deps.Keys.ToArray();
        public string[] GetAllDependencies(string assetBundleName) => deps.GetValueOrDefault(assetBundleName, new string[0]);
    }

    // a bundle's hash: here its manifest line stands for it
    public struct Hash128
    {
        readonly string value;
        internal Hash128(string value) { this.value = value; }
        public override bool Equals(object obj) => obj is Hash128 h && value == h.value;
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
    }

    static class Prefabs
    {
        static readonly Assembly Engine = typeof(Object).Assembly;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static bool loading;

        internal static Object Asset(string path, Type t)
        {
            if (t == typeof(GameObject)) return Template(path);
            string file = Path.Combine(PlayerLoop.ResourcesFolder, path);
            Object o = t == typeof(Sprite) ? Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f))
                : typeof(Texture).IsAssignableFrom(t) ? new Texture2D(100, 100)
                : t == typeof(TextAsset) ? new TextAsset(new[] { ".txt", ".json", ".bytes" }.Select(x => file + x)
                    .Where(File.Exists).Select(File.ReadAllBytes).FirstOrDefault() ?? new byte[0])
                : (Object)Activator.CreateInstance(t, true);
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return o;
        }

        static GameObject Template(string path)
        {
            var g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), null, true, true);
            bool was = loading;
            loading = true;
            try
            {
                var t = Named(g.name);
                if (t != null && t.Assembly != Engine && CanAdd(t)) g.AddComponent(t);
                View(g, path);
            }
            finally { loading = was; }
            if (!was) foreach (var c in g.Below(true).ToList()) Fill(c);
            return g;
        }

        internal static bool CanAdd(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        internal static void Fill(Component c)
        {
            if (loading) return;
            foreach (var f in Fields(c.GetType()).Where(f => f.DeclaringType.Assembly != Engine))
            {
                var v = f.GetValue(c);
                if (v is Object o ? o : v != null) continue;
                var ft = f.FieldType;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (IsList(ft)) f.SetValue(c, Activator.CreateInstance(ft));
                else if (typeof(Object).IsAssignableFrom(ft) && !Stored(f))
                    f.SetValue(c, ft == typeof(GameObject) ? c.transform.Find(f.Name).go
                        : typeof(Transform).IsAssignableFrom(ft) ? c.transform.Find(f.Name)
                        : typeof(Component).IsAssignableFrom(ft) ? Ancestor(c.transform, ft) ?? c.transform.Find(f.Name).GetComponent(ft)
                        : ft.GetConstructor(All, Type.EmptyTypes) != null || typeof(Texture).IsAssignableFrom(ft) ? Asset(f.Name, ft) : null);
            }
        }
        static Component Ancestor(Transform t, Type type)
        {
            for (; t is not null; t = t.par) foreach (var c in t.go.comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        // ---- which fields are serialized / copied ----
        static readonly Type[] core = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool Marked(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && PlayerLoop.GameAssemblies.Contains(t.Assembly);
        static bool Ser(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && Ser(t.GetElementType()) || IsList(t) && Ser(t.GetGenericArguments()[0])
            || t.Assembly == Engine && !typeof(Delegate).IsAssignableFrom(t) || Marked(t);
        // the game's serialized fields; all instance fields of UnityEngine's own classes (their state)
        static FieldInfo[] Fields(Type t)
        {
            if (fields.TryGetValue(t, out var r)) return r;
            var l = new List<FieldInfo>();
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                if (!core.Contains(b))
                    l.AddRange(b.GetFields(All | BindingFlags.DeclaredOnly).Where(f => b.Assembly == Engine
                        || !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Ser(f.FieldType)));
            return fields[t] = l.ToArray();
        }

        // ---- Instantiate ----
        internal static T Clone<T>(T original) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).go;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = Copy(src, null, map);
            root.name = src.name + "(Clone)";
            root.tr.lp = src.tr.position;
            root.tr.lr = src.tr.rotation;
            foreach (var p in map.ToList()) if (p.Key is Component) CopyFields(p.Key, p.Value, map, 0);
            root.asset = false;
            PlayerLoop.roots.Add(root);
            PlayerLoop.Refresh(root);
            return (T)map[original];
        }
        static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name, parent, s.ph, parent is null) { self = s.self, tag = s.tag };
            map[s] = g;
            map[s.tr] = g.tr;
            g.tr.lp = s.tr.lp; g.tr.lr = s.tr.lr; g.tr.ls = s.tr.ls;
            foreach (var c in s.comps.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
                if (n is Behaviour b) b.m_Enabled = ((Behaviour)c).m_Enabled;
                if (n is MonoBehaviour m) PlayerLoop.behaviours.Add(m);
            }
            foreach (var k in s.tr.kids) Copy(k.go, g.tr, map);
            return g;
        }
        static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(s.GetType())) f.SetValue(d, Copy(f.GetValue(s), map, depth));
        }
        // Objects inside the copied hierarchy map to their copies; arrays, lists and serializable classes are copied
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: case string: return v;
                case Object o: return map.GetValueOrDefault(o, o);
                case Array a when a.GetType().GetElementType().IsValueType: return a.Clone();
                case Array a:
                    var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return r;
                case IList l when IsList(v.GetType()):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) n.Add(Copy(x, map, depth));
                    return n;
                case Events.UnityEventBase e: return e.Clone(o => map.GetValueOrDefault(o, o)); // without run-time listeners
                case ICloneable c when v.GetType().Assembly == Engine: return c.Clone();
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 8 || !(t.Assembly == Engine || Marked(t))) return v;
            object d;
            try { d = Activator.CreateInstance(t, true); } catch (MissingMethodException) { d = RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, d, map, depth + 1);
            return d;
        }

        // ---- the game's stores to fields, read from its method bodies ----
        static HashSet<(Module, int)> stores;
        static int scanned = -1;
        static readonly Dictionary<short, OpCode> ops = typeof(OpCodes).GetFields().Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
        static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
        static bool Stored(FieldInfo f)
        {
            if (scanned != PlayerLoop.GameAssemblies.Count)
            {
                scanned = PlayerLoop.GameAssemblies.Count;
                stores = new HashSet<(Module, int)>();
                foreach (var t in PlayerLoop.GameAssemblies.SelectMany(Types))
                    foreach (var m in t.GetMethods(All | BindingFlags.Static | BindingFlags.DeclaredOnly).Cast<MethodBase>()
                        .Concat(t.GetConstructors(All | BindingFlags.Static | BindingFlags.DeclaredOnly))) Scan(m);
            }
            return stores.Contains((f.Module, f.MetadataToken));
        }
        // stfld/stsfld of anything but null
        static void Scan(MethodBase m)
        {
            byte[] il = m.GetMethodBody()?.GetILAsByteArray();
            for (int i = 0, prev = 0; il != null && i < il.Length;)
            {
                int code = il[i++];
                if (code == 0xFE) code = 0xFE00 | il[i++];
                if (!ops.TryGetValue(unchecked((short)code), out var op)) return;
                if ((code == 0x7D || code == 0x80) && prev != 0x14)
                    try
                    {
                        var f = m.Module.ResolveField(BitConverter.ToInt32(il, i), m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null,
                            m.IsGenericMethod ? m.GetGenericArguments() : null);
                        stores.Add((f.Module, f.MetadataToken));
                    }
                    catch (ArgumentException) { }
                prev = code;
                i += op.OperandType switch
                {
                    OperandType.InlineNone => 0,
                    OperandType.ShortInlineBrTarget or OperandType.ShortInlineI or OperandType.ShortInlineVar => 1,
                    OperandType.InlineVar => 2,
                    OperandType.InlineI8 or OperandType.InlineR => 8,
                    OperandType.InlineSwitch => 4 + 4 * BitConverter.ToInt32(il, i),
                    _ => 4,
                };
            }
        }

        // ---- names and view files ----
        static readonly Dictionary<string, Type> named = new Dictionary<string, Type>();
        static int namedFor = -1;
        static Type Named(string name)
        {
            if (namedFor != PlayerLoop.GameAssemblies.Count)
            {
                namedFor = PlayerLoop.GameAssemblies.Count;
                named.Clear();
                foreach (var t in PlayerLoop.GameAssemblies.SelectMany(Types).Concat(Types(Engine)))
                    if (typeof(Component).IsAssignableFrom(t)) named.TryAdd(t.Name, t);
            }
            return named.GetValueOrDefault(name);
        }

        static void View(GameObject root, string path)
        {
            var file = Path.Combine(PlayerLoop.ResourcesFolder, path + ".txt");
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
                if (w.Length < 2 || w[0].StartsWith("#")) continue;
                try { Command(root, w); } catch (Exception e) { Debug.LogError(file + ": " + line + ": " + e.Message); }
            }
        }
        static void Command(GameObject root, string[] w)
        {
            Transform At(string p) => p == "." ? root.tr : root.tr.Find(p);
            switch (w[0])
            {
                case "child":
                    int cut = w[1].LastIndexOf('/');
                    var under = cut < 0 ? root.tr : At(w[1].Substring(0, cut));
                    for (int i = w.Length > 2 ? int.Parse(w[2]) : 1; i > 0; i--) under.MakeChild(w[1].Substring(cut + 1));
                    break;
                case "hide": At(w[1]).go.SetActive(false); break;
                case "add": At(w[1]).go.AddComponent(Named(w[2]) ?? throw new ArgumentException("no component " + w[2])); break;
                case "set":
                    int dot = w[2].LastIndexOf('.');
                    var c = At(w[1]).go.GetComponent(Named(w[2].Substring(0, dot)) ?? throw new ArgumentException("no component " + w[2]));
                    string member = w[2].Substring(dot + 1);
                    var f = c.GetType().GetField(member, All);
                    var p = f == null ? c.GetType().GetProperty(member, All) ?? throw new ArgumentException("no member " + member) : null;
                    var ft = f?.FieldType ?? p.PropertyType;
                    var vals = w.Skip(3).ToArray();
                    object v;
                    if (ft == typeof(string)) v = string.Join(" ", vals);
                    else if (ft.IsArray || IsList(ft))
                    {
                        var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                        var list = ft.IsArray ? Array.CreateInstance(et, vals.Length) : (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < vals.Length; i++) { var x = Value(et, vals[i], At); if (ft.IsArray) list[i] = x; else list.Add(x); }
                        v = list;
                    }
                    else v = Value(ft, vals[0], At);
                    if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                    break;
                case "call":
                    int d = w[2].LastIndexOf('.');
                    Component target = null;
                    for (var t = At(w[1]); !target && t; t = t.parent) target = t.go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == w[2].Substring(0, d));
                    var m = target.GetType().GetMethod(w[2].Substring(d + 1), All);
                    var args = m.GetParameters().Select((q, i) => Value(q.ParameterType, w[3 + i], At)).ToArray();
                    // a game's own clickable (e.g. a custom toggle) keeps its UnityEvent onClick; else the Button's
                    var own = At(w[1]).go.GetComponents<MonoBehaviour>().Select(x => x.GetType().GetField("onClick")?.GetValue(x)).OfType<Events.UnityEventBase>().FirstOrDefault();
                    (own ?? At(w[1]).go.GetComponent<UI.Button>().onClick).persistent.Add((target, m, args));
                    break;
                default: throw new ArgumentException("unknown command");
            }
        }
        static object Value(Type t, string s, Func<string, Transform> at)
        {
            if (s.StartsWith("@")) { var o = at(s.Substring(1)); return t == typeof(GameObject) ? o.go : o.go.GetComponent(t); }
            if (typeof(Object).IsAssignableFrom(t)) return Asset(s, t);   // art (a Sprite, a Texture ...): a blank asset of that name
            if (t == typeof(Vector3) || t == typeof(Vector2)) // x,y[,z]
            {
                var f = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Append(0).ToArray();
                return t == typeof(Vector3) ? new Vector3(f[0], f[1], f[2]) : (object)new Vector2(f[0], f[1]);
            }
            return t.IsEnum ? Enum.Parse(t, s, true) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }
}
