// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): not Unity itself. It keeps the tree, the lifecycle and the coroutines that the
// scripts rely on, driven by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                EngineLoop.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Unity applies DontDestroyOnLoad only to a root object and warns otherwise; here any
            // object or component marks the root of its whole tree as kept.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>
        /// Copies the object with its children, components and their field values; references to
        /// objects inside the copied tree point at their copies. The copy starts at the root.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            if (copy.activeSelf)
                Lifecycle.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Unity appends "(Clone)" to the name of the copied root; here every copy keeps its
            // original's name.
            var copy = new GameObject(source.name);
            copy.activeSelfFlag = false;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var cc = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            copy.activeSelfFlag = source.activeSelf;
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every instance field is copied here, private and unserialized ones too, whereas
                // Unity copies only serialized fields and leaves the rest as a fresh instance has
                // them.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        value = mapped;
                    f.SetValue(to, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        private readonly RectTransform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, where Unity's constructor gives a
            // plain Transform.
            ownTransform = new RectTransform();
            Attach(ownTransform);
            EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag || destroyed)
                return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now)
                Lifecycle.Activate(this);
            else if (was && !now)
                Lifecycle.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        /// <summary>
        /// On an active object Awake and OnEnable run at once; on an inactive one at its first
        /// activation.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            Attach(c);
            if (activeInHierarchy && c is MonoBehaviour mb)
                Lifecycle.ActivateBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default(T);
        }

        /// <summary>
        /// The object itself first, then depth-first in child order; inactive objects only when
        /// asked.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                    found.Add(t);
            }
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentTransform; } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        private Vector3 WorldPosition()
        {
            if (parentTransform == null)
                return localPosition;
            Vector3 s = parentTransform.WorldScale();
            return parentTransform.WorldPosition() + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
        }

        private Vector3 WorldScale()
        {
            if (parentTransform == null)
                return localScale;
            Vector3 s = parentTransform.WorldScale();
            return new Vector3(localScale.x * s.x, localScale.y * s.y, localScale.z * s.z);
        }

        /// <summary>
        /// With worldPositionStays the position and scale are kept in world terms (rotation is not
        /// modelled); without it the local values are kept.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 worldPos = WorldPosition();
            Vector3 worldScale = WorldScale();
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                EngineLoop.roots.Remove(go);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                EngineLoop.roots.Add(go);
            if (worldPositionStays)
            {
                Vector3 ps = newParent == null ? Vector3.one : newParent.WorldScale();
                Vector3 pp = newParent == null ? Vector3.zero : newParent.WorldPosition();
                localPosition = new Vector3(Div(worldPos.x - pp.x, ps.x), Div(worldPos.y - pp.y, ps.y), Div(worldPos.z - pp.z, ps.z));
                localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            bool now = go.activeInHierarchy;
            if (!was && now)
                Lifecycle.Activate(go);
            else if (was && !now)
                Lifecycle.Deactivate(go);
        }

        private static float Div(float a, float b) { return b == 0 ? a : a / b; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enabledCalled;
        internal bool started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield; an inactive object can't start one.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            routines.Add(c);
            EngineLoop.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines)
                c.done = true;
            routines.Clear();
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal bool done;
        private long resumeFrame;
        private double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready { get { return !done && EngineLoop.frameCount >= resumeFrame && Time.timeAsDouble >= resumeTime - 1e-6; } }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                EngineLoop.Report(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                owner.routines.Remove(this);
                return;
            }
            resumeFrame = EngineLoop.frameCount + 1;
            resumeTime = 0;
            // Only WaitForSeconds delays past the next frame here; a yielded Coroutine or
            // AsyncOperation waits one frame, whereas Unity waits until that routine ends or that
            // operation is done.
            if (routine.Current is WaitForSeconds wait && wait.seconds > 0)
                resumeTime = Time.timeAsDouble + wait.seconds;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Calls the scripts' message methods (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable,
    /// OnDestroy) found by name, as Unity does.
    /// </summary>
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Find(mb.GetType(), message);
            if (m == null)
                return;
            try
            {
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.Report(e.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string message)
        {
            if (cache.TryGetValue((type, message), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            cache[(type, message)] = found;
            return found;
        }

        /// <summary>
        /// The object has just become active in the hierarchy: children first, then the object's
        /// own scripts get Awake (the first time) and OnEnable.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                    Activate(child.gameObject);
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && go.activeInHierarchy)
                    ActivateBehaviour(mb);
            }
        }

        internal static void ActivateBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                EngineLoop.behaviours.Add(mb);
                Call(mb, "Awake");
            }
            if (!mb.enabledCalled && mb.gameObject.activeInHierarchy && !mb.destroyed)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    mb.StopAllCoroutines();
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                EngineLoop.roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        mb.StopAllCoroutines();
                        Call(mb, "OnDisable");
                    }
                    if (mb.awoken)
                        Call(mb, "OnDestroy");
                }
                // Unity refuses to destroy a Transform and logs an error; this stub has no such
                // check and removes it from its object like any other component.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken)
                        Call(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
                DestroyTree(child.gameObject);
            go.destroyed = true;
        }
    }
}
