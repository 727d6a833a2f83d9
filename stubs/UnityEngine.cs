// Stand-in for the part of the Unity engine's API that src/ calls; it is not Unity. PlayerPrefs keep their
// values in memory, a Quaternion keeps only its Euler angles, the camera maps a screen point to the same
// world point, and Debug.Log, OpenURL, LoadLevel and AudioSource.Play each write a line to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Here Destroy only sets a flag at once and the object stays in the scene, while Unity
        /// destroys it after the current frame.
        /// </summary>
        public static void Destroy(Object obj) => obj.destroyed = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method of that name, public or not, on each component; like Unity, a destroyed or
        // inactive object gets no messages, and an exception in a script is logged and play goes on.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A component without the method is skipped silently here, while Unity's
                // SendMessage by default logs an error when no component receives it.
                if (method == null || destroyed || !activeSelf)
                {
                    continue;
                }
                try
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("Exception: " + e.InnerException.Message);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Each angle is added to its own Euler angle. This matches Unity's local-space Rotate only
        /// when a single axis turns.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Vector3 angles = rotation.eulerAngles;
            rotation = Quaternion.Euler(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play() => Console.WriteLine($"AudioSource.Play {gameObject.name} (volume {volume})");
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Camera
    {
        public static Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public Vector2 normalized
        {
            get
            {
                float magnitude = (float)Math.Sqrt(x * x + y * y);
                return magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;
            }
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * step, current.y + dy * step, current.z + dz * step);
        }

        public static bool operator ==(Vector3 a, Vector3 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public override string ToString() => eulerAngles.ToString();
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / (float)Math.PI;

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    // The start holds the mouse; a press or release counts as new in the frame after it.
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held;
        static int changedInFrame;

        public static void SetMouse(bool down, Vector3 position)
        {
            mousePosition = position;
            if (down != held)
            {
                changedInFrame = Time.frameCount + 1;
            }
            held = down;
        }

        /// <summary>
        /// The button number is ignored here, while Unity tracks each mouse button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && changedInFrame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => !held && changedInFrame == Time.frameCount;
    }

    // The start advances frameCount; a frame lasts 1/64 of a second, which floats hold exactly.
    public static class Time
    {
        public static int frameCount;
        public static float deltaTime => 1 / 64f;
        public static float time => frameCount / 64f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// Unlike Unity's read-only name of the loaded level, this field is writable and holds a
        /// pending request, which Program clears once the scene is built.
        /// </summary>
        public static string loadedLevelName;

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

        public static void LoadLevel(string name)
        {
            Console.WriteLine("Application.LoadLevel " + name);
            loadedLevelName = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Hands the calls on to the game service that is active.
    public static class Social
    {
        public static ISocialPlatform Active;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
