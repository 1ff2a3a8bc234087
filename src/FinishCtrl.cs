/*
 * Drives the end-of-round screen. On enable it adds to the "TotalGame" data entry, fades the game
 * view out, and shows either the new-record or the plain record panel by comparing the score with
 * the record captured at round start. It also ends the mode's analytics timer that
 * GameCtrl.StartGame began. The free gift runs on a growing cooldown kept in PlayerPrefs
 * ("GiftNum" counts claims, "GiftTime" stamps the last one), and a repeating invoke counts it down
 * once a second until OnDisable cancels it. A rewarded ad grants gold once per visit, and the
 * buy-ball prompt appears while any key from Ball1 to Ball21 is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;
/// <summary>
/// 结算中继
/// </summary>
public class FinishCtrl : SceneCtrl
{
    public static FinishCtrl instance;

    /// <summary>
    /// Cooldown in seconds before the next free gift, growing with the number of gifts already
    /// claimed. No claims gives none, then 5 min, 15 min, 30 min, 1 h, 2 h, 4 h and 8 h, and 12 h
    /// from the eighth claim on. Example: after two claims the wait is 900 s.
    /// </summary>
    int GiftCD
    {
        get
        {
            int _number = PlayerPrefs.GetInt("GiftNum", 0);
            switch (_number)
            {
                case 0:
                    return 0;
                case 1:
                    return 300;
                case 2:
                    return 900;
                case 3:
                    return 1800;
                case 4:
                    return 3600;
                case 5:
                    return 7200;
                case 6:
                    return 14400;
                case 7:
                    return 28800;
                default:
                    return 43200;
            }
        }
    }

    public Text T_BuyBall;
    public Text T_FreeGift;

    public ParticleSystem SceneEF;
    /// <summary>
    /// Allows one rewarded-ad gold grant per visit. OnEnable sets it back to true and a paid-out ad
    /// clears it.
    /// </summary>
    bool bo_freegold = true;
    /// <summary>
    /// Seconds left on the gift cooldown. CheckGift sets it, ReduceCD counts it down, and FreeGift
    /// refuses while it is above zero.
    /// </summary>
    int LeftCD;
    public Image Btn_FreeGold;
    public Image Btn_BuyBall;
    public Image Btn_Gift;
    public GameObject Obj_FreeGold;
    public GameObject Obj_BuyBall;
    public GameObject ObjRecord;
    public GameObject ObjNewRecord;
    int GameNum;

    private void Awake()
    {
        instance = this;
        LanguageContent[0] = LanguageManager.Translate("免费礼品");
        LanguageContent[1] = LanguageManager.Translate("赢得一只新球");
        LanguageContent[2] = LanguageManager.Translate("还剩{0}金币");
    }
    /// <summary>
    /// Filled in Awake with translated texts. Index 0 is the ready-gift label and index 1 the
    /// buy-ball prompt.
    /// </summary>
    private string[] LanguageContent = new string[3];
    private void OnEnable()
    {
        DataCtrl.AddData("TotalGame");

        ShowAdv();

        // Fades the game scene's canvas group out over 0.5 s; Restart fades it back in.
        GameManager.instance.Scenes[(int)GameManager.SceneName.Game].CG.DOFade(0, 0.5f);
        // Zero hides both backboards, so the next StartGame picks a fresh random side.
        GameCtrl.instance.CurrentDirection = 0;

        CheckGift();
        CheckBuyBall();
        bo_freegold = true;
        Btn_FreeGold.color = Color.white;
        Obj_FreeGold.SetActive(true);
        Obj_FreeGold.SetActive(false);
        ObjRecord.SetActive(false);
        ObjNewRecord.SetActive(false);
        // StartRecord is the record snapshot taken by GameCtrl.StartGame, so only a score above
        // the pre-round record shows the new-record panel and effect.
        if (GameCtrl.StartRecord < GameManager.CurrentScore)
        {
            SceneEF.Play();
            ObjNewRecord.SetActive(true);
        }
        else
        {
            ObjRecord.SetActive(true);
        }
        // Closes the analytics timer opened under the same event name in GameCtrl.StartGame.
        if (GameManager.Mode == 0)
        {
            TJSingleton<TJSDK>.Instance.AnalyzeEventEnd("mode_Arcade");
        }
        else
        {
            TJSingleton<TJSDK>.Instance.AnalyzeEventEnd("mode_Time");
        }
    }
    private void OnDisable()
    {
        // Stops the countdown while the screen is hidden; CheckGift restarts it on the next visit.
        CancelInvoke("ReduceCD");
    }

    /// <summary>
    /// Called once a second by the InvokeRepeating set up in CheckGift. Shows LeftCD as hh:mm:ss,
    /// so 3725 gives 01:02:05, and at zero it stops itself and shows the ready label.
    /// </summary>
    void ReduceCD()
    {
        LeftCD--;
        T_FreeGift.text = (LeftCD/3600).ToString("00") + ":" + (LeftCD%3600 / 60).ToString("00") + ":" + (LeftCD%60).ToString("00");
        if (LeftCD == 0)
        {
            CancelInvoke("ReduceCD");
            T_FreeGift.text = LanguageContent[0];
        }
    }
    void CheckGift()
    {
        // Remaining time is the cooldown minus the seconds elapsed since "GiftTime". Example: a
        // 900 s cooldown with 1000 s elapsed gives -100, which counts as ready.
        LeftCD = GiftCD - MyFunction.ConvertDateTimeInt(System.DateTime.Now) + PlayerPrefs.GetInt("GiftTime");
        // Ready shows a full-colour button; otherwise the button is greyed and the countdown
        // ticks.
        if (LeftCD <= 0)
        {
            T_FreeGift.text = LanguageContent[0];
            Btn_Gift.color = Color.white;
        }
        else
        {
            T_FreeGift.text = (LeftCD / 3600).ToString("00") + ":" + (LeftCD % 3600 / 60).ToString("00") + ":" + (LeftCD % 60).ToString("00");
            // First tick comes after 1 s, then one every second.
            InvokeRepeating("ReduceCD", 1, 1);
            Btn_Gift.color = new Color32(100, 100, 100, 255);
        }
    }
    /// <summary>
    /// Shows the buy-ball prompt unless every key from Ball1 to Ball21 exists. The loop breaks at
    /// the first missing key and falls through to show it; it returns early only when it reaches i
    /// = 21 and finds Ball21 present.
    /// </summary>
    public void CheckBuyBall()
    {
        Obj_BuyBall.SetActive(false);

        for (int i = 1; i < 22; i++)
        {
            if (!PlayerPrefs.HasKey("Ball" + i))
            {
                break;
            }
            if (i == 21)
            {
                if (PlayerPrefs.HasKey("Ball21"))
                {
                    return;
                }
            }
        }
        T_BuyBall.text = LanguageContent[1];
        Btn_BuyBall.color = Color.white;
        Obj_BuyBall.SetActive(true);
    }

    /// <summary>
    /// Counts finishes from 0 to 4 and wraps to 0 on the fifth, but only while the "Gift2" key is
    /// absent.
    /// </summary>
    void ShowAdv()
    {
        if (!PlayerPrefs.HasKey("Gift2"))
        {
            GameNum++;
            if (GameNum >= 5)
            {
                GameNum = 0;
            }
        }
    }

    /// <summary>
    /// Plays the click sound and returns home, then closes the banner and hides the ad placeholder
    /// object.
    /// </summary>
    public void Home()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
        TJSingleton<TJSDK>.Instance.CloseBanner();
        GameManager.instance.adObj.SetActive(false);

    }
    /// <summary>
    /// Closes this screen, fades the game view back in and starts a fresh round. A banner is
    /// requested only when ads are not removed and the ad location reports Open, and the
    /// placeholder object follows the banner callback's result.
    /// </summary>
    public void Restart()
    {
        GameManager.instance.CloseScene(GameManager.SceneName.Finish);
        GameManager.instance.Scenes[(int)GameManager.SceneName.Game].CG.DOFade(1, 0.2f);
        GameCtrl.instance.StartGame();
        if (!GameManager.IsNoAD())
        {
            if (TJSingleton<TJSDK>.Instance.GetAdLocState() == AdLocation.AdLocState.Open)
            {
                TJSingleton<TJSDK>.Instance.ShowBanner((b =>
                {
                    if (b)
                    {
                        GameManager.instance.adObj.SetActive(true);
                    }
                    else
                    {
                        GameManager.instance.adObj.SetActive(false);
                    }
                }));
            }
        }
    }
    /// <summary>
    /// Writes the stored screenshot as JPEG to shareimg.jpg under the persistent data path,
    /// replacing any earlier file. That path goes to the SDK share call with an empty iOS link and
    /// an empty callback.
    /// </summary>
    public void Share()
    {
        string filepath = string.Format("{0}/shareimg.jpg", Application.persistentDataPath);
        byte[] bytes = ShareManager.instance.screenShot.EncodeToJPG();
        File.WriteAllBytes(filepath, bytes);
        string _subject = "疯狂投篮";
        string _content = "疯狂投篮，全新的玩法，超好玩，简直有毒啊!";
        string ioslink = string.Empty;
        TJSingleton<TJSDK>.Instance.Share(_subject, _content, filepath, ioslink, (b => { }));
    }

    /// <summary>
    /// Only one payout is allowed per visit. If a rewarded ad is ready it is shown, and success
    /// adds 20 to 39 gold (integer Random.Range excludes 40), opens the reward screen, greys the
    /// button and re-checks the buy-ball prompt. A failed or unavailable ad shows the no-ad notice
    /// instead.
    /// </summary>
    public void FreeGold()
    {
        if (!bo_freegold)
        {
            return;
        }
        AudioManager.Play(14, false);
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("over_ads");
        if (TJSingleton<TJSDK>.Instance.IsIncentReady())
        {
            TJSingleton<TJSDK>.Instance.ShowIncent(success =>
            {
                if (success)
                {
                    RewardCtrl.bo_double = false;
                    RewardCtrl.RewardNum = Random.Range(20, 40);
                    GameManager.Gold += RewardCtrl.RewardNum;
                    GameManager.instance.OpenScene(GameManager.SceneName.Reward);
                    Btn_FreeGold.color = new Color32(100, 100, 100, 255);
                    bo_freegold = false;
                    CheckBuyBall();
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

    public void FreeGift()
    {
        // Claims are refused while the cooldown is still running.
        if (LeftCD > 0)
        {
            return;
        }
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("over_free");
        AudioManager.Play(14, false);
        // GiftDay holds the start of the last claim's day, so a later month is a new day. The first
        // gift of a day pays 120..129, later ones pay 60..79.
        if (MyFunction.ConvertDateTimeInt(System.DateTime.Today) != PlayerPrefs.GetInt("GiftDay", 0))
        {
            PlayerPrefs.SetInt("GiftDay", MyFunction.ConvertDateTimeInt(System.DateTime.Today));
            RewardCtrl.RewardNum = Random.Range(120, 130);
        }
        else
        {
            RewardCtrl.RewardNum = Random.Range(60, 80);
        }
        RewardCtrl.bo_double = true;
        GameManager.Gold += RewardCtrl.RewardNum;
        // Each claim raises "GiftNum", which lengthens the next cooldown through GiftCD. It also
        // stamps "GiftTime" with now, so the CheckGift call below restarts the countdown from the
        // new cooldown.
        PlayerPrefs.SetInt("GiftNum", PlayerPrefs.GetInt("GiftNum", 0) + 1);
        PlayerPrefs.SetInt("GiftTime", MyFunction.ConvertDateTimeInt(System.DateTime.Now));
        GameManager.instance.OpenScene(GameManager.SceneName.Reward);
        CheckGift();
        CheckBuyBall();
    }
    public void BuyBall()
    {
        AudioManager.Play(14, false);
        GameManager.instance.OpenScene(GameManager.SceneName.BuyBall);
    }
}
