/*
 * Menu scene tests that build each script on a bare object, drive it with taps, key presses and
 * 0.02-second frames, and check the saved settings, sprite colours, animation clips and level
 * loads it leaves. Each test gets a fresh player from the SceneTest constructor, so loaded starts
 * empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void LevelButtonOpensAnUnlockedLevelAboutASecondAfterReleaseAndIgnoresALockedOne()
    {
        // Both buttons start at this alpha-0.3 tint, and one frame later only level 1 is expected
        // to have turned white.
        var dim = new Color(1f, 1f, 1f, 0.3f);
        var locked = Make<LevelButton>("2");
        var open = Make<LevelButton>("1");
        foreach (var button in new[] { locked, open })
        {
            button.nameLevel = button.gameObject.name;
            button.curtain = Curtain();
            button.gameObject.GetComponent<SpriteRenderer>().color = dim;
        }
        Frames(1);
        Assert.Equal(Color.white, ColorOf(open));
        Assert.Equal(dim, ColorOf(locked));

        Tap(locked);
        // Sixty frames is 1.2 seconds, longer than an unlocked load takes, so an empty list shows
        // the locked tap was ignored.
        Frames(60);
        Assert.Empty(loaded);
        Assert.False(Sounded(locked) || locked.curtain.isPlaying);

        Tap(open);
        Assert.True(Sounded(open));
        Assert.True(open.curtain.IsPlaying("CurtainClosure"));
        // At 0.02 s a frame, 45 frames is 0.9 s and 55 is 1.1 s, so the load must come between
        // them.
        Frames(45);
        Assert.Empty(loaded);
        Frames(10);
        Assert.Equal(new[] { "1" }, loaded);
    }

    [Fact]
    public void KeyDClearsProgressAndTheSoundSetting()
    {
        // The only script created here is a LevelButton, so the D key is handled by it.
        Make<LevelButton>("1").nameLevel = "1";
        PlayerPrefs.SetInt("2", 1);
        PlayerPrefs.SetInt("SoundBoolean", 1);
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("2"));

        Input.keyPressed = KeyCode.D;
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("2"));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundBoolean"));
    }

    [Fact]
    public void SliderUDOpensAndClosesTheStartScreen()
    {
        var up = Make<SliderUD>("SliderUp");
        var down = Make<SliderUD>("SliderDown");
        up.startScreen = down.startScreen = Curtain();
        // Both sliders share one Animation, so the second press is checked on the same component.
        up.gameObject.SendMessage("OnMouseDown");
        Assert.True(up.startScreen.IsPlaying("StartScreenOpen"));
        down.gameObject.SendMessage("OnMouseDown");
        Assert.True(up.startScreen.IsPlaying("StartScreenClosure"));
    }

    [Fact]
    public void SoundButtonTogglesTheSavedSettingAfterTenFramesAndSilencesTheOtherScripts()
    {
        var sound = Make<SoundButton>("Sound");
        // Nine frames in, the press is ignored; after eleven it toggles; nine frames after that
        // toggle, a press is ignored again.
        Frames(9);
        sound.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundBoolean"));

        Frames(2);
        sound.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundBoolean"));
        Assert.Equal(0.3f, ColorOf(sound).a);

        Frames(9);
        sound.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundBoolean"));

        var level = Make<LevelButton>("1");
        level.nameLevel = "1";
        level.curtain = Curtain();
        Frames(2);
        Tap(level);
        // With the setting at 1, the level button stays silent.
        Assert.False(Sounded(level));

        sound.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundBoolean"));
        Assert.Equal(Color.white, ColorOf(sound));
    }

    [Fact]
    public void SliderLRStepsThroughThePartsOnePerPress()
    {
        var parts = new[] { new GameObject("1"), new GameObject("2"), new GameObject("3") };
        parts[1].SetActive(false);
        parts[2].SetActive(false);
        var left = Make<SliderLR>("LeftSlider");
        var right = Make<SliderLR>("RightSlider");
        foreach (var slider in new[] { left, right })
        {
            slider.part1 = parts[0];
            slider.part2 = parts[1];
            slider.part3 = parts[2];
        }
        // Taps a slider and returns the name of the one active part; Single throws if none or
        // several are active.
        string Press(SliderLR slider)
        {
            Tap(slider);
            return parts.Single(p => p.activeSelf).name;
        }

        // Starting from part 1, left steps backwards and right forwards, each wrapping around
        // after three presses.
        Assert.Equal(new[] { "3", "2", "1" }, new[] { Press(left), Press(left), Press(left) });
        Assert.Equal(new[] { "2", "3", "1" }, new[] { Press(right), Press(right), Press(right) });
    }
}
