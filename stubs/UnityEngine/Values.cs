// Stand-in for the Unity engine (not Unity itself): the value types, input, random numbers,
// assets and saved settings that src/ uses.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color yellow => new Color(1, 1, 0, 1);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape }

    public static class Input
    {
        // A pressed key is down, and held, for the one frame it was pressed in.
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    // Art is a blank placeholder named by its Resources path.
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.resources.TryGetValue(path, out var asset) ? asset as T : null;
    }

    // Keeps its ints in a plain text file in the working folder, one "key=value" a line.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> ints = Read();

        static Dictionary<string, int> Read() => !File.Exists(file) ? new Dictionary<string, int>()
            : File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));

        internal static void Reload() => ints = Read();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) { ints[key] = value; Save(); }
        public static void DeleteAll() { ints.Clear(); Save(); }
        static void Save() => File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
    }
}
