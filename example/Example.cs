// The program's start. It does the engine's part, which no Unity does here: it builds each level's
// objects in code when the engine stand-in loads that level (scenes are not written; sprites,
// sounds and animations are blank placeholders), runs the frame loop, and plays level 1 as a
// player and the physics would, printing what happens.
using System;
using System.Linq;
using UnityEngine;

static class Example
{
    /// <summary>
    /// Runs one session: the menu, a tap on level 1, one drawn line, falling balls, three hits on
    /// the Target, then the wait for level 2.
    /// </summary>
    static void Main()
    {
        // A level's index is its place here: Menu 0, "1" 1, "2" 2; Build derives each level's next
        // level from it.
        Application.levelNames = new[] { "Menu", "1", "2" };
        Application.onLevelLoad = Build;
        Application.LoadLevel("Menu");
        Run(0.5f);
        Report();

        Console.WriteLine("> Tap level 1");
        var button = GameObject.Find("1");
        // Nothing picks objects by pointer here, so press and release go to the button's scripts
        // as messages.
        button.SendMessage("OnMouseDown");
        button.SendMessage("OnMouseUp");
        RunUntil("1");
        Report();

        Console.WriteLine("> Draw a line");
        // Screen pixels: with the default 1280×720 screen and the camera's orthographic size 5,
        // one pixel is 10/720 ≈ 0.0139 world units, so (400, 500) maps to about (-3.33, 1.94) and
        // (800, 300) to about (2.22, -0.83).
        Input.mousePosition = new Vector3(400f, 500f, 0f);
        Input.mouseButtonHeld = true;
        Run(0.1f);
        Input.mousePosition = new Vector3(800f, 300f, 0f);
        Run(0.1f);
        Input.mouseButtonHeld = false;
        Run(0.02f);
        var line = GameObject.Find("Collider");
        Console.WriteLine($"Line collider at ({line.transform.position.x:0.00}, {line.transform.position.y:0.00}), " +
            $"length {line.GetComponent<BoxCollider2D>().size.x:0.00}, angle {line.transform.rotation.eulerAngles.z:0.0}");

        Console.WriteLine("> Let balls fall");
        // CreationBalls drops about one ball a second, so a few are found; the inactive template
        // ball is not.
        Run(3.5f);
        var balls = GameObject.FindGameObjectsWithTag("Ball");
        Console.WriteLine($"Balls in the scene: {balls.Length}");

        Console.WriteLine("> Three balls roll down the line into the Target");
        var target = GameObject.Find("Target");
        foreach (var ball in balls.Take(3))
        {
            // Nothing detects collisions, so each hit goes to both sides by hand.
            target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
            ball.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target });
        }
        Console.WriteLine($"Score: {target.GetComponent<TargetController>().score}, " +
            $"balls left: {GameObject.FindGameObjectsWithTag("Ball").Length}");
        RunUntil("2");
        Report();
    }

    static void Run(float seconds)
    {
        // Fixed 0.02 s frames: 0.5 s is about 25; float accumulation of t may make it one more.
        for (float t = 0f; t < seconds; t += 0.02f)
            Application.RunFrame(0.02f);
    }

    static void RunUntil(string level)
    {
        // Capped at 1000 frames so a level that never loads ends the wait instead of hanging.
        for (int frame = 0; frame < 1000 && Application.loadedLevelName != level; frame++)
            Application.RunFrame(0.02f);
    }

    /// <summary>
    /// A level counts as unlocked when its int is 1; a missing key reads 0.
    /// </summary>
    static void Report() => Console.WriteLine($"Level loaded: {Application.loadedLevelName}; unlocked: " +
        string.Join(", ", Application.levelNames.Where(name => PlayerPrefs.GetInt(name) == 1)));

    static GameObject Make(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static void Build(string level)
    {
        Console.WriteLine($"[engine] building level {level}");
        var curtain = new GameObject("Curtain").AddComponent<Animation>();
        if (level == "Menu")
        {
            // The object is inactive while the ids are set: AddComponent on an active object would
            // run Awake at once, before the ids exist, whereas SetActive(true) runs it afterwards.
            var ads = new GameObject("AdHelper");
            ads.SetActive(false);
            var helper = ads.AddComponent<AdHelper>();
            helper.androidBannerID = "example-banner";
            helper.androidInterstitialID = "example-interstitial";
            helper.androidRewardID = "example-reward";
            helper.androidNativeAdID = "example-native";
            ads.SetActive(true);
            foreach (var name in new[] { "1", "2" })
            {
                var button = Make(name).AddComponent<LevelButton>();
                button.nameLevel = name;
                button.curtain = curtain;
            }
            Make("SoundButton").AddComponent<SoundButton>();
            return;
        }
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        var drawing = Make("DrawingTouch").AddComponent<DrawingTouch>();
        drawing.emptyPos = new GameObject("EmptyPos").transform;
        drawing.lineMaterial = new Material();

        var ball = Make("Ball");
        ball.tag = "Ball";
        ball.AddComponent<BallController>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        // A template only: inactive, it is skipped by Find, by tag searches and by the frame loop,
        // and CreationBalls copies it.
        ball.SetActive(false);
        var spawner = new GameObject("CreationBalls").AddComponent<CreationBalls>();
        spawner.ball = ball;
        spawner.transform.position = new Vector3(-3f, 4f, 0f);

        var target = Make("Target").AddComponent<TargetController>();
        target.rhombus = Make("Rhombus");
        target.rhombus.AddComponent<Animation>();
        target.curtain = curtain;
        // For level "1" (index 1) this is "2"; for "2" (index 2) there is no index 3, so the
        // Target leads back to "Menu".
        target.nameNextLevel = Application.levelNames.ElementAtOrDefault(Application.loadedLevel + 1) ?? "Menu";

        var pause = Make("PauseButton");
        pause.AddComponent<CircleCollider2D>();
        var pauseButton = pause.AddComponent<PauseButton>();
        var playButton = Make("SmallPlayButton").AddComponent<SmallPlayButton>();
        var restart = Make("RestartButton");
        restart.AddComponent<RestartButton>().curtain = curtain;
        var menu = Make("MenuButton");
        menu.AddComponent<MenuButton>().curtain = curtain;
        var blackLine = Make("BlackLine");
        pauseButton.restartButton = playButton.restartButton = restart;
        pauseButton.menuButton = playButton.menuButton = menu;
        pauseButton.blackLine = playButton.blackLine = blackLine;
        pauseButton.smallPlayButton = playButton.gameObject;
        playButton.pauseButton = pause;
        // Hidden until the pause button is tapped; the small play button hides them again.
        foreach (var hidden in new[] { restart, menu, blackLine, playButton.gameObject })
            hidden.SetActive(false);
    }
}
