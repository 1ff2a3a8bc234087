using System;
#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE

using UnityEngine;

#endif
public class AdLocation : TJLogger {
    public enum AdLocState {
        UnUse,
        UnInit,
        Open,
        Close
    }
    public static float adValue = 0;
    private AndroidJavaObject jo;
    private AdLocState adLocState = AdLocState.UnInit;
    public void Init(string key) {
        if (jo == null) {
            jo = new AndroidJavaObject("com.location.Main");
            jo.CallStatic("setCallBack", "TJSDK", "OnADLocCallBack");
            jo.CallStatic("init", key);
        }
    }
    // 回调信息
    public void OnADLocCallBack(string result) {
        TJLog("广告开关回调：" + result);
        if (result.Contains("value")) {
            string tmp = result.Split(':')[1];
            try {
                adValue = float.Parse(tmp);
            } catch (Exception e) {
                Debug.Log("tmp:" + tmp + "," + e.Message);
                adValue = 0;
            }
        }
        switch (result) {
            case "on":
                adLocState = AdLocState.Open;
                break;
            case "off":
                adLocState = AdLocState.Close;
                break;
            case "error":
                adLocState = AdLocState.Close;
                break;
            default:
                if (!result.Contains("value")) {
					adLocState = AdLocState.Close;
				}
                break;
        }
        TJLog("广告开关回调：" + adLocState.ToString());
    }

    public AdLocState GetAdLocState() {
        return adLocState;
    }


}
