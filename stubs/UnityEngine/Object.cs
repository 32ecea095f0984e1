// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members the game's scripts call, plus what
// the host needs to build a scene. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object o) { Engine.Destroy(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            g.transform.root.gameObject.persistent = true;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, parent);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeUnder(this);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Engine.Attach(this, new T()); }

        /// <summary>
        /// The scene is not written, so an engine, UI or Spine component that a script asks for
        /// and that is missing is added; the project's own components never are.
        /// </summary>
        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            Type type = typeof(T);
            if (type.Assembly == typeof(GameObject).Assembly && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                return (T)(object)Engine.Attach(this, (Component)Activator.CreateInstance(type));
            return null;
        }

        /// <summary>The components of type T the object has; none is added.</summary>
        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>Calls the named method on every script of this object; true when one had it.</summary>
        public bool SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                found = true;
                Engine.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened;
        internal bool started;

        internal override Component Clone()
        {
            MonoBehaviour m = (MonoBehaviour)base.Clone();
            m.awakened = false;
            m.started = false;
            return m;
        }

        /// <summary>Runs the routine up to its first yield now; it goes on in the frame loop.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        /// <summary>Calls the named method of this script after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, null);
            Engine.Schedule(time, this, () => Engine.Call(this, m, null));
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentTransform; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform p)
        {
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }

        /// <summary>
        /// Scenes are not written: asking for a child past the last one adds empty children up to
        /// it, standing in for the scene's hierarchy.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index)
                new GameObject().transform.SetParent(this);
            return children[index];
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Vector3 eulerAngles
        {
            get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
