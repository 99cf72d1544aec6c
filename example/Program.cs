/*
 * Runs the game from standard input. Start resets Engine, registers the two scene builders, loads
 * the menu and runs one frame, and Main then passes each line to Do. Do either sets Engine or
 * Input state directly, or finds a named object and acts on it: pointer events, a trigger contact,
 * a method call through Send, or a member read through Get.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: what Unity would do around the scripts. It registers the two scenes, loads the menu
/// and runs one command a line from standard input (see README).
/// </summary>
public static class Game
{
    public static void Main()
    {
        // Makes float.Parse and Convert.ChangeType read 0.5 with a dot on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        // Stops when a script sets Engine.quit, when input ends, or on a quit line.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + e); }
        }
    }

    /// <summary>Loads the menu scene and runs its first frame.</summary>
    public static void Start()
    {
        // Reset also clears kept objects and assets, so Start can run again without objects left
        // from the last run.
        Engine.Reset();
        Engine.scenes[0] = Scenes.Menu;
        Engine.scenes[1] = Scenes.Game;
        Engine.Load(0);
        Engine.Frame(0.02f);
    }

    /// <summary>
    /// Prefab assets are searched too. An active object wins over inactive ones of the same name;
    /// after that, the earliest created wins.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

    public static void Do(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        switch (a[0])
        {
            case "frames":
                // frames N [seconds] runs up to N frames of the given length, 0.02 s by default,
                // and stops early on quit.
                for (int i = int.Parse(a[1]); i > 0 && !Engine.quit; i--)
                    Engine.Frame(a.Length > 2 ? float.Parse(a[2]) : 0.02f);
                return;
            case "key":
                // The key is held for one frame only, because Engine.Frame clears keyUp at its
                // end.
                Input.keyUp = Enum.Parse<KeyCode>(a[1]);
                return;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(a[1]), 0, 0);
                return;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
                return;
        }
        GameObject g = a.Length > 1 ? Find(a[1]) : null;
        // An unknown word whose object is found prints the error and then matches no case below.
        if (!new[] { "click", "press", "drag", "release", "touch", "send", "get" }.Contains(a[0]))
            Console.WriteLine("unknown command: " + line);
        else if (g == null)
            Console.WriteLine("no object: " + (a.Length > 1 ? a[1] : ""));
        if (g == null)
            return;
        PointerEventData pointer = new PointerEventData();
        if (a[0] == "press" || a[0] == "drag" || a[0] == "release")
            pointer.position = new Vector2(float.Parse(a[2]), float.Parse(a[3]));
        switch (a[0])
        {
            // A click is a pointer down, a pointer up, then the Button's onClick, in that order.
            case "click":
                g.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
                g.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
                g.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "press":
                g.GetComponent<IPointerDownHandler>()?.OnPointerDown(pointer);
                break;
            case "drag":
                g.GetComponent<IDragHandler>()?.OnDrag(pointer);
                break;
            case "release":
                g.GetComponent<IPointerUpHandler>()?.OnPointerUp(pointer);
                break;
            case "touch":
                GameObject other = Find(a[2]);
                if (other == null)
                    Console.WriteLine("no object: " + a[2]);
                else
                    Engine.Touch(g, other.GetComponent<Collider>());
                break;
            case "send":
                Send(g, a[2], a.Skip(3).ToArray());
                break;
            case "get":
                Console.WriteLine(Get(g, a[2]));
                break;
        }
    }

    /// <summary>What an event wired in the scene does: calls the public method on the component that has it.</summary>
    static void Send(GameObject g, string method, string[] args)
    {
        // The first component, in the order the components were added, that has a public method of
        // that name gets the call; later components are not tried.
        foreach (Component c in g.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethod(method);
            if (m == null)
                continue;
            // Each word is converted to its parameter's type, and parameters beyond the given
            // words take their declared default. For example, send Popup InitFuel true calls
            // InitFuel(true).
            object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            object result = m.Invoke(c, values);
            if (result != null)
                Console.WriteLine(result);
            return;
        }
        Console.WriteLine("no method: " + method);
    }

    /// <summary>TYPE.MEMBER[.MEMBER...]: a field or property, private ones too, of GameObject, Transform or a component.</summary>
    public static object Get(GameObject g, string path)
    {
        // The first segment picks the GameObject, its Transform, or the first component whose type
        // name matches. For example, get Car CarController.CurrentSpeed reads the car's signed
        // speed.
        string[] names = path.Split('.');
        object value = names[0] == "GameObject" ? g : names[0] == "Transform" ? g.transform
            : g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
        foreach (string name in names.Skip(1))
        {
            MemberInfo member = null;
            // Walking up BaseType with DeclaredOnly finds private members of base classes, which
            // GetMember on the derived type does not return.
            for (Type type = value?.GetType(); type != null && member == null; type = type.BaseType)
                member = type.GetMember(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault();
            value = member is FieldInfo f ? f.GetValue(value) : member is PropertyInfo p ? p.GetValue(value) : "no member: " + path;
        }
        return value ?? "null";
    }
}
