// The game's scene, built from code as Unity's loader builds it from a scene file; player/scene/*.txt
// holds the wiring no default can guess, one file per part of the game. Every component type of the game
// gets one object in the scene, except the types marked "many", which are never shared. A serialized field
// that no line of those files names is filled as a scene fills it: a reference to one of the game's
// components points at the scene's object of that type; a GameObject, Transform or UI part is a fresh
// blank part (two levels under its owner, as a part sits in a panel); art is a blank placeholder named
// after the field; an array is empty; a list is empty; a [Serializable] class is a new instance; a string
// is "".
//
//   scene T1 T2 ...        these objects come first, in this order (then the rest, by name)
//   many T1 T2 ...         types never shared: each field of such a type gets its own object
//   hidden T1 T2 ...       windows that start hidden (their object is inactive when the scene loads)
//   with C T1 T2 ...       objects of these types carry component C too (an engine or game type)
//   inside T U             T's object sits in U's object, one part between (its parent's parent is U's object)
//   object "Name" C1 C2    an object the scripts find by its name, with components C1, C2
//   T.Field = @U           the scene's object of type U (its GameObject, Transform or sibling component for such a field)
//   T.Field.Sub = …        a rule for the part made for T.Field only (T.Field's own type's rules apply too;
//                          on an engine part, e.g. an Image's fillAmount, only such a rule sets a field)
//   T.Field = @U.Field     what U's field holds
//   T.Field = [N] rule     an array or list of N elements named 0 … N-1, each made by the rule (or by default)
//   T.Field = children N   a fresh part with N blank children named 0 … N-1 ("children N C1 C2": each with C1, C2)
//   T.transform = children N C1 C2   the object itself gets these children first (child i's own rules: T.transform.i.Field)
//   T.Field = named a b-5  art placeholders with these names (an array or list); "c1-55" stands for c1 … c55
//   T.Field = prefab U V   a prefab (an asset outside the scene) with components U, V
//   T.Field = new U V      a fresh part with components U, V (the field gets the first)
//   T.Field = off          a fresh part that starts inactive
//   T.Field = text Name    the game's shipped data file Resources/Name.*
//   T.Field = 12 / "x"     a value set in the scene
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

public class Scene
{
    public static readonly Assembly Game = Assembly.Load("Game");

    readonly Dictionary<string, string> rules = new Dictionary<string, string>();
    readonly List<Type> order = new List<Type>();
    readonly HashSet<Type> many = new HashSet<Type>();
    readonly HashSet<Type> hidden = new HashSet<Type>();
    readonly Dictionary<Type, List<Type>> with = new Dictionary<Type, List<Type>>();
    readonly List<(Type part, Type owner)> inside = new List<(Type, Type)>();
    readonly Dictionary<Type, Component> singletons = new Dictionary<Type, Component>();
    readonly List<(string name, Type[] types)> named = new List<(string, Type[])>();
    readonly HashSet<object> filled = new HashSet<object>(ReferenceEqualityComparer.Instance);
    GameObject root;

    public Scene(string spec)
    {
        foreach (string raw in spec.Split('\n'))
        {
            string line = raw.Split('#')[0].Trim();
            if (line.Length == 0) continue;
            int eq = line.IndexOf('=');
            if (eq > 0)
            {
                rules.Add(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
                continue;
            }
            if (line.StartsWith("object \""))
            {
                int end = line.IndexOf('"', 8);
                named.Add((line.Substring(8, end - 8), line.Substring(end + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(TypeNamed).ToArray()));
                continue;
            }
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<Type> types = words.Skip(words[0] == "with" ? 2 : 1).Select(TypeNamed);
            if (words[0] == "scene") order.AddRange(types);
            else if (words[0] == "many") many.UnionWith(types);
            else if (words[0] == "hidden") hidden.UnionWith(types);
            else if (words[0] == "inside") inside.Add((TypeNamed(words[1]), TypeNamed(words[2])));
            else if (words[0] == "with")
                foreach (Type t in types)
                {
                    if (!with.ContainsKey(t)) with[t] = new List<Type>();
                    with[t].Add(TypeNamed(words[1]));
                }
            else throw new FormatException("scene/*.txt: " + line);
        }
    }

    public static Scene Load() => new Scene(string.Join("\n",
        Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "scene"), "*.txt").OrderBy(f => f, StringComparer.Ordinal).Select(File.ReadAllText)));

