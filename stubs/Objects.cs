// Stand-in for the Unity engine: objects, components, transforms and the frame loop that the host
// program drives in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }

        public static void Destroy(Object p_object, float p_delay = 0f) { Engine._destroys.Add((p_object, Time.time + p_delay)); }

        public static void DontDestroyOnLoad(Object p_object)
        {
            GameObject g = p_object as GameObject ?? ((Component)p_object).gameObject;
            g._keep = true;
        }

        /// <summary>
        /// Copies the hierarchy with its components' public and serialized fields; references to
        /// objects inside the original point at their copies.
        /// </summary>
        public static T Instantiate<T>(T p_original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject original = p_original as GameObject ?? ((Component)(Object)p_original).gameObject;
            GameObject copy = Copy(original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && f.Name != "gameObject" && f.Name != "name")
                        {
                            f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            copy.transform.localPosition = original.transform.position;
            copy._active = original._active;
            Engine.Wake(copy);
            return (T)map[p_original];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject g in Engine._objects)
            {
                T found = g.GetComponent<T>();
                if (found != null && g.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        static GameObject Copy(GameObject p_original, Transform p_parent, Dictionary<Object, Object> p_map)
        {
            // The copy keeps the original's name in this stub, while Unity appends "(Clone)" to
            // the root copy's name.
            GameObject copy = new GameObject(p_original.name);
            copy._active = p_parent != null && p_original._active;
            p_map[p_original] = copy;
            foreach (Component c in p_original._components)
            {
                p_map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            }
            copy.transform.SetParent(p_parent);
            foreach (Transform child in p_original.transform._children)
            {
                Copy(child.gameObject, copy.transform, p_map);
            }
            return copy;
        }

        static object MapValue(object p_value, Dictionary<Object, Object> p_map)
        {
            Object target;
            if (p_value is Object o && p_map.TryGetValue(o, out target))
            {
                return target;
            }
            if (p_value is IList list && p_value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(p_value.GetType());
                foreach (object item in list)
                {
                    copy.Add(MapValue(item, p_map));
                }
                return copy;
            }
            // Other values, including plain serializable classes and arrays, are shared with the
            // original here, while Unity's copy gets its own deep copies of them.
            return p_value;
        }
    }

    public class SerializeField : Attribute { }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        internal List<Component> _components = new List<Component>();
        internal bool _active = true;
        internal bool _keep;
        public Transform transform;

        public GameObject(string p_name = "GameObject")
        {
            name = p_name;
            Add(new Transform());
            Engine._objects.Add(this);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool p_active)
        {
            _active = p_active;
            Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = (T)Add(new T());
            Engine.Wake(this);
            return c;
        }

        internal Component Add(Component p_component)
        {
            if (p_component is Transform t)
            {
                _components.Remove(transform);
                transform = t;
            }
            p_component.gameObject = this;
            _components.Add(p_component);
            return p_component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal List<(string, float)> _invokes = new List<(string, float)>();

        /// <summary>Calls the named method, private ones too, after p_time seconds.</summary>
        public void Invoke(string p_method, float p_time) { _invokes.Add((p_method, Time.time + p_time)); }

        internal void Call(string p_method, params object[] p_args)
        {
            MethodInfo m = GetType().GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                try
                {
                    m.Invoke(this, p_args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> _children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;

        public Vector3 position
        {
            // Here a world position is only the parent's position plus the offset; Unity also
            // applies the parents' rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform p_parent)
        {
            Vector3 pos = position;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = p_parent;
            if (_parent != null)
            {
                _parent._children.Add(this);
            }
            position = pos;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A plain field in this stub, so setting it moves nothing, while Unity's anchoredPosition
        /// places the rect against its anchors.
        /// </summary>
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// The engine's player loop, called by the host once a frame.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> _objects = new List<GameObject>();
        internal static List<(Object, float)> _destroys = new List<(Object, float)>();

        /// <summary>Awake for each component of an active object that has not had it yet.</summary>
        internal static void Wake(GameObject p_object)
        {
            if (!p_object.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in p_object._components.ToArray())
            {
                if (c is MonoBehaviour m && !m._awoken && !m._destroyed)
                {
                    m._awoken = true;
                    m.Call("Awake");
                }
            }
            foreach (Transform child in p_object.transform._children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        public static void Frame(float p_delta)
        {
            Time.deltaTime = p_delta;
            Time.time += p_delta;
            SceneManagement.SceneManager.LoadPending();
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject g in _objects.ToArray())
            {
                foreach (Component c in g._components)
                {
                    if (c is MonoBehaviour m)
                    {
                        all.Add(m);
                    }
                }
            }
            foreach (MonoBehaviour m in all)
            {
                if (m.isActiveAndEnabled && !m._started && !m._destroyed)
                {
                    m._started = true;
                    m.Call("Start");
                }
            }
            foreach (MonoBehaviour m in all)
            {
                if (m.isActiveAndEnabled && m._started && !m._destroyed)
                {
                    m.Call("Update");
                }
            }
            foreach (MonoBehaviour m in all)
            {
                foreach ((string, float) invoke in m._invokes.ToArray())
                {
                    if (invoke.Item2 <= Time.time && m.gameObject.activeInHierarchy && m._invokes.Remove(invoke))
                    {
                        m.Call(invoke.Item1);
                    }
                }
            }
            // Bodies here move only by velocity times the frame delta, with no gravity, drag or
            // collisions, whereas Unity's 2D physics steps them in fixed updates.
            foreach (GameObject g in _objects)
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body != null && g.activeInHierarchy)
                {
                    g.transform.position += (Vector3)body.velocity * p_delta;
                }
            }
            foreach ((Object, float) destroy in _destroys.ToArray())
            {
                if (destroy.Item2 <= Time.time)
                {
                    _destroys.Remove(destroy);
                    DestroyNow(destroy.Item1);
                }
            }
        }

        internal static void DestroyNow(Object p_object)
        {
            if (p_object == null)
            {
                return;
            }
            GameObject g = p_object as GameObject;
            if (g == null)
            {
                Component c = (Component)p_object;
                c.gameObject._components.Remove(c);
                Finish(c);
                return;
            }
            foreach (Transform child in g.transform._children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in g._components)
            {
                Finish(c);
            }
            g.transform.SetParent(null);
            g._destroyed = true;
            _objects.Remove(g);
        }

        static void Finish(Component p_component)
        {
            p_component._destroyed = true;
            if (p_component is MonoBehaviour m && m._awoken)
            {
                m.Call("OnDestroy");
            }
        }

        /// <summary>Tells every script that the application goes to the background or comes back.</summary>
        public static void ApplicationPause(bool p_pause)
        {
            foreach (GameObject g in _objects.ToArray())
            {
                foreach (Component c in g._components.ToArray())
                {
                    if (c is MonoBehaviour m && m._awoken)
                    {
                        m.Call("OnApplicationPause", p_pause);
                    }
                }
            }
        }

        /// <summary>Destroys every object, kept ones too, as when the player quits.</summary>
        public static void Reset()
        {
            foreach (GameObject g in _objects.ToArray())
            {
                DestroyNow(g);
            }
            _destroys.Clear();
        }
    }
}
