using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays Unity's part. Builds the scene, runs frames and reads commands from standard
/// input: "frames N", "call Type.Method [args]", "show", "quit".
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scene.Build();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }
        return 0;
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "frames":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            case "call":
                object result = Call(words[1], words.Skip(2).ToArray());
                if (result != null)
                    Console.WriteLine(result);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// What a wired button does: the named method on the live component of that type (or a static
    /// method of the type), with the arguments converted to its parameters (optional ones left out take
    /// their defaults). "Type.Method@WHICH" names the component: WHICH is an object's path as show
    /// prints it (the component on it or nearest above it) or its place among the live ones, from 1.
    /// </summary>
    public static object Call(string target, string[] args)
    {
        int at = target.IndexOf('@');
        string which = at < 0 ? null : target.Substring(at + 1);
        target = at < 0 ? target : target.Substring(0, at);
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        Type type = typeof(LocalInfoLogic).Assembly.GetType(typeName) ?? typeof(UIInput).Assembly.GetType(typeName)
            ?? throw new ArgumentException("no type " + typeName);
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.Name == methodName && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional))
            .OrderBy(m => m.GetParameters().Length).FirstOrDefault()
            ?? throw new ArgumentException("no method " + methodName + " with " + args.Length + " arguments");
        object instance = null;
        if (!method.IsStatic)
        {
            Component[] live = Engine.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).Where(c => c != null).ToArray();
            int place = 1;
            Transform named = which == null || int.TryParse(which, out place) ? null : ObjectAt(which).transform;
            instance = named == null ? live.ElementAtOrDefault(place - 1)
                : live.Where(c => named.IsChildOf(c.transform)).OrderByDescending(c => Depth(c.transform)).FirstOrDefault();
            if (instance == null)
                throw new ArgumentException("no live " + typeName + (which == null ? "" : " at " + which));
            // A tip that covers the screen takes every tap outside it, as its full-screen collider does.
            GameObject cover = Engine.SceneObjects.FirstOrDefault(o => o.activeInHierarchy && Scene.ScreenCovers.Any(t => o.GetComponent(t) != null));
            if (cover != null && !((Component)instance).transform.IsChildOf(cover.transform))
                return "refused: " + cover.name + " covers the screen";
        }
        ParameterInfo[] ps = method.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
            values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
        return method.Invoke(instance, values);
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string))
            return text;
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type == typeof(GameObject))
            return ObjectAt(text);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The screen as text: each active object with a label, sprite or bar, and what it shows.
    /// </summary>
    public static void Show()
    {
        foreach (GameObject o in Engine.SceneObjects)
        {
            if (!o.activeInHierarchy || !Scene.OnScreen(o))
                continue;
            UILabel label = o.GetComponent<UILabel>();
            if (label != null)
                Console.WriteLine(PathOf(o.transform) + " label: " + label.text);
            UISprite sprite = o.GetComponent<UISprite>();
            if (sprite != null)
                Console.WriteLine(PathOf(o.transform) + " sprite: " + sprite.spriteName);
            UIProgressBar bar = o.GetComponent<UIProgressBar>();
            if (bar != null)
                Console.WriteLine(PathOf(o.transform) + " bar: " + bar.value);
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static int Depth(Transform t) => t.parent == null ? 0 : Depth(t.parent) + 1;

    // The first live object at the path, as show prints it.
    static GameObject ObjectAt(string path) =>
        Engine.SceneObjects.FirstOrDefault(o => o.activeInHierarchy && PathOf(o.transform) == path)
        ?? throw new ArgumentException("no live object " + path);
}
