/*
 * Checks the launch flow and the home screen: first-launch teaching versus a normal start, music
 * and the quit key, the buttons that open screens, the match lock, the gift button, and the widget
 * visibility set from the save and the tjmini flag.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.SceneName;

public class HomeTests : Scene
{
    [Fact]
    public void FirstLaunchTeachesThenLaterLaunchesOpenHomeWithMusicAndBackQuits()
    {
        // Start(true) is the first-launch case: the teach screen opens, and confirming it starts a
        // game and writes Ball0.
        Start(true);
        Assert.True(Open(S.Teach));
        Run("tap TeachCtrl Sure");
        Assert.True(Open(S.Game) && !Open(S.Teach));
        Assert.True(PlayerPrefs.HasKey("Ball0"));

        // Rebuilding the scene after one frame, without Start, keeps the save. The second launch
        // therefore opens Home with clip 18 playing on a loop.
        gm = MainScene.Build();
        Engine.Frame(Program.Step);
        Assert.True(Open(S.Home));
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        Assert.True(audio.Music.isPlaying && audio.Music.loop && audio.Music.clip == audio.Clips[18]);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed right after the Escape key, so later tests do not hold a
        // reference to this local flag.
        Application.quitting += onQuit;
        Run("key escape");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void HomeButtonsOpenTheirScreens()
    {
        Start(false, "TotalGame=4", "Record=40");
        HomeCtrl home = Screen<HomeCtrl>(S.Home);
        Assert.True(TjminiCon.instance.gameObject.activeSelf);
        foreach (var (button, screen) in new[] { ("EnterGame", S.Game), ("Achievement", S.Achievement), ("BallSkin", S.BallSkin),
            ("SceneSkin", S.SceneSkin), ("OpenData", S.Data), ("Shop", S.Shop) })
        {
            // Home is reopened before each button, so every screen is entered from the home
            // screen.
            Run("tap GameManager ChangeTo Home", "tap HomeCtrl " + button);
            Assert.True(Open(screen) && !Open(S.Home), button);
        }
        Assert.False(TjminiCon.instance.gameObject.activeSelf);
        // The data screen shows the saved TotalGame and Record values. Shop opens on page 1 from
        // its own button and on page 2 from Gift.
        Assert.Equal(("4", "40"), (Label(S.Data, "TotalGame"), Label(S.Data, "Record")));
        Assert.Equal(GameDataManager.Title[0], Label(S.Achievement, "AchieveTitle"));
        Assert.True(Screen<ShopCtrl>(S.Shop).Page[1].activeSelf);
        Run("tap ShopCtrl Home", "tap HomeCtrl Gift");
        Assert.True(Screen<ShopCtrl>(S.Shop).Page[2].activeSelf);
        Assert.True(PlayerPrefs.HasKey("Scene0"));
    }

    [Fact]
    public void MatchIsLockedUntilFiveBallsAndTheTipReplays()
    {
        Start();
        HomeCtrl home = Screen<HomeCtrl>(S.Home);
        // With only Ball0 owned, the match is locked: Mode shows the tips instead of the match
        // screen, and a second tap replays their animation.
        Assert.True(home.Lock.activeSelf);
        Run("tap HomeCtrl Mode");
        Assert.True(home.Tips.activeSelf && !Open(S.Match));
        Run("tap HomeCtrl Mode");
        Assert.True(home.Tips.GetComponent<Animation>().isPlaying);

        // Four more balls make five, which removes the lock and lets Mode open the match screen.
        Start(false, "Ball1", "Ball2", "Ball3", "Ball4");
        Assert.False(Screen<HomeCtrl>(S.Home).Lock.activeSelf);
        Run("tap HomeCtrl Mode");
        Assert.True(Open(S.Match));
    }

    [Fact]
    public void GiftButtonRedDotAndWidgetFollowTheSave()
    {
        // Gift0 hides the first gift button. Five balls raise the achievement red dot, which
        // clears after the achievement screen is visited.
        Start(false, "Gift0", "Ball1", "Ball2", "Ball3", "Ball4");
        AchievementCtrl achievement = Screen<AchievementCtrl>(S.Achievement);
        Assert.False(Screen<HomeCtrl>(S.Home).BtnGift[0].activeSelf);
        Assert.True(achievement.RedDot.activeSelf);
        Run("tap HomeCtrl Achievement", "tap GameManager ChangeTo Home");
        Assert.False(achievement.RedDot.activeSelf);

        // tjmini is set to 1 only for this Start and reset straight away, so other tests start
        // with 0.
        GameManager.tjmini = 1;
        Start();
        GameManager.tjmini = 0;
        Assert.True(Screen<HomeCtrl>(S.Home).BtnGift[0].activeSelf);
        Assert.False(TjminiCon.instance.gameObject.activeSelf);
    }
}
