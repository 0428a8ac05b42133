/*
 * Shows the YP bonus amount in comma style with its in-tween and a sound. The touch button stays
 * locked until OnFinishIn unlocks it, and a tap posts GachaResultListOpen to move on to the result
 * list.
 */
using UnityEngine;
using System;

namespace Zentenix
{
	public class ShopGachaYPBonusPanel : UIElement {
		[System.Serializable]
		public class Widgets
		{
			public UILabel labelYP;
			public UIButton buttonTouch;
		}

		public Widgets widgets;

		// 開始.
		private void Start()
		{
			widgets.buttonTouch.onClick.Add(new EventDelegate(OnClickTouch));
		}

		/// <summary> 開く. </summary>
		public void Open( int yp)
		{
			gameObject.SetActive(true);
			widgets.labelYP.text = StringConversion.CommaStyle(yp);
			UIPlayTween playtween = this.GetComponent<UIPlayTween>();
			if (playtween != null) {
				playtween.ResetToBeginning();
				playtween.Play(true);
			}
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			// The collider and isEnabled are both turned off, so the bonus cannot be tapped past
			// until OnFinishIn runs.
			buttonTouchCollider.enabled = false;
			widgets.buttonTouch.isEnabled = false;
			SeHandler.Play(170);
		}

		/// <summary> 破棄. </summary>
		public override void OnDestroy() {
			widgets = null;
			base.OnDestroy();
		}

		public void OnFinishIn()
		{
			widgets.buttonTouch.isEnabled = true;
			BoxCollider buttonTouchCollider = widgets.buttonTouch.gameObject.GetComponent<BoxCollider>();
			buttonTouchCollider.enabled = true;
		}

		private void OnClickTouch()
		{
			PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaResultListOpen));
		}
	}
}
