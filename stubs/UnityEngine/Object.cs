// Stands in for the Unity engine: objects, their components and transforms, cloning and
// destroying. Only what src/ and the host in example/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : (object)a == b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the object with its children and components. The copy's public and serialized
        /// fields keep their values, except that references into the copied tree point at the
        /// copies and each renderer gets its own material.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = original.CopyTree(null, copies);
            foreach (Component component in copies.Keys.OfType<Component>())
            {
                for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(copies[component], Copy(f.GetValue(component), copies));
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static object Copy(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out Object copy) ? copy : value;
            if (value is Material m)
                return new Material { color = m.color };
            if (value is Array a)
            {
                Array array = (Array)a.Clone();
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(Copy(a.GetValue(i), copies), i);
                return array;
            }
            if (value is IList l)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in l)
                    list.Add(Copy(item, copies));
                return list;
            }
            return value;
        }

        /// <summary>
        /// Destroys a GameObject with its children at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are handled here. A component passed in is left in place, whereas
            // Unity removes it. Unity also waits until after the current frame's updates before
            // destroying anything.
            if (obj is GameObject gameObject)
                gameObject.DestroyTree();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return GameObject.all.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool activeSelfValue = true;
        /// <summary>
        /// Any string is accepted as a tag and any int as a layer here. Unity throws for a tag not
        /// defined in the project and rejects layers outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public bool active
        {
            get { return activeInHierarchy; }
        }

        /// <summary>
        /// Only the flag changes here. Unlike Unity, no OnEnable or OnDisable runs on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            // The component is created and attached with no callback. Unity runs Awake and
            // OnEnable on a new script of an active object straight away.
            Component component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// A tag that no object has gives an empty array here, unlike Unity, which throws for a tag
        /// not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Calls the named method on every script of this object, whether it is active or not, as a
        /// button's onClick would.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                EngineLoop.Call(script, methodName);
        }

        public void BroadcastMessage(string methodName)
        {
            SendMessage(methodName);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.BroadcastMessage(methodName);
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelfValue = activeSelfValue };
            copies[this] = copy;
            copy.transform.SetParent(parent, false);
            foreach (Component component in components)
                copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copy.transform, copies);
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyTree();
            transform.SetParent(null);
            destroyed = true;
            foreach (Component component in components)
                component.destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it runs no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            parentTransform?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only a direct child with exactly this name matches. Unity's Find also accepts a path
        /// such as a/b that reaches deeper descendants.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName);
        }

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
