using System.Collections;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// The notice dialog shown before each login bonus panel (normal, event, platinum or special
	/// prefab): the bonus title and the number of login days. StartAnimation opens it, waits for
	/// the player to tap it and closes it; the bonus panel comes after.
	/// </summary>
	public class LoginBonusInfoDialog : UIElement
	{
		public UILabel TitleLabel;
		public UILabel LoginDaysLabel;
		/// <summary>Any tap on this button (usually the whole dialog) closes the dialog.</summary>
		public UIButton CloseButton;
		public GameObject OpenPanelAnime;
		public GameObject ClosePanelAnime;

		private bool isClicked;

		void Start()
		{
			if (CloseButton != null)
			{
				EventDelegate.Add(CloseButton.onClick, OnClick);
			}
		}

		void OnClick()
		{
			// Taps while the dialog is still opening also count, so the wait ends at once.
			isClicked = true;
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		public void SetParameter(LoginBonusinfo info)
		{
			if (TitleLabel != null)
			{
				TitleLabel.text = GetText(info.titleId);
			}
			if (LoginDaysLabel != null)
			{
				SetWildCard(TextWildCard.LOGINBONUS_STARTDASH_TOTALDATE, info.totalCount.ToString());
				LoginDaysLabel.text = GetText(TextId.LOGINBONUS_STARTDASH_LOGINDATE);
			}
			isClicked = false;
			Basic.AllowInput = true;
		}

		public IEnumerator StartAnimation()
		{
			if (OpenPanelAnime != null)
			{
				yield return StartCoroutine(CoActionTween(OpenPanelAnime));
			}
			while (!isClicked)
			{
				yield return null;
			}
			if (ClosePanelAnime != null)
			{
				yield return StartCoroutine(CoActionTween(ClosePanelAnime));
			}
			// The dialog was opened for this one bonus only.
			Destroy(gameObject);
		}
	}
}
