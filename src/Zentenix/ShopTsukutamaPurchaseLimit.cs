/*
 * Shows how much the user may still charge; CoOpen writes the amount into the label before the
 * base open, and Close closes with null.
 */
using UnityEngine;

namespace Zentenix
{
	public class ShopTsukutamaPurchaseLimit : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Close;
		}

		public ButtonGroup Buttons;

		[SerializeField]
		private UILabel canChargeLabel;

		private void Start ()
		{
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
		}
		
		private void Update ()
		{
			
		}

		public void OnClick ()
		{
			if (UIButton.current == Buttons.Close) {
				Basic.AllowInput = false;
				SeHandler.Instance.Play(SystemSeID.SU0003);
				Close (null);
			}
		}

		protected override System.Collections.IEnumerator CoOpen (object o)
		{
			// o must be a boxed int, and ShopTsukutamaListItem passes IAPHelper.possibleCharge;
			// any other type throws InvalidCastException.
			var price = (int)o;
			canChargeLabel.text = GetText(TextId.TUKUBALL_BUY_LIMIT_ERROR_INFO_CHARGE,
				new System.Collections.Generic.Dictionary<TextWildCard, string>
				{
					{ TextWildCard.PurchaseLimitPrice, price.ToString() },
				});
			
			yield return StartCoroutine(base.CoOpen (o));
		}
	}
}
