// The start: builds the game's scene, runs its frames and passes on taps read one a line.
//   Type.Method [args]   calls that public method on the scene's object (Type#i: the i-th active one)
//   set Type.Field value sets a field; on a Text field, its text (what typing into it does)
//   wait S               lets S seconds of game time pass
//   show Type            prints the object's texts and which of its parts are active
//   open X / hide X      shows or hides X (Type or Type.Field), as a button wired to SetActive does
//   drop A B             drags A's object onto B's (Type#i each), as Unity's event system calls the handlers
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Player
{
    public readonly Scene Scene;
    readonly TextWriter output;

    /// <summary>Starts the game on the data folder given (null: the setting UNITY_PERSISTENT_DATA_PATH).</summary>
    public Player(string dataPath, TextWriter output)
    {
        this.output = output;
        Device.Out = output;
        Engine.Reset(dataPath);
        Scene = Scene.Load();
        Scene.Build();
        Engine.Frame(Engine.FrameTime);
    }

    public static void Main(string[] args)
    {
        var player = new Player(args.Length > 0 ? args[0] : null, Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { player.Do(line); }
            catch (Exception ex)
            {
                Exception e = ex.InnerException ?? ex;
                Console.WriteLine("! " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Where(l => l.Contains("/src/")).Take(3)));
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Carries out one tap, then runs a frame.</summary>
    public void Do(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        output.WriteLine("> " + line);
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Engine.Advance(double.Parse(rest, CultureInfo.InvariantCulture));
                return;
            case "show":
                Show(Find(rest));
                break;
            case "set":
                Set(rest.Split(' ', 2));
                break;
            case "open":
            case "hide":
                Part(rest).SetActive(words[0] == "open");
                break;
            case "drop":
                Drop(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                break;
            default:
                Tap(words[0], rest);
                break;
        }
        Engine.Frame(Engine.FrameTime);
    }

    /// <summary>The scene's object named by "Type" or "Type#i" (the i-th active one, from 0).</summary>
    public Component Find(string name)
    {
        string[] parts = name.Split('#');
        Type type = Scene.Game.GetType(parts[0]) ?? typeof(Text).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0])
            ?? throw new ArgumentException("no type " + parts[0]);
        if (parts.Length == 1 && Scene.Get(type) != null) return Scene.Get(type);
        Object[] found = Object.FindObjectsOfType(type);
        int index = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        if (index >= found.Length) throw new ArgumentException("no active " + name);
        return (Component)found[index];
    }

    void Tap(string target, string args)
    {
        int dot = target.LastIndexOf('.');
        Component c = Find(target.Substring(0, dot));
        string method = target.Substring(dot + 1);
        string[] values = args.Length == 0 ? new string[0] : args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == values.Length)
            ?? throw new ArgumentException("no public " + c.GetType().Name + "." + method + " with " + values.Length + " arguments");
        object[] converted = m.GetParameters().Select((p, i) => Value(values[i], p.ParameterType)).ToArray();
        object result = m.Invoke(c, converted);
        if (m.ReturnType != typeof(void) && !(result is IEnumerator)) output.WriteLine(result);
    }

    /// <summary>Begin drag on the dragged object, drop on the zone under it, end drag, in the event system's order.</summary>
    void Drop(string[] names)
    {
        GameObject dragged = Find(names[0]).gameObject;
        GameObject zone = Find(names[1]).gameObject;
        var e = new UnityEngine.EventSystems.PointerEventData { pointerDrag = dragged };
        foreach (var h in dragged.GetComponents<UnityEngine.EventSystems.IBeginDragHandler>()) h.OnBeginDrag(e);
        foreach (var h in zone.GetComponents<UnityEngine.EventSystems.IDropHandler>()) h.OnDrop(e);
        foreach (var h in dragged.GetComponents<UnityEngine.EventSystems.IEndDragHandler>()) h.OnEndDrag(e);
    }

    object Value(string text, Type type) =>
        typeof(Object).IsAssignableFrom(type) ? Find(text) : Scene.Literal(text, type);

    /// <summary>The object of "Type" or of the part in "Type.Field".</summary>
    GameObject Part(string path)
    {
        string[] p = path.Split('.');
        Component c = Find(p[0]);
        if (p.Length == 1) return c.gameObject;
        object v = Field(c, p[1]).GetValue(c);
        return v as GameObject ?? ((Component)v).gameObject;
    }

    void Set(string[] words)
    {
        string[] path = words[0].Split('.');
        object target = Find(path[0]);
        for (int i = 1; i < path.Length - 1; i++) target = Field(target, path[i]).GetValue(target);
        FieldInfo f = Field(target, path[path.Length - 1]);
        string text = words.Length > 1 ? words[1] : "";
        if (f.FieldType == typeof(Text)) ((Text)f.GetValue(target)).text = text;
        else f.SetValue(target, Value(text, f.FieldType));
    }

    static FieldInfo Field(object o, string name) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        ?? throw new ArgumentException("no field " + name + " on " + o.GetType().Name);

    void Show(Component c)
    {
        output.WriteLine(c.GetType().Name + (c.gameObject.activeInHierarchy ? " (active)" : " (inactive)"));
        foreach (FieldInfo f in Engine.Serialized(c.GetType()).Where(f => f.DeclaringType.Assembly == Scene.Game))
        {
            object v = f.GetValue(c);
            if (v is Array a && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && !IsArt(f.FieldType.GetElementType()))
                for (int i = 0; i < a.Length; i++) Part(f.Name + "[" + i + "]", a.GetValue(i) as Object);
            else if (v is Object o && !IsArt(f.FieldType) && (!(o is Component oc) || Scene.Get(oc.GetType()) != oc)) Part(f.Name, o);
        }
    }

    static bool IsArt(Type t) => !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject);

    void Part(string label, Object o)
    {
        GameObject go = o is GameObject g ? g : (o as Component)?.gameObject;
        if (go == null) return;
        string state = go.activeInHierarchy ? "" : " (inactive)";
        bool other = o is GameObject && go.GetComponents<MonoBehaviour>().Any(b => Scene.Get(b.GetType()) == b);
        var texts = other ? new List<string>() : go.GetComponentsInChildren<Text>(true)
            .Where(t => t.text != "" && (t.gameObject.activeInHierarchy || !go.activeInHierarchy)).Select(t => "\"" + t.text + "\"").ToList();
        Image im = go.GetComponent<Image>();
        string fill = im != null && im.fillAmount < 1f ? " fill " + im.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "";
        output.WriteLine("  " + label + state + fill + (texts.Count > 0 ? ": " + string.Join(" ", texts) : ""));
    }
}
