/*
 * Snaps a horizontal ScrollRect to whole pages. The page width is the HorizontalLayoutGroup's
 * spacing, and page n sits at anchored x = -n × width. On enable it moves to the equipped ball or
 * background; on mouse release it tweens to the nearest page, and a press kills that tween so
 * dragging takes over. Page changes fire the static ExitPage, EnterPage and CompleteChange actions
 * in that order, and CurrentPage updates only when the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

/// <summary>
/// 适用于横向滚动、滚到中间、两头不能滚范围
/// </summary>
public class UIScrollRect : MonoBehaviour
{
	public static Action<int> EnterPage;
	public static Action<int> ExitPage;
	/// <summary>
	/// 切换页面动画完成
	/// </summary>
	public static Action<int> CompleteChange;
	public RectTransform Content;
	public int CurrentPage = -1;
	int PageNum;
	float Width;
	ScrollRect sr;
	public int choosepage;
    public bool bo_audio;

	/// <summary>
	/// 获取当前选择的页
	/// </summary>
	/// <value>The choose page.</value>

	public int ChoosePage{
		get {
			// The page is rounded from position and clamped to 0..PageNum-1; for example, width
			// 300 and x=-760 gives 2.53, which rounds to 3. A change plays a sound only while a
			// drag is in progress.
			if (choosepage != Mathf.Clamp ((int)Mathf.Round (-Content.anchoredPosition.x / Width), 0, PageNum - 1)) {
                if (bo_audio)
                {
                    AudioManager.Play(0);
                }
				choosepage = Mathf.Clamp ((int)Mathf.Round (-Content.anchoredPosition.x / Width), 0, PageNum - 1);
			}
			return choosepage;
		}
	}

	// Use this for initialization
	void Awake ()
	{
		sr = GetComponent<ScrollRect> ();
		// Page count follows the scene: ball sprites in the ball-skin scene, background sprites
		// otherwise.
		if (GameManager.CurrentScene == GameManager.SceneName.BallSkin) {
			PageNum = GameManager.instance.BallSp.Length;
		} else {
			PageNum = GameManager.instance.BGsp.Length;
		}
		Width = Content.GetComponent<HorizontalLayoutGroup> ().spacing;
	}

	/// <summary>
	/// 根据当前使用的篮球或者游戏场景，来定位UISR
	/// </summary>
	void OnEnable ()
	{
        bo_audio = false;
		if (GameManager.CurrentScene == GameManager.SceneName.BallSkin) {          
			ChangeToPage (GameManager.instance.CurrentBallID);
		} else {
			ChangeToPage (GameManager.instance.CurrentSceneID);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonUp (0)) {
            bo_audio = false;
			// If a tween is already running, for instance one started in OnEnable, release does
			// not start another.
			if (!DOTween.IsTweening (Content)) {
				ChangeToPage (GetTargetPage ());
			}

		}
		if (Input.GetMouseButtonDown (0)) {
            bo_audio = true;
			Content.DOKill ();
		}

	}

	/// <summary>
	/// 抬手时获取将要对准的页面
	/// </summary>
	/// <returns>The target page.</returns>
	int GetTargetPage ()
	{
		// Zeroing velocity stops inertia from carrying the content away from the snap target.
		sr.velocity = Vector2.zero;	
		return Mathf.Clamp ((int)Mathf.Round (-Content.anchoredPosition.x / Width), 0, PageNum - 1);
	}

	/// <summary>
	/// 移动到特定位置
	/// </summary>
	/// <param name="page">Page.</param>
	public void ChangeToPage (int page)
	{
		// Re-centring on the same page tweens back without firing any events.
		if (CurrentPage != page) {
			// On the first change CurrentPage is still -1, so ExitPage receives -1.
			TriggerExitPage (CurrentPage);
			TriggerEnterPage (page);
            Content.DOAnchorPosX (-page * Width, 0.4f).SetEase(Ease.OutQuad).OnComplete (delegate() {
				TriggerCompleteChange (page);
				CurrentPage = page;
			});
		} else {
            Content.DOAnchorPosX (-page * Width, 0.4f).SetEase(Ease.OutQuad);
		}
	}

	/// <summary>
	/// 进入页面调用
	/// </summary>
	public static void TriggerEnterPage (int page)
	{
		if (EnterPage != null) {
			EnterPage (page);
		}
	}

	/// <summary>
	/// 进退出页面调用
	/// </summary>
	public static void TriggerExitPage (int page)
	{
		if (ExitPage != null) {
			ExitPage (page);
		}

	}

	/// <summary>
	/// 切换页面动画完成后调用
	/// </summary>
	/// <param name="page">Page.</param>
	public static void TriggerCompleteChange (int page)
	{
		if (CompleteChange != null) {
			CompleteChange (page);
		}

	}

}
