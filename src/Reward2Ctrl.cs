/*
 * Shows the ball and gold prize that the opener, such as MatchCtrl.GetReward, stored in the static
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reward2Ctrl : SceneCtrl
{
    public static int GoldNum=0;

    public static int BallID;

    public Image BallImg;

    public Text GoldText;

    public GameObject[] Reward;

    void OnEnable()
    {
        // An id of 0 means no ball is shown.
        if (BallID > 0)
        {
            BallImg.sprite = GameManager.instance.BallSp[BallID];
            Reward[0].SetActive(true);
        }

        if (GoldNum > 0)
        {
            GoldText.text = "x" + GoldNum;
            Reward[1].SetActive(true);
        }
    }

    /// <summary>
    /// Clears the statics and hides both items so a later open shows only what was set for it.
    /// </summary>
    void OnDisable()
    {
        GoldNum = 0;
        BallID = 0;

        Reward[0].SetActive(false);
        Reward[1].SetActive(false);
    }

    public void Close()
    {
        AudioManager.Play(14, false);
        GameManager.instance.CloseScene(GameManager.SceneName.Reward2);
    }
}
