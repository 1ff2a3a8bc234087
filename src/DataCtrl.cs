using UnityEngine;

/// <summary>
/// 数据统计界面
/// </summary>
public class DataCtrl : SceneCtrl
{
    public static void AddData(string key)
    {
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
    }
}
