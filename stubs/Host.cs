// Stand-in for the Unity engine, not Unity's code: the player loop and scene that the host (the
// example) drives, a frame at a time, in Unity's order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        // Every sound that played, by clip name, for the host to show.
        public static List<string> Heard = new List<string>();

        public static IEnumerable<GameObject> Scene => scene.Where(g => g.activeInHierarchy).ToList();

        // A new object outside the scene: never updated, never collided, only cloned.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.inScene = false;
            scene.Remove(prefab);
            return prefab;
        }

        // Sets a field, private or public, by name, as a scene file or an animation curve does; on a
        // GameObject, on the first of its components that has it. Text is read as the field's type.
        public static void Key(Object target, string field, object value)
        {
            var owners = target is GameObject g ? g.components.Cast<Object>() : new[] { target };
            foreach (Object owner in owners)
            {
                for (Type type = owner.GetType(); type != null; type = type.BaseType)
                {
                    FieldInfo info = type.GetField(field, Fields);
                    if (info == null)
                        continue;
                    if (value is string text && info.FieldType != typeof(string))
                        value = Convert.ChangeType(text, info.FieldType, CultureInfo.InvariantCulture);
                    info.SetValue(owner, value);
                    return;
                }
            }
            throw new MissingFieldException(target.name, field);
        }

        // Starts afresh: no objects, no input, normal time.
        public static void Reset()
        {
            foreach (GameObject item in scene.ToList())
                Remove(item);
            Time.timeScale = 1f;
            fixedTime = 0f;
            Heard.Clear();
            Input.Next(null);
        }

        // Drops every object but those kept with DontDestroyOnLoad.
        public static void LoadScene()
        {
            foreach (GameObject item in scene.Where(g => g.transform.parent is null && !g.kept).ToList())
                Remove(item);
        }

        // One frame with these inputs held (axes and buttons by name).
        public static void Frame(IDictionary<string, float> held = null)
        {
            Input.Next(held);
            Time.unscaledDeltaTime = 0.02f;
            Run(null);
            fixedTime += 0.02f * Time.timeScale;
            while (fixedTime > 0.02f - 1e-5f)
            {
                fixedTime -= 0.02f;
                Time.deltaTime = 0.02f;
                Run("FixedUpdate");
                Physics2D.Step();
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Run("Update");
            foreach (Animator animator in Live<Animator>())
                animator.Advance(Time.deltaTime);
            Run("LateUpdate");
            foreach (Object item in doomed.ToList())
            {
                if (item is GameObject g)
                    Remove(g);
                else if (item is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
            }
            doomed.Clear();
        }

        static void Remove(GameObject item)
        {
            foreach (GameObject g in item.Tree().ToList())
            {
                scene.Remove(g);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        // The enabled components of a kind on active objects in the scene.
        internal static List<T> Live<T>() where T : Behaviour
        {
            return Scene.SelectMany(g => g.components.OfType<T>()).Where(c => c.enabled).ToList();
        }

        static void Run(string phase)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                if (!script.enabled || !script.gameObject.activeInHierarchy || script.gameObject.destroyed)
                    continue;
                if (!script.started)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
                if (phase != null)
                    Call(script, phase, null);
            }
        }

        internal static void Enable(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            if (script.enabled)
                Call(script, "OnEnable", null);
        }

        // Finds a method by name, public or private, in the script's class or a base class.
        internal static void Call(MonoBehaviour script, string name, object value)
        {
            if (!methods.TryGetValue((script.GetType(), name), out MethodInfo method))
            {
                for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(name, Fields);
                methods[(script.GetType(), name)] = method;
            }
            if (method != null)
            {
                object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }
}
