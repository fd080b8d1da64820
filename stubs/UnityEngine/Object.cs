// Stand-in of the Unity engine (not the engine): Object, GameObject, Component, Transform,
// MonoBehaviour. Positions are world positions; Instantiate copies an object with its components
// and children, and references among them point at the copy's own.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity objects whose transforms hold world values: Instantiate rebuilds the whole
    /// tree of the original's GameObject, adding each copy to Engine, then points every copied
    /// component's fields that held an original object at that object's copy.
    /// </summary>
    public class Object
    {
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// worldPositionStays is ignored and the world position is always copied, as in the
        /// parent-only overload below; Unity's overload without the flag, and this one with false,
        /// keep the local position relative to the new parent instead.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return Copy(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Copy(original, parent);
            Transform transform = copy is GameObject gameObject ? gameObject.transform : ((Component)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent);
        }

        /// <summary>
        /// A component passed here or to DestroyImmediate is left in place in this stub, while
        /// Unity removes it from its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.DestroyLater(gameObject);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.DestroyNow(gameObject);
            }
        }

        private static T Copy<T>(T original, Transform parent) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            CopyTree(root, parent, map);
            foreach (Object copied in map.Values)
            {
                if (copied is Component component && !(component is Transform))
                {
                    RemapFields(component, map);
                }
            }
            return (T)map[original];
        }

        private static void CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copiedComponent = component.Clone();
                map[component] = copiedComponent;
                copy.Attach(copiedComponent);
            }
            foreach (Transform child in original.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
        }

        private static void RemapFields(Component component, Dictionary<Object, Object> map)
        {
            for (System.Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        internal bool doomed;
        internal bool prefab;

        public string tag { get; set; } = "Untagged";

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool InScene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return !destroyed && !root.gameObject.prefab;
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            component.started = false;
            components.Add(component);
            Engine.components.Add(component);
            component.OnCreated();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.InScene);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool started;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public string tag { get { return owner.tag; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>().FirstOrDefault();
        }

        internal virtual void OnCreated()
        {
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only direct children are matched by name, while Unity also accepts a slash-separated
        /// path.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }
    }
}
