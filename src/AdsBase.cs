/*
 * Defines the shared contract for the platform ad managers that subclass it. It provides string
 * constants for ad network tags, ad types and callback event names, two banner enums, one
 * protected Action<bool> slot per ad type and a Java object handle. Every public method is
 * virtual. Its base body only logs an error through TJLogError, and the readiness checks also
 * return false, so a subclass that skips an override reports it in the log instead of failing
 * silently.
 */
using System;

using UnityEngine;

/// <summary>
/// 所有平台Ads管理器的父类，定义了不同的平台广告需要的功能
/// </summary>
public class AdsBase : TJLogger
{
    public class AdsTags{
		public const string gdt = "Gdt";
		public const string ali = "Ali";
		public const string applovin = "Applovin";
		public const string vungle = "Vungle";
		public const string lestore = "Lestore";
		public const string oppo = "Oppo";
		public const string yumi = "Yumi";
	}

	public class AdsTypes{
		public const string splash = "Splash";
		public const string banner = "Banner";
		public const string insert = "Insert";
		public const string incent = "Incent";
		public const string video = "Video";
		public const string native = "Native";
	}

    /// <summary>
    /// Event names in the onAD… form, kept as constants so callback strings can be compared without
    /// repeating literals.
    /// </summary>
    public class AdsStates
    {
        public const string recive = "onADReceive";
        public const string noAD = "onNoAD";
        public const string open = "onADOpened";
        public const string exposure = "onADExposure";
        public const string complete = "onADComplete";
        public const string incomplete = "onADIncomplete";
        public const string click = "onADClick";
        public const string closed = "onADClosed";
        public const string error = "onADError";
    }

	/// <summary>
	/// down is pinned to 0 and up follows as 1, so the numeric value stays stable if more members
	/// are added after up.
	/// </summary>
	public enum BannerPos
	{
		down=0,
		up
	}
	protected enum BannerwWidth
	{
		wrap = 0,
		fill
	}

    /// <summary>
    /// One callback slot per ad type; subclasses can store here the Action&lt;bool&gt; passed to
    /// the matching Show method until a result is known.
    /// </summary>
    protected Action<bool> splashCallBack;
    protected Action<bool> bannerCallBack;
    protected Action<bool> insertCallBack;
    protected Action<bool> incentCallBack;
    protected Action<bool> videoCallBack;//插播视频回调
    protected Action<bool> nativeCallBack;

    /// <summary>
    /// Handle to a Java-side object; the base class declares it but never creates or uses it.
    /// </summary>
    protected AndroidJavaObject jo;


    #region 广告开关设置      

   

    #region 公用接口
    /// <summary>
    /// Takes any number of key strings so each subclass can ask for as many identifiers as it
    /// needs; the base version only logs.
    /// </summary>
    public virtual void Init(params string [] key)
    {
         TJLogError("请重载 Init 方法");
	}

    public virtual void ShowSplash(Action<bool> ac = null)
    {
        
         TJLogError("请重载 ShowSplash 方法");
    }

    public virtual void ShowBanner(Action<bool>ac=null)
    {
        
         TJLogError("请重载 ShowBanner 方法");
	}

    public virtual void CloseBanner()
    {
        
        TJLogError("请重载 CloseBanner 方法");
	}

    public virtual void ShowNative(Action<bool> ac = null)
    {

        TJLogError("请重载 ShowNative 方法");
    }
    public virtual void CloseNative()
    {

        TJLogError("请重载 CloseNative 方法");
    }

    public virtual void ShowInsert(Action<bool> ac = null)
    {
        
        TJLogError("请重载 ShowInsert 方法");
    }
    public virtual void ShowIncent(Action<bool> ac = null)
    {
        
        TJLogError("请重载 ShowIncentVideo 方法");
    }
    public virtual void ShowInsertVideo(Action<bool> ac = null)
    {
        
        TJLogError("请重载 ShowInsertVideo 方法");
    }
	public virtual void ShowAwake(Action<bool> ac = null)
	{
		
		TJLogError("请重载 ShowAwake 方法");
	}

	public virtual void LoadInsert()
	{
		
        TJLogError("请重载 LoadInsert 方法");
	}

    public virtual void LoadIncent()
    {
        
        TJLogError("请重载 LoadIncentVideo 方法");
    }

	/// <summary>
	/// The readiness checks default to false, so without an override a caller that checks before
	/// showing never shows anything.
	/// </summary>
	public virtual bool IsSplashReady(){
		TJLogError("请重载 IsBannerReady 方法");
		return false;
	}

	public virtual bool IsBannerReady()
	{ 
		TJLogError("请重载 IsBannerReady 方法");
		return false;
	}

	public virtual bool IsInsertReady()
	{        
		TJLogError("请重载 IsInsertReady 方法");
		return false;
	}

	public virtual bool IsIncentReady()
	{				
		TJLogError("请重载 IsIncentiReady 方法");
		return false;
	}

    public virtual bool IsInsertVideoReady()
	{
		TJLogError("请重载 IsInsertVideoReady 方法");
		return false;
	}

    /// <summary>
    /// Entry point for event strings; the base only logs an error, so a subclass must override it
    /// to react to any ad event.
    /// </summary>
    public virtual void OnADCallback(string ev)
	{
        
         TJLogError("请重载 AdsCallback 方法");
    }

    public virtual void RemoveAd()
    {
        
        TJLogError("请重载 RemoveAd 方法");
    }

	public virtual void QuitGame()
	{
		TJLogError("请重载 QuitGame 方法");
	}
    #endregion


    #endregion
}
