/*
 * Tracks the achievement level, one level per five owned balls. It lights the home red dot while
 * the level is higher than the one stored the last time this screen opened.
 */
using UnityEngine;

/// <summary>
/// 成就界面：每收集5颗球升一级
/// </summary>
public class AchievementCtrl : SceneCtrl
{
    /// <summary>
    /// 主界面成就按钮上的红点
    /// </summary>
    public GameObject RedDot;

    public static int AchieveLv
    {
        get
        {
            return GameManager.instance.BallNum / 5;
        }
    }

    void OnEnable()
    {
        PlayerPrefs.SetInt("AchieveSeen", AchieveLv);
    }

    /// <summary>
    /// 有未看过的新等级时显示红点
    /// </summary>
    public void Tip()
    {
        RedDot.SetActive(AchieveLv > PlayerPrefs.GetInt("AchieveSeen", 0));
    }
}
