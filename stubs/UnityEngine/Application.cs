// Stand-in for Unity's application services (Application, Time, Input, PlayerPrefs, Resources,
// Debug, Handheld, Social and the script attributes): a plain replacement. Effects that leave the
// game (scene loads, links, quitting, movies, achievements) are recorded on EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Korean
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput,
        Hidden
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFill
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static int targetFrameRate { get; set; }

        /// <summary>Set by the host.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>
        /// Only records the name: no scene is unloaded or loaded and every existing object stays,
        /// unlike Unity, which replaces the scene's objects with the new scene's.
        /// </summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void OpenURL(string url) { EngineHost.Effects.Add("OpenURL " + url); }

        public static void Quit() { EngineHost.Effects.Add("Quit"); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool clicked;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Always zero here, where Unity counts the touches on screen this frame.
        /// </summary>
        public static int touchCount { get { return 0; } }

        /// <summary>
        /// Only the left button (0) can read as pressed here; Unity reports buttons 1 and 2 as
        /// well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
    }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            // Records the path and control mode only: the colour and scaling mode are ignored and
            // nothing plays, where Unity plays the movie on handheld devices.
            EngineHost.Effects.Add("PlayFullScreenMovie " + path + " " + controlMode);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    /// <summary>Kept in a file beside the running program, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return HasKey(key) && int.TryParse(Values[key], out int v) ? v : 0; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key) { return HasKey(key) ? Values[key] : ""; }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    /// <summary>Reads files under the program's Resources folder: .mat files become Materials, others TextAssets.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            string full = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (full == null) return null;
            string name = Path.GetFileNameWithoutExtension(full);
            if (full.EndsWith(".mat")) return new Material { name = name };
            return new TextAsset { name = name, text = File.ReadAllText(full) };
        }
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    /// <summary>No sign-in service here: authentication fails and reports are only recorded.</summary>
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                EngineHost.Effects.Add("Authenticate");
                callback(false);
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            EngineHost.Effects.Add("ReportProgress " + achievementID + " " + progress);
            callback(false);
        }

        public static void ShowAchievementsUI() { EngineHost.Effects.Add("ShowAchievementsUI"); }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        public Material material { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public int fontSize { get; set; } = 14;

        public TextAnchor alignment { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
