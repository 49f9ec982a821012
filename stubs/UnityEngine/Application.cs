// Stand-in for Unity's Application, Screen, PlayerPrefs, Resources and Debug on a desktop with no device and no renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum SystemLanguage { English, Japanese }

    // Set by the host.
    public static class Screen
    {
        public static int width, height;
        public static float dpi;
    }

    public static class Application
    {
        public static string persistentDataPath = Path.GetFullPath("PlayerData");
        public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        /// <summary>
        /// Always LinuxPlayer here, so game code always takes its non-Android branches.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // The scene changes at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.level = index;
        }

        // The renderer is not rebuilt: the file is a blank 1x1 placeholder PNG.
        public static void CaptureScreenshot(string filename)
        {
            // The file exists as soon as this call returns, while Unity writes the screenshot only
            // when the frame ends.
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
        }

        public static void OpenURL(string url)
        {
            // Nothing is opened; the URL is only recorded in the log.
            Engine.Log.Add("OpenURL: " + url);
        }
    }

    // key=value lines in persistentDataPath/PlayerPrefs.txt, written on every Set.
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
        }

        static string Get(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : null;
        }

        static void Set(string key, IFormattable value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString(null, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        /// <summary>
        /// Does nothing, because every Set has already written the file.
        /// </summary>
        public static void Save() { }
    }

    // Resources/NAME.txt beside the running assembly.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only .txt files load, and only as TextAsset; any other type parameter gives null.
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message.ToString());
        }
    }
}
