/*
 * Runs the shop scene. Awake sets the static instance, then clones one ball cell per ball sprite
 * and one scene cell per background sprite into their content parents. Tag switches tabs, logs an
 * analytics event and, when leaving the background page, equips the centred background if it is
 * owned. Purchases go through TJSDK.Instance.PayAndroid and share the static bo_buy guard:
 * clearing it schedules RecoverBuy a second later, and each payment callback sets it back.
 * Ownership is stored as PlayerPrefs keys ("Ball"+id, "Scene"+id, "Gift"+i), and CheckBallSkin
 * lets ball cells redraw after a change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopCtrl : SceneCtrl
{
	public static ShopCtrl instance;
	public static int TargetToggle = -1;
	/// <summary>
	/// 0-主按钮开
	/// 1-主按钮关
	/// 2-已拥有
	/// 3-未激活
	/// </summary>
	public Sprite[] BallBtnSp;
	public UIScrollRect UISR;
	public GameObject[] Page;
	public GameObject[] BtnGift;
	/// <summary>
	/// 0:1时间开的三个广告，1：1时间弹出框，2：3时间弹出框
	/// </summary>
	public GameObject[] noAdGo;
	/// <summary>
	/// 底部导航切换对应开关
	/// </summary>
	public Toggle[] UIToggle;
	public Text SceneTip;
	public Text Gift2Content;
	public Transform PrefShopBall;
	public Transform BallContent;
	public Transform PrefShopScene;
	public Transform SceneContent;
	public GameObject freeGo;
	public Text adCountText;
	/// <summary>
	/// Static action carrying a ball id; ShopBallSkin cells add their Check to it on enable and
	/// remove it on disable.
	/// </summary>
	public static System.Action<int> CheckBallSkin;

	/// <summary>
	/// The page currently centred in UISR, which on the background page is the background id.
	/// </summary>
	public int ChooseID {
		get { return UISR.ChoosePage; }
	}
	/// <summary>
	/// Number of gift buttons checked in OnEnable, so BtnGift must hold at least this many entries.
	/// </summary>
	const int GiftNum = 3;

	void Awake()
	{
		instance = this;
		for (int i = 0; i < GameManager.instance.BallSp.Length; i++) {
			Transform go = Instantiate (PrefShopBall, Vector3.zero, Quaternion.identity);
			go.parent = BallContent;
			go.gameObject.SetActive (true);
		}
		for (int i = 0; i < GameManager.instance.BGsp.Length; i++) {
			Transform go = Instantiate (PrefShopScene, Vector3.zero, Quaternion.identity);
			go.parent = SceneContent;
			go.gameObject.SetActive (true);
		}
	}

	void OnEnable()
	{

		// TargetToggle lets another scene pick the opening tab; OnDisable resets it to -1 so the
		// next visit keeps the default tab.
		if (TargetToggle >= 0) {
			UIToggle [TargetToggle].isOn = true;
		}
		HomeCtrl.CheckScene ();
		for (int i = 0; i < GiftNum; i++) {
			// A Gift key means that gift was already bought, so its button stays hidden.
			if (PlayerPrefs.HasKey ("Gift" + i)) {
				BtnGift [i].SetActive (false);
			} else {
				BtnGift [i].SetActive (true);
			}
		}
		Gift2Content.text = LanguageManager.Translate ("解锁全部篮球皮肤+2000金币");
		CloseNoAd ();
	}

	void OnDisable()
	{
		TargetToggle = -1;
	}
	// Update is called once per frame
	void Update()
	{

	}

	void ShowPage(int _id)
	{
		foreach (GameObject go in Page) {
			go.SetActive (false);
		}
		Page [_id].SetActive (true);
	}

	/// <summary>
	/// 开启了去广告,关闭提示弹窗
	/// </summary>
	void CloseNoAd()
	{
		for (int i = 0; i < noAdGo.Length; i++) {
			noAdGo [i].SetActive (false);
		}
	}

	/// <summary>
	/// 0-金额，1-篮球，2-礼包，3-背景
	/// </summary>
	public void Tag(int _id)
	{
		switch (_id) {
		case 0:
			TJSDK.Instance.AnalyzeEvent ("interface_coin");
			break;
		case 1:
			TJSDK.Instance.AnalyzeEvent ("interface_basketball");
			break;
		case 2:
			TJSDK.Instance.AnalyzeEvent ("interface_packs");
			break;
		case 3:
			TJSDK.Instance.AnalyzeEvent ("interface_background");
			break;
		}
		// Tapping the tab already shown only sends the analytics event.
		if (!Page [_id].activeSelf) {
			// Leaving the background page equips the centred background only if its Scene key
			// exists, so browsing a locked background keeps the current one.
			if (Page [3].activeSelf && PlayerPrefs.HasKey ("Scene" + ChooseID)) {
				GameManager.instance.CurrentSceneID = ChooseID;
			}
			AudioManager.Play (14);
			ShowPage (_id);
			freeGo.SetActive (false);
		}
	}

	public void Home()
	{
		AudioManager.Play (14);
		if (Page [3].activeSelf && PlayerPrefs.HasKey ("Scene" + ChooseID)) {
			GameManager.instance.CurrentSceneID = ChooseID;
		}
		GameManager.instance.ChangeTo (GameManager.SceneName.Home);
	}

	public static bool bo_buy
	{
		set {
			if (!value) {
				// Every clear schedules RecoverBuy one second later. This restores the guard even
				// if no payment callback arrives, but it needs instance to be set by Awake first.
				instance.Invoke ("RecoverBuy", 1f);
			}
			_bo_buy = value;
		}
		get { 
			return _bo_buy;
		}
	}

	public static bool _bo_buy = true;

	void RecoverBuy()
	{
		// Setting true through the property schedules nothing, so this ends the cycle.
		if (!bo_buy) {
			bo_buy = true;
		}
	}

	/// <summary>
	/// 购买金币包
	/// </summary>
	/// <param name="_money">Money.</param>
	public void BuyGold(int _money)
	{
		AudioManager.Play (14);
		if (bo_buy) {
			bo_buy = false;
			int gold = 0;
			// The price picks the gold amount; for example, 8 gives 1500. Any other price leaves
			// gold at 0 but still starts a payment.
			switch (_money) {
			case 3:
				gold = 500;
				TJSDK.Instance.AnalyzeEvent ("buy_coin1");
				break;
			case 6:
				gold = 1000;
				TJSDK.Instance.AnalyzeEvent ("buy_coin2");
				break;
			case 8:
				gold = 1500;
				TJSDK.Instance.AnalyzeEvent ("buy_coin3");
				break;
			case 16:
				gold = 3200;
				TJSDK.Instance.AnalyzeEvent ("buy_coin4");
				break;
			default:
				break;
			}
			TJSDK.Instance.PayAndroid (_money.ToString (), "金币购买", gold.ToString (), delegate(bool b) {                    
				if (b) {
					GameManager.Gold += gold;
					Reward2Ctrl.GoldNum = gold;
					GameManager.instance.OpenScene (GameManager.SceneName.Reward2);
					if (_money > 3)//不是最小金额的金币包，就去广告
					{
						TJSDK.Instance.SetAwakeTime (999);
						TJSDK.Instance.RemoveAd ();
						GameManager.RemoveAD ();
						TJSDK.Instance.CloseBanner ();
					}
				}
				bo_buy = true;
			});
		}
	}

	/// <summary>
	/// 购买特殊包
	/// </summary>
	/// <param name="_id">0-月光粉,1-水粉红,2-全篮球</param>
	public void BuyPackage(int _id)
	{
		AudioManager.Play (14);
		if (bo_buy) {
			bo_buy = false;
			int money = 0;
			switch (_id) {
			case 0:
				money = 6;
				TJSDK.Instance.AnalyzeEvent ("buy_pack1");
				break;
			case 1:
				money = 8;
				TJSDK.Instance.AnalyzeEvent ("buy_pack2");
				break;
			case 2:
				money = 32;
				TJSDK.Instance.AnalyzeEvent ("buy_pack3");
				break;
			default:
				break;
			}
			// The item string sent is _id+1; for example, package 0 is sent as "1".
			TJSDK.Instance.PayAndroid (money.ToString (), "礼包购买", (_id + 1).ToString (), delegate(bool b) {                    
				if (b) {
					if (_id == 0) {
						PlayerPrefs.SetInt ("Ball38", 0);
						GameManager.Gold += 300;
						Reward2Ctrl.BallID = 38;
						Reward2Ctrl.GoldNum = 300;
						GameManager.instance.OpenScene (GameManager.SceneName.Reward2);
					} else if (_id == 2) {
						TJSDK.Instance.RemoveAd ();
						for (int i = 0; i < 39; i++) {
							PlayerPrefs.SetInt ("Ball" + i, 0);
						}
						GameManager.Gold += 2000;
						Reward2Ctrl.GoldNum = 2000;
						GameManager.instance.OpenScene (GameManager.SceneName.Reward2);
						PlayerPrefs.SetInt ("Gift0", 0);
						BtnGift [0].SetActive (false);
						TJSDK.Instance.SetAwakeTime (999);
						GameManager.RemoveAD ();
						TJSDK.Instance.CloseBanner ();
					}
					// Every successful package marks its own Gift key and hides its button, so it
					// cannot be bought again.
					PlayerPrefs.SetInt ("Gift" + _id, 0);
					BtnGift [_id].SetActive (false);
				}
				bo_buy = true;
			});
		}
	}

	/// <summary>
	/// 免费的金币
	/// </summary>
	public void FreeCoin()
	{
		// Five rewarded views is the cap, and ADTimes is saved to PlayerPrefs after each view so
		// the count survives restarts.
		if (GameManager.ADTimes >= 5) {
			return;
		}
		if (TJSDK.Instance.IsIncentReady ()) {
			TJSDK.Instance.ShowIncent (delegate(bool b) {
				if (b) {
					//播放的广告
					GameManager.ADTimes++;
					PlayerPrefs.SetInt ("ADTimes", GameManager.ADTimes);
					GameManager.Gold += 20;
					adCountText.text = "观看视频并下载 +20金币" + GameManager.ADTimes + "/5";
					if (GameManager.ADTimes >= 5) {
						freeGo.SetActive (false);
					}
				} else {//全部广告播放失败
					StartCoroutine (GameManager.instance.ShowNoAd ());
				}
			});
		} else {
			// When no rewarded ad is ready, this gives the same no-ad feedback as a failed view.
			StartCoroutine (GameManager.instance.ShowNoAd ());
		}

	}
}
