// Stand-in of the Unity engine's player (not the engine): the scene builders that the host
// registers, the frame loop, the messages (Start, Update, OnDestroy, OnCollisionEnter), deferred
// destruction and scene loading, agent movement and collisions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances game time by this fixed step, whatever the real time. In Unity,
        /// frame time follows the real clock.
        /// </summary>
        public static float FixedStep = 1.0f / 30.0f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static string pendingScene;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<GameObject> toDestroy = new List<GameObject>();
        private static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static string CurrentScene { get; private set; }

        public static bool QuitRequested { get; internal set; }

        /// <summary>The live objects of the scene, in creation order; prefabs are not in it.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => o.InScene).ToList(); } }

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        /// <summary>A template outside the scene: it and its children get no messages.</summary>
        public static GameObject CreatePrefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        /// <summary>Starts the game afresh at the given scene: time from 0.</summary>
        public static void Boot(string scene)
        {
            Time.Reset();
            QuitRequested = false;
            pendingScene = null;
            Load(scene);
        }

        public static void RunFrame()
        {
            Time.Advance(FixedStep);
            RunPendingStarts();
            foreach (Component component in components.ToArray())
            {
                if (component.started && component.gameObject.InScene)
                {
                    Send(component, "Update");
                }
            }
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move(Time.deltaTime);
            }
            SendCollisions();
            foreach (GameObject gameObject in toDestroy.ToArray())
            {
                DestroyNow(gameObject);
            }
            toDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.gameObject.destroyed);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        private static void Load(string scene)
        {
            if (!builders.TryGetValue(scene, out Action builder))
            {
                Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
            {
                DestroyNow(gameObject);
            }
            objects.Clear();
            components.Clear();
            toDestroy.Clear();
            contacts.Clear();
            CurrentScene = scene;
            builder();
            RunPendingStarts();
        }

        private static void RunPendingStarts()
        {
            for (int i = 0; i < components.Count; i++)
            {
                Component component = components[i];
                if (!component.started && component.gameObject.InScene)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
        }

        internal static void DestroyLater(GameObject gameObject)
        {
            gameObject.doomed = true;
            toDestroy.Add(gameObject);
        }

        internal static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            bool inScene = gameObject.InScene;
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            if (inScene)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Send(component, "OnDestroy");
                }
            }
            gameObject.destroyed = true;
            gameObject.transform.parent = null;
        }

        /// <summary>Components of live scene objects that are not waiting to be destroyed.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            return components.OfType<T>().Where(c => c.gameObject.InScene && !c.gameObject.doomed).ToList();
        }

        private static void SendCollisions()
        {
            List<SphereCollider> colliders = Live<SphereCollider>();
            HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
            List<(SphereCollider, SphereCollider)> entering = new List<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i];
                    SphereCollider b = colliders[j];
                    // Only sphere colliders are tested, by centre distance against the sum of
                    // their radii, and only when one of the two has a Rigidbody. Unity also
                    // detects contacts between its other collider shapes.
                    bool dynamic = a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null;
                    if (dynamic && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            entering.Add((a, b));
                        }
                    }
                }
            }
            contacts = touching;
            foreach ((SphereCollider a, SphereCollider b) in entering)
            {
                SendAll(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                SendAll(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
            }
        }

        private static void SendAll(GameObject gameObject, string message, params object[] args)
        {
            if (gameObject.InScene)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    Send(component, message, args);
                }
            }
        }

        /// <summary>Calls the message on the most derived class that declares it, public or private.</summary>
        private static void Send(Component component, string message, params object[] args)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(type.Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
