// Stand-in for the Unity engine (not the engine): objects, components and the transform hierarchy,
// written from how the game's scripts and the example call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model with plain lists: each GameObject registers in Host.objects,
    /// keeps its Transform as its first component, and Instantiate copies a hierarchy through
    /// reflection.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object tests false, as PointArrow relies on.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.position, Quaternion.identity);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = position;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject copy = Instantiate(original);
            copy.transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.SetParent(parent, false);
            copy.transform.local = original.transform.local;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components.Skip(1))
                copy.components.Add(component.CopyTo(copy));
            for (int i = 0; i < original.transform.childCount; i++)
                Copy(original.transform.GetChild(i).gameObject, copy.transform);
            return copy;
        }

        // Deferred to the end of the frame (see Host.Frame).
        public static void Destroy(GameObject obj) => Host.destroyQueue.Add(obj);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal int scene = Host.scene;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// Any tag string is accepted and one with no match gives null; Unity throws for a tag that
        /// is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        /// <summary>
        /// Only the getter is overridden, so setting a component's name here changes nothing
        /// visible, while in Unity it renames the GameObject.
        /// </summary>
        public override string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        // A new instance of the class (its field initialisers run) with the saved state copied: a
        // script's public fields, an engine component's own fields; arrays and materials are copied too.
        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)Activator.CreateInstance(GetType());
            copy.gameObject = owner;
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || type.Assembly == typeof(Component).Assembly)
                    {
                        object value = field.GetValue(this);
                        field.SetValue(copy, value is Array array ? array.Clone() : value is Material material ? new Material { color = material.color } : value);
                    }
            return copy;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal Vector3 local;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        // World position: the parent's world position plus the local offset (translation only).
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A root transform gives 0 here; Unity gives its index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        // Rotations are not modelled: Quaternion holds no value here.
        public void SetPositionAndRotation(Vector3 p, Quaternion rotation) => position = p;
    }
}
