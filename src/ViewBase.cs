/*
 * Base for views that show and hide either instantly or with a CanvasGroup fade, chosen by
 * aniType; Alpha needs a CanvasGroup on the same object.
 */
using DG.Tweening;
using UnityEngine;

public class ViewBase : MonoBehaviour
{
    public ViewAniType aniType;

    // Use this for initialization
    void Start()
    {

    }
    public virtual void Enter()
    {
        gameObject.SetActive(true);

        if (aniType == ViewAniType.Alpha)
        {
            CanvasGroup group = this.GetComponent<CanvasGroup>();
            // DOKill stops a fade-out from Exit that still targets the group, so its completion
            // can't deactivate a view that was just re-entered.
            group.DOKill();
            group.alpha = 0;
            DOTween.To(() => group.alpha, x => group.alpha = x, 1, 0.1f).SetUpdate(true);
        }
    }
    public virtual void Exit()
    {
        if (aniType == ViewAniType.Alpha)
        {
            CanvasGroup group = this.GetComponent<CanvasGroup>();
            // The object stays active through the 0.3 s fade and is disabled only when the fade
            // completes.
            group.DOFade(0, 0.3f).SetUpdate(true).OnComplete(delegate () {
                gameObject.SetActive(false);
            });
        }
        else if (aniType == ViewAniType.None)
        {
            gameObject.SetActive(false);
        }
    }
}
