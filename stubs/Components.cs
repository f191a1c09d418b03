// Stand-in for Unity's engine services and built-in components that the scripts call: Time, Input,
// Random, Application, PlayerPrefs, Debug, Physics, Camera, AudioSource (silent: it logs the name of
// the sound's object), Rigidbody, colliders (spheres of a set radius), renderers and materials,
// LineRenderer and Canvas. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool escapeUp;

        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && escapeUp; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>The max is left out, as in Unity.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Kept for the run, in memory.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>How often it was played, for reading: there is no sound.</summary>
        public int playCount;

        public void Play()
        {
            playCount++;
            Console.WriteLine("(sound: " + name + ")");
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>A sphere of radius around the object's position, whatever the subclass.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider { }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class MeshRenderer : Component
    {
        Material shared, own;

        public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }

        /// <summary>The renderer's own copy from its first read, as in Unity.</summary>
        public Material material
        {
            get { if (own == null && shared != null) own = new Material(shared); return own ?? shared; }
            set { sharedMaterial = value; }
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] points = new Vector3[0];
        public Color startColor, endColor;

        public int positionCount { get { return points.Length; } }
        public Vector3 GetPosition(int index) { return points[index]; }

        public void SetVertexCount(int count) { Array.Resize(ref points, count); }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetPosition(int index, Vector3 position) { if (index < points.Length) points[index] = position; }
        public void SetPositions(Vector3[] positions) { Array.Copy(positions, points, Math.Min(positions.Length, points.Length)); }
    }

    public class Canvas : Behaviour { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Rigidbodies move by their velocity and fall; two enabled colliders, one with a
        /// Rigidbody, that come to touch both get OnCollisionEnter.</summary>
        internal static void Step()
        {
            var colliders = new List<Collider>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null)
                {
                    body.velocity += gravity * Time.deltaTime;
                    go.transform.position += body.velocity * Time.deltaTime;
                }
                foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) colliders.Add(c);
            }

            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            Engine.Touching(now, (a, b) =>
            {
                Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
            });
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene registered under that name at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); }
    }
}

/// <summary>Stand-in for the controller SDK's GvrController: each button is down for the one frame in
/// which the start presses it.</summary>
public static class GvrController
{
    public static bool ClickButtonDown { get; internal set; }
    public static bool AppButtonDown { get; internal set; }
}
