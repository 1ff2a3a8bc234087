/*
 * Checks the shop tabs and court pages, money purchases and packages, limited free coins, ball
 * item states and buying, court unlocking, snapping of paged lists, labels bound to values, and
 * the tuning panel. Item relies on ShopBallSkin children coming back in ball-ID order, so that the
 * index equals the ball number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = GameManager.SceneName;

public class ShopTests : Scene
{
    ShopCtrl Shop
    {
        get { return Screen<ShopCtrl>(S.Shop); }
    }

    ShopBallSkin Item(int ball)
    {
        return Shop.BallContent.GetComponentsInChildren<ShopBallSkin>()[ball];
    }

    [Fact]
    public void ShopOpensOnItsTabAndLeavingTheCourtPageAppliesAnUnlockedCourt()
    {
        // Gift0 hides the first gift button. Shop opens on page 1, and opening page 3 logs the
        // court background sound.
        Start(false, "Gift0", "Ball1", "Ball2", "Ball3", "Ball4");
        Run("tap HomeCtrl Shop");
        Assert.True(Shop.Page[1].activeSelf && !Shop.Page[0].activeSelf);
        Assert.False(Shop.BtnGift[0].activeSelf);
        Assert.True(Shop.BtnGift[1].activeSelf);
        Assert.Contains("interface_background", Run("tap Toggle#3 set_isOn true"));
        Assert.True(Shop.Page[3].activeSelf && !Shop.Page[1].activeSelf);
        // Dragging 2000 to the left lands on a locked court. Leaving the page then keeps court 0.
        Run("drag -2000", "wait 0.5", "tap Toggle#0 set_isOn true");
        Assert.Equal(0, gm.CurrentSceneID);
        // The reopened court page starts from the court in use. One drag reaches court 1, which is
        // unlocked, so leaving the page applies it and its background.
        Run("tap Toggle#3 set_isOn true", "wait 0.5", "drag -720", "wait 0.5", "tap Toggle#2 set_isOn true");
        Assert.True(Shop.Page[2].activeSelf);
        Assert.Equal(1, gm.CurrentSceneID);
        Assert.Same(gm.BGsp[1], gm.BGImg.sprite);
        Run("tap ShopCtrl Home", "tap HomeCtrl Gift");
        Assert.True(Shop.Page[2].activeSelf);
        Run("tap ShopCtrl Home");
        Assert.True(Open(S.Home));
    }

    [Fact]
    public void GoldPacksAndPackagesGiveWhatIsPaidFor()
    {
        Start();
        // Purchases without a paid answer change nothing: gold stays 0 and only one ball is owned.
        Run("tap HomeCtrl Shop", "tap ShopCtrl BuyGold 3", "tap ShopCtrl BuyPackage 2");
        Assert.Equal(0, GameManager.Gold);
        Assert.Equal(1, gm.BallNum);
        // Gold packs grant 3→500, 6→1000, 8→1500 and 16→3200. Every pack except the 3 pack also
        // removes ads.
        foreach (var (money, gold, noAd) in new[] { (3, 500, false), (6, 1000, true), (8, 1500, true), (16, 3200, true) })
        {
            Start();
            TJSDK.Instance.answerPaid = true;
            Run("tap HomeCtrl Shop", "tap ShopCtrl BuyGold " + money);
            Assert.Equal(gold, GameManager.Gold);
            Assert.Equal("x" + gold, Screen<Reward2Ctrl>(S.Reward2).GoldText.text);
            Assert.Equal(noAd, GameManager.IsNoAD());
        }
        Start();
        TJSDK.Instance.answerPaid = true;
        // Package 0 grants Ball38 and 300 gold and hides its button. Packages 1 and 2 together
        // raise gold from 300 to 2300 and unlock all 39 balls and no-ads.
        Run("tap HomeCtrl Gift", "tap ShopCtrl BuyPackage 0");
        Assert.True(PlayerPrefs.HasKey("Ball38") && !Shop.BtnGift[0].activeSelf);
        Assert.Equal(300, GameManager.Gold);
        Assert.Same(gm.BallSp[38], Screen<Reward2Ctrl>(S.Reward2).BallImg.sprite);
        Run("tap Reward2Ctrl Close", "tap ShopCtrl BuyPackage 1");
        Assert.True(PlayerPrefs.HasKey("Gift1") && !Shop.BtnGift[1].activeSelf);
        Run("tap ShopCtrl BuyPackage 2");
        Assert.Equal(39, gm.BallNum);
        Assert.Equal(2300, GameManager.Gold);
        Assert.True(GameManager.IsNoAD() && PlayerPrefs.HasKey("Gift2"));
    }

    [Fact]
    public void FreeCoinsFiveVideosAtMost()
    {
        Start();
        Run("tap HomeCtrl Shop");
        TJSDK.Instance.incentReady = false;
        Run("tap ShopCtrl FreeCoin");
        Assert.True(gm.NoAdTip.activeSelf);
        TJSDK.Instance.incentReady = true;
        // Two videos show "2/5". Four more taps make six watched videos, yet gold stops at 100 and
        // ADTimes at 5, so the sixth is not counted and the offer is hidden.
        Run("tap ShopCtrl FreeCoin", "tap ShopCtrl FreeCoin");
        Assert.EndsWith("2/5", Shop.adCountText.text);
        Shop.freeGo.SetActive(true);
        Run("tap ShopCtrl FreeCoin", "tap ShopCtrl FreeCoin", "tap ShopCtrl FreeCoin", "tap ShopCtrl FreeCoin");
        Assert.Equal(100, GameManager.Gold);
        Assert.Equal(5, PlayerPrefs.GetInt("ADTimes"));
        Assert.False(Shop.freeGo.activeSelf);
    }

    [Fact]
    public void BallItemsShowTheirStateAndChoosingUsesAnOwnedBall()
    {
        Start(false, "Ball1", "Ball2", "Ball3");
        Run("tap HomeCtrl Shop");
        // Sprite 0 marks the ball in use, sprite 1 an owned ball, and sprite 3 a locked ball,
        // which also shows its lock.
        Assert.Same(Shop.BallBtnSp[0], Item(0).BtnImg.sprite);
        Assert.Same(Shop.BallBtnSp[1], Item(3).BtnImg.sprite);
        Assert.Same(Shop.BallBtnSp[3], Item(5).BtnImg.sprite);
        Assert.True(Item(5).LockImg.gameObject.activeSelf && !Item(3).LockImg.gameObject.activeSelf);

        // Choosing owned ball 3 equips it and swaps the in-use and owned sprites with ball 0.
        Run("tap ShopBallSkin#3 Choose");
        Assert.Equal(3, gm.CurrentBallID);
        Assert.Same(gm.BallSp[3], gm.BallImg.sprite);
        Assert.Same(Shop.BallBtnSp[1], Item(0).BtnImg.sprite);
        Assert.Same(Shop.BallBtnSp[0], Item(3).BtnImg.sprite);
        // ShowSkin is the shared detail panel. After 0.2 seconds its ball image has risen above 0,
        // and the count reads 4 of 39.
        ShopBallSkin show = ShopBallSkin.ShowSkin;
        Run("wait 0.2");
        Assert.True(show.BallImg.transform.localPosition.y > 0);
        Assert.Equal(LanguageManager.Translate("已收集\n{0}/{1}").Replace("{0}/{1}", "4/39"), show.NumText.text);

        // Balls 25, 35 and 38 come only from rewards, so they show their source tip and no buy
        // button.
        foreach (var (ball, tip) in new[] { (25, "成就奖励"), (35, "赛事奖励"), (38, "新人礼包") })
        {
            Run("tap ShopBallSkin#" + ball + " Choose");
            Assert.Equal(LanguageManager.Translate(tip), show.TipText.text);
            Assert.False(show.BtnBuy.activeSelf);
        }
        // Choosing locked ball 17 shows its name, skill and buy button without equipping it. Only
        // a paid Buy equips it.
        Run("tap ShopBallSkin#17 Choose");
        Assert.Equal(3, gm.CurrentBallID);
        Assert.Equal(GameDataManager.BallName[17], show.NameText.text);
        Assert.Equal(GameDataManager.BallSkill(17), show.SkillText.text);
        Assert.True(show.BtnBuy.activeSelf);
        Run("tap ShopBallSkin Buy");
        Assert.False(PlayerPrefs.HasKey("Ball17"));
        TJSDK.Instance.answerPaid = true;
        Run("tap ShopBallSkin Buy");
        Assert.Equal(17, gm.CurrentBallID);
        Assert.Same(Shop.BallBtnSp[0], Item(17).BtnImg.sprite);
        Assert.Same(Shop.BallBtnSp[1], Item(3).BtnImg.sprite);
        Assert.True(PlayerPrefs.HasKey("Scene1"));
    }

    [Fact]
    public void CourtsUnlockByAchievementAndTheCourtInUseStartsAGame()
    {
        Start(false, "Ball1", "Ball2", "Ball3", "Ball4");
        Run("tap HomeCtrl SceneSkin", "wait 0.5");
        SceneSkinCtrl skin = Screen<SceneSkinCtrl>(S.SceneSkin);
        // The court in use, court 0, shows an empty choose label and the sprite marking it as
        // chosen.
        Assert.Equal("", skin.TChoose.text);
        Assert.Same(skin.ShowImg[1], skin.Btn_choose.sprite);
        Run("drag -720", "wait 0.5");
        Assert.Equal(LanguageManager.Translate("选择"), skin.TChoose.text);
        Assert.Equal(GameDataManager.SceneName[1], skin.TSceneName.text);
        Run("tap SceneSkinCtrl Choose");
        Assert.Equal(1, gm.CurrentSceneID);
        Assert.Same(gm.BGsp[1], gm.BGImg.sprite);
        Run("drag -720", "wait 0.5", "tap SceneSkinCtrl Choose");
        // Court 2 needs 10 balls; with five owned, Choose only shows that tip and keeps court 1.
        Assert.Equal(string.Format(LanguageManager.Translate("收集{0}颗篮球解锁"), 10), skin.TSceneTip.text);
        Assert.Equal(1, gm.CurrentSceneID);
        GameCtrl.bo_match = true;
        // Choosing the court already in use starts a game and clears bo_match. With court 1 in
        // use, the game logs the beach background.
        Run("drag 720", "wait 0.5", "tap SceneSkinCtrl Choose");
        Assert.True(Open(S.Game) && !Open(S.SceneSkin) && !GameCtrl.bo_match);
        Assert.Contains("background_beach", Run("tap GameManager ChangeTo SceneSkin", "tap SceneSkinCtrl Home", "tap HomeCtrl EnterGame"));
    }

    [Fact]
    public void PageListsSnapToTheNearestPageWithinTheEnds()
    {
        Start(false, "CurrentScene=2", "CurrentBall=3");
        Run("tap HomeCtrl SceneSkin", "wait 0.5");
        UIScrollRect list = Screen<SceneSkinCtrl>(S.SceneSkin).UISR;
        // CurrentScene=2 opens the list at -1440, which is -720 × 2.
        Assert.Equal(-1440, list.Content.anchoredPosition.x, 1);
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        // Starting from -1440, a drag of -300 gives -1740 (2.4 pages), which snaps back to 2. A
        // drag of -400 gives -1840 (2.6 pages), which snaps to 3. Very large drags clamp to page 0
        // and to the last page, 4. Each snap plays clip 0.
        foreach (var (dx, page) in new[] { (-300, 2), (-400, 3), (5000, 0), (-99999, 4) })
        {
            Run("drag " + dx, "wait 0.5");
            Assert.Equal(-720 * page, list.Content.anchoredPosition.x, 1);
        }
        Assert.Same(audio.Clips[0], audio.Effect.clip);
        Run("tap GameManager ChangeTo Home", "tap HomeCtrl BallSkin", "wait 0.5");
        // The ball list opens at -2160, the page of CurrentBall=3.
        Assert.Equal(-2160, Object.FindObjectOfType<UIScrollRect>().Content.anchoredPosition.x, 1);
    }

    [Fact]
    public void LabelsFollowTheirValues()
    {
        Start(false, "Gold=7", "Record=40", "Ball1", "Ball2", "Ball3", "Ball4");
        Assert.Equal("7", Label(S.Home, "Gold"));
        Assert.Equal("40", Label(S.Home, "Record"));
        // A record of 40 with five balls selects achievement title 1.
        Assert.Equal(GameDataManager.Title[1], Label(S.Home, "AchieveTitle"));
        GameManager.Gold = 12;
        Assert.Equal("12", Label(S.Home, "Gold"));
        Run("tap HomeCtrl EnterGame");
        Transform score = Screen<GameCtrl>(S.Game).ScoreObj.transform.GetComponentsInChildren<UIData>()[0].transform;
        GameManager.CurrentScore = 3;
        GameManager.Rate = 2;
        Assert.Equal("3", Label(S.Game, "Score"));
        Assert.Equal("2", Label(S.Game, "Rate"));
        Run("wait 0.1");
        // A change of score makes its label grow past 1.2 at 0.1 seconds and settle back to 1 by
        // 0.4 seconds.
        Assert.True(score.localScale.x > 1.2f);
        Run("wait 0.3");
        Assert.Equal(1, score.localScale.x, 3);
        GameManager.RewardGold = 9;
        Screen<GameCtrl>(S.Game).LeftTime = -3;
        Assert.Equal("9", Label(S.Finish, "RewardGold"));
        Assert.Equal("3", Label(S.Finish, "Score"));
    }

    [Fact]
    public void TuningPanelShowsTheDefaultsAndClampsTheBounce()
    {
        Start();
        Run("tap GMCtrl OpenScene");
        GMCtrl panel = Object.FindObjectOfType<GMCtrl>();
        // The panel's defaults, in field order, are 35, 3.2, 13 and 0.6.
        Assert.Equal(new[] { "35", "3.2", "13", "0.6" }, panel.InputBtn.Select(f => f.text));
        Run("tap GMCtrl InputMass 40", "tap GMCtrl InputForceX 2.5", "tap GMCtrl InputBounce 5");
        // A bounce of 5 is clamped to 1 in both the field and the physics material. A bounce of -2
        // is clamped to 0, and a non-numeric mass makes the command throw.
        Assert.Equal("1", panel.InputBtn[3].text);
        Assert.Equal(1, panel.PM.bounciness);
        Assert.ThrowsAny<System.Exception>(() => Run("tap GMCtrl InputMass abc"));
        Run("tap GMCtrl InputBounce -2", "tap GMCtrl CloseScene", "tap HomeCtrl EnterGame", "touch");
        Assert.Equal("0", panel.InputBtn[3].text);
        Rigidbody ball = Screen<GameCtrl>(S.Game).BallObj.GetComponent<Rigidbody>();
        // The mass and horizontal force typed in the panel carry over into the next throw.
        Assert.Equal(40, ball.mass);
        Assert.Equal(2.5f * Screen<GameCtrl>(S.Game).CurrentDirection, ball.velocity.x);
    }
}
