// Stand-in for the Unity engine's services the game's scripts call (Debug, Application, Screen,
// PlayerPrefs, Resources, Input, GUI, inspector attributes, SceneManagement), written for this
// project. The host (example/ and the tests) fills Input, GUI clicks and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard error here, rather than to Unity's Console window and player
            // log.
            Console.Error.WriteLine(message);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsEditor,
        Android
    }

    public static class Application
    {
        /// <summary>A device, not an editor: the vehicle reads CrossPlatformInputManager.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed width that nothing here updates, whereas Unity reports the current screen or
        /// window width in pixels.
        /// </summary>
        public static int width = 1080;
    }

    /// <summary>Ints and strings kept in PlayerPrefs.txt in the working folder, so they outlast a run.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the whole file at once, while Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                // Line breaks in a value become spaces on disk, so after a Reload a multi-line
                // string reads back changed.
                lines.Add(pair.Key + "\t" + pair.Value.Replace("\n", " "));
            }
            File.WriteAllLines(FileName, lines);
        }

        /// <summary>Forgets what is in memory, so the next read loads the file as a new launch would.</summary>
        public static void Reload()
        {
            values = null;
        }
    }

    /// <summary>Prefabs that the host registered under their Resources path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object found;
            return prefabs.TryGetValue(path, out found) ? found : null;
        }

        public static void Register(string path, Object prefab)
        {
            prefabs[path] = prefab;
        }
    }

    public enum KeyCode
    {
        None,
        UpArrow,
        DownArrow,
        Mouse0
    }

    /// <summary>Device input as the host holds it: axes, keys and buttons, and the pointer.</summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis the host never set reads as zero here; Unity throws an ArgumentException for
            // an axis missing from its input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void PressKey(KeyCode key)
        {
            down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            up.Add(key);
        }

        public static void PressButton(string buttonName)
        {
            buttonsDown.Add(buttonName);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public static class GUI
    {
        internal static readonly HashSet<string> clicked = new HashSet<string>();

        /// <summary>True in the next OnGUI pass for a label the host clicked.</summary>
        public static bool Button(Rect position, string text)
        {
            // The position is ignored and only the label decides, so every button with that text
            // reports the click.
            return clicked.Contains(text);
        }

        public static void Click(string text)
        {
            clicked.Add(text);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }
}
