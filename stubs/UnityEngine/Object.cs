// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour, ScriptableObject and coroutines): only the members the
// game calls, behaving as the engine does for them. The frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        /// <summary>A component's name is its GameObject's, as in Unity.</summary>
        public string name
        {
            get => this is Component c ? c.owner?.name : objectName;
            set { if (this is Component c) c.owner.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate(original, parent, false);

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var copy = Serializer.Clone(src);
            copy.inScene = true;
            copy.transform.SetParent(parent, worldPositionStays);
            return original is GameObject ? copy : copy.GetComponents<Component>()[src.components.IndexOf((Component)original)];
        }

        /// <summary>
        /// Destroy acts at once here, whereas Unity delays it until after the current frame's
        /// update, so the object compares equal to null straight after the call.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.SetActive(false);
                go.transform.SetParent(null, false);
                Engine.roots.Remove(go);
                foreach (var m in go.GetComponentsInChildren<MonoBehaviour>(true).Where(m => m.awoken)) Engine.Send(m, "OnDestroy");
                go.MarkDestroyed();
            }
            else if (obj is Component c)
            {
                // A destroyed component gets OnDisable here but no OnDestroy, which Unity would
                // also send to it.
                if (c is Behaviour b) b.enabled = false;
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, active = true;
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            // Every object starts with a RectTransform here, where Unity gives a new GameObject a
            // plain Transform.
            AddComponent(typeof(RectTransform));
            if (inScene) Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.Walk(includeInactive).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        internal void MarkDestroyed()
        {
            foreach (var t in transform.Walk()) { t.gameObject.destroyed = true; t.gameObject.components.ForEach(c => c.destroyed = true); }
        }

        public static GameObject Find(string name) => Engine.FindAll(name, false).FirstOrDefault();
    }

    public class Component : Object
    {
        internal GameObject owner;
        /// <summary>Throws once the component is destroyed, as Unity does.</summary>
        public GameObject gameObject => destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : owner;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // World position leaves scale out: it uses only the parent's position and rotation,
            // whereas Unity also scales localPosition by the parent's lossy scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.inScene) Engine.roots.Add(gameObject);
            if (worldPositionStays) { position = pos; rotation = rot; }
            Engine.Refresh(gameObject);
        }

        internal IEnumerable<Transform> Walk(bool includeInactive = true)
        {
            if (!includeInactive && !gameObject.activeSelf) yield break;
            yield return this;
            foreach (var c in children.ToList())
                foreach (var t in c.Walk(includeInactive)) yield return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin, anchorMax;
        /// <summary>
        /// The rect is centred and sized by sizeDelta alone; in Unity it also depends on the pivot
        /// and anchors, matching this only for a centred pivot with anchors together.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; if ((object)owner != null) Engine.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, running, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Engine.Step(this, c);
            return c;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class YieldInstruction { }

    /// <summary>
    /// Yielding a Coroutine does not wait for it to finish here, as it does in Unity: the yielding
    /// routine resumes on the next frame.
    /// </summary>
    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
