// Stand-in for the company's ad, billing, analytics and share SDK: no ad network, store, analytics
// or share service here. Analytics and shares are logged, a rewarded video counts as watched, and
// billing answers unpaid; only a test's own call sets incentReady or answerPaid.
using System;
using UnityEngine;

public class TJLogger
{
    protected void TJLog(string message)
    {
        Debug.Log(message);
    }

    protected void TJLogError(string message)
    {
        Debug.LogError(message);
    }
}

/// <summary>
/// Instance finds the one T, or creates a GameObject named after T that carries it.
/// </summary>
public class TJSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get { return FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>(); }
    }
}

public class TJSDK : TJSingleton<TJSDK>
{
    public bool isInit;
    public bool incentReady = true;
    public bool answerPaid;
    bool adRemoved;
    AdLocation adLocation;

    void Awake()
    {
        isInit = true;
        adLocation = new AdLocation();
        adLocation.Init(SDKData.TjAppKey);
    }

    /// <summary>
    /// The device's answer from the ad switch.
    /// </summary>
    public void OnADLocCallBack(string result)
    {
        adLocation.OnADLocCallBack(result);
    }

    public AdLocation.AdLocState GetAdLocState()
    {
        return adLocation.GetAdLocState();
    }

    public void AnalyzeEvent(string name)
    {
        Debug.Log("[SDK] event " + name);
    }

    public void AnalyzeEventBegin(string name)
    {
        Debug.Log("[SDK] event begin " + name);
    }

    public void AnalyzeEventEnd(string name)
    {
        Debug.Log("[SDK] event end " + name);
    }

    public bool IsIncentReady()
    {
        return incentReady;
    }

    public void ShowIncent(Action<bool> callback)
    {
        Debug.Log("[SDK] rewarded video " + (incentReady ? "watched" : "not ready"));
        callback(incentReady);
    }

    public void ShowBanner(Action<bool> callback)
    {
        Debug.Log("[SDK] banner " + (adRemoved ? "removed" : "shown"));
        callback(!adRemoved);
    }

    public void CloseBanner()
    {
        Debug.Log("[SDK] banner closed");
    }

    public void RemoveAd()
    {
        adRemoved = true;
    }

    public void SetAwakeTime(int time)
    {
    }

    public void PayAndroid(string money, string title, string desc, Action<bool> callback)
    {
        Debug.Log("[SDK] pay " + money + " " + title + " " + desc + ": " + (answerPaid ? "paid" : "unpaid"));
        callback(answerPaid);
    }

    public void Share(string subject, string content, string path, string link, Action<bool> callback)
    {
        Debug.Log("[SDK] share " + subject + " " + content + " " + path + " " + link);
        callback(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}

/// <summary>
/// The SDK's cross-promotion widget.
/// </summary>
public class TjminiCon : MonoBehaviour
{
    public static TjminiCon instance;

    void Awake()
    {
        instance = this;
    }

    public void StartShow()
    {
        gameObject.SetActive(true);
    }
}
