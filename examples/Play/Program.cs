using System;
using System.IO;
using System.Linq;

/// <summary>
/// The start: loads scene 0, as the engine would, then runs the commands in the files named, or
/// from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Boot();
        UnityEngine.EngineHost.Frame();
        var lines = args.Length > 0 ? args.SelectMany(File.ReadLines) : ReadInput();
        foreach (string line in lines) Commands.Execute(line);
    }

    static System.Collections.Generic.IEnumerable<string> ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null) yield return line;
    }
}
