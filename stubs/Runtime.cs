// Stand-in for the Unity engine's runtime services: Time, Random, Debug, Screen, Application,
// Handheld, Resources, Input, Camera, Physics, rigidbodies and contacts, audio, CanvasGroup and
// TextAsset. Headless: there is no device, browser, renderer or physics simulation; the host
// (EngineHost) sets input and delivers contacts through SendMessage.
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, fixedAccum, levelLoad;
        static float scale = 1;

        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - levelLoad);
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }

        internal static void Advance(double dt)
        {
            double scaled = dt * scale;
            unscaledDeltaTime = (float)dt;
            deltaTime = (float)scaled;
            now += scaled;
            fixedAccum += scaled;
        }

        internal static void Reset()
        {
            now = fixedAccum = levelLoad = 0;
            scale = 1;
            deltaTime = unscaledDeltaTime = 0;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        /// <summary>The maximum is included.</summary>
        public static float Range(float min, float max) => min + rng.Next(0, (1 << 24) + 1) / (float)(1 << 24) * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    public static class Application
    {
        public static string persistentDataPath => EngineHost.PersistentDataPath;

        /// <summary>No browser here: prints the address and keeps it.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            EngineHost.LastOpenedURL = url;
        }
    }

    public static class Handheld
    {
        /// <summary>No device here: prints and counts.</summary>
        public static void Vibrate()
        {
            Console.WriteLine("Vibrate");
            EngineHost.VibrateCount++;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset or VideoClip from a file under the Resources folder (any extension), a
        /// GameObject from the registered prefabs; null otherwise.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return EngineHost.Prefab(path) as T;
            }
            var dir = Path.Combine(EngineHost.ResourcesPath, Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
            }
            if (typeof(T) == typeof(VideoClip))
            {
                return new VideoClip { name = Path.GetFileName(path) } as T;
            }
            return null;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool[] held = new bool[3], down = new bool[3];

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        /// <summary>
        /// The pointer is always reported at the origin, unlike Unity, which gives the current
        /// screen position.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];

        internal static void Reset()
        {
            touchList = new Touch[0];
            axes.Clear();
            held = new bool[3];
            down = new bool[3];
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        /// <summary>There is no physics scene, so a ray hits nothing.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => EngineHost.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// The screen point is ignored: the ray always starts at the camera and points along world
        /// forward. Unity casts through the given point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, Vector3.forward);
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>No simulation: forces change the velocity (a mass of 1), and nothing moves the body by itself.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode switch
            {
                ForceMode.Force or ForceMode.Acceleration => force * Time.fixedDeltaTime,
                _ => force,
            };
        }

        /// <summary>
        /// Moves the transform at once, whereas Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += mode == ForceMode2D.Force ? force * Time.fixedDeltaTime : force;
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A contact that the host sends with SendMessage("OnCollisionEnter", ...).</summary>
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    /// <summary>A contact that the host sends with SendMessage("OnCollisionEnter2D", ...).</summary>
    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing aloud; keeps the playing and paused state as the engine reports it.</summary>
    public class AudioSource : Behaviour
    {
        bool playing, paused;

        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing;

        public void Play()
        {
            if (clip != null && isActiveAndEnabled)
            {
                playing = true;
                paused = false;
            }
        }

        public void Pause()
        {
            paused = paused || playing;
            playing = false;
        }

        public void UnPause()
        {
            playing = playing || paused;
            paused = false;
        }

        public void Stop() => playing = paused = false;

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable() => Stop();
    }

    public class CanvasGroup : Behaviour
    {
        float a = 1;

        /// <summary>Kept within 0..1.</summary>
        public float alpha { get => a; set => a = Math.Clamp(value, 0, 1); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }
}
