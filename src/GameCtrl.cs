/*
 * Runs one round of play. StartGame resets score, rate and flags, sets the clock (StartTime
 * seconds in mode 0, 60 otherwise) and picks a backboard side. Update then drains LeftTime while
 * bo_readtime is on. The LeftTime setter drives the timer UI and ball control, slows and dims the
 * scene once time reaches zero, and calls GameOver below -2.5. GameOver uses the resurrection
 * skill once per round, or ends a match, or opens the resurrection offer or finish screen. Many
 * members are static and reach the scene through the instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 游戏数据更新和状态显示
/// </summary>
public class GameCtrl : SceneCtrl
{
    public static GameCtrl instance;
    /// <summary>
    /// Times the resurrection skill has fired this round. StartGame resets it, and GameOver uses
    /// the skill only while it is 0.
    /// </summary>
    public static int SkillResurrectionNum;
    public Transform MainCamera;
    public GameObject BallObj;
    public GameObject Mode1Time;
    public GameObject Mode2Time;
    public Backboard[] Backboard;
    public Image TimeImg;
    public Image BlackImg;
    public Text SpecialTip;
    public Text TipRate;
    public Text Ttime;
    public Text TAddTime;
    public Text TSkill;
    public static bool readtime;
    public static int progress;
    /// <summary>
    /// Arcade starting seconds. The refill and the fill-bar scale shrink by 0.04 s per point
    /// scored, down to a floor of 3.
    /// </summary>
    public static float StartTime = 7;
    public static bool bo_match;
    public static System.Action GetScoreEvent;
    /// <summary>
    /// Record captured at StartGame; FinishCtrl compares the final score with it to choose the
    /// new-record panel.
    /// </summary>
    public static int StartRecord;
    public int currentdirection;
    /// <summary>
    /// -1 shows backboard 0 and hides 1, 1 does the reverse, and any other value hides both.
    /// StartGame and Resurrection choose a side only when this is 0.
    /// </summary>
    public int CurrentDirection
    {
        get
        {
            return currentdirection;
        }
        set
        {
            currentdirection = value;
            if (value == -1)
            {
                Backboard[0].Appear();
                Backboard[1].Disappear();
            }
            else if (value == 1)
            {
                Backboard[1].Appear();
                Backboard[0].Disappear();
            }
            else
            {
                Backboard[0].Disappear();
                Backboard[1].Disappear();
            }
        }
    }
    public float lefttime;
    public float LeftTime
    {
        get
        {
            return lefttime;
        }
        set
        {
            // Mode 0 shows a fill bar that flashes between red and orange in its last 2.5 s; the
            // other mode shows mm:ss text.
            if (GameManager.Mode == 0)
            {
                if (value >= 0 && value <= 2.5f)
                {
                    if (!Mode1Time.GetComponent<Animation>().isPlaying)
                    {
                        Mode1Time.GetComponent<Animation>().Play();
                    }
                    if (!DOTween.IsTweening(TimeImg))
                    {
                        // The red channel tells which flash colour is current. Pure red (r = 1)
                        // tweens to orange and anything else tweens to red, and a new tween starts
                        // only after the previous one ends, so the bar alternates.
                        if (TimeImg.color.r != 1)
                        {
                            TimeImg.DOColor(new Color32(255, 43, 56, 255), 0.15f);
                        }
                        else
                        {
                            TimeImg.DOColor(new Color32(250, 150, 0, 255), 0.1f);
                        }
                    }
                }
                else
                {
                    // Outside the warning window the bar goes back to cyan, killing any running
                    // flash first. The r check avoids reassigning the colour every frame.
                    if (TimeImg.color.r != (18.0f / 255))
                    {
                        if (DOTween.IsTweening(TimeImg))
                        {
                            TimeImg.DOKill();
                        }
                        TimeImg.color = new Color32(18, 254, 247, 255);
                    }
                }
                // Fill is the remaining share of the round's full time. Example: StartTime 7 and
                // score 50 give 7 − 2 = 5, so 2.5 s left fills half the bar; from score 100 on,
                // the full time stays at 3.
                TimeImg.fillAmount = Mathf.Max(0, value / Mathf.Max(3, StartTime - GameManager.CurrentScore * 0.04f));
            }
            else
            {
                if (value >= 0)
                {
                    // Whole seconds as mm:ss, so 75.4 becomes 01:15. Negative values leave the
                    // last text in place.
                    Ttime.text = ((int)value / 60).ToString("00") + ":" + ((int)value % 60).ToString("00");
                }
            }
            if (value > 0)
            {
                if (BlackImg.color.a != 0)
                {
                    BlackImg.DOFade(0, 0.2f);
                }
                BallCtrl.bo_control = true;
            }
            else
            {
                // At zero the ball stops responding to control. The sound and slowdown to 0.6
                // happen once because both are guarded by timeScale still being 1, and the screen
                // dims to alpha 180/255.
                BallCtrl.bo_control = false;

                if (Time.timeScale == 1)
                {
                    AudioManager.Play(6, false);
                    Time.timeScale = 0.6f;
                }
                if (BlackImg.color.a == 0)
                {
                    BlackImg.DOFade(180.0f / 255, 1f);
                }
            }
            lefttime = value;
            // The round ends 2.5 scaled seconds after zero, about 4.2 real seconds at timeScale
            // 0.6. Update stops decreasing the value once it is under -2.5, so GameOver fires once
            // per timeout.
            if (value < -2.5f)
            {
                GameOver();
            }
        }
    }
    /// <summary>
    /// Keeps RotationCtrl.bo_rotation equal to the clock flag.
    /// </summary>
    public static bool bo_readtime
    {
        get
        {
            return readtime;
        }
        set
        {
            RotationCtrl.bo_rotation = value;
            readtime = value;
        }
    }
    /// <summary>
    /// The setter writes the progress label through instance, so it needs Awake to have run. In a
    /// match, reaching MatchTarget ends the round as a win.
    /// </summary>
    public static int Progress
    {
        get
        {
            return progress;
        }
        set
        {
            progress = value;
            instance.MatchText[1].text = LanguageManager.Translate("当前进度：") + progress;
            if (progress >= MatchCtrl.MatchTarget)
            {
                if (bo_match)
                {
                    instance.GameFinish(true);
                }
            }
        }
    }
    private void Awake()
    {
        instance = this;
        DateSetting.SetLocalScaleX(BlackImg.transform, CameraCtrl.ScreenWidth * (200.0f / 720));
        // Language 1 gets a fixed add-time label instead of the scene's text.
        if (LanguageManager.LanguageID == 1)
        {
            TAddTime.text = "+1's";
        }
        LanguageContent = LanguageManager.Translate("火！");
    }
    string LanguageContent;
    private void OnEnable()
    {
        // Add-time and skill texts start fully transparent; AddTime and ShowSkill fade them in and
        // out.
        TAddTime.color = new Color(1, 1, 1, 0);
        TSkill.color = new Color(1, 1, 0, 0);
        StartGame();
        // Match rounds show the target-and-progress panel instead of the score panel.
        if (bo_match)
        {
            MatchText[0].text = LanguageManager.Translate(MatchCtrl.GT.ToString() + "：") + MatchCtrl.MatchTarget;
            MatchObj.SetActive(true);
            ScoreObj.SetActive(false);
        }
        else
        {
            MatchObj.SetActive(false);
            ScoreObj.SetActive(true);
        }

    }
    private void OnDisable()
    {
        // Kills any camera shake left over from GetScore and snaps the camera back to its rest
        // position.
        MainCamera.DOKill();
        MainCamera.position = new Vector3(0, 0, -10);
        Mode1Time.transform.localScale = Vector3.one;
    }

    private void Update()
    {
        // Stops the clock from running on once the round has timed out.
        if (LeftTime >= -2.5f)
        {
            if (bo_readtime)
            {
                LeftTime -= Time.deltaTime;
            }
        }
    }

    void GameOver()
    {
        Time.timeScale = 1;
        // The resurrection skill revives once per round. It shows its label, counts the use and
        // refills the clock instead of ending the round.
        if (GameManager.CurrentSkill == GameManager.BallSkill.Resurrection)
        {
            if (SkillResurrectionNum == 0)
            {
                ShowSkill(GameManager.BallSkill.Resurrection);
                SkillResurrectionNum++;
                Resurrection();
                return;
            }
        }

        if (bo_match)
        {
            GameFinish(false);
        }
        else
        {
            GameManager.TriggerGameOver();
            // Outside matches, the resurrection screen is offered only when it is unused this
            // round, the score is at least 50 and the score is within 20 of the record. Example:
            // record 80 and score 65 qualifies, while score 55 does not.
            if (ResurrectionCtrl.bo_Resurrection && GameManager.CurrentScore>=50 && GameManager.Record - GameManager.CurrentScore <= 20)
            {
                GameManager.instance.OpenScene(GameManager.SceneName.Resurrection);
            }else{
                GameManager.instance.OpenScene(GameManager.SceneName.Finish);
            }
        }
    }

    /// <summary>
    /// Stops the clock, stores the outcome for MatchFinish, restores normal time and opens the
    /// match-finish screen.
    /// </summary>
    public void GameFinish(bool success)
    {
        bo_readtime = false;
        MatchFinish.bo_success = success;
        Time.timeScale = 1;
        GameManager.instance.OpenScene(GameManager.SceneName.MatchFinish);
    }

    string _event;
    string _event2;

    /// <summary>
    /// The black overlay and state are reset before LeftTime is assigned through its setter, which
    /// then restores ball control and redraws the timer without a fade. TriggerGameStart runs after
    /// the ball is active.
    /// </summary>
    public void StartGame()
    {
        AudioManager.Play(2, false);
        Progress = 0;
        StartRecord = GameManager.Record;

        BlackImg.color = new Color(1, 1, 1, 0);
        // Re-arms both the one-time resurrection offer and the resurrection skill.
        ResurrectionCtrl.bo_Resurrection = true;
        SkillResurrectionNum = 0;
        bo_readtime = false;
        GameManager.RewardGold = 0;
        GameManager.CurrentScore = 0;
        GameManager.Rate = 0;
        Ttime.text = string.Empty;
        TimeImg.fillAmount = 0;
        Mode1Time.SetActive(false);
        Mode2Time.SetActive(false);
        if (GameManager.Mode == 0)
        {
            LeftTime = StartTime;
            Mode1Time.SetActive(true);
            TJSingleton<TJSDK>.Instance.AnalyzeEventBegin("mode_Arcade");
        }
        else
        {
            LeftTime = 60;
            Mode2Time.SetActive(true);
            TJSingleton<TJSDK>.Instance.AnalyzeEventBegin("mode_Time");
        }

        BallObj.SetActive(true);
        GameManager.TriggerGameStart();
        if (CurrentDirection == 0)
        {
            // Integer Random.Range(0, 2) gives 0 or 1, which maps to side -1 or 1.
            CurrentDirection = -1 + 2 * Random.Range(0, 2);
        }
        // Reports the equipped ball (IDs 0 to 38) as an analytics event.
        switch(GameManager.instance.CurrentBallID)
        {
            case 0:
                _event = "use_BASKETBALL";
                break;
            case 1:
                _event = "use_RED_AND_BLUE";
                break;
            case 2:
                _event = "use_YELLOW";
                break;
            case 3:
                _event = "use_BOWLING_BALL";
                break;
            case 4:
                _event = "use_BLUE";
                break;
            case 5:
                _event = "use_GRAY";
                break;
            case 6:
                _event = "use_BLUE_CANDY";
                break;
            case 7:
                _event = "use_PURITY";
                break;
            case 8:
                _event = "use_BRIGHT";
                break;
            case 9:
                _event = "use_BASKETRY";
                break;
            case 10:
                _event = "use_GREEN";
                break;
            case 11:
                _event = "use_RED_CANDY";
                break;
            case 12:
                _event = "use_MAPLE_LEAVES";
                break;
            case 13:
                _event = "use_CROSS";
                break;
            case 14:
                _event = "use_CHI";
                break;
            case 15:
                _event = "use_HOU";
                break;
            case 16:
                _event = "use_U.S.A";
                break;
            case 17:
                _event = "use_EAGLE";
                break;
            case 18:
                _event = "use_BASEBALL";
                break;
            case 19:
                _event = "use_BREADBALL";
                break;
            case 20:
                _event = "use_MIN";
                break;
            case 21:
                _event = "use_MEM";
                break;
            case 22:
                _event = "use_SUN";
                break;
            case 23:
                _event = "use_RUGBY";
                break;
            case 24:
                _event = "use_GREEN_CANDY";
                break;
            case 25:
                _event="use_Tai_Chi";
                break;
            case 26:
                _event="use_BEACH_BALL";
                break;
            case 27:
                _event="use_Peking_Opera_Mask";
                break;
            case 28:
                _event="use_SPALDING";
                break;
            case 29:
                _event="use_MASTERBALL";
                break;
            case 30:
                _event="use_NBA";
                break;
            case 31:
                _event="use_FOOTBALL";
                break;
            case 32:
                _event="use_RED_LEAVES";
                break;
            case 33:
                _event="use_VOLLEYBALL";
                break;
            case 34:
                _event="use_THE_EUROPEAN_CUP_BALL";
                break;
            case 35:
                _event="use_TENNIS_BALL";
                break;
            case 36:
                _event="use_FAIRY_BALL";
                break;
            case 37:
                _event="use_NUMBER_1";
                break;
            case 38:
                _event="use_F_BALL";
                break;
        }
        TJSingleton<TJSDK>.Instance.AnalyzeEvent(_event);
        // Reports the background (scene IDs 0 to 4) as an analytics event.
        switch(GameManager.instance.CurrentSceneID)
        {
            case 0:
                _event2="background_city";
                break;
            case 1:
                _event2="background_beach";
                break;
            case 2:
                _event2="background_stadium";
                break;
            case 3:
                _event2="background_night";
                break;
            case 4:
                _event2="background_cosmos";
                break;
        }
        TJSingleton<TJSDK>.Instance.AnalyzeEvent(_event2);
    }


    /// <summary>
    /// Continues the current round. The score is kept, the rate and timer UI are reset, and the
    /// clock is refilled to the round's full arcade time, or 15 s in the other mode. Clearing
    /// bo_Resurrection stops GameOver from offering the resurrection screen again.
    /// </summary>
    public void Resurrection()
    {
        AudioManager.Play(2, false);
        ResurrectionCtrl.bo_Resurrection = false;
        BlackImg.DOFade(0, 0.2f);
        bo_readtime = false;
        GameManager.Rate = 0;
        Ttime.text = string.Empty;
        TimeImg.fillAmount = 0;
        if (GameManager.Mode == 0)
        {
            // Uses the same formula as the fill bar's full value, so the bar starts full.
            LeftTime = Mathf.Max(3, StartTime - GameManager.CurrentScore * 0.04f);
        }
        else
        {
            LeftTime = 15;
        }
        if (CurrentDirection == 0)
        {
            CurrentDirection = -1 + 2 * Random.Range(0, 2);
        }
        BallObj.SetActive(true);

    }

    /// <summary>
    /// Slides the tip in from x −1000 to 0 in 0.4 s, holds it 0.7 s, then slides it out to 1000.
    /// Multipliers above 1 are shown, with the translated prefix from 5 up; rate 3 shows "3x".
    /// </summary>
    public void SetTip(string _tip)
    {
        DateSetting.SetLocalPositionX(SpecialTip.transform, -1000);
        SpecialTip.text = _tip;
        if (GameManager.Rate > 1)
        {
            if (GameManager.Rate >= 5)
            {
                TipRate.text = LanguageContent + GameManager.Rate.ToString() + "x";
            }
            else
            {
                TipRate.text = GameManager.Rate.ToString() + "x";
            }
        }
        else
        {
            TipRate.text = string.Empty;
        }
        SpecialTip.transform.DOLocalMoveX(0, 0.4f).OnComplete(() =>
        {
            SpecialTip.transform.DOLocalMoveX(1000, 0.4f).SetDelay(0.7f);
        });
        // In mode 1 each tip adds a second while time remains.
        if (GameManager.Mode == 1)
        {
            if (LeftTime > 0)
            {
                AddTime();
            }
        }
    }
    /// <summary>
    /// Goes through the LeftTime setter, so the timer text updates. The add-time label shows at
    /// full alpha, then fades after 0.5 s.
    /// </summary>
    public void AddTime()
    {
        LeftTime++;
        TAddTime.color = new Color(1, 1, 1, 1);
        TAddTime.DOFade(0, 0.2f).SetDelay(0.5f);
    }

    public Text[] MatchText;
    public GameObject MatchObj;
    public GameObject ScoreObj;
    /// <summary>
    /// Shakes the camera around its rest point at z −10. It moves 0.2 units in a random direction,
    /// then half as far to the opposite side twice, then home. Example: angle 0 gives x 0.2, −0.1,
    /// 0.05, 0. It then raises GetScoreEvent if anything subscribed.
    /// </summary>
    public static void GetScore()
    {
        float _angle = Random.Range(0, 360);
        Vector3 CPtarget = new Vector3(Mathf.Cos(_angle * Mathf.Deg2Rad), Mathf.Sin(_angle * Mathf.Deg2Rad), 0) * 0.2f;
        CPtarget.z = -10;
        instance.MainCamera.DOMove(CPtarget, 0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            CPtarget *= -0.5f;
            CPtarget.z = -10;
            instance.MainCamera.DOMove(CPtarget, 0.3f).OnComplete(() =>
            {
                CPtarget *= -0.5f;
                CPtarget.z = -10;
                instance.MainCamera.DOMove(CPtarget, 0.3f).OnComplete(() =>
                {
                    instance.MainCamera.DOMove(new Vector3(0, 0, -10), 0.3f);
                });
            });
        });
        if (GetScoreEvent != null)
        {
            GetScoreEvent();
        }
    }
    public ParticleSystem NewRecord;
    public void BreakRecord()
    {
        SpecialTip.text = LanguageManager.Translate("新纪录！");
        NewRecord.Play();
    }

    /// <summary>
    /// 显示技能文本
    /// </summary>
    public void ShowSkill(GameManager.BallSkill _BS)
    {
        // A skill not listed below leaves the content empty.
        string content = string.Empty;
        switch (_BS)
        {
            case GameManager.BallSkill.AddTime:
                content = "时间增加";
                break;
            case GameManager.BallSkill.DoubleScore:
                content = "双倍积分";
                break;
            case GameManager.BallSkill.TripleScore:
                content = "三倍积分";
                break;
            case GameManager.BallSkill.Resurrection:
                content = "继续战斗";
                break;
            case GameManager.BallSkill.Heavy:
                content = "地心引力";
                break;
            case GameManager.BallSkill.Smaller:
                content = "球体变小";
                break;
            case GameManager.BallSkill.DoubleGold:
                content = "双倍金币";
                break;
            case GameManager.BallSkill.TripleGold:
                content = "三倍金币";
                break;
        }
        TSkill.text = LanguageManager.Translate(content);
        // Shown in opaque yellow, then faded out after one second.
        TSkill.color = new Color(1, 1, 0, 1);
        TSkill.DOFade(0, 0.2f).SetDelay(1f);
    }


    public void Pause()
    {
        // Pausing is refused once time has run out, so the timeout sequence runs to its end.
        if (LeftTime <= 0)
        {
            return;
        }
        GameManager.instance.OpenScene(GameManager.SceneName.Pause);
    }
}
