// Stand-in for UnityEngine's Resources and assets: files of src/Resources copied beside the program; art and
// sound that the project lacks answer a blank placeholder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
    }
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Gives an empty array in this stub, where Unity's EncodeToPNG returns the image's PNG
        /// bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
        public void Compress(bool highQuality) { }
    }
    public class AudioClip : Object { public float length; }
    public class Material : Object { public Texture mainTexture; public Color color = Color.white; }

    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FileOf(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
        }
        public static Object Load(string path)
        {
            Object text = Load(path, typeof(TextAsset));
            if (text != null) return text;
            // A path with no file gives a blank AudioClip or 1x1 texture in this stub, unlike
            // Unity, whose Resources.Load returns null.
            return path.StartsWith("sound") ? new AudioClip { name = path } : (Object)new Texture2D(1, 1) { name = path };
        }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                string file = FileOf(path);
                return file == null ? null : new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
            }
            Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance == typeof(Texture) ? typeof(Texture2D) : systemTypeInstance,
                systemTypeInstance == typeof(Texture2D) || systemTypeInstance == typeof(Texture) ? new object[] { 1, 1 } : null);
            placeholder.name = path;
            return placeholder;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }
}
