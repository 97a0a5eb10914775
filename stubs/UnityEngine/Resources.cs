// Stand-in for the Unity engine (UnityEngine): Resources.Load of text assets from Assets/Resources/<path>.txt. Not Unity's code.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_bytes = Encoding.UTF8.GetBytes(text ?? ""); this.text = text ?? ""; }
        internal TextAsset(byte[] raw) { m_bytes = raw; text = Encoding.UTF8.GetString(raw).TrimStart('\uFEFF'); }
        public string text { get; }
        public byte[] bytes => (byte[])m_bytes.Clone();
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>Reads Assets/Resources/&lt;path&gt;.txt under the current directory; null when missing.</summary>
        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string file = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static Object Load(string path, System.Type systemTypeInstance) { var o = Load(path); return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null; }
        public static void UnloadUnusedAssets() { }
    }
}
