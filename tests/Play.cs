using System;
using System.Collections.Generic;
using System.Globalization;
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

    public GameManager Game { get { return GameManager.Instance; } }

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

    /// <summary>
    /// Stops the waves and takes the monsters out, so that a case plays alone.
    /// </summary>
    public void Quiet()
    {
        Game.StopAllCoroutines();
        foreach (GameObject monster in Game.m_MonsterList.ToArray())
            monster.SetActive(false);
        Game.m_MonsterList.Clear();
    }

    /// <summary>
    /// A monster from its pool, spawned as the waves do, then held still at a place.
    /// </summary>
    public T Spawn<T>(Vector3 At) where T : Enemy
    {
        T enemy = ObjectPool.Instance.GetGameObject<T>().GetComponent<T>();
        enemy.Init(Direction.LEFT);
        Hold(enemy, At);
        return enemy;
    }

    /// <summary>
    /// A monster reaches the hero, and the run ends.
    /// </summary>
    public void Die()
    {
        Quiet();
        Spawn<Ghost_b>(Game.m_Player.transform.position);
        Do("wait 0.1");
    }

    public static void Hold(Enemy Enemy, Vector3 At)
    {
        Enemy.transform.position = At;
        if (Enemy._rigidbody2D != null)
        {
            Enemy._rigidbody2D.gravityScale = 0;
            Enemy._rigidbody2D.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// What a weapon does to a monster it reaches.
    /// </summary>
    public static void Hit(Enemy Enemy)
    {
        Collider2D col = Enemy.GetComponent<Collider2D>();
        Enemy.DieProcess(ref col, 1);
    }

    public void KillAll()
    {
        foreach (GameObject monster in Game.m_MonsterList.ToArray())
        {
            if (monster.GetComponent<Enemy>().m_Alive)
                Hit(monster.GetComponent<Enemy>());
        }
    }

    /// <summary>
    /// The one-shot sounds played so far, by name.
    /// </summary>
    public List<string> Sounds()
    {
        List<string> names = new List<string>();
        AudioListener listener = (AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener));
        if (listener.GetComponent<AudioSource>() != null)
        {
            foreach (AudioClip clip in listener.GetComponent<AudioSource>().oneShots)
                names.Add(clip.name);
        }
        return names;
    }

    /// <summary>
    /// Runs a case on a machine of another language.
    /// </summary>
    public static void OnMachine(string Culture, Action Case)
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo(Culture);
            Case();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    public static void Frames(float Seconds, Action Each)
    {
        Until(() => false, Seconds, Each);
    }

    /// <summary>
    /// Runs frames until Done holds or the time is up, doing Each before every frame.
    /// </summary>
    public static void Until(Func<bool> Done, float Seconds, Action Each)
    {
        for (int i = 0; i < Seconds * 60 && !Done(); i++)
        {
            Each();
            Engine.Step();
        }
    }

    public void Dispose()
    {
        System.Console.SetOut(m_Console);
        File.Delete(Prefs);
    }
}
