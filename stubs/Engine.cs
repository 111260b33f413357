// Stand-in for the Unity engine's player loop and scene manager: the host lists the scenes in
// build order and runs frames; each frame starts new behaviours, updates them, resumes
// coroutines, moves awake bodies and sends OnTriggerEnter2D to circles that begin to overlap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Scenes in build order: a name and the code that creates the scene's objects.
        /// </summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// Animator triggers and sounds, in the order they happened, for the host to show.
        /// </summary>
        public static readonly List<string> events = new List<string>();
        public static int activeScene;
        internal static int requestedScene = -1;

        static double time;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>
        /// Destroys every object of the running scene, then builds scene buildIndex.
        /// </summary>
        public static void Load(int buildIndex)
        {
            requestedScene = -1;
            foreach (GameObject obj in objects.ToList())
                Object.DestroyImmediate(obj);
            routines.Clear();
            touching.Clear();
            activeScene = buildIndex;
            scenes[buildIndex].build();
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<GameObject> frameObjects = objects.ToList();
            foreach (MonoBehaviour behaviour in Behaviours(frameObjects).Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours(frameObjects))
                Send(behaviour, "Update");

            for (int i = 0; i < routines.Count; i++)
            {
                if (routines[i].owner.gameObject.destroyed)
                    routines.RemoveAt(i--);
                else if (time >= routines[i].resumeAt && !Resume(i))
                    i--;
            }

            foreach (Rigidbody2D body in frameObjects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null && b.awake))
            {
                body.velocity = body.velocity + new Vector2(0, -9.81f) * (body.gravityScale * deltaTime);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * deltaTime);
            }

            List<CircleCollider2D> colliders = frameObjects.Where(o => !o.destroyed)
                .SelectMany(o => o.components.OfType<CircleCollider2D>()).Where(c => c.enabled).ToList();
            var overlapping = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Vector2 gap = (Vector2)a.transform.position - b.transform.position;
                    if (gap.x * gap.x + gap.y * gap.y >= (a.radius + b.radius) * (a.radius + b.radius))
                        continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (MonoBehaviour behaviour in Behaviours(new[] { a.gameObject }))
                        Send(behaviour, "OnTriggerEnter2D", b);
                    foreach (MonoBehaviour behaviour in Behaviours(new[] { b.gameObject }))
                        Send(behaviour, "OnTriggerEnter2D", a);
                }
            touching = overlapping;

            Input.down.Clear();
            if (requestedScene >= 0)
                Load(requestedScene);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            routines.Add((owner, routine, time));
            Resume(routines.Count - 1);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        /// <summary>
        /// Runs routine i to its next yield; false once it has ended and been removed.
        /// </summary>
        static bool Resume(int i)
        {
            var (owner, routine, _) = routines[i];
            if (!routine.MoveNext())
            {
                routines.RemoveAt(i);
                return false;
            }
            routines[i] = (owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0));
            return true;
        }

        /// <summary>
        /// Enabled behaviours of objects not yet destroyed, checked as they are reached.
        /// </summary>
        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> from)
        {
            return from.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.gameObject.destroyed);
        }

        /// <summary>
        /// Calls a message method by name, public or not, as the engine does; nothing if absent.
        /// </summary>
        internal static void Send(Component target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>
    /// A load takes effect at the end of the current frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.requestedScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.activeScene].name, buildIndex = Engine.activeScene };
    }
}
