/*
 * Drives the match-selection screen: the arrows step through matches 0 to 6, and each match keeps
 * its own stage and checkpoint in PlayerPrefs under keys built from the selected index. Changing
 * CurrentMatch refreshes the arrows, runs Check to place the markers and dim or enable the save
 * and start buttons, and sets the title. Starting a match may first require a daily gold ticket.
 * It then fills MatchTarget and GT and switches to the game scene, where MatchFinish and PauseCtrl
 * change the stage through instance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MatchCtrl : SceneCtrl
{
    public enum GameType
    {
        游戏得分,
        总投中数,
        最高连中,      
        擦板球,
        空心球,
        高弧度球,
        压哨球,
    }   

    /// <summary>
    /// MatchFinish and PauseCtrl read and change the selected match's stage and checkpoint through
    /// this reference.
    /// </summary>
    public static MatchCtrl instance;

    public static int MatchTarget;

    /// <summary>
    /// Cast from the stage index, so stage 0 plays the first mode and stage 6 the last.
    /// </summary>
    public static GameType GT;

    public Text MatchTitle;

    public Image[] ArrowImg;

    public CanvasGroup[] Btn;

    public Transform Lv;

    public Transform Save;

    public Transform[] LvGroup;

    int currentmatch = 0;

    public GameObject RedTip;

    public Text BtnText;

    public CanvasGroup TipBoardCG;

    public Text[] Tips;

    public CanvasGroup TipSaveCG;

    public CanvasGroup TipMatchCG;

    public Text SaveTips;

    public GameObject BtnSaveAdv;

    /// <summary>
    /// Kept within 0 to 6 by ArrowL and ArrowR; any change reruns Check because CurrentLv and
    /// CurrentSave are keyed by this index.
    /// </summary>
    int CurrentMatch
    {
        get
        {
            return currentmatch;
        }
        set
        {
            currentmatch = value;
            if (currentmatch == 0)
            {
                ArrowImg[0].color = new Color(1, 1, 1, 0.5f);
            }
            else if(currentmatch == 6)
            {
                ArrowImg[1].color = new Color(1, 1, 1, 0.5f);
            }
            else
            {
                ArrowImg[0].color = Color.white;
                ArrowImg[1].color = Color.white;
            }

            Check();

            MatchTitle.text = GameDataManager.MatchName[currentmatch];
        }
    }

    int ticket = 0;

    /// <summary>
    /// Values 0 to 6 are the stage to play next, and 7 means all stages are cleared; it is read
    /// from PlayerPrefs on each access, so it always follows CurrentMatch.
    /// </summary>
    public int CurrentLv
    {
        get
        {
            return PlayerPrefs.GetInt("Match" + CurrentMatch, 0);
        }
        set
        {
            PlayerPrefs.SetInt("Match" + CurrentMatch, value);
        }
    }

    /// <summary>
    /// Checkpoint stage: after a loss or quitting, the stage drops by one but not below this value.
    /// Example: stage 3 with checkpoint 1 falls to 2, then 1, then stays at 1.
    /// </summary>
    public int CurrentSave
    {
        get
        {
            return PlayerPrefs.GetInt("MatchSave" + CurrentMatch, 0);
        }
        set
        {
            PlayerPrefs.SetInt("MatchSave" + CurrentMatch, value);
        }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Selects the first match whose stage is not past 6, which is the earliest unfinished one.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < 7; i++)
        {
            if (PlayerPrefs.GetInt("Match" + i, 0) <= 6)
            {
                CurrentMatch = i;
                break;
            }
        }
    }

    void OnEnable()
    {
        Check();
    }

    void Check()
    {
        // Reparenting to the stage's slot and zeroing local Y pins the marker onto that slot.
        Lv.parent = LvGroup[CurrentLv];
        DateSetting.SetLocalPositionY(Lv, 0);
        Save.parent = LvGroup[CurrentSave];
        DateSetting.SetLocalPositionY(Save, 0);

        // Saving does nothing when the checkpoint already equals the stage or the match is
        // finished; SaveLv uses the same test.
        if (CurrentSave == CurrentLv || CurrentLv > 6)
        {
            Btn[0].alpha = 0.5f;
        }
        else
        {
            Btn[0].alpha = 1f;
        }

        // Matches unlock with AchievementCtrl.AchieveLv: with AchieveLv 3, matches 0 to 2 can
        // start, and match 3 gets the dimmed button and its own label.
        if (CurrentMatch > (AchievementCtrl.AchieveLv - 1) || CurrentLv > 6)
        {
            Btn[1].alpha = 0.5f;
            if (CurrentLv > 6)
            {
                BtnText.text = LanguageManager.Translate("已完成");
            }
            else
            {
                BtnText.text = LanguageManager.Translate("等级不足");
            }          
        }
        else
        {
            Btn[1].alpha = 1f;
            BtnText.text = LanguageManager.Translate("开始");
        }

        if (CurrentLv > 6 && !PlayerPrefs.HasKey("MatchReard" + CurrentMatch))
        {
            RedTip.SetActive(true);
        }
        else
        {
            RedTip.SetActive(false);
        }
    }

    void OpenTip()
    {
        Tips[0].text = string.Format(LanguageManager.Translate("每日首次进入比赛需要扣除{0}金币"), GameDataManager.Ticket[CurrentMatch]);

        if (GameManager.Gold >= GameDataManager.Ticket[CurrentMatch])
        {
            Tips[1].text = string.Empty;
        }
        else
        {
            Tips[1].text = LanguageManager.Translate("金币不足,点击确认前往商店");
        }

        TipBoardCG.gameObject.SetActive(true);
        // ChangeStartValue(0, -1) restarts the fade from alpha 0 and keeps the 0.2 second
        // duration.
        TipBoardCG.DOFade(1, 0.2f).ChangeStartValue(0, -1).SetEase(Ease.Linear);
    }

    void OpenSaveTip()
    {
        if (TJSDK.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
        {
            BtnSaveAdv.SetActive(false);
            SaveTips.text = LanguageManager.Translate("你想要花费20金币，保存当前进度么？");
        }
        else
        {
            BtnSaveAdv.SetActive(true);
            SaveTips.text = LanguageManager.Translate("你想要花费20金币或者观看广告，保存当前进度么？");
        }
        TipSaveCG.gameObject.SetActive(true);
        TipSaveCG.DOFade(1, 0.2f).ChangeStartValue(0, -1).SetEase(Ease.Linear);
    }

    public void Home()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }

    public void ArrowL()
    {
        if (CurrentMatch > 0)
        {
            AudioManager.Play(14, false);
            CurrentMatch--;
        }
    }

    public void ArrowR()
    {
        if (CurrentMatch < 6)
        {
            AudioManager.Play(14, false);
            CurrentMatch++;
        }
    }

    public void SaveLv()
    {
        if (CurrentSave == CurrentLv || CurrentLv > 6)
        {
            return;
        }

        AudioManager.Play(14, false);

        OpenSaveTip();
    }

    public void StartMatch()
    {
        if (CurrentMatch > (AchievementCtrl.AchieveLv - 1) || CurrentLv > 6)
        {
            return;
        }

        AudioManager.Play(14, false);

        // Holds the day of the month on which the ticket was last paid for this match; if that is
        // not today and no "Gift1" key exists, the ticket board opens instead. Example: after
        // paying on day 12, another start on day 12 goes straight in.
        if(PlayerPrefs.GetInt("Ticket" + CurrentMatch, 0) != System.DateTime.Now.Day && !PlayerPrefs.HasKey("Gift1"))
        {
            OpenTip();
            return;
        }

        GameCtrl.bo_match = true;
        MatchTarget = GameDataManager.MatchTarget[CurrentMatch][CurrentLv];
        GT = (GameType)CurrentLv;
        GameManager.instance.ChangeTo(GameManager.SceneName.Game);
    }

    /// <summary>
    /// Pays the completion prize once per finished match, and the reward key written afterwards
    /// blocks repeats. Gold is 100, 200, 300 or 400 for matches 0–1, 2–3, 4–5 and 6, and the ball
    /// id is 31 plus the match index.
    /// </summary>
    public void GetReward()
    {
        AudioManager.Play(14, false);

        if (CurrentLv > 6 && !PlayerPrefs.HasKey("MatchReard" + CurrentMatch))
        {
            int goldnum = 0;
            int ballid = 0;
            switch (CurrentMatch)
            {
                case 0:
                    goldnum = 100;
                    ballid = 31;
                    break;
                case 1:
                    goldnum = 100;
                    ballid = 32;
                    break;
                case 2:
                    goldnum = 200;
                    ballid = 33;
                    break;
                case 3:
                    goldnum = 200;
                    ballid = 34;
                    break;
                case 4:
                    goldnum = 300;
                    ballid = 35;
                    break;
                case 5:
                    goldnum = 300;
                    ballid = 36;
                    break;
                case 6:
                    goldnum = 400;
                    ballid = 37;
                    break;
            }
            // These must be set before Reward2 opens, because Reward2Ctrl reads them in OnEnable
            // and clears them in OnDisable.
            Reward2Ctrl.GoldNum = goldnum;
            Reward2Ctrl.BallID = ballid;

            GameManager.Gold += goldnum;

            // The "Ball" key marks the ball as owned; MatchFinish.SetShopBall checks the same key.
            PlayerPrefs.SetInt("Ball" + ballid, 0);
            GameManager.instance.OpenScene(GameManager.SceneName.Reward2);

            PlayerPrefs.SetInt("MatchReard" + CurrentMatch, 0);
            RedTip.SetActive(false);
        }
    }

    /// <summary>
    /// With enough gold, this logs events, charges the ticket and stores today's day so later
    /// starts today skip the board, then opens the game; otherwise it sends the player to the shop.
    /// </summary>
    public void Confirm()
    {
        AudioManager.Play(14, false);
        TipBoardCG.gameObject.SetActive(false);

        if (GameManager.Gold >= GameDataManager.Ticket[CurrentMatch])
        {
            TJSDK.Instance.AnalyzeEvent("match_first");

            string content = string.Empty;
            switch (CurrentMatch)
            {
                case 0:
                    // The event name is the match label plus the one-based stage number.
                    content = "CUBA" + (CurrentLv + 1);
                    break;
                case 1:
                    content = "NBL" + (CurrentLv + 1);
                    break;
                case 2:
                    content = "Asian" + (CurrentLv + 1);
                    break;
                case 3:
                    content = "European" + (CurrentLv + 1);
                    break;
                case 4:
                    content= "NBA" + (CurrentLv + 1);
                    break;
                case 5:
                    content = "FIBA" + (CurrentLv + 1);
                    break;
                case 6:
                    content = "Olympic" + (CurrentLv + 1);
                    break;
            }
            if (!string.IsNullOrEmpty(content))
            {
                TJSDK.Instance.AnalyzeEvent(content);
            }

            GameManager.Gold -= GameDataManager.Ticket[CurrentMatch];
            PlayerPrefs.SetInt("Ticket" + CurrentMatch, System.DateTime.Now.Day);
            GameCtrl.bo_match = true;
            MatchTarget = GameDataManager.MatchTarget[CurrentMatch][CurrentLv];
            GT = (GameType)CurrentLv;
            GameManager.instance.ChangeTo(GameManager.SceneName.Game);
        }
        else
        {
            ShopCtrl.TargetToggle = 0;
            GameManager.instance.ChangeTo(GameManager.SceneName.Shop);
        }
    }

    public void CloseTipBoard()
    {
        AudioManager.Play(14, false);
        TipBoardCG.gameObject.SetActive(false);
    }

    /// <summary>
    /// The checkpoint moves only when the rewarded ad reports success; otherwise the board stays
    /// open and ShowNoAd runs.
    /// </summary>
    public void SaveConfirmAdv()
    {
        TJSDK.Instance.AnalyzeEvent("save_ads");
        AudioManager.Play(14, false);

        if (TJSDK.Instance.IsIncentReady())
        {
            TJSDK.Instance.ShowIncent((bool success) =>
            {
                if (success)
                {
                    CurrentSave = CurrentLv;
                    Check();

                    TipSaveCG.gameObject.SetActive(false);
                }
                else
                {
                    StartCoroutine(GameManager.instance.ShowNoAd());
                }
            });
        }
        else
        {
            StartCoroutine(GameManager.instance.ShowNoAd());
        }
    }

    /// <summary>
    /// The board closes first; with at least 20 gold the checkpoint moves to the current stage,
    /// otherwise the shop opens and nothing is charged.
    /// </summary>
    public void SaveConfirmGold()
    {
        TJSDK.Instance.AnalyzeEvent("save_coin");

        AudioManager.Play(14, false);
        TipSaveCG.gameObject.SetActive(false);

        if (GameManager.Gold >= 20)
        {
            GameManager.Gold -= 20;
            CurrentSave = CurrentLv;
            Check();
        }
        else
        {
            ShopCtrl.TargetToggle = 0;
            GameManager.instance.ChangeTo(GameManager.SceneName.Shop);
        }
    }

    public void CloseSaveBoard()
    {
        AudioManager.Play(14, false);
        TipSaveCG.gameObject.SetActive(false);
    }

    public void OpenMatchTip()
    {
        TJSDK.Instance.AnalyzeEvent("entrance_help");
        AudioManager.Play(14, false);
        TipMatchCG.gameObject.SetActive(true);
        TipMatchCG.DOFade(1, 0.2f).ChangeStartValue(0, -1).SetEase(Ease.Linear);
    }

    public void CloseMatchTip()
    {
        AudioManager.Play(14, false);
        TipMatchCG.gameObject.SetActive(false);
    }

    /// <summary>
    /// ShopCtrl.bo_buy is cleared while the payment runs so repeated taps start no second payment,
    /// and the callback resets it whatever the result. A successful purchase writes "Gift1", which
    /// waives the daily ticket in StartMatch.
    /// </summary>
    public void BuyPackage()
    {
        TJSDK.Instance.AnalyzeEvent("match_pack2");

        AudioManager.Play(14, false);

        if (ShopCtrl.bo_buy)
        {
            ShopCtrl.bo_buy = false;
            TJSDK.Instance.PayAndroid("8", "礼包购买", "2", delegate (bool b)
            {
                if (b)
                {
                    PlayerPrefs.SetInt("Gift1", 0);
                    TipBoardCG.gameObject.SetActive(false);
                }

                ShopCtrl.bo_buy = true;
            });
        }
    }

}
