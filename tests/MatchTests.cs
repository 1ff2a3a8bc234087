/*
 * Drives the match screen: browsing tournaments, paying the daily fee, winning and losing levels,
 * buying the offered ball, moving the save point, claiming a tournament reward, and dropping a
 * level by leaving a match. OpenMatch seeds the number of owned balls and extra save keys, then
 * opens the screen. The Match property is looked up again after each Start.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.SceneName;

public class MatchTests : Scene
{
    MatchCtrl Match
    {
        get { return Screen<MatchCtrl>(S.Match); }
    }

    /// <summary>
    /// A save owning balls 0..balls-1, with the given keys, on the match screen.
    /// </summary>
    void OpenMatch(int balls, params string[] keys)
    {
        // Range(1, balls - 1) yields Ball1 to Ball(balls - 1), which with Ball0 gives balls owned;
        // for example, OpenMatch(5) adds Ball1 to Ball4. A balls value of 0 would give Range a
        // negative count, which it rejects.
        Start(false, Enumerable.Range(1, balls - 1).Select(i => "Ball" + i).Concat(keys).ToArray());
        Run("tap HomeCtrl Mode");
    }

    [Fact]
    public void MatchScreenBrowsesTheTournaments()
    {
        // Progress 7 in tournament 0 and 2 in tournament 1 opens on tournament 1. The level marker
        // sits at group 2 and the save marker at group 0.
        OpenMatch(15, "Match0=7", "Match1=2");
        Assert.Equal(GameDataManager.MatchName[1], Match.MatchTitle.text);
        Assert.Same(Match.LvGroup[2], Match.Lv.parent);
        Assert.Same(Match.LvGroup[0], Match.Save.parent);
        // Tournament 0 is the first, so the left arrow is dimmed to 0.5. It is also completed,
        // with an unclaimed reward, and its level marker is at group 7.
        Run("tap MatchCtrl ArrowL");
        Assert.Equal(0.5f, Match.ArrowImg[0].color.a);
        Assert.Equal(LanguageManager.Translate("已完成"), Match.BtnText.text);
        Assert.True(Match.RedTip.activeSelf);
        Assert.Same(Match.LvGroup[7], Match.Lv.parent);
        Run("tap MatchCtrl ArrowR", "tap MatchCtrl ArrowR");
        Assert.Equal(LanguageManager.Translate("开始"), Match.BtnText.text);
        Assert.Equal(1, Match.ArrowImg[0].color.a);
        // With 15 balls, tournament 3 is locked: its button is dimmed and StartMatch opens neither
        // the fee board nor a game.
        Run("tap MatchCtrl ArrowR");
        Assert.Equal(LanguageManager.Translate("等级不足"), Match.BtnText.text);
        Assert.Equal(0.5f, Match.Btn[1].alpha);
        Run("tap MatchCtrl StartMatch");
        Assert.False(Match.TipBoardCG.gameObject.activeSelf || Open(S.Game));
        // Tournament 6 is the last, so the right arrow is dimmed.
        Run("tap MatchCtrl ArrowR", "tap MatchCtrl ArrowR", "tap MatchCtrl ArrowR", "tap MatchCtrl ArrowR");
        Assert.Equal(GameDataManager.MatchName[6], Match.MatchTitle.text);
        Assert.Equal(0.5f, Match.ArrowImg[1].color.a);

        Run("tap MatchCtrl OpenMatchTip", "wait 0.3");
        Assert.Equal(1, Match.TipMatchCG.alpha);
        Run("tap MatchCtrl CloseMatchTip");
        Assert.False(Match.TipMatchCG.gameObject.activeSelf);
        Run("tap MatchCtrl Home");
        Assert.True(Open(S.Home));
    }

    [Fact]
    public void StartingAMatchTakesTheDailyFeeOnce()
    {
        OpenMatch(5);
        GameManager.Gold = 100;
        // The first start of the day shows a 10-gold fee board. Confirm takes 100 to 90 and opens
        // the game in match mode with the level's score target of 20.
        Run("tap MatchCtrl StartMatch");
        Assert.True(Match.TipBoardCG.gameObject.activeSelf && !Open(S.Game));
        Assert.Contains("10", Match.Tips[0].text);
        Run("tap MatchCtrl Confirm");
        Assert.Equal(90, GameManager.Gold);
        Assert.True(Open(S.Game) && GameCtrl.bo_match);
        Assert.Equal(LanguageManager.Translate("游戏得分：") + 20, Screen<GameCtrl>(S.Game).MatchText[0].text);
        // A second start on the same day skips the fee, so gold stays at 90.
        Run("tap GameManager ChangeTo Match", "tap MatchCtrl StartMatch");
        Assert.True(Open(S.Game));
        Assert.Equal(90, GameManager.Gold);

        OpenMatch(5);
        GameManager.Gold = 5;
        Run("tap MatchCtrl Home", "tap HomeCtrl Shop", "tap ShopCtrl Home", "tap HomeCtrl Mode");
        // With 5 gold the fee cannot be paid, so Confirm opens shop page 0 instead.
        Run("tap MatchCtrl StartMatch", "tap MatchCtrl Confirm");
        Assert.True(Open(S.Shop) && Screen<ShopCtrl>(S.Shop).Page[0].activeSelf);
        Run("tap ShopCtrl Home", "tap HomeCtrl Mode", "tap MatchCtrl StartMatch", "tap MatchCtrl BuyPackage");
        Assert.True(Match.TipBoardCG.gameObject.activeSelf);
        TJSDK.Instance.answerPaid = true;
        // A paid package closes the fee board and lets the match start without touching gold,
        // which stays at 5.
        Run("tap MatchCtrl BuyPackage");
        Assert.False(Match.TipBoardCG.gameObject.activeSelf);
        Run("tap MatchCtrl StartMatch");
        Assert.True(Open(S.Game));
        Assert.Equal(5, GameManager.Gold);
    }

    [Fact]
    public void WinningRaisesTheLevelAndLosingOffersABall()
    {
        OpenMatch(5, "Gift1");
        // With Gift1 in the save, no fee board comes up here. A progress of 20 wins level 0 and
        // moves to level 1.
        Run("tap MatchCtrl StartMatch");
        GameCtrl.Progress = 20;
        Assert.True(Open(S.MatchFinish) && MatchFinish.bo_success);
        Assert.Equal(1, Match.CurrentLv);
        Run("tap MatchFinish Back", "tap MatchCtrl StartMatch");
        Assert.Equal(MatchCtrl.GameType.总投中数, MatchCtrl.GT);
        // Losing drops the level back to 0 and offers ball 17 or 18. Single makes sure exactly one
        // of them is the sprite shown.
        Screen<GameCtrl>(S.Game).LeftTime = -3;
        MatchFinish finish = Screen<MatchFinish>(S.MatchFinish);
        Assert.False(MatchFinish.bo_success);
        Assert.Equal(0, Match.CurrentLv);
        Assert.True(finish.BallShopObj.activeSelf);
        int ball = new[] { 17, 18 }.Single(id => finish.BallImg.sprite == gm.BallSp[id]);
        Assert.Equal(GameDataManager.BallSkill(ball), finish.SkillText.text);
        Assert.Contains(GameDataManager.BallName[ball], finish.Tip.text);

        Run("tap MatchFinish Buy");
        Assert.False(PlayerPrefs.HasKey("Ball" + ball));
        TJSDK.Instance.answerPaid = true;
        // Only a paid Buy grants the ball. It also equips the ball, moves the save to level 1 and
        // hides the offer.
        Run("tap MatchFinish Buy");
        Assert.True(PlayerPrefs.HasKey("Ball" + ball));
        Assert.Equal(ball, gm.CurrentBallID);
        Assert.Equal(1, Match.CurrentSave);
        Assert.False(finish.BallShopObj.activeSelf);
        Run("tap MatchFinish Back");
        Assert.True(Open(S.Match));

        // With both level and save at 6, a loss keeps level 6. A progress of 1 wins it and reaches
        // level 7.
        PlayerPrefs.SetInt("Match0", 6);
        PlayerPrefs.SetInt("MatchSave0", 6);
        Run("tap MatchCtrl StartMatch");
        Screen<GameCtrl>(S.Game).LeftTime = -3;
        Assert.Equal(6, Match.CurrentLv);
        Run("tap MatchFinish Back", "tap MatchCtrl StartMatch");
        GameCtrl.Progress = 1;
        Assert.Equal(7, Match.CurrentLv);
    }

    [Fact]
    public void SavingMovesTheSaveToTheLevelForGoldOrAVideo()
    {
        OpenMatch(5, "Gift1", "Match0=3");
        // At level 3 with save 0, the save board offers both gold and video.
        Run("tap MatchCtrl SaveLv");
        Assert.True(Match.TipSaveCG.gameObject.activeSelf && Match.BtnSaveAdv.activeSelf);
        GameManager.Gold = 25;
        // The save costs 20 gold (25 to 5). Once the save matches the level, SaveLv no longer
        // opens the board.
        Run("tap MatchCtrl SaveConfirmGold");
        Assert.Equal(3, Match.CurrentSave);
        Assert.Equal(5, GameManager.Gold);
        Run("tap MatchCtrl SaveLv");
        Assert.False(Match.TipSaveCG.gameObject.activeSelf);

        PlayerPrefs.SetInt("Match0", 4);
        // With the ad state "on", the video button is hidden, yet SaveConfirmAdv still moves the
        // save to level 4.
        TJSDK.Instance.OnADLocCallBack("on");
        Run("tap MatchCtrl SaveLv");
        Assert.False(Match.BtnSaveAdv.activeSelf);
        Run("tap MatchCtrl SaveConfirmAdv");
        Assert.Equal(4, Match.CurrentSave);

        PlayerPrefs.SetInt("Match0", 5);
        // Only 5 gold is left, so the gold save opens shop page 0 and leaves the save at 4.
        Run("tap MatchCtrl SaveLv", "tap MatchCtrl SaveConfirmGold");
        Assert.Equal(4, Match.CurrentSave);
        Assert.True(Open(S.Shop) && Screen<ShopCtrl>(S.Shop).Page[0].activeSelf);
    }

    [Fact]
    public void AFinishedTournamentGivesItsRewardOnce()
    {
        OpenMatch(5, "Gift1", "Match0=7");
        Run("tap MatchCtrl ArrowL");
        Assert.True(Match.RedTip.activeSelf);
        // Claiming tournament 0's reward grants 100 gold and Ball31, shows the Reward2 popup and
        // clears the red tip. A second claim adds nothing and opens no popup.
        Run("tap MatchCtrl GetReward");
        Assert.Equal(100, GameManager.Gold);
        Assert.True(PlayerPrefs.HasKey("Ball31") && Open(S.Reward2));
        Assert.Equal("x100", Screen<Reward2Ctrl>(S.Reward2).GoldText.text);
        Assert.False(Match.RedTip.activeSelf);
        Run("tap Reward2Ctrl Close", "tap MatchCtrl GetReward");
        Assert.Equal(100, GameManager.Gold);
        Assert.False(Open(S.Reward2));
    }

    [Fact]
    public void PauseHomeInAMatchDropsTheLevelNotBelowTheSave()
    {
        OpenMatch(5, "Gift1", "Match0=3", "MatchSave0=2");
        // Leaving through pause drops level 3 to 2. A second exit keeps it at 2, because the level
        // never falls below the save.
        foreach (int level in new[] { 2, 2 })
        {
            Run("tap MatchCtrl StartMatch", "tap GameCtrl Pause", "tap PauseCtrl Home");
            Assert.Equal(level, Match.CurrentLv);
            Run("tap HomeCtrl Mode");
        }
    }
}
