// The start: builds scene 0, then turns each line of standard input into a press, touch, contact or time.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Prints the first screen, then one screen per accepted line until standard input ends; a
    /// rejected line prints only the unknown message and runs no frame.
    /// </summary>
    public static void Main()
    {
        Load();
        Console.Write(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.Write(Act(line) ? Screen() : $"unknown: {line}\n");
        }
    }

    public static void Load()
    {
        // The builder must be registered first, because LoadScene only records the index; the
        // Frame below then builds the scene, calls every Start and runs one frame.
        Engine.scenes[0] = BuildScene;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // Runs the action and a frame; false for an unknown line.
    public static bool Act(string line)
    {
        // Looked up on every call because each load clears Engine.objects and builds a new bird,
        // so a kept reference would point at the old one.
        var player = GameObject.Find("bird").GetComponent<Player>();
        // With no space IndexOf gives -1, so the argument is the whole line: "hit coin 1" gives
        // "coin 1", while "tap" gives "tap".
        var argument = line[(line.IndexOf(' ') + 1)..];
        switch (line.Split(' ')[0])
        {
            case "start": player.start_play(); break;
            case "pause": player.pause_icon(); break;
            case "sound": player.sound_icons(); break;
            case "tap": Input.touches.Add(new Touch(TouchPhase.Ended)); break;
            // Find sees only active objects, so a name that is unknown or deactivated fails the
            // guard and falls to default.
            case "hit" when GameObject.Find(argument) is GameObject other: Engine.contacts.Add((player.gameObject, other)); break;
            // A negative or unparsable time fails the guard; "wait 1" runs Round(1 / 0.02) = 50
            // frames here and 51 with the one below, while "wait 0" runs only that one.
            case "wait" when float.TryParse(argument, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0:
                Enumerable.Range(0, (int)Math.Round(seconds / Engine.frameTime)).ToList().ForEach(frame => Engine.Frame());
                break;
            default: return false;
        }
        // Every accepted action gets this frame, so contacts queued by hit are delivered and an
        // added touch is seen by Update before Frame clears it.
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// Lists active objects in creation order with world position to two places, followed by
    /// whatever Describe gives for each of their components.
    /// </summary>
    static string Screen() => $"time {Time.time:0.00}\n" + string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o =>
        $"  {o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00}){string.Concat(o.components.Select(Describe))}\n"));

    static string Describe(Component part) => part switch
    {
        SpriteRenderer renderer => $" {renderer.sprite.name} {renderer.color}",
        Text text => $" \"{text.text}\" {text.color}",
        Image image => $" {image.sprite.name}",
        AudioSource source => $" {source.playing?.name ?? "silent"} {source.volume}",
        _ => ""
    };

    /// <summary>
    /// A tag gives the object a Collider2D, so only tagged objects hand a collider to
    /// OnTriggerEnter2D; untagged ones hand null.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, string tag = null, GameObject parent = null, Sprite sprite = null)
    {
        var made = new GameObject(name) { tag = tag };
        // The parent is set first so x and y are local: branch 1 at (0, 3) under obstacle 1 at x
        // 12 sits at world (12, 3).
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new(x, y, 0);
        if (tag != null)
        {
            made.AddComponent<Collider2D>();
        }
        if (sprite != null)
        {
            made.AddComponent<SpriteRenderer>().sprite = sprite;
        }
        return made;
    }

    // Scene 0; art and sounds are named blank placeholders.
    static void BuildScene()
    {
        Make("Main Camera").AddComponent<CameraShake>();
        var bird = Make("bird", 0, 0, "Player", null, new Sprite("bird"));
        bird.AddComponent<Rigidbody2D>();
        var player = bird.AddComponent<Player>();
        player.bg = bird.AddComponent<AudioSource>();
        player.bird_sound = bird.AddComponent<AudioSource>();
        player.bird_sou = new[] { new AudioClip("tweet"), new AudioClip("squawk") };
        player.sound_sprite = new[] { new Sprite("sound on"), new Sprite("sound off") };
        player.sound_icon = Make("sound button").AddComponent<Button>();
        player.sound_icon.gameObject.AddComponent<Image>().sprite = player.sound_sprite[0];
        player.score_text = Make("score").AddComponent<Text>();
        player.hi_scor_text = Make("best score").AddComponent<Text>();
        player.canv = Make("start canvas");
        var branches = Enumerable.Range(1, 14).Select(n => new Sprite("an" + n)).ToArray();
        var first = Make("obstacle 1", 12);
        var second = Make("obstacle 2", 24);
        var coinGroup = Make("coins", 18);
        foreach (var scrolling in new[] { first, second, coinGroup })
        {
            // Gravity scale 0 zeroes the gravity term in Frame, so these three move only by the
            // velocity they are given.
            scrolling.AddComponent<Rigidbody2D>().gravityScale = 0;
        }
        first.AddComponent<Obstacle_new>().branches = branches;
        second.AddComponent<Obstacle_new>().branches = branches;
        Make("branch 1", 0, 3, "obstacles", first, branches[0]).AddComponent<Obs_one>();
        Make("branch 2", 0, -3, "obstacles", first, branches[1]).AddComponent<Obs_two>();
        Make("branch 3", 0, 3, "obstacles", second, branches[2]).AddComponent<Obs_three>();
        Make("branch 4", 0, -3, "obstacles", second, branches[3]).AddComponent<Obs_four>();
        coinGroup.AddComponent<coins>();
        for (var n = 1; n <= 3; n++)
        {
            Make("coin " + n, n - 2, 0, "coin", coinGroup);
        }
    }
}
