// Stand-in for the Unity player loop. Not Unity's API: the host (example/, tests) registers prefabs,
// builds a scene, runs frames and presses keys through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static string sceneName = "";
        class Pending { public Object obj; public float wait; }
        static List<Pending> destroys = new List<Pending>();
        static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        static bool initialized;

        public static void Register(string path, Func<GameObject> prefab) { prefabs[path] = prefab; }

        // Destroys every object of the scene and names the one the host builds next.
        public static void NewScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray())
                DestroyNow(go);
            destroys.Clear();
            sceneName = name;
            if (initialized) return;
            initialized = true;
            // Methods marked with the attribute run once, when the first scene is named and before
            // the host builds it. Unity's default load type runs them only after the first scene
            // has loaded.
            foreach (MethodInfo method in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Stubs")).SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                method.Invoke(null, null);
        }

        // Runs one frame: Start of new behaviours, Update, Invoke timers, then the destroys that are due.
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            for (bool any = true; any; )
            {
                any = false;
                foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.live && !b.started).ToArray())
                {
                    any = b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.live && !(b is MonoBehaviour)).ToArray())
                b.Tick();
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.live && b.started) Send(b, "Update");
                if (b.awoken && !b.destroyed) b.TickInvocations();
            }
            Input.EndFrame();
            foreach (Pending pending in destroys.ToArray())
            {
                pending.wait -= Time.deltaTime;
                if (pending.wait > 0) continue;
                destroys.Remove(pending);
                DestroyNow(pending.obj);
            }
        }

        public static void Key(KeyCode key, bool down) { Input.Press(key, down); }

        internal static Object Instantiate(Object original)
        {
            GameObject prefab = original as GameObject;
            // Anything but a GameObject comes back as the same instance here, whereas Unity copies
            // it. A GameObject is rebuilt by its prefab factory, so one with no factory throws.
            // The clone is set active whatever state the original is in.
            if (ReferenceEquals(prefab, null)) return original;
            GameObject go = prefab.prefab();
            go.name = prefab.name + "(Clone)";
            go.SetActive(true);
            return go;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add(new Pending { obj = obj, wait = t });
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (ReferenceEquals(go, null))
            {
                Component component = (Component)obj;
                Kill(component);
                component.gameObject.components.Remove(component);
                return;
            }
            foreach (Transform child in go.transform) DestroyNow(child.gameObject);
            foreach (Component component in go.components.ToArray()) Kill(component);
            go.transform.SetParent(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Kill(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            if (!ReferenceEquals(behaviour, null) && behaviour.live) Send(behaviour, "OnDisable");
            if (!ReferenceEquals(behaviour, null) && behaviour.awoken) Send(behaviour, "OnDestroy");
            component.destroyed = true;
            components.Remove(component);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().Where(b => !b.destroyed).ToArray()) b.Refresh();
            foreach (Transform child in go.transform) Refresh(child.gameObject);
        }

        // Calls a message method of a MonoBehaviour (private or inherited), logging what it throws, as Unity does.
        internal static void Send(Behaviour target, string methodName, params object[] args)
        {
            MethodInfo method;
            Tuple<Type, string> key = Tuple.Create(target.GetType(), methodName + args.Length);
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null || !(target is MonoBehaviour)) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
