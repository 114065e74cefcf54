// Stand-in for the Unity engine (not Unity): Object, GameObject and the Component base classes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // As in Unity, a destroyed object equals null and is false.
        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the name alone, while Unity's Object.ToString adds the type in parentheses.
            return name;
        }

        public static void Destroy(Object obj)
        {
            Host.destroyAtEndOfFrame(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, and any other Object fails this cast; Unity
            // also accepts a component, clones its whole GameObject and returns the matching
            // component.
            GameObject clone = Host.clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        internal Object copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool inScene;

        // A new object joins the scene, unless the host is making prefabs.
        public GameObject(string name)
        {
            this.name = name;
            inScene = !Host.makingPrefabs;
            components.Add(new Transform { gameObject = this });
            if (inScene)
                Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            Host.constructing = true;
            T c = new T();
            Host.constructing = false;
            c.gameObject = this;
            components.Add(c);
            if (inScene)
                Host.awake(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c) && c);
        }

        public Component GetComponent(string type)
        {
            return components.Find(c => c.GetType().Name == type && c);
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            foreach (Component c in components)
                if (c is T t)
                    found.Add(t);
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, while Unity's GameObject.Find also takes a
            // slash-separated path and skips inactive objects.
            return Host.objects.Find(o => o.name == name && o);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public void SendMessage(string methodName)
        {
            deliver(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            deliver(methodName, new object[] { value });
        }

        // Calls the method on every script of the object, private or public, enabled or not.
        private void deliver(string methodName, object[] arguments)
        {
            bool received = false;
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c is MonoBehaviour script)
                    received |= script.call(methodName, arguments);
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool enabling = value && !isEnabled;
                isEnabled = value;
                // Turning a script off calls nothing here, while Unity calls its OnDisable.
                if (enabling && awoken && this is MonoBehaviour script)
                    script.call("OnEnable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool started;

        // Calls a method of this script by name, as the engine calls Start, Update or a message; false when it has none.
        internal bool call(string methodName, object[] arguments)
        {
            int count = arguments == null ? 0 : arguments.Length;
            var key = (GetType(), methodName, count);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == methodName && m.GetParameters().Length == count);
                methods[key] = method;
            }
            if (method == null)
                return false;
            try
            {
                method.Invoke(this, arguments);
            }
            catch (TargetInvocationException e)
            {
                Host.report(e.InnerException);
            }
            return true;
        }
    }
}
