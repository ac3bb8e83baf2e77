// Stand-in for Unity's Texture, Texture2D, Sprite, AudioClip, TextAsset and AudioSource (see README):
// textures keep real pixel arrays and encode them as PNG; nothing is drawn or heard.
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels; // 自下而上逐行，与 Unity 相同
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The format and mip chain arguments are ignored: pixels are always kept as Color32 and no
        /// mip levels exist.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width; this.height = height;
        }
        Color32[] Pixels => pixels ??= new Color32[width * height];

        public void SetPixels32(Color32[] colors) => colors.CopyTo(Pixels, 0);
        public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length; i++) Pixels[i] = colors[i]; }
        public Color[] GetPixels() => GetPixels(0, 0, width, height);
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) result[j * blockWidth + i] = Pixels[(y + j) * width + x + i];
            return result;
        }
        public void Apply() { } // 像素已在数组里；没有显卡需要上传

        // 屏幕上什么也没画：读到的是黑色
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int j = 0; j < (int)source.height && destY + j < height; j++)
                for (int i = 0; i < (int)source.width && destX + i < width; i++)
                    Pixels[(destY + j) * width + destX + i] = new Color32(0, 0, 0, 255);
        }

        /// <summary>保存图片数据；从 PNG/JPEG 头读出宽高（不解码像素）。</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            if (data.Length > 24 && data[0] == 137 && data[1] == 80)
            { width = BE(data, 16, 4); height = BE(data, 20, 4); }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
                for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BE(data, i + 2, 2))
                    if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xCF && data[i + 1] != 0xC4 && data[i + 1] != 0xC8 && data[i + 1] != 0xCC)
                    { height = BE(data, i + 5, 2); width = BE(data, i + 7, 2); break; }
            // With the array cleared, every later read gives transparent black pixels at the new
            // size.
            pixels = null;
            // Returns true for any non-empty data, even data that is neither PNG nor JPEG; Unity
            // returns false when it cannot load the image.
            return true;
        }
        static int BE(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }

        public byte[] EncodeToJPG() => EncodeToPNG(); // 没有 JPEG 编码器：给出同样像素的 PNG
        public byte[] EncodeToJPG(int quality) => EncodeToPNG();
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[width * 4 + 1];
                for (int y = height - 1; y >= 0; y--)
                {
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = Pixels[y * width + x];
                        row[1 + x * 4] = c.r; row[2 + x * 4] = c.g; row[3 + x * 4] = c.b; row[4 + x * 4] = c.a;
                    }
                    z.Write(row);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", [.. Int(width), .. Int(height), 8, 6, 0, 0, 0]);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", []);
            return png.ToArray();
        }
        static byte[] Int(int v) => [(byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v];
        static void Chunk(Stream o, string type, byte[] data)
        {
            byte[] td = [.. Encoding.ASCII.GetBytes(type), .. data];
            uint crc = 0xFFFFFFFF;
            foreach (byte b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            o.Write(Int(data.Length)); o.Write(td); o.Write(Int((int)~crc));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect };
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text); }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
    }

    // 声音不会真的放出来；这里只保存播放状态
    public class AudioSource : Behaviour
    {
        float vol = 1;
        public AudioClip clip { get; set; }
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying then stays true until Stop or OnDisable, even for a clip that does not loop;
        /// Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();
    }
}
