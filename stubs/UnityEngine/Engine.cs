// Stand-in for the Unity player loop: life-cycle messages, Invoke timers, Instantiate and Destroy.
// Engine itself is not a Unity type: it is the stand-in's own driver, with which the host and the
// tests run frames and reset everything between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        private class PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public float due;
            public float repeatRate;            // below 0: once
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        private static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        #region -- DRIVER --

        // A frame: time moves on 1/60 s (scaled by Time.timeScale), pending Starts run, then Update
        // on each active enabled behaviour, then the Invokes that fell due; one-frame input clears.
        public static void RunFrames(int count)
        {
            for (int frame = 0; frame < count; frame++)
            {
                Time.Advance(1f / 60);
                RunPendingStarts();
                foreach (MonoBehaviour behaviour in Behaviours())
                    if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                        Send(behaviour, "Update", null);
                RunDueInvokes();
                Input.EndFrame();
            }
        }

        // Drops every object without messages, as a process that ends does. keepSaved keeps the
        // PlayerPrefs file, so that a new start reads it back.
        public static void Reset(bool keepSaved)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                    c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            Time.Reset();
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
            PlayerPrefs.Reset(keepSaved);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static void RunPendingStarts()
        {
            bool ran = true;
            while (ran)
            {
                ran = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                    if (!behaviour.started && !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.started = ran = true;
                        Send(behaviour, "Start", null);
                    }
            }
        }

        #endregion

        #region -- MESSAGES --

        // A message is a method found by name, of any visibility, on the type or its bases.
        public static MethodInfo FindMessage(Type type, string methodName)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == methodName);
                if (method != null)
                    return method;
            }
            return null;
        }

        // Calls the message with the value, or without it when the method takes no parameter.
        internal static bool Send(MonoBehaviour target, string methodName, object value)
        {
            MethodInfo method = FindMessage(target.GetType(), methodName);
            if (method == null || target.destroyed)
                return false;
            Call(method, target, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }

        // Invokes a method and lets its own exception through, not reflection's wrapper.
        public static object Call(MethodInfo method, object target, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        #endregion

        #region -- LIFE CYCLE --

        // Component classes may declare only constructors with parameters; Unity makes components
        // itself, so the one with fewest parameters runs with default values and field
        // initialisers apply.
        internal static Component Create(Type type)
        {
            ConstructorInfo constructor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderBy(c => c.GetParameters().Length).First();
            object[] args = constructor.GetParameters()
                .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            return (Component)constructor.Invoke(args);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
            if (behaviour.enabled)
                Send(behaviour, "OnEnable", null);
        }

        // Brings the object and its children in line with activeInHierarchy: Awake and OnEnable
        // when they become active, OnDisable when they stop.
        internal static void Refresh(GameObject gameObject)
        {
            bool active = gameObject.activeInHierarchy;
            if (active != gameObject.wasActive)
            {
                gameObject.wasActive = active;
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    if (active)
                        Wake(behaviour);
                    else if (behaviour.awoken && behaviour.enabled)
                        Send(behaviour, "OnDisable", null);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (obj == null)
                return;
            if (gameObject == null)
            {
                Component component = (Component)obj;
                component.gameObject.components.Remove(component);
                Finish(component, component.gameObject.wasActive);
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
                Destroy(child.gameObject);
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
                Finish(component, gameObject.wasActive);
            gameObject.destroyed = true;
            if (gameObject.transform.parent != null)
                gameObject.transform.parent.children.Remove(gameObject.transform);
        }

        private static void Finish(Component component, bool wasActive)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && behaviour.awoken)
            {
                if (wasActive && behaviour.enabled)
                    Send(behaviour, "OnDisable", null);
                Send(behaviour, "OnDestroy", null);
            }
            component.destroyed = true;
        }

        #endregion

        #region -- INSTANTIATE --

        // Copies the whole hierarchy of the original; references into it point at the copies.
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                // Copies stay inactive until every field is in place, so Awake sees them filled.
                if (pair.Key is GameObject)
                    ((GameObject)pair.Value).isActive = ((GameObject)pair.Key).isActive;
                else if (!(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, copies);
            }
            Refresh(copy);
            return (T)copies[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.wasActive = copy.isActive = false;
            copy.tag = source.tag;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component componentCopy = Create(component.GetType());
                copy.Attach(componentCopy);
                copies[component] = componentCopy;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            if (source is Behaviour)
                ((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
            for (Type type = source.GetType(); !engineBases.Contains(type); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, Remap(field.GetValue(source), copies));
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            Object obj = value as Object;
            Array array = value as Array;
            if ((object)obj != null && copies.ContainsKey(obj))
                return copies[obj];
            if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                return value;
            Array arrayCopy = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
                arrayCopy.SetValue(Remap(array.GetValue(i), copies), i);
            return arrayCopy;
        }

        #endregion

        #region -- INVOKE --

        internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
        {
            invokes.Add(new PendingInvoke { target = target, methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(i => i.target == (object)target && i.methodName == methodName);
        }

        // Due Invokes fire on scaled time, on disabled components too; a destroyed target drops them.
        // A hundredth of a frame's slack keeps float steps from making a timer a frame late.
        private static void RunDueInvokes()
        {
            invokes.RemoveAll(i => i.target.destroyed);
            foreach (PendingInvoke pending in invokes.Where(i => i.due <= Time.time + 0.0001f).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(pending) || pending.target.destroyed)
                    continue;
                if (pending.repeatRate < 0)
                    invokes.Remove(pending);
                else
                    pending.due += pending.repeatRate;
                Send(pending.target, pending.methodName, null);
            }
        }

        #endregion
    }
}
