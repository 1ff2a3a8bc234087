/*
 * Drives one ball-skin cell in the shop list or, when boShow is set, the single large preview
 * panel that the static ShowSkin points to. A list cell derives its ball id from its sibling
 * position through GameDataManager.BallOrder. It redraws its lock state and button whenever
 * ShopCtrl.CheckBallSkin broadcasts its id, subscribing in OnEnable and unsubscribing in
 * OnDisable. Choose stores the tapped id in the static ChooseID and updates the preview; if the
 * ball is owned (a PlayerPrefs key "Ball"+id exists), Choose also equips it and refreshes the
 * cells. Buy sends an analytics key and starts a payment, and on success it unlocks, equips and
 * refreshes the same way. While the shown ball is owned, the preview bounces it with a looping
 * DOTween coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ShopBallSkin : MonoBehaviour
{
	public static ShopBallSkin ShowSkin = null;
	public Text BtnText;
	public Text SkillText;
	public Text NameText;
	public Text NumText;
	public Text TipText;
	public Text priceText;
	public GameObject BtnBuy;
	public Image BallImg;
	public Image BtnImg;
	public Image LockImg;

	public Transform Shadow;
	public bool boShow;
	public static int ChooseID;

	int id = -1;

	/// <summary>
	/// For the preview, id is reset to -1 on every read, so Check always returns early for it. A
	/// list cell computes its id once from its sibling index and sets its sprite at that moment, so
	/// moving the cell later does not change its id.
	/// </summary>
	int ID{
		get { 
			if (boShow) {
				id = -1;
			} else if (id == -1) {
				id = GameDataManager.BallOrder [transform.GetSiblingIndex ()];
				BallImg.sprite = GameManager.instance.BallSp [id];
				BallImg.SetNativeSize ();
			}
			return id;
		}
	}


	void Awake()
	{
		if (boShow) {
			ShowSkin = this;
		}
	}

	void OnEnable()
	{
		// Reading ID here also loads the cell's sprite on first use, before the cell starts
		// listening for broadcasts.
		Check (ID);
		ShopCtrl.CheckBallSkin += Check;
		if (boShow) {
			ChangeSkin (GameManager.instance.CurrentBallID);
			StartCoroutine ("IEJump");
		}
	}


	void OnDisable ()
	{
		ShopCtrl.CheckBallSkin -= Check;
	}
	/// <summary>
	/// 检查篮球状态
	/// </summary>
	void Check(int _id)
	{
		// Every broadcast reaches every enabled cell, so only the cell whose id matches redraws.
		if (_id != ID  || boShow) {
			return;
		}
		if (!PlayerPrefs.HasKey ("Ball" + _id)) {//未解锁
			BallImg.color = new Color (1, 1, 1, 0.5f);
			LockImg.gameObject.SetActive (true);
			BtnImg.sprite = ShopCtrl.instance.BallBtnSp [3];
			BtnText.text = LanguageManager.Translate ("未解锁");
		} else {
			BallImg.color = Color.white;
			LockImg.gameObject.SetActive (false);
			if (GameManager.instance.CurrentBallID == ID) {//正在使用
				BtnImg.sprite = ShopCtrl.instance.BallBtnSp [0];
				BtnText.text = LanguageManager.Translate ("使用中");
			} else {
				BtnImg.sprite = ShopCtrl.instance.BallBtnSp [1];
				BtnText.text = LanguageManager.Translate ("已拥有");
			}
		}
	}

	IEnumerator IEJump()
	{
		// The ball rises 200 units in 0.35 s, then falls back in 0.35 s, and the shadow shrinks
		// with height. For example, at y=100 the factor is Lerp(1,0.5,0.5)=0.75, so the shadow
		// scale is (0.675, 0.3375, 1).
		BallImg.transform.DOLocalMoveY (200, 0.35f).SetEase (Ease.OutQuad).OnUpdate (delegate {
			Shadow.localScale = new Vector3 (0.9f, 0.45f, 1) * Mathf.Lerp (1, 0.5f, BallImg.transform.localPosition.y / 200);
		}).OnComplete (delegate {
			BallImg.transform.DOLocalMoveY (0, 0.35f).SetEase (Ease.InQuad).OnUpdate (delegate {
				Shadow.localScale = new Vector3 (0.9f, 0.45f, 1) * Mathf.Lerp (1, 0.5f, BallImg.transform.localPosition.y / 200);
			});
		});
		// The 0.7 s wait equals the two tween halves, and the coroutine then restarts itself by
		// name. Because it is started by string, StopCoroutine("IEJump") in ChangeSkin can end the
		// loop.
		yield return new WaitForSeconds (0.7f);
		StartCoroutine ("IEJump");
	}

	public void ChangeSkin(int _id)
	{
		TipText.text = string.Empty;
		NumText.text = string.Format (LanguageManager.Translate ("已收集\n{0}/{1}"), GameManager.instance.BallNum, GameManager.instance.BallSp.Length);
		SkillText.text = GameDataManager.BallSkill (_id);
		NameText.text = GameDataManager.BallName [_id];
		BallImg.sprite = GameManager.instance.BallSp [_id];
		BallImg.SetNativeSize ();
		BtnBuy.SetActive (false);
		if (PlayerPrefs.HasKey ("Ball" + _id)) {
			BallImg.color = Color.white;
			LockImg.gameObject.SetActive (false);
			// A new loop starts only when the ball rests at y=0; while the ball is in the air, no
			// second loop is started.
			if (BallImg.transform.localPosition.y == 0) {
				StartCoroutine ("IEJump");
			}
		} else {
			// Locked balls are grouped by id: 0–21 show the buy button, 22–30 and 31–37 each show
			// a reward tip, and 38 and up show a third tip. For example, id 25 gets the first tip
			// and no buy button.
			if (_id < 22) {
				BtnBuy.SetActive (true);
			} else if (_id < 31) {
				TipText.text = LanguageManager.Translate ("成就奖励");
			} else if (_id < 38) {
				TipText.text = LanguageManager.Translate ("赛事奖励");
			} else {
				TipText.text = LanguageManager.Translate ("新人礼包");
			}
			BallImg.color = new Color (1, 1, 1, 0.5f);
			LockImg.gameObject.SetActive (true);
			StopCoroutine ("IEJump");
		}
	}

	public void Choose()
	{
		ChooseID = ID;
		ShowSkin.ChangeSkin (ID);
		AudioManager.Play (14);
		if (PlayerPrefs.HasKey ("Ball" + ID)) {
			int tmp = GameManager.instance.CurrentBallID;
			GameManager.instance.CurrentBallID = ID;
			// Broadcasting the old id lets the previously equipped cell drop its in-use look, and
			// Check(ID) then marks this cell as in use.
			ShopCtrl.CheckBallSkin (tmp);
			Check (ID);
		}
	}
	/// <summary>
	/// ID  15 - 后高领
	/// 14 - 中高领
	/// 16 - 美高领
	/// 17 - 鹰高领
	/// 18 - 棒球
	/// 19 - 面包球
	/// 20 - 美股球
	/// 21 - 民果球
	/// 13 - 十字星球,
	/// 12 - 黄叶残球,
	/// 11 - 红喜糖球,
	/// 10 - 绿荧光球,
	/// 09 - (空)篮型球,
	/// 08 - 亮采色球
	/// 07 - 卡其色球,
	/// 06 - (空)蓝喜糖球,
	/// 05 - 灰渐变球,
	/// 04 - (空)蓝橙条球,
	/// 03 - (空)保龄球,
	/// 02 - 路易威登球2
	/// 01 - (空)红蓝幕球
	/// </summary>
	public void Buy()
	{
		// Only ids 1–21 map to an analytics key; any other id sends no event but still goes on to
		// the payment step.
		string key = string.Empty;
		switch (ChooseID) {
		case 14:
			key = "buy_chi";
			break;
		case 15:
			key = "buy_hou";
			break;
		case 16:
			key = "buy_usa";
			break;
		case 17:
			key = "buy_eagle";
			break;
		case 18:
			key = "buy_baseball";
			break;
		case 19:
			key = "buy_breadball";
			break;
		case 20:
			key = "buy_min";
			break;
		case 21:
			key = "buy_mem";
			break;
		case 13:
			key = "buy_cross";
			break;
		case 12:
			key = "buy_maple";
			break;
		case 11:
			key = "buy_red_candy";
			break;
		case 10:
			key = "buy_green";
			break;
		case 9:
			key = "buy_basketry";
			break;
		case 8:
			key = "buy_bright";
			break;
		case 7:
			key = "buy_putity";
			break;
		case 6:
			key = "buy_blue_candy";
			break;
		case 5:
			key = "buy_gray";
			break;
		case 4:
			key = "buy_blue";
			break;
		case 3:
			key = "buy_bowling";
			break;
		case 2:
			key = "buy_yellow";
			break;
		case 1:
			key = "buy_red&blue";
			break;
		default:
			break;
		}
		if (!string.IsNullOrEmpty (key)) {
			TJSDK.Instance.AnalyzeEvent (key);
		}
		AudioManager.Play (14);
		// bo_buy blocks repeat taps while a payment is pending. Clearing it also makes ShopCtrl
		// schedule its own restore one second later.
		if (ShopCtrl.bo_buy) {
			ShopCtrl.bo_buy = false;
			TJSDK.Instance.PayAndroid ("6", "篮球购买", NameText.text, delegate(bool b) {                    
				if (b) {
					PlayerPrefs.SetInt ("Ball" + ChooseID, 0);
					int tmp = GameManager.instance.CurrentBallID;
					GameManager.instance.CurrentBallID = ChooseID;
					// Both broadcasts are needed: the old cell loses its in-use state, and the
					// bought cell redraws as unlocked and in use.
					ShopCtrl.CheckBallSkin (tmp);
					ShopCtrl.CheckBallSkin (ChooseID);
					ChangeSkin (ChooseID);
					HomeCtrl.CheckScene ();
				}
				ShopCtrl.bo_buy = true;
			});
		}
	}

}
