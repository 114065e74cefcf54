// Stand-in for the Unity engine (not Unity): the player loop that Unity runs and the inputs the player
// would give. The host (the example, or a test) registers a scene builder, loads a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public struct Control
        {
            public string kind;
            public string text;
        }

        public const float step = 0.02f;
        // Builds the named scene's objects in code, as Unity would load them from the scene file.
        public static Action<string> sceneBuilder;
        // While true, new objects are prefabs: kept out of the scene and not woken.
        public static bool makingPrefabs;
        public static string scene { get; private set; }
        // The controls the last frame's OnGUI drew, in order.
        public static List<Control> controls { get; private set; } = new List<Control>();
        // Every exception a script threw; as in Unity, it is logged and the frame goes on.
        public static readonly List<string> errors = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string levelToLoad;
        internal static bool constructing;
        internal static int clicked = -1;
        internal static string typed;
        private static List<Control> drawing = new List<Control>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        private static readonly List<(GameObject obj, Collider other, string message)> contacts = new List<(GameObject, Collider, string)>();
        private static bool building;

        // Empties the engine: no objects, time at 0, no input.
        public static void reset()
        {
            objects.Clear();
            toDestroy.Clear();
            toAwake.Clear();
            contacts.Clear();
            errors.Clear();
            controls = new List<Control>();
            levelToLoad = typed = scene = null;
            clicked = -1;
            makingPrefabs = building = false;
            Input.keys.Clear();
            Input.touchList.Clear();
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        // Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes all its scripts.
        public static void loadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.keepOnLoad && go.transform.parent == null)
                    destroy(go);
            Time.timeSinceLevelLoad = 0;
            scene = name;
            building = true;
            sceneBuilder(name);
            building = false;
            foreach (MonoBehaviour script in toAwake.ToArray())
                wake(script);
            toAwake.Clear();
        }

        public static void frame()
        {
            // Each frame here lasts exactly step seconds of game time, scaled by timeScale, unlike
            // Unity, whose deltaTime follows the real length of the frame.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            for (bool again = true; again; )
            {
                again = false;
                foreach (MonoBehaviour script in scripts())
                    if (script.enabled && script.awoken && !script.started && script)
                    {
                        script.started = again = true;
                        script.call("Start", null);
                    }
            }
            foreach (var contact in contacts.ToArray())
                foreach (Component c in contact.obj.components.ToArray())
                    if (c is MonoBehaviour script && script)
                        script.call(contact.message, new object[] { contact.other });
            contacts.Clear();
            // FixedUpdate runs exactly once per frame here, even while Time.timeScale is 0, and
            // OnGUI runs once; Unity can run FixedUpdate zero or several times a frame, skips it
            // while timeScale is 0, and calls OnGUI once per GUI event.
            foreach (string phase in new[] { "FixedUpdate", "Update", "OnGUI" })
                foreach (MonoBehaviour script in scripts())
                    if (script.enabled && script.started && script)
                        script.call(phase, null);
            controls = drawing;
            drawing = new List<Control>();
            clicked = -1;
            typed = null;
            for (int i = 0; i < Input.touchList.Count; i++)
                if (Input.touchList[i].phase == TouchPhase.Began)
                    Input.touchList[i] = new Touch { phase = TouchPhase.Stationary, position = Input.touchList[i].position, deltaTime = step };
            foreach (Object obj in toDestroy.ToArray())
                destroy(obj);
            toDestroy.Clear();
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                loadScene(name);
            }
        }

        // The next frame's control of that number (in the last frame's list) is clicked.
        public static void click(int index)
        {
            clicked = index;
        }

        public static bool click(string text)
        {
            clicked = controls.FindIndex(c => c.text == text);
            return clicked >= 0;
        }

        // The next frame's first text field takes this text.
        public static void type(string text)
        {
            typed = text;
        }

        public static void hold(KeyCode key)
        {
            Input.keys.Add(key);
        }

        public static void release(KeyCode key)
        {
            Input.keys.Remove(key);
        }

        public static void touch(float x, float y)
        {
            Input.touchList.Clear();
            Input.touchList.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y), deltaTime = step });
        }

        public static void untouch()
        {
            Input.touchList.Clear();
        }

        // In the next frame, other's collider enters (or leaves) obj's trigger.
        public static bool enter(string obj, string other)
        {
            return contact(obj, other, "OnTriggerEnter");
        }

        public static bool exit(string obj, string other)
        {
            return contact(obj, other, "OnTriggerExit");
        }

        private static bool contact(string obj, string other, string message)
        {
            GameObject trigger = GameObject.Find(obj), collider = GameObject.Find(other);
            if (!trigger || !collider)
                return false;
            contacts.Add((trigger, collider.GetComponent<Collider>(), message));
            return true;
        }

        internal static int record(string kind, string text)
        {
            drawing.Add(new Control { kind = kind, text = text });
            return drawing.Count - 1;
        }

        internal static void report(Exception e)
        {
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Debug.Log(e.GetType().Name + ": " + e.Message + " " + where);
            errors.Add(e.ToString());
        }

        internal static int refuse(string member)
        {
            report(new InvalidOperationException(member + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead."));
            return 0;
        }

        internal static void awake(Component c)
        {
            if (c is MonoBehaviour script)
            {
                if (building)
                    toAwake.Add(script);
                else
                    wake(script);
            }
        }

        private static void wake(MonoBehaviour script)
        {
            script.awoken = true;
            script.call("Awake", null);
            if (script.enabled)
                script.call("OnEnable", null);
        }

        private static List<MonoBehaviour> scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour script)
                        list.Add(script);
            return list;
        }

        internal static void destroyAtEndOfFrame(Object obj)
        {
            toDestroy.Add(obj);
        }

        /// <summary>
        /// Marks the object, its children and their components destroyed and unlinks them, but
        /// calls no OnDisable or OnDestroy on their scripts, both of which Unity calls on destroyed
        /// scripts.
        /// </summary>
        private static void destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    destroy(child.gameObject);
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.destroyed = true;
                objects.Remove(go);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Instantiate: copies the object with its children and components; fields of the copies that
        // pointed inside the original point at the copies. The copies wake as new scene objects.
        internal static GameObject clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject copy = cloneTree(original, null, map, made);
            copy.name = original.name + "(Clone)";
            foreach (Component c in made)
                for (Type t = c.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
            foreach (Component c in made)
                awake(c);
            return copy;
        }

        private static GameObject cloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var copy = new GameObject(original.name);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.GetRange(1, original.components.Count - 1))
            {
                // Every field is copied by MemberwiseClone here, private and non-serialized ones
                // too, whereas Unity's Instantiate copies only serialized fields.
                var k = (Component)c.copy();
                k.gameObject = copy;
                if (k is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(k);
                map[c] = k;
                made.Add(k);
            }
            foreach (Transform child in original.transform.children)
                cloneTree(child.gameObject, copy.transform, map, made);
            return copy;
        }
    }
}
