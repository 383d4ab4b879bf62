// Stand-in for Unity's assets, audio and saved preferences (PlayerPrefs, Resources, Texture2D,
// Sprite, Material, AudioClip, AudioSource): not Unity itself. Art and sound are blank
// placeholders; audio playback is printed, not heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a plain text file, one "key TAB type TAB value" line each, at PLAYERPREFS_FILE
    /// (default: a file in the user's home folder); read at first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, (string type, string value)> entries;

        private static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cricket-playerprefs.txt");
            }
        }

        private static Dictionary<string, (string type, string value)> Entries
        {
            get
            {
                if (entries == null)
                {
                    entries = new Dictionary<string, (string, string)>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                                entries[Unescape(parts[0])] = (parts[1], Unescape(parts[2]));
                        }
                    }
                }
                return entries;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Entries.TryGetValue(key, out var e) && e.type == "int" ? int.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Entries.TryGetValue(key, out var e) && e.type == "float" ? float.Parse(e.value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value) { Entries[key] = ("int", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Entries[key] = ("float", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Entries[key] = ("string", value); }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in Entries)
                text.Append(Escape(pair.Key)).Append('\t').Append(pair.Value.type).Append('\t').Append(Escape(pair.Value.value)).Append('\n');
            File.WriteAllText(FilePath, text.ToString());
        }

        private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        private static string Unescape(string s)
        {
            var text = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    text.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i]);
                }
                else
                {
                    text.Append(s[i]);
                }
            }
            return text.ToString();
        }
    }

    /// <summary>Loads blank placeholders for the files shipped in the build's Resources folder.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
                return null;
            foreach (string file in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path))
                    continue;
                string ext = Path.GetExtension(file).ToLowerInvariant();
                // A file with any other extension, such as a texture, loads here as a plain
                // Object, where Unity gives the asset as its own type.
                Object asset = ext == ".mat" ? new Material() : ext == ".wav" ? new AudioClip() : new Object();
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }

    public class Material : Object
    {
    }

    public class Texture2D : Object
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = "" };
        }
    }

    /// <summary>A blank clip: it has no length, so a clip that doesn't loop ends as soon as it starts.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        /// <summary>
        /// Unity reads true for as long as the clip plays; here only a looping source that was
        /// played and not stopped reads as playing.
        /// </summary>
        public bool isPlaying { get { return playing && loop; } }

        /// <summary>Prints the clip's name unless the source is muted.</summary>
        public void Play()
        {
            playing = true;
            if (!mute && clip != null)
                Console.WriteLine("[audio] play " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
