//  Stands in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._destroyed;
        }

        //  A destroyed object compares equal to null, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Only a GameObject can be cloned, and the rotation is ignored; Unity also clones from a
        /// component and applies the rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = ((GameObject)original).Clone(original.name + "(Clone)");
            clone.transform.position = position;
            return clone;
        }

        /// <summary>
        /// Destruction happens at once here, with OnDestroy sent straight away; Unity defers it to
        /// the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;

            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in go._components.ToArray())
                    Destroy(c);
                go.transform.parent = null;
                go._destroyed = true;
                Engine._objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c._destroyed = true;
                c.gameObject._components.Remove(c);
                if (c._awoken)
                    Engine.Send(c, "OnDestroy");
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go._keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine._objects)
                foreach (Component c in go._components)
                    if (type.IsInstanceOfType(c) && go.activeInHierarchy)
                        return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _active = true;
        internal bool _keep;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        //  A Transform type among the components (RectTransform) becomes the object's transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type tr = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)AddComponent(tr);
            foreach (Type t in components)
                if (t != tr)
                    AddComponent(t);
            Engine._objects.Add(this);
        }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Turning an object off sends no OnDisable here, as Unity would; only turning it on sends
        /// messages.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            _active = value;
            if (!wasActive && activeInHierarchy)
                Engine.Enable(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            _components.Add(c);
            Engine._pending.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
                if (c is T found)
                    return found;
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component c in _components)
                    if (c is T found)
                        list.Add(found);
                foreach (Transform child in transform._children)
                    list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        internal GameObject Clone(string cloneName)
        {
            GameObject clone = new GameObject(cloneName) { tag = tag, _active = _active };
            foreach (Component c in _components)
                if (!(c is Transform))
                    clone.Attach(c.Copy());
            foreach (Transform child in transform._children)
                clone.Attach(child.gameObject.Clone(child.name).transform).localPosition = child.localPosition;
            return clone;
        }

        T Attach<T>(T c) where T : Component
        {
            if (c is Transform tr)
            {
                tr.parent = transform;
                return c;
            }
            c.gameObject = this;
            _components.Add(c);
            Engine._pending.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal bool _awoken;
        internal bool _started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            // The copy is shallow: fields that point at objects inside the original hierarchy
            // still point there in the clone, whereas Unity redirects them to the cloned
            // counterparts.
            Component c = (Component)MemberwiseClone();
            c._awoken = c._started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition;

        /// <summary>
        /// World position is just the sum of the parents' local positions; unlike Unity, parent
        /// rotation and scale play no part.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        //  Changing the parent keeps the world position.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
