// Stand-in for the Unity player loop, scene loading (UnityEngine.SceneManagement) and scene deserialisation, with the host's API (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // Not Unity API: what the host and the tests use to build scenes and run frames.
    public static class EngineHost
    {
        public const float FrameLength = 0.1f;
        public static bool QuitRequested { get; internal set; }
        // Exceptions thrown by game code inside engine callbacks (Unity logs them and goes on).
        public static List<Exception> Errors { get; } = new List<Exception>();

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null).ToList()) Engine.DestroyNow(go);
            Engine.objects.Clear();
            Engine.components.Clear();
            Engine.ClearReceivers();
            Engine.coroutines.Clear();
            Engine.pendingDestroy.Clear();
            Engine.deferred.Clear();
            Engine.sceneOnes.Clear();
            Engine.managerKinds.Clear();
            Engine.scenes.Clear();
            Engine.pendingLoad = null;
            Engine.suspend = 0;
            Engine.inFrame = Engine.loading = false;
            Time.frameTime = Time.fixedTimeValue = 0;
            Time.frameCount = 0;
            Time.inFixed = false;
            Time.fixedDeltaTime = 0.02f;
            QuitRequested = false;
            Errors.Clear();
        }

        public static void RegisterScene(int buildIndex, string name, Action build) => Engine.scenes[buildIndex] = (name, build);

        public static T Spawn<T>(string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name, true);
            var c = (T)Engine.Create(go, typeof(T));
            if (c is MonoBehaviour && !Engine.IsEngineType(typeof(T))) Engine.AddSceneOne(c);
            Engine.FillAndWake(c);
            return c;
        }

        // A blank child of parent holding a T, as a scene file lays out a prefab instance there.
        public static T AddChild<T>(Transform parent) where T : Component
        {
            var go = new GameObject(typeof(T).Name + " (" + parent.children.Count + ")", true);
            go.transform.SetParent(parent, false);
            return (T)Engine.AddPrefabBlank(go, typeof(T));
        }

        public static T Find<T>()
        {
            if (Engine.sceneOnes.TryGetValue(typeof(T), out Component one) && one != null) return (T)(object)one;
            return Engine.LiveComponents().OfType<T>().FirstOrDefault();
        }

        public static void Frame() => Engine.Frame();

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameLength - 1e-4); n > 0 && !QuitRequested; n--) Engine.Frame();
        }
    }

    internal static class Engine
    {
        // Number of blank children a blank object makes when asked for components in children it lacks:
        // DungeonMgr fills its 15x15 map grid from such children, and it covers every slot page and list.
        internal const int BlankChildren = 225;
        // Number of blank elements in a serialized array or list of engine objects: on a scene's own objects, the
        // largest slot table the code indexes (ApothecaryManager's 50 database boxes) fits; on the blank slots and
        // children that stand for prefab instances, their small tables (stars, property icons, cost rows) fit.
        internal const int BlankElements = 50, PrefabBlankElements = 10;
        static int inPrefab;

        internal static readonly HashSet<GameObject> objects = new HashSet<GameObject>();
        internal static readonly HashSet<Component> components = new HashSet<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        internal static readonly Dictionary<Type, Component> sceneOnes = new Dictionary<Type, Component>();
        // The scene's managers: its roots and the game components that a root's fields name. A field of such a type
        // holds the scene's one object; a field of another game component type holds a box or slot of its own.
        internal static readonly HashSet<Type> managerKinds = new HashSet<Type>();
        internal static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
        internal static int? pendingLoad;
        internal static int suspend;
        internal static bool inFrame, loading;

        static readonly Assembly engineAssembly = typeof(Object).Assembly;
        internal static bool IsEngineType(Type t) => t.Assembly == engineAssembly;

        internal static GameObject ObjectOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;
        internal static IEnumerable<Component> LiveComponents() => components.Where(c => !c.destroyed);

        // ---- components and life cycle ----

        internal static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Register(go, c);
            return c;
        }

        static void Register(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            components.Add(c);
            if (c is MonoBehaviour mb && !IsEngineType(c.GetType()))
                foreach (string m in loopMessages) if (Method(c.GetType(), m) != null) receivers[m].Add(mb);
        }

        internal static void Attach(GameObject go, Component c)
        {
            Register(go, c);
            Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (c is not MonoBehaviour mb || IsEngineType(c.GetType())) return;
            if (suspend > 0) { mb.pendingWake = true; deferred.Add(mb); }
            else Refresh(mb);
        }

        // Awake/OnEnable come after the fields are filled, in creation order (an object before those its fields made).
        internal static void FillAndWake(Component c)
        {
            suspend++;
            c.OnBlank();
            Wake(c);
            Fill(c, 0);
            suspend--;
            Flush();
        }

        internal static void Flush()
        {
            while (suspend == 0 && deferred.Count > 0)
            {
                var list = deferred.ToList();
                deferred.Clear();
                foreach (MonoBehaviour mb in list) { mb.pendingWake = false; Refresh(mb); }
            }
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable in line with its object's active state and its enabled flag.
        static void Refresh(MonoBehaviour mb)
        {
            if (mb.pendingWake || mb.destroyed || IsEngineType(mb.GetType())) return;
            bool active = mb.go.activeInHierarchy;
            if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            bool shouldLive = active && mb.enabled && !mb.destroyed;
            if (shouldLive && !mb.live)
            {
                mb.live = true;
                if (!mb.started) pendingStart.Add(mb);
                Send(mb, "OnEnable");
            }
            else if (!shouldLive && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            if (!mb.go.activeInHierarchy) StopCoroutines(mb);
        }

        internal static void ActiveChanged(GameObject go)
        {
            foreach (Component c in go.components.ToList()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.activeSelf) ActiveChanged(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb) Refresh(mb);
        }

        // The game's message methods (often private), compiled once per type into calls.
        static readonly Dictionary<(Type, string), Func<MonoBehaviour, object>> methods = new Dictionary<(Type, string), Func<MonoBehaviour, object>>();
        static Func<MonoBehaviour, object> Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var call)) return call;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && !IsEngineType(t); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null)
            {
                var p = Expression.Parameter(typeof(MonoBehaviour));
                Expression body = Expression.Call(Expression.Convert(p, m.DeclaringType), m);
                body = m.ReturnType == typeof(void) ? Expression.Block(body, Expression.Constant(null)) : Expression.Convert(body, typeof(object));
                call = Expression.Lambda<Func<MonoBehaviour, object>>(body, p).Compile();
            }
            return methods[(type, name)] = call;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var call = Method(mb.GetType(), message);
            if (call == null) return;
            try
            {
                if (call(mb) is IEnumerator routine && message == "Start") StartCoroutine(mb, routine);
            }
            catch (Exception e) { Fail(e); }
        }

        static void Fail(Exception e)
        {
            EngineHost.Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- blank objects and serialized fields ----

        // A field or query of an abstract engine type holds the concrete component a scene would have there.
        static Type Concrete(Type type) =>
            type == typeof(TMPro.TMP_Text) ? typeof(TMPro.TextMeshProUGUI) : type == typeof(UI.Graphic) ? typeof(UI.Image) : type;

        internal static Component AddBlank(GameObject go, Type type)
        {
            type = Concrete(type);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(go.transform) ? go.transform : null;
            Component c = Create(go, type);
            FillAndWake(c);
            return c;
        }

        internal static void AddBlankChildren(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(Concrete(type)) || Concrete(type).IsAbstract) return;
            for (int i = 0; i < BlankChildren; i++)
            {
                var child = new GameObject(type.Name + " (" + i + ")", true);
                child.transform.SetParent(go.transform, false);
                AddPrefabBlank(child, type);
            }
        }

        internal static Component AddPrefabBlank(GameObject go, Type type)
        {
            inPrefab++;
            try { return AddBlank(go, type); }
            finally { inPrefab--; }
        }

        internal static void AddSceneOne(Component c)
        {
            sceneOnes[c.GetType()] = c;
            managerKinds.Add(c.GetType());
            foreach (FieldInfo f in Fields(c.GetType(), false))
                if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && !IsEngineType(f.FieldType)) managerKinds.Add(f.FieldType);
        }

        // The game's fields that its own code assigns (read from the IL of every method of the game's assembly).
        static HashSet<FieldInfo> assignedFields;
        static readonly Dictionary<short, System.Reflection.Emit.OpCode> opCodes = typeof(System.Reflection.Emit.OpCodes)
            .GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (System.Reflection.Emit.OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

        static bool SetAtRunTime(FieldInfo field)
        {
            if (assignedFields == null)
            {
                assignedFields = new HashSet<FieldInfo>();
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (Type t in field.DeclaringType.Assembly.GetTypes())
                    foreach (MethodInfo m in t.GetMethods(all)) AddAssigned(m); // not constructors: field initializers come before the scene's values
            }
            return assignedFields.Contains(field);
        }

        static void AddAssigned(MethodBase m)
        {
            byte[] il = m.GetMethodBody()?.GetILAsByteArray();
            for (int i = 0; il != null && i < il.Length;)
            {
                short code = il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i];
                i += il[i] == 0xFE ? 2 : 1;
                if (!opCodes.TryGetValue(code, out var op)) return;
                if (op == System.Reflection.Emit.OpCodes.Stfld)
                    try { assignedFields.Add(m.Module.ResolveField(BitConverter.ToInt32(il, i), m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null, m.IsGenericMethod ? m.GetGenericArguments() : null)); }
                    catch (ArgumentException) { }
                switch (op.OperandType)
                {
                    case System.Reflection.Emit.OperandType.InlineNone: break;
                    case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
                    case System.Reflection.Emit.OperandType.ShortInlineI:
                    case System.Reflection.Emit.OperandType.ShortInlineVar: i += 1; break;
                    case System.Reflection.Emit.OperandType.InlineVar: i += 2; break;
                    case System.Reflection.Emit.OperandType.InlineI8:
                    case System.Reflection.Emit.OperandType.InlineR: i += 8; break;
                    case System.Reflection.Emit.OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: i += 4; break;
                }
            }
        }

        internal static IEnumerable<Component> InChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            foreach (Component c in go.components.ToList()) if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            foreach (Transform child in go.transform.children.ToList())
                foreach (Component c in InChildren(child.gameObject, type, includeInactive)) yield return c;
        }

        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static readonly Dictionary<(Type, bool), FieldInfo[]> fieldCache = new Dictionary<(Type, bool), FieldInfo[]>();
        internal static FieldInfo[] Fields(Type type, bool all)
        {
            if (!fieldCache.TryGetValue((type, all), out FieldInfo[] fields)) fieldCache[(type, all)] = fields = FindFields(type, all).ToArray();
            return fields;
        }

        static IEnumerable<FieldInfo> FindFields(Type type, bool all)
        {
            for (Type t = type; t != null && t != typeof(object) && (all || !IsEngineType(t)); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all ? !f.IsStatic && t != typeof(Object) && t != typeof(Component) : Serialized(f)) yield return f;
        }

        static bool PlainSerializable(Type t) =>
            t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System");

        static object NewPlain(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                try { return Activator.CreateInstance(t, true); }
                catch (TargetInvocationException e) { Fail(e.InnerException); }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // Fills what a scene or prefab file would hold in target's serialized fields (only fields still empty).
        internal static void Fill(object target, int depth)
        {
            // Plain serializable data is filled only down to depth six here, while Unity's
            // serializer allows a nesting depth of ten.
            if (depth > 6) return;
            foreach (FieldInfo f in Fields(target.GetType(), false))
            {
                Type ft = f.FieldType;
                object v = f.GetValue(target);
                if (ft == typeof(string)) { if (v == null) f.SetValue(target, ""); }
                else if (ft.IsSZArray)
                {
                    if (v == null || ((Array)v).Length == 0) f.SetValue(target, BlankArray(ft.GetElementType(), f.Name));
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (System.Collections.IList)(v ?? Activator.CreateInstance(ft));
                    if (list.Count == 0) foreach (object o in BlankArray(ft.GetGenericArguments()[0], f.Name)) list.Add(o);
                    if (v == null) f.SetValue(target, list);
                }
                else if (ft.IsArray) { }
                else if (typeof(Object).IsAssignableFrom(ft)) { if ((Object)v == null) f.SetValue(target, MakeFor(ft, f.Name, f)); }
                else if (PlainSerializable(ft) && ft != target.GetType())
                {
                    if (v == null) f.SetValue(target, v = NewPlain(ft));
                    Fill(v, depth + 1);
                }
            }
        }

        // An array or list of engine objects holds what the scene set there: BlankElements blank ones, each its own.
        // Arrays and lists of data stay empty.
        static Array BlankArray(Type type, string name)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract && !IsEngineType(type)) return Array.CreateInstance(type, 0);
            int count = inPrefab > 0 ? PrefabBlankElements : BlankElements;
            var array = Array.CreateInstance(type, count);
            inPrefab++;
            for (int i = 0; i < count; i++)
            {
                string n = name + " (" + i + ")";
                if (typeof(Component).IsAssignableFrom(type) && !IsEngineType(type))
                {
                    var c = Create(new GameObject(n, true), type);
                    FillAndWake(c);
                    array.SetValue(c, i);
                }
                else array.SetValue(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? MakeFor(type, n) : CreateAsset(type, n), i);
            }
            inPrefab--;
            return array;
        }

        // A game component field: the scene's manager of that type; or, where the game's code sets the field at run
        // time (what the player selects), nothing; else a box or slot of its own.
        static Object MakeFor(Type type, string name, FieldInfo field = null)
        {
            if (type == typeof(GameObject)) return new GameObject(name, true);
            if (!typeof(Component).IsAssignableFrom(type)) return type.IsAbstract ? null : CreateAsset(type, name);
            if (!IsEngineType(type) && (field == null || type.IsAbstract || managerKinds.Contains(type))) return SceneOne(type);
            if (!IsEngineType(type)) return SetAtRunTime(field) ? null : AddPrefabBlank(new GameObject(name, true), type);
            if (Concrete(type).IsAbstract) return null;
            var go = new GameObject(name, true);
            return typeof(Transform).IsAssignableFrom(type) ? go.transform : AddBlank(go, type);
        }

        static Component SceneOne(Type type)
        {
            if (sceneOnes.TryGetValue(type, out Component one) && one != null) return one;
            if (type.IsAbstract) return sceneOnes.Values.FirstOrDefault(c => c != null && type.IsInstanceOfType(c));
            var go = new GameObject(type.Name, true);
            Component c = sceneOnes[type] = Create(go, type);
            int outer = inPrefab;
            inPrefab = 0;
            FillAndWake(c);
            inPrefab = outer;
            return c;
        }

        internal static Object CreateAsset(Type type, string name)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (asset is ScriptableObject) Fill(asset, 0);
            return asset;
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = ObjectOf(original);
            if (source == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map, source.blank);
            suspend--;
            Flush();
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.blank);
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components) if (!c.destroyed && c is not Transform) map[c] = Create(go, c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map, bool blank)
        {
            bool engine = IsEngineType(from.GetType());
            if (from is Behaviour fb) ((Behaviour)to).isEnabled = fb.isEnabled;
            foreach (FieldInfo f in Fields(from.GetType(), engine))
            {
                if (engine && f.DeclaringType == typeof(Transform) && f.Name != "localPosition" && f.Name != "localScale" && f.Name != "localRotation") continue;
                if (engine && f.DeclaringType == typeof(MonoBehaviour)) continue;
                object v = f.GetValue(from);
                Type ft = f.FieldType;
                if (ft.IsValueType || ft == typeof(string)) f.SetValue(to, v);
                else if (v is Object o && o != null)
                {
                    if (map.TryGetValue(o, out Object mapped)) f.SetValue(to, mapped);
                    else if (!blank || !(o is GameObject || o is Component) || managerKinds.Contains(o.GetType())) f.SetValue(to, o);
                }
            }
            if (blank && !engine) Fill(to, 0);
            Wake(to);
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            // A Destroy made between frames, such as one from the host or a test, takes effect at
            // once here, whereas Unity always waits until the end of the current frame. Inside a
            // frame, the object stays in place until after LateUpdate and the coroutine step.
            if (inFrame) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c);
                go.transform.parent?.children.Remove(go.transform);
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                DestroyComponent(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && !IsEngineType(c.GetType()))
            {
                if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                StopCoroutines(mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.go.components.Remove(c);
            components.Remove(c);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        // Runs a coroutine until its next yield; a yielded enumerator runs nested, to completion, before its parent resumes.
        static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Fail(e); co.done = true; coroutines.Remove(co); return; }
                if (!moved) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = top.Current;
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                // Only an unfinished Coroutine or AsyncOperation holds a coroutine past its resume
                // frame. Any other yielded value that is not an enumerator resumes it on the very
                // next frame. Unity instead waits as the yield instruction asks, for example
                // WaitForSeconds for its time.
                if (co.done || Time.frameCount < co.resumeFrame) continue;
                if (co.waitFor is Coroutine other && !other.done) continue;
                if (co.waitFor is AsyncOperation op && !op.isDone) continue;
                co.waitFor = null;
                Advance(co);
            }
        }

        // ---- frames and scenes ----

        static readonly string[] loopMessages = { "FixedUpdate", "Update", "LateUpdate" };
        static readonly Dictionary<string, List<MonoBehaviour>> receivers = loopMessages.ToDictionary(m => m, m => new List<MonoBehaviour>());
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

        static void Each(string message, Func<MonoBehaviour, bool> when)
        {
            List<MonoBehaviour> list = receivers[message];
            list.RemoveAll(mb => mb.destroyed);
            foreach (MonoBehaviour mb in list.ToArray()) if (!mb.destroyed && when(mb)) Send(mb, message);
        }

        internal static void ClearReceivers()
        {
            foreach (var list in receivers.Values) list.Clear();
            pendingStart.Clear();
        }

        internal static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("Frame() called from inside a frame.");
            ProcessLoads();
            inFrame = true;
            try
            {
                Time.frameCount++;
                // Game time grows by a fixed FrameLength per frame, not by measured time as in
                // Unity. With the default fixedDeltaTime of 0.02, frame 1 reaches 0.1 s, and the
                // loop below runs FixedUpdate five times, at 0.02 through 0.1, with the 1e-6 slack
                // taking up float rounding.
                Time.frameTime = Time.frameCount * (double)EngineHost.FrameLength;
                var starting = pendingStart.ToList();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    if (!mb.live || mb.started || mb.destroyed) continue;
                    mb.started = true;
                    Send(mb, "Start");
                }
                while (Time.fixedTimeValue + Time.fixedDeltaTime <= Time.frameTime + 1e-6)
                {
                    Time.fixedTimeValue += Time.fixedDeltaTime;
                    Time.inFixed = true;
                    try { Each("FixedUpdate", mb => mb.live && mb.started); }
                    finally { Time.inFixed = false; }
                }
                Each("Update", mb => mb.live && mb.started);
                StepCoroutines();
                Each("LateUpdate", mb => mb.live && mb.started);
            }
            finally { inFrame = false; }
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            ProcessLoads();
        }

        internal static void RequestLoad(int buildIndex)
        {
            pendingLoad = buildIndex;
            if (!inFrame && !loading) ProcessLoads();
        }

        static void ProcessLoads()
        {
            if (loading) return;
            loading = true;
            try
            {
                while (pendingLoad is int index)
                {
                    pendingLoad = null;
                    if (!scenes.TryGetValue(index, out var scene)) { Debug.LogError("Scene with build index " + index + " is not registered."); continue; }
                    foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroy).ToList()) DestroyNow(go);
                    sceneOnes.Clear();
                    managerKinds.Clear();
                    suspend++;
                    try { scene.build(); }
                    finally { suspend--; }
                    Flush();
                }
            }
            finally { loading = false; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Outside a frame, the load runs at once and is finished before LoadScene returns. Inside
        /// a frame, it waits until that frame's pending destroys are done. Unity always loads on
        /// the next frame, so code that runs after LoadScene in Unity still sees the old scene.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName)
        {
            // Only a name registered through EngineHost.RegisterScene matches here, compared
            // exactly, whereas Unity also accepts a scene's path.
            foreach (var s in Engine.scenes) if (s.Value.name == sceneName) { Engine.RequestLoad(s.Key); return; }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
        }
    }
}
