using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Log console for testing: keeps every line of the log from its creation on, and ConsoleToggle
/// shows (writes out) or hides them. While shown, each new line is written as it is logged.
/// </summary>
public class Console : MonoSingleton<Console>
{
    List<string> m_Lines = new List<string>();
    public bool m_bShow;

    public override void OnInitialize()
    {
        Application.logMessageReceived += HandleLog;
        DontDestroyOnLoad(this.gameObject);
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        m_Lines.Add(logString);
        if (m_bShow)
            System.Console.WriteLine("console: " + logString);
    }

    public void ConsoleToggle()
    {
        m_bShow = !m_bShow;
        if (m_bShow)
        {
            foreach (string line in m_Lines)
                System.Console.WriteLine("console: " + line);
        }
    }
}
