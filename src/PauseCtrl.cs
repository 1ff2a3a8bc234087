/*
 * Pauses the game by setting Time.timeScale to 0 while this screen is shown, and both exits
 * restore it to 1. Going home from a match also costs one stage unless the stage equals the
 * checkpoint.
 */
using UnityEngine;

using DG.Tweening;

public class PauseCtrl : SceneCtrl
{
    void OnEnable()
    {
        Time.timeScale = 0;
    }

    public void Continue()
    {
        Time.timeScale = 1;
        GameManager.instance.CloseScene(GameManager.SceneName.Pause);
    }

    public void Home()
    {
        Time.timeScale = 1;
        TJSDK.Instance.CloseBanner();
        GameManager.instance.adObj.SetActive(false);
        if (GameCtrl.bo_match && MatchCtrl.instance.CurrentLv > MatchCtrl.instance.CurrentSave)
        {
            MatchCtrl.instance.CurrentLv--;
        }
        GameManager.instance.ChangeTo(GameManager.SceneName.Home);
    }
}
