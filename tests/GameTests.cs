/*
 * xUnit tests that play scene 0 through Program.Act and Engine.Frame and check the bird, branches,
 * coins, camera shake, best score and sound button. The constructor points PlayerPrefs at a new
 * temporary file and reloads the scene, so a best score saved by one test is not read by another.
 * Time.time keeps running across these loads. Helpers look objects up by name on every use because
 * each load replaces them.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that no two tests run at once.
public class GameTests
{
    static Player Bird => GameObject.Find("bird").GetComponent<Player>();
    static Transform At(string name) => GameObject.Find(name).transform;
    static SpriteRenderer Renderer(string name) => GameObject.Find(name).GetComponent<SpriteRenderer>();
    static (float, bool, string) Shown() => (Time.timeScale, Bird.canv.activeSelf, Bird.score_text.text);
    /// <summary>
    /// Fails the test as soon as Act rejects any one of the lines.
    /// </summary>
    static void Run(params string[] lines) => Assert.All(lines, line => Assert.True(Program.Act(line)));

    public GameTests()
    {
        PlayerPrefs.path = Directory.CreateTempSubdirectory() + "/prefs";
        Program.Load();
    }

    [Fact]
    public void StartScreen()
    {
        // Before start: time scale 0, start canvas shown and a single-space score text.
        Assert.Equal((0f, true, " "), Shown());
        Run("start");
        Assert.Equal((1f, false, "0"), Shown());
    }

    [Fact]
    public void Pause()
    {
        Run("start", "pause");
        var bird = At("bird").position;
        // With time scale 0 each frame's step is 0, so neither Time.time nor the bird moves while
        // waiting.
        Run("wait 1");
        Assert.Equal(((0f, true, " "), bird), (Shown(), At("bird").position));
    }

    [Fact]
    public void Flap()
    {
        Run("tap", "start");
        Assert.True(Bird.rb.velocity.y < 0);
        Run("wait 0.3", "tap");
        // Physics runs before Update in Frame, so the flap velocity set on the Ended touch is read
        // back unchanged.
        Assert.Equal(3.2f, Bird.rb.velocity.y, 3);
        Input.touches.Add(new Touch(TouchPhase.Began));
        Engine.Frame();
        // A Began touch does not flap: the next frame's gravity takes 9.81 × 0.02 ≈ 0.196 off,
        // leaving about 3.0.
        Assert.True(Bird.rb.velocity.y < 3.1f);
    }

    [Fact]
    public void Branches()
    {
        Run("start");
        foreach (var name in new[] { "branch 1", "branch 2", "branch 3", "branch 4" })
        {
            (Player.score, CameraShake.shake) = (7, true);
            Renderer(name).sprite = new Sprite("an9");
            Run("hit " + name);
            Assert.False(CameraShake.shake);
            Renderer(name).sprite = new Sprite("an2");
            Engine.contacts.Add((GameObject.Find("coin 1"), GameObject.Find(name)));
            Run("hit " + name);
            Assert.Equal((4, true), (Player.score, CameraShake.shake));
        }
        Player.score = 2;
        Run("hit branch 4");
        // From 2 the score stops at 0 rather than going negative.
        Assert.Equal((0, "0"), (Player.score, Bird.score_text.text));
    }

    [Fact]
    public void Shake()
    {
        Run("start", "hit branch 2", "wait 0.4");
        Assert.Equal(Mathf.PingPong(Time.time * 15, 2.5f), At("Main Camera").position.x, 3);
        Assert.Equal((Color.red, Color.red, Bird.bird_sou[1]), (Renderer("bird").color, Bird.score_text.color, Bird.bird_sound.playing));
        Bird.bird_sound.playing = null;
        Run("wait 0.2");
        Assert.Null(Bird.bird_sound.playing);
        Assert.Equal(Mathf.PingPong(Time.time * 1.2f, 2.5f), At("Main Camera").position.x, 3);
        Assert.Equal((Color.white, Color.black), (Renderer("bird").color, Bird.score_text.color));
    }

    [Fact]
    public void Obstacles()
    {
        Run("start", "wait 1");
        var obstacle = At("obstacle 1");
        // One frame for start and 51 for "wait 1" make 52 × 0.02 = 1.04 s at 6 units per second.
        Assert.Equal(12 - 6 * 1.04f, obstacle.position.x, 3);
        obstacle.position = new(-12, 0, 0);
        Renderer("branch 1").sprite = Renderer("branch 2").sprite = null;
        Run("wait 0");
        // Once past the left edge, the next frame puts the obstacle back at 12 with a height
        // within ±4.5 and branch sprites from its array.
        Assert.Equal(12, obstacle.position.x);
        Assert.InRange(obstacle.position.y, -4.5f, 4.5f);
        var branches = obstacle.GetComponent<Obstacle_new>().branches;
        Assert.Contains(Renderer("branch 1").sprite, branches);
        Assert.Contains(Renderer("branch 2").sprite, branches);
    }

    [Fact]
    public void Coins()
    {
        Run("start", "hit coin 1");
        Assert.Equal((1, Bird.bird_sou[0]), (Player.score, Bird.bird_sound.playing));
        // A collected coin is inactive, so Find misses it and Act reports the line as unknown.
        Assert.False(Program.Act("hit coin 1"));
        var coins = At("coins");
        Run("wait 1");
        // Start, the hit and "wait 1" give 53 frames, which is 1.06 s at 4 units per second.
        Assert.Equal(18 - 4 * 1.06f, coins.position.x, 3);
        coins.position = new(-12, 0, 0);
        Run("wait 0");
        Assert.Equal(12, coins.position.x);
        Run("hit coin 1");
    }

    [Fact]
    public void BestScore()
    {
        Run("start");
        Player.score = 9;
        Run("hit branch 1");
        Player.score = 4;
        Run("hit branch 1");
        // Setting the path again rereads the file, so the 9 seen here was saved and the later,
        // lower 4 did not replace it.
        PlayerPrefs.path = PlayerPrefs.path;
        Program.Load();
        Assert.Equal("9", Bird.hi_scor_text.text);
    }

    [Fact]
    public void Restart()
    {
        foreach (var y in new[] { -7.5f, 7.5f })
        {
            Run("start");
            Player.score = 3;
            At("bird").position = new(0, y, 0);
            Engine.Frame();
            Assert.Equal((0, 0f, true), (Player.score, Time.timeScale, Bird.canv.activeSelf));
        }
    }

    [Fact]
    public void Sound()
    {
        var player = Bird;
        Run("sound");
        var muted = (player.sound_icon.image.sprite, player.bg.volume, player.bird_sound.volume);
        Run("sound");
        Assert.Equal(((player.sound_sprite[1], 0f, 0f), (player.sound_sprite[0], 0.7f, 1f)), (muted, (player.sound_icon.image.sprite, player.bg.volume, player.bird_sound.volume)));
    }
}
