// Stand-in for the player's hands and eyes on a Unity screen: the device (see README, DESIGN "The device").
// PATH: object names separated by '/'. The first name is a root object's (PlayerLoop.RootObjects()); when no root
// has that name, it may name any object anywhere (first in hierarchy order); the rest are child names below it.
// An active object is preferred to an inactive one on a path of the same names. Finding never makes objects.
// Pointer events go, like Unity's event system, to the nearest object from the target upwards that handles them.
// A window is an active copy of a prefab placed under a scene object, or an active object carrying a game
// MonoBehaviour (not UnityEngine's) whose class derives from a class named WindowBase. Screen() lists windows in hierarchy order, and under each its active elements, each by its path
// from the root: a Text `PATH "text"`, an InputField `PATH [input] "text"` (its own child Texts skipped), a toggle
// `PATH [on]`/`PATH [off]` (a Toggle, or any game component with a bool isOn), a Slider `PATH [value]`. Empty texts
// are skipped.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class DeviceException : Exception { public DeviceException(string message) : base(message) { } }

    public static class Device
    {
        static IEnumerable<Transform> Children(Transform t) { for (int i = 0; i < t.childCount; i++) yield return t.GetChild(i); }
        static IEnumerable<Transform> Roots => PlayerLoop.RootObjects().Select(g => g.transform).ToList();
        static IEnumerable<Transform> All(Transform t) => new[] { t }.Concat(Children(t).SelectMany(All));
        static IEnumerable<Transform> ActiveFirst(IEnumerable<Transform> ts, string name)
        {
            var m = ts.Where(t => t.name == name).ToList();
            return m.Where(t => t.gameObject.activeInHierarchy).Concat(m.Where(t => !t.gameObject.activeInHierarchy));
        }
        static string PathOf(Transform t) => t.parent ? PathOf(t.parent) + "/" + t.name : t.name;

        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            var first = ActiveFirst(Roots, parts[0]).ToList();
            if (first.Count == 0) first = ActiveFirst(Roots.SelectMany(All), parts[0]).ToList();
            Transform found = null;
            foreach (var t in first) { var r = Below(t, parts, 1); if (r && r.gameObject.activeInHierarchy) return r.gameObject; found = found ? found : r; }
            return found ? found.gameObject : null;
        }
        static Transform Below(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            Transform found = null;
            foreach (var c in ActiveFirst(Children(t), parts[i])) { var r = Below(c, parts, i + 1); if (r && r.gameObject.activeInHierarchy) return r; found = found ? found : r; }
            return found;
        }
        static GameObject Usable(string path)
        {
            var go = Find(path);
            if (!go) throw new DeviceException("not found: " + path);
            if (!go.activeInHierarchy) throw new DeviceException("not active: " + path);
            return go;
        }
        static T First<T>(GameObject go, string path) where T : Component
            => go.GetComponents<T>().FirstOrDefault() ?? throw new DeviceException("no " + typeof(T).Name + ": " + path);

        // Sends the event to the nearest object from go upwards with an enabled handler; returns that object.
        static GameObject Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (var t = go.transform; t; t = t.parent)
            {
                var hs = t.GetComponents<Component>().Where(c => !(c is Behaviour b) || b.enabled).OfType<T>().ToList();
                if (hs.Count == 0) continue;
                foreach (var h in hs) call(h);
                return t.gameObject;
            }
            return null;
        }

        // The pointer goes down on go: the event that its up and click carry on
        static PointerEventData Down(GameObject go)
        {
            var e = new PointerEventData { position = go.transform.position };
            // With no down handler, pointerPress falls back to go itself; Unity's
            // StandaloneInputModule falls back to the nearest click handler instead, which may be
            // none.
            e.pointerPress = Send<IPointerDownHandler>(go, h => h.OnPointerDown(e)) ?? go;
            return e;
        }

        public static void Click(string path)
        {
            var go = Usable(path);
            var e = Down(go);
            Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(e));
            Input.ReleaseMouse();
        }

        // Presses the left button on PATH and holds it down (GetMouseButton(0)); the returned action releases it.
        public static Action Press(string path)
        {
            var e = Down(Usable(path));
            Input.PressMouse();
            return () => { Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e)); Input.ReleaseMouse(); };
        }

        // Holds the left button down on PATH while SECONDS of frames run, then releases it.
        public static void Hold(string path, float seconds)
        {
            var release = Press(path);
            PlayerLoop.RunFor(seconds);
            release();
        }

        // Drags from PATH by (dx, dy) and lets go: begin, drag and end go to the nearest handlers, then the pointer goes up.
        public static void Drag(string path, float dx, float dy)
        {
            var go = Usable(path);
            var e = Down(go);
            e.delta = new Vector2(dx, dy);
            // The whole drag happens in one step, with end drag before pointer up; Unity's
            // StandaloneInputModule spreads a drag over frames and sends pointer up before end
            // drag.
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(e));
            Send<IDragHandler>(go, h => h.OnDrag(e));
            Send<IEndDragHandler>(go, h => h.OnEndDrag(e));
            Send<IPointerUpHandler>(e.pointerPress, h => h.OnPointerUp(e));
            Input.ReleaseMouse();
        }

        // An InputField gets the text; a Slider (no InputField) is dragged to the typed value.
        public static void Type(string path, string text)
        {
            var go = Usable(path);
            var slider = go.GetComponents<Slider>().FirstOrDefault();
            if (slider && !go.GetComponents<InputField>().Any()) { slider.value = float.Parse(text, CultureInfo.InvariantCulture); return; }
            var field = First<InputField>(go, path);
            if (!field.interactable) throw new DeviceException("not interactable: " + path);
            field.text = text;
            field.onEndEdit.Invoke(field.text);
        }

        // A Toggle flips; a game's own toggle (no Toggle on the object) is clicked.
        public static void Toggle(string path)
        {
            var t = Usable(path).GetComponents<UI.Toggle>().FirstOrDefault();
            // A Toggle flips here even when it is not interactable; in Unity a click on a
            // non-interactable Toggle changes nothing.
            if (t) t.isOn = !t.isOn; else Click(path);
        }

        public static void Key(string name)
        {
            if (!Enum.TryParse(name, true, out KeyCode key)) throw new DeviceException("no key " + name);
            Input.PressKey(key);
        }

        public static void Wait(float seconds) { PlayerLoop.RunFor(seconds); }

        // a prefab's copy placed under a scene object (a window opened by path, e.g. "CommonUI"), or a WindowBase
        static bool IsWindow(GameObject go) => go.ph && !(go.transform.parent?.gameObject.ph ?? false) || go.GetComponents<MonoBehaviour>().Any(m =>
        {
            if (m.GetType().Assembly == typeof(Device).Assembly) return false;
            for (var t = m.GetType(); t != null; t = t.BaseType) if (t.Name == "WindowBase") return true;
            return false;
        });
        static string Quote(string s) => "\"" + s.Replace("\r", "").Replace("\n", "\\n") + "\"";
        static string OnOff(GameObject go)
        {
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                var t = c.GetType();
                if ((t.GetProperty("isOn")?.GetValue(c) ?? t.GetField("isOn")?.GetValue(c)) is bool on) return on ? "[on]" : "[off]";
            }
            return null;
        }

        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (var w in Roots.SelectMany(All).Where(t => t.gameObject.activeInHierarchy && IsWindow(t.gameObject)))
            {
                sb.Append("window ").AppendLine(PathOf(w));
                Items(w, sb);
            }
            return sb.ToString();
        }
        // The active elements below t, leaving nested windows to their own listing.
        static void Items(Transform t, StringBuilder sb)
        {
            foreach (var c in Children(t))
            {
                var go = c.gameObject;
                if (!go.activeSelf || IsWindow(go)) continue;
                var input = go.GetComponents<InputField>().FirstOrDefault();
                var text = go.GetComponents<Text>().FirstOrDefault(x => x.enabled && x.text != "");
                var slider = go.GetComponents<Slider>().FirstOrDefault();
                var parts = new[] { OnOff(go), slider ? "[" + slider.value.ToString(CultureInfo.InvariantCulture) + "]" : null,
                    input ? "[input] " + Quote(input.text) : text ? Quote(text.text) : null }.Where(p => p != null);
                if (parts.Any()) sb.Append("  ").Append(PathOf(c)).Append(' ').AppendLine(string.Join(" ", parts));
                if (!input) Items(c, sb);
            }
        }

        const string Usage = "usage: click PATH | hold PATH SECONDS | drag PATH DX DY | type PATH TEXT | toggle PATH | key NAME | screen | wait SECONDS | quit";

        // Frames paced to real time (1/60 s); one command from input between two frames. Returns on quit, at the
        // end of input, or when the game quits (Application.Quit).
        public static int RunInteractive(TextReader input, TextWriter output)
        {
            var queue = new ConcurrentQueue<string>();
            new Thread(() => { string l; while ((l = input.ReadLine()) != null) queue.Enqueue(l); queue.Enqueue(null); }) { IsBackground = true }.Start();
            var clock = Stopwatch.StartNew();
            double next = 0, waitUntil = 0;
            while (!Application.isQuitting)
            {
                if (clock.Elapsed.TotalSeconds >= waitUntil && queue.TryDequeue(out var line))
                {
                    if (line == null || line.Trim() == "quit") break;
                    waitUntil = Command(line.Trim(), output, clock.Elapsed.TotalSeconds);
                    output.Flush();
                }
                PlayerLoop.Frame();
                if (release != null && clock.Elapsed.TotalSeconds >= releaseAt) { release(); release = null; }
                next += 1 / 60.0;
                double rest = next - clock.Elapsed.TotalSeconds;
                if (rest > 0) Thread.Sleep(TimeSpan.FromSeconds(rest)); else next = clock.Elapsed.TotalSeconds;
            }
            return 0;
        }

        static Action release; // the interactive loop's held button, released at releaseAt
        static double releaseAt;

        // Runs one command; returns the time (on the loop's clock) until which the next command waits.
        static double Command(string line, TextWriter output, double now)
        {
            var w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return 0;
            string arg = w.Length > 1 ? w[1].Trim() : "";
            try
            {
                switch (w[0])
                {
                    case "click": Click(arg); break;
                    case "toggle": Toggle(arg); break;
                    case "type": // PATH: the longest words before TEXT that name an object (a name may hold spaces, "Slider (1)")
                        int s = arg.Length;
                        while ((s = arg.LastIndexOf(' ', s - 1)) > 0 && Find(arg.Substring(0, s)) == null) { }
                        if (s < 0) s = arg.IndexOf(' ');
                        Type(s < 0 ? arg : arg.Substring(0, s), s < 0 ? "" : arg.Substring(s + 1)); break;
                    case "key": Key(arg); break;
                    case "drag": var d = arg.Split(' '); // PATH DX DY
                        Drag(string.Join(' ', d[..^2]), float.Parse(d[^2], CultureInfo.InvariantCulture), float.Parse(d[^1], CultureInfo.InvariantCulture)); break;
                    case "hold": // released SECONDS later; the commands after it go on meanwhile
                        int h = arg.LastIndexOf(' ');
                        release?.Invoke();
                        release = Press(arg.Substring(0, h));
                        releaseAt = now + double.Parse(arg.Substring(h + 1), CultureInfo.InvariantCulture); break;
                    case "screen": var screen = Screen(); output.Write(screen == "" ? "no window\n" : screen); return 0;
                    case "wait": return now + double.Parse(arg, CultureInfo.InvariantCulture);
                    default: output.WriteLine(Usage); return 0;
                }
                output.WriteLine("ok");
            }
            catch (DeviceException e) { output.WriteLine("error: " + e.Message); }
            catch (Exception e) { output.WriteLine("error: " + e.GetType().Name + ": " + e.Message); Console.Error.WriteLine(e); }
            return 0;
        }
    }
}
