/*
 * Builds small scenes by hand and plays each level script through 0.02 s frames, with messages
 * standing in for taps, triggers and collisions. The tests cover the ball spawner's timing, the
 * geometry of a drawn line and its collider, removing lines, what destroys or steers a ball,
 * teleports, the Target's win, the two birds, and the pause, restart and menu buttons. Timings are
 * asserted as windows of frames around the expected delay, such as 45 frames not yet and 55 frames
 * done for about one second.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void CreationBallsDropsOneBallASecondAtTheSpawner()
    {
        var prefab = Ball();
        prefab.SetActive(false);
        var spawner = new GameObject("Spawner").AddComponent<CreationBalls>();
        spawner.ball = prefab;
        spawner.transform.position = new Vector3(2f, 4f, 0f);
        // 45 frames is 0.9 s and 55 is 1.1 s, so the first ball lands in that window around one
        // second.
        Frames(45);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Ball"));
        Frames(10);
        var ball = Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
        Assert.Equal(new Vector3(2f, 4f, 0f), ball.transform.position);
        Frames(50);
        // The inactive template is not counted, so two found means one more drop in the next
        // second.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ball").Length);
    }

    static void Drawing()
    {
        // A 1000-pixel screen with orthographic size 5 gives 10/1000 = 0.01 world units a pixel,
        // so (500, 500) is the origin.
        Screen.width = Screen.height = 1000;
        new GameObject("Camera").AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        var drawing = Make<DrawingTouch>("Drawing");
        drawing.emptyPos = new GameObject("EmptyPos").transform;
        drawing.lineMaterial = new Material();
        // One frame lets Start run before any input arrives.
        Frames(1);
    }

    // World units to screen pixels for the camera above: 100 pixels a unit, (0, 0) at the centre.
    static void Drag(float x, float y)
    {
        // Press, move and release each get their own frame, so the press and the release are each
        // seen once.
        Input.mousePosition = new Vector3(500f, 500f, 0f);
        Input.mouseButtonHeld = true;
        Frames(1);
        Input.mousePosition = new Vector3(500f + 100f * x, 500f + 100f * y, 0f);
        Frames(1);
        Input.mouseButtonHeld = false;
        Frames(1);
    }

    /// <summary>
    /// Expected angles are the stroke's slope angle, between -90 and 90: (-1, 1) gives -45, not
    /// 135, and the vertical (0, 1) gives 90.
    /// </summary>
    [Theory]
    [InlineData(1f, 1f, 45f)]
    [InlineData(-1f, 1f, -45f)]
    [InlineData(0f, 1f, 90f)]
    public void DrawingTouchDrawsALineWithAColliderAlongTheStroke(float x, float y, float angle)
    {
        Drawing();
        Drag(x, y);
        var line = GameObject.Find("Line").GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(x, y, 0f), line.positions[1]);
        Assert.NotNull(line.material);
        var collider = GameObject.Find("Collider");
        Assert.Same(line.transform, collider.transform.parent);
        // The collider sits halfway along the stroke and spans its length: for (1, 1) that is
        // (0.5, 0.5) and √2 ≈ 1.4142, checked to four places.
        Assert.Equal(new Vector3(x / 2f, y / 2f, 0f), collider.transform.position);
        Assert.Equal(MathF.Sqrt(x * x + y * y), collider.GetComponent<BoxCollider2D>().size.x, 4);
        Assert.Equal(angle, collider.transform.rotation.eulerAngles.z, 4);
        Assert.True(Sounded(GameObject.Find("Drawing").transform));
    }

    [Fact]
    public void DrawingTouchDrawsNothingWhilePausedAndNoColliderForAShortStroke()
    {
        Drawing();
        // With time frozen no stroke is drawn; then a 0.05-unit stroke, 5 pixels, is too short for
        // a line or a collider.
        Time.timeScale = 0f;
        Drag(1f, 1f);
        Assert.Null(GameObject.Find("Line"));

        Time.timeScale = 1f;
        Drag(0.05f, 0f);
        Assert.Null(GameObject.Find("Line"));
        Assert.Null(GameObject.Find("Collider"));
    }

    [Fact]
    public void LineRemovalRemovesTheTappedLineUnlessPaused()
    {
        Drawing();
        Drag(1f, 1f);
        var collider = GameObject.Find("Collider");
        Time.timeScale = 0f;
        // A tap while paused leaves the line; unpaused it removes the line, and the collider with
        // it as the line's child.
        collider.SendMessage("OnMouseDown");
        Assert.NotNull(GameObject.Find("Line"));

        Time.timeScale = 1f;
        collider.SendMessage("OnMouseDown");
        Assert.Null(GameObject.Find("Line"));
        Assert.Null(GameObject.Find("Collider"));
    }

    [Fact]
    public void BallIsDestroyedByTheFallTriggerTheTargetAndABlackZone()
    {
        // An inactive template; each destroyed ball leaves a copy at its position, here (1, 2).
        var particles = new GameObject("Particles");
        particles.SetActive(false);
        var zone = new GameObject("Zone") { tag = "BlackZone" };
        zone.AddComponent<AudioSource>();
        foreach (var other in new[] { new GameObject("TriggerFallBall"), new GameObject("Target"), zone })
        {
            var ball = Ball();
            ball.GetComponent<BallController>().ballParticles = particles;
            ball.transform.position = new Vector3(1f, 2f, 0f);
            Collide(ball.transform, other);
            Assert.False(ball);
        }
        Assert.True(zone.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new Vector3(1f, 2f, 0f), GameObject.Find("Particles(Clone)").transform.position);

        var survivor = Ball();
        // A wall leaves the ball alive.
        Collide(survivor.transform, new GameObject("Wall"));
        Assert.True(survivor);
    }

    [Fact]
    public void ArrowsTurnTheBallAndPushItTheirWay()
    {
        var arrows = new GameObject("Arrows") { tag = "Arrows" };
        arrows.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
        var ball = Ball();
        // (-25, 0) is what a relative force of (0, 25) gives at z = 90 through AddRelativeForce: x
        // = -25·sin 90°, y = 25·cos 90°.
        ball.SendMessage("OnTriggerStay2D", arrows.AddComponent<BoxCollider2D>());
        Assert.Equal(90f, ball.transform.rotation.eulerAngles.z);
        var velocity = ball.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-25f, velocity.x, 3);
        Assert.Equal(0f, velocity.y, 3);
    }

    [Fact]
    public void TeleportMovesTheBallToTheOtherTeleportAndUntagsItForAboutTenFrames()
    {
        var entry = Make<Teleport>("Entry");
        var exit = Make<Teleport>("Exit");
        entry.otherTeleport = exit.gameObject;
        exit.otherTeleport = entry.gameObject;
        entry.gameObject.AddComponent<Animation>();
        exit.gameObject.AddComponent<Animation>();
        exit.transform.position = new Vector3(5f, 5f, 0f);
        var ball = Ball();
        var collider = ball.GetComponent<CircleCollider2D>();

        entry.gameObject.SendMessage("OnTriggerEnter2D", collider);
        // The ball jumps to the exit, and both teleports animate.
        Assert.Equal(exit.transform.position, ball.transform.position);
        Assert.True(entry.gameObject.GetComponent<Animation>().isPlaying && exit.gameObject.GetComponent<Animation>().isPlaying);
        Assert.True(Sounded(entry));

        // Entering the exit at once does not send it back; the ball is still untagged 9 frames on
        // and tagged again 2 frames later, about 0.2 s.
        exit.gameObject.SendMessage("OnTriggerEnter2D", collider);
        Assert.Equal(exit.transform.position, ball.transform.position);
        Frames(9);
        Assert.Equal("Untagged", ball.tag);
        Frames(2);
        Assert.Equal("Ball", ball.tag);
    }

    [Fact]
    public void TargetWinsOnTheThirdBallThenShowsTheInterstitialAndLoadsTheNextLevel()
    {
        var ads = Ads();
        var interstitial = Field<GoogleMobileAds.Api.InterstitialAd>(ads, "interstitial");
        var target = Make<TargetController>("Target");
        target.rhombus = Make<Animation>("Rhombus").gameObject;
        target.curtain = Curtain();
        target.nameNextLevel = "2";
        // Two balls make the rhombus animate but unlock nothing; the third stores 1 under the next
        // level's name, recolours the rhombus and closes the curtain.
        Collide(target, Ball());
        Collide(target, Ball());
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("2"));
        Assert.True(target.rhombus.GetComponent<Animation>().isPlaying);

        Collide(target, Ball());
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("2"));
        Assert.Equal(new Color(0.44f, 0.69f, 0.11f, 1f), ColorOf(target.rhombus.transform));
        Assert.True(target.curtain.IsPlaying("CurtainClosure"));
        Frames(45);
        // The next level loads 0.9 to 1.1 s later, after the interstitial held at the start has
        // been shown.
        Assert.Empty(loaded);
        Frames(10);
        Assert.Equal(new[] { "2" }, loaded);
        Assert.False(interstitial.IsLoaded());
    }

    static void KillBird(Component bird, Sprite deadBird)
    {
        // A ball entering the bird kills it: dead sprite, a sound, its collider off and its body
        // freed with an upward velocity of 100.
        bird.gameObject.SendMessage("OnTriggerEnter2D", Ball().GetComponent<CircleCollider2D>());
        Assert.Same(deadBird, bird.gameObject.GetComponent<SpriteRenderer>().sprite);
        Assert.True(Sounded(bird));
        Assert.False(bird.gameObject.GetComponent<BoxCollider2D>().enabled);
        var body = bird.gameObject.GetComponent<Rigidbody2D>();
        Assert.False(body.isKinematic);
        Assert.Equal(100f, body.velocity.y);
    }

    static T Bird<T>() where T : Component
    {
        // Loading level 1 first makes it the current level, so a reload shows up as a second "1".
        Application.LoadLevel("1");
        var bird = Make<T>("Bird");
        bird.gameObject.AddComponent<BoxCollider2D>();
        bird.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        return bird;
    }

    // The level reloads about 2.2 s after the hit, the curtain closing on the way.
    void AssertLevelReloads(Animation curtain)
    {
        // The first entry is the load in Bird; the second comes between 100 and 115 frames after
        // the hit.
        Frames(100);
        Assert.Equal(new[] { "1" }, loaded);
        Assert.True(curtain.IsPlaying("CurtainClosure"));
        Frames(15);
        Assert.Equal(new[] { "1", "1" }, loaded);
    }

    [Fact]
    public void BirdControllerCircleOrbitsWhileUnpausedAndAHitKillsItAndReloadsTheLevel()
    {
        var bird = Bird<BirdControllerCircle>();
        var pivot = new GameObject("Pivot");
        bird.transform.parent = pivot.transform;
        bird.birdAnimation = bird.gameObject;
        bird.deadBird = new Sprite();
        bird.curtain = Curtain();
        bird.rotationalSpeed = 2f;
        // Each unpaused frame turns the pivot by -rotationalSpeed: three frames at 2 give -6, and
        // frozen frames add nothing.
        Frames(3);
        Assert.Equal(-6f, pivot.transform.rotation.eulerAngles.z);
        Time.timeScale = 0f;
        Frames(3);
        Assert.Equal(-6f, pivot.transform.rotation.eulerAngles.z);

        Time.timeScale = 1f;
        KillBird(bird, bird.deadBird);
        AssertLevelReloads(bird.curtain);
        // Still -6 after the 115 frames that follow the hit, so a dead bird no longer turns its
        // pivot.
        Assert.Equal(-6f, pivot.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void BirdControllerLinePatrolsBetweenItsMarkersAndAHitKillsItAndReloadsTheLevel()
    {
        var bird = Bird<BirdControllerLine>();
        bird.marker1 = new GameObject("Marker1");
        bird.marker2 = new GameObject("Marker2");
        bird.marker1.transform.position = new Vector3(3f, 0f, 0f);
        bird.marker2.transform.position = new Vector3(-3f, 0f, 0f);
        bird.transform.position = new Vector3(0f, 1f, 0f);
        bird.bird = bird.birdAnimation = bird.gameObject;
        bird.deadBird = new Sprite();
        bird.curtain = Curtain();
        bird.speed = 0.02f;
        float furthest = 0f;
        for (int i = 0; i < 200; i++)
        {
            Frames(1);
            furthest = Math.Max(furthest, bird.transform.position.x);
        }
        // Moving at 0.02 a frame the bird gets near the +3 marker and heads back, and from y = 1
        // it ends on the markers' line, y = 0.
        Assert.InRange(furthest, 2.5f, 3f);
        Assert.InRange(bird.transform.position.x, 0f, furthest - 1f);
        Assert.InRange(bird.transform.position.y, -0.05f, 0.05f);

        KillBird(bird, bird.deadBird);
        AssertLevelReloads(bird.curtain);
    }

    [Fact]
    public void PauseShowsThePauseMenuAndFreezesTimeAndPlayUndoesIt()
    {
        var restart = new GameObject("Restart");
        var menu = new GameObject("Menu");
        var blackLine = new GameObject("BlackLine");
        var pause = Make<PauseButton>("Pause");
        var collider = pause.gameObject.AddComponent<CircleCollider2D>();
        var play = Make<SmallPlayButton>("Play");
        pause.restartButton = play.restartButton = restart;
        pause.menuButton = play.menuButton = menu;
        pause.blackLine = play.blackLine = blackLine;
        pause.smallPlayButton = play.gameObject;
        play.pauseButton = pause.gameObject;
        var menuItems = new[] { restart, menu, blackLine, play.gameObject };
        foreach (var item in menuItems)
            item.SetActive(false);

        Tap(pause);
        // Tapping pause hides its sprite and collider, shows the four items and freezes time; the
        // play button reverses all three.
        Assert.False(Drawn(pause) || collider.enabled);
        Assert.All(menuItems, item => Assert.True(item.activeSelf));
        Assert.Equal(0f, Time.timeScale);

        Tap(play);
        Assert.True(Drawn(pause) && collider.enabled);
        Assert.All(menuItems, item => Assert.False(item.activeSelf));
        Assert.Equal(1f, Time.timeScale);
    }

    static bool Drawn(Component c) => c.gameObject.GetComponent<SpriteRenderer>().enabled;

    [Fact]
    public void RestartReloadsTheLevelAndMenuLoadsTheMenuAboutASecondAfterReleaseUnpausingFirst()
    {
        Application.LoadLevel("1");
        var restart = Make<RestartButton>("Restart");
        restart.curtain = Curtain();
        // Tapped while paused, yet the load still comes 0.9 to 1.1 s later, which needs time
        // running again, since game time stands still at scale 0.
        Time.timeScale = 0f;
        Tap(restart);
        Assert.True(restart.curtain.IsPlaying("CurtainClosure"));
        Frames(45);
        Assert.Equal(new[] { "1" }, loaded);
        Frames(10);
        Assert.Equal(new[] { "1", "1" }, loaded);

        var menu = Make<MenuButton>("Menu");
        menu.curtain = Curtain();
        Time.timeScale = 0f;
        Tap(menu);
        Frames(55);
        Assert.Equal(new[] { "1", "1", "Menu" }, loaded);
    }
}
