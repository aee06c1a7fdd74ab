// Stand-in for the rest of Unity's runtime (UnityEngine) that the game calls, which can't be had here:
// PlayerPrefs, Resources, Input, QualitySettings, Application, Debug, Gizmos, Material, Renderer,
// BoxCollider, ParticleSystem and AddComponentMenu. No renderer is rebuilt: what would be drawn is
// kept, or printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a file between the example's runs (Open and Save are this stand-in's own, for the
    /// example), as Unity keeps them between launches.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int number ? number : 0;

        public static void SetInt(string key, int value) => prefs[key] = value;

        public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string text ? text : "";

        public static void SetString(string key, string value) => prefs[key] = value;

        public static bool HasKey(string key) => prefs.ContainsKey(key);

        /// <summary>
        /// Reads the prefs kept in the file, or starts with none where there is no file.
        /// </summary>
        public static void Open(string path)
        {
            prefs.Clear();
            file = path;
            if (!File.Exists(path))
                return;
            foreach (string[] entry in File.ReadAllLines(path).Select(line => line.Split('\t', 3)))
                prefs[entry[1]] = entry[0] == "int" ? int.Parse(entry[2]) : entry[2];
        }

        public static void Save()
        {
            File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) => prefabs.TryGetValue(path, out Object prefab) ? prefab : null;

        /// <summary>
        /// For the example: the prefab leaves the scene and is loaded under that path.
        /// </summary>
        public static void Add(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            prefabs[path] = prefab;
        }
    }

    public enum KeyCode
    {
        R = 114
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) => released.Contains(key);

        /// <summary>
        /// For the example: the key is released in the next frame.
        /// </summary>
        public static void Release(KeyCode key) => released.Add(key);
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public static class Application
    {
        public static string version { get; set; } = "1.0";

        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("Gizmo cube at " + matrix.MultiplyPoint(center) + " size " + size + " " + color);
        }
    }

    /// <summary>
    /// A shared asset: its colour shows on every renderer using it.
    /// </summary>
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public class ParticleSystem : Component
    {
        float simulationSpeed = 1f;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float simulationSpeed
            {
                get => system.simulationSpeed;
                set => system.simulationSpeed = value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
