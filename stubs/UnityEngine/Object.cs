// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only what the game calls, with Unity's life cycle, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static Object Instantiate(Object original) { return Host.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Host.Instantiate(original); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // The transform each GameObject is built with is not in the searched list, so asking
            // for Transform finds none of those. Asking for GameObject gives an empty array. Unity
            // returns both for active objects.
            return Host.components.Where(c => !c.destroyed && c.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Func<GameObject> prefab;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        internal GameObject(string name, Func<GameObject> prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = Attach(new Transform());
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Refresh(this);
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type));
            Host.components.Add(component);
            if (component is Behaviour behaviour) behaviour.Refresh();
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public void SendMessage(string methodName) { SendMessage(methodName, new object[0]); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, new[] { value }); }

        /// <summary>
        /// A message that no component receives is dropped silently here, whereas Unity's default
        /// SendMessage logs an error.
        /// </summary>
        void SendMessage(string methodName, object[] args)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Host.Send(behaviour, methodName, args);
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                Transform found = go.transform.Find(string.Join("/", path.Skip(1)));
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Host.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; if (awoken) Refresh(); }
        }

        public bool isActiveAndEnabled { get { return live; } }

        // Awake on first activation, then OnEnable / OnDisable as the object and the flag change.
        internal void Refresh()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
                active = gameObject.activeInHierarchy;
            }
            bool shouldLive = active && isEnabled && !destroyed;
            if (shouldLive == live) return;
            live = shouldLive;
            Host.Send(this, live ? "OnEnable" : "OnDisable");
        }

        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        class Invocation { public string method; public float wait, repeat; }
        private List<Invocation> invocations = new List<Invocation>();

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { method = methodName, wait = time, repeat = repeatRate });
        }

        public void CancelInvoke() { invocations.Clear(); }
        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }

        internal void TickInvocations()
        {
            foreach (Invocation invocation in invocations.ToArray())
            {
                invocation.wait -= Time.deltaTime;
                if (invocation.wait > 0 || !invocations.Contains(invocation)) continue;
                if (invocation.repeat < 0) invocations.Remove(invocation);
                else invocation.wait += invocation.repeat;
                Host.Send(this, invocation.method);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
        public Transform root { get { return parent == null ? this : parent.root; } }

        public Vector3 position
        {
            // World position here ignores every parent's localScale, which Unity applies, so a
            // scaled parent places its children differently.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// The local position and rotation are kept, so the world pose changes. Unity's
        /// SetParent(parent) keeps the world pose by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent.children.Add(this);
            Host.Refresh(gameObject);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/').Where(p => p.Length > 0))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (ReferenceEquals(found, null)) return null;
            }
            return found;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
        public Vector2 sizeDelta;
        /// <summary>
        /// The rect size here is just sizeDelta, and offsetMin, offsetMax and sizeDelta are
        /// independent fields. Unity derives the rect from the anchors and the parent's size, and
        /// links the offsets to sizeDelta.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
