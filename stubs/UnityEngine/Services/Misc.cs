// Stand-in for Unity's SceneManager, AndroidJavaObject/Class, GUI, Cursor, Canvas, 2D colliders and
// TextGenerator (see README): this is a text device on Linux, so nothing is drawn and there is no Java.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    // 场景文件不存在：换场景即销毁当前场景的根物体（DontDestroyOnLoad 的除外）
    public static class SceneManager
    {
        /// <summary>
        /// The scene name is ignored and the change happens at once; Unity finishes a LoadScene in
        /// the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => PlayerLoop.DestroyScene();
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    // 本机不是安卓：Java 调用没有效果，返回默认值；取对象时给一个替身，方便链式调用
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        static T Result<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default;
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Result<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Result<T>();
        public T Get<T>(string fieldName) => Result<T>();
        public T GetStatic<T>(string fieldName) => Result<T>();
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { } // 什么也不画
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Kept only in memory, not shared with the system clipboard as in Unity.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { } // 没有鼠标指针
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { } // 布局即时计算，没有待刷新的画布
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    // 每个字符（含换行符）排成一个方块，4 个顶点；从区域左上角（中心为原点）起，宽为字号（ASCII 半宽），换行另起一行
    public class TextGenerator
    {
        readonly List<UIVertex> list = new List<UIVertex>();
        public TextGenerator() { }
        public TextGenerator(int initialCapacity) { list.Capacity = initialCapacity * 4; }
        public IList<UIVertex> verts => list;
        public int vertexCount => list.Count;

        public bool Populate(string str, TextGenerationSettings settings)
        {
            list.Clear();
            float size = settings.fontSize > 0 ? settings.fontSize : 14, line = size * (settings.lineSpacing > 0 ? settings.lineSpacing : 1);
            float left = -settings.generationExtents.x / 2, x = left, y = settings.generationExtents.y / 2;
            foreach (char c in str)
            {
                float w = c < 128 ? size / 2 : size;
                foreach (var p in new[] { new Vector3(x, y), new Vector3(x + w, y), new Vector3(x + w, y - size), new Vector3(x, y - size) })
                    list.Add(new UIVertex { position = p, color = new Color32(255, 255, 255, 255) });
                if (c == '\n') { x = left; y -= line; } else x += w;
            }
            return true;
        }
    }
}
