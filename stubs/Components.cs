// Stand-in for the Unity engine (not the engine): rendering, physics and animation components hold
// plain values here (nothing is drawn or simulated), plus the camera, input, time, log and settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color;
    }

    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public void SetPositions(Vector3[] newPositions) => Array.Copy(newPositions, positions, positions.Length);
    }

    public class Collider2D : Behaviour { }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points;
    }

    // What the host hands to OnCollisionEnter2D: the other body.
    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public enum RigidbodyType2D { Dynamic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string parameter, bool value) => bools[parameter] = value;
        public bool GetBool(string parameter) => bools.GetValueOrDefault(parameter);
        public void SetFloat(string parameter, float value) => floats[parameter] = value;
        public float GetFloat(string parameter) => floats.GetValueOrDefault(parameter);
    }

    // Orthographic: orthographicSize is half the screen height in world units, over a fixed screen.
    public class Camera : Behaviour
    {
        const float Width = 1920, Height = 1080;
        public float orthographicSize;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float unit => 2 * orthographicSize / Height;

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - Width / 2) * unit, (p.y - Height / 2) * unit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / unit + Width / 2, d.y / unit + Height / 2, d.z);
        }
    }

    public enum CursorMode { ForceSoftware }

    public static class Cursor
    {
        /// <summary>
        /// Hotspot and mode are ignored and only the texture is recorded, where Unity changes the
        /// cursor shown.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Host.Cursor = texture;
    }

    /// <summary>
    /// Only B is defined, unlike Unity's full key list.
    /// </summary>
    public enum KeyCode { B }

    // The device: the host sets what is held and pressed (see Host).
    public static class Input
    {
        public static Vector3 mousePosition => Host.MousePosition;

        /// <summary>
        /// An unset axis reads 0 here, where Unity throws ArgumentException for an axis not set up
        /// in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Host.Axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => Host.KeysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => Host.ButtonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => Host.ButtonsUp.Contains(button);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 1/60 s, where Unity gives the measured length of the last frame.
        /// </summary>
        public static float deltaTime => Host.FrameStep;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.QuitAsked = true;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
