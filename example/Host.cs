// The host's part of the engine: builds the game's scenes (Scenes.cs) and runs Unity's frame loop
// on commands from standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main registers the scenes, starts the one named by the first argument (GameStart by default) and
/// passes each input line to command until Engine.quit is set or input ends; only "frames" advances
/// the game.
/// </summary>
public static class Host
{
    /// <summary>
    /// Names set by "press"; each goes back to 0 after the next frame, so a press lasts one frame.
    /// </summary>
    static List<string> pressed = new List<string>();

    static void Main(string[] args)
    {
        Scenes.register();
        Engine.start(args.Length > 0 ? args[0] : "GameStart");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            command(line);
        }
    }

    /// <summary>
    /// axis NAME VALUE | press NAME | click LABEL | frames N | show [NAME]
    /// </summary>
    public static void command(string line)
    {
        string verb = line.Split(' ')[0], rest = line.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "axis":
                // Splitting at the last space lets names contain spaces: "axis Mouse X -0.5" sets
                // "Mouse X" to -0.5, parsed with a dot as the decimal point in any culture.
                int space = rest.LastIndexOf(' ');
                Input.axes[rest.Substring(0, space)] = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
                break;
            case "press":
                Input.axes[rest] = 1;
                pressed.Add(rest);
                break;
            case "click":
                GUI.click = rest;
                break;
            case "frames":
                // "frames 0" runs nothing, and the loop ends early once a frame sets Engine.quit.
                for (int i = int.Parse(rest); i > 0 && !Engine.quit; i--)
                {
                    Engine.frame();
                    // Engine.frame copies the axes into Input.last before this reset, so the next
                    // frame sees a pressed name at 0 with a last value of 1.
                    foreach (string name in pressed)
                    {
                        Input.axes[name] = 0;
                    }
                    pressed.Clear();
                }
                break;
            case "show":
                if (rest == "")
                {
                    showScene();
                }
                else
                {
                    showObject(GameObject.Find(rest));
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    static void showScene()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName);
        if (GUI.buttons.Count > 0)
        {
            Console.WriteLine("Buttons: " + string.Join(" | ", GUI.buttons));
        }
        foreach (GameObject o in Engine.sceneObjects())
        {
            Console.WriteLine(o.name + " [" + o.tag + "] " + o.transform.position);
        }
    }

    // Every field of every component, private ones too, as the inspector's debug view shows them.
    static void showObject(GameObject o)
    {
        if (o == null)
        {
            Console.WriteLine("No such object");
            return;
        }
        foreach (Component c in o.GetComponents<Component>())
        {
            Console.WriteLine(c.GetType().Name);
            // Walks up to, but not including, Component; DeclaredOnly prints each field once,
            // under the class declaring it, and the IsAssembly filter drops internal fields such
            // as awoken and started.
            for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsAssembly))
                {
                    Console.WriteLine("  " + field.Name + " = " + format(field.GetValue(c)));
                }
            }
        }
    }

    static string format(object value)
    {
        // Strings must be caught before the IEnumerable test, which they would pass as lists of
        // characters, and so must dictionaries: {"hp": 3} prints as "{hp: 3}".
        if (value == null || value is string)
        {
            return value == null ? "None" : (string)value;
        }
        if (value is IDictionary)
        {
            return "{" + string.Join(", ", ((IDictionary)value).Keys.Cast<object>().Select(k => format(k) + ": " + format(((IDictionary)value)[k]))) + "}";
        }
        if (value is IEnumerable)
        {
            return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(format)) + "]";
        }
        // Engine Objects print their name through ToString; numbers use the invariant culture, so
        // 0.5f gives "0.5".
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
