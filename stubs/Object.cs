// Stand-in for the Unity engine, not Unity's code: objects, components and the transform, written
// from what the game's scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as the scripts' null checks expect.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        // Clones the original's object tree into the scene, pointing references inside the
        // original at the clone's counterparts.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Clone(null, map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(Host.Fields))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object twin))
                            field.SetValue(component, twin);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Join();
            return (T)map[original];
        }

        public static void Destroy(Object target)
        {
            Host.doomed.Add(target);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene, kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            inScene = true;
            Host.scene.Add(this);
        }

        GameObject()
        {
        }

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour script && inScene && activeInHierarchy)
                Host.Enable(script);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent is null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Turning an object off calls no OnDisable here, unlike Unity, which calls OnDisable
            // on its enabled scripts when they leave the active hierarchy.
            active = value;
            if (!was && activeInHierarchy && inScene)
                Join();
        }

        // Calls the named method, public or private, on each script of this object.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script answers is silently dropped here, unlike Unity's
            // SendMessage, which by default logs an error when it finds no receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Host.Call(script, methodName, value);
        }

        // Enters the scene: Awake and OnEnable for each active script below this object.
        internal void Join()
        {
            foreach (GameObject item in Tree().Where(g => g.activeInHierarchy))
                foreach (MonoBehaviour script in item.components.OfType<MonoBehaviour>().ToList())
                    Host.Enable(script);
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject { name = name, tag = tag, layer = layer, active = active, inScene = true };
            map[this] = copy;
            foreach (Component component in components)
            {
                var twin = (Component)component.Copy();
                twin.gameObject = copy;
                if (twin is MonoBehaviour script)
                    script.awoken = script.started = false;
                copy.components.Add(twin);
                map[component] = twin;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            Host.scene.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent keeps localPosition here, so the world position moves with the
            // new parent, unlike Unity's parent setter, which keeps the world position and
            // recomputes the local one.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // World position here is the parent's position plus the local offset, ignoring the
            // parents' rotation and scale, which Unity applies.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A 2D turn: only the angle about z is kept.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The x and y angles are ignored here, unlike Unity's Rotate, which turns about all
            // three axes.
            double half = zAngle * Math.PI / 360.0;
            float s = (float)Math.Sin(half), c = (float)Math.Cos(half);
            rotation = new Quaternion(rotation.x * c + rotation.y * s, rotation.y * c - rotation.x * s,
                rotation.z * c + rotation.w * s, rotation.w * c - rotation.z * s);
        }
    }
}
