// Stand-in for UnityEngine.WWW, the download the cross-promotion code yields on. Nothing goes over the network:
// a file path or file:// URL is read from disk, and a URL on the game's server (cross.thecyravan.com) is read from
// the file at the same path under the folder WWW.serverRoot (unset: the server is out of reach). Any other URL,
// or a missing file, ends with `error` set. The request is done when the constructor returns, so a coroutine
// that yields on it goes on at its next step.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum ThreadPriority { Low = 0, Normal = 2 }

    public class WWW : CustomYieldInstruction
    {
        const string GAME_SERVER_HOST = "cross.thecyravan.com";

        // The local folder that stands in for the game's server.
        public static string serverRoot;

        readonly byte[] data;
        readonly string fileName;

        public WWW(string url)
        {
            string path = LocalPath(url, out string failure);
            if (path != null)
            {
                data = File.ReadAllBytes(path);
                fileName = Path.GetFileNameWithoutExtension(path);
            }
            error = failure;
        }

        public override bool keepWaiting => false;
        public string error { get; }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public string text => data == null ? "" : Encoding.UTF8.GetString(data).TrimStart('\uFEFF');

        // A blank texture of the image's size (read from a PNG header; 8 x 8 for anything else).
        public Texture2D texture
        {
            get
            {
                if (data == null) return null;
                bool png = data.Length >= 24 && data.Take(8).SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
                int width = png ? BigEndian(16) : 8, height = png ? BigEndian(20) : 8;
                return new Texture2D(width, height) { name = fileName };
            }
        }

        int BigEndian(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];

        // The local file a URL stands for, or null with the reason in error.
        internal static string LocalPath(string url, out string error)
        {
            error = null;
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out Uri uri))
            {
                error = "Malformed URL: " + url;
                return null;
            }
            string path;
            if (uri.IsFile) path = uri.LocalPath;
            else if ((uri.Scheme == "http" || uri.Scheme == "https") && string.Equals(uri.Host, GAME_SERVER_HOST, StringComparison.OrdinalIgnoreCase)
                     && !string.IsNullOrEmpty(serverRoot))
            {
                string root = Path.GetFullPath(serverRoot);
                string[] segments = Uri.UnescapeDataString(uri.AbsolutePath).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                path = Path.GetFullPath(Path.Combine(new[] { root }.Concat(segments).ToArray()));
                if (!path.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar)) path = root;
            }
            else
            {
                error = "Cannot resolve destination host";
                return null;
            }
            if (File.Exists(path)) return path;
            error = uri.IsFile ? "Couldn't open file " + path : "404 Not Found";
            return null;
        }
    }
}
