// The player: does Unity's part and nothing else. It runs the start-up methods, loads scene 0, runs frames, and
// reads commands from standard input, one a line: wait S | call Type.Method [args] | touch X Y | drag X Y |
// release | show | quit. It stops where standard input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const float Step = 1f / 30f;

    public static void Main()
    {
        Assembly.Load("Game");
        Engine.Boot();
        Engine.Step(Step);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                switch (words[0])
                {
                    case "wait": Engine.Run(Number(words[1])); break;
                    case "call": Call(words[1], words.Skip(2).ToArray()); break;
                    case "touch":
                    case "drag": Input.SetFinger(new Vector2(Number(words[1]), Number(words[2]))); Engine.Step(Step); break;
                    case "release": Input.ReleaseFinger(); Engine.Step(Step); break;
                    case "show": Show(); break;
                    case "quit": return;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Calls a public method of the live component of that type, as a button wired in the scene would.</summary>
    static void Call(string name, string[] args)
    {
        int dot = name.LastIndexOf('.');
        string typeName = name.Substring(0, dot), methodName = name.Substring(dot + 1);
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
        if (type == null) { Console.WriteLine("no type " + typeName); return; }
        Component target = UnityEngine.Object.FindObjectsOfType(type).OfType<Component>().FirstOrDefault();
        if (target == null) { Console.WriteLine("no live " + typeName); return; }
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length && m.GetParameters().Length >= args.Length);
        if (method == null) { Console.WriteLine("no method " + name); return; }
        ParameterInfo[] ps = method.GetParameters();
        var values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type pt = ps[i].ParameterType;
            if (pt == typeof(PointerEventData)) values[i] = new PointerEventData(null) { position = Input.mousePosition };
            else if (i >= args.Length) values[i] = ps[i].DefaultValue;
            else if (pt.IsEnum) values[i] = Enum.Parse(pt, args[i]);
            else values[i] = Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
        }
        object result = method.Invoke(target, values);
        if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    /// <summary>Prints the active scene and the text of each active Text, as the screen would show it.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
    }
}
