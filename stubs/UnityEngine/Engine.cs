// Stand-in for the Unity engine (not available here): time, logging, storage, physics and the plain components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // The environment variable moves the save folder.
        public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "game");

        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    // Kept in a file in persistentDataPath, so the next start sees them.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Prefs => prefs ??= !File.Exists(FilePath) ? new Dictionary<string, object>()
            : File.ReadAllLines(FilePath).Select(l => l.Split('\t', 3)).ToDictionary(p => p[1], p => p[0] == "i" ? int.Parse(p[2])
                : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2]);

        internal static void Reload() => prefs = null;

        static void Set(string key, object value)
        {
            Prefs[key] = value;
            // Each change is written to the file at once here, while Unity keeps changes in memory
            // until PlayerPrefs.Save is called or the application quits.
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Prefs.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// A trigger stays set here, since no state machine runs to consume it, whereas in Unity a
        /// transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;

        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        /// <summary>
        /// Plays nothing here, while Unity's Play starts the source's clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty here, while Unity's Play starts the particle effect.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    // There is no renderer: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        // Sweeps a sphere and reports the nearest collider it touches; one it overlaps at the origin is ignored.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            // Only SphereColliders on active objects are tested here, whereas Unity casts against
            // every collider type.
            foreach (SphereCollider col in Host.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<SphereCollider>().ToList())
            {
                Vector3 toCenter = col.transform.position + col.center - origin;
                float reach = radius + col.radius;
                float along = Vector3.Dot(toCenter, dir);
                float aside = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= reach * reach || along < 0 || aside > reach * reach)
                {
                    continue;
                }
                float distance = along - (float)Math.Sqrt(reach * reach - aside);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    Vector3 sphere = origin + dir * distance;
                    hitInfo = new RaycastHit { collider = col, distance = distance, point = sphere + (toCenter + origin - sphere).normalized * radius };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
