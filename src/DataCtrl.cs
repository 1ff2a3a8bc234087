/*
 * Shows the saved TotalGame count when opened. AddData adds one to any saved counter, so the first
 * call stores 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数据统计界面
/// </summary>
public class DataCtrl : SceneCtrl
{
    /// <summary>
    /// 总局数
    /// </summary>
    public Text TotalGame;

    void OnEnable()
    {
        TotalGame.text = PlayerPrefs.GetInt("TotalGame", 0).ToString();
    }

    public static void AddData(string key)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
    }
}
