// Stand-in for Unity's engine API: Object, GameObject and Component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { DontSave = 52 }
    public enum PrimitiveType { Cube = 3 }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class Object
    {
        internal static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags;

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && !this;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) { if (obj) Host.Doom(obj); }
        public static T Instantiate<T>(T original) where T : Object => Host.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Clone(original, position, rotation);

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are collected, so asking for typeof(GameObject) gives an empty array
            // here, unlike Unity, which returns the GameObjects themselves.
            var found = Host.Scene().SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool asset;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => asset || transform.parent is object && transform.parent.gameObject.IsAsset;
        internal bool Live => !destroyed && activeInHierarchy && !IsAsset;

        public void SetActive(bool value) { if (active != value) Host.Change(this, () => active = value); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Attach((Component)Activator.CreateInstance(componentType, true));
        Component Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            Host.Added(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

        // Self first, then the children depth-first; only active objects count.
        public T GetComponentInChildren<T>()
        {
            if (activeInHierarchy) foreach (var c in comps) if (c is T t) return t;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// A name containing '/' is compared whole here, unlike Unity, which walks it as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.Scene().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that matches nothing gives null in this stub, unlike Unity, which throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Scene().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var g = new GameObject(type.ToString());
            // Unlike Unity's primitive, the object gets no MeshFilter, only a renderer and a box
            // collider.
            g.AddComponent<MeshRenderer>();
            g.AddComponent<BoxCollider>();
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }
}
