/*
 * Base for the screen controllers, with the CanvasGroup fetched once and cached. Opening kills
 * running tweens, sets alpha to 0, activates the object and fades it in over 0.2 seconds.
 * SetUpdate(true) runs that fade on unscaled time, so it still plays while timeScale is 0.
 */
using UnityEngine;

using DG.Tweening;

public class SceneCtrl : MonoBehaviour
{
    [HideInInspector]
    public CanvasGroup cg;

    public CanvasGroup CG
    {
        get
        {
            if (cg == null)
            {
                cg = GetComponent<CanvasGroup>();
            }
            return cg;
        }
    }

    public virtual void OpenScene()
    {
        CG.DOKill();
        CG.alpha = 0;
        this.gameObject.SetActive(true);
        CG.DOFade(1, 0.2f).SetUpdate(true).SetEase(Ease.Linear);
    }

    public virtual void CloseScene()
    {
        this.gameObject.SetActive(false);
    }
}
