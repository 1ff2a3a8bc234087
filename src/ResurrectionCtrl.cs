/*
 * Offers a revive through a rewarded ad; declining closes this screen and opens the finish screen.
 */
using UnityEngine;

public class ResurrectionCtrl : SceneCtrl
{
    public static bool bo_Resurrection=false;

    void OnEnable()
    {
        TJSDK.Instance.AnalyzeEvent("again_achieve");
    }

    public void Yes()
    {
        TJSDK.Instance.AnalyzeEvent("again_ads");
        if (TJSDK.Instance.IsIncentReady())
        {
            // The revive happens only on a successful ad; a failed or unavailable ad leaves this
            // screen open and runs ShowNoAd.
            TJSDK.Instance.ShowIncent((bool success) =>
            {
                if (success)
                {
                    GameManager.instance.CloseScene(GameManager.SceneName.Resurrection);
                    GameCtrl.instance.Resurrection();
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

    public void No()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Resurrection);
        GameManager.instance.OpenScene(GameManager.SceneName.Finish);
    }
}
