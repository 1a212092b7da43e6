// Stand-in for the Unity engine's clock, physics, saved preferences, logging and plain components, not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;
        internal static int frameCount;

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = realtimeSinceStartup = frameCount = 0;
            timeScale = 1;
        }

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
            // realtimeSinceStartup advances by the simulated step here, not by wall-clock time as
            // in Unity.
            realtimeSinceStartup += step;
        }
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in memory, and in the file that PLAYERPREFS_FILE names (one key=value a line).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        static Dictionary<string, int> Values => values ??= FileName != null && File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            if (FileName != null)
            {
                File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
            }
        }

        /// <summary>
        /// Empties memory only; the file keeps its keys until the next SetInt rewrites it, while
        /// Unity's DeleteAll removes every key.
        /// </summary>
        public static void DeleteAll() => values = new Dictionary<string, int>();
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The box turned with its transform, as an axis-aligned box.</summary>
        public override Bounds bounds
        {
            get
            {
                Quaternion r = transform.rotation;
                Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
                Vector3 extents = Vector3.Abs(r * Vector3.right) * Math.Abs(half.x) + Vector3.Abs(r * Vector3.up) * Math.Abs(half.y) + Vector3.Abs(r * Vector3.forward) * Math.Abs(half.z);
                return new Bounds(transform.position + r * Vector3.Scale(center, transform.lossyScale), extents * 2);
            }
        }
    }

    /// <summary>Moves rigidbodies by their velocity (no gravity) and sends trigger enter and exit from overlapping bounds.</summary>
    static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Simulate()
        {
            Component[] active = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
            foreach (Rigidbody body in active.OfType<Rigidbody>())
            {
                Vector3 move = body.velocity * Time.deltaTime;
                // FreezePositionY is never checked, so y still moves, and colliders never block
                // each other; Unity honours both.
                move.x = body.constraints.HasFlag(RigidbodyConstraints.FreezePositionX) ? 0 : move.x;
                move.z = body.constraints.HasFlag(RigidbodyConstraints.FreezePositionZ) ? 0 : move.z;
                body.transform.position += move;
            }
            Collider[] colliders = active.OfType<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Pairs need no Rigidbody here, while Unity needs one on either side before it
                    // sends trigger messages.
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.bounds.Intersects(b.bounds))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                Send("OnTriggerEnter", a, b);
            }
            foreach (var (a, b) in touching.Except(now).Where(p => p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy))
            {
                Send("OnTriggerExit", a, b);
            }
            touching = now;
        }

        static void Send(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(message, b);
            }
            foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Call(message, a);
            }
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// The size is just the lossy scale, not the mesh's extent as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public AnimatorUpdateMode updateMode;
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Plays nothing in this stub.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Sprite : Object { }

    public class Camera : Component
    {
        public RenderTexture targetTexture;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080 here, whatever the display.
        /// </summary>
        public static int height => 1080;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public static int NameToLayer(string name)
        {
            if (!layers.Contains(name))
            {
                // An unknown name is added and gets a new index here, where Unity returns -1.
                layers.Add(name);
            }
            return layers.IndexOf(name);
        }
    }

    public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
