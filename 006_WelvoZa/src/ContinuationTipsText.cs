/*
 * A single toast tip. Initialized sets the text, the display time and the button callback, then
 * fades in over 0.3 seconds. Update counts down and fades out over 0.4 seconds. When the fade-out
 * ends, the button listeners are removed, the object is hidden and destroyed after 0.5 seconds,
 * and the dismiss callback runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ContinuationTipsText : MonoBehaviour
{
	public AnimationCurve posCurve;
	public AnimationCurve OpacityCurve;
	public Button continuationButton;
	public Text Tips;
	/// <summary>
	/// A positive value counts down each frame; a time of 0 or less never triggers the automatic
	/// fade-out.
	/// </summary>
	float showTime = -1;
	Action onDismissAction;

	// Start is called before the first frame update
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (showTime > 0)
		{
			showTime -= Time.deltaTime;
			if (showTime <= 0)
			{
				FadeOut();
			}
		}
	}

	public void Initialized(string tips, float time, Action onContinuation, Action onDismiss)
	{
		Tips.text = tips;
		showTime = time;
		onDismissAction = onDismiss;
		continuationButton.onClick.AddListener(() =>
		{
			onContinuation?.Invoke();
		});
		FadeIn();
	}

	void FadeIn()
	{
		CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
		Tween fade = null;
		// Fades the whole CanvasGroup if there is one, otherwise only the text's alpha; both
		// tweens use OpacityCurve as their ease.
		if (canvasGroup != null)
		{
			canvasGroup.alpha = 0;
			fade = canvasGroup.DOFade(1, 0.3f);
		}
		else
		{
			Tips.color = new Color(Tips.color.r, Tips.color.g, Tips.color.b, 0);
			fade = Tips.DOFade(1, 0.3f);
		}
		gameObject.SetActive(true);
		fade.SetEase(OpacityCurve);
	}

	void FadeOut()
	{
		// Without a text component the tip is only hidden, and the dismiss callback does not run.
		if (Tips == null)
		{
			gameObject.SetActive(false);
			return;
		}
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        Tween fade = null;
        if (canvasGroup != null)
        {
            fade = canvasGroup.DOFade(0, 0.4f);
        }
        else
        {
            fade = Tips.DOFade(0, 0.4f);
		}
		fade.SetEase(OpacityCurve);
		fade.onComplete = () =>
		{
			continuationButton.onClick.RemoveAllListeners();
			gameObject.SetActive(false);
			GameObject.Destroy(gameObject, 0.5f);
			onDismissAction?.Invoke();
			// Cleared so the dismiss callback cannot run a second time.
			onDismissAction = null;
		};

	}
}
