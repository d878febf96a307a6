using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The start: builds the scene, runs its first frames, then reads one command a line from
    /// standard input until it ends (see README). The game's log goes to standard error.
    /// </summary>
    public static class Program
    {
        private static readonly Dictionary<string, string> Usage = new Dictionary<string, string>
        {
            { "wait", "wait S" },
            { "click", "click Type.Method, or click Type.Property value" },
            { "axis", "axis NAME VALUE" },
            { "press", "press KEY" },
            { "release", "release KEY" },
            { "mouse", "mouse X Y" },
            { "where", "where NAME" },
        };

        public static void Main()
        {
            Scene.Build();
            Engine.Run(0.1f);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string error = Execute(line.Trim());
                if (error != null)
                {
                    Console.WriteLine("? " + error);
                }
            }
        }

        /// <summary>
        /// Runs one command; returns an error text (a malformed command's usage), or null. As a
        /// click handled in Unity's Update, the destroys it asks for are done before the next frame.
        /// </summary>
        public static string Execute(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return null;
            }
            string error;
            try
            {
                error = Command(words, line.Substring(words[0].Length).Trim());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException || e is InvalidCastException)
            {
                error = "usage: " + Usage[words[0]];
            }
            Engine.DestroyPending();
            return error;
        }

        private static string Command(string[] words, string rest)
        {
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return null;
                case "click":
                    return Click(words);
                case "axis":
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    return null;
                case "press":
                case "release":
                    KeyCode key;
                    if (!Enum.TryParse(words[1], out key))
                    {
                        // A button is read only as it goes down (GetButtonDown); its release changes nothing.
                        if (words[0] == "press")
                        {
                            Input.PressButton(words[1]);
                        }
                    }
                    else if (words[0] == "press")
                    {
                        Input.PressKey(key);
                    }
                    else
                    {
                        Input.ReleaseKey(key);
                    }
                    return null;
                case "mouse":
                    Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    return null;
                case "gui":
                    GUI.Click(rest);
                    return null;
                case "show":
                    Console.Write(Show());
                    return null;
                case "where":
                    if (rest.Length == 0)
                    {
                        return "usage: " + Usage["where"];
                    }
                    foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                    {
                        if (t.name == rest || t.name == rest + "(Clone)")
                        {
                            Console.WriteLine("  object " + Path(t) + ": " + t.position);
                        }
                    }
                    return null;
                default:
                    return "unknown command: " + words[0];
            }
        }

        /// <summary>
        /// "click Type.Method" calls that public method of the scene's component, as its button
        /// would; "click Type.Property value" sets that property.
        /// </summary>
        private static string Click(string[] words)
        {
            string[] parts = words.Length > 1 ? words[1].Split('.') : new string[0];
            if (parts.Length != 2)
            {
                return "usage: " + Usage["click"];
            }
            Component target = Find(parts[0]);
            if (target == null)
            {
                return "no active " + parts[0] + " in the scene";
            }
            PropertyInfo property = target.GetType().GetProperty(parts[1]);
            MethodInfo method = target.GetType().GetMethod(parts[1], Type.EmptyTypes);
            try
            {
                if (property != null && words.Length > 2)
                {
                    property.SetValue(target, Convert.ChangeType(words[2], property.PropertyType, CultureInfo.InvariantCulture));
                    return null;
                }
                if (method == null)
                {
                    return parts[0] + " has no public method " + parts[1];
                }
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                // Logged as the frame loop logs a script's exception; the next command is read.
                Engine.Exceptions.Add(e.InnerException);
                Debug.Log("Exception in " + parts[0] + "." + parts[1] + ": " + e.InnerException);
            }
            return null;
        }

        /// <summary>The component on an active object first, else one a button on a hidden screen holds.</summary>
        private static Component Find(string typeName)
        {
            List<GameObject> objects = new List<GameObject>(Scene.All());
            objects.Sort((a, b) => b.activeInHierarchy.CompareTo(a.activeInHierarchy));
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c.GetType().Name == typeName)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The screen: state and time scale, then each visible Text, Button, Animator's bools,
        /// CanvasGroup's alpha and camera position. Visible: active in the hierarchy with no zero
        /// scale on the way up.
        /// </summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            ManagerStateGame states = ManagerStateGame.Instance;
            screen.AppendLine("state " + (states != null ? states.CurrentStateGame.ToString() : "-") + ", timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
            foreach (GameObject go in Scene.All())
            {
                if (!Visible(go.transform))
                {
                    continue;
                }
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is Text text)
                    {
                        screen.AppendLine("  text " + Path(go.transform) + ": " + text.text);
                    }
                    else if (c is Button button)
                    {
                        screen.AppendLine("  button " + Path(go.transform) + ": " + (button.interactable ? "on" : "off"));
                    }
                    else if (c is Animator animator)
                    {
                        screen.AppendLine("  animator " + Path(go.transform) + ": IsOpen " + animator.GetBool("IsOpen"));
                    }
                    else if (c is CanvasGroup group)
                    {
                        screen.AppendLine("  canvas group " + Path(go.transform) + ": alpha " + group.alpha.ToString(CultureInfo.InvariantCulture));
                    }
                    else if (c is Camera camera && camera.enabled)
                    {
                        screen.AppendLine("  camera " + Path(go.transform) + ": " + go.transform.position);
                    }
                }
            }
            return screen.ToString();
        }

        private static bool Visible(Transform t)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return false;
            }
            for (; t != null; t = t.parent)
            {
                if (t.localScale.x == 0 || t.localScale.y == 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static string Path(Transform t)
        {
            return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
        }
    }
}
