using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the main scene, loads the saved preferences, runs frames of 1/30 s and takes
/// one command a line from standard input; saves and ends at the end of input or on quit.
/// </summary>
public static class Program
{
    public const float Step = 1f / 30;
    static bool quit;

    public static int Main()
    {
        PlayerPrefs.Load(Path.Combine(Application.persistentDataPath, "prefs.txt"));
        Application.quitting += () => quit = true;
        MainScene.Build();
        Engine.Frame(Step);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// Runs one command line: tap, touch, drag, key escape, wait, send, hit, show.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = Regex.Replace(line, "(^|\\s)#.*", "").Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        switch (w[0])
        {
            case "tap":
                Tap(w);
                Engine.Frame(Step);
                break;
            case "touch":
                Engine.Frame(Step, true);
                Engine.Frame(Step, false, true);
                break;
            case "drag":
                Engine.Frame(Step, true);
                RectTransform content = UnityEngine.Object.FindObjectOfType<ScrollRect>().content;
                content.anchoredPosition += new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), 0);
                Engine.Frame(Step, false, true);
                break;
            case "key":
                Engine.Frame(Step, false, false, w[1] == "escape");
                break;
            case "wait":
                for (int i = 0; i < Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Step) && !quit; i++)
                {
                    Engine.Frame(Step);
                }
                break;
            case "send":
                GameObject.Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : "");
                Engine.Frame(Step);
                break;
            case "hit":
                Hit(w[1]);
                Engine.Frame(Step);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// Calls a public method of the n-th component of a class (#n counts from 0), active ones first,
    /// and prints what it returns. Only what a button or a look can reach: instance methods, getters,
    /// and a toggle's isOn (a click); no setter or static method that would change the save.
    /// </summary>
    static void Tap(string[] w)
    {
        string[] target = w[1].Split('#');
        Component c = UnityEngine.Object.FindObjectsOfType<Component>(true).Where(x => x.GetType().Name == target[0])
            .OrderBy(x => !x.gameObject.activeInHierarchy).ElementAt(target.Length > 1 ? int.Parse(target[1]) : 0);
        MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == w[2] && x.GetParameters().Length == (w.Length > 3 ? 1 : 0)
            && (x.Name.StartsWith("get_") || !x.IsStatic && (!x.IsSpecialName || c is Toggle))) ?? throw new MissingMethodException(w[1], w[2]);
        object[] args = m.GetParameters().Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, w[3], true)
            : Convert.ChangeType(w[3], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = m.Invoke(m.IsStatic ? null : c, args);
        if (m.ReturnType != typeof(void))
        {
            Console.WriteLine(result);
        }
    }

    /// <summary>
    /// The ball meets the active object of that name, as the physics engine would report it: a
    /// trigger is passed through, any other collider is struck.
    /// </summary>
    static void Hit(string name)
    {
        GameObject other = GameObject.Find(name);
        Collider c = (other == null ? null : other.GetComponent<Collider>()) ?? throw new ArgumentException("the ball can meet no active " + name);
        GameObject ball = UnityEngine.Object.FindObjectOfType<BallCtrl>().gameObject;
        if (c.isTrigger)
        {
            ball.SendMessage("OnTriggerEnter", c);
        }
        else
        {
            ball.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
        }
    }

    /// <summary>
    /// Prints each open screen, its shown parts and the text of its visible labels.
    /// </summary>
    static void Show()
    {
        foreach (SceneCtrl s in UnityEngine.Object.FindObjectsOfType<SceneCtrl>())
        {
            Console.WriteLine("[" + s.name + "] shown: " + string.Join(", ", s.GetComponentsInChildren<Transform>()
                .Where(t => t.parent == s.transform && t.GetComponent<Text>() == null).Select(t => t.name)));
            foreach (var label in s.GetComponentsInChildren<Text>().Where(t => t.text != "" && t.color.a > 0)
                .GroupBy(t => t.name + ": " + t.text.Replace("\n", " ")))
            {
                Console.WriteLine("  " + label.Key + (label.Count() > 1 ? " (x" + label.Count() + ")" : ""));
            }
            foreach (InputField f in s.GetComponentsInChildren<InputField>())
            {
                Console.WriteLine("  " + f.name + ": " + f.text);
            }
        }
    }
}
