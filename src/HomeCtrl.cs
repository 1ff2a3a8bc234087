/*
 * Controls the home menu. On enable it clears the backboard side, refreshes the achievement tip
 * and shows the gift button only while the "Gift0" key is absent. It also starts the mini display
 * when the SDK is initialised and GameManager.tjmini is 0, and locks the match entry at
 * achievement level 0. The Escape key asks the SDK to quit. Button handlers play click sound 14
 * and switch scenes, and several also log analytics events or call CloseTJ.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主场景界面控制
/// </summary>
public class HomeCtrl : SceneCtrl
{
    private void Start()
    {
        AudioManager.Play(18, true);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TJSingleton<TJSDK>.Instance.QuitGame();
        }
    }

    private void OnEnable()
    {
        // GameCtrl.instance stays null until the game scene's Awake has run.
        if (GameCtrl.instance != null)
        {
            GameCtrl.instance.CurrentDirection = 0;
        }
        GameManager.instance.Scenes[(int)GameManager.SceneName.Achievement].GetComponent<AchievementCtrl>().Tip();
        // The loop covers index 0 only.
        for (int i = 0; i < 1; i++)
        {
            if (PlayerPrefs.HasKey("Gift" + i))
            {
                BtnGift[i].SetActive(false);
            }
            else
            {
                BtnGift[i].SetActive(true);
            }
        }
        if (TJSingleton<TJSDK>.Instance.isInit)
        {
            if (GameManager.tjmini == 0)
            {
                TjminiCon.instance.StartShow();
            }
        }

        Tips.SetActive(false);
        if (AchievementCtrl.AchieveLv == 0)
        {
            Lock.SetActive(true);
        }
        else
        {
            Lock.SetActive(false);
        }
    }

    public GameObject[] BtnGift;
    public GameObject Lock;
    public GameObject Tips;
    public Image Btn_Mode;
    /// <summary>
    /// 进入成就系统界面
    /// </summary>
    public void Achievement()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("entrance_achievement");
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.Achievement);
    }
    /// <summary>
    /// 进入大赛
    /// </summary>
    public void Mode()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("mode_match");
        AudioManager.Play(14, false);
        // At achievement level 0 the match is locked. The first tap shows the tip, and later taps
        // replay its animation unless it is already playing.
        if (AchievementCtrl.AchieveLv == 0)
        {
            if (!Tips.activeSelf)
            {
                Tips.SetActive(true);
            }
            else
            {
                if (!Tips.GetComponent<Animation>().isPlaying)
                {
                    Tips.GetComponent<Animation>().Play();
                }
            }
        }
        else
        {
            GameManager.instance.ChangeTo(GameManager.SceneName.Match);
        }
    }
    /// <summary>
    /// 进入游戏
    /// </summary>
    public void EnterGame()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("mode_normal");
        // Clears match mode, so the round uses the score panel and the normal game-over flow.
        GameCtrl.bo_match = false;
        GameManager.instance.ChangeTo(GameManager.SceneName.Game);
    }
    /// <summary>
    /// 进入皮肤界面
    /// </summary>
    public void BallSkin()
    {
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.BallSkin);
        GameManager.instance.CloseTJ();
    }
    /// <summary>
    /// Creates keys Scene0 to Scene{AchieveLv} with value 0 where missing and leaves existing
    /// values alone. Example: level 2 ensures Scene0, Scene1 and Scene2.
    /// </summary>
    public static void CheckScene()
    {
        for (int i = 0; i <= AchievementCtrl.AchieveLv; i++)
        {
            if (!PlayerPrefs.HasKey("Scene" + i))
            {
                PlayerPrefs.SetInt("Scene" + i, 0);
            }
        }
    }
    /// <summary>
    /// 进入场景界面
    /// </summary>
    public void SceneSkin()
    {
        CheckScene();
        AudioManager.Play(14, false);
        GameManager.instance.ChangeTo(GameManager.SceneName.SceneSkin);
        GameManager.instance.CloseTJ();
    }
    /// <summary>
    /// 进入数据界面
    /// </summary>
    public void OpenData()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("entrance_data");
        AudioManager.Play(14, false);

        GameManager.instance.ChangeTo(GameManager.SceneName.Data);
        GameManager.instance.CloseTJ();
    }

    /// <summary>
    /// 音乐开关
    /// </summary>
    public void SoundSwitch()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("switch_music");
        AudioManager.Switch = !AudioManager.Switch;
        AudioManager.Play(14, false);
    }
    /// <summary>
    /// 模式切换：游乐场 / 时间
    /// </summary>
    public void ModeSwitch()
    {
        AudioManager.Play(14, false);
        // Flips between mode 0 and mode 1.
        GameManager.Mode = 1 - GameManager.Mode;
    }
    /// <summary>
    /// 震动开关
    /// </summary>
    public void ShakePhone()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("switch_vibrate");
        AudioManager.Play(14, false);
        GameManager.ShakePhone = !GameManager.ShakePhone;
    }

    /// <summary>
    /// 进入商城界面
    /// </summary>
    public void Shop()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("entrance_shop");
        AudioManager.Play(14, false);
        // Shop and Gift both open the shop scene; ShopCtrl.TargetToggle is set to 1 here and 2 in
        // Gift.
        ShopCtrl.TargetToggle = 1;
        GameManager.instance.CloseTJ();
        GameManager.instance.ChangeTo(GameManager.SceneName.Shop);
    }
    /// <summary>
    /// 进入礼包界面
    /// </summary>
    public void Gift()
    {
        TJSingleton<TJSDK>.Instance.AnalyzeEvent("entrance_packs");
        AudioManager.Play(14, false);
        ShopCtrl.TargetToggle = 2;
        GameManager.instance.ChangeTo(GameManager.SceneName.Shop);
    }

    public GameObject noAd;
    public void RemoveAd()
    {
        // Pays through the SDK. On success it hides the remove-ad button, removes ads in both the
        // SDK and GameManager, and closes the banner. A failed payment changes nothing.
        TJSingleton<TJSDK>.Instance.PayAndroid("2", "去除广告", "2元去除广告", (b =>
        {
            if (b)
            {
                noAd.SetActive(false);
                TJSingleton<TJSDK>.Instance.SetAwakeTime(999);
                TJSingleton<TJSDK>.Instance.RemoveAd();
                GameManager.RemoveAD();
                TJSingleton<TJSDK>.Instance.CloseBanner();
            }
        }));
    }
}
