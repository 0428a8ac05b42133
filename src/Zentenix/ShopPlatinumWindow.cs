/*
 * Confirmation window opened by ShopPlatinumPanel after a payment or cancel request. CoOpen reads
 * an int window type and shows the payment or the cancel panel to match. Both buttons block input,
 * close the window and reopen the platinum page; they differ only in the sound they play.
 */
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	public class ShopPlatinumWindow : UIElement
	{
		public const int WindowTypePayment = 0;
		public const int WindowTypeCancel = 1;

		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Decide;
			public UIButton Close;
		}

		[System.Serializable]
		public class PanelGroup
		{
			public GameObject Payment;
			public GameObject Cancel;
		}

		// general
		public ButtonGroup Buttons;

		public PanelGroup Panels;

		// Use this for initialization
		void Start()
		{
			EventDelegate.Add(Buttons.Decide.onClick, OnClick);
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
		}
	
		// Update is called once per frame
		void Update()
		{
	
		}

		public void OnClick()
		{
			// UIButton.current tells the two buttons apart, because both share this single
			// handler.
			if (UIButton.current == Buttons.Decide)
			{
				Basic.AllowInput = false;

				SeHandler.Instance.Play(SeId.COMM_DECIDE);

				Close();

				ShopPanel.ReopenPlatinum();
			}
			else if (UIButton.current == Buttons.Close)
			{
				Basic.AllowInput = false;

				SeHandler.Instance.Play(SeId.COMM_CLOSE);

				Close();

				ShopPanel.ReopenPlatinum();
			}
		}

		protected override IEnumerator CoOpen(object o)
		{
			// The argument must be a boxed int. Values other than the two constants leave both
			// panels as they were.
			int windowType = (int)o;

			switch (windowType)
			{
			case WindowTypePayment:
				Panels.Payment.SetActive(true);
				Panels.Cancel.SetActive(false);
				break;
			case WindowTypeCancel:
				Panels.Payment.SetActive(false);
				Panels.Cancel.SetActive(true);
				break;
			default:
				break;
			}

			yield return StartCoroutine(base.CoOpen(o));
		}
	}
}
