/*
 * Checks the ad-location callback states, text lookup driven by the LANG environment variable, and
 * the default AdsBase methods.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkTests : Scene
{
    [Fact]
    public void AdSwitchFollowsTheDevicesAnswer()
    {
        Start();
        TJSDK sdk = TJSDK.Instance;
        Assert.Equal(AdLocation.AdLocState.UnInit, sdk.GetAdLocState());
        // The "send" command passes "on" to the callback, moving it out of UnInit into Open.
        Run("send TJSDK OnADLocCallBack on");
        Assert.Equal(AdLocation.AdLocState.Open, sdk.GetAdLocState());
        // A "value:" message sets adValue and leaves the state unchanged. A value that does not
        // parse sets 0.
        sdk.OnADLocCallBack("value:2.5");
        Assert.Equal(2.5f, AdLocation.adValue);
        Assert.Equal(AdLocation.AdLocState.Open, sdk.GetAdLocState());
        sdk.OnADLocCallBack("value:x");
        Assert.Equal(0, AdLocation.adValue);
        // Any message other than "on" and "value:…" closes the state, including unknown text.
        foreach (string closing in new[] { "off", "error", "anything" })
        {
            sdk.OnADLocCallBack("on");
            sdk.OnADLocCallBack(closing);
            Assert.Equal(AdLocation.AdLocState.Close, sdk.GetAdLocState());
        }
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // The language is read at Start, so each switch is followed by a new Start. The
            // original LANG is restored in finally.
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            Start();
            Assert.Equal("MODE: Arcade", Label(GameManager.SceneName.Home, "Mode"));
            Assert.Equal("Revive", GameDataManager.BallSkill(17));
            Assert.Equal("Score: ", LanguageManager.Translate(MatchCtrl.GameType.游戏得分 + "："));
            // A key with no translation is returned unchanged.
            Assert.Equal("没有的文本", LanguageManager.Translate("没有的文本"));
            Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
            Start();
            Assert.Equal("模式：游乐场", Label(GameManager.SceneName.Home, "Mode"));
            Assert.Equal("继续战斗", GameDataManager.BallSkill(17));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void EveryDefaultAdMethodAsksToBeOverridden()
    {
        Start();
        AdsBase ads = new AdsBase();
        // Only methods declared on AdsBase itself are invoked. Array parameters receive an empty
        // string array and all other parameters receive null. Each call must print the same
        // override-request text.
        foreach (MethodInfo m in typeof(AdsBase).GetMethods().Where(m => m.DeclaringType == typeof(AdsBase)))
        {
            object[] args = m.GetParameters().Select(p => p.ParameterType.IsArray ? new string[0] : null).ToArray();
            Assert.Contains("请重载", Printed(() => m.Invoke(ads, args)));
        }
    }
}
