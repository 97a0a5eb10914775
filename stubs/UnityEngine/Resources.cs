// Stand-in for the Unity engine (UnityEngine): Resources.Load of text assets from Assets/Resources/<path>.txt. Not Unity's code.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        internal TextAsset(byte[] raw) { m_bytes = raw; text = Encoding.UTF8.GetString(raw).TrimStart('\uFEFF'); }
        public string text { get; }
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
    }
}
