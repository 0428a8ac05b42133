using UnityEngine;

namespace Zentenix
{
	public class FriendSearchResult : UIElement
	{
		public			GameObject		searchFailObject;

		public			UIButton		backButton;
		#region MonoBehaviour methods.
		private void Start()
		{
			EventDelegate.Add( backButton.onClick, delegate()
			{
				SeHandler.Play( SystemSeID.Cancel );
			} );
		}

		public override void OnDestroy()
		{
			searchFailObject        = null;
			backButton              = null;

			base.OnDestroy();
		}

#if DEBUG
		[ContextMenu("Open")]
		private void _Open()
		{
			Open( gameObject );
		}
#endif
		#endregion
		//================================================================================
		// 表示系の処理
		//================================================================================
		public void Setup()
		{
			searchFailObject.SetActive( true );
		}
		public void Open()
		{
			SeHandler.Play( SystemSeID.DialogOpen );
			Open( gameObject );
		}
	}
}
