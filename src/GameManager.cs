/*
 * Owns the screens and the saved state. Screens open and close by SceneName index: ChangeTo closes
 * every open screen before opening the next, while OpenScene alone lays one over the rest. Gold,
 * record, mode and the chosen ball and background persist in PlayerPrefs, but score, streak and
 * reward gold live only in statics. Every setter of a shown value raises GameDataManager.Check so
 * labels refresh, and the start and game-over events let other managers react.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏管理：界面切换、存档数据和游戏事件
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// One per screen, in the order of Scenes.
    /// </summary>
    public enum SceneName
    {
        Home,
        Game,
        Pause,
        Finish,
        Reward,
        Reward2,
        Resurrection,
        Match,
        MatchFinish,
        BallSkin,
        SceneSkin,
        Achievement,
        Data,
        Shop,
        BuyBall,
        Teach,
    }

    public enum BallSkill
    {
        None,
        AddTime,
        DoubleScore,
        TripleScore,
        Resurrection,
        Heavy,
        Smaller,
        DoubleGold,
        TripleGold,
    }

    public static GameManager instance;
    public static SceneName CurrentScene;
    public static int ADTimes;
    public static int tjmini = 0;
    public static Action GameStartEvent;
    public static Action GameOverEvent;
    public SceneCtrl[] Scenes;
    public GameObject adObj;
    public GameObject NoAdTip;
    public Sprite[] BallSp;
    public Sprite[] BGsp;
    public Image BallImg;
    public Image BGImg;

    static int currentscore;
    static int rate;
    static int rewardgold;

    void Awake()
    {
        instance = this;
        // ADTimes loads once here. The sprite lookups need BallSp and BGsp filled and the saved
        // ids in range.
        ADTimes = PlayerPrefs.GetInt("ADTimes", 0);
        BallImg.sprite = BallSp[CurrentBallID];
        BGImg.sprite = BGsp[CurrentSceneID];
    }

    void OnEnable()
    {
        // Added on enable and removed on disable, so a re-enabled manager doesn't vibrate twice
        // per score.
        GameCtrl.GetScoreEvent += Vibrate;
    }

    void OnDisable()
    {
        GameCtrl.GetScoreEvent -= Vibrate;
    }

    /// <summary>
    /// 首次启动进入教学，并送新手球
    /// </summary>
    void Start()
    {
        // A missing Teach key marks the first launch. Ball0 makes ball 0 owned, since ownership is
        // the key's presence, whatever its value.
        if (!PlayerPrefs.HasKey("Teach"))
        {
            PlayerPrefs.SetInt("Teach", 0);
            PlayerPrefs.SetInt("Ball0", 0);
            ChangeTo(SceneName.Teach);
        }
        else
        {
            ChangeTo(SceneName.Home);
        }
    }

    void Vibrate()
    {
        if (ShakePhone)
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// Closes every open screen and opens this one as the main screen.
    /// </summary>
    public void ChangeTo(SceneName s)
    {
        foreach (SceneCtrl sc in Scenes)
        {
            // Only open screens get CloseScene, so a closed screen is never closed twice.
            if (sc.gameObject.activeSelf)
            {
                sc.CloseScene();
            }
        }
        // Set before opening, so the opened screen can already read the new value.
        CurrentScene = s;
        OpenScene(s);
    }

    public void OpenScene(SceneName s)
    {
        // Opens without closing others, so one screen can lie over another.
        Scenes[(int)s].OpenScene();
    }

    public void CloseScene(SceneName s)
    {
        Scenes[(int)s].CloseScene();
    }

    /// <summary>
    /// 暂无广告提示
    /// </summary>
    public IEnumerator ShowNoAd()
    {
        // Runs only through StartCoroutine, and the tip stays for 1.5 seconds of scaled game time.
        NoAdTip.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        NoAdTip.SetActive(false);
    }

    public void CloseTJ()
    {
        TjminiCon.instance.gameObject.SetActive(false);
    }

    public int CurrentBallID
    {
        get
        {
            return PlayerPrefs.GetInt("CurrentBall", 0);
        }
        set
        {
            // Saves and swaps the shown sprite at once, so value must index BallSp.
            PlayerPrefs.SetInt("CurrentBall", value);
            BallImg.sprite = BallSp[value];
        }
    }

    public int CurrentSceneID
    {
        get
        {
            return PlayerPrefs.GetInt("CurrentScene", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CurrentScene", value);
            BGImg.sprite = BGsp[value];
        }
    }

    /// <summary>
    /// 已拥有的篮球数
    /// </summary>
    public int BallNum
    {
        get
        {
            int num = 0;
            // A ball counts when its Ball key exists, so a stored 0 still counts; the built scene
            // has 39 ids.
            for (int i = 0; i < BallSp.Length; i++)
            {
                if (PlayerPrefs.HasKey("Ball" + i))
                {
                    num++;
                }
            }
            return num;
        }
    }

    static void Check(GameDataManager.DataStyle ds)
    {
        // Null when nothing listens, and raising is then skipped.
        if (GameDataManager.Check != null)
        {
            GameDataManager.Check(ds);
        }
    }

    public static int Gold
    {
        get
        {
            return PlayerPrefs.GetInt("Gold", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            Check(GameDataManager.DataStyle.Gold);
        }
    }

    public static int Record
    {
        get
        {
            return PlayerPrefs.GetInt("Record", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Record", value);
            Check(GameDataManager.DataStyle.Record);
        }
    }

    /// <summary>
    /// Score, streak and reward gold live only in memory and keep their values until code sets
    /// them.
    /// </summary>
    public static int CurrentScore
    {
        get
        {
            return currentscore;
        }
        set
        {
            currentscore = value;
            Check(GameDataManager.DataStyle.Score);
        }
    }

    public static int Rate
    {
        get
        {
            return rate;
        }
        set
        {
            rate = value;
            Check(GameDataManager.DataStyle.Rate);
        }
    }

    public static int RewardGold
    {
        get
        {
            return rewardgold;
        }
        set
        {
            rewardgold = value;
            Check(GameDataManager.DataStyle.RewardGold);
        }
    }

    /// <summary>
    /// 0 游乐场，1 时间
    /// </summary>
    public static int Mode
    {
        get
        {
            return PlayerPrefs.GetInt("Mode", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Mode", value);
            Check(GameDataManager.DataStyle.Mode);
        }
    }

    public static bool ShakePhone
    {
        get
        {
            // Vibration is on unless it was saved as 0.
            return PlayerPrefs.GetInt("ShakePhone", 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("ShakePhone", value ? 1 : 0);
        }
    }

    public static BallSkill CurrentSkill
    {
        get
        {
            // Reads instance, so it works only after GameManager.Awake.
            return GameDataManager.Skill(instance.CurrentBallID);
        }
    }

    public static void TriggerGameStart()
    {
        if (GameStartEvent != null)
        {
            GameStartEvent();
        }
    }

    /// <summary>
    /// Keeps the better of record and score, then tells the listeners.
    /// </summary>
    public static void TriggerGameOver()
    {
        // The record is saved before listeners run, so they already see it. A score of 42 over a
        // record of 30 makes Record 42 and refreshes Record labels.
        if (CurrentScore > Record)
        {
            Record = CurrentScore;
        }
        if (GameOverEvent != null)
        {
            GameOverEvent();
        }
    }

    public static void RemoveAD()
    {
        // Ads count as removed once the key exists; the stored 0 is never read.
        PlayerPrefs.SetInt("NoAD", 0);
    }

    public static bool IsNoAD()
    {
        return PlayerPrefs.HasKey("NoAD");
    }
}
