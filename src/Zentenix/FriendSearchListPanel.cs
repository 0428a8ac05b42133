using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// とも検索したフレンドリストパネル
	/// </summary>
	public class FriendSearchListPanel : UIElement
	{
		private const	float	ListAnimationDeley			= 0.1f;

		private const	int		ListMaxNum					= 5;

		private const	int		ListItemHeight				= 112;

		private const	float	ListStartAnimationDeley		= 0.4f;

		public			UIScrollView		scrollView;

		public			GameObject			listPrefab;

		public			UIButton			buttonBack;

		private			AppUIScrollViewController
											scrollViewController;

		public			bool				openflg;

		private			List<ProtocolService.Param.FollowInfo>
											followList						= new List<ProtocolService.Param.FollowInfo>();

		#region MonoBehaviour methods.
		private void Start()
		{
			EventDelegate.Add( buttonBack.onClick, delegate()
			{
				SeHandler.Play( SystemSeID.Cancel );
				scrollViewController.RemoveAll();
				openflg		= false;
			} );

			scrollViewController	= new AppUIScrollViewController(
				scrollView.gameObject,
				scrollView.verticalScrollBar.gameObject,
				false
			);
		}

		public override void OnDestroy()
		{
			scrollView		= null;
			listPrefab		= null;
			buttonBack		= null;

			if( scrollViewController != null )
			{
				scrollViewController.RemoveAll();
				scrollViewController.Dispose();
				scrollViewController			= null;
			}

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

		public void Setup(
			List<ProtocolService.Param.FollowInfo> list
		)
		{
			if( followList != null )
			{
				followList.Clear();
			}
			followList = list;
			var	Label	= UnityExtention.FindChildPath( gameObject, "Label_No_Player" );
			if( Label != null )
			{
				//プレイヤフレンドがいなかったらメッセージを表示
				if( followList == null || followList.Count == 0)
				{
					Label.SetActive( true );
				}
				else
				{
					Label.SetActive( false );
				}
			}
		}

		public void Open()
		{
			SetPage( true );
			openflg		= true;
			Open( gameObject );
		}

		public void UpdateInfo()
		{
			SetPage( true );
		}

		//================================================================================
		// 表示系の処理
		//================================================================================

		private void SetPage( bool in_anim )
		{
			scrollViewController.RemoveAll();
			for( int i = 0; followList != null && i < followList.Count; ++i )
			{
				GameObject		listItemObject	= scrollViewController.AddItem( listPrefab, false );
				FriendFollowListValue flfv =listItemObject.GetComponent<FriendFollowListValue>();
				flfv.SetFollower( followList[i] );
			}

			scrollViewController.Open( false );
			scrollViewController.SetUIDragScrollViewRecursively();
		}
	}
}
