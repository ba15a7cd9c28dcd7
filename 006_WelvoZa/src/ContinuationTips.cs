/*
 * Shows stacked toast tips that each have a continue button. Show ignores a text that is already
 * on the stack, and CreateTip instantiates the Tips template. Each new tip takes the previous top
 * tip as its child and slides it up, so older tips stay nested above newer ones until they are
 * dismissed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxvoRa.Class;

public class ContinuationTips : MonoBehaviour
{
	public ContinuationTipsText Tips;

	/// <summary>
	/// Peek returns the most recently pushed tip, which is the one the next tip adopts.
	/// </summary>
	Stack<ContinuationTipsText> TipQueue = new Stack<ContinuationTipsText>();
	public void Show(string tips, Action onContinuation = null, Action onDismiss = null, float time = 2)
    {
		foreach (var item in TipQueue)
		{
            if(item.Tips.text == tips)
            {
				return;
            }
        }
		CreateTip(tips, time, onContinuation, onDismiss);

	}

	private void CreateTip(string tips, float time, Action onContinuation = null, Action onDismiss = null)
    {
		ContinuationTipsText tipsText = GameObject.Instantiate(Tips);
		// Dismissing removes the dismissed tip, and the older tips nested under it, from the stack.
		onDismiss += () =>
		{
			// Enumerating a stack goes from top to bottom, and the Stack constructor pushes in
			// enumeration order, so Reverse keeps the remaining tips in their original order. The
			// null test drops tips that Unity has already destroyed.
			TipQueue = new Stack<ContinuationTipsText>(TipQueue.Where(item => item != null && !item.transform.IsChildOf(tipsText.transform)).Reverse());
			GameObject.Destroy(tipsText.gameObject);
		};
		tipsText.Initialized(tips, time, onContinuation, onDismiss);
		if (TipQueue.Count > 0)
		{
			tipsText.transform.SetParent(transform);
			RectTransform rectTransform = TipQueue.Peek().GetComponent<RectTransform>();
            rectTransform.SetParent(tipsText.transform);
			rectTransform.localScale = Vector3.one;
			// The new tip sits at y -4, and the previous top starts at zero inside it, then tweens
			// up to 50 over 0.2 seconds.
			tipsText.GetComponent<RectTransform>().anchoredPosition =new Vector2(0,-4);
			rectTransform.anchoredPosition = Vector2.zero;
			rectTransform.DOAnchorPosY(50, 0.2f);
		}
		else
		{
			
			tipsText.transform.SetParent(transform);
			tipsText.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -4);
		}
		TipQueue.Push(tipsText);
		tipsText.transform.localScale = Vector3.one;
	}
}
