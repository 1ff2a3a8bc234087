/*
 * Drives the game scene through scripted commands (taps, touches, timed waits and collision hits)
 * sent with Run, then checks the resulting score, timer bar, tips, revive, pause, results and
 * reward screens. Every test calls Start first to rebuild the game from a fresh save, which is
 * seeded with "Key" or "Key=value" strings. The Game property is looked up again on each access.
 * Values written to static GameManager fields or to Game.LeftTime are read back straight away, so
 * these tests expect setters to refresh labels and open screens in the same call. Run returns the
 * text its commands produced, which the Contains checks search.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = GameManager.SceneName;

public class GameTests : Scene
{
    /// <summary>
    /// Fetched on every access rather than cached, so it always points at the controller built by
    /// the most recent Start.
    /// </summary>
    GameCtrl Game
    {
        get { return Screen<GameCtrl>(S.Game); }
    }

    [Fact]
    public void HomeSwitchesModeSoundAndVibration()
    {
        Start();
        string mode = Label(S.Home, "Mode");
        // The mode toggles between two values: the first tap sets Mode to 1 and changes the label,
        // and a second tap restores the original label text.
        Run("tap HomeCtrl ModeSwitch");
        Assert.Equal(1, GameManager.Mode);
        Assert.NotEqual(mode, Label(S.Home, "Mode"));
        Run("tap HomeCtrl ModeSwitch");
        Assert.Equal(mode, Label(S.Home, "Mode"));

        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        // One SoundSwitch tap mutes the music and effect sources together. The next tap unmutes
        // both.
        Assert.Contains("switch_music", Run("tap HomeCtrl SoundSwitch"));
        Assert.True(audio.Music.mute && audio.Effect.mute);
        Run("tap HomeCtrl SoundSwitch");
        Assert.False(audio.Music.mute || audio.Effect.mute);

        // GetScore can only be checked inside a game. With vibration on, its printed output
        // contains "Vibrate". After ShakePhone toggles vibration off, the same call no longer
        // prints it.
        Run("tap HomeCtrl EnterGame");
        Assert.Contains("Vibrate", Printed(GameCtrl.GetScore));
        Assert.Contains("switch_vibrate", Run("tap HomeCtrl ShakePhone"));
        Assert.DoesNotContain("Vibrate", Printed(GameCtrl.GetScore));
    }

    [Fact]
    public void RemoveAdsNeedsPayment()
    {
        Start();
        HomeCtrl home = Screen<HomeCtrl>(S.Home);
        // Without a paid answer, RemoveAd only shows the noAd panel and leaves the no-ad flag off.
        // After answerPaid is set, the purchase closes the banner, hides the panel and turns the
        // flag on.
        Run("tap HomeCtrl RemoveAd");
        Assert.True(home.noAd.activeSelf);
        Assert.False(GameManager.IsNoAD());
        TJSDK.Instance.answerPaid = true;
        Assert.Contains("banner closed", Run("tap HomeCtrl RemoveAd"));
        Assert.False(home.noAd.activeSelf);
        Assert.True(GameManager.IsNoAD());
    }

    [Fact]
    public void ArcadeGameThrowsAndRunsTheBarDownToGameOver()
    {
        Start();
        // The one-second wait lets the game scene log its ball and background sounds. Exactly one
        // of the two backboards is active, which the != check between their states enforces.
        string log = Run("tap HomeCtrl EnterGame", "wait 1");
        Assert.Contains("use_BASKETBALL", log);
        Assert.Contains("background_city", log);
        Assert.True(Game.Backboard[0].gameObject.activeSelf != Game.Backboard[1].gameObject.activeSelf);
        Assert.Equal(7, Game.LeftTime);
        Assert.Equal(1, Game.TimeImg.fillAmount);

        // ForceY is set to 15 in the tuning panel before the touch. The throw then gets velocity
        // (3.2 × direction, 15, 0) and mass 35, which are the panel's default ForceX and mass
        // checked in ShopTests.
        Run("tap GMCtrl OpenScene", "tap GMCtrl InputForceY 15", "touch");
        Rigidbody ball = Game.BallObj.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(3.2f * Game.CurrentDirection, 15, 0), ball.velocity);
        Assert.Equal(35, ball.mass);
        Assert.True(RotationCtrl.bo_rotation);
        GameManager.CurrentScore = 30;
        // Five seconds after the 7-second start leaves 2 seconds. That is inside the warning
        // period, so the time animation plays and the bar turns red.
        Run("wait 5");
        Assert.True(Game.Mode1Time.GetComponent<Animation>().isPlaying);
        Assert.True(Game.TimeImg.color.r > 0.9f);
        Run("wait 2");
        // Two more seconds bring the timer to 0. Time is slowed to 0.6 for the grace window, and a
        // touch during the window does not throw: the zeroed velocity stays zero.
        Assert.Equal(0.6f, Time.timeScale);
        ball.velocity = Vector3.zero;
        Run("touch");
        Assert.Equal(Vector3.zero, ball.velocity);
        // Five more seconds carry LeftTime past the grace cutoff. Finish opens, the score of 30
        // becomes the record, and time scale returns to 1.
        Run("wait 5");
        Assert.True(Open(S.Finish));
        Assert.Equal(30, GameManager.Record);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BarShortensWithTheScoreWarnsInTheLastSecondsAndGivesAGraceWindow()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        GameManager.CurrentScore = 50;
        Game.LeftTime = 2.5f;
        // A fill of 0.5 at 2.5 seconds corresponds to a 5-second full bar at score 50. At score
        // 200, 3 seconds already fills the bar, so the full bar gets shorter as the score rises.
        Assert.Equal(0.5f, Game.TimeImg.fillAmount);
        Assert.True(DG.Tweening.DOTween.IsTweening(Game.TimeImg));
        Game.LeftTime = 3;
        // At 3 seconds the bar keeps its normal colour, with red at 18/255, compared with above
        // 0.9 during the warning.
        Assert.Equal(18f / 255, Game.TimeImg.color.r);
        GameManager.CurrentScore = 200;
        Game.LeftTime = 3;
        Assert.Equal(1, Game.TimeImg.fillAmount);

        GameManager.CurrentScore = 0;
        // Grace window: at -2.5 the finish screen is not open yet, but ball control is already
        // off. At -2.6 the finish screen opens, so the cutoff lies between those two values.
        Game.LeftTime = -2.5f;
        Assert.False(Open(S.Finish));
        Assert.False(BallCtrl.bo_control);
        Game.LeftTime = -2.6f;
        Assert.True(Open(S.Finish));
    }

    [Fact]
    public void TimedGameShowsMinutesAndEachTipAddsASecond()
    {
        Start();
        // The mode must be set before EnterGame so that the timed game starts at 60 seconds, shown
        // as "01:00".
        GameManager.Mode = 1;
        Run("tap HomeCtrl EnterGame");
        Assert.Equal("01:00", Game.Ttime.text);
        // Each Nice tip adds one second: 60 + 1 + 1 = 62, shown as "01:02".
        Run("tap GameCtrl SetTip Nice", "tap GameCtrl SetTip Nice");
        Assert.Equal(62, Game.LeftTime);
        Assert.Equal("01:02", Game.Ttime.text);
        Game.LeftTime = 0;
        // Once the timer has reached 0, a tip no longer adds time.
        Run("tap GameCtrl SetTip Nice");
        Assert.Equal(0, Game.LeftTime);
        Game.LeftTime = -1;
        // Negative times display as "00:00". At -3, past the grace window, the finish screen
        // opens.
        Assert.Equal("00:00", Game.Ttime.text);
        Game.LeftTime = -3;
        Assert.True(Open(S.Finish));
    }

    [Fact]
    public void BasketsRaiseStreakScoreAndGoldAndTheFloorEndsTheStreak()
    {
        Start(false, "Record=10");
        // Record=10 keeps the new-record tip out of the way. A rim-then-hoop basket scores 1,
        // vibrates and shows no special tip.
        Assert.Contains("Vibrate", Run("tap HomeCtrl EnterGame", "touch", "wait 1", "hit Rim", "hit Hoop"));
        Assert.Equal(1, GameManager.CurrentScore);
        Assert.Equal("", Game.SpecialTip.text);
        // Even after the one-second wait, the timer reads 7 less 0.04 and one Program.Step frame
        // after the basket.
        Assert.Equal(7 - 0.04f - Program.Step, Game.LeftTime, 3);
        // Board then hoop raises the streak rate to 2. The score goes from 1 to 3, 2 gold is added
        // both to the reward and to the total, the board-hit tip and "2x" are shown, and the
        // camera is shaken away from its rest position (0, 0, -10).
        Run("hit Board", "hit Hoop");
        Assert.Equal(2, GameManager.Rate);
        Assert.Equal(3, GameManager.CurrentScore);
        Assert.Equal(2, GameManager.RewardGold);
        Assert.Equal(2, GameManager.Gold);
        Assert.Equal(LanguageManager.Translate("擦板球"), Game.SpecialTip.text);
        Assert.Equal("2x", Game.TipRate.text);
        Assert.NotEqual(new Vector3(0, 0, -10), Game.MainCamera.position);
        Run("hit Floor");
        // Hitting the floor resets the streak, so the Rate label drops to 0. A hit name with no
        // matching object makes Run throw ArgumentException.
        Assert.Equal("0", Label(S.Game, "Rate"));
        Assert.Throws<ArgumentException>(() => Run("hit Nothing"));
    }

    [Fact]
    public void EachMatchTypeCountsItsOwnKindAndWinsAtTheTarget()
    {
        // baskets: plain, a miss, bank shot, high arc and swish, a buzzer beater off the rim
        string[] hits = { "hit Rim", "hit Hoop", "hit Floor", "hit Board", "hit Hoop", "hit High", "hit Hoop", "wait 7", "hit Rim", "hit Hoop" };
        // per game type: the count that wins, and the hit that reaches it
        var wins = new[] { (7, 9), (4, 9), (3, 9), (1, 4), (1, 6), (1, 6), (1, 9) };
        for (int lv = 0; lv < 7; lv++)
        {
            // Each of the 7 levels gets a save with five balls and Gift1, and Match0 set to that
            // level.
            Start(false, "Ball1", "Ball2", "Ball3", "Ball4", "Gift1", "Match0=" + lv);
            Run("tap HomeCtrl Mode", "tap MatchCtrl StartMatch", "touch");
            // The target is set after StartMatch so that it replaces the target the level has just
            // set.
            MatchCtrl.MatchTarget = wins[lv].Item1;
            int i = 0;
            // Checking the finish screen before each hit stops the replay at the first win. After
            // the loop, i - 1 is the index of the hit that reached the target.
            while (i < hits.Length && !Open(S.MatchFinish))
            {
                Run(hits[i++]);
            }
            // Both the progress and the hit index must match. For level 0, progress must equal 7
            // exactly when the tenth hit (index 9) lands.
            Assert.Equal(wins[lv], (GameCtrl.Progress, i - 1));
            Assert.True(MatchFinish.bo_success);
        }
    }

    [Fact]
    public void RecordTipOnceBuzzerBeaterGivesNoTimeAndSkillsMultiply()
    {
        Start(false, "Record=2");
        // Two baskets take the score past the saved record of 2. The new-record tip and its
        // animation are shown.
        Run("tap HomeCtrl EnterGame", "touch", "hit Hoop", "hit Hoop");
        Assert.Equal(LanguageManager.Translate("新纪录！"), Game.SpecialTip.text);
        Assert.True(Game.NewRecord.isPlaying);
        Game.LeftTime = -1;
        // A basket scored after the timer has already gone negative shows the buzzer-beater tip.
        // It gives no time back, so LeftTime stays below -1.
        Run("hit Hoop");
        Assert.Equal(LanguageManager.Translate("压哨球"), Game.SpecialTip.text);
        Assert.True(Game.LeftTime < -1);

        // For the same two baskets, ball 15 ends with 9 points and 2 gold, and ball 21 with 3
        // points and 6 gold. Each skill triples one of the two values relative to the other ball,
        // and the skill text is shown.
        foreach (var (ball, score, gold) in new[] { (15, 9, 2), (21, 3, 6) })
        {
            Start(false, "Ball" + ball, "CurrentBall=" + ball);
            Run("tap HomeCtrl EnterGame", "touch", "hit Hoop", "hit Hoop");
            Assert.Equal(score, GameManager.CurrentScore);
            Assert.Equal(gold, GameManager.Gold);
            Assert.Equal(GameDataManager.BallSkill(ball), Game.TSkill.text);
        }
        Start(false, "Ball19", "CurrentBall=19");
        Run("tap HomeCtrl EnterGame", "touch");
        // Ball 19's skill doubles the mass configured in GMCtrl.Mass.
        Assert.Equal(2 * GMCtrl.Mass, Game.BallObj.GetComponent<Rigidbody>().mass);
        Assert.Equal(GameDataManager.BallSkill(19), Game.TSkill.text);
    }

    [Fact]
    public void ScoringCallsShowTipsShakeAndProgress()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        GameManager.Rate = 3;
        // A Swish tip at rate 3 shows "3x". The tip slides to x = 0 by 0.4 seconds and out to x =
        // 1000 by 1.6 seconds.
        Run("tap GameCtrl SetTip Swish");
        Assert.Equal("3x", Game.TipRate.text);
        Run("wait 0.4");
        Assert.Equal(0, Game.SpecialTip.transform.localPosition.x, 1);
        Run("wait 1.2");
        Assert.Equal(1000, Game.SpecialTip.transform.localPosition.x, 1);
        GameManager.Rate = 5;
        Run("tap GameCtrl SetTip Swish");
        // At rate 5 the text still ends with "5x" but carries something before it.
        Assert.EndsWith("5x", Game.TipRate.text);
        Assert.NotEqual("5x", Game.TipRate.text);

        // The camera shake from GetScore is still moving the camera at 0.2 seconds and has
        // returned it to (0, 0, -10) by 1.2 seconds.
        GameCtrl.GetScore();
        Run("wait 0.2");
        Assert.NotEqual(new Vector3(0, 0, -10), Game.MainCamera.position);
        Run("wait 1");
        Assert.Equal(new Vector3(0, 0, -10), Game.MainCamera.position);

        // The skill text appears fully opaque and fades to alpha 0 within 1.5 seconds.
        Run("tap GameCtrl ShowSkill DoubleGold");
        Assert.Equal(1, Game.TSkill.color.a);
        Run("wait 1.5");
        Assert.Equal(0, Game.TSkill.color.a);
        // Setting Progress updates the second match text. Outside a match, it leaves the game
        // screen open.
        GameCtrl.Progress = 3;
        Assert.EndsWith("3", Game.MatchText[1].text);
        Assert.True(Open(S.Game));
    }

    [Fact]
    public void ReviveBySkillOnceOrByVideoNearTheRecord()
    {
        Start(false, "Ball17");
        // Ball 17's skill grants one revive: the first drop to -3 puts the timer back to 7, and
        // the second drop ends the game.
        gm.CurrentBallID = 17;
        Run("tap HomeCtrl EnterGame");
        Game.LeftTime = -3;
        Assert.Equal(7, Game.LeftTime);
        Game.LeftTime = -3;
        Assert.True(Open(S.Finish));

        gm.CurrentBallID = 0;
        GameManager.Record = 60;
        // With a record of 60, a video revive is offered at score 55 but not at 49, so the
        // threshold lies between those scores.
        foreach (var (score, offered) in new[] { (49, false), (55, true) })
        {
            Run("tap FinishCtrl Restart");
            GameManager.CurrentScore = score;
            Game.LeftTime = -3;
            Assert.Equal(offered, Open(S.Resurrection));
        }
        // With no video ready, Yes shows NoAdTip for about 1.6 seconds.
        TJSDK.Instance.incentReady = false;
        Run("tap ResurrectionCtrl Yes");
        Assert.True(gm.NoAdTip.activeSelf);
        Run("wait 1.6");
        Assert.False(gm.NoAdTip.activeSelf);
        TJSDK.Instance.incentReady = true;
        // A watched video revives an arcade game with 4.8 seconds, and only once: the next drop
        // goes straight to finish without the revive screen.
        Run("tap ResurrectionCtrl Yes");
        Assert.False(Open(S.Resurrection));
        Assert.Equal(4.8f, Game.LeftTime, 3);
        Game.LeftTime = -3;
        Assert.True(Open(S.Finish) && !Open(S.Resurrection));

        GameManager.Mode = 1;
        Run("tap FinishCtrl Restart");
        GameManager.CurrentScore = 55;
        Game.LeftTime = -3;
        // A timed game revives with 15 seconds. Choosing No on the revive screen goes to finish.
        Run("tap ResurrectionCtrl Yes");
        Assert.Equal(15, Game.LeftTime);
        Game.LeftTime = -3;
        Run("tap FinishCtrl Restart");
        GameManager.CurrentScore = 55;
        Game.LeftTime = -3;
        Run("tap ResurrectionCtrl No");
        Assert.True(Open(S.Finish) && !Open(S.Resurrection));
    }

    [Fact]
    public void PauseFreezesTimeUntilContinueOrHome()
    {
        Start();
        Run("tap HomeCtrl EnterGame", "touch", "tap GameCtrl Pause");
        float left = Game.LeftTime;
        // While paused, the timer does not move, yet the pause panel reaches full opacity within
        // one wait second.
        Run("wait 1");
        Assert.Equal(left, Game.LeftTime);
        Assert.Equal(1, Screen<PauseCtrl>(S.Pause).CG.alpha);
        Run("tap PauseCtrl Continue", "wait 1");
        Assert.False(Open(S.Pause));
        Assert.True(Game.LeftTime < left);
        gm.adObj.SetActive(true);
        Run("tap GameCtrl Pause");
        // Going home from pause closes the banner, hides adObj and restores a time scale of 1.
        Assert.Contains("banner closed", Run("tap PauseCtrl Home"));
        Assert.True(Open(S.Home) && !gm.adObj.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Run("tap HomeCtrl EnterGame");
        Game.LeftTime = 0;
        // Pause is ignored once the timer has reached 0.
        Run("tap GameCtrl Pause");
        Assert.False(Open(S.Pause));
    }

    [Fact]
    public void ResultsCountTheGameAndOfferRestartShareAndBalls()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        GameManager.CurrentScore = 10;
        Game.LeftTime = -3;
        FinishCtrl finish = Screen<FinishCtrl>(S.Finish);
        // Finishing the first game counts one game. A score of 10 with no earlier record shows the
        // new-record panel and the offer to buy a ball.
        Assert.Equal(1, PlayerPrefs.GetInt("TotalGame"));
        Assert.True(finish.ObjNewRecord.activeSelf && !finish.ObjRecord.activeSelf);
        Assert.True(finish.Obj_BuyBall.activeSelf);
        Run("tap FinishCtrl Share");
        // Share writes shareimg.jpg under the persistent data path.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "shareimg.jpg")));
        Run("tap FinishCtrl BuyBall");
        Assert.True(Open(S.BuyBall));

        // With the ad state "on", restarting shows adObj again.
        TJSDK.Instance.OnADLocCallBack("on");
        Run("tap FinishCtrl Restart");
        Assert.True(gm.adObj.activeSelf && Open(S.Game) && !Open(S.Finish));
        // Writing keys Ball1 to Ball21 removes the buy-ball offer from the next results. That
        // second game does not beat the record of 10.
        for (int i = 1; i < 22; i++)
        {
            PlayerPrefs.SetInt("Ball" + i, 0);
        }
        Game.LeftTime = -3;
        Assert.True(finish.ObjRecord.activeSelf && !finish.ObjNewRecord.activeSelf);
        Assert.False(finish.Obj_BuyBall.activeSelf);
        // After RemoveAD, a restart leaves adObj hidden even though the ad state is "on".
        GameManager.RemoveAD();
        gm.adObj.SetActive(false);
        Run("tap FinishCtrl Restart");
        Assert.False(gm.adObj.activeSelf);
        Game.LeftTime = -3;
        Run("tap FinishCtrl Home");
        Assert.True(Open(S.Home));
    }

    [Fact]
    public void FreeGoldOnceAVisitAndOnlyWithAVideo()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        Game.LeftTime = -3;
        TJSDK.Instance.incentReady = false;
        // FreeGold needs a ready video. Without one, NoAdTip is shown and no gold is added.
        Run("tap FinishCtrl FreeGold");
        Assert.True(gm.NoAdTip.activeSelf);
        Assert.Equal(0, GameManager.Gold);
        TJSDK.Instance.incentReady = true;
        Run("tap FinishCtrl FreeGold");
        // A video grants 20 to 39 gold, shown in a reward popup without the double button. A
        // second claim in the same finish visit adds nothing.
        Assert.InRange(GameManager.Gold, 20, 39);
        Assert.Equal(GameManager.Gold.ToString(), Screen<RewardCtrl>(S.Reward).ShowNum.text);
        Assert.False(Screen<RewardCtrl>(S.Reward).Btn_Double.activeSelf);
        int gold = GameManager.Gold;
        Run("tap RewardCtrl Close", "tap FinishCtrl FreeGold");
        Assert.Equal(gold, GameManager.Gold);
    }

    [Fact]
    public void FreeGiftCoolsDownLongerAfterEachClaim()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        Game.LeftTime = -3;
        FinishCtrl finish = Screen<FinishCtrl>(S.Finish);
        // The first gift grants 120 to 129 gold with a double option, then starts a 5-minute
        // cooldown that counts down: "00:04:58" after 2 seconds.
        Run("tap FinishCtrl FreeGift");
        Assert.InRange(GameManager.Gold, 120, 129);
        Assert.True(Screen<RewardCtrl>(S.Reward).Btn_Double.activeSelf);
        Assert.Equal("00:05:00", finish.T_FreeGift.text);
        Assert.NotEqual(Color.white, finish.Btn_Gift.color);
        Run("tap RewardCtrl Close", "wait 2");
        Assert.Equal("00:04:58", finish.T_FreeGift.text);
        int gold = GameManager.Gold;
        Run("tap FinishCtrl FreeGift");
        Assert.Equal(gold, GameManager.Gold);

        // steps[n] is the cooldown after claim number n, in seconds. It grows up to 43200 and
        // stays there.
        int[] steps = { 300, 900, 1800, 3600, 7200, 14400, 28800, 43200, 43200 };
        for (int n = 1; n < steps.Length; n++)
        {
            PlayerPrefs.SetInt("GiftNum", n);
            // Setting GiftTime one second past the previous cooldown makes the gift available
            // again at claim count n.
            PlayerPrefs.SetInt("GiftTime", MyFunction.ConvertDateTimeInt(DateTime.Now) - steps[n - 1] - 1);
            Run("tap GameManager ChangeTo Home", "tap HomeCtrl EnterGame");
            Game.LeftTime = -3;
            Assert.Equal(LanguageManager.Translate("免费礼品"), finish.T_FreeGift.text);
            Run("tap FinishCtrl FreeGift", "tap RewardCtrl Close");
            Assert.InRange(RewardCtrl.RewardNum, 60, 79);
            TimeSpan left = TimeSpan.FromSeconds(steps[n]);
            // Later claims grant 60 to 79. The new cooldown is shown as whole hours then minutes
            // and seconds; for example, 14400 shows as "04:00:00".
            Assert.Equal(((int)left.TotalHours).ToString("00") + left.ToString(@"\:mm\:ss"), finish.T_FreeGift.text);
        }
        // With only 2 seconds of the 43200-second cooldown left, the label shows "00:00:0…". After
        // 2.1 seconds it shows the free-gift text again.
        PlayerPrefs.SetInt("GiftTime", MyFunction.ConvertDateTimeInt(DateTime.Now) - 43200 + 2);
        Run("tap GameManager ChangeTo Home", "tap HomeCtrl EnterGame");
        Game.LeftTime = -3;
        Assert.StartsWith("00:00:0", finish.T_FreeGift.text);
        Run("wait 2.1");
        Assert.Equal(LanguageManager.Translate("免费礼品"), finish.T_FreeGift.text);
    }

    [Fact]
    public void RewardPopupsDoubleAndForgetTheirReward()
    {
        Start();
        Run("tap HomeCtrl EnterGame");
        Game.LeftTime = -3;
        Run("tap FinishCtrl FreeGift");
        int gift = RewardCtrl.RewardNum;
        // Double adds the gift a second time, so gold becomes 2 × gift, updates the shown number
        // and hides the button.
        Run("tap RewardCtrl Double");
        Assert.Equal(2 * gift, GameManager.Gold);
        Assert.Equal((2 * gift).ToString(), Screen<RewardCtrl>(S.Reward).ShowNum.text);
        Assert.False(Screen<RewardCtrl>(S.Reward).Btn_Double.activeSelf);
        Run("tap RewardCtrl Close");
        Assert.False(Open(S.Reward));

        Reward2Ctrl popup = Screen<Reward2Ctrl>(S.Reward2);
        // The static BallID and GoldNum fields feed the popup when it opens. Close resets both to
        // 0, so their sum is 0 afterwards.
        Reward2Ctrl.BallID = 5;
        Reward2Ctrl.GoldNum = 300;
        Run("tap GameManager OpenScene Reward2");
        Assert.True(popup.Reward[0].activeSelf && popup.Reward[1].activeSelf);
        Assert.Equal("x300", popup.GoldText.text);
        Assert.Same(gm.BallSp[5], popup.BallImg.sprite);
        Run("tap Reward2Ctrl Close");
        Assert.Equal(0, Reward2Ctrl.GoldNum + Reward2Ctrl.BallID);
        // With gold only, the ball part of the popup stays hidden. Reopening after Close shows
        // neither "x20" nor the ball.
        Reward2Ctrl.GoldNum = 20;
        Run("tap GameManager OpenScene Reward2");
        Assert.False(popup.Reward[0].activeSelf);
        Assert.True(popup.Reward[1].activeSelf);
        Run("tap Reward2Ctrl Close", "tap GameManager OpenScene Reward2");
        Assert.DoesNotContain("x20", Run("show"));
        Assert.False(popup.BallImg.gameObject.activeInHierarchy);
    }
}
