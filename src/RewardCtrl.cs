/*
 * Shows a reward amount and, when bo_double is set, a button that grants the amount once more
 * after a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCtrl : SceneCtrl
{
    public static int RewardNum;

    public static bool bo_double;   

    public Text ShowNum;

    public GameObject Btn_Double;

    public GameObject RewardObj;

    void OnEnable()
    {
        AudioManager.Play(17, false);
        ShowNum.text = RewardNum.ToString();
        if (bo_double)
        {
            Btn_Double.SetActive(true);
        }
        else
        {
            Btn_Double.SetActive(false);
        }
    }

    public void Close()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Reward);
    }

    /// <summary>
    /// On a successful ad, RewardNum is added to gold again and the display shows twice the amount:
    /// with RewardNum 50, gold rises by 50 and 100 is shown. The button is then hidden, so the
    /// bonus is offered once per opening.
    /// </summary>
    public void Double()
    {
        TJSDK.Instance.AnalyzeEvent("over_doublefree");

        if (TJSDK.Instance.IsIncentReady())
        {
            TJSDK.Instance.ShowIncent((bool success) =>
            {
                if (success)
                {
                    RewardObj.GetComponent<Animation>().Play();

                    AudioManager.Play(17, false);
                    GameManager.Gold += RewardNum;
                    ShowNum.text = (RewardNum*2).ToString();
                    Btn_Double.SetActive(false);

                    FinishCtrl.instance.CheckBuyBall();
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
}
