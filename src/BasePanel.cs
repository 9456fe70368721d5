/*
 * Base for UI panels that fade their CanvasGroup in on OnEnter and out on OnExit, with Closing
 * guarding against repeated exits.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BasePanel : MonoBehaviour {
	public CanvasGroup CG;
	public bool Closing = false; //当panel进入关闭状态时,不允许进行点击操作

	public virtual void OnEnter() {
		gameObject.SetActive(true);
		CG = gameObject.GetOrAddComponent<CanvasGroup>();
		CG.DOKill();
		CG.alpha = 0;
		// SetUpdate(true) runs the fade on unscaled time, so it still plays when Time.timeScale is
		// zero.
		CG.DOFade(1, 0.12f).SetUpdate(true).SetEase(Ease.Linear);
		Closing = false;
	}

	public void Enter() { }

	public virtual void OnExit() {
		if (Closing) return;
		gameObject.SetActive(false);
		Closing = true;
		CG.DOKill();
		CG.DOFade(0, 0.2f).SetUpdate(true).SetEase(Ease.InBack);
	}

	public virtual void UpdatePanel() { }

	public virtual void UpdateCoin(double coin) { }
}
