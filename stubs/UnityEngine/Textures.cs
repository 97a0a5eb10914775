// Stand-in for the Unity engine (UnityEngine): Texture, Texture2D (pixel store, no decoding) and Sprite. Not Unity's code.
namespace UnityEngine
{
    public enum TextureWrapMode { Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        /// <summary>Readable texture, all pixels clear.</summary>
        public Texture2D(int width, int height) { Resize(width, height); isReadable = true; }
        void Resize(int w, int h) { this.width = w; this.height = h; m_pixels = new Color[System.Math.Max(0, w * h)]; }

        /// <summary>Stand-in: settable. GetPixel throws UnityException when false (textures from WWW are not readable).</summary>
        public bool isReadable { get; set; }

        int Index(int x, int y)
        {
            if (!isReadable) throw new UnityException("Texture '" + name + "' is not readable, the texture memory can not be accessed from scripts. You can make the texture readable in the Texture Import Settings.");
            if (width <= 0 || height <= 0) return -1;
            if (wrapMode == TextureWrapMode.Clamp) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
            else { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
            return y * width + x;
        }
        public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? Color.clear : m_pixels[i]; }
        public void SetPixel(int x, int y, Color color) { int i = Index(x, y); if (i >= 0) m_pixels[i] = color; }
    }

    public class Sprite : Object
    {
        public Sprite() { }
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        /// <summary>Pivot in pixels relative to the rect (as in Unity); Create takes it normalised.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>Settable in the stand-in (left, bottom, right, top).</summary>
        public Vector4 border { get; set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
    }
}
