using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// The side bar every tab of the owner information screen shares, with the return button.
	/// Closing it ends the screen: the scene worker listens to its onCloseFinish and goes back to
	/// the main screen. While the profile is being edited the return button does not close; it
	/// asks the profile panel instead (ClickMainProfileEdit), which closes through requestClose
	/// once the edit is settled.
	/// </summary>
	public class OwnerInformationSidePanel : UIElement
	{
		public UIButton ReturnButton;	//戻るボタン

		private bool isProfileEdit = false;
		private bool isClosing = false;

		private void Start()
		{
			EventDelegate.Add(ReturnButton.onClick, OnClickReturn);
		}

		public override void OnDestroy()
		{
			ReturnButton = null;
			base.OnDestroy();
		}

		private void OnClickReturn()
		{
			if (isProfileEdit)
			{
				PostCue(new OwnerInformationCue(Cue.Category.UI, OwnerInformationCue.Id.ClickMainProfileEdit));
				return;
			}
			requestClose();
		}

		/// <summary>
		/// True while the profile panel is in edit mode.
		/// </summary>
		public void setProfileEdit(bool isEdit)
		{
			isProfileEdit = isEdit;
		}

		/// <summary>
		/// Closes the side bar, and with it the screen. A second request while closing is ignored.
		/// </summary>
		public void requestClose()
		{
			if (isClosing)
			{
				return;
			}
			isClosing = true;
			isProfileEdit = false;
			SeHandler.Play(SystemSeID.Cancel);
			Close(null);
		}
	}
}
