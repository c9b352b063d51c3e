// Stand-in for UnityEngine's static services (Unity 4): input, PlayerPrefs, resources, the
// application, logging, time and random numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The host and the tests set the input; one-frame flags clear at the end of each frame.
    public static class Input
    {
        private static bool mouseHeld, mouseReleased, escapePressed;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(string name) { return name == "mouse 0" && mouseHeld; }
        public static bool GetKeyUp(string name) { return name == "mouse 0" && mouseReleased; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapePressed; }

        public static void SetMouse(Vector3 position, bool held)
        {
            mousePosition = position;
            mouseReleased |= mouseHeld && !held;
            mouseHeld = held;
        }

        public static void PressKey(KeyCode key) { escapePressed |= key == KeyCode.Escape; }

        internal static void EndFrame() { mouseReleased = escapePressed = false; }
    }

    // Kept in memory; Save writes a plain key file in the working folder, read back at first use.
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FILE)
                        ? File.ReadAllLines(FILE).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(FILE, Values.Select(p => p.Key + "\t" + p.Value)); }

        internal static void Reset(bool keepSaved)
        {
            values = null;
            if (!keepSaved)
                File.Delete(FILE);
        }
    }

    // The art is missing: each load gives a blank placeholder named by its path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T placeholder = new T();
            placeholder.name = path;
            return placeholder;
        }

        // Every object, active, inactive and prefab alike.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Engine.objects.Where(type.IsInstanceOfType).Cast<Object>()
                .Concat(Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType)).ToArray();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        // Raised by Quit; the host ends its loop on it.
        public static event Action quitting;

        // One scene holds the whole game here: the name is recorded and logged.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("Application.LoadLevel " + name);
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        // Unity writes PlayerPrefs out when the application quits.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            if (quitting != null)
                quitting();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float seconds)
        {
            time += seconds * timeScale;
            realtimeSinceStartup += seconds;
        }

        internal static void Reset()
        {
            time = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        // The max is excluded.
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
    }
}
