// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour, Coroutine): only the members the game's scripts call, plus the
// host's hooks. A destroyed object compares equal to null, as in Unity.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        /// <summary>
        /// Unlike Unity, which destroys at the end of the current frame, this marks the object at
        /// once, so it compares equal to null right after the call.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            obj.m_destroyed = true;
            if (obj is GameObject go)
            {
                GameObject.s_all.Remove(go);
                foreach (Transform child in go.transform.m_children.ToArray())
                    Destroy(child.gameObject);
                go.transform.parent = null;
                foreach (Component c in go.m_components.ToArray())
                    Destroy(c);
            }
            else if (obj is Component c)
            {
                c.gameObject.m_components.Remove(c);
                PlayerLoop.Send(c, "OnDestroy");
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_destroyed, bNull = (object)b == null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new();
        internal readonly List<Component> m_components = new();
        bool m_active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            m_components.Add(transform);
            s_all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_active;
        internal bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also sends OnEnable and OnDisable here; this stub sends neither and only replays
        /// particle systems set to play on awake.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value && !m_active)
                foreach (ParticleSystem p in m_components.OfType<ParticleSystem>().Where(p => p.playOnAwake))
                    p.Play(true);
            m_active = value;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Awake is sent at once even on an inactive object, where Unity waits until the object is
        /// activated; OnEnable is never sent.
        /// </summary>
        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (!m_components.Any(r.m_Type0.IsInstanceOfType))
                    AddComponent(r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            m_components.Add(c);
            PlayerLoop.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every component that has it (the host's clicks).</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in m_components.ToArray())
                PlayerLoop.Send(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are included, unlike Unity's parameterless overload, which leaves them
        /// out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            gameObject.m_components.OfType<T>().Concat(transform.m_children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Transform : Component
    {
        Transform m_parent;
        internal readonly List<Transform> m_children = new();

        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => m_parent;
            // Only the child lists change and localPosition stays as it is, whereas Unity's setter
            // keeps the world position.
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                value?.m_children.Add(this);
            }
        }

        /// <summary>
        /// Sums local positions only and ignores parent rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position => m_parent == null ? localPosition : m_parent.position + localPosition;

        /// <summary>
        /// Matches the name of a direct child only; Unity's Find also follows slash-separated
        /// paths.
        /// </summary>
        public Transform Find(string n) => m_children.FirstOrDefault(c => c.name == n);
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_owner = this };
            co.m_stack.Push(routine);
            co.Run();
            if (!co.m_done)
                PlayerLoop.s_coroutines.Add(co);
            return co;
        }

        public void Invoke(string methodName, float time) =>
            PlayerLoop.s_invokes.Add((this, methodName, Time.time + time));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new();
        internal object m_wait;
        internal bool m_done;

        internal bool Waiting => m_wait is WWW www && !www.isDone || m_wait is Coroutine co && !co.m_done;

        /// <summary>Steps the routine to its next yield; a nested IEnumerator runs at once.</summary>
        internal void Run()
        {
            m_wait = null;
            while (!m_done)
            {
                if (m_owner == null)
                {
                    m_done = true;
                    return;
                }
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                    m_done = true;
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    m_done = m_stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    m_stack.Push(nested);
                    continue;
                }
                m_wait = top.Current;
                return;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    /// <summary>The host's side of the engine: runs frames.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<Coroutine> s_coroutines = new();
        internal static readonly List<(MonoBehaviour target, string method, float at)> s_invokes = new();

        /// <summary>Runs one frame: Start, Update, OnGUI, due Invoke calls, then coroutine steps.</summary>
        public static void Frame(float delta = 1f / 30f)
        {
            Time.time += delta;
            MonoBehaviour[] live = GameObject.s_all.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in live.Where(b => !b.m_started))
            {
                b.m_started = true;
                Send(b, "Start");
            }
            foreach (string message in new[] { "Update", "OnGUI" })
                foreach (MonoBehaviour b in live)
                    Send(b, message);
            GUI.hostClick = null;
            foreach (var due in s_invokes.Where(i => i.at <= Time.time).ToArray())
            {
                s_invokes.Remove(due);
                Send(due.target, due.method);
            }
            foreach (Coroutine co in s_coroutines.ToArray())
                if (!co.Waiting)
                    co.Run();
            s_coroutines.RemoveAll(co => co.m_done);
        }

        /// <summary>Calls a message method if the component has one; an exception is logged.</summary>
        internal static void Send(Component target, string method)
        {
            if (target.m_destroyed && method != "OnDestroy")
                return;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException);
                }
                return;
            }
        }
    }
}
