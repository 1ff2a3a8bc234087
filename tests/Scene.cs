using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game on a fresh main scene, as the Player builds it, with an empty save.
/// </summary>
public abstract class Scene
{
    protected GameManager gm;

    /// <summary>
    /// A later launch (Home) unless first is set; the save gets the given keys ("key" or "key=n").
    /// </summary>
    protected void Start(bool first = false, params string[] keys)
    {
        PlayerPrefs.DeleteAll();
        if (!first)
        {
            PlayerPrefs.SetInt("Teach", 0);
            PlayerPrefs.SetInt("Ball0", 0);
        }
        foreach (string key in keys)
        {
            string[] kv = key.Split('=');
            PlayerPrefs.SetInt(kv[0], kv.Length > 1 ? int.Parse(kv[1]) : 0);
        }
        gm = MainScene.Build();
        Engine.Frame(Program.Step);
    }

    /// <summary>
    /// Runs Player commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] lines)
    {
        return Printed(() =>
        {
            foreach (string line in lines)
            {
                Program.Run(line);
            }
        });
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The text of a visible label of the screen.
    /// </summary>
    protected string Label(GameManager.SceneName s, string name)
    {
        return gm.Scenes[(int)s].GetComponentsInChildren<UnityEngine.UI.Text>().First(t => t.name == name).text;
    }

    protected T Screen<T>(GameManager.SceneName s) where T : SceneCtrl
    {
        return (T)gm.Scenes[(int)s];
    }

    protected bool Open(GameManager.SceneName s)
    {
        return gm.Scenes[(int)s].gameObject.activeSelf;
    }
}
