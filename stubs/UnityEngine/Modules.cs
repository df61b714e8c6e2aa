// Stand-in for the Unity engine (the host program): time, input, screen, log, application, saved
// preferences, resources, camera projection, sound, animation flags and sphere physics, as the scripts use them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// The frame step is fixed at 0.02 s in this stub, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape, Space }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// This stub always reports the centre of the screen, unlike Unity, which reports where the
        /// mouse actually is.
        /// </summary>
        public static Vector3 mousePosition => new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// This stub only logs the address, unlike Unity, which hands the URL to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit() { Console.WriteLine("Application.Quit"); Engine.QuitRequested = true; }
    }

    // Kept in a small text file of key=value lines, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;
        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(path))
                foreach (string l in File.ReadAllLines(path)) { string[] p = l.Split('='); values[p[0]] = int.Parse(p[1]); }
        }
        static void Write() { var l = new List<string>(); foreach (var kv in values) l.Add(kv.Key + "=" + kv.Value); File.WriteAllLines(path, l); }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        /// <summary>
        /// This stub writes the whole file on every SetInt, unlike Unity, which keeps changes in
        /// memory until PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Write(); }
    }

    // There are no asset files: a prefab the scene registered, else a blank placeholder.
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            // A path with no registered prefab gives a placeholder in this stub, unlike Unity's
            // Resources.Load, which returns null when no asset is at the path.
            if (Engine.Prefabs.TryGetValue(path, out Object o)) return o;
            string n = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Texture2D)) return new Texture2D { name = n };
            var go = new GameObject(n);
            Engine.Prefab(go);
            return go;
        }
    }

    public class Texture2D : Object { }
    public class AudioClip : Object { }
    public class Rigidbody : Component { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public void PlayOneShot(AudioClip c) => Console.WriteLine("Sound: " + c?.name);
        public void Play() => Console.WriteLine("Music: " + clip?.name + (loop ? " (loop)" : ""));
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public float speed = 1;
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out bool v) && v;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    // A plain perspective camera looking along its forward axis, 60 degrees high.
    public class Camera : Behaviour
    {
        static float Focal => Screen.height / 2 / (float)Math.Tan(Math.PI / 6);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-3f ? 1e-3f : l.z;
            return new Vector3(Screen.width / 2 + l.x / z * Focal, Screen.height / 2 + l.y / z * Focal, l.z);
        }
        public Ray ScreenPointToRay(Vector3 s) =>
            new Ray(transform.position, transform.rotation * new Vector3((s.x - Screen.width / 2) / Focal, (s.y - Screen.height / 2) / Focal, 1));
    }

    public class Collider : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
        public Collision(GameObject other, Vector3 point) { gameObject = other; contacts = new[] { new ContactPoint { point = point } }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform => collider?.transform;
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        internal static void Step() => Engine.PhysicsStep();

        // The nearest sphere the ray meets within maxDistance, skipping one it starts inside.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Engine.Colliders())
            {
                Vector3 oc = ray.origin - c.transform.position;
                float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - c.radius * c.radius, d = b * b - cc;
                if (cc < 0 || d < 0) continue;
                float t = -b - (float)Math.Sqrt(d);
                if (t >= 0 && t <= best) { best = t; hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * t }; }
            }
            return hit.collider != null;
        }
    }
}
