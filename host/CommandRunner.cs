// Reads the host's commands, one a line, the way the Unity player feeds a scene its input:
//   NAME METHOD [ARG...]   call METHOD on the components of the active object NAME, as NGUI's
//                          buttons, tweens and Unity's physics do; MEMBER.METHOD calls it on
//                          an object that a component holds in its field MEMBER
//   frames N               run N frames
//   mouse X Y down|up      move the cursor, hold or release the main button
//   key Escape             press the back key
//   show NAME              the object's state and its components' plain public values
// Each command but frames and show is followed by one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class CommandRunner
{
    // Messages that NGUI and Unity's physics send only through an enabled collider.
    private static readonly string[] inputMessages = { "OnClick", "OnPress", "OnDrag", "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit" };

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "frames":
                Engine.RunFrames(int.Parse(words[1]));
                return;
            case "show":
                Show(words[1]);
                return;
            case "mouse":
                Input.SetMouse(new Vector3(Number(words[1]), Number(words[2]), 0), words[3] == "down");
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            default:
                Call(words[0], words[1], words.Skip(2).ToArray());
                break;
        }
        Engine.RunFrames(1);
    }

    #region -- CALLS --

    // An object whose collider is off takes no input, and touching one whose collider is off
    // is no contact, as with NGUI and Unity's physics. Other calls, such as a tween's finishing
    // callback, go through.
    private static void Call(string name, string methodName, string[] words)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no active object " + name);
            return;
        }
        bool isInput = inputMessages.Contains(methodName);
        if (isInput && target.collider != null && !target.collider.enabled)
        {
            Console.WriteLine(name + " takes no input: its collider is off");
            return;
        }
        bool called = false;
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            // MEMBER.METHOD calls a method of an object that the component holds.
            object owner = behaviour;
            string[] path = methodName.Split('.');
            FieldInfo holder = path.Length > 1 ? behaviour.GetType().GetField(path[0]) : null;
            if (holder != null)
                owner = holder.GetValue(behaviour);
            MethodInfo method = path.Length > 1 && holder == null ? null : Engine.FindMessage(owner.GetType(), path[path.Length - 1]);
            if (method == null)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
                args[i] = i < words.Length || !parameters[i].HasDefaultValue ? Argument(words[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
            Collider contact = args.OfType<Collider>().FirstOrDefault();
            if (isInput && contact != null && !contact.enabled)
            {
                Console.WriteLine(contact.name + " is not touched: its collider is off");
                return;
            }
            Engine.Call(method, owner, args);
            called = true;
        }
        if (!called)
            Console.WriteLine("no " + methodName + " on " + name);
    }

    // true/false, a number, an enum name, a word, or the name of an object, passed as the
    // object or as its component of the parameter's type.
    private static object Argument(string word, Type type)
    {
        if (type == typeof(string))
            return word;
        if (type == typeof(bool))
            return bool.Parse(word);
        if (type == typeof(int))
            return int.Parse(word, CultureInfo.InvariantCulture);
        if (type == typeof(float))
            return Number(word);
        if (type.IsEnum)
            return Enum.Parse(type, word);
        GameObject found = Named(word);
        if (found == null)
            throw new ArgumentException("no object " + word);
        return type == typeof(GameObject) ? found : found.GetComponent(type);
    }

    private static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
    #endregion

    #region -- LOOK-UP AND SHOW --

    // The active object of that name, else the newest inactive one.
    private static GameObject Named(string name)
    {
        return GameObject.Find(name)
            ?? Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().LastOrDefault(o => o.name == name);
    }

    private static void Show(string name)
    {
        GameObject shown = Named(name);
        if (shown == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(name + " active=" + shown.activeInHierarchy);
        foreach (Component component in shown.GetComponents<Component>().Where(c => !(c is Transform)))
            Console.WriteLine("  " + component.GetType().Name + ":" + string.Concat(Values(component).Select(v => " " + v)));
    }

    private static IEnumerable<string> Values(object owner)
    {
        Type type = owner.GetType();
        IEnumerable<MemberInfo> members = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>()
            .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object));
        foreach (MemberInfo member in members)
        {
            object value = member is FieldInfo ? ((FieldInfo)member).GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
            if (value is UnityEngine.Object)
                yield return member.Name + "=" + ((UnityEngine.Object)value).name;
            else if (value != null && (value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Color))
                yield return member.Name + "=" + value;
            else if (value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false))
                foreach (string inner in Values(value))
                    yield return member.Name + "." + inner;
        }
    }
    #endregion
}