    /// <summary>A component type of the game, or of the engine by its short name.</summary>
    public static Type TypeNamed(string name) =>
        Game.GetType(name) ?? typeof(Text).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
        ?? throw new FormatException("no component type " + name);

    /// <summary>The scene's one object of a type that is not marked many.</summary>
    public Component Get(Type t) => singletons.TryGetValue(t, out Component c) ? c : null;

    /// <summary>Builds every object, fills the fields, then lets the engine send Awake and OnEnable.</summary>
    public void Build()
    {
        IEnumerable<Type> all = Game.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract && !t.IsGenericType && !many.Contains(t))
            .OrderBy(t => t.Name, StringComparer.Ordinal);
        Engine.Build(() =>
        {
            root = new GameObject("Canvas");
            foreach (Type t in order.Concat(all.Except(order))) singletons[t] = Add(Part(root, t.Name), t);
            foreach ((Type part, Type owner) in inside) singletons[part].transform.parent.SetParent(singletons[owner].transform);
            foreach (KeyValuePair<Type, Component> s in singletons.ToList()) Fill(s.Value, s.Key.Name);
            foreach ((string name, Type[] types) in named)
            {
                var go = new GameObject(name);
                go.transform.SetParent(root.transform);
                foreach (Type t in types) NewPart(go, t, name);
            }
            foreach (Type t in hidden) singletons[t].gameObject.SetActive(false);
        });
    }

    /// <summary>A fresh object for a part, two levels under its owner, as a part sits inside a panel in a scene.</summary>
    static GameObject Part(GameObject owner, string name)
    {
        var panel = new GameObject(name + ":panel");
        panel.transform.SetParent(owner.transform);
        var frame = new GameObject(name + ":frame");
        frame.transform.SetParent(panel.transform);
        var go = new GameObject(name);
        go.transform.SetParent(frame.transform);
        return go;
    }

    /// <summary>Adds a component with the ones that always sit beside it (a button's image, the scene files' "with").</summary>
    Component Add(GameObject go, Type type)
    {
        Component c = go.AddComponent(type);
        if (c is Button b) b.image = go.AddComponent<Image>();
        if (with.TryGetValue(type, out List<Type> beside))
            foreach (Type t in beside) go.AddComponent(t);
        return c;
    }

    /// <summary>Fills the serialized fields of a component or [Serializable] object; path names it for the rules.</summary>
    void Fill(object target, string path)
    {
        if (!filled.Add(target)) return;
        GameObject owner = target is Component c ? c.gameObject : root;
        string[] kids = target is Component ? Rule(target.GetType(), path, "transform")?.Split(' ', StringSplitOptions.RemoveEmptyEntries) : null;
        for (int i = 0; kids != null && i < int.Parse(kids[1]); i++)
        {
            var child = new GameObject(i.ToString());
            child.transform.SetParent(owner.transform);
            foreach (string t in kids.Skip(2)) NewPart(child, TypeNamed(t), path + ".transform." + i);
        }
        foreach (FieldInfo f in Engine.Serialized(target.GetType()))
        {
            string rule = Rule(target.GetType(), path, f.Name);
            if (target is Component && f.DeclaringType.Assembly != Game && rule == null) continue;
            object value = f.GetValue(target);
            string at = path + "." + f.Name;
            if (rule != null) f.SetValue(target, Make(rule, f.FieldType, owner, f.Name, at));
            else if (f.IsDefined(typeof(HideInInspector)))
            {
                if (value == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(target, Default(f.FieldType, owner, f.Name, at));
            }
            else if (value == null) f.SetValue(target, Default(f.FieldType, owner, f.Name, at));
            else if (value is Array a)
            {
                for (int i = 0; i < a.Length; i++)
                    if (a.GetValue(i) == null) a.SetValue(Default(a.GetType().GetElementType(), owner, i.ToString(), at), i);
            }
            else if (f.FieldType.IsSerializable && f.FieldType.Assembly == Game && !f.FieldType.IsValueType) Fill(value, at);
        }
    }

    /// <summary>The rule for a field: by the path that made the object, else by its type or a base type.</summary>
    string Rule(Type t, string path, string field)
    {
        if (rules.TryGetValue(path + "." + field, out string rule)) return rule;
        for (; t != null && t != typeof(object); t = t.BaseType)
            if (rules.TryGetValue(t.Name + "." + field, out rule)) return rule;
        return null;
    }

    object Default(Type type, GameObject owner, string name, string path)
    {
        if (type == typeof(string)) return "";
        if (type.IsValueType) return Activator.CreateInstance(type);
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (type == typeof(GameObject)) return Part(owner, name);
        if (type == typeof(Transform)) return Part(owner, name).transform;
        if (typeof(Component).IsAssignableFrom(type))
        {
            if (type.Assembly == Game && singletons.TryGetValue(type, out Component shared)) return shared;
            if (type.IsAbstract) return null;
            return NewPart(Part(owner, name), type, path);
        }
        if (typeof(Object).IsAssignableFrom(type)) return Resources.Placeholder(type, name);
        if (type.IsSerializable && !type.IsValueType && type.Assembly == Game && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
        {
            object o = Activator.CreateInstance(type, true);
            Fill(o, path);
            return o;
        }
        return null;
    }

    Component NewPart(GameObject go, Type type, string path)
    {
        Component c = Add(go, type);
        Fill(c, path);
        return c;
    }

    /// <summary>A value from a rule of the scene files, for a field of the given type.</summary>
    object Make(string rule, Type type, GameObject owner, string name, string path)
    {
        string[] words = rule.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
        switch (words[0])
        {
            case var w when w.StartsWith("@"):
                return Reference(w.Substring(1), type);
            case var w when w.StartsWith("["):
            {
                int n = int.Parse(w.Trim('[', ']'));
                string rest = string.Join(" ", words.Skip(1));
                return Collection(type, Enumerable.Range(0, n).Select(i =>
                    rest.Length > 0 ? Make(rest, element, owner, i.ToString(), path) : Default(element, owner, i.ToString(), path)));
            }
            case "named":
                return Collection(type, words.Skip(1).SelectMany(Expand).Select(n => Resources.Placeholder(element, n)));
            case "children":
            {
                GameObject go = Part(owner, name);
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    var child = new GameObject(i.ToString());
                    child.transform.SetParent(go.transform);
                    foreach (string t in words.Skip(2)) NewPart(child, TypeNamed(t), path);
                }
                return type == typeof(GameObject) ? go : (object)go.transform;
            }
            case "prefab":
            case "new":
            {
                GameObject go = words[0] == "prefab" ? new GameObject(name) : Part(owner, name);
                List<Component> parts = words.Skip(1).Select(t => NewPart(go, TypeNamed(t), path)).ToList();
                if (words[0] == "prefab") Engine.MakeAsset(go);
                return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)parts[0];
            }
            case "off":
            {
                object part = Default(type, owner, name, path);
                (part as GameObject ?? (part as Component)?.gameObject)?.SetActive(false);
                return part;
            }
            case "text":
                return Resources.Load<TextAsset>(words[1]);
            default:
                return Literal(rule, type);
        }
    }

    /// <summary>An array or a list of the field's type holding the items.</summary>
    static object Collection(Type type, IEnumerable<object> items)
    {
        List<object> list = items.ToList();
        if (type.IsArray)
        {
            Array a = Array.CreateInstance(type.GetElementType(), list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return a;
        }
        var l = (IList)Activator.CreateInstance(type);
        foreach (object o in list) l.Add(o);
        return l;
    }

    /// <summary>"c1-55" stands for c1, c2 … c55; any other word for itself.</summary>
    static IEnumerable<string> Expand(string word)
    {
        int dash = word.IndexOf('-');
        if (dash < 0) return new[] { word };
        string head = new string(word.Substring(0, dash).TakeWhile(ch => !char.IsDigit(ch)).ToArray());
        int from = int.Parse(word.Substring(head.Length, dash - head.Length));
        int to = int.Parse(word.Substring(dash + 1));
        return Enumerable.Range(from, to - from + 1).Select(i => head + i);
    }

    object Reference(string path, Type type)
    {
        string[] parts = path.Split('.');
        Type t = TypeNamed(parts[0]);
        Component c = Get(t);
        object value = c;
        if (parts.Length > 1)
        {
            Fill(c, t.Name);
            value = t.GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(c);
        }
        if (type == typeof(GameObject)) return value is Component vc ? vc.gameObject : value;
        if (type == typeof(Transform)) return value is GameObject vg ? vg.transform : ((Component)value).transform;
        if (typeof(Component).IsAssignableFrom(type) && value is Component vs && !type.IsInstanceOfType(vs)) return vs.GetComponent(type);
        return value;
    }

    public static object Literal(string text, Type type)
    {
        text = text.Trim();
        if (type == typeof(string)) return text.Trim('"');
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(bool)) return bool.Parse(text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
