// Stand-in for the Unity engine (UnityEngine): WWW reading file:// URLs and local paths at once; no network. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Done as soon as it is created. As a coroutine yield value it resumes the next frame.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly byte[] m_bytes = new byte[0];

        public WWW(string url)
        {
            this.url = url;
            string path = null;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = url.Substring(7); // "file:///abs/path" -> "/abs/path"; "file://rel/path" -> "rel/path"
                if (!File.Exists(path)) path = Uri.UnescapeDataString(path);
                if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1); // file:///C:/...
            }
            else if (url != null && !url.Contains("://")) path = url;

            if (path == null) error = "Cannot connect to destination host (the stand-in has no network): " + url;
            else if (!File.Exists(path)) error = "Couldn't open file " + path;
            else m_bytes = File.ReadAllBytes(path);
        }

        public string url { get; }
        /// <summary>Null when the read succeeded.</summary>
        public string error { get; }
        public override bool keepWaiting => false;

        /// <summary>A new, non-readable texture sized from the PNG header (8x8 for other data); null on error.</summary>
        public Texture2D texture
        {
            get
            {
                if (error != null) return null;
                if (!PngSize(m_bytes, out int w, out int h)) { w = 8; h = 8; }
                return new Texture2D(w, h) { isReadable = false, name = Path.GetFileNameWithoutExtension(url ?? "") };
            }
        }
        public void Dispose() { }


        internal static bool PngSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24 || d[0] != 0x89 || d[1] != (byte)'P' || d[2] != (byte)'N' || d[3] != (byte)'G') return false;
            if (d[12] != (byte)'I' || d[13] != (byte)'H' || d[14] != (byte)'D' || d[15] != (byte)'R') return false;
            w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
            h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
            return true;
        }
    }
}
