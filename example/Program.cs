/*
 * Main loads the game scene, or the menu when an argument is exactly "menu", then feeds each
 * console line to Run until input ends and prints any non-null reply. Run splits the line on
 * spaces and dispatches on the first word. TypeNamed and Find resolve short type names to live
 * scene components by reflection, and Format turns results into text. Any exception becomes an
 * "error:" reply, so a bad command does not stop the loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: builds the scene, runs the frame loop and turns typed commands into the
/// player's touches and clicks.
/// </summary>
public static class Program
{
    /// <summary>
    /// Numbers parse and print with a dot in any locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        GameScene.Load(args.Contains("menu") ? 0 : 1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != null)
            {
                Console.WriteLine(output);
            }
        }
    }

    /// <summary>
    /// Runs one command: frames N, axis NAME VALUE, touch down|drag|up X Y, show|hide TYPE,
    /// click TYPE.METHOD [ARG...], get TYPE.MEMBER[.MEMBER...]. TYPE may be OBJECT:TYPE, naming the root object.
    /// </summary>
    public static string Run(string line)
    {
        // Runs of spaces count as one, and a blank line yields no words and a null reply.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return null;
                case "frames":
                    Simulation.Frames(int.Parse(words[1]));
                    return null;
                case "axis":
                    CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], Invariant));
                    return null;
                case "touch":
                    var data = new PointerEventData { position = new Vector2(float.Parse(words[2], Invariant), float.Parse(words[3], Invariant)) };
                    ControlsPanel panel = ControlsPanel.Instance;
                    // Any second word other than down or drag, such as up, calls PointerExit.
                    Action<BaseEventData> touch = words[1] == "down" ? panel.PointerDown : words[1] == "drag" ? panel.Drag : panel.PointerExit;
                    touch(data);
                    return null;
                case "show":
                case "hide":
                    Find(words[1]).gameObject.SetActive(words[0] == "show");
                    return null;
                case "click":
                    string[] path = words[1].Split('.');
                    Component target = Find(path[0]);
                    MethodInfo method = target.GetType().GetMethod(path[1]);
                    // Word i + 2 feeds parameter i, converted to that parameter's type: "click
                    // AgeAbility.SetCustom 2" passes the int 2. Parameters with no word take their
                    // default value.
                    object[] arguments = method.GetParameters()
                        .Select((p, i) => i + 2 < words.Length ? Convert.ChangeType(words[i + 2], p.ParameterType, Invariant) : p.DefaultValue).ToArray();
                    object result = method.Invoke(target, arguments);
                    return method.ReturnType == typeof(void) ? null : Format(result);
                case "get":
                    string[] members = words[1].Split('.');
                    Type staticType = TypeNamed(members[0]);
                    // A component type starts from the found instance; any other type starts from
                    // null, so the members read are static. Each step prefers a field over a
                    // property of the same name.
                    object value = typeof(Component).IsAssignableFrom(staticType) ? Find(members[0]) : null;
                    foreach (string member in members.Skip(1))
                    {
                        Type type = value?.GetType() ?? staticType;
                        FieldInfo field = type.GetField(member);
                        value = field != null ? field.GetValue(value) : type.GetProperty(member).GetValue(value);
                    }
                    return Format(value);
                default:
                    return "unknown command: " + words[0];
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown by an invoked method, so the inner message is
            // the one reported.
            return "error: " + (e.InnerException ?? e).Message;
        }
    }

    static Type TypeNamed(string name)
    {
        // Only the part after a colon names the type. It is matched by simple name, ignoring
        // namespace, in the game's assembly first and then Unity's.
        string typeName = name.Split(':').Last();
        return new[] { typeof(Player).Assembly, typeof(Object).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == typeName)
            ?? throw new ArgumentException("no type " + typeName);
    }

    /// <summary>
    /// The first object of the type in the scene, active or not, on or under the named object; prefabs in Assets are not in the scene.
    /// </summary>
    static Component Find(string name)
    {
        string[] parts = name.Split(':');
        // Inactive objects are included. With OBJECT:TYPE, the component's own object or one of
        // its ancestors must be named OBJECT, so "SleepButton:Button" picks the sleep button.
        return Object.FindObjectsOfType(TypeNamed(name), true).Cast<Component>()
            .FirstOrDefault(c => c.transform.root.name != "Assets" && (parts.Length == 1 || Under(c.transform, parts[0])))
            ?? throw new ArgumentException("no " + name + " in the scene");
    }

    static bool Under(Transform transform, string name)
    {
        // Walks up the parents until one matches, or until the root's null parent ends the search.
        return transform != null && (transform.name == name || Under(transform.parent, name));
    }

    static string Format(object value)
    {
        switch (value)
        {
            // Unity objects print their name, or "null" once destroyed. Strings are tested before
            // IEnumerable because a string is also enumerable, and collections print as a
            // bracketed list such as "[1.5, 1.75, 2, 2.25]".
            case Object o:
                return o ? o.name : "null";
            case string s:
                return s;
            case IEnumerable items:
                return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
            default:
                return Convert.ToString(value, Invariant) ?? "null";
        }
    }
}
