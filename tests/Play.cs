using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start as a player would: a fresh game on its own prefs file, then host events. What
/// the program prints is kept in Output.
/// </summary>
public class Play : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    readonly StringWriter m_Output = new StringWriter();
    readonly TextWriter m_Console = System.Console.Out;

    public Play()
    {
        System.Console.SetOut(m_Output);
    }

    public string Output { get { return m_Output.ToString(); } }

    /// <summary>
    /// Starts the program anew on the same prefs file and plays the events.
    /// </summary>
    public void Start(string Events = "", int Seed = 1)
    {
        Program.Start(Prefs, Seed);
        Do(Events);
    }

    public void Do(string Events)
    {
        foreach (string line in Events.Split('\n'))
            Program.Do(line);
    }

    /// <summary>
    /// Quits as the host does: the prefs are written.
    /// </summary>
    public void Quit()
    {
        PlayerPrefs.Save();
    }

    public void Dispose()
    {
        System.Console.SetOut(m_Console);
        File.Delete(Prefs);
    }
}
