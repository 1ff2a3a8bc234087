/*
 * Shows the result after a match and applies it to the selected match's stage: a win raises the
 * stage by one, and a loss lowers it by one unless it already sits on the checkpoint. On a loss it
 * may offer one unowned ball chosen for the mode just played. Buying that ball marks it owned,
 * equips it and moves the checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MatchFinish : SceneCtrl
{
    /// <summary>
    /// OnEnable reads this to choose between the win and loss branches.
    /// </summary>
    public static bool bo_success = false;

    public Text Title;

    public Text SkillText;

    public Text Tip;

    public Image TitleImg;

    public Image BallImg;

    public Sprite FailSp;

    List<int> ShopID = new List<int>();

    public GameObject BallShopObj;

    int BallId;

    void Awake()
    {

    }

    void OnEnable()
    {
        // Fades the game screen out behind this screen.
        GameManager.instance.Scenes[(int)GameManager.SceneName.Game].CG.DOFade(0, 0.5f);

        GameCtrl.instance.CurrentDirection = 0;

        if (bo_success)
        {
            BallShopObj.SetActive(false);
            TitleImg.overrideSprite = null;
            Title.text = LanguageManager.Translate("闯关成功");
            // A win moves the stage up one, so stage 6 becomes 7, which MatchCtrl treats as
            // finished.
            MatchCtrl.instance.CurrentLv++;
        }
        else
        {
            TJSDK.Instance.AnalyzeEvent("match_fail");
            SetShopBall();
            TitleImg.overrideSprite = FailSp;

            // A loss costs one stage unless the stage already equals the checkpoint.
            if(MatchCtrl.instance.CurrentLv > MatchCtrl.instance.CurrentSave)
            {
                MatchCtrl.instance.CurrentLv--;
            }

            Title.text = LanguageManager.Translate("闯关失败");
        }

        TitleImg.SetNativeSize();
    }

    /// <summary>
    /// Builds the candidate balls for GT, drops any whose "Ball" key marks them owned, and picks
    /// one at random. Looping over the array rather than the list lets removal run during the loop.
    /// Example: for 擦板球 with ball 18 owned, the pick is 14 or 19.
    /// </summary>
    void SetShopBall()
    {
        ShopID.Clear();

        int[] BallArray = new int[0];
        switch (MatchCtrl.GT)
        {
            case MatchCtrl.GameType.游戏得分:
                BallArray = new int[] { 17, 18 };
                break;
            case MatchCtrl.GameType.总投中数:
                BallArray = new int[] { 17, 18 };
                break;
            case MatchCtrl.GameType.最高连中:
                BallArray = new int[] { 17, 18 };
                break;
            case MatchCtrl.GameType.擦板球:
                BallArray = new int[] { 18, 14, 19 };
                break;
            case MatchCtrl.GameType.空心球:
                BallArray = new int[] { 18, 20 };
                break;
            case MatchCtrl.GameType.高弧度球:
                BallArray = new int[] { 18, 20 };
                break;
            case MatchCtrl.GameType.压哨球:
                BallArray = new int[] { 18, 17, 19 };
                break;
        }

        ShopID = new List<int>(BallArray);
        
        foreach(int id in BallArray)
        {
            if (PlayerPrefs.HasKey("Ball" + id))
                ShopID.Remove(id);
        }

        // When every candidate is owned, or GT matched no case, the offer is hidden.
        if(ShopID.Count == 0)
        {
            BallShopObj.SetActive(false);
        }
        else
        {
            BallShopObj.SetActive(true);

            BallId = ShopID[Random.Range(0, ShopID.Count)];
            SkillText.text = GameDataManager.BallSkill(BallId);
            Tip.text = string.Format(LanguageManager.Translate("使用{0}，过关更简单！"), GameDataManager.BallName[BallId]);
            BallImg.sprite = GameManager.instance.BallSp[BallId];
            BallImg.SetNativeSize();
        }
    }

    public void Back()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Match);
    }

    public void Buy()
    {
        AudioManager.Play(14, false);

        if (ShopCtrl.bo_buy)
        {
            ShopCtrl.bo_buy = false;
            TJSDK.Instance.PayAndroid("6", "篮球购买", GameDataManager.BallName[BallId], delegate (bool b)
            {
                if (b)
                {
                    PlayerPrefs.SetInt("Ball" + BallId, 0);
                    GameManager.instance.CurrentBallID = BallId;

                    // After a purchase, the checkpoint is set one above the current stage.
                    MatchCtrl.instance.CurrentSave = MatchCtrl.instance.CurrentLv + 1;
                    BallShopObj.SetActive(false);
                }

                ShopCtrl.bo_buy = true;
            });
        }
    }
}
