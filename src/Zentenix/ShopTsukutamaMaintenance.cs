/*
 * Notice panel whose Ok button opens the service-end page in the web view and closes, while its
 * Close button only closes; each plays its own sound.
 */
using UnityEngine;

namespace Zentenix
{
	public class ShopTsukutamaMaintenance : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Ok;
			public UIButton Close;
		}

		public ButtonGroup Buttons;

		private void Start ()
		{
			EventDelegate.Add(Buttons.Ok.onClick, OnClick);
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
		}
		
		private void Update ()
		{
			
		}

		public void OnClick ()
		{
			if (UIButton.current == Buttons.Ok) {
				WebViewHelper.Open(Define.UnifiedUrl.Id.IAP_SERVICE_END_INFO);
				SeHandler.Instance.Play(SystemSeID.SU0002);
				Close (null);
			} else if (UIButton.current == Buttons.Close) {
				SeHandler.Instance.Play(SystemSeID.SU0003);
				Close (null);
			}
		}
	}
}
