/*
 * Shows a random tip title and message from the application model's tips list once text add-ons
 * have loaded, and swaps in another tip on each touch-button click while tips are shown. ShowTips
 * and HideTips both stop running coroutines first, so a show still waiting for loading cannot
 * activate the root after a hide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix;

public class TipsHelper : UIElement
{
	int nowTipsIdx = 0;

	public GameObject TipsRoot;

	public UILabel TitleLabel;
	public UILabel MessageLabel;

	bool bDispMessage = false;
	public UIButtonCustom TouchButton;

	List<TipsTextDataSpec> TipsList;

	// Use this for initialization
	void Start()
	{
		EventDelegate.Add(this.TouchButton.onClick, this.OnClick);
		TipsRoot.SetActive(false);

		Basic.AllowInput = true;
	}

	void OnClick()
	{
		if (bDispMessage)
		{
			SetMessage();
		}
	}

	void SetMessage() { 
		// ここだけ表示が重ならない様にする
		var rand = UnityEngine.Random.Range( 0, TipsList.Count);
		// A repeat of the current tip is avoided by stepping one ahead when the roll matches it:
		// with 3 tips, current 2 and roll 2, the index becomes 3, which wraps to 0 below.
		nowTipsIdx = nowTipsIdx == rand ? nowTipsIdx + 1 : rand;

		if( nowTipsIdx >= TipsList.Count ) {
			nowTipsIdx = 0;
		}

		TitleLabel.text = GetText( TipsList[nowTipsIdx].Title );
		MessageLabel.text = GetText( TipsList[nowTipsIdx].Message );
	}

	public void ShowTips()
	{
		StopAllCoroutines();
		StartCoroutine(CoShowTips());
	}

	IEnumerator CoShowTips() {
		while( !MonoBehaviourSingleton<TextManager>.Instance.isLoadedAddOn ) {
			yield return null;
		}

		TipsList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTipsTextDataList();

		SetMessage();

		TipsRoot.SetActive(true);
		bDispMessage = true;
	}

	public void HideTips()
	{
		StopAllCoroutines();
		TipsRoot.SetActive(false);
		bDispMessage = false;
	}
}
