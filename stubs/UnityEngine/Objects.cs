// Stand-in for the Unity engine's objects and components (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform). Not the engine: plain objects that the game's scripts can run on.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Dead, bNull = (object)b == null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// This gives only the name, whereas Unity's ToString adds the type in parentheses after
        /// it.
        /// </summary>
        public override string ToString() { return name; }

        public static T FindObjectOfType<T>() where T : class
        {
            foreach (var c in Engine.Behaviours())
                if (c is T found && c.gameObject.activeInHierarchy) return found;
            return null;
        }

        public static void Destroy(Object o) { Engine.Destroy(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var c = o as Component;
            ((GameObject)(c != null ? c.gameObject : o)).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
                if (c is T found) return found;
            return null;
        }

        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Added.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        internal override bool Dead { get { return destroyed || gameObject.destroyed; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float delay) { Engine.Invokes.Add(new Engine.Timer(this, method, Time.time + delay, -1)); }
        public void InvokeRepeating(string method, float delay, float rate) { Engine.Invokes.Add(new Engine.Timer(this, method, Time.time + delay, rate)); }
        public void CancelInvoke(string method) { Engine.Invokes.RemoveAll(t => t.Owner == this && t.Method == method); }

        public object StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { Owner = this, Steps = routine };
            Engine.Routines.Add(r);
            r.Step();
            return r;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Parent is a plain field: setting it does not list this transform as a child, and moving
        /// the parent does not move this transform, unlike Unity, where children follow their
        /// parent.
        /// </summary>
        public Transform parent;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.magnitude < 1e-6f) return;
            rotation = Quaternion.Euler(-Mathf.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    /// <summary>
    /// A RectTransform here has only Transform's members, none of Unity's anchor, pivot or rect
    /// members.
    /// </summary>
    public class RectTransform : Transform
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
