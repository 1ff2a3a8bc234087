/*
 * Binds a Text to the GameDataManager value chosen by ShowData. It redraws once on enable, then
 * again whenever GameDataManager.Check broadcasts that value's style.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIData : MonoBehaviour
{
	public GameDataManager.DataStyle ShowData;

	Text ShowText;

	Vector3 StartScale;

	void Awake()
	{
		ShowText = GetComponent<Text> ();
		// Captured once so the score pop always returns to the starting scale.
		StartScale = transform.localScale;
	}

	void OnEnable()
	{
		GameDataManager.Check += Check;
		Check (ShowData);
	}

	void OnDisable()
	{
		GameDataManager.Check -= Check;
	}

	void Check(GameDataManager.DataStyle _ds)
	{
		if (_ds != ShowData) {
			return;
		}       
		switch (_ds) {
		case GameDataManager.DataStyle.Score:
            // Killing running tweens first keeps rapid score changes from compounding the scale.
            transform.DOKill();
			ShowText.text = GameManager.CurrentScore.ToString ();
			// A score of 0 updates the text without the 1.5× pop.
			if (GameManager.CurrentScore != 0) {
				transform.DOScale (StartScale * 1.5f, 0.1f).OnComplete (delegate() {
					transform.DOScale (StartScale, 0.15f);
				});
			}
			break;
		case GameDataManager.DataStyle.Rate:
			ShowText.text = GameManager.Rate.ToString ();
			break;
		case GameDataManager.DataStyle.Record:
			ShowText.text = GameManager.Record.ToString ();
			break;
		case GameDataManager.DataStyle.Mode:
			switch (GameManager.Mode) {
			case 0:
				// LanguageID 0 selects the Chinese label and any other id the English one; modes
				// other than 0 and 1 leave the text unchanged.
				if (LanguageManager.LanguageID == 0) {
					ShowText.text = "模式：游乐场";
				} else {
					ShowText.text = "MODE: Arcade";
				}
				break;
			case 1:
				if (LanguageManager.LanguageID == 0) {
					ShowText.text = "模式：时间";
				} else {
					ShowText.text = "MODE: Time";
				}
				break;
			default:
				break;
			}
			break;
		case GameDataManager.DataStyle.Gold:
			ShowText.text = GameManager.Gold.ToString ();
			break;
		case GameDataManager.DataStyle.RewardGold:
			ShowText.text = GameManager.RewardGold.ToString ();
			break;
		case GameDataManager.DataStyle.AchieveTitle:
			// AchieveLv is capped at 8, so Title needs at least nine entries.
			ShowText.text = GameDataManager.Title [Mathf.Min (8, AchievementCtrl.AchieveLv)];
			break;
		}
	}

}
