/*
 * Runs the game from a console: Main sets the save folder, boots a scene and passes each typed
 * line to Execute until input ends. Set and Call find their object through Resolve, which takes a
 * scene component or static class by its simple type name and walks the dotted members after it.
 * Parse turns typed words into the needed types, and Print writes results.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine and takes typed lines as the player's input: "wait S",
/// "key Escape", "Name.member args..." to call or read, "Name.member = value" to set.
/// </summary>
public static class Program
{
    const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    public static void Main(string[] args)
    {
        // GLManager reads and writes save tables under this path, so it is set and created before
        // Boot, whose kept object loads the tables.
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Boot(args.Length > 0 ? args[0] : "Game");
        // One more frame lets the scene's Start methods, such as GameManager choosing the view to
        // open, run before the first command.
        Engine.Run(0f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                // Invoke wraps exceptions thrown by the called method, so the inner message is
                // shown; the loop then keeps reading lines.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped, and since words are split on spaces,
        // no word can contain one.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;

        // "wait 0.5" advances the engine half a second; an assignment needs exactly three words
        // with = in the middle, as in GameManager._life = 3.
        if (words[0] == "wait")
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "key")
            Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
        else if (words.Length == 3 && words[1] == "=")
            Set(words[0], words[2]);
        else
            Call(words[0], words.Skip(1).ToArray());
    }

    //  The first name is a scene object's script, else a static class; dotted members are followed.
    static object Resolve(string path, int skipLast, out Type type)
    {
        string[] names = path.Split('.');
        // The first public type in any loaded assembly with this simple name is taken, so
        // namespaces are ignored.
        type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == names[0] && t.IsPublic)
            ?? throw new ArgumentException("no such script or class: " + names[0]);
        object target = typeof(Component).IsAssignableFrom(type) ? UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no " + names[0] + " in the scene") : null;

        // skipLast 1 leaves the last name to the caller: GameManager._stageManager._curFieldIndex
        // returns the scene's StageManager, typed StageManager.
        for (int i = 1; i < names.Length - skipLast; i++)
        {
            MemberInfo member = Member(type, names[i]);
            target = member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            type = target?.GetType() ?? (member as FieldInfo)?.FieldType ?? ((PropertyInfo)member).PropertyType;
        }
        return target;
    }

    static MemberInfo Member(Type type, string name)
    {
        return type.GetMember(name, ANY).FirstOrDefault() ?? throw new ArgumentException("no member " + name + " in " + type.Name);
    }

    static void Call(string path, string[] args)
    {
        string name = path.Substring(path.LastIndexOf('.') + 1);
        object target = Resolve(path, path.Contains('.') ? 1 : 0, out Type type);
        if (!path.Contains('.'))
        {
            Print(target);
            return;
        }

        //  Optional parameters that are not typed take their defaults.
        MethodInfo method = type.GetMethods(ANY).FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= args.Length
            && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
        // With no fitting method, the whole path is read as a field or property, so
        // GameManager._score prints the score.
        if (method == null)
        {
            Print(Resolve(path, 0, out type));
            return;
        }

        // Example: BallManager.PracticeJudge true parses "true" as a bool for the method's one
        // parameter.
        object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        object result = method.Invoke(target, values);
        // A returned IEnumerator is started as a coroutine on the target instead of being printed.
        if (result is IEnumerator routine)
            ((MonoBehaviour)target).StartCoroutine(routine);
        else if (method.ReturnType != typeof(void))
            Print(result);
    }

    static void Set(string path, string value)
    {
        string name = path.Substring(path.LastIndexOf('.') + 1);
        object target = Resolve(path, 1, out Type type);
        MemberInfo member = Member(type, name);
        if (member is FieldInfo field)
            field.SetValue(target, Parse(value, field.FieldType));
        else
            ((PropertyInfo)member).SetValue(target, Parse(value, ((PropertyInfo)member).PropertyType));
    }

    static object Parse(string word, Type type)
    {
        if (type == typeof(string) || type == typeof(object))
            return word;
        if (type.IsEnum)
            return Enum.Parse(type, word);
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // Two zeros pad missing parts: "1,2" as a Vector3 gives (1, 2, 0).
            float[] f = word.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f }).ToArray();
            return type == typeof(Vector3) ? new Vector3(f[0], f[1], f[2]) : (object)new Vector2(f[0], f[1]);
        }
        if (type.IsPrimitive)
            return Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        // Other types are read as a path, so the word StageManager passes the scene's
        // StageManager.
        return Resolve(word, 0, out type);
    }

    static void Print(object value)
    {
        // Collections other than strings print their items joined by commas; null prints "null".
        if (value is IEnumerable list && !(value is string))
            Console.WriteLine(string.Join(", ", list.Cast<object>()));
        else
            Console.WriteLine(value ?? "null");
    }
}
