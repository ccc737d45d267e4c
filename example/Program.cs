// The start, doing the host's part: builds scene 0 in code, registers and loads it, then turns each line of
// standard input into a button press, a touch, a trigger contact or time, runs a frame and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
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
        SceneManager.scenes[0] = BuildScene;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    // Does what the line asks, then runs a frame; a line it doesn't know does nothing and gives false.
    public static bool Act(string line)
    {
        var player = GameObject.Find("bird").GetComponent<Player>();
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "start": player.start_play(); break;
            case "pause": player.pause_icon(); break;
            case "sound": player.sound_icons(); break;
            case "tap": Input.touches.Add(new Touch(TouchPhase.Ended)); break;
            case "hit" when GameObject.Find(argument) is GameObject other: Engine.contacts.Add((player.gameObject, other)); break;
            case "wait" when float.TryParse(argument, CultureInfo.InvariantCulture, out var seconds):
                for (var frame = 0; frame < Math.Round(seconds / Engine.frameTime); frame++)
                {
                    Engine.Frame();
                }
                break;
            default: return false;
        }
        Engine.Frame();
        return true;
    }

    // The game time, then each object shown, with its position and what it shows.
    static string Screen() => $"time {Time.time:0.00}\n" + string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o =>
        $"  {o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00}){string.Concat(o.components.Select(Describe))}\n"));

    static string Describe(Component part) => part switch
    {
        SpriteRenderer renderer => $" {renderer.sprite.name} {renderer.color}",
        Text text => $" \"{text.text}\" {text.color}",
        Image image => $" {image.sprite.name}",
        AudioSource source => $" plays {source.playing?.name ?? "nothing"} at volume {source.volume}",
        _ => ""
    };

    static GameObject Make(string name, float x = 0, float y = 0, string tag = null, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    // Scene 0: art and sounds are blank placeholders with names.
    static void BuildScene()
    {
        Make("Main Camera").AddComponent<Exampleclass>();
        var bird = Make("bird", 0, 0, "Player");
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<Collider2D>();
        bird.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "bird" };
        var player = bird.AddComponent<Player>();
        player.bg = bird.AddComponent<AudioSource>();
        player.bird_sound = bird.AddComponent<AudioSource>();
        player.bird_sou = new[] { new AudioClip { name = "tweet" }, new AudioClip { name = "squawk" } };
        player.sound_sprite = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
        var soundButton = Make("sound button");
        soundButton.AddComponent<Image>().sprite = player.sound_sprite[0];
        player.sound_icon = soundButton.AddComponent<Button>();
        player.score_text = Make("score").AddComponent<Text>();
        player.hi_scor_text = Make("best score").AddComponent<Text>();
        player.canv = Make("start canvas");
        var branches = Enumerable.Range(1, 14).Select(n => new Sprite { name = "an" + n }).ToArray();
        var first = Scrolling("obstacle 1", 12);
        var second = Scrolling("obstacle 2", 24);
        first.AddComponent<Obstacle_new>().branches = branches;
        second.AddComponent<Obstacle_new>().branches = branches;
        Branch(1, first, 3).AddComponent<Obs_one>();
        Branch(2, first, -3).AddComponent<Obs_two>();
        Branch(3, second, 3).AddComponent<Obs_three>();
        Branch(4, second, -3).AddComponent<Obs_four>();
        var coinGroup = Scrolling("coins", 18);
        coinGroup.AddComponent<coins>();
        for (var n = 1; n <= 3; n++)
        {
            Make("coin " + n, n - 2, 0, "coin", coinGroup).AddComponent<Collider2D>();
        }

        GameObject Scrolling(string name, float x)
        {
            var scrolling = Make(name, x);
            scrolling.AddComponent<Rigidbody2D>().gravityScale = 0;
            return scrolling;
        }

        GameObject Branch(int number, GameObject obstacle, float y)
        {
            var branch = Make("branch " + number, 0, y, "obstacles", obstacle);
            branch.AddComponent<Collider2D>();
            branch.AddComponent<SpriteRenderer>().sprite = branches[number - 1];
            return branch;
        }
    }
}
