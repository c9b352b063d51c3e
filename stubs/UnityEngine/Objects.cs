// Stand-in for UnityEngine's object model (Unity 4): objects, game objects, components, transforms
// and behaviours. Life-cycle messages and the player loop are run by Engine (Engine.cs).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Unity delays the actual destruction until after the current Update loop; this stub
        /// destroys at once, so the object compares equal to null, and its OnDisable and OnDestroy
        /// run before the next line.
        /// </summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        // Scenes are never unloaded here, so every object already survives a level load.
        public static void DontDestroyOnLoad(Object target) { }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isActive = true;
        internal bool wasActive = true;         // activeInHierarchy as the life cycle last saw it
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return isActive; } }
        public bool activeInHierarchy { get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value)
        {
            isActive = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Engine.Create(typeof(T));
            Attach(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (wasActive && behaviour != null)
                Engine.Wake(behaviour);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

        public static GameObject Find(string name)
        {
            // Only the whole name is compared here, so a name containing '/' finds nothing, while
            // Unity reads it as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, and null from
            // FindGameObjectWithTag, unlike Unity, which throws.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }

        // A component made with new has no game object; it keeps a name of its own.
        public override string name
        {
            get { return gameObject == null ? base.name : gameObject.name; }
            set { if (gameObject == null) base.name = value; else gameObject.name = value; }
        }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // Offered to every behaviour on this object, then on each parent in turn.
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (MonoBehaviour behaviour in t.gameObject.GetComponents<MonoBehaviour>())
                    received |= Engine.Send(behaviour, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 eulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        // Each angle reads back in 0..360, as Unity gives it.
        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(eulerAngles.x), Wrap(eulerAngles.y), Wrap(eulerAngles.z)); }
            set { eulerAngles = value; }
        }

        private static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                MonoBehaviour behaviour = this as MonoBehaviour;
                if (behaviour != null && behaviour.awoken && gameObject.wasActive)
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
        public static void print(object message) { Debug.Log(message); }
    }
}
