using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Plays the game through the example, as the player types it, with PlayerPrefs of the test's own.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected string Launch(string version = "1.0") => Capture(() => Player.Launch(version, prefs));

    protected string Do(params string[] commands) => Capture(() =>
    {
        foreach (string command in commands)
            Player.Command(command);
    });

    /// <summary>
    /// The last line the command printed.
    /// </summary>
    protected string Ask(string command) => Do(command).TrimEnd().Split('\n').Last();

    /// <summary>
    /// What show prints for the first active object of that name: its line and its children's.
    /// </summary>
    protected string Shown(string name)
    {
        string[] lines = Do("show").Split('\n');
        int at = Array.FindIndex(lines, line => line.TrimStart() == name || line.TrimStart().StartsWith(name + " "));
        Assert.True(at >= 0, name + " is not shown");
        int indent = lines[at].Length - lines[at].TrimStart().Length;
        return string.Join("\n", lines.Skip(at).TakeWhile((line, i) => i == 0 || line.Length - line.TrimStart().Length > indent)).TrimStart();
    }

    static string Capture(Action play)
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public void Dispose() => File.Delete(prefs);
}
