// Drives the example with its own commands, as a player would, and reads what the scenes hold.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter output;

    /// <summary>A new game at main_menu; returns what it printed.</summary>
    public static string Start()
    {
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        return output.ToString();
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Program.Run(command);
        return output.GetStringBuilder().ToString(from, output.GetStringBuilder().Length - from);
    }

    public static string Scene { get { return Application.loadedLevelName; } }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
    public static string Shown(string name) { return Get<Text>(name).text; }

    public static float Flat(Vector3 a, float x, float z) { return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(x, z)); }

    /// <summary>Calls a member of the game's own code that a player can't reach alone.</summary>
    public static object Call(object target, string member, params object[] args)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            if (t.GetMethod(member, all) is MethodInfo method)
                return method.Invoke(target, args);
            if (t.GetField(member, all) is FieldInfo field)
            {
                if (args.Length > 0)
                    field.SetValue(target, args[0]);
                return field.GetValue(target);
            }
        }
        throw new MissingMemberException(member);
    }

    /// <summary>On the map the camera is centred on the Player: taps the screen point over (x, z).</summary>
    public static string Tap(float x, float z)
    {
        Camera camera = Camera.main;
        float pixels = Screen.height / 2f / camera.orthographicSize;
        Vector3 centre = camera.transform.position;
        return Do("tap " + (400 + (x - centre.x) * pixels) + " " + (240 + (z - centre.z) * pixels));
    }

    /// <summary>Taps (x, z) and waits while the Player walks there.</summary>
    public static string Walk(float x, float z)
    {
        string scene = Scene, seen = Tap(x, z);
        for (int i = 0; i < 60 && Scene == scene && LevelManager.instance.isPlayerMoving(); i++)
            seen += Do("wait 0.1");
        return seen;
    }

    /// <summary>A new game, loading the level from the menu.</summary>
    public static string Level(int n)
    {
        Start();
        return Do("button MainMenu ToLevel" + n);
    }

    /// <summary>A new game from the menu to the level, then to the enemy until its fight begins.</summary>
    public static string Fight(int level) { return Level(level) + Approach(); }

    /// <summary>Round the Wall's north end and at the enemy until its fight begins.</summary>
    public static string Approach()
    {
        string seen = Walk(-10, 8) + Walk(-26, 8);
        for (int i = 0; i < 20 && Scene.StartsWith("level"); i++)
        {
            Vector3 enemy = At("Enemy");
            seen += Tap(enemy.x, enemy.z) + Do("wait 0.3");
        }
        return seen + Do("wait 0.1");
    }

    // A defend swipe that parries each attack (atc 1 to 9), and an attack swipe from each zone (1 to 9) in the
    // direction that zone takes.
    static readonly string[] parries = { "", "100 30 100 180", "100 30 100 180", "100 150 100 300", "100 260 100 410",
        "100 420 250 420", "300 420 450 420", "700 260 700 410", "700 150 700 300", "700 30 700 180" };
    public static readonly string[] strikes = { "", "100 30 200 130", "100 180 250 180", "100 300 250 300", "100 450 200 350",
        "400 450 400 300", "700 450 600 350", "700 300 550 300", "700 180 550 180", "700 30 600 130" };

    public static int Pose(string name) { return Get<Animator>("Enemy").GetInteger(name); }
    public static string Parry() { return Do("swipe " + parries[Pose("atc")]); }

    /// <summary>A strike where the enemy's guard is not.</summary>
    public static string Strike() { return Do("swipe " + strikes[Pose("def") == 1 ? 9 : 1]); }

    /// <summary>Starts the duel with a tap, then parries and strikes until it ends.</summary>
    public static string Win()
    {
        string scene = Scene, seen = Do("tap 400 240");
        for (int i = 0; i < 100 && Scene == scene; i++)
        {
            seen += Do("wait 0.1");
            string phase = Scene == scene ? Shown("Phase") : "";
            seen += phase == "Defend!" ? Parry() : phase == "Attack!" ? Strike() : "";
        }
        return seen;
    }
}
