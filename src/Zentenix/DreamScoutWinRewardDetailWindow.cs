/*
 * Lists rewards tied to win counts in a scroll view. Open takes an object[] of a first-open flag
 * and the current win count; on the first opening the list is requested from the server and Setup
 * runs when the response arrives, while later openings call Setup on the stored list. Each opening
 * replaces the scroll view controller, and Setup builds ten rows, marking the row matching the
 * current win count and featured rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class DreamScoutWinRewardDetailWindow : AppUIWindow
	{
		private AppUIButton					m_closeButton;
		private AppUIScrollViewController	m_scrollViewController;

		// 報酬一覧
		private GetDreamScoutWinReward.Response			m_winRewardList;

		private GameObject m_goScrollView;

		public DreamScoutWinRewardDetailWindow( AppUIControl parent, GameObject go ) : base( parent, go, AppUIWindow.Type.None, true, true )
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_closeButton = GetButton( "Panel_Win_Reward_Detail/Button_Close" );
			if( m_closeButton != null )
			{
				m_closeButton.onClick += OnClickClose;
			}
			m_goScrollView = GetGameObjectFromPath( "Panel_Win_Reward_Detail/Scroll View" );
			m_winRewardList = new GetDreamScoutWinReward.Response();
		}

		/// <summary>
		/// Disposes the current scroll controller before the base window is disposed.
		/// </summary>
		public override void Dispose()
		{
			if( m_scrollViewController != null )
			{
				m_scrollViewController.Dispose();
				m_scrollViewController = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// 開く
		/// </summary>
		public override void Open( System.Object args )
		{
			// The old controller's items and scroll position are cleared before a fresh controller
			// is made for this opening.
			if( m_scrollViewController != null )
			{
				m_scrollViewController.ResetScrollPosition();
				m_scrollViewController.RemoveAll();
			}
			m_scrollViewController = null;

			m_scrollViewController = new AppUIScrollViewController( m_goScrollView );

			// args must be an object[] holding a bool then an int; any other shape makes the casts
			// throw.
			object[] objs		= (object[])args;
			bool isFirstOpend	= (bool)objs[0];
			int winCount		= (int)objs[1];

			// 最初の1回目だけリクエスト
			if( isFirstOpend )
			{
				RequestGetDreamScoutWinReward( winCount );
			}
			else
			{
				Setup( winCount );
			}

			// Open
			Open();
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		private void Setup( int winCount )
		{
			GameObject winRewardDetailObj = GetGameObjectFromPath( "Panel_Win_Reward_Detail" );
			NGUITools.SetActive( winRewardDetailObj, true );

			int cellCount = 0;

			// スクロールビュー
			EventDreamScoutSceneWorker work = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
			// If the scene worker or its row prefab is missing, the panel is shown with no rows
			// and the scroll view is not opened.
			if( work == null )
			{
				// Workerがない
				return;
			}

			// プレハブ
			GameObject prefab = work.GetWinRewardItemPrefab();
			if( prefab == null )
			{
				// プレハブがない
				return;
			}

			// 称号以外を返す
			m_winRewardList.rewards.RemoveAll( x => x.prizeType == 7 );

			// 常に10個表示
			for( int i = 0; i < 10; i ++ )
			{
				// Ten rows are added each time; with cellCount at 0, all ten are active when any
				// reward remains and none when the list is empty, and rows past the list's end get
				// no text here.
				GameObject obj = m_scrollViewController.AddItem( prefab, false );
				if( obj == null )
				{
					continue;
				}
				NGUITools.SetActive( obj.gameObject, m_winRewardList.rewards.Count > cellCount );

				if( m_winRewardList.rewards.Count <= i )
				{
					continue;
				}

				DreamScoutWinReward reward = m_winRewardList.rewards[i];
				// おすすめで表示させるもの
				GameObject objRecffendMark = UnityExtention.FindChildPath( obj, "Icon_Featured" );
				// The featured mark needs bestBargains 1 and a win count other than the player's,
				// so it never shows together with the current mark.
				NGUITools.SetActive( objRecffendMark, reward.bestBargains == 1 && reward.winsNum != winCount );

				// 現在のを示す(回数 勝利してます)もの
				GameObject nowObject = UnityExtention.FindChildPath( obj, "Icon_Now" );
				NGUITools.SetActive( nowObject, reward.winsNum == winCount  );

				// テキスト表示
				GameObject labelObject = UnityExtention.FindChildPath( obj, "Label_Item_Name" );
				UILocalizeCustom label = labelObject.GetComponent<UILocalizeCustom>();
				if( label != null )
				{
					label.enabled = false;
				}

				// テキスト表示
				UILabel uiLabel = labelObject.GetComponent<UILabel>();
				{
					// The win count is right-aligned to four characters, e.g. 12 becomes two
					// spaces then 12, before going into the cell text.
					string winNumberText = string.Format( "{0, 4}", reward.winsNum );
					var args = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.EVENT_DREAMSCOUT_ACHIEVEMENT_WIN_NUM, winNumberText },
					};
					string winText = GetText( TextId.EVENT_DREAMSCOUT_ACHIEVEMENT_CELL_WIN_NUM, args );
					var args2 = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.EVENT_DREAMSCOUT_WIN_REWARD_DETAIL_TEXT, winText },
						{ TextWildCard.EVENT_DREAMSCOUT_ACHIEVEMENT_PRIZE_NAME, MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName( ( Define.CommonDefine.PresentType )reward.prizeType, reward.prizeId, reward.prizeNum ) },
					};
					// The row text combines the win-count phrase with the reward name TextManager
					// builds from prize type, id and count.
					uiLabel.text = GetText( TextId.EVENT_DREAMSCOUT_WIN_REWARD_DIALOG_TEMPLATE, args2 );
				}
			}
			// The scroll view opens only after all ten rows are built.
			m_scrollViewController.Open( true );
		}

		// 閉じる.
		private void OnClickClose( System.Object sender, System.Object args )
		{
			Close();
		}

		// 総勝利回数報酬一覧を取得.
		private void RequestGetDreamScoutWinReward( int winCount )
		{
			GetDreamScoutWinReward protocol = new GetDreamScoutWinReward();

			protocol.onReceiveResponse += delegate( Zentenix.ProtocolService.ProtocolServiceBase s )
			{
				GetDreamScoutWinReward.Response response = ( GetDreamScoutWinReward.Response )s.responseObject;
				if( response.status == 0 )
				{
					// A successful response replaces the stored list, and rows are then built for
					// the win count passed to Open.
					m_winRewardList = response;
					Setup( winCount );
				}
				else
				{
					// On failure input is released and the error dialog shown; the event-closed
					// status sends the scene back to main, and other errors close this window.
					WindowManager.InputGuard( false );
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( Zentenix.Define.ErrorCode.StatusCode )response.status, ( SystemDialogManager.Button b ) =>
					{
						if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDreamScoutEventClose )
						{
							// イベント終了
							DreamScoutSceneManager parentScene = ( DreamScoutSceneManager )ParentScene;
							if( parentScene != null )
							{
								parentScene.GoToMain();
							}
						}
						else
						{
							Close();
						}
					} );
				}
			};

			ProtocolManager.RequestSimple<GetDreamScoutWinReward>( protocol );
		}
	}
}
