// Stand-in for the Unity engine: WWW, which reads file:// URLs from disk and reaches no network.
using System;
using System.IO;

namespace UnityEngine
{
    // The request finishes inside the constructor: isDone is true and progress 1 at once. A file
    // URL or an existing plain path gives its bytes; anything else ends with error set.
    public class WWW : IDisposable
    {
        private static readonly byte[] NoBytes = new byte[0];

        private readonly string bundleName;
        private AssetBundle bundle;

        public WWW(string url)
        {
            this.url = url;
            bytes = NoBytes;
            string path = LocalPath(url);
            if (path == null)
            {
                error = "Cannot reach " + HostOf(url) + ": no network in this build";
                return;
            }
            try
            {
                bytes = File.ReadAllBytes(path);
                bundleName = Path.GetFileNameWithoutExtension(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                error = "Cannot read " + path + ": " + e.Message;
            }
        }

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }

        public AssetBundle assetBundle
        {
            get
            {
                if (error != null) return null;
                if (bundle == null) bundle = AssetBundle.ForFile(bundleName);
                return bundle;
            }
        }

        public void Dispose()
        {
        }

        // The disk path for a file:// URL (percent escapes undone) or for a plain path with no
        // scheme; null for any other scheme.
        private static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                if (path.Length >= 3 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
                return path;
            }
            if (url.Contains("://")) return null;
            if (File.Exists(url)) return url;
            return Uri.UnescapeDataString(url);
        }

        private static string HostOf(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.Host)) return uri.Host;
            return url;
        }
    }
}
