// The start: it does what the Unity player does for this game. It loads "Menu", prints the screen, then reads
// the player's commands, one a line, and hands each to the game:
//   <object> <member> [value]   calls a public method of a component on that active object, or sets a field or property
//   wait <seconds>              runs the game that long
// After each command one frame runs and what changed on the screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        static string scene;
        static Dictionary<GameObject, bool> shown;
        static bool fresh;
        static HashSet<string> texts = new HashSet<string>();

        public static void Main()
        {
            Scenes.Register();
            Host.LoadScene("Menu");
            PrintChanges();
            Host.Frame();
            PrintChanges();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Host.FrameTime)); i++)
                    {
                        Host.Frame();
                        PrintChanges();
                    }
                    continue;
                }
                string error = Command(words[0], words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : null);
                if (error != null)
                {
                    Console.WriteLine(error);
                }
                Host.Frame();
                PrintChanges();
            }
        }

        // Does what a button, an input field or a slider of that object does; returns an error line, or null.
        public static string Command(string objectName, string member, string value)
        {
            GameObject target = Host.Objects.LastOrDefault(go => go.name == objectName && go.activeInHierarchy);
            if (target == null)
            {
                return $"No active object named {objectName}";
            }
            try
            {
                foreach (Component c in target.GetComponents<Component>())
                {
                    MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                        .FirstOrDefault(m => m.Name == member && m.GetParameters().Length == (value == null ? 0 : 1));
                    if (method != null)
                    {
                        method.Invoke(c, value == null ? null : new[] { Convert(value, method.GetParameters()[0].ParameterType) });
                        return null;
                    }
                    MemberInfo field = c.GetType().GetMember(member, BindingFlags.Instance | BindingFlags.Public).FirstOrDefault();
                    if (field is FieldInfo f && value != null)
                    {
                        f.SetValue(c, Convert(value, f.FieldType));
                        return null;
                    }
                    // A slider's value fires its change callback, as a drag does.
                    if (field is PropertyInfo p && p.CanWrite && value != null)
                    {
                        p.SetValue(c, Convert(value, p.PropertyType));
                        return null;
                    }
                }
            }
            catch (Exception e) when (e is TargetInvocationException || e is FormatException)
            {
                return "Error: " + (e.InnerException ?? e).Message;
            }
            return $"{objectName} has no member {member}" + (value == null ? "" : " that takes a value");
        }

        static object Convert(string value, Type type)
        {
            if (type == typeof(Vector3))
            {
                float[] xyz = value.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(xyz[0], xyz[1], xyz[2]);
            }
            if (type == typeof(string) || type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(bool))
            {
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new FormatException($"a value can't be given as {type.Name}");
        }

        // Prints the objects of the scene switched on (+) and off (-), and each visible Text that changed.
        // A new scene is printed whole once it has started.
        static void PrintChanges()
        {
            if (scene != Host.SceneName)
            {
                scene = Host.SceneName;
                Console.WriteLine($"== {scene} ==");
                // Instantiated copies come and go; the scene's own objects are followed.
                shown = Host.Objects.Where(go => !go.name.EndsWith("(Clone)")).ToDictionary(go => go, go => go.activeSelf);
                texts.Clear();
                fresh = true;
                return;
            }
            foreach (GameObject go in shown.Keys.ToList())
            {
                bool on = go != null && go.activeSelf;
                if (on != shown[go] && !fresh)
                {
                    Console.WriteLine((on ? "+" : "-") + go.name);
                }
                shown[go] = on;
            }
            fresh = false;
            List<string> screen = Host.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Text>())
                .Where(t => t.text != "").Select(t => $"{t.gameObject.name}: {t.text}").ToList();
            foreach (string line in screen.Where(l => !texts.Contains(l)))
            {
                Console.WriteLine(line);
            }
            texts = screen.ToHashSet();
        }
    }
}
