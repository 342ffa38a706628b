// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, the yield instructions and the inspector attributes. Own code written from the scripts'
// calls; Engine.cs runs what Unity's player loop would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        /// <summary>A destroyed object is false and equals null, as in Unity.</summary>
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) =>
            Alive(a) && Alive(b) ? ReferenceEquals(a, b) : !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Gives the bare name; Unity's ToString appends the type name in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        /// <summary>
        /// Marks the root of any given object's hierarchy as kept, and casts anything that is
        /// neither a Component nor a GameObject to GameObject, which throws for other objects;
        /// Unity acts only on root objects (or components on them) and warns for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;
        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Copy(original, position, rotation);
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>(false).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab, awake;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        /// <summary>Itself first, then active children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            // Checks this object's own components even when it is inactive; Unity returns a
            // component only from an active GameObject, so an inactive object itself gives null
            // there.
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeInHierarchy && (found = child.gameObject.GetComponentInChildren<T>()) != null)
                    return found;
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Takes components from inactive objects too; Unity's default GetComponentInParent
                // skips inactive GameObjects.
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Find<Transform>(false).Find(t => t.gameObject.CompareTag(tag))?.gameObject;
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awake && gameObject.activeInHierarchy)
                    Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 lossyScale => parent == null ? localScl : Vector3.Scale(parent.lossyScale, localScl);

        public Vector3 position
        {
            get => parent == null ? localPos : parent.TransformPoint(localPos);
            set => localPos = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Setting it keeps the world position, rotation and scale.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
            }
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// A plain class here, not a yield instruction or an enumerator; in Unity it derives from
    /// CustomYieldInstruction.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    /// <summary>
    /// The type is ignored and nothing reads this attribute, so AddComponent never adds the
    /// required component as Unity does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
