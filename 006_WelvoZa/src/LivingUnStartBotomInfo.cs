/*
 * Bottom description block for a program that has not started. It fits the description into a
 * first Text sized to the remaining page height, moves the overflow into a second Text, then sums
 * the heights of the listed rects and passes that height to its layout block.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivingUnStartBotomInfo : BaseInfoTextController
{
	public Text detailText;
	public Text detailext2;

	public DynamicRectBlock dynamic;
	public RectTransform[] BotomSizeTransforms;
	public float detailSize;

    public RectTransform titleRec;

	public void SetData(WelvoZa.PendantProgramModel data)
	{
		SetDetailData(data);
		// The height is taken after the text is split, because GetModelHeight reads the overflow
		// Text's preferred height.
		dynamic.SetRectBlockSize(0, GetModelHeight());
	}

	public void SetDetailData(WelvoZa.PendantProgramModel data)
	{
		string detailStr ;

		if (data.description == null)
		{
			detailStr = "";
		}
		else
		{
			if (data.description == "")
			{
				detailStr = "";
			}
			else
			{
				detailStr = data.description.Replace(" ", "\u3000");
			}
		}
		

		// Width is fixed at 550, and the height is detailSize less the title height; the caller
		// sets detailSize before SetData.
		detailText.GetComponent<RectTransform>().sizeDelta = new Vector2(550, detailSize - titleRec.sizeDelta.y);
		GetTextWithEllipsis(detailText, detailext2, detailStr);

	}


	public override float GetModelHeight()
	{
		float height = 0;

		foreach (RectTransform rectTransform in BotomSizeTransforms)
		{
			//使用active inhierarchy才能判断出来更上层 比如这儿detail文字区域是否啊
			if (rectTransform.gameObject.activeInHierarchy)
			{
				height += rectTransform.sizeDelta.y;
			}
		}

		// When the last listed rect is itself active, its fixed height is swapped for the overflow
		// Text's preferred height, so the block grows with the text that spilled over.
		if (BotomSizeTransforms[BotomSizeTransforms.Length - 1].gameObject.activeSelf)
		{
			height = height - BotomSizeTransforms[BotomSizeTransforms.Length - 1].sizeDelta.y + detailext2.preferredHeight;
		}

		GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, height);

		return height;
	}

	public static void GetTextWithEllipsis(Text textComponent,Text textComponent2, string value)
	{
		textComponent2.gameObject.SetActive(false);
		TextGenerator textGenerator = new TextGenerator();
		RectTransform rectTransform = textComponent.GetComponent<RectTransform>();
		TextGenerationSettings settings = textComponent.GetGenerationSettings(rectTransform.rect.size);
		int length=0;
		
		textGenerator.Populate(value, settings);
		
		// characterCountVisible is the number of characters that fit the first Text's rect; e.g.
		// 300 characters with 220 visible put 220 in the first Text and the other 80 in the
		// second.
		int characterCountVisible = textGenerator.characterCountVisible;
		if (value.Length > characterCountVisible && !string.IsNullOrEmpty(value) )
		{
			length = characterCountVisible;
			textComponent2.gameObject.SetActive(true);
			textComponent.text = value.Substring(0, length);
			textComponent2.text = value.Substring(length, value.Length- characterCountVisible);
		}
		else
		{
			textComponent2.gameObject.SetActive(false);
            textComponent.text = value;
            textComponent2.text = "";
		}
	}
}
