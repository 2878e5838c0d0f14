// The host's part: starts the first scene, turns typed commands into touches, clicks, keys and button
// presses, runs frames (30 a second) and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "commands: tap X Y | click X Y | swipe X1 Y1 X2 Y2 [S] | pinch D1 D2 | key NAME"
        + " | button OBJECT METHOD [N] | wait S | show | quit";

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>A new game: the scenes registered, main_menu loaded and its first frame run.</summary>
    public static void Start()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirst("main_menu");
        Frames(1);
    }

    /// <summary>Runs one command; false once the game has ended.</summary>
    public static bool Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        try
        {
            switch (word.FirstOrDefault())
            {
                case null: break;
                case "tap":
                    Finger(TouchPhase.Began, Number(1), Number(2));
                    Finger(TouchPhase.Ended, Number(1), Number(2));
                    break;
                case "click":
                    Input.Click(new Vector3(Number(1), Number(2), 0));
                    Frames(1);
                    break;
                case "swipe":
                    Swipe(Number(1), Number(2), Number(3), Number(4), word.Length > 5 ? Number(5) : 0.2f);
                    break;
                case "pinch":
                    Pinch(Number(1), Number(2));
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(word[1]));
                    Frames(1);
                    break;
                case "button":
                    Button(word[1], word[2], word.Skip(3).Select(w => (object)int.Parse(w)).ToArray());
                    Frames(1);
                    break;
                case "wait":
                    Frames((int)Math.Round(Number(1) / Engine.FrameTime));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine(Usage);
        }
        return !Engine.QuitRequested;
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
            Engine.Frame();
    }

    static void Finger(TouchPhase phase, float x, float y)
    {
        Input.Set(new Touch { position = new Vector2(x, y), phase = phase });
        Frames(1);
    }

    /// <summary>One finger: Began, Moved, then Ended at the end point the given seconds later.</summary>
    static void Swipe(float x1, float y1, float x2, float y2, float seconds)
    {
        int steps = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        for (int i = 0; i <= steps; i++)
        {
            float t = (float)i / steps;
            Finger(i == 0 ? TouchPhase.Began : i == steps ? TouchPhase.Ended : TouchPhase.Moved, x1 + (x2 - x1) * t, y1 + (y2 - y1) * t);
        }
    }

    /// <summary>Two fingers about the screen centre: Began d1 apart, Moved until d2 apart over half a second, Ended.</summary>
    static void Pinch(float d1, float d2)
    {
        int steps = (int)Math.Round(0.5f / Engine.FrameTime);
        for (int i = 0; i <= steps + 1; i++)
        {
            float half = (d1 + (d2 - d1) * Math.Min(i, steps) / steps) / 2;
            TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
            Input.Set(new Touch { position = new Vector2(Screen.width / 2f - half, Screen.height / 2f), phase = phase },
                new Touch { position = new Vector2(Screen.width / 2f + half, Screen.height / 2f), phase = phase });
            Frames(1);
        }
    }

    /// <summary>A UI button: calls the method on the behaviour of the named object that has it.</summary>
    static void Button(string objectName, string method, object[] args)
    {
        Type[] types = args.Select(a => a.GetType()).ToArray();
        foreach (MonoBehaviour behaviour in GameObject.Find(objectName)?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            if (behaviour.GetType().GetMethod(method, types) is MethodInfo press)
            {
                try { press.Invoke(behaviour, args); }
                catch (TargetInvocationException e)
                {
                    Engine.Report(e.InnerException, method);
                }
                return;
            }
        Console.WriteLine("no button " + method + " on " + objectName);
    }

    static void Show()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (GameObject go in Engine.Objects)
            Console.WriteLine(string.Join(" ", new[] { go.name, go.transform.position.ToString() }.Concat(go.GetComponents<Component>().Select(Describe).Where(s => s != null))));
        GameManager game = GameManager.instance;
        if (game != null)
            Console.WriteLine("GameManager: health " + game.PlayerHealth + "/" + game.PlayerHealthMaximum + ", hit damage " + game.PlayerHitDamage
                + ", armor " + game.PlayerArmor + ", speed " + game.PlayerSpeed + ", zoom " + game.GetZoom().ToString("0.##") + ", Pause " + game.Pause);
        if (LevelManager.instance != null)
            Console.WriteLine("LevelManager: key " + LevelManager.instance.getHasKey());
        Console.WriteLine();
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text text: return text.enabled ? "text \"" + Regex.Replace(text.text ?? "", @"\s*\n\s*", " ") + "\"" : "text off";
            case Slider slider: return "bar " + slider.value.ToString("0.##");
            case Image image:
                return "image " + ((image.overrideSprite ?? image.sprite)?.name ?? "none") + (image.enabled ? " on" : " off")
                    + (image.color.a < 1 ? " alpha " + image.color.a.ToString("0.##") : "");
            case SpriteRenderer sprite: return "sprite " + sprite.sprite?.name + (sprite.enabled ? "" : " off");
            case Animator animator:
                return "animator" + (animator.enabled ? "" : " off") + (animator.state != null ? " state \"" + animator.state + "\"" : "")
                    + string.Concat(animator.Parameters.Select(p => " " + p.Key + "=" + p.Value));
            case Canvas canvas: return "canvas " + canvas.renderMode;
            case CanvasRenderer panel: return "alpha " + panel.GetAlpha().ToString("0.##");
            case Light light: return light.enabled ? "light on" : "light off";
            case AudioSource sound: return "sound " + (sound.clip?.name ?? "none") + " volume " + sound.volume.ToString("0.##");
            case TrailRenderer trail: return "trail " + trail.material.GetColor("_TintColor");
            default: return null;
        }
    }
}
