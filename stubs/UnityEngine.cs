// Stand-in for Unity's UnityEngine namespace: only the types and members that the game's scripts
// and the example call, doing that work plainly. It is not Unity: no rendering, and no physics
// beyond velocity, gravity and circle triggers (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = Owner(original);
            GameObject copy = source.Copy();
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Owner(copy).transform.position = position;
            return copy;
        }

        static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

        public static void DestroyImmediate(GameObject obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            Engine.objects.Remove(obj);
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>())
                Engine.Send(behaviour, "OnDestroy");
        }

        public static T FindObjectOfType<T>() where T : class
        {
            return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        public List<Component> components = new List<Component>();
        internal bool destroyed;

        /// <summary>
        /// A prefab (inScene false) stays out of the running scene until it is instantiated.
        /// </summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
                Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent when a component is added, unlike Unity, which calls
            // them at once on an active object; the engine here sends only Start, at the next
            // frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Copy()
        {
            // The copy keeps the original's name, unlike Unity, which appends (Clone). Fields are
            // copied member by member, so a field pointing at another component of the original
            // still points there, unlike Unity, which remaps references inside the copied object.
            GameObject copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            Engine.objects.Add(copy);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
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
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 toTarget = target - current;
            float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y);
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => default;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// The aspect is fixed at 16:9 here, while Unity's follows the screen or render target.
        /// </summary>
        public float aspect = 16f / 9;
        public Rect rect => new Rect { width = 1, height = 1 };

        /// <summary>
        /// The first camera found is returned here, unlike Unity, which returns the first enabled
        /// camera tagged MainCamera and null if there is none.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect,
                (position.y - 0.5f) * 2 * orthographicSize, position.z);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        internal bool awake = true;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * (Time.deltaTime / mass);
            awake = true;
        }

        public void Sleep()
        {
            velocity = Vector2.zero;
            awake = false;
        }

        public void WakeUp()
        {
            awake = true;
        }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Engine.events.Add(gameObject.name + " " + name);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            Engine.events.Add(gameObject.name + " sound");
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode { Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

    /// <summary>
    /// The host fills down (keys and buttons pressed this frame), held and axes.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> down = new HashSet<string>();
        public static readonly HashSet<string> held = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        /// <summary>
        /// An unknown axis reads 0 here and an unknown button is simply not down, unlike Unity,
        /// which throws an ArgumentException for a name not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
    }

    /// <summary>
    /// Button is true only while the host clicks that label.
    /// </summary>
    public static class GUILayout
    {
        public static string clicked;

        public static bool Button(string text) => text == clicked;
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class ExecuteInEditMode : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
