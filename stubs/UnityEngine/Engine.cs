// Stand-in for the Unity engine's player loop: lifecycle messages found by name (Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, deferred Destroy, scene loading and
// Instantiate's deep copy. Time is simulated: every frame is 1/60 s. EngineHost is what the player and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object waitFor;
        internal float resumeTime;
        internal int resumeFrame;
        internal Engine.Phase phase;
    }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    internal static class Engine
    {
        internal enum Phase { Update, EndOfFrame }

        internal static List<GameObject> gameObjects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour owner, string method, float time, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        internal static bool inFrame;
        internal static int pendingScene = -1;
        internal static Action<float> physicsStep;
        internal static Action<float, float> tweenTick;
        internal static Action frameEnd;

        internal static void Register(GameObject go) => gameObjects.Add(go);

        // ---- messages ----
        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && mi == null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[(type, name)] = mi;
            return mi;
        }

        internal static bool Has(Behaviour b, string name) => Find(b.GetType(), name) != null;

        internal static object Call(Behaviour b, string name, object[] args)
        {
            MethodInfo mi = Find(b.GetType(), name);
            if (mi == null) return null;
            ParameterInfo[] ps = mi.GetParameters();
            object[] real = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                real[i] = i < args.Length ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
            return mi.Invoke(b, real);
        }

        internal static object Send(Behaviour b, string name, params object[] args)
        {
            try { return Call(b, name, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // ---- activation ----
        internal static void ComponentRegistered(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (!loading && c.gameObject.activeInHierarchy) ActivateComponent(c);
        }

        static void ActivateComponent(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (loading) return;
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components.ToArray()) ActivateComponent(c);
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is MonoBehaviour b)) continue;
                    StopAllCoroutines(b);
                    if (b.onEnableCalled)
                    {
                        b.onEnableCalled = false;
                        Send(b, "OnDisable");
                    }
                }
            }
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (loading) return;
            if (active) Activate(go); else Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (value && !mb.onEnableCalled) { mb.onEnableCalled = true; Send(mb, "OnEnable"); }
            else if (!value && mb.onEnableCalled) { mb.onEnableCalled = false; Send(mb, "OnDisable"); }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var all = go.transform.SelfAndDescendants().ToList();
                foreach (Transform t in all)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                go.transform.parentRef?.childList.Remove(go.transform);
                foreach (Transform t in all)
                {
                    foreach (Component c in t.gameObject.components) Forget(c);
                    t.gameObject.destroyed = true;
                }
            }
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.onEnableCalled && c.gameObject.activeInHierarchy) { b.onEnableCalled = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) { StopAllCoroutines(b); CancelInvoke(b, null); }
        }

        static void ProcessDestroyQueue()
        {
            if (destroyQueue.Count == 0) return;
            var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                // Unity returns null after logging this error; here the caller gets a Coroutine
                // already marked done, so a coroutine that yields it resumes at its next check.
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object y = co.routine.Current;
            co.waitFor = null;
            co.phase = Phase.Update;
            co.resumeFrame = Time.frameCount + 1;
            switch (y)
            {
                case WaitForSeconds ws: co.resumeTime = Time.time + ws.seconds; co.waitFor = ws; break;
                case WaitForEndOfFrame _: co.phase = Phase.EndOfFrame; co.resumeFrame = inFrame ? Time.frameCount : Time.frameCount + 1; break;
                case Coroutine c: co.waitFor = c; break;
                case CustomYieldInstruction cy: co.waitFor = cy; break;
                case IEnumerator e: co.waitFor = StartCoroutine(co.owner, e); break;
            }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case null: return Time.frameCount >= co.resumeFrame;
                case WaitForSeconds _: return Time.time >= co.resumeTime;
                case Coroutine c: return c.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
            }
            return true;
        }

        static void PumpCoroutines(Phase phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.phase != phase) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co)) Step(co);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            coroutines.Remove(co);
        }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) =>
            StopCoroutine(owner, coroutines.FirstOrDefault(c => c.owner == owner && c.routine == routine));
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) StopCoroutine(owner, c);
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) => invokes.Add((owner, method, Time.time + time, rate));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        static void PumpInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (Time.time < inv.time) continue;
                int index = invokes.IndexOf(inv);
                if (index < 0) continue;
                if (inv.rate >= 0) invokes[index] = (inv.owner, inv.method, inv.time + Math.Max(inv.rate, Time.deltaTime), inv.rate);
                else invokes.RemoveAt(index);
                Send(inv.owner, inv.method);
            }
        }

        // ---- the frame ----
        static void ForEachLive(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && Has(b, message))
                    Send(b, message);
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.started || !b.awoken || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    any = true;
                    if (Send(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
        }

        static float fixedAccumulator;

        internal static void Frame()
        {
            inFrame = true;
            float dt = 1f / 60f;
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEachLive("FixedUpdate");
                physicsStep?.Invoke(Time.fixedDeltaTime);
                Time.deltaTime = frameDelta;
            }
            ForEachLive("Update");
            PumpCoroutines(Phase.Update);
            PumpInvokes();
            tweenTick?.Invoke(Time.deltaTime, Time.unscaledDeltaTime);
            ForEachLive("LateUpdate");
            PumpCoroutines(Phase.EndOfFrame);
            ProcessDestroyQueue();
            gameObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            frameEnd?.Invoke();
            inFrame = false;
            if (pendingScene >= 0) LoadNow(pendingScene);
        }

        // ---- scenes ----
        internal static List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static int activeScene = -1;

        internal static void LoadNow(int index)
        {
            pendingScene = -1;
            foreach (GameObject go in gameObjects.ToArray())
                if (!go.destroyed && go.transform.parentRef == null && !go.persistent) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            gameObjects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            activeScene = index;
            int first = gameObjects.Count;
            loading = true;
            try { buildList[index].build(); }
            finally { loading = false; }
            foreach (GameObject go in gameObjects.Skip(first).ToArray())
                if (go.transform.parentRef == null && !go.destroyed && go.activeInHierarchy) Activate(go);
            SceneManager.RaiseSceneLoaded(SceneManager.GetActiveScene());
        }
    }

    // Instantiate: clones a hierarchy with its serialized fields, pointing references inside it at the clone.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, true);
            if (parent != null)
            {
                clone.transformComponent.parentRef = parent;
                parent.childList.Add(clone.transformComponent);
            }
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer };
            SetActiveRaw(go, src.activeSelf);
            map[src] = go;
            foreach (Component c in src.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObjectRef = go;
                map[c] = copy;
                if (copy is Transform t) { go.transformComponent = t; go.components.Add(t); }
            }
            Engine.Register(go);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)map[c];
                go.components.Add(copy);
                Engine.ComponentRegistered(copy);
            }
            foreach (Transform child in src.transform.childList)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transformComponent.parentRef = go.transformComponent;
                go.transformComponent.childList.Add(childClone.transformComponent);
            }
            return go;
        }

        static readonly FieldInfo activeField = typeof(GameObject).GetField("active", BindingFlags.Instance | BindingFlags.NonPublic);
        static void SetActiveRaw(GameObject go, bool v) => activeField.SetValue(go, v);

        static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool top)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map, engine));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array or List whose elements are themselves arrays or Lists passes this check, so
            // such a field is copied to the clone; Unity's serializer leaves nested collections of
            // that kind out.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.IsSerializable || IsEngineType(t);
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, bool engine)
        {
            switch (v)
            {
                // A null stays null in the clone here; Unity's serializer gives a null field of a
                // plain [Serializable] class type a new instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                // Delegate fields of engine types are copied here, with each part whose target
                // lies in the cloned hierarchy rebound to that target's clone; Unity's serializer
                // copies no delegates, so listeners added from code do not carry over to a clone
                // there.
                case Delegate d: return RemapDelegate(d, map);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, engine), i);
                    return arr;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) list.Add(CloneValue(e, map, engine));
                return list;
            }
            if (t.Assembly == typeof(object).Assembly) return v;
            if (t.IsValueType && !HasReferences(t)) return v;
            if (t.IsSerializable || IsEngineType(t))
            {
                object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
                if (t.IsValueType) copy = MemberwiseCopy(v);
                CopyFields(v, copy, map, false);
                return copy;
            }
            return engine ? v : null;
        }

        static object MemberwiseCopy(object boxed) => typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(boxed, null);

        static bool HasReferences(Type t) =>
            t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Any(f => !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasReferences(f.FieldType)));

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate p = part;
                if (part.Target is Object o && map.TryGetValue(o, out Object m))
                    p = Delegate.CreateDelegate(part.GetType(), m, part.Method);
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}
