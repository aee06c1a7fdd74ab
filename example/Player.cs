// The Unity player's part: starts the game, turns each typed command into the player's click, drag or
// key, and runs the frames. The commands are in the README.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Lets a command reach private, static and instance members alike; FlattenHierarchy adds
    /// public and protected static members of base classes.
    /// </summary>
    const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    static void Main(string[] args)
    {
        // With no argument the version is "1.0"; the prefs file name is fixed.
        Launch(args.Length > 0 ? args[0] : "1.0", "PlayerPrefs.txt");
        string line;
        // The loop ends when input ends, where ReadLine gives null.
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>
    /// A launch: the PlayerPrefs kept in the file (none if there is no file), the assets, then scene 0
    /// and its frames.
    /// </summary>
    public static void Launch(string version, string prefsFile)
    {
        // Invariant culture keeps float.Parse, Convert.ChangeType and printed numbers on '.'
        // decimals on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.version = version;
        Application.targetFrameRate = -1;
        QualitySettings.SetQualityLevel(0, false);
        PlayerPrefs.Open(prefsFile);
        Scenes.BuildPrefabs();
        PlayerLoop.Boot();
        // An exception in the first frames is printed rather than ending the launch, so the prefs
        // are still saved.
        Try(Frames);
        PlayerPrefs.Save();
    }

    public static void Command(string line)
    {
        // Runs of spaces collapse, so a blank line runs no command and no frames.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        Try(() => Run(words));
        // Frames run even when the command threw, so each non-blank line advances the game at
        // least one frame.
        Try(Frames);
        PlayerPrefs.Save();
    }

    static void Try(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Reflection's Invoke wraps the game's own exception in TargetInvocationException, so
            // unwrapping prints the game's own exception.
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// One frame; where it loads a scene, the new scene's first frame too.
    /// </summary>
    static void Frames()
    {
        // RunFrame returns true only when it built a scene; the loop then runs that scene's first
        // frame too, following a chain of loads.
        while (PlayerLoop.RunFrame())
            Console.WriteLine("[scene " + SceneManager.GetActiveScene().name + "]");
    }

    static void Run(string[] words)
    {
        GameObject[] roots = SceneManager.GetActiveScene().GetRootGameObjects();
        if (words[0] == "show")
        {
            foreach (GameObject root in roots)
                Show(root, "");
            return;
        }
        // Checked after show, which needs no second word.
        if (words.Length < 2)
            throw new ArgumentException("say <object> <member> [values...], key <KeyCode> or show");
        if (words[0] == "key")
        {
            // An unknown key name makes Enum.Parse throw ArgumentException, which Try prints.
            Input.Release(Enum.Parse<KeyCode>(words[1]));
            return;
        }
        // Searches each root depth-first, inactive objects included, and the first object with
        // that name wins.
        GameObject found = roots.Select(root => Find(root, words[0])).FirstOrDefault(gameObject => gameObject != null);
        // The GameObject is tried before its components, in their order, so a member on the
        // GameObject shadows a component member of the same name.
        object target = found == null ? null : new object[] { found }.Concat(found.GetComponents<Component>())
            .FirstOrDefault(candidate => candidate.GetType().GetMember(words[1], members).Length > 0);
        // With no object of that name, the first word is taken as a class in the game's assembly
        // and the member is used as a static one, with a null target.
        Type type = target?.GetType() ?? (found == null ? typeof(General).Assembly.GetType(words[0]) : null);
        if (type == null)
            throw new ArgumentException(found == null ? "no object or class named " + words[0] : words[0] + " has no member " + words[1]);
        Use(target, type, words[1], words.Skip(2).ToArray());
    }

    static GameObject Find(GameObject gameObject, string name)
    {
        if (gameObject.name == name)
            return gameObject;
        foreach (Transform child in gameObject.transform)
        {
            GameObject found = Find(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Calls the method with the values, sets the field or property to them, or prints it.
    /// </summary>
    static void Use(object target, Type type, string member, string[] values)
    {
        // Overloads are told apart only by name and parameter count, and each parameter gets
        // exactly one word.
        MethodInfo method = type.GetMethods(members).FirstOrDefault(m => m.Name == member && m.GetParameters().Length == values.Length);
        if (method != null)
        {
            object result = method.Invoke(target, method.GetParameters().Select((p, i) => Value(new[] { values[i] }, p.ParameterType)).ToArray());
            if (method.ReturnType != typeof(void))
                Console.WriteLine(Format(result));
            return;
        }
        // A field wins over a property of the same name.
        FieldInfo field = type.GetField(member, members);
        PropertyInfo property = field == null ? type.GetProperty(member, members) : null;
        if (field == null && property == null)
            throw new MissingMemberException(type.Name, member);
        // Without values the member is printed; with them, for example "Cash text hello world",
        // the words are joined to "hello world" and assigned.
        if (values.Length == 0)
            Console.WriteLine(Format(field != null ? field.GetValue(target) : property.GetValue(target)));
        else if (field != null)
            field.SetValue(target, Value(values, field.FieldType));
        else
            property.SetValue(target, Value(values, property.PropertyType));
    }

    static object Value(string[] values, Type type)
    {
        // A Vector3 takes three words, for example "say CarPlace localPosition 1 2 3"; any further
        // words are ignored.
        if (type == typeof(Vector3))
            return new Vector3(float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]));
        return Convert.ChangeType(string.Join(" ", values), type);
    }

    static string Format(object value)
    {
        // Collections print item by item, recursively; strings and Unity objects such as
        // Transform, which enumerates its children, print as one value.
        if (value is IEnumerable items && !(value is string) && !(value is UnityEngine.Object))
            return string.Join(", ", items.Cast<object>().Select(Format));
        return value?.ToString() ?? "null";
    }

    /// <summary>
    /// The scene's active objects as a tree, each with what it shows.
    /// </summary>
    static void Show(GameObject gameObject, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!gameObject.activeSelf)
            return;
        Console.WriteLine(indent + gameObject.name + string.Concat(gameObject.GetComponents<Component>().Select(Shown)));
        foreach (Transform child in gameObject.transform)
            Show(child.gameObject, indent + "  ");
    }

    static string Shown(Component component) => component switch
    {
        Text text => " \"" + text.text + "\"",
        Image image => " " + image.color,
        Slider slider => " value " + slider.value,
        Renderer renderer => renderer.material == null ? " (no material)" : " " + renderer.material.name + " " + renderer.material.color,
        ParticleSystem particles => " simulation speed " + particles.main.simulationSpeed,
        _ => "",
    };
}
