// The host's part: starts the game in VelnefenTest2 and turns each command line into what a player does.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // install registers Scenes.build as Host.sceneBuilder and makes the shared prefabs, so it
        // has to come before the first load.
        Scenes.install();
        Host.loadScene("VelnefenTest2");
        Host.frame();
        string line;
        // Reading stops at end of input or at a line that trims to quit; blank lines and lines
        // starting with # are skipped.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
                run(line);
        }
    }

    private static void run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        // The first word is the command and the rest its argument. "touch 10 20" gives rest "10
        // 20" and words ["10", "20"]. With a count of 2, any further spaces stay in the second
        // word, so "enter car Finish Line" gives "car" and "Finish Line".
        string[] words = rest.Split(' ', 2);
        // None of the parses below is guarded. A bad number or key name, or a touch with one
        // number, throws out of run and out of Main.
        switch (command)
        {
            case "show":
                for (int i = 0; i < Host.controls.Count; i++)
                    Console.WriteLine(i + " " + Host.controls[i].kind + ": " + Host.controls[i].text?.Replace("\n", "\\n"));
                break;
            case "click":
                // A number clicks by the index that show lists. Any other text is matched as a
                // label, with a typed \n turned back into a line break to match what show printed.
                if (int.TryParse(rest, out int index))
                    Host.click(index);
                else if (!Host.click(rest.Replace("\\n", "\n")))
                    Console.WriteLine("No control " + rest);
                frames(2);
                break;
            case "type":
                Host.type(rest);
                frames(2);
                break;
            case "key":
                Host.hold(Enum.Parse<KeyCode>(rest));
                break;
            case "release":
                Host.release(Enum.Parse<KeyCode>(rest));
                break;
            case "touch":
                Host.touch(float.Parse(words[0]), float.Parse(words[1]));
                break;
            case "untouch":
                Host.untouch();
                break;
            case "enter":
            case "exit":
                // enter and exit share this path; both need two object names, and a false result
                // means a name was not found.
                bool found = command == "enter" ? Host.enter(words[0], words[1]) : Host.exit(words[0], words[1]);
                if (!found)
                    Console.WriteLine("No object " + rest);
                frames(1);
                break;
            case "frames":
                frames(int.Parse(rest));
                break;
            case "load":
                Host.loadScene(rest);
                frames(1);
                break;
            case "inspect":
                inspect(rest);
                break;
            default:
                Console.WriteLine("Commands: show, click N|TEXT, type TEXT, key NAME, release NAME, touch X Y, untouch, enter OBJ OTHER, exit OBJ OTHER, frames N, load SCENE, inspect OBJ, quit");
                break;
        }
    }

    private static void frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.frame();
    }

    // The object's position, then the public fields and properties of its and its children's components.
    private static void inspect(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go)
        {
            Console.WriteLine("No object " + name);
            return;
        }
        Console.WriteLine(name + " at " + go.transform.position);
        foreach (Component c in go.GetComponentsInChildren<Component>())
        {
            // Transforms are skipped everywhere, and only the named object's own position is
            // printed above.
            if (c is Transform)
                continue;
            string values = "";
            Type t = c.GetType();
            // DeclaredOnly keeps the members declared on the component's own class and leaves out
            // those inherited from its base classes.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                values += " " + f.Name + "=" + format(f.GetValue(c));
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                values += " " + p.Name + "=" + format(p.GetValue(c));
            Console.WriteLine("  " + c.gameObject.name + " " + t.Name + ":" + values);
        }
    }

    /// <summary>
    /// Formats one value on one line. Floats get at most three decimals (2.34567 gives 2.346, 1.5
    /// gives 1.5), and collections become bracketed lists formatted item by item.
    /// </summary>
    private static string format(object value)
    {
        // Unity objects print by name, and one that tests false prints as null.
        if (value is UnityEngine.Object o)
            return o ? o.name : "null";
        if (value is float f)
            return f.ToString("0.###");
        // A string is also an IEnumerable of chars, so it is kept out of the list case.
        if (value is IEnumerable items && !(value is string))
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (object item in items)
                parts.Add(format(item));
            return "[" + string.Join(", ", parts) + "]";
        }
        // A null value matches none of the type tests above, so it first reaches this check here.
        if (value == null)
            return "null";
        // A struct without its own ToString prints its type name and is expanded field by field
        // instead. For example, a fresh WheelHit gives {point=(0.00, 0.00, 0.00) forwardSlip=0
        // sidewaysSlip=0}, since Vector3 has its own ToString.
        if (value is ValueType && value.ToString() == value.GetType().ToString())
        {
            string fields = "";
            foreach (FieldInfo field in value.GetType().GetFields())
                fields += (fields == "" ? "" : " ") + field.Name + "=" + format(field.GetValue(value));
            return "{" + fields + "}";
        }
        return value.ToString();
    }
}
