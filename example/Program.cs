using System;
using System.IO;

/// <summary>
/// Runs the game on the stand-in host: the menu first, then the commands read from standard input.
/// PlayerPrefs are kept in the file given as the first argument, else in the user's data folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TableFootball", "prefs.json");
        Host.Start(prefs);
        Host.Run(Console.In);
        UnityEngine.PlayerPrefs.Save();
        Console.WriteLine("Input ended; " + UnityEngine.Engine.errors.Count + " script exceptions.");
    }
}
